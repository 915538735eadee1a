/*
 * Answers related-item queries and removes relations by first checking relations that the
 * InMemoryItemStore holds in memory, then falling back to a RelationsManager built over the same
 * store. For lookups, a matching added relation is used directly. A matching deleted relation
 * yields null. Only when neither exists is the RelationsManager queried. Removal collects matching
 * relations from both sources and passes each one to the store's RemoveRelation.
 */
using System;
using System.Collections.Generic;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;

namespace ZalteVel
{
    public class InMemoryRelationsManager
    {
        /// <summary>
        /// Shared by every method and handed to each RelationsManager created here, so the
        /// in-memory and fallback paths read the same store.
        /// </summary>
        private InMemoryItemStore itemStore;
        public InMemoryRelationsManager(InMemoryItemStore itemStore)
        {
            if (itemStore == null)
                throw new ArgumentNullException("itemStore");
            this.itemStore = itemStore;
        }

        public OutlookItem GetSingleRelatedItem(Guid itemGuid, string relatedTable, string relationType)
        {
            Func<Relation,bool> filter = GetFilter(itemGuid, relationType);
            List<Relation> searchInMemoryAddedRelations = new List<Relation>(itemStore.SearchInMemoryAddedRelations(filter));
            // If several added relations match, only the first in the store's order is used, and
            // its second item guid is loaded from relatedTable; the filter itself ignores
            // relatedTable.
            if (searchInMemoryAddedRelations.Count != 0)
            {
                Relation relation = searchInMemoryAddedRelations[0];
                return itemStore.LoadItem(relation.ItemGuid2, relatedTable);
            }
            List<Relation> searchInMemoryDeletedRelations = new List<Relation>(itemStore.SearchInMemoryDeletedRelations(filter));
            // Added relations are checked first, so a pending add wins over a pending delete for
            // the same filter.
            if (searchInMemoryDeletedRelations.Count > 0)
            {
                return null;
            }
            return new RelationsManager(itemStore).GetSingleRelatedItem(itemGuid, relatedTable, relationType);
        }

        public ItemIdentificator GetSingleRelatedItemIdentificator(Guid itemGuid, string relationType, string relatedTable = null)
        {
            Func<Relation,bool> filter = GetFilter(itemGuid, relationType);
            List<Relation> searchInMemoryAddedRelations = new List<Relation>(itemStore.SearchInMemoryAddedRelations(filter));
            if (searchInMemoryAddedRelations.Count != 0)
            {
                // Built from the relation's second guid and folder name without loading the item.
                return new ItemIdentificator(searchInMemoryAddedRelations[0].ItemGuid2, searchInMemoryAddedRelations[0].FolderName2);
            }
            List<Relation> searchInMemoryDeletedRelations = new List<Relation>(itemStore.SearchInMemoryDeletedRelations(filter));
            if (searchInMemoryDeletedRelations.Count > 0)
            {
                return null;
            }
            return new RelationsManager(itemStore).GetSingleRelatedItemIdentificator(itemGuid, relationType, relatedTable, false);
        }

        public void RemoveAllRelations(Guid itemGuid, string relationType, string relatedTable)
        {
            var result = new List<Relation>();
            Func<Relation,bool> filter = GetFilter(itemGuid, relationType);
            List<Relation> searchInMemoryAddedRelations = new List<Relation>(itemStore.SearchInMemoryAddedRelations(filter));
            result.AddRange(searchInMemoryAddedRelations);
            RelationsManager relationsManager = new RelationsManager(itemStore);
            Guid itemGuid2 = itemGuid;
            // Turns the table name into the object type id that narrows the RelationsManager
            // query.
            byte relatedObjectTypeId = ObjectTypeItem.ObjectTypeId(itemStore, relatedTable);
            string relationTypeName = relationType;
            bool needRelatedItemData = true;
            Guid? relationId = null;
            foreach (OutlookItem relationItem in relationsManager.GetRelationItems(itemGuid2, relatedObjectTypeId, relationTypeName, needRelatedItemData, relationId))
            {
                OutlookItem relatedItem = relationItem;
                Guid? guid = default(Guid?);
                guid = relatedItem.GetGuid("ItemGUID1", guid);
                // If GetGuid returns null, reading Value throws InvalidOperationException and
                // stops the removal before anything is removed.
                Guid itemGuid3 = guid.Value;
                OutlookItem relatedItem2 = relationItem;
                guid = default(Guid?);
                guid = relatedItem2.GetGuid("ItemGUID2", guid);
                Guid itemGuid4 = guid.Value;
                // A missing type id byte falls back to 0 before being turned into a name.
                string objectTypeName1 = ObjectTypeItem.ObjectTypeName(itemStore, relationItem.GetByte("ObjectTypeID1", new byte?(0)).Value);
                string objectTypeName2 = ObjectTypeItem.ObjectTypeName(itemStore, relationItem.GetByte("ObjectTypeID2", new byte?(0)).Value);
                string relationType2 = relationType;
                // The relation type comes from the argument rather than the row, and the owner is
                // the store's UserGuid.
                result.Add(new Relation(itemGuid3, itemGuid4, objectTypeName1, objectTypeName2, itemStore.UserGuid, relationType2));
            }
            // Nothing is removed until both sources are fully enumerated. Nothing removes
            // duplicates, so a relation found in both sources is passed to RemoveRelation twice.
            foreach (Relation item in result)
            {
                itemStore.RemoveRelation(item);
            }
        }

        /// <summary>
        /// Matches non-null relations whose first item is itemGuid and whose type equals
        /// relationType by case-sensitive ordinal string comparison.
        /// </summary>
        private Func<Relation,bool> GetFilter(Guid itemGuid, string relationType)
        {
            return delegate(Relation x)
            {
                Relation relation = x;
                return ((relation != null) ? ((relation.ItemGuid1 == itemGuid && relation.RelationType == relationType) ? true : false) : false);
            };
        }
    }
}
