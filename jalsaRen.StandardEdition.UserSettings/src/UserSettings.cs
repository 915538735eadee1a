/*
 * Stores named user settings, grouped under paths that end in a backslash, as items in the local
 * item store's UserSettings folder, and keeps them in an in-memory cache. GetSetting loads all of
 * the current owner's settings for a path on first use, then answers from a per-path dictionary.
 * SetSetting uses that cache to find the stored item to update, or creates a new one, saves it and
 * then updates the cache. GetSubPathsAt caches sub-path lists separately. RemovePath and any
 * synchronized change to the folder call PurgeCache, so later reads query the store again.
 */
using System;
using System.Collections.Generic;

using jalsaRen.Core;
using jalsaRen.Core.Data;
using jalsaRen.Core.DataInterface;
using jalsaRen.Core.CachedDataInterface;
using jalsaRen.Core.Threading;
using jalsaRen.Core.Interfaces;

using LockToken = MiscUtil.Threading.LockToken;
using ILocalItemStore = jalsaRen.Core.Interfaces.ILocalItemStore;
using OutlookItem = jalsaRen.Core.Data.OutlookItem;

namespace jalsaRen.StandardEdition.UserSettings
{
    public class UserSettings :
		MarshalByRefObject, ICacheable, ICategorizedSettings, ISettings
    {
        /// <summary>
        /// Pairs a cached value with the ItemID of the store item holding it; SetSetting needs that
        /// ID to load the item it updates.
        /// </summary>
        private class Setting : MarshalByRefObject
        {
            public string ItemID;
            public object Value;

            public Setting(object value, string itemID)
            {
                this.ItemID = itemID;
                this.Value = value;
            }
        }

        #region Constants

        public const string PATH_ROOT = @"\";
        private const string FOLDER = "UserSettings";

        #endregion

        #region Fields

        private readonly SyncLock _syncObject = new SyncLock("UserSettingsLock");
        /// <summary>
        /// Every query, load, save and delete in this class goes through this wrapped local store.
        /// </summary>
        private readonly ILocalItemStore _itemStore = new CachedItemStore(DataStorage.CreateLocalItemStore(), null);

        /// <summary>
        /// Maps a path to a map from setting name to Setting. A missing path key means the path has
        /// not been loaded yet. A key with an empty dictionary means the path was loaded and holds
        /// no settings.
        /// </summary>
        private Dictionary<string, Dictionary<string, Setting>> _cacheValues = new Dictionary<string, Dictionary<string, Setting>>();
        /// <summary>
        /// Stays null until the first GetSubPathsAt or PurgeCache call creates it.
        /// </summary>
        private Dictionary<string, string[]> _cacheSubPaths;

        private string _userID;

        #endregion

        #region Constructor/Desctructor

        public UserSettings()
        {
            // Subscribing here means changes that synchronization makes to the settings folder
            // invalidate this instance's cache.
            PluginManager.SynchronizationInterface.ItemChanged += this.SynchronizationInterface_ItemChanged;
            // The owner ID is used in the OwnerGUID filters, so queries only see the current
            // user's rows.
            _userID = _itemStore.UserGuid.ToString();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Doubles single quotes so the value can sit inside a quoted SQL literal, for example
        /// O'Neil becomes O''Neil; null passes through unchanged.
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        private void SynchronizationInterface_ItemChanged(ILocalItemStore itemStore, OutlookItem diItem, OutlookItem previousVersion)
        {
            // Any change in the settings folder drops the whole cache rather than patching the
            // single entry, so the next read reloads from the store.
            if (diItem.ParentID.Equals(FOLDER))
            {
                this.PurgeCache();
            }
        }

        public void CacheAll()
        {
            if (_itemStore == null) return;

            // This query has no owner or ItemState filter, so it loads every row in the folder.
            string szSQLCmd = string.Format("SELECT [Path], [Name], [Value], [ItemID] FROM {0}", FOLDER);

            System.Data.DataSet ds = _itemStore.SearchItemsIntoDataSet(szSQLCmd);

            if (ds != null && ds.Tables.Count >= 1)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    // AddSettingToCache overwrites entries, so when rows repeat a path and name,
                    // the last row read wins.
                    this.AddSettingToCache(
                                (string)ds.Tables[0].Rows[i]["Path"],
                                (string)ds.Tables[0].Rows[i]["Name"],
                                ds.Tables[0].Rows[i]["Value"],
                                ds.Tables[0].Rows[i]["ItemID"].ToString());
                }
            }
        }

        /// <summary>
        /// Inserts or replaces one entry under the lock, creating the path's dictionary when
        /// missing.
        /// </summary>
        private void AddSettingToCache(string path, string name, object value, string itemID)
        {
            using (LockToken lck = _syncObject.Lock())
            {
                if (_cacheValues == null)
                {
                    _cacheValues = new Dictionary<string, Dictionary<string, Setting>>();
                }

                if (!_cacheValues.ContainsKey(path))
                {
                    _cacheValues.Add(path, new Dictionary<string, Setting>());
                }

                if (!_cacheValues[path].ContainsKey(name))
                {
                    _cacheValues[path].Add(name, new Setting(value, itemID));
                }
                else
                {
                    _cacheValues[path][name] = new Setting(value, itemID);
                }
            }
        }

        public void PurgeCache()
        {
            using (LockToken lck = _syncObject.Lock())
            {
                // Replacing both dictionaries, rather than clearing them, makes every path count
                // as not loaded again.
                this._cacheValues = new Dictionary<string, Dictionary<string, Setting>>();
                this._cacheSubPaths = new Dictionary<string, string[]>();
            }
        }

        public object GetSetting(string name, string path, object defaultValue)
        {
            // Normalizes the path, so "Mail" and "Mail\" share one cache entry under "Mail\".
            if (!path.EndsWith(@"\"))
            {
                path += @"\";
            }

            if (!_cacheValues.ContainsKey(path))
            {
                string szSQLCmd = string.Format(
						          "SELECT [Name], [Value], [ItemID] " +
						          "FROM {0} WHERE ([Path]='{1}') AND ([ItemState]<>3) AND ([OwnerGUID]='{2}') ORDER BY [Value] ASC",
						          FOLDER, EscapeSqlValue(path), EscapeSqlValue(this._userID));


                // If the query returns no DataSet, no cache entry is added and the default is
                // returned; the next call queries again.
                System.Data.DataSet ds = _itemStore.SearchItemsIntoDataSet(szSQLCmd);

                if (ds != null && ds.Tables.Count == 1)
                {
                    _cacheValues.Add(path, new Dictionary<string, Setting>());
                    // Because rows are ordered by Value ascending, the first row for a duplicated
                    // name is cached and any later ones are only logged.
                    foreach (System.Data.DataRow dr in ds.Tables[0].Rows)
                    {
                        if (!_cacheValues[path].ContainsKey((string)dr["Name"]))
                        {
                            _cacheValues[path].Add((string)dr["Name"], new Setting(dr["Value"], dr["ItemID"].ToString()));

                        }
                        else
                        {
                            Logger.LogError(string.Format("UserSettings.GetSetting(): Caching - duplicate Key exists ({0}[{1}])", path, (string)dr["Name"]));
                        }
                    }
                }
            }//if

            if (this._cacheValues.ContainsKey(path) && this._cacheValues[path].ContainsKey(name))
            {
                return this._cacheValues[path][name].Value;
            }

            return defaultValue;
        }

        /// <summary>
        /// Returns false without changing the cache when the save fails, so cached reads keep the
        /// previous value.
        /// </summary>
        public bool SetSetting(string name, string path, object value)
        {
            if (!path.EndsWith(@"\"))
            {
                path += @"\";
            }

            using (LockToken lck = _syncObject.Lock())
            {
                OutlookItem oItem = null;
                string itemID = null;

                // This call also loads the path into the cache. A non-null result means the cache
                // entry exists, so the lookup below cannot fail.
                if (this.GetSetting(name, path, null) != null)
                {
                    itemID = this._cacheValues[path][name].ItemID;
                    oItem = _itemStore.LoadItem(new Guid(itemID), FOLDER);
                    // Marks the loaded item as changed by the current user before its value is
                    // replaced.
                    ItemManager.SetChangedItemCompulsoryFields(oItem, _itemStore.UserGuid);
                    oItem["Value"] = value;
                }
                else
                {
                    oItem = new OutlookItem(FOLDER);
                    // The new item's GUID becomes the cached ItemID, so a later SetSetting for
                    // this name updates this item instead of creating another one.
                    itemID = oItem.ItemGuid.ToString();
                    // A new item gets both the created and the changed compulsory fields.
                    ItemManager.SetCreatedItemCompulsoryFields(oItem, _itemStore.UserGuid);
                    ItemManager.SetChangedItemCompulsoryFields(oItem, _itemStore.UserGuid);
                    oItem.SetFieldValue("Path", typeof(string), path);
                    oItem.SetFieldValue("Name", typeof(string), name);
                    oItem.SetFieldValue("Value", typeof(object), value);
                } //if

                if (!_itemStore.SaveItem(oItem))
                {
                    Logger.LogError("Unable to save user setting");
                    return false;
                } //if

                // Writing to the cache only after a successful save keeps the cache in step with
                // the store.
                this.AddSettingToCache(path, name, value, itemID);

            }//using

            return true;
        }

        public string[] GetSettingsAt(string path)
        {
            string[] returnValue = null;

            using (LockToken lck = _syncObject.Lock())
            {
                if (_cacheValues.ContainsKey(path))
                {
                    // Dropping the cached path forces the GetSetting call below to reload the
                    // path's settings from the store.
                    _cacheValues.Remove(path);
                }

                // The empty name is only used to trigger loading the path; its result is
                // discarded.
                this.GetSetting(string.Empty, path, string.Empty);

                if (_cacheValues.ContainsKey(path))
                {
                    List<string> result = new List<string>();

                    foreach (string key in _cacheValues[path].Keys)
                    {
                        result.Add(key);
                    }

                    returnValue = result.ToArray();
                }
                else
                {
                    returnValue = null;
                }
            }

            return returnValue;
        }

        public string[] GetSubPathsAt(string path)
        {
            using (LockToken lck = _syncObject.Lock())
            {
                if (_itemStore == null)
                {
                    return null;
                }

                if (!path.EndsWith(@"\"))
                {
                    path += @"\";
                }

                // When a path is found in the cache, its array is returned directly; leaving the
                // using block releases the lock.
                if (_cacheSubPaths == null)
                {
                    _cacheSubPaths = new Dictionary<string, string[]>();
                }
                else
                {
                    if (_cacheSubPaths.ContainsKey(path))
                    {
                        return _cacheSubPaths[path];
                    }
                }

                // The LIKE prefix matches the path itself and every deeper path. For example,
                // "\Mail\" matches "\Mail\" and "\Mail\Rules\", and GROUP BY lists each path once.
                string szSQLCmd = string.Format(
						          "SELECT [Path] " +
                                  "FROM {0} WHERE ([Path] LIKE '{1}%') AND ([ItemState]<>3) AND ([OwnerGUID]='{2}') " +
						          "GROUP BY [Path]",
						          FOLDER, EscapeSqlValue(path), EscapeSqlValue(_userID));

                System.Data.DataSet ds = _itemStore.SearchItemsIntoDataSet(szSQLCmd);

                // A failed query is not cached, so a later call tries the store again.
                if (ds == null || ds.Tables.Count < 1)
                {
                    return null;
                }

                List<string> result = new List<string>();
                foreach (System.Data.DataRow dr in ds.Tables[0].Rows)
                {
                    result.Add((string)dr["Path"]);
                }

                // The result stays cached until PurgeCache, so settings saved under a new path
                // later are not listed until then.
                _cacheSubPaths.Add(path, result.ToArray());
            }

            return _cacheSubPaths[path];
        }

        public bool RemovePath(string path)
        {
            using (LockToken lck = _syncObject.Lock())
            {
                if (_itemStore == null) return false;

                if (!path.EndsWith(@"\"))
                {
                    path += @"\";
                }

                Guid transactionId = _itemStore.TryBeginTransaction();

                try
                {
                    try
                    {
                        // Selects every setting at this path or below it, using the same prefix
                        // match as GetSubPathsAt.
                        string szSQLCmd = string.Format(
						                  "SELECT [ItemID] " +
						                  "FROM {0} WHERE ([Path] LIKE '{1}%') AND ([ItemState]<>3) AND ([OwnerGUID]='{2}')",
						                  FOLDER, EscapeSqlValue(path), EscapeSqlValue(this._userID));

                        System.Data.DataSet ds = _itemStore.SearchItemsIntoDataSet(szSQLCmd);

                        if (ds == null || ds.Tables.Count < 1)
                        {
                            // Returning here still runs the finally block below, so the
                            // transaction is committed and the cache purged before false is
                            // returned.
                            return false;
                        }

                        foreach (System.Data.DataRow dr in ds.Tables[0].Rows)
                        {
                            _itemStore.DeleteItem(new Guid(dr["ItemID"].ToString()), FOLDER);
                        }
                    }
                    catch
                    {
                        // A failure during the query or the deletes is caught here and the
                        // transaction is rolled back.
                        _itemStore.RollbackTransaction(transactionId);
                    }
                }
                finally
                {
                    _itemStore.CommitTransaction(transactionId);
                    // Purging both caches makes the deleted settings and paths disappear from
                    // later reads.
                    this.PurgeCache();
                }
            }

            return true;
        }

        #endregion Methods

        #region ICategorizedSettings Members

        /// <summary>
        /// These overloads always use PATH_ROOT. When decrypt is true, a returned default value is
        /// also converted to a string and passed through Security.Decrypt.
        /// </summary>
        public object GetSetting(string name, object defaultValue, bool decrypt = false)
        {
            object value = this.GetSetting(name, PATH_ROOT, defaultValue);
            return decrypt ? Security.Decrypt(Convert.ToString(value)) : value;
        }

        public bool SetSetting(string name, object value, bool encrypt = false)
        {
            // When encrypt is true, both the store and the cache hold the encrypted string, so the
            // value must be read back with decrypt set to true.
            return this.SetSetting(name, PATH_ROOT, encrypt ? Security.Encrypt(Convert.ToString(value)) : value);
        }

        public bool SettingsPathExists(string path)
        {
            // A path exists when it or a path below it holds a setting.
            string[] paths = this.GetSubPathsAt(path);
            // A failed query makes GetSubPathsAt return null, which counts here as the path not
            // existing.
            return paths != null && paths.Length > 0;
        }

        #endregion ICategorizedSettings Members
    }
}
