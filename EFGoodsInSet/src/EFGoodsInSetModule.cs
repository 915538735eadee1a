/*
 * The module registers the GoodsInSet folder and builds the relation grid shown on a Goods item.
 * It answers two host requests through GetSupportForFunctionality: counting a goods item's set
 * rows, and deleting set rows when a Goods item is removed. GetTableDefinition loads the module's
 * own definition and merges Goods columns into a copy of its default view, so set rows can show
 * goods fields. RemoveRelatedItems finds every GoodsInSet row that names the item as parent or
 * child. It checks delete permission on each row before deleting it.
 */
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Permissions;
using ModulePermission = jalsaRen.Core.Data.Permissions.ModulePermission;
using jalsaRen.Core.Exceptions;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.Enums;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI.Modules;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Licence;
using jalsaRen.Core.Modules;
using jalsaRen.Core.Xml.Base;
using jalsaRen.Core.Xml.TableDefinition;
using EFGoodsInSet.TabPageGrid;
using System;
using System.Collections;
using System.Collections.Generic;
using DataItem = jalsaRen.Core.Data.OutlookItem;
using RelationItem = jalsaRen.Core.Xml.Base.RelationItem;

namespace EFGoodsInSet
{
    public class EFGoodsInSetModule : FormModuleBase, IFormModule
    {
        protected override ModuleInformation CreateModuleInformation()
        {
            // These values name the folder and the XML table definition file that the base class
            // works from for this module.
            var ModInfo = new ModuleInformation
            {
                Folder = "GoodsInSet",
                Name = "EFGoodsInSet",
                TableDefinitionFileName = "GoodsInSet.xml"
            };

            return ModInfo;
        }

        protected override ItemDetailContainerBase ClassicItemDetailLayoutLayer => throw new NotImplementedException();
        protected override ItemDetailContainerBase ModernItemDetailLayoutLayer => throw new NotImplementedException();

        public OutlookForm CreateForm(IUserLicenseLocalItemStore itemStore, IFormManager formManager,
            Hashtable parameters = null, Guid? itemGuid = null, bool isPrintOnly = false)
        {
            throw new NotImplementedException();
        }

        public bool ExecuteFunctionality(string name, Hashtable parameters)
        {
            return false;
        }

        public object GetSupportForFunctionality(string name, Hashtable parameters)
        {
            // The request name picks the branch; any name not listed here falls through and
            // returns null.
            switch (name)
            {
                case "GetRelatedRecordsCount":

                    // The hashtable must carry ItemStore, ParentOutlookForm and TableView entries
                    // of these types; a missing ParentOutlookForm makes the ItemGuid read below
                    // fail.
                    var itemStore = (ILocalItemStore)parameters["ItemStore"];
                    var parentOutlookForm = (IRelationGridParent)parameters["ParentOutlookForm"];
                    var tableView = (TableView)parameters["TableView"];
                    var dataProvider = new GoodsInSetGridDataProvider(itemStore, tableView,
                        parentOutlookForm.ItemGuid);
                    // The count comes from GetDataCount, which matches on ParentGUID alone rather
                    // than running the grid's join query.
                    return dataProvider.GetDataCount();
                case "RemoveRelatedItems":
                    // The bool result is returned boxed as object.
                    return RemoveRelatedItems(parameters);

            }
            return null;
        }

        /// <summary>
        /// The parent form's item guid becomes the set's ParentGUID, so the grid lists that item's
        /// components.
        /// </summary>
        public override IGridTabPageDataGrid CreateRelationGrid(IDataItemDetailForm parentOutlookForm, RelationItem relationItem, TableView tableView)
        {
            return new GoodsInSetDataGrid(parentOutlookForm.ItemStore, tableView, parentOutlookForm.ItemGuid);
        }

        /// <summary>
        /// Переопределение метода базового класса.
        /// Добавляем в таблицу представления GoodsInSet поля из представления Goods.
        /// </summary>
        /// <param name="xmlFileName"> Может отсутствовать (null)  </param>
        public override TableDefinition GetTableDefinition(IItemStore itemStore, PermissionsManager permissionsManager,
            UserLicenseHelper userLicenseHelper, string xmlFileName = null)
        {
            // На выходе получаем таблицу представления GoodsInSet в которую добавлтеы поля из таблицы Goods
            var SelfTableDefinition = base.GetTableDefinition(itemStore, permissionsManager, userLicenseHelper, xmlFileName);

            // Клонируем таблицу представлений
            var tableViewClone = (TableView)SelfTableDefinition.DefaultView.Clone();
            // Если еще не были добавлены поля из таблицы Goods
            if (!tableViewClone.IsRelatedTableDefinitionAlreadyAdded("Goods"))
            {
                // Получаем трублицу представлений таблицы Goods
                var goodsTableDefinition = ModuleManager.GetTableDefinition(itemStore, permissionsManager, userLicenseHelper, "Goods", null);
                // Добавляем в нашу таблицу представлений поля из таблицы Goods,
                tableViewClone.UnionWithColumnsFromAnotherTableDefinition(goodsTableDefinition, true, null, new[] { "SalePrice", "StateEn" });
            }
            // The returned definition holds the merged clone as its only view, and the base
            // definition's DefaultView is left as it was.
            return new TableDefinition(SelfTableDefinition.TableName, new List<TableView> { tableViewClone }, null);
        }

        private bool RemoveRelatedItems(Hashtable parameters)
        {
            var itemStore = (IUserLicenseLocalItemStore)parameters["ItemStore"];
            var folderName = (string) parameters["FolderName"];
            // Unboxing requires ItemId to be present and hold a Guid; a null entry throws here.
            var itemGuid = (Guid) parameters["ItemId"];

            // Only deleting a Goods item has related set rows, so any other folder reports success
            // without touching the store.
            if (folderName != "Goods")
                return true;

            DataItem[] forRemove;

            // The single @ItemGUID parameter fills both conditions, so a goods item loses the rows
            // of its own set and its membership in other sets.
            var wherePart = "ParentGUID = @ItemGUID OR ChildGUID = @ItemGUID";
            var parameters1 = new DbQueryParameter("@ItemGUID", itemGuid).ConvertToArray();

            forRemove = itemStore.SearchItems(wherePart, "GoodsInSet", parameters1, null);

            if (forRemove.IsEmpty())
                return true;

            // The permissions manager is created only once there is at least one row to delete.
            var permissionsManager = PermissionsManager.Create(itemStore);

            foreach (var itm in forRemove)
            {
                // Rows are checked and deleted one at a time. With three rows where the second is
                // forbidden, the first is already deleted when the exception is thrown, and the
                // third is kept.
                if (!permissionsManager.RequestModulePermission(ModulePermission.mpDelete, itm))
                    throw new RemoveRelatedItemsForbiddenException(itemGuid, folderName);

                itemStore.DeleteItemWithRelations(itm.ItemGuid, "GoodsInSet");
            }

            return true;

        }

    }
}
