using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using jalsaRen.Core.GUI.Grid;
using Xunit;

namespace FormModules.Tests
{
    /// <summary>
    /// The plan views of Projects and Users (resource plan, work-commitment plan, available resources) as the folder view switches to
    /// them: built by the add-in's OutlookGridBuilder over the rows the SQL Server cache would hold (a user, a project of customer
    /// Delta Ltd. with that user in its team), shown in a window.
    /// </summary>
    public class ViewPlanTests
    {
        private static readonly FormDriver Driver = FormDriver.Shared;

        [Theory]
        [InlineData("Projects", "view=plan", "#|ProjectName|Customer|Team", "Apollo|Delta Ltd.|Dana")]
        [InlineData("Users", "view=plan", "#|FileAs|Active|IsSystem", "Dana|True|False")]
        [InlineData("Users", "view=availableplan", "#|FileAs|Active|IsSystem", "Dana|True|False")]
        public void APlanViewOpensWithItsFixedColumnsAndWeeks(string folder, string view, string columns, string row)
        {
            Open(folder, view, (grid, cells) =>
            {
                Assert.Equal(columns, string.Join("|", cells.TakeWhile(c => !IsWeek(c)).Select(c => c.GetCaption())));
                Assert.Equal(row, string.Join("|", cells.Skip(1).TakeWhile(c => !IsWeek(c)).Select(c => grid.GetRowCellValue(0, c))));
                Assert.StartsWith($"Week {new jalsaRen.Core.GUI.Helpers.WeekYearHelper().GetCurrentWeek()}, {DateTime.Now.Year}\n", cells.First(IsWeek).Caption);
            });
        }

        /// <summary>Hours typed into the current week's cell of a user's row with real keys (a click, the digits, Enter) are saved on the
        /// server: a project assignment of the resource plan, a work commitment of the work-commitment plan; hours typed over them
        /// replace them in that one row.</summary>
        [Theory]
        [InlineData("Projects", "8", "6", "ProjectAssignments", "AssignmentHours")]
        [InlineData("Users", "40", "30", "WorkCommitments", "WorkCommitment")]
        public void HoursTypedIntoAWeekCellAreSavedOnTheServer(string folder, string first, string hours, string table, string field)
        {
            Open(folder, "view=plan", (grid, cells) =>
            {
                var cell = Driver.Ui(() =>
                {
                    var dataGrid = (DataGridView)grid.GridControl.Controls[0];
                    return DataImportTests.CellOnScreen(dataGrid, dataGrid.Columns.Cast<DataGridViewColumn>().Single(c => c.Tag == cells.First(IsWeek)).Index, 0);
                });
                foreach (var typed in new[] { first, hours })
                {
                    DataImportTests.Xdotool($"mousemove --sync {cell.X} {cell.Y} click 1 sleep 0.5 type {typed}");
                    DataImportTests.Xdotool("key Return");
                    Assert.True(SubFormModulesTests.Eventually(() => $"{grid.GetRowCellValue(0, cells.First(IsWeek))}" == typed));
                }
            });
            Assert.Empty(Driver.WebStore.SearchItems($"{field} = {first}", table));
            var saved = Driver.WebStore.SearchItems($"{field} = {hours}", table).Single();
            Assert.Equal(new jalsaRen.Core.GUI.Helpers.WeekYearHelper().GetCurrentWeek() + " " + DateTime.Now.Year, saved["WeekNumber"] + " " + saved["Year"]);
            Assert.Contains(Driver.WebStore.SearchItems($"ItemGUID1 = '{saved.ItemGuid}'", "Relations"), relation => (Guid)relation["ItemGUID2"] == user);
        }

        private static Guid user;

        private static bool IsWeek(GridColumn column) => Regex.IsMatch(column.FieldName, @"^\d+_\d+$");

        /// <summary>The view built and shown with the cache's rows; <paramref name="use"/> gets its grid and visible columns in order.</summary>
        private static void Open(string folder, string view, Action<GridView, GridColumn[]> use)
        {
            user = Driver.SaveRecord("Users", ("FileAs", "Dana"), ("UserName", "dana" + Guid.NewGuid().ToString("N")), ("Active", true), ("IsSystem", false));
            Guid project = Driver.SaveRecord("Projects", ("FileAs", "Apollo"), ("ProjectName", "Apollo"));
            FormDriver.Cache = (method, args) => Cache(method, args, project);
            Form form = null;
            try
            {
                var grid = Driver.Ui(() => new OutlookGridBuilder(Driver.Store).CreateGrid(folder, view));
                form = Driver.Ui(() =>
                {
                    var shown = new Form { Width = 1000, Height = 400 };
                    grid.Dock = DockStyle.Fill;
                    shown.Controls.Add(grid);
                    shown.Show();
                    grid.LoadData();
                    return shown;
                });
                Driver.Ui(Application.DoEvents);
                var gridView = FormDriver.Field<GridView>(grid, "gridView");
                use(gridView, Driver.Ui(() => gridView.VisibleColumns.Cast<GridColumn>().ToArray()));
                Driver.Ui(Application.DoEvents);
            }
            finally
            {
                FormDriver.Cache = null;
                if (form != null)
                {
                    Driver.Ui(form.Close);
                }
            }
        }

        /// <summary>The cache's answer to a query written for it: the columns it selects; a row for its users (the user), its projects
        /// (the project, its customer in the column the cache keeps of its CUSTOMER relation) and its projects' teams (the user in it).</summary>
        private static object Cache(string method, object[] args, Guid project)
        {
            if (method != "SearchItemsIntoDataSet" || !(args[0] is string query) || !query.TrimStart().StartsWith("SELECT"))
            {
                return null;
            }

            var table = new DataTable();
            foreach (Match column in Regex.Matches(query.Substring(0, query.IndexOf("FROM")), @"(\w+)\]?\s*(?=,|$)"))
            {
                string name = column.Groups[1].Value;
                if (!table.Columns.Contains(name))
                {
                    table.Columns.Add(name, Regex.IsMatch(name, "^(ItemID|UserID|ProjectID|OwnerGUID)$") ? typeof(Guid) : Regex.IsMatch(name, "^(WeekNumber|Year)$") ? typeof(int)
                        : Regex.IsMatch(name, "Hours|WorkCommitment") ? typeof(decimal) : Regex.IsMatch(name, "^(Active|IsSystem|Visible)$") ? typeof(bool) : typeof(object));
                }
            }

            string from = Regex.Match(query, @"FROM \[?(\w+)").Groups[1].Value.ToUpperInvariant();
            var values = from == "USERS" ? new Dictionary<string, object> { ["ItemID"] = user, ["FileAs"] = "Dana", ["Active"] = true, ["IsSystem"] = false }
                : from != "PROJECTS" ? null
                : query.Contains("Relations") ? new Dictionary<string, object> { ["ProjectID"] = project, ["UserID"] = user }
                : new Dictionary<string, object> { ["ItemID"] = project, ["OwnerGUID"] = user, ["ProjectName"] = "Apollo", ["Customer"] = "Delta Ltd.", ["_Companies_CUSTOMER"] = "Delta Ltd.", ["CustomerName"] = "Delta Ltd." };
            if (values != null)
            {
                table.Rows.Add(table.Columns.Cast<DataColumn>().Select(c => values.TryGetValue(c.ColumnName, out object value) ? value : DBNull.Value).ToArray());
            }

            var data = new DataSet();
            data.Tables.Add(table);
            return data;
        }
    }
}
