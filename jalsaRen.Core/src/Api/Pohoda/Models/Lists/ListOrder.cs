/*
 * XML mapping for an order list; each repeated order element goes into the Orders array.
 */
using System.Xml.Serialization;
using jalsaRen.Core.Api.Pohoda.Models.Responses;

namespace jalsaRen.Core.Api.Pohoda.Models.Lists
{
    [XmlType(Namespace = "http://www.stormware.cz/schema/version_2/list.xsd")]
    public class ListOrder : ListBase
    {
        [XmlElement("order")]
        public Order[] Orders { get; set; }
    }
}
