/*
 * Handles cascade deletion for the "Prices" folder: a "RemoveRelatedItems" request finds Prices
 * items that point to a deleted Goods or SalePrices item and deletes each one after a
 * delete-permission check.
 */
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Permissions;
using ModulePermission = jalsaRen.Core.Data.Permissions.ModulePermission;
using jalsaRen.Core.Exceptions;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI.Modules;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Modules;
using jalsaRen.Core.Modules.Interfaces;
using System;
using System.Collections;

namespace EFPrices
{
    public class EFPricesModule : FormModuleBase, IFormModule, IModule
    {
        #region Editors
        protected override ItemDetailContainerBase ClassicItemDetailLayoutLayer
        {
            get { throw new NotImplementedException(); }
        }

        protected override ItemDetailContainerBase ModernItemDetailLayoutLayer
        {
            get { throw new NotImplementedException(); }
        }

        protected override ModuleInformation CreateModuleInformation()
        {
            return (new ModuleInformation
            {
                Folder = "Prices",
                Name = "EFPrices"
            });
        }

        #endregion

        #region IFormModule members
        public OutlookForm CreateForm(IUserLicenseLocalItemStore itemStore, IFormManager formManager, Hashtable parameters = null, Guid? itemGuid = default(Guid?), bool isPrintOnly = false)
        {
            throw new NotImplementedException();
        }

        #endregion

        #region IModuleFunctionalityCallback Members

        public bool ExecuteFunctionality(string name, Hashtable parameters)
        {
            return false;
        }

        /// <summary>
        /// Always returns null, so the name only triggers work; any name other than
        /// "RemoveRelatedItems" does nothing.
        /// </summary>
        public object GetSupportForFunctionality(string name, Hashtable parameters)
        {
            if (name == null)
            {
                return null;
            }

            if (name == "RemoveRelatedItems")
            {
                RemoveRelatedItems(parameters);
            }

            return null;
        }

        /// <summary>
        /// Expects "ItemStore", "FolderName" and "ItemId" entries of these types in parameters.
        /// </summary>
        private void RemoveRelatedItems(Hashtable parameters)
        {
            IUserLicenseLocalItemStore itemStore = (IUserLicenseLocalItemStore)parameters["ItemStore"];
            string folderName = (string)parameters["FolderName"];
            Guid itemIdToDelete = (Guid)parameters["ItemId"];
            string queryColumn;

            // Chooses the Prices column that refers to the deleted item, e.g. FolderName "Goods"
            // searches GoodsItemGUID = ItemId; any other folder returns without touching the
            // store.
            switch (folderName)
            {
                case "Goods": queryColumn = "GoodsItemGUID"; break;
                case "SalePrices": queryColumn = "SalePriceGUID"; break;
                default: return;
            }

            // The GUID is bound as a parameter, and only the column name from the fixed cases
            // above goes into the query text.
            DbQueryParameter[] paramteters = new DbQueryParameter("@ItemGUID", itemIdToDelete).ConvertToArray();
            OutlookItem[] relatedSalePrices = itemStore.SearchItems($"{queryColumn} = @ItemGUID", "Prices", paramteters, null);

            if (relatedSalePrices.IsEmpty()) return;

            PermissionsManager permissionsManager = PermissionsManager.Create(itemStore);
            foreach (var item in relatedSalePrices)
            {
                // The check runs per item inside the loop, so items before a refused one are
                // already deleted when the exception is thrown.
                if (!permissionsManager.RequestModulePermission(ModulePermission.mpDelete, item))
                {
                    throw new RemoveRelatedItemsForbiddenException(itemIdToDelete, folderName);
                }
                itemStore.DeleteItemWithRelations(item.ItemGuid, "Prices");
            }
        }
        #endregion
    }
}
