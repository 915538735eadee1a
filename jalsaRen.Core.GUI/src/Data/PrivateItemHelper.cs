/*
 * Decides whether the current user may edit a private item. They may if they match its OwnerGUID,
 * or if the store holds a relation of the folder's users relation type between the item and them.
 */
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.GUI.Data
{
    public static class PrivateItemHelper
    {
        public static bool CanUserEditPrivateItem(IUserLicenseLocalItemStore itemStore, OutlookItem privateItem)
        {
            var user = PermissionsManager.Create(itemStore).UserGuid;
            if (privateItem.GetGuid("OwnerGUID", null).Value == user)
                return true;

            // The relation type name is looked up per folder, so items in different folders are
            // checked against different relation types.
            string relationTypeName = jalsaRen.Core.Data.RelationsManager.GetUsersRelationRelationType(privateItem.FolderName);
            if (itemStore.IsRelationPresent(privateItem.ItemGuid, user, relationTypeName, false))
                return true;

            return false;
        }
    }
}
