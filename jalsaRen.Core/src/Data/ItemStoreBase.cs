/*
 * Abstract item store that leaves querying, loading, saving and deleting to derived classes and
 * itself implements cascading deletion of an item with its dependent records.
 * DeleteItemWithRelations puts the item in a per-instance queue and removes its relation records.
 * When the GDPR history rule is on for the folder, it also deletes related objects whose type
 * keeps GDPR history, recursively, along with marketing list entries. It then removes copy-item
 * and enum-value relation records, deletes the item itself and finally takes it off the queue.
 * IsItemQueuedForRemove reports whether a GUID is in that queue.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Helpers;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Licence;

namespace jalsaRen.Core.Data
{
    public abstract class ItemStoreBase : DisposableObject, IItemStore
    {
        public abstract bool IsClientDatabase { get; }

        public abstract Guid UserGuid { get; }

        public abstract string WebServiceAddress { get; }

        public abstract int CountItems(string condition, string folderName, IEnumerable<DbQueryParameter> usedQueryParameters = null);

        public abstract void DeleteItem(Guid itemGuid, string folderName);

        public abstract DataSet ExecuteProcedure(string procedureName, params object[] parameters);

        public abstract object ExecuteScalar(string procedureName, params object[] parameters);

        public abstract object ExecuteScalarValuedFunction(string functionName, params object[] parameters);

        public abstract DataSet ExecuteTableValuedFunction(string functionName, params object[] parameters);

        public abstract DatabaseColumn[] GetFields(string tableName);

        public abstract string[] GetFolderList();

        public abstract ObjectTypeItem[] GetObjectTypes();

        public abstract bool IsRelationPresent(Guid itemGuid1, Guid itemGuid2, string relationType, bool differDirection = false);

        public abstract bool IsRelationPresent(Guid itemGuid, int objectTypeId1, int objectTypeId2, string relationType = null);

        public abstract bool IsRelationPresent(Guid itemGuid, string relationType);

        public abstract bool IsRelationPresent(Guid itemGuid1, Guid itemGuid2, bool differDirection = false);

        /// <summary>
        /// Used when checking whether the licence is valid
        /// </summary>
        public abstract LicenseKeyManager GetLicenseKeyManager();

        public abstract OutlookItem LoadItem(Guid itemGuid, string folderName);

        public abstract OutlookItem[] LoadItems(Guid[] itemGuids, string folderName, string orderBy = null);

        public void DeleteItemWithRelations(Guid itemGuid, string folderName)
        {
            if (string.IsNullOrEmpty(folderName))
            {
                throw new ArgumentNullException(nameof(folderName));
            }

            // The Relations folder cannot be deleted from through this method; the message points
            // callers to UnifiedRelations.
            if (folderName == "Relations")
            {
                throw new ArgumentNullException(nameof(folderName), "Relations module is ReadOnly use UnifiedRelations instead.");
            }

            try
            {
                // Dictionary.Add throws ArgumentException for a GUID already in the queue, for
                // example when the recursion below reaches back to an item still being deleted;
                // the exception then propagates to the caller.
                queuedItemsToRemove.Add(itemGuid, folderName);

                // EnumValuesRelations are not directly visible so we cant let them to RelationsManager.GetRelationItemsIdentifiers
                if (!Relation.RelationsFolderNames.Contains(folderName))
                {
                    // The relation rows are kept in relations after RemoveRelations because the
                    // GDPR step below still reads their columns to find the other end of each
                    // relation.
                    var rm = new RelationsManager(this);
                    var relations = rm.GetRelationItems(itemGuid);
                    rm.RemoveRelations(relations);

                    // Only when the helper reports history removal enabled for this folder does
                    // deletion cascade to related objects and marketing list entries.
                    if (jalsaRen.Core.Helpers.GeneralDataProtectionRulesHelperBase.IsGdprRemoveHistoryEnabled(this, folderName))
                    {
                        // IDs of object types flagged GdprHistory; related objects of these types
                        // are deleted together with the item.
                        var objectTypesWithHistory = GetObjectTypes().Where(x => x.GdprHistory).Select(x => x.Id).ToArray();
                        // Rows are grouped by RelationDataGUID and only the first row of each
                        // group is used, so a relation stored as several rows is processed once.
                        foreach (var relation in relations.GroupBy(x => x.GetGuid("RelationDataGUID")).Select(x => x.First()))
                        {
                            // Picks the other end of the relation: if ItemGUID1 is this item the
                            // suffix is "2", so ObjectTypeID2 and ItemGUID2 are read; otherwise
                            // "1".
                            string itemId = (relation.GetGuid("ItemGUID1").Value == itemGuid) ? "2" : "1";
                            var objectWithHistoryIdentificatorRelation = relation.GetByte("ObjectTypeID" + itemId).Value;
                            if (objectTypesWithHistory.Contains(objectWithHistoryIdentificatorRelation))
                            {
                                var objectWithHistoryGuidRelation = relation.GetGuid("ItemGUID" + itemId).Value;
                                // Recursive call: the related object goes through the same queue
                                // check, relation removal and cascade, with its folder name
                                // resolved from its object type ID.
                                DeleteItemWithRelations(objectWithHistoryGuidRelation, ObjectTypeItem.ObjectTypeName(this, objectWithHistoryIdentificatorRelation));
                            }
                        }

                        // A relation can also be created without Relation entry.
                        // Thus related objects may be removed with Marketing list entry removed.
                        var marketingListItems = GetMarketingListItemIdentifiers(this, itemGuid, folderName) ?? new Guid[] { };
                        // Each MarketingList row that names the item as a participant is deleted
                        // by its primary key; a null lookup result becomes an empty array, so
                        // nothing is deleted then.
                        foreach (Guid item in marketingListItems)
                        {
                            // still there is a chance that this can be left in relations (only for records other than Contacts)
                            DeleteItem(item, "MarketingList");
                        }
                    }

                    // Copy-item and enum-value relation records are removed whether or not the
                    // GDPR rule is on, but only for folders outside Relation.RelationsFolderNames.
                    foreach (ItemIdentificator copyItemRelation in this.GetCopyItemRelationsIdentificators(itemGuid))
                    {
                        this.DeleteItem(copyItemRelation);
                    }

                    // Finds only EnumValuesRelations rows that point at this item and are not
                    // already in the removed state.
                    foreach (ItemIdentificator enumRelation in GetEnumValuesRelationsIdentificators(this, itemGuid))
                    {
                        this.DeleteItem(enumRelation);
                    }
                }

                // The item itself is deleted last, after its dependents, for every folder that
                // passes the argument checks.
                DeleteItem(itemGuid, folderName);
            }
            finally
            {
                // Runs even when a step throws, so a failed deletion does not leave the GUID
                // reported as queued.
                queuedItemsToRemove.Remove(itemGuid);
            }
        }

        /// <summary>
        /// Searches the EnumValuesRelations folder for rows whose RelatedItemGUID equals itemGuid,
        /// skipping rows in the isRemoved state. The GUID is passed as a query parameter while the
        /// state number is written into the condition text.
        /// </summary>
        private ItemIdentificator[] GetEnumValuesRelationsIdentificators(IItemStore itemStore, Guid itemGuid)
        {
            var identificators = itemStore.SearchItemsIdentifiers(
                $"RelatedItemGUID = @ItemGUID AND ItemState <> {(int)ItemState.isRemoved}",
                "EnumValuesRelations",
                new[]
                {
                    new DbQueryParameter("@ItemGUID", itemGuid),
                });
            return identificators;
        }

        /// <summary>
        /// True only while a DeleteItemWithRelations call for this GUID is running on this
        /// instance.
        /// </summary>
        public bool IsItemQueuedForRemove(Guid itemGuid)
        {
            return queuedItemsToRemove.ContainsKey(itemGuid);
        }

        public abstract bool SaveItem(OutlookItem item);

        public abstract bool SaveItems(OutlookItem[] items);

        public abstract OutlookItem[] SearchItems(string filterCondition, string tableName);

        public abstract OutlookItem[] SearchItems(string filterCondition, string tableName, string orderBy);

        public abstract OutlookItem[] SearchItems(string filterCondition, string tableName, IEnumerable<DbQueryParameter> queryParameters, string orderBy = null);

        public abstract DataSet SearchItemsIntoDataSet(string filterCondition, string folderName, IEnumerable<DbQueryParameter> queryParameters = null, string orderBy = null, params string[] fields);

        public abstract ItemVersion[] SearchItemsIdentifiers(string filterCondition, string tableName, IEnumerable<DbQueryParameter> queryParameters = null, string orderBy = null);

        public abstract ManualResetEvent AbortEvent { get; set; }

        /// <summary>
        /// Finds MarketingList rows whose participant column, chosen per folder by
        /// MarketingListHelper, equals itemGuid, reading only the primary key column. It returns
        /// null when the data set has no data, otherwise the non-null keys.
        /// </summary>
        private Guid[] GetMarketingListItemIdentifiers(IItemStore itemStore, Guid itemGuid, string folderName)
        {
            var participantColumnName = MarketingListHelper.GetParticipantColumnName(folderName);
            var primaryKeyColumnName = itemStore.GetPrimaryKeyColumnName();
            var parameters = new[] { new DbQueryParameter("@ItemGUID", itemGuid) };
            DataSet result = itemStore.SearchItemsIntoDataSet(participantColumnName + " = @ItemGUID", "MarketingList", parameters, null, new[] { primaryKeyColumnName });
            return result.DataSetHasData()
                ? result.GetNullable<Guid>(primaryKeyColumnName).Where(x => x.HasValue).Select(x => x.Value).ToArray()
                : null;
        }

        protected ItemStoreBase()
        {
        }

        #region PrivateMembers

        /// <summary>
        /// Maps each GUID being deleted to its folder name; DeleteItemWithRelations fills and
        /// empties it, and IsItemQueuedForRemove reads it.
        /// </summary>
        private readonly Dictionary<Guid, string> queuedItemsToRemove = new Dictionary<Guid, string>();

        #endregion
    }
}
