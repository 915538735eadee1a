/*
 * Shared base for import steps that each rewrite rows in place: a subclass receives the item store
 * and the table map, and its Process edits the rows held in that map.
 */
using jalsaRen.Core.Data;
using jalsaRen.Core.Interfaces;
using System;
using System.Collections.Generic;

namespace jalsaRen.Core.GUI.BasicVersionDataImporter.Processors
{
    public abstract class BaseProcessor
    {
        protected readonly ILocalItemStore itemStore;
        /// <summary>
        /// Keyed by table name, then by row guid.
        /// </summary>
        protected readonly Dictionary<string, Dictionary<Guid, DataImportOutlookItem>> databaseTables;

        public BaseProcessor(ILocalItemStore itemStore, Dictionary<string, Dictionary<Guid, DataImportOutlookItem>> databaseTables)
        {
            this.itemStore = itemStore ?? throw new ArgumentNullException(nameof(itemStore));
            this.databaseTables = databaseTables ?? throw new ArgumentNullException(nameof(databaseTables));
        }

        public abstract void Process();
    }
}
