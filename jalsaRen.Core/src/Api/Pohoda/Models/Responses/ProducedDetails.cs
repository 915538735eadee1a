/*
 * What Pohoda produced for an imported document. Id stays a string here and PohodaImportResponse
 * parses it into the numeric Pohoda id, while itemDetails elements repeat into an array.
 */
using System.Xml.Serialization;


namespace jalsaRen.Core.Api.Pohoda.Models.Responses
{
	[XmlType(Namespace = "http://www.stormware.cz/schema/version_2/documentresponse.xsd")]
	public class ProducedDetails
	{
		[XmlElement("id")]
		public string Id { get; set; }

		[XmlElement("number")]
		public string Number { get; set; }

		[XmlElement("code")]
		public string Code { get; set; }

		[XmlElement("actionType")]
		public string ActionType { get; set; }

		[XmlElement("extId")]
		public string ExternalId { get; set; }

		[XmlElement("itemDetails")]
		public ItemDetails[] ItemDetails { get; set; }
	}
}
