/*
 * Removes from the imported WorkflowHistory table every row whose ChildStatusGUID holds no GUID.
 * When that table is absent or no row matches, nothing changes. Rows are removed by their ItemGuid
 * key.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.GUI.BasicVersionDataImporter.Processors
{
    public class RemoveWorkflowHistoryWithoutChildStatusGuidProcessor : BaseProcessor
    {
        #region Constructor

        public RemoveWorkflowHistoryWithoutChildStatusGuidProcessor(ILocalItemStore itemStore, Dictionary<string, Dictionary<Guid, DataImportOutlookItem>> databaseTables)
            : base(itemStore, databaseTables)
        {
        }

        #endregion

        #region Public methods

        public override void Process()
        {
            if (!databaseTables.ContainsKey("WorkflowHistory"))
                return;

            // The matches are copied into an array first, because removing keys from the
            // dictionary while its Values are being enumerated would throw.
            OutlookItem[] itemsToRemove = databaseTables["WorkflowHistory"].Values.Where(x => x.GetGuid("ChildStatusGUID") == null).ToArray();
            if (!itemsToRemove.Any())
                return;

            foreach (OutlookItem item in itemsToRemove)
            {
                databaseTables["WorkflowHistory"].Remove(item.ItemGuid);
            }
        }

        #endregion
    }
}
