/*
 * Grid of cart goods built on the relation data grid. It hooks the DevExpress summary and
 * clipboard events and re-raises clipboard, key, item-opening and deletability events, so the
 * owning ZalteVelForm decides what happens. Edits are cancelled while any selected row comes from
 * a set or the form is locked. A changed Discount recalculates prices on the rows that were
 * selected, between BeginEditData and EndEditData, then commits the focused row and refreshes the
 * form's header prices. Pasted rows are not inserted by the grid: each row's ItemID is resolved to
 * a stored GoodsInCart item and handed to subscribers. Format rules colour updated or unavailable
 * rows, and the custom summary adds only prices of rows included in the cart price.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using jalsaRen.Core;
using jalsaRen.Core.Data;
using jalsaRen.Core.Events;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Common.Interfaces;
using jalsaRen.Core.GUI.Data.BusinessObjects;
using jalsaRen.Core.GUI.Grid;
using ZalteVel.Utils;
using jalsaRen.Core.Data.Permissions;
using jalsaRen.Core.GUI.EventArgs;

namespace ZalteVel.Controls
{
    /// <summary>
    /// The events declared here are raised from the view handlers and overrides below, with this
    /// grid as sender.
    /// </summary>
    public class GoodsInCartGrid : jalsaRenRelationDataGrid
    {
        /// <summary>
        /// Raised once for each pasted row whose ItemID resolves to a stored GoodsInCart item,
        /// since the grid cancels its own row pasting.
        /// </summary>
        public event EventHandler<GenericEventArgs<OutlookItem>> ClipboardGoodsInCartPasting;
        public event EventHandler AfterPasteFromClipboard;
        public event EventHandler BeforePasteFromClipboard;
        public event EventHandler<HandledEventArgs> BeforeCopyToClipboard;
        /// <summary>
        /// A subscriber is required: IsDeleteMenuItemEnabled throws when none is attached, and the
        /// Argument the handler sets decides whether delete is enabled.
        /// </summary>
        public event EventHandler<GenericEventArgs<bool>> CanDeleteSelectedItems;

        public GoodsInCartGrid()
        {
            GridView.ForceClassicVisualStyle = true;

            gridView.CustomSummaryCalculate += GridView_CustomSummaryCalculate;
            gridView.ClipboardRowPasting += GridView_ClipboardRowPasting;
            GridView.AfterPasteFromClipboard += GridView_AfterPasteFromClipboard;
            GridView.BeforeCopyToClipboard += GridView_BeforeCopyToClipboard; ;
            GridView.BeforePasteFromClipboard += GridView_BeforePasteFromClipboard;

            gridView.OptionsMenu.ShowConditionalFormattingItem = false;
            gridView.OptionsLayout.StoreFormatRules = false;
            gridView.FindPanelVisible = false;

            // Append mode treats clipboard rows as new rows, and each one is then intercepted by
            // GridView_ClipboardRowPasting.
            gridView.OptionsClipboard.PasteMode = DevExpress.Export.PasteMode.Append;
        }

        /// <summary>
        /// Supplies the cart-specific view, which the GridView property below exposes publicly as
        /// the base view type.
        /// </summary>
        protected override jalsaRenGridView CreateGridView()
        {
            return new GoodsInCartGridView();
        }

        public new jalsaRenGridView GridView => base.GridView;
        public bool Editable
        {
            get { return gridView.OptionsBehavior.Editable; }
            set { gridView.OptionsBehavior.Editable = value; }
        }

        public event KeyEventHandler GridKeyDown;
        public event EventHandler<ItemIdentificatorsEventArgs> ItemsOpening;

        /// <summary>
        /// Resource keys for the base grid's delete prompts. Both remaining-items cases share
        /// DELETE_REMAINING_ITEMS, so the single-module and multi-module cases show the same text.
        /// </summary>
        protected override string CanNotDeleteItemInModuleMessageKey => "CANNOT_DELETE_ITEM_IN_MODULE";
        protected override string CanNotDeleteItemInModulesMessageKey => "CANNOT_DELETE_ITEM_IN_MODULES";
        protected override string DeleteRemainingItemsInModuleMessageKey => "DELETE_REMAINING_ITEMS";
        protected override string DeleteRemainingItemsInModulesMessageKey => "DELETE_REMAINING_ITEMS";
        protected override string SingleItemRemoveMessageKey => "SINGLE_ITEM_REMOVE";
        protected override string MoreItemsRemoveMessageKey => "MORE_ITEMS_REMOVE";

        /// <summary>
        /// Null when ItemStore is not an InMemoryItemStore, and the discount recalculation passes
        /// it on as it is.
        /// </summary>
        private InMemoryItemStore InMemoryItemStore
        {
            get { return ItemStore as InMemoryItemStore; }
        }

        /// <summary>
        /// The edit gating, superior identificator and header price refresh all dereference this,
        /// so they require the relation parent to be a ZalteVelForm.
        /// </summary>
        private ZalteVelForm CartForm
        {
            get { return RelationGridParent as ZalteVelForm; }
        }

        /// <summary>
        /// Returns true only when exactly one column is sorted, that column is Rank, and its
        /// direction matches. For example, Rank ascending plus a second sort on another column
        /// returns false, because the count is 2.
        /// </summary>
        public bool IsSortByRank(ColumnSortOrder sortOrder = ColumnSortOrder.Ascending)
        {
            var sortedColumns = GridView.SortedColumns;

            if (sortedColumns.Count != 1)
            {
                return false;
            }

            if (sortedColumns[0].FieldName != "Rank")
            {
                return false;
            }

            return sortedColumns[0].SortOrder == sortOrder;
        }

        /// <summary>
        /// Call as a pair with EndDataUpdate; the view defers its data refresh between the two
        /// calls.
        /// </summary>
        public void BeginDataUpdate()
        {
            GridView.BeginDataUpdate();
        }

        public void EndDataUpdate()
        {
            GridView.EndDataUpdate();
        }

        /// <summary>
        /// Subscribers receive the key before the base grid handles it.
        /// </summary>
        protected override void OnGridViewKeyDown(KeyEventArgs e)
        {
            GridKeyDown?.Invoke(this, e);

            base.OnGridViewKeyDown(e);
        }

        /// <summary>
        /// Raises CanDeleteSelectedItems with a new argument and returns whatever Argument the
        /// handler leaves in it.
        /// </summary>
        protected override bool IsDeleteMenuItemEnabled()
        {
            if (CanDeleteSelectedItems == null)
            {
                throw new InvalidOperationException("'CanDeleteSelectedItems' event has to be handled");
            }

            GenericEventArgs<bool> args = new GenericEventArgs<bool>();
            CanDeleteSelectedItems(this, args);

            return args.Argument;
        }

        protected override IGridUserStateKeeper CreateGridUserStateKeeper()
        {
            return new ItemIdColumnGridUserStateKeeper(gridView);
        }

        /// <summary>
        /// This grid offers no categories submenu and, in the override below, no print item; both
        /// overrides return null.
        /// </summary>
        public override DXSubMenuItem CreateCategoriesMenuItem()
        {
            return null;
        }

        public override DXMenuItem CreatePrintMenuItem()
        {
            return null;
        }

        /// <summary>
        /// Shows projectName as the NullText of the Project editor, so empty cells display it. This
        /// only happens for permission values other than All and None, and the method throws if the
        /// Project column is missing.
        /// </summary>
        public void SetDefaultProjectName(string projectName)
        {
            ColumnPermissionType projectColumnPermission = PermissionsManager.RequestColumnPermission("GoodsInCart", "Project");

            if (projectColumnPermission == ColumnPermissionType.All || projectColumnPermission == ColumnPermissionType.None)
            {
                return;
            }

            GridColumn projectColumn = gridView.Columns.FirstOrDefault(x => x.FieldName == "Project");

            if (projectColumn == null)
            {
                throw new InvalidOperationException("'Project' column was not found in gridView");
            }

            projectColumn.ColumnEdit.NullText = projectName;
        }

        protected override void GridViewHyperlinkColumnClickInternal(HyperlinkItemColumnEventArgs e)
        {
            // A click on an empty Project cell, which may be showing the default project name,
            // opens the cart form's superior item instead. The click is marked handled even when
            // there is no superior item, so base navigation never runs for it.
            if (e.ColumnDefinition.ColumnName == "Project" && GetRowCellValue(FocusedRowHandle, "Project").IsNullOrEmptyOrDefault())
            {
                ItemIdentificator superiorItemIdentificator = GetSuperiorItemIdentificator();

                if (superiorItemIdentificator != null)
                {
                    OpenItem(superiorItemIdentificator, true, false);
                }

                e.Handled = true;

                return;
            }

            base.GridViewHyperlinkColumnClickInternal(e);
        }

        /// <summary>
        /// Accepts zero or one identificator: an empty array returns and more than one throws. Cart
        /// rows in the GoodsInCart folder are announced through ItemsOpening instead of being
        /// opened; other folders go to the base opener.
        /// </summary>
        protected override void OpenItems(ItemIdentificator[] itemIdentificators, bool forceOpenDetail, bool forceOpenAttachment)
        {
            if (itemIdentificators.IsEmpty())
            {
                return;
            }

            if (itemIdentificators.Length > 1)
            {
                throw new InvalidOperationException("Unexpected count of item identificators passed");
            }

            if (itemIdentificators[0].FolderName == "GoodsInCart")
            {
                ItemsOpening?.Invoke(this, new ItemIdentificatorsEventArgs(itemIdentificators));

                return;
            }

            base.OpenItems(itemIdentificators, forceOpenDetail, forceOpenAttachment);
        }

        /// <summary>
        /// Deletes without a progress display whatever showProgress is.
        /// </summary>
        protected override void DeleteSelectedItems(bool showProgress = true)
        {
            base.DeleteSelectedItems(false);
        }

        /// <summary>
        /// The format rules need the IsGoodsItemUpdated and IsGoodsItemAvailable columns, so they
        /// are built only after base column creation.
        /// </summary>
        protected override void OnColumnsCreated()
        {
            base.OnColumnsCreated();

            CreateFormatRules();
        }

        private void CreateFormatRules()
        {
            // Both flag columns must exist before the rules are bound to them; a missing column
            // throws.
            GridColumn isGoodsItemUpdatedColumn = gridView.Columns["IsGoodsItemUpdated"];

            if (isGoodsItemUpdatedColumn == null)
            {
                throw new InvalidOperationException("IsGoodsItemUpdated column is not created");
            }

            GridColumn isGoodsItemAvailableColumn = gridView.Columns["IsGoodsItemAvailable"];

            if (isGoodsItemAvailableColumn == null)
            {
                throw new InvalidOperationException("IsGoodsItemAvailable column is not created");
            }

            GridFormatRule rule = new GridFormatRule();
            // The first rule colours the whole row (ApplyToRow) when its IsGoodsItemUpdated value
            // is 1.
            FormatConditionRuleContains ruleContains = new FormatConditionRuleContains
            {
                Values = new List<int> { 1 }
            };

            ruleContains.Appearance.ForeColor = Color.FromArgb(0, 114, 198);

            rule.ApplyToRow = true;
            rule.Column = isGoodsItemUpdatedColumn;
            rule.Rule = ruleContains;

            gridView.FormatRules.Add(rule);

            rule = new GridFormatRule();

            // The second rule gives rows whose IsGoodsItemAvailable value is 0 a different fore
            // colour.
            ruleContains = new FormatConditionRuleContains
            {
                Values = new List<int> { 0 }
            };

            ruleContains.Appearance.ForeColor = Color.FromArgb(255, 55, 55);

            rule.ApplyToRow = true;
            rule.Column = isGoodsItemAvailableColumn;
            rule.Rule = ruleContains;

            gridView.FormatRules.Add(rule);
        }

        /// <summary>
        /// The body is empty, so the actions passed in are not executed by this override.
        /// </summary>
        protected override void OnAfterDeleteSelectedItems(List<Action> actionsOnAfterDeleteItem)
        {
        }

        protected override void OnRowChanged(object sender, DataRowChangeEventArgs e)
        {
            // Intentionally left empty
        }

        protected override void OnColumnEditValueChanging(BusinessObject item, string columnName,
            ChangingEventArgs e)
        {
            // Any set row in the selection blocks the edit for the whole selection, as does a
            // locked cart form.
            if (IsAnySelectedRowFromSet() || CartForm.IsFormLocked)
            {
                e.Cancel = true;

                return;
            }

            base.OnColumnEditValueChanging(item, columnName, e);
        }

        private bool IsAnySelectedRowFromSet()
        {
            // Turns the selected handles into DataRows and stops at the first set row; with no
            // selection the result is false.
            foreach (DataRow selectedItem in GetSelectedDataRowHandles().Select(x => gridView.GetDataRow(x)).ToArray())
            {
                if (GoodsItemHelper.IsFromSetItem(selectedItem))
                {
                    return true;
                }

            }

            return false;
        }

        protected override void OnColumnChanged(object sender, DataColumnChangeEventArgs e)
        {
            // The selection is captured before the base call, and the discount recalculation below
            // works on this snapshot.
            DataRow[] selectedDataRows = GetSelectedDataRowHandles().Select(x => gridView.GetDataRow(x)).ToArray();

            base.OnColumnChanged(sender, e);

            // BeginEditData calls SuspendColumnChanged before the recalculation, and column
            // changes that arrive while handling is suspended stop here instead of triggering
            // another recalculation.
            if (IsColumnChangedSuspended())
            {
                return;
            }

            // The finally block ends the data update and resumes column-change handling even if a
            // price update throws.
            BeginEditData();
            try
            {
                // Only a Discount change triggers recalculation, and each captured row is
                // recalculated with its own Discount value.
                if (e.Column.ColumnName == "Discount")
                {
                    UpdatePricesOnSelectedRowsAfterDiscountChanged(selectedDataRows);
                }
            }
            finally 
            {
                EndEditData();
            }
        }

        protected override void OnSearchPanelPromptFolderFriendlyNameRequested(object sender, GenericEventArgs<string> args)
        {
            args.Argument = this.GetResourceString("ChildContainerGridCaptionText");
        }

        private void UpdatePricesOnSelectedRowsAfterDiscountChanged(DataRow[] selectedDataRows)
        {
            foreach (DataRow selectedDataRow in selectedDataRows)
            {
                // Each row is wrapped as a GoodsInCart RowItem, with default(decimal) passed as
                // the fallback for its Discount. The superior identificator is fetched from the
                // cart form on every iteration.
                GoodsItemHelper.UpdatePricesAfterDiscountChanged(InMemoryItemStore,
                    new RowItem(selectedDataRow, "GoodsInCart"),
                    selectedDataRow.GetDecimal("Discount", default(decimal)).Value, GetSuperiorItemIdentificator());
            }

            // Speed of GridView.RefreshData() method dependents on the amount of goods available in Cart
            // Faster method of refreshing grid data is to commit rows edited and reload those from repository store
            gridView.CloseEditor();

            // Throws when the focused row cannot be committed, so the header prices are never
            // refreshed from uncommitted values.
            if (!gridView.UpdateCurrentRow())
            {
                throw new InvalidOperationException("UpdateCurrentRow failed");
            }

            // Reload prices in header if they could be update by execution of this method
            CartForm.UpdateCartPriceControlsAfterGoodsInCartUpdate();
        }

        /// <summary>
        /// Requires CartForm to be set, because it is dereferenced without a check.
        /// </summary>
        private ItemIdentificator GetSuperiorItemIdentificator()
        {
            return CartForm.GetSuperiorItemIdentificator();
        }

        /// <summary>
        /// Saving an item here only runs its validation and returns that result.
        /// </summary>
        protected override bool SaveItem(BusinessObject item, bool displayOptionalMessages = true)
        {
            return item.Validate(displayOptionalMessages);
        }

        private void GridView_CustomSummaryCalculate(object sender, CustomSummaryEventArgs e)
        {
            // Start and Finalize are skipped, so TotalValue only accumulates per row.
            // Convert.ToDecimal turns an initial null into 0; for example, rows of 10, 5
            // (excluded) and 2.5 total 12.5.
            if (e.SummaryProcess == CustomSummaryProcess.Start ||
                e.SummaryProcess == CustomSummaryProcess.Finalize)
            {
                return;
            }

            // Rows must come from a DataView-backed source; anything else throws.
            if (!(e.Row is DataRowView))
            {
                throw new InvalidOperationException("Row has to be of DataRowView type");
            }

            if (!ShouldBePriceIncludedInCartPrice((DataRowView)e.Row))
            {
                return;
            }

            e.TotalValue = Convert.ToDecimal(e.TotalValue) + Convert.ToDecimal(e.FieldValue);
        }

        /// <summary>
        /// Each clipboard row is cancelled here. Rows are silently dropped when they are too short,
        /// when their ItemID is neither a Guid nor Guid text, or when the id matches no stored
        /// item; otherwise the stored item goes to ClipboardGoodsInCartPasting subscribers.
        /// </summary>
        private void GridView_ClipboardRowPasting(object sender, ClipboardRowPastingEventArgs e)
        {
            // our implementation wuill handle whole row pasting
            e.Cancel = true;

            // no data copied to clipboard
            if (e.OriginalValues.IsEmpty())
            {
                return;
            }

            // ItemID is located by the column's visible index, falling back to position 0 when
            // there is no ItemID column. For example, an ItemID shown third gives index 2, so a
            // pasted row of two values is dropped.
            int visibleItemIdIndex = gridView.Columns["ItemID"]?.VisibleIndex ?? 0;

            if (e.OriginalValues.Length <= visibleItemIdIndex)
            {
                return;
            }

            Guid? itemIdentificatorGuid = null;

            if (e.OriginalValues[visibleItemIdIndex] is Guid)
            {
                itemIdentificatorGuid = (Guid)e.OriginalValues[visibleItemIdIndex];
            }

            // The ItemID value may arrive either as a Guid or as text that parses as one.
            if (e.OriginalValues[visibleItemIdIndex] is String && jalsaRen.Core.Utility.IsGuid((string)e.OriginalValues[visibleItemIdIndex]))
            {
                itemIdentificatorGuid = new Guid((String)e.OriginalValues[visibleItemIdIndex]);
            }

            if (itemIdentificatorGuid.HasValue == false)
            {
                return;
            }

            // The item is looked up under the GoodsInCart folder, and a null result skips the row.
            OutlookItem itemByItemIDColumn = ItemStore.LoadItem(itemIdentificatorGuid.Value, "GoodsInCart");

            if (itemByItemIDColumn == null)
            {
                return;
            }
            
            ClipboardGoodsInCartPasting?.Invoke(this, new GenericEventArgs<OutlookItem>(itemByItemIDColumn));
        }

        /// <summary>
        /// These forwarders re-raise the view's clipboard events with the grid as sender and the
        /// original args, so a Handled value set on the copy event reaches the view.
        /// </summary>
        private void GridView_AfterPasteFromClipboard(object sender, EventArgs e)
        {
            AfterPasteFromClipboard?.Invoke(this, e);
        }

        private void GridView_BeforePasteFromClipboard(object sender, EventArgs e)
        {
            BeforePasteFromClipboard?.Invoke(this, e);
        }

        private void GridView_BeforeCopyToClipboard(object sender, HandledEventArgs e)
        {
            BeforeCopyToClipboard?.Invoke(this, e);
        }

        private bool ShouldBePriceIncludedInCartPrice(DataRowView row)
        {
            // true is passed as the fallback for a missing IncludeInCartPrice value.
            return row.Row.GetBoolean("IncludeInCartPrice", true).Value;
        }

        /// <summary>
        /// BeginEditData suspends column-change handling and then begins the data update, and
        /// EndEditData undoes them in reverse order. Call them as a pair.
        /// </summary>
        public void BeginEditData()
        {
            SuspendColumnChanged();
            BeginDataUpdate();
        }

        public void EndEditData()
        {
            EndDataUpdate();
            ResumeColumnChanged();
        }
    }
}
