/*
 * Checks one row of a currency exchange rate grid before it is accepted. The row needs two
 * different currencies, a rate above zero and both dates set with From not after To, and no other
 * row in the grid's table may hold the same currency pair, in either direction, for an overlapping
 * period. IsRowValid is the only public entry. Each private check takes errorText by ref, writes a
 * resource message into it only when it fails, and returns its result. The grid view supplies the
 * table of other rows through its DataView data source, and the item store is used only to look up
 * currency names for the overlap message.
 */
using System;
using System.Data;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Common.DataGrid.Views;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.GUI.Grid
{
    /// <summary>
    /// Проверяет строки таблицы курсов валют.
    /// </summary>
    internal sealed class CurrencyExchangeRatesValidator
    {
        #region Fields
        /// <summary>
        /// The overlap search reads the table behind this view's DataView, so it compares the row
        /// with every row that table holds.
        /// </summary>
        private readonly GridView gridView;
        /// <summary>
        /// Used only to build the EnumerationsManager that names the currencies in the overlap
        /// message.
        /// </summary>
        private readonly ILocalItemStore itemStore;
        #endregion

        #region Constructors
        /// <summary>
        /// Both arguments are required, and a null one throws ArgumentNullException before any
        /// field is assigned.
        /// </summary>
        public CurrencyExchangeRatesValidator(GridView gridView, ILocalItemStore itemStore)
        {
            if (gridView == null)
            {
                throw new ArgumentNullException("gridView");
            }

            if (itemStore == null)
            {
                throw new ArgumentNullException("itemStore");
            }

            this.gridView = gridView;
            this.itemStore = itemStore;
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Checks run in order currencies, rate, dates, overlap; the first failure sets errorText
        /// and stops. The overlap check casts the dates, so it must stay after the date check.
        /// </summary>
        public bool IsRowValid(DataRow row, out string errorText)
        {
            // Cleared first so that a row which passes every check returns true with errorText
            // null.
            errorText = null;

            if (!this.ValidateCurrenciesColumns(row, ref errorText))
            {
                return false;
            }

            if (!this.ValidateRateColumn(row, ref errorText))
            {
                return false;
            }

            if (!this.ValidateDateTimeColumns(row, ref errorText))
            {
                return false;
            }

            // Unlike the checks above, this one returns true on failure, meaning a conflicting row
            // exists, so its result is not negated.
            if (this.CurrencyRateExchangeAlreadyExist(row, ref errorText))
            {
                return false;
            }

            return true;
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Returns true on the first overlapping row found and sets errorText only then. For
        /// example, the row USD→EUR for days 1–10 conflicts with an existing EUR→USD row for days
        /// 5–15, because 1 &lt;= 15 and 5 &lt;= 10.
        /// </summary>
        private bool CurrencyRateExchangeAlreadyExist(DataRow row, ref string errorText)
        {
            DataRow[] sameRows = this.GetSameCurrencyExchangeRows(row);
            if (sameRows.IsEmpty())
            {
                return false;
            }

            // Both rows' dates are cast directly; rows found by the filter are expected to have
            // both dates filled.
            DateTime from = (DateTime)row[CurrencyExchangeRatesGrid.FROM_COLUMN];
            DateTime to = (DateTime)row[CurrencyExchangeRatesGrid.TO_COLUMN];
            foreach (DataRow sameRow in sameRows)
            {
                DateTime sameFrom = (DateTime)sameRow[CurrencyExchangeRatesGrid.FROM_COLUMN];
                DateTime sameTo = (DateTime)sameRow[CurrencyExchangeRatesGrid.TO_COLUMN];
                if (this.DatesAreOverlaped(from, to, sameFrom, sameTo))
                {
                    errorText = this.GetCurrencyRateExchangeExistInPeriodErrorText(row);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The resource text gets the input currency name as {0} and the output currency name as
        /// {1}.
        /// </summary>
        private string GetCurrencyRateExchangeExistInPeriodErrorText(DataRow row)
        {
            // Currency names for the message come from the Currency enumeration.
            EnumerationsManager enumManager = new EnumerationsManager(this.itemStore, true, null);
            return string.Format(this.GetResourceString("CurrencyRateExchangeExistInPeriod"),
                enumManager.GetEnumValue((Guid)row[CurrencyExchangeRatesGrid.INPUT_CURRENCY_COLUMN], "Currency"),
                enumManager.GetEnumValue((Guid)row[CurrencyExchangeRatesGrid.OUTPUT_CURRENCY_COLUMN], "Currency"));
        }

        /// <summary>
        /// Days 1–9 and 10–20 do not overlap, because the check 10 &lt;= 9 fails.
        /// </summary>
        private bool DatesAreOverlaped(DateTime dtStart1, DateTime dtEnd1, DateTime dtStart2, DateTime dtEnd2)
        {
            // Inclusive on both ends: 1–10 and 10–20 overlap because they share day 10.
            return dtStart1 <= dtEnd2 && dtStart2 <= dtEnd1;
        }

        /// <summary>
        /// The grid's DataSource is expected to be a DataView. Its Table property gives the rows
        /// that are searched.
        /// </summary>
        private DataRow[] GetSameCurrencyExchangeRows(DataRow row)
        {
            DataTable table = ((DataView)this.gridView.DataSource).Table;
            if (table == null || table.Rows == null)
            {
                return null;
            }

            // Matches the same currency pair in either direction, so USD→EUR conflicts with
            // EUR→USD, and excludes the row itself by _ID. The values are inlined into the filter
            // text.
            string filter = string.Format("(({0} = '{3}' AND {1} = '{4}') OR ({0} = '{4}' AND {1} = '{3}')) AND ({2} <> {5})",
                CurrencyExchangeRatesGrid.INPUT_CURRENCY_COLUMN, CurrencyExchangeRatesGrid.OUTPUT_CURRENCY_COLUMN,
                CurrencyExchangeRatesGrid.ID_COLUMN, row[CurrencyExchangeRatesGrid.INPUT_CURRENCY_COLUMN],
                row[CurrencyExchangeRatesGrid.OUTPUT_CURRENCY_COLUMN], row[CurrencyExchangeRatesGrid.ID_COLUMN]);
            // DataTable.Select returns an empty array when no row matches the filter.
            return table.Select(filter);
        }

        /// <summary>
        /// Null and DBNull are treated alike. From is checked before To, so a row with both dates
        /// missing reports only the From message.
        /// </summary>
        private bool ValidateDateTimeColumns(DataRow row, ref string errorText)
        {
            object from = row[CurrencyExchangeRatesGrid.FROM_COLUMN];
            object to = row[CurrencyExchangeRatesGrid.TO_COLUMN];

            if (jalsaRen.Core.Utility.IsNullOrDbNull(from))
            {
                errorText = this.GetResourceString("FieldFromIsEmpty");
                return false;
            }

            if (jalsaRen.Core.Utility.IsNullOrDbNull(to))
            {
                errorText = this.GetResourceString("FieldToIsEmpty");
                return false;
            }

            // Equal dates are allowed, giving a one-day period.
            if ((DateTime)to < (DateTime)from)
            {
                errorText = this.GetResourceString("FieldFromMustBeLessOrEqualToFieldTo");
                return false;
            }

            return true;
        }

        /// <summary>
        /// The input currency is checked before the output currency. Once both are filled, they are
        /// compared as Guid values, so both columns must hold Guids.
        /// </summary>
        private bool ValidateCurrenciesColumns(DataRow row, ref string errorText)
        {
            object inputCurrency = row[CurrencyExchangeRatesGrid.INPUT_CURRENCY_COLUMN];
            object outputCurrency = row[CurrencyExchangeRatesGrid.OUTPUT_CURRENCY_COLUMN];

            if (jalsaRen.Core.Utility.IsNullOrDbNull(inputCurrency))
            {
                errorText = this.GetResourceString("FieldInputCurrencyIsEmpty");
                return false;
            }

            if (jalsaRen.Core.Utility.IsNullOrDbNull(outputCurrency))
            {
                errorText = this.GetResourceString("FieldOutputCurrencyIsEmpty");
                return false;
            }

            if ((Guid)inputCurrency == (Guid)outputCurrency)
            {
                errorText = this.GetResourceString("InputAndOutputCurrencyAreEqual");
                return false;
            }

            return true;
        }

        private bool ValidateRateColumn(DataRow row, ref string errorText)
        {
            // An empty rate is reported separately from a zero or negative one.
            decimal? rate = row.GetDecimal(CurrencyExchangeRatesGrid.RATE_COLUMN, null);
            if (!rate.HasValue)
            {
                errorText = this.GetResourceString("FieldRateIsEmpty");
                return false;
            }

            // Zero fails together with negative values, so the rate must be strictly above zero.
            // For example, 0.5 passes while 0 and -1 fail.
            if (rate.Value <= 0)
            {
                errorText = this.GetResourceString("ExchangeRateMustBePositive");
                return false;
            }

            return true;
        }
        #endregion
    }
}
