/*
 * Outcome of one processor step: a success flag and the container handled.
 */
using jalsaRen.Core.DataImporter.Data;

namespace jalsaRen.Core.DataImporter.Interfaces
{
    public interface IImportItemProcessorResult
    {
        bool Successful { get; }

        ImportItemContainer ProcessedItem { get; }
    }
}
