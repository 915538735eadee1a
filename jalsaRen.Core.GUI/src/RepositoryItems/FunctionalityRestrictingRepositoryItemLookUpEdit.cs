/*
 * Locks an enumeration lookup when the loaded license limits the functionality it is tied to. The
 * check runs on every data source change and on request. It counts the visible, non-system items
 * against the restriction. When the limit is exceeded, all existing buttons are hidden, the owning
 * jalsaRenEnumComboBox is made read-only and a restricted button is added. Otherwise the owner's
 * permission state is restored and the restricted button is removed. The outcome is raised through
 * a private event, whose subscribers are the callbacks passed to SetFunctionalityRestriction
 * together with the functionality to check.
 */
using jalsaRen.Core.Data;
using System;
using DevExpress.XtraEditors;
using System.Linq;
using System.ComponentModel;
using System.Collections.Generic;
using DevExpress.XtraEditors.Controls;
using jalsaRen.Core.GUI.Common.Interfaces;
using jalsaRen.Core.GUI.Common.RepositoryItems;
using jalsaRen.Core.GUI.RepositoryItems.EditorButtons;
using jalsaRen.Core.Licence;
using jalsaRen.Core.Licence.Enumerations;
using jalsaRen.Core.Licence.Restrictions;

namespace jalsaRen.Core.GUI.RepositoryItems
{
    public class FunctionalityRestrictingRepositoryItemLookUpEdit : ClearableRepositoryItemLookUpEdit, IFunctionalityRestrictingElement
    {
        private event EventHandler<LicenseRestriction> FunctionalityRestrictionChanged;
        
        public Functionality? RestrictedByFunctionality { get; set; }

        public bool IsFunctionalityRestrictedByLicence => IsFunctionalityRestrictedByLoadedLicense(out _);

        private EditorButtonCollection buttons;

        private jalsaRenEnumComboBox OwnerEdit
        {
            get
            {
                if (base.OwnerEdit is jalsaRenEnumComboBox editor)
                {
                    return editor;
                }

                // OwnerEdit is used for ReadOnly and permission updates, so this item only works
                // inside a jalsaRenEnumComboBox.
                throw new InvalidOperationException($"Owner editor should be {nameof(jalsaRenEnumComboBox)} or its descendant.");
            }
        }

        /// <summary>
        /// The check runs only when a data source is present, because the type check in
        /// CheckEnumItemsLicenseLimit throws for a null source.
        /// </summary>
        public void RefreshLicenceFunctionalityRestriction()
        {
            if (DataSource != null)
            {
                CheckFunctionalityLicenseRestriction();
            }
        }

        protected override void OnDataSourceChanged(object sender, System.EventArgs e)
        {
            base.OnDataSourceChanged(sender, e);

            CheckFunctionalityLicenseRestriction();
        }

        protected override EditorButtonCollection CreateButtonCollection()
        {
            // The collection is kept so that the license check can later hide, show, add and
            // remove buttons.
            return buttons = base.CreateButtonCollection();
        }

        private void CheckFunctionalityLicenseRestriction()
        {
            // CheckEnumItemsLicenseLimit returns true when the items are within the limit, so the
            // negation marks the limited case.
            var isFunctionalityLimited = !CheckEnumItemsLicenseLimit(out var restriction);

            foreach (EditorButton button in buttons)
            {
                button.Visible = !isFunctionalityLimited;
            }

            if (isFunctionalityLimited)
            {
                ((BaseEdit)OwnerEdit).ReadOnly = true;

                buttons.Add(new FunctionalityRestrictedEditorButton(restriction));
            }
            else
            {
                // Instead of clearing ReadOnly directly, the owner recomputes its state from
                // permissions, so a read-only state that comes from permissions stays in place.
                OwnerEdit.UpdateControlByPermissions();

                // This runs after every button was made visible again above.
                UpdateDeleteButtonState();

                // Removes the restricted button that an earlier limited check added.
                var restrictedButton = buttons.FirstOrDefault(x => x is FunctionalityRestrictedEditorButton);
                if (restrictedButton != null)
                {
                    buttons.Remove(restrictedButton);
                }
            }

            // Subscribers receive null when the functionality is not limited.
            FunctionalityRestrictionChanged?.Invoke(this, isFunctionalityLimited ? restriction : null);
        }

        private bool CheckEnumItemsLicenseLimit(out LicenseRestriction restriction)
        {
            if (!(DataSource is IEnumerable<EnumValueItem> items))
            {
                throw new InvalidOperationException("Currency enumeration control data source is of unexpected type.");
            }

            // Having no functionality set, or no restriction from the loaded license, counts as
            // being within the limit.
            if (!IsFunctionalityRestrictedByLoadedLicense(out restriction))
            {
                return true;
            }

            // For example, a limiting restriction with CurrentLimit 3 and four visible non-system
            // items gives 3 >= 4, which is false, so the lookup is locked. With three items the
            // check passes.
            var itemsCount = items.Count(x => x.Visible && !x.IsSystem);

            // A non-limiting restriction blocks the feature as soon as any counted item exists.
            // With zero items, the result falls through to the limit comparison against zero.
            if (!restriction.IsLimiting && itemsCount > 0)
            {
                return false;
            }

            return restriction.CurrentLimit >= itemsCount;
        }

        internal void SetFunctionalityRestriction(Functionality functionality, Action<LicenseRestriction> functionalityRestrictedCallback)
        {
            RestrictedByFunctionality = functionality;
            
            FunctionalityRestrictionChanged += delegate (object sender, LicenseRestriction restriction)
            {
                functionalityRestrictedCallback(restriction);
            };
        }

        private bool IsFunctionalityRestrictedByLoadedLicense(out LicenseRestriction restriction)
        {
            if (RestrictedByFunctionality == null)
            {
                restriction = null;
                return false;
            }
            
            return UserLicenseLocalHelper.Instance.IsFunctionalityRestrictedByLoadedLicense((Functionality)RestrictedByFunctionality, out restriction);
        }
    }
}
