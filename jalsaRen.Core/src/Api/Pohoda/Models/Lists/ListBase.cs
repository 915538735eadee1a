/*
 * Common base for Pohoda list responses, adding the dateTimeStamp and dateValidFrom attributes to
 * DocumentResponseType.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using jalsaRen.Core.Api.Pohoda.Models.Responses;

namespace jalsaRen.Core.Api.Pohoda.Models.Lists
{
	[XmlType(Namespace = "http://www.stormware.cz/schema/version_2/list.xsd")]
	public class ListBase: DocumentResponseType
	{
		[XmlAttribute("dateTimeStamp")]
		public DateTime DateTimeStamp { get; set; }

		/// <summary>
		/// DataType "date" reads and writes only the date part, without a time.
		/// </summary>
		[XmlAttribute("dateValidFrom", DataType = "date")]
		public DateTime DateValidFrom { get; set; }
	}
}
