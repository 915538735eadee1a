using System.Xml.Serialization;

namespace jalsaRen.Core.Api.Pohoda.Models.Types
{
    /// <inheritdoc cref="Reference" />
    /// <summary>
    /// Stock Price Type
    /// </summary>
    [XmlType(Namespace = "http://www.stormware.cz/schema/version_2/type.xsd")]
    public class StockPriceType : Reference
    {
        /// <summary>
        /// Price
        /// </summary>
        [XmlElement("price")]
        public decimal? Price { get; set; }
    }
}
