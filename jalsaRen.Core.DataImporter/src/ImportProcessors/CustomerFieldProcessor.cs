/*
 * Handles the lead Customer field as a relation to a company. When no company matches the cell,
 * the cell text is stored as plain text in the item's Customer field, and the row counts as a
 * success.
 */
using jalsaRen.Core.DataImporter.Data;
using jalsaRen.Core.DataImporter.Interfaces;
using jalsaRen.Core.DataImporter.ImportItemResults;
using jalsaRen.Core.Interfaces.DataImport;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.DataImporter.ImportServices;
using jalsaRen.Core.Constants;
using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.DataImporter.ImportProcessors
{
    class CustomerFieldProcessor : CreateRelationsToCompaniesProcessor
    {

        public CustomerFieldProcessor(IUserLicenseLocalItemStore itemStore, LeadFieldsProvider leadFieldsProvider)
            : base(itemStore, leadFieldsProvider.GetCustomerField())
        {
        }


        /// <summary>
        /// Replaces the not-found outcome, so a customer name that matches no company never fails
        /// the row.
        /// </summary>
        protected override IImportItemProcessorResult OnRelatedItemNotFound(ImportItemContainer itemContainer, ImportFieldDefinition relationField)
        {
            string value = itemContainer.GetOriginalDataValue(relationField);
            itemContainer.Item.SetString("Customer", value);
            return new ImportItemSuccessfulResult(itemContainer);
        }
    }
}
