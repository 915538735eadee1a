using System;
using System.Collections.Generic;
using System.Data;
using jalsaRen.Core;
using jalsaRen.Core.Data;
using jalsaRen.Core.DataInterface;
using jalsaRen.Core.Interfaces;
using ILocalItemStore = jalsaRen.Core.Interfaces.ILocalItemStore;
using OutlookItem = jalsaRen.Core.Data.OutlookItem;

namespace jalsaRen.StandardEdition.GlobalSettings
{
    /// <summary>
    /// Stores global persistent settings for all plugins because the plugins can't recover registry
    /// variables or any information stored in the private data.
    /// </summary>
    public class GlobalSettings : MarshalByRefObject, ISettings, ICacheable
    {
        private const string NAME_COLUMN = "Name";
        private const string VALUE_COLUMN = "Value";
        private const string SETTINGS_TABLENAME = "GlobalSettings";
        private readonly Dictionary<string, object> _cache = new Dictionary<string, object>();


        private bool loaded;
        /// <summary>
        /// The store is captured once, when the object is created.
        /// </summary>
        private readonly ILocalItemStore itemStore = DataStorage.CreateLocalItemStore();


        public GlobalSettings()
        {
            // Subscribe to ItemChanged so we can purge the cache when the settings are changed application-wide
            PluginManager.SynchronizationInterface.ItemChanged += SynchronizationInterface_ItemChanged;
        }

        /// <summary>
        /// An item has been changed, if it's in the settings store we clear the cache.
        /// </summary>
        /// <param name="itemStore">itemStore</param>
        /// <param name="diItem">diItem</param>
        private void SynchronizationInterface_ItemChanged(ILocalItemStore itemStore, OutlookItem diItem, OutlookItem previousVersion)
        {
            // Any change to any row of the settings table drops the whole cache rather than just
            // one entry.
            if (diItem.ParentID.Equals(SETTINGS_TABLENAME))
            {
                PurgeCache();
            }
        }


        /// <summary>
        /// Retrieves the value of a setting stored in the settings library
        /// </summary>
        /// <param name="name">A case sensitive setting name</param>
        /// <param name="defaultValue">The value to return if the setting doesn't exist in the library</param>
        /// <returns>The stored value or default if the setting doesn't exist</returns>
        public object GetSetting(string name, object defaultValue, bool decrypt = false)
        {
            if (!loaded)
            {
                LoadSettings();
            }

            object value = null;
            // Lookup uses the default ordinal comparer, so names are case sensitive, and a null
            // name throws.
            if (_cache.ContainsKey(name))
            {
                value = _cache[name];
            }

            // A database null comes back as DBNull.Value, which is not null, so it is returned
            // instead of the default.
            if (value == null)
            {
                return defaultValue;
            }
            else
            {
                return decrypt ? Security.Decrypt(Convert.ToString(value)) : value;
            }
        }

        /// <summary>
        /// Changes the value of a setting that exists in the settings library; an unknown name is
        /// not created and gives false.
        /// </summary>
        public bool SetSetting(string name, object value, bool encrypt = false)
        {
            if (itemStore == null)
            {
                return false;
            }
            OutlookItem[] items = itemStore.SearchItems(NAME_COLUMN + " = @Name", SETTINGS_TABLENAME,
                new[] { new DbQueryParameter("@Name", name) });
            if (items == null || items.Length == 0)
            {
                return false;
            }
            items[0][VALUE_COLUMN] = encrypt ? Security.Encrypt(Convert.ToString(value)) : value;
            itemStore.SaveItem(items[0]);
            PurgeCache();
            return true;
        }

        /// <summary>
        /// Loads the current settings into memory.
        /// </summary>
        public void LoadSettings()
        {
            if (itemStore == null)
            {
                return;
            }
            // Create the SQL needed to obtain all items in the settings store
            string sql = string.Format("SELECT {0}, {1} FROM {2}", NAME_COLUMN, VALUE_COLUMN, SETTINGS_TABLENAME);

            // Search all the items in the store using SQL
            DataSet ds = itemStore.SearchItemsIntoDataSet(sql);
            if (ds == null || ds.Tables.Count < 1)
            {
                return;
            }

            // Iterate through all the search results and set the value in the cache
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                // Dictionary.Add throws on a name that appears twice in the table. An exception
                // here leaves loaded false with only part of the rows in the cache.
                _cache.Add(ds.Tables[0].Rows[i][NAME_COLUMN].ToString(), ds.Tables[0].Rows[i][VALUE_COLUMN]);
            }
            // Set only after every row is cached. A missing store or an empty result leaves loaded
            // false, so each GetSetting call tries the load again.
            loaded = true;
        }
        /// <summary>
        /// Releases all resources from memory, returns the object to its unloaded state.
        /// </summary>
        public void PurgeCache()
        {
            _cache.Clear();
            // Resetting the flag makes the next GetSetting reload everything from the store.
            loaded = false;
        }
    }
}
