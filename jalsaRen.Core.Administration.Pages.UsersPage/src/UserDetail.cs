/*
 * Creates or edits one user record in a modal dialog. The constructor captures the store interface
 * and the licence bundles. The Load handler either fills the controls from the given item or, when
 * none was passed, creates a fresh "Users" item with a default bundle and the local country.
 * Pressing OK runs ValidateLicence and then SaveItem, which checks the name, password and admin
 * rules, copies control values onto the item, saves it through the store and only then adds or
 * removes group relations. Fields carry the state shared by these steps: the item being edited,
 * whether it is new, the bundles assigned at load, the pending password and the group rows shown
 * in the grid.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using DevExpress.Data.Filtering;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;

using jalsaRen.Core.Extensions;
using jalsaRen.Core.Administration.AdministrationPage;
using jalsaRen.Core.Administration.AdministrationPage.Controls;
using jalsaRen.Core.Administration.AdministrationPage.Licences;
using jalsaRen.Core.Data;
using jalsaRen.Core.jalsaRenWS;
using NamingStandards = jalsaRen.Core.NamingStandards;

using DevExpress.XtraGrid.Views.Grid;
using System.Runtime.ExceptionServices;
using jalsaRen.Core.Exceptions;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Licence;

using jalsaRen.Core.GUI.Common.Dialogs;
using jalsaRen.Core.GUI.Common.Lang;

// ReSharper disable once CheckNamespace
namespace jalsaRen.Core.Administration.Pages.UsersPage
{
	/// <summary>
	/// Dialog for creating and editing a user.
	/// </summary>
	public class UserDetail : BaseForm
	{
		#region Private members
		/// <summary>
		/// Relation helper between "Users" and "Groups" items; used both to pre-check group rows on
		/// load and to create or delete the "GROUP" links after a save.
		/// </summary>
		private readonly ItemRelations itemRelations;
		private readonly IAdministrationInterface administrationInterface;
		/// <summary>
		/// Every bundle the licence key offers; fills the bundle combo and is the source for bundle
		/// names, quantities and the features written on save.
		/// </summary>
		private readonly jalsaRen.Core.Licence.LicenseKeyManager.AvailableBundle[] availableBundles;

		/// <summary>
		/// True only when the store reports the ewAccountAuth login type; it gates the password
		/// button, the force-change checkbox and the empty-password check for new users.
		/// </summary>
		private bool allowEditPasswords;
		/// <summary>
		/// Rows bound to the groups grid; each row's Checked flag is the wanted membership that
		/// UpdateGroupRelations compares against the stored relations.
		/// </summary>
		private readonly List<UserGroupItem> userGroups = new List<UserGroupItem>();
		/// <summary>
		/// Bundle codes the user held when the dialog loaded, or empty for new or inactive users;
		/// ValidateLicence counts only codes outside this set against the licence quantity.
		/// </summary>
		private string[]? assignedBundlesBefore;
		/// <summary>
		/// Null when the dialog is opened for a new user until UserDetail_Load replaces it with a
		/// new "Users" item, so methods running after Load can rely on it being set.
		/// </summary>
		private OutlookItem userOutlookItem;
		private bool isNewUser;
		/// <summary>
		/// Password chosen in the password dialog; null means no change, and SaveUserItem then
		/// removes the password field instead of writing it.
		/// </summary>
		private string? changedPassword;
		private FieldTextBox txtFirstName;
		private FieldTextBox txtFamilyName;
		private DividingLine dividingLine6;
		private FieldMemoBox txtNote;
		private DividingLine dividingLine9;
		private FieldTextBox txtUserName;
		private DividingLine dividingLine1;
		private XtraTabControl tabMain;
		private LangTabPage tabPageGeneral;
		private LangTabPage tabPageUserGroups;
		private PictureEdit pictureEdit1;
		private LangLabel lblUserName1;
		private LangCheckBox chkActive;
		private LangLabel lblLastName;
		private LangLabel lblFirstName;
		private LangLabel labelControl1;
		private LangButton btnSetPassword;
		private LangLabel lblPassword;
		private LangLabel lblUserName;
		private LangButton btnOK;
		private LangButton btnCancel;
		private LangLabel lblUserName4;
		private PictureEdit pictureEdit2;
		private LangLabel lblGroups;
		private LangLabel labelControl2;
		private LangLabel labelControl3;
		private PictureEdit pictureEdit3;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.CheckedListBox checkedListBox1;
		private DividingLine dividingLine2;
		private DevExpress.XtraGrid.GridControl grdGroups;
		private GridView grvGroups;
		private DevExpress.XtraGrid.Columns.GridColumn gcIsInGroup;
		private DevExpress.XtraGrid.Columns.GridColumn gcGroupName;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn3;
		private LangTabPage tabPageAdvanced;
		private LangLabel labelControl4;
		private PictureEdit pictureEdit5;
		private DividingLine dividingLine4;
		private LangLabel lblUserName2;
		private PictureEdit pictureEdit6;
		private DividingLine dividingLine5;
		private LangLabel lblWorkdayStartTime;
		private TimeEdit teWorkdayStartTime;
		private FieldTextBox txtEmail;
		private LangLabel lblEmail;
		private LangLabel lblCountry;
		private LookUpEdit cboCountry;
		private LangButton btnUnlockAccount;
		private LangCheckBox cbForcePasswordChange;
		private CheckedComboBoxEdit ccbeAssignedLicensingBundles;
		#endregion

		#region Constructors and destructors
		public UserDetail(IAdministrationInterface administrationInterface, OutlookItem userItem)
		{
			// Controls must exist before the icon and the later Visible change on the unlock
			// button can be applied.
			this.InitializeComponent();
			this.Icon = administrationInterface.GetCurrentModuleIcon();
			this.administrationInterface = administrationInterface;

			this.itemRelations = new ItemRelations(administrationInterface.ItemStore, "Users", "Groups");

			this.userOutlookItem = userItem;
			this.availableBundles = administrationInterface.ItemStore.LicenseKeyManager.AvailableBundles;
			// A new user has no stored GUID, so the lock check below is skipped for it.
			if (this.userOutlookItem == null) return;

			// Activate button 'Unlock' for temporarily locked account
			bool isAccountLocked = (bool)administrationInterface.ItemStore.ExecuteScalar("jalsaRenSP_IsUserAccountLocked", this.userOutlookItem.ItemGuid);
			// The stored procedure result is cast straight to bool, so it must return a non-null
			// boolean for an existing user.
			if (isAccountLocked)
			{
				this.btnUnlockAccount.Visible = true;
			}
		}
		#endregion

		protected override void SetWindowTitle(string? additionalInformation = null)
			=> base.SetWindowTitle(
				additionalInformation ?? NamingStandards.ComposeFullName(administrationInterface.ItemStore, this.txtFirstName.Text, null, this.txtFamilyName.Text, null, null));

		#region Private methods

		/// <summary>
		/// Rebuilds the grid's row list from all groups, leaving out groups flagged
		/// DisallowControlUserAssignment; because they never appear as rows, UpdateGroupRelations
		/// never adds or removes them.
		/// </summary>
		private void LoadGroups()
		{
			this.userGroups.Clear();
			var items = administrationInterface.ItemStore.GetGroups();
			// With no groups the grid's data source is left as it was.
			if (items.IsEmpty()) return;

			foreach (OutlookItem item in items)
			{
				UserGroupItem groupItem = new UserGroupItem(item);

				if(groupItem.DisallowControlUserAssignment)
					continue;

				// checked the groups are related with user 
				if (this.userOutlookItem != null && this.itemRelations.IsRelation(groupItem.GroupGuid, userOutlookItem.ItemGuid, "GROUP"))
				{
					groupItem.Checked = true;
				}

				this.userGroups.Add(groupItem);
			}

			// The same list instance is bound, so checkbox edits in the grid land directly on the
			// UserGroupItem rows.
			this.grdGroups.DataSource = this.userGroups;
		}

		/// <summary>
		/// Fills every control before the dialog appears; the bundle combo is filled first because
		/// both branches look items up by bundle code through Items[code].
		/// </summary>
		private void UserDetail_Load(object sender, EventArgs e)
		{
			foreach (var bundle in this.availableBundles)
			{
				this.ccbeAssignedLicensingBundles.Properties.Items.Add(bundle.Code, UserDetail.GetUICultureName(bundle));
			}

			if (this.userOutlookItem == null)
			{
				// No name is typed yet, so the header labels start empty.
				this.SetLabelsText(string.Empty);

				// Prefer the bundle with the most connected modules
				var bundleToSelect = this.availableBundles.FirstOrDefault(b => b.ContainsOutlook && b.ContainsMobile && b.ContainsWeb)
					?? this.availableBundles.FirstOrDefault(b => b.ContainsOutlook && b.ContainsMobile)
					?? this.availableBundles.FirstOrDefault(b => b.ContainsOutlook && b.ContainsWeb)
					?? this.availableBundles.FirstOrDefault(b => b.ContainsOutlook)
					?? this.availableBundles.FirstOrDefault();

				// Null only when no bundles are available at all. Example: bundles A (Outlook+Web)
				// and B (Outlook+Mobile) give no match for the first rule, so the second rule
				// picks B.
				if (bundleToSelect != null)
				{
					this.ccbeAssignedLicensingBundles.Properties.Items[bundleToSelect.Code].CheckState = CheckState.Checked;
				}

				userOutlookItem = new OutlookItem("Users");
				isNewUser = true;
				// Empty, so every bundle checked for a new user is counted as newly added in
				// ValidateLicence.
				this.assignedBundlesBefore = Array.Empty<string>();
			}
			else
			{
				// Copies stored values into each FieldTextBox and FieldMemoBox on the General tab,
				// matched by its Field name; null fields leave the control's text as it is.
				foreach (var tablePage in new[] { this.tabPageGeneral })
				{
					foreach (Control control in tablePage.Controls)
					{
						if (control is FieldTextBox textbox)
						{
							if (userOutlookItem[textbox.Field] != null)
								control.Text = userOutlookItem[textbox.Field].ToString();
						}
						else if (control is FieldMemoBox memoBox)
						{
							if (userOutlookItem[memoBox.Field] != null)
								control.Text = userOutlookItem[memoBox.Field].ToString();
						}
					}
				}

				// Codes are filtered against the available bundles, so Items[assignedCode] below
				// finds a matching combo entry.
				var assignedBundles = LicenseKeyManager.GetAssignedBundleCodesFromString(userOutlookItem.GetString("Server_LicensingBundles", null), this.availableBundles);
				this.assignedBundlesBefore = assignedBundles.ToArray();  // Stored for the licence check in 'ValidateLicence'.
				foreach (var assignedCode in assignedBundles)
				{
					this.ccbeAssignedLicensingBundles.Properties.Items[assignedCode].CheckState = CheckState.Checked;
				}

				this.cbForcePasswordChange.Checked = (bool)userOutlookItem["Server_ForcePasswordChange"];

				// Parsed from the field's string form, so "Active" must hold a value whose text is
				// "True" or "False".
				this.chkActive.Checked = bool.Parse(userOutlookItem["Active"].ToString());

				if (!this.chkActive.Checked)
				{
					// For an inactive user nothing counts as already held, so reactivating with
					// bundles checks every one of them against the licence quantity.
					this.assignedBundlesBefore = Array.Empty<string>();
					this.ccbeAssignedLicensingBundles.Enabled = false;
				}

				// Uses txtUserName, which the copy loop above has already filled.
				if (!administrationInterface.CanDeactivateUser(this.txtUserName.Text)) this.chkActive.Enabled = false;

				if (this.txtUserName.Text == "admin" || this.txtUserName.Text == "jalsaren_support")
				{
					// Hide unnecessary constrols
					this.ccbeAssignedLicensingBundles.Visible = false;
				}

				// Membership of a system user cannot be edited in the grid.
				if (userOutlookItem.GetBoolean("IsSystem", false).Value)
				{
					this.gcIsInGroup.OptionsColumn.AllowEdit = false;
				}

				// A missing start time falls back to 09:00.
				this.teWorkdayStartTime.Time = DateTime.Parse(userOutlookItem["WorkdayStartTime"] as string ?? "09:00");

				// Also sets the window title from the loaded names.
				this.CreateLabel();
			}

			// Runs after isNewUser is set, because that flag decides whether the country is picked
			// from the local region or from the stored field.
			this.SetCountryItem();

			this.LoadGroups();

			// Name-change handlers are attached only at the end, so filling the name boxes above
			// does not rebuild the labels on every assignment.
			this.tabMain.TabIndex = 0;

			//Load allowEditPasswords with value from jalsaRenWS if login is veldaRio account authentication
			this.allowEditPasswords = administrationInterface.ItemStore.GetLoginType() == LoginType.ewAccountAuth;

			this.cbForcePasswordChange.Visible = this.allowEditPasswords;

			// The "admin" account's password may only be edited while signed in as "admin".
			var needToHideEditOnAdmin = this.txtUserName.Text == "admin" && administrationInterface.ItemStore.UserName != "admin";
			this.btnSetPassword.Enabled = this.allowEditPasswords && (!needToHideEditOnAdmin);
			
			this.txtFirstName.TextChanged += this.txtFirstName_TextChanged;
			this.txtFamilyName.TextChanged += this.txtFamilyName_TextChanged;
		}

		/// <summary>
		/// Binds the country lookup to a GUID-to-name dictionary in the current two-letter language
		/// and selects the user's country. It throws if the list is empty or no country can be
		/// chosen, for example when a new user's region code matches no item's FileAs.
		/// Dictionary.Add also throws if two items share a GUID.
		/// </summary>
		private void SetCountryItem()
		{
			var lang = ApplicationSettings.TwoLetterLangCode;
			const string filter = "EnumType = (SELECT ItemGUID FROM EWD_EnumTypes WHERE EnumName = 'CountryCode')";
			var countries = this.administrationInterface.ItemStore.SearchItems(filter, "EnumValues", lang);
			if (countries.Length == 0)
			{
				throw new InvalidOperationException("List of countries is empty, cannot fill required field 'Country'.");
			}

			var dict = new Dictionary<Guid, string>();
			foreach (var c in countries)
			{
				dict.Add(c.GetGuid("ItemGUID").Value, c.GetString(lang, null));
			}

			this.cboCountry.Properties.DataSource = new BindingSource(dict, null);

			var locale = new RegionalSettings();
			Guid? val = null;
			if (this.isNewUser)
			{
				foreach (OutlookItem? country in countries)
				{
					if (country.FileAs == locale.RegionTwoLetterISO)
					{
						// Set on client Customer country
						val = country.GetGuid("ItemGUID")!.Value;
						break;
					}
				}
			}
			else
				val = this.userOutlookItem.GetGuid("HomeAddressCountryEn");

			if (val == null)
			{
				throw new InvalidOperationException("Coutry item cannot be null.");
			}
			this.cboCountry.EditValue = val;
		}

		/// <summary>
		/// Returns false, after showing a warning, on an empty name, a duplicate name, a missing
		/// password for a new user, or when the signed-in user edits themself and leaves no
		/// administrator group checked.
		/// </summary>
		private bool SaveItem()
		{
			if (this.txtUserName.Text.Length == 0)
			{
				MessageBoxHelper.ShowWarning(this.GetResourceString("WarnUserNameCannotBeEmpty"), this);
				return false;
			}

			if (this.UserAlreadyExists(this.txtUserName.Text))
			{
				MessageBoxHelper.ShowWarning(this.GetResourceString("WarnDuplicatedUserName"), this);
				return false;
			}

			if (this.isNewUser)
			{
				if (this.changedPassword == null && this.allowEditPasswords)
				{
					MessageBoxHelper.ShowWarning(this.GetResourceString("WarnPasswordCannotBeEmpty"), this);
					return false;
				}
				// Compulsory creation fields are stamped with the signed-in user's GUID only for
				// new items.
				ItemManager.SetCreatedItemCompulsoryFields(userOutlookItem, administrationInterface.ItemStore.UserItem.ItemGuid);
			}
			else if (administrationInterface.ItemStore.UserItem.ItemGuid == this.userOutlookItem.ItemGuid)
			{
				// do not allow it remove the last administrator, first check administrator count
				var adminGroupCount = this.userGroups.FindAll(x => x.Checked && x.IsAdmin).Count;
				if (adminGroupCount == 0)
				{
					MessageBoxHelper.ShowWarning(this.GetResourceString("WarnAtLeastOneAdminAccountMustExists"), this);
					return false;
				}
			}

			// Field values must be on the item before SaveUserItem sends it.
			this.SaveFields();

			if (!this.SaveUserItem()) return false;

			// Relations are written only after the store accepted the user, so a failed save
			// leaves group links untouched.
			this.UpdateGroupRelations(this.userOutlookItem.ItemGuid);
			return true;
		}

		/// <summary>
		/// Mirror of the load loop: writes the text of every FieldTextBox and FieldMemoBox on the
		/// General tab into the item field named by the control, empty text included.
		/// </summary>
		private void SaveFields()
		{
			foreach (var tablePage in new[] { this.tabPageGeneral })
			{
				foreach (Control control in tablePage.Controls)
				{
					if (control is FieldTextBox textbox)
					{
						userOutlookItem[textbox.Field] = control.Text;
					}
					else if (control is FieldMemoBox memoBox)
					{
						userOutlookItem[memoBox.Field] = control.Text;
					}
				}
			}
		}

		/// <summary>
		/// Writes licence, access, password and other values onto the item and saves it. Returns
		/// false when the store rejects the password with one of two handled codes; other service
		/// errors propagate to the caller.
		/// </summary>
		private bool SaveUserItem()
		{
			this.userOutlookItem["Active"] = this.chkActive.Checked;

			if (this.txtUserName.Text == "admin")
			{
				// "admin" gets no bundle string but full access and the best edition of each
				// feature across all available bundles.
				var overAllFeatures = LicenseKeyManager.GetOverallFeatures(this.availableBundles);
				Func<Feature, string?> FindFeatureEdition = ofFeature =>
				{
					var edition = overAllFeatures?.FirstOrDefault(f => f.Feature == ofFeature)?.Edition;
					return edition.HasValue ? edition.Value.ToString() : null;
				};

				this.userOutlookItem.SetString("Server_LicensingBundles", null);
				this.userOutlookItem["Server_OutlookAccess"] = true;
				this.userOutlookItem["Server_WebAccess"] = true;
				this.userOutlookItem["Server_MobileAccess"] = true;

				this.userOutlookItem.SetString("Server_AssignedContactsAndCompanies", FindFeatureEdition(Feature.ContactsAndCompanies));
				this.userOutlookItem.SetString("Server_AssignedSales", FindFeatureEdition(Feature.Sales));
				this.userOutlookItem.SetString("Server_AssignedMarketing", FindFeatureEdition(Feature.Marketing));
				this.userOutlookItem.SetString("Server_AssignedProjects", FindFeatureEdition(Feature.Projects));
			}
			else if (this.txtUserName.Text == "jalsaren_support")
			{
				// Support for jalsaren user.
				this.userOutlookItem.SetString("Server_LicensingBundles", null);
				this.userOutlookItem["Server_OutlookAccess"] = false;
				this.userOutlookItem["Server_WebAccess"] = false;
				this.userOutlookItem["Server_MobileAccess"] = false;

				this.userOutlookItem.SetString("Server_AssignedContactsAndCompanies", null);
				this.userOutlookItem.SetString("Server_AssignedSales", null);
				this.userOutlookItem.SetString("Server_AssignedMarketing", null);
				this.userOutlookItem.SetString("Server_AssignedProjects", null);
			}
			else if (this.chkActive.Checked)
			{
				// The access flags and feature editions are derived only from the checked bundles;
				// an active user with none checked gets them from an empty set.
				IEnumerable<string> selectedBundlesCodes = GetSelectedBundlesCodes();
				var selectedBundles = this.availableBundles.Where(b => selectedBundlesCodes.Contains(b.Code)).ToArray();
				LicenseKeyManager.GetOverallAccesses(selectedBundles, out bool useOutlookMobile, out bool useWeb, out bool useMobile);
				var overAllFeatures = LicenseKeyManager.GetOverallFeatures(selectedBundles);
				Func<Feature, string?> FindFeatureEdition = ofFeature =>
				{
					var edition = overAllFeatures?.FirstOrDefault(f => f.Feature == ofFeature)?.Edition;
					return edition.HasValue ? edition.Value.ToString() : null;
				};

				this.userOutlookItem.SetString("Server_LicensingBundles", LicenseKeyManager.GetAssignedBundlesString(selectedBundlesCodes));
				this.userOutlookItem["Server_OutlookAccess"] = useOutlookMobile;
				this.userOutlookItem["Server_WebAccess"] = useWeb;
				this.userOutlookItem["Server_MobileAccess"] = useMobile;

				this.userOutlookItem.SetString("Server_AssignedContactsAndCompanies", FindFeatureEdition(Feature.ContactsAndCompanies));
				this.userOutlookItem.SetString("Server_AssignedSales", FindFeatureEdition(Feature.Sales));
				this.userOutlookItem.SetString("Server_AssignedMarketing", FindFeatureEdition(Feature.Marketing));
				this.userOutlookItem.SetString("Server_AssignedProjects", FindFeatureEdition(Feature.Projects));
			}
			else
			{
				this.userOutlookItem.SetString("Server_LicensingBundles", null);
				this.userOutlookItem["Server_OutlookAccess"] = false;
				this.userOutlookItem["Server_WebAccess"] = false;
				this.userOutlookItem["Server_MobileAccess"] = false;

				this.userOutlookItem.SetString("Server_AssignedContactsAndCompanies", null);
				this.userOutlookItem.SetString("Server_AssignedSales", null);
				this.userOutlookItem.SetString("Server_AssignedMarketing", null);
				this.userOutlookItem.SetString("Server_AssignedProjects", null);
			}


			// When passwords are not editable here, the stored force-change flag is left
			// unchanged.
			if (this.allowEditPasswords)
				// force the user to change the password at the next login
				this.userOutlookItem["Server_ForcePasswordChange"] = this.cbForcePasswordChange.Checked;

			// Stored as the editor's text in its HH:mm mask form, the same form parsed back on
			// load.
			this.userOutlookItem["WorkdayStartTime"] = this.teWorkdayStartTime.Text;

			// because some custom views displays this value
			this.userOutlookItem["FileAs"] = this.lblUserName1.Text;

			// Example: an existing item at version 3 is saved as 4; a new item, or one without a
			// version, is saved as 1.
			this.userOutlookItem["ItemVersion"] = (this.isNewUser || this.userOutlookItem["ItemVersion"] == null ? 1 : (int)this.userOutlookItem["ItemVersion"] + 1);

			ItemManager.SetChangedItemCompulsoryFields(userOutlookItem, administrationInterface.ItemStore.UserItem.ItemGuid);
			if (this.changedPassword != null)
			{
				this.userOutlookItem["Server_Password"] = this.changedPassword;
			}
			else
			{
				// Without a new password the field is dropped, so the save does not send the value
				// read at load.
				this.userOutlookItem.RemoveField("Server_Password");
			}

			if (this.isNewUser)
			{
				// A new user owns their own record.
				this.userOutlookItem.SetFieldValue("OwnerGUID", typeof(Guid), this.userOutlookItem.ItemGuid);
			}

			// EditValue is the GUID key of the selected dictionary entry.
			this.userOutlookItem["HomeAddressCountryEn"] = this.cboCountry.EditValue;

			try
			{
				return this.administrationInterface.ItemStore.SaveUser(this.userOutlookItem);
			}
			catch (jalsaRenWebServiceException e)
			{
				switch (e.ReturnCode)
				{
					case enReturnCode.PasswordRegulationsError:
					case enReturnCode.LastPasswordWarning:
						// Turns the return code into a message for the warning; the dialog stays
						// open so the password can be changed.
						jalsaRen.Core.GUI.Common.Dialogs.PasswordDialog.ProcessChangeUserPasswordResult(e.ReturnCode, out var message);
						MessageBoxHelper.ShowWarning(message, this);
						return false;
					default:
						throw;
				}
			}
		}

		/// <summary>
		/// Syncs stored relations with the grid: a checked row without a relation gets one created,
		/// an unchecked row with one gets it deleted, and rows already in the wanted state are left
		/// alone.
		/// </summary>
		private void UpdateGroupRelations(Guid userGuid)
		{
			for (var i = 0; i < this.userGroups.Count; i++)
			{
				Guid groupGuid = this.userGroups[i].GroupGuid;
				bool isInGroupChecked = this.userGroups[i].Checked;
				bool isInGroup = this.itemRelations.IsRelation(groupGuid, userGuid, "GROUP");

				if (isInGroupChecked && !isInGroup)
				{
					this.itemRelations.CreateRelation(groupGuid, userGuid, "GROUP", "Groups", "Users");
				}

				if (isInGroupChecked == false & isInGroup)
				{
					this.itemRelations.DeleteRelation(groupGuid, userGuid);
				}
			}
		}

		/// <summary>
		/// Compares names case-insensitively; a match with the same GUID as the edited item is the
		/// user itself and does not count. Example: editing "jdoe" finds "JDoe" with another GUID
		/// and returns true.
		/// </summary>
		private bool UserAlreadyExists(string userName)
		{
			var items = administrationInterface.ItemStore.GetUsers();
			if (items.IsEmpty()) return false;

			foreach (OutlookItem item in items)
			{
				if (string.Compare(item.GetString("UserName", null), userName, true) == 0)
				{
					Guid? itemGuid = item.GetGuid("ItemGUID");
					Guid? userGuid = userOutlookItem.GetGuid("ItemGUID");
					if ((itemGuid == null && userGuid != null) || (itemGuid != null && itemGuid != userGuid))
						return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Checks only bundles added in this session. Example: held before {A}, checked now {A, B},
		/// so only B is checked; if B's quantity is 5 and 5 active users already use it, a warning
		/// is shown and false stops the save.
		/// </summary>
		private bool ValidateLicence()
		{
			// An inactive user is saved without bundles, so no quantity can be exceeded.
			if (!this.chkActive.Checked)
			{
				// User state will be deactivated. there is not necessary to report user's licences overflowed.
				return true;
			}

			if (this.assignedBundlesBefore == null)
				throw new NullReferenceException($"{nameof(this.assignedBundlesBefore)} should be never null after {nameof(this.UserDetail_Load)}.");

			var selectedBundlesCodes = GetSelectedBundlesCodes();
			var addedBundlesCodes = selectedBundlesCodes.Where(b => !this.assignedBundlesBefore.Contains(b));
			if (addedBundlesCodes.Any())
			{
				// Called before reading active users' licences; its return value is not used here.
				this.administrationInterface.ItemStore.GetLicenseKey();
				var allActiveUsers = this.administrationInterface.ItemStore.GetUserLicencesOfActiveUsers();

				foreach (var bundleCode in addedBundlesCodes)
				{
					if (!this.assignedBundlesBefore.Contains(bundleCode))
					{
						// First throws if the code is missing, but codes come from the combo,
						// which holds only available bundles.
						var bundle = this.availableBundles.First(b => b.Code == bundleCode);
						var usedbundles = allActiveUsers.GetNumberOfUsedBundle(bundleCode);
						if (usedbundles >= bundle.Quantity)
						{
							MessageBoxHelper.ShowWarning(string.Format(this.GetResourceString("WarnNoMoreLicensingBundleFormatString"), UserDetail.GetUICultureName(bundle)), this);
							return false;
						}
					}
				}
			}
			return true;
		}

		private void btnSetPassword_Click(object sender, EventArgs e)
		{
			// The password dialog enforces the store's minimum length; a cancelled dialog keeps
			// any earlier password.
			var minimumPasswordLength = new GlobalSettingsManager(this.administrationInterface.ItemStore, null).MinimumPasswordLength;
			using (var showForm = new UserDetailPasswordDialog(this.txtUserName.Text, minimumPasswordLength))
			{
				if (showForm.ShowDialog(this) == DialogResult.OK)
				{
					this.changedPassword = showForm.Password;
				}
			}
		}

		/// <summary>
		/// Builds the display name from first and last name through the naming rules and shows it
		/// in the header of each tab and in the title.
		/// </summary>
		private void CreateLabel()
		{
			var inCompleteName = NamingStandards.ComposeFullName(administrationInterface.ItemStore,
				this.txtFirstName.Text, null, this.txtFamilyName.Text, null, null);
			this.SetLabelsText(inCompleteName);
			this.SetWindowTitle(inCompleteName);
		}

		/// <summary>
		/// Keeps the three header labels identical, passing the text through Utility.Trim with a
		/// limit of 256.
		/// </summary>
		private void SetLabelsText(string text)
			=> this.lblUserName2.Text = this.lblUserName4.Text = this.lblUserName1.Text = Utility.Trim(text, 256, false, false);

		#endregion

		#region Events Handling
		private void txtFirstName_TextChanged(object sender, EventArgs e)
		{
			this.CreateLabel();
		}

		private void txtFamilyName_TextChanged(object sender, EventArgs e)
		{
			this.CreateLabel();
		}

		/// <summary>
		/// Moves focus to a control on a tab chosen by the tab control's TabIndex value.
		/// </summary>
		private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
		{
			switch (this.tabMain.TabIndex)
			{
				case 0:
					this.txtFirstName.Focus();
					break;
				case 1:
					this.txtUserName.Focus();
					break;
				case 2:
					this.grdGroups.Focus();
					break;
			}
		}

		/// <summary>
		/// Space toggles membership of every selected row. The grid is sorted by group name, so
		/// view row handles are mapped to data-source indexes before indexing userGroups.
		/// </summary>
		private void grdGroups_KeyUp(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Space)
			{
				var indexes = new List<int>(this.grvGroups.GetSelectedRows());
				var sourceIndexes = new List<int>();

				if (indexes.Count > 0)
				{
					foreach (var i in indexes)
					{
						sourceIndexes.Add(this.grvGroups.GetDataSourceRowIndex(i));
					}
				}
				if (this.grvGroups.GetSelectedRows() != null && this.grvGroups.GetSelectedRows().Length > 0)
				{
					for (var i = 0; i < this.userGroups.Count; i++)
					{
						if (sourceIndexes.Contains(i))
						{
							this.userGroups[i].Checked = !this.userGroups[i].Checked;
						}
					}
				}
				// Needed so the grid repaints checkbox values changed in the list behind it.
				this.grvGroups.RefreshData();
			}
		}

		private void UserDetail_Shown(object sender, EventArgs e)
		{
			this.txtFirstName.Focus();
		}

		/// <summary>
		/// Enables/disables licensing code combo box when active checkbox value changes.
		/// </summary>
		private void chkActive_CheckedChanged(object sender, EventArgs e)
			=> this.ccbeAssignedLicensingBundles.Enabled = this.chkActive.Checked;

		/// <summary>
		/// Licence validation runs before any field is written to the item, so a refused bundle
		/// leaves the item unchanged; the finally block restores the cursor even when saving
		/// throws.
		/// </summary>
		private void btnOK_Click(object sender, EventArgs e)
		{
			this.Cursor = Cursors.WaitCursor;
			try
			{
				if (!this.ValidateLicence())
				{
					return;
				}

				if (this.SaveItem())
				{
					// Setting DialogResult tells the caller that the user item was saved.
					this.DialogResult = DialogResult.OK;
					this.Close();
				}
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Deletes record for locked user's account in database so he can login again.
		/// </summary>
		private void btnUnlockAccount_Click(object sender, EventArgs e)
		{
			// The button is hidden afterwards, so the unlock runs once per lock seen at open time.
			this.administrationInterface.ItemStore.ExecuteScalar("jalsaRenSP_UnlockUserAccount", this.userOutlookItem.ItemGuid);
			this.btnUnlockAccount.Visible = false;
		}
		#endregion

		/// <summary>
		/// Evaluated lazily, so each enumeration reflects the combo's current check state.
		/// </summary>
		private IEnumerable<string> GetSelectedBundlesCodes()
			=> this.ccbeAssignedLicensingBundles.Properties.Items
				.Where(i => i.CheckState == CheckState.Checked)
				.Select(i => (string)i.Value);

		/// <summary>
		/// Picks the bundle's name in the current UI language among Czech, German, Slovak, Russian
		/// and Norwegian, otherwise English; an empty localized name also falls back to English,
		/// e.g. "de" with an empty German name shows the English one.
		/// </summary>
		private static string GetUICultureName(jalsaRen.Core.Licence.LicenseKeyManager.AvailableBundle bundle)
		{
			string result;
			switch (ApplicationSettings.GetSupportedTwoLetterCultureString(CultureInfo.CurrentUICulture).ToLowerInvariant())
			{
				case "cs":
					result = bundle.Name.Cs;
					break;
				case "de":
					result = bundle.Name.De;
					break;
				case "sk":
					result = bundle.Name.Sk;
					break;
				case "ru":
					result = bundle.Name.Ru;
					break;
				case "no":
					result = bundle.Name.No;
					break;
				default:
					result = bundle.Name.En;
					break;
			}

			return string.IsNullOrEmpty(result) ? bundle.Name.En : result;
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Designer layout. Each FieldTextBox's Field names the item field used by the load and
		/// save loops, and the user name mask accepts up to 50 characters from digits, lowercase
		/// letters and _ - . @.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserDetail));
			this.txtUserName = new FieldTextBox();
			this.dividingLine9 = new DividingLine();
			this.txtNote = new FieldMemoBox();
			this.txtFamilyName = new FieldTextBox();
			this.txtFirstName = new FieldTextBox();
			this.dividingLine1 = new DividingLine();
			this.dividingLine6 = new DividingLine();
			this.tabMain = new XtraTabControl();
			this.tabPageGeneral = new LangTabPage();
			this.ccbeAssignedLicensingBundles = new CheckedComboBoxEdit();
			this.cbForcePasswordChange = new LangCheckBox();
			this.cboCountry = new LookUpEdit();
			this.lblCountry = new LangLabel();
			this.txtEmail = new FieldTextBox();
			this.lblEmail = new LangLabel();
			this.labelControl1 = new LangLabel();
			this.btnSetPassword = new LangButton();
			this.lblPassword = new LangLabel();
			this.lblUserName = new LangLabel();
			this.lblLastName = new LangLabel();
			this.lblFirstName = new LangLabel();
			this.chkActive = new LangCheckBox();
			this.lblUserName1 = new LangLabel();
			this.pictureEdit1 = new PictureEdit();
			this.tabPageUserGroups = new LangTabPage();
			this.grdGroups = new DevExpress.XtraGrid.GridControl();
			this.grvGroups = new GridView();
			this.gcIsInGroup = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gcGroupName = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn3 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.lblGroups = new LangLabel();
			this.lblUserName4 = new LangLabel();
			this.pictureEdit2 = new PictureEdit();
			this.tabPageAdvanced = new LangTabPage();
			this.teWorkdayStartTime = new TimeEdit();
			this.lblWorkdayStartTime = new LangLabel();
			this.lblUserName2 = new LangLabel();
			this.pictureEdit6 = new PictureEdit();
			this.dividingLine5 = new DividingLine();
			this.btnUnlockAccount = new LangButton();
			this.btnOK = new LangButton();
			this.btnCancel = new LangButton();
			this.labelControl2 = new LangLabel();
			this.labelControl3 = new LangLabel();
			this.pictureEdit3 = new PictureEdit();
			this.button1 = new System.Windows.Forms.Button();
			this.checkedListBox1 = new System.Windows.Forms.CheckedListBox();
			this.dividingLine2 = new DividingLine();
			this.labelControl4 = new LangLabel();
			this.pictureEdit5 = new PictureEdit();
			this.dividingLine4 = new DividingLine();
			((System.ComponentModel.ISupportInitialize)(this.txtUserName.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtNote.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtFamilyName.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtFirstName.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tabMain)).BeginInit();
			this.tabMain.SuspendLayout();
			this.tabPageGeneral.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ccbeAssignedLicensingBundles.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbForcePasswordChange.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cboCountry.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtEmail.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkActive.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureEdit1.Properties)).BeginInit();
			this.tabPageUserGroups.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grdGroups)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grvGroups)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureEdit2.Properties)).BeginInit();
			this.tabPageAdvanced.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.teWorkdayStartTime.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureEdit6.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureEdit3.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureEdit5.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// txtUserName
			// 
			this.txtUserName.Field = "UserName";
			this.txtUserName.Location = new System.Drawing.Point(105, 235);
			this.txtUserName.Name = "txtUserName";
			this.txtUserName.Properties.Mask.EditMask = "[0-9a-z_\\-.@]{0,50}";
			this.txtUserName.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
			this.txtUserName.Properties.MaxLength = 100;
			this.txtUserName.Size = new System.Drawing.Size(357, 20);
			this.txtUserName.TabIndex = 16;
			// 
			// dividingLine9
			// 
			this.dividingLine9.Location = new System.Drawing.Point(7, 221);
			this.dividingLine9.Name = "dividingLine9";
			this.dividingLine9.Size = new System.Drawing.Size(466, 10);
			this.dividingLine9.TabIndex = 14;
			this.dividingLine9.TabStop = false;
			// 
			// txtNote
			// 
			this.txtNote.Field = "Note";
			this.txtNote.Location = new System.Drawing.Point(14, 314);
			this.txtNote.Name = "txtNote";
			this.txtNote.Size = new System.Drawing.Size(448, 113);
			this.txtNote.TabIndex = 20;
			// 
			// txtFamilyName
			// 
			this.txtFamilyName.Field = "LastName";
			this.txtFamilyName.Location = new System.Drawing.Point(105, 129);
			this.txtFamilyName.Name = "txtFamilyName";
			this.txtFamilyName.Properties.MaxLength = 256;
			this.txtFamilyName.Size = new System.Drawing.Size(357, 20);
			this.txtFamilyName.TabIndex = 9;
			// 
			// txtFirstName
			// 
			this.txtFirstName.Field = "FirstName";
			this.txtFirstName.Location = new System.Drawing.Point(105, 100);
			this.txtFirstName.Name = "txtFirstName";
			this.txtFirstName.Properties.MaxLength = 256;
			this.txtFirstName.Size = new System.Drawing.Size(357, 20);
			this.txtFirstName.TabIndex = 7;
			// 
			// dividingLine1
			// 
			this.dividingLine1.Location = new System.Drawing.Point(7, 82);
			this.dividingLine1.Name = "dividingLine1";
			this.dividingLine1.Size = new System.Drawing.Size(466, 11);
			this.dividingLine1.TabIndex = 5;
			this.dividingLine1.TabStop = false;
			// 
			// dividingLine6
			// 
			this.dividingLine6.Location = new System.Drawing.Point(7, 62);
			this.dividingLine6.Name = "dividingLine6";
			this.dividingLine6.Size = new System.Drawing.Size(472, 11);
			this.dividingLine6.TabIndex = 14;
			this.dividingLine6.TabStop = false;
			// 
			// tabMain
			// 
			this.tabMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tabMain.Location = new System.Drawing.Point(5, 5);
			this.tabMain.Name = "tabMain";
			this.tabMain.SelectedTabPage = this.tabPageGeneral;
			this.tabMain.Size = new System.Drawing.Size(482, 464);
			this.tabMain.TabIndex = 0;
			this.tabMain.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
				this.tabPageGeneral,
				this.tabPageUserGroups,
				this.tabPageAdvanced});
			this.tabMain.TabIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
			// 
			// tabPageGeneral
			// 
			this.tabPageGeneral.Controls.Add(this.ccbeAssignedLicensingBundles);
			this.tabPageGeneral.Controls.Add(this.cbForcePasswordChange);
			this.tabPageGeneral.Controls.Add(this.cboCountry);
			this.tabPageGeneral.Controls.Add(this.lblCountry);
			this.tabPageGeneral.Controls.Add(this.txtEmail);
			this.tabPageGeneral.Controls.Add(this.lblEmail);
			this.tabPageGeneral.Controls.Add(this.labelControl1);
			this.tabPageGeneral.Controls.Add(this.txtNote);
			this.tabPageGeneral.Controls.Add(this.btnSetPassword);
			this.tabPageGeneral.Controls.Add(this.lblPassword);
			this.tabPageGeneral.Controls.Add(this.txtUserName);
			this.tabPageGeneral.Controls.Add(this.lblUserName);
			this.tabPageGeneral.Controls.Add(this.lblLastName);
			this.tabPageGeneral.Controls.Add(this.lblFirstName);
			this.tabPageGeneral.Controls.Add(this.chkActive);
			this.tabPageGeneral.Controls.Add(this.dividingLine9);
			this.tabPageGeneral.Controls.Add(this.lblUserName1);
			this.tabPageGeneral.Controls.Add(this.pictureEdit1);
			this.tabPageGeneral.Controls.Add(this.dividingLine1);
			this.tabPageGeneral.Controls.Add(this.txtFirstName);
			this.tabPageGeneral.Controls.Add(this.txtFamilyName);
			this.tabPageGeneral.Name = "tabPageGeneral";
			this.tabPageGeneral.Size = new System.Drawing.Size(476, 436);
			this.tabPageGeneral.Text = "General";
			this.tabPageGeneral.Translate = "General";
			// 
			// ccbeAssignedLicensingBundles
			// 
			this.ccbeAssignedLicensingBundles.Location = new System.Drawing.Point(215, 45);
			this.ccbeAssignedLicensingBundles.Name = "ccbeAssignedLicensingBundles";
			this.ccbeAssignedLicensingBundles.Properties.AllowMultiSelect = true;
			this.ccbeAssignedLicensingBundles.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.ccbeAssignedLicensingBundles.Properties.SelectAllItemVisible = false;
			this.ccbeAssignedLicensingBundles.Size = new System.Drawing.Size(247, 20);
			this.ccbeAssignedLicensingBundles.TabIndex = 23;
			// 
			// cbForcePasswordChange
			// 
			this.cbForcePasswordChange.EditValue = true;
			this.cbForcePasswordChange.Location = new System.Drawing.Point(215, 266);
			this.cbForcePasswordChange.Name = "cbForcePasswordChange";
			this.cbForcePasswordChange.Properties.AppearanceDisabled.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(31)))), ((int)(((byte)(53)))));
			this.cbForcePasswordChange.Properties.AppearanceDisabled.Options.UseForeColor = true;
			this.cbForcePasswordChange.Properties.AppearanceReadOnly.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(31)))), ((int)(((byte)(53)))));
			this.cbForcePasswordChange.Properties.AppearanceReadOnly.Options.UseForeColor = true;
			this.cbForcePasswordChange.Properties.Caption = "ForcePasswordChange";
			this.cbForcePasswordChange.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Default;
			this.cbForcePasswordChange.Size = new System.Drawing.Size(247, 19);
			this.cbForcePasswordChange.TabIndex = 22;
			this.cbForcePasswordChange.Translate = "ForcePasswordChange";
			this.cbForcePasswordChange.Visible = false;
			// 
			// cboCountry
			// 
			this.cboCountry.Location = new System.Drawing.Point(105, 187);
			this.cboCountry.Name = "cboCountry";
			this.cboCountry.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cboCountry.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
				new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Value", "Country")});
			this.cboCountry.Properties.DisplayMember = "Value";
			this.cboCountry.Properties.NullText = "";
			this.cboCountry.Properties.ValueMember = "Key";
			this.cboCountry.Size = new System.Drawing.Size(357, 20);
			this.cboCountry.TabIndex = 13;
			// 
			// lblCountry
			// 
			this.lblCountry.AutoEllipsis = true;
			this.lblCountry.Location = new System.Drawing.Point(14, 194);
			this.lblCountry.Name = "lblCountry";
			this.lblCountry.Size = new System.Drawing.Size(39, 13);
			this.lblCountry.TabIndex = 12;
			this.lblCountry.Text = "Country";
			this.lblCountry.Translate = "Country";
			// 
			// txtEmail
			// 
			this.txtEmail.Field = "Email1Address";
			this.txtEmail.Location = new System.Drawing.Point(105, 158);
			this.txtEmail.Name = "txtEmail";
			this.txtEmail.Properties.MaxLength = 256;
			this.txtEmail.Size = new System.Drawing.Size(357, 20);
			this.txtEmail.TabIndex = 11;
			// 
			// lblEmail
			// 
			this.lblEmail.AutoEllipsis = true;
			this.lblEmail.Location = new System.Drawing.Point(14, 164);
			this.lblEmail.Name = "lblEmail";
			this.lblEmail.Size = new System.Drawing.Size(24, 13);
			this.lblEmail.TabIndex = 10;
			this.lblEmail.Text = "Email";
			this.lblEmail.Translate = "Email";
			// 
			// labelControl1
			// 
			this.labelControl1.AutoEllipsis = true;
			this.labelControl1.Location = new System.Drawing.Point(14, 295);
			this.labelControl1.Name = "labelControl1";
			this.labelControl1.Size = new System.Drawing.Size(23, 13);
			this.labelControl1.TabIndex = 19;
			this.labelControl1.Text = "Note";
			this.labelControl1.Translate = "Note";
			// 
			// btnSetPassword
			// 
			this.btnSetPassword.Location = new System.Drawing.Point(105, 264);
			this.btnSetPassword.Name = "btnSetPassword";
			this.btnSetPassword.Size = new System.Drawing.Size(104, 23);
			this.btnSetPassword.TabIndex = 18;
			this.btnSetPassword.Text = "Edit";
			this.btnSetPassword.Translate = "Edit";
			this.btnSetPassword.Click += new System.EventHandler(this.btnSetPassword_Click);
			// 
			// lblPassword
			// 
			this.lblPassword.AutoEllipsis = true;
			this.lblPassword.Location = new System.Drawing.Point(14, 269);
			this.lblPassword.Name = "lblPassword";
			this.lblPassword.Size = new System.Drawing.Size(46, 13);
			this.lblPassword.TabIndex = 17;
			this.lblPassword.Text = "Password";
			this.lblPassword.Translate = "Password";
			// 
			// lblUserName
			// 
			this.lblUserName.AutoEllipsis = true;
			this.lblUserName.Location = new System.Drawing.Point(14, 238);
			this.lblUserName.Name = "lblUserName";
			this.lblUserName.Size = new System.Drawing.Size(49, 13);
			this.lblUserName.TabIndex = 15;
			this.lblUserName.Text = "UserName";
			this.lblUserName.Translate = "UserName";
			// 
			// lblLastName
			// 
			this.lblLastName.AutoEllipsis = true;
			this.lblLastName.Location = new System.Drawing.Point(14, 132);
			this.lblLastName.Name = "lblLastName";
			this.lblLastName.Size = new System.Drawing.Size(47, 13);
			this.lblLastName.TabIndex = 8;
			this.lblLastName.Text = "LastName";
			this.lblLastName.Translate = "LastName";
			// 
			// lblFirstName
			// 
			this.lblFirstName.AutoEllipsis = true;
			this.lblFirstName.Location = new System.Drawing.Point(14, 100);
			this.lblFirstName.Name = "lblFirstName";
			this.lblFirstName.Size = new System.Drawing.Size(48, 13);
			this.lblFirstName.TabIndex = 6;
			this.lblFirstName.Text = "FirstName";
			this.lblFirstName.Translate = "FirstName";
			// 
			// chkActive
			// 
			this.chkActive.EditValue = true;
			this.chkActive.Location = new System.Drawing.Point(356, 20);
			this.chkActive.Name = "chkActive";
			this.chkActive.Properties.Appearance.Options.UseTextOptions = true;
			this.chkActive.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.chkActive.Properties.AppearanceDisabled.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(31)))), ((int)(((byte)(53)))));
			this.chkActive.Properties.AppearanceDisabled.Options.UseForeColor = true;
			this.chkActive.Properties.AppearanceReadOnly.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(31)))), ((int)(((byte)(53)))));
			this.chkActive.Properties.AppearanceReadOnly.Options.UseForeColor = true;
			this.chkActive.Properties.Caption = "ActiveUser";
			this.chkActive.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.chkActive.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.chkActive.Size = new System.Drawing.Size(106, 19);
			this.chkActive.TabIndex = 2;
			this.chkActive.Translate = "ActiveUser";
			this.chkActive.CheckedChanged += new System.EventHandler(this.chkActive_CheckedChanged);
			// 
			// lblUserName1
			// 
			this.lblUserName1.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold);
			this.lblUserName1.Appearance.Options.UseFont = true;
			this.lblUserName1.AutoEllipsis = true;
			this.lblUserName1.Location = new System.Drawing.Point(97, 23);
			this.lblUserName1.Name = "lblUserName1";
			this.lblUserName1.Size = new System.Drawing.Size(78, 16);
			this.lblUserName1.TabIndex = 1;
			this.lblUserName1.Text = "lblUserName";
			// 
			// pictureEdit1
			// 
			this.pictureEdit1.Cursor = System.Windows.Forms.Cursors.Default;
			this.pictureEdit1.EditValue = resources.GetObject("pictureEdit1.EditValue");
			this.pictureEdit1.Location = new System.Drawing.Point(13, 15);
			this.pictureEdit1.Name = "pictureEdit1";
			this.pictureEdit1.Size = new System.Drawing.Size(46, 41);
			this.pictureEdit1.TabIndex = 0;
			// 
			// tabPageUserGroups
			// 
			this.tabPageUserGroups.Controls.Add(this.grdGroups);
			this.tabPageUserGroups.Controls.Add(this.lblGroups);
			this.tabPageUserGroups.Controls.Add(this.lblUserName4);
			this.tabPageUserGroups.Controls.Add(this.pictureEdit2);
			this.tabPageUserGroups.Controls.Add(this.dividingLine6);
			this.tabPageUserGroups.Name = "tabPageUserGroups";
			this.tabPageUserGroups.Size = new System.Drawing.Size(476, 436);
			this.tabPageUserGroups.Text = "UserGroups";
			this.tabPageUserGroups.Translate = "UserGroups";
			// 
			// grdGroups
			// 
			this.grdGroups.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.grdGroups.Location = new System.Drawing.Point(78, 78);
			this.grdGroups.MainView = this.grvGroups;
			this.grdGroups.Name = "grdGroups";
			this.grdGroups.Size = new System.Drawing.Size(392, 348);
			this.grdGroups.TabIndex = 19;
			this.grdGroups.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
				this.grvGroups});
			this.grdGroups.KeyUp += new System.Windows.Forms.KeyEventHandler(this.grdGroups_KeyUp);
			// 
			// grvGroups
			// 
			this.grvGroups.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
				this.gcIsInGroup,
				this.gcGroupName,
				this.gridColumn3});
			this.grvGroups.GridControl = this.grdGroups;
			this.grvGroups.Name = "grvGroups";
			this.grvGroups.OptionsMenu.EnableColumnMenu = false;
			this.grvGroups.OptionsMenu.EnableFooterMenu = false;
			this.grvGroups.OptionsMenu.EnableGroupPanelMenu = false;
			this.grvGroups.OptionsNavigation.UseTabKey = false;
			this.grvGroups.OptionsSelection.MultiSelect = true;
			this.grvGroups.OptionsView.ShowAutoFilterRow = true;
			this.grvGroups.OptionsView.ShowColumnHeaders = false;
			this.grvGroups.OptionsView.ShowGroupPanel = false;
			this.grvGroups.OptionsView.ShowIndicator = false;
			this.grvGroups.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
			this.grvGroups.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
				new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gcGroupName, DevExpress.Data.ColumnSortOrder.Ascending)});
			// 
			// gcIsInGroup
			// 
			this.gcIsInGroup.Caption = "IsInGroup";
			this.gcIsInGroup.FieldName = "Checked";
			this.gcIsInGroup.Name = "gcIsInGroup";
			this.gcIsInGroup.UnboundType = DevExpress.Data.UnboundColumnType.Boolean;
			this.gcIsInGroup.Visible = true;
			this.gcIsInGroup.VisibleIndex = 0;
			this.gcIsInGroup.Width = 20;
			// 
			// gcGroupName
			// 
			this.gcGroupName.Caption = "GroupName";
			this.gcGroupName.FieldName = "GroupName";
			this.gcGroupName.Name = "gcGroupName";
			this.gcGroupName.OptionsColumn.AllowEdit = false;
			this.gcGroupName.OptionsColumn.ReadOnly = true;
			this.gcGroupName.Visible = true;
			this.gcGroupName.VisibleIndex = 1;
			this.gcGroupName.Width = 380;
			// 
			// gridColumn3
			// 
			this.gridColumn3.Caption = "gridColumn3";
			this.gridColumn3.FieldName = "GUID";
			this.gridColumn3.Name = "gridColumn3";
			// 
			// lblGroups
			// 
			this.lblGroups.AutoEllipsis = true;
			this.lblGroups.Location = new System.Drawing.Point(13, 79);
			this.lblGroups.Name = "lblGroups";
			this.lblGroups.Size = new System.Drawing.Size(34, 13);
			this.lblGroups.TabIndex = 18;
			this.lblGroups.Text = "Groups";
			this.lblGroups.ToolTip = "Groups";
			this.lblGroups.Translate = "Groups";
			// 
			// lblUserName4
			// 
			this.lblUserName4.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold);
			this.lblUserName4.Appearance.Options.UseFont = true;
			this.lblUserName4.AutoEllipsis = true;
			this.lblUserName4.Location = new System.Drawing.Point(97, 23);
			this.lblUserName4.Name = "lblUserName4";
			this.lblUserName4.Size = new System.Drawing.Size(85, 16);
			this.lblUserName4.TabIndex = 17;
			this.lblUserName4.Text = "labelControl2";
			// 
			// pictureEdit2
			// 
			this.pictureEdit2.EditValue = resources.GetObject("pictureEdit2.EditValue");
			this.pictureEdit2.Location = new System.Drawing.Point(13, 15);
			this.pictureEdit2.Name = "pictureEdit2";
			this.pictureEdit2.Size = new System.Drawing.Size(46, 41);
			this.pictureEdit2.TabIndex = 16;
			// 
			// tabPageAdvanced
			// 
			this.tabPageAdvanced.Controls.Add(this.teWorkdayStartTime);
			this.tabPageAdvanced.Controls.Add(this.lblWorkdayStartTime);
			this.tabPageAdvanced.Controls.Add(this.lblUserName2);
			this.tabPageAdvanced.Controls.Add(this.pictureEdit6);
			this.tabPageAdvanced.Controls.Add(this.dividingLine5);
			this.tabPageAdvanced.Name = "tabPageAdvanced";
			this.tabPageAdvanced.Size = new System.Drawing.Size(476, 436);
			this.tabPageAdvanced.Text = "Advanced";
			this.tabPageAdvanced.Translate = "Advanced";
			// 
			// teWorkdayStartTime
			// 
			this.teWorkdayStartTime.EditValue = new System.DateTime(2009, 9, 3, 0, 0, 0, 0);
			this.teWorkdayStartTime.Location = new System.Drawing.Point(139, 78);
			this.teWorkdayStartTime.Name = "teWorkdayStartTime";
			this.teWorkdayStartTime.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton()});
			this.teWorkdayStartTime.Properties.Mask.EditMask = "HH:mm";
			this.teWorkdayStartTime.Size = new System.Drawing.Size(139, 20);
			this.teWorkdayStartTime.TabIndex = 27;
			// 
			// lblWorkdayStartTime
			// 
			this.lblWorkdayStartTime.AutoEllipsis = true;
			this.lblWorkdayStartTime.Location = new System.Drawing.Point(14, 81);
			this.lblWorkdayStartTime.Name = "lblWorkdayStartTime";
			this.lblWorkdayStartTime.Size = new System.Drawing.Size(89, 13);
			this.lblWorkdayStartTime.TabIndex = 26;
			this.lblWorkdayStartTime.Text = "WorkdayStartTime";
			this.lblWorkdayStartTime.ToolTip = "WorkdayStartTime";
			this.lblWorkdayStartTime.Translate = "WorkdayStartTime";
			// 
			// lblUserName2
			// 
			this.lblUserName2.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold);
			this.lblUserName2.Appearance.Options.UseFont = true;
			this.lblUserName2.AutoEllipsis = true;
			this.lblUserName2.Location = new System.Drawing.Point(97, 23);
			this.lblUserName2.Name = "lblUserName2";
			this.lblUserName2.Size = new System.Drawing.Size(85, 16);
			this.lblUserName2.TabIndex = 23;
			this.lblUserName2.Text = "labelControl2";
			// 
			// pictureEdit6
			// 
			this.pictureEdit6.EditValue = resources.GetObject("pictureEdit6.EditValue");
			this.pictureEdit6.Location = new System.Drawing.Point(13, 15);
			this.pictureEdit6.Name = "pictureEdit6";
			this.pictureEdit6.Size = new System.Drawing.Size(46, 41);
			this.pictureEdit6.TabIndex = 22;
			// 
			// dividingLine5
			// 
			this.dividingLine5.Location = new System.Drawing.Point(7, 62);
			this.dividingLine5.Name = "dividingLine5";
			this.dividingLine5.Size = new System.Drawing.Size(472, 11);
			this.dividingLine5.TabIndex = 21;
			this.dividingLine5.TabStop = false;
			// 
			// btnUnlockAccount
			// 
			this.btnUnlockAccount.Location = new System.Drawing.Point(12, 480);
			this.btnUnlockAccount.Name = "btnUnlockAccount";
			this.btnUnlockAccount.Size = new System.Drawing.Size(104, 23);
			this.btnUnlockAccount.TabIndex = 22;
			this.btnUnlockAccount.Text = "Unlock";
			this.btnUnlockAccount.Translate = "Unlock";
			this.btnUnlockAccount.Visible = false;
			this.btnUnlockAccount.Click += new System.EventHandler(this.btnUnlockAccount_Click);
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOK.Location = new System.Drawing.Point(324, 480);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 0;
			this.btnOK.Text = "Ok";
			this.btnOK.Translate = "Ok";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(405, 480);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 1;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Translate = "Cancel";
			// 
			// labelControl2
			// 
			this.labelControl2.AutoEllipsis = true;
			this.labelControl2.Location = new System.Drawing.Point(5, 77);
			this.labelControl2.Name = "labelControl2";
			this.labelControl2.Size = new System.Drawing.Size(34, 13);
			this.labelControl2.TabIndex = 18;
			this.labelControl2.Text = "Groups";
			// 
			// labelControl3
			// 
			this.labelControl3.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold);
			this.labelControl3.Appearance.Options.UseFont = true;
			this.labelControl3.AutoEllipsis = true;
			this.labelControl3.Location = new System.Drawing.Point(89, 21);
			this.labelControl3.Name = "labelControl3";
			this.labelControl3.Size = new System.Drawing.Size(85, 16);
			this.labelControl3.TabIndex = 17;
			this.labelControl3.Text = "labelControl2";
			// 
			// pictureEdit3
			// 
			this.pictureEdit3.EditValue = resources.GetObject("pictureEdit3.EditValue");
			this.pictureEdit3.Location = new System.Drawing.Point(7, 14);
			this.pictureEdit3.Name = "pictureEdit3";
			this.pictureEdit3.Size = new System.Drawing.Size(46, 38);
			this.pictureEdit3.TabIndex = 16;
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(-2, 145);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(64, 23);
			this.button1.TabIndex = 11;
			this.button1.Text = "add";
			this.button1.Visible = false;
			// 
			// checkedListBox1
			// 
			this.checkedListBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.checkedListBox1.CheckOnClick = true;
			this.checkedListBox1.Location = new System.Drawing.Point(54, 75);
			this.checkedListBox1.Name = "checkedListBox1";
			this.checkedListBox1.Size = new System.Drawing.Size(419, 289);
			this.checkedListBox1.Sorted = true;
			this.checkedListBox1.TabIndex = 1;
			// 
			// dividingLine2
			// 
			this.dividingLine2.Location = new System.Drawing.Point(7, 58);
			this.dividingLine2.Name = "dividingLine2";
			this.dividingLine2.Size = new System.Drawing.Size(472, 10);
			this.dividingLine2.TabIndex = 14;
			this.dividingLine2.TabStop = false;
			// 
			// labelControl4
			// 
			this.labelControl4.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold);
			this.labelControl4.Appearance.Options.UseFont = true;
			this.labelControl4.AutoEllipsis = true;
			this.labelControl4.Location = new System.Drawing.Point(89, 23);
			this.labelControl4.Name = "labelControl4";
			this.labelControl4.Size = new System.Drawing.Size(85, 16);
			this.labelControl4.TabIndex = 20;
			this.labelControl4.Text = "labelControl2";
			// 
			// pictureEdit5
			// 
			this.pictureEdit5.EditValue = resources.GetObject("pictureEdit5.EditValue");
			this.pictureEdit5.Location = new System.Drawing.Point(7, 15);
			this.pictureEdit5.Name = "pictureEdit5";
			this.pictureEdit5.Size = new System.Drawing.Size(46, 41);
			this.pictureEdit5.TabIndex = 19;
			// 
			// dividingLine4
			// 
			this.dividingLine4.Location = new System.Drawing.Point(7, 62);
			this.dividingLine4.Name = "dividingLine4";
			this.dividingLine4.Size = new System.Drawing.Size(472, 11);
			this.dividingLine4.TabIndex = 18;
			this.dividingLine4.TabStop = false;
			// 
			// UserDetail
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(492, 515);
			this.Controls.Add(this.btnUnlockAccount);
			this.Controls.Add(this.tabMain);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "UserDetail";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "UserDetailDialogTitle";
			this.Translate = "UserDetailDialogTitle";
			this.Load += new System.EventHandler(this.UserDetail_Load);
			this.Shown += new System.EventHandler(this.UserDetail_Shown);
			((System.ComponentModel.ISupportInitialize)(this.txtUserName.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtNote.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtFamilyName.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtFirstName.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tabMain)).EndInit();
			this.tabMain.ResumeLayout(false);
			this.tabPageGeneral.ResumeLayout(false);
			this.tabPageGeneral.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.ccbeAssignedLicensingBundles.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbForcePasswordChange.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cboCountry.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtEmail.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkActive.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureEdit1.Properties)).EndInit();
			this.tabPageUserGroups.ResumeLayout(false);
			this.tabPageUserGroups.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.grdGroups)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grvGroups)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureEdit2.Properties)).EndInit();
			this.tabPageAdvanced.ResumeLayout(false);
			this.tabPageAdvanced.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.teWorkdayStartTime.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureEdit6.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureEdit3.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureEdit5.Properties)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
