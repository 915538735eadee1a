using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using DevExpress.Utils.Menu;
using DevExpress.XtraGrid.Views.Grid;
using jalsaRen.Core;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Dialogs;
using jalsaRen.Core.GUI.Extensions;
using jalsaRen.Core.GUI.Grid;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI.SmartControls;
using Xunit;

namespace FormModules.Tests
{
    /// <summary>The Tasks folder grid's row menu links work reports to a task; the task form's Work reports tab removes a link.</summary>
    public class RelationLinkTests
    {
        private static readonly FormDriver Driver = FormDriver.Shared;

        [Fact]
        public void RowMenuLinksNewAndExistingItemsAndTheTabRemovesALink()
        {
            Guid task = Driver.SaveRecord("Tasks", ("FileAs", "Parent task"), ("Subject", "Parent task"));
            Guid other = Driver.SaveRecord("WorkReports", ("FileAs", "Other report"), ("Subject", "Other report"));
            FormDriver.Cache = (method, args) => Cache(method, args, task, other);
            // The add-in's cache is set up and synchronized (the double answers for it); its connection string is kept
            // encrypted, with a key that the source leaves blank (README): a key of the test's for the while.
            var key = (byte[])typeof(Security).GetField("encryptKey", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            key[0] = 0x12;
            ApplicationSettings.Synchronized = ApplicationSettings.DatabaseStructureCreated = true;
            ApplicationSettings.DatabaseConnectionString = "Data Source=cache";
            new jalsaRen.Core.Data.GlobalSettingsManager(Driver.Store).EnableExtendedTasksFunctionality = true;
            // The add-in takes the grid's commands on its thread (Outlook's, in Outlook), as its remoting entry gives them.
            Form shown = null;
            jalsaRen.Core.Remoting.NotifyCommandDelegate addin = (command, parameters) => shown.BeginInvoke(new Action(() => Driver.Manager.ExecuteFormCommand(command, parameters)));
            jalsaRen.Core.Remoting.FormManager.NotifyCommand += addin;
            IDataItemDetailForm form = null;
            try
            {
                var grid = Driver.Ui(() => new OutlookGridBuilder(Driver.Store).CreateGrid("Tasks", ""));
                shown = Driver.Ui(() =>
                {
                    var window = new Form { Width = 800, Height = 400, Controls = { grid } };
                    grid.Dock = DockStyle.Fill;
                    window.Show();
                    grid.LoadData();
                    return window;
                });
                var view = RightClick(FormDriver.Field<GridView>(grid, "gridView"), 0);
                DXMenuItem Link(string menu) => ((DXSubMenuItem)FormDriver.Field<DXPopupMenu>(view, "contextMenuInCell").Items.First(i => i.Caption == menu)).Items.Single(i => i.Caption == "Work report");
                Assert.Equal("Task|Work report", Driver.Ui(() => string.Join("|", ((DXSubMenuItem)Link("Add new link").Owner).Items.Select(i => i.Caption))));

                // Add new link: the work report's form, saved, is on the server with its relation to the task.
                Driver.Ui(() => Link("Add new link").GenerateClickEvent());
                Assert.True(SubFormModulesTests.Eventually(() => (form = Application.OpenForms.OfType<IDataItemDetailForm>().FirstOrDefault(f => f.FolderName == "WorkReports")) != null), string.Join(" | ", Driver.Messages));
                Driver.Type(form, "Subject", "New report");
                Driver.Ui(() => ((jalsaRenDateTimePicker)form.Controls.All(c => c is jalsaRenDateTimePicker f && f.Field == "ToTime").Single()).EditValue = DateTime.Today.AddHours(23.5));
                Driver.Press(form, FormDriver.SaveAndClose);
                Guid created = Driver.WebStore.SearchItems("Subject = 'New report'", "WorkReports").Single().ItemGuid;
                Assert.Equal("TASK", Relations(task).Single(r => (Guid)r["ItemGUID2"] == created)["RelationType"]);

                // Add existing link: the report chosen in the browse dialog (modal: its click is posted) is related to the task.
                Driver.Ui(() => shown.BeginInvoke(new Action(() => Link("Add existing link").GenerateClickEvent())));
                jalsaRenBrowseDialog browse = null;
                Assert.True(SubFormModulesTests.Eventually(() => (browse = Application.OpenForms.OfType<jalsaRenBrowseDialog>().FirstOrDefault())?.Visible == true));
                var browseView = Driver.Ui(() => FormDriver.Field<GridView>(FormDriver.Field<LinkWithExistingGrid>(browse, "dataGrid"), "gridView"));
                Assert.True(SubFormModulesTests.Eventually(() => browseView.RowCount == 1));
                Driver.Ui(() =>
                {
                    browseView.SelectRow(0);
                    ((IButtonControl)FormDriver.Field<Control>(browse, "btnOK")).PerformClick();
                });
                Assert.True(SubFormModulesTests.Eventually(() => Relations(task).Any(r => (Guid)r["ItemGUID2"] == other)));

                // Remove relation: the task's form lists both reports on its Work reports tab; Delete on the other one's row unlinks it.
                Driver.Ui(shown.Close);
                form = Driver.Open("Tasks", task);
                var tab = Driver.Ui(() => form.Controls.All(c => c is jalsaRenGridTabPage p && p.Relation.TableName == "WorkReports").Cast<jalsaRenGridTabPage>().Single());
                var tabView = Driver.Ui(() =>
                {
                    tab.DisplayData(false);
                    ((DevExpress.XtraTab.XtraTabPage)tab).TabControl.SelectedTabPage = tab;
                    return FormDriver.Field<GridView>(FormDriver.Field<jalsaRenRelationDataGrid>(tab, "dataGrid"), "gridView");
                });
                Assert.Equal("Work reports (2): New report, Other report", Driver.Ui(() => tab.Text + ": " + string.Join(", ", Enumerable.Range(0, tabView.RowCount).Select(i => tabView.GetRowCellValue(i, "FileAs")).OrderBy(n => n))));
                RightClick(tabView, Driver.Ui(() => Enumerable.Range(0, tabView.RowCount).Single(i => (Guid)tabView.GetRowCellValue(i, "ItemID") == other)));
                using (Driver.CachedStores())
                {
                    Driver.Ui(() => FormDriver.Field<DXPopupMenu>(tabView, "contextMenuInCell").Items.Single(i => i.Caption == "Delete").GenerateClickEvent());
                }

                Assert.Equal(new[] { created }, Relations(task).Select(r => (Guid)r["ItemGUID2"]).Where(g => g != Guid.Empty && g != Driver.WebStore.UserGuid));
            }
            finally
            {
                FormDriver.Cache = null;
                jalsaRen.Core.Remoting.FormManager.NotifyCommand -= addin;
                ApplicationSettings.DatabaseConnectionString = "";
                key[0] = 0;
                Driver.Ui(() => { Application.OpenForms.OfType<jalsaRenBrowseDialog>().ToList().ForEach(d => d.Close()); shown?.Close(); form?.Close(); });
                FormDriver.WaitForStoreCalls();
            }
        }

        private static jalsaRen.Core.Data.OutlookItem[] Relations(Guid item) => Driver.WebStore.SearchItems($"ItemGUID1 = '{item}'", "Relations");

        /// <summary>A real right click on the row (its menu closed again with Escape); the view is returned.</summary>
        private static GridView RightClick(GridView view, int row)
        {
            Thread.Sleep(1000);
            var cell = Driver.Ui(() => { Application.DoEvents(); return DataImportTests.CellOnScreen((DataGridView)view.GridControl.Controls[0], 1, row); });
            DataImportTests.Xdotool($"mousemove --sync {cell.X} {cell.Y} click 3 sleep 1 key Escape sleep 0.3");
            return view;
        }

        /// <summary>The cache's rows: tasks (the task); work reports related to the task on the server (its tab), or the other report
        /// (the browse dialog's, outside the task's relations); with the server's values of the selected columns, or their count.</summary>
        private static object Cache(string method, object[] args, Guid task, Guid other)
        {
            string query = args.FirstOrDefault() as string ?? "";
            string folder = method == "CountItems" ? (string)args[1] : Regex.Match(query, @"FROM \[?(\w+)").Groups[1].Value;
            Guid[] rows = folder == "Tasks" ? new[] { task } : folder != "WorkReports" ? null : query.Contains(" NOT IN ") ? new[] { other }
                : !query.Contains("Relations.ItemGUID1 = @ItemGUID") ? null
                : Relations(task).Select(r => (Guid)r["ItemGUID2"]).Where(g => Driver.Load("WorkReports", g) != null).ToArray();
            if (method == "CountItems" && rows != null) return rows.Length;
            if (method != "SearchItemsIntoDataSet" || rows == null || !query.TrimStart().StartsWith("SELECT")) return null;
            var table = new DataTable();
            foreach (Match column in Regex.Matches(query.Substring(0, query.IndexOf("FROM")), @"(\w+)\]?\s*(?=,|$)"))
                if (!table.Columns.Contains(column.Groups[1].Value)) table.Columns.Add(column.Groups[1].Value, column.Groups[1].Value == "ItemID" ? typeof(Guid) : typeof(object));
            if (table.Columns.Contains("Count")) table.Rows.Add(rows.Length);
            else foreach (Guid row in rows)
            {
                var item = Driver.Load(folder, row);
                table.Rows.Add(table.Columns.Cast<DataColumn>().Select(c => c.ColumnName == "ItemID" ? row : item[c.ColumnName] ?? DBNull.Value).ToArray());
            }

            return new DataSet { Tables = { table } };
        }
    }
}
