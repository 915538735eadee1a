/*
 * Turns bidirectional TASKPARENT relations that touch a Calendar item into one-way ones. When the
 * first side is a Calendar, the direction becomes ParentToChild; when the second side is, it
 * becomes ChildToParent.
 */
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace jalsaRen.Core.GUI.BasicVersionDataImporter.Processors
{
    class FixRelationDirectionForCalendarAndParentItemProcessor : BaseProcessor
    {
        public FixRelationDirectionForCalendarAndParentItemProcessor(ILocalItemStore itemStore, Dictionary<string, Dictionary<Guid, DataImportOutlookItem>> databaseTables) : base(itemStore, databaseTables)
        {
        }

        public override void Process()
        {
            if (!databaseTables.ContainsKey("Relations")) return;
            // ToArray fixes the selected rows, so the second pass still sees rows whose Direction
            // the first pass already changed.
            var rowsToSet = databaseTables["Relations"].Values.Where(x => x.GetString("RelationType") == "TASKPARENT" && x.GetInteger("Direction") == (int)jalsaRen.Core.Enums.RelationDirection.Bidirectional).ToArray();
            if (!rowsToSet.Any()) return;

            rowsToSet.Where(x => x.GetByte("ObjectTypeID1") == ObjectTypeItem.ObjectTypeId(itemStore, "Calendar")).ToList().
                ForEach(x => x.SetInteger("Direction", (int)jalsaRen.Core.Enums.RelationDirection.ParentToChild));

            // Runs after the first pass, so a relation with Calendar on both sides ends as
            // ChildToParent.
            rowsToSet.Where(x => x.GetByte("ObjectTypeID2") == ObjectTypeItem.ObjectTypeId(itemStore, "Calendar")).ToList().
                ForEach(x => x.SetInteger("Direction", (int)jalsaRen.Core.Enums.RelationDirection.ChildToParent));
        }
    }
}
