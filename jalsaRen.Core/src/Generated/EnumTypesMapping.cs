/*
 * Maps columns of each data area to the name of the enum type their values belong to. The outer
 * key names the area; the inner dictionary maps a column of that area to an enum type name, so
 * Dictionary["Goods"]["VATRate"] gives "VAT". Several columns share one enum: every
 * "...CurrencyEn" column maps to "Currency". The enum name cannot be derived from the column name
 * alone, since "ImportanceEn" maps to "Importance" in most areas but to "TaskImportance" under
 * "Tasks", and "BusyStatus" and "VATRate" carry no "En" suffix.
 */
using System.Collections.Generic;

namespace jalsaRen.Core.Generated
{
    /// <summary>
    /// Declared internal, so only this assembly reads the mapping, and all of it lives in the
    /// static Dictionary field.
    /// </summary>
    internal class EnumTypesMapping
    {
        /// <summary>
        /// Lookups use the default case-sensitive string comparison, so "goods" finds nothing. The
        /// indexer throws KeyNotFoundException for an unknown area or column, while TryGetValue
        /// lets a caller treat a column as not enum-backed. The table is built once when the class
        /// is first used; a repeated key at either level would make that initialization throw.
        /// </summary>
        internal static readonly Dictionary<string, Dictionary<string, string>> Dictionary = new Dictionary<string, Dictionary<string, string>>
        {
            {"Bonuses", new Dictionary<string, string>
            {
                {"TypeEn", "BonusType"},
                {"CurrencyEn", "Currency"}
            }},
            {"Calendar", new Dictionary<string, string>
            {
                {"BusyStatus", "BusyStatus"}
            }},
            {"Carts", new Dictionary<string, string>
            {
                {"TypeEn", "CartType"},
                {"CurrencyEn", "Currency"}
            }},
            {"Companies", new Dictionary<string, string>
            {
                {"TypeEn", "CompanyType"},
                {"Address1CountryEn", "CountryCode"},
                {"Address2CountryEn", "CountryCode"},
                {"Address3CountryEn", "CountryCode"},
                {"ImportanceEn", "Importance"},
                {"FirstContactEn", "FirstContact"}
            }},
            {"Contacts", new Dictionary<string, string>
            {
                {"TypeEn", "ContactType"},
                {"PrefixEn", "PrefixType"},
                {"SuffixEn", "SuffixType"},
                {"ImportanceEn", "Importance"},
                {"BusinessAddressCountryEn", "CountryCode"},
                {"HomeAddressCountryEn", "CountryCode"},
                {"OtherAddressCountryEn", "CountryCode"}
            }},
            {"CurrencyExchangeRates", new Dictionary<string, string>
            {
                {"InputCurrencyEn", "Currency"},
                {"OutputCurrencyEn", "Currency"}
            }},
            {"Documents", new Dictionary<string, string>
            {
                {"DocTypeEn", "DocumentType"},
                {"ImportanceEn", "Importance"}
            }},
            {"Emails", new Dictionary<string, string>
            {
                {"TypeEn", "EmailType"},
                {"ImportanceEn", "Importance"}
            }},
            {"Goals", new Dictionary<string, string>
            {
                {"GoalTypeEn", "GoalType"},
                {"CurrencyEn", "Currency"}
            }},
            {"Goods", new Dictionary<string, string>
            {
                {"TypeEn", "ProductType"},
                {"UnitEn", "Units"},
                {"SaleCurrencyEn", "Currency"},
                {"PurchaseCurrencyEn", "Currency"},
                {"VATRate", "VAT"}
            }},
            {"GoodsInCart", new Dictionary<string, string>
            {
                {"TypeEn", "ProductType"},
                {"VATRate", "VAT"},
                {"UnitEn", "Units"},
                {"SaleCurrencyEn", "Currency"},
                {"PurchaseCurrencyEn", "Currency"}
            }},
            {"IndividualDiscounts", new Dictionary<string, string>
            {
                {"CurrencyEn", "Currency"}
            }},
            {"Journal", new Dictionary<string, string>
            {
                {"TypeEn", "JournalType"},
                {"ImportanceEn", "Importance"}
            }},
            {"Knowledge", new Dictionary<string, string>
            {
                {"TitleEn", "KnowledgeTitle"},
                {"TypeEn", "KnowledgeType"},
                {"LevelEn", "KnowledgeLevel"}
            }},
            {"Leads", new Dictionary<string, string>
            {
                {"CountryEn", "CountryCode"},
                {"CurrencyEn", "Currency"},
                {"TypeEn", "LeadType"},
                {"LeadOriginEn", "LeadOrigin"}
            }},
            {"Marketing", new Dictionary<string, string>
            {
                {"TypeEn", "MarketingType"}
            }},
            {"Projects", new Dictionary<string, string>
            {
                {"TypeEn", "ProjectType"},
                {"CurrencyEn", "Currency"},
                {"PaymentTypeEn", "PaymentType"},
                {"ProjectOriginEn", "ProjectOrigin"}
            }},
            {"Salaries", new Dictionary<string, string>
            {
                {"CurrencyEn", "Currency"},
                {"SalaryTypeEn", "SalaryType"},
                {"WorkLoadEn", "WorkLoad"}
            }},
            {"SalePrices", new Dictionary<string, string>
            {
                {"TypeEn", "SalePriceType"}
            }},
            {"Tasks", new Dictionary<string, string>
            {
                {"TypeEn", "TaskType"},
                {"ImportanceEn", "TaskImportance"}
            }},
            {"Training", new Dictionary<string, string>
            {
                {"TitleEn", "TrainingTitle"},
                {"GradeEn", "TrainingGrade"}
            }},
            {"Users", new Dictionary<string, string>
            {
                {"TypeEn", "UserType"},
                {"PrefixEn", "PrefixType"},
                {"SuffixEn", "SuffixType"},
                {"FamilyStatusEn", "FamilyStatus"},
                {"HomeAddressCountryEn", "CountryCode"},
                {"SalaryDateEn", "SalaryDate"}
            }},
            {"Vacation", new Dictionary<string, string>
            {
                {"TypeEn", "VacationType"}
            }},
            {"WorkReports", new Dictionary<string, string>
            {
                {"WorkReportEn", "WorkReportType"}
            }}
        };
    }
}
