/*
 * Saves relations between a target item and the items described by CopyItemRelationInfo entries.
 * The OutlookItem overloads take ItemGuid and FolderName from the item and forward to the
 * Guid-and-folder overloads. The list overloads call CopyRelation once per entry, in enumeration
 * order. Each saved relation records the user from the PermissionsManager as its creator.
 */
using System;
using System.Collections.Generic;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.Data.Copying
{
    public class CopyRelationManager<TItemStore> where TItemStore : IItemStore
    {
        protected TItemStore ItemStore { get; }

        private readonly PermissionsManager permissionsManager;

        public CopyRelationManager(TItemStore itemStore, PermissionsManager permissionsManager)
        {
            // Both dependencies are required, because every save reads the permissions manager's
            // user and uses the store.
            if(itemStore == null) throw new ArgumentNullException(nameof(itemStore));
            if (permissionsManager == null) throw new ArgumentNullException(nameof(permissionsManager));
            ItemStore = itemStore;
            this.permissionsManager = permissionsManager;
        }
        
        public void CopyRelations(OutlookItem itemToBeRelated, IEnumerable<CopyItemRelationInfo> relationsToCopy)
        {
            if (itemToBeRelated == null) throw new ArgumentNullException("itemToBeRelated");
            if (relationsToCopy == null) throw new ArgumentNullException("relationsToCopy");
            CopyRelations(itemToBeRelated.ItemGuid, itemToBeRelated.FolderName, relationsToCopy);
        }

        public void CopyRelations(Guid relatedItemGuid, string relatedFolder, IEnumerable<CopyItemRelationInfo> relationsToCopy)
        {
            if (string.IsNullOrEmpty(relatedFolder)) throw new ArgumentException("'relatedFolder' cannot be null or empty.", "relatedFolder");
            if (relationsToCopy == null) throw new ArgumentNullException("relationsToCopy");
            // Each entry is saved on its own, so an exception part way through leaves the entries
            // before it already saved.
            foreach (var relation in relationsToCopy)
            {
                CopyRelation(relatedItemGuid, relatedFolder, relation);
            }
        }

        public void CopyRelation(OutlookItem itemToBeRelated, CopyItemRelationInfo relationToCopy)
        {
            if (itemToBeRelated == null) throw new ArgumentNullException("itemToBeRelated");
            if (relationToCopy == null) throw new ArgumentNullException("relationToCopy");
            CopyRelation(itemToBeRelated.ItemGuid, itemToBeRelated.FolderName, relationToCopy);
        }

        public void CopyRelation(Guid relatedItemGuid, string relatedFolder, CopyItemRelationInfo relationToCopy)
        {
            if (string.IsNullOrEmpty(relatedFolder)) throw new ArgumentException("'relatedFolder' cannot be null or empty.", "relatedFolder");
            if (relationToCopy == null) throw new ArgumentNullException("relationToCopy");
            // Only GENERAL entries are checked against existing relations; other types always go
            // to SaveRelation.
            if (relationToCopy.RelationType == "GENERAL")
            {
                //Only copy missing GENERAL relations!
                if (ItemStore.IsRelationPresent(relatedItemGuid, relationToCopy.ItemGuid, false)) return;
            }

            UniqueRelation relation;
            // The current user is recorded as the creator of every copied relation.
            var currentUser = permissionsManager.UserGuid;
            // The child flag sets the item order. When it is set, the copied item's guid and
            // folder come first and the target's second. When it is clear, the target comes first.
            if (relationToCopy.IsChildInRelationship)
            {
                relation = new UniqueRelation(relationToCopy.ItemGuid, relatedItemGuid, relationToCopy.FolderName, relatedFolder, currentUser, relationToCopy.RelationType);
            }
            else
            {
                relation = new UniqueRelation(relatedItemGuid, relationToCopy.ItemGuid, relatedFolder, relationToCopy.FolderName, currentUser, relationToCopy.RelationType);
            }

            relation.SaveRelation(ItemStore);
        }
    }
}
