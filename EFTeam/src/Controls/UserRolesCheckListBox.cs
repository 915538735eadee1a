/*
 * Gates role checking on the TeamRoles module license, not on a designer-set functionality. The
 * restriction query goes to the user license helper. When it reports a restriction, each check
 * attempt shows the upgrade dialog and may be cancelled; otherwise the base checking logic runs.
 */
using System.ComponentModel;

using DevExpress.XtraEditors.Controls;

using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Dialogs;
using jalsaRen.Core.Licence;
using jalsaRen.Core.Licence.Enumerations;
using jalsaRen.Core.Licence.Restrictions;
using jalsaRen.Core.Modules;

namespace EFTeam.Controls
{
    internal class UserRolesCheckListBox : FunctionalityRestrictingCheckedListBox
    {
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public override Functionality RestrictingFunctionality { get => base.RestrictingFunctionality; set => base.RestrictingFunctionality = value; }

        /// <summary>
        /// Overload for callers that need only the yes/no answer, not the restriction details.
        /// </summary>
        internal bool IsFunctionalityRestrictedByLoadedLicense()
        {
            return IsFunctionalityRestrictedByLoadedLicense(out _);
        }

        protected override bool IsFunctionalityRestrictedByLoadedLicense(out LicenseRestriction restriction)
        {
            return UserLicenseLocalHelper.Instance.IsModuleRestrictedByLoadedLicense("TeamRoles", out restriction);
        }

        protected override void RaiseItemChecking(ItemCheckingEventArgs e)
        {
            LicenseRestriction restriction;
            if (IsFunctionalityRestrictedByLoadedLicense(out restriction))
            {
                // |= keeps a cancel that was already requested and adds IsFunctionalityRestricted;
                // the dialog is shown even when that flag does not cancel.
                e.Cancel |= IsFunctionalityRestricted;
                UpgradeUserLicenseDialog.Show(restriction);
            }
            else
            {
                base.RaiseItemChecking(e);
            }
        }
    }
}
