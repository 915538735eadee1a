/*
 * Finds companies that clash with a given company on identification number or VAT number, ignoring
 * spaces on both sides and skipping removed items. Whether the check runs depends on a global
 * setting and on the licence. A client store with a user licence uses that licence, and any other
 * store uses the globally loaded licence. The helper also looks up non-removed companies by email
 * address and reads a single company's email. Every query goes through the item store passed to
 * the constructor.
 */
using jalsaRen.Core.Enums;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Licence.Enumerations;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace jalsaRen.Core.Data.Helpers
{
    public class CompaniesHelper
    {
        private readonly IItemStore itemStore;

        public CompaniesHelper(IItemStore itemStore)
        {
            if (itemStore == null)
                throw new ArgumentNullException(nameof(itemStore));

            this.itemStore = itemStore;
        }

        /// <summary>
        /// Same check as the overload below, with the name of the conflicting field discarded.
        /// </summary>
        public bool IsCompanyDuplicate(OutlookItem company, out Guid? conflictedItemGuid)
            => IsCompanyDuplicate(company, out conflictedItemGuid, out _);

        public bool IsCompanyDuplicate(OutlookItem company, out Guid? conflictedItemGuid, out string conflictedFieldName)
        {
            // Both outputs are set to null first, so every early return of false leaves them null.
            // On such a return the caller gets no field name either.
            conflictedItemGuid = null;
            conflictedFieldName = null;
            // The check type is read from global settings on every call, so a changed setting
            // takes effect at once.
            CompanyDuplicityCheckType duplicityCheckType = new GlobalSettingsManager(itemStore).CompanyDuplicityCheckType;

            if (duplicityCheckType == CompanyDuplicityCheckType.NoCheck)
                return false;

            // Either licence branch that restricts the duplicity checker reports "no duplicate"
            // rather than failing.
            if (itemStore is IUserLicenseLocalItemStore userLicenseItemStore)
            {
                // client
                if (userLicenseItemStore.UserLicenseHelper.IsFunctionalityRestrictedByLoadedLicense(Functionality.DuplicityChecker))
                    return false;
            }
            else if (itemStore.GetLicenseKeyManager().IsFunctionalityGloballyRestrictedByLicense(Functionality.DuplicityChecker))
            {
                return false;
            }

            string identificationNumber = (string)company[Constants.Column.IdentificationNumber];
            string vat = (string)company[Constants.Column.VatNumber];

            // An empty value in the field chosen for comparison disables the check. For example,
            // CheckByVat with an empty VAT number returns false without querying.
            if ((duplicityCheckType == CompanyDuplicityCheckType.CheckByIdentificationNumber && string.IsNullOrEmpty(identificationNumber)) ||
                (duplicityCheckType == CompanyDuplicityCheckType.CheckByVat && string.IsNullOrEmpty(vat)))
                return false;

            StringBuilder queryText = new StringBuilder();
            // The company's own primary key is excluded, so saving an existing company does not
            // match its own row.
            queryText.AppendFormat("{0} <> @CompanyItemGUID AND ItemState <> {1}", itemStore.GetPrimaryKeyColumnName(), (short)ItemState.isRemoved);

            List<DbQueryParameter> queryParams = new List<DbQueryParameter> { new DbQueryParameter("@CompanyItemGUID", company.ItemGuid) };
            switch (duplicityCheckType)
            {
                case CompanyDuplicityCheckType.CheckByIdentificationNumber:
                    // REPLACE strips spaces from the stored value and from the parameter, so "CZ
                    // 123 45" and "CZ12345" are treated as equal.
                    queryText.AppendFormat(" AND REPLACE({0}, ' ', '') = REPLACE(@IdentificationNumber, ' ', '')", Constants.Column.IdentificationNumber);
                    queryParams.Add(new DbQueryParameter("@IdentificationNumber", identificationNumber));
                    conflictedFieldName = Constants.Column.IdentificationNumber;
                    break;
                case CompanyDuplicityCheckType.CheckByVat:
                    queryText.AppendFormat(" AND REPLACE({0}, ' ', '') = REPLACE(@VatNumber, ' ', '')", Constants.Column.VatNumber);
                    queryParams.Add(new DbQueryParameter("@VatNumber", vat));
                    conflictedFieldName = Constants.Column.VatNumber;
                    break;
                default:
                    // NoCheck has already returned above, so only enum values other than the two
                    // handled here end up in this branch.
                    throw new InvalidOperationException("Unknown duplicity check type");
            }

            ItemVersion[] result = itemStore.SearchItemsIdentifiers(queryText.ToString(), Constants.Tables.Companies, queryParams);
            if (result.IsEmpty())
                return false;

            // Only the first matching row is reported, even when several companies clash.
            conflictedItemGuid = result[0].ItemGuid;
            return true;
        }

        public Guid[] GetCompaniesByEmail(IEnumerable<string> addresses)
        {
            // Returns null, not an empty array, when no filter parameters can be built from the
            // addresses.
            if (!ContactsHelper.TryGetEmailFilterParameterList(addresses, out var emailsAsParameters, out string parameterList))
                return null;

            StringBuilder query = new StringBuilder();
            query.AppendFormat("ItemState <> {0} AND ", (int)ItemState.isRemoved);
            // Spaces are removed from the stored Email only, and the comparison is
            // case-insensitive through the Latin1_General_CI_AS collation.
            query.AppendFormat("REPLACE(Email, ' ', '') COLLATE Latin1_General_CI_AS IN ({0})", parameterList);

            var itemVersions = itemStore.SearchItemsIdentifiers(query.ToString(), Constants.Tables.Companies, emailsAsParameters);

            // No match also yields null, so callers must handle null rather than an empty array.
            if (itemVersions.IsEmpty())
                return null;

            return itemVersions.Select(x => x.ItemGuid).ToArray();
        }

        public string GetCompanyEmail(Guid companyGuid)
        {
            var item = itemStore.LoadItem(companyGuid, Constants.Tables.Companies);
            // Returns null when the company cannot be loaded.
            return item?.GetString(Constants.Column.Email);
        }
    }
}
