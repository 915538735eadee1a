/*
 * Describes the parameters defined for one agenda in a list.xsd response. id, idsAgenda and
 * idsUserAgenda are read as attributes. The form and item parameter definitions each sit in a
 * wrapper element, formParameter or itemParameter, holding parameterDef children in parameter.xsd.
 * Because of XmlArray, a missing wrapper leaves the array null, while an empty wrapper gives an
 * empty array.
 */
using System.Xml.Serialization;

namespace jalsaRen.Core.Api.Pohoda.Models
{
	[XmlType(Namespace = "http://www.stormware.cz/schema/version_2/list.xsd")]
	public class ListAgendaParameters
	{
		[XmlAttribute("id")]
		public string AgendaId { get; set; }
		[XmlAttribute("idsAgenda")]
		public string AgendaDescription { get; set; }
		[XmlAttribute("idsUserAgenda")]
		public string UserAgendaDescription { get; set; }
		[XmlArray("formParameter", Namespace = "http://www.stormware.cz/schema/version_2/parameter.xsd")]
		[XmlArrayItem("parameterDef", Namespace = "http://www.stormware.cz/schema/version_2/parameter.xsd")]
		public ParameterDefinition[] FormParameters { get; set; }
		[XmlArray("itemParameter", Namespace = "http://www.stormware.cz/schema/version_2/parameter.xsd")]
		[XmlArrayItem("parameterDef", Namespace = "http://www.stormware.cz/schema/version_2/parameter.xsd")]
		public ParameterDefinition[] ItemParameters { get; set; }
	}
}
