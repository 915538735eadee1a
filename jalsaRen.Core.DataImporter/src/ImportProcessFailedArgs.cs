using System;
using System.Collections.Generic;
using jalsaRen.Core.DataImporter.ImportItemResults;

namespace jalsaRen.Core.DataImporter
{
    /// <summary>
    /// Event arguments for a failed import process. AllItemsCount lets a handler compare the
    /// failures against the full batch.
    /// </summary>
    public class ImportProcessFailedArgs
    {
        /// <summary>
        /// Initialization of arguments class for event OnImportProcessFailed
        /// </summary>
        /// <param name="failedImportProcessorResults">IList of import results process which caused this event</param>
        /// <param name="allItemsCount">Count of items designed for import</param>
        public ImportProcessFailedArgs(List<ImportProcessFailedResultBase> failedImportProcessorResults, int allItemsCount)
        {
            FailedImportProcessorResults = failedImportProcessorResults;
            AllItemsCount = allItemsCount;
        }

        /// <summary>
        /// Property, that returns IList of import processes results of type ImportProcessFailedResultBase which caused the event to be raised
        /// </summary>
        public List<ImportProcessFailedResultBase> FailedImportProcessorResults { get; }

        /// <summary>
        /// Property, that returns IList of import processes results of type ImportProcessFailedResultBase added in to Ignored Items
        /// </summary>
        public List<ImportProcessFailedResultBase> IgnoredWithWarningImportProcessorsResults { get; } = new List<ImportProcessFailedResultBase>();

        /// <summary>
        /// Property, that returns count of all import items designed for import
        /// </summary>
        public int AllItemsCount { get; }


        /// <summary>
        /// Deligate for event, that is raised when invalid data is processed during import
        /// </summary>
        public event EventHandler InvalidDataProcessed;

        /// <summary>
        /// Method, used to raise InvalidDataProcessed event
        /// </summary>
        public void InvokeInvalidDataProcessed()
        {
            InvalidDataProcessed?.Invoke(this, EventArgs.Empty);
        }
    }
}
