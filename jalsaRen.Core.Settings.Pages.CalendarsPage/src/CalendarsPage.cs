/*
 * The calendars settings page lets the user choose which Outlook calendar folders are tracked,
 * which folder is the default and which categories saved calendars get, and writes those choices
 * to ApplicationSettings. Initialize has to run first: it stores the item store that category
 * loading needs, reads the default calendar folder's EntryID, subscribes to license changes and
 * fills the folder list and the category combo. SaveChanges copies the checked folders, checked
 * categories, default folder and two flags back into settings. RestartRequired compares the
 * folders checked on screen with the stored tracked list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using jalsaRen.Core.Collections;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Licence;
using jalsaRen.Core.OutlookAccess;
using jalsaRen.Core.Settings.UserSettingsPage;
using Microsoft.Office.Interop.Outlook;


namespace jalsaRen.Core.Settings.Pages.CalendarsPage
{   
    public partial class CalendarsPage : BasePage, IUserSettingsPage
    {
        /// <summary>
        /// EntryID of the default folder. It is null when Outlook gives no default calendar folder,
        /// and GetTrackedCalendarIdentifiers falls back to it when the registry has no tracked
        /// list.
        /// </summary>
        private string defaultCalendarFolderIdentificator;

        public CalendarsPage()
        {
            InitializeComponent();
        }

        #region UserSettingsPageBase implementation
        public int PageOrder => 3;

        /// <summary>
        /// This is recomputed on every read, so it reflects the current check states rather than a
        /// flag set at save time.
        /// </summary>
        public bool RestartRequired => IsPickedCalendarMailboxesChanged();

        public IUserLicenseLocalItemStore ItemStore { get; private set; }
        protected override Assembly PageAssembly => typeof(CalendarsPage).Assembly;

        string IUserSettingsPage.PageName => base.PageName;

        public void Initialize(IUserLicenseLocalItemStore itemStore, bool isSizableWindow)
        {
            ItemStore = itemStore;
            LayoutControl.AutoScroll = isSizableWindow;
            defaultCalendarFolderIdentificator = OutlookApplicationManager.Instance.GetDefaultFolder(OlDefaultFolders.olFolderCalendar)?.EntryID;
            // Dispose in the designer half of the class removes this handler again.
            UserLicenseLocalHelper.Instance.LicenseChanged += OnLicenseChanged;
            LoadCalendarMailboxes();
            LoadCalendarCategories();
            // A single chained assignment makes the category combo start enabled exactly when the
            // categorize checkbox starts checked, matching what the CheckedChanged handler keeps
            // in sync later.
            cbCategoryBox.Enabled = chkCategorizeSavedCalendars.Checked = ApplicationSettings.CategorizeSavedCalendarsAutomatically;
            chkAutomaticallyLoadAdditionalInformationFromSuperiorItem.Checked = ApplicationSettings.AutomaticallyLoadAdditionalInformationFromSuperiorItem;
            // The row holding the superior-item checkbox is hidden unless the global setting
            // enables prefilling calendars from the superior item.
            layoutControlItem2.Visibility = new GlobalSettingsManager(itemStore, null).PrefillCalendarWithDataFromSuperiorItem
                ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always
                : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
        }

        public override bool IsVisible(IUserLicenseLocalItemStore itemStore)
        {
            return PermissionsManager.Create(itemStore).IsModuleAccessible("Calendar", false);
        }

        public bool ValidatePage() => true;

        public void SaveChanges()
        {
            SavePickedMailBoxes();
            SaveCategorizedCalendarCategories();
            // The field is updated together with the setting, so later fallbacks in
            // GetTrackedCalendarIdentifiers use the newly chosen default.
            defaultCalendarFolderIdentificator = ApplicationSettings.DefaultCalendarFolder = (string)lukDefaultFolder.EditValue;
            ApplicationSettings.CategorizeSavedCalendarsAutomatically = chkCategorizeSavedCalendars.Checked;
            ApplicationSettings.AutomaticallyLoadAdditionalInformationFromSuperiorItem = chkAutomaticallyLoadAdditionalInformationFromSuperiorItem.Checked;
        }
        #endregion

        #region Private

        private void LoadCalendarMailboxes()
        {
            Dictionary<string, string> calendarFolders = OutlookApplicationManager.Instance.GetCalendarFolders();
            string[] trackedCalendarIdentifiers = GetTrackedCalendarIdentifiers();
            string defaultFolder = (string)lukDefaultFolder.EditValue;

            // When the license restricts synchronization and gives a limit, only that many tracked
            // folders are checked. For example, with a limit of 2 and three tracked folders, the
            // first two in loop order become Checked and the third Indeterminate.
            var mailboxTrackingRestrictionApplies = UserLicenseLocalHelper.Instance.IsFunctionalityRestrictedByLoadedLicense(Licence.Enumerations.Functionality.CalendarSynchronizationWithOutlook, out var restriction);
            int checkedFolderCount = 0;

            foreach (var folder in calendarFolders.OrderBy(x => x.Key == defaultFolder ? 0 : 1)) // Put default first
            {
                bool enabled = true;
                CheckState state = CheckState.Unchecked;

                // If no tracked list exists at all, every folder starts unchecked.
                if (trackedCalendarIdentifiers != null && trackedCalendarIdentifiers.Contains(folder.Key))
                {
                    if (mailboxTrackingRestrictionApplies && restriction.CurrentLimit != null && checkedFolderCount >= restriction.CurrentLimit)
                    {
                        state = CheckState.Indeterminate;
                    }
                    else
                    {
                        state = CheckState.Checked;
                        ++checkedFolderCount;
                    }
                }

                cblCalendarBoxes.Items.Add(folder.Key, folder.Value, state, enabled);
            }

            lukDefaultFolder.Properties.DataSource = calendarFolders;
            // Assigning EditValue here can raise lukDefaultFolder_EditValueChanged, which passes
            // the default folder to the list control.
            lukDefaultFolder.EditValue = defaultCalendarFolderIdentificator;
        }

        private void SavePickedMailBoxes()
        {
            ApplicationSettings.TrackedCalendarFolders = GetSelectedCalendarMailboxes();
        }

        private bool IsPickedCalendarMailboxesChanged()
        {
            string[] trackedCalendarsIdentifier = GetSelectedCalendarMailboxes();
            var trackedCalendarIdentifiers = GetTrackedCalendarIdentifiers();
            // The on-screen selection is compared with the stored list, which may be null when
            // neither the registry nor a default folder provides one.
            var isCalendarTrackingChanged = !trackedCalendarsIdentifier.ContentEqual(trackedCalendarIdentifiers);
            return isCalendarTrackingChanged;
        }

        private void LoadCalendarCategories()
        {
            var mgr = new CategoriesManager(this.ItemStore, PermissionsManager.Create(ItemStore), true);
            ReadOnlyDictionary<Guid, CategoryItem> categoriesList = mgr.GetCategoriesList();
            Guid[] categorizedCalendarCategories = ApplicationSettings.CategorizedSavedCalendarCategories;
            foreach (var item in categoriesList)
            {
                bool isSelected = categorizedCalendarCategories != null && Array.Exists(categorizedCalendarCategories, x => x == item.Key);
                this.cbCategoryBox.Properties.Items.Add(item.Key, item.Value.CategoryName, isSelected ? CheckState.Checked : CheckState.Unchecked, true);
            }
        }

        private void SaveCategorizedCalendarCategories()
        {
            // With no categories loaded, the method returns early so the stored category selection
            // is left untouched instead of being replaced by an empty array.
            if (this.cbCategoryBox.Properties.Items.Count == 0) return;
            ApplicationSettings.CategorizedSavedCalendarCategories = this.cbCategoryBox.Properties.Items.OfType<CheckedListBoxItem>().Where(x => x.CheckState == CheckState.Checked).Select(x => (Guid)x.Value).ToArray();
        }

        private string[] GetSelectedCalendarMailboxes()
        {
            // Indeterminate items count as selected, so folders held back by a license limit are
            // still saved as tracked. Each value is the folder key passed in
            // LoadCalendarMailboxes.
            IEnumerable<CheckedListBoxItem> trackedFolders = cblCalendarBoxes.Items.OfType<CheckedListBoxItem>().Where(x => x.CheckState != CheckState.Unchecked);
            var trackedCounts = trackedFolders.Count();
            if (trackedCounts == 0)
            {
                return new string[0];
            }
            string[] trackedFoldersIds = new string[trackedCounts];

            for (int i = 0; i < trackedFoldersIds.Length; ++i)
            {
                trackedFoldersIds[i] = Convert.ToString(trackedFolders.ElementAt(i).Value);
            }

            return trackedFoldersIds;
        }

        private string[] GetTrackedCalendarIdentifiers()
        {
            // The fallback order is the registry list first, then the default folder alone, then
            // null. For example, with no registry value and a default EntryID "X", the result is {
            // "X" }.
            var trackedFolders = RegistrySettings.GetMultiStringUserSetting("TrackedCalendarFolders", null, "Software\\Memos\\jalsaRen Outlook Client\\jalsaRenSettings");
            if (trackedFolders != null)
            {
                return trackedFolders;
            }
            else if (defaultCalendarFolderIdentificator == null)
            {
                return null;
            }

            return new[] { defaultCalendarFolderIdentificator };
        }
        #endregion

        #region EventHandlers
        private void chkCategorizeSavedCalendars_CheckedChanged(object sender, EventArgs e)
        {
            this.cbCategoryBox.Enabled = this.chkCategorizeSavedCalendars.Checked;
        }

        private void lukDefaultFolder_EditValueChanged(object sender, EventArgs e)
        {
            cblCalendarBoxes.SelectDefaultFolder((string)lukDefaultFolder.EditValue);
        }

        private void OnLicenseChanged(object sender, EventArgs e)
        {
            // The license helper holds this subscription, so the event can still arrive while the
            // page is being torn down; the check skips the work in that case.
            if (Disposing || IsDisposed)
                return;
            this.SafeInvoke(new MethodInvoker(cblCalendarBoxes.ApplyCalendarTrackingLicenceRestriction));
        }
        #endregion
    }
}
