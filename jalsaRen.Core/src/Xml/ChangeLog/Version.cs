/*
 * XML-serializable change-log entry. The four version numbers and six titles are attributes of a
 * Version element in the changelog namespace, each Change is a repeated child element, and
 * GetLocalizedTitle picks one title by the current ApplicationSettings.Culture.
 */
using System;
using System.Xml.Serialization;

namespace jalsaRen.Core.Xml.ChangeLog
{
    /// <summary>
    /// One released version in the change log: its number, a title per language and its changes.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "urn:jalsaren:document-schemas:changelog")]
    [XmlRoot(ElementName = "Version", Namespace = "urn:jalsaren:document-schemas:changelog")]
    public class Version
    {
        [XmlAttribute(AttributeName = "Major")]
        public int Major { get; set; }

        [XmlAttribute(AttributeName = "Minor")]
        public int Minor { get; set; }

        [XmlAttribute(AttributeName = "Build")]
        public int Build { get; set; }

        [XmlAttribute(AttributeName = "Revision")]
        public int Revision { get; set; }

        [XmlAttribute(AttributeName = "TitleEn")]
        public string TitleEn { get; set; }

        [XmlAttribute(AttributeName = "TitleCs")]
        public string TitleCs { get; set; }

        [XmlAttribute(AttributeName = "TitleSk")]
        public string TitleSk { get; set; }

        [XmlAttribute(AttributeName = "TitleDe")]
        public string TitleDe { get; set; }

        [XmlAttribute(AttributeName = "TitleNo")]
        public string TitleNo { get; set; }

        [XmlAttribute(AttributeName = "TitleRu")]
        public string TitleRu { get; set; }

        [XmlElement(ElementName = "Change")]
        public Change[] Changes { get; set; } = new Change[0];

        /// <summary>
        /// Title in the application's language, English for any other language (as in Change).
        /// </summary>
        public string GetLocalizedTitle()
        {
            // Culture is matched exactly: "cs" picks TitleCs, but "cs-CZ" or "CS" falls to
            // English. A chosen title is returned even when that attribute was absent and it is
            // null; there is no fallback to English then.
            switch (ApplicationSettings.Culture)
            {
                case "cs":
                    return TitleCs;
                case "sk":
                    return TitleSk;
                case "de":
                    return TitleDe;
                case "no":
                    return TitleNo;
                case "ru":
                    return TitleRu;
                default:
                    return TitleEn;
            }
        }
    }
}
