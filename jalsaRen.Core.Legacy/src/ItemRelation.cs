/*
 * Stores a relation type and enabled flag as XML attributes.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace jalsaRen.Core
{
    [Serializable]
    public class ItemRelation
    {
        [XmlAttribute]
        public string RelationType;
        /// <summary>
        /// Stays true when the attribute is absent.
        /// </summary>
        [XmlAttribute]
        public bool Enabled = true;
    }

}
