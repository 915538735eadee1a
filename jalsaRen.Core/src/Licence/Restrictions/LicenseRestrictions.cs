using System;
using System.Collections.Generic;
using jalsaRen.Core.Licence.Enumerations;
using jalsaRen.Core.jalsaRenWS;

namespace jalsaRen.Core.Licence.Restrictions
{
    /// <summary>
    /// Contains information about licensed features and their restrictions. 
    /// </summary>
    public static class LicenseRestrictions
    {
        /// <summary>
        /// Gets the restricted functionalities by the license.
        /// </summary>
        /// <param name="myFeaturesAndEditions">Features and editions of the license</param>
        /// <returns>Restricted functionalities and their restrictions</returns>
        public static IEnumerable<KeyValuePair<Functionality, LicenseRestriction>> GetAllRestrictedFunctionalities(IReadOnlyDictionary<Feature, Edition> myFeaturesAndEditions)
        {
            // The returned sequence is lazy, and an argument error surfaces only when it is
            // enumerated.
            return GetAllRestricted(myFeaturesAndEditions, _functionalityRestrictions);
        }

        /// <summary>
        /// Gets the restricted modules by the license.
        /// </summary>
        /// <param name="myFeaturesAndEditions">Features and editions of the license</param>
        /// <returns>Restricted modules and their restrictions</returns>
        public static IEnumerable<KeyValuePair<string, LicenseRestriction>> GetAllRestrictedModules(IReadOnlyDictionary<Feature, Edition> myFeaturesAndEditions)
        {
            // The returned sequence is lazy, and an argument error surfaces only when it is
            // enumerated.
            return GetAllRestricted(myFeaturesAndEditions, _moduleRestrictions);
        }

        /// <summary>
        /// Gets the restricted global settings by the license.
        /// </summary>
        /// <param name="myFeaturesAndEditions">Features and editions of the license</param>
        /// <returns>Restricted global settings and their restrictions</returns>
        public static IEnumerable<KeyValuePair<string, LicenseRestriction>> GetAllRestrictedGlobalSettings(IReadOnlyDictionary<Feature, Edition> myFeaturesAndEditions)
        {
            // The returned sequence is lazy, and an argument error surfaces only when it is
            // enumerated.
            return GetAllRestricted(myFeaturesAndEditions, _globalSettingsRestrictions);
        }

        /// <summary>
        /// Checks if the given module (folder) is restricted within the given license.
        /// </summary>
        /// <param name="myFeaturesAndEditions">Features and editions of the license</param>
        /// <param name="folderName">Name of the module (<see cref="jalsaRenWorkGroup.FolderName"/>)</param>
        /// <param name="restriction">Restriction if the module is restricted by the given license</param>
        /// <returns><c>true</c> if the module is restricted by the given license. When <c>false</c>, given restriction is not defined.
        /// When <c>true</c>, given restriction is the restriction within the given license.</returns>
        public static bool IsModuleRestrictedByLicense(IReadOnlyDictionary<Feature, Edition> myFeaturesAndEditions, string folderName, out LicenseRestriction restriction)
        {
            // Empty names are rejected here because they could never match a module key. The
            // generic check does not do this.
            if (string.IsNullOrEmpty(folderName)) throw new ArgumentException("'folderName' cannot be null or empty.", nameof(folderName));

            return IsRestricted(myFeaturesAndEditions, _moduleRestrictions, folderName, out restriction);
        }

        /// <summary>
        /// Checks if the given functionality is restricted within the given license.
        /// </summary>
        /// <param name="myFeaturesAndEditions">Features and editions of the license</param>
        /// <param name="functionality">A functionality</param>
        /// <param name="restriction">Restriction if the functionality is restricted by the given license</param>
        /// <returns><c>true</c> if the functionality is restricted by the given license. When <c>false</c>, given restriction is not defined.
        /// When <c>true</c>, given restriction is the restriction within the given license.</returns>
        public static bool IsFunctionalityRestrictedByLicense(IReadOnlyDictionary<Feature, Edition> myFeaturesAndEditions, Functionality functionality, out LicenseRestriction restriction)
        {
            // No argument check is needed because Functionality is an enum and cannot be null. An
            // undefined value simply finds no entry and returns false.
            return IsRestricted(myFeaturesAndEditions, _functionalityRestrictions, functionality, out restriction);
        }

        /// <summary>
        /// Checks if the given global setting is restricted within the given license.
        /// </summary>
        /// <param name="myFeaturesAndEditions">Features and editions of the license</param>
        /// <param name="globalSettingName">Global setting</param>
        /// <param name="restriction">Restriction if the global setting is restricted by the given license</param>
        /// <returns><c>true</c> if the global setting is restricted by the given license. When <c>false</c>, given restriction is not defined.
        /// When <c>true</c>, given restriction is the restriction within the given license.</returns>
        public static bool IsGlobalSettingRestrictedByLicense(IReadOnlyDictionary<Feature, Edition> myFeaturesAndEditions, string globalSettingName, out LicenseRestriction restriction)
        {
            // Empty names are rejected for the same reason as module names, before the shared
            // lookup.
            if (String.IsNullOrEmpty(globalSettingName)) throw new ArgumentException("'globalSettingName' cannot be null or empty.", nameof(globalSettingName));

            return IsRestricted(myFeaturesAndEditions, _globalSettingsRestrictions, globalSettingName, out restriction);
        }

        /// <summary>
        /// The table is keyed by module folder name and compared with the default ordinal string
        /// comparer, so lookups are case-sensitive. A duplicate key in any of these initializers
        /// throws while the static fields are set up, which makes every member of this class
        /// unusable.
        /// </summary>
        private static readonly IReadOnlyDictionary<string, ILicenseRestrictionPlaceholder> _moduleRestrictions = new Dictionary<string, ILicenseRestrictionPlaceholder>
        {
            // CONTACTS&COMAPNIES + SALES
            { "Calendar", CreateRestriction(Feature.ContactsAndCompanies, Edition.Free) },
            { "Companies", CreateRestriction(Feature.ContactsAndCompanies, Edition.Free) },
            { "Contacts", CreateRestriction(Feature.ContactsAndCompanies, Edition.Free) },
            { "Documents", CreateRestriction(Feature.ContactsAndCompanies, Edition.Free) },
            { "Emails", CreateRestriction(Feature.ContactsAndCompanies, Edition.Free) },
            { "Journal", CreateRestriction(Feature.ContactsAndCompanies, Edition.Free) },
            { "Tasks", CreateRestriction(Feature.ContactsAndCompanies, Edition.Free) },

            // SALES
            { "Carts", CreateRestriction(Feature.Sales, Edition.Free) },
            { "GoodsInCart", CreateRestriction(Feature.Sales, Edition.Free) },
            { "Goods", CreateRestriction(Feature.Sales, Edition.Basic) },
            { "GoodsInSet", CreateRestriction(Feature.Sales, Edition.Basic) },
            { "IndividualDiscounts", CreateRestriction(Feature.Sales, Edition.Basic) },
            { "Leads", CreateRestriction(Feature.Sales, Edition.Free) },
            { "SalePrices", CreateRestriction(Feature.Sales, Edition.Professional) },
            { "Goals", CreateRestriction(Feature.Sales, Edition.Enterprise) },

            // PROJECTS
            { "Projects", CreateRestriction(Feature.Projects, Edition.Free) },
            { "TeamRoles", CreateRestriction(Feature.Projects, Edition.Basic) },
            { "WorkReports", CreateRestriction(Feature.Projects, Edition.Professional) },
            { "Salaries", CreateRestriction(Feature.Projects, Edition.Enterprise) },
            { "Bonuses", CreateRestriction(Feature.Projects, Edition.Enterprise) },

            //MARKETING
            { "Marketing", CreateRestriction(Feature.Marketing, Edition.Free) },
            { "MarketingList", CreateRestriction(Feature.Marketing, Edition.Free) },
            { "MarketingListSources", CreateRestriction(Feature.Marketing, Edition.Free) },
            { "ProjectAssignments", CreateRestriction(Feature.Projects, Edition.Enterprise) },
            { "WorkCommitments", CreateRestriction(Feature.Projects, Edition.Enterprise) }
        };

        /// <summary>
        /// Functionality entries either carry a fixed minimum edition through CreateRestriction or
        /// per-tier limits through leveled placeholders. A Functionality with no entry here is
        /// never reported as restricted.
        /// </summary>
        private static readonly IReadOnlyDictionary<Functionality, ILicenseRestrictionPlaceholder> _functionalityRestrictions = new Dictionary<Functionality, ILicenseRestrictionPlaceholder>
        {
            // CONTACTS & COMPANIES
            { Functionality.ContactsAutomaticSynchronizationWithOutlook, CreateRestriction(Feature.ContactsAndCompanies, Edition.Professional) },
            { Functionality.ContactsSynchronizationWithAndroid, CreateRestriction(Feature.ContactsAndCompanies, Edition.Basic) },
            { Functionality.WordAddin, CreateRestriction(Feature.ContactsAndCompanies, Edition.Enterprise) },
            { Functionality.ExcelAddin, CreateRestriction(Feature.ContactsAndCompanies, Edition.Enterprise) },

            // TASKS
            { Functionality.TasksReminders, CreateRestriction(Feature.ContactsAndCompanies, Edition.Basic) },
            { Functionality.TasksRecurrentTasks, CreateRestriction(Feature.ContactsAndCompanies, Edition.Professional) },
            { Functionality.TasksSubtasks, CreateRestriction(Feature.ContactsAndCompanies, Edition.Enterprise) },
            { Functionality.TasksAutomaticSynchronizationWithOutlook, CreateRestriction(Feature.ContactsAndCompanies, Edition.Enterprise) },
            { Functionality.CalendarSynchronizationWithOutlook, CreateLeveledRestriction(limit3: 5, limit2: 3, limit1: 1) },

            //EMAILS
            { Functionality.EmailsManualTracking, CreateRestriction(Feature.ContactsAndCompanies, Edition.Free) },
            { Functionality.EmailsAutomaticTracking, CreateRestriction(Feature.ContactsAndCompanies, Edition.Professional) },
            { Functionality.ConvertEmailToContact, CreateRestriction(Feature.ContactsAndCompanies, Edition.Free) },
            { Functionality.ConvertEmailToDeal, CreateRestriction(Feature.Sales, Edition.Free) },
            { Functionality.ConvertEmailToProject, CreateRestriction(Feature.Projects, Edition.Free) },
            { Functionality.ConvertEmailToTask, CreateRestriction(Feature.ContactsAndCompanies, Edition.Free) },

            // INTEGRATIONS
            { Functionality.ConvertLeadToProject, CreateRestriction(Feature.Projects, Edition.Basic) },
            { Functionality.GravatarIntegration, CreateRestriction(Feature.ContactsAndCompanies, Edition.Free) },
            { Functionality.LogoboxIntegration, CreateRestriction(Feature.ContactsAndCompanies, Edition.Basic) },
            { Functionality.CompaniesBussinesRegisterApiIntegration, CreateRestriction(Feature.ContactsAndCompanies, Edition.Basic) },

            // APPS
            { Functionality.DuplicityChecker, CreateRestriction(Feature.ContactsAndCompanies, Edition.Professional) },
            { Functionality.NextStepAndLastActivityCustomization, CreateRestriction(Feature.ContactsAndCompanies, Edition.Professional) },

            // PROJECTS
            { Functionality.SubProjects, CreateRestriction(Feature.Projects, Edition.Professional) },
            { Functionality.ResourceAndPlanning, CreateRestriction(Feature.Projects, Edition.Enterprise) },

            // MARKETING
            { Functionality.ProfessionalEmailCampaigns, CreateRestriction(Feature.Marketing, Edition.Free) },
            { Functionality.ProfessionalEmailCampaignsAdvancedStatistics, CreateRestriction(Feature.Marketing, Edition.Basic) },
            { Functionality.WordEmailMerge, CreateRestriction(Feature.Marketing, Edition.Basic) },
            { Functionality.PrintLabels, CreateRestriction(Feature.Marketing, Edition.Basic) },
            { Functionality.PrintEnvelopes, CreateRestriction(Feature.Marketing, Edition.Basic) },

            // AP CUSTOMIZATION
            { Functionality.UserViews, CreateLeveledRestriction(limit3: 5, limit2: 3, limit1: 1) },
            { Functionality.SharedUserViews, CreateLeveledRestriction(limit3: 5) },
            { Functionality.GridRowSummary, CreateRestriction(Feature.ContactsAndCompanies, Edition.Basic) },
            { Functionality.GridConditionalFormating, CreateRestriction(Feature.ContactsAndCompanies, Edition.Professional) },
            { Functionality.MultipleCurrencies, CreateLeveledRestriction(limit3: 5, limit2: 1, limit1: 1) },
            { Functionality.HistoryTracking, CreateRestriction(Feature.ContactsAndCompanies, Edition.Professional) },
            { Functionality.PrivateItems, CreateRestriction(Feature.ContactsAndCompanies, Edition.Enterprise) },
            { Functionality.ItemTypes, CreateLeveledRestriction(limit3: 5, limit2: 3, limit1: 1) },
            { Functionality.FormLayoutCustomization, CreateLeveledRestriction(limit3: 5, limit2: 3, limit1: 1) },
            { Functionality.WorkflowBasicDefinitions, CreateLeveledRestriction(limit3: 5, limit2: 3, limit1: 1) },
            { Functionality.WorkflowAdvancedDefinitions, CreateLeveledRestriction(5) },
            { Functionality.WorkflowAdvancedDefinitionsRules, CreateRestriction(Feature.ContactsAndCompanies, Edition.Professional) },
            { Functionality.WorkflowAdvancedDefinitionsActions, CreateRestriction(Feature.ContactsAndCompanies, Edition.Professional) },
            { Functionality.WorkflowGroupLevelActions, CreateRestriction(Feature.ContactsAndCompanies, Edition.Enterprise) },
            { Functionality.CustomFields, CreateLeveledRestriction(50, 30, 10) },
            { Functionality.ImportantFields, CreateLeveledRestriction(limit3: 5, limit2: 3) },
            { Functionality.MandatoryFields, CreateLeveledRestriction(limit3: 5, limit2: 3) },
            { Functionality.UniqueFields, CreateRestriction(Feature.ContactsAndCompanies, Edition.Enterprise) },
            { Functionality.ReadOnlyFields, CreateRestriction(Feature.ContactsAndCompanies, Edition.Enterprise) },
            { Functionality.TransformationCustomTemplates, CreateRestriction(Feature.ContactsAndCompanies, Edition.Professional) },
            { Functionality.UserRoles, new LeveledLicenseRestrictionPlaceholder(Feature.ContactsAndCompanies, edition =>
            {
                // This entry is written out by hand instead of using CreateLeveledRestriction,
                // because Basic needs isTotallyForbidden false with limit 0.
                // CreateLevelRestrictionLimitting would produce that from limit2 = 0, but here
                // Free keeps the isTotallyForbidden true form.
                switch (edition)
                {
                    case Edition.Free: return new LeveledLicenseRestrictionPlaceholder.Limitting(isTotallyForbidden: true, limit: 0);
                    case Edition.Basic: return new LeveledLicenseRestrictionPlaceholder.Limitting(isTotallyForbidden: false, limit: 0);
                    case Edition.Professional:
                    case Edition.Enterprise: return null;
                    // Any Edition value outside the four known tiers throws when the placeholder
                    // evaluates this lambda, not when the table is built.
                    default: throw new ArgumentOutOfRangeException(nameof(edition), $"Unsupported edition '{edition}'.");
                }
            }) },
            { Functionality.ModulePermissions, new LeveledLicenseRestrictionPlaceholder(Feature.ContactsAndCompanies, edition =>
            {
                // This has the same per-tier shape as UserRoles. Keep the two entries in step if
                // the tier rules change.
                switch (edition)
                {
                    case Edition.Free: return new LeveledLicenseRestrictionPlaceholder.Limitting(isTotallyForbidden: true, limit: 0);
                    case Edition.Basic: return new LeveledLicenseRestrictionPlaceholder.Limitting(isTotallyForbidden: false, limit: 0);
                    case Edition.Professional:
                    case Edition.Enterprise: return null;
                    default: throw new ArgumentOutOfRangeException(nameof(edition), $"Unsupported edition '{edition}'.");
                }
            }) },
            { Functionality.ColumnPermissions, CreateRestriction(Feature.ContactsAndCompanies, Edition.Enterprise) },
            { Functionality.LegacyAdministration, CreateRestriction(Feature.ContactsAndCompanies, Edition.Professional) },
            { Functionality.API, CreateRestriction(Feature.ContactsAndCompanies, Edition.Professional) },
            { Functionality.Gate, CreateRestriction(Feature.ContactsAndCompanies, Edition.Enterprise) },
            { Functionality.ThreeCXIntegration, CreateRestriction(Feature.ContactsAndCompanies, Edition.Enterprise) },
            { Functionality.TapiIntegration, CreateRestriction(Feature.ContactsAndCompanies, Edition.Enterprise) },
            { Functionality.PohodaIntegration, CreateRestriction(Feature.ContactsAndCompanies, Edition.Professional) },
            { Functionality.PohodaSynchronizationIntervalCustomization, CreateLeveledRestriction(1) },
            { Functionality.PohodaSynchronizationFieldMappingCustomization, CreateRestriction(Feature.ContactsAndCompanies, Edition.Enterprise) },
            { Functionality.QuickBooksIntegration, CreateRestriction(Feature.ContactsAndCompanies, Edition.Professional) },
            { Functionality.SaveBinaryDataOnDisk, CreateRestriction(Feature.ContactsAndCompanies, Edition.Enterprise) },
            { Functionality.ActiveDirectoryLogin, CreateRestriction(Feature.ContactsAndCompanies, Edition.Enterprise) },
            { Functionality.CallerIdentificationOnApple, CreateRestriction(Feature.ContactsAndCompanies, Edition.Basic) },
            { Functionality.ContactsIntegrationOnAndroid, CreateRestriction(Feature.ContactsAndCompanies, Edition.Basic) },
        };

        /// <summary>
        /// Global settings are keyed by setting name with case-sensitive, ordinal matching. A name
        /// with no entry here is never restricted.
        /// </summary>
        private static readonly IReadOnlyDictionary<string, ILicenseRestrictionPlaceholder> _globalSettingsRestrictions = new Dictionary<string, ILicenseRestrictionPlaceholder>
        {
            // CONTACTS & COMAPNIES + SALES
            { "TrackDocumentVersions", CreateRestriction(Feature.ContactsAndCompanies, Edition.Enterprise) },
           
            { "ForcedEmailTrackingGroups", CreateRestriction(Feature.ContactsAndCompanies, Edition.Enterprise) },

            // SALES
            { "NotifyAboutLeadsDeadline", CreateRestriction(Feature.Sales, Edition.Professional) },
            { "LeadDeadlineAlertGroups", CreateRestriction(Feature.Sales, Edition.Professional) },

            // PROJECTS
            { "ProjectDeadlineAlertInterval", CreateRestriction(Feature.Projects, Edition.Professional) },
            { "ProjectDeadlineAlert", CreateRestriction(Feature.Projects, Edition.Professional) },

            { "SumarizeCartsPricesOnLeads", CreateRestriction(Feature.Sales, Edition.Enterprise) },
            { "EnableLeadsSyncIntoMobileDeviceContacts", CreateRestriction(Feature.Sales, Edition.Basic) },

            { "GoodsDefaultQuantity", CreateRestriction(Feature.Sales, Edition.Basic) },
            { "GoodsDefaultVATIncluded", CreateRestriction(Feature.Sales, Edition.Basic) },

            { "NotifyAboutProjectDeadline", CreateRestriction(Feature.Projects, Edition.Professional) },
            { "SumarizeCartsPricesOnProjects", CreateRestriction(Feature.Projects, Edition.Enterprise) },
            { "SumarizePeopleExpensesOnProjects", CreateRestriction(Feature.Projects, Edition.Enterprise) },
            { "CountEstimatedPrice", CreateRestriction(Feature.Projects, Edition.Basic) },
            { "CountEstimatedPeopleExpenses", CreateRestriction(Feature.Projects, Edition.Basic) },
            { "CountEstimatedOtherExpenses", CreateRestriction(Feature.Projects, Edition.Basic) },
            { "NotifyAboutTeamChanged", CreateRestriction(Feature.Projects, Edition.Basic) },
            { "CountPurchasePriceIntoOtherExpenses", CreateRestriction(Feature.Sales, Edition.Professional) },
            { "AddWorkReportsFromLeadsToProjectsCalculations", CreateRestriction(Feature.Projects, Edition.Enterprise) },
            { "EmailCampaignResponseTypes", CreateRestriction(Feature.Marketing, Edition.Basic) },
            { "MarketingMessageBatch", CreateRestriction(Feature.Marketing, Edition.Basic) },
            { "MarketingMessageBatchInterval", CreateRestriction(Feature.Marketing, Edition.Basic) }
        };

        /// <summary>
        /// Check if there is a given restriction in the given dictionary within given licensing and its editions (free, basic, professional and enterprise).
        /// </summary>
        /// <typeparam name="TKey">Type of the key</typeparam>
        /// <param name="myFeaturesAndEditions">Features and editions of the license</param>
        /// <param name="dictionary">Restrictions.</param>
        /// <param name="key">Key of the restriction to check.</param>
        /// <param name="restriction">Returns the corresponding restriction if module, functionality or global setting is restricted by the given license.</param>
        /// <returns><c>true</c> if the module, functionality or global setting is restricted in the specific license and edition. Otherwise <c>false</c>.</returns>
        private static bool IsRestricted<TKey>(IReadOnlyDictionary<Feature, Edition> myFeaturesAndEditions, IReadOnlyDictionary<TKey, ILicenseRestrictionPlaceholder> dictionary, TKey key,
                out LicenseRestriction restriction)
        {
            // The licence map is checked before the lookup, so a null map fails even for keys that
            // have no restriction.
            if (myFeaturesAndEditions == null) throw new ArgumentNullException(nameof(myFeaturesAndEditions));
            if (dictionary == null) throw new ArgumentNullException(nameof(dictionary));

            // A key with no entry counts as unrestricted. restriction is then left at its default
            // and must not be read when false is returned.
            if (!dictionary.TryGetValue(key, out ILicenseRestrictionPlaceholder licenseRestriction))
            {
                restriction = default(LicenseRestriction);
                return false;
            }

            // The placeholder alone decides, from the licence's editions, whether the item is
            // locked and what restriction to report.
            return licenseRestriction.IsRestricted(myFeaturesAndEditions, out restriction);
        }

        /// <summary>
        /// This method is a lazy iterator. Nothing runs, including the null checks in IsRestricted,
        /// until the result is enumerated. The checks run again on every enumeration and only when
        /// the dictionary has at least one entry. Results follow the dictionary's enumeration
        /// order, which callers should not depend on.
        /// </summary>
        private static IEnumerable<KeyValuePair<TKey, LicenseRestriction>> GetAllRestricted<TKey>(IReadOnlyDictionary<Feature, Edition> myFeaturesAndEditions, IReadOnlyDictionary<TKey, ILicenseRestrictionPlaceholder> dictionary)
        {
            foreach (var keyAndRestrictionPlaceholder in dictionary)
            {
                // The key is looked up again even though the placeholder is already at hand. This
                // routes every item through the same null checks and the same false-on-missing
                // rule as the single-item checks.
                if (IsRestricted(myFeaturesAndEditions, dictionary, keyAndRestrictionPlaceholder.Key, out LicenseRestriction restriction))
                {
                    yield return new KeyValuePair<TKey, LicenseRestriction>(keyAndRestrictionPlaceholder.Key, restriction);
                }
            }
        }

        /// <summary>
        /// Builds a single minimum-edition rule. The third argument is null because a plain edition
        /// gate carries no usage limit.
        /// </summary>
        private static SingleLicenseRestrictionPlaceholder CreateRestriction(Feature feature, Edition edition)
        {
            return new SingleLicenseRestrictionPlaceholder(new LicenseRestriction(feature, edition, null));
        }

        /// <summary>
        /// Builds a tiered limit table for one feature, Contacts &amp; Companies unless another is
        /// passed. limit3 applies to Professional, limit2 to Basic and limit1 to Free. Enterprise
        /// always gets null. For example, CreateLeveledRestriction(50, 30, 10) gives Free 10, Basic
        /// 30 and Professional 50. CreateLeveledRestriction(limit3: 5) gives Professional 5, while
        /// Free and Basic take the null-limit form.
        /// </summary>
        private static LeveledLicenseRestrictionPlaceholder CreateLeveledRestriction(int limit3, int? limit2 = null, int? limit1 = null, Feature feature = Feature.ContactsAndCompanies)
        {
            return new LeveledLicenseRestrictionPlaceholder(feature, edition =>
            {
                switch (edition)
                {
                    case Edition.Free: return CreateLevelRestrictionLimitting(limit1);
                    case Edition.Basic: return CreateLevelRestrictionLimitting(limit2);
                    case Edition.Professional: return CreateLevelRestrictionLimitting(limit3);
                    case Edition.Enterprise: return null;
                    // Any Edition value outside the four known tiers throws here, during
                    // evaluation, so a new tier must be added to this switch and to the
                    // hand-written switches above.
                    default: throw new ArgumentOutOfRangeException(nameof(edition), $"Unsupported edition '{edition}'.");
                }
            });
        }

        /// <summary>
        /// A null limit becomes isTotallyForbidden true with limit 0, and a set limit becomes isTotallyForbidden
        /// false with that value. Callers must not rely on a limit of 0 alone, because it appears
        /// in both forms.
        /// </summary>
        internal static LeveledLicenseRestrictionPlaceholder.Limitting CreateLevelRestrictionLimitting(int? limit)
        {
            if (limit == null)
                return new LeveledLicenseRestrictionPlaceholder.Limitting(isTotallyForbidden: true, limit: 0);
            return new LeveledLicenseRestrictionPlaceholder.Limitting(isTotallyForbidden: false, limit: limit.Value);
        }
    }
}
