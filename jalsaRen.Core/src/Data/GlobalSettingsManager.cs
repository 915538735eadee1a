/*
 * Reads and writes named global settings kept as rows of a GlobalSettings item type in an
 * IItemStore, exposing each setting as a typed property with a default. Reads go through
 * GetSetting, which fills a process-wide static dictionary from the whole table on first use and
 * serves later reads from it. Writes go through SetSetting, which requires the current user to be
 * in the admin group, saves the single matching item, clears the dictionary and bumps
 * ApplicationSettings.GlobalSettingsLastUpdate. Before each read, that timestamp is compared with
 * the time this process last cleared the dictionary, so a later write forces a reload.
 */
using jalsaRen.Core.Enums;
using jalsaRen.Core.Exceptions;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace jalsaRen.Core.Data
{
	/// <summary>
	/// Deriving from MarshalByRefObject lets callers in another application domain use an instance
	/// by reference rather than a serialized copy.
	/// </summary>
	public class GlobalSettingsManager : MarshalByRefObject
	{
		/// <summary>
		/// Static tick count of the last cache clear in this process, shared by every instance.
		/// CheckForChangesAndPurgeCache compares it with
		/// ApplicationSettings.GlobalSettingsLastUpdate; when the stored update time is newer, the
		/// cache is cleared.
		/// </summary>
		private static long _settingsChangesLastUpdate = DateTime.Now.Ticks;
		/// <summary>
		/// Column names used both when loading the cache and when SetSetting writes the new value
		/// into the found item.
		/// </summary>
		private const string NAME_COLUMN = "Name";
		private const string VALUE_COLUMN = "Value";

		private readonly IItemStore itemStore;
		/// <summary>
		/// May stay null after construction; the PermissionsManager property resolves it lazily and
		/// caches it here.
		/// </summary>
		private PermissionsManager permissionManager;
		/// <summary>
		/// The item store is required. The permissions manager is only consulted by SetSetting, so
		/// read-only callers can omit it.
		/// </summary>
		public GlobalSettingsManager(IItemStore itemStore, PermissionsManager permissionsManager = null)
		{
			if (itemStore == null)
			{
				throw new ArgumentNullException("itemStore");
			}
			this.itemStore = itemStore;
			permissionManager = permissionsManager;
		}

		/// <summary>
		/// Resolution order is the injected manager, then one created from the store if that store
		/// implements IUserLicenseLocalItemStore, then an exception. Only writes reach this, so
		/// reads never throw from here.
		/// </summary>
		private PermissionsManager PermissionsManager
		{
			get
			{
				if (permissionManager != null)
				{
					return permissionManager;
				}
				var itemStoreWithPermissionsInformation = itemStore as IUserLicenseLocalItemStore;
				if (itemStoreWithPermissionsInformation != null)
				{
					return permissionManager = PermissionsManager.Create(itemStoreWithPermissionsInformation);
				}
				throw new InvalidOperationException("When not running on client PC, supply permissions manager explicitly to be able to write into GS.");
			}
		}

		/// <summary>
		/// One dictionary for the whole process, shared by all instances whatever item store they
		/// were built with. Keys are setting names and values are the raw stored strings, so
		/// encrypted settings stay encrypted here until GetSetting decrypts them.
		/// </summary>
		private static Dictionary<string, string> Cache { get; } = new Dictionary<string, string>();

		/// <summary>
		/// Loaded state is inferred from the entry count. If the settings table has no rows, the
		/// cache stays empty and every read queries the store again.
		/// </summary>
		private static bool IsCacheLoaded => Cache.Count != 0;

		#region Properties

		/// <summary>
		/// Unset or empty returns -1.
		/// </summary>
		public int AcceptableBackwardWorkReportDays => GetInteger("AcceptableBackwardWorkReportDays", -1);

		public bool AddCompanyNameToItemPrefixWhenSuperiorItemIsContact => GetBoolean("AddCompanyNameToItemPrefixWhenSuperiorItemIsContact");

		public int AdminAppInactiveLogoutTime => GetInteger("AdminAppInactiveLogoutTime", 0);

		/// <summary>
		/// Booleans are stored as integers, and only exactly 1 counts as true. For example, a
		/// stored "2" reads as false.
		/// </summary>
		public bool AllowAdministerLocalDatabase => GetInteger("AllowAdministerLocalDatabase", 0) == 1;

		/// <summary>
		/// The stored integer is cast straight to the enum, so a number with no matching member
		/// comes through as an unnamed enum value.
		/// </summary>
		public AddRelationsToNonEditableItemsTypes AllowAddRelationsToNonEditableItems
		{
			get
			{
				return (AddRelationsToNonEditableItemsTypes)GetInteger("AllowAddRelationsToNonEditableItems", 0);
			}
			set
			{
				// Writing goes through SetSetting and therefore requires admin rights.
				SetSetting("AllowAddRelationsToNonEditableItems", (int)value);
			}
		}

		public bool AllowChangeGoodsInCartListPrice => GetInteger("AllowChangeGoodsInCartListPrice", 0) == 1;

		public bool AllowJournalForNoneWayCalendar => GetInteger("AllowJournalForNoneWayCalendar", 1) == 1;

		public bool AllowWorkReportForNoneWayCalendar => GetInteger("AllowWorkReportForNoneWayCalendar", 1) == 1;


		/// <summary>
		/// The property name differs from the stored key, which is "EmailCampaignHash".
		/// </summary>
		public string ApiEmailCampaignHash
		{
			get
			{
				return GetSetting("EmailCampaignHash", null);
			}
			set
			{
				SetSetting("EmailCampaignHash", value);
			}
		}

		public bool ApplyGeneralDataProtectionRules
		{
			get
			{
				return GetInteger("ApplyGeneralDataProtectionRules", 0) == 1;
			}
			set
			{
				// Stored as 1 or 0, not True or False, so the getter's comparison with 1 matches
				// it.
				SetSetting("ApplyGeneralDataProtectionRules", value ? 1 : 0);
			}
		}

		public bool AutoKeepOfflineBinaryData => GetInteger("AutoKeepOfflineBinaryData", 0) == 1;

		public bool AutoKeepOfflineMyBinaryData => GetInteger("AutoKeepOfflineMyBinaryData", 1) == 1;

		public int AutomaticallyCreateJournalAfterCallDuration => GetInteger("AutomaticallyCreateJournalAfterCallDuration", 0);

		public bool AutomaticallySaveExportedWordDocuments => GetInteger("AutomaticallySaveExportedWordDocuments", 0) == 1;

		/// <summary>
		/// Reads the key "EnableDatabaseBackup" and defaults to 1, so backups are on when the row
		/// is missing or empty.
		/// </summary>
		public bool BackupDatabase => GetInteger("EnableDatabaseBackup", 1) == 1;

		public string BackupDirectory
		{
			get
			{
				var value = GetSetting("BackupDirectory", null);
				// GetSetting returns a stored empty string unchanged, since only null falls back
				// to the default. This line turns empty into null as well.
				return string.IsNullOrEmpty(value) ? null : value;
			}
		}
		public int BackupRetention => GetInteger("BackupRetention", 14);

		public string CartsExportToWordFileName => GetSetting("CartsExportToWordFileName", string.Empty);

		public string CartInvoicedState => GetSetting("CartInvoicedState", null);

		public string CartPaidState => GetSetting("CartPaidState", null);

		public string CartToBeInvoicedState => GetSetting("CartToBeInvoicedState", null);

		public CartEditationType CartEditationMode => (CartEditationType)GetInteger("CartEditationMode", 0);

		/// <summary>
		/// The default is taken from the enum member's integer value, so it follows that member if
		/// the enum is renumbered.
		/// </summary>
		public CartRefreshLogicType CartRefreshLogic => (CartRefreshLogicType)GetInteger("CartRefreshLogic", (int)CartRefreshLogicType.RefreshAndUpdateGoodsPrices);

		public int HoursBoundaryRangeRepresentingColorInUserAvailableResourcesView => GetInteger("HoursBoundaryRangeRepresentingColorInUserAvailableResourcesView", 40);

		public string CategorizationDialogDefaultCategories => GetSetting("CategorizationDialogDefaultCategories", string.Empty);

		public bool CategorizationDialogEnabled => GetInteger("CategorizationDialogEnabled", 0) == 1;

		public ClickToCallSchemes ClickToCallScheme
		{
			get => (ClickToCallSchemes)GetInteger("ClickToCallScheme", 0);
			set => SetSetting("ClickToCallScheme", (int)value);
		}

		/// <summary>
		/// Builds a URI scheme prefix from the enum member name, lowercased, with a colon appended.
		/// For example, a member named Abc yields "abc:".
		/// </summary>
		public string ClickToCallSchemeString => ClickToCallScheme.ToString().ToLower() + ":";

		public string CompaniesExportToWordFileName => GetSetting("CompaniesExportToWordFileName", string.Empty);

		/// <summary>
		/// The key is "DefaultPaymentDeadline", not the property name. An unset value gives 30.
		/// </summary>
		public int CompanyDefaultPaymentDeadline => GetInteger("DefaultPaymentDeadline", 30);

		public string CompanyDefaultPaymentType => GetSetting("DefaultPaymentType", "převodem");

		public AddressType ContactsAddressSource => (AddressType)GetInteger("ContactsAddressSource", 0);

		public string ContactNameRegEx => GetSetting("ContactNameRegEx", null);

		public string ContactNameReplaceFormat => GetSetting("ContactNameReplaceFormat", "${Prefix} ${LastName}, ${FirstName} ${MiddleName} ${Suffix}");

		public string ContactsExportToWordFileName => GetSetting("ContactsExportToWordFileName", string.Empty);

		public bool ConvertToProject => GetInteger("ConvertToProject", 1) == 1;

		public bool CountEstimatedOtherExpenses => GetInteger("CountEstimatedOtherExpenses", 0) == 1;

		public bool CountEstimatedPeopleExpenses => GetInteger("CountEstimatedPeopleExpenses", 0) == 1;

		public bool CountEstimatedPrice => GetInteger("CountEstimatedPrice", 0) == 1;

		public bool CountPurchasePriceIntoOtherExpenses => GetInteger("CountPurchasePriceIntoOtherExpenses", 0) == 1;

		public bool CreateCompanyWhileImportingContactFromOutlook
		{
			get
			{
				return GetInteger("CreateCompanyWhileImportingContactFromOutlook", 1) == 1;
			}
			set
			{
				SetBoolean("CreateCompanyWhileImportingContactFromOutlook", value);
			}
		}

		public bool CreateGeneralRelationWhenDirectionalRelationIsRemoved => GetBoolean("CreateGeneralRelationWhenDirectionalRelationIsRemoved", true);


		public bool CreateCompanyAndContactWhenOnlyContactNameIsSpecifiedInPohoda => GetInteger("CreateCompanyAndContactWhenOnlyContactNameIsSpecifiedInPohoda", 1) == 1;


		public string DefaultLanguage
		{
			get
			{
				return GetSetting("DefaultLanguage", "cs");
			}
			set
			{
				SetSetting("DefaultLanguage", value);
			}
		}

		public string DefaultCurrency
		{
			get
			{
				return GetSetting("DefaultCurrency", "EUR");
			}
			set
			{
				SetSetting("DefaultCurrency", value);
			}
		}

		public string DefaultTimeZone
		{
			get
			{
				// The default depends on the machine running the code, because it is the local
				// time zone's id.
				return GetSetting("DefaultTimeZone", TimeZoneInfo.Local.Id);
			}
			set
			{
				SetSetting("DefaultTimeZone", value);
			}
		}

		public bool FillTasksAdditionalInfoIntoOutlookUserProperties => GetInteger("FillTasksAdditionalInfoIntoOutlookUserProperties", 0) == 1;

		/// <summary>
		/// The stored value is a percentage and is divided by 100. For example, a stored "21" gives
		/// 0.21, and unset gives 0.
		/// </summary>
		public decimal GoodsDefaultVAT => GetDecimal("GoodsDefaultVAT", 0m) / 100;

		public bool GoodsDefaultVATIncluded => GetInteger("GoodsDefaultVATIncluded", 0) == 1;

		public int DefaultProposalValidityPeriod
		{
			get
			{
				var days = GetInteger("DefaultProposalValidityPeriod", -1);
				// Any negative value collapses to -1. For example, a stored -5 returns -1 and 0
				// returns 0.
				return days < 0 ? -1 : days;
			}
			set
			{
				SetSetting("DefaultProposalValidityPeriod", value);
			}
		}

		public bool DuplicateProjectPrice => GetInteger("DuplicateProjectPrice", 1) == 1;

		public bool EmailsActiveProjectsLeadsFilter => GetInteger("EmailsActiveProjectsLeadsFilter", 0) == 1;

		public string EmailCampaignAccount
		{
			get
			{
				return GetSetting("EmailCampaignAccount", null);
			}
			set
			{
				SetSetting("EmailCampaignAccount", value);
			}
		}

		public string EmailCampaignResponseTypes => GetSetting("EmailCampaignResponseTypes", "1;2;3;4;5;6;7");

		public bool EnableExtendedTasksFunctionality
		{
			get
			{
				return GetInteger("EnableExtendedTasksFunctionality", 0) == 1;
			}
			set
			{
				SetSetting("EnableExtendedTasksFunctionality", value ? 1 : 0);
			}
		}

		public string ForcedEmailTrackingGroups => GetSetting("ForcedEmailTrackingGroups", null);

		public decimal GoodsDefaultQuantity => GetDecimal("GoodsDefaultQuantity", 1m);

		/// <summary>
		/// The stored integer is read from the key "CompanyDuplicityCheckEnabled" and cast to the
		/// enum.
		/// </summary>
		public CompanyDuplicityCheckType CompanyDuplicityCheckType => (CompanyDuplicityCheckType)GetInteger("CompanyDuplicityCheckEnabled", 0);

		public bool IsContactDuplicityCheckEnabled
		{
			get
			{
				return GetInteger("ContactDuplicityCheckEnabled", 0) == 1;
			}
			set
			{
				SetBoolean("ContactDuplicityCheckEnabled", value);
			}
		}

		public bool IsOpenFileByDefault => GetInteger("OpenFileByDefault", 0) == 1;

		public int ItemPreviewMaxHeight
		{
			get
			{
				var height = GetInteger("ItemPreviewMaxHeight", 320);
				// Only values from 0 to 320 pass through. Anything else becomes 320, not the
				// nearest bound: 500 gives 320, and -10 also gives 320.
				if (height <= 320 && height >= 0)
				{
					return height;
				}
				return 320;
			}
		}

		public string JournalExportToWordFileName => GetSetting("JournalExportToWordFileName", string.Empty);

		public int JournalLockDay => GetInteger("JournalLockDay", 0);

		public JournalLockInterval JournalLockInterval => (JournalLockInterval)GetInteger("JournalLockInterval", 0);

		public AddressSource LeadsAddressSource => (AddressSource)GetInteger("LeadsAddressSource", 0);

		public AddressType LeadsAddressTypeToCopyFromCustomer => (AddressType)GetInteger("LeadsAddressTypeToCopyFromCustomer", 0);

		public string LeadsCompletedState => GetSetting("LeadsCompletedState", null);

		public string LeadsDeadState => GetSetting("LeadsDeadState", null);

		public string CompletedStateName => GetSetting("CompletedStateName", null);

		public string DeadStateName => GetSetting("DeadStateName", null);

		public string LeadsExportToWordFileName => GetSetting("LeadsExportToWordFileName", string.Empty);

		public string ListOfCustomFieldsWhichValueWillBePreservedOnProductReplacing => GetSetting("ListOfCustomFieldsWhichValueWillBePreservedOnProductReplacing", null);

		public string MaintenanceWindow
		{
			get
			{
				return GetSetting("MaintenanceWindow", "00:00-03:00");
			}
			set
			{
				SetSetting("MaintenanceWindow", value);
			}
		}

		public int MarketingMessageBatch => GetInteger("MarketingMessageBatch", 50);

		public int MarketingMessageBatchInterval => GetInteger("MarketingMessageBatchInterval", 10);

		/// <summary>
		/// Raises the value to at least 1. A stored 0 or -4 gives 1, and 7 gives 7.
		/// </summary>
		public int MaxItemsToExportFromTheSystem => Math.Max(GetInteger("MaxItemsToExportFromTheSystem", 3), 1);

		public bool MergeGoodsInCart
		{
			get => GetInteger("MergeGoodsInCart", 1) == 1;
			set => SetBoolean("MergeGoodsInCart", value);
		}

		/// <summary>
		/// Never returns less than 5. A stored 3 gives 5, and 8 gives 8.
		/// </summary>
		public int MinimumPasswordLength => Math.Max(GetInteger("MinimumPasswordLength", 5), 5);

		public string MoneyS3DefaultCurrency => GetSetting("MoneyS3DefaultCurrency", "CZK");

		public string MyCompanyCity
		{
			get
			{
				return GetSetting("MyCompanyCity", string.Empty);
			}
			set
			{
				SetSetting("MyCompanyCity", value);
			}
		}

		public string MyCompanyID
		{
			get
			{
				return GetSetting("MyCompanyID", string.Empty);
			}
			set
			{
				SetSetting("MyCompanyID", value);
			}
		}

		public string MyCompanyName
		{
			get
			{
				return GetSetting("MyCompanyName", string.Empty);
			}
			set
			{
				SetSetting("MyCompanyName", value);
			}
		}

		public string MyCompanyStreet
		{
			get
			{
				return GetSetting("MyCompanyStreet", string.Empty);
			}
			set
			{
				SetSetting("MyCompanyStreet", value);
			}
		}

		public string MyCompanyState
		{
			get
			{
				return GetSetting("MyCompanyState", string.Empty);
			}
			set
			{
				SetSetting("MyCompanyState", value);
			}
		}

		public string MyCompanyCountry
		{
			get
			{
				return GetSetting("MyCompanyCountry", string.Empty);
			}
			set
			{
				SetSetting("MyCompanyCountry", value);
			}
		}

		public string MyCompanyVAT
		{
			get
			{
				return GetSetting("MyCompanyVAT", string.Empty);
			}
			set
			{
				SetSetting("MyCompanyVAT", value);
			}
		}

		public string MyCompanyIDVAT
		{
			get
			{
				return GetSetting("MyCompanyIDVAT", string.Empty);
			}
			set
			{
				SetSetting("MyCompanyIDVAT", value);
			}
		}

		public string MyCompanyRegister
		{
			get
			{
				return GetSetting("MyCompanyRegister", string.Empty);
			}
			set
			{
				SetSetting("MyCompanyRegister", value);
			}
		}

		public string MyCompanyZIP
		{
			get
			{
				return GetSetting("MyCompanyZIP", string.Empty);
			}
			set
			{
				SetSetting("MyCompanyZIP", value);
			}
		}

		public int NumberOfConcurrentFullSynchronizations
		{
			get
			{
				return GetInteger("NumberOfConcurrentFullSynchronizations", 5);
			}
			set
			{
				SetSetting("NumberOfConcurrentFullSynchronizations", value);
			}
		}

		public int NumberOfDecimalPlaces
		{
			get
			{
				return GetInteger("NumberOfDecimalPlaces", 2);
			}
			set
			{
				SetSetting("NumberOfDecimalPlaces", value);
			}
		}

		public bool NotifyAboutInvoicedInvoiceInPohoda => GetInteger("NotifyAboutInvoicedInvoiceInPohoda", 0) == 1;

		public bool NotifyAboutPaidInvoiceInPohoda => GetInteger("NotifyAboutPaidInvoiceInPohoda", 0) == 1;

		public bool NotifyTeamAboutNewDocumentInProject
		{
			get
			{
				return GetInteger("NotifyTeamAboutNewDocumentInProject", 0) == 1;
			}
			set
			{
				SetBoolean("NotifyTeamAboutNewDocumentInProject", value);
			}
		}


		public bool NotifyTeamAboutNewEmailInProject
		{
			get
			{
				return GetInteger("NotifyTeamAboutNewEmailInProject", 0) == 1;
			}
			set
			{
				SetBoolean("NotifyTeamAboutNewEmailInProject", value);
			}
		}

		public bool NotifyTeamAboutNewJournalInProject
		{
			get
			{
				return GetInteger("NotifyTeamAboutNewJournalInProject", 0) == 1;
			}
			set
			{
				SetBoolean("NotifyTeamAboutNewJournalInProject", value);
			}
		}

		public bool NotifyUsersAboutNewDocumentInCompany
		{
			get
			{
				return GetInteger("NotifyUsersAboutNewDocumentInCompany", 0) == 1;
			}
			set
			{
				SetBoolean("NotifyUsersAboutNewDocumentInCompany", value);
			}
		}

		public bool NotifyUsersAboutNewDocumentInContact
		{
			get
			{
				return GetInteger("NotifyUsersAboutNewDocumentInContact", 0) == 1;
			}
			set
			{
				SetBoolean("NotifyUsersAboutNewDocumentInContact", value);
			}
		}

		public bool NotifyUsersAboutNewDocumentInLead
		{
			get
			{
				return GetInteger("NotifyUsersAboutNewDocumentInLead", 0) == 1;
			}
			set
			{
				SetBoolean("NotifyUsersAboutNewDocumentInLead", value);
			}
		}

		public bool NotifyUsersAboutNewEmailInCompany
		{
			get
			{
				return GetInteger("NotifyUsersAboutNewEmailInCompany", 0) == 1;
			}
			set
			{
				SetBoolean("NotifyUsersAboutNewEmailInCompany", value);
			}
		}

		public bool NotifyUsersAboutNewEmailInContact
		{
			get
			{
				return GetInteger("NotifyUsersAboutNewEmailInContact", 0) == 1;
			}
			set
			{
				SetBoolean("NotifyUsersAboutNewEmailInContact", value);
			}
		}

		public bool NotifyUsersAboutNewEmailInLead
		{
			get
			{
				return GetInteger("NotifyUsersAboutNewEmailInLead", 0) == 1;
			}
			set
			{
				SetBoolean("NotifyUsersAboutNewEmailInLead", value);
			}
		}

		public bool NotifyUsersAboutNewJournalInCompany
		{
			get
			{
				return GetInteger("NotifyUsersAboutNewJournalInCompany", 0) == 1;
			}
			set
			{
				SetBoolean("NotifyUsersAboutNewJournalInCompany", value);
			}
		}

		public bool NotifyUsersAboutNewJournalInContact
		{
			get
			{
				return GetInteger("NotifyUsersAboutNewJournalInContact", 0) == 1;
			}
			set
			{
				SetBoolean("NotifyUsersAboutNewJournalInContact", value);
			}
		}

		public bool NotifyUsersAboutNewJournalInLead
		{
			get
			{
				return GetInteger("NotifyUsersAboutNewJournalInLead", 0) == 1;
			}
			set
			{
				SetBoolean("NotifyUsersAboutNewJournalInLead", value);
			}
		}

		public bool OpenHyperlinkOnDoubleClick => GetInteger("OpenHyperlinkOnDoubleClick", 0) == 1;

		public int PostponeSyncStart => GetInteger("PostponeSyncStart", 3);

		public bool PredefineActiveLeadOrProjectWhenSendingEmail => GetInteger("PredefineActiveLeadOrProjectWhenSendingEmail", 1) == 1;

		public bool PrefillCalendarWithDataFromSuperiorItem
		{
			get
			{
				return GetInteger("PrefillCalendarWithDataFromSuperiorItem", 1) == 1;
			}
			set
			{
				SetBoolean("PrefillCalendarWithDataFromSuperiorItem", value);
			}
		}

		public string PrintEnvelopeFontName => GetSetting("PrintEnvelopeFontName", null);

		/// <summary>
		/// Unset or unparseable returns -1.
		/// </summary>
		public decimal PrintEnvelopeFontSize => GetDecimal("PrintEnvelopeFontSize", -1m);

		public string PrintLabelFontName => GetSetting("PrintLabelFontName", null);

		public decimal PrintLabelFontSize => GetDecimal("PrintLabelFontSize", -1m);

		public string ProjectsExportToWordFileName => GetSetting("ProjectsExportToWordFileName", string.Empty);

		public ProjectsResourcesPlanningType ProjectsResourcesPlanningType => (ProjectsResourcesPlanningType)GetInteger("ProjectsResourcesPlanningType", 0);

		public bool ResetEditValueOnComboBoxWhenDefaultValueIsNull
		{
			get
			{
				return GetInteger("ResetEditValueOnComboBoxWhenDefaultValueIsNull", 1) == 1;
			}
			set
			{
				SetBoolean("ResetEditValueOnComboBoxWhenDefaultValueIsNull", value);
			}
		}

		public bool ShowActionsGroupInHomeRibbon => GetBoolean("ShowActionsGroupInHomeRibbon");

		public bool SynchronizeTaskCategories => GetBoolean("SynchronizeTaskCategories");

		public string SystemHealthNotificationGroup => GetSetting("SystemHealthNotificationGroup", "Administrator");

		public int SystemHealthNotificationInterval => GetInteger("SystemHealthNotificationInterval", 15);

		public bool SumarizeCartsPricesOnLeads => GetInteger("SumarizeCartsPricesOnLeads", 0) == 1;

		public bool SumarizeCartsPricesOnProjects => GetInteger("SumarizeCartsPricesOnProjects", 0) == 1;

		public string TasksNotStartedState => GetSetting("TasksNotStartedState", null);

		public string TasksInProgressState => GetSetting("TasksInProgressState", null);

		public string TasksWaitOnSomeoneElseState => GetSetting("TasksWaitOnSomeoneElseState", null);

		public string TasksDeferredState => GetSetting("TasksDeferredState", null);

		public string TasksCompletedState => GetSetting("TasksCompletedState", null);

		public bool TrackDocumentVersions => GetInteger("TrackDocumentVersions", 0) == 1;

		public bool TrackToAddressesOnly => GetInteger("TrackToAddressesOnly", 0) == 1;

		public bool UseIndividualPriceAsDiscount => GetInteger("UseIndividualPriceAsDiscount", 1) == 1;

		public bool UseSuperiorItemNameAsPrefixForTasks => GetInteger("UseSuperiorItemNameAsPrefixForTasks", 1) == 1;

		public bool UseNewOpenLinkFormat
		{
			get
			{
				return GetInteger("UseNewOpenLinkFormat", 0) == 1;
			}
			set
			{
				SetBoolean("UseNewOpenLinkFormat", value);
			}
		}

		public int UserAccountNumberOfUnsuccessfulAttemptsToEnterPasswordBeforeLock => GetInteger("UserAccountNumberOfUnsuccessfulAttemptsToEnterPasswordBeforeLock", 3);

		public int UserAccountInvalidPasswordLockDuration => GetInteger("UserAccountInvalidPasswordLockDuration", 15);

		public int WorkingDailyFund => GetInteger("WorkingDailyFund", 8);

		public bool EnforcePasswordStrength => GetBoolean("EnforcePasswordStrength", true);

		public string FullNameFormat => GetSetting("FullNameFormat", "[LastName], [FirstName] [MiddleName] [Prefix] [Suffix]");

		/// <summary>
		/// Null or empty falls back to the default. Otherwise Convert.ToInt32 parses the string,
		/// which throws FormatException for non-numeric text such as "abc" and OverflowException
		/// beyond the int range. For example, "12" gives 12.
		/// </summary>
		public int GetInteger(string name, int defaultValue)
		{
			var returnValue = GetSetting(name, null);
			if (string.IsNullOrEmpty(returnValue))
			{
				return defaultValue;
			}
			return Convert.ToInt32(returnValue);
		}

		/// <summary>
		/// Empty falls back to the default, and so does any text that ToNullableDecimal turns into
		/// null, so bad input does not throw here, unlike GetInteger.
		/// </summary>
		public decimal GetDecimal(string name, decimal defaultValue)
		{
			var returnValue = GetSetting(name, null);
			if (string.IsNullOrEmpty(returnValue))
			{
				return defaultValue;
			}
			return returnValue.ToNullableDecimal() ?? defaultValue;
		}

		/// <summary>
		/// The default is mapped to 1 or 0 and passed through GetInteger, so an unset key yields
		/// the default. A stored value is true only when it parses to exactly 1.
		/// </summary>
		public bool GetBoolean(string name, bool defaultValue = false)
		{
			return GetInteger(name, defaultValue ? 1 : 0) == 1;
		}

		/// <summary>
		/// Ensures the cache is current and loaded, looks the name up under the cache lock, and
		/// optionally decrypts. The default is returned both when the name is absent and when the
		/// stored or decrypted value is null.
		/// </summary>
		public string GetSetting(string name, string defaultValue = null, bool decrypt = false)
		{
			LoadSettingsIfRequired();
			string returnValue;
			// Locked because the dictionary is static and shared across threads, and PurgeCache
			// clears it under the same lock.
			lock (Cache)
			{
				if (!Cache.TryGetValue(name, out returnValue))
				{
					returnValue = defaultValue;
				}
			}
			var settingValue = decrypt ? Security.Decrypt(returnValue) : returnValue;
			return settingValue ?? defaultValue;
		}

		/// <summary>
		/// Queries the store directly instead of the cache, fetching only the AvailableValues
		/// column of the row with this name through a bound parameter. Returns null when no row
		/// matches; otherwise it returns the keys of the first row's parsed value list.
		/// </summary>
		public string[] GetListOfAvailableValues(string name)
		{
			var queryParams = new[]{
				new DbQueryParameter("@Name", name)
			};

			var ds = itemStore.SearchItemsIntoDataSet("Name = @Name", "GlobalSettings", queryParams, null, new[] { "AvailableValues" });
			if (!ds.DataSetHasData())
			{
				return null;
			}
			return ds.GetFirstRow().GetString("AvailableValues").GetItemDataList().Keys.ToArray();
		}

		/// <summary>
		/// Metoda slouží ke změně hodnot v GlobalSettings
		/// </summary>
		/// <param name="name">Název nastavení</param>
		/// <param name="value">Nová hodnota</param>
		/// <param name="encrypt">Jestli má být nastavení uloženo šifrovaně</param>
		/// <returns>Vrací true v případě úspěchu jinak false</returns>
		public bool SetSetting(string name, object value, bool encrypt = false)
		{
			// The admin check comes before any lookup, so a non-admin call throws instead of
			// returning false. It also resolves PermissionsManager, which throws when no manager
			// can be obtained.
			if (!PermissionsManager.IsInAdminGroup)
			{
				throw new InvalidOperationException("GlobalSettings can be saved only by user with Administrator privileges");
			}

			// The name is embedded in the filter text with each single quote doubled. For example,
			// a'b becomes 'a''b'.
			var globalSettings = itemStore.SearchItems($"Name = '{name?.Replace("'", "''")}'", "GlobalSettings");
			// Only existing rows are updated. An unknown name logs a warning and returns false,
			// and no row is created.
			if (globalSettings.IsEmpty())
			{
				Logger.LogWarning($"No GlobalSettings item with name '{name}' exists");
				return false;
			}

			var item = globalSettings[0];

			// object.Equals needs both the same type and the same value. A stored string "1"
			// compared with an int 1 is not equal, so that write goes ahead. With encrypt set, the
			// new plain value is compared with the stored encrypted one.
			if (Equals(item[VALUE_COLUMN], value))
			{
				// ak je nova hodnota zhodna s povodnou, tak GS nie je potrebne menit
				// tym padom ani cachovat kvoli tejto zmene.
				return true;
			}

			// For encrypted settings, the value is converted to a string before Security.Encrypt.
			// Otherwise the object is stored as given.
			item[VALUE_COLUMN] = encrypt ? Security.Encrypt(Convert.ToString(value)) : value;
			itemStore.SaveItem(item);

			// Clears this process's cache first, then stamps the shared update time. Because that
			// stamp is taken after the purge, its ticks are equal or later; when later, the next
			// read here sees a newer update and reloads once more.
			PurgeCache();
			ResetGlobalSettingsLastUpdate();

			return true;
		}

		/// <summary>
		/// Stores true as 1 and false as 0, the form that every boolean getter compares against.
		/// </summary>
		public bool SetBoolean(string name, bool value)
		{
			return SetSetting(name, value ? 1 : 0);
		}

		#endregion

		/// <summary>
		/// Runs a staleness check first, then returns early when entries exist. Otherwise it reads
		/// every GlobalSettings row in one query. A null result or one without tables leaves the
		/// cache empty, so callers get defaults.
		/// </summary>
		private void LoadSettingsIfRequired()
		{
			CheckForChangesAndPurgeCache();

			if (IsCacheLoaded)
			{
				return;
			}

			var ds = itemStore.SearchItemsIntoDataSet(null, "GlobalSettings", null, null, null);
			if (ds == null || ds.Tables.Count < 1)
			{
				return;
			}

			lock (Cache)
			{
				// Checked again under the lock because another thread may have filled the cache
				// between the first check and acquiring the lock. Loading twice would make
				// Dictionary.Add throw ArgumentException on the first repeated name.
				if (IsCacheLoaded)
				{
					return;
				}

				for (var i = 0; i < ds.Tables[0].Rows.Count; i++)
				{
					// Dictionary.Add throws if the table holds two rows with the same Name, so
					// names must be unique for loading to succeed.
					Cache.Add(ds.Tables[0].Rows[i].GetString(NAME_COLUMN), ds.Tables[0].Rows[i].GetString(VALUE_COLUMN));
				}
			}
		}

		private void CheckForChangesAndPurgeCache()
		{
			// The cache is cleared only when the stored update time is strictly later than this
			// process's last clear. Equal ticks keep the cache.
			if (_settingsChangesLastUpdate < ApplicationSettings.GlobalSettingsLastUpdate)
			{
				PurgeCache();
			}
		}

		public static void PurgeCache()
		{
			lock (Cache)
			{
				Cache.Clear();
				// The timestamp is recorded inside the lock, so it marks the same instant the
				// dictionary was emptied.
				_settingsChangesLastUpdate = DateTime.Now.Ticks;
			}
		}
		/// <summary>
		/// Static, so code without an instance can also signal that settings changed. Each reader
		/// compares this value with its own last-clear time on its next read.
		/// </summary>
		public static void ResetGlobalSettingsLastUpdate()
		{
			ApplicationSettings.GlobalSettingsLastUpdate = DateTime.Now.Ticks;
		}
	}
}
