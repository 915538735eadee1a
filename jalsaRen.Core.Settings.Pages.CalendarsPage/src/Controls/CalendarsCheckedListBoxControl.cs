/*
 * Shows calendar folders as a checked list that keeps the default folder checked and locked, and
 * turns selected folders beyond the licence limit into Indeterminate items drawn with a "tracking
 * disabled" label. SelectDefaultFolder stores and locks the default, then runs
 * ApplyCalendarTrackingLicenceRestriction, which re-rates every other selected folder against the
 * limit. Both set a shared flag so their own state changes skip the user-click handling in
 * RaiseItemChecking and RaiseItemCheck. When a user check hits the limit, an upgrade dialog
 * appears, and the restriction pass then runs again.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Dialogs;
using jalsaRen.Core.Licence;
using jalsaRen.Core.Licence.Enumerations;
using jalsaRen.Core.Licence.Restrictions;

namespace jalsaRen.Core.Settings.Pages.CalendarsPage.Controls
{
    /// <summary>
    /// Represents list of <see cref="CheckedListBoxControl">CheckedListBoxControl</see> with Calendar Folders.
    /// </summary>
    internal class CalendarsCheckedListBoxControl : FunctionalityRestrictingCheckedListBox
    {
        private string _defaultCalendarFolder;
        /// <summary>
        /// While true, the check event overrides return early, so changes made by this class show
        /// no dialog and do not re-enter the restriction pass.
        /// </summary>
        private bool _supressCalendarFolderCheckBoxListItemsChecking;

        ///<inheritdoc/>
        public override Functionality RestrictingFunctionality { get; set; } = Functionality.CalendarSynchronizationWithOutlook;

        ///<inheritdoc/>
        protected override bool IsFunctionalityRestricted => base.IsFunctionalityRestricted && Items.Any(x => x.CheckState == CheckState.Indeterminate);

        internal void SelectDefaultFolder(string defaultCalendarFolder)
        {
            this._defaultCalendarFolder = defaultCalendarFolder;

            this._supressCalendarFolderCheckBoxListItemsChecking = true;

            try
            {
                foreach (CheckedListBoxItem item in Items)
                {
                    if ((string)item.Value == this._defaultCalendarFolder)
                    {
                        item.CheckState = CheckState.Checked;
                        // The default folder is forced on and disabled so the user cannot uncheck
                        // it.
                        item.Enabled = false;
                    }
                    else
                    {
                        item.Enabled = true;
                    }
                }
            }
            finally
            {
                this._supressCalendarFolderCheckBoxListItemsChecking = false;
            }

            // Runs after the flag is cleared; the method sets the flag itself.
            ApplyCalendarTrackingLicenceRestriction();
        }

        public void ApplyCalendarTrackingLicenceRestriction()
        {
            this._supressCalendarFolderCheckBoxListItemsChecking = true;
            try
            {
                var restricted = IsFunctionalityRestrictedByLoadedLicense(out var restriction);
                var cnt = 0;

                // The default folder is left out, and Indeterminate items count as selected, so
                // they can become Checked again when the limit allows.
                var checkedItems = Items.Where(x => Convert.ToString(x.Value) != this._defaultCalendarFolder && x.CheckState != CheckState.Unchecked);
                foreach (CheckedListBoxItem item in checkedItems)
                {
                    cnt++;

                    // The default uses one slot. With a limit of 3, the first two other selected
                    // folders stay Checked and any further ones become Indeterminate.
                    item.CheckState = restricted && !(restriction.CurrentLimit - 1 >= cnt) ? CheckState.Indeterminate : CheckState.Checked;
                }
            }
            finally
            {
                this._supressCalendarFolderCheckBoxListItemsChecking = false;
            }
        }

        ///<inheritdoc/>
        protected override string GetDrawItemText(int index)
        {
            var text = base.GetDrawItemText(index);

            if (this.Items[index].CheckState != CheckState.Indeterminate)
            {
                return text;
            }
            return text + "  " + this.GetResourceString("TrackingDisabledLabel");
        }

        ///<inheritdoc/>
        protected override void RaiseItemChecking(ItemCheckingEventArgs e)
        {
            base.RaiseItemChecking(e);

            if (this._supressCalendarFolderCheckBoxListItemsChecking)
            {
                return;
            }

            if (e.OldValue == CheckState.Indeterminate)
            {
                // Clicking an Indeterminate folder unchecks it instead of checking it.
                e.NewValue = CheckState.Unchecked;
            }

            if (!this.IsFunctionalityRestrictedByLoadedLicense(out var restriction) || restriction == null)
            {
                return;
            }

            if (e.NewValue == CheckState.Checked)
            {
                var selectedFoldersCount = Items.Count(x => x.CheckState != CheckState.Unchecked);
                // The count includes the default folder and Indeterminate items. The dialog is
                // shown, but the check itself is not cancelled here.
                if (selectedFoldersCount >= restriction.CurrentLimit)
                {
                    UpgradeUserLicenseDialog.Show(restriction);
                }
            }
        }

        ///<inheritdoc/>
        protected override void RaiseItemCheck(DevExpress.XtraEditors.Controls.ItemCheckEventArgs e)
        {
            base.RaiseItemCheck(e);

            if (this._supressCalendarFolderCheckBoxListItemsChecking)
            {
                return;
            }

            if (!UserLicenseLocalHelper.Instance.IsFunctionalityRestrictedByLoadedLicense(Functionality.CalendarSynchronizationWithOutlook))
            {
                return;
            }

            // Re-rates all folders so a newly checked one over the limit turns Indeterminate.
            this.ApplyCalendarTrackingLicenceRestriction();
        }
    }
}
