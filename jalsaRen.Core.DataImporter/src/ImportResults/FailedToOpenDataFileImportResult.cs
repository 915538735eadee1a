/*
 * Failure outcome whose message is the Import_FailedToOpenExcelFile resource string; it never sets
 * InvalidItems, so that property stays null.
 */
using jalsaRen.Core.DataImporter.ImportResults.Base;
using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.DataImporter.ImportResults
{
    public class FailedToOpenDataFileImportResult : InvalidImportResultBase
    {
        public FailedToOpenDataFileImportResult()
        {
        }

        public override string GetResultMessage()
        {
            return this.GetResourceString("Import_FailedToOpenExcelFile");
        }
    }
}
