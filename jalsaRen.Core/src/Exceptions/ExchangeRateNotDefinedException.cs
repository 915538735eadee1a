/*
 * Reports that no exchange rate is defined between two currencies on a given date. Both currency
 * GUIDs are turned into codes through an EnumerationsManager built on the given item store. This
 * lookup runs twice: once in the static GetMessage to build the base message, and again in the
 * constructor body to fill the code properties. The store therefore has to be usable at the moment
 * the exception is created, and it is also kept in a private field.
 */
using System;
using jalsaRen.Core.Data;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.Exceptions
{
    [Serializable]
    public class ExchangeRateNotDefinedException : Exception
    {
        private readonly IItemStore itemStore;

        public Guid InputCurrencyGuid { get; private set; }

        public Guid OutputCurrencyGuid { get; private set; }

        public string InputCurrencyCode { get; private set; }

        public string OutputCurrencyCode { get; private set; }

        public DateTime Date { get; private set; }


        /// <summary>
        /// The base message comes from a static helper because the base constructor runs before
        /// this body, so it cannot use instance state.
        /// </summary>
        public ExchangeRateNotDefinedException(IItemStore itemStore, Guid inputCurrencyGuid, Guid outputCurrencyGuid,
            DateTime date) : base(GetMessage(itemStore, inputCurrencyGuid, outputCurrencyGuid, date))
        {
            this.itemStore = itemStore;
            InputCurrencyGuid = inputCurrencyGuid;
            OutputCurrencyGuid = outputCurrencyGuid;
            Date = date;
            string inputCurrencyCode;
            string outputCurrencyCode;
            GetCurrencyCodes(itemStore, inputCurrencyGuid, outputCurrencyGuid, out inputCurrencyCode,
                out outputCurrencyCode);

            InputCurrencyCode = inputCurrencyCode;
            OutputCurrencyCode = outputCurrencyCode;
        }

        private static void GetCurrencyCodes(IItemStore itemStore, Guid inputCurrencyGuid, Guid outputCurrencyGuid,
            out string inputCurrencyCode, out string outputCurrencyCode)
        {
            // Each GUID is looked up in the "Currency" enumeration, and the value returned becomes
            // the code shown in the message and the properties.
            var enumManager = new EnumerationsManager(itemStore, true, null);
            inputCurrencyCode = enumManager.GetEnumValue(inputCurrencyGuid, "Currency");
            outputCurrencyCode = enumManager.GetEnumValue(outputCurrencyGuid, "Currency");
        }

        private static string GetMessage(IItemStore itemStore, Guid inputCurrencyGuid, Guid outputCurrencyGuid,
            DateTime date)
        {
            string inputCurrencyCode;
            string outputCurrencyCode;
            GetCurrencyCodes(itemStore, inputCurrencyGuid, outputCurrencyGuid, out inputCurrencyCode,
                out outputCurrencyCode);

            // For example, codes "EUR" and "USD" give "Exchange rate between 'EUR' and 'USD' for
            // '<date>' is not defined.", where the date uses the current culture's short date
            // format.
            return "Exchange rate between '" + inputCurrencyCode + "' and '" + outputCurrencyCode + "' for '" +
                   date.ToShortDateString() + "' is not defined.";
        }
    }
}
