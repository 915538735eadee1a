/*
 * XML mapping for a selling-price list; each itemSellingPrice element in list.xsd is collected
 * into ListSellingPrices.
 */
using System.Xml.Serialization;
using jalsaRen.Core.Api.Pohoda.Models.Responses;

namespace jalsaRen.Core.Api.Pohoda.Models.Lists
{
    [XmlType(Namespace = "http://www.stormware.cz/schema/version_2/list.xsd")]
    public class ListSellingPrice : ListBase
    {
        [XmlElement("itemSellingPrice", Namespace = "http://www.stormware.cz/schema/version_2/list.xsd")]
        public SellingPrice[] ListSellingPrices { get; set; }
    }
}
