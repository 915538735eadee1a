/*
 * Keeps exchange rates in a list for enumeration and in a dictionary keyed by input plus output
 * code for lookup; derived sources fill both through AddExchangeRate from their LoadData.
 */
using System;
using System.Collections.Generic;

namespace jalsaRen.Core.Api.CurrencyExchangeRates.Sources
{
    public abstract class ExchangeRatesSourceBase
    {
        private List<ExchangeRate> exchangeRates;
        private Dictionary<string, ExchangeRate> exchangeRatesDictionary;

        public abstract void LoadData();

        /// <summary>
        /// Replaces all rates. If an entry is null, invalid or a duplicate, the resulting exception
        /// leaves only the entries added before it.
        /// </summary>
        public void SetExchangeRates(List<ExchangeRate> newExchangeRates)
        {
            this.exchangeRates.Clear();
            this.exchangeRatesDictionary.Clear();

            foreach (var exchangeRate in newExchangeRates)
            {
                this.AddExchangeRate(exchangeRate);
            }
        }

        public ExchangeRatesSourceBase()
        {
            this.exchangeRates = new List<ExchangeRate>();
            this.exchangeRatesDictionary = new Dictionary<string, ExchangeRate>();
        }

        public void AddExchangeRate(ExchangeRate exchangeRate)
        {
            if (exchangeRate == null)
            {
                throw new ArgumentNullException("exchangeRate");
            }

            if (exchangeRate.IsValid())
            {
                // The key is the two upper-cased codes concatenated, so EUR and USD give EURUSD;
                // Dictionary.Add throws on a second rate for the same pair.
                exchangeRatesDictionary.Add(exchangeRate.InputCurrrency.ToUpper() + exchangeRate.OutputCurrrency.ToUpper(), exchangeRate);

                this.exchangeRates.Add(exchangeRate);
            }
            else
            {
                throw new InvalidOperationException("Added ExchangeRate object not passed through base IsValid() method.");
            }
        }

        public virtual ExchangeRate GetExchangeRate(string inputCurrency, string outputCurrency)
        {
            ExchangeRate exchangeRate;

            // The codes are not upper-cased here, so lookups must use upper-case codes; eur and
            // usd form eurusd and return null.
            if (exchangeRatesDictionary.TryGetValue(inputCurrency + outputCurrency, out exchangeRate))
            {
                return exchangeRate;
            }

            return null;
        }

        public virtual ExchangeRate[] GetExchangeRates()
        {
            return exchangeRates.ToArray();
        }
    }
}
