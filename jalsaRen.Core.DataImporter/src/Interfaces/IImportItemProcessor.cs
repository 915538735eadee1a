/*
 * Contract for a per-row import step. SatisfiedBy decides from the spreadsheet columns and from
 * new-or-existing state whether the step applies. Process reports failures through an output
 * array.
 */
using System.Data;

using jalsaRen.Core.DataImporter.Data;
using jalsaRen.Core.DataImporter.ImportItemResults;

namespace jalsaRen.Core.DataImporter.Interfaces
{
    public interface IImportItemProcessor
    {
        bool SatisfiedBy(DataColumnCollection dataColumns, bool isNewItem);

        void Process(ImportItemContainer importItem, out ImportProcessFailedResultBase[] failedProcessorResults);

        bool TrySetValue(
            ImportItemContainer itemContainer,
            ImportFieldDefinition fieldDefinition,
            out IImportItemProcessorResult result,
            object newValue = null);
    }
}
