/*
 * XML mapping for a Pohoda link to a source document: the agenda name, a nested SourceDocumentType
 * with an id or number, and optional settings. Optional members use XmlSerializer's
 * ShouldSerialize pattern so they are left out when unset.
 */
using jalsaRen.Core.Extensions;
using System.Xml.Serialization;

namespace jalsaRen.Core.Api.Pohoda.Models.Types
{
    [XmlType(Namespace = "http://www.stormware.cz/schema/version_2/type.xsd")]
    public class Link
    {
        /// <summary>
        /// Required by XmlSerializer, which needs a parameterless constructor.
        /// </summary>
        public Link()
        {

        }

        public Link(string sourceAgenda, int documentId)
        {
            SourceAgenda = sourceAgenda;
            SourceDocument = new SourceDocumentType { Id = documentId };
    }

        [XmlElement("sourceAgenda")]
        public string SourceAgenda { get; set; }

        [XmlElement("sourceDocument")]
        public SourceDocumentType SourceDocument { get; set; }

        [XmlElement("settingsSourceDocument")]
        public int? SettingsSourceDocument { get; set; }

        /// <summary>
        /// XmlSerializer calls this to skip settingsSourceDocument when it has no value.
        /// </summary>
        public bool ShouldSerializeSettingsSourceDocument()
        {
            return SettingsSourceDocument.HasValue;
        }

    }

    [XmlType(Namespace = "http://www.stormware.cz/schema/version_2/type.xsd")]
    public class SourceDocumentType
    {
        private string number;
        [XmlElement("id")]
        public int? Id { get; set; }

        [XmlElement("number")]
        public string Number
        {
            get { return number; }
            set
            {
                // Each assigned number is stored after passing through Utility.FormatStringForXml,
                // so reading it back returns the formatted text.
                number = Utility.FormatStringForXml(value, 32, false);
            }
        }

        /// <summary>
        /// Omits the id element while Id is null, so a link can refer to its document by number
        /// alone.
        /// </summary>
        public bool ShouldSerializeId()
        {
            return Id.HasValue;
        }
    }
}
