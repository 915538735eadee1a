using jalsaRen.Core.Enums;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Constants;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Xml.ItemOperations;

namespace jalsaRen.Core.Data
{
    public class RelationsManager
    {
        private readonly IItemStore itemStore;

        #region Relations and methods working with them
        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <param name="itemStore">Store with items.</param>
        public RelationsManager(IItemStore itemStore)
        {
            if (itemStore == null)
            {
                throw new ArgumentNullException(nameof(itemStore));
            }

            this.itemStore = itemStore;
        }

        /// <summary>
        /// Gets relation relation type of folder name.
        /// </summary>
        /// <param name="folderName">Name of the folder.</param>
        /// <returns>Relation relation type of folder name.</returns>
        public static string GetUsersRelationRelationType(string folderName)
        {
            // An empty folder name is reported as ArgumentNullException as well as null.
            if (String.IsNullOrEmpty(folderName))
            {
                throw new ArgumentNullException(nameof(folderName));
            }

            // Only the exact, case-sensitive name Projects maps to TEAM; every other folder,
            // including differently cased variants, gets GENERAL.
            return folderName == "Projects" ? "TEAM" : "GENERAL";
        }

        /// <summary>
        /// Gets DataSet with related items.
        /// </summary>
        /// <param name="itemGuid">GUID of item which relations should be get.</param>
        /// <param name="relatedFolder">Folder of related objects (e.g.: Contacts, Events, Processes, ...).</param>
        /// <param name="fields">Return items with only specified fields. Can be null</param>
        /// <param name="relationType">Type of relations which should be get. If it is null, GENERAL is used.</param>
        /// <param name="relatedFolderFilter">SQL where (without where) condition which should be applied to related items folder.</param>
        /// <param name="sort">Sort which should be applied.</param>
        /// <param name="differDirection">This argument is used only when relationType is not null and directional. If relation type is not
        /// directional it leads to exception</param>
        /// <returns>DataSet containing related items.</returns>
        public DataSet GetRelatedItems(Guid itemGuid, string relatedFolder, string[] fields, string relationType, string relatedFolderFilter = null,
            string sort = null, bool? differDirection = null)
        {
            // A null relation type is replaced with GENERAL here, so this overload never reaches
            // the any-type branch of the internal method; callers wanting any type use
            // GetAnyRelationTypeRelatedItems.
            return GetRelatedItemsInternal(itemGuid, relatedFolder, fields, relationType ?? "GENERAL", relatedFolderFilter, sort, differDirection);
        }

        /// <summary>
        /// Gets related items of any relation type as DataSet.
        /// </summary>
        /// <param name="itemGuid">Identifier of item which relations should be obtained.</param>
        /// <param name="relatedFolder">Folder of related objects (e.g.: Contacts, Events, Processes, ...).</param>
        /// <param name="fields">Fields to include in result dataset. It may be null or empty then all fields will be returned.</param>
        /// <param name="filter">SQL where (without where) condition which should be applied when searching within related folder.</param>
        /// <param name="sort">Sort which should be applied.</param>
        /// <returns>Related items as DataSet.</returns>
        public DataSet GetAnyRelationTypeRelatedItems(Guid itemGuid, string relatedFolder, string[] fields = null, string filter = null, string sort = null)
        {
            // Passing null as relation type makes the internal method skip the RelationTypeID
            // condition and always read the plain Relations table.
            return GetRelatedItemsInternal(itemGuid, relatedFolder, fields, null, filter, sort);
        }

        /// <summary>
        /// Gets related items.
        /// </summary>
        /// <param name="itemGuid">GUID of item which relations should be get.</param>
        /// <param name="relatedFolder">Folder of related objects (e.g.: Contacts, Events, Processes, ...).</param>
        /// <param name="fields">Return items with only specified fields. Can be null</param>
        /// <param name="relationType">Type of relations which should be get. It can be null or empty then any relation will be considered.</param>
        /// <param name="relatedFolderFilter">SQL where (without where) condition which should be applied to related items folder.</param>
        /// <param name="sort">Sort which should be applied.</param>
        /// <param name="differDirection">This argument is used only when relationType is not null and directional. If relation type is not
        /// directional it leads to exception</param>
        /// <returns>DataSet containing related items.</returns>
        private DataSet GetRelatedItemsInternal(Guid itemGuid, string relatedFolder, string[] fields, string relationType, string relatedFolderFilter = null,
            string sort = null, bool? differDirection = null)
        {
            // An empty folder name is treated like null and reported as ArgumentNullException.
            if (String.IsNullOrEmpty(relatedFolder))
            {
                throw new ArgumentNullException(nameof(relatedFolder));
            }

            // Direction only means something for one specific relation type, so asking for it with
            // "any type" is refused before any query is built.
            if (differDirection != null && String.IsNullOrEmpty(relationType))
            {
                throw new ArgumentException("Parameter differDirection cannot be used when relationType is null", nameof(differDirection));
            }

            List<DbQueryParameter> cmdParameters = new List<DbQueryParameter>
            {
                new DbQueryParameter("@ItemGUID", itemGuid),
                new DbQueryParameter("@RelatedFolderOT", ObjectTypeItem.ObjectTypeId(itemStore, relatedFolder)),
            };

            string relationsTable = "Relations";
            if (relationType != null)
            {
                if (Relation.IsRelationTypeDirectional(relationType))
                {
                    // A null differDirection counts as true for directional types, so directional
                    // lookups use UnifiedRelations unless the caller passes false explicitly.
                    if (differDirection ?? true)
                    {
                        relationsTable = "UnifiedRelations";
                    }
                }
                else if (differDirection != null && differDirection.Value)
                {
                    throw new ArgumentException("Parameter differDirection cannot be set to true when relationType is not directional", nameof(differDirection));
                }

                cmdParameters.Add(new DbQueryParameter("@ConsideredRelationTypeID", RelationTypes.GetRelationTypeId(relationType)));
            }

            // The flag holds the inverse of IItemStore.IsClientDatabase, so deleted-state filters
            // are added only when the store reports a client database; when this flag is true both
            // filters stay null and deleted rows are not excluded.
            bool isClientDatabase = !itemStore.IsClientDatabase;
            string primaryKeyColumnName = itemStore.GetPrimaryKeyColumnName();
            string itemStateFilterItems = isClientDatabase ? null : $" AND ItemState <> {(int) ItemState.isRemoved}";
            string itemStateFilterRelItems = isClientDatabase ? null : $" AND ItemRel.ItemState <> {(int) ItemState.isRemoved}";
            // The related folder is matched by ObjectTypeID2 on the relation row, and the item
            // GUID always sits in ItemGUID1, so only rows where this item is the first side are
            // followed.
            string filter = $"{primaryKeyColumnName} IN (SELECT ItemRel.[ItemGUID2] FROM [{relationsTable}] ItemRel WHERE ItemRel.[ItemGUID1] = @ItemGUID" +
                (String.IsNullOrEmpty(relationType) ? String.Empty : " AND ItemRel.[RelationTypeID] = @ConsideredRelationTypeID") + itemStateFilterRelItems + " AND ItemRel.[ObjectTypeID2] = @RelatedFolderOT)" + itemStateFilterItems;
            if (!String.IsNullOrEmpty(relatedFolderFilter))
            {
                // The caller's filter is wrapped in parentheses so that an OR inside it cannot
                // escape the AND chain built above; its text is inserted verbatim rather than as a
                // parameter.
                filter += $" AND ({relatedFolderFilter})";
            }

            DataSet items = itemStore.SearchItemsIntoDataSet(filter, relatedFolder, cmdParameters, sort, fields);
            // Returns null, not an empty DataSet, when the store gives back nothing or no tables;
            // callers test with DataSetHasData.
            if (items != null && items.Tables.Count > 0)
            {
                // The first table is renamed to Items whatever name the store gave it, so
                // consumers can rely on that name.
                items.Tables[0].TableName = "Items";
                return items;
            }
            return null;
        }

        /// <summary>
        /// Gets related items of certain relation type (e.g. GENERAL, TEAM, ...).
        /// </summary>
        /// <param name="itemGuid">Identifier of item which relations should be obtained.</param>
        /// <param name="relatedTable">Related items table name (e.g.: Contacts, Calendar, Actions, ...).</param>
        /// <param name="relationType">Relation type (e.g.: GENERAL, TEAM, ...) which should be considered.</param>
        /// <param name="relatedFolderFilter">SQL where (without where) condition which should be applied to related items folder.</param>
        /// <param name="sort">Sort which should be applied.</param>
        /// <returns>Related items of certain relation type.</returns>
        public DataSet GetRelatedItems(Guid itemGuid, string relatedTable, string relationType, string relatedFolderFilter = null,
            string sort = null)
        {
            return GetRelatedItems(itemGuid, relatedTable, null, relationType, relatedFolderFilter, sort);
        }

        /// <summary>
        /// Gets GUID of related items.
        /// </summary>
        /// <param name="itemGuid">GUID of item which relations should be get.</param>
        /// <param name="relatedTable">Table name of related items (e.g.: Contacts, Calendar, Actions, ...).</param>
        /// <param name="relationType">Type of relations which should be get.</param>
        /// <param name="filter">SQL where statement which should be applied to related items table.</param>
        /// <param name="differDirection">This argument is used only when relationType is not null and directional. If relation type is not
        /// directional it leads to exception</param>
        /// <returns>GUID of specified related items.</returns>
        public Guid[] GetRelatedFilteredItemIdentifiers(Guid itemGuid, string relatedTable, string relationType, string filter = null, 
            bool? differDirection = null)
        {
            string relationDataGuidColumnName = itemStore.GetPrimaryKeyColumnName();
            // Only the primary key column is requested, so the DataSet carries just the
            // identifiers; null comes back when nothing is related.
            return ConvertDataSetToGuidArray(
                GetRelatedItems(itemGuid, relatedTable, new[] { relationDataGuidColumnName }, relationType, filter, null, differDirection),
                relationDataGuidColumnName);
        }

        /// <summary>
        /// Gets related items of any relation type.
        /// If user is not an owner of item which relations are searched for results will contain only items
        /// he or she has access to.
        /// </summary>
        /// <param name="itemGuid">Identifier of item which relations should be obtained.</param>
        /// <param name="relatedTable">Related items table name (e.g.: Contacts, Calendar, Actions, ...).</param>
        /// <param name="filter">SQL where (without where) condition which should be applied to related items folder.</param>
        /// <param name="sort">Sort which should be applied.</param>
        /// <returns>Related items of arbitrary relation type.</returns>
        public DataSet GetAnyRelationRelatedItems(Guid itemGuid, string relatedTable, string filter = null, string sort = null)
        {
            return GetAnyRelationTypeRelatedItems(itemGuid, relatedTable, null, filter, sort);
        }

        public Guid[] GetAnyRelationRelatedItemIdentifiers(Guid itemGuid, string relatedTable, string filter = null)
        {
            string relationDataGuidColumnName = itemStore.GetPrimaryKeyColumnName();
            return ConvertDataSetToGuidArray(GetAnyRelationTypeRelatedItems(itemGuid, relatedTable, new[] { relationDataGuidColumnName }, filter, null
                ), relationDataGuidColumnName);
        }

        /// <summary>
        /// Gets the related items info.
        /// </summary>
        /// <param name="itemGuids">Item unique global ids.</param>
        /// <param name="relatedTable">The related table.</param>
        /// <param name="relationType">Type of the relation.</param>
        /// <param name="columnName">Name of the column.</param>
        /// <param name="filter">The filter.</param>
        /// <returns>Array of related item infos.</returns>
        public object[] GetRelatedItemsInfo(Guid[] itemGuids, string relatedTable, string relationType, string columnName, string filter = null)
        {
            // Initial capacity only; the list grows as needed. A null itemGuids array throws from
            // the foreach.
            List<object> retval = new List<object>(15);
            foreach (Guid itemGuid in itemGuids)
            {
                // One query per input GUID; values are appended in input order and duplicates
                // across items are kept.
                var relatedItems = GetRelatedItems(itemGuid, relatedTable, new[] { columnName }, relationType, filter);
                if (relatedItems != null && relatedItems.Tables.Count > 0)
                {
                    foreach (DataRow row in relatedItems.Tables[0].Rows)
                    {
                        retval.Add(row[columnName]);
                    }
                }
            }
            return retval.ToArray();
        }

        /// <summary>
        /// Gets relations.
        /// </summary>
        /// <param name="itemGuid">GUID of item which relations should be get.</param>
        /// <param name="relatedFolder">Folder of related objects (e.g.: Contacts, Events, Processes, ...).</param>
        /// <param name="relationType">Type of relations which should be get.</param> Default is GENERAL
        /// <param name="relatedFolderFilter">SQL where (without where) condition which should be applied to related items folder.</param>
        /// <returns>Relations.</returns>
        public OutlookItem[] GetRelatedItemsAsOutlookItems(Guid itemGuid, string relatedFolder, string relationType = "GENERAL",
            string relatedFolderFilter = null, string sort = null)
        {
            DataSet relatedItems = GetRelatedItems(itemGuid, relatedFolder, relationType, relatedFolderFilter, sort);
            // Null is returned rather than an empty array when no related items exist.
            return relatedItems.DataSetHasData() ? relatedItems.ConvertDataSetToOutlookItems(itemStore, relatedFolder) : null;
        }

        /// <summary>
        /// Gets relations of any relation type.
        /// If user is not an owner of item which relations are searched for results will contain only items
        /// he or she has access to.
        /// </summary>
        /// <param name="itemGuid">Identifier of item which relations should be obtained.</param>
        /// <param name="relatedTable">Related items table name (e.g.: Contacts, Calendar, Actions, ...).</param>
        /// <param name="filter">SQL where (without where) condition which should be applied to related items folder.</param>
        /// <param name="sort">Sort which should be applied.</param>
        /// <returns>Relations.</returns>
        public OutlookItem[] GetAnyRelationTypeRelatedItemsAsOutlookItems(Guid itemGuid, string relatedTable, string filter = null, string sort = null)
        {
            DataSet relatedItems = GetAnyRelationTypeRelatedItems(itemGuid, relatedTable, null, filter, sort);
            return relatedItems.DataSetHasData() ? relatedItems.ConvertDataSetToOutlookItems(itemStore, relatedTable) : null;
        }

        /// <summary>
        /// Gets the related item versions.
        /// </summary>
        /// <param name="itemGuid">Item unique global id.</param>
        /// <param name="relatedTable">Related items table name.</param>
        /// <param name="relationType">Type of relations between items which should be get.</param>
        /// <param name="filter">Filtering criteria.</param>
        /// <param name="sort">Sorting criteria.</param>
        /// <param name="differDirection">This argument is used only when relationType is not null and directional. If relation type is not
        /// directional it leads to exception</param>
        /// <returns>Array of item versions.</returns>
        public ItemVersion[] GetRelatedItemVersions(Guid itemGuid, string relatedTable, string relationType, string filter = null, string sort = null,
            bool? differDirection = null)
        {
            // These three columns are what ConvertDataSetToItemVersions reads, so the field list
            // must stay in step with it.
            string[] fieldNames = { "ItemID", "ItemVersion", "ItemState" };
            DataSet relatedItems = GetRelatedItems(itemGuid, relatedTable, fieldNames, relationType, filter, sort, differDirection);
            return relatedItems.DataSetHasData() ? relatedItems.ConvertDataSetToItemVersions(relatedTable) : null;
        }

        /// <summary>
        /// Gets item versions of items with which given item is related to with relation of any type.
        /// </summary>
        /// <param name="itemGuid">Item unique global id.</param>
        /// <param name="relatedTable">Related items table name.</param>
        /// <param name="filter">Filtering criteria.</param>
        /// <param name="sort">Sorting criteria.</param>
        /// <returns>Array of item versions.</returns>
        public ItemVersion[] GetAnyRelatedItemVersions(Guid itemGuid, string relatedTable, string filter = null, string sort = null)
        {
            string[] fieldNames = { "ItemID", "ItemVersion", "ItemState" };
            DataSet relatedItems = GetAnyRelationTypeRelatedItems(itemGuid, relatedTable, fieldNames, filter, sort);
            return relatedItems.DataSetHasData() ? relatedItems.ConvertDataSetToItemVersions(relatedTable) : null;
        }

        /// <summary>
        /// Copies relations of item to another item.
        /// </summary>
        /// <param name="sourceItemGuid">GUID of source item.</param>
        /// <param name="destinationItemGuid">GUID of destination item.</param>
        /// <param name="copyItemRules">Copy item rules.</param>
        /// <param name="destinationFolderName">Folder name of destination folder.</param>
        public void CopyRelations(Guid sourceItemGuid, Guid destinationItemGuid, CopyItemRules copyItemRules, string destinationFolderName = null)
        {
            // Relations are read from the plain Relations table, so rows for both sides may come
            // back; only those with the source as ItemGUID1 are copied below.
            var relations = GetRelationItems(sourceItemGuid, false);

            foreach (OutlookItem relation in relations)
            {
                OutlookItem info = relation;
                Guid? itemGuid1 = info.GetGuid("ItemGUID1", default(Guid?));

                // itemGuid1 is a nullable GUID, so a row lacking ItemGUID1 compares unequal and is
                // skipped.
                if (itemGuid1.Equals(sourceItemGuid))
                {
                    // Obtain relation info
                    string relatedObjectType = ObjectTypeItem.ObjectTypeName(itemStore, Convert.ToByte(relation["ObjectTypeID2"]));
                    string relationType = (string) relation["RelationType"];


                    // Check whether relations should be copied
                    if (copyItemRules.CanCopyRelation(relatedObjectType, relationType) || AdditionalFieldsManager.IsAdditionalFieldRelationType(relationType))
                    {
                        // Copy relation
                        CreateRelationCopy(destinationItemGuid, relation, destinationFolderName);
                    }
                }
            }
        }

        /// <summary>
        /// Creates copy of relation.
        /// </summary>
        /// <param name="destinationItemGuid">GUID of destination item.</param>
        /// <param name="sourceRelation">Source relation.</param>
        /// <param name="destinationFolderName">Folder name of destination folder.</param>
        public void CreateRelationCopy(Guid destinationItemGuid, OutlookItem sourceRelation, string destinationFolderName = null)
        {
            // Obtain relation info
            int relDirection = sourceRelation.GetInteger("Direction", 0).Value;
            // The destination item takes the source item's place as the first side; the related
            // item on the second side stays the same.
            Guid sourceRelationItemGuid1 = destinationItemGuid;
            Guid sourceRelationItemGuid2 = (Guid) sourceRelation["ItemGUID2"];
            byte sourceRelationObjectTypeId1 = Convert.ToByte(sourceRelation["ObjectTypeID1"]);
            byte sourceRelationObjectTypeId2 = Convert.ToByte(sourceRelation["ObjectTypeID2"]);
            // An explicit destination folder overrides the folder derived from the source row's
            // ObjectTypeID1, for copies into a different folder.
            string objectTypeName = destinationFolderName ?? ObjectTypeItem.ObjectTypeName(itemStore, sourceRelationObjectTypeId1);
            string relatedObjectTypeName = ObjectTypeItem.ObjectTypeName(itemStore, sourceRelationObjectTypeId2);


            // Rows with direction 2 are not copied; the relation type is passed on as text and the
            // new relation is attributed to the store's current user.
            if (relDirection == (int)RelationDirection.ChildToParent)
                return;


            Relation newRelation = new Relation(sourceRelationItemGuid1, sourceRelationItemGuid2, objectTypeName,
                relatedObjectTypeName, itemStore.UserGuid, Convert.ToString(sourceRelation["RelationType"]));

            // Store relation
            newRelation.SaveRelation(itemStore);
        }

        /// <summary>
        /// Gets the count of related items.
        /// </summary>
        /// <param name="itemGuid">Item unique global id.</param>
        /// <param name="relationType">Type of the relation.</param>
        /// <returns>Count of related items</returns>
        public int GetCountRelatedItems(Guid itemGuid, string relationType)
        {
            // With neither folder nor direction, this counts relations of the given type in any
            // folder; an empty type counts every type.
            return GetCountRelatedItemsInternal(itemGuid, relationType);
        }

        /// <summary>
        /// Gets the count of related items.
        /// </summary>
        /// <param name="itemGuid">Item unique global id.</param>
        /// <param name="relatedItemFolderName">The related items folder name.</param>
        /// <param name="relationType">Type of the relation.</param>
        /// <param name="direction">Relation between items direction.</param>
        /// <returns>Count of related items</returns>
        public int GetCountRelatedItems(Guid itemGuid, string relatedItemFolderName, string relationType, int? direction = null)
        {
            if (String.IsNullOrEmpty(relatedItemFolderName))
            {
                throw new ArgumentNullException(nameof(relatedItemFolderName));
            }

            // The folder name is turned into its object type id before counting; an empty name is
            // refused first.
            return GetCountRelatedItemsInternal(itemGuid, relationType, ObjectTypeItem.ObjectTypeId(itemStore, relatedItemFolderName), direction);
        }

        /// <summary>
        /// Gets the count of related items.
        /// </summary>
        /// <param name="itemGuid">Item unique global id.</param>
        /// <param name="relatedObjectTypeId">The related item objectTypeId.</param>
        /// <param name="relationType">Type of the relation.</param>
        /// <returns>Count of related items</returns>
        public int GetCountRelatedItems(Guid itemGuid, int relatedObjectTypeId, string relationType)
        {
            return GetCountRelatedItemsInternal(itemGuid, relationType, relatedObjectTypeId);
        }

        /// <summary>
        /// Gets the count of related items.
        /// </summary>
        /// <param name="itemGuid">Item unique global id.</param>
        /// <param name="relatedObjectTypeId">The related item objectTypeId.</param>
        /// <returns>Count of related items</returns>
        public int GetCountRelatedItems(Guid itemGuid, int relatedObjectTypeId)
        {
            // A named argument skips the relation type, so every relation type is counted.
            return GetCountRelatedItemsInternal(itemGuid, relatedObjectTypeId: relatedObjectTypeId);
        }

        /// <summary>
        /// Gets the count of related items.
        /// </summary>
        /// <param name="itemGuid">Item unique global id.</param>
        /// <param name="relationType">Type of the relation (can be null).</param>
        /// <param name="relatedObjectTypeId">The related item objectTypeId (can be null).</param>
        /// <param name="direction">Relation between items direction (can be null).</param>
        /// <returns>Count of related items</returns>
        private int GetCountRelatedItemsInternal(Guid itemGuid, string relationType = null, int? relatedObjectTypeId = null, int? direction = null)
        {
            if (direction.HasValue)
            {
                // Valid directions are 0, 1 and 2; for example 3 or -1 throws before any query is
                // sent.
                if (direction < 0 || direction > 2)
                {
                    throw new ArgumentOutOfRangeException(nameof(direction));
                }
            }

            // The count follows only rows where the item is the first side, matching the
            // related-items lookups.
            StringBuilder condition = new StringBuilder("ItemGUID1 = @ItemGUID");
            List<DbQueryParameter> queryParameters = new List<DbQueryParameter>
            {
                new DbQueryParameter("@ItemGUID", itemGuid)
            };


            if (!String.IsNullOrEmpty(relationType))
            {
                condition.Append(" AND RelationTypeID = @RelationTypeID");
                queryParameters.Add(new DbQueryParameter("@RelationTypeID", RelationTypes.GetRelationTypeId(relationType)));
            }
            if (relatedObjectTypeId != null)
            {
                condition.Append(" AND ObjectTypeID2 = @RelatedObjectTypeId");
                queryParameters.Add(new DbQueryParameter("@RelatedObjectTypeId", relatedObjectTypeId));
            }
            if (direction != null)
            {
                condition.Append(" AND Direction = @Direction");
                queryParameters.Add(new DbQueryParameter("@Direction", direction.Value));
            }

            // Deleted relation rows are always excluded here, unlike the related-items query,
            // which depends on the database kind.
            condition.AppendFormat(" AND ItemState <> {0}", (int) ItemState.isRemoved);

            // The count runs over relation rows, so one related item linked twice with different
            // types is counted twice when no type is given.
            return itemStore.CountItems(condition.ToString(), "Relations", queryParameters);
        }

        /// <summary>
        /// Gets the relation items.
        /// </summary>
        /// <param name="itemGuid">Item unique identifier.</param>
        /// <param name="relationType">Type of the relation.</param>
        /// <param name="direction">The direction of relation.</param>
        /// <returns>The data items.</returns>
        public OutlookItem[] GetRelationItems(Guid itemGuid, string relationType, int direction)
        {
            if (relationType == null)
            {
                throw new ArgumentNullException(nameof(relationType), "You must supply relation type.");
            }

            string condition = GetRelationItemsCondition(itemGuid, relationType, direction, out DbQueryParameter[] queryParameters);
            return itemStore.SearchItems(condition, "Relations", queryParameters);
        }

        /// <summary>
        /// Gets the relation items.
        /// </summary>
        /// <param name="itemGuid">Item unique identifier.</param>
        /// <param name="relationType">Type of the relation.</param>
        /// <param name="direction">The direction of relation.</param>
        /// <returns>The data items.</returns>
        public Guid[] GetRelationItemsRelationDataIdentifiers(Guid itemGuid, string relationType, int direction)
        {
            if (relationType == null)
            {
                throw new ArgumentNullException(nameof(relationType), "You must supply relation type.");
            }

            string condition = GetRelationItemsCondition(itemGuid, relationType, direction, out DbQueryParameter[] queryParameters);
            DataSet relations = itemStore.SearchItemsIntoDataSet(condition, "Relations", queryParameters, null, 
                new [] {"RelationDataGUID"});

            // Null rather than an empty array is returned when no relation rows match.
            return !relations.DataSetHasData() ? null : relations.GetDataTable().Select().Select(x => (Guid) x["RelationDataGUID"]).ToArray();
        }

        /// <summary>
        /// Gets the Condition for filtering of relation items.
        /// </summary>
        /// <param name="itemGuid">Item unique identifier.</param>
        /// <param name="relationType">Type of the relation.</param>
        /// <param name="direction">The direction of relation.</param>
        /// <param name="queryParameters">The parameters.</param>
        /// <returns>Condition.</returns>
        private string GetRelationItemsCondition(Guid itemGuid, string relationType, int direction, out DbQueryParameter[] queryParameters)
        {
            queryParameters = new[]
            {
                new DbQueryParameter("@ItemGUID", itemGuid),
                new DbQueryParameter("@Direction", direction),
                new DbQueryParameter("@RelationTypeID", Constants.RelationTypes.GetRelationTypeId(relationType))
            };

            // The item may sit on either side of the row, while direction and type must match
            // exactly; deleted rows are excluded.
            return String.Format("(ItemGUID1 = @ItemGUID OR ItemGUID2 = @ItemGUID) AND Direction = @Direction" +
                                 $" AND RelationTypeID = @RelationTypeID AND ItemState <> {(int) ItemState.isRemoved}");
        }

        /// <summary>
        /// Removes the relation between two specified items.
        /// It also removes role of related item related on item represented by <paramref name="itemGuid"/>.
        /// If only one and the same relation exists it will be removed (for example team can be related also to other 
        /// folders than to projects and hence it should not be removed).
        /// </summary>
        /// <param name="itemGuid">The item global unique identifier.</param>
        /// <param name="relatedFolderName">Name of the related folder.</param>
        /// <param name="relationType">Type of relation between items.</param>
        /// <param name="ignoredRelatedItemGuid">Global identifier of item for which relation should not be removed.</param>
        public void RemoveRelation(Guid itemGuid, string relatedFolderName, string relationType, Guid? ignoredRelatedItemGuid = null)
        {
            if (String.IsNullOrEmpty(relationType))
            {
                throw new ArgumentNullException(nameof(relationType));
            }

            byte relatedFolderObjectType = ObjectTypeItem.ObjectTypeId(itemStore, relatedFolderName);

            // Get relations described with given parameters
            OutlookItem[] relationItems = GetRelationItems(itemGuid, relatedFolderObjectType, relationType, true, ignoredRelatedItemGuid);

            // A bidirectional pair is stored as two rows sharing one RelationDataGUID, so more
            // than two rows means the link is not unique and nothing is removed.
            if (!relationItems.IsEmpty() && relationItems.Count() > 2)
            {
                throw new InvalidOperationException("There should be 2 items at maximum");
            }

            // Remove relations
            RemoveRelations(relationItems);
        }

        /// <summary>
        /// Removes the relation between two specified items.
        /// If only one and the same relation exists it will be removed (for example team can be related also to other 
        /// folders than to projects and hence it should not be removed).
        /// </summary>
        /// <param name="itemGuid1">The item 1 global unique identifier.</param>
        /// <param name="itemGuid2">The item 2 global unique identifier.</param>
        /// <param name="relationType">Type of relation between items.</param>
        public void RemoveRelation(Guid itemGuid1, Guid itemGuid2, string relationType)
        {
            if (String.IsNullOrEmpty(relationType))
            {
                throw new ArgumentNullException(nameof(relationType));
            }

            // Get relations described with given parameters
            OutlookItem[] relationItems = GetRelationItems(itemGuid1, itemGuid2, relationType, false);

            // Check count of found relations
            if (relationItems.IsEmpty())
            {
                return;
            }

            // Remove relations
            RemoveRelations(relationItems);
        }

        /// <summary>
        /// Gets outlook items describing relations
        /// </summary>
        /// <param name="itemGuid">Item unique identifier.</param>
        /// <param name="relatedObjectTypeId">The related items' folder object type id</param>
        /// <param name="relationType">Type of the relation.</param>
        /// <param name="differDirection">The differ direction.</param>
        /// <param name="relatedItemGuidFilter">The related item unique identifier filter.</param>
        /// <returns>The relation items.</returns>
        public OutlookItem[] GetRelationItems(Guid itemGuid, int relatedObjectTypeId, string relationType, bool differDirection, Guid? relatedItemGuidFilter = null)
        {
            if (relationType == null)
            {
                throw new ArgumentNullException(nameof(relationType));
            }

            string condition;
            // With direction distinguished, the item must be the parent: ParentToChild when it is
            // the first side, ChildToParent when it is the second.
            if (differDirection)
            {
                condition = $"(ItemGUID1 = @ItemGUID AND ItemGUID2 <> @RelatedItemGuidFilter AND Direction = {(int) RelationDirection.ParentToChild}" +
                            $" AND RelationTypeID = @RelationTypeID AND ItemState <> {(int) ItemState.isRemoved} AND ObjectTypeId2 = @RelatedObjectTypeId) OR" +
                            $" (ItemGUID2 = @ItemGUID AND ItemGUID1 <> @RelatedItemGuidFilter AND Direction = {(int) RelationDirection.ChildToParent}" +
                            $" AND RelationTypeID = @RelationTypeID AND ItemState <> {(int) ItemState.isRemoved} AND ObjectTypeId1 = @RelatedObjectTypeId)";
            }
            else
            {
                // Without direction any row in either orientation matches, provided the other side
                // belongs to the related folder.
                condition = $"(ItemGUID1 = @ItemGUID AND ItemGUID2 <> @RelatedItemGuidFilter" +
                            $" AND RelationTypeID = @RelationTypeID AND ItemState <> {(int) ItemState.isRemoved}" +
                            $" AND ObjectTypeId2 = @RelatedObjectTypeId) OR (ItemGUID2 = @ItemGUID AND ItemGUID1 <> @RelatedItemGuidFilter" +
                            $" AND RelationTypeID = @RelationTypeID AND ItemState <> {(int) ItemState.isRemoved} AND ObjectTypeId1 = @RelatedObjectTypeId)";
            }


            DbQueryParameter[] queryParameters =
            {
                new DbQueryParameter("@ItemGUID", itemGuid),
                new DbQueryParameter("@RelatedItemGuidFilter", relatedItemGuidFilter.GetValueOrDefault()),
                new DbQueryParameter("@RelatedObjectTypeId", relatedObjectTypeId),
                new DbQueryParameter("@RelationTypeID", Constants.RelationTypes.GetRelationTypeId(relationType))
            };

            return itemStore.SearchItems(condition, "Relations", queryParameters);
        }

        /// <summary>
        /// Gets the relation items.
        /// </summary>
        /// <param name="itemGuid">Item unique identifier.</param>
        /// <param name="relationType">Type of the relation.</param>
        /// <returns>The data items.</returns>
        public OutlookItem[] GetRelationItems(Guid itemGuid, string relationType)
        {
            if (relationType == null)
            {
                throw new ArgumentNullException(nameof(relationType), "You must supply relation type.");
            }

            // These rows point from this item to the other: the item is the second side of a
            // child-to-parent row or the first side of a parent-to-child row, and bidirectional
            // rows count either way.
            string condition = $"((ItemGUID2 = @ItemGUID AND (Direction = {(int) RelationDirection.ChildToParent}" +
                               $" OR Direction = {(int) RelationDirection.Bidirectional}))" +
                               $" OR (ItemGUID1 = @ItemGUID AND (Direction = {(int) RelationDirection.ParentToChild}" +
                               $" OR Direction = {(int) RelationDirection.Bidirectional})))" +
                               $" AND RelationTypeID = @RelationTypeID AND ItemState <> {(int) ItemState.isRemoved}";


            DbQueryParameter[] queryParameters =
            {
                new DbQueryParameter("@ItemGUID", itemGuid),
                new DbQueryParameter("@RelationTypeID", Constants.RelationTypes.GetRelationTypeId(relationType))
            };

            return itemStore.SearchItems(condition, "Relations", queryParameters);
        }

        /// <summary>
        /// Gets the relation items of item represented by <paramref name="itemGuid"/>.
        /// </summary>
        /// <param name="itemGuid">Item unique identifier.</param>
        /// <param name="useUnifiedRelations">Use unified relations rather that relations.</param>
        /// <returns>The data items.</returns>
        public OutlookItem[] GetRelationItems(Guid itemGuid, bool useUnifiedRelations = false)
        {
            string condition = $"(ItemGUID2 = @ItemGUID OR ItemGUID1 = @ItemGUID) AND ItemState <> {(int) ItemState.isRemoved}";

            DbQueryParameter[] queryParameters = { new DbQueryParameter("@ItemGUID", itemGuid) };

            // Sorting by RelationDataGUID keeps the two rows of one link next to each other.
            return itemStore.SearchItems(condition, useUnifiedRelations ? "UnifiedRelations" : "Relations",
                    queryParameters, "RelationDataGUID ASC");
        }

        /// <summary>
        /// Gets the relation items by relation data unique identifier.
        /// </summary>
        /// <param name="relationDataGuid">Item unique identifier.</param>
        /// <returns>The data items.</returns>
        public OutlookItem[] GetRelationItemsByRelationDataGuid(Guid relationDataGuid)
        {
            string condition = $"RelationDataGUID = @RelationDataGUID AND ItemState <> {(int) ItemState.isRemoved}";

            DbQueryParameter[] queryParameters = { new DbQueryParameter("@RelationDataGUID", relationDataGuid) };

            return itemStore.SearchItems(condition, "Relations", queryParameters);
        }

        /// <summary>
        /// Gets the common relation items.
        /// </summary>
        /// <param name="itemGuid1">Item one unique identifier.</param>
        /// <param name="itemGuid2">Item two unique identifier.</param>
        /// <param name="relationType">Type of the relation.</param>
        /// <param name="differDirection">The differ direction.</param>
        /// <returns>The common relations.</returns>
        public OutlookItem[] GetRelationItems(Guid itemGuid1, Guid itemGuid2, string relationType, bool differDirection = false)
        {
            if (relationType == null)
            {
                throw new ArgumentNullException(nameof(relationType), "You must supply relation type.");
            }

            string commonCondition = "((ItemGUID1 = @ItemGUID1 AND ItemGUID2 = @ItemGUID2 AND Direction = @Direction1) OR (ItemGUID2 = @ItemGUID1" +
                                     " AND ItemGUID1 = @ItemGUID2 AND Direction = @Direction2))" +
                                     $" AND (RelationTypeID = @RelationTypeID AND ItemState <> {(int) ItemState.isRemoved})";

            DbQueryParameter[] queryParameters =
            {
                new DbQueryParameter("@ItemGUID1", itemGuid1),
                new DbQueryParameter("@ItemGUID2", itemGuid2),
                new DbQueryParameter("@Direction1", differDirection ? (int) RelationDirection.ParentToChild : (int) RelationDirection.Bidirectional),
                new DbQueryParameter("@Direction2", differDirection ? (int) RelationDirection.ChildToParent : (int) RelationDirection.Bidirectional),
                new DbQueryParameter("@RelationTypeID", Constants.RelationTypes.GetRelationTypeId(relationType))
            };

            return itemStore.SearchItems(commonCondition, "Relations", queryParameters);
        }

        /// <summary>
        /// Gets the common relation items.
        /// </summary>
        /// <param name="itemGuid1">Item one unique identifier.</param>
        /// <param name="itemGuid2">Item two unique identifier.</param>
        /// <returns>The common relations.</returns>
        public OutlookItem[] GetRelationItems(Guid itemGuid1, Guid itemGuid2)
        {
            // Any relation type and direction between the two items matches.
            string commonCondition = "((ItemGUID1 = @ItemGUID1 AND ItemGUID2 = @ItemGUID2) OR (ItemGUID2 = @ItemGUID1 AND ItemGUID1 = @ItemGUID2))" + 
                                     $" AND ItemState <> {(int) ItemState.isRemoved} ";

            DbQueryParameter[] queryParameters =
            {
                new DbQueryParameter("@ItemGUID1", itemGuid1),
                new DbQueryParameter("@ItemGUID2", itemGuid2)
            };

            return itemStore.SearchItems(commonCondition, "Relations", queryParameters);
        }

        /// <summary>
        /// Removes the relation.
        /// </summary>
        /// <param name="relationDataGuid">The relation data guid.</param>
        public void RemoveRelation(Guid relationDataGuid)
        {
            // Both rows sharing this RelationDataGUID are loaded, so the completeness check in
            // RemoveRelations can pass.
            RemoveRelations(GetRelationItemsByRelationDataGuid(relationDataGuid));
        }

        /// <summary>
        /// Removes relations.
        /// If both parts of relations exist all of them will be deleted including roles.
        /// If only some part of relation exists exception will be thrown.
        /// </summary>
        /// <param name="items">The items.</param>
        /// <exception cref="System.InvalidOperationException">If one part of relation is unavailable</exception>
        public void RemoveRelations(OutlookItem[] items)
        {
            // Check whether no items supplied
            if (items.IsEmpty())
            {
                return;
            }

            // Check whether all items which should be deleted are available. 
            // Only one part of relation of team cannot be removed -> it should be removed only if there are both relations in project and in related item.
            // If only relation of project is covered, it should not be removed.
            // And vice versa - if only relation from item to project is there, it should not be removed.
            if (items.First().FolderName == "Relations")
            {
                string missingRelatedItem = GetGuidOfFirstIncompleteRelation(items);
                if (!String.IsNullOrEmpty(missingRelatedItem))
                {
                    // The whole removal is refused before anything is deleted, so a half link is
                    // never removed.
                    throw new InvalidOperationException($"Only one part of relation with RelationDataGUID '{missingRelatedItem}' is avaliable");
                }
            }

            var deletedRelations = new List<Guid>(items.Length);

            foreach (OutlookItem relation in items)
            {
                Guid relationDataGuid = (Guid) relation["RelationDataGUID"];

                // Check whether relations with given RelationDataGUIDs, were not yet deleted
                if (!deletedRelations.Contains(relationDataGuid))
                {
                    deletedRelations.Add(relationDataGuid);

                    // Check whether there are any team roles of the relation - if so, delete them
                    ItemVersion[] items2 = itemStore.SearchItemsIdentifiers("RelationDataGUID = @RelationDataGUID", "TeamRoles",
                        new[] { new DbQueryParameter("@RelationDataGUID", relationDataGuid) }, null);

                    if (!items2.IsEmpty())
                    {
                        foreach (var item in items2)
                        {
                            itemStore.DeleteItem(item);
                        }
                    }

                    // Delete relations in UnifiedRelations table
                    itemStore.DeleteItemWithRelations(relation.ItemGuid, "UnifiedRelations");
                }
            }
        }

        /// <summary>
        /// Gets unique identifier (relation data unique identifier) of first incomplete relation.
        /// </summary>
        /// <param name="items">The items being checked.</param>
        /// <returns>The relation data unique identifier of first incomplete relation.</returns>
        private string GetGuidOfFirstIncompleteRelation(OutlookItem[] items)
        {
            // Counts rows per RelationDataGUID; a complete link has exactly two. Rows without the
            // value are counted under a null key, which Dictionary rejects with an exception.
            var itemDataGuidCounter = new Dictionary<string, int>();

            foreach (OutlookItem relation in items)
            {
                if (!itemDataGuidCounter.Keys.Contains(relation.GetString("RelationDataGUID", null)))
                {
                    itemDataGuidCounter.Add(relation.GetString("RelationDataGUID", null), 1);
                }
                else
                {
                    itemDataGuidCounter[relation.GetString("RelationDataGUID", null)]++;
                }
            }

            foreach (KeyValuePair<string, int> item in itemDataGuidCounter)
            {
                // Both one row and three or more rows count as incomplete; the first such key
                // found is returned.
                if (item.Value != 2)
                {
                    return item.Key;
                }
            }

            return null;
        }

        /// <summary>
        /// Gets related items.
        /// </summary>
        /// <param name="itemGuid">GUID of item which relations should be get.</param>
        /// <param name="relationType">Type of relations which should be get.</param>
        /// <param name="relatedFolder">Folder of related objects (e.g.: Contacts, Events, Processes, ...).</param>
        /// <param name="orderBy">Order by.</param>
        /// <returns>DataSet containing related item GUIDs.</returns>
        public ItemIdentificator[] GetRelatedItemIdentificators(Guid itemGuid, string relationType = "GENERAL",
            string relatedFolder = null, string orderBy = null)
        {
            // A null or empty type is refused here; to get any type call
            // GetAnyRelatedItemIdentificators.
            if (String.IsNullOrEmpty(relationType))
            {
                throw new ArgumentNullException(nameof(relationType));
            }

            return GetRelatedItemIdentificatorsInternal(itemGuid, new[] { relationType }, relatedFolder, orderBy);
        }

        /// <summary>
        /// Gets related items.
        /// </summary>
        /// <param name="itemGuid">GUID of item which relations should be get.</param>
        /// <param name="relationTypes">Array of types of relations which should be get.</param>
        /// <param name="relatedFolder">Folder of related objects (e.g.: Contacts, Events, Processes, ...).</param>
        /// <param name="orderBy">Order by.</param>
        /// <returns>DataSet containing related item GUIDs.</returns>
        public ItemIdentificator[] GetRelatedItemIdentificators(Guid itemGuid, string[] relationTypes, string relatedFolder = null, string orderBy = null)
        {
            if (relationTypes == null)
            {
                throw new ArgumentNullException(nameof(relationTypes));
            }

            return GetRelatedItemIdentificatorsInternal(itemGuid, relationTypes, relatedFolder, orderBy);
        }

        /// <summary>
        /// Gets GUIDs of items which are related to item with <paramref name="itemGuid"/> ignoring relation type.
        /// </summary>
        /// <param name="itemGuid">GUID of item which relations should be get.</param>
        /// <param name="relatedFolder">Folder of related objects (e.g.: Contacts, Events, Processes, ...).</param>
        /// <param name="orderBy">Order by.</param>
        /// <returns>DataSet containing related item GUIDs.</returns>
        public ItemIdentificator[] GetAnyRelatedItemIdentificators(Guid itemGuid, string relatedFolder = null, string orderBy = null)
        {
            return GetRelatedItemIdentificatorsInternal(itemGuid, null, relatedFolder, orderBy);
        }

        /// <summary>
        /// Gets related items.
        /// </summary>
        /// <param name="itemGuid">GUID of item which relations should be get.</param>
        /// <param name="relationTypes">Array of types of relations which should be get. If this is null then any relation type is considered. Otherwise at least one item must be supplied.</param>
        /// <param name="relatedFolder">Folder of related objects (e.g.: Contacts, Events, Processes, ...).</param>
        /// <param name="orderBy">Order by.</param>
        /// <returns>DataSet containing related item GUIDs.</returns>
        protected ItemIdentificator[] GetRelatedItemIdentificatorsInternal(Guid itemGuid, string[] relationTypes = null,
            string relatedFolder = null, string orderBy = null)
        {
            StringBuilder condition = new StringBuilder($"ItemGUID1 = @ItemGUID AND ItemState <> {(int) ItemState.isRemoved}");
            List<DbQueryParameter> queryParameters = new List<DbQueryParameter>
            {
                new DbQueryParameter("@ItemGUID", itemGuid)
            };

            // Check whether relation types where not null
            if (relationTypes != null)
            {
                // An empty array is refused because it would give an empty IN list, which is not
                // valid SQL.
                if (relationTypes.Length == 0)
                {
                    throw new ArgumentOutOfRangeException(nameof(relationTypes), "Either put null to relationTypes array or supply at least one item there. The array cannot be empty.");
                }
                else if (relationTypes.Length == 1)
                {
                    queryParameters.Add(new DbQueryParameter("@ConsideredRelationTypeID", RelationTypes.GetRelationTypeId(relationTypes[0])));
                    condition.Append(" AND RelationTypeID = @ConsideredRelationTypeID");
                }
                else
                {
                    // Several types are written into the SQL as literal ids rather than as
                    // parameters; one type uses a parameter.
                    condition.AppendFormat($" AND RelationTypeID IN ({String.Join(", ", relationTypes.Select(x => RelationTypes.GetRelationTypeId(x).ToString()).ToArray())})");
                }
            }

            if (!String.IsNullOrEmpty(relatedFolder))
            {
                queryParameters.Add(new DbQueryParameter("@RelatedObjectTypeID", ObjectTypeItem.ObjectTypeId(itemStore, relatedFolder)));
                condition.Append(" AND ObjectTypeID2 = @RelatedObjectTypeID");
            }

            string[] fieldNames =
            {
                "ObjectTypeID2",
                "ItemGUID2"
            };

            DataSet relations = itemStore.SearchItemsIntoDataSet
                (condition.ToString(), "Relations",
                    queryParameters, orderBy, fieldNames);

            // Null rather than an empty array is returned when nothing matches.
            if (!relations.DataSetHasData())
            {
                return null;
            }

            DataTable relationsTable = relations.GetDataTable();
            List<ItemIdentificator> retval = new List<ItemIdentificator>(relationsTable.Rows.Count);

            foreach (DataRow dr in relationsTable.Rows)
            {
                Guid relatedItemGuid = (Guid) dr["ItemGUID2"];
                // Each row costs one object-type name lookup.
                string relatedObjectType = ObjectTypeItem.ObjectTypeName(itemStore, Convert.ToByte(dr["ObjectTypeID2"]));

                retval.Add(new ItemIdentificator(relatedItemGuid, relatedObjectType));
            }

            return retval.ToArray();
        }

        /// <summary>
        /// Gets related items.
        /// </summary>
        /// <param name="itemGuid">GUID of item which relations should be get.</param>
        /// <param name="relationType">Type of relations which should be get.</param>
        /// <param name="relatedFolder">Folder of related objects (e.g.: Contacts, Events, Processes, ...).</param>
        /// <param name="orderBy">Order by.</param>
        /// <returns>DataSet containing related item GUIDs.</returns>
        public Guid[] GetRelatedItemIdentifiers(Guid itemGuid, string relationType = "GENERAL", 
            string relatedFolder = null, string orderBy = null)
        {
            ItemIdentificator[] relations = GetRelatedItemIdentificators(itemGuid, relationType, relatedFolder, orderBy);

            // Null from the identificator lookup passes through as null.
            return relations?.Select(x => x.ItemGuid).ToArray();
        }

        /// <summary>
        /// Gets related items.
        /// </summary>
        /// <param name="itemGuid">GUID of item which relations should be get.</param>
        /// <param name="relationTypes">Array of types of relations which should be get.</param>
        /// <param name="relatedFolder">Folder of related objects (e.g.: Contacts, Events, Processes, ...).</param>
        /// <param name="orderBy">Order by.</param>
        /// <returns>DataSet containing related item GUIDs.</returns>
        public Guid[] GetRelatedItemIdentifiers(Guid itemGuid, string[] relationTypes, string relatedFolder = null, string orderBy = null)
        {
            if (relationTypes == null)
            {
                throw new ArgumentNullException(nameof(relationTypes));
            }

            ItemIdentificator[] relations = GetRelatedItemIdentificators(itemGuid, relationTypes, relatedFolder, orderBy);

            return relations?.Select(x => x.ItemGuid).ToArray();
        }

        /// <summary>
        /// Gets GUIDs of items which are related to item with <paramref name="itemGuid"/> ignoring relation type.
        /// </summary>
        /// <param name="itemGuid">GUID of item which relations should be get.</param>
        /// <param name="relatedFolder">Folder of related objects (e.g.: Contacts, Events, Processes, ...).</param>
        /// <param name="orderBy">Order by.</param>
        /// <returns>GUIDs of items which are related to item with <paramref name="itemGuid"/> ignoring relation type.</returns>
        public Guid[] GetAnyRelatedItemIdentifiers(Guid itemGuid, string relatedFolder = null, string orderBy = null)
        {
            ItemIdentificator[] relations = GetAnyRelatedItemIdentificators(itemGuid, relatedFolder, orderBy);

            return relations?.Select(x => x.ItemGuid).ToArray();
        }
        #endregion


        #region Single relations
        /// <summary>
        /// Gets single related item of item. It should be only one item related.
        /// </summary>
        /// <param name="itemGuid">unique global id of item.</param>
        /// <param name="relatedTable">The related table.</param>
        /// <param name="relationType">Type of the relation.</param>
        /// <returns>Related item.</returns>
        public OutlookItem GetSingleRelatedItem(Guid itemGuid, string relatedTable, string relationType)
        {
            var itemOtAndGuid = GetSingleRelatedItemIdentificator(itemGuid, relationType, relatedTable);

            return itemOtAndGuid != null ? itemStore.LoadItem(itemOtAndGuid) : null;
        }

        /// <summary>
        /// Gets single related item of item. It should be only one item related.
        /// </summary>
        /// <param name="itemGuid">unique global id of item.</param>
        /// <param name="relationType">Type of the relation.</param>
        /// <returns>Related item.</returns>
        public OutlookItem GetSingleRelatedItem(Guid itemGuid, string relationType)
        {
            ItemIdentificator itemOtAndGuid = GetSingleRelatedItemIdentificator(itemGuid, relationType);

            return itemOtAndGuid != null ? itemStore.LoadItem(itemOtAndGuid) : null;
        }

        /// <summary>
        /// Gets identification information (<see cref="ItemIdentificator"/>) of single related item.
        /// It should be only one item related.
        /// </summary>
        /// <param name="itemGuid">unique global id of item.</param>
        /// <param name="relationType">Type of the relation.</param>
        /// <param name="relatedTable">The related table.</param>
        /// <param name="searchByParent">if <b>true</b> then parent items will be used for search rather than child items. Default is <c>false</c>.</param>
        /// <returns>Related item.</returns>
        public ItemIdentificator GetSingleRelatedItemIdentificator(Guid itemGuid, string relationType, string relatedTable = null, bool searchByParent = false)
        {
            if (String.IsNullOrEmpty(relationType))
            {
                throw new ArgumentNullException(nameof(relationType), "You must supply relation type.");
            }

            // Picks which side of the row is the search key and which side is returned;
            // searchByParent flips them, so the item is matched on ItemGUID1 and ItemGUID2 is
            // returned.
            string itemGuidPart1 = searchByParent ? "1" : "2";
            string itemGuidPart2 = searchByParent ? "2" : "1";
            string itemGuidColumn = "ItemGUID" + itemGuidPart2;
            string otColumn = "ObjectTypeID" + itemGuidPart2;
            string condition = $"ItemGUID{itemGuidPart1} = @ItemGUID AND ItemState <> {(int) ItemState.isRemoved} AND RelationTypeID = @RelationTypeID";
            List<DbQueryParameter> queryParameters = new List<DbQueryParameter>
            {
                new DbQueryParameter("@ItemGUID", itemGuid),
                new DbQueryParameter("@RelationTypeID", RelationTypes.GetRelationTypeId(relationType))
            };

            if (!String.IsNullOrEmpty(relatedTable))
            {
                // The folder filter goes on the returned side, not the searched side.
                condition += $" AND ObjectTypeID{itemGuidPart2} = @RelatedTableObjectTypeID";
                queryParameters.Add(new DbQueryParameter("@RelatedTableObjectTypeID", ObjectTypeItem.ObjectTypeId(itemStore, relatedTable)));
            }

            string[] fieldNames =
            {
                otColumn,
                itemGuidColumn
            };


            // UnifiedRelations is searched, so each link can be found from either item without
            // matching both orientations.
            DataSet relations = itemStore.SearchItemsIntoDataSet(condition, "UnifiedRelations", queryParameters.ToArray(), null,
                    fieldNames);


            // Check whether search returned a results
            if (!relations.DataSetHasData())
            {
                return null;
            }

            DataTable table = relations.GetDataTable();

            if (String.IsNullOrEmpty(relatedTable))
            {
                // Without a folder, the name comes from the first row's object type.
                relatedTable = ObjectTypeItem.ObjectTypeName(itemStore, Convert.ToByte(table.Rows[0][otColumn]));
            }

            // Only the first row is used; any further related items are silently ignored, and with
            // no sort the chosen row is not defined.
            return new ItemIdentificator((Guid) table.Rows[0][itemGuidColumn], relatedTable);
        }

        /// <summary>
        /// Gets single related item of item. It should be only one item related.
        /// </summary>
        /// <param name="itemGuid">unique global id of item.</param>
        /// <param name="relationType">Type of the relation.</param>
        /// <param name="relatedFolder">The related folder.</param>
        /// <returns>Related item.</returns>
        public Guid? GetSingleRelatedItemGuid(Guid itemGuid, string relationType, string relatedFolder = null)
        {
            ItemIdentificator itemOtAndGuid = GetSingleRelatedItemIdentificator(itemGuid, relationType, relatedFolder);

            return itemOtAndGuid != null ? itemOtAndGuid.ItemGuid : (Guid?) null;
        }

        /// <summary>
        /// Gets the relation data identifier of the relation.
        /// </summary>
        /// <param name="itemIdentifier">Item identifier.</param>
        /// <param name="relatedItemIdentifier">Related item identifier.</param>
        /// <param name="relationType">Type of the relation.</param>
        /// <param name="differDirection">Whether parent-child or child-parent relation is needed.</param>
        /// <returns>The relation data identifier.</returns>
        public Guid? GetRelationDataGuid(Guid itemIdentifier, Guid relatedItemIdentifier, string relationType, bool differDirection = false)
        {
            if (String.IsNullOrEmpty(relationType))
            {
                throw new ArgumentNullException(nameof(relationType));
            }

            OutlookItem[] relation = GetRelationItems(itemIdentifier, relatedItemIdentifier, relationType, differDirection);

            // Only the first match is used; for a bidirectional link both rows carry the same
            // RelationDataGUID.
            return relation.IsEmpty() ? (Guid?) null : relation[0].GetGuid("RelationDataGUID", null);
        }

        /// <summary>
        /// Searches the general unique relation.
        /// </summary>
        /// <param name="itemGuid">The item unique global id.</param>
        /// <param name="relationType">Type of the relation.</param>
        /// <param name="userGuid">The user unique global id.</param>
        /// <returns>Relation object.</returns>
        public UniqueRelation SearchUniqueRelation(Guid itemGuid, string relationType, Guid userGuid)
        {
            if (String.IsNullOrEmpty(relationType))
            {
                throw new ArgumentNullException(nameof(relationType));
            }

            OutlookItem[] relations = GetRelationItems(itemGuid, relationType);

            // Check whether relations were found
            return relations.IsEmpty() ? null : CreateUniqueRelationObject(itemGuid, userGuid, relations);
        }

        /// <summary>
        /// Searches the general unique relation.
        /// </summary>
        /// <param name="itemGuid">The item unique global id.</param>
        /// <param name="relatedFolder">Name of the related folder.</param>
        /// <param name="relationType">Type of the relation.</param>
        /// <param name="userGuid">The user unique global id.</param>
        /// <param name="differDirection">if <c>true</c> the relation between objects will be searched in direction from item with <paramref name="itemGuid"/> to 
        /// the related item.</param>
        /// <returns>Relation object</returns>
        public UniqueRelation SearchUniqueRelation(Guid itemGuid, string relatedFolder, string relationType, Guid userGuid, bool differDirection = false)
        {
            if (String.IsNullOrEmpty(relatedFolder))
            {
                throw new ArgumentNullException(nameof(relatedFolder));
            }
            if (String.IsNullOrEmpty(relationType))
            {
                throw new ArgumentNullException(nameof(relationType));
            }

            byte relatedFolderObjectType = ObjectTypeItem.ObjectTypeId(itemStore, relatedFolder);

            // Get relation process belongs to and creates relation object
            OutlookItem[] relations = GetRelationItems(itemGuid, relatedFolderObjectType, relationType, differDirection);

            return relations.IsEmpty() ? null : CreateUniqueRelationObject(itemGuid, userGuid, relations);
        }

        /// <summary>
        /// Searches the unique relation.
        /// </summary>
        /// <param name="itemGuid1">The first item unique global id.</param>
        /// <param name="itemGuid2">The second item global unique id.</param>
        /// <param name="relationType">Type of the relation.</param>
        /// <param name="userGuid">The user unique global id.</param>
        /// <returns>Found relation.</returns>
        public UniqueRelation SearchUniqueRelation(Guid itemGuid1, Guid itemGuid2, string relationType, Guid userGuid)
        {
            // Direction is distinguished only for directional types; a null type throws inside
            // GetRelationItems.
            OutlookItem[] relations = GetRelationItems(itemGuid1, itemGuid2, relationType, Relation.IsRelationTypeDirectional(relationType));

            // Check whether relations were found
            return relations.IsEmpty() ? null : CreateUniqueRelationObject(itemGuid1, userGuid, relations);
        }
        #endregion

        #region Helper methods for internal use within class
        /// <summary>
        /// Creates unique relation object based on input relations.
        /// </summary>
        /// <param name="itemGuid">Unique global identifier of item for which relation should be created (this identifier will be used to properly construct result relation object).</param>
        /// <param name="userGuid">Unique global identifier of user who will be maintener of relation.</param>
        /// <param name="relations">Input relations.</param>
        /// <returns>Unique relation object.</returns>
        protected UniqueRelation CreateUniqueRelationObject(Guid itemGuid, Guid userGuid, OutlookItem[] relations)
        {
            if (relations == null)
            {
                return null;
            }

            UniqueRelation relation = null;

            foreach (OutlookItem info in relations)
            {
                Guid itemGuid1 = (Guid) info["ItemGUID1"];
                Guid itemGuid2 = (Guid) info["ItemGUID2"];
                byte itemObjectType1 = Convert.ToByte(info["ObjectTypeID1"]);
                byte itemObjectType2 = Convert.ToByte(info["ObjectTypeID2"]);
                string folderName = ObjectTypeItem.ObjectTypeName(itemStore, itemObjectType1);
                string relatedFolderName = ObjectTypeItem.ObjectTypeName(itemStore, itemObjectType2);
                string type = Convert.ToString(info["RelationType"]);


                // Create relation
                if (itemGuid1.Equals(itemGuid))
                {
                    relation = new UniqueRelation(itemGuid1, itemGuid2, folderName, relatedFolderName, userGuid, type);
                    break;
                }
                else if (itemGuid2.Equals(itemGuid))
                {
                    relation = new UniqueRelation(itemGuid2, itemGuid1, relatedFolderName, folderName, userGuid, type);
                    break;
                }
            }

            // Null if no row contains the item on either side.
            return relation;
        }

        /// <summary>
        /// Helper method which converts <c>System.Data.DataSet</c> to array of <c>Guid</c>.
        /// </summary>
        /// <param name="items"><c>System.Data.DataSet</c> containing items.</param>
        /// <param name="guidColumnName">Name of column contaning unique global identifiers of items within the data set.</param>
        /// <returns>Array of <c>Guid</c> with unique global identifiers of items.</returns>
        private static Guid[] ConvertDataSetToGuidArray(DataSet items, string guidColumnName)
        {
            // The cast throws if the column holds a DBNull value; an empty result gives null.
            return !items.DataSetHasData() ? null : items.Tables[0].Rows.Cast<DataRow>().Select(row => (Guid) row[guidColumnName]).ToArray();
        }
        #endregion
    }
}
