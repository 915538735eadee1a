/*
 * Stores per-user settings as rows of a settings table, each addressed by a backslash-delimited
 * path plus a name, and caches them per process. Reads go through CacheValuesAtPath, which loads
 * all rows at one exact path into a name-to-Setting dictionary held in the static _cache. Writes
 * go through SetSetting, which saves the row via the item store, shares or unshares it with the
 * system group and advances ApplicationSettings.UserSettingsLastUpdate. A newer stamp makes the
 * next read clear the whole cache. Grid view and tab-page helpers build paths and store view ranks
 * or tab indexes as integer strings.
 */
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Data;
using jalsaRen.Core.GUI.Enums;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.GUI.SmartControls;
using jalsaRen.Core.Interfaces;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace jalsaRen.Core.GUI.SettingsProviders
{
    public class UserSettings : ICategorizedSettings, ISettings
    {
        /// <summary>
        /// One cached row: ItemGuid is the record's item id, OwnerGuid its owner, Value the stored
        /// string. UpdateValue changes the cached copy in place, so the dictionary entry stays
        /// current after a save.
        /// </summary>
        [Serializable]
        protected class Setting
        {
            public Guid ItemGuid { get; }
            public Guid OwnerGuid { get; }
            public string Value { get; private set; }

            public Setting(Guid itemGuid, Guid ownerGuid, string value)
            {
                ItemGuid = itemGuid;
                OwnerGuid = ownerGuid;
                Value = value;
            }
            public void UpdateValue(string value)
            {
                Value = value;
            }
        }

        /// <summary>
        /// Static, so every UserSettings instance shares it. Outer keys are paths exactly as
        /// queried and inner keys are setting names, both compared case-sensitively by the default
        /// comparer.
        /// </summary>
        [SuppressMessage("Critical Right", "SEC0002")]
        private static readonly Dictionary<string, Dictionary<string, Setting>> _cache =
            new Dictionary<string, Dictionary<string, Setting>>();
        /// <summary>
        /// Ticks of the last cache clear; CacheValuesAtPath clears the cache when
        /// ApplicationSettings.UserSettingsLastUpdate is later than this.
        /// </summary>
        private static long _userSettingsLastUpdate = DateTime.Now.Ticks;

        /// <summary>
        /// Path used by the ISettings members, which take no path of their own.
        /// </summary>
        private const string PATH_ROOT = @"\";
        public const string DEFAULT_OUTLOOK_CLIENT_PATH = @"\OutlookClient\";

        internal const string USER_SETTINGS_TAB_CONTROL_PATH = @"\Layouts\TabControl";
        internal const string USER_SETTINGS_TAB_CONTROL_NAME = "Relations";
        internal const string TAB_POSITION_USER_SETTING_NAME_SUFFIX = "TabIndex";
        
        private readonly ILocalItemStore itemStore;
        private readonly Guid userGuid;

        /// <summary>
        /// userGuid is read once here and stamps the created and changed fields of items this
        /// instance writes.
        /// </summary>
        public UserSettings(ILocalItemStore itemStore)
        {
            this.itemStore = itemStore;
            userGuid = itemStore.UserGuid;
        }

        /// <summary>
        /// Non-string defaults and values are stored by their ToString form; null stays null.
        /// </summary>
        object ICategorizedSettings.GetSetting(string name, string path, object defaultValue)
        {
            return GetSetting(name, path, defaultValue != null ? defaultValue.ToString() : null);
        }
        bool ICategorizedSettings.SetSetting(string name, string path, object value)
        {
            return SetSetting(name, path, value != null ? value.ToString() : null, false);
        }
        /// <summary>
        /// Returns the names cached at the exact path given, or null when that path's query gave no
        /// usable table. The path gets no trailing backslash here, so \A and \A\ load as separate
        /// cache entries.
        /// </summary>
        public string[] GetSettingsAt(string path)
        {
            if (CacheValuesAtPath(path) is var cachedValues && cachedValues == null) return null;
            return cachedValues.Keys.ToArray();
        }
        /// <summary>
        /// Returns all sub-paths (not nested) from an input path
        /// </summary>
        public string[] GetSubPathsAt(string path)
        {
            if (!path.EndsWith(@"\"))
                path += @"\";

            // The LIKE pattern matches every stored path that starts with the given one, the path
            // itself and deeper levels included, and GROUP BY returns each once. Example: for \A
            // the pattern is \A\% and can return \A\, \A\B\ and \A\B\C\.
            string searchQuery = $@"SELECT [Path] FROM {UserSettingDescriptor.TableName} WHERE ([Path] LIKE @PathPattern) AND ([ItemState] <> {(int)ItemState.Deleted}) GROUP BY [Path]"; //GROUP BY for DISTINCT
            DbQueryParameter[] parameters = { new(@"@PathPattern", path + "%") };

            var set = itemStore.SearchItemsIntoDataSet(searchQuery, parameters);
            // Returns null, not an empty array, when the query gives no dataset or no table.
            if (set is null || set.Tables.Count < 1) return null;

            return set.Tables[0].Rows.AsEnumerable().Select(row => (string)row["Path"]).ToArray();
        }
        /// <summary>
        /// Removes settings at a given path and all sub-paths.
        /// </summary>
        public bool RemovePath(string path)
        {
            if (!path.EndsWith(@"\"))
                path += @"\";

            string searchQuery =
                string.Concat($@"SELECT [ItemID], [Path] FROM {UserSettingDescriptor.TableName} ",
                                $@"WHERE ([Path] LIKE @PathPattern) AND ([ItemState] <> {(int)ItemState.Deleted})");

            DbQueryParameter[] parameters = { new(@"@PathPattern", path + "%") };

            DataSet userSettingsDataSet = itemStore.SearchItemsIntoDataSet(searchQuery, parameters);

            // A result with no table is reported as false; a table with no rows means nothing to
            // remove and is reported as true.
            if (!userSettingsDataSet.DataSetHasTables())
                return false;
            if (!userSettingsDataSet.DataSetHasData())
                return true;

            // The lock is held for the whole transaction, so no reader reloads a path between
            // deleting its rows and dropping its cache entry. Each deleted row's path is removed
            // from the cache as a whole, and the stamp is advanced so the next read clears the
            // cache.
            lock (_cache)
            {
                return new TransactionRepeater(itemStore).RunInTransaction(() =>
                {
                    foreach (DataRow row in userSettingsDataSet.Tables[0].Rows)
                    {
                        itemStore.DeleteItemWithRelations((Guid)row["ItemID"], UserSettingDescriptor.TableName);
                        string settingPath = (string)row["Path"];

                        if (_cache.ContainsKey(settingPath))
                            _cache.Remove(settingPath);
                    }
                    ApplicationSettings.UserSettingsLastUpdate = DateTime.Now.Ticks;
                    return true;
                }, false);
            }
        }       
        /// <summary>
        /// True when the exact path has at least one cached setting; the path is not given a
        /// trailing backslash here.
        /// </summary>
        public bool SettingsPathExists(string path) => !CacheValuesAtPath(path).IsEmpty();

        #region ISettings
        object ISettings.GetSetting(string name, object defaultValue, bool decrypt)
        {
            // Reads from the root path. With decrypt set, the value goes through Convert.ToString
            // first, so a missing setting with a null default is decrypted as an empty string.
            object value = GetSetting(name, PATH_ROOT, defaultValue is null ? null : defaultValue.ToString());
            return decrypt ? Security.Decrypt(Convert.ToString(value)) : value;
        }

        bool ISettings.SetSetting(string name, object value, bool encrypt)
        {
            // Encryption happens before the value is stored, and these settings are never shared.
            if (encrypt)
                value = Security.Encrypt(Convert.ToString(value));

            return SetSetting(name, PATH_ROOT, value is null ? null : value.ToString(), false);
        } 
        #endregion

        public GridUserViewDescriptor[] GetUserViews(string path)
        {
            var values = GetSettingsAt(path);
            if (values == null) return Array.Empty<GridUserViewDescriptor>();

            // The view type is parsed from the last backslash-separated segment of the path after
            // every \Names\ is removed; a segment that is not a GridViewType name throws.
            if (!Enum.TryParse(path.Replace(@"\Names\", null).Split('\\').LastOrDefault(), out GridViewType viewType))
                throw new InvalidOperationException($"Could not parse view type from user setting path: '{path}'");

            List<GridUserViewDescriptor> userView = new List<GridUserViewDescriptor>();

            foreach (string settingName in values)
            {
                // Each name under the path holds the view's order as an integer string.
                // Descriptors carry the row's item and owner ids and are returned sorted by Order.
                Setting setting = GetSetting(settingName, path);
                userView.Add(new GridUserViewDescriptor(setting.ItemGuid, setting.OwnerGuid,
                    Convert.ToInt32(setting.Value), settingName, viewType, itemStore));
            }

            return userView.OrderBy(x => x.Order).ToArray();
        }

        /// <summary>
        /// Tries to save a view name. If a view by that name already exists, does nothing.
        /// </summary>
        public void SaveUserViewNameRecord(string settingsBasePath, string viewName, bool isShared)
        {
            if (string.IsNullOrEmpty(settingsBasePath))
                throw new ArgumentNullException(nameof(settingsBasePath));
            if (string.IsNullOrEmpty(viewName))
                throw new ArgumentNullException(nameof(viewName));

            string viewNamesPath = LayoutPathProvider.GetUserViewNamesPath(settingsBasePath,
                isShared ? GridViewType.SharedUserViews : GridViewType.UserViews);

            // The existence check uses the exact, case-sensitive name, unlike UserViewExists,
            // which ignores case and accents.
            if (GetSetting(viewName, viewNamesPath, null) != null) return; //view name record already exists

            // The new record ranks one above the highest: ranks 1 and 3 give 4, and no views give
            // 1. SetSetting also shares or unshares the record according to isShared.
            int rank = GetMaxUserViewRankUsingFullPath(viewNamesPath) + 1;
            SetSetting(viewName, viewNamesPath, rank.ToString(), isShared);
        }
        public int GetMaxUserViewRank(string settingsBasePath, bool isShared)
        {
            if (string.IsNullOrEmpty(settingsBasePath))
                throw new ArgumentNullException(nameof(settingsBasePath));

            return GetMaxUserViewRankUsingFullPath(LayoutPathProvider.GetUserViewNamesPath(settingsBasePath, isShared ? GridViewType.SharedUserViews : GridViewType.UserViews));
        }
        private int GetMaxUserViewRankUsingFullPath(string fullPath)
        {
            string[] userViews = GetSettingsAt(fullPath);

            // A name whose value is missing reads as 0, and rank starts at 0, so the result is
            // never below 0. Example: values 2 and 5 give 5.
            if (userViews.IsEmpty()) return 0;

            int rank = 0;
            foreach (string viewName in userViews)
                rank = Math.Max(rank, Convert.ToInt32(GetSetting(viewName, fullPath, @"0")));

            return rank;
        }
        /// <summary>
        /// Tries to read a view by given name (case and accent insensitive).
        /// </summary>
        public bool UserViewExists(string name, string settingsBasePath, GridViewType gridViewType,
            out GridUserViewDescriptor existingView)
        {
            existingView = null;

            if (string.IsNullOrEmpty(name))
                throw new ArgumentNullException(nameof(name));
            if (string.IsNullOrEmpty(settingsBasePath))
                throw new ArgumentNullException(nameof(settingsBasePath));

            GridUserViewDescriptor[] views = GetUserViews(LayoutPathProvider.GetUserViewNamesPath(settingsBasePath, gridViewType));
            if (views.IsEmpty()) return false;

            // Takes the first view whose name matches ignoring case and accents; the method
            // returns true only when such a view exists.
            existingView = views.FirstOrDefault(x => x.Name.EqualsIngoreCaseAndAccent(name));

            return existingView?.Name != null;
        }
        public string GetSetting(string name, string path, string defaultValue)
        {
            if (string.IsNullOrEmpty(name))
                throw new ArgumentNullException(nameof(name));
            if (string.IsNullOrEmpty(path))
                throw new ArgumentNullException(nameof(path));

            // A missing setting and a stored null value both yield defaultValue, so passing null
            // as the default lets callers test whether a setting exists.
            return GetSetting(name, path)?.Value ?? defaultValue;
        }
        public int GetSettingInteger(string name, string path, int defaultValue)
        {
            if (string.IsNullOrEmpty(name))
                throw new ArgumentNullException(nameof(name));
            if (string.IsNullOrEmpty(path))
                throw new ArgumentNullException(nameof(path));

            // The stored string or the boxed default goes through Convert.ToInt32, so a
            // non-numeric stored value throws FormatException.
            return Convert.ToInt32(GetSetting(name, path)?.Value ?? (object)defaultValue);
        }
        public Guid? GetSettingGuid(string name, string path)
        {
            if (string.IsNullOrEmpty(name))
                throw new ArgumentNullException(nameof(name));
            if (string.IsNullOrEmpty(path))
                throw new ArgumentNullException(nameof(path));

            // Returns the setting row's item id, not its value parsed as a Guid; returns null when
            // the setting is absent.
            return GetSetting(name, path)?.ItemGuid;
        }
        private Setting GetSetting(string name, string path)
        {
            // Appending the backslash lets \A and \A\ share one cache entry in this lookup.
            if (!path.EndsWith(@"\"))
                path += @"\";

            if (CacheValuesAtPath(path) is var cachedValues && cachedValues == null)
                return null;

            if (!cachedValues.ContainsKey(name))
                return null;

            return cachedValues[name];
        }
        public bool SetSetting(string name, string path, string value, bool share)
        {
            if (string.IsNullOrEmpty(name))
                throw new ArgumentNullException(nameof(name));
            if (string.IsNullOrEmpty(path))
                throw new ArgumentNullException(nameof(path));
            if (!path.StartsWith(@"\") || !path.EndsWith(@"\"))
                throw new ArgumentException(@"Path should start and end with \", nameof(path));

            OutlookItem item;

            Setting setting = GetSetting(name, path);
            bool shouldSave = true;
            // An existing setting is saved only when its value differs. An unchanged value skips
            // the save but still applies sharing and advances the stamp.
            if (setting != null)
            {
                var guid = setting.ItemGuid;
                item = itemStore.LoadItem(guid, UserSettingDescriptor.TableName);
                if (setting.Value != value) //modify setting
                {
                    if (item == null) //empty item was returned, meaning it has been deleted
                    {
                        // Clearing the cache makes the recursive call query the path again. A row
                        // that is gone is then not found, so the setting is created anew.
                        ClearCache();
                        return SetSetting(name, path, value, share);
                    }

                    ItemManager.SetChangedItemCompulsoryFields(item, userGuid);
                    item["Value"] = value;
                    setting.UpdateValue(value);
                }
                else //setting remains unchanged - no need to save
                {
                    shouldSave = false;
                }
            }
            else //new setting - create item
            {
                // A new row gets both created and changed fields stamped, and the cached entry's
                // owner is the store's current user.
                item = new OutlookItem(UserSettingDescriptor.TableName);
                ItemManager.SetCreatedItemCompulsoryFields(item, userGuid);
                ItemManager.SetChangedItemCompulsoryFields(item, userGuid);
                item.SetFieldValue("Path", typeof(string), path);
                item.SetFieldValue("Name", typeof(string), name);
                item.SetFieldValue("Value", typeof(string), value);

                lock (_cache) //add
                {
                    // GetSetting has just loaded this path, but the entry may be gone if the cache
                    // was cleared meanwhile or the query returned no table; the next read reloads it.
                    if (_cache.TryGetValue(path, out Dictionary<string, Setting> pathValues))
                        pathValues[name] = new Setting(item.ItemGuid, itemStore.UserGuid, value);
                }
            }

            // A failed save is logged and returns false before any sharing or stamping happens.
            if (shouldSave && !itemStore.SaveItem(item))
            {
                Logger.LogError("Unable to save user setting");
                return false;
            }

            ShareSetting(item, share);

            // Advancing the stamp makes the next CacheValuesAtPath call see a value newer than its
            // own and clear the whole cache, so every path is reread after a write.
            ApplicationSettings.UserSettingsLastUpdate = DateTime.Now.Ticks;
            return true;
        }
        private void ShareSetting(OutlookItem item, bool share)
        {
            // The relation links the setting row to the system group. Saving it shares the setting
            // and removing it unshares, so every call with share false withdraws any earlier
            // share.
            Relation relation = new Relation(item.ItemGuid, PermissionsManager.SYSTEM_GROUP_GUID,
                UserSettingDescriptor.TableName, Constants.Tables.Groups, itemStore.UserGuid, Constants.RelationTypes.GROUP);

            if (share)
                relation.SaveRelation(itemStore, null, null);
            else
                relation.RemoveRelation(itemStore);
        }

        public void ClearUserViewNames(string userViewsNamesPath)
        {
            RemovePath(userViewsNamesPath);
        }
        public void DeleteUserView(string viewName, string layoutBasePath, bool isShared)
        {
            GridViewType gridViewType = isShared ? GridViewType.SharedUserViews : GridViewType.UserViews;
            RemovePath(LayoutPathProvider.GetLayoutPath(false, layoutBasePath, viewName, gridViewType)); //user layout
            RemovePath(LayoutPathProvider.GetLayoutPath(true, layoutBasePath, viewName, gridViewType)); //datalet layout
            RemoveSetting(viewName, layoutBasePath, isShared);
        }
        private void RemoveSetting(string viewName, string layoutBasePath, bool isShared)
        {
            string viewNamesPath = LayoutPathProvider.GetUserViewNamesPath(layoutBasePath, isShared ? GridViewType.SharedUserViews : GridViewType.UserViews);

            // Matches records named viewName at the names path and at any path below it.
            string searchQuery =
                string.Concat($@"SELECT [ItemID], [Path] FROM {UserSettingDescriptor.TableName} ",
                                $@"WHERE ([Path] LIKE @PathPattern) AND Name = @ViewName AND ([ItemState] <> {(int)ItemState.Deleted})");

            DbQueryParameter[] parameters = { new(@"@PathPattern", viewNamesPath + "%"), new(@"@ViewName", viewName) };

            DataSet userSettingsDataSet = itemStore.SearchItemsIntoDataSet(searchQuery, parameters);

            if (!userSettingsDataSet.DataSetHasData())
                return;

            // Unlike RemovePath, only the view's name is dropped from each cached path, so the
            // other names stay cached; the transaction's result is discarded.
            lock (_cache)
            {
                _ = new TransactionRepeater(itemStore).RunInTransaction(() =>
                {
                    foreach (DataRow row in userSettingsDataSet.Tables[0].Rows)
                    {
                        itemStore.DeleteItemWithRelations((Guid)row["ItemID"], UserSettingDescriptor.TableName);
                        string settingPath = (string)row["Path"];

                        if (_cache.TryGetValue(settingPath, out Dictionary<string, Setting> cachedSettings))
                            cachedSettings.Remove(viewName);
                    }
                    ApplicationSettings.UserSettingsLastUpdate = DateTime.Now.Ticks;
                    return true;
                }, false);
            }
        }
        public void SetUserViewNameOrder(string viewName, int order, string userViewsNamesPath, bool isShared)
        {
            // Stores the order as the name record's value; isShared also sets or withdraws the
            // share.
            SetSetting(viewName, userViewsNamesPath, order.ToString(), isShared);
        }

        #region TabPage
        public int LoadTabPageIndex(string moduleName, jalsaRenGridTabPageBase tab, int defaultValue)
        {
            // Example: module Contacts and a tab whose UserSettingName is Notes give the name
            // NotesTabIndex at \Layouts\TabControl\Contacts\Relations\. A stored value that is not
            // an integer returns defaultValue.
            string tabPageUserSettingKey = GetTabPageIndexUserSettingName(tab);
            string tabUserSettingsPath = GetTabPageIndexUserSettingPath(moduleName);

            if (int.TryParse(GetSetting(tabPageUserSettingKey, tabUserSettingsPath, defaultValue.ToString()), out int index))
                return index;

            return defaultValue;
        }
        public void SaveTabPageIndex(string moduleName, IPrintableTabPage tab, int newIndex)
        {
            // Tab indexes are saved unshared.
            SetSetting(GetTabPageIndexUserSettingName(tab), GetTabPageIndexUserSettingPath(moduleName), newIndex.ToString(), false);
        }
        public void DeleteSavedTabPageIndexes(string moduleName)
        {
            RemovePath(GetTabPageIndexUserSettingPath(moduleName));
        }
        private string GetTabPageIndexUserSettingPath(string moduleName)
        {
            return USER_SETTINGS_TAB_CONTROL_PATH + @"\" + moduleName + @"\" + USER_SETTINGS_TAB_CONTROL_NAME + @"\";
        }
        private string GetTabPageIndexUserSettingName(IPrintableTabPage tab)
        {
            return tab.UserSettingName + TAB_POSITION_USER_SETTING_NAME_SUFFIX;
        }
        #endregion

        private Dictionary<string, Setting> CacheValuesAtPath(string path)
        {
            // The first lookup is a fast path. The second lookup inside the lock stops
            // two threads from querying and adding the same path.
            Dictionary<string, Setting> cachedValues;
            lock (_cache)
            {
                // A newer global stamp empties the cache before the lookup, so any write recorded
                // there forces every path to be reloaded.
                if (_userSettingsLastUpdate < ApplicationSettings.UserSettingsLastUpdate)
                    ClearCache();

                if (_cache.TryGetValue(path, out cachedValues))
                    return cachedValues;
            }

            // The query runs while the lock is held, so other cache readers wait for it to finish.
            lock (_cache)
            {
                if (_cache.TryGetValue(path, out cachedValues))
                    return cachedValues; //another thread was faster, return its results

                string searchQuery =
                    $@"SELECT [ItemID], [OwnerGUID], [Name], [Value] FROM {UserSettingDescriptor.TableName} WHERE ([Path] = @Path) AND ([ItemState] <> {(int)ItemState.Deleted}) ORDER BY [Name] ASC";
                DbQueryParameter[] parameters = { new(@"@Path", path) };

                var set = itemStore.SearchItemsIntoDataSet(searchQuery, parameters);

                // Only a result with exactly one table is cached. Otherwise null is returned and
                // nothing is stored, so the next call queries again. Zero rows still cache an
                // empty dictionary.
                if (set != null && set.Tables.Count == 1)
                {
                    cachedValues = new Dictionary<string, Setting>();
                    foreach (DataRow row in set.Tables[0].Rows)
                    {
                        string settingName = (string)row["Name"];
                        // Rows come ordered by Name, and only the first row returned for a name is
                        // kept.
                        if (!cachedValues.ContainsKey(settingName))
                            cachedValues.Add(settingName, new Setting((Guid)row["ItemID"], (Guid)row["OwnerGUID"], (string)row["Value"]));
                    }
                    _cache.Add(path, cachedValues);
                    return cachedValues;
                }
                return null;
            }
        }

        private void ClearCache()
        {
            // Resetting the local stamp to now means the cache clears again only after the global
            // stamp moves past this moment.
            lock (_cache)
            {
                _cache.Clear();
                _userSettingsLastUpdate = DateTime.Now.Ticks;
            }
        }
    }
}
