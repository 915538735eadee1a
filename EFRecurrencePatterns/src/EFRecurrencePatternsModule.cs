/*
 * Removes the recurrence-pattern records that belong to a task when a caller asks for the
 * "RemoveRelatedItems" functionality. GetSupportForFunctionality sends that name to
 * RemoveRelatedItems, which reads the store, item id and folder from the parameter table, finds
 * matching RecurrencePatterns rows by TaskGUID, and deletes each one after a delete-permission
 * check. The module offers no form or layout layers, and its explicit interface members forward to
 * the base class.
 */
using System;
using System.Collections;
using jalsaRen.Core.Data;
using jalsaRen.Core.Exceptions;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.Enums;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI.Modules;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Modules;
using jalsaRen.Core.Modules.Interfaces;
using Permissions = jalsaRen.Core.Data.Permissions;

namespace EFRecurrencePatterns
{
    public class EFRecurrencePatternsModule : FormModuleBase, IFormModule, IModule
    {
        /// <summary>
        /// Reading either layout layer throws NotSupportedException.
        /// </summary>
        protected override ItemDetailContainerBase ClassicItemDetailLayoutLayer
        {
            get { throw new NotSupportedException(); }
        }

        protected override ItemDetailContainerBase ModernItemDetailLayoutLayer
        {
            get { throw new NotSupportedException(); }
        }

        protected override ModuleInformation CreateModuleInformation()
        {
            return new ModuleInformation
            {
                Folder = "RecurrencePatterns",
                Name = "EFRecurrencePatterns",
                TableDefinitionFileName = "RecurrencePatterns.xml",
            };
        }

        public OutlookForm CreateForm(IUserLicenseLocalItemStore itemStore,
            IFormManager formManager,
            Hashtable parameters = null,
            Guid? itemGuid = null,
            bool isPrintOnly = false)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Always returns false, so no functionality is executed through this entry point.
        /// </summary>
        public bool ExecuteFunctionality(string name, Hashtable parameters)
        {
            return false;
        }

        public object GetSupportForFunctionality(string name, Hashtable parameters)
        {
            // Only this exact, case-sensitive name is handled; any other name returns null, which
            // callers can tell apart from the boxed bool result.
            if (name == "RemoveRelatedItems")
            {
                return RemoveRelatedItems(parameters);
            }
            
            return null;
        }

        private bool RemoveRelatedItems(Hashtable parameters)
        {
            // The casts are unchecked: if the ItemId key is missing, unboxing the null value to
            // Guid throws.
            var itemStore = (IUserLicenseLocalItemStore) parameters["ItemStore"];
            var itemGuid = (Guid) parameters["ItemId"];
            var folderName = (string) parameters["FolderName"];

            // Only the "Tasks" folder is accepted, compared with ordinal case-sensitive equality.
            if (folderName != "Tasks")
            {
                throw new InvalidOperationException("RemoveRelatedItems method of EFRecurrencePatternsModule" +
                                                    " does not support '" + folderName + "' folder name.");
            }

            var queryParameters = new DbQueryParameter("@ItemGUID", itemGuid).ConvertToArray();
            var items = itemStore.SearchItems(
                "TaskGUID = @ItemGUID",
                "RecurrencePatterns",
                queryParameters,
                null);

            // With no matching patterns it returns true without creating a permission manager.
            if (items.IsEmpty())
            {
                return true;
            }

            var permissionManager = PermissionsManager.Create(itemStore);

            // Permission is checked per item just before that item is deleted, so a refusal
            // partway through leaves earlier items already deleted.
            foreach (var item in items)
            {
                if (!permissionManager.RequestModulePermission(
                    Permissions.ModulePermission.mpDelete, item))
                {
                    throw new RemoveRelatedItemsForbiddenException(itemGuid, folderName);
                }

                itemStore.DeleteItemWithRelations(item.ItemGuid,
                    "RecurrencePatterns");
            }

            return true;
        }

        /// <summary>
        /// Forwards the explicit interface call to the base implementation.
        /// </summary>
        ItemDetailContainerBase IFormModule.GetItemDetailContainer(LayoutTypes layoutType)
        {
            return base.GetItemDetailContainer(layoutType);
        }

        ModuleInformation IModule.ModuleInformation
        {
            get
            {
                return base.ModuleInformation;
            }
        }
    }
}
