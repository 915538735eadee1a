namespace ZalteVel
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Windows.Forms;
    using DevExpress.Data;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraLayout;
    using DevExpress.XtraLayout.Utils;
    using ZalteVel.Controls;
    using ZalteVel.SaveProcessors;
    using ZalteVel.Utils;
    using jalsaRen.Core.Data;
    using jalsaRen.Core.Exceptions;
    using jalsaRen.Core.Extensions;
    using jalsaRen.Core.GUI;
    using jalsaRen.Core.GUI.Common;
    using jalsaRen.Core.GUI.Common.Editors;
    using jalsaRen.Core.GUI.EventArgs;
    using jalsaRen.Core.GUI.Grid;
    using jalsaRen.Core.GUI.Interfaces;
    using jalsaRen.Core.GUI.Layout;
    using jalsaRen.Core.Interfaces;
    using jalsaRen.Core.Workflow;
    using jalsaRen.Core.Xml;
    using jalsaRen.Core.Xml.Base;
    using DataColumn = System.Data.DataColumn;
    using ResourceManager = jalsaRen.Core.GUI.ResourceManager;
    using DataRow = System.Data.DataRow;
    using DataTable = System.Data.DataTable;
    using EventArgs = System.EventArgs;

    public partial class ItemContainerWithInMemoryChildItems : jalsaRen.Core.GUI.Common.Editors.UserControl, IOutlookItemContainer, ISkipChildControls,
                                                        ICreateSingleRelationTextBoxContainer
    {
        /// <summary>
        /// Controls merging of goods items if there is same goods item inserted into grid
        /// as selected item. It merges item and all child items if there is any.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        /// <exception cref="System.InvalidOperationException">Items to merge can not be empty</exception>
        void MergeMenuItem_Click(object sender, EventArgs e)
        {
            // All deletions and re-saves run inside one edit block, and the finally ensures
            // EndEditData runs even when a check below throws.
            BeginEditData();
            try
            {
                OutlookItem[] itemsToMerge;
                // A false result means the selection cannot be merged as a whole. It is reported
                // as an exception rather than ignored silently.
                if (!GetItemsToMerge(out itemsToMerge))
                {
                    throw new InvalidOperationException("Items to merge can not be empty");
                }

                // we need to delete merged items and its child items if there is any
                foreach (OutlookItem item in itemsToMerge)
                {
                    // Set children are stored as separate rows. They are deleted with their parent
                    // so that the merge processor re-creates the set once on the surviving line
                    // instead of leaving orphaned children.
                    if (item.GetInteger("ChildItemsCount", 0).Value > 0)
                    {
                        foreach (DataRow row in GoodsItemHelper.GetChildGoods(InMemoryItemStore, new RowItem(item)))
                        {
                            InMemoryItemStore.DeleteItem(row.GetGuid("ItemID").Value, RelationItem.TableName);
                        }
                    }

                    InMemoryItemStore.DeleteItem(item.ItemGuid, item.FolderName);
                }

                // then merge items
                MergeItemIfItemWithSameCodeExistsProcessor mergeProcessor = new MergeItemIfItemWithSameCodeExistsProcessor(false);
                // Deleting must finish before any save. Otherwise the merge processor could find a
                // not-yet-deleted duplicate and merge an item into itself.
                foreach (OutlookItem item in itemsToMerge)
                {
                    // The old Rank is dropped before saving, so the item keeps no position of its
                    // own. FixRanksAndItemsCount afterwards renumbers the whole cart.
                    item.RemoveField("Rank");
                    if (!mergeProcessor.CanHandle(this, item, InMemoryItemStore, null))
                    {
                        // this exception should never be here!
                        throw new InvalidOperationException("mergeItemProcessor returns CanHandle = false");
                    }

                    // The merge processor adds each item into the remaining line with the same
                    // code and structure.
                    mergeProcessor.Save(this, item, InMemoryItemStore);
                }

                // Ranks and item counts are recalculated only after every item has been merged,
                // because deletions and merges leave gaps in the numbering.
                FixRanksAndItemsCount();
                OnGoodsInCartUpdated();
                DataGrid.ClearSelection();
            }
            finally
            {
                EndEditData();
            }
        }

        /// <summary>
        /// Gets the items to merge. For merging items must be of same Code, Structure and datarow must contain
        /// 'ChildItemsCount' column filled. This prevent us from merging Goods with set items.
        /// </summary>
        /// <param name="itemsToMerge">The array to merge.</param>
        /// <returns>true, if process succeed; else false.</returns>
        bool GetItemsToMerge(out OutlookItem[] itemsToMerge)
        {
            // Every false return leaves the out value null.
            itemsToMerge = null;
            // At least two selected lines are needed, otherwise there is nothing to merge into.
            if (DataGrid.SelectedRowsCount < 2)
            {
                return false;
            }

            List<OutlookItem> outlookItems = new List<OutlookItem>();
            DataRow[] selectedDataRows = DataGrid.GetSelectedDataRows();

            // Quick selection item check
            if (!IsGoodsSelectionMergeable(selectedDataRows))
            {
                return false;
            }

            // now we must check wether selected items count equals same goods item and besides that child items count from detail grid on item detail from
            // for each selected item
            DataRow[] allItems = ((IndexedDataView)DataGrid.DataSource).Table.Select();
            // The full table is taken from the grid's data source rather than from the visible
            // rows. This way the counts below cover every line of the cart.
            if (selectedDataRows.IsEmpty() || allItems.IsEmpty())
            {
                return false;
            }

            // Get grouped good identifiers from selection and check all and at all if there is the same count found in selection
            Dictionary<GoodIdentifier, int> goodsWithCountFromSelectedRows = GetGroupedMergeableGoodIdentifiersFromDataRows(selectedDataRows);
            // Both dictionaries count only mergeable lines, and a good with any non-mergeable line
            // is missing from both.
            Dictionary<GoodIdentifier, int> goodsWithCountFromDataSource = GetGroupedMergeableGoodIdentifiersFromDataRows(allItems);

            foreach (KeyValuePair<GoodIdentifier, int> goodsWithCountFromSelectedRow in goodsWithCountFromSelectedRows)
            {
                // A selected good with no mergeable group in the whole cart is skipped rather than
                // failing the merge.
                if (!goodsWithCountFromDataSource.ContainsKey(goodsWithCountFromSelectedRow.Key))
                {
                    continue;
                }

                // The merge goes ahead only when every mergeable line of a good is selected. For
                // example, if 2 of 3 matching lines are selected, the whole merge is refused.
                if (goodsWithCountFromSelectedRow.Value != goodsWithCountFromDataSource[goodsWithCountFromSelectedRow.Key])
                {
                    return false;
                }

                // The first matching row in table order stays as the target line. Only the later
                // rows become items to merge into it.
                bool first = true;
                foreach (DataRow dataRow in allItems)
                {
                    string rowCode = dataRow.GetString("Code");
                    string rowStructure = dataRow.GetString("Structure");

                    // if goods matches, that means we have match group for mergeable goods, then we need to find this datarows from selection and tests mergeability for each individual goods
                    if (rowCode == goodsWithCountFromSelectedRow.Key.Code && rowStructure == goodsWithCountFromSelectedRow.Key.Structure)
                    {
                        // we need to ignore first data row, because goods item info has already been tested in upper block to IsGoodItemMergeable
                        if (first)
                        {
                            first = false;
                            continue;
                        }

                        OutlookItem dataRowWithSameGoods = InMemoryItemStore.LoadItem(dataRow.GetGuid("ItemID").Value, RelationItem.TableName);
                        // One non-editable duplicate blocks the entire merge. This avoids merging
                        // only part of the selection.
                        if (!IsGoodsInCartEditable(dataRowWithSameGoods))
                        {
                            return false;
                        }

                        outlookItems.Add(dataRowWithSameGoods);
                    }
                }
            }

            itemsToMerge = outlookItems.ToArray();
            // An empty result (for example, when every selected good was skipped) counts as a
            // failure.
            return !itemsToMerge.IsEmpty();
        }

        bool IsGoodsSelectionMergeable(DataRow[] selectedDataRows)
        {
            // cannot merge items, we need to merge parent item first
            if (selectedDataRows.Any(x => GoodsItemHelper.IsFromSetItem(x) || GoodsItemHelper.IsJoinedItem(x)))
            {
                return false;
            }

            Guid[] selectedDataIdentifiers = selectedDataRows.Select(x => x.GetGuid("ItemID").Value).ToArray();

            // we cannot merge selection if there is any child item in grid, which is not selected. For example there is goods and child item selected, but another child item for this goods exists in grid, but is not selected, so we need to break process
            if (InMemoryItemStore.ChildItems.Tables[0].Rows.OfType<DataRow>().Where(x => x.IsRowAccessible() && !selectedDataIdentifiers.Contains(x.GetGuid("ItemID").Value)).Any(x => selectedDataIdentifiers.Contains(x.GetGuid("ParentGUID") ?? x.GetGuid("JoinedToGUID") ?? Guid.Empty)))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Gets the grouped mergeable good identifiers from data rows. It returns list of positive counts of
        /// each mergeable group
        /// </summary>
        /// <param name="dataRows">The data rows.</param>
        /// <returns>List of mergeable goods identifiers with quantity</returns>
        Dictionary<GoodIdentifier, int> GetGroupedMergeableGoodIdentifiersFromDataRows(DataRow[] dataRows)
        {
            Dictionary<GoodIdentifier, int> result = new Dictionary<GoodIdentifier, int>();

            // collect list of goods and sets identifiers from selected items
            List<GoodIdentifier> mergeGoodsIdentifiers = new List<GoodIdentifier>();

            foreach (DataRow dataRow in dataRows)
            {
                string code = dataRow.GetString("Code");
                string structure = dataRow.GetString("Structure");
                GoodIdentifier goodsIdentifier = GetGoodIdentifier(code, structure);
                // Once a good is marked non-mergeable, its later rows are skipped, so one bad row
                // excludes the whole good.
                if (mergeGoodsIdentifiers.Contains(goodsIdentifier))
                {
                    continue;
                }

                if (!IsGoodItemMergeable(dataRow))
                {
                    // The good is blacklisted and any count already gathered for it is dropped.
                    mergeGoodsIdentifiers.Add(goodsIdentifier);
                    if (result.ContainsKey(goodsIdentifier))
                    {
                        result.Remove(goodsIdentifier);
                    }

                    continue;
                }

                if (result.ContainsKey(goodsIdentifier))
                {
                    result[goodsIdentifier]++;
                }
                else
                {
                    result.Add(goodsIdentifier, 1);
                }
            }

            return result;
        }

        bool IsGoodItemChildGood(DataRow dataRow)
        {
            // Only rows coming from a set can count as a set child. Only those set rows with a
            // ParentGUID qualify.
            if (!GoodsItemHelper.IsFromSetItem(dataRow))
            {
                return false;
            }

            return dataRow.GetString("ParentGUID") != null;
        }

        /// <summary>
        /// Determines whether <paramref name="goodDataRow"/> is merge-able goods item. It means that
        /// if goods item contains set items, that set item must match goods in cart and in detail grid must exist all mergeable
        /// childs removed from grid with positive quantity
        /// </summary>
        /// <param name="goodDataRow">The good data row.</param>
        /// <returns>
        ///     true to indicate that goods item is mergeable; otherwise, false.
        /// </returns>
        bool IsGoodItemMergeable(DataRow goodDataRow)
        {
            int? childItemsCount = goodDataRow.GetInteger("ChildItemsCount", 0);
            // A line with children is mergeable only if its children match the set definition
            // stored in the database.
            if (childItemsCount.Value > 0)
            {
                // The goods record is found by code and structure, with a null structure matched
                // as an empty string.
                Guid goodsItemIdentifier = ItemStore.SearchItemsIdentifiers("Code = @Code AND Structure = @Structure", "Goods",
                    new[]
                    {
                        new DbQueryParameter("@Code", goodDataRow.GetString("Code")),
                        new DbQueryParameter("@Structure", goodDataRow.GetString("Structure", string.Empty))
                    })[0].ItemGuid;

                // Set components marked as removed from the folder are excluded from the
                // comparison.
                DataRow[] goodSetInfoFromDb = ItemStore.SearchItemsIntoDataSet(
                    string.Format(@"SELECT Goods.Code, Goods.Structure, GoodsInSet.Quantity FROM GoodsInSet INNER JOIN Goods ON GoodsInSet.ChildGUID = Goods.ItemID 
                        WHERE GoodsInSet.ParentGUID = @ParentGUID AND GoodsInSet.ItemState <> {0}", (int)ItemState.isRemoved),
                    new[] { new DbQueryParameter("@ParentGUID", goodsItemIdentifier) }).Tables[0].Select();

                // If the line has children but the database defines no set, the line is not
                // mergeable.
                if (goodSetInfoFromDb.IsEmpty())
                {
                    return false;
                }

                DataRow[] goodsInCartSetInfo = GoodsItemHelper.GetChildGoods(InMemoryItemStore, new RowItem(goodDataRow, "GoodsInCart")).ToArray();
                // The child count must equal the number of components exactly, so extra or missing
                // children block the merge.
                if (goodSetInfoFromDb.Length != goodsInCartSetInfo.Length)
                {
                    return false;
                }

                // A null parent quantity makes every comparison below false, so the line is then
                // not mergeable.
                int? parentQuantity = goodDataRow.GetInteger("Quantity", null);
                foreach (DataRow dataRowWithSetInfo in goodSetInfoFromDb)
                {
                    string goodsCodeFromDb = dataRowWithSetInfo.GetString("Code");
                    string goodsStructureFromDb = dataRowWithSetInfo.GetString("Structure");
                    int quantity = dataRowWithSetInfo.GetInteger("Quantity", 0).Value;
                    bool containsGoods = false;
                    foreach (DataRow dataRow in goodsInCartSetInfo)
                    {
                        if (dataRow.GetString("Code") == goodsCodeFromDb && dataRow.GetString("Structure") == goodsStructureFromDb)
                        {
                            var cartItemQuantity = dataRow.GetInteger("Quantity", 0).Value;
                            // A child's quantity must be the set quantity times the parent
                            // quantity. For example, 2 per set with a parent quantity of 3
                            // requires 6 in the cart.
                            if (cartItemQuantity == quantity * parentQuantity)
                            {
                                containsGoods = true;
                                break;
                            }
                        }
                    }

                    if (!containsGoods)
                    {
                        return false;
                    }
                }

                return true;
            }

            // A line without children is mergeable unless it is itself a set child.
            return !IsGoodItemChildGood(goodDataRow);
        }

        /// <summary>
        /// Creates the good identifier.
        /// </summary>
        /// <param name="code">The code.</param>
        /// <param name="structure">The structure.</param>
        /// <returns>Instance of class GoodIdentifier</returns>
        GoodIdentifier GetGoodIdentifier(string code, string structure)
        {
            return new GoodIdentifier
            {
                Code = code,
                Structure = structure
            };
        }

        void MoveDownMenuItem_Click(object sender, EventArgs e)
        {
            OnMoveItemDown();
        }

        void MoveUpMenuItem_Click(object sender, EventArgs e)
        {
            OnMoveItemUp();
        }

        bool IsMoveItemPossible(out DataRow focusedRow)
        {
            focusedRow = null;

            if (DataGrid.SelectedRowsCount != 1)
            {
                return false;
            }

            // Moving only rewrites Rank, so it is offered only while the grid is sorted by Rank
            // ascending. Under any other sort the visible order would not change.
            if (!DataGrid.IsSortByRank(ColumnSortOrder.Ascending))
            {
                return false;
            }

            focusedRow = DataGrid.GetFocusedDataRow();
            if (focusedRow == null)
            {
                return false;
            }

            // Set children move only together with their parent.
            if (GoodsItemHelper.IsFromSetItem(focusedRow))
            {
                return false;
            }

            if (!ItemEditable)
            {
                return false;
            }

            return true;
        }

        bool IsMoveItemUpPossible()
        {
            DataRow ignored;
            return IsMoveItemUpPossible(out ignored);
        }

        bool IsMoveItemDownPossible()
        {
            DataRow ignored;
            return IsMoveItemDownPossible(out ignored);
        }

        bool IsMoveItemUpPossible(out DataRow focusedItem)
        {
            if (!IsMoveItemPossible(out focusedItem))
            {
                return false;
            }

            // Rank starts at 1, so the first line cannot move up.
            return Convert.ToInt32(focusedItem.GetColumnValueNormalized("Rank")) > 1;
        }

        bool IsMoveItemDownPossible(out DataRow focusedItem)
        {
            if (!IsMoveItemPossible(out focusedItem))
            {
                return false;
            }

            int index = Convert.ToInt32(focusedItem.GetColumnValueNormalized("Rank"));
            // Moving down needs at least one row after the focused line. The rank must also be
            // below the store's row count.
            return GetRowsToMoveItem(focusedItem, false).Length > 0 && index < InMemoryItemStore.RowsCount;
        }

        void OnMoveItemDown()
        {
            DataRow goodInCartToMove;
            if (!IsMoveItemDownPossible(out goodInCartToMove))
            {
                return;
            }

            MoveItem(goodInCartToMove, moveUp: false);
        }

        void OnMoveItemUp()
        {
            DataRow goodInCartToMove;
            if (!IsMoveItemUpPossible(out goodInCartToMove))
            {
                return;
            }

            MoveItem(goodInCartToMove, moveUp: true);
        }

        DataRow[] GetRowsToMoveItem(DataRow focusedItem, bool moveUp)
        {
            // The nearest neighbours come first: descending ranks when moving up, ascending when
            // moving down.
            string sort = moveUp ? "Rank DESC" : "Rank ASC";
            int focusedItemRank = focusedItem.GetInteger("Rank", 0).Value;
            Guid focusedItemId = focusedItem.GetGuid("ItemId", Guid.Empty).Value;

            return InMemoryItemStore.SearchInMemoryStore(x =>
                {
                    // The focused line and its own children are excluded, because they move as one
                    // block.
                    if (x.GetGuid("ItemID", Guid.Empty).Value.Equals(focusedItemId) ||
                        x.GetGuid("ParentGUID", Guid.Empty).Value.Equals(focusedItemId))
                    {
                        return false;
                    }

                    int rankInt = Convert.ToInt32(x.GetColumnValueNormalized("Rank"));
                    return moveUp ? rankInt < focusedItemRank : rankInt > focusedItemRank;
                },
                sort).ToArray();
        }

        void MoveItem(DataRow focusedItem, bool moveUp)
        {
            // we need to change rank order for focused item and item before or behind it depending on move direction
            string sort = moveUp ? "Rank DESC" : "Rank ASC";
            Guid focusedItemId = focusedItem.GetGuid("ItemId", Guid.Empty).Value;

            DataRow[] itemsForChange = GetRowsToMoveItem(focusedItem, moveUp);
            // The block is the focused line plus its children. Its size is the step by which the
            // neighbour's rank shifts.
            DataRow[] withChildren = InMemoryItemStore
                .SearchInMemoryStore(
                    x => x.GetGuid("ItemID", Guid.Empty).Value.Equals(focusedItemId) ||
                         x.GetGuid("ParentGUID", Guid.Empty).Value.Equals(focusedItemId), sort).ToArray();

            if (withChildren.Length == 0)
            {
                return;
            }

            DataGrid.BeginEditData();

            try
            {
                // Only the adjacent group is swapped. The first row found fixes that group (its
                // parent, or the row itself), and the loop stops at the first row of a different
                // group.
                Guid? parentGuid = null;
                foreach (DataRow row in itemsForChange)
                {
                    if (parentGuid == null)
                    {
                        parentGuid = row.GetGuid("ParentGUID") ?? row.GetGuid("ItemID");
                    }
                    else
                    {
                        Guid currentParentGuid = row.GetGuid("ParentGUID") ?? row.GetGuid("ItemID").Value;
                        if (currentParentGuid != parentGuid)
                        {
                            // Returning here still runs the finally, so EndEditData is always
                            // called.
                            return;
                        }
                    }

                    int currentRank = Convert.ToInt32(row.GetColumnValueNormalized("Rank"));
                    // Each neighbour row jumps over the whole block, and the block moves by one
                    // for each neighbour row. For example, with the focused line at rank 3, its
                    // child at 4, and a single neighbour at 2, moving up puts the neighbour at 4
                    // and the block at 2 and 3.
                    row["Rank"] = moveUp ? currentRank + withChildren.Length : currentRank - withChildren.Length;

                    foreach (DataRow needChange in withChildren)
                    {
                        currentRank = Convert.ToInt32(needChange.GetColumnValueNormalized("Rank"));
                        needChange["Rank"] = moveUp ? currentRank - 1 : currentRank + 1;
                    }
                }
            }
            finally
            {
                DataGrid.EndEditData();
            }
        }

        void DataGrid_ItemsOpening(object sender, ItemIdentificatorsEventArgs e)
        {
            // Opening from the grid is ignored while the control or its form is locked, or while
            // the focused line is not editable.
            if (isLocked || ParentItemDetailForm.IsFormLocked || !IsFocusedGoodsInCartEditable())
            {
                return;
            }

            if (e.Items.IsEmpty())
            {
                return;
            }

            // Only the first of the opened items is loaded for editing.
            LoadSelectedItemFromGridForEdit(e.Items[0].ItemGuid);
        }

        void OpenMenuItem_Click(object sender, EventArgs e)
        {
            // find detail identifiers
            Guid[] tableItems = DataGrid.GetSelectedItemIdentifiers();

            // all identifiers are in the same table
            RelationsManager relationsManager = new RelationsManager(ItemStore);
            // Each cart line is mapped to its related goods record. This assumes every line has
            // such a relation.
            Guid[] goodsInfoItemIdentifiers = tableItems.Select(x => relationsManager.GetSingleRelatedItemGuid(x, "GOODSINFO", "Goods").Value).ToArray();
            // Above the application limit, the user must confirm before many record windows are
            // opened.
            if (goodsInfoItemIdentifiers.Count() > jalsaRen.Core.ApplicationSettings.MaximumItemsToProcessWithoutConfirmation)
            {
                if (
                    MessageBoxHelper.Ask(
                        string.Format(ResourceManager.GetResourceString("MORE_ITEMS_OPEN"), goodsInfoItemIdentifiers.Count()),
                        MessageBoxIcon.Question,
                        MessageBoxDefaultButton.Button1) != DialogResult.Yes)
                {
                    return;
                }
            }

            Design.DisplayWaitCursor(
                () =>
                {
                    foreach (Guid dataIdentifier in goodsInfoItemIdentifiers)
                    {
                        FormManager.OpenRecord(dataIdentifier, "Goods", true);
                    }
                });
        }

        void EditMenuItem_Click(object sender, EventArgs e)
        {
            DataRow focusedItem = DataGrid.GetFocusedDataRow();
            if (focusedItem == null)
            {
                return;
            }

            LoadSelectedItemFromGridForEdit(focusedItem);
        }

        /// <summary>
        /// Handles the Click event of the CopyMenuItem control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void CopyMenuItem_Click(object sender, EventArgs e)
        {
            DataGrid.CopyToClipboard();
        }

        /// <summary>
        /// Handles the Click event of the PasteMenuItem control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void PasteMenuItem_Click(object sender, EventArgs e)
        {
            DataGrid.PasteFromClipboard();
        }

        /// <summary>
        /// Processes new add item shortcut for grid.
        /// </summary>
        /// <param name="msg">The MSG.</param>
        /// <param name="keyData">The key data.</param>
        /// <returns>true if process was successful; else false</returns>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // 0x100 is WM_KEYDOWN. Ctrl+Enter adds a new line and is consumed, so the grid never
            // receives it.
            if (msg.Msg == 0x100 && (keyData & Keys.Control) == Keys.Control && (keyData & Keys.KeyCode) == Keys.Return)
            {
                OnAddItemClick();
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }
    }
}
