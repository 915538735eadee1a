/*
 * A combo box that becomes read-only when the loaded license globally restricts workflow
 * group-level actions. Initialize stores the management store, subscribes to its license-change
 * event and applies the restriction once. Each later license change applies it again through
 * Invoke on the thread that owns the control. When restricted, the combo button is hidden, a
 * restriction button that opens the upgrade prompt is appended, and a restriction super tooltip is
 * set. When unrestricted, the combo button is shown again.
 */
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using jalsaRen.Core.Administration.AdministrationPage;
using jalsaRen.Core.Administration.AdministrationPage.Interfaces;
using jalsaRen.Core.GUI.RepositoryItems.EditorButtons;
using jalsaRen.Core.Licence;
using jalsaRen.Core.Licence.Enumerations;
using jalsaRen.Core.Licence.Restrictions;
using System;

namespace jalsaRen.Core.Administration.Pages.WorkflowPage.Controls
{
    internal class CompletionLevelComboBoxEdit : SuppressValueChangedCheckComboBoxEdit
    {
        private jalsaRenWSManagementStore itemStore;

        private Functionality RestrictingFunctionality { get { return Functionality.WorkflowGroupLevelActions; } }

        private void RefreshLicenseRestriction()
        {
            bool restricted;
            LicenseRestriction restriction;

            restricted = this.IsFunctionalityRestrictedByLoadedLicense(out restriction);

            this.ReadOnly = restricted;

            // Drops the second button, which an earlier restricted refresh appended, so repeated
            // refreshes never stack restriction buttons.
            if (Properties.Buttons.Count > 1)
            {
                Properties.Buttons.RemoveAt(1);
            }

            foreach (EditorButton button in Properties.Buttons)
            {
                // Combo-kind buttons show only when unrestricted; every other kind shows only when
                // restricted.
                button.Visible = (button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) ? !restricted : restricted;
            }

            // When unrestricted there is no restriction object to build a button or tooltip from,
            // so the refresh stops here.
            if (!restricted)
            {
                return;
            }

            var newButton = new FunctionalityRestrictedEditorButton(restriction);
            newButton.RestrictedFunctionalityClick += this.OnRestrictedFunctionalityClick;
            Properties.Buttons.Add(newButton);

            this.SuperTip = GUI.Common.Helpers.LicenseRestrictionsHelper.CreateRestrictedFunctionalitySuperToolTip(restriction);
        }

        #region Public Function

        /// <summary>
        /// Must run before any license check, because itemStore is null until it is assigned here
        /// and IsFunctionalityRestrictedByLoadedLicense dereferences it.
        /// </summary>
        internal void Initialize(jalsaRenWSManagementStore connection)
        {
            this.itemStore = connection;
            itemStore.LicenseChanged += this.OnLicenseChanged;
            this.RefreshLicenseRestriction();
        }

        #endregion

        #region Protected Function

        protected bool IsFunctionalityRestrictedByLoadedLicense(out LicenseRestriction restriction)
        {
            return itemStore.LicenseKeyManager.IsFunctionalityGloballyRestrictedByLicense(this.RestrictingFunctionality, out restriction);
        }

        #endregion

        #region Events

        void OnRestrictedFunctionalityClick(object sender, EventArgs e)
        {
            itemStore.ShowUpgradeLicenceWhenFunctionalityIsRestricted(this.RestrictingFunctionality);
        }

        private void OnLicenseChanged(object sender, EventArgs e)
        {
            // Invoke runs the refresh synchronously on the thread owning the control's handle,
            // since it changes buttons, ReadOnly and the tooltip.
            this.Invoke((System.Windows.Forms.MethodInvoker)this.RefreshLicenseRestriction);
        }

        #endregion
        
    }
}
