/*
 * Success outcome, partial success included: it keeps the total item count and the failed and
 * ignored per-item failures, but only the failed ones affect the message.
 */
using jalsaRen.Core.DataImporter.Data;
using jalsaRen.Core.DataImporter.ImportItemResults;
using jalsaRen.Core.DataImporter.ImportResults.Base;
using jalsaRen.Core.Extensions;
using System.Linq;

namespace jalsaRen.Core.DataImporter.ImportResults
{
    public class SuccessImportResult : ImportResultBase
    {
        private readonly int itemsCount;

        public SuccessImportResult(int itemsCount, ImportProcessFailedResultBase[] failedResults, ImportProcessFailedResultBase[] ignoredFailedResults) : base()
        {
            this.itemsCount = itemsCount;
            this.FailedResults = failedResults;
            this.IgnoredFailedResults = ignoredFailedResults;
        }

        public override bool Result
        {
            get
            {
                return true;
            }
        }

        public ImportProcessFailedResultBase[] FailedResults {get;}

        public ImportProcessFailedResultBase[] IgnoredFailedResults { get; }

        public override string GetResultMessage()
        {
            // One item can fail several times, so failures are counted by distinct ProcessedItem;
            // e.g. itemsCount 5 with failures for items A, A and B gives 2, and the message
            // receives 3 and 5.
            int failedItemsCount = FailedResults.Select(x => x.ProcessedItem).Distinct().Count();

            // With no failures, the single or multi success text is chosen by whether itemsCount
            // is exactly 1; with any failure, the partial text gets the succeeded and total
            // counts.
            return FailedResults.IsEmpty()
                ? itemsCount == 1
                    ? this.GetResourceString("Import_ImportSucceed")
                    : string.Format(this.GetResourceString("Import_ImportSucceed_Multi"), itemsCount)
                : string.Format(this.GetResourceString("Import_ImportPartiallySucceed"), itemsCount - failedItemsCount, itemsCount);
        }
    }
}
