/*
 * Common base for failed imports: Result is fixed to false, and subclasses may set InvalidItems
 * with the per-item failures behind the outcome.
 */
using jalsaRen.Core.DataImporter.ImportItemResults;
using System.Collections.Generic;

namespace jalsaRen.Core.DataImporter.ImportResults.Base
{
    public abstract class InvalidImportResultBase : ImportResultBase
    {
        public override bool Result
        {
            get
            {
                return false;
            }
        }

        public virtual ICollection<ImportProcessFailedResultBase> InvalidItems { get; protected set; }
    }
}
