using System;
using System.Collections.Generic;
using System.Data;
using jalsaRen.Core.Data;
using jalsaRen.Core.DataInterface;
using OutlookItem = jalsaRen.Core.DataInterface.OutlookItem;

namespace jalsaRen.Core
{
    /// <summary>
    /// This class provides functions for working with relations.
    /// This is powerful tool for managing, adding and deleting relations.
    /// </summary>
    public class RelationsManager
    {
        public static readonly string RELATIONS_TABLE = "Relations";

        /// <summary>
        /// Calculates count of items that are related to the specified one of some type (relation type).
        /// </summary>
        /// <param name="itemStore">Item store to read data from.</param>
        /// <param name="itemId">Parent item identifier.</param>
        /// <param name="relationType">Relation type.</param>
        /// <returns>Count of related items.</returns>
        public static int GetCountRelatedItems(ILocalItemStore itemStore, string itemId, string relationType)
        {
            // Only ItemGUID1 is matched, so this counts relations where the item is on the first
            // side; rows in the deleted state are left out. The id is compared without braces,
            // unlike the filters below.
            return itemStore.CountItems((string.Format("ItemGUID1 = '{0}' AND RelationType='{1}' AND ItemState <> {2}",
                                                       EscapeLiteral(itemId), EscapeLiteral(relationType), (int)jalsaRen.Core.Data.ItemState.isRemoved)),
                                        RELATIONS_TABLE);
        }
        /// <summary>
        ///  Gets all relations of the item with the specified type and direction.
        /// </summary>
        /// <param name="itemStore"> Validation item store to read data from.</param>
        /// <param name="itemId"> Item identifier (from the "Relations" tables).</param>
        /// <param name="relationType">Relation type.</param>
        /// <param name="direction">Relation direction.</param>
        /// <returns> Found relations.</returns>
        /// <remarks>
        /// The relation is identified by two global item ids, which are in respectively stored
        /// in ItemGUID1 and ItemGUID2 fields, and relation type which is stored in 'RelationType'
        /// column.</remarks>
        public static OutlookItem[] GetRelationItems(ILocalItemStore itemStore, string itemId, string relationType, int direction)
        {
            if (itemStore == null)
            {
                throw new ArgumentNullException("itemStore", "You must supply item store.");
            }

            if (itemId == null)
            {
                throw new ArgumentNullException("itemId", "You must supply item identifier.");
            }

            if (relationType == null)
            {
                throw new ArgumentNullException("relationType", "You must supply relation type.");
            }

            // The doubled braces emit literal braces, so the id is matched as "{id}"; an id that
            // already carries braces would not match. With id "abc", direction 1 and type
            // "GENERAL" the filter starts (ItemGUID1 = '{abc}' OR ItemGUID2 = '{abc}') AND
            // Direction = 1.
            string filter = string.Format("(ItemGUID1 = '{{{0}}}' OR ItemGUID2 = '{{{0}}}') AND Direction = {3} AND RelationType = '{1}' AND ItemState <> {2}",
                                         EscapeLiteral(itemId), EscapeLiteral(relationType), (int)Data.ItemState.isRemoved, direction
                );

            // Deleted relations are filtered out here, so callers see only live rows.
            return itemStore.SearchItems(filter, RELATIONS_TABLE);
        }


        /// <summary>
        /// Gets all relations containing both specified parameters.
        /// </summary>
        /// <param name="itemStore"> Validation item store to read data from.</param>
        /// <param name="itemId"> Item identifier (from the "Relations" tables).</param>
        /// <param name="relatedObjectTypeId">related object type id</param>
        /// <param name="relationType">Relation type.</param>
        /// <returns> Found relations.</returns>
        /// <remarks>
        /// The relation is identified by two global item ids, which are in respectively stored
        /// in ItemGUID1 and ItemGUID2 fields, and relation type which is stored in 'RelationType'
        /// column.</remarks>
        public static OutlookItem[] GetRelationItems(ILocalItemStore itemStore, string itemId, int relatedObjectTypeId, string relationType, bool differDirrection)
        {
            if (itemStore == null)
            {
                throw new ArgumentNullException("itemStore");
            }
            if (itemId == null)
            {
                throw new ArgumentNullException("itemId");
            }
            if (relationType == null)
            {
                throw new ArgumentNullException("relationType");
            }
            string filter = string.Empty;

            // Direction 1 is read from the ItemGUID1 side and direction 2 from the ItemGUID2 side,
            // so each branch checks the object type of the opposite end of the link.
            if (differDirrection)
            {
                filter = string.Format("(ItemGUID1 = '{{{0}}}' AND Direction = 1 AND RelationType = '{1}' AND ItemState <> {2} AND ObjectTypeId2 = {3}) OR (ItemGUID2 = '{{{0}}}' AND Direction = 2 AND RelationType = '{1}' AND ItemState <> {2} AND ObjectTypeId1 = {3})",
                                       EscapeLiteral(itemId), EscapeLiteral(relationType), (int)Data.ItemState.isRemoved, relatedObjectTypeId);
            }
            else
            {
                // Without direction the item may sit on either side, and the object type is
                // checked on whichever end is not the item.
                filter = string.Format("(ItemGUID1 = '{{{0}}}' AND RelationType = '{1}' AND ItemState <> {2} AND ObjectTypeId2 = {3}) OR (ItemGUID2 = '{{{0}}}' AND RelationType = '{1}' AND ItemState <> {2} AND ObjectTypeId1 = {3})",
                                      EscapeLiteral(itemId), EscapeLiteral(relationType), (int)Data.ItemState.isRemoved, relatedObjectTypeId);
            }
            return itemStore.SearchItems(filter, RELATIONS_TABLE);
        }


        /// <summary>
        /// Gets all relations of defined type where supplied item participates on any side.
        /// </summary>
        /// <param name="itemStore"> Validation item store to read data from.</param>
        /// <param name="itemId"> Item identifier (from the "Relations" tables).</param>
        /// <param name="relationType">Relation type.</param>
        /// <returns> Found relations.</returns>
        /// <remarks>
        /// The relation is identified by global item id, which is either in ItemGUID1 or ItemGUID2 field,
        /// and relation type which is stored in 'RelationType' column.</remarks>
        public static OutlookItem[] GetRelationItems(ILocalItemStore itemStore, string itemId, string relationType)
        {
            if (itemStore == null)
            {
                throw new ArgumentNullException("itemStore", "You must supply item store.");
            }

            if (itemId == null)
            {
                throw new ArgumentNullException("itemId", "You must supply item identifier.");
            }

            if (relationType == null)
            {
                throw new ArgumentNullException("relationType", "You must supply relation type.");
            }

            // Direction 0 matches from both sides, while 1 matches only when the item is ItemGUID1
            // and 2 only when it is ItemGUID2. A row with direction 2 and the item in ItemGUID1 is
            // therefore not returned.
            string filter = string.Format("((ItemGUID2 = '{{{0}}}' AND (Direction = 2 OR Direction = 0)) OR (ItemGUID1 = '{{{0}}}' AND (Direction = 1 OR Direction = 0))) " +
                                          " AND RelationType = '{1}' AND ItemState <> {2}",
                                         EscapeLiteral(itemId), EscapeLiteral(relationType), (int)Data.ItemState.isRemoved);
            
            return itemStore.SearchItems(filter, RELATIONS_TABLE);
        }

        /// <summary>
        /// Gets all relations of defined type where supplied item participates on any side.
        /// </summary>
        /// <param name="itemStore"> Validation item store to read data from.</param>
        /// <param name="itemId"> Item identifier (from the "Relations" tables).</param>
        /// <returns> Found relations.</returns>
        /// <remarks>
        /// The relation is identified by global item id, which is either in ItemGUID1 or ItemGUID2 field.</remarks>
        public static OutlookItem[] GetRelationItems(ILocalItemStore itemStore, string itemId)
        {
            if (itemStore == null)
            {
                throw new ArgumentNullException("itemStore", "You must supply item store.");
            }

            if (itemId == null)
            {
                throw new ArgumentNullException("itemId", "You must supply item identifier.");
            }

            // This filter has no type or direction condition, so every live relation touching the
            // item is returned.
            string filter = string.Format("(ItemGUID2 = '{{{0}}}' OR ItemGUID1 = '{{{0}}}') AND ItemState <> {1}",
                                         EscapeLiteral(itemId), (int)Data.ItemState.isRemoved);

            return itemStore.SearchItems(filter, RELATIONS_TABLE);
        }


        /// <summary>
        /// Gets all relations containing both specified parameters.
        /// </summary>
        /// <param name="itemStore"> Validation item store to read data from.</param>
        /// <param name="itemId1"> Item#1 identifier (from the "Relations" tables).</param>
        /// <param name="itemId2"> Item#2 identifier.</param>
        /// <param name="relationType">Relation type.</param>
        /// <returns> Found relations.</returns>
        /// <remarks>
        /// The relation is identified by two global item ids, which are in respectively stored
        /// in ItemGUID1 and ItemGUID2 fields, and relation type which is stored in 'RelationType'
        /// column.</remarks>
        public static OutlookItem[] GetRelationItems(ILocalItemStore itemStore, string itemId1, string itemId2, string relationType)
        {
            if (itemStore == null)
            {
                throw new ArgumentNullException("itemStore", "You must supply item store.");
            }

            // A null in either id reports "itemId1" as the parameter name, even when itemId2 was
            // the null one.
            if (itemId1 == null || itemId2 == null)
            {
                throw new ArgumentNullException("itemId1", "You must supply item identifier.");
            }

            if (relationType == null)
            {
                throw new ArgumentNullException("relationType", "You must supply relation type.");
            }

            // The ids are not wrapped in braces here, unlike the single-item overloads, so they
            // must be passed in the stored form. Each id may sit on either side, which makes the
            // match independent of argument order.
            string filter = string.Format("(ItemGUID1 = '{0}' OR ItemGUID2 = '{0}') " +
                                          " AND (ItemGUID1 = '{1}' OR ItemGUID2 = '{1}') " +
                                          " AND RelationType = '{2}' AND ItemState <> {3}",
                                         EscapeLiteral(itemId1), EscapeLiteral(itemId2), EscapeLiteral(relationType), (int)Data.ItemState.isRemoved);

            return itemStore.SearchItems(filter, RELATIONS_TABLE);
        }

        /// <summary>
        /// Determines whether specified relation between the items is present.
        /// </summary>
        /// <param name="itemStore"> Validation item store to read data from.</param>
        /// <param name="itemId"> Item#1 identifier (from the "Relations" tables).</param>
        /// <param name="parentId">Type of item#1. These types are let you to get table where item is located.</param>
        /// <param name="parentId2">Type of item#2. These types are let you to get table where item is located.</param>
        /// <param name="relationType">Relation type.</param>
        /// <returns> Return true if exists relation between the items.</returns>
        /// <remarks> This method let you determine if the relation between the items is present in the Relations table 
        /// you don't need to know parent type of the item.
        /// </remarks>
        public static bool IsRelationPresent(ILocalItemStore itemStore, string itemId, string parentId, string parentId2,
                                             string relationType, int? direction)
        {
            if (itemStore == null)
            {
                throw new ArgumentNullException("itemStore", "You must supply item store.");
            }

            if (itemId == null)
            {
                throw new ArgumentNullException("itemId", "You must supply item identifier.");
            }

            if (parentId == null)
            {
                throw new ArgumentNullException("parentId", "You must supply folder name of the item.");
            }

            if (parentId2 == null)
            {
                throw new ArgumentNullException("parentId2", "You must supply related item folder name.");
            }

            if (relationType == null)
            {
                throw new ArgumentNullException("relationType", "You must supply relation type.");
            }

            // The folder names are turned into numeric object type ids before the store is asked,
            // so both names must resolve to known object types.
            int currentItemParentType = (int)Data.ObjectTypeItem.ObjectTypeId(itemStore, parentId);
            int relatedItemParentType = (int)Data.ObjectTypeItem.ObjectTypeId(itemStore, parentId2);

            return itemStore.IsRelationPresent(itemId, currentItemParentType, relatedItemParentType, relationType, direction);
        }

        /// <summary>
        /// Determines whether specified relation between the items is present.
        /// </summary>
        /// <param name="itemStore"> Validation item store to read data from.</param>
        /// <param name="itemId1">Item#1 identifier (from the "Relations" tables).</param>
        /// <param name="itemId2">Item#2 identifier (from the "Relations" tables).</param>
        /// <param name="relationType">Relation type.</param>
        /// <returns> Return true if exists relation between the items.</returns>
        /// <remarks> This method let you determine if the relation between the items is present in the Relations table 
        /// you don't need to know parent type of the item.
        /// </remarks>
        public static bool IsRelationPresent(ILocalItemStore itemStore, string itemId1, string itemId2, string relationType, int? direction)
        {
            if (itemStore == null)
            {
                throw new ArgumentNullException("itemStore", "You must supply item store.");
            }

            if (itemId1 == null)
            {
                throw new ArgumentNullException("itemId1", "You must supply item identifier of the first item.");
            }

            if (itemId2 == null)
            {
                throw new ArgumentNullException("itemId2", "You must supply item identifier of the second item.");
            }

            if (relationType == null)
            {
                throw new ArgumentNullException("relationType", "You must supply relation type.");
            }

            return itemStore.IsRelationPresent(itemId1, itemId2, relationType, direction);
        }

        /// <summary>
        /// Removes defined relations from relations store.
        /// </summary>
        /// <param name="itemStore"> Validation item store to read data from.</param>
        /// <param name="items">Items to be removed.</param>
        /// <remarks>
        /// Function doesn't try to check existence of the items in the Relations
        /// before calling Delete() on them, so it might be slow as it will cause
        /// reading and writing to data files for every item.
        /// It should be better to be called when the item store is loaded in memory.</remarks>
        public static void RemoveRelations(IItemStore itemStore, OutlookItem[] items)
        {
            // A null array does nothing and does not throw; a null itemStore is not checked and
            // throws on the first delete.
            if (items == null)
            {
                return;
            }

            List<Guid> globalRelationDataIds = new List<Guid>(10);
            Guid globalRelationDataId;

            foreach (OutlookItem relation in items)
            {
                // The cast throws if RelationDataGUID is missing or is not a Guid, and any
                // relations already deleted stay deleted.
                globalRelationDataId = (Guid)relation["RelationDataGUID"];

                // Several relation rows may share one RelationData record, so each GUID is kept
                // once and that record is deleted only once.
                if (!globalRelationDataIds.Contains(globalRelationDataId))
                {
                    globalRelationDataIds.Add(globalRelationDataId);
                }

                itemStore.DeleteItem(relation.ItemID, "Relations");
            }

            // RelationData rows are deleted only after every Relations row is gone, so no relation
            // is left pointing at missing data.
            foreach (Guid relationDataId in globalRelationDataIds)
            {
                itemStore.DeleteItem(relationDataId.ToString(), "RelationData");
            }
        }

        /// <summary>
        /// Gets the single item with defined relation type on other side of relation.
        /// </summary>
        /// <param name="itemStore">Validation item store.</param>
        /// <param name="itemID"> Item identifier.</param>
        /// <param name="relatedTable">Related table identifier.</param>
        /// <param name="relationType">Relation type.</param>
        /// <returns>Found item, or null if there is none.</returns>
        /// <remarks>
        /// This method adds condition to the query, that the item will be linked through Relations table.
        /// </remarks>
        public static OutlookItem GetSingleRelatedItem(ILocalItemStore itemStore, string itemID, string relatedTable, string relationType)
        {
            // There is no null check on itemStore. The names passed to the exceptions are
            // capitalised and differ from the parameter names.
            if (itemID == null)
            {
                throw new ArgumentNullException("ItemID", "You must supply item identifier.");
            }

            if (relatedTable == null)
            {
                throw new ArgumentNullException("RelatedTable", "You must supply table identifier.");
            }

            if (relationType == null)
            {
                throw new ArgumentNullException("RelationType", "You must supply relation type.");
            }

            // relatedTable goes into the SQL without escaping, so it must be a real table name.
            string sql = string.Format("SELECT [{0}].[ItemID] FROM {0} " +
                                       "INNER JOIN Relations AS ItemRel " +
                                       "ON {0}.ItemID = ItemRel.ItemGUID2",
                                       relatedTable);

            // Only links from ItemGUID1 to ItemGUID2 with direction 1 or 0 are followed. Both the
            // relation and the target row must be live.
            sql += string.Format(" WHERE ItemRel.ItemGUID1 = '{{{0}}}' " +
                                 " AND ItemRel.ItemState <> {2} AND {1}.ItemState <> {2} " +
                                 " AND ItemRel.RelationType= '{3}' AND (Direction=1 OR Direction=0)",
                                 EscapeLiteral(itemID), relatedTable, (int)Data.ItemState.isRemoved, EscapeLiteral(relationType));

            DataSet ds = itemStore.SearchItemsIntoDataSet(sql);

            if (ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
            {
                return null;
            }

            // This method expects at most one match; two or more live links of this type raise an
            // error instead of returning one of them.
            if (ds.Tables[0].Rows.Count > 1)
            {
                throw new InvalidOperationException("More than one items found.");
            }

            return itemStore.LoadItem(ds.Tables[0].Rows[0][Constants.CommonSystemFields.ItemGuid].ToString(), relatedTable);
        }

        /// <summary>
        /// Gets all items with defined relation type on other side of relation.
        /// </summary>
        /// <param name="itemStore">Validation item store.</param>
        /// <param name="itemId"> Item identifier.</param>
        /// <param name="relatedTable">Related table identifier.</param>
        /// <param name="fields">Identifiers of related items fields to be returned.</param>
        /// <param name="relationType">Relation type.</param>
        /// <param name="filter">Filter applied on the fields.</param>
        /// <returns>Found items.</returns>
        /// <remarks>
        /// This method adds condition to the query, that the item will be linked through Relations table.
        /// </remarks>
        public static DataSet GetRelatedItems(ILocalItemStore itemStore, string itemId, string relatedTable, string[] fields, string relationType, string filter, string sort)
        {
            if (itemStore == null)
            {
                throw new ArgumentNullException("itemStore", "Item store cannot be null.");
            }

            if (itemId == null)
            {
                throw new ArgumentNullException("itemId", "You must supply item identifier.");
            }

            if (relatedTable == null)
            {
                throw new ArgumentNullException("relatedTable", "You must supply table name.");
            }

            if (relationType == null)
            {
                // A null relation type falls back to "GENERAL", the same default that
                // CreateRelation uses.
                relationType = "GENERAL";
            }

            string sql = string.Format("SELECT {1} FROM {0} " +
                                       "INNER JOIN Relations AS ItemRel" +
                                       " ON {0}.ItemID = ItemRel.ItemGUID2"
                                       , relatedTable, ItemManager.GetColumnList(fields, relatedTable));

            // The filter and sort text is added to the SQL as raw text. The filter is wrapped in
            // parentheses so an OR inside it cannot escape the AND conditions.
            if (filter != null)
            {
                filter = " AND (" + filter + ")";
            }

            if (sort != null)
            {
                sort = string.Format(" ORDER BY {0}", sort);
            }

            // When filter or sort is null the {4} and {5} slots become empty strings. The sort is
            // placed last, after WHERE, as SQL requires.
            sql += string.Format(" WHERE ItemRel.ItemGUID1 = '{{{0}}}'" +
                                 " AND ItemRel.ItemState <> {2} AND {1}.ItemState <> {2}" +
                                 " AND ItemRel.RelationType= '{3}'{4}{5}",
                                 EscapeLiteral(itemId), relatedTable, (int)Data.ItemState.isRemoved, EscapeLiteral(relationType), filter, sort);

            DataSet result = itemStore.SearchItemsIntoDataSet(sql);

            if (result != null && result.Tables.Count > 0)
            {
                // Callers find the result table under the name "Items".
                result.Tables[0].TableName = "Items";
                return result;
            }

            return null;

        }
        /// <summary>
        /// Gets all items with specifed relation type on other side of relation.
        /// </summary>
        /// <param name="itemStore">Validation item store.</param>
        /// <param name="itemId"> Item identifier.</param>
        /// <param name="relatedTable">Related table identifier.</param>
        /// <param name="fields">Identifiers of related items fields to be returned.</param>
        /// <param name="relationType">Relation type.</param>
        /// <param name="filter">Filter applied on the fields.</param>
        /// <returns>Found items.</returns>
        /// <remarks>
        /// This method adds condition to the query, that the item will be linked through Relations table.
        /// </remarks>
        public static DataSet GetRelatedItems(ILocalItemStore itemStore, string itemId, string relatedTable, string[] fields, string relationType, string filter)
        {
            return RelationsManager.GetRelatedItems(itemStore, itemId, relatedTable, fields, relationType, filter, null);
        }

        /// <summary>
        /// Gets all items with defined relation type on other side of relation, with all columns of openned table.
        /// </summary>
        /// <param name="itemStore">Validation item store.</param>
        /// <param name="itemId"> Item identifier.</param>
        /// <param name="relatedTable">Related table identifier.</param>
        /// <param name="relationType">Relation type.</param>
        /// <param name="filter">Filter applied on the fields.</param>
        /// <returns>Found items.</returns>
        /// <remarks>
        /// This method adds condition to the query, that the item will be linked through Relations table.
        /// </remarks>
        public static DataSet GetRelatedItems(ILocalItemStore itemStore, string itemId, string relatedTable, string relationType, string filter)
        {
            return RelationsManager.GetRelatedItems(itemStore, itemId, relatedTable, null, relationType, filter);
        }


        /// <summary>
        /// Gets related items information(columnName value)
        /// </summary>
        /// <param name="itemStore">Validation item  store.</param>
        /// <param name="itemGuids">Items identifiers.</param>
        /// <param name="relatedTable">Related table identifier.</param>
        /// <param name="relationType">Relation type.</param>
        /// <param name="columnName">Column names</param>
        /// <remarks>
        /// This method adds gets item relation info from the table 
        /// </remarks>
        /// <returns>Values</returns>
        public static object[] GetRelatedItemsInfo(ILocalItemStore itemStore, string[] itemGuids, string relatedTable, string relationType, string columnName)
        {
            List<object> relItemsInfo = new List<object>(15);

            // A null itemGuids array throws here. Values from all items are put into one flat
            // array, so duplicates may appear and you cannot tell which source item a value came
            // from.
            foreach (string itemId in itemGuids)
            {
                DataSet relData = GetRelatedItems(itemStore, itemId, relatedTable, new string[]{columnName}, relationType, null);

                if (relData != null && relData.Tables.Count > 0)
                {
                    foreach (DataRow dr in relData.Tables[0].Rows)
                    {
                        relItemsInfo.Add(dr[columnName]);
                    }
                }
            }
            return relItemsInfo.ToArray();
        }

        /// <summary>
        /// Returns a unique relation object initialized from the first found relation of the given itemId from the itemStore.
        /// </summary>
        /// <param name="itemStore">Item store to read data from.</param>
        /// <param name="itemId">Item identifier.</param>
        /// <returns>Found relation, or null if there is none.</returns>
        public static UniqueRelation SearchUniqueRelation(ILocalItemStore itemStore, string itemId, string relationType, bool differDirection, string direction)
        {
            OutlookItem[] relItems = null;

            // The relationType overload keeps direction 0 rows, and the loop below accepts them
            // along with 1 or 2. The differDirection and direction parameters are not used.
            relItems = RelationsManager.GetRelationItems(itemStore, itemId, relationType);

            if (relItems == null || relItems.Length < 1)
            {
                return null;
            }

            UniqueRelation relation = null;
            foreach (OutlookItem relItem in relItems)
            {
                // Only the first row where the item is on its own directed side is used. Its ends
                // are ordered so that itemId is always the first item of the UniqueRelation.
                if (relItem["ItemGUID1"].ToString().Equals(itemId) && (Convert.ToInt32(relItem["Direction"]) == (int)Enums.RelationDirection.ParentToChild || Convert.ToInt32(relItem["Direction"]) == (int)Enums.RelationDirection.Bidirectional))
                {
                    relation = new UniqueRelation(
                        itemStore,
                        relItem["ItemGUID1"].ToString(),
                        relItem["ItemGUID2"].ToString(),
                        Data.ObjectTypeItem.ObjectTypeName(itemStore, Convert.ToByte(relItem["ObjectTypeID1"])),
                        Data.ObjectTypeItem.ObjectTypeName(itemStore, Convert.ToByte(relItem["ObjectTypeID2"])));
                    relation.ChangeRelationType(relItem["RelationType"].ToString());
                    break;
                }
                else if (relItem["ItemGUID2"].ToString().Equals(itemId) && (Convert.ToInt32(relItem["Direction"]) == (int)Enums.RelationDirection.ChildToParent || Convert.ToInt32(relItem["Direction"]) == (int)Enums.RelationDirection.Bidirectional))
                {
                    relation = new UniqueRelation(
                        itemStore,
                        relItem["ItemGUID2"].ToString(),
                        relItem["ItemGUID1"].ToString(),
                        Data.ObjectTypeItem.ObjectTypeName(itemStore, Convert.ToByte(relItem["ObjectTypeID2"])),
                        Data.ObjectTypeItem.ObjectTypeName(itemStore, Convert.ToByte(relItem["ObjectTypeID1"])));
                    relation.ChangeRelationType(relItem["RelationType"].ToString());
                    break;
                }
            }

            return relation;
        }

        /// <summary>
        /// Doubles single quotes so the value can be placed inside a quoted string literal.
        /// </summary>
        private static string EscapeLiteral(string value)
        {
            // A null value stays null, and string.Format then writes it as an empty string.
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
