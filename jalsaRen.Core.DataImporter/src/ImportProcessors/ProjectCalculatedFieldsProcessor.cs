/*
 * Rejects every calculated project column found in an import. Instead of copying the numeric
 * value, each field is reported through the failure callback as an insufficient permissions
 * result, so this processor writes no value for it.
 */
using System;
using jalsaRen.Core.DataImporter.Data;
using jalsaRen.Core.DataImporter.ImportItemResults;
using jalsaRen.Core.DataImporter.ImportServices;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.DataImporter.ImportProcessors
{
    internal class ProjectCalculatedFieldsProcessor : CopyNumericFieldsData
    {
        public ProjectCalculatedFieldsProcessor(IUserLicenseLocalItemStore itemStore, ProjectsFieldsProvider projectsFieldsProvider) : base(itemStore, projectsFieldsProvider.GetCalculatedColumnsDefinitions())
        {
        }

        protected override void ProcessField(ImportItemContainer itemContainer, ImportFieldDefinition fieldDefinition, Action<ImportProcessFailedResultBase> onProcessOperationFailed)
        {
            onProcessOperationFailed(CreateInsufficientPermissionsResult(itemContainer, fieldDefinition));
        }
    }
}
