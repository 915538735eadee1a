/*
 * Edits a team's members and roles in a wizard dialog opened for a parent detail form. The
 * constructor loads the team from the parent item's GUID and store, then builds the wizard steps.
 * All steps share that one Team object, so each step sees the changes made in the others.
 * Finishing the wizard writes the team back to the dialog's item store. Closing refreshes the
 * parent's header and signals a global data update.
 */
namespace EFTeam
{
    using jalsaRen.Core.Data;
    using jalsaRen.Core.GUI.Common.Helpers;
    using jalsaRen.Core.GUI.Dialogs;
    using jalsaRen.Core.GUI.Interfaces;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Reflection;
    using System.Windows.Forms;

    public class EFTeamForm : jalsaRenWizardDialog
    {
        private readonly IDataItemDetailForm parentDataItemContainer;
        private readonly Team team;

        public EFTeamForm(jalsaRen.Core.Interfaces.IUserLicenseLocalItemStore itemStore, IFormManager formManager, IDataItemDetailForm parentDataItemForm, IList<Guid> filterUserGuids = null)
          : base(itemStore, formManager)
        {
            this.InitializeComponent();
            if (parentDataItemForm == null)
                throw new ArgumentNullException(nameof(parentDataItemForm));

            this.parentDataItemContainer = parentDataItemForm;
            // filterUserGuids is passed both to the load and to the step builder, where a non-null
            // list also removes the user-selection step.
            this.team = Team.LoadFromStore(parentDataItemForm.ItemGuid, parentDataItemForm.ItemStore, filterUserGuids);
            this.SetStepControls(this.InitializeWizzardStepControls(filterUserGuids));
        }

        public EFTeamForm() => this.InitializeComponent();

        protected override Size? DefaultWindowSize
        {
            // The minimum size uses the same 610 height, so from the default of 868 by 610 (before
            // DPI scaling) the window can shrink only in width.
            get => new Size?(DevExpressGuiHelper.GetDpiScaledSize(868, 610));
        }

        private void InitializeComponent()
        {
            this.FormBorderStyle = FormBorderStyle.Sizable;
            this.MinimumSize = DevExpressGuiHelper.GetDpiScaledSize(750, 610);
        }
        private UserControl[] InitializeWizzardStepControls(IList<Guid> filterUserGuids = null)
        {
            // A null filter gives three steps (select users, roles, review), while any list, even
            // an empty one, gives only roles and review.
            return filterUserGuids == null
                ? new UserControl[3]
                      {
            (UserControl) new TeamCreateStepSelectUsersControl(this.team, this),
            (UserControl) new TeamCreateStepUserRolesControl(this.team, this),
            (UserControl) new TeamCreateStepReviewControl(this.team, this)
                      }
                : new UserControl[2]
                  {
            (UserControl) new TeamCreateStepUserRolesControl(this.team, this),
            (UserControl) new TeamCreateStepReviewControl(this.team, this)
                  };
        }

        public override string GetWindowTitle() => jalsaRen.Core.Resources
                .StaticCachedResourceStringManager.GetResourceString(
                    Assembly.GetExecutingAssembly(), "ITEM_OUTLOOK_CAPTION");

        protected override Icon GetWindowIcon() => jalsaRen.Resources.ResourceManager.GetModuleIcon("TeamRoles");

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            this.parentDataItemContainer.RefreshHeaderInformation();
            DataStorage.NotifyAboutDataUpdate();
        }

        protected override void OnWizardFinish() => this.team.UpdateStore(this.ItemStore);
    }
}
