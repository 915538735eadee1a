/*
 * Holds one rate from an input to an output currency with its validity period; all values are
 * fixed by the constructor.
 */
using System;

namespace jalsaRen.Core.Api.CurrencyExchangeRates
{
    public class ExchangeRate
    {
        public string InputCurrrency { get; private set; }
        public string OutputCurrrency { get; private set; }
        public decimal Rate { get; private set; }

        public DateTime ValidFrom { get; private set; }
        public DateTime ValidTo { get; private set; }

        /// <summary>
        /// Requires both codes and a positive rate; zero or negative rates fail.
        /// </summary>
        public bool IsValid()
        {
            return (this.InputCurrrency != null
                && this.OutputCurrrency != null
                && this.Rate > decimal.Zero);
        }

        public ExchangeRate(string inputCurrrencyAlphabeticCode, string outputCurrrencyAlphabeticCode, decimal rate, DateTime validFrom, DateTime validTo)
        {
            // Codes are upper-cased, so eur is stored as EUR; null codes stay null.
            this.InputCurrrency = inputCurrrencyAlphabeticCode?.ToUpper();
            this.OutputCurrrency = outputCurrrencyAlphabeticCode?.ToUpper();
            this.Rate = rate;
            this.ValidFrom = validFrom;
            this.ValidTo = validTo;
        }
    }
}
