/*
 * Read-only relation grid listing price-list rows that pair companies with goods for the record
 * open in the parent form. Menu states come from column and record permissions on
 * IndividualDiscounts, and from export limits checked on both the grid's table and the related
 * table. Setting an individual discount, by menu or double-click, turns the selected rows into
 * IndividualDiscount identifiers and requires one shared goods currency. It then opens
 * IndividualDiscountDialog and reloads the grid after OK. Opening a row opens the record on the
 * side opposite the parent form.
 */
using System.Collections.Generic;
using jalsaRen.Core.Data;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI.EventArgs;
using jalsaRen.Core.GUI.Grid;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.Extensions;
using jalsaRen.Resources;
using jalsaRen.Core.Data.Permissions;
using DevExpress.XtraGrid.Views.Grid;
using System.Data;
using System;
using System.Linq;
using System.Drawing;
using System.Reflection;
using DevExpress.Utils.Menu;
using System.Windows.Forms;
using jalsaRen.Core.Resources;
using DataLoadEventArgs = jalsaRen.Core.GUI.Grid.DataLoadEventArgs;
using ResourceManager = jalsaRen.Resources.ResourceManager;

namespace SoldaTia.Controls
{
	internal class PriceListRelationDataGrid : jalsaRenRelationDataGrid
    {
        public PriceListRelationDataGrid()
        {     
            this.gridView.OptionsBehavior.Editable = false;                                 
        }

        public override DXMenuItem CreateSetupIndividualDiscountMenuItem()
        {
            // The caption comes from the resources of the runtime type's assembly, and BeginGroup
            // starts a new menu group before this item.
            return new DXMenuItem(StaticCachedResourceStringManager.GetResourceString(Assembly.GetAssembly(GetType()), "MENU_SETUP_INDIVIDUAL_DISCOUNT"))
            {
                Image = ResourceManager.Instance.GetIconAsBitmap("IndividualDiscounts", IconSizes.Size16),
                BeginGroup = true
            };
        }

        public override DXSubMenuItem CreateCategoriesMenuItem()
        {
            return null;
        }

        public override DXMenuItem CreateCopyRecordMenuItem()
        {
            return null;
        }

        /// <summary>
        /// The discount, price and currency columns must all be writable. One read-only column, or
        /// one not enabled on any selected record, blocks setting individual discounts.
        /// </summary>
        private readonly string[] permissionKeyFieldsToCheck = { "Discount", "Price", "CurrencyEn" };

        protected override void SetMenuItemStateInternal(object sender, MenuItemEventArgs e)
        {
            base.SetMenuItemStateInternal(sender, e);

            // The menu id is carried in Tag. Untagged items, and ids not listed below, keep the
            // state the base class gave them.
            string menuId = Convert.ToString(e.MenuItem.Tag);
            if (string.IsNullOrEmpty(menuId))
            {
                return;
            }

            switch (menuId)
            {
                case "MENU_ITEM_SET_INDIVIDUAL_DISCOUNT":
                    {
                        e.MenuItem.Enabled = CheckIndividualDiscountSetPermission();
                        return;
                    }
                case "MENU_ITEM_EXPORT":
                // Export and bulk print are checked against the grid's total row count, while
                // print uses only the count of selected items.
                case "MENU_ITEM_BULKPRINT":
                    {
                        e.MenuItem.Enabled = CanPerformeExportOrBulkPrint();
                        return;
                    }
                case "MENU_ITEM_PRINT":
                    {
                        e.MenuItem.Enabled = CanPerformePrint();
                        return;
                    }
            }
        }

        protected override void OpenItems(ItemIdentificator[] itemIdentificators, bool forceOpenDetail, bool forceOpenAttachment)
		{
            if(RelationGridParent == null)
            {
                return;
            }

			// Rows pair a company with goods, so on a goods form the company records are opened
			// and on any other form the goods records. One record is opened per identifier, and
			// nothing happens without a parent.
			var folderName = RelationGridParent.FolderName == "Goods" ? "Companies" : "Goods";
            foreach (var identificator in itemIdentificators)
            {
                RelationGridParent.FormManager.OpenRecord(identificator.ItemGuid, folderName, true);
            }
        }

        protected override void SetupIndividualDiscountItemClick()
        {
            OpenSetIndividualDiscountDialog();
        }

        protected override void OnGridViewRowDoubleClick(ItemIdentificator identificator)
        {
            if (!CheckIndividualDiscountSetPermission())
            {
                return;
            }

            OpenSetIndividualDiscountDialog();
        }

        protected override object ProvideDataInternal(DataLoadEventArgs args)
        {
            // Before the parent's record exists there is nothing to relate to, so an empty view is
            // shown and no query runs. The module's GetRelatedRecordsCount returns 0 for the same
            // case.
            if (RelationGridParent.DataItemCreated)
            {
                return base.ProvideDataInternal(args);
            }

            return new DataView(new DataTable());
        }

        private void OpenSetIndividualDiscountDialog()
        {
            // Order matters: an empty selection ends here, mixed goods currencies end with a
            // warning, and only then is the modal dialog shown. The grid reloads only after OK.
            var individualDiscounts = GetIndividualDiscounts();
            if (individualDiscounts.Length == 0)
            {
                return;
            }

            if (!CheckGoodsPriceCurrency(individualDiscounts))
            {
                return;
            }

            using (var _individualDiscountDialog = new IndividualDiscountDialog(ItemStore, RelationGridParent.FormManager, individualDiscounts))
            {
                if (_individualDiscountDialog.ShowDialog() == DialogResult.OK)
                {
                    LoadDataAsync();
                }
            }
        }

        private bool CheckIndividualDiscountSetPermission()
        {
            // The first pass checks column permissions on the IndividualDiscounts table. The
            // second pass checks each selected row: record permissions for an existing discount,
            // new-item permissions when none exists yet. Each existing discount is reloaded once
            // per key field, so 4 selected rows with discounts cost 12 LoadItem calls.
            foreach (var keyFieldToCheck in permissionKeyFieldsToCheck)
            {
                if (PermissionsManager.RequestColumnPermission("IndividualDiscounts", keyFieldToCheck) == ColumnPermissionType.Readonly)
                {
                    return false;
                }
            }

            var individualDiscounts = GetIndividualDiscounts();
            foreach (var individualDiscounte in individualDiscounts)
            {
                foreach (var keyFieldToCheck in permissionKeyFieldsToCheck)
                {
                    if (individualDiscounte.ItemGuid.HasValue)
                    {
						var individualDiscountOutlookItem = ItemStore.LoadItem(individualDiscounte.ItemGuid.Value, "IndividualDiscounts");
						// A discount GUID that no longer loads counts as not permitted.
						if (individualDiscountOutlookItem == null)
						{
							return false;
						}

                        if (ControlPermissions.GetControlPermissionType(individualDiscountOutlookItem, keyFieldToCheck, false) != ControlPermissionType.Enabled)
                        {
                            return false;
                        }
                    }
                    else
                    {
                        if (ControlPermissions.GetNewItemControlPermissionType("IndividualDiscounts", keyFieldToCheck) != ControlPermissionType.Enabled)
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        private bool CheckGoodsPriceCurrency(IndividualDiscount[] individualDiscountIdentifiers)
        {
            // A single goods item always passes; otherwise every loaded goods item must have the
            // same SaleCurrencyEn. On a goods form every row carries the parent goods, so this can
            // fail on a company form, for example with two selected goods in different currencies.
            var goodsItems = SoldaTiaModule.GetItemsByIndividualDiscountIdentifiers(individualDiscountIdentifiers, "Goods", ItemStore);
            if (goodsItems.Length == 1 || OutlookItemUtility.HaveAllOutlookItemsSameValueInField(goodsItems, "SaleCurrencyEn"))
            {
                return true;
            }

            MessageBoxHelper.Warn(StaticCachedResourceStringManager.GetResourceString(Assembly.GetExecutingAssembly(), "GOODS_IN_DIFFER_CURRENCY"));

            return false;
        }

        private IndividualDiscount[] GetIndividualDiscounts()
        {
            var result = new List<IndividualDiscount>();
            var individualDiscountHelper = new IndividualDiscountsHelper(ItemStore);

            foreach (var rowView in GetSelectedRowViews())
            {
                // Company and goods GUIDs are read with .Value, so every selected row must carry
                // both. Without a discount GUID in the row, the helper looks one up by the
                // company-goods pair. A null result stays in the identifier and is treated as a
                // discount still to be created.
                Guid companyGuid = GetItemGuidByFolderName(rowView, "Companies").Value;
                Guid goodsGuid = GetItemGuidByFolderName(rowView, "Goods").Value;
                
                var IndividualDiscountGuid = GetItemGuidByFolderName(rowView, "IndividualDiscounts");
                if (!IndividualDiscountGuid.HasValue)
                {
                    IndividualDiscountGuid = individualDiscountHelper.GetIndividualDiscountGuid(companyGuid, goodsGuid);
                }

                result.Add(new IndividualDiscount(companyGuid, goodsGuid, IndividualDiscountGuid));
            }

            return result.ToArray();
        }

        private DataRowView[] GetSelectedRowViews()
        {
            var selectedRowHandles = GridView.GetSelectedDataRowHandles(true);
            if (selectedRowHandles.IsEmpty())
            {
                return new DataRowView[0];
            }

            var result = new List<DataRowView>();
            foreach (int selectedRowHandle in selectedRowHandles)
            {
                // The cast requires the grid to be bound through a DataView.
                var currentRowView = (DataRowView)GridView.GetRow(selectedRowHandle);
                result.Add(currentRowView);
            }

            return result.ToArray();
        }

        private Guid? GetItemGuidByFolderName(DataRowView rowView, string folderName)
        {
            // This local holds the base table, the side opposite the parent form, whose columns
            // are unprefixed. On a goods form it is "Companies": "Companies_ItemID" minus
            // "Companies_" gives "ItemID". "Goods_ItemID" and "IndividualDiscounts_ItemID" stay as
            // they are.
            string gridParentFolderName = RelationGridParent.FolderName == "Goods" ? "Companies" : "Goods";

            string fieldName = (folderName + "_ItemID").Replace((gridParentFolderName + "_"), "");

            return rowView.Row.GetGuid(fieldName);
        }

        private string GetRelatedTable()
        {
            // Derived from the table view name: "PriceListGoodsView" gives "Goods", and any name
            // without "Goods" gives "Companies".
            return TableView.Name.IndexOf("Goods") > -1 ? "Goods" : "Companies";
        }

        private bool CanPerformeExportOrBulkPrint()
        {
            int itemsCount = this.GridView.DataRowCount;

            // Export must be allowed for this row count on both the grid's table and the related
            // table.
            if (!(ControlPermissions.IsExportEnabled(TableName, itemsCount)))
            {
                return false;
            }

            if (!(ControlPermissions.IsExportEnabled(GetRelatedTable(), itemsCount)))
            {
                return false;
            }

            return true;
        }

        private bool CanPerformePrint()
        {
            int itemsCount = GetSelectedItemIdentifiers().Count();

            if (!(ControlPermissions.IsExportEnabled(TableName, itemsCount)))
            {
                return false;
            }

            if (!(ControlPermissions.IsExportEnabled(GetRelatedTable(), itemsCount)))
            {
                return false;
            }

            return true;
        }
    }
}
