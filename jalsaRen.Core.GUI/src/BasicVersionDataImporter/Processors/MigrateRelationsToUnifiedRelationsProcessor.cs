/*
 * Copies relations from the imported Relations table into new UnifiedRelations rows with the same
 * guid and skips any relation the store already holds. It then drops the Relations table, so every
 * step that reads Relations must run before this one.
 */
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Linq;

namespace jalsaRen.Core.GUI.BasicVersionDataImporter.Processors
{
    public class MigrateRelationsToUnifiedRelationsProcessor : BaseProcessor
    {
        public MigrateRelationsToUnifiedRelationsProcessor(ILocalItemStore itemStore, Dictionary<string, Dictionary<Guid, DataImportOutlookItem>> databaseTables) : base(itemStore, databaseTables)
        {
        }

        public override void Process()
        {
            // && binds tighter than ||, so a row passes when it is ChildToParent, or when it is
            // Bidirectional and ItemGUID1 sorts below ItemGUID2 in SqlGuid order. Of a
            // bidirectional pair stored both ways, only one row passes; ParentToChild rows are not
            // copied.
            foreach (OutlookItem relation in databaseTables["Relations"].Values.Where(x => x.GetByte("Direction") == (int)jalsaRen.Core.Enums.RelationDirection.Bidirectional && (new SqlGuid(x.GetGuid("ItemGUID1").Value) < new SqlGuid(x.GetGuid("ItemGUID2").Value)).Value || x.GetByte("Direction") == (int)jalsaRen.Core.Enums.RelationDirection.ChildToParent))
            {
                var item = new DataImportOutlookItem(relation.ItemGuid, "UnifiedRelations");
                relation.CopyTo(item);

                var item1Guid = item.GetGuid("ItemGUID1").Value;
                var item2Guid = item.GetGuid("ItemGUID2").Value;
                var relationDataGuid = item.GetGuid("RelationDataGUID").Value;
                var relationType = item.GetString("RelationType", null);

                if (itemStore.IsRelationPresent(item1Guid, item2Guid, relationType, false)) continue;

                // Also skipped when the store already has a unified relation with this
                // RelationDataGUID.
                if (itemStore.CountItems("RelationDataGUID = @RelationDataGUID", "UnifiedRelations", new[] { new DbQueryParameter("@RelationDataGUID", relationDataGuid) }) > 0) continue;

                item.SetInteger("RelationTypeID", global::jalsaRen.Core.Constants.RelationTypes.GetRelationTypeId(relation.GetString("RelationType",null)));
                databaseTables["UnifiedRelations"].Add(item.ItemGuid, item);
            }

            databaseTables.Remove("Relations");
        }
    }
}
