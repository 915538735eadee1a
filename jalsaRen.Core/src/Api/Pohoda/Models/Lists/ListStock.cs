/*
 * XML mapping for a stock list in list_stock.xsd; each stock element is gathered into StockItems.
 */
using System.Xml.Serialization;
using jalsaRen.Core.Api.Pohoda.Models.Responses;

namespace jalsaRen.Core.Api.Pohoda.Models.Lists
{
    [XmlType(Namespace = "http://www.stormware.cz/schema/version_2/list_stock.xsd")]
    public class ListStock : ListBase
    {
        [XmlElement("stock", Namespace = "http://www.stormware.cz/schema/version_2/list_stock.xsd")]
        public Stock[] StockItems { get; set; }
    }
}
