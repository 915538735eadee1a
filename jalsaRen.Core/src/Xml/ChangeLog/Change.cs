/*
 * Maps one changelog entry from XML: an optional description element for each of six culture
 * codes, plus an IconResourceName attribute. GetLocalizedDescription reads
 * ApplicationSettings.Culture and returns the matching description.
 */
using System;
using System.Xml.Serialization;

namespace jalsaRen.Core.Xml.ChangeLog
{
    [Serializable]
    public class Change
    {
        [XmlElement(ElementName = "En")]
        public ChangeDescriptionType En { get; set; }

        [XmlElement(ElementName = "Cs")]
        public ChangeDescriptionType Cs { get; set; }

        [XmlElement(ElementName = "Sk")]
        public ChangeDescriptionType Sk { get; set; }

        [XmlElement(ElementName = "De")]
        public ChangeDescriptionType De { get; set; }

        [XmlElement(ElementName = "No")]
        public ChangeDescriptionType No { get; set; }

        [XmlElement(ElementName = "Ru")]
        public ChangeDescriptionType Ru { get; set; }

        [XmlAttribute(AttributeName = "IconResourceName")]
        public string IconResourceName { get; set; }

        /// <summary>
        /// Matching is exact and case-sensitive, so any other value, such as "en", "cs-CZ" or null,
        /// falls to En. The result is null when the chosen element was absent from the XML. There
        /// is no fallback to En in that case.
        /// </summary>
        public ChangeDescriptionType GetLocalizedDescription()
        {
            switch (ApplicationSettings.Culture)
            {
                case "cs":
                    return Cs;
                case "sk":
                    return Sk;
                case "de":
                    return De;
                case "no":
                    return No;
                case "ru":
                    return Ru;
                default:
                    return En;
            }
        }
    }
}
