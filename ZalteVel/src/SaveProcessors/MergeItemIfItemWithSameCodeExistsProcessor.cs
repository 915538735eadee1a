/*
 * Merges a newly entered item into an existing in-memory row that has the same Code and Structure,
 * instead of adding a second line. CanHandle can be gated by the global MergeGoodsInCart setting.
 * It skips set members, joined items and rows that other rows point to, and it proceeds only when
 * exactly one row matches. It stores that row for Save, so it must run first. Save merges the new
 * item into the row with GoodsItemHelper.MergeItems, recomputes its prices, writes it back into
 * the same row and updates the prices of any parent good.
 */
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using ZalteVel.Utils;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace ZalteVel.SaveProcessors
{
    public class MergeItemIfItemWithSameCodeExistsProcessor : SaveProcessorBase
    {
        private const string CODE = "Code";
        private const string STRUCTURE = "Structure";
        private const string QUANTITY = "Quantity";
        /// <summary>
        /// The single matching row found by CanHandle; Save reads and writes it.
        /// </summary>
        private DataRow _existingDataRow;

        /// <summary>
        /// With the default true, merging also depends on the global MergeGoodsInCart setting.
        /// </summary>
        public MergeItemIfItemWithSameCodeExistsProcessor(bool checkMergeGoodsInCartGlobalSetting = true)
        {
            CheckMergeGoodsInCartGlobalSetting = checkMergeGoodsInCartGlobalSetting;
        }

        protected virtual bool CheckMergeGoodsInCartGlobalSetting { get; }

        public override bool CanHandle(ItemContainerWithInMemoryChildItems control,
            OutlookItem item, InMemoryItemStore itemStore, Guid? goodsItemGuid)
        {
            if (item[CODE] == null)
                return canHandleResult = false;

            // BA-364 - Parametrize operation for saving position into basket
            if (CheckMergeGoodsInCartGlobalSetting)
            {
                if (!new GlobalSettingsManager(itemStore, null).MergeGoodsInCart)
                    return false;
            }

            // A good that other rows point to as parent or joined target is never merged into.
            if (!IsItemMergeable(item.ItemGuid, itemStore))
                return false;

            var code = item[CODE].ToString();
            // A null Structure is treated as empty, so null and empty structures match each other.
            var structure = item[STRUCTURE] as string ?? string.Empty;

            var searchResult = itemStore.SearchInMemoryStore(x =>
            {
                var currentCode = x.GetColumnValueNormalized(CODE) as string;
                var currentStruc = x.GetColumnValueNormalized(STRUCTURE) as string ?? string.Empty;

                #region Merge logic improvements

                // Skip item if it's part of a set
                if (GoodsItemHelper.IsFromSetItem(x))
                    return false;

                // Skip item if it's joined to another item
                if (GoodsItemHelper.IsJoinedItem(x))
                    return false;

                if (!IsItemMergeable(x.GetGuid("ItemID").Value, itemStore))
                    return false;

                #endregion
                
                // Codes must match exactly, as strings.
                if (currentCode != null && currentCode == code && currentStruc == structure)
                {
                    return true;
                }

                return false;
            });

            var searchResultList = new List<DataRow>(searchResult);
            // Zero matches or several matches mean no merge, because the target row would be
            // missing or ambiguous.
            if (searchResult != null && searchResultList.Count == 1)
            {
                _existingDataRow = searchResultList[0];
                canHandleResult = true;
            }
            else
            {
                canHandleResult = false;
            }

            return canHandleResult;
        }

        public override bool Save(ItemContainerWithInMemoryChildItems control, OutlookItem item,
            InMemoryItemStore itemStore)
        {
            base.Save(control, item, itemStore);

            // Merging sums into the Quantity column, so a table without it cannot take a merge.
            if (!_existingDataRow.Table.Columns.Contains(QUANTITY))
                throw new InvalidOperationException("The table doesn't contain the Quantity column.");

            var existingItem = OutlookItem.LoadItemFromDataRow(_existingDataRow, "ItemID", item.FolderName, itemStore);
            var existingItemRow = new RowItem(existingItem);

            GoodsItemHelper.MergeItems(itemStore, existingItemRow, new RowItem(item));

            FixListPrice(existingItem);
            UpdatePriceChangedFields(itemStore, existingItem, _existingDataRow);

            var superiorItemIdentificator = control.GetSuperiorItemIdentificator();

            UpdatePriceAndVatDerivedFields(itemStore, existingItem, control);

            // The merged item goes back into the existing row, so no new row is created.
            itemStore.SaveItemIntoRow(existingItem, _existingDataRow);

            GoodsItemHelper.UpdatePricesOfParentGood(itemStore, existingItemRow, control.GetSuperiorItemIdentificator());
            control.ExecuteForChildFormControls<jalsaRen.Core.GUI.Interfaces.IOutlookControl>(x => x.SaveAdditionalData(existingItem));
            return true;
        }

        // BA-257 - Joined items should not be taken into consideration
        private bool IsItemMergeable(Guid goodItemGuid, InMemoryItemStore inMemoryItemStore)
        {
            // Returns false when any other accessible row has a ParentGUID or JoinedToGUID that
            // points to this good. ParentGUID is checked before JoinedToGUID.
            if (inMemoryItemStore.ChildItems.Tables[0].Rows.OfType<DataRow>()
                .Where(x => x.IsRowAccessible() &&
                    x.GetGuid("ItemID").Value != goodItemGuid &&
                    (x.GetGuid("ParentGUID") != null || x.GetGuid("JoinedToGUID") != null))
                .Any(x => (x.GetGuid("ParentGUID") ?? x.GetGuid("JoinedToGUID") ?? Guid.Empty) == goodItemGuid))
            {
                // Only the first non-null link is compared. Example: a row with ParentGUID set to
                // another good and JoinedToGUID set to this good does not block merging.
                return false;
            }

            return true;
        }
    }
}
