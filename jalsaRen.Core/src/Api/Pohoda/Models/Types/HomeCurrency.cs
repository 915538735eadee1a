/*
 * Holds domestic price totals split into the none, low, high and third rate groups plus a rounding
 * block; each nullable amount is written only when set, and IsEmpty reports whether any value is
 * present.
 */
using System.Xml.Serialization;

namespace jalsaRen.Core.Api.Pohoda.Models.Types
{
    /// <summary>
    /// Home Currency 
    /// </summary>
    [XmlType(Namespace = "http://www.stormware.cz/schema/version_2/type.xsd")]
    public class HomeCurrency
    {
        /// <summary>
        /// Price None
        /// </summary>
        [XmlElement("priceNone")]
        public decimal? PriceNone { get; set; }

        /// <summary>
        /// Price Low
        /// </summary>
        [XmlElement("priceLow")]
        public decimal? PriceLow { get; set; }

        /// <summary>
        /// Price Low VAT
        /// </summary>
        [XmlElement("priceLowVAT")]
        public decimal? PriceLowVAT { get; set; }

        /// <summary>
        /// Price Low Sum
        /// </summary>
        [XmlElement("priceLowSum")]
        public decimal? PriceLowSum { get; set; }

        /// <summary>
        /// Pirce Hight
        /// </summary>
        [XmlElement("priceHigh")]
        public decimal? PriceHigh { get; set; }

        /// <summary>
        /// Price High Vat
        /// </summary>
        [XmlElement("priceHighVAT")]
        public decimal? PriceHighVAT { get; set; }

        /// <summary>
        /// Price High Sum
        /// </summary>
        [XmlElement("priceHighSum")]
        public decimal? PriceHighSum { get; set; }

        /// <summary>
        /// price Thrid Rate
        /// </summary>
        [XmlElement("price3")]
        public decimal? PriceThridRate { get; set; }

        /// <summary>
        /// Price Thrid Rate Vat
        /// </summary>
        [XmlElement("price3VAT")]
        public decimal? PriceThridRateVAT { get; set; }

        /// <summary>
        /// Price Thrid Rate Sum
        /// </summary>
        [XmlElement("price3Sum")]
        public decimal? PriceThridRateSum { get; set; }

        /// <summary>
        /// Round
        /// </summary>
        [XmlElement("round")]
        public Round Round { get; set; }

        /// <summary>
        ///  Checking that items is Empty
        /// </summary>
        /// <returns></returns>
        public bool IsEmpty()
        {
            // Checks the ten amounts and Round in turn; the first non-null one returns false. A
            // value of 0 still counts as set, so an object with PriceNone = 0 is not empty.
            if (PriceNone != null) return false;
            if (PriceLow != null) return false;
            if (PriceLowVAT != null) return false;
            if (PriceLowSum != null) return false;
            if (PriceHigh != null) return false;
            if (PriceHighVAT != null) return false;
            if (PriceHighSum != null) return false;
            if (PriceThridRate != null) return false;
            if (PriceThridRateVAT != null) return false;
            if (PriceThridRateSum != null) return false;
            // Round counts as soon as the object exists, even when its PriceRound is null.
            if (Round != null) return false;

            // Reached only when every amount and Round are null.
            return true;
        }

        /// <summary>
        /// XmlSerializer consults this method before writing priceNone and omits the element when
        /// it returns false, so an unset amount produces no element rather than an empty one.
        /// </summary>
        public bool ShouldSerializePriceNone()
        {
            return PriceNone != null;
        }

        /// <summary>
        /// Example: with only PriceLow = 100 and PriceLowVAT = 21 set, the output holds just
        /// priceLow and priceLowVAT; the same null check gates every other amount below.
        /// </summary>
        public bool ShouldSerializePriceLow()
        {
            return PriceLow != null;
        }

        public bool ShouldSerializePriceLowVAT()
        {
            return PriceLowVAT != null;
        }

        public bool ShouldSerializePriceLowSum()
        {
            return PriceLowSum != null;
        }
        public bool ShouldSerializePriceHigh()
        {
            return PriceHigh != null;
        }

        public bool ShouldSerializePriceHighVAT()
        {
            return PriceHighVAT != null;
        }

        public bool ShouldSerializePriceHighSum()
        {
            return PriceHighSum != null;
        }

        /// <summary>
        /// The price3 elements follow the same rule; XmlSerializer matches ShouldSerialize methods
        /// by property name, so renaming a property means renaming its method too.
        /// </summary>
        public bool ShouldSerializePriceThridRate()
        {
            return PriceThridRate != null;
        }

        public bool ShouldSerializePriceThridRateVAT()
        {
            return PriceThridRateVAT != null;
        }

        public bool ShouldSerializePriceThridRateSum()
        {
            return PriceThridRateSum != null;
        }
    }
}
