using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using EFTeam;
using jalsaRen.Core.GUI.Extensions;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI.SmartControls;
using Xunit;

namespace FormModules.Tests
{
    /// <summary>The project team wizard (EFTeam), reached from a Projects form through the form manager.</summary>
    public class TeamWizardTests
    {
        private static readonly FormDriver Driver = FormDriver.Shared;

        /// <summary>
        /// The Projects form's Edit team button asks the form manager for the team module's wizard; a user ticked
        /// in its first step, given the project manager's role in the second and finished becomes a member of the
        /// project's team in the store, and the project's form lists it on its Team tab.
        /// </summary>
        [Fact]
        public void EditTeamOfAProjectOpensTheTeamWizardWhoseFinishAddsTheMember()
        {
            Guid id = Driver.SaveRecord("Projects", ("FileAs", "Team project"), ("ProjectName", "Team project"));
            Guid manager = Driver.SaveRecord("Groups", ("FileAs", "Project manager"), ("GroupName", "Project manager"), ("IsRole", true), ("IsPM", true));
            IDataItemDetailForm form = Driver.Open("Projects", id);
            EFTeamForm wizard = null;
            try
            {
                wizard = OpenWizard(form);
                Driver.Ui(() =>
                {
                    var users = (DataTable)FormDriver.Field<DevExpress.XtraGrid.GridControl>(wizard.Controls.OfType<TeamCreateStepSelectUsersControl>().Single(), "jalsaRenDataGrid").DataSource;
                    users.Select("ItemID = '" + Driver.WebStore.UserGuid + "'").Single()["Selected"] = true;
                    FormDriver.Field<Button>(wizard, "btnNext").PerformClick();
                    var roles = FormDriver.Field<DevExpress.XtraEditors.CheckedListBoxControl>(wizard.Controls.OfType<TeamCreateStepUserRolesControl>().Single(), "clbRoles");
                    roles.SetItemChecked(Enumerable.Range(0, roles.ItemCount).Single(i => (Guid)((DataRowView)roles.GetItem(i))["ItemID"] == manager), true);
                    FormDriver.Field<Button>(wizard, "btnNext").PerformClick();
                    FormDriver.Field<Button>(wizard, "btnFinish").PerformClick();
                });

                Team team = Team.LoadFromStore(id, Driver.Store);
                Assert.True(team.IsMember(Driver.WebStore.UserGuid), string.Join(" | ", Driver.Messages));
                Assert.Equal(Driver.WebStore.UserGuid, team.ProjectManager.UserGuid);
            }
            finally
            {
                // Finish closes the wizard; a step that threw before it left the modal wizard open (see the test below).
                Driver.Ui(() => { if (wizard?.Visible == true) wizard.Close(); });
                Driver.Ui(form.Close);
            }

            // The project's form shows the team on its Team tab (EFTeam's grid, the rows the module gives).
            form = Driver.Open("Projects", id);
            try
            {
                var rows = Driver.Ui(() =>
                {
                    var page = form.Controls.All(c => c is jalsaRenGridTabPage p && p.Relation.TableName == "TeamRoles").Cast<jalsaRenGridTabPage>().Single();
                    page.DisplayData(false);
                    return (DataView)FormDriver.Field<DevExpress.XtraGrid.GridControl>(FormDriver.Field<object>(page, "dataGrid"), "dataGrid").DataSource;
                });
                Assert.Equal("Project manager", rows.Cast<DataRowView>().Single()["Position"]);
            }
            finally
            {
                Driver.Ui(form.Close);
            }
        }

        /// <summary>
        /// Members unticked in the first step by a real click: one with work hours in the project (the cache's project assignment
        /// rows) is refused with the team's message and stays ticked; one without is missing from the review page.
        /// </summary>
        [Fact]
        public void UntickingAMemberByAClickKeepsOneWithHoursAndDropsOneWithout()
        {
            Guid id = Driver.SaveRecord("Projects", ("FileAs", "Staffed project"), ("ProjectName", "Staffed project"));
            Guid manager = Driver.SaveRecord("Groups", ("FileAs", "Staff manager"), ("GroupName", "Staff manager"), ("IsRole", true), ("IsPM", true));
            Guid busy = Driver.SaveRecord("Users", ("FileAs", "Busy Teammate"), ("LastName", "Busy Teammate"), ("Active", true), ("IsSystem", false));
            Guid idle = Driver.SaveRecord("Users", ("FileAs", "Idle Teammate"), ("LastName", "Idle Teammate"), ("Active", true), ("IsSystem", false));
            Team stored = Team.LoadFromStore(id, Driver.Store);
            stored.AddMember(Driver.WebStore.UserGuid, "admin", false, true).AddRole(manager, true);
            stored.AddMember(busy, "Busy Teammate", true);
            stored.AddMember(idle, "Idle Teammate", true);
            stored.UpdateStore(Driver.Store);
            // The cache's project assignments (ProjectAssignmentHelper reads their ItemID): the busy member has work hours there.
            FormDriver.Cache = (method, args) =>
            {
                if (args.FirstOrDefault() as string != "jalsaRenSP_GetProjectAssignments") return null;
                var assignments = new DataTable { Columns = { { "ItemID", typeof(Guid) } } };
                if (((object[])args[1])[1].Equals(busy)) assignments.Rows.Add(Guid.NewGuid());
                return new DataSet { Tables = { assignments } };
            };
            IDataItemDetailForm form = Driver.Open("Projects", id);
            EFTeamForm wizard = null;
            try
            {
                wizard = OpenWizard(form);
                var grid = Driver.Ui(() => FormDriver.Field<DevExpress.XtraGrid.GridControl>(wizard.Controls.OfType<TeamCreateStepSelectUsersControl>().Single(), "jalsaRenDataGrid"));
                var users = Driver.Ui(() => (DataTable)grid.DataSource);
                foreach (Guid user in new[] { busy, idle })
                {
                    var box = Driver.Ui(() =>
                    {
                        var view = (DevExpress.XtraGrid.Views.Base.ColumnView)grid.MainView;
                        var rows = (DataGridView)grid.Controls[0];
                        return DataImportTests.CellOnScreen(rows, 0, Enumerable.Range(0, view.RowCount).Single(i => (Guid)view.GetDataRow(i)["ItemID"] == user));
                    });
                    DataImportTests.Xdotool($"mousemove --sync {box.X} {box.Y} click 1 sleep 0.5");
                }

                Assert.Contains("Busy Teammate cannot be removed from the team: work hours are recorded for this user.", Driver.Messages);
                Assert.True(Driver.Ui(() => (bool)users.Select("ItemID = '" + busy + "'").Single()["Selected"]));
                var review = Driver.Ui(() =>
                {
                    FormDriver.Field<Button>(wizard, "btnNext").PerformClick();
                    FormDriver.Field<Button>(wizard, "btnNext").PerformClick();
                    return FormDriver.Field<DevExpress.XtraGrid.GridControl>(wizard.Controls.OfType<TeamCreateStepReviewControl>().Single(), "jalsaRenDataGrid").DataSource;
                });
                Assert.Equal(new[] { "admin", "Busy Teammate" }, ((System.Collections.Generic.IEnumerable<Team.TeamMember2>)review).Select(member => member.UserName).OrderBy(name => name));
            }
            finally
            {
                // Also when an assert failed: a wizard left open keeps its modal loop on the forms' thread, and the run never ends.
                Driver.Ui(() => { if (wizard?.Visible == true) wizard.Close(); });
                FormDriver.Cache = null;
                Driver.Ui(form.Close);
            }
        }

        /// <summary>The wizard that the form's Edit team button opens. It is modal: the click is posted (Mono keeps a posted call's
        /// exception, so it is kept here), and the calls after this run inside the wizard's message loop.</summary>
        private static EFTeamForm OpenWizard(IDataItemDetailForm form)
        {
            Exception clickError = null;
            Driver.Ui(() => ((Control)form).BeginInvoke(new Action(() =>
            {
                try { FormDriver.Field<DevExpress.XtraBars.BarItem>(form, "btnUpdateTeam").PerformClick(); }
                catch (Exception e) { clickError = e; }
            })));
            EFTeamForm wizard = null;
            for (int i = 0; i < 100 && wizard == null && clickError == null; i++)
            {
                Thread.Sleep(50);
                wizard = Driver.Ui(() => Application.OpenForms.OfType<EFTeamForm>().FirstOrDefault());
            }

            Assert.Null(clickError);
            Assert.NotNull(wizard);
            return wizard;
        }
    }
}
