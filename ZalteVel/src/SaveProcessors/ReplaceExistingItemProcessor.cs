/*
 * In Replacing mode, finds the one in-memory row with the same Rank as the item. If that row
 * belongs to a different item, it removes that good from the store and saves the new item through
 * the base class, so the new item takes its place.
 */
using System;
using System.Linq;

using System.Data;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Interfaces;
using ZalteVel.Utils;

namespace ZalteVel.SaveProcessors
{
    public class ReplaceExistingItemProcessor : AddNewItemProcessor
    {
        private DataRow existingDataRow;

        public override bool CanHandle(ItemContainerWithInMemoryChildItems control, OutlookItem item,
            InMemoryItemStore itemStore, Guid? goodsItemGuid)
        {
            if (control.FormMode != FormMode.Replacing)
            {
                return false;
            }

            // SingleOrDefault throws if more than one row shares the Rank.
            existingDataRow = itemStore
                .SearchInMemoryStore(row => object.Equals(row["Rank"], item["Rank"]))
                .SingleOrDefault();

            if (existingDataRow == null)
            {
                return false;
            }

            // A row with the same ItemID is the item itself, so there is nothing to replace.
            return !object.Equals(existingDataRow["ItemID"], item.ItemGuid);
        }

        public override bool Save(ItemContainerWithInMemoryChildItems control, OutlookItem item, InMemoryItemStore itemStore)
        {
            GoodsItemHelper.RemoveGoodsFromItemStore(itemStore, ((ILinkableDataItemContainer)control.ParentItemDetailForm).ItemGuid, existingDataRow.GetGuid("ItemID").Value);
            return base.Save(control, item, itemStore);
        }
    }
}
