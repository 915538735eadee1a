using System;

using DevExpress.XtraGrid.Views.Base;

using jalsaRen.Core.Data;
using jalsaRen.Core.Formating;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.GUI.Grid.Helpers.Formating.Formatters
{
    /// <summary>
    /// Formatter which is able to format CustomColumnDisplayTextEventArgs with Currency format.
    /// </summary>
    public class CurrencyCellFormatter : ICellFormatter
    {
        readonly ILocalItemStore itemStore;
        public CurrencyCellFormatter(ILocalItemStore itemStore)
        {
            if (itemStore == null) throw new ArgumentNullException(nameof(itemStore));
            this.itemStore = itemStore;
        }

        /// <summary>
        /// Format given cell value to string.
        /// </summary>
        /// <param name="e">Event args providing access to format cell - set DisplayText to formatted value</param>
        /// <param name="unit">Unit of currency</param>
        /// <param name="format">Format which is supported (https://research.microsoft.com/en-us/um/redmond/projects/clickonce/visstudio/devguide/standardnumericformatstrings.htm)</param>  
        public void FormatCell(CustomColumnDisplayTextEventArgs e, Guid? unit, string format)
        {
            // Only "C" is accepted, case-sensitive; "c" or "C2" are rejected.
            if (!HandlesFormat(format))
                throw new InvalidOperationException("This formatter does not handle format '" + format + "'.");
            
            object value = DBNullHelper.Get<object>(e.Value);
            string unitSign = null;

            if (unit != null)
            {
                unitSign = new EnumerationsManager(itemStore).GetEnumValue((Guid) unit, "Currency");
            }

            int decimalPlaces = new GlobalSettingsManager(itemStore).NumberOfDecimalPlaces;

            // Decimal places come from global settings, not from the format string.
            e.DisplayText = new CurrencyFormatter(Convert.ToDouble(value ?? 0.0), decimalPlaces, unitSign).Format();
        }


        /// <summary>
        /// Format supported by this formatter.
        /// As reference http://msdn.microsoft.com/en-us/library/c8abdywt(v=vs.90).aspx
        /// </summary>
        public bool HandlesFormat(string format)
        {
            if (format == null)
                throw new ArgumentNullException(nameof(format));

            return format.Equals("C");
        }
    }
}
