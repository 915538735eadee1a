/*
 * Records a date with home and foreign amounts; each is written only when set.
 */
using System;
using System.Xml.Serialization;

namespace jalsaRen.Core.Api.Pohoda.Models.Types
{
    /// <summary>
    /// Liquidation
    /// </summary>
    [XmlType(Namespace = "http://www.stormware.cz/schema/version_2/type.xsd")]
    public class Liquidation
    {
        /// <summary>
        /// Date
        /// </summary>
        [XmlElement("date", DataType = "date")]
        public DateTime? Date { get; set; }

        /// <summary>
        /// Amount Home
        /// </summary>
        [XmlElement("amountHome")]
        public decimal? AmountHome { get; set; }

        /// <summary>
        /// Amount Foreign
        /// </summary>
        [XmlElement("amountForeign")]
        public decimal? AmountForeign { get; set; }

        /// <summary>
        /// DataType date makes XmlSerializer write only the calendar date, without time; a null
        /// Date is left out entirely through this method.
        /// </summary>
        public bool ShouldSerializeDate()
        {
            return Date != null;
        }

        /// <summary>
        /// Zero amounts are still written, as only null is skipped.
        /// </summary>
        public bool ShouldSerializeAmountHome()
        {
            return AmountHome != null;
        }

        public bool ShouldSerializeAmountForeign()
        {
            return AmountForeign != null;
        }
    }
}
