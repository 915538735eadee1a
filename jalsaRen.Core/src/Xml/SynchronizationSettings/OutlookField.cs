/*
 * Describes one field mapping for synchronization, read entirely from XML attributes: a name for
 * each side, an optional relation, and flags.
 */
using System;
using System.Xml.Serialization;
using jalsaRen.Core.Data;

namespace jalsaRen.Core.Xml.SynchronizationSettings
{
    [Serializable]
    public class OutlookField
    {
        [XmlAttribute]
        public string OutlookFieldName;

        [XmlAttribute]
        public string EwsFieldName;

        [XmlAttribute]
        public string DatabaseFieldName;

        [XmlAttribute]
        public string RelatedTable;

        [XmlAttribute]
        public string RelationType;

        [XmlAttribute]
        public bool Required;

        /// <summary>
        /// Defaults to true when the attribute is missing.
        /// </summary>
        [XmlAttribute]
        public bool CheckChanges = true;

        [XmlAttribute("Type")]
        public string TypeString;

        public Type Type
        {
            // Resolved on every read. Type.GetType returns null for an unresolvable name and
            // throws when TypeString is null.
            get => Type.GetType(TypeString);
        }

        [XmlAttribute("EnumerationType")]
        public string EnumerationType;
    }
}
