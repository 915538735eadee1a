/*
 * Failure outcome that holds, in InvalidItems, the per-item failures handed to its constructor.
 */
using jalsaRen.Core.DataImporter.ImportItemResults;
using jalsaRen.Core.DataImporter.ImportResults.Base;
using System;
using System.Collections.Generic;

namespace jalsaRen.Core.DataImporter.ImportResults
{
    public class ImportFailedWithInvalidItemsImportResult : InvalidImportResultBase
    {
        public ImportFailedWithInvalidItemsImportResult(ICollection<ImportProcessFailedResultBase> invalidItems)
        {
            this.InvalidItems = invalidItems;
        }

        /// <summary>
        /// Throws InvalidOperationException on every call, so callers must read InvalidItems
        /// instead of asking for a message; the collection is stored as given, null included.
        /// </summary>
        public override string GetResultMessage()
        {
            throw new InvalidOperationException("All invalid data should had been fixed when data import is processing with GUI");
        }
    }
}
