/*
 * XML shape of one Pohoda document response: the state attribute, which PohodaImportResponse reads
 * as "ok", "warning" or "error", plus optional import details and produced details.
 */
using System.Xml.Serialization;


namespace jalsaRen.Core.Api.Pohoda.Models.Responses
{
	[XmlType(Namespace = "http://www.stormware.cz/schema/version_2/documentresponse.xsd")]
	public class DocumentResponseType : VersionedPohodaDataObject
	{
		[XmlAttribute("state")]
		public string State { get; set; }

		[XmlElement("importDetails")]
		public ImportDetails ImportDetails { get; set; }

		[XmlElement("producedDetails")]
		public ProducedDetails ProducedDetails { get; set; }

		public DocumentResponseType()
			: base(false)
		{ }
	}
}
