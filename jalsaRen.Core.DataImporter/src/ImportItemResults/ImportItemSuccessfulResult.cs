using System;
using jalsaRen.Core.DataImporter.Data;
using jalsaRen.Core.DataImporter.Interfaces;

namespace jalsaRen.Core.DataImporter.ImportItemResults
{
    /// <summary>
    /// Represent wrapping around data import that succeeded.
    /// </summary>
    public class ImportItemSuccessfulResult : IImportItemProcessorResult
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ImportItemSuccessfulResult"/> class.
        /// </summary>
        /// <param name="itemContainer">Data item being processed by data import.</param>
        public ImportItemSuccessfulResult(ImportItemContainer itemContainer)
        {
            ProcessedItem = itemContainer;
        }

        /// <summary>
        /// Gets a value indicating whether import has been successfully completed.
        /// </summary>
        /// <value><c>true</c> if import item processor has completed with success; otherwise, <c>false</c>.</value>
        public bool Successful
        {
            get { return true; }
        }

        /// <summary>
        /// Gets the data item being processed.
        /// </summary>
        /// <value>The data item being processed.</value>
        public ImportItemContainer ProcessedItem { get; private set; }

        /// <exception cref="InvalidOperationException">Always thrown - because this result indicates success.</exception>
        public void FillInvalidDataDescriptor(InvalidDataDescriptor descriptor)
        {
            // Callers must check Successful before asking for invalid data.
            throw new InvalidOperationException("Successful processor does not provide invalid data.");
        }
    }
}
