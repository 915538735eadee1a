/*
 * Adapts a company record to Pohoda synchronization. It adds mappings for groups, the three
 * address countries and the sale price list, and it hides the normalized phone columns. During
 * import, CheckForDuplicity asks CompaniesHelper whether another company clashes on one field. If
 * one does, it logs the clash, reports it through OnDuplicityFound and returns false to block the
 * record. OnBeforeSaveChangesToItemStore runs the base check, then the company-name rule, and only
 * then links the company to a contact, which it does only when contact import is switched on.
 */
using jalsaRen.Core.Api.Pohoda.Enumerations;
using jalsaRen.Core.Api.Pohoda.Interfaces;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace jalsaRen.Core.Api.Pohoda.Data.OutlookItems
{
    internal class CompaniesOutlookItem : CompaniesAndContactsOutlookItemBase
    {
        /// <summary>
        /// Keys are item field names. Groups is a comma-separated relation to GROUP records matched
        /// by GroupName, and missing groups are created. Country fields map to the CountryCode
        /// enumeration and become null when no value matches. SalePriceGUID looks up SalePrices by
        /// Server_PohodaId and is set to null when nothing is found.
        /// </summary>
        private readonly Dictionary<string, ISynchronizationField> synchronizationFields = new Dictionary<string, ISynchronizationField>()
        {
            { "Groups", new SynchronizationFields.RelationField("Groups", "Groups", "GROUP", "GroupName", ReferencedValueMissingHandlingType.CreateNewValue, ",") },
            { "Address1CountryEn", new SynchronizationFields.EnumerationField("Address1CountryEn", "CountryCode", ReferencedValueMissingHandlingType.AssignNullValue) },
            { "Address2CountryEn", new SynchronizationFields.EnumerationField("Address2CountryEn", "CountryCode", ReferencedValueMissingHandlingType.AssignNullValue) },
            { "Address3CountryEn", new SynchronizationFields.EnumerationField("Address3CountryEn", "CountryCode", ReferencedValueMissingHandlingType.AssignNullValue) },
            { "SalePriceGUID", new SynchronizationFields.ForeignKeyField("SalePriceGUID", "SalePrices", "Server_PohodaId", ReferencedValueMissingHandlingType.AssignNullValue) }
        };
        /// <summary>
        /// The Companies table's phone columns, each turned into its normalized-column name. The
        /// list is built once per instance, and indexing with "Companies" throws
        /// KeyNotFoundException if the helper's map lacks that key.
        /// </summary>
        private readonly string[] companiesIgnoredFields = Enumerable.ToArray(Enumerable.Select(PhoneNumberHelper.GetPhoneColumnsInTables()["Companies"], x => PhoneNumberHelper.GetNormalizedPhoneNumberColumnName(x)));

        /// <summary>
        /// Each constructor passes the fixed table name Companies to the base. This one also takes
        /// an explicit item GUID with the Pohoda source row.
        /// </summary>
        public CompaniesOutlookItem(IClientVersionAwareItemStore itemStore, EnumerationsManager enumerationsManager, Guid itemGuid, PohodaLocalization pohodaLocalization, DataRow sourceData) :
            base(itemStore, enumerationsManager, itemGuid, "Companies", pohodaLocalization, sourceData)
        { }

        public CompaniesOutlookItem(IClientVersionAwareItemStore itemStore, EnumerationsManager enumerationsManager, PohodaLocalization pohodaLocalization, DataRow sourceData) :
            base(itemStore, enumerationsManager, "Companies", pohodaLocalization, sourceData)
        { }

        /// <summary>
        /// Store-only form, with no enumerations manager, localization or source row.
        /// </summary>
        public CompaniesOutlookItem(IClientVersionAwareItemStore itemStore) : base(itemStore, "Companies")
        { }

        public override Dictionary<string, ISynchronizationField> AdditionalSynchronizationFields => synchronizationFields;

        /// <summary>
        /// A new array is built on every access, with the company-specific phone columns first and
        /// the shared commonIgnoredFields after them.
        /// </summary>
        public override string[] IgnoredFields => Enumerable.ToArray(Enumerable.Concat(companiesIgnoredFields, commonIgnoredFields));

        /// <summary>
        /// Returns true when the company may be imported and false when a clash blocks it, which is
        /// the reverse of the helper's answer.
        /// </summary>
        internal override bool CheckForDuplicity(DataRow[] pohodaData)
        {
            CompaniesHelper companiesHelper = new CompaniesHelper(this.itemStore);
            Guid? originatingItemGuid;
            string conflictedFieldName;

            if (!companiesHelper.IsCompanyDuplicate(this, out originatingItemGuid, out conflictedFieldName))
            {
                return true;
            }

            // GetConflictedFieldCaption throws for any name other than IdentificationNumber or
            // VatNumber, so the helper must report one of those two.
            string caption = GetConflictedFieldCaption(conflictedFieldName);
            string value = this.GetString(conflictedFieldName);

            Logger.LogWarning("Company with " + caption + " equal to '" + value +
                "' already exists in the system and cannot be imported due to duplicity check.");

            // The caption and the value are passed as the first and second format arguments to the
            // localized message.
            string message = string.Format(
                GetResourceString("PohodaSynchronizationDuplicatedCompany"),
                caption, value);

            OnDuplicityFound(message, conflictedFieldName, value);

            return false;
        }

        internal override bool OnBeforeSaveChangesToItemStore()
        {
            // The order matters: if the base or the name rule rejects the record, no
            // company-to-contact relation is created.
            if (!base.OnBeforeSaveChangesToItemStore())
            {
                return false;
            }

            if (!IsCompanyValidForImport())
            {
                return false;
            }

            // A missing setting counts as false, so the relation is only built when contact import
            // is explicitly active.
            if (globalSettingsManager.GetBoolean("PohodaImportContactsActive", false))
            {
                CreateCompanyRelationToContact();
            }

            return true;
        }

        /// <summary>
        /// When the global setting is on, every row passes. Otherwise the Pohoda source column
        /// Firma must be non-empty.
        /// </summary>
        private bool IsCompanyValidForImport()
        {
            if (globalSettingsManager.CreateCompanyAndContactWhenOnlyContactNameIsSpecifiedInPohoda)
            {
                return true;
            }

            if (string.IsNullOrEmpty(SourceData.GetString("Firma")))
            {
                return false;
            }

            return true;
        }

        private string GetConflictedFieldCaption(string conflictedFieldName)
        {
            switch (conflictedFieldName)
            {
                case "IdentificationNumber":
                    return "identification number";

                case "VatNumber":
                    return "VAT number";

                default:
                    throw new InvalidOperationException("Unknown conflicted field name");
            }
        }

        /// <summary>
        /// Price change dates are stamped with the local time of synchronization.
        /// </summary>
        protected override DateTime? GetPriceChangedDate(string fieldName)
        {
            // fieldName is not consulted, so every price field changed in one pass gets the same
            // timestamp.
            return DateTime.Now;
        }
    }
}
