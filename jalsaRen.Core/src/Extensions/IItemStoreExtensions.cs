using System;
using System.Collections.Generic;
using System.Linq;
using jalsaRen.Core.Constants;
using jalsaRen.Core.Data;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.Extensions
{
    /// <summary>
    /// Extension methods class for IItemStore.
    /// </summary>
    public static class IItemStoreExtensions
    {
        /// <summary>
        /// Loads items based on given ItemIdentificators. ItemIdentificators must be of same type (must have same FolderName).
        /// </summary>
        /// <returns>Collection of OutlookItems.</returns>
        public static OutlookItem[] LoadItems(this IItemStore itemStore, IItemIdentificator[] itemIdentificators, string orderBy = null)
        {
            // Returns null, not an empty array, for null or empty input, unlike LoadItemsOrdered,
            // which passes it through.
            if (itemIdentificators.IsEmpty())
            {
                return null;
            }

            // The store is queried against one table, the first identificator's FolderName, so
            // mixed folders are rejected before any load.
            if (!itemIdentificators.AreAllItemsOfSameFolderName())
            {
                throw new InvalidOperationException("All item identificators have to be of same FolderName");
            }

            return itemStore.LoadItems(itemIdentificators.Select(x => x.ItemGuid).ToArray(), itemIdentificators.First().FolderName, orderBy);
        }

        /// <summary>
        /// Loads specified items from IItemStore, and returns them in the order of provided GUIDs.
        /// </summary>
        /// <param name="itemStore">The IItemStore instance.</param>
        /// <param name="itemGuids">GUIDs of OutlookItems that will be loaded.</param>
        /// <param name="tableName">Name of the table in ItemStore.</param>
        /// <returns>Loaded OutlookItems for provided GUIDs, ordered by the order of provided GUIDs.</returns>
        public static OutlookItem[] LoadItemsOrdered(this IItemStore itemStore, Guid[] itemGuids, string tableName)
        {
            OutlookItem[] outlookItems = itemStore.LoadItems(itemGuids, tableName, null);

            // With zero or one item there is nothing to reorder. A null from the store is returned
            // as it is.
            if (outlookItems.IsEmpty() || outlookItems.Length == 1)
            {
                return outlookItems;
            }

            var result = new List<OutlookItem>();
            // Output follows the order of itemGuids. GUIDs that were not found are skipped, and a
            // repeated GUID returns the same item once per occurrence. The lookup is O(n·m).
            foreach (var itemGuid in itemGuids)
            {
                OutlookItem itemForGuid = outlookItems.FirstOrDefault(x => x.ItemGuid == itemGuid);
                if (itemForGuid != null)
                {
                    result.Add(itemForGuid);
                }
            }

            return result.ToArray();
        }

        /// <summary>
        /// Loads OutlookItem based on given ItemIdentificator.
        /// </summary>
        /// <returns>OutlookItem.</returns>
        public static OutlookItem LoadItem(this IItemStore itemStore, IItemIdentificator itemIdentificator)
        {
            if (itemIdentificator == null)
            {
                throw new ArgumentNullException("itemIdentificator");
            }

            return itemStore.LoadItem(itemIdentificator.ItemGuid, itemIdentificator.FolderName);
        }

        /// <summary>
        /// Deletes item based on given ItemIdentificator.
        /// </summary>
        public static void DeleteItem(this IItemStore itemStore, IItemIdentificator itemIdentificator)
        {
            // The identificator is not null-checked here, unlike in LoadItem, so null fails with
            // NullReferenceException.
            itemStore.DeleteItem(itemIdentificator.ItemGuid, itemIdentificator.FolderName);
        }

        /// <summary>
        /// Deletes item and its relations based on given ItemIdentificator.
        /// </summary>
        public static void DeleteItemWithRelations(this IItemStore itemStore, IItemIdentificator itemIdentificator)
        {
            itemStore.DeleteItemWithRelations(itemIdentificator.ItemGuid, itemIdentificator.FolderName);
        }

        /// <summary>
        /// Returns the name of primary key column.
        /// </summary>
        /// <param name="itemStore">IItemsStore instance.</param>
        /// <returns>Column name.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="itemStore"/> is null.</exception>
        public static string GetPrimaryKeyColumnName(this IItemStore itemStore)
        {
            if (itemStore == null)
            {
                throw new ArgumentNullException("itemStore");
            }
            
            // The client database keys items by ItemID, while other stores key them by ItemGUID.
            if (!itemStore.IsClientDatabase)
            {
                return CommonSystemFields.ServerItemGuid;
            }

            return CommonSystemFields.ItemGuid;
        }

        /// <summary>
        /// Returns the array of system columns, i.e. items like PK, version, state, date. User data columns do not belong here.
        /// </summary>
        /// <param name="itemStore">IItemsStore instance.</param>
        /// <returns>Collection of column names.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="itemStore"/> is null.</exception>
        public static string[] GetSystemColumns(this IItemStore itemStore)
        {
            if (itemStore == null)
            {
                throw new ArgumentNullException("itemStore");
            }

            var columns = new List<string>();

            if (itemStore.IsClientDatabase)
            {
                // _ID comes first and exists only in the client database.
                columns.Add(CommonSystemFields.ClientRowId);
            }

            columns.AddRange(new[] {
                                        GetPrimaryKeyColumnName(itemStore), 
                                        CommonSystemFields.ItemVersion, 
                                        CommonSystemFields.ItemState, 
                                        CommonSystemFields.ItemCreated,
                                        CommonSystemFields.ItemChanged, 
                                        CommonSystemFields.OwnerGuid,
                                        CommonSystemFields.ModifiedByGuid,
                                        CommonSystemFields.CreatedByGuid
                                    });

            return columns.ToArray();
        }

        /// <summary>
        /// Gets copy item relations identificators.
        /// </summary>
        /// <param name="itemStore">IItemStore instance.</param>
        /// <param name="itemGuid">GUID of the item.</param>
        /// <returns>ItemIdentificator array.</returns>
        public static ItemIdentificator[] GetCopyItemRelationsIdentificators(this IItemStore itemStore, Guid itemGuid)
        {
            var identificators = itemStore.SearchItemsIdentifiers(
                    string.Format("(CopyFrom = @ItemGUID OR CopyTo = @ItemGUID) AND ItemState <> {0}", 3),
                    "ItemCopyRelations",
                    new[] { 
                        new DbQueryParameter("@ItemGUID", itemGuid) },
                    null);

            return identificators;
        }

        /// <summary>
        /// Checks whether an item exists or not based upon the provided items GUID.
        /// </summary>
        /// <param name="itemStore">IItemsStore instance.</param>
        /// <param name="itemGuid">Item guid.</param>
        /// <param name="folderName">Fodler name.</param>
        /// <param name="additionalFilter">Additional filter expression (e.g. "CompanyID = @CompanyID").</param>
        /// <returns>True if item exists; otherwise false.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="itemStore"/> is null or <paramref name="folderName"/> is null or empty.</exception>
        public static bool ItemExists(
            this IItemStore itemStore, 
            Guid itemGuid, 
            string folderName,
            DbQueryFilterExpression additionalFilter = null)
        {
            if (itemStore == null)
            {
                throw new ArgumentNullException("itemStore");
            }

            if (string.IsNullOrEmpty(folderName))
            {
                throw new ArgumentNullException("folderName");
            }

            // Column names are put in brackets. The GUID is always bound as @ItemGUID, even when
            // the key column is ItemID, so additionalFilter must not declare its own @ItemGUID.
            var filterExpression = "[" + itemStore.GetPrimaryKeyColumnName() + "] = @ItemGUID";
            if (itemStore.IsClientDatabase)
            {
                // Rows with ItemState 3 are excluded only in the client database.
                filterExpression += " AND [" + CommonSystemFields.ItemState + "] <> " + 3;
            }

            var queryParameters = new[] { new DbQueryParameter("@ItemGUID", itemGuid) }.AsEnumerable();

            if (additionalFilter != null)
            {
                // The extra filter is wrapped in parentheses so that an OR inside it cannot loosen
                // the key match.
                filterExpression += " AND (" + additionalFilter.FilterExpression + ")";
                
                if (!additionalFilter.QueryParamters.IsEmpty())
                {
                    // Union removes duplicates by the parameter's equality, not by name, so two
                    // different parameters with the same name can both reach the query.
                    queryParameters = new List<DbQueryParameter>(queryParameters).Union(additionalFilter.QueryParamters);
                }
            }

            int count = itemStore.CountItems(
                            filterExpression,
                            folderName,
                            queryParameters);

            return count != 0;
        }

        /// <summary>
        /// Checks whether an item exists or not based upon the provided items identificator.
        /// </summary>
        /// <param name="itemStore">IItemsStore instance.</param>
        /// <param name="itemIdentificator">Item's identificator.</param>
        /// <param name="additionalFilter">Additional filter expression (e.g. "CompanyID = @CompanyID").</param>
        /// <returns>True if item exists; otherwise false.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="itemStore"/> is null or <paramref name="itemIdentificator"/> is null.</exception>
        public static bool ItemExists(
            this IItemStore itemStore, 
            IItemIdentificator itemIdentificator,
            DbQueryFilterExpression additionalFilter = null)
        {
            return itemStore.ItemExists(itemIdentificator.ItemGuid, itemIdentificator.FolderName, additionalFilter);
        }

        /// <summary>
        /// Checks whether an item exists or not based upon the provided items identificator.
        /// </summary>
        /// <param name="itemStore">IItemsStore instance.</param>
        /// <param name="itemGuid">Item guid.</param>
        /// <param name="objectTypeId">Object type id.</param>
        /// <param name="folderName">[Out] The folder name.</param>
        /// <param name="additionalFilter">Additional filter expression (e.g. "CompanyID = @CompanyID").</param>
        /// <returns>True if item exists; otherwise false.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="itemStore"/> is null or <paramref name="itemGuid"/> is Guid.Empty.</exception>
        public static bool ItemExists(
            this IItemStore itemStore, 
            Guid itemGuid, 
            byte objectTypeId, 
            out string folderName,
            DbQueryFilterExpression additionalFilter = null)
        {
            // The folder name is resolved from the object type first and is returned through the
            // out parameter whatever the lookup result.
            folderName = ObjectTypeItem.ObjectTypeName(itemStore, objectTypeId);

            return itemStore.ItemExists(itemGuid, folderName, additionalFilter);
        }
    }
}
