using System;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Data;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Data.Permissions;
using jalsaRen.Core.GUI.Common;
using ModulePermission = jalsaRen.Core.Data.Permissions.ModulePermission;

namespace jalsaRen.Core.GUI.Helpers
{
    public class CategorizationHelper
    {
        private readonly ILocalItemStore itemStore;
        private readonly PermissionsManager permissionsManager;

        /// <summary>
        /// Initializes a new instance of the <see cref="CategorizationHelper"/> class.
        /// </summary>
        /// <param name="itemStore">The item store.</param>
        /// <exception cref="ArgumentNullException"></exception>
        public CategorizationHelper(ILocalItemStore itemStore, PermissionsManager permissionsManager)
        {
            if (itemStore == null)
                throw new ArgumentNullException(nameof(itemStore));

            if (permissionsManager == null)
                throw new ArgumentNullException(nameof(permissionsManager));

            this.itemStore = itemStore;
            this.permissionsManager = permissionsManager;
        }

        /// <summary>
        /// Adds the or remove category relation.
        /// </summary>
        /// <param name="categoryGuid">The category unique identifier.</param>
        /// <param name="itemIdentificator">The item identificator.</param>
        public void AddOrRemoveCategoryRelation(Guid categoryGuid, ItemIdentificator itemIdentificator, bool removeRelation = false)
        {
            AddOrRemoveCategoryRelation(categoryGuid, new ItemIdentificator[] { itemIdentificator }, removeRelation);
        }

        /// <summary>
        /// Adds the or remove category relation.
        /// </summary>
        /// <param name="categoryGuid">The category unique identifier.</param>
        /// <param name="itemIdentificators">The item identificator.</param>
        public void AddOrRemoveCategoryRelation(Guid categoryGuid, ItemIdentificator[] itemIdentificators, bool removeRelation = false)
        {
            if (itemIdentificators == null)
            {
                throw new ArgumentNullException(nameof(itemIdentificators));
            }

            foreach (ItemIdentificator itemIdentificator in itemIdentificators)
            {
                // On the first item that may not be changed the method stops, leaving earlier
                // items already changed and skipping the refresh notification below.
                if (!CanChangeRelationBetweenItems(itemIdentificator, new ItemIdentificator(categoryGuid, "Groups")))
                {
                    return;
                }

                if (!removeRelation)
                {
                    // The relation links the item to its category in the Groups folder with the
                    // GROUP type.
                    new Relation(itemIdentificator.ItemGuid, categoryGuid, itemIdentificator.FolderName, "Groups", itemStore.UserGuid, "GROUP").SaveRelation(itemStore);
                }
                else
                {
                    var manager = new jalsaRen.Core.Data.RelationsManager(itemStore);
                    var relationDataGuid = manager.GetRelationDataGuid(itemIdentificator.ItemGuid, categoryGuid, "GROUP");

                    // Removing a relation that does not exist is silently ignored.
                    if (relationDataGuid.HasValue)
                    {
                        manager.RemoveRelation(relationDataGuid.Value);
                    }
                }
            }

            // this will refresh UI
            DataStorage.NotifyAboutDataUpdate();
        }


        /// <summary>
        /// Determines whether a new relation can be created between specified items.
        /// Takes in account user setting ALLOW_ADD_RELATIONS_TO_NONEDITABLE_ITEMS.
        /// </summary>
        /// <param name="itemA"></param>
        /// <param name="itemB"></param>
        /// <returns>
        ///   <c>true</c> if [can change relation between items]; otherwise, <c>false</c>.
        /// </returns>
        private bool CanChangeRelationBetweenItems(ItemIdentificator itemA, ItemIdentificator itemB)
        {
            // check global setting first (from the user settings) if we need to perform the checks etc.
            if (new GlobalSettingsManager(this.itemStore).AllowAddRelationsToNonEditableItems != AddRelationsToNonEditableItemsTypes.Disallow)
            {
                // if we allow adding relations to non editable items => no checks needed
                return true;
            }

            // Short-circuits, so at most one warning is shown per check.
            return CheckWarnCannotEditRelatedItem(itemA) && CheckWarnCannotEditRelatedItem(itemB);
        }

        private bool CheckWarnCannotEditRelatedItem(ItemIdentificator itemIdentificator)
        {
            // these checks requires loading of the whole item, sadly
            OutlookItem item = itemStore.LoadItem(itemIdentificator);

            // Denial warns the user with the item's name before refusing the change.
            if (!permissionsManager.RequestModulePermission(ModulePermission.Edit, item))
            {
                // we do not have permissions to edit this item
                MessageBoxHelper.Warn(string.Format(ResourceManager.GetResourceString("EditPermissionsOnItemDenied"), item.FileAs));
                return false;
            }
            return true;
        }
    }
}
