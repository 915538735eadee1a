/*
 * Detaches child items from a parent. It finds every item in a folder whose given columns hold the
 * parent's guid, sets those columns to null and saves each item. It returns true whenever it
 * finishes; a missing edit permission on any child aborts with an exception.
 */
using System;

using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Permissions;
using jalsaRen.Core.Exceptions;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Licence;

namespace jalsaRen.Core.FormsCommon
{
    public class ItemManager
    {
        public static bool ClearColumnValues(IUserLicenseLocalItemStore itemStore,
            Guid parentItemGuid, string folderName, string[] columns)
        {
            if (columns.IsEmpty()) return true;

            string whereClause = string.Empty;
            foreach (string columnName in columns)
            {
                // Each column adds an OR term: for columns A and B and guid g, the clause becomes
                // " A = 'g' OR B = 'g'", with a leading space.
                whereClause = string.Format("{0} {1}{2} = '{3}'", whereClause, (string.IsNullOrEmpty(whereClause) ? string.Empty : "OR "), columnName, parentItemGuid);
            }

            OutlookItem[] childItems = itemStore.SearchItems(whereClause, folderName);
            if (childItems.IsEmpty()) return true;

            PermissionsManager permmissionsManager = PermissionsManager.Create(itemStore);
            foreach (OutlookItem childItem in childItems)
            {
                // Items handled before a refused one are already saved, since each item is saved
                // inside the loop.
                if (!permmissionsManager.RequestModulePermission(jalsaRen.Core.Data.Permissions.ModulePermission.Edit, childItem))
                    throw new RemoveRelatedItemsForbiddenException(parentItemGuid, folderName);

                foreach (string columnName in columns)
                {
                    childItem[columnName] = null;
                }
                itemStore.SaveItem(childItem);
            }
            return true;
        }
    }
}
