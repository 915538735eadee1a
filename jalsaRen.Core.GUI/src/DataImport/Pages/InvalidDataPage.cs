using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using jalsaRen.Core.DataImporter;
using jalsaRen.Core.DataImporter.ImportItemResults;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.DataImport.Controls;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.GUI.DataImport.Pages
{
    /// <summary>
    /// Lists the values the import could not process, one row per failed field, so the user can
    /// type a new value or skip the field. The import waits until Process or Cancel is clicked.
    /// </summary>
    public class InvalidDataPage : DataImportDialogPageBase
    {
        #region   Fields

        private readonly Dictionary<ImportProcessFailedResultBase, RepositoryItem> editors = new Dictionary<ImportProcessFailedResultBase, RepositoryItem>();
        private ImportProcessFailedArgs importProcessFailedArgs;

        private GridControlBase gridControl;
        private InvalidDataPageGridView gridView;
        private GridColumn colNewValue;
        private GridColumn colSkip;

        #endregion

        public InvalidDataPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Raised after the user changed a new value or a skip flag.
        /// </summary>
        public event EventHandler InvalidDataEdited;

        public override string HeaderText => this.GetResourceString("InvalidDataHeader");

        public override string GetTitle() => ResourceManager.GetResourceString("MENU_ITEM_IMPORT_FROM_EXCEL");

        /// <summary>
        /// Text and state follow the same rule as the dialog's update after each edit.
        /// </summary>
        public override ImportDialogButtonDescriptor ProcessButton
        {
            get
            {
                bool isImportReady = IsImportReady(out int recordsAbleToImport, out bool anyRecordOnInvalidPage);
                string translationKey = !anyRecordOnInvalidPage ? "TryAgain" :
                                        recordsAbleToImport == 0 || !isImportReady ? "Import" : "PartialImport";
                return new ImportDialogButtonDescriptor(translationKey, isImportReady, ButtonKind.Accept, false, OnProcessButtonClick);
            }
        }

        public override ImportDialogButtonDescriptor CancelButton => new ImportDialogButtonDescriptor("Cancel", true, ButtonKind.Cancel, false, OnCancelButtonClick);

        public override ImportDialogButtonDescriptor BackButton => null;

        internal void LoadImportProcessorResult(ImportProcessFailedArgs importProcessFailedArgs, IUserLicenseLocalItemStore itemStore)
        {
            this.importProcessFailedArgs = importProcessFailedArgs ?? throw new ArgumentNullException(nameof(importProcessFailedArgs));
            gridControl.DataSource = importProcessFailedArgs.FailedImportProcessorResults;
            // The buttons are built again from the loaded results.
            IsInitialized = true;
        }

        /// <summary>
        /// An item can be imported when every failed field of it is resolved (new value or skip);
        /// items that did not fail at all count too. Import is possible while at least one item
        /// can be imported.
        /// </summary>
        internal bool IsImportReady(out int recordsAbleToImport, out bool anyRecordOnInvalidPage)
        {
            int unresolvedItemsCount = (importProcessFailedArgs?.FailedImportProcessorResults ?? new List<ImportProcessFailedResultBase>())
                .GroupBy(x => x.ProcessedItem)
                .Count(errorsByItem => errorsByItem.Any(x => !x.IsResolved));

            anyRecordOnInvalidPage = unresolvedItemsCount > 0;
            recordsAbleToImport = (importProcessFailedArgs?.AllItemsCount ?? 0) - unresolvedItemsCount;
            return recordsAbleToImport > 0;
        }

        #region   Event Handlers

        /// <summary>
        /// The progress page comes back first, then the waiting import goes on and saves the
        /// resolved items.
        /// </summary>
        private void OnProcessButtonClick(object sender, System.EventArgs e)
        {
            gridView.PostEditor();
            var args = importProcessFailedArgs;
            DataImportDialog.CurrentDialogState = DataImportDialog.DialogState.DataProcessing;
            args.InvokeInvalidDataProcessed();
        }

        /// <summary>
        /// Aborting the waiting import brings the dialog back to the columns mapping.
        /// </summary>
        private void OnCancelButtonClick(object sender, System.EventArgs e)
        {
            DataImportDialog.ImportDataBackgroundWorker?.Abort();
        }

        private void OnCustomRowCellEdit(object sender, CustomRowCellEditEventArgs e)
        {
            if (e.Column != colNewValue || !(gridView.GetRow(e.RowHandle) is ImportProcessFailedResultBase result))
            {
                return;
            }

            RepositoryItem editor = GetEditor(result);
            if (editor != null)
            {
                e.RepositoryItem = editor;
            }
        }

        /// <summary>
        /// Results without an editor cannot get a new value, and a read-only skip flag cannot be
        /// changed.
        /// </summary>
        private void OnShowingEditor(object sender, CancelEventArgs e)
        {
            if (!(gridView.GetFocusedRow() is ImportProcessFailedResultBase result))
            {
                return;
            }

            if (gridView.FocusedColumn == colNewValue)
            {
                e.Cancel = result.Skip || GetEditor(result) == null;
            }
            else if (gridView.FocusedColumn == colSkip)
            {
                e.Cancel = result.IsSkipValueReadOnly;
            }
        }

        private void OnCellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            gridView.RefreshData();
            InvalidDataEdited?.Invoke(this, System.EventArgs.Empty);
        }

        #endregion

        /// <summary>
        /// One editor per result, made once and kept by the grid.
        /// </summary>
        private RepositoryItem GetEditor(ImportProcessFailedResultBase result)
        {
            if (!editors.TryGetValue(result, out RepositoryItem editor))
            {
                editor = editors[result] = ImportErrorEditorFactory.GetEditor(result);
                if (editor != null)
                {
                    gridControl.RepositoryItems.Add(editor);
                }
            }

            return editor;
        }

        private GridColumn CreateColumn(string fieldName, string translationKey, bool allowEdit)
        {
            var column = new GridColumn
            {
                FieldName = fieldName,
                Caption = this.GetResourceString(translationKey),
                Visible = true,
                VisibleIndex = gridView.Columns.Count,
            };
            column.OptionsColumn.AllowEdit = allowEdit;
            gridView.Columns.Add(column);
            return column;
        }

        private void InitializeComponent()
        {
            gridControl = new GridControlBase();
            gridView = new InvalidDataPageGridView();

            ((ISupportInitialize)gridControl).BeginInit();
            ((ISupportInitialize)gridView).BeginInit();
            SuspendLayout();

            gridControl.Dock = DockStyle.Fill;
            gridControl.MainView = gridView;
            gridControl.Name = "gridControl";
            gridControl.ViewCollection.AddRange(new BaseView[] { gridView });

            gridView.GridControl = gridControl;
            gridView.Name = "gridView";
            gridView.OptionsView.ShowGroupPanel = false;

            CreateColumn(nameof(ImportProcessFailedResultBase.ExcelRowNumber), "InvalidDataDialog_GridColumns_ExcelRowNumber", false);
            CreateColumn(nameof(ImportProcessFailedResultBase.ExcelColumnName), "InvalidDataDialog_GridColumns_ExcelColumnName", false);
            CreateColumn(nameof(ImportProcessFailedResultBase.FieldName), "InvalidDataDialog_GridColumns_FieldName", false);
            CreateColumn(nameof(ImportProcessFailedResultBase.OriginalExcelValue), "InvalidDataDialog_GridColumns_ColumnValue", false);
            CreateColumn(nameof(ImportProcessFailedResultBase.ErrorDescription), "InvalidDataDialog_GridColumns_ErrorDescription", false);
            colNewValue = CreateColumn(nameof(ImportProcessFailedResultBase.NewValue), "InvalidDataDialog_GridColumns_NewValue", true);
            colSkip = CreateColumn(nameof(ImportProcessFailedResultBase.Skip), "InvalidDataDialog_GridColumns_Skip", true);

            gridView.CustomRowCellEdit += OnCustomRowCellEdit;
            gridView.ShowingEditor += OnShowingEditor;
            gridView.CellValueChanged += OnCellValueChanged;

            Controls.Add(gridControl);
            Name = "InvalidDataPage";

            ((ISupportInitialize)gridControl).EndInit();
            ((ISupportInitialize)gridView).EndInit();
            ResumeLayout(false);
        }
    }
}
