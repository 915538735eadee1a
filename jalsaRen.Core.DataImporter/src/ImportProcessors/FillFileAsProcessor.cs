/*
 * Copies the company or project name field like any text field, then mirrors the stored value into
 * the item's FileAs field. The constructor chosen decides which name field is processed.
 */
using jalsaRen.Core.DataImporter.Data;
using jalsaRen.Core.DataImporter.ImportServices;
using jalsaRen.Core.Constants;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.DataImporter.ImportProcessors
{
    public class FillFileAsProcessor : CopyTextFieldsData
    {
        public FillFileAsProcessor(
            IUserLicenseLocalItemStore itemStore,
            CompanyFieldsProvider companyFieldsProvider)
            : base(itemStore, companyFieldsProvider.GetCompanyNameColumn())
        {
        }

        public FillFileAsProcessor(
            IUserLicenseLocalItemStore itemStore,
            ProjectsFieldsProvider projectsFieldsProvider)
            : base(itemStore, projectsFieldsProvider.GetProjectNameField())
        {
        }

        protected override void ProcessField(ImportItemContainer itemContainer, ImportFieldDefinition companyNameDefinition, System.Action<ImportItemResults.ImportProcessFailedResultBase> onProcessOperationFailed)
        {
            bool baseProcessOperationResult = true;
            base.ProcessField(itemContainer, companyNameDefinition, result =>
            {
                baseProcessOperationResult = false;
                onProcessOperationFailed(result);
            });
            // A failed name copy leaves FileAs untouched; only the wrapper callback clears the
            // flag.
            if (!baseProcessOperationResult)
            {
                return;
            }

            // The value is read back from the item, so FileAs gets what the base stored, not the
            // raw cell; a failed write here is ignored.
            itemContainer.Item.TrySetFieldValue("FileAs", typeof(string), itemContainer.Item.GetString(companyNameDefinition.InternalName));
        }
    }
}
