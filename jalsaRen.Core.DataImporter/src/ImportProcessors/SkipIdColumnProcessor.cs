/*
 * Neutralizes the company ID column during import. Process reports no failures through an empty
 * array and writes nothing, and ProcessField does nothing. TryParseValue always rejects the text
 * and yields 0, so this processor neither parses nor sets an ID value from the file.
 */
using System;
using jalsaRen.Core.DataImporter.Data;
using jalsaRen.Core.DataImporter.ImportItemResults;
using jalsaRen.Core.DataImporter.ImportServices;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.DataImporter.ImportProcessors
{
    public class SkipIdColumnProcessor : ImportProcessorBase<long>
    {
        public SkipIdColumnProcessor(IUserLicenseLocalItemStore itemStore, CompanyFieldsProvider companyFieldsProvider) : base(itemStore, companyFieldsProvider.GetIdColumn())
        {
        }

        public override void Process(ImportItemContainer itemContainer, out ImportProcessFailedResultBase[] failedProcessorResults)
        {
            failedProcessorResults = new ImportProcessFailedResultBase[0];
        }

        protected override void ProcessField(ImportItemContainer itemContainer, ImportFieldDefinition fieldDefinition, Action<ImportProcessFailedResultBase> onProcessOperationFailed)
        {
        }

        public override bool TryParseValue(string value, ImportFieldDefinition fieldDefinition, out long formatedValue)
        {
            formatedValue = 0;
            return false;
        }
    }
}
