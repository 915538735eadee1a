using DevExpress.Export.Xl;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using jalsaRen.Core.DataImporter.Data;
using jalsaRen.Core.DataImporter.ImportItemResults;
using jalsaRen.Core.DataImporter.ImportResults;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Common.Editors;
using jalsaRen.Core.GUI.DataImport.Interfaces;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Interfaces.DataImport;
using jalsaRen.Core.Modules;
using jalsaRen.Core.Net;
using jalsaRen.Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using LabelControl = jalsaRen.Core.GUI.Common.Editors.LabelControl;
using PanelControl = jalsaRen.Core.GUI.Common.Editors.PanelControl;

namespace jalsaRen.Core.GUI.DataImport.Pages
{
    public class ImportSummaryPage : DataImportDialogPageBase, IDataImportDialogPage
    {
        #region   Fields

        private readonly bool isSuccessful;
        private readonly IImportResult importResult;
        private readonly IItemStore itemStore;
        private string importReportFilePath = null;

        private IContainer components = null;
        private LabelControl lblSummary;
        private jalsaRen.Core.GUI.Common.Editors.PictureEdit importSuccessfulImage;
        private PanelControl panelControl;

        #endregion


        /// <summary>
        /// A null importResult counts as a failed import. The summary then falls back to the
        /// generic "import failed" text and the fail image. itemStore is required because the
        /// warning sheet builds item links from it.
        /// </summary>
        public ImportSummaryPage(IItemStore itemStore, IImportResult importResult = null)
            : this()
        {
            if (itemStore == null) {
                throw new ArgumentNullException("itemStore");
            }

            this.itemStore = itemStore;
            this.importResult = importResult;
            isSuccessful = (importResult?.Result == true);

            lblSummary.Text = importResult?.GetResultMessage() ?? this.GetResourceString("Import_ImportFailed");

            String imgName = isSuccessful ? "DataImportSuccess" : "DataImportFail";
            importSuccessfulImage.SvgImage = ResourceManager.Instance.GetScalableBitmap(imgName).SvgImage;
        }


        /// <summary>
        /// Used by the public constructor and the designer. It creates the controls that the public
        /// constructor fills in.
        /// </summary>
        private ImportSummaryPage()
        {
            InitializeComponent();
        }


        public override string HeaderText
        {
            get { return this.GetResourceString(isSuccessful ? "SuccessfulImportHeader" : "UnsuccessfulImportHeader"); }
        }

        public override ImportDialogButtonDescriptor ProcessButton
        {
            get
            {
                // A successful import offers no process button. Unknown failures offer sending the
                // log. Permission and item-id failures offer a retry. Any other result offers
                // nothing.
                if (importResult?.Result ?? false) {
                    return null;
                }

                switch (importResult) {
                    case UnknownReasonFailImportResult _:
                        return new ImportDialogButtonDescriptor("SendLog", enabled: true, ButtonKind.Accept, useDialogResult: false, OnSendLogButtonClick);

                    case InsufficientModulePermissionsImportResult _:
                    case InvalidItemIdImportResult _:
                        return new ImportDialogButtonDescriptor("TryAgain", enabled: true, ButtonKind.Accept, useDialogResult: false, OnRepeatDataImportButtonClick);
                }

                return null;
            }
        }

        public override ImportDialogButtonDescriptor CancelButton
        {
            get
            {
                // On success the default button is an accepting "OK". Otherwise it is a cancelling
                // "Cancel".
                return (importResult?.Result ?? false) ?
                    new ImportDialogButtonDescriptor("OK", enabled: true, ButtonKind.Accept, useDialogResult: true) :
                    new ImportDialogButtonDescriptor("Cancel", enabled: true, ButtonKind.Cancel, useDialogResult: true);
            }
        }

        public override ImportDialogButtonDescriptor SpecialButton
        {
            get
            {
                // Shown only once Initialze has stored a report path.
                return string.IsNullOrEmpty(importReportFilePath) ? null :
                    new ImportDialogButtonDescriptor("NotExportedToExcel", enabled: true, ButtonKind.Undefined, useDialogResult: false, OnOpenImportReportClick);
            }
        }


        public override string GetTitle()
        {
            return this.GetResourceString((importResult?.Result == true) ? "Import_ImportSucceed" : "Import_ImportFailed");
        }

        #region   Event Handlers
        
        protected override void OnHandleCreated(System.EventArgs e)
        {
            base.OnHandleCreated(e);

            // The report is built after the handle exists and after the current message is
            // handled, so the page is shown before the file is written.
            BeginInvoke(new MethodInvoker(Initialze));
        }


        private void Initialze()
        {
            // Report failures are only logged, so the summary page still works. IsInitialized is
            // set in both cases, and a null path hides the report button.
            try {
                importReportFilePath = CreateImportReport();
            }
            catch (Exception ex) {
                Logger.LogError("Error occurred during creation of import data log.", ex);
            }

            IsInitialized = true;
        }


        private void OnOpenImportReportClick(object sender, System.EventArgs e)
        {
            FileCommander.OpenFile(importReportFilePath, onlyIfHasDefaultApplication: false);
        }


        #region   Import Report

        private string CreateImportReport()
        {
            string GetReportFilePath()
            {
                var directoryPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                // When the Personal folder is unavailable, the report goes to a random temp
                // directory instead.
                if (!string.IsNullOrEmpty(directoryPath) && Directory.Exists(directoryPath)) {
                    directoryPath = Path.Combine(directoryPath, "jalsaRen");
                    if (!Directory.Exists(directoryPath)) {
                        Directory.CreateDirectory(directoryPath);
                    }
                }
                else {
                    directoryPath = FileSystem.GetRandomTempDirectoryPath();
                }

                // The file name carries the time to the second. A second report created within the
                // same second gets the same path, and FileMode.Create overwrites it.
                return Path.Combine(directoryPath, String.Format("ImportReport {0:yyyyMMddTHHmmss}.xlsx", DateTime.Now));
            }

            // A report is written only for a SuccessImportResult that still has failed or
            // ignored-failed results. Otherwise the method returns null, and SpecialButton then
            // stays hidden.
            if (!(importResult is SuccessImportResult successImportResult)) {
                return null;
            }
            
            if (successImportResult.FailedResults.Length + successImportResult.IgnoredFailedResults.Length == 0) {
                return null;
            }

            var exporter = XlExport.CreateExporter(XlDocumentFormat.Xlsx);

            var filePath = GetReportFilePath();
            using (var fileStream = new FileStream(filePath, FileMode.Create, FileAccess.ReadWrite))
            using (var document = exporter.CreateDocument(fileStream)) {
                // Cell values are formatted in the user's current culture.
                document.Options.Culture = System.Globalization.CultureInfo.CurrentCulture;

                var notImportedData = GetNotImportedData(successImportResult);
                if (!notImportedData.IsEmpty()) {
                    WriteNotImportedDataSheet(document, notImportedData);
                }

                // Warnings for items already listed on the not-imported sheet are skipped, so each
                // item appears on at most one sheet.
                var notImporteItemIdentifiers = notImportedData.Select(x => x.ImportItemIdentifier).ToArray();
                var additionalIgnoredFailedResults = successImportResult.IgnoredFailedResults
                    .Where(x => !notImporteItemIdentifiers.Contains(x.ProcessedItem.Item.ItemGuid));

                if (!additionalIgnoredFailedResults.IsEmpty()) {
                    WriteImportWarningsDataSheet(document, additionalIgnoredFailedResults);
                }
            }

            return filePath;
        }


        private void WriteNotImportedDataSheet(IXlDocument document, IEnumerable<RowWithErrors> notImportedData)
        {
            // Rotates the table columns so the last one becomes sheet column 0, and sheet column i
            // shows table column i - 1. With 4 table columns the sheet order is 3, 0, 1, 2. Sheet
            // column 0 gets the row-number header and right alignment, so the row counter is
            // expected in the last table column.
            int GetLastIndexFirst(DataColumnCollection tableColumns, int i)
            {
                return i == 0 ? tableColumns.Count - 1 : i - 1;
            }

            using (var sheet = document.CreateSheet()) {
                sheet.Name = this.GetResourceString("NotImportedRowsExportSheetName");
                
                // First() needs at least one row. The only caller writes this sheet only after
                // checking that notImportedData is not empty.
                var tableColumns = notImportedData.First().Row.Table.Columns;
                int colCount = tableColumns.Count;
                // Формируем столбцы
                for (int i = 0; i <= tableColumns.Count; i++) {
                    using (var column = sheet.CreateColumn()) {
                        if (i == colCount) {
                            // Задаём ширину столбца с описанием ошибок
                            column.WidthInCharacters = 256;
                            continue;
                        }

                        if (i == 0) {
                            column.WidthInCharacters = 9;
                        }
                    }
                }

                // Формируем заголовок
                using (var row = sheet.CreateRow()) {
                    for (int i = 0; i < tableColumns.Count; i++) {
                        using (var cell = row.CreateCell(i)) {
                            cell.Value = (i == 0) ? this.GetResourceString("InvalidDataDialog_GridColumns_ExcelRowNumber") : Convert.ToString(tableColumns[GetLastIndexFirst(tableColumns, i)].Caption);
                        }
                    }

                    // Добавляем заголовок конца таблицы
                    using (var cell = row.CreateCell(colCount)) {
                        cell.Value = this.GetResourceString("NotImportedData_ErrorDescription");
                    }
                }

                foreach (var errorsRow in notImportedData) {
                    using (var row = sheet.CreateRow()) {
                        var alignment = XlCellAlignment.FromHV(XlHorizontalAlignment.Left, XlVerticalAlignment.Top);

                        for (int i = 0; i < tableColumns.Count; i++) {
                            using (var cell = row.CreateCell(i)) {
                                cell.Value = Convert.ToString(errorsRow.Row[GetLastIndexFirst(tableColumns, i)]);

                                if (i == 0) {
                                    // Задаём выравнивание счётчика строк
                                    cell.ApplyFormatting(new XlCellFormatting {
                                        Alignment = XlCellAlignment.FromHV(XlHorizontalAlignment.Right, XlVerticalAlignment.Top)
                                    });
                                }
                                else if (errorsRow.Errors.Any(x => (x.ExcelColumnIndex == cell.ColumnIndex))) {
                                    // Соответствующие столбцы подсвечиваем красным
                                    cell.ApplyFormatting(new XlCellFormatting {
                                        Alignment = alignment,
                                        Font = new XlFont {
                                            Color = Color.Red
                                        }
                                    });
                                }
                                else {
                                    // Иначе обычное выравнивание
                                    cell.ApplyFormatting(new XlCellFormatting {
                                        Alignment = alignment
                                    });
                                }
                            }
                        }

                        using (var cell = row.CreateCell(colCount)) {
                            // One line per error, each as "FieldName: ErrorDescription", so
                            // several failures in one source row share one cell.
                            cell.Value = String.Join(Environment.NewLine, errorsRow.Errors.Select(x => x.FieldName + ": " + x.ErrorDescription));

                            // A fresh alignment is built for each row. WrapText is set only after
                            // the data cells of that row have been formatted, so the multi-line
                            // error text is meant to be the wrapped cell.
                            alignment.WrapText = true;
                            cell.ApplyFormatting(new XlCellFormatting {
                                Alignment = alignment
                            });
                        }
                    }
                }
            }
        }


        private void WriteImportWarningsDataSheet(IXlDocument document, IEnumerable<ImportProcessFailedResultBase> ignoredResults)
        {
            // ExcelColumnIndex uses the same rotated numbering, so subtracting 1 gives the table
            // column. For example, sheet column 2 maps to table column 1. A value of -1 means no
            // column index, and the stored ExcelColumnName is used instead.
            string GetColumnName(ImportProcessFailedResultBase ignoredResult) => (ignoredResult.ExcelColumnIndex != -1) ?
                    ignoredResult.ExcelData.Table.Columns[ignoredResult.ExcelColumnIndex - 1].Caption : ignoredResult.ExcelColumnName;

            using (var sheet = document.CreateSheet()) {
                sheet.Name = this.GetResourceString("WarningsExportSheetName");

                // colCount must stay in step with the case lists below. Any index without a case
                // throws NotImplementedException.
                int colCount = 5;
                for (int i = 0; i < colCount; i++) {
                    using (var column = sheet.CreateColumn()) {
                        int width = -1;
                        switch (i) {
                            case 0: width = 9; break;
                            case 1: width = 18; break;
                            case 2: width = 18; break;
                            case 3: width = 75; break;
                            case 4: width = 20; break;
                            default: throw new NotImplementedException();
                        }
                        column.WidthInCharacters = width;
                    }
                }

                using (var row = sheet.CreateRow()) {
                    for (int i = 0; i < colCount; i++) {
                        using (var cell = row.CreateCell(i)) {
                            string value;
                            switch (i) {
                                case 0: value = this.GetResourceString("InvalidDataDialog_GridColumns_ExcelRowNumber"); break;
                                case 1: value = this.GetResourceString("InvalidDataDialog_GridColumns_ExcelColumnName"); break;
                                case 2: value = this.GetResourceString("InvalidDataDialog_GridColumns_ColumnValue"); break;
                                case 3: value = this.GetResourceString("WarningColumnName"); break;
                                case 4: value = this.GetResourceString("ResolveWarningColumnName"); break;
                                default: throw new NotImplementedException();
                            }
                            cell.Value = value;
                        }
                    }
                }

                foreach (var ignoredResult in ignoredResults) {
                    using (var row = sheet.CreateRow()) {
                        for (int i = 0; i < colCount; i++) {
                            using (var cell = row.CreateCell(i)) {
                                switch (i) {
                                    case 0:
                                        cell.Value = ignoredResult.ExcelRowNumber;
                                        break;
                                    case 1:
                                        cell.Value = GetColumnName(ignoredResult);
                                        break;
                                    case 2:
                                        cell.Value = ignoredResult.OriginalExcelValue;
                                        break;
                                    case 3:
                                        cell.Value = ignoredResult.ErrorDescription;
                                        break;
                                    case 4:
                                        // The link text names the item's module, and the hyperlink
                                        // on this cell points to the processed item through
                                        // LinkBuilder.
                                        cell.Value = String.Format(this.GetResourceString("OpenItemDescription"), ModuleManager.GetItemFriendlyName(ignoredResult.ProcessedItem.FolderName));
                                        break;
                                    default:
                                        throw new NotImplementedException();
                                }

                                if (i == 4) {
                                    cell.Formatting = XlCellFormatting.Hyperlink;
                                    sheet.Hyperlinks.Add(new XlHyperlink {
                                        TargetUri = new LinkBuilder(itemStore).GetLink(ignoredResult.ProcessedItem.Item),
                                        Reference = new XlCellRange(cell.Position)
                                    });
                                }
                            }
                        }
                    }
                }
            }
        }


        private IEnumerable<RowWithErrors> GetNotImportedData(SuccessImportResult successImportResult)
        {
            // Failures are grouped per processed item, so one sheet row lists all errors of one
            // source row. Rows are ordered by their spreadsheet row number.
            return successImportResult.FailedResults
                    .GroupBy(x => x.ProcessedItem)
                    .OrderBy(x => x.Key.ExcelRowNumber)
                    .Select(x => new RowWithErrors(x.Key.Item.ItemGuid, x.Key.OriginalData, x.ToArray()));
        }


        private class RowWithErrors
        {
            internal RowWithErrors(Guid importItemIdentifier, DataRow row, ImportProcessFailedResultBase[] errors)
            {
                ImportItemIdentifier = importItemIdentifier;
                Row = row;
                Errors = errors;
            }


            /// <summary>
            /// Used to match warnings against rows already reported as not imported.
            /// </summary>
            public Guid ImportItemIdentifier { get; }

            internal DataRow Row { get; }

            internal ImportProcessFailedResultBase[] Errors { get; }
        }

        #endregion

        private void OnSummaryLabelHyperlinkClick(object sender, HyperlinkClickEventArgs e)
        {
            Process.Start("https://" + ApplicationSettings.ApplicationUrl);
        }


        private void OnSendLogButtonClick(object sender, System.EventArgs e)
        {
            SendLogByEmailHelper.CreateAndDisplayMailWithErrorLog();
            (sender as BaseButton).Enabled = false;
        }


        private void OnRepeatDataImportButtonClick(object sender, System.EventArgs e)
        {
            // The state is switched to DataProcessing before ImportData is called again.
            DataImportDialog.CurrentDialogState = DataImportDialog.DialogState.DataProcessing;
                DataImportDialog.ImportData();
        }
        #endregion

        #region   Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        private void InitializeComponent()
        {
            this.lblSummary = new LabelControl();
            this.importSuccessfulImage = new jalsaRen.Core.GUI.Common.Editors.PictureEdit();
            this.panelControl = new PanelControl();
            ((ISupportInitialize)(this.importSuccessfulImage.Properties)).BeginInit();
            ((ISupportInitialize)(this.panelControl)).BeginInit();
            this.panelControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblSummary
            // 
            this.lblSummary.AllowHtmlString = true;
            this.lblSummary.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.lblSummary.Appearance.Font = new Font("Segoe UI", 12F);
            this.lblSummary.Appearance.Options.UseFont = true;
            this.lblSummary.Appearance.Options.UseTextOptions = true;
            this.lblSummary.Appearance.TextOptions.HAlignment = HorzAlignment.Center;
            this.lblSummary.Appearance.TextOptions.VAlignment = VertAlignment.Top;
            this.lblSummary.AutoSizeMode = LabelAutoSizeMode.Vertical;
            this.lblSummary.Location = new Point(0, 102);
            this.lblSummary.Name = "lblSummary";
            this.lblSummary.Size = new Size(758, 21);
            this.lblSummary.TabIndex = 12;
            this.lblSummary.Text = "ImportSummary";
            this.lblSummary.HyperlinkClick += new HyperlinkClickEventHandler(this.OnSummaryLabelHyperlinkClick);
            // 
            // importSuccessfulImage
            // 
            this.importSuccessfulImage.AllowHtmlTextInToolTip = DefaultBoolean.False;
            this.importSuccessfulImage.Anchor = AnchorStyles.Top;
            this.importSuccessfulImage.Location = new Point(338, 2);
            this.importSuccessfulImage.Name = "importSuccessfulImage";
            this.importSuccessfulImage.Properties.AllowAnimationOnValueChanged = DefaultBoolean.False;
            this.importSuccessfulImage.Properties.AllowFocused = false;
            this.importSuccessfulImage.Properties.AllowHtmlDraw = DefaultBoolean.False;
            this.importSuccessfulImage.Properties.AllowScrollOnMouseWheel = DefaultBoolean.False;
            this.importSuccessfulImage.Properties.AllowZoomOnMouseWheel = DefaultBoolean.False;
            this.importSuccessfulImage.Properties.Appearance.BackColor = Color.Transparent;
            this.importSuccessfulImage.Properties.Appearance.Options.UseBackColor = true;
            this.importSuccessfulImage.Properties.BorderStyle = BorderStyles.NoBorder;
            this.importSuccessfulImage.Properties.ReadOnly = true;
            this.importSuccessfulImage.Properties.ShowMenu = false;
            this.importSuccessfulImage.Properties.ShowZoomSubMenu = DefaultBoolean.False;
            this.importSuccessfulImage.Properties.SizeMode = PictureSizeMode.Zoom;
            this.importSuccessfulImage.Size = new Size(82, 81);
            this.importSuccessfulImage.TabIndex = 13;
            // 
            // panelControl
            // 
            this.panelControl.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.panelControl.Appearance.BackColor = Color.Transparent;
            this.panelControl.Appearance.Options.UseBackColor = true;
            this.panelControl.BorderStyle = BorderStyles.NoBorder;
            this.panelControl.Controls.Add(this.lblSummary);
            this.panelControl.Controls.Add(this.importSuccessfulImage);
            this.panelControl.Location = new Point(0, 168);
            this.panelControl.Name = "panelControl";
            this.panelControl.Size = new Size(758, 181);
            this.panelControl.TabIndex = 14;
            // 
            // ImportSummaryPage
            // 
            this.Appearance.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Controls.Add(this.panelControl);
            this.Name = "ImportSummaryPage";
            this.Size = new Size(758, 462);
            ((ISupportInitialize)(this.importSuccessfulImage.Properties)).EndInit();
            ((ISupportInitialize)(this.panelControl)).EndInit();
            this.panelControl.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
