using System.Xml.Serialization;

namespace jalsaRen.Core.Api.Pohoda.Models.Types
{
    /// <summary>
    /// Item Currency
    /// </summary>
    [XmlType(Namespace = "http://www.stormware.cz/schema/version_2/type.xsd")]
    public class ItemCurency
    {
        /// <summary>
        /// Unit PRice
        /// </summary>
        [XmlElement("unitPrice")]
        public decimal? UnitPrice { get; set; }

        /// <summary>
        /// Price
        /// </summary>
        [XmlElement("price")]
        public decimal? Price { get; set; }

        /// <summary>
        /// Price VAT
        /// </summary>
        [XmlElement("priceVAT")]
        public decimal? PriceVAT { get; set; }

        /// <summary>
        /// Price Sum
        /// </summary>
        [XmlElement("priceSum")]
        public decimal? PriceSum { get; set; }

        /// <summary>
        /// Checking that items is empty
        /// </summary>
        /// <returns></returns>
        public bool IsEmpty()
        {
            // A zero price still counts as set. Only null fields are treated as absent.
            if (UnitPrice != null) return false;
            if (Price != null) return false;
            if (PriceVAT != null) return false;
            if (PriceSum != null) return false;
            return true;
        }

        /// <summary>
        /// Null prices are left out of the XML instead of being written as nil elements.
        /// </summary>
        public bool ShouldSerializeUnitPrice() => UnitPrice != null;

        public bool ShouldSerializePrice() => Price != null;

        public bool ShouldSerializePriceVAT() => PriceVAT != null;

        public bool ShouldSerializePriceSum() => PriceSum != null;
    }
}
