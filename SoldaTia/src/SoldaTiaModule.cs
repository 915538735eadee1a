/*
 * Module for the IndividualDiscounts folder that supplies price-list relation grids to company and
 * goods forms. The host asks for features by name through GetSupportForFunctionality: the composed
 * table definition, the tab icon, the related-row count, the grid data source, and deletion of
 * discounts tied to a removed record. Each request works on the base table opposite the parent
 * form's folder. The table definition comes from a per-folder file with columns unioned from three
 * tables, and PriceListGridDataProvider runs the queries.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Permissions;
using ModulePermission = jalsaRen.Core.Data.Permissions.ModulePermission;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Modules;
using jalsaRen.Core.Xml.Base;
using jalsaRen.Core.Xml.TableDefinition;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Enums;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.GUI.Modules;
using System.Windows.Forms;
using System.Drawing;
using jalsaRen.Resources;
using jalsaRen.Core.Extensions;
using ResMan = jalsaRen.Resources.ResourceManager;
using jalsaRen.Core.Exceptions;
using jalsaRen.Core.GUI.Grid;
using RelationItem = jalsaRen.Core.Xml.Base.RelationItem;

namespace SoldaTia
{
    public class SoldaTiaModule : FormModuleBase, IFormModule
    {
        #region IModule Members

        protected override ModuleInformation CreateModuleInformation()
        {
            // TableDefinitionFileName is prefixed with the parent folder name when loaded, so
            // "Goods" plus "PriceList.xml" gives "GoodsPriceList.xml".
            return new ModuleInformation
                       {
                           Folder = "IndividualDiscounts",
                           Name = "SoldaTia",
                           TableDefinitionFileName = "PriceList.xml"
                       };
        }
        #endregion //IModule Members

        #region IModuleSupport members

        public object GetSupportForFunctionality(string name, Hashtable parameters)
        {
            // Unknown names give null. The "ParentOutlookForm" entry must be an
            // IRelationGridParent for the table definition, count and data source requests.
            switch (name)
            {
                case "GetRelationGridTableDefinition":
                    var form = parameters["ParentOutlookForm"] as IRelationGridParent;
                    return GetPricelistTableDefinition(form.ItemStore, form.FolderName);

                case "GetRelationGridTabIcon":
                    Image img = ResMan.Instance.GetIconAsBitmap("PriceList", IconSizes.Size16);
                    return new ImageWrapper(img);

                case "GetRelatedRecordsCount":
                    var _form = parameters["ParentOutlookForm"] as IRelationGridParent;
                    return GetRelatedRecordsCount(_form);

                case "GetRelationDataSource":
                    var relationGridParent = parameters["ParentOutlookForm"] as IRelationGridParent;
                    var tableView = parameters["TableView"] as TableView;
                    return GetRelationDataSource(relationGridParent.FolderName, relationGridParent.ItemGuid, relationGridParent.ItemStore, tableView);

                case "RemoveRelatedItems":
                {
                    // The "ItemStore", "ItemId" and "FolderName" entries are cast directly, so
                    // they must hold exactly these types.
                    return RemoveRelatedItems((IUserLicenseLocalItemStore) parameters["ItemStore"], (Guid) parameters["ItemId"], (string) parameters["FolderName"]);
                }
                default:
                    return null;
            }
        }

        public bool ExecuteFunctionality(string name, Hashtable parameters)
        {
            // No named functionality is executed here; every call returns false.
            return false;
        }

        private bool RemoveRelatedItems(IUserLicenseLocalItemStore itemStore, Guid itemGuid, string folderName)
        {
            OutlookItem[] relatedItems = null;
            // Discounts are found through the removed record's reference column,
            // Companies_INDIVIDUALDISCOUNT or Goods_INDIVIDUALDISCOUNT. When none is found the
            // method returns true without creating a permissions manager.
            switch (folderName)
            {
                case "Companies":
                    relatedItems = itemStore.SearchItems("Companies_INDIVIDUALDISCOUNT = @CompanyGUID", "IndividualDiscounts", new[]
                                                                            {
                                                                                new DbQueryParameter("@CompanyGUID", itemGuid),
                                                                            });

                    break;

                case "Goods":
                    relatedItems = itemStore.SearchItems("Goods_INDIVIDUALDISCOUNT = @GoodGUID", "IndividualDiscounts", new[]
                                                                            {
                                                                                new DbQueryParameter("@GoodGUID", itemGuid)
                                                                            });
                    break;
            }

            if (!relatedItems.Any())
            {
                return true;
            }

            var permissionsManager = PermissionsManager.Create(itemStore);
            // Delete permission is checked per discount. A denied one throws
            // RemoveRelatedItemsForbiddenException with the removed record's GUID and folder, and
            // each permitted one is deleted with its relations.
            foreach (var relatedItem in relatedItems)
            {
                if (!permissionsManager.RequestModulePermission(ModulePermission.mpDelete, relatedItem))
                {
                    throw new RemoveRelatedItemsForbiddenException(itemGuid, folderName);
                }

                itemStore.DeleteItemWithRelations(relatedItem.ItemGuid, "IndividualDiscounts");
            }

            return true;
        }

        #endregion //IModuleSupport mebers

        #region IFormModuleProvider Members

        /// <summary>
        /// Dialog sa zatial nevytvara
        /// </summary>
        public OutlookForm CreateForm(IUserLicenseLocalItemStore itemStore, IFormManager formManager, Hashtable parameters = null, Guid? itemGuid = null, bool isPrintOnly = false)
        {
            return null;
        }

        #endregion //IFormModuleProvider Members

        protected override jalsaRenRelationDataGrid CreateRelationGridInternal(IDataItemDetailForm parentForm, RelationItem relationItem, TableView tableView)
        {
            // Only the two price-list view names get the dedicated grids, which differ only in
            // layout key; other views use the base grid.
            switch (relationItem.TableViewName)
            {
                case "PriceListGoodsView":
                    return new Controls.GoodsPriceListRelationDataGrid();

                case "PriceListCompaniesView":
                    return new Controls.CompaniesPriceListRelationDataGrid();

                default:
                    return base.CreateRelationGridInternal(parentForm, relationItem, tableView);
            }
        }

        private TableDefinition GetPricelistTableDefinition(IUserLicenseLocalItemStore itemStore, string formFolderName)
        {
            // Three column sets are unioned, each guarded so a view that already holds them is not
            // extended again. These are the base table without name or caption prefix, the parent
            // folder with both prefixes, and IndividualDiscounts with a name prefix only. The
            // unprefixed base columns are what the grid reads as "ItemID".
            var tableDefinition = GetTableDefinition(itemStore, PermissionsManager.Create(itemStore), itemStore.UserLicenseHelper, formFolderName + ModuleInformation.TableDefinitionFileName);

            var tableView = tableDefinition.DefaultView;
            // based on parent folder name we need to add different table definitions
            string relatedTableDefinitionName = GetBaseTableNameByParentFolderName(formFolderName);
            if (!tableView.IsRelatedTableDefinitionAlreadyAdded(relatedTableDefinitionName))
            {
                UnionWithColumnsIntoTableViewFromAnotherTableDefinition(tableView, relatedTableDefinitionName, itemStore, false, false);
            }
            if (!tableView.IsRelatedTableDefinitionAlreadyAdded(formFolderName))
            {
                UnionWithColumnsIntoTableViewFromAnotherTableDefinition(tableView, formFolderName, itemStore);
            }
            if (!tableView.IsRelatedTableDefinitionAlreadyAdded("IndividualDiscounts"))
            {
                UnionWithColumnsIntoTableViewFromAnotherTableDefinition(tableView, "IndividualDiscounts", itemStore, true, false);
            }

            return tableDefinition;
        }

        private DataView GetRelationDataSource(string folderName, Guid itemGuid, ILocalItemStore itemStore, TableView tableView)
        {
            var dataProvider = new PriceListGridDataProvider(itemStore, tableView);
            string baseTable = GetBaseTableNameByParentFolderName(folderName);
            // The first table of the result is wrapped in an IndexedDataView keyed by the "_ID"
            // column.
            return new IndexedDataView(dataProvider.GetRelatedItems(baseTable, folderName, itemGuid).Tables[0], "_ID");
        }

        private int GetRelatedRecordsCount(IRelationGridParent form)
        {
            // A parent record not yet created has no relations, so 0 is returned without building
            // a query, matching the empty view the grid shows.
            if (!form.DataItemCreated)
            {
                return 0;
            }

            var tableDefinition = GetPricelistTableDefinition(form.ItemStore, form.FolderName);

            var relationGridDataProvider = new PriceListGridDataProvider(form.ItemStore, tableDefinition.DefaultView);
            string baseTable = GetBaseTableNameByParentFolderName(form.FolderName);
            return relationGridDataProvider.GetCountRelatedItems(baseTable, form.FolderName, form.ItemGuid);
        }

        public static OutlookItem[] GetItemsByIndividualDiscountIdentifiers(IndividualDiscount[] individualDiscountsIdentifiers, string objectType, IItemStore itemStore)
        {
            var result = new List<OutlookItem>();
            // One item per identifier is loaded from Goods or Companies, in input order with
            // repeats kept. Any other objectType throws NotSupportedException.
            foreach (IndividualDiscount identifier in individualDiscountsIdentifiers)
            {
                OutlookItem item;
                switch(objectType)
                {
                    case "Goods":
                        item = itemStore.LoadItem(identifier.GoodsItemGuid, "Goods");
                        break;

                    case "Companies":
                        item = itemStore.LoadItem(identifier.CompanyGuid, "Companies");
                        break;

                    default:
                        throw new NotSupportedException();
                }

                result.Add(item);
            }

            return result.ToArray();
        }

        private string GetBaseTableNameByParentFolderName(string parentFolderName)
        {
            // Maps the parent folder to the other side: "Goods" gives "Companies", and any other
            // folder, such as "Companies", gives "Goods".
            return parentFolderName == "Goods" ? "Companies" : "Goods";
        }

        private void UnionWithColumnsIntoTableViewFromAnotherTableDefinition(TableView tableView, string tableDefinitionModuleFolderName, IUserLicenseLocalItemStore itemStore, bool useColumnNamePrefix = true, bool useColumnCaptionPrefix = true)
        {
            string columnCaptionPrefix = null;
            // A caption prefix is read from the module's "ITEM_OUTLOOK_CAPTION" resource only when
            // requested; otherwise null is passed.
            if (useColumnCaptionPrefix)
            {
                columnCaptionPrefix = ModuleManager.GetModuleResourceString(tableDefinitionModuleFolderName, "ITEM_OUTLOOK_CAPTION");
            }

            TableDefinition tableDefinition = ModuleManager.GetTableDefinition(itemStore, tableDefinitionModuleFolderName, null);
            tableView.UnionWithColumnsFromAnotherTableDefinition(tableDefinition, useColumnNamePrefix, columnCaptionPrefix, null);
        }
    }
}
