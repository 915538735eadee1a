/*
 * Checks that a task opened with the extended task functionality lists its related subtask on the
 * subtasks tab. A task record is saved and the setting is switched on. The shared cache hook is
 * replaced so that the relation query returns one prepared row. The form is then opened, and on
 * the UI thread the tab page for the Tasks relation is found, told to load, and its grid's bound
 * rows are read. The finally block resets the hook and closes the form, so later tests see the
 * default cache and no open form.
 */
using System;
using System.Data;
using System.Linq;
using EFTask.Controls;
using jalsaRen.Core.Data;
using jalsaRen.Core.GUI.Extensions;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI.SmartControls;
using Xunit;

namespace FormModules.Tests
{
    public class SubTasksTabTests
    {
        private static readonly FormDriver Driver = FormDriver.Shared;

        /// <summary>
        /// With the extended task functionality the form manager opens a task in the task module's form (otherwise in Outlook's
        /// window): its subtasks tab (EFTask's SubTasksGrid) lists the subtask that the cache relates to the task.
        /// </summary>
        [Fact]
        public void ATaskFormListsItsSubtaskOnTheSubtasksTab()
        {
            Guid id = Driver.SaveRecord("Tasks", ("FileAs", "Parent task"), ("Subject", "Parent task"));
            new GlobalSettingsManager(Driver.Store).EnableExtendedTasksFunctionality = true;
            // The columns match what the grid reads: an int _ID, a Guid ItemID and the text
            // columns; ItemID is a fresh Guid because only Subject is checked.
            var rows = new DataTable { Columns = { { "_ID", typeof(int) }, { "ItemID", typeof(Guid) }, "FileAs", "Subject" } };
            rows.Rows.Add(1, Guid.NewGuid(), "Subtask", "Subtask");
            // Only a query string that contains the Tasks-to-Relations join gets the row, and
            // every other cache call gets null. Copy hands out a new table each time, since a
            // DataTable can belong to only one DataSet.
            FormDriver.Cache = (method, args) => args.FirstOrDefault() is string query && query.Contains("FROM Tasks INNER JOIN Relations")
                ? new DataSet { Tables = { rows.Copy() } } : null;
            IDataItemDetailForm form = Driver.Open("Tasks", id);
            try
            {
                var shown = Driver.Ui(() =>
                {
                    // Single fails if no tab page, or more than one, is bound to the Tasks table.
                    var page = form.Controls.All(c => c is jalsaRenGridTabPage p && p.Relation.TableName == "Tasks").Cast<jalsaRenGridTabPage>().Single();
                    page.DisplayData(false);
                    var grid = FormDriver.Field<SubTasksGrid>(page, "dataGrid");
                    // The page keeps the SubTasksGrid in a private field named dataGrid, and the
                    // SubTasksGrid keeps its GridControl in a field of the same name; its
                    // DataSource must be a DataView.
                    return ((DataView)FormDriver.Field<DevExpress.XtraGrid.GridControl>(grid, "dataGrid").DataSource).Cast<DataRowView>().Select(row => row["Subject"]);
                });
                Assert.Equal(new object[] { "Subtask" }, shown);
            }
            finally
            {
                FormDriver.Cache = null;
                Driver.Ui(form.Close);
            }
        }
    }
}
