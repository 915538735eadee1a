/*
 * Finds the stored company that an imported spreadsheet row should update, so that the import can
 * match the row instead of creating a duplicate. GetExistingItemIdentificator tries the base
 * lookup first. It then tries the numeric ID column through GetItemByCompanyId and TryGetId. Last,
 * depending on the global company duplicity setting and the loaded licence, it tries the
 * identification number or VAT column through GetItemIdentificator. Each search runs against the
 * Companies store with a parameterised condition, and more than one hit throws. The fields
 * provider and one settings manager built from the same item store serve every row this factory
 * handles.
 */
namespace jalsaRen.Core.DataImporter.ImportServices
{
    using System;
    using System.Data;
    using Data;
    using Core.Data;
    using Enums;
    using Extensions;
    using Core.Extensions;
    using Core.Interfaces;
    using Core.Interfaces.DataImport;
    using Core.Interfaces.DataImport.Interfaces;
    using Licence.Enumerations;

    public class CompaniesImportItemsFactory : ImportItemsFactory
    {
        private readonly CompanyFieldsProvider fieldsProvider;
        private readonly GlobalSettingsManager globalSettingsManager;

        public CompaniesImportItemsFactory(IUserLicenseLocalItemStore itemStore, CompanyFieldsProvider companyFieldsProvider,
            IImportBusinessObjectFactory importBusinessObjectFactory)
            : base(itemStore, "Companies", importBusinessObjectFactory)
        {
            this.fieldsProvider = companyFieldsProvider;
            // One settings manager is created per factory and reused for every row this factory
            // checks.
            this.globalSettingsManager = new GlobalSettingsManager(itemStore);
        }

        /// <summary>
        /// Returns the Guid of the company to update, or null when the row should become a new
        /// company. The first step that finds a match wins, in the order: base lookup, ID column,
        /// duplicity column.
        /// </summary>
        protected override Guid? GetExistingItemIdentificator(DataRow dataRow, IImportFieldsProvider importFieldsProvider)
        {
            var itemIdentifier = base.GetExistingItemIdentificator(dataRow, importFieldsProvider);
            if (itemIdentifier.HasValue)
            {
                return itemIdentifier;
            }

            if (this.GetItemByCompanyId(dataRow, out itemIdentifier))
            {
                return itemIdentifier;
            }

            // With NoCheck, a row whose ID found no company is treated as new, whatever its
            // identification or VAT number holds.
            var duplicityCheckType = this.globalSettingsManager.CompanyDuplicityCheckType;
            if (duplicityCheckType == CompanyDuplicityCheckType.NoCheck)
            {
                return null;
            }

            // When the loaded licence restricts the CompaniesListGeneralTab functionality, no
            // duplicity search is made and the row becomes a new company.
            if (this.itemStore.UserLicenseHelper.IsFunctionalityRestrictedByLoadedLicense(Functionality.CompaniesListGeneralTab))
            {
                return null;
            }

            IImportFieldDefinition definition;
            switch (duplicityCheckType)
            {
                case CompanyDuplicityCheckType.CheckByIdentificationNumber:
                    definition = this.fieldsProvider.GetIdentificationNumberColumn();
                    break;
                case CompanyDuplicityCheckType.CheckByVat:
                    definition = this.fieldsProvider.GetVatNumberColumn();
                    break;
                // Any setting value other than the two handled kinds stops the import with an
                // exception instead of skipping the check.
                default:
                    throw new InvalidOperationException("Unknown duplicity check type");
            }

            // A duplicity field that is not mapped, or is mapped to a column absent from this
            // row's table, means no match.
            if (definition.MappedExcelField == null || !dataRow.Table.Columns.Contains(definition.MappedExcelField))
            {
                return null;
            }

            // DBNull and whitespace-only cells become an empty string after trimming, and an empty
            // value never searches, so blank numbers do not all match one company.
            var value = (Convert.ToString(dataRow[definition.MappedExcelField]) ?? string.Empty).Trim();
            return string.IsNullOrEmpty(value)
                ? null
                : this.GetItemIdentificator(definition, value);
        }

        /// <summary>
        /// Returns true and sets the Guid only when the mapped ID cell holds an integer that
        /// matches exactly one stored company. False covers an unmapped or absent column, an
        /// unparsable cell or no match.
        /// </summary>
        private bool GetItemByCompanyId(DataRow dataRow, out Guid? companyIdentificator)
        {
            companyIdentificator = null;

            var definition = this.fieldsProvider.GetIdColumn();
            if (definition == null || definition.MappedExcelField == null)
            {
                return false;
            }

            if (!dataRow.Table.Columns.Contains(definition.MappedExcelField))
            {
                return false;
            }

            int id;
            if (!this.TryGetId(definition, dataRow, out id))
            {
                return false;
            }

            var queryParameters = new[]
            {
                new DbQueryParameter("@ID", id)
            };

            var itemIdentificators = this.itemStore.SearchItemsIdentifiers("ID = @ID", "Companies", queryParameters);
            if (itemIdentificators.IsEmpty())
            {
                return false;
            }

            // Two companies sharing one ID are not resolved; the import throws instead of picking
            // one.
            if (itemIdentificators.Length > 1)
            {
                throw new InvalidOperationException($"There should be only one company with the same id '{id}'");
            }

            companyIdentificator = itemIdentificators[0].ItemGuid;
            return true;
        }

        /// <summary>
        /// Trims the cell before parsing, so " 42 " gives 42 and true, while "abc" or an empty cell
        /// gives false. On a parse failure int.TryParse sets id to 0, replacing the -1 set first.
        /// </summary>
        private bool TryGetId(IImportFieldDefinition definition, DataRow dataRow, out int id)
        {
            id = -1;
            var value = (Convert.ToString(dataRow[definition.MappedExcelField]) ?? string.Empty).Trim();
            if (string.IsNullOrEmpty(value))
            {
                return false;
            }

            return int.TryParse(value, out id);
        }

        private Guid? GetItemIdentificator(IImportFieldDefinition fieldDefinition, string value)
        {
            var queryParameters = new[]
            {
                new DbQueryParameter("@Value", value)
            };

            // The column name comes from the field definition and is bracketed into the condition,
            // while the cell value travels only as the @Value parameter.
            var condition = $"[{fieldDefinition.InternalName}] = @Value";
            var itemIdentificators = this.itemStore.SearchItemsIdentifiers(condition, "Companies", queryParameters);
            if (itemIdentificators.IsEmpty())
            {
                return null;
            }

            if (itemIdentificators.Length > 1)
            {
                throw new InvalidOperationException($"There should be only one company with the same {fieldDefinition.InternalName} '{value}'");
            }

            return itemIdentificators[0].ItemGuid;
        }
    }
}
