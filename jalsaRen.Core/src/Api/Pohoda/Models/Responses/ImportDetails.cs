/*
 * Holds the detail elements; XmlElement on the array reads them as repeated siblings without a
 * wrapper element.
 */
using System.Xml.Serialization;


namespace jalsaRen.Core.Api.Pohoda.Models.Responses
{
	[XmlType(Namespace = "http://www.stormware.cz/schema/version_2/documentresponse.xsd")]
	public class ImportDetails
	{
		[XmlElement("detail")]
		public ImportDetail[] Details { get; set; }
	}
}
