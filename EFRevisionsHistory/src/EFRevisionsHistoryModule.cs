/*
 * Connects the revisions-history list to the host's module framework with no form or detail layout
 * of its own, and answers one cross-module request. When a document is removed, its revision
 * entries are found by the document's GUID. Each entry is checked for delete permission and then
 * deleted with its relations. Any other request name is reported as unsupported by returning null.
 */
using jalsaRen.Core.Data;
using jalsaRen.Core.Exceptions;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.Enums;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI.Modules;
using jalsaRen.Core.Helpers;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Modules;
using jalsaRen.Core.Modules.Interfaces;
using System;
using System.Collections;
using System.IO;
using EFRevisionsHistory;



namespace EFRevisionsHistory
{
    public class EFRevisionsHistoryModule : FormModuleBase, IFormModule, IModule
    {
        /// <summary>
        /// Both layout layers are null, so this module supplies no item detail layout.
        /// </summary>
        protected override ItemDetailContainerBase ClassicItemDetailLayoutLayer { get; } = null;
        
        protected override ItemDetailContainerBase ModernItemDetailLayoutLayer
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// The search and delete calls below use RevisionsHistory, the same name as Folder.
        /// </summary>
        protected override ModuleInformation CreateModuleInformation()
        {
            return new ModuleInformation()
            {
                Folder = "RevisionsHistory",
                Name = "EFRevisionsHistory",
            };
        }

        /// <summary>
        /// Returns true once RemoveRelatedItems has been handled, including when no revision
        /// matches the document; any other name returns null.
        /// </summary>
        public object GetSupportForFunctionality(string name, Hashtable parameters)
        {
            if (name == "RemoveRelatedItems")
            {
                IUserLicenseLocalItemStore itemStore = parameters["ItemStore"] as IUserLicenseLocalItemStore;
                // The cast requires ItemId to hold a boxed Guid; any other value throws before the
                // search runs.
                Guid documentGuid = (Guid)parameters["ItemId"];

                // RevisionsHistory list contains the column with plain GUID of the Document
                DbQueryParameter[] searchParameters = new DbQueryParameter[]
                {
                    new DbQueryParameter("@DocumentGUID", documentGuid)
                };
                OutlookItem[] items = itemStore.SearchItems(
                    "DocumentGUID = @DocumentGUID",
                    "RevisionsHistory",
                    searchParameters);

                if (items.IsEmpty())
                {
                    return true;
                }

                // Permission is checked per item inside the loop, so if the third of five items is
                // refused, the first two are already deleted when the exception propagates and the
                // last three remain.
                PermissionsManager permissions = PermissionsManager.Create(itemStore);
                foreach (var item in items)
                {
                    if (!permissions.RequestModulePermission(
                        jalsaRen.Core.Data.Permissions.ModulePermission.mpDelete,
                        item))
                    {
                        throw new RemoveRelatedItemsForbiddenException(documentGuid, "Documents");
                    }

                    itemStore.DeleteItemWithRelations(item.ItemGuid, "RevisionsHistory");
                }

                return true;
            }

            return null;
        }

        /// <summary>
        /// This module executes no functionality; every name yields false.
        /// </summary>
        public bool ExecuteFunctionality(string name, Hashtable parameters)
        {
            return false;
        }

        /// <summary>
        /// Revisions are shown in the document's revisions dialog, so this module has no form of its own.
        /// </summary>
        public OutlookForm CreateForm(IUserLicenseLocalItemStore itemStore, IFormManager formManager, Hashtable parameters = null, Guid? itemGuid = null, bool isPrintOnly = false)
        {
            return null;
        }
    }
}
