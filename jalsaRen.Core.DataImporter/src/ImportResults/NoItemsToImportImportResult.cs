/*
 * Failure outcome whose message is the Import_NoDataToImport resource string; Result is false and
 * InvalidItems is never set.
 */
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Permissions;
using jalsaRen.Core.DataImporter.ImportResults.Base;
using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.DataImporter.ImportResults
{
    public class NoItemsToImportImportResult : InvalidImportResultBase
    {
        public NoItemsToImportImportResult()
        {
        }

        public override string GetResultMessage()
        {
            return this.GetResourceString("Import_NoDataToImport");
        }
    }
}
