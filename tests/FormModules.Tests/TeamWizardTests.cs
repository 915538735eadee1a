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
            try
            {
                // The wizard is modal: the click is posted (Mono keeps a posted call's exception, so it is kept
                // here), and the calls below run inside the wizard's message loop.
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
    }
}
