/*
 * Shows the stored email-tracking settings on a settings page and writes them back. Initialize
 * fills the page: UpdateControls ticks the incoming and outgoing boxes, LoadMailboxes and
 * LoadMailCategories fill the two checked combos, and InitializeFilterHyperLinks labels and
 * colours the three filter links. UpdateControls records whether tracking is forced, and
 * SaveChanges later reads that flag, so Initialize has to run before any save. Filter strings are
 * written the moment the filter dialog returns OK. The three incoming boxes, their links and both
 * tag switches are matched up by the Tag strings "Contacts", "Users" and "Companies", which
 * InitializeComponent sets.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using jalsaRen.Core.Collections;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Helpers;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Licence.Enumerations;
using jalsaRen.Core.OutlookAccess;
using jalsaRen.Core.Settings.UserSettingsPage;

namespace jalsaRen.Core.Settings.Pages.EmailsDocumentsPage
{
	public class EmailsDocumentsPage : BasePage, IUserSettingsPage
	{
		/// <summary>
		/// Set on each UpdateControls call and read by SaveChanges. It stays false until Initialize
		/// runs, so a save made before that writes all six tracking boxes.
		/// </summary>
		private bool isEmailTrackingForced;

		private System.ComponentModel.IContainer components;

		private jalsaRen.Core.GUI.Lang.PrintableLangCheckBox chkSavingOutgoingMailsEnableToContacts;
		private jalsaRen.Core.GUI.Lang.PrintableLangCheckBox chkSavingIncomingMailsEnableAutoFromContacts;
		private jalsaRen.Core.GUI.Lang.PrintableLangCheckBox chkSavingIncomingMailsEnableAutoFromUsers;
		private jalsaRen.Core.GUI.Lang.PrintableLangCheckBox chkSavingIncomingMailsEnableAutoFromCompanies;
		private jalsaRen.Core.GUI.Lang.PrintableLangCheckBox chkSavingOutgoingMailsEnableToCompanies;
		private jalsaRen.Core.GUI.Lang.PrintableLangCheckBox chkSavingOutgoingMailsEnableToUsers;

		private CheckedComboBoxEdit cbMailboxes;

		private jalsaRen.Core.GUI.Common.Lang.LangHyperLinkEdit linkTrackEmailsFromContacts;
		private jalsaRen.Core.GUI.Common.Lang.LangHyperLinkEdit linkTrackEmailsFromUsers;
		private jalsaRen.Core.GUI.Common.Lang.LangHyperLinkEdit linkTrackEmailsFromCompanies;

		private jalsaRen.Core.GUI.Lang.PrintableLangCheckBox chkCategorizeSavedEmails;
		/// <summary>
		/// Item values are category Guids taken from the category list, and
		/// SaveCategorizedMailCategories casts them back to Guid.
		/// </summary>
		private CheckedComboBoxEdit cbCategoryBox;

		private DevExpress.XtraLayout.LayoutControl EmailsDocumentsPageConvertedLayout;
		private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlGroup layoutControlGroup1;
		private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlGroup layoutControlGroup2;
		private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem1;
		private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem2;
		private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem3;
		/// <summary>
		/// Restricted by the same Functionality as lcgIncomingEmails, but the constructor
		/// subscribes to RestrictionChanged on the incoming group only.
		/// </summary>
		private jalsaRen.Core.Settings.UserSettingsPage.Controls.FunctionalityRestrictedLayoutControlGroup lcgOutgoingEmails;
		private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem4;
		private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem5;
		private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem6;
		private jalsaRen.Core.Settings.UserSettingsPage.Controls.FunctionalityRestrictedLayoutControlGroup lcgIncomingEmails;
		private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem7;
		private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem8;
		private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem9;
		private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem10;
		private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem11;
		private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem12;

		public int PageOrder => 1;

		/// <summary>
		/// Only a change in the picked mailboxes asks for a restart; category and tracking changes
		/// do not. This compares the current ticks against the stored setting, so it must be read
		/// before SaveChanges writes PickedMailBoxes, or it always reports no change.
		/// </summary>
		public bool RestartRequired => IsChangeInPickedMailboxes();

		/// <summary>
		/// Null until Initialize assigns it. UpdateControls, LoadMailCategories and FilterOpenLink
		/// all pass it on.
		/// </summary>
		public IUserLicenseLocalItemStore ItemStore { get; private set; }

		public EmailsDocumentsPage()
		{
			// Must come before the subscription below, because lcgIncomingEmails is created inside
			// InitializeComponent.
			InitializeComponent();

			// A restriction change can arrive from another thread, so the refresh is marshalled
			// onto the UI thread.
			lcgIncomingEmails.RestrictionChanged += (sender, e) =>
			{
				this.SafeInvoke(new MethodInvoker(UpdateControls));
			};
		}

		public override bool IsVisible(IUserLicenseLocalItemStore itemStore)
		{
			// The page is shown only when the "Emails" module is accessible to the licence's item
			// store.
			return PermissionsManager.Create(itemStore).IsModuleAccessible("Emails", false);
		}

		/// <summary>
		/// No check is made, so every combination of ticks and selections is accepted.
		/// </summary>
		public bool ValidatePage()
		{
			return true;
		}

		/// <summary>
		/// ItemStore must be set first, since UpdateControls and LoadMailCategories read it.
		/// </summary>
		public void Initialize(IUserLicenseLocalItemStore itemStore, bool isSizableWindow)
		{
			this.ItemStore = itemStore;

			// The designer sets AutoScroll to false, and it is switched on only for a sizable
			// window.
			this.EmailsDocumentsPageConvertedLayout.AutoScroll = isSizableWindow;
			UpdateControls();
			// Neither load method clears Items, so calling Initialize again would list every
			// mailbox and category a second time.
			LoadMailboxes();
			LoadMailCategories();

			InitializeFilterHyperLinks();
		}

		/// <summary>
		/// Reads only the stored settings, not the current ticks, so a refresh after a restriction
		/// change discards unsaved ticks in the tracking boxes and the categorise box.
		/// </summary>
		internal void UpdateControls()
		{
			// Forced tracking shows every tracking box ticked and locks it, while the stored
			// settings stay untouched; SaveChanges skips them in that case, so the forced ticks
			// are never persisted.
			isEmailTrackingForced = EmailsTrackingHelper.IsEmailTrackingForced(this.ItemStore);

			// Setting Checked here fires IncomingMailsCheckedChanged, which may enable the filter
			// link; the next line then overrides it, so this order must stay.
			chkSavingIncomingMailsEnableAutoFromContacts.Checked = ApplicationSettings.SavingIncomingMailsEnableAutoFromContacts || isEmailTrackingForced;
			// A filter link is live only when its box is ticked in the stored settings and
			// tracking is not forced.
			linkTrackEmailsFromContacts.Enabled = ApplicationSettings.SavingIncomingMailsEnableAutoFromContacts && !isEmailTrackingForced;
			chkSavingIncomingMailsEnableAutoFromContacts.Enabled = !isEmailTrackingForced;

			chkSavingIncomingMailsEnableAutoFromUsers.Checked = ApplicationSettings.SavingIncomingMailsEnableAutoFromUsers || isEmailTrackingForced;
			linkTrackEmailsFromUsers.Enabled = ApplicationSettings.SavingIncomingMailsEnableAutoFromUsers && !isEmailTrackingForced;
			chkSavingIncomingMailsEnableAutoFromUsers.Enabled = !isEmailTrackingForced;

			chkSavingIncomingMailsEnableAutoFromCompanies.Checked = ApplicationSettings.SavingIncomingMailsEnableAutoFromCompanies || isEmailTrackingForced;
			linkTrackEmailsFromCompanies.Enabled = ApplicationSettings.SavingIncomingMailsEnableAutoFromCompanies && !isEmailTrackingForced;
			chkSavingIncomingMailsEnableAutoFromCompanies.Enabled = !isEmailTrackingForced;

			// The chained assignment ticks the box and enables the combo with the same stored
			// value. For example, a stored false leaves the box unticked and the category combo
			// disabled.
			cbCategoryBox.Enabled = chkCategorizeSavedEmails.Checked = ApplicationSettings.CategorizeSavedMailsEnableAuto;

			chkSavingOutgoingMailsEnableToContacts.Checked = ApplicationSettings.SavingOutgoingMailsEnableToContacts || isEmailTrackingForced;
			chkSavingOutgoingMailsEnableToUsers.Checked = ApplicationSettings.SavingOutgoingMailsEnableToUsers || isEmailTrackingForced;
			chkSavingOutgoingMailsEnableToCompanies.Checked = ApplicationSettings.SavingOutgoingMailsEnableToCompanies || isEmailTrackingForced;

			// Outgoing boxes are only ever disabled here, never re-enabled, so after forced
			// tracking ends they stay locked until the page is rebuilt.
			if (isEmailTrackingForced)
			{
				chkSavingOutgoingMailsEnableToContacts.Enabled = chkSavingOutgoingMailsEnableToUsers.Enabled = chkSavingOutgoingMailsEnableToCompanies.Enabled = false;
			}
		}

		private void InitializeFilterHyperLinks()
		{
			// Replaces the designer's EditValue "Filter" with the text looked up under the
			// resource key "Filter".
			linkTrackEmailsFromCompanies.Text = linkTrackEmailsFromContacts.Text = linkTrackEmailsFromUsers.Text = GetStringFromPageAssemblyResources("Filter");
			SetLinkColorAccordingToFilter(this.linkTrackEmailsFromCompanies);
			SetLinkColorAccordingToFilter(this.linkTrackEmailsFromContacts);
			SetLinkColorAccordingToFilter(this.linkTrackEmailsFromUsers);
		}

		private void SetLinkColorAccordingToFilter(GUI.Common.Lang.LangHyperLinkEdit link)
		{
			// The link Tag picks the setting: "Contacts", "Users" or "Companies"; any other Tag
			// throws.
			string filterString = GetFilterString(link.Tag as string);
			// A link with no filter is drawn in plain text colour and one with a filter in
			// hyperlink colour, so the colour shows whether a filter is set.
			link.Properties.LinkColor = string.IsNullOrEmpty(filterString) ? TextColor : HyperlinkColor;
		}
		/// <summary>
		/// Loads the mailboxes
		/// </summary>
		private void LoadMailboxes()
		{
			Mailbox[] mailboxes = OutlookApplicationManager.Instance.GetMailboxes();
			string[] pickedMailboxes = ApplicationSettings.PickedMailBoxes;
			string defaultStoreId = OutlookApplicationManager.Instance.DefaultStoreId;
			// When the default store is missing from the returned list (or the list is empty), a
			// fixed checked entry keyed by the default StoreId stands in for it, so the default
			// account is always shown as watched.
			if (mailboxes.IsEmpty() || !mailboxes.Any(x => x.StoreId == defaultStoreId))
			{
				var defaultMailBoxName = OutlookApplicationManager.Instance.GetPrimaryEmailAccountName();
				cbMailboxes.Properties.Items.Add(defaultStoreId, defaultMailBoxName, CheckState.Checked, false);
			}

			foreach (Mailbox mailBox in mailboxes)
			{
				// The default store's mailbox is always checked and added with its enabled flag
				// false, so the user can never untick it; other mailboxes are checked only when
				// their EntryId is in the saved list.
				bool isChecked = (pickedMailboxes != null && Array.Exists(pickedMailboxes, x => x == mailBox.EntryId)) || mailBox.StoreId == defaultStoreId;
				// Example: mailboxes X (default store) and Y, with PickedMailBoxes holding only
				// Y's EntryId. X is added checked and disabled, Y checked and enabled, and the
				// combo stays usable.
				cbMailboxes.Properties.Items.Add(mailBox.EntryId, mailBox.Name, isChecked ? CheckState.Checked : CheckState.Unchecked, mailBox.StoreId != defaultStoreId);
			}

			// If every item is disabled, only the locked default mailbox exists and there is
			// nothing to choose, so the whole box is disabled too.
			if (cbMailboxes.Properties.Items.Count == 0 || !cbMailboxes.Properties.Items.OfType<CheckedListBoxItem>().Any(x => x.Enabled))
			{
				// Example: Outlook returns only the default-store mailbox, so its single item is
				// disabled and the combo is turned off.
				cbMailboxes.Enabled = false;
			}
		}
        /// <summary>
        /// Loads the mail categories
        /// </summary>
        private void LoadMailCategories()
		{
			// The categories come from the category manager for this item store; a saved category
			// that is no longer in this list is dropped on the next save.
			CategoriesManager categoryManager = new CategoriesManager(this.ItemStore, PermissionsManager.Create(this.ItemStore), true);
			ReadOnlyDictionary<Guid, CategoryItem> categories = categoryManager.GetCategoriesList();

			Guid[] selectedCategories = ApplicationSettings.CategorizedSavedMailCategories;

			foreach (KeyValuePair<Guid, CategoryItem> item in categories)
			{
				// A null stored selection leaves every category unticked.
				bool isChecked = selectedCategories != null && Array.Exists(selectedCategories, x => x == item.Key);
				// Every category is added enabled, so any of them can be ticked or unticked.
				cbCategoryBox.Properties.Items.Add(item.Key, item.Value.CategoryName, isChecked ? CheckState.Checked : CheckState.Unchecked, true);
			}
		}
		/// <summary>
		/// Saves the changes.
		/// </summary>
		public void SaveChanges()
		{
			// Values are written only for groups that are neither forced nor licence-restricted,
			// so a locked group keeps its stored values instead of taking the displayed ticks.
			if (!isEmailTrackingForced)
			{
				if (!this.lcgIncomingEmails.IsFunctionalityRestricted)
				{
					// The Checked values come from the boxes, which may hold unsaved user changes,
					// not from the stored settings.
					ApplicationSettings.SavingIncomingMailsEnableAutoFromContacts = chkSavingIncomingMailsEnableAutoFromContacts.Checked;
					ApplicationSettings.SavingIncomingMailsEnableAutoFromUsers = chkSavingIncomingMailsEnableAutoFromUsers.Checked;
					ApplicationSettings.SavingIncomingMailsEnableAutoFromCompanies = chkSavingIncomingMailsEnableAutoFromCompanies.Checked;
				}

				if (!this.lcgOutgoingEmails.IsFunctionalityRestricted)
				{
					ApplicationSettings.SavingOutgoingMailsEnableToContacts = chkSavingOutgoingMailsEnableToContacts.Checked;
					ApplicationSettings.SavingOutgoingMailsEnableToUsers = chkSavingOutgoingMailsEnableToUsers.Checked;
					ApplicationSettings.SavingOutgoingMailsEnableToCompanies = chkSavingOutgoingMailsEnableToCompanies.Checked;
				}
			}

			// The categorise flag, the categories and the mailboxes are saved on every call,
			// whatever the forced or restricted state.
			ApplicationSettings.CategorizeSavedMailsEnableAuto = chkCategorizeSavedEmails.Checked;
			SaveCategorizedMailCategories();
			// An empty pick stores an empty array, not null.
			ApplicationSettings.PickedMailBoxes = GetSelectedMailboxes();
		}

		private string[] GetSelectedMailboxes()
		{
			// Only items with CheckState.Checked count; an empty result gives an empty array
			// rather than null.
			IEnumerable<CheckedListBoxItem> checkedItems = cbMailboxes.Properties.Items.OfType<CheckedListBoxItem>().Where(x => x.CheckState == CheckState.Checked);
			if (checkedItems.Count() == 0)
			{
				return new string[0];
			}
			else
			{
				// Example: with X and Y checked, this returns their two ids in list order.
				return checkedItems.Select(x => Convert.ToString(x.Value)).ToArray();
			}
		}

		private bool IsChangeInPickedMailboxes()
		{
			// The first loop adds default-store mailboxes as checked even when they are not in the
			// saved list, so opening the page can already differ from PickedMailBoxes and report a
			// restart.
			return !GetSelectedMailboxes().ContentEqual(ApplicationSettings.PickedMailBoxes);
		}

		private void SaveCategorizedMailCategories()
		{
			// With no categories loaded there is nothing to choose from, so the stored selection
			// is kept rather than cleared to an empty array.
			if (cbCategoryBox.Properties.Items.Count == 0) { return; }

			// The cast holds because LoadMailCategories adds every item with a Guid key.
			Guid[] selectedCategories = cbCategoryBox.Properties.Items.OfType<CheckedListBoxItem>().Where(x => x.CheckState == CheckState.Checked).Select(x => (Guid)x.Value).ToArray();
			ApplicationSettings.CategorizedSavedMailCategories = selectedCategories;
		}

		private void chkCategorizeSavedEmails_CheckedChanged(object sender, EventArgs e)
		{
			// Keeps the category combo live while the box is toggled; UpdateControls sets the same
			// pairing at load.
			cbCategoryBox.Enabled = chkCategorizeSavedEmails.Checked;
		}

		private void FilterOpenLink(object sender, OpenLinkEventArgs e)
		{
			jalsaRen.Core.GUI.Common.Lang.LangHyperLinkEdit link = (sender as jalsaRen.Core.GUI.Common.Lang.LangHyperLinkEdit);

			// The link's Tag, set in InitializeComponent, selects which stored filter string is
			// read and written.
			string tag = link.Tag.ToString();
			string filterString = GetFilterString(tag);

			// The dialog receives the tag, the current filter and the item store, and the using
			// block disposes it once it closes.
			using (jalsaRen.Core.GUI.Dialogs.FilterDialog filterDialog = new jalsaRen.Core.GUI.Dialogs.FilterDialog(tag, filterString, this.ItemStore))
			{
				var result = filterDialog.ShowDialog(this);
				if (result == DialogResult.OK)
				{
					// The filter is stored as soon as the dialog returns OK, not at SaveChanges,
					// so cancelling the settings window does not undo it.
					SaveFilterString(tag, filterDialog.FilterString);
					// Recolours the link at once. If the dialog returns an empty filter, the link
					// goes back to text colour.
					SetLinkColorAccordingToFilter(link);
				}
			}
		}

		private string GetFilterString(string linkTag)
		{
			// Maps a tag to one of three stored filter strings. SaveFilterString mirrors this
			// mapping, and a new group needs a case here, there and in
			// IncomingMailsCheckedChanged.
			switch (linkTag)
			{
				case "Contacts":
					return ApplicationSettings.SavingIncomingMailsFromContactsFilterString;
				case "Users":
					return ApplicationSettings.SavingIncomingMailsFromUsersFilterString;
				case "Companies":
					return ApplicationSettings.SavingIncomingMailsFromCompaniesFilterString;
				default:
					// The exception is thrown for a null tag too, because null matches no case.
					throw new NotImplementedException("Unknown LinkLabel tag");
			}
		}

		private void SaveFilterString(string linkTag, string filterString)
		{
			switch (linkTag)
			{
				case "Contacts":
					ApplicationSettings.SavingIncomingMailsFromContactsFilterString = filterString;
					break;
				case "Users":
					ApplicationSettings.SavingIncomingMailsFromUsersFilterString = filterString;
					break;
				case "Companies":
					ApplicationSettings.SavingIncomingMailsFromCompaniesFilterString = filterString;
					break;
				default:
					throw new NotImplementedException("Unknown LinkLabel tag");
			}
		}

		/// <summary>
		/// Shared handler for the three incoming boxes; the Tag must be "Contacts", "Users" or
		/// "Companies", otherwise it throws.
		/// </summary>
		private void IncomingMailsCheckedChanged(object sender, EventArgs e)
		{
			var checkBox = sender as jalsaRen.Core.GUI.Lang.PrintableLangCheckBox;
			// The three incoming boxes get their Tag in InitializeComponent. Unticking a box
			// disables its link but leaves the stored filter string in place.
			switch (checkBox.Tag.ToString())
			{
				case "Contacts":
					linkTrackEmailsFromContacts.Enabled = checkBox.Checked;
					break;
				case "Users":
					linkTrackEmailsFromUsers.Enabled = checkBox.Checked;
					break;
				case "Companies":
					linkTrackEmailsFromCompanies.Enabled = checkBox.Checked;
					break;
				default:
					throw new NotImplementedException("Unknown LangCheckBox tag");
			}
		}


		/// <summary>
		/// Gives the base page this page's own assembly.
		/// </summary>
		protected override Assembly PageAssembly => typeof(EmailsDocumentsPage).Assembly;

		/// <summary>
		/// Sets the default display text if there are no items.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="DevExpress.XtraEditors.Controls.CustomDisplayTextEventArgs"/> instance containing the event data.</param>
		private void cbMailboxes_CustomDisplayText(object sender, CustomDisplayTextEventArgs e)
		{
			// The fallback text appears only when the box has no items at all and nothing is
			// selected.
			if (string.IsNullOrEmpty((string)e.Value) && cbMailboxes.Properties.Items.Count == 0)
			{
				e.DisplayText = GetStringFromPageAssemblyResources("MailboxDefault");
			}
		}

		/// <summary>
		/// Builds the layout: the mailbox and category group on top, then the incoming and outgoing
		/// groups. It also sets the Tags and wires the CheckedChanged, OpenLink and
		/// CustomDisplayText handlers that the methods above rely on.
		/// </summary>
		private void InitializeComponent()
		{
			this.EmailsDocumentsPageConvertedLayout = new DevExpress.XtraLayout.LayoutControl();
			this.chkCategorizeSavedEmails = new jalsaRen.Core.GUI.Lang.PrintableLangCheckBox();
			this.cbCategoryBox = new DevExpress.XtraEditors.CheckedComboBoxEdit();
			this.cbMailboxes = new DevExpress.XtraEditors.CheckedComboBoxEdit();
			this.chkSavingOutgoingMailsEnableToCompanies = new jalsaRen.Core.GUI.Lang.PrintableLangCheckBox();
			this.chkSavingOutgoingMailsEnableToUsers = new jalsaRen.Core.GUI.Lang.PrintableLangCheckBox();
			this.chkSavingOutgoingMailsEnableToContacts = new jalsaRen.Core.GUI.Lang.PrintableLangCheckBox();
			this.chkSavingIncomingMailsEnableAutoFromCompanies = new jalsaRen.Core.GUI.Lang.PrintableLangCheckBox();
			this.chkSavingIncomingMailsEnableAutoFromUsers = new jalsaRen.Core.GUI.Lang.PrintableLangCheckBox();
			this.chkSavingIncomingMailsEnableAutoFromContacts = new jalsaRen.Core.GUI.Lang.PrintableLangCheckBox();
			this.linkTrackEmailsFromContacts = new jalsaRen.Core.GUI.Common.Lang.LangHyperLinkEdit();
			this.linkTrackEmailsFromUsers = new jalsaRen.Core.GUI.Common.Lang.LangHyperLinkEdit();
			this.linkTrackEmailsFromCompanies = new jalsaRen.Core.GUI.Common.Lang.LangHyperLinkEdit();
			this.layoutControlGroup1 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlGroup();
			this.layoutControlGroup2 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlGroup();
			this.layoutControlItem1 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
			this.layoutControlItem2 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
			this.layoutControlItem3 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
			this.lcgOutgoingEmails = new jalsaRen.Core.Settings.UserSettingsPage.Controls.FunctionalityRestrictedLayoutControlGroup();
			this.layoutControlItem4 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
			this.layoutControlItem5 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
			this.layoutControlItem6 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
			this.lcgIncomingEmails = new jalsaRen.Core.Settings.UserSettingsPage.Controls.FunctionalityRestrictedLayoutControlGroup();
			this.layoutControlItem7 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
			this.layoutControlItem8 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
			this.layoutControlItem9 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
			this.layoutControlItem10 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
			this.layoutControlItem11 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
			this.layoutControlItem12 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
			((System.ComponentModel.ISupportInitialize)(this.EmailsDocumentsPageConvertedLayout)).BeginInit();
			this.EmailsDocumentsPageConvertedLayout.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.chkCategorizeSavedEmails.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbCategoryBox.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbMailboxes.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkSavingOutgoingMailsEnableToCompanies.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkSavingOutgoingMailsEnableToUsers.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkSavingOutgoingMailsEnableToContacts.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkSavingIncomingMailsEnableAutoFromCompanies.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkSavingIncomingMailsEnableAutoFromUsers.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkSavingIncomingMailsEnableAutoFromContacts.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.linkTrackEmailsFromContacts.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.linkTrackEmailsFromUsers.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.linkTrackEmailsFromCompanies.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lcgOutgoingEmails)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lcgIncomingEmails)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).BeginInit();
			this.SuspendLayout();
			// 
			// EmailsDocumentsPageConvertedLayout
			// 
			this.EmailsDocumentsPageConvertedLayout.AllowCustomization = false;
			this.EmailsDocumentsPageConvertedLayout.AutoScroll = false;
			this.EmailsDocumentsPageConvertedLayout.Controls.Add(this.chkCategorizeSavedEmails);
			this.EmailsDocumentsPageConvertedLayout.Controls.Add(this.cbCategoryBox);
			this.EmailsDocumentsPageConvertedLayout.Controls.Add(this.cbMailboxes);
			this.EmailsDocumentsPageConvertedLayout.Controls.Add(this.chkSavingOutgoingMailsEnableToCompanies);
			this.EmailsDocumentsPageConvertedLayout.Controls.Add(this.chkSavingOutgoingMailsEnableToUsers);
			this.EmailsDocumentsPageConvertedLayout.Controls.Add(this.chkSavingOutgoingMailsEnableToContacts);
			this.EmailsDocumentsPageConvertedLayout.Controls.Add(this.chkSavingIncomingMailsEnableAutoFromCompanies);
			this.EmailsDocumentsPageConvertedLayout.Controls.Add(this.chkSavingIncomingMailsEnableAutoFromUsers);
			this.EmailsDocumentsPageConvertedLayout.Controls.Add(this.chkSavingIncomingMailsEnableAutoFromContacts);
			this.EmailsDocumentsPageConvertedLayout.Controls.Add(this.linkTrackEmailsFromContacts);
			this.EmailsDocumentsPageConvertedLayout.Controls.Add(this.linkTrackEmailsFromUsers);
			this.EmailsDocumentsPageConvertedLayout.Controls.Add(this.linkTrackEmailsFromCompanies);
			this.EmailsDocumentsPageConvertedLayout.Dock = System.Windows.Forms.DockStyle.Fill;
			this.EmailsDocumentsPageConvertedLayout.Location = new System.Drawing.Point(0, 0);
			this.EmailsDocumentsPageConvertedLayout.Name = "EmailsDocumentsPageConvertedLayout";
			this.EmailsDocumentsPageConvertedLayout.OptionsFocus.EnableAutoTabOrder = false;
			this.EmailsDocumentsPageConvertedLayout.OptionsView.UseParentAutoScaleFactor = true;
			this.EmailsDocumentsPageConvertedLayout.Root = this.layoutControlGroup1;
			this.EmailsDocumentsPageConvertedLayout.Size = new System.Drawing.Size(429, 370);
			this.EmailsDocumentsPageConvertedLayout.TabIndex = 0;
			// 
			// chkCategorizeSavedEmails
			// 
			this.chkCategorizeSavedEmails.Location = new System.Drawing.Point(24, 69);
			this.chkCategorizeSavedEmails.Name = "chkCategorizeSavedEmails";
			this.chkCategorizeSavedEmails.Properties.AppearanceDisabled.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
			this.chkCategorizeSavedEmails.Properties.AppearanceDisabled.Options.UseForeColor = true;
			this.chkCategorizeSavedEmails.Properties.AppearanceReadOnly.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
			this.chkCategorizeSavedEmails.Properties.AppearanceReadOnly.Options.UseForeColor = true;
			this.chkCategorizeSavedEmails.Properties.Caption = "AutomaticallyCategorizeSavedEmails";
			this.chkCategorizeSavedEmails.Size = new System.Drawing.Size(211, 20);
			this.chkCategorizeSavedEmails.StyleController = this.EmailsDocumentsPageConvertedLayout;
			this.chkCategorizeSavedEmails.TabIndex = 1;
			this.chkCategorizeSavedEmails.Translate = "AutomaticallyCategorizeSavedEmails";
			this.chkCategorizeSavedEmails.CheckedChanged += new System.EventHandler(this.chkCategorizeSavedEmails_CheckedChanged);
			// 
			// cbCategoryBox
			// 
			this.cbCategoryBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.cbCategoryBox.EditValue = "";
			this.cbCategoryBox.Location = new System.Drawing.Point(239, 69);
			this.cbCategoryBox.Name = "cbCategoryBox";
			this.cbCategoryBox.Properties.AllowFocused = false;
			this.cbCategoryBox.Properties.Appearance.Options.UseTextOptions = true;
			this.cbCategoryBox.Properties.Appearance.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisCharacter;
			this.cbCategoryBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbCategoryBox.Size = new System.Drawing.Size(166, 20);
			this.cbCategoryBox.StyleController = this.EmailsDocumentsPageConvertedLayout;
			this.cbCategoryBox.TabIndex = 2;
			// 
			// cbMailboxes
			// 
			this.cbMailboxes.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.cbMailboxes.EditValue = "";
			this.cbMailboxes.Location = new System.Drawing.Point(24, 45);
			this.cbMailboxes.Name = "cbMailboxes";
			this.cbMailboxes.Properties.AllowFocused = false;
			this.cbMailboxes.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
			this.cbMailboxes.Properties.Appearance.Options.UseTextOptions = true;
			this.cbMailboxes.Properties.Appearance.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisCharacter;
			this.cbMailboxes.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbMailboxes.Size = new System.Drawing.Size(381, 20);
			this.cbMailboxes.StyleController = this.EmailsDocumentsPageConvertedLayout;
			this.cbMailboxes.TabIndex = 0;
			this.cbMailboxes.CustomDisplayText += new CustomDisplayTextEventHandler(this.cbMailboxes_CustomDisplayText);
			// 
			// chkSavingOutgoingMailsEnableToCompanies
			// 
			this.chkSavingOutgoingMailsEnableToCompanies.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.chkSavingOutgoingMailsEnableToCompanies.Location = new System.Drawing.Point(24, 303);
			this.chkSavingOutgoingMailsEnableToCompanies.Name = "chkSavingOutgoingMailsEnableToCompanies";
			this.chkSavingOutgoingMailsEnableToCompanies.Properties.AppearanceDisabled.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chkSavingOutgoingMailsEnableToCompanies.Properties.AppearanceDisabled.Options.UseForeColor = true;
			this.chkSavingOutgoingMailsEnableToCompanies.Properties.AppearanceReadOnly.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chkSavingOutgoingMailsEnableToCompanies.Properties.AppearanceReadOnly.Options.UseForeColor = true;
			this.chkSavingOutgoingMailsEnableToCompanies.Properties.Caption = "SavingOutgoingMailsEnableToCompanies";
			this.chkSavingOutgoingMailsEnableToCompanies.Size = new System.Drawing.Size(381, 20);
			this.chkSavingOutgoingMailsEnableToCompanies.StyleController = this.EmailsDocumentsPageConvertedLayout;
			this.chkSavingOutgoingMailsEnableToCompanies.TabIndex = 11;
			this.chkSavingOutgoingMailsEnableToCompanies.Translate = "SavingOutgoingMailsEnableToCompanies";
			// 
			// chkSavingOutgoingMailsEnableToUsers
			// 
			this.chkSavingOutgoingMailsEnableToUsers.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.chkSavingOutgoingMailsEnableToUsers.Location = new System.Drawing.Point(24, 279);
			this.chkSavingOutgoingMailsEnableToUsers.Name = "chkSavingOutgoingMailsEnableToUsers";
			this.chkSavingOutgoingMailsEnableToUsers.Properties.AppearanceDisabled.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chkSavingOutgoingMailsEnableToUsers.Properties.AppearanceDisabled.Options.UseForeColor = true;
			this.chkSavingOutgoingMailsEnableToUsers.Properties.AppearanceReadOnly.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chkSavingOutgoingMailsEnableToUsers.Properties.AppearanceReadOnly.Options.UseForeColor = true;
			this.chkSavingOutgoingMailsEnableToUsers.Properties.Caption = "SavingOutgoingMailsEnableToUsers";
			this.chkSavingOutgoingMailsEnableToUsers.Size = new System.Drawing.Size(381, 20);
			this.chkSavingOutgoingMailsEnableToUsers.StyleController = this.EmailsDocumentsPageConvertedLayout;
			this.chkSavingOutgoingMailsEnableToUsers.TabIndex = 10;
			this.chkSavingOutgoingMailsEnableToUsers.Translate = "SavingOutgoingMailsEnableToUsers";
			// 
			// chkSavingOutgoingMailsEnableToContacts
			// 
			this.chkSavingOutgoingMailsEnableToContacts.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.chkSavingOutgoingMailsEnableToContacts.Location = new System.Drawing.Point(24, 255);
			this.chkSavingOutgoingMailsEnableToContacts.Name = "chkSavingOutgoingMailsEnableToContacts";
			this.chkSavingOutgoingMailsEnableToContacts.Properties.AppearanceDisabled.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chkSavingOutgoingMailsEnableToContacts.Properties.AppearanceDisabled.Options.UseForeColor = true;
			this.chkSavingOutgoingMailsEnableToContacts.Properties.AppearanceReadOnly.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chkSavingOutgoingMailsEnableToContacts.Properties.AppearanceReadOnly.Options.UseForeColor = true;
			this.chkSavingOutgoingMailsEnableToContacts.Properties.Caption = "SavingOutgoingMailsEnableToContacts";
			this.chkSavingOutgoingMailsEnableToContacts.Size = new System.Drawing.Size(381, 20);
			this.chkSavingOutgoingMailsEnableToContacts.StyleController = this.EmailsDocumentsPageConvertedLayout;
			this.chkSavingOutgoingMailsEnableToContacts.TabIndex = 9;
			this.chkSavingOutgoingMailsEnableToContacts.Translate = "SavingOutgoingMailsEnableToContacts";
			// 
			// chkSavingIncomingMailsEnableAutoFromCompanies
			// 
			this.chkSavingIncomingMailsEnableAutoFromCompanies.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.chkSavingIncomingMailsEnableAutoFromCompanies.Location = new System.Drawing.Point(24, 186);
			this.chkSavingIncomingMailsEnableAutoFromCompanies.Name = "chkSavingIncomingMailsEnableAutoFromCompanies";
			this.chkSavingIncomingMailsEnableAutoFromCompanies.Properties.AppearanceDisabled.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chkSavingIncomingMailsEnableAutoFromCompanies.Properties.AppearanceDisabled.Options.UseForeColor = true;
			this.chkSavingIncomingMailsEnableAutoFromCompanies.Properties.AppearanceReadOnly.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chkSavingIncomingMailsEnableAutoFromCompanies.Properties.AppearanceReadOnly.Options.UseForeColor = true;
			this.chkSavingIncomingMailsEnableAutoFromCompanies.Properties.Caption = "SavingIncomingMailsEnableAutoFromCompanies";
			this.chkSavingIncomingMailsEnableAutoFromCompanies.Size = new System.Drawing.Size(327, 20);
			this.chkSavingIncomingMailsEnableAutoFromCompanies.StyleController = this.EmailsDocumentsPageConvertedLayout;
			this.chkSavingIncomingMailsEnableAutoFromCompanies.TabIndex = 7;
			this.chkSavingIncomingMailsEnableAutoFromCompanies.Tag = "Companies";
			this.chkSavingIncomingMailsEnableAutoFromCompanies.Translate = "SavingIncomingMailsEnableAutoFromCompanies";
			this.chkSavingIncomingMailsEnableAutoFromCompanies.CheckedChanged += new System.EventHandler(this.IncomingMailsCheckedChanged);
			// 
			// chkSavingIncomingMailsEnableAutoFromUsers
			// 
			this.chkSavingIncomingMailsEnableAutoFromUsers.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.chkSavingIncomingMailsEnableAutoFromUsers.Location = new System.Drawing.Point(24, 162);
			this.chkSavingIncomingMailsEnableAutoFromUsers.Name = "chkSavingIncomingMailsEnableAutoFromUsers";
			this.chkSavingIncomingMailsEnableAutoFromUsers.Properties.AppearanceDisabled.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chkSavingIncomingMailsEnableAutoFromUsers.Properties.AppearanceDisabled.Options.UseForeColor = true;
			this.chkSavingIncomingMailsEnableAutoFromUsers.Properties.AppearanceReadOnly.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chkSavingIncomingMailsEnableAutoFromUsers.Properties.AppearanceReadOnly.Options.UseForeColor = true;
			this.chkSavingIncomingMailsEnableAutoFromUsers.Properties.Caption = "SavingIncomingMailsEnableAutoFromUsers";
			this.chkSavingIncomingMailsEnableAutoFromUsers.Size = new System.Drawing.Size(327, 20);
			this.chkSavingIncomingMailsEnableAutoFromUsers.StyleController = this.EmailsDocumentsPageConvertedLayout;
			this.chkSavingIncomingMailsEnableAutoFromUsers.TabIndex = 5;
			this.chkSavingIncomingMailsEnableAutoFromUsers.Tag = "Users";
			this.chkSavingIncomingMailsEnableAutoFromUsers.Translate = "SavingIncomingMailsEnableAutoFromUsers";
			this.chkSavingIncomingMailsEnableAutoFromUsers.CheckedChanged += new System.EventHandler(this.IncomingMailsCheckedChanged);
			// 
			// chkSavingIncomingMailsEnableAutoFromContacts
			// 
			this.chkSavingIncomingMailsEnableAutoFromContacts.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.chkSavingIncomingMailsEnableAutoFromContacts.Location = new System.Drawing.Point(24, 138);
			this.chkSavingIncomingMailsEnableAutoFromContacts.Name = "chkSavingIncomingMailsEnableAutoFromContacts";
			this.chkSavingIncomingMailsEnableAutoFromContacts.Properties.AppearanceDisabled.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chkSavingIncomingMailsEnableAutoFromContacts.Properties.AppearanceDisabled.Options.UseForeColor = true;
			this.chkSavingIncomingMailsEnableAutoFromContacts.Properties.AppearanceReadOnly.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chkSavingIncomingMailsEnableAutoFromContacts.Properties.AppearanceReadOnly.Options.UseForeColor = true;
			this.chkSavingIncomingMailsEnableAutoFromContacts.Properties.Caption = "SavingIncomingMailsEnableAutoFromContacts";
			this.chkSavingIncomingMailsEnableAutoFromContacts.Size = new System.Drawing.Size(327, 20);
			this.chkSavingIncomingMailsEnableAutoFromContacts.StyleController = this.EmailsDocumentsPageConvertedLayout;
			this.chkSavingIncomingMailsEnableAutoFromContacts.TabIndex = 3;
			this.chkSavingIncomingMailsEnableAutoFromContacts.Tag = "Contacts";
			this.chkSavingIncomingMailsEnableAutoFromContacts.Translate = "SavingIncomingMailsEnableAutoFromContacts";
			this.chkSavingIncomingMailsEnableAutoFromContacts.CheckedChanged += new System.EventHandler(this.IncomingMailsCheckedChanged);
			// 
			// linkTrackEmailsFromContacts
			// 
			this.linkTrackEmailsFromContacts.EditValue = "Filter";
			this.linkTrackEmailsFromContacts.Location = new System.Drawing.Point(355, 138);
			this.linkTrackEmailsFromContacts.Name = "linkTrackEmailsFromContacts";
			this.linkTrackEmailsFromContacts.Properties.AllowFocused = false;
			this.linkTrackEmailsFromContacts.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.linkTrackEmailsFromContacts.Properties.Appearance.Options.UseBackColor = true;
			this.linkTrackEmailsFromContacts.Properties.Appearance.Options.UseTextOptions = true;
			this.linkTrackEmailsFromContacts.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.linkTrackEmailsFromContacts.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.linkTrackEmailsFromContacts.Size = new System.Drawing.Size(50, 18);
			this.linkTrackEmailsFromContacts.StyleController = this.EmailsDocumentsPageConvertedLayout;
			this.linkTrackEmailsFromContacts.TabIndex = 4;
			this.linkTrackEmailsFromContacts.TabStop = false;
			this.linkTrackEmailsFromContacts.Tag = "Contacts";
			this.linkTrackEmailsFromContacts.OpenLink += new OpenLinkEventHandler(this.FilterOpenLink);
			// 
			// linkTrackEmailsFromUsers
			// 
			this.linkTrackEmailsFromUsers.EditValue = "Filter";
			this.linkTrackEmailsFromUsers.Location = new System.Drawing.Point(355, 160);
			this.linkTrackEmailsFromUsers.Name = "linkTrackEmailsFromUsers";
			this.linkTrackEmailsFromUsers.Properties.AllowFocused = false;
			this.linkTrackEmailsFromUsers.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.linkTrackEmailsFromUsers.Properties.Appearance.Options.UseBackColor = true;
			this.linkTrackEmailsFromUsers.Properties.Appearance.Options.UseTextOptions = true;
			this.linkTrackEmailsFromUsers.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.linkTrackEmailsFromUsers.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.linkTrackEmailsFromUsers.Size = new System.Drawing.Size(50, 18);
			this.linkTrackEmailsFromUsers.StyleController = this.EmailsDocumentsPageConvertedLayout;
			this.linkTrackEmailsFromUsers.TabIndex = 6;
			this.linkTrackEmailsFromUsers.TabStop = false;
			this.linkTrackEmailsFromUsers.Tag = "Users";
			this.linkTrackEmailsFromUsers.OpenLink += new OpenLinkEventHandler(this.FilterOpenLink);
			// 
			// linkTrackEmailsFromCompanies
			// 
			this.linkTrackEmailsFromCompanies.EditValue = "Filter";
			this.linkTrackEmailsFromCompanies.Location = new System.Drawing.Point(355, 182);
			this.linkTrackEmailsFromCompanies.Name = "linkTrackEmailsFromCompanies";
			this.linkTrackEmailsFromCompanies.Properties.AllowFocused = false;
			this.linkTrackEmailsFromCompanies.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.linkTrackEmailsFromCompanies.Properties.Appearance.Options.UseBackColor = true;
			this.linkTrackEmailsFromCompanies.Properties.Appearance.Options.UseTextOptions = true;
			this.linkTrackEmailsFromCompanies.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.linkTrackEmailsFromCompanies.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.linkTrackEmailsFromCompanies.Size = new System.Drawing.Size(50, 18);
			this.linkTrackEmailsFromCompanies.StyleController = this.EmailsDocumentsPageConvertedLayout;
			this.linkTrackEmailsFromCompanies.TabIndex = 8;
			this.linkTrackEmailsFromCompanies.TabStop = false;
			this.linkTrackEmailsFromCompanies.Tag = "Companies";
			this.linkTrackEmailsFromCompanies.OpenLink += new OpenLinkEventHandler(this.FilterOpenLink);
			// 
			// layoutControlGroup1
			// 
			this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
			this.layoutControlGroup1.GroupBordersVisible = false;
			this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
			this.layoutControlGroup2,
			this.lcgOutgoingEmails,
			this.lcgIncomingEmails});
			this.layoutControlGroup1.Name = "layoutControlGroup1";
			this.layoutControlGroup1.Size = new System.Drawing.Size(429, 370);
			this.layoutControlGroup1.Text = "layoutControlGroup1";
			this.layoutControlGroup1.TextVisible = false;
			// 
			// layoutControlGroup2
			// 
			this.layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
			this.layoutControlItem1,
			this.layoutControlItem2,
			this.layoutControlItem3});
			this.layoutControlGroup2.Location = new System.Drawing.Point(0, 0);
			this.layoutControlGroup2.Name = "gbxMailboxitem";
			this.layoutControlGroup2.Size = new System.Drawing.Size(409, 93);
			this.layoutControlGroup2.Text = "MailboxSettings";
			this.layoutControlGroup2.Translate = "MailboxSettings";
			// 
			// layoutControlItem1
			// 
			this.layoutControlItem1.Control = this.chkCategorizeSavedEmails;
			this.layoutControlItem1.Location = new System.Drawing.Point(0, 24);
			this.layoutControlItem1.Name = "chkCategorizeSavedEmailsitem";
			this.layoutControlItem1.Size = new System.Drawing.Size(215, 24);
			this.layoutControlItem1.Text = "chkCategorizeSavedEmailsitem";
			this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem1.TextVisible = false;
			// 
			// layoutControlItem2
			// 
			this.layoutControlItem2.Control = this.cbCategoryBox;
			this.layoutControlItem2.Location = new System.Drawing.Point(215, 24);
			this.layoutControlItem2.Name = "cbCategoryBoxitem";
			this.layoutControlItem2.Size = new System.Drawing.Size(170, 24);
			this.layoutControlItem2.Text = "cbCategoryBoxitem";
			this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem2.TextVisible = false;
			// 
			// layoutControlItem3
			// 
			this.layoutControlItem3.Control = this.cbMailboxes;
			this.layoutControlItem3.Location = new System.Drawing.Point(0, 0);
			this.layoutControlItem3.Name = "cbMailboxesitem";
			this.layoutControlItem3.Size = new System.Drawing.Size(385, 24);
			this.layoutControlItem3.Text = "cbMailboxesitem";
			this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem3.TextVisible = false;
			// 
			// lcgOutgoingEmails
			// 
			this.lcgOutgoingEmails.HeaderButtonsLocation = DevExpress.Utils.GroupElementLocation.BeforeText;
			this.lcgOutgoingEmails.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
			this.layoutControlItem4,
			this.layoutControlItem5,
			this.layoutControlItem6});
			this.lcgOutgoingEmails.Location = new System.Drawing.Point(0, 210);
			this.lcgOutgoingEmails.Name = "lcgOutgoingEmails";
			this.lcgOutgoingEmails.RestrictingFunctionality = Functionality.EmailsAutomaticTracking;
			this.lcgOutgoingEmails.Size = new System.Drawing.Size(409, 140);
			this.lcgOutgoingEmails.Text = "EmailsOutgoing";
			this.lcgOutgoingEmails.Translate = "EmailsOutgoing";
			// 
			// layoutControlItem4
			// 
			this.layoutControlItem4.Control = this.chkSavingOutgoingMailsEnableToCompanies;
			this.layoutControlItem4.Location = new System.Drawing.Point(0, 48);
			this.layoutControlItem4.Name = "chkSavingOutgoingMailsEnableToCompaniesitem";
			this.layoutControlItem4.Size = new System.Drawing.Size(385, 47);
			this.layoutControlItem4.Text = "chkSavingOutgoingMailsEnableToCompaniesitem";
			this.layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem4.TextVisible = false;
			// 
			// layoutControlItem5
			// 
			this.layoutControlItem5.Control = this.chkSavingOutgoingMailsEnableToUsers;
			this.layoutControlItem5.Location = new System.Drawing.Point(0, 24);
			this.layoutControlItem5.Name = "chkSavingOutgoingMailsEnableToUsersitem";
			this.layoutControlItem5.Size = new System.Drawing.Size(385, 24);
			this.layoutControlItem5.Text = "chkSavingOutgoingMailsEnableToUsersitem";
			this.layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem5.TextVisible = false;
			// 
			// layoutControlItem6
			// 
			this.layoutControlItem6.Control = this.chkSavingOutgoingMailsEnableToContacts;
			this.layoutControlItem6.Location = new System.Drawing.Point(0, 0);
			this.layoutControlItem6.Name = "chkSavingOutgoingMailsEnableToContactsitem";
			this.layoutControlItem6.Size = new System.Drawing.Size(385, 24);
			this.layoutControlItem6.Text = "chkSavingOutgoingMailsEnableToContactsitem";
			this.layoutControlItem6.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem6.TextVisible = false;
			// 
			// lcgIncomingEmails
			// 
			this.lcgIncomingEmails.HeaderButtonsLocation = DevExpress.Utils.GroupElementLocation.BeforeText;
			this.lcgIncomingEmails.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
			this.layoutControlItem7,
			this.layoutControlItem8,
			this.layoutControlItem9,
			this.layoutControlItem10,
			this.layoutControlItem11,
			this.layoutControlItem12});
			this.lcgIncomingEmails.Location = new System.Drawing.Point(0, 93);
			this.lcgIncomingEmails.Name = "lcgIncomingEmails";
			this.lcgIncomingEmails.RestrictingFunctionality = Functionality.EmailsAutomaticTracking;
			this.lcgIncomingEmails.Size = new System.Drawing.Size(409, 117);
			this.lcgIncomingEmails.Text = "EmailsIncoming";
			this.lcgIncomingEmails.Translate = "EmailsIncoming";
			// 
			// layoutControlItem7
			// 
			this.layoutControlItem7.Control = this.chkSavingIncomingMailsEnableAutoFromCompanies;
			this.layoutControlItem7.Location = new System.Drawing.Point(0, 48);
			this.layoutControlItem7.Name = "chkSavingIncomingMailsEnableAutoFromCompaniesitem";
			this.layoutControlItem7.Size = new System.Drawing.Size(331, 24);
			this.layoutControlItem7.Text = "chkSavingIncomingMailsEnableAutoFromCompaniesitem";
			this.layoutControlItem7.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem7.TextVisible = false;
			// 
			// layoutControlItem8
			// 
			this.layoutControlItem8.Control = this.chkSavingIncomingMailsEnableAutoFromUsers;
			this.layoutControlItem8.Location = new System.Drawing.Point(0, 24);
			this.layoutControlItem8.Name = "chkSavingIncomingMailsEnableAutoFromUsersitem";
			this.layoutControlItem8.Size = new System.Drawing.Size(331, 24);
			this.layoutControlItem8.Text = "chkSavingIncomingMailsEnableAutoFromUsersitem";
			this.layoutControlItem8.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem8.TextVisible = false;
			// 
			// layoutControlItem9
			// 
			this.layoutControlItem9.Control = this.chkSavingIncomingMailsEnableAutoFromContacts;
			this.layoutControlItem9.Location = new System.Drawing.Point(0, 0);
			this.layoutControlItem9.Name = "chkSavingIncomingMailsEnableAutoFromContactsitem";
			this.layoutControlItem9.Size = new System.Drawing.Size(331, 24);
			this.layoutControlItem9.Text = "chkSavingIncomingMailsEnableAutoFromContactsitem";
			this.layoutControlItem9.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem9.TextVisible = false;
			// 
			// layoutControlItem10
			// 
			this.layoutControlItem10.Control = this.linkTrackEmailsFromContacts;
			this.layoutControlItem10.Location = new System.Drawing.Point(331, 0);
			this.layoutControlItem10.Name = "linkTrackEmailsFromContactsitem";
			this.layoutControlItem10.Size = new System.Drawing.Size(54, 22);
			this.layoutControlItem10.Text = "linkTrackEmailsFromContactsitem";
			this.layoutControlItem10.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem10.TextVisible = false;
			// 
			// layoutControlItem11
			// 
			this.layoutControlItem11.Control = this.linkTrackEmailsFromUsers;
			this.layoutControlItem11.Location = new System.Drawing.Point(331, 22);
			this.layoutControlItem11.Name = "linkTrackEmailsFromUsersitem";
			this.layoutControlItem11.Size = new System.Drawing.Size(54, 22);
			this.layoutControlItem11.Text = "linkTrackEmailsFromUsersitem";
			this.layoutControlItem11.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem11.TextVisible = false;
			// 
			// layoutControlItem12
			// 
			this.layoutControlItem12.Control = this.linkTrackEmailsFromCompanies;
			this.layoutControlItem12.Location = new System.Drawing.Point(331, 44);
			this.layoutControlItem12.Name = "linkTrackEmailsFromCompaniesitem";
			this.layoutControlItem12.Size = new System.Drawing.Size(54, 28);
			this.layoutControlItem12.Text = "linkTrackEmailsFromCompaniesitem";
			this.layoutControlItem12.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem12.TextVisible = false;
			// 
			// EmailsDocumentsPage
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.EmailsDocumentsPageConvertedLayout);
			this.Name = "EmailsDocumentsPage";
			this.Size = new System.Drawing.Size(429, 370);
			this.UseTransparentBackground = true;
			((System.ComponentModel.ISupportInitialize)(this.EmailsDocumentsPageConvertedLayout)).EndInit();
			this.EmailsDocumentsPageConvertedLayout.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.chkCategorizeSavedEmails.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbCategoryBox.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbMailboxes.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkSavingOutgoingMailsEnableToCompanies.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkSavingOutgoingMailsEnableToUsers.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkSavingOutgoingMailsEnableToContacts.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkSavingIncomingMailsEnableAutoFromCompanies.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkSavingIncomingMailsEnableAutoFromUsers.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkSavingIncomingMailsEnableAutoFromContacts.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.linkTrackEmailsFromContacts.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.linkTrackEmailsFromUsers.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.linkTrackEmailsFromCompanies.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lcgOutgoingEmails)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lcgIncomingEmails)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).EndInit();
			this.ResumeLayout(false);

		}
		/// <summary>
		/// Clean up all used resources.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Disposes the components container here, while base.Dispose releases the child
			// controls added to Controls.
			if (disposing && (components != null))
			{
				components.Dispose();
			}

			// ReSharper disable once RedundantBaseQualifier
			base.Dispose(disposing);
		}


		/// <summary>
		/// The explicit implementation hands IUserSettingsPage the base page's PageName, so this
		/// member is reachable only through the interface.
		/// </summary>
		string IUserSettingsPage.PageName => base.PageName;
	}
}
