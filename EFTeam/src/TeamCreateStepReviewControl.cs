using System;
using System.Windows.Forms;
using jalsaRen.Core.GUI.Common.DataGrid;
using jalsaRen.Core.GUI.Common.DataGrid.Views;
using jalsaRen.Core.GUI.Interfaces;

namespace EFTeam
{
    /// <summary>
    /// Last step of the team wizard: lists every member with each of his roles, as the team will
    /// be saved when the wizard finishes.
    /// </summary>
    public class TeamCreateStepReviewControl : DevExpress.XtraEditors.XtraUserControl, IWizardStepControl
    {
        private readonly Team team;
        private readonly GridControl jalsaRenDataGrid = new GridControl();
        private readonly GridView gridView = new GridView();

        public TeamCreateStepReviewControl(Team team, EFTeamForm parentForm)
        {
            if (team == null)
                throw new ArgumentNullException(nameof(team));
            if (parentForm == null)
                throw new ArgumentNullException(nameof(parentForm));

            this.team = team;

            jalsaRenDataGrid.MainView = gridView;
            jalsaRenDataGrid.Dock = DockStyle.Fill;
            jalsaRenDataGrid.Name = "jalsaRenDataGrid";
            gridView.GridControl = jalsaRenDataGrid;
            gridView.OptionsBehavior.Editable = false;
            gridView.Columns.AddVisible("UserName", parentForm.GetFormResourceString("GC_NAME_USER"));
            gridView.Columns.AddVisible("RoleName", parentForm.GetFormResourceString("GC_ROLE"));
            Controls.Add(jalsaRenDataGrid);
            Name = "TeamCreateStepReviewControl";
        }

        public void ShowStep()
        {
            // Rebound on every visit, so the list shows the choices of the steps before.
            jalsaRenDataGrid.DataSource = team.MembersAsDataSource2;
        }

        public bool ChangingStepControl(bool forward)
        {
            return true;
        }
    }
}
