/*
 * Caches DataViews built from queries against an ILocalItemStore, keyed by table name plus query
 * text, and evicts them when the data changes. Each lookup first calls CheckDataUpdate under the
 * lock. A rise in ApplicationSettings.UsersLastUpdate evicts every "Users" entry. A rise in
 * ApplicationSettings.LastUpdate runs one UNION ALL query for MAX(ItemChanged) per cached table
 * and evicts any table changed after it was cached. Both dictionaries are shared static state, and
 * the code that touches them runs while holding the lock on CachedDataSources.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.GUI.Base
{
    public static class DataViewCache
    {
        /// <summary>
        /// Different queries on the same table get separate entries, but they are evicted together,
        /// since eviction works by table name.
        /// </summary>
        private static readonly Dictionary<DictionaryKey, DataView> CachedDataSources = new Dictionary<DictionaryKey, DataView>();
        /// <summary>
        /// Maps a table name to the local time its first view was cached. A later view for the same
        /// table does not refresh this time, so eviction compares MAX(ItemChanged) against the
        /// earliest cache time.
        /// </summary>
        private static readonly Dictionary<string, DateTimeOffset> CachedDataSourcesTables = new Dictionary<string, DateTimeOffset>();
        /// <summary>
        /// Both counters start at the values read when the type initializes, so changes before the
        /// first load trigger no check.
        /// </summary>
        private static long _lastUpdate = ApplicationSettings.LastUpdate;
        private static long _usersLastUpdate = ApplicationSettings.UsersLastUpdate;

        public static DataView LoadDataViewFromQuery(ILocalItemStore itemStore, string query, string tableName, string primaryKey)
        {
            if (itemStore == null)
            {
                throw new ArgumentNullException(nameof(itemStore));
            }

            if (query == null)
            {
                throw new ArgumentNullException(nameof(query));
            }

            if (tableName == null)
            {
                throw new ArgumentNullException(nameof(tableName));
            }

            if (primaryKey == null)
            {
                throw new ArgumentNullException(nameof(primaryKey));
            }

            var dictionaryKey = new DictionaryKey(tableName, query);
            DataView dataView;
            lock (CachedDataSources)
            {
                CheckDataUpdate(itemStore);
                if (CachedDataSources.TryGetValue(dictionaryKey, out dataView))
                {
                    return dataView;
                }
            }

            // Another thread may have added the key after the first lock was released, so the key
            // is checked again before Add, which would throw on a duplicate.
            lock (CachedDataSources)
            {
                if (!CachedDataSources.TryGetValue(dictionaryKey, out dataView))
                {
                    // The store query runs while the lock is held, so concurrent loads of any key
                    // wait for it.
                    dataView = itemStore.SearchItemsIntoDataSet(query).GetDataView(primaryKey);
                    CachedDataSources.Add(dictionaryKey, dataView);
                    if (!CachedDataSourcesTables.ContainsKey(tableName))
                    {
                        CachedDataSourcesTables.Add(tableName, DateTime.Now);
                    }
                }

                return dataView;
            }
        }

        public static DataView LoadDataView(ILocalItemStore itemStore, string primaryKey, string displayField, string folderName)
        {
            // Each identifier is wrapped in brackets with "]" doubled, so "a]b" becomes [a]]b].
            // The table name is always "Users", whatever folderName is, so these views are evicted
            // by the users counter.
            return DataViewCache.LoadDataViewFromQuery(itemStore, "SELECT [" + EscapeIdentifier(primaryKey) + "], [" + EscapeIdentifier(displayField) + "] FROM [" + EscapeIdentifier(folderName) + "]", "Users", primaryKey);
        }

        private static string EscapeIdentifier(string identifier)
        {
            return identifier == null ? identifier : identifier.Replace("]", "]]");
        }

        private static void CheckDataUpdate(ILocalItemStore itemStore)
        {
            // This check comes before the LastUpdate early return, so it runs even when LastUpdate
            // is unchanged.
            if (CachedDataSourcesTables.ContainsKey("Users") && _usersLastUpdate < ApplicationSettings.UsersLastUpdate)
            {
                _usersLastUpdate = ApplicationSettings.UsersLastUpdate;
                RemoveCachedDataSourcesTable("Users");
            }

            if (_lastUpdate >= ApplicationSettings.LastUpdate)
            {
                return;
            }

            _lastUpdate = ApplicationSettings.LastUpdate;
            // With nothing cached, the query is skipped, but _lastUpdate has already advanced.
            if (CachedDataSourcesTables.Count <= 0)
            {
                return;
            }

            var query = GenerateCheckUpdateQuery();
            foreach (DataRow dataRow in itemStore.SearchItemsIntoDataSet(query).Tables[0].Rows)
            {
                var tableName = dataRow["TableName"] as string;
                // Skips rows for tables that are no longer cached, such as "Users" if it was just
                // evicted above.
                if (string.IsNullOrEmpty(tableName) || !CachedDataSourcesTables.ContainsKey(tableName))
                {
                    continue;
                }

                var cachedItemChanged = dataRow.GetDateTimeOffset("ItemChanged");
                if (!cachedItemChanged.HasValue)
                {
                    Logger.LogDebug("DataViewCache.CheckDataUpdate - a " + tableName + " was skipped because of null ItemChanged field");
                    continue;
                }

                var tableItemChanged = CachedDataSourcesTables[tableName];
                // Example: a table cached at 10:00 with MAX(ItemChanged) of 10:05 is evicted,
                // while 09:55 keeps it.
                if (cachedItemChanged.Value.CompareTo(tableItemChanged) > 0)
                {
                    RemoveCachedDataSourcesTable(tableName);
                }
            }
        }

        private static void RemoveCachedDataSourcesTable(string tableName)
        {
            // Keys are collected first because removing from a Dictionary while enumerating its
            // Keys throws InvalidOperationException.
            var itemsToBeRemoved = new List<DictionaryKey>();
            foreach (var key in CachedDataSources.Keys)
            {
                if (key.TableName == tableName)
                {
                    itemsToBeRemoved.Add(key);
                }
            }

            itemsToBeRemoved.ForEach(x => { CachedDataSources.Remove(x); });
            CachedDataSourcesTables.Remove(tableName);
        }

        private static string GenerateCheckUpdateQuery()
        {
            var query = new StringBuilder();
            foreach (KeyValuePair<string, DateTimeOffset> dictionaryValue in CachedDataSourcesTables)
            {
                if (query.Length != 0)
                {
                    query.AppendLine("UNION ALL");
                }

                // The name goes into a string literal with quotes doubled and into FROM unescaped.
                // Tables A and B yield "SELECT 'A' … FROM A", "UNION ALL", "SELECT 'B' … FROM B".
                query.AppendFormat("SELECT '{0}' AS [TableName], MAX(ItemChanged) AS [ItemChanged] FROM {1}", dictionaryValue.Key.Replace("'", "''"), dictionaryValue.Key);
                query.AppendLine();
            }

            return query.ToString();
        }

        private class DictionaryKey
        {
            public DictionaryKey(string tableName, string query)
            {
                if (string.IsNullOrEmpty(tableName))
                {
                    throw new ArgumentNullException(nameof(tableName));
                }

                if (string.IsNullOrEmpty(query))
                {
                    throw new ArgumentNullException(nameof(query));
                }

                TableName = tableName;
                Query = query;
                // The hash is computed once. Joining with "_" lets different pairs collide, such
                // as ("a_b","c") and ("a","b_c"), but Equals compares each field separately, so
                // lookups stay correct.
                _hashCode = (TableName + "_" + Query).GetHashCode();
            }

            public string TableName { get; }

            private string Query { get; }

            public override bool Equals(object obj)
            {
                if (obj == null)
                {
                    return false;
                }

                var other = obj as DictionaryKey;
                if (other == null)
                {
                    return false;
                }

                // String == is ordinal and case-sensitive, so queries differing only in case or
                // spacing are cached separately.
                return TableName == other.TableName && Query == other.Query;
            }

            private readonly int _hashCode;
            public override int GetHashCode()
            {
                return _hashCode;
            }
        }
    }
}
