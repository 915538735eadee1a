using System;
using System.Collections.Generic;
using System.Data;

using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.Data
{
    /// <summary>
    /// This class is not thread safe.
    /// </summary>
    public class GroupsManager
    {
        #region Fields

        /// <summary>
        /// This cache is static and shared by every instance. Disposing an instance does not free
        /// it; only PurgeCache empties it.
        /// </summary>
        static readonly Dictionary<Guid, string> _groupsCache = new Dictionary<Guid, string>();
        /// <summary>
        /// Holds DateTime ticks of the last reload. A value of -1 is below any timestamp, so the
        /// next lookup always reloads.
        /// </summary>
        static long _groupsLastUpdate = -1L;
        readonly ILocalItemStore itemStore;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="GroupsManager"/> class.
        /// 
        /// Default constructor. Names of Groups are cached for performance reasons. Instance of this class has to be destroyed once the cached values are not needed.
        /// </summary>
        /// <param name="itemStore">
        /// An item store.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// Thrown if item store is null
        /// </exception>
        public GroupsManager(ILocalItemStore itemStore)
        {
            if (itemStore == null)
                throw new ArgumentNullException("itemStore");

            this.itemStore = itemStore;
        }

        /// <summary>
        /// Gets name of group with specified ID. If the group cannot be found, returns null.
        /// </summary>
        /// <param name="roleGuid">GUID of group.</param>
        /// <returns>
        /// <para>Name of group.</para>
        /// <para>If group not found, null is returned.</para>
        /// </returns>
        public string GetGroupName(Guid roleGuid)
        {
            // The cache is refreshed on every lookup whenever ApplicationSettings.GroupsLastUpdate
            // is newer than the last reload. An unknown GUID returns null and does not throw.
            CacheRoles();
            string name;
            lock (_groupsCache)
            {
                if (!_groupsCache.TryGetValue(roleGuid, out name))
                    return null;
            }

            return name;
        }

        /// <summary>
        /// Purges cache of groups.
        /// </summary>
        public void PurgeCache()
        {
            lock (_groupsCache)
            {
                _groupsLastUpdate = -1;
                _groupsCache.Clear();
            }
        }

        void CacheRoles()
        {
            // Double-checked test: the outer check avoids taking the lock on the common path, and
            // the inner check stops a second thread from reloading again after the first thread
            // has finished.
            if (_groupsLastUpdate < ApplicationSettings.GroupsLastUpdate)
            {
                lock (_groupsCache)
                { // Jen jedno vlákno na jeden server
                    if (_groupsLastUpdate < ApplicationSettings.GroupsLastUpdate)
                    {
                        // The timestamp is taken from the local clock, while the value it is
                        // compared against comes from ApplicationSettings.
                        var reloadTicks = DateTime.Now.Ticks;
                        ReloadRoles();
                        _groupsLastUpdate = reloadTicks;
                    }
                }
            }
        }

        void ReloadRoles()
        {
            // The cache is cleared before the query runs. If the Groups table is empty, the cache
            // stays empty.
            _groupsCache.Clear();

            const string fetchText = "SELECT ItemID, GroupName FROM Groups ORDER BY GroupName";
            var dataSet = itemStore.SearchItemsIntoDataSet(fetchText);
            
            if (!dataSet.DataSetHasData())
                return;

            foreach (DataRow row in dataSet.GetDataTable().Rows)
            {
                var guid = (Guid) row["ItemID"];
                var groupName = row["GroupName"] as string;

                // Add throws if two rows share an ItemID. A null GroupName makes the cast yield
                // null, and that null is stored as the name.
                _groupsCache.Add(guid, groupName);
            }
        }
    }
}
