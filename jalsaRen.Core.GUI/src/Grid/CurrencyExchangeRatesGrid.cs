/*
 * Editable grid of currency exchange rates that adds validation and a derived Valid flag to the
 * generic outlook grid. InitializeSingleTypeDataGrid must run first, because it creates the
 * validator and enumeration manager that the editing handlers use. New rows start as one-day rates
 * for today. Whenever From or To is edited in a data row, Valid is recomputed from the To date.
 * Existing rows are validated cell by cell in OnValidatingEditor against a copy holding the
 * pending value, while rows with negative handles are validated as a whole in OnValidateRow, and
 * editing is refused for rows whose currencies are hidden in the Currency enumeration.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using DevExpress.Utils.Menu;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using jalsaRen.Core.Data;
using jalsaRen.Core.Expressions;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Common.Helpers;
using jalsaRen.Core.GUI.Common.Interfaces;
using jalsaRen.Core.GUI.EventArgs;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Xml;
using jalsaRen.Core.Xml.TableDefinition;

namespace jalsaRen.Core.GUI.Grid
{
    public sealed class CurrencyExchangeRatesGrid : jalsaRenOutlookGrid
    {
        #region Constants
        /// <summary>
        /// Column names in the bound rate table; the handlers below read and write rows by these
        /// names.
        /// </summary>
        public const string ID_COLUMN = "_ID";
        public const string INPUT_CURRENCY_COLUMN = "InputCurrencyEn";
        public const string OUTPUT_CURRENCY_COLUMN = "OutputCurrencyEn";
        public const string FROM_COLUMN = "From";
        public const string TO_COLUMN = "To";
        public const string RATE_COLUMN = "Rate";
        public const string VALID_COLUMN = "Valid";
        public const string CREATED_BY_COLUMN = "CreatedByGUID";
        public const string OWNER_COLUMN = "OwnerGUID";
        public const string MODIFIED_COLUMN = "ModifiedByGUID";
        public const string ITEM_CREATED_COLUMN = "ItemCreated";
        public const string ITEM_CHANGED_COLUMN = "ItemChanged";
        #endregion

        #region Fields
        /// <summary>
        /// Null until InitializeSingleTypeDataGrid runs; OnValidateRow and OnValidatingEditor
        /// dereference it without a check.
        /// </summary>
        private CurrencyExchangeRatesValidator validator;
        /// <summary>
        /// Also created in InitializeSingleTypeDataGrid; OnShowingEditor uses it to check whether
        /// both currencies are visible.
        /// </summary>
        private EnumerationsManager enumManager;
        #endregion

        #region Constructors

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="CurrencyExchangeRatesGrid"/>.
        /// </summary>
        public CurrencyExchangeRatesGrid()
        {
            this.ShowOpenMenuItem = false;
        }
        #endregion

        #region Public methods
        public override void InitializeSingleTypeDataGrid(IUserLicenseLocalItemStore itemStore, string table, string layoutStorageSubkey = "OutlookGrid", bool checkPermissions = true)
        {
            base.InitializeSingleTypeDataGrid(itemStore, table, layoutStorageSubkey, checkPermissions);

            this.validator = new CurrencyExchangeRatesValidator(this.GridView, itemStore);
            this.enumManager = new EnumerationsManager(itemStore, true, null);
            // Cleared after the base call; together with the empty ShowNoItemsControl override,
            // the grid does not switch to a no-items view when there are no rates.
            ShowNoItemsPage = false;
        }

        /// <summary>
        /// Отображает представление с информацией о том, что нет данных для отображения.
        /// </summary>
        public override void ShowNoItemsControl()
        {
            // Do nothing
        }
        #endregion

        #region Protected methods
        protected override void OnInitNewRow(DataRow row)
        {
            base.OnInitNewRow(row);
            // A new rate starts with From and To both today and Valid true, which agrees with
            // IsExchangeRateActive: a To date of today counts as active.
            row[VALID_COLUMN] = true;
            row[FROM_COLUMN] = DateTime.Today;
            row[TO_COLUMN] = DateTime.Today;
        }

        protected override void OnColumnEditValueChanged()
        {
            base.OnColumnEditValueChanged();

            // Edits in the auto-filter row are filter criteria, not data, so Valid is not
            // recalculated for them.
            if (this.gridView.IsFilterRow(this.gridView.FocusedRowHandle))
            {
                return;
            }

            GridColumn focusedColumn = this.gridView.FocusedColumn;
            // Only the two date columns affect Valid; editing Rate or a currency leaves it as it
            // is.
            if (focusedColumn.FieldName != FROM_COLUMN && focusedColumn.FieldName != TO_COLUMN)
            {
                return;
            }

            this.UpdateValidValue();
        }

        protected override void OnValidateRow(object sender, ValidateRowEventArgs e)
        {
            // Non-negative handles are existing data rows, which OnValidatingEditor checks per
            // cell; only negative handles, such as the new-item row, are validated as a whole
            // here.
            if (e.RowHandle >= 0)
            {
                return;
            }

            DataRowView dataRowView = (DataRowView)e.Row;
            if (dataRowView == null)
            {
                return;
            }

            DataRow row = dataRowView.Row;
            if (row == null)
            {
                return;
            }

            string errorText;
            // Setting Valid to false keeps the row uncommitted and passes the validator's message
            // on to OnInvalidRowException.
            if (!this.validator.IsRowValid(row, out errorText))
            {
                e.Valid = false;
                e.ErrorText = errorText;
            }
        }

        protected override void OnInvalidRowException(object sender, InvalidRowExceptionEventArgs e)
        {
            // The validator's text gets a resource question appended; answering Yes keeps the row
            // in editing through NoAction, while any other answer ignores the exception and closes
            // the active editor.
            string newErrorText = e.ErrorText + " " + this.GetResourceString("DoYouWantToContinueEditingTheRecord");
            if (MessageBoxHelper.Ask(this, newErrorText, MessageBoxIcon.Question,
                MessageBoxDefaultButton.Button1) != DialogResult.Yes)
            {
                e.ExceptionMode = DevExpress.XtraEditors.Controls.ExceptionMode.Ignore;
                this.GridView.HideEditor();
            }
            else
            {
                e.ExceptionMode = DevExpress.XtraEditors.Controls.ExceptionMode.NoAction;
            }
        }

        protected override void OnValidatingEditor(object sender, DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventArgs e)
        {
            // Only existing data rows are checked here; new rows wait for OnValidateRow.
            if (this.GridView.FocusedRowHandle < 0)
            {
                return;
            }

            // The validator sees the row as it would be after the pending editor value is
            // committed, not the row's current contents.
            DataRow row = this.GetChangedDataRow(e.Value);
            string errorText;
            if (!this.validator.IsRowValid(row, out errorText))
            {
                e.Valid = false;
                e.ErrorText = errorText;
            }

            // The base handler runs after this check and receives e with Valid and ErrorText
            // already set.
            base.OnValidatingEditor(sender, e);
        }

        protected override void OnInvalidValueException(object sender, DevExpress.XtraEditors.Controls.InvalidValueExceptionEventArgs e)
        {
            // Unlike the row case, an invalid cell value is not offered for further editing: the
            // user is informed, the exception is ignored and the editor is closed.
            e.ExceptionMode = DevExpress.XtraEditors.Controls.ExceptionMode.Ignore;
            MessageBoxHelper.Inform(this, e.ErrorText, MessageBoxButtons.OK);
            this.GridView.HideEditor();
        }

        protected override void OnShowingEditor(object sender, CancelEventArgs e)
        {
            // Null for a negative focused handle, so new-item and filter rows are never blocked
            // here.
            DataRow row = this.GetGridViewFocusedRow();
            if (row == null)
            {
                return;
            }

            Guid inputCurrency = (Guid)row[INPUT_CURRENCY_COLUMN];
            Guid outputCurrency = (Guid)row[OUTPUT_CURRENCY_COLUMN];

            // If either currency is not visible in the Currency enumeration, the editor is
            // cancelled and the row cannot be edited.
            if (!this.enumManager.IsEnumValueVisible(inputCurrency, "Currency") ||
                !this.enumManager.IsEnumValueVisible(outputCurrency, "Currency"))
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// This grid returns null instead of menu items for copying a record, printing and creating
        /// a new item.
        /// </summary>
        public override DXMenuItem CreateCopyRecordMenuItem()
        {
            return null;
        }

        public override DXMenuItem CreatePrintMenuItem()
        {
            return null;
        }

        public override DXMenuItem CreateNewMenuItem()
        {
            return null;
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Обновить значения ячейки Valid.
        /// </summary>
        private void UpdateValidValue()
        {
            DataRowView row = this.gridView.GetFocusedRow() as DataRowView;
            if (row == null)
            {
                return;
            }

            // Valid is written into the underlying DataRow, and the row is refreshed so the new
            // value is drawn at once.
            row.Row[VALID_COLUMN] = this.IsExchangeRateActive(row.Row);
            this.gridView.RefreshRow(this.gridView.FocusedRowHandle);
        }

        /// <summary>
        /// Once both dates are set, only To decides: To yesterday gives false, To today or later
        /// gives true, and From is checked only for being present. A missing From or To gives
        /// false.
        /// </summary>
        private bool IsExchangeRateActive(DataRow dataRow)
        {
            DateTime? from = dataRow.GetDateTime(FROM_COLUMN);
            DateTime? to = dataRow.GetDateTime(TO_COLUMN);
            if (!from.HasValue || !to.HasValue)
            {
                return false;
            }

            if (to.Value.Date >= DateTime.Today.Date)
            {
                return true;
            }

            return false;
        }

        private DataRow GetChangedDataRow(object newValue)
        {
            // Клонируем фокусированную строку грида и подставляем в нее новое значение из дата редактора.
            DataRow dataRow = this.GetGridViewFocusedRow().CloneDataRow();
            // The new value goes into the field of the focused column; null becomes DBNull.Value
            // because a DataRow stores missing values as DBNull.
            string fieldName = this.GridView.FocusedColumn.FieldName;
            dataRow[fieldName] = newValue ?? DBNull.Value;
            return dataRow;
        }

        private DataRow GetGridViewFocusedRow()
        {
            // Negative handles such as new-item, filter or group rows yield null instead of a
            // DataRow.
            if (this.GridView.FocusedRowHandle < 0)
            {
                return null;
            }

            return ((DataRowView)GridView.GetRow(this.GridView.FocusedRowHandle)).Row;
        }
        #endregion
    }
}
