/*
 * Backs a settings page that loads contact synchronization options from ApplicationSettings into
 * check boxes and a condition editor, keeps their enabled states consistent, and writes them back.
 * Initialize copies the stored values into the controls and then applies licence, database and
 * Outlook store restrictions. The CheckedChanged handlers re-derive which dependent controls are
 * editable whenever a check box flips. SaveChanges writes everything back only when the
 * synchronization group is not restricted. FirstSynchronizationNeeded compares pending control
 * values with the stored settings, so it must be read before those settings are overwritten.
 */
namespace jalsaRen.Core.Settings.Pages.ContactsPage
{
    using DevExpress.XtraEditors;
    using jalsaRen.Core.Data;
    using jalsaRen.Core.GUI.Common.Editors;
    using jalsaRen.Core.GUI.Common.Lang;
    using jalsaRen.Core.GUI.Dialogs;
    using jalsaRen.Core.GUI.Lang;
    using jalsaRen.Core.Interfaces;
    using jalsaRen.Core.OutlookAccess;
    using jalsaRen.Core.Settings.UserSettingsPage;
    using System;
    using System.Reflection;

    public partial class ContactsPage : BasePage, IUserSettingsPage
    {
        private DevExpress.XtraLayout.LayoutControl LayoutControl;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlGroup rootGroup;
        /// <summary>
        /// Its IsFunctionalityRestricted flag gates both FirstSynchronizationNeeded and
        /// SaveChanges; when it is set, nothing on this page is persisted.
        /// </summary>
        private jalsaRen.Core.Settings.UserSettingsPage.Controls.FunctionalityRestrictedLayoutControlGroup lcgContactsSynchronization;
        private jalsaRen.Core.GUI.Lang.PrintableLangCheckBox chkRemoveeWayContacts;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem1;
        private jalsaRen.Core.GUI.Lang.PrintableLangCheckBox chkRemoveOutlookContacts;
        private jalsaRen.Core.GUI.Lang.PrintableLangCheckBox chkFullAutomaticSynchronization;
        private jalsaRen.Core.GUI.Lang.PrintableLangCheckBox chkCategorizeContactsFromOutlook;
        private jalsaRen.Core.GUI.Lang.PrintableLangCheckBox chkDoNotSyncNewContactsFromOutlook;
        private jalsaRen.Core.GUI.Lang.PrintableLangCheckBox chkDoNotSyncPrivateContacts;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem2;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem3;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem4;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem5;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem6;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem7;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem8;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem9;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem4;
        /// <summary>
        /// Text holds the human-readable condition and Tag holds the filter string; the two are
        /// loaded, edited and saved as a pair.
        /// </summary>
        private TextEditBase tbCondition;
        private PrintableLangButton btnCondition;
        private PrintableLangCheckBox chkSynchronizationCondition;

        public ContactsPage()
        {
            this.InitializeComponent();
        }

        public override bool IsVisible(IUserLicenseLocalItemStore itemStore)
        {
            // The page is shown only when the licence store grants access to the "Contacts"
            // module.
            return PermissionsManager.Create(itemStore).IsModuleAccessible("Contacts", false);
        }

        public bool ValidatePage() => 
            true;

        /// <summary>
        /// Automatic synchronization is the master switch: the three dependent check boxes are
        /// editable only while it is checked.
        /// </summary>
        private void chkFullAutomaticSynchronization_CheckedChanged(object sender, EventArgs e)
        {
            this.chkDoNotSyncNewContactsFromOutlook.Enabled = this.chkFullAutomaticSynchronization.Checked;
            this.chkDoNotSyncPrivateContacts.Enabled = this.chkFullAutomaticSynchronization.Checked;
            this.chkSynchronizationCondition.Enabled = this.chkFullAutomaticSynchronization.Checked;
            // Unchecking the master switch discards unsaved edits to the dependent boxes by
            // restoring their stored values. If the restored condition value changes, it fires the
            // other handler too.
            if (!this.chkFullAutomaticSynchronization.Checked)
            {
                this.chkDoNotSyncPrivateContacts.Checked = ApplicationSettings.DoNotSyncPrivateContacts;
                this.chkDoNotSyncNewContactsFromOutlook.Checked = ApplicationSettings.DoNotSyncNewContactsFromOutlook;
                this.chkSynchronizationCondition.Checked = ApplicationSettings.SynchronizationContactsWithCondition;
            }
            // Called explicitly because the condition editor depends on two check boxes, and the
            // condition box may not have changed here.
            this.SetConditionItemsEnabling();
        }

        private void chkSynchronizationCondition_CheckedChanged(object sender, EventArgs e)
        {
            this.SetConditionItemsEnabling();
        }

        /// <summary>
        /// Example: auto sync on and condition off leaves the text box and button disabled. Both
        /// must be checked to enable them.
        /// </summary>
        private void SetConditionItemsEnabling()
        {
            bool enabled = this.chkFullAutomaticSynchronization.Checked && this.chkSynchronizationCondition.Checked;
            this.tbCondition.Enabled = enabled;
            this.btnCondition.Enabled = enabled;
        }

        /// <summary>
        /// Exchange Online mode only blocks the two removal options. Together with an unready
        /// database or a denied "Contacts" export permission, it also disables every automatic
        /// synchronization control.
        /// </summary>
        private void EnableDisableAutomaticSynchronizationSettings()
        {
            bool isDefaultStoreInExchangeOnlineMode = OutlookApplicationManager.Instance.IsDefaultStoreInExchangeOnlineMode();
            if (isDefaultStoreInExchangeOnlineMode)
            {
                this.chkRemoveeWayContacts.Enabled = false;
                this.chkRemoveOutlookContacts.Enabled = false;
            }
            bool enabled = new ControlPermissions(this.ItemStore).IsExportEnabled("Contacts");
            if (!ApplicationSettings.IsDatabaseReady || isDefaultStoreInExchangeOnlineMode || !enabled)
            {
                this.chkFullAutomaticSynchronization.Enabled = this.chkDoNotSyncPrivateContacts.Enabled = this.chkDoNotSyncNewContactsFromOutlook.Enabled = this.chkSynchronizationCondition.Enabled = this.tbCondition.Enabled = this.btnCondition.Enabled = false;
            }
            else if (Library.IsImportItemToOutlookPermitted(this.ItemStore, "Contacts"))
            {
                this.chkFullAutomaticSynchronization.Enabled = true;
            }
        }

        /// <summary>
        /// True when the pending choices differ enough from the stored settings that contacts
        /// should be synchronized again on the next start.
        /// </summary>
        private bool FirstSynchronizationNeeded
        {
            get
            {
                if (this.lcgContactsSynchronization.IsFunctionalityRestricted)
                {
                    return false;
                }
                // Example: stored AutomaticContactSynchronization is false and the box is now
                // checked, so switching automatic sync on returns true.
                if (!ApplicationSettings.AutomaticContactSynchronization && this.chkFullAutomaticSynchronization.Checked)
                {
                    return true;
                }
                // Dropping a stored condition while auto sync stays on widens the synchronized
                // set, so it needs a new pass.
                if ((this.chkFullAutomaticSynchronization.Checked && ApplicationSettings.SynchronizationContactsWithCondition) && !this.chkSynchronizationCondition.Checked)
                {
                    return true;
                }
                // Any edit to the condition text while auto sync is on counts as a change,
                // compared by the display text rather than the filter string.
                if ((this.chkFullAutomaticSynchronization.Checked && this.chkFullAutomaticSynchronization.Checked) && (this.tbCondition.Text != ApplicationSettings.SynchronizationContactsConditionDisplayText))
                {
                    return true;
                }
                return false;
            }
        }

        public void Initialize(IUserLicenseLocalItemStore itemStore, bool isSizableWindow)
        {
            // Stored first because EnableDisableAutomaticSynchronizationSettings,
            // btnCondition_Click and the permission checks all read ItemStore.
            this.ItemStore = itemStore;
            this.LayoutControl.AutoScroll = isSizableWindow;
            this.chkRemoveeWayContacts.Checked = ApplicationSettings.RemoveeWayContacts;
            this.chkRemoveOutlookContacts.Checked = ApplicationSettings.RemoveOutlookContacts;
            this.chkSynchronizationCondition.Checked = ApplicationSettings.SynchronizationContactsWithCondition;
            this.tbCondition.Text = ApplicationSettings.SynchronizationContactsConditionDisplayText;
            this.tbCondition.Tag = ApplicationSettings.SynchronizationContactsConditionString;
            // The master box is set after the condition values so its handler sees the loaded
            // condition state when it computes the editor enabling.
            this.chkFullAutomaticSynchronization.Checked = ApplicationSettings.AutomaticContactSynchronization;
            this.chkDoNotSyncPrivateContacts.Checked = ApplicationSettings.DoNotSyncPrivateContacts;
            this.chkDoNotSyncNewContactsFromOutlook.Checked = ApplicationSettings.DoNotSyncNewContactsFromOutlook;
            this.chkCategorizeContactsFromOutlook.Checked = ApplicationSettings.CategorizeContactsFromOutlook;
            // Enabling runs after the values are loaded, so the CheckedChanged handlers fired
            // above cannot turn the dependent checkboxes back on when this step disables them.
            this.EnableDisableAutomaticSynchronizationSettings();
        }

        private void btnCondition_Click(object sender, EventArgs e)
        {
            // The dialog starts from the current filter string in Tag, so repeated edits build on
            // the last unsaved choice.
            using (FilterDialog dlg = new FilterDialog("Contacts", (string) this.tbCondition.Tag, this.ItemStore))
            {
                // Cancelling leaves both the display text and the filter string untouched.
                if (dlg.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                {
                    this.tbCondition.Text = dlg.GetFilterDisplayText();
                    this.tbCondition.Tag = dlg.FilterString;
                }
            }
        }

        public void SaveChanges()
        {
            if (!this.lcgContactsSynchronization.IsFunctionalityRestricted)
            {
                // This must be assigned before the following lines overwrite the stored values
                // that FirstSynchronizationNeeded compares against. After this method runs, the
                // property returns false because the stored values and controls match.
                ApplicationSettings.SynchronizeContactsOnStart = this.FirstSynchronizationNeeded;
                ApplicationSettings.AutomaticContactSynchronization = this.chkFullAutomaticSynchronization.Checked;
                ApplicationSettings.SynchronizationContactsWithCondition = this.chkSynchronizationCondition.Checked;
                ApplicationSettings.SynchronizationContactsConditionDisplayText = this.tbCondition.Text;
                ApplicationSettings.SynchronizationContactsConditionString = (string) this.tbCondition.Tag;
                ApplicationSettings.DoNotSyncPrivateContacts = this.chkDoNotSyncPrivateContacts.Checked;
                ApplicationSettings.DoNotSyncNewContactsFromOutlook = this.chkDoNotSyncNewContactsFromOutlook.Checked;
                ApplicationSettings.RemoveeWayContacts = this.chkRemoveeWayContacts.Checked;
                ApplicationSettings.RemoveOutlookContacts = this.chkRemoveOutlookContacts.Checked;
                ApplicationSettings.CategorizeContactsFromOutlook = this.chkCategorizeContactsFromOutlook.Checked;
            }
        }

        protected override Assembly PageAssembly =>
            typeof(ContactsPage).Assembly;

        public int PageOrder =>
            2;

        public IUserLicenseLocalItemStore ItemStore { get; private set; }

        /// <summary>
        /// Reads the same comparison as SaveChanges, so it reports true only while the differing
        /// values are still unsaved.
        /// </summary>
        public bool RestartRequired =>
            this.FirstSynchronizationNeeded;

        /// <summary>
        /// The explicit interface member forwards to the inherited BasePage name.
        /// </summary>
        string IUserSettingsPage.PageName =>
            base.PageName;
    }
}
