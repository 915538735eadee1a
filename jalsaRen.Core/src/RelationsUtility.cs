using System;
using System.Collections.Specialized;
using jalsaRen.Core.Data;
using jalsaRen.Core.DataInterface;
using OutlookItem = jalsaRen.Core.DataInterface.OutlookItem;
using ItemVersion = jalsaRen.Core.DataInterface.ItemVersion;

namespace jalsaRen.Core
{
    /// <summary>
    /// Contains usefull methods for the creation of the relations between the items.
    /// </summary>
    public static class RelationsUtility
    {
        /// <summary>
        /// Creates relation between the item and the items of ItemNames parent where item2FieldValue is contained in the items2FieldNameToSearch.
        /// </summary>
        /// <param name="item1">Item to create relations for.</param>
        /// <param name="itemStore">Item store to operate upon.</param>
        /// <param name="item2FieldValue">Value searched for in the related items.</param>
        /// <param name="items2FieldNameToSearch">Field of the related items to search in.</param>
        /// <param name="items2Parent">Parent item type of the related items.</param>
        /// <param name="userId">User identifier</param>
        /// <returns>True if related items were found and processed; otherwise false.</returns>
        public static bool CreateRelationsWithItem(OutlookItem item1, ILocalItemStore itemStore, string item2FieldValue, string items2FieldNameToSearch, string items2Parent, string userId, StringDictionary doNotCreateRelationWith)
        {
            if (item1 == null) throw new ArgumentNullException("item1");
            if (itemStore == null) throw new ArgumentNullException("itemStore");
            if (items2Parent == null) throw new ArgumentNullException("items2Parent");
            if (items2FieldNameToSearch == null) throw new ArgumentNullException("items2FieldNameToSearch");

            // A missing search value simply means there is nothing to link, so it returns false
            // rather than throwing.
            if (item2FieldValue == null)
            {
                return false;
            }

            try
            {
                // The field name is placed inside brackets without escaping, while the value has
                // its quotes doubled. Deleted items are not matched.
                ItemVersion[] IdOfitemsToSearchFount = itemStore.SearchItemsIdentifiers(
                    string.Format("[{0}] = '{1}' AND ItemState <> {2}", items2FieldNameToSearch, item2FieldValue.Replace("'", "''"), (int)Data.ItemState.isRemoved), items2Parent);
                if (IdOfitemsToSearchFount == null || IdOfitemsToSearchFount.Length < 1)
                {
                    return false;
                }

                foreach (ItemVersion itemVersionToSearchId in IdOfitemsToSearchFount)
                {
                    // The dictionary works as a skip list and grows as links are made, so repeat
                    // calls or duplicate ids never create a second relation to the same item.
                    if (doNotCreateRelationWith == null || !doNotCreateRelationWith.ContainsKey(itemVersionToSearchId.ItemID))
                    {
                        // The null relation type becomes "GENERAL" inside CreateRelation.
                        CreateRelation(item1.ItemID, item1.ParentID, itemVersionToSearchId.ItemID, items2Parent, null, itemStore, userId);
                        if (doNotCreateRelationWith != null)
                        {
                            doNotCreateRelationWith.Add(itemVersionToSearchId.ItemID, null);
                        }
                    }
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Creates relation between the one item and the other item
        /// </summary>
        /// <param name="item1Id"> Item#1 identifier.</param>
        /// <param name="item1Parent">Parent item type of the first item.</param>
        /// <param name="item2Id"> Item#2 identifier.</param>
        /// <param name="item2Parent">Parent item type of the second item.</param>
        /// <param name="relationType"> Relaton type.</param>
        /// <param name="itemStore"> Item store to operate upon.</param>
        /// <param name="userId">User identifier</param>
        /// <returns>Created relation.</returns>
        public static Relation CreateRelation(string item1Id, string item1Parent, string item2Id, string item2Parent, string relationType,
                                ILocalItemStore itemStore, string userId)
        {
            if (item1Id == null) throw new System.ArgumentNullException("item1Id");
            if (item2Id == null) throw new System.ArgumentNullException("item2Id");
            if (item1Parent == null) throw new System.ArgumentNullException("item1Parent");
            if (item2Parent == null) throw new System.ArgumentNullException("item2Parent");
            if (itemStore == null) throw new System.ArgumentNullException("itemStore");

            // A null type is saved as "GENERAL", so this and the GetRelatedItems default stay in
            // line.
            if (relationType == null)
            {
                relationType = "GENERAL";
            }

            UniqueRelation relation = new UniqueRelation(itemStore, item1Id, item2Id, item1Parent, item2Parent);
            relation.UserId = userId;
            relation.ChangeRelationType(relationType);

            relation.SaveRelation();
            return relation;
        }

        /// <summary>
        /// The same as the overload above, but it also sets the uniqueness flags for each side and
        /// passes differDirection on to SaveRelation.
        /// </summary>
        public static Relation CreateRelation(string item1Id, string item1Parent, string item2Id, string item2Parent, string relationType,
                                ILocalItemStore itemStore, string userId, bool uniq1, bool uniq2, bool differDirection)
        {
            if (item1Id == null) throw new System.ArgumentNullException("item1Id");
            if (item2Id == null) throw new System.ArgumentNullException("item2Id");
            if (item1Parent == null) throw new System.ArgumentNullException("item1Parent");
            if (item2Parent == null) throw new System.ArgumentNullException("item2Parent");
            if (itemStore == null) throw new System.ArgumentNullException("itemStore");

            if (relationType == null)
            {
                relationType = "GENERAL";
            }

            UniqueRelation relation = new UniqueRelation(itemStore, item1Id, item2Id, item1Parent, item2Parent);
            relation.UserId = userId;
            relation.ChangeRelationType(relationType);
            relation.UniqueRelation1 = uniq1;
            relation.UniqueRelation2 = uniq2;
            relation.SaveRelation(differDirection);
            return relation;
        }
    }
}
