using System;
using System.IO;
using System.Xml.Serialization;
using jalsaRen.Core.Data;

namespace jalsaRen.Core.Xml.Actions
{
    /// <summary>
    /// Workflow actions of one Actions item, kept as xml in its "Xml" field.
    /// </summary>
    [Serializable]
    public class CustomActions
    {
        private static readonly XmlSerializer Serializer = new XmlSerializer(typeof(CustomActions));

        public Event[] EventList { get; set; }

        /// <summary>
        /// Reads the actions from their xml; null or empty xml gives null.
        /// </summary>
        public static CustomActions Load(string xml)
        {
            if (string.IsNullOrEmpty(xml))
            {
                return null;
            }

            using (var reader = new StringReader(xml))
            {
                return (CustomActions)Serializer.Deserialize(reader);
            }
        }

        /// <summary>
        /// Reads the actions from the "Xml" field of an Actions item.
        /// </summary>
        public static CustomActions Load(OutlookItem actionItem)
        {
            return actionItem == null ? null : Load(actionItem["Xml"] as string);
        }
    }
}
