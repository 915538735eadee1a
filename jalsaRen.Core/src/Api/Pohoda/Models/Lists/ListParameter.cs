/*
 * XML mapping for a parameter list; each parameter element in list.xsd is collected as a
 * ListAgendaParameters entry.
 */
using System.Xml.Serialization;
using jalsaRen.Core.Api.Pohoda.Models.Responses;

namespace jalsaRen.Core.Api.Pohoda.Models.Lists
{
    [XmlType(Namespace = "http://www.stormware.cz/schema/version_2/list.xsd")]
    public class ListParameter : ListBase
    {
        [XmlElement("parameter", Namespace = "http://www.stormware.cz/schema/version_2/list.xsd")]
        public ListAgendaParameters[] Parameters { get; set; }
    }
}
