namespace jalsaRen.Core.Api.CurrencyExchangeRates.Sources
{
    /// <summary>
    /// Interface pro čtení aktuálních kurzů měn z bank
    /// </summary>
    public interface IExchangeRatesSource
    {
        /// <summary>
        /// GetInputCurrencyCode
        /// </summary>
        /// <returns>string</returns>
        string GetInputCurrencyCode();

        /// <summary>
        /// Metoda vrací seznam aktuálních směnných kurzů zadefinovaných v datovém zdroji
        /// </summary>
        /// <returns>Pole kurzů</returns>
        ExchangeRate[] GetExchangeRates();

        /// <summary>
        /// Metoda vrací aktuální směnný kurz
        /// </summary>
        /// <param name="inputCurrency">Vstupní měna</param>
        /// <param name="outputCurrency">Výstupní měna</param>
        /// <returns>Směnný kurz</returns>
        ExchangeRate GetExchangeRate(string inputCurrency, string outputCurrency);
    }
}
