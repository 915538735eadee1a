/*
 * Downloads a euro reference-rate XML document from a configured URL and registers one
 * EUR-to-currency ExchangeRate per listed currency in the base class. LoadData must be called
 * before any rates are read. Download and parse failures are both logged and rethrown to the
 * caller. Every rate gets the day the instance was created as both the start and the end of its
 * validity.
 */
using log4net;
using System;
using System.Globalization;
using System.Net;
using System.Xml;

namespace jalsaRen.Core.Api.CurrencyExchangeRates.Sources
{
    public class EcbEuropaEuSource : ExchangeRatesSourceBase, IExchangeRatesSource
    {
        private string url;

        private readonly string inputCurrencyCode = "EUR";
        /// <summary>
        /// DateTime.Today is read once when the instance is built, so a source kept across midnight
        /// still stamps its rates with the earlier day.
        /// </summary>
        private readonly DateTime validFrom = DateTime.Today;
        private readonly DateTime validTo = DateTime.Today;

        public EcbEuropaEuSource(string url) : base()
        {
            this.url = url;
        }

        public override void LoadData()
        {
            string xmlString = null;

            using (WebClient webClient = new WebClient())
            {
                try
                {
                    xmlString = webClient.DownloadString(url);
                }
                catch (Exception ex)
                {
                    Logger.LogError($"EcbEuropaEuSource: Cannot download xml string from '{url}'", ex);
                    throw;
                }
            }

            try
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(xmlString);

                XmlNamespaceManager nsmgr = new XmlNamespaceManager(doc.NameTable);
                nsmgr.AddNamespace("gesmes", "http://www.gesmes.org/xml/2002-08-01");
                nsmgr.AddNamespace("default", "http://www.ecb.int/vocabulary/2002-08-01/eurofxref");

                // Only the third nesting level of Cube elements is read. Each such node must carry
                // currency and rate attributes, and a missing attribute throws and is reported by
                // the catch below.
                foreach (XmlNode xmlNode in doc.SelectNodes("/gesmes:Envelope/default:Cube/default:Cube/default:Cube", nsmgr))
                {
                    string outputCurrency = xmlNode.Attributes.GetNamedItem("currency").Value;
                    // The rate is parsed with the invariant culture, so a value like 1.0823 keeps
                    // its decimal point whatever the machine's culture is.
                    decimal rate = Convert.ToDecimal(xmlNode.Attributes.GetNamedItem("rate").Value, CultureInfo.InvariantCulture);

                    if (string.IsNullOrEmpty(outputCurrency) || rate <= decimal.Zero)
                    {
                        Logger.LogWarning($"EcbEuropaEuSource: Parsed not allowed values. outputCurrency = '{outputCurrency}', rate = '{rate}'");
                        continue;
                    }

                    // Earlier rates are not cleared, so calling LoadData twice on one instance
                    // makes AddExchangeRate throw for the repeated currency key.
                    this.AddExchangeRate(new ExchangeRate(inputCurrencyCode, outputCurrency, rate, validFrom, validTo));
                }
            }
            catch (Exception ex)
            {
                Logger.LogError("EcbEuropaEuSource: Cannot parse xml string for exchange rates.", ex);
                throw;
            }
        }

        public string GetInputCurrencyCode()
        {
            return inputCurrencyCode;
        }
    }
}
