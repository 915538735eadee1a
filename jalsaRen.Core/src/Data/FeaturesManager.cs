using System;
using System.Collections.Generic;
using System.Data;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.Data
{
    /// <summary>
    /// Manager for handling Business editions Features. (feature codes in feature table and resources for CRISYS to compare them by name)
    /// </summary>
    public class FeaturesManager
    {
        #region Construction

        public FeaturesManager(IItemStore itemStore)
        {
            if (itemStore == null)
            {
                throw new ArgumentNullException(nameof(itemStore));
            }

            this.itemStore = itemStore;
        }

        #endregion Construction

        #region Public methods

        /// <summary>
        /// Decides whether feature is enabled for current client.
        /// </summary>
        /// <param name="feature">Feature to test.</param>
        /// <param name="defaultValue">Value that is returned when the system doesn't have any information about specified feature.</param>
        /// <returns><value>true</value> if specified feature is enabled, another way <value>false</value>.</returns>
        public bool IsFeatureEnabled(FeatureTypes feature, bool defaultValue = false)
        {
            // Each check first reloads the shared cache if it was purged or outdated; a feature
            // absent from the table yields defaultValue.
            RefreshFeatures();
            if (!_cache.TryGetValue(Enum.GetName(typeof(FeatureTypes), feature), out bool active))
            {
                active = defaultValue;
            }

            return active;
        }

        private void RefreshFeatures()
        {
            CheckCache();
            if (_isCacheLoaded)
            {
                return;
            }

            // The query runs outside the lock, so several threads may load at once; only the first
            // to take the lock fills the cache.
            var ds = itemStore.SearchItemsIntoDataSet(null, "Features", fields: new string[] { "FileAs", "Active" });
            if (!ds.DataSetHasData())
            {
                // When the table is empty the cache stays unloaded, so the next call queries
                // again.
                return;
            }

            lock (_cache)
            {
                // cache loaded while waiting for lock, no need for loading again
                if (_isCacheLoaded)
                {
                    return;
                }

                _isCacheLoaded = true;
                foreach (DataRow row in ds.GetDataTable().Select())
                {
                    _cache.Add(row.GetString("FileAs"), row.GetBoolean("Active", false).Value);
                }
            }
        }

        #endregion Public methods

        #region Internal methods

        private static void CheckCache()
        {
            // The cache is shared by all instances and is dropped once the application settings
            // show a newer features update than the last purge.
            if (_lastUpdated < ApplicationSettings.FeaturesLastUpdate)
            {
                PurgeCache();
            }
        }

        public static void PurgeCache()
        {
            lock (_cache)
            {
                _cache.Clear();
                _isCacheLoaded = false;
                // The purge time is recorded so the cache is reloaded only after a later update.
                _lastUpdated = DateTime.Now.Ticks;
            }
        }

        #endregion Internal methods

        #region Fields

        private readonly IItemStore itemStore;

        private static readonly Dictionary<string, bool> _cache = new Dictionary<string, bool>();
        private static long _lastUpdated;
        private static bool _isCacheLoaded;

        #endregion Fields
    }
}
