/*
 * Builds the module for goods placed in a cart. It takes its own table definition and, on the
 * first request per instance, adds the Goods module's columns to the default view. It skips
 * columns the view already has and the goods-only columns listed in a field. It answers two
 * functionality requests: deleting the GoodsInCart items related to a superior item, with a delete
 * permission check on each, and passing relation data source requests to the module of the parent
 * form's folder. It creates no form and executes no functionality.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Permissions;
using ModulePermission = jalsaRen.Core.Data.Permissions.ModulePermission;
using jalsaRen.Core.Exceptions;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.Enums;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI.Modules;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Licence;
using jalsaRen.Core.Modules;
using jalsaRen.Core.Modules.Interfaces;
using jalsaRen.Core.Xml.TableDefinition;

namespace EFGoodsInCart
{
    public class EFGoodsInCartModule : FormModuleBase, IFormModule, IModule {
        /// <summary>
        /// Set after the first merge so later calls skip it. Nothing resets it, so the merge runs
        /// at most once per module instance.
        /// </summary>
        private bool definitionCreated;        
        /// <summary>
        /// Goods columns kept out of the merged view even when the cart definition lacks them.
        /// </summary>
        private readonly List<string> goodsSpecificColumns = new List<string> {"InventoryQuantity", "SalePriceDefaultCurrency", "DefaultCurrencyEn", "SuperiorGood", "StateEn"};

        protected override ModuleInformation CreateModuleInformation() {
            return new ModuleInformation { Folder = "GoodsInCart", Name = nameof(EFGoodsInCart), TableDefinitionFileName = "GoodsInCart.xml" };
        }
        public override TableDefinition GetTableDefinition(IItemStore itemStore, PermissionsManager permissionsManager, UserLicenseHelper userLicenseHelper, string xmlFileName = null) {
            var tableDefinition = base.GetTableDefinition(itemStore, permissionsManager, userLicenseHelper, xmlFileName);

            if (!definitionCreated) {
                var defaultModuleDefinition = ModuleManager.GetTableDefinition(itemStore, permissionsManager, userLicenseHelper, "Goods");
                foreach (TableColumn defaultModuleColumn in defaultModuleDefinition.Columns) {
                    // For example, a Goods column absent from the cart view is added,
                    // "InventoryQuantity" is skipped even if absent, and a column already in the
                    // view is not added a second time.
                    if (!tableDefinition.DefaultView.ContainsColumn(defaultModuleColumn.ColumnName) && !goodsSpecificColumns.Contains(defaultModuleColumn.ColumnName)) {
                        tableDefinition.DefaultView.AddColumn(defaultModuleColumn);
                    }
                }
                definitionCreated = true;
            }
            return tableDefinition;
        }
        /// <summary>
        /// The hashtable must hold "ItemStore" as an IUserLicenseLocalItemStore and "ItemId" as a
        /// Guid. A missing or differently typed entry makes the casts throw.
        /// </summary>
        private bool RemoveRelatedItems(Hashtable parameters) {
            var itemStore = (IUserLicenseLocalItemStore)parameters["ItemStore"];
            var itemGuid = (Guid)parameters["ItemId"];

            return RemoveGoodsInCartItems(itemStore, itemGuid);
        }
        private static bool RemoveGoodsInCartItems(IUserLicenseLocalItemStore itemStore, Guid superiorItemGuid) {
            var relationsManager = new RelationsManager(itemStore);
            // Fetches the GoodsInCart items related to the superior item, ordered by Rank
            // descending.
            var relatedItems = relationsManager.GetRelatedItemsAsOutlookItems(superiorItemGuid, "GoodsInCart", "GOODSINCART", default(string), "Rank DESC");

            // With no related items there is nothing to delete, so removal counts as successful.
            if (relatedItems.IsEmpty()) {
                return true;
            }
            var permissionsManager = PermissionsManager.Create(itemStore);
            foreach (OutlookItem item in relatedItems) {
                // Permission is checked item by item. The first refusal throws, and items deleted
                // earlier in the loop stay deleted.
                if (!permissionsManager.RequestModulePermission(ModulePermission.mpDelete, item)) {
                    throw new RemoveRelatedItemsForbiddenException(superiorItemGuid, "GoodsInCart");
                }
                itemStore.DeleteItemWithRelations(item.ItemGuid, "GoodsInCart");
            }
            // This method either returns true or throws, so callers learn of failure only through
            // exceptions.
            return true;
        }
        /// <summary>
        /// Only two names are handled; any other name yields null.
        /// </summary>
        public object GetSupportForFunctionality(string name, Hashtable parameters) {
            if (name == "RemoveRelatedItems") {
                return RemoveRelatedItems(parameters);
            }
            if (name == "GetRelationDataSource") {
                // Goods in a cart are listed in the cart's form, whose module holds them.
                return ModuleManager.GetSupportForFunctionality(((IRelationGridParent)parameters["ParentOutlookForm"]).FolderName, name, parameters);
            }
            return null;
        }
        public bool ExecuteFunctionality(string name, Hashtable parameters) {
            // No functionality is executed here, so every name reports false.
            return false;
        }

        /// <summary>
        /// Goods in a cart are edited inside the cart's form, so this module has no form of its own.
        /// </summary>
        public OutlookForm CreateForm(IUserLicenseLocalItemStore itemStore, IFormManager formManager, Hashtable parameters = null, Guid? itemGuid = null, bool isPrintOnly = false) {
            return null;
        }

        protected override string CopyItemRulesResourceName => "EFGoodsInCart.CopyItemRules.xml";
        protected override ItemDetailContainerBase ClassicItemDetailLayoutLayer => throw new NotImplementedException();
        protected override ItemDetailContainerBase ModernItemDetailLayoutLayer => throw new NotImplementedException();
        ItemDetailContainerBase IFormModule.GetItemDetailContainer(LayoutTypes layoutType) {
            return base.GetItemDetailContainer(layoutType);
        }
        ModuleInformation IModule.ModuleInformation => base.ModuleInformation;
    }
}
