/*
 * Lets callers query the current user's access: the user's item and groups, a yes/no module check
 * on an item, the module rule for a folder, and column permissions per item or per folder.
 */
using System.Collections.Specialized;
using jalsaRen.Core.Data.Permissions;
using OutlookItem = jalsaRen.Core.DataInterface.OutlookItem;

namespace jalsaRen.Core.Interfaces
{
  /// <summary>
  /// Permissions of the logged user, served by the permissions plug-in (*.Permissions.dll).
  /// </summary>
  public interface IPermissionManager
  {
    OutlookItem UserItem { get; }

    StringDictionary UserGroups { get; }

    bool RequestModulePermission(ModulePermission permission, OutlookItem olItem);

    ModulePermissionRule RequestModulePermissionRule(ModulePermission permission, string folderName);

    ColumnPermissionType RequestColumnPermission(OutlookItem olItem, string columnName);

    PermissionColumn[] GetColumnPermissions(string folderName);
  }
}
