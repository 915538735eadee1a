/*
 * VAT rate kinds serialized as their XmlEnum text. Low is 1 and High is 2 even though High is
 * declared first, and each historical variant is 100 plus its current value, so historyLow is 101.
 */
using System;
using System.Xml.Serialization;

namespace jalsaRen.Core.Api.Pohoda.Enumerations
{
    /// <summary>
    /// Vat rate type
    /// </summary>
    [Serializable]
    public enum VatRateType
    {
        [XmlEnum("none")]
        None = 0,
        [XmlEnum("high")]
        High = 2,
        [XmlEnum("low")]
        Low = 1,
        [XmlEnum("third")]
        Third = 3,
        [XmlEnum("historyHigh")]
        HistoricalHigh = 102,
        [XmlEnum("historyLow")]
        HistoricalLow = 101,
        [XmlEnum("historyThird")]
        HistoricalThird = 103
    }
}
