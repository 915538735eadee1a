/*
 * Keeps a record of copied items in the item copy relations table. CreateRecordInDatabase saves
 * one row linking a source item guid to the guid of its copy, stamped with created and changed
 * fields for the store's user and with the object type of the folder. GetSourceItems reads those
 * rows back for a given copy.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.Data.Helpers
{
    public static class ItemCopyRelationsHelper
    {
        private const string COPY_FROM = "CopyFrom";
        private const string COPY_TO = "CopyTo";
        private const string PARAMETER_TARGET_ITEM_GUID = "@TargetItemGUID";

        public static void CreateRecordInDatabase(
            IItemStore itemStore,
            Guid sourceItemGuid,
            Guid newItemGuid,
            string folderName)
        {
            if (string.IsNullOrEmpty(folderName))
            {
                throw new ArgumentNullException("folderName");
            }

            var copyRelation = new OutlookItem(Constants.Tables.ItemCopyRelations);
            
            ItemManager.SetCreatedItemCompulsoryFields(copyRelation, itemStore.UserGuid);
            ItemManager.SetChangedItemCompulsoryFields(copyRelation, itemStore.UserGuid);
            copyRelation.SetGuid(COPY_FROM, sourceItemGuid);
            copyRelation.SetGuid(COPY_TO, newItemGuid);
            copyRelation.SetByte(Constants.Column.ObjectTypeId, ObjectTypeItem.ObjectTypeId(itemStore, folderName));

            itemStore.SaveItem(copyRelation);
        }

        public static IEnumerable<Guid> GetSourceItems(
            IItemStore itemStore,
            Guid targetItemGuid)
        {
            // Only the target guid is a parameter; the removed state is written inline as its
            // integer value. Rows in that state are left out, so a target can yield several
            // sources or none.
            var whereClause = string.Format("{0} = {1} AND {2} <> {3}", COPY_TO, PARAMETER_TARGET_ITEM_GUID, Constants.CommonSystemFields.ItemState, (int) ItemState.isRemoved);

            var queryParams = new DbQueryParameter(PARAMETER_TARGET_ITEM_GUID, targetItemGuid).ConvertToArray();

            return itemStore
                .SearchItems(whereClause, Constants.Tables.ItemCopyRelations, queryParams)
                .Select(x => x.GetGuid(COPY_FROM).Value);
        }
    }
}
