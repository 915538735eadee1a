/*
 * Plain string holder for the stock schema's goods code, description, statistic, unit, coefficient
 * and country; unlike the address types, no value passes through Utility.FormatStringForXml.
 */
using System.Xml.Serialization;

namespace jalsaRen.Core.Api.Pohoda.Models.Types
{
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.stormware.cz/schema/version_2/stock.xsd")]
    public class InstrastatType
    {
        [System.Xml.Serialization.XmlElementAttribute("goodsCode")]
        public string GoodsCode { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("description")]
        public string Description{get; set; }

        [System.Xml.Serialization.XmlElementAttribute("statistic")]
        public string Statistic { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("unit")]
        public string Unit { get; set; }

        /// <summary>
        /// Coefficient is a string, so it is written exactly as given, with no numeric formatting.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("coefficient")]
        public string Coefficient { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("country")]
        public string Country{ get; set; }
    }
}
