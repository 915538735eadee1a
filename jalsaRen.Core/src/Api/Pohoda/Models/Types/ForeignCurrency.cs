/*
 * Carries a currency reference with rate, amount and price sum; the ShouldSerialize methods make
 * XmlSerializer omit each unset value, and IsEmpty tells callers whether anything is set at all.
 */
using System.Xml.Serialization;

namespace jalsaRen.Core.Api.Pohoda.Models.Types
{
    /// <summary>
    /// Foreign Currency
    /// </summary>
    [XmlType(Namespace = "http://www.stormware.cz/schema/version_2/type.xsd")]
    public class ForeignCurrency
    {
        /// <summary>
        /// Currency
        /// </summary>
        [XmlElement("currency")]
        public Reference Currency { get; set; }

        /// <summary>
        /// Rate
        /// </summary>
        [XmlElement("rate")]
        public decimal? Rate { get; set; }

        /// <summary>
        /// Amount
        /// </summary>
        [XmlElement("amount")]
        public decimal? Amount { get; set; }

        /// <summary>
        /// Price Sum
        /// </summary>
        [XmlElement("priceSum")]
        public decimal? PriceSum { get; set; }

        /// <summary>
        ///  Checking that items is Empty
        /// </summary>
        /// <returns></returns>
        public bool IsEmpty()
        {
            // Any non-null value, even a zero rate, makes the object non-empty; a Currency
            // reference counts even if its own Id and Code are empty.
            if (Rate != null) return false;
            if (Amount != null) return false;
            if (PriceSum != null) return false;
            if (Currency != null) return false;
            return true;
        }

        /// <summary>
        /// XmlSerializer calls ShouldSerializeX before writing property X and skips the element on
        /// false; here a null Currency yields no currency element.
        /// </summary>
        public bool ShouldSerializeCurrency()
        {
            return Currency != null;
        }

        public bool ShouldSerializeRate()
        {
            return Rate != null;
        }

        public bool ShouldSerializeAmount()
        {
            return Amount != null;
        }

        public bool ShouldSerializePriceSum()
        {
            return PriceSum != null;
        }
    }
}
