/*
 * Names of the enumeration types used for lookup lists, and a mapping from item folders to the
 * enumeration that classifies their items. GetEnumTypeByFolderName is the single source for that
 * mapping. IsTypesSupportedByFolder is a yes/no view of it. GetItemTypesCollection repeats the
 * same twenty results as a flat list, so adding a folder means editing both the switch and the
 * array. The folder strings match those in CommonSystemFields.GetItemTypeFieldName, which names
 * the column holding the value of that enumeration.
 */
namespace jalsaRen.Core.Constants
{
    public static class EnumTypes
    {
        /// <summary>
        /// Each value equals its field name. Only twenty of these fifty-one names are tied to a
        /// folder below. The rest, such as Currency or BusyStatus, are reachable only by their
        /// constants.
        /// </summary>
        public const string BonusType = "BonusType";
        public const string BusyStatus = "BusyStatus";
        public const string CartType = "CartType";
        public const string CompanyType = "CompanyType";
        public const string ContactType = "ContactType";
        public const string CountryCode = "CountryCode";
        public const string Currency = "Currency";
        public const string CustomFieldCategory = "CustomFieldCategory";
        public const string DayType = "DayType";
        public const string DocumentOfflineState = "DocumentOfflineState";
        public const string DocumentType = "DocumentType";
        public const string EmailCampaignWorkflowStatus = "EmailCampaignWorkflowStatus";
        public const string EmailOfflineState = "EmailOfflineState";
        public const string EmailType = "EmailType";
        public const string FamilyStatus = "FamilyStatus";
        public const string FirstContact = "FirstContact";
        public const string GlobalSettingsCategory = "GlobalSettingsCategory";
        public const string GoalType = "GoalType";
        public const string Importance = "Importance";
        public const string JournalType = "JournalType";
        public const string KnowledgeLevel = "KnowledgeLevel";
        public const string KnowledgeTitle = "KnowledgeTitle";
        public const string KnowledgeType = "KnowledgeType";
        public const string LeadType = "LeadType";
        public const string LeadOrigin = "LeadOrigin";
        public const string MarketingType = "MarketingType";
        public const string PaymentType = "PaymentType";
        public const string PrefixType = "PrefixType";
        public const string ProductType = "ProductType";
        public const string ProjectOrigin = "ProjectOrigin";
        public const string ProjectType = "ProjectType";
        public const string ReportCategory = "ReportCategory";
        public const string ResponseForm = "ResponseForm";
        public const string ResponseType = "ResponseType";
        public const string SalaryDate = "SalaryDate";
        public const string SalaryType = "SalaryType";
        public const string SalePriceType = "SalePriceType";
        public const string SuffixType = "SuffixType";
        public const string TaskImportance = "TaskImportance";
        public const string TasksSnoozePeriod = "TasksSnoozePeriod";
        public const string TaskStatus = "TaskStatus";
        public const string TaskType = "TaskType";
        public const string TrainingGrade = "TrainingGrade";
        public const string TrainingTitle = "TrainingTitle";
        public const string Translations = "Translations";
        public const string Units = "Units";
        public const string UserType = "UserType";
        public const string VacationType = "VacationType";
        public const string VAT = "VAT";
        public const string WorkLoad = "WorkLoad";
        public const string WorkReportType = "WorkReportType";

        /// <summary>
        /// True exactly when the folder has an entry in GetEnumTypeByFolderName. An unknown folder,
        /// an empty string or null all fall to the default branch there and give false.
        /// </summary>
        public static bool IsTypesSupportedByFolder(string folderName)
        {
            return !string.IsNullOrEmpty(GetEnumTypeByFolderName(folderName));
        }

        /// <summary>
        /// Exact, case-sensitive match on the folder name, returning null when nothing matches. Not
        /// every result is named after its folder: "Goods" gives ProductType and "Training" gives
        /// TrainingTitle rather than a ...Type name.
        /// </summary>
        public static string GetEnumTypeByFolderName(string folderName)
        {
            switch (folderName)
            {
                case "Bonuses":
                    return BonusType;
                case "Carts":
                    return CartType;
                case "Companies":
                    return CompanyType;
                case "Contacts":
                    return ContactType;
                case "Documents":
                    return DocumentType;
                case "Emails":
                    return EmailType;
                case "Goals":
                    return GoalType;
                case "Goods":
                    return ProductType;
                case "Journal":
                    return JournalType;
                case "Knowledge":
                    return KnowledgeType;
                case "Leads":
                    return LeadType;
                case "Marketing":
                    return MarketingType;
                case "Projects":
                    return ProjectType;
                case "Salaries":
                    return SalaryType;
                case "SalePrices":
                    return SalePriceType;
                case "Tasks":
                    return TaskType;
                case "Training":
                    return TrainingTitle;
                case "Users":
                    return UserType;
                case "Vacation":
                    return VacationType;
                case "WorkReports":
                    return WorkReportType;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Builds a new array on each call, so callers may change it freely. It holds the twenty
        /// results of the switch above, in the same order, with no duplicates.
        /// </summary>
        public static string[] GetItemTypesCollection()
        {
            return new[]
            {
                BonusType,
                CartType,
                CompanyType,
                ContactType,
                DocumentType,
                EmailType,
                GoalType,
                ProductType,
                JournalType,
                KnowledgeType,
                LeadType,
                MarketingType,
                ProjectType,
                SalaryType,
                SalePriceType,
                TaskType,
                TrainingTitle,
                UserType,
                VacationType,
                WorkReportType,
            };
        }
    }
}
