/*
 * Failure outcome that the journal importer reports when a
 * DataShouldNotContainsMarketingColumnException is raised; Result is false and the message is a
 * localized resource string.
 */
using jalsaRen.Core.DataImporter.ImportResults.Base;
using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.DataImporter.ImportResults
{
    internal class DataShouldNotContainsMarketingColumnFailImportResult : InvalidImportResultBase
    {
        public override bool Result
        {
            get
            {
                return false;
            }
        }

        public override string GetResultMessage()
        {
            return this.GetResourceString("Import_DataShouldNotContainsMarketingColumn");
        }
    }
}
