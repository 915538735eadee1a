/*
 * Names of the global settings as string constants, with no logic of their own. Each value is
 * spelled exactly like its field name. The string is what identifies the setting, so changing a
 * value while keeping the field makes every user of the constant refer to a different setting.
 */
namespace jalsaRen.Core.Constants
{
    public class GlobalSettingsNames
    {
        /// <summary>
        /// Number of days in past for which user can enter work report.
        /// </summary>
        public const string AcceptableBackwardWorkReportDays = "AcceptableBackwardWorkReportDays";
        /// <summary>
        /// The list runs roughly but not strictly alphabetically. EnforcePasswordStrength and
        /// FullNameFormat sit among the Count... names, and the Pohoda contact-creation name sits
        /// among the P entries, so search by name before adding a setting that may already exist.
        /// </summary>
        public const string AddCompanyNameToItemPrefixWhenSuperiorItemIsContact = "AddCompanyNameToItemPrefixWhenSuperiorItemIsContact";
        public const string AddWorkReportsFromLeadsToProjectsCalculations = "AddWorkReportsFromLeadsToProjectsCalculations";
        public const string AdminAppInactiveLogoutTime = "AdminAppInactiveLogoutTime";
        public const string AllowAdministerLocalDatabase = "AllowAdministerLocalDatabase";
        public const string AllowAddRelationsToNonEditableItems = "AllowAddRelationsToNonEditableItems";
        public const string AllowChangeGoodsInCartListPrice = "AllowChangeGoodsInCartListPrice";
        public const string AllowWorkReportForNoneWayCalendar = "AllowWorkReportForNoneWayCalendar";
        public const string AllowJournalForNoneWayCalendar = "AllowJournalForNoneWayCalendar";
        public const string ApplyGeneralDataProtectionRules = "ApplyGeneralDataProtectionRules";
        public const string AutoKeepOfflineBinaryData = "AutoKeepOfflineBinaryData";
        public const string AutoKeepOfflineMyBinaryData = "AutoKeepOfflineMyBinaryData";
        public const string AutomaticallyCreateJournalAfterCallDuration = "AutomaticallyCreateJournalAfterCallDuration";
        public const string AutomaticallySaveExportedWordDocuments = "AutomaticallySaveExportedWordDocuments";
        public const string BackupDirectory = "BackupDirectory";
        public const string BackupRetention = "BackupRetention";
        /// <summary>
        /// The value keeps the spelling "Editation", so lookups must go through the constant rather
        /// than a retyped string.
        /// </summary>
        public const string CartEditationMode = "CartEditationMode";
        /// <summary>
        /// Seven independent settings, one per cart state. Each has its own key, and nothing here
        /// ties them to each other.
        /// </summary>
        public const string CartInvoicedState = "CartInvoicedState";
        public const string CartOrderCanceledState = "CartOrderCanceledState";
        public const string CartOrderInProcessState = "CartOrderInProcessState";
        public const string CartOrderProcessedState = "CartOrderProcessedState";
        public const string CartPaidState = "CartPaidState";
        public const string CartVoidedState = "CartVoidedState";
        public const string CartToBeInvoicedState = "CartToBeInvoicedState";
        public const string CartsExportToWordFileName = "CartsExportToWordFileName";
        public const string CartRefreshLogic = "CartRefreshLogic";
        public const string CategorizationDialogDefaultCategories = "CategorizationDialogDefaultCategories";
        public const string CategorizationDialogEnabled = "CategorizationDialogEnabled";
        public const string ClickToCallScheme = "ClickToCallScheme";
        public const string CompaniesExportToWordFileName = "CompaniesExportToWordFileName";
        public const string CompanyDuplicityCheckEnabled = "CompanyDuplicityCheckEnabled";
        /// <summary>
        /// CompletedStateName and DeadStateName are separate keys from LeadsCompletedState and
        /// LeadsDeadState further down. Reading one does not read the other.
        /// </summary>
        public const string CompletedStateName = "CompletedStateName";
        public const string ContactsAddressSource = "ContactsAddressSource";
        public const string ContactDuplicityCheckEnabled = "ContactDuplicityCheckEnabled";
        public const string ContactNameRegEx = "ContactNameRegEx";
        public const string ContactNameReplaceFormat = "ContactNameReplaceFormat";
        public const string ContactsExportToWordFileName = "ContactsExportToWordFileName";
        public const string ConvertToProject = "ConvertToProject";
        public const string CountEstimatedOtherExpenses = "CountEstimatedOtherExpenses";
        public const string CountEstimatedPeopleExpenses = "CountEstimatedPeopleExpenses";
        public const string CountEstimatedPrice = "CountEstimatedPrice";
        public const string CountPurchasePriceIntoOtherExpenses = "CountPurchasePriceIntoOtherExpenses";
        public const string EnforcePasswordStrength = "EnforcePasswordStrength";
        public const string FullNameFormat = "FullNameFormat";
        public const string CreateCompanyWhileImportingContactFromOutlook = "CreateCompanyWhileImportingContactFromOutlook";
        public const string CreateGeneralRelationWhenDirectionalRelationIsRemoved = "CreateGeneralRelationWhenDirectionalRelationIsRemoved";
        public const string DeadStateName = "DeadStateName";
        public const string DefaultCurrency = "DefaultCurrency";
        public const string DefaultTimeZone = "DefaultTimeZone";
        public const string DefaultLanguage = "DefaultLanguage";
        public const string DefaultPaymentDeadline = "DefaultPaymentDeadline";
        public const string DefaultPaymentType = "DefaultPaymentType";
        public const string DefaultProposalValidityPeriod = "DefaultProposalValidityPeriod";
        public const string DuplicateProjectPrice = "DuplicateProjectPrice";
        public const string EmailsActiveProjectsLeadsFilter = "EmailsActiveProjectsLeadsFilter";
        public const string EmailCampaignAccount = "EmailCampaignAccount";
        public const string EmailCampaignHash = "EmailCampaignHash";
        public const string EmailCampaignResponseTypes = "EmailCampaignResponseTypes";
        public const string EnableDatabaseBackup = "EnableDatabaseBackup";
        public const string EnableExtendedTasksFunctionality = "EnableExtendedTasksFunctionality";
        public const string EnableLeadsSyncIntoMobileDeviceContacts = "EnableLeadsSyncIntoMobileDeviceContacts";
        public const string FillTasksAdditionalInfoIntoOutlookUserProperties = "FillTasksAdditionalInfoIntoOutlookUserProperties";
        public const string ForcedEmailTrackingGroups = "ForcedEmailTrackingGroups";
        public const string GoodsDefaultQuantity = "GoodsDefaultQuantity";
        public const string GoodsDefaultVAT = "GoodsDefaultVAT";
        public const string GoodsDefaultVATIncluded = "GoodsDefaultVATIncluded";
        public const string HoursBoundaryRangeRepresentingColorInUserAvailableResourcesView = "HoursBoundaryRangeRepresentingColorInUserAvailableResourcesView";
        public const string ItemPreviewMaxHeight = "ItemPreviewMaxHeight";
        public const string JournalExportToWordFileName = "JournalExportToWordFileName";
        public const string JournalLockDay = "JournalLockDay";
        public const string JournalLockInterval = "JournalLockInterval";
        public const string LeadDeadlineAlertGroups = "LeadDeadlineAlertGroups";
        public const string LeadsAddressSource = "LeadsAddressSource";
        public const string LeadsAddressTypeToCopyFromCustomer = "LeadsAddressTypeToCopyFromCustomer";
        public const string LeadsCompletedState = "LeadsCompletedState";
        public const string LeadsDeadState = "LeadsDeadState";
        public const string LeadsExportToWordFileName = "LeadsExportToWordFileName";
        public const string ListOfCustomFieldsWhichValueWillBePreservedOnProductReplacing = "ListOfCustomFieldsWhichValueWillBePreservedOnProductReplacing";
        public const string MaintenanceWindow = "MaintenanceWindow";
        public const string MarketingMessageBatch = "MarketingMessageBatch";
        public const string MarketingMessageBatchInterval = "MarketingMessageBatchInterval";
        public const string MaxItemsToExportFromTheSystem = "MaxItemsToExportFromTheSystem";
        public const string MergeGoodsInCart = "MergeGoodsInCart";
        public const string MinimumPasswordLength = "MinimumPasswordLength";
        /// <summary>
        /// Five settings sharing the MoneyS3 prefix. They are grouped only by name.
        /// </summary>
        public const string MoneyS3DefaultCurrency = "MoneyS3DefaultCurrency";
        public const string MoneyS3GoodCodeImportStructure = "MoneyS3GoodCodeImportStructure";
        public const string MoneyS3ImportSalesInvoices = "MoneyS3ImportSalesInvoices";
        public const string MoneyS3ImportPurchaseInvoices = "MoneyS3ImportPurchaseInvoices";
        public const string MoneyS3ToBeInvoicedAccountingCodes = "MoneyS3ToBeInvoicedAccountingCodes";
        /// <summary>
        /// Ten settings describing the own company, from city to ZIP. The order here is not
        /// alphabetical within the group.
        /// </summary>
        public const string MyCompanyCity = "MyCompanyCity";
        public const string MyCompanyID = "MyCompanyID";
        public const string MyCompanyName = "MyCompanyName";
        public const string MyCompanyStreet = "MyCompanyStreet";
        public const string MyCompanyState = "MyCompanyState";
        public const string MyCompanyCountry = "MyCompanyCountry";
        public const string MyCompanyVAT = "MyCompanyVAT";
        public const string MyCompanyIDVAT = "MyCompanyIDVAT";
        public const string MyCompanyRegister = "MyCompanyRegister";
        public const string MyCompanyZIP = "MyCompanyZIP";
        /// <summary>
        /// Seventeen notification switches. Twelve follow a pattern: three
        /// NotifyTeamAboutNew{Document,Email,Journal}InProject names, and nine
        /// NotifyUsersAboutNew{Document,Email,Journal}In{Company,Contact,Lead} names. The other
        /// five are named individually.
        /// </summary>
        public const string NotifyAboutInvoicedInvoiceInPohoda = "NotifyAboutInvoicedInvoiceInPohoda";
        public const string NotifyAboutLeadsDeadline = "NotifyAboutLeadsDeadline";
        public const string NotifyAboutProjectDeadline = "NotifyAboutProjectDeadline";
        public const string NotifyAboutPaidInvoiceInPohoda = "NotifyAboutPaidInvoiceInPohoda";
        public const string NotifyAboutTeamChanged = "NotifyAboutTeamChanged";
        public const string NotifyTeamAboutNewDocumentInProject = "NotifyTeamAboutNewDocumentInProject";
        public const string NotifyTeamAboutNewEmailInProject = "NotifyTeamAboutNewEmailInProject";
        public const string NotifyTeamAboutNewJournalInProject = "NotifyTeamAboutNewJournalInProject";
        public const string NotifyUsersAboutNewDocumentInCompany = "NotifyUsersAboutNewDocumentInCompany";
        public const string NotifyUsersAboutNewDocumentInContact = "NotifyUsersAboutNewDocumentInContact";
        public const string NotifyUsersAboutNewDocumentInLead = "NotifyUsersAboutNewDocumentInLead";
        public const string NotifyUsersAboutNewEmailInCompany = "NotifyUsersAboutNewEmailInCompany";
        public const string NotifyUsersAboutNewEmailInContact = "NotifyUsersAboutNewEmailInContact";
        public const string NotifyUsersAboutNewEmailInLead = "NotifyUsersAboutNewEmailInLead";
        public const string NotifyUsersAboutNewJournalInCompany = "NotifyUsersAboutNewJournalInCompany";
        public const string NotifyUsersAboutNewJournalInContact = "NotifyUsersAboutNewJournalInContact";
        public const string NotifyUsersAboutNewJournalInLead = "NotifyUsersAboutNewJournalInLead";
        public const string NumberOfConcurrentFullSynchronizations = "NumberOfConcurrentFullSynchronizations";
        public const string NumberOfDecimalPlaces = "NumberOfDecimalPlaces";
        public const string OpenHyperlinkOnDoubleClick = "OpenHyperlinkOnDoubleClick";
        public const string OpenFileByDefault = "OpenFileByDefault";
        public const string PostponeSyncStart = "PostponeSyncStart";
        public const string CreateCompanyAndContactWhenOnlyContactNameIsSpecifiedInPohoda = "CreateCompanyAndContactWhenOnlyContactNameIsSpecifiedInPohoda";
        public const string PredefineActiveLeadOrProjectWhenSendingEmail = "PredefineActiveLeadOrProjectWhenSendingEmail";
        public const string PrefillCalendarWithDataFromSuperiorItem = "PrefillCalendarWithDataFromSuperiorItem";
        /// <summary>
        /// Two name/size pairs, one for envelopes and one for labels.
        /// </summary>
        public const string PrintEnvelopeFontName = "PrintEnvelopeFontName";
        public const string PrintEnvelopeFontSize = "PrintEnvelopeFontSize";
        public const string PrintLabelFontName = "PrintLabelFontName";
        public const string PrintLabelFontSize = "PrintLabelFontSize";
        public const string ProjectDeadlineAlert = "ProjectDeadlineAlert";
        public const string ProjectDeadlineAlertInterval = "ProjectDeadlineAlertInterval";
        public const string ProjectsExportToWordFileName = "ProjectsExportToWordFileName";
        public const string ProjectsResourcesPlanningType = "ProjectsResourcesPlanningType";
        public const string ResetEditValueOnComboBoxWhenDefaultValueIsNull = "ResetEditValueOnComboBoxWhenDefaultValueIsNull";
        public const string ShowActionsGroupInHomeRibbon = "ShowActionsGroupInHomeRibbon";
        public const string SynchronizeTaskCategories = "SynchronizeTaskCategories";
        /// <summary>
        /// The "Sumarize" spelling is part of these three values, so it must be matched exactly.
        /// </summary>
        public const string SumarizeCartsPricesOnLeads = "SumarizeCartsPricesOnLeads";
        public const string SumarizeCartsPricesOnProjects = "SumarizeCartsPricesOnProjects";
        public const string SumarizePeopleExpensesOnProjects = "SumarizePeopleExpensesOnProjects";
        public const string SystemHealthNotificationInterval = "SystemHealthNotificationInterval";
        public const string SystemHealthNotificationGroup = "SystemHealthNotificationGroup";
        /// <summary>
        /// Five separate settings, one per task state name.
        /// </summary>
        public const string TasksNotStartedState = "TasksNotStartedState";
        public const string TasksInProgressState = "TasksInProgressState";
        public const string TasksWaitOnSomeoneElseState = "TasksWaitOnSomeoneElseState";
        public const string TasksDeferredState = "TasksDeferredState";
        public const string TasksCompletedState = "TasksCompletedState";
        public const string TrackDocumentVersions = "TrackDocumentVersions";
        public const string TrackToAddressesOnly = "TrackToAddressesOnly";
        public const string UseIndividualPriceAsDiscount = "UseIndividualPriceAsDiscount";
        public const string UseSuperiorItemNameAsPrefixForTasks = "UseSuperiorItemNameAsPrefixForTasks";
        public const string UseNewOpenLinkFormat = "UseNewOpenLinkFormat";
        /// <summary>
        /// The attempt count and the lock duration are two separate settings.
        /// </summary>
        public const string UserAccountNumberOfUnsuccessfulAttemptsToEnterPasswordBeforeLock = "UserAccountNumberOfUnsuccessfulAttemptsToEnterPasswordBeforeLock";
        public const string UserAccountInvalidPasswordLockDuration = "UserAccountInvalidPasswordLockDuration";
        public const string WebServiceCallTimeout = "WebServiceCallTimeout";
        public const string WorkingDailyFund = "WorkingDailyFund";
    }
}
