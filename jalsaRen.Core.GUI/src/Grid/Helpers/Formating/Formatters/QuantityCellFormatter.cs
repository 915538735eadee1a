using System;

using DevExpress.XtraGrid.Views.Base;

using jalsaRen.Core.Data;
using jalsaRen.Core.Formating;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.GUI.Grid.Helpers.Formating.Formatters
{
    /// <summary>
    /// Formatter which is able to format CustomColumnDisplayTextEventArgs with Quantity format.
    /// </summary>
    public class QuantityCellFormatter : ICellFormatter
    {
        readonly ILocalItemStore itemStore;

        public QuantityCellFormatter(ILocalItemStore itemStore)
        {
            if (itemStore == null)
                throw new ArgumentNullException(nameof(itemStore));
            this.itemStore = itemStore;
        }

        /// <summary>
        /// Format given cell value to string.
        /// </summary>
        /// <param name="e">Event args providing access to format cell - set DisplayText to formatted value</param>
        /// <param name="unit">Unit of quantity</param>
        /// <param name="format">Format which is supported</param>  
        public void FormatCell(CustomColumnDisplayTextEventArgs e, Guid? unit, string format)
        {
            if (!HandlesFormat(format)) throw new InvalidOperationException("This formatter does not handle format '" + format + "'.");

            var value = DBNullHelper.Get<object>(e.Value);

            string unitSign = null;
            if (unit != null)
            {
                unitSign = new EnumerationsManager(itemStore).GetEnumValue((Guid)unit, "Units");
            }

            int decimalPlaces = new GlobalSettingsManager(itemStore).NumberOfDecimalPlaces;

            // A null value is shown as zero.
            if (value == null) value = 0.0;

            string itemChildrenGoal = new NumericFormatter(Convert.ToDouble(value), decimalPlaces).Format();

            // Without a unit a trailing space remains, for example "5.00 ".
            e.DisplayText = itemChildrenGoal + " " + unitSign;
        }

        /// <summary>
        /// Format supported by this formatter.
        /// As reference http://msdn.microsoft.com/en-us/library/c8abdywt(v=vs.90).aspx
        /// </summary>
        public bool HandlesFormat(string format)
        {
            if (format == null)
                throw new ArgumentNullException(nameof(format));

            return format.Equals("Q");
        }
    }
}
