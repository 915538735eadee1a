/*
 * Stamps audit fields onto data items through their string indexer: creation and change times, and
 * the creator, modifier and owner GUIDs. It also helps with loading items by building
 * bracket-quoted SQL column lists and by collecting one column's values from loaded items.
 */
using System;
using System.Collections.Generic;
using jalsaRen.Core.Data;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core
{
    public static class ItemManager
    {
        public static void SetChangedItemCompulsoryFields(IDataItem dataItem, Guid userGuid, DateTimeOffset? time = null)
        {
            if (dataItem == null)
            {
                // A null item is ignored on the change path; the created-item helpers below index
                // the item directly.
                return;
            }

            SetItemChangedTime(dataItem, time);
            dataItem["ModifiedByGUID"] = userGuid;
        }

        public static void SetItemChangedTime(IDataItem dataItem, DateTimeOffset? time = null)
        {
            // A null time falls back to the local current time with its offset; SetItemCreatedTime
            // uses the same rule.
            dataItem["ItemChanged"] = time != null ? time.Value : DateTimeOffset.Now;
        }

        public static void SetCreatedItemCompulsoryFields(IDataItem dataItem, Guid userGuid, DateTimeOffset? time = null)
        {
            // The owner and the creator are both set to the same user.
            SetItemCreatedTime(dataItem, time);
            SetOwnerGuid(dataItem, userGuid);
            dataItem["CreatedByGUID"] = userGuid;
        }

        public static void SetOwnerGuid(IDataItem dataItem, Guid userGuid)
        {
            dataItem["OwnerGUID"] = userGuid;
        }

        public static void SetItemCreatedTime(IDataItem dataItem, DateTimeOffset? time = null)
        {
            dataItem["ItemCreated"] = time != null ? time.Value : DateTimeOffset.Now;
        }

        public static string GetColumnList(string[] columns, string folderName)
        {
            if (columns == null)
            {
                // Null columns select every column of the folder, e.g. folder Tasks gives
                // [Tasks].*.
                return QuoteIdentifier(folderName) + ".*";
            }

            // Starts as null so the first column gets no leading comma; an empty array therefore
            // returns null rather than an empty string.
            string columnList = null;
            foreach (string column in columns)
            {
                if (columnList != null)
                {
                    columnList += ",";
                }
                // Each entry aliases the column to its bare name, e.g. [Tasks].[Subject] AS
                // [Subject].
                columnList += QuoteIdentifier(folderName) + "." + QuoteIdentifier(column) + " AS " + QuoteIdentifier(column);
            }

            return columnList;
        }

        private static string QuoteIdentifier(string name)
        {
            // Doubles every closing bracket so it cannot end the quoted name early, e.g. a]b
            // becomes [a]]b]. A null name becomes [].
            return "[" + (name ?? string.Empty).Replace("]", "]]") + "]";
        }

        public static T[] GetItemsInfo<T>(ILocalItemStore itemStore, Guid[] itemGuids, string folderName, string columnName)
        {
            List<T> entryIDs = new List<T>();
            foreach (OutlookItem item in itemStore.LoadItems(itemGuids, folderName, null))
            {
                // Each stored value is cast straight to T, so a value whose type does not match T
                // throws.
                entryIDs.Add((T)item[columnName]);
            }

            return entryIDs.ToArray();
        }
    }
}
