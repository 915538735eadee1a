/*
 * Maps column permissions from the permission manager to a ControlPermissionType that tells a form
 * whether a control is hidden, shown for browsing only or editable. GetPermissionForColumn works
 * from a folder alone. It keeps the column list of the last folder it asked about in two static
 * fields, so repeated calls for the same folder share one lookup. GetPermissionForControl works
 * from an opened item and also asks for the user's module rights. For owner-restricted columns it
 * compares the item's OwnerGUID with the current user.
 */
using jalsaRen.Core.Data.Permissions;
using jalsaRen.Core.Data.Permissions.ColumnPermissions;
using jalsaRen.Core.DataInterface;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Remoting;

namespace jalsaRen.Core.Data
{
    /// <summary>
    /// One-purpose class for enabling/disabling controls based on rule generated permissions.
    /// </summary>
    public static class ControlPermissions
    {
        /// <summary>
        /// Public text for callers to show in place of a control the user may not see; nothing in
        /// this class reads it.
        /// </summary>
        public static readonly string DISABLED_CONTROL_TEXT = "N/A";

        /// <summary>
        /// Folder whose column list is held in _last_GetPermissionForColumn_ColumnsPermissions; the
        /// two fields are set together, and null means nothing is cached yet.
        /// </summary>
        private static string _last_GetPermissionForColumn_Folder = null;
        private static PermissionColumn[] _last_GetPermissionForColumn_ColumnsPermissions;

        /// <summary>
        /// This method gives permission for control decorated in tableDefinition XML file (ReadOnly="internal").
        /// It returns permission by connecting rules to the default permission setting.
        /// Default permission settings is then returned if no of the rules gave permission.
        /// </summary>
        /// <param name="folder">Folder path in the jalsaRen.</param>
        /// <param name="columnName">Column name of the control to get default permission.</param>
        /// <returns>The ControlPermissionType depending on default and rule settings</returns>
        public static ControlPermissionType GetPermissionForColumn(string folder, string columnName)
        {
            // With no folder there is nothing to look up, so the result is Visible, the same as
            // for a browse-only user below.
            if (folder == null)
            {
                return ControlPermissionType.Visible;
            }

            //per-control default permissions
            ColumnPermissionType defaultPermission = ColumnPermissionType.Authorize;
            // Refetch only when the folder differs from the cached one, e.g. calls for folders A,
            // A, B, A query the permission manager three times, because only the last folder is
            // kept.
            if (!folder.Equals(_last_GetPermissionForColumn_Folder) || _last_GetPermissionForColumn_Folder == null)
            {
                _last_GetPermissionForColumn_ColumnsPermissions = new PluginManager().PermissionManagerInterface.GetColumnPermissions(folder);
                _last_GetPermissionForColumn_Folder = folder;
            }

            // The first entry whose ColumnName matches exactly (case-sensitive) wins; if none
            // matches, the Authorize default stands and the control ends up Enabled.
            foreach (PermissionColumn permission in _last_GetPermissionForColumn_ColumnsPermissions)
            {
                if (permission.ColumnName.Equals(columnName))
                {
                    defaultPermission = permission.Type;
                    break;
                }
            }
            //"none" -> editable set to "N/A". Control not visible.
            if (defaultPermission == ColumnPermissionType.None)
            {
                return ControlPermissionType.NoPermission;
            }
            //other rights hide the normal filed and show enabled field.
            else if (defaultPermission == ColumnPermissionType.Authorize)
            {
                return ControlPermissionType.Enabled;
            }
            else if (defaultPermission == ColumnPermissionType.ReadOnlyOwner)
            {
                // Here the owner types give the same result as Authorize; only
                // GetPermissionForControl, which has the item, tells them apart.
                return ControlPermissionType.Enabled;
            }
            else if (defaultPermission == ColumnPermissionType.ReadWriteOwner)
            {
                return ControlPermissionType.Enabled;
            }
            else
            {
                // Reached only for a ColumnPermissionType value not handled above.
                throw new System.NotImplementedException(string.Format("Unknown ControlPermissionType {0}.", defaultPermission));
            }
        }

        /// <summary>
        /// This method gives permission for control decorated in tableDefinition XML file (ReadOnly="public").
        /// It returns permission by connecting rules to the default permission setting.
        /// Default permission settings is then returned if no of the rules gave permission.
        /// </summary>
        /// <param name="item">Opened item to get default permission for.</param>
        /// <param name="columnName">Column name of the control to get default permission.</param>
        /// <returns>The ControlPermissionType depending on default and rule settings</returns>
        public static ControlPermissionType GetPermissionForControl(OutlookItem item, string columnName, bool created)
        {
            // get column default permission
            ColumnPermissionType permission;
            // One manager instance serves the column request, both module requests and the user
            // lookup below.
            IPermissionManager permissionManager = new PluginManager().PermissionManagerInterface;
            permission = permissionManager.RequestColumnPermission(item, columnName);
            // A None column returns before any module rights are requested.
            if (permission == ColumnPermissionType.None)
            {
                return ControlPermissionType.NoPermission;
            }

            // get module role
            bool roleCanWrite = permissionManager.RequestModulePermission(created ? ModulePermission.Insert : ModulePermission.Edit, item);
            // The write right means Insert for a newly created item and Edit otherwise; both
            // rights are fetched whatever the column type, though only Authorize uses them.
            bool roleCanBrowse = permissionManager.RequestModulePermission(ModulePermission.Browse, item);

            switch (permission)
            {
                // Authorize defers to module rights: write gives Enabled, browse without write
                // gives Visible, and neither gives NoPermission.
                case ColumnPermissionType.Authorize:
                    if (!roleCanWrite)
                    {
                        if (roleCanBrowse)
                        {
                            return ControlPermissionType.Visible; // i'm allowed only to browse the item -> make it visible
                        }
                    }
                    if (!roleCanWrite && !roleCanBrowse)
                    {
                        return ControlPermissionType.NoPermission; // i have no permisssion to do anything with this item
                    }
                    return ControlPermissionType.Enabled; // i can fully edit this item
                case ColumnPermissionType.ReadWriteOwner:
                    // An item with no owner can be edited by anyone.
                    if (item["OwnerGUID"] == null) // item OwnerGuid is null
                    {
                        return ControlPermissionType.Enabled; // nothing restricts this action -> make it enabled
                    }
                    // The cast throws InvalidCastException if OwnerGUID holds anything other than
                    // a Guid; the text form is compared with the user's ItemID ignoring case, so
                    // an upper-case ItemID still matches.
                    System.Guid ownerIdInItem = (System.Guid)item["OwnerGUID"];
                    if (ownerIdInItem.ToString().Equals(permissionManager.UserItem.ItemID, System.StringComparison.InvariantCultureIgnoreCase))
                    {
                        return ControlPermissionType.Enabled; // Owner is editing this -> make it enabled
                    }
                    return ControlPermissionType.NoPermission; // I am not the owner, i have no permission to do this
                case ColumnPermissionType.ReadOnlyOwner:
                    // ReadOnlyOwner is always Visible, for the owner as well as for everyone else.
                    return ControlPermissionType.Visible;
                default:
                    throw new System.NotImplementedException(string.Format("Unknown ControlPermissionType {0}.", permission));
            }
        }
    }
}
