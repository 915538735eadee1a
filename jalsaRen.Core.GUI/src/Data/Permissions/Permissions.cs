/*
 * Static checks that decide whether relations may be removed. CanRemoveRelation first asks
 * PermissionsManager for the Edit rule on "UnifiedRelations", and when that rule is partial it
 * loads both items from the store and checks per-item permissions. The user-related checks build
 * their own PermissionsManager from the store and compare a given guid with its UserGuid, so the
 * current user's side of a relation gets stricter treatment.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using DevExpress.Xpo;
using jalsaRen.Core;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Permissions;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Interfaces;
using ModulePermission = jalsaRen.Core.Data.Permissions.ModulePermission;

namespace jalsaRen.Core.GUI.Data.Permissions
{
    public static class Permissions
    {
        public static bool CanRemoveRelation(ILocalItemStore itemStore, PermissionsManager permissionManager, IOutlookItemContainer outlookItemContainer, Guid itemGuid2, string folderName2)
        {
            // A container holding a new item returns true before any permission is read, so its
            // DataItem is never touched.
            if (outlookItemContainer.IsNewItem)
                return true;

            return CanRemoveRelation(itemStore, permissionManager, outlookItemContainer.DataItem.ItemGuid, outlookItemContainer.DataItem.FolderName, itemGuid2, folderName2);
        }

        public static bool CanRemoveRelation(ILocalItemStore itemStore, PermissionsManager permissionManager, Guid itemGuid1, string folderName1, Guid itemGuid2, string folderName2)
        {
            // These guards also reject empty folder names and run before the rule lookup, so an
            // empty folder name throws even for a user whose rule is mprAll. The item guids
            // themselves are not checked.
            if (itemStore == null)
                throw new ArgumentNullException("itemStore");

            if (permissionManager == null)
                throw new ArgumentNullException("permissionManager");

            if (String.IsNullOrEmpty(folderName1))
                throw new ArgumentNullException("folderName1");

            if (String.IsNullOrEmpty(folderName2))
                throw new ArgumentNullException("folderName2");

            ModulePermissionRule rule = permissionManager.RequestModulePermissionRule(ModulePermission.Edit, "UnifiedRelations");
            // mprAll grants removal outright. mprNone skips both item loads and falls through to
            // false. Any other rule needs a per-item permission.
            if (rule == ModulePermissionRule.mprAll)
                return true;
            else if (rule != ModulePermissionRule.mprNone)
            {
                // Either item is enough. If item1 passes Edit or mpView, the method returns
                // without loading item2, and an item the store returns as null is simply skipped.
                OutlookItem item1 = itemStore.LoadItem(itemGuid1, folderName1);
                if (item1 != null)
                {
                    if (permissionManager.RequestModulePermission(ModulePermission.Edit, item1) || permissionManager.RequestModulePermission(ModulePermission.mpView, item1))
                        return true;
                }

                OutlookItem item2 = itemStore.LoadItem(itemGuid2, folderName2);
                if (item2 != null)
                {
                    if (permissionManager.RequestModulePermission(ModulePermission.Edit, item2) || permissionManager.RequestModulePermission(ModulePermission.mpView, item2))
                        return true;
                }
            }

            return false;
        }

        public static bool CanDeleteRelationWithUser(IUserLicenseLocalItemStore itemStore, Guid userGuid, string relatedFolderName)
        {
            PermissionsManager permissionManager = PermissionsManager.Create(itemStore);
            // The result is restricted only when the user lacks Delete or mpView on
            // relatedFolderName. Example: Delete is mprNone and userGuid equals UserGuid, giving
            // false. The same guid with neither rule mprNone gives true.
            if (permissionManager.RequestModulePermissionRule(ModulePermission.Delete, relatedFolderName) == ModulePermissionRule.mprNone || permissionManager.RequestModulePermissionRule(ModulePermission.mpView, relatedFolderName) == ModulePermissionRule.mprNone)
            {
                return userGuid != permissionManager.UserGuid;
            }

            return true;
        }

        public static bool CanRemoveRelationWithPrivateItem(IUserLicenseLocalItemStore itemStore, System.Guid relatedItemGuid, string relatedItemFolderName, System.Guid userItemGuid)
        {
            // When private items are not enabled for the folder, the answer is true without
            // loading anything.
            if (ObjectTypeItem.IsPrivateItemsEnabled(itemStore, relatedItemFolderName))
            {
                OutlookItem item = itemStore.LoadItem(relatedItemGuid, relatedItemFolderName);
                // An item that cannot be loaded, or whose Private value comes back null or false,
                // counts as not private.
                bool privateItem = item != null && item.GetBoolean("Private", false).GetValueOrDefault();
                if (!privateItem)
                {
                    return true;
                }
                else
                {
                    // For a private item, only a relation to the current user's own guid is
                    // refused. Any other user guid falls through to true.
                    if (userItemGuid == PermissionsManager.Create(itemStore).UserGuid)
                        return false;
                }
            }
              
            return true;
        }
    }
}
