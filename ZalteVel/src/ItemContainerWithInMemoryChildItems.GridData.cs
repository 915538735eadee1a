/*
 * Manages the grid of in-memory GoodsInCart rows for the container: pasting a clipboard item
 * together with its child items, moving rows with the keyboard, renumbering ranks and set
 * hierarchy, loading a chosen row into the child editor controls, and refreshing cart rows from
 * current goods data. Row changes are written into InMemoryItemStore between BeginEditData and
 * EndEditData, with EndEditData in a finally block. FixRanksAndItemsCount then renumbers Rank as
 * 1..n in the current sort order. The pasteRowRank field carries the insert position from one
 * paste to the next. isInChangingModeCounter stays above zero while an item is pushed into the
 * child controls, and ChildItemsUpdated is raised after row changes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils.Menu;
using ZalteVel.Controls;
using ZalteVel.Utils;
using jalsaRen.Core.Constants;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Events;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Data;
using jalsaRen.Core.GUI.Data.BusinessObjects;
using jalsaRen.Core.GUI.Dialogs;
using jalsaRen.Core.GUI.Extensions;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.GUI.Grid;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI.Lang;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Modules;
using jalsaRen.Core.OutlookAccess;
using jalsaRen.Core.Xml.ItemOperations;
using jalsaRen.Core.Xml.TableDefinition;

namespace ZalteVel
{
    // ReSharper disable once InconsistentNaming
    public partial class ItemContainerWithInMemoryChildItems : jalsaRen.Core.GUI.Common.Editors.UserControl, IOutlookControl, IIsChanged, IOutlookItemContainer, IDataItemContainer, IOutlookDialog, IIndexableDataItem, IItemIdentificator, ISkipChildControls, ICreateSingleRelationTextBoxContainer
    {
        /// <summary>
        /// Inserts a re-keyed copy of the pasted item at pasteRowRank, adds copies of its database
        /// child rows right after it, and moves the rows that ranked after that position to the end
        /// before renumbering everything.
        /// </summary>
        private void DataGrid_ClipboardGoodsInCartPasting(object sender, GenericEventArgs<OutlookItem> e)
        {
            // A paste is refused whenever adding is disabled, so it obeys the same rule as the add
            // button.
            if (!btnAddItem.Enabled)
            {
                return;
            }

            // A set member pasted on its own is ignored; set members are copied only as children
            // of their pasted set parent below.
            if (e.Argument.GetBoolean("IsFromSet", false) == true)
            {
                return;
            }

            // Only the copy gets a new GUID; the original GUID is still needed below as the source
            // for relation, enum value and child copies.
            var pastedItem = e.Argument.Copy();
            pastedItem.ChangeItemGuid(OutlookItem.CreateNewGuid());
            if (!CanInsertItemToCart(pastedItem, false))
            {
                return;
            }

            Design.DisplayWaitCursor(() =>
            {
                var relationsManager = new RelationsManager(InMemoryItemStore);
                var copyItemRules = FormManager.GetAssembly("GoodsInCart").Module.GetCopyItemRules();

                //Vyhodnoceni nejvyssiho ranku (v kosiku jsou budto vsechny ranky, nebo zadna)
                var dataTable = InMemoryItemStore.ChildItems.GetDataTable();

                IEnumerable<DataRow> copiedRows = null;
                // With no insert position chosen, the item goes after the highest accessible rank,
                // e.g. ranks 1..4 give 5; an empty cart gives 1.
                if (pasteRowRank == null)
                {
                    var accessibleRows = dataTable.Rows.AsEnumerable().Where(x => x.IsRowAccessible());
                    if (accessibleRows.IsEmpty())
                    {
                        pasteRowRank = 1;
                    }
                    else
                    {
                        pasteRowRank = accessibleRows.Max(x => x.GetInteger("Rank") ?? 0) + 1;
                    }
                }

                pastedItem.SetInteger("Rank", pasteRowRank.Value);

                // Select runs now and returns the rows ordered by Rank; the Where filter is lazy
                // and re-runs on every later enumeration of copiedRows.
                copiedRows = dataTable.Select($"Rank > { pasteRowRank.Value}", "Rank").Where(x => x.IsRowAccessible()).AsEnumerable();

                BeginEditData();

                try
                {
                    if (copiedRows != null)
                    {
                        // Clearing Rank takes the trailing rows out of the way while the pasted
                        // item and its children take the ranks just after pasteRowRank.
                        copiedRows.ForEach(x => x.Set("Rank", DBNull.Value));
                    }

                    // Relations, enum values and children are copied only when the parent copy was
                    // saved; the trailing rows are re-ranked either way.
                    if (InMemoryItemStore.SaveItem(pastedItem))
                    {
                        //Zkopirovat zaznam do relace EnumValues
                        relationsManager.CopyRelations(e.Argument.ItemGuid, pastedItem.ItemGuid, copyItemRules);
                        EnumValuesRelationsHelper.CopyEnumValuesRelations(ItemStore, e.Argument, pastedItem);
                        ItemCopyRelationsHelper.CreateRecordInDatabase(InMemoryItemStore, e.Argument.ItemGuid, pastedItem.ItemGuid, "GoodsInCart");

                        //Zjistit hierarchii pro novy prvek
                        OutlookItem[] children = ItemStore.SearchItems("ParentGUID = @ParentGUID", "GoodsInCart", new DbQueryParameter[] { new DbQueryParameter("@ParentGUID", e.Argument.ItemGuid) });
                        // Children are looked up in ItemStore by the original's GUID and take
                        // consecutive ranks, e.g. pasteRowRank 3 gives children 4, 5, 6.
                        int lastNewChildRank = pasteRowRank.Value + 1;

                        foreach (var originalChildItem in children)
                        {
                            //Pro kazde dite zopakuj postup - kopie polozek + hierarchie pro dalsi level
                            var copyChildItem = originalChildItem.Copy();
                            copyChildItem.ChangeItemGuid(OutlookItem.CreateNewGuid());
                            // Re-parenting to the new GUID ties each child copy to the pasted
                            // copy, not to the original.
                            copyChildItem.SetGuid("ParentGUID", pastedItem.ItemGuid);
                            copyChildItem.SetInteger("Rank", lastNewChildRank);

                            InMemoryItemStore.SaveItem(copyChildItem);

                            //Zkopirovat zaznam do relace EnumValues
                            relationsManager.CopyRelations(originalChildItem.ItemGuid, copyChildItem.ItemGuid, copyItemRules);
                            EnumValuesRelationsHelper.CopyEnumValuesRelations(ItemStore, originalChildItem, copyChildItem);
                            ItemCopyRelationsHelper.CreateRecordInDatabase(InMemoryItemStore, originalChildItem.ItemGuid, copyChildItem.ItemGuid, "GoodsInCart");

                            lastNewChildRank++;
                        }
                    }

                    //Pridat novy Rank kopii
                    if (!copiedRows.IsEmpty())
                    {
                        // Trailing rows get the last ranks in their old order, e.g. RowsCount 8
                        // with 2 trailing rows starts at 6, so they get 7 and 8.
                        var newRank = InMemoryItemStore.RowsCount - copiedRows.Count();
                        foreach (var copiedRow in copiedRows)
                        {
                            newRank++;
                            copiedRow.Set("Rank", newRank);
                        }
                    }

                    // Renumbering closes gaps and ties left by the steps above and recomputes
                    // child counts and hierarchy strings.
                    FixRanksAndItemsCount();
                    OnGoodsInCartUpdated();

                    //Priprava pro dalsi vkladani do kosiku
                    if (!copiedRows.IsEmpty())
                    {
                        // After renumbering, this is the rank just before the first moved row, so
                        // the next paste lands at the end of the block just inserted.
                        pasteRowRank = copiedRows.First().GetInteger("Rank") - 1;
                    }
                    else
                    {
                        // With nothing moved, the next paste goes after the current last
                        // accessible row.
                        pasteRowRank = dataTable.Rows.AsEnumerable().Where(x => x.IsRowAccessible()).Max(x => x.GetInteger("Rank") ?? 0);
                    }
                }
                finally
                {
                    EndEditData();
                }
            });
        }

        /// <summary>
        /// Alt+Shift+Up and Alt+Shift+Down reorder the focused item; other keys fall through to the
        /// grid.
        /// </summary>
        private void DataGrid_GridKeyDown(object sender, KeyEventArgs e)
        {
            var keyValue = e.KeyData;

            if ((keyValue & Keys.Alt) == Keys.Alt && (keyValue & Keys.Shift) == Keys.Shift)
            {
                // Masking with KeyCode strips the modifier bits so the arrow key can be compared
                // alone.
                var pureKeyCode = keyValue & Keys.KeyCode;

                if (pureKeyCode == Keys.Up)
                {
                    OnMoveItemUp();
                    e.Handled = true;
                }
                else if (pureKeyCode == Keys.Down)
                {
                    OnMoveItemDown();
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Returns the Rank of the last row in the focused row's block: the focused row plus the
        /// child rows (non-null ParentGUID) that follow it, or null when no data row is focused.
        /// </summary>
        private int? GetCurrentPasteRowRank()
        {
            if (DataGrid.GetFocusedDataRow() == null)
            {
                return null;
            }

            int pastedRowHandle = DataGrid.FocusedRowHandle + 1;
            // DBNull.Value is a single shared instance, so this reference comparison detects a row
            // with no parent; the handle bound stops the walk at the visible row count.
            while (DataGrid.GetRowCellValue(pastedRowHandle, "ParentGUID") != DBNull.Value && pastedRowHandle < DataGrid.VisibleRowsCount)
            {
                pastedRowHandle++;
            }

            // The walk stops one row past the block, e.g. focused 2 with children 3 and 4 stops at
            // 5 and returns the Rank of row 4.
            return (int?)DataGrid.GetRowCellValue(pastedRowHandle - 1, "Rank");
        }

        /// <summary>
        /// Event fires when new item is added to GoondsInCart or change of parentGUID
        /// </summary>
        private void OnGoodsInCartUpdated()
        {
            ChildItemsUpdated?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Callers pair this with EndEditData in a finally block so the grid always leaves edit
        /// mode.
        /// </summary>
        public void BeginEditData()
        {
            DataGrid.BeginEditData();
        }

        public void EndEditData()
        {
            DataGrid.EndEditData();
        }

        /// <summary>
        /// After a row is removed, ranks are closed up, listeners are told, and the panel switches
        /// to a new item before GoodsInCartItemRemoved is raised.
        /// </summary>
        internal void OnGoodsInCartItemRemoved(Guid removedItemGuid)
        {
            BeginEditData();
            try
            {
                FixRanksAndItemsCount();
                OnGoodsInCartUpdated();
                StartEditingNewItemInThePanel();

                GoodsInCartItemRemoved?.Invoke(this, EventArgs.Empty);
            }
            finally
            {
                EndEditData();
            }
        }

        /// <summary>
        /// Renumbers every row 1..n in Rank order and, for each parent, records its child count and
        /// gives each child its position-based hierarchy string.
        /// </summary>
        private void FixRanksAndItemsCount()
        {
            // The always-true predicate selects every in-memory row; the second sort key orders
            // rows that share a Rank by ParentGUID.
            var dataTable = InMemoryItemStore.SearchInMemoryStore(x => true, "Rank ASC, ParentGUID DESC");       

            if (dataTable.IsEmpty())
            {
                return;
            }
 
            int rank = 1;
            int childItemsCount = 1;
            RowItem parentOrStandardItem = null;
            foreach (DataRow row in dataTable)
            {
                // A row without a ParentGUID starts a new group, so the child counter restarts at
                // 1 for the children that follow it.
                if (row.GetColumnValueNormalized("ParentGUID") == null)
                {
                    childItemsCount = 1;
                    parentOrStandardItem = new RowItem(row, "GoodsInCart");
                }
                else
                {
                    // Rewritten for every child, so it ends as the number of children, e.g. parent
                    // P with C1, C2 ends with 2 and ranks P=1, C1=2, C2=3.
                    parentOrStandardItem["ChildItemsCount"] = childItemsCount;
                    row["HierarchyInSet"] = GoodsItemHelper.CreateHierarchyStringForChildGood(parentOrStandardItem, childItemsCount);

                    childItemsCount++;
                }

                row["Rank"] = rank;
                rank++;
            }

        }

        /// <summary>
        /// The cast requires ItemID to hold a Guid; a DBNull value throws here.
        /// </summary>
        private void LoadSelectedItemFromGridForEdit(DataRow dataRow)
        {
            var itemGuid = (Guid)dataRow["ItemID"];
            LoadSelectedItemFromGridForEdit(itemGuid);
        }

        public void LoadSelectedItemFromGridForEdit(Guid itemGuid)
        {
            // Unsaved edits in the child controls are kept unless the user agrees to discard them.
            if (ChildControlsHaveChanges && !ConfirmLoadingNewItemWhenFormHasChanges())
            {
                return;
            }

            // The business object is built over InMemoryItemStore, whereas CreateNewItem builds
            // new items over ItemStore.
            item = BusinessObjectsFactory.Create(itemGuid, RelationItem.TableName, InMemoryItemStore);
            item.LoadFromDatabase();

            // EditOrReplace always edits the selected row; EditOrAddNew edits it too, except that
            // a set parent or set member opens in Creating mode; any other setting throws.
            FormMode = new GlobalSettingsManager(ItemStore, permissionsManager).CartEditationMode switch
            {
                CartEditationType.EditOrReplace => FormMode.Editing,
                CartEditationType.EditOrAddNew => GoodsItemHelper.IsSetParentItem(item) || GoodsItemHelper.IsFromSetItem(item) ? FormMode.Creating : FormMode.Editing,
                _ => throw new ArgumentOutOfRangeException()
            };

            // A counter rather than a flag, so nesting with the increment in LoadItemToChildren
            // still unwinds to its earlier value.
            isInChangingModeCounter++;
            try
            {
                LoadItemToChildren(false);
            }
            finally
            {
                isInChangingModeCounter--;
            }
        }

        public void RefreshGridData()
        {
            //Logika pro automaticke LoadData (metoda DataGridDataUpdated ) je ponechana pouze pro folder (tj. DataTable). Zde musime unbind event, aby
            //nedochazelo k zacykleni - pak naklonovat metodu LoadData z FolderGridBase a refreshnout podrizeny item
            DataGrid.DataGridDataUpdated -= DataGrid_DataGridDataUpdated;

            //NOTE: nemeni se ve skutecnosti hodnoty v gridu, pouze naplneni DataGrid.DataTable, bindingSource a timto se vlastne nastavi hodnoty
            DataGrid.LoadData();

            // Re-subscribing after LoadData lets later grid updates reach the handler again
            // without it reacting to this reload.
            DataGrid.DataGridDataUpdated += DataGrid_DataGridDataUpdated;
        }

        /// <summary>
        /// The menu manager comes from the parent OutlookForm when there is one, otherwise from a
        /// helper keyed on this control's LookAndFeel.
        /// </summary>
        private void LoadGridStructureAndData()
        {
            IDXMenuManager menuManager;
            if (OutlookItemContainer.ParentItemDetailForm is OutlookForm outlookForm)
            {
                menuManager = outlookForm.MenuManager;
            }
            else
            {
                menuManager = MenuManagerHelper.GetMenuManager(LookAndFeel);
            }

            var cartTableDefinition = FormManager.GetTableDefinition(ItemStore, permissionsManager, ItemStore.UserLicenseHelper, RelationItem.TableName);

            DataGrid.MenuManager = menuManager;
            // InitGrid binds the grid to InMemoryItemStore with the cart table's default view; it
            // must run before LoadData fills the rows.
            DataGrid.InitGrid(InMemoryItemStore, OutlookItemContainer.ParentItemDetailForm, RelationItem, cartTableDefinition.DefaultView);

            DataGrid.LoadData();
        }

        /// <summary>
        /// Passing false keeps the current FormMode and only replaces the edited item with a fresh
        /// one.
        /// </summary>
        private void CreateNewItem(bool setCorespondingFormMode = true)
        {
            // ReSharper disable once MergeConditionalExpression - not readable
            if (setCorespondingFormMode)
            {
                FormMode = FormMode.Creating;
            }

            item = BusinessObjectsFactory.Create(OutlookItem.CreateNewGuid(), RelationItem.TableName, ItemStore);
            // New items are owned by the current user.
            item["OwnerGUID"] = permissionsManager.UserGuid;
        }

        /// <summary>
        /// Pushes the current item into every nested IOutlookControl, passing isNew through, while
        /// the changing-mode counter is raised.
        /// </summary>
        private void LoadItemToChildren(bool isNew)
        {
            isInChangingModeCounter++;
            try
            {
                ExecuteForChildFormControls<IOutlookControl>(outlookControl =>
                {
                    outlookControl.LoadControl(ItemStore, item, isNew, false);
                });
            }
            finally
            {
                isInChangingModeCounter--;
            }
        }

        private bool AggregateIsTrueForChildFormControls(Func<IOutlookControl, bool> action) => Controls.AggregateIsTrueRecursively(action);

        internal void ExecuteForChildFormControls<T>(Action<T> action) where T : class  => Controls.ExecuteRecursively<T>(action);

        /// <summary>
        /// Runs the action on every nested control of type T except the name and code text boxes.
        /// </summary>
        internal void ExecuteForChildFormControlsExceptCodeAndName<T>(Action<T> action) where T : class
        {
            Controls.ExecuteRecursively<T>(x =>
            {
                // The cast to object forces a reference comparison, because T is an unconstrained
                // class type.
                if ((object)x == srtbName || (object)x == srtbCode)
                {
                    return;
                }

                action.Invoke(x);
            });
        }



        /// <summary>
        /// Returns null when no superior item is selected, otherwise that item's GUID and folder
        /// name.
        /// </summary>
        internal ItemIdentificator GetRelatedProjectOfCurrentlyModifyingGoodsInCart()
        {
            return molSuperiorItem.SelectedItemGuid == null ? null : new ItemIdentificator(molSuperiorItem.SelectedItemGuid.Value, molSuperiorItem.SelectedItemFolderName);
        }

        /// <summary>
        /// Prepocita podrizenou polozku ciselniku podle nastavene cenove skupiny zdrojove polozky
        /// </summary>
        public void RecalculateGoodsInCartPrices(Guid? customerGuid, IEnumerable<DataRow> rows = null)
        {
            // Updates prices only, on the given rows or on every row when none are given.
            UpdateGoodsInCartData(customerGuid, rows ?? InMemoryItemStore.ChildItems.GetDataTable().Rows.AsEnumerable(), false);
        }

        public void UpdateGoodsInCartData(Guid? customerGuid)
        {
            // Updates prices and also refreshes non-price fields from the source goods item, for
            // every row.
            UpdateGoodsInCartData(customerGuid, InMemoryItemStore.ChildItems.GetDataTable().Rows.AsEnumerable(), true);
        }

        /// <summary>
        /// Compares each accessible row with its goods data for customerGuid, copies changed
        /// values, and sets IsGoodsItemAvailable and IsGoodsItemUpdated to updateMark or 0.
        /// </summary>
        private void UpdateGoodsInCartData(Guid? customerGuid, IEnumerable<DataRow> rows, bool updateNonPriceFields)
        {
            var updateMark = 1;

            BeginEditData();
            try
            {
                //Ziskat savy cenikove skupin ciselniku podrizenych polozek
                var itemGoodsPrices = GetGoodsItemsPrices(customerGuid);

                // With no goods data nothing is touched; the finally block still ends editing.
                if (itemGoodsPrices.IsEmpty())
                {
                    return;
                }

                foreach (var row in rows)
                {
                    if (!row.IsRowAccessible())
                    {
                        continue;
                    }

                    var item = OutlookItem.LoadItemFromDataRow(row, InMemoryItemStore.GetPrimaryKeyColumnName(), "GoodsInCart");

                    //Nastavit aktualni cenu a dalsi parametry
                    item.SetDecimal("IsGoodsItemUpdated", 0);
                    // Both flags are reset on every run, so marks left from an earlier update are
                    // cleared.
                    item.SetDecimal("IsGoodsItemAvailable", 0);

                    //Pokud nebyla ulozena puvodni dark informace z ciselniku (tj. zaznam byl vytvoren pred tvorbou POL)

                    var goodsItemDataFromDb = itemGoodsPrices[item.ItemGuid];
                    // Rows with no linked goods item keep both flags at 0 but are still saved back
                    // and reported.
                    if (goodsItemDataFromDb.GoodsItemGuid != null)
                    {
                        bool updateGoodsInCartFields = false;
                        item.SetDecimal("IsGoodsItemAvailable", updateMark);

                        // A customized list price leaves every price field alone, and the discount
                        // and other-currency recalculation below is skipped as well.
                        if (!row.GetBoolean("ListPriceCustomized", false).Value)
                        {
                            // Missing cart values count as 0 here, so a null price in the cart
                            // matching 0 in the goods data is not a change.
                            if (goodsItemDataFromDb.ListPrice != item.GetDecimal("ListPrice", 0).Value ||
                            goodsItemDataFromDb.SalePrice != item.GetDecimal("SalePrice", 0).Value || goodsItemDataFromDb.Discount != item.GetDecimal("Discount", 0).Value || goodsItemDataFromDb.SalePriceCurrency != item.GetGuid("SaleCurrencyEn") ||
                            goodsItemDataFromDb.PurchasePrice != item.GetDecimal("PurchasePrice", 0).Value || goodsItemDataFromDb.PurchaseCurrency != item.GetGuid("PurchaseCurrencyEn"))
                            {
                                updateGoodsInCartFields = true;
                                item.SetDecimal("ListPrice", goodsItemDataFromDb.ListPrice);
                                item.SetDecimal("SalePrice", goodsItemDataFromDb.SalePrice);
                                item.SetDecimal("Discount", goodsItemDataFromDb.Discount);
                                item.SetGuid("SaleCurrencyEn", goodsItemDataFromDb.SalePriceCurrency);
                                item.SetDecimal("PurchasePrice", goodsItemDataFromDb.PurchasePrice);
                                item.SetGuid("PurchaseCurrencyEn", goodsItemDataFromDb.PurchaseCurrency);
                            }

                            //Update PrevPrice, DirectDiscountAmount, InformativeRebateDiscountAmount, EndPrice, DiscountEndPrice fields (based on Discount)
                            GoodsItemHelper.UpdateDiscountOnGoodsInCart(InMemoryItemStore, item, item.GetDecimal("Discount", 0).Value);

                            //Update XXX_Other currency
                            GoodsItemHelper.UpdateOtherCurrencyFields(InMemoryItemStore, item, GetSuperiorItemIdentificator());
                        }

                        // Loads the source goods item from the Goods folder to copy its non-price
                        // fields.
                        if (updateNonPriceFields)
                        {
                            //Refresh All others fields without prices
                            var goodsItem = ItemStore.LoadItem(goodsItemDataFromDb.GoodsItemGuid.Value, "Goods");

                            //Ponechat puvodni (vyse aktualizovane, resp. neztracet zaznam vlozeny ze schranky nebo vytvoreny prvek) clenskou cenu
                            foreach (var priceColumn in new[] { "SalePrice", "SaleCurrencyEn" })
                            {
                                goodsItem.RemoveField(priceColumn);
                            }

                            // Other-currency reference fields are removed too, so the values just
                            // recalculated are not overwritten.
                            foreach (var column in GetMaintainedReferenceFieldsForOtharCurrency().Distinct())
                            {
                                goodsItem.RemoveField(column);
                            }

                            foreach (string columnName in goodsItem?.ColumnNames)
                            {
                                // Only user fields that exist in the cart item, are writable and
                                // differ are copied.
                                if (!CommonSystemFields.Collection.Contains(columnName) && item.ContainsField(columnName) && !item.IsFieldReadOnly(columnName) && !Equals(item[columnName], goodsItem[columnName]))
                                {
                                    // A difference between two empty or default values is not
                                    // counted, so it neither copies nor flags the row.
                                    if (!item[columnName].IsNullOrEmptyOrDefault() || !goodsItem[columnName].IsNullOrEmptyOrDefault())
                                    {
                                        updateGoodsInCartFields = true;
                                        item[columnName] = goodsItem[columnName];
                                    }
                                }
                            }
                        }

                        // IsGoodsItemUpdated marks rows whose prices or other fields actually
                        // changed in this run.
                        if (updateGoodsInCartFields)
                        {
                            item.SetDecimal("IsGoodsItemUpdated", updateMark);
                        }
                    }
       
                    InMemoryItemStore.SaveItemIntoRow(item, row);
                    // ChildItemsUpdated is raised once per saved row, not once per call.
                    OnGoodsInCartUpdated();
                }
            }
            finally
            {
                EndEditData();
            }
        }
    }
}
