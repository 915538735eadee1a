/*
 * Decides whether a container's item may be edited. A locked form is never editable. An item that
 * is not yet created needs create permission in its folder, and an existing item needs module edit
 * permission on that item.
 */
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Permissions;
using jalsaRen.Core.GUI.Interfaces;

namespace jalsaRen.Core.GUI.Extensions
{
    public static class IDataItemContainerExtensions
    {
        public static bool IsEditable(this IDataItemContainer instance)
        {
            if (instance.IsFormLocked)
            {
                return false;
            }

            // A detail form supplies its own PermissionsManager; any other container gets a new
            // one built from its item store.
            PermissionsManager itemsPermissions = instance is IDataItemDetailForm
                ? ((IDataItemDetailForm) instance).PermissionsManager
                : PermissionsManager.Create(instance.ItemStore);

            if (!instance.DataItemCreated)
            {
                return itemsPermissions.CanCreateItemsInModule(instance.FolderName);
            }
            // if item exists is editable by status
            return itemsPermissions.RequestModulePermission(ModulePermission.mpEdit, instance.DataItem);
        }
    }
}
