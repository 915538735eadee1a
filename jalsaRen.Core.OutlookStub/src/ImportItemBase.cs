/*
 * Base for importing one item described by an OutlookItemDescriptor into the local item store, or
 * for removing it from there. The constructor fills in a GUID when one is needed and decides from
 * the "Action" parameter whether this is a removal. It also checks whether the item already exists
 * in the store and, for anything but a removal, builds the OutlookItem. Process then checks
 * permissions and hands off either to the subclass Import or to RemoveFromDatabase. MergeItems and
 * the workflow-state helper let subclasses combine a stored item with incoming field values.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using jalsaRen.Core.Data;
using jalsaRen.Core.OutlookAccess.Interfaces;
using jalsaRen.Core.Data.Permissions;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.OutlookAccess;
using jalsaRen.Core.Extensions;
using ModulePermission = jalsaRen.Core.Data.Permissions.ModulePermission;

namespace jalsaRen.Core.OutlookStub
{
    public abstract class ImportItemBase : DisposableObject
    {
        /// <summary>
        /// Built in the constructor from the same store; CheckPermission falls back to it, and
        /// MergeItems takes the current user from it.
        /// </summary>
        protected readonly PermissionsManager permissionsManager;
        public bool IsNew { get; }

        public bool IsRemoving { get; }

        public OutlookItemDescriptor ItemDescriptor { get; }

        public OutlookItem Item { get; }

        public abstract bool RequiresPostImportChanges(ImportResult importResult);
        public abstract void PerformPostImportChanges(IItemBase itemBase, IUserLicenseLocalItemStore itemStore);

        public ImportItemBase(IUserLicenseLocalItemStore itemStore, IItemBase itemBase, OutlookItemDescriptor itemDescriptor)
        {
            if (itemDescriptor == null)
                throw new ArgumentNullException("itemDescriptor");

            if (itemStore == null)
                throw new ArgumentNullException("itemStore");

            // A GUID is generated only when a folder name is present, so callers with an empty
            // folder name must already supply ItemGuid, because later lines read ItemGuid.Value.
            if (!string.IsNullOrEmpty(itemDescriptor.FolderName))
            {
                if (!itemDescriptor.ItemGuid.HasValue)
                    itemDescriptor.ItemGuid = OutlookItem.CreateNewGuid();
            }

            ItemDescriptor = itemDescriptor;
            // Removal is chosen only when the "Action" parameter equals "Remove" exactly (ordinal,
            // case-sensitive); any other value or no value means import.
            IsRemoving = "Remove".Equals((string)ItemDescriptor.Parameters["Action"]);
            IsNew = !itemStore.ItemExists(itemDescriptor.ItemGuid.Value, itemDescriptor.FolderName);

            permissionsManager = PermissionsManager.Create(itemStore);

            // Removals never get an Item, so Item stays null for them.
            if (!IsRemoving)
            {
                Item = Library.CreateItem(itemStore, itemBase, ItemDescriptor.ItemGuid.Value, ItemDescriptor.FolderName);
            }
        }

        /// <summary>
        /// A failed permission check returns Failed_PermissionForbiden before anything is loaded.
        /// An exception from the check propagates, because CheckPermission rethrows.
        /// </summary>
        public ImportResult Process(IUserLicenseLocalItemStore itemStore)
        {
            if (!CheckPermission(itemStore))
            {
                Logger.LogDebug($"Item '{ItemDescriptor.ItemGuid.Value}' from folder '{ItemDescriptor.FolderName}' won't be imported because the user does not have permissions");
                return ImportResult.Failed_PermissionForbiden;
            }

            // A null result means the item is not in the store yet, and Import then receives null
            // as databaseItem.
            var databaseItem = itemStore.LoadItem(ItemDescriptor.ItemGuid.Value, ItemDescriptor.FolderName) as OutlookItem;
            if (!IsRemoving)
            {
                // An item already marked Deleted in the store is not imported again, so an import
                // cannot undo a pending removal.
                if (databaseItem != null && databaseItem.ItemState == ItemState.Deleted)
                {
                    Logger.LogDebug($"Item '{ItemDescriptor.ItemGuid.Value}' from folder '{ItemDescriptor.FolderName}' won't be imported because it is already marked to be removed");
                    return ImportResult.Failed_ItemAlreadyRemoved;
                }

                Logger.LogDebug($"Started to import item '{ItemDescriptor.ItemGuid.Value}' from folder '{ItemDescriptor.FolderName}'");
                return Import(itemStore, databaseItem);
            }
            // If the item is not in the store, item is null, the first call inside the try throws,
            // and the result is Failed after logging.
            return RemoveFromDatabase(itemStore, databaseItem);
        }

        protected abstract ImportResult Import(IUserLicenseLocalItemStore itemStore, OutlookItem databaseItem);

        protected virtual ImportResult RemoveFromDatabase(IUserLicenseLocalItemStore itemStore, OutlookItem item)
        {
            try
            {
                // An already deleted item returns Success_NoAction, which IsSuccessful still
                // counts as success.
                if (item.GetInteger("ItemState") == (int)ItemState.Deleted)
                    return ImportResult.Success_NoAction;

                if (!CheckPermission(itemStore))
                    return ImportResult.Failed_PermissionForbiden;

                WindowManager.RemoveItemFromModule(itemStore, ItemDescriptor.ItemGuid.Value, ItemDescriptor.FolderName, true, null);
            }
            catch (Exception ex)
            {
                Logger.LogError($"Cannot remove an item with id '{ItemDescriptor.ItemGuid.Value}' from folder '{ItemDescriptor.FolderName}'", ex);
                return ImportResult.Failed;
            }
            return ImportResult.Success;
        }


        #region Utils

        /// <summary>
        /// When the item exists in the store, checks Create permission for an import or Delete
        /// permission for a removal on that stored item. When the GUID is missing or nothing is
        /// stored, it falls back to whether the user may create items in the folder's module.
        /// Errors are logged and rethrown.
        /// </summary>
        protected virtual bool CheckPermission(IUserLicenseLocalItemStore itemStore)
        {
            try
            {
                if (ItemDescriptor.ItemGuid != null)
                {
                    OutlookItem itemItem = itemStore.LoadItem((Guid)ItemDescriptor.ItemGuid, ItemDescriptor.FolderName);

                    if (itemItem != null)
                    {
                        if (!IsRemoving)
                        {
                            //Create new itemItem
                            return Utility.CheckPermissions(itemStore, itemItem, ModulePermission.Create);
                        }
                        else
                        {
                            //Remove itemItem
                            return Utility.CheckPermissions(itemStore, itemItem, ModulePermission.Delete);
                        }
                    }
                }

                //Try create itemItem in module
                return permissionsManager.CanCreateItemsInModule(ItemDescriptor.FolderName);
            }
            catch (Exception ex)
            {
                Logger.LogError("Error while checking permissions", ex);
                throw;
            }
        }

        /// <summary>
        /// With no old version, a copy of the new one gets both the created and the changed
        /// compulsory fields set for the current user. Otherwise each column of the new version
        /// overwrites the same column on a copy of the old one, so columns present only in the old
        /// version keep their values.
        /// </summary>
        protected OutlookItem MergeItems(OutlookItem oldVersion, OutlookItem newVersion, IUserLicenseLocalItemStore itemStore)
        {
            if (oldVersion == null)
            {
                var item = newVersion.Copy();
                Guid user = permissionsManager.UserGuid;

                ItemManager.SetCreatedItemCompulsoryFields(item, user);
                ItemManager.SetChangedItemCompulsoryFields(item, user);
                return item;
            }

            if (newVersion == null)
                throw new ArgumentNullException("newVersion");

            var result = oldVersion.Copy();

            foreach (var column in newVersion.ColumnNames)
                MergeItemFieldData(column, result, newVersion, itemStore);

            return result;
        }

        /// <summary>
        /// Virtual so that subclasses can treat some columns differently; the default copies every
        /// value unchanged.
        /// </summary>
        protected virtual void MergeItemFieldData(string column, OutlookItem item, OutlookItem newVersion, IUserLicenseLocalItemStore itemStore)
        {
            // This has to run before the assignment below, because the previous state is read from
            // item before StateEn is overwritten.
            if (column == "StateEn")
            {
                SetPreviousWorkflowStatusField(item, newVersion);
            }

            item[column] = newVersion[column];
        }

        /// <summary>
        /// Writes PrevStateEn only when the new state is set and differs from the old one. Old A
        /// and new B stores A; new null, or old and new both A, stores nothing; old null and new B
        /// stores null.
        /// </summary>
        private void SetPreviousWorkflowStatusField(OutlookItem item, OutlookItem newVersion)
        {
            var actualStateId = item?.GetGuid("StateEn");
            var newStateId = newVersion.GetGuid("StateEn");

            if (!newStateId.HasValue)
                return;

            if (actualStateId != newStateId)
                item.SetGuid("PrevStateEn", actualStateId);
        }

        #endregion
    }
}
