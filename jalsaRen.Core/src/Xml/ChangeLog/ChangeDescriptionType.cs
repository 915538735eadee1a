/*
 * Holds one localized change description: the element's text becomes Text, and the Highlight and
 * MoreInfoHyperLink attributes map to strings that stay null when absent.
 */
using System;
using System.Xml.Serialization;

namespace jalsaRen.Core.Xml.ChangeLog
{
    [Serializable]
    public class ChangeDescriptionType
    {
        [XmlAttribute(AttributeName = "Highlight")]
        public string Highlight { get; set; }

        [XmlAttribute(AttributeName = "MoreInfoHyperLink")]
        public string MoreInformationHyperLink { get; set; }

        [XmlText]
        public string Text { get; set; }
    }
}
