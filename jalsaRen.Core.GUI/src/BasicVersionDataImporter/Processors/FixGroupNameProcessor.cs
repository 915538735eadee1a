/*
 * Gives each group whose GroupName is null or empty the value of its FileAs field.
 */
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace jalsaRen.Core.GUI.BasicVersionDataImporter.Processors
{
    public class FixGroupNameProcessor : BaseProcessor
    {
        public FixGroupNameProcessor(ILocalItemStore itemStore, Dictionary<string, Dictionary<Guid, DataImportOutlookItem>> databaseTables) : base(itemStore, databaseTables)
        {
        }

        public override void Process()
        {
            if (!databaseTables.ContainsKey("Groups")) return;
            // Materialized, so the loop works on the rows chosen before any name is set; a group
            // whose FileAs is also empty ends up with that empty value.
            var rowsToSet = databaseTables["Groups"].Values.Where(x => string.IsNullOrEmpty(x.GetString("GroupName"))).ToArray();
            if (!rowsToSet.Any()) return;

            foreach (var item in rowsToSet)
            {
                item.SetString("GroupName", item.GetString("FileAs"));
            }
        }
    }
}
