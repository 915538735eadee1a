/*
 * Thrown by ImportItemContainer when the create or edit permission check fails. It records the
 * folder and the denied ModulePermission, so callers can report which rule blocked the row.
 */
using System;

using jalsaRen.Core.Data.Permissions;

namespace jalsaRen.Core.DataImporter.Exceptions
{
    /// <summary>
    ///     Expected exception when user has insufficient permissions.
    /// </summary>
    public class InsufficientPermissionsException : Exception
    {
        public InsufficientPermissionsException(string folderName, ModulePermission permissionRule)
        {
            FolderName = folderName;
            PermissionRule = permissionRule;
        }

        public string FolderName { get; }

        public ModulePermission PermissionRule { get; }
    }
}
