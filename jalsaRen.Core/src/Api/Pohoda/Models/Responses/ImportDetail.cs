/*
 * One detail element of a Pohoda import response. Because errno is nullable, a detail without an
 * error number deserializes with ErrorNumber null; the XPath element is stored in
 * ElementSignature.
 */
using System.Xml.Serialization;


namespace jalsaRen.Core.Api.Pohoda.Models.Responses
{
	[XmlType(Namespace = "http://www.stormware.cz/schema/version_2/documentresponse.xsd")]
	public class ImportDetail
	{
		[XmlElement("state")]
		public string State { get; set; }

		[XmlElement("errno")]
		public int? ErrorNumber { get; set; }

		[XmlElement("note")]
		public string Note { get; set; }

		[XmlElement("XPath")]
		public string ElementSignature { get; set; }

		[XmlElement("valueRequested")]
		public string ValueRequested { get; set; }

		[XmlElement("valueProduced")]
		public string ValueProduced { get; set; }
	}
}
