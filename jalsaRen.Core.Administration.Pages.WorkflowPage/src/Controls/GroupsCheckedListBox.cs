/*
 * Blocks checking items in a checked list box while the loaded licence restricts workflow
 * group-level actions. Initialize stores the management store, subscribes to its LicenseChanged
 * event and refreshes the restriction state once. Later licence changes rerun that refresh on the
 * UI thread. Restriction checks go through the store's licence key manager, so Initialize must run
 * before any refresh or checking happens.
 */
using DevExpress.XtraEditors.Controls;
using jalsaRen.Core.Administration.AdministrationPage;
using jalsaRen.Core.GUI;
using jalsaRen.Core.WebService;
using jalsaRen.Core.Licence;
using System;
using System.Windows.Forms;
using jalsaRen.Core.Licence.Enumerations;
using jalsaRen.Core.Licence.Restrictions;

namespace jalsaRen.Core.Administration.Pages.WorkflowPage.Controls
{
    internal class GroupsCheckedListBox : FunctionalityRestrictingCheckedListBox
    {
        private jalsaRenWSManagementStore itemStore;

        public override Functionality RestrictingFunctionality { get; set; } = Functionality.WorkflowGroupLevelActions;

        /// <summary>
        /// Returns false because Initialize subscribes its own handler, which avoids a second
        /// subscription from the base class.
        /// </summary>
        protected override bool AddListenerToLicenseChangedEvent { get { return false; } }

        #region Public Function


        internal void Initialize(jalsaRenWSManagementStore connection)
        {
            this.itemStore = connection;
            itemStore.LicenseChanged += this.OnLicenseChanged;
            this.RefreshLicenseRestriction();
        }

        #endregion
        
        /// <summary>
        /// Asks about the whole licence rather than a single item, so one restricted licence blocks
        /// every item alike.
        /// </summary>
        protected override bool IsFunctionalityRestrictedByLoadedLicense(out LicenseRestriction restriction)
        {
            return itemStore.LicenseKeyManager.IsFunctionalityGloballyRestrictedByLicense(this.RestrictingFunctionality, out restriction);
        }

        protected override void RaiseItemChecking(ItemCheckingEventArgs e)
        {
            base.RaiseItemChecking(e);
            // Uses OR so a cancel from base handlers survives, while a restricted licence always
            // blocks checking.
            e.Cancel |= this.IsFunctionalityRestricted;
        }

        protected override void OnRestrictedFunctionalityClick(LicenseRestriction restriction)
        {
            itemStore.ShowUpgradeLicenceWhenFunctionalityIsRestricted(restriction);
        }

        private void OnLicenseChanged( object sender, EventArgs e)
        {
            // Invoke needs a created window handle, so a licence change that arrives before the
            // control is shown would throw here.
            this.Invoke((MethodInvoker)this.RefreshLicenseRestriction);
        }
    }
}
