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
            var dialog = OpenImport("Companies", new[] { "Name", "Phone" }, new[] { "Alpha Ltd.", "+1 555 0100" }, new[] { "Beta Ltd.", "+1 555 0101" });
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

        /// <summary>
        /// Two contacts, one with a next step that is no date: the invalid-data page shows that cell (row 3, column C) with its
        /// reason; its Skip cell is ticked, and the import saves both contacts on the server, the skipped one without the date.
        /// </summary>
        [Fact]
        public void InvalidDataPageShowsTheBadCellAndSkipsIt()
        {
            var dialog = OpenImport("Contacts", new[] { "FirstName", "LastName", "NextStep" }, new[] { "Ann", "Invalidpage", "2027-01-15" }, new[] { "Bob", "Invalidpage", "soon-ish" });
            try
            {
                Assert.True(SubFormModulesTests.Eventually(() => AllControls(dialog).OfType<ColumnsMappingPage>().FirstOrDefault()?.IsInitialized ?? false), string.Join(" | ", Driver.Messages));
                using (Driver.CachedStores())
                {
                    var process = FormDriver.Field<BaseButton>(dialog, "btnProcess");
                    var view = ProcessToInvalidDataPage(dialog, process);
                    Assert.Equal(new[] { "3 | C | NextStep | soon-ish | The value is not in a valid format." }, Driver.Ui(() => Enumerable.Range(0, view.RowCount).Select(row =>
                        string.Join(" | ", new[] { "ExcelRowNumber", "ExcelColumnName", "FieldName", "OriginalExcelValue", "ErrorDescription" }.Select(field => view.GetRowCellDisplayText(row, field)))).ToArray()));
                    Assert.Equal("Import valid rows", Driver.Ui(() => process.Text));

                    // A click on the row's Skip cell.
                    Driver.Ui(() =>
                    {
                        var grid = (DataGridView)view.GridControl.Controls[0];
                        int skip = grid.Columns.Cast<DataGridViewColumn>().Single(column => column.Tag == view.Columns["Skip"]).Index;
                        grid.CurrentCell = grid.Rows[0].Cells[skip];
                        typeof(DataGridView).GetMethod("OnCellContentClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(grid, new object[] { new DataGridViewCellEventArgs(skip, 0) });
                    });
                    Driver.Ui(process.PerformClick);
                    Assert.True(SubFormModulesTests.Eventually(() => AllControls(dialog).OfType<ImportSummaryPage>().Any()), string.Join(" | ", Driver.Messages));
                }

                Assert.Equal(new[] { "Ann 1/15/2027", "Bob " }, Driver.WebStore.SearchItems("LastName = 'Invalidpage'", "Contacts")
                    .Select(item => item["FirstName"] + " " + (item["NextStep"] as System.DateTime?)?.ToString("M/d/yyyy", System.Globalization.CultureInfo.InvariantCulture)).OrderBy(text => text));
            }
            finally
            {
                Driver.Ui(dialog.Close);
            }
        }

        /// <summary>
        /// E-mail mandatory for Everyone; a contact without one comes before a contact whose next step is no date, and a third
        /// contact is valid. The invalid-data page lists both failures (the first a missing value, of another result type), and
        /// Import valid rows saves the valid contact alone.
        /// </summary>
        [Fact]
        public void InvalidDataPageListsAMissingMandatoryValueBeforeABadDateAndImportsTheValidRow()
        {
            // The rule, as the administration's column permissions store it (locked, so a licence's restriction keeps it too).
            var rule = Driver.SaveRecord("ColumnPermissions", ("GroupGUID", new System.Guid("fb4fc5c0-c21f-589b-9333-bbadb2925192")), ("ObjectTypeID", (byte)1),
                ("ColumnName", "Email1Address"), ("Type", 1), ("Mandatory", 1), ("IsTypeEditable", false), ("IsMandatoryEditable", false), ("ItemState", 0));
            ApplicationSettings.ColumnPermissionsLastUpdate = System.DateTime.Now.Ticks;
            var dialog = OpenImport("Contacts", new[] { "FirstName", "LastName", "Email1Address", "NextStep" }, new[] { "Mia", "Scratchmix", "", "2027-01-01" },
                new[] { "Ned", "Scratchmix", "ned@example.com", "someday" }, new[] { "Ola", "Scratchmix", "ola@example.com", "2027-01-02" });
            try
            {
                Assert.True(SubFormModulesTests.Eventually(() => AllControls(dialog).OfType<ColumnsMappingPage>().FirstOrDefault()?.IsInitialized ?? false), string.Join(" | ", Driver.Messages));
                using (Driver.CachedStores())
                {
                    var process = FormDriver.Field<BaseButton>(dialog, "btnProcess");
                    var view = ProcessToInvalidDataPage(dialog, process);
                    Assert.Equal(new[] { "2 | Email1Address", "3 | NextStep" }, Driver.Ui(() => Enumerable.Range(0, view.RowCount).Select(row =>
                        view.GetRowCellDisplayText(row, "ExcelRowNumber") + " | " + view.GetRowCellDisplayText(row, "FieldName")).ToArray()));
                    Assert.Equal("Import valid rows", Driver.Ui(() => process.Text));
                    Driver.Ui(process.PerformClick);
                    Assert.True(SubFormModulesTests.Eventually(() => AllControls(dialog).OfType<ImportSummaryPage>().Any()), string.Join(" | ", Driver.Messages));
                }

                Assert.Equal(new[] { "Ola" }, Driver.WebStore.SearchItems("LastName = 'Scratchmix'", "Contacts").Select(item => item["FirstName"]));
            }
            finally
            {
                Driver.Ui(dialog.Close);
                Driver.WebStore.DeleteItem(rule, "ColumnPermissions");
                ApplicationSettings.ColumnPermissionsLastUpdate = System.DateTime.Now.Ticks;
            }
        }

        /// <summary>
        /// Two contacts whose next step is no date: the first's New value right-clicked twice opens no editor; clicked, 12 typed
        /// and Escape: the cell keeps its value and the dialog stays. A date typed there at ordinary speed with real keys (xdotool's
        /// default delay), then a click on the second's New value: the date is posted whole and the clicked row is focused; a date
        /// typed there and Enter, and Try again saves the three contacts, the corrected ones with the typed dates.
        /// </summary>
        [Fact]
        public void InvalidDataPageTakesADateTypedIntoNewValue()
        {
            var dialog = OpenImport("Contacts", new[] { "FirstName", "LastName", "NextStep" }, new[] { "Cid", "Typeddate", "2027-01-15" }, new[] { "Dee", "Typeddate", "someday" }, new[] { "Eve", "Typeddate", "later" });
            try
            {
                Assert.True(SubFormModulesTests.Eventually(() => AllControls(dialog).OfType<ColumnsMappingPage>().FirstOrDefault()?.IsInitialized ?? false), string.Join(" | ", Driver.Messages));
                using (Driver.CachedStores())
                {
                    var process = FormDriver.Field<BaseButton>(dialog, "btnProcess");
                    var view = ProcessToInvalidDataPage(dialog, process);
                    // The page laid out, the cell clicked, the date typed and Enter pressed as a user does (real keys, at xdotool's speed).
                    Driver.Ui(Application.DoEvents);
                    System.Drawing.Point Cell(int row) => Driver.Ui(() =>
                    {
                        var grid = (DataGridView)view.GridControl.Controls[0];
                        return CellOnScreen(grid, grid.Columns.Cast<DataGridViewColumn>().Single(column => column.Tag == view.Columns["NewValue"]).Index, row);
                    });
                    var cell = Cell(0);
                    // Right-clicked twice first (the second on the current cell): no editor opens, as in the real grid.
                    Xdotool($"mousemove --sync {cell.X} {cell.Y} click 3 sleep 0.6 click 3 sleep 0.5");
                    Assert.False(Driver.Ui(() => view.IsEditing));
                    Xdotool("click 1 type 12");
                    Xdotool("key Escape sleep 0.5");
                    Assert.Equal("True  False", Driver.Ui(() => dialog.Visible + " " + view.GetRowCellDisplayText(0, "NewValue") + " " + view.IsEditing));
                    Xdotool("click 1 type 3/15/2027");
                    Xdotool($"mousemove --sync {Cell(1).X} {Cell(1).Y} click 1 sleep 0.5");
                    Assert.Equal("1 3/15/2027 12:00:00 AM", Driver.Ui(() => view.FocusedRowHandle + " " + view.GetRowCellDisplayText(0, "NewValue")));
                    Xdotool("click 1 type 3/16/2027");
                    Xdotool("key Return");
                    Assert.True(SubFormModulesTests.Eventually(() => process.Text == "Try again" && view.ActiveEditor == null), Driver.Ui(() => process.Text + " " + view.ActiveEditor?.Text));
                    Driver.Ui(process.PerformClick);
                    Assert.True(SubFormModulesTests.Eventually(() => AllControls(dialog).OfType<ImportSummaryPage>().Any()), string.Join(" | ", Driver.Messages));
                }

                Assert.Equal(new[] { "Cid 1/15/2027", "Dee 3/15/2027", "Eve 3/16/2027" }, Driver.WebStore.SearchItems("LastName = 'Typeddate'", "Contacts")
                    .Select(item => item["FirstName"] + " " + (item["NextStep"] as System.DateTime?)?.ToString("M/d/yyyy", System.Globalization.CultureInfo.InvariantCulture)).OrderBy(text => text));
            }
            finally
            {
                Driver.Ui(dialog.Close);
            }
        }

        /// <summary>The middle of a grid cell on the screen, where a real click lands (on the forms' thread).</summary>
        internal static System.Drawing.Point CellOnScreen(DataGridView grid, int column, int row)
        {
            var bounds = grid.RectangleToScreen(grid.GetCellDisplayRectangle(column, row, false));
            return bounds.Location + new System.Drawing.Size(bounds.Width / 2, bounds.Height / 2);
        }

        /// <summary>Real keys and clicks, as a user gives them. The wait is bounded; the asserts after each call tell whether it did
        /// its part.</summary>
        internal static void Xdotool(string arguments)
        {
            using (var xdotool = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("xdotool", arguments) { UseShellExecute = false }))
            {
                xdotool.WaitForExit(30000);
            }
        }

        /// <summary>The import dialog as ImportManager opens it for the folder over the cache, reading the given sheet.</summary>
        private static DataImportDialog OpenImport(string folder, params string[][] sheet)
        {
            // The add-in opens the dialog once its cache is synchronized (the double answers as a synchronized cache).
            ApplicationSettings.Synchronized = true;
            return Driver.Ui(() =>
            {
                var created = new DataImportDialog(Path.Combine(Path.GetTempPath(), folder + ".xlsx"), Driver.Store, ImportManager.CreateImportServicesFactory(folder));
                // The sheet is read through Windows' ACE driver (Mono's OleDb is not implemented): the test's reader stands in for it.
                typeof(DataImportDialog).GetField("dataReader", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(created, new SheetReader(created.Text, sheet));
                // Modal, as ImportManager shows it: posted, so that the calls below run inside its message loop.
                SynchronizationContext.Current.Post(state => created.ShowDialog(), null);
                return created;
            });
        }

        /// <summary>Process clicked on the mapping page: the grid of the invalid-data page that the dialog goes on to.</summary>
        private static GridView ProcessToInvalidDataPage(DataImportDialog dialog, BaseButton process)
        {
            Driver.Ui(process.PerformClick);
            InvalidDataPage page = null;
            Assert.True(SubFormModulesTests.Eventually(() => (page = AllControls(dialog).OfType<InvalidDataPage>().FirstOrDefault())?.IsInitialized ?? false), string.Join(" | ", Driver.Messages));
            return FormDriver.Field<GridView>(page, "gridView");
        }

        internal static IEnumerable<Control> AllControls(Control parent) => parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(AllControls(c)));

        /// <summary>A sheet: its header row (row 1) of column captions, then its rows.</summary>
        private sealed class SheetReader : ExcelDataReader, IImportDataReader
        {
            private readonly string[][] sheet;

            public SheetReader(string fileName, params string[][] sheet) : base(fileName) => this.sheet = sheet;

            // The driver names the columns F1, F2 ... (HDR=NO).
            public override Dictionary<string, ImportDataColumn[]> GetDataSchema() =>
                new Dictionary<string, ImportDataColumn[]> { { "Sheet1$", sheet[0].Select((caption, i) => new ImportDataColumn("F" + (i + 1), caption)).ToArray() } };

            public override Dictionary<string, string> GetSampleData(string workSheetName, IEnumerable<string> columns) =>
                sheet[1].Select((value, i) => (value, i)).ToDictionary(cell => "F" + (cell.i + 1), cell => cell.value);

            // The rows below the header row, numbered in sheet order, as ReadData gives them from the ACE driver.
            DataTable IImportDataReader.ReadData(string workSheetName)
            {
                var data = new DataTable(workSheetName);
                for (int i = 0; i < sheet[0].Length; i++)
                {
                    data.Columns.Add("F" + (i + 1)).Caption = sheet[0][i];
                }

                data.Columns.Add(RowNumberColumnName, typeof(long));
                for (int row = 1; row < sheet.Length; row++)
                {
                    data.Rows.Add(sheet[row].Cast<object>().Concat(new object[] { row + 1L }).ToArray());
                }

                return data;
            }
        }
    }
}
