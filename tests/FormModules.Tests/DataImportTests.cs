using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Editors;
using DevExpress.XtraGrid.Views.Grid;
using jalsaRen.Core;
using jalsaRen.Core.DataImporter;
using jalsaRen.Core.DataImporter.Data;
using jalsaRen.Core.GUI.DataImport;
using jalsaRen.Core.GUI.DataImport.Pages;
using jalsaRen.Core.Interfaces.DataImport;
using Xunit;

namespace FormModules.Tests
{
    /// <summary>The Import from Excel dialog's pages.</summary>
    public class DataImportTests
    {
        private static readonly FormDriver Driver = FormDriver.Shared;

        /// <summary>
        /// The import dialog, opened as ImportManager opens it for Companies over the cache, shows the columns-mapping page
        /// with the sheet's unmapped column; the Field cell's look-up drops down with the fields, its find box filters them,
        /// and the clicked field becomes the column's mapping. Import then ends on the summary page with success, and the
        /// sheet's two rows are companies on the server.
        /// </summary>
        [Fact]
        public void ImportDialogMapsAColumnThroughItsLookUpAndImportsTheRows()
        {
            // The add-in opens the dialog once its cache is synchronized (the double answers as a synchronized cache).
            ApplicationSettings.Synchronized = true;
            var dialog = Driver.Ui(() =>
            {
                var created = new DataImportDialog(Path.Combine(Path.GetTempPath(), "Companies.xlsx"), Driver.Store, ImportManager.CreateImportServicesFactory("Companies"));
                // The sheet is read through Windows' ACE driver (Mono's OleDb is not implemented): the test's reader stands in for it.
                typeof(DataImportDialog).GetField("dataReader", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(created, new SheetReader(created.Text));
                // Modal, as ImportManager shows it: posted, so that the calls below run inside its message loop.
                SynchronizationContext.Current.Post(state => created.ShowDialog(), null);
                return created;
            });
            try
            {
                ColumnsMappingPage page = null;
                Assert.True(SubFormModulesTests.Eventually(() => (page = AllControls(dialog).OfType<ColumnsMappingPage>().FirstOrDefault())?.IsInitialized ?? false), string.Join(" | ", Driver.Messages));
                var view = FormDriver.Field<GridView>(page, "grdvMappings");
                var lookup = Driver.Ui(() =>
                {
                    view.FocusedRowHandle = Enumerable.Range(0, view.RowCount).Single(i => (string)view.GetRowCellValue(i, "ExcelField") == "F1");
                    view.FocusedColumn = view.Columns["Field"];
                    view.ShowEditor();
                    var edit = (SearchLookUpEdit)view.ActiveEditor;
                    edit.ShowPopup();
                    return edit;
                });

                Driver.Ui(() =>
                {
                    var popup = lookup.PopupForm.Controls.OfType<SearchEditLookUpPopup>().Single();
                    popup.lc.GetControlByName("teFind").Text = "company";
                    var grid = (DataGridView)popup.lciGrid.Control;
                    Assert.Equal(new[] { "CompanyName" }, grid.Rows.Cast<DataGridViewRow>().Select(row => row.Cells[0].Value));
                    grid.CurrentCell = grid.Rows[0].Cells[0];
                    typeof(DataGridView).GetMethod("OnCellClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(grid, new object[] { new DataGridViewCellEventArgs(0, 0) });
                    view.CloseEditor();
                });
                Assert.Equal("F1", Driver.Ui(() => page.GetMappedFields()["CompanyName"]));

                // Import: the importer opens a store of its own over the cache; the sheet's rows become companies on the server.
                using (Driver.CachedStores())
                {
                    Driver.Ui(() => FormDriver.Field<BaseButton>(dialog, "btnProcess").PerformClick());
                    ImportSummaryPage summary = null;
                    Assert.True(SubFormModulesTests.Eventually(() => (summary = AllControls(dialog).OfType<ImportSummaryPage>().FirstOrDefault()) != null), string.Join(" | ", Driver.Messages));
                    Assert.True(FormDriver.Field<bool>(summary, "isSuccessful"), Driver.Ui(() => FormDriver.Field<Control>(summary, "lblSummary").Text));
                }

                var companies = Driver.WebStore.SearchItems("Phone LIKE '+1 555 01%'", "Companies");
                Assert.Equal(new[] { "Alpha Ltd. +1 555 0100", "Beta Ltd. +1 555 0101" }, companies.Select(item => item["FileAs"] + " " + item["Phone"]).OrderBy(text => text));
            }
            finally
            {
                Driver.Ui(dialog.Close);
            }
        }

        private static IEnumerable<Control> AllControls(Control parent) => parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(AllControls(c)));

        /// <summary>A sheet of two columns, "Name" and "Phone", with two rows.</summary>
        private sealed class SheetReader : ExcelDataReader, IImportDataReader
        {
            public SheetReader(string fileName) : base(fileName) { }

            public override Dictionary<string, ImportDataColumn[]> GetDataSchema() =>
                new Dictionary<string, ImportDataColumn[]> { { "Sheet1$", new[] { new ImportDataColumn("F1", "Name"), new ImportDataColumn("F2", "Phone") } } };

            public override Dictionary<string, string> GetSampleData(string workSheetName, IEnumerable<string> columns) =>
                new Dictionary<string, string> { { "F1", "Alpha Ltd." }, { "F2", "+1 555 0100" } };

            // The rows below the header row (row 1), numbered in sheet order, as ReadData gives them from the ACE driver.
            DataTable IImportDataReader.ReadData(string workSheetName)
            {
                var data = new DataTable(workSheetName);
                data.Columns.Add("F1").Caption = "Name";
                data.Columns.Add("F2").Caption = "Phone";
                data.Columns.Add(RowNumberColumnName, typeof(long));
                data.Rows.Add("Alpha Ltd.", "+1 555 0100", 2L);
                data.Rows.Add("Beta Ltd.", "+1 555 0101", 3L);
                return data;
            }
        }
    }
}
