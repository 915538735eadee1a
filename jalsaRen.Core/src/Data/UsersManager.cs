using System;
using System.Collections.Generic;

using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.Data
{
    /// <summary>
    /// This class is not thread safe.
    /// </summary>
    public class UsersManager
    {
        #region Fields

        /// <summary>
        /// Both caches are static and shared by all instances. They are filled together and must
        /// always hold the same users.
        /// </summary>
        static readonly Dictionary<Guid, OutlookItem> _usersCache = new Dictionary<Guid, OutlookItem>();
        static readonly Dictionary<string, OutlookItem> _usersCacheByName = new Dictionary<string, OutlookItem>();
        /// <summary>
        /// Holds DateTime ticks of the last completed reload. A value of -1 forces a reload on the
        /// next lookup.
        /// </summary>
        static long _usersLastUpdate = -1L;
        readonly IItemStore itemStore;
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="UsersManager"/> class.
        /// 
        /// Default constructor. Users are cached for performance reasons. Instance of this class has to be destroyed once the cached values are not needed.
        /// </summary>
        /// <param name="itemStore">
        /// An item store.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// Thrown if item store is null
        /// </exception>
        public UsersManager(IItemStore itemStore)
        {
            if (itemStore == null)
                throw new ArgumentNullException("itemStore");

            this.itemStore = itemStore;
        }

        /// <summary>
        /// Gets user with specified name. If the user cannot be found, an exception is thrown.
        /// </summary>
        /// <param name="userName">Name of user.</param>
        /// <returns>
        /// <para>User.</para>
        /// <para>If user with specified username is not found, an exception is thrown.</para>
        /// </returns>
        public OutlookItem GetUser(string userName)
        {
            OutlookItem user;
            // Same lookup as TryGetUser, but a miss throws InvalidOperationException instead of
            // returning false.
            if (!TryGetUser(userName, out user))
                throw new InvalidOperationException("User '" + userName + "' was not found");

            return user;
        }

        /// <summary>
        /// Gets user with specified name.
        /// </summary>
        /// <param name="userName">Name of user.</param>
        /// <param name="user">Username item matching userName parameter.</param>
        /// <returns>
        /// <para>True if user was found.</para>
        /// <para>False if user with specified username is not found.</para>
        /// </returns>
        /// <exception cref="ArgumentNullException">If username is null.</exception>
        public bool TryGetUser(string userName, out OutlookItem user)
        {
            // Null and empty names are both rejected with ArgumentNullException.
            if (string.IsNullOrEmpty(userName))
                throw new ArgumentNullException("userName");

            // The lookup runs under the lock used by CacheUsers and PurgeCache, so that it cannot
            // read a cache that another thread is halfway through refilling.
            lock (typeof(UsersManager))
            {
                CacheUsers();
                // The name lookup uses the default string comparer, so it is case-sensitive.
                if (_usersCacheByName.TryGetValue(userName, out user))
                    return true;
            }

            user = null;
            return false;
        }

        /// <summary>
        /// Gets user with specified ID. If the user cannot be found, an exception is thrown.
        /// </summary>
        /// <param name="userGuid">GUID of user.</param>
        /// <returns>
        /// <para>User.</para>
        /// <para>If user with specified GUID is not found, an exception is thrown.</para>
        /// </returns>
        public OutlookItem GetUser(Guid userGuid)
        {
            OutlookItem user;
            if (!TryGetUser(userGuid, out user))
                throw new InvalidOperationException(string.Format("User with GUID '{0}' was not found", userGuid));

            return user;
        }

        /// <summary>
        /// Gets user with specified ID. If the user cannot be found, returns null.
        /// </summary>
        /// <param name="userGuid">GUID of user.</param>
        /// <param name="user">User with specified GUID. Null if user is not found.</param>
        /// <returns>
        /// <para>True if user was found.</para>
        /// <para>False if user with specified GUID is not found.</para>
        /// </returns>
        public bool TryGetUser(Guid userGuid, out OutlookItem user)
        {
            // Same locked lookup as the name overload.
            lock (typeof(UsersManager))
            {
                CacheUsers();
                if (_usersCache.TryGetValue(userGuid, out user))
                    return true;
            }

            user = null;
            return false;
        }

        /// <summary>
        /// Purges cache of users.
        /// </summary>
        public static void PurgeCache()
        {
            // Static, unlike the GroupsManager counterpart. It clears the cache for every instance
            // in the process.
            lock (typeof(UsersManager))
            {
                _usersLastUpdate = -1;
                _usersCache.Clear();
                _usersCacheByName.Clear();
            }
        }

        void CacheUsers()
        {
            if (_usersLastUpdate < ApplicationSettings.UsersLastUpdate)
            {
                lock (typeof(UsersManager)) // Jen jedno vlákno na jeden server
                {
                    if (_usersLastUpdate < ApplicationSettings.UsersLastUpdate)
                    {
                        // The time is captured before the reload but stored only after it
                        // completes. If ReloadUsers throws, the timestamp is not advanced and the
                        // next call tries again. Changes made during the reload cause a later
                        // refresh.
                        long newCheckTime = DateTime.Now.Ticks;
                        ReloadUsers();
                        _usersLastUpdate = newCheckTime;
                    }
                }
            }
        }

        void ReloadUsers()
        {
            _usersCache.Clear();
            _usersCacheByName.Clear();

            // A null fetchText asks for every item in the Users folder.
            var items = itemStore.SearchItems(filterCondition: null, folderName: "Users");
			
	        if (items.IsEmpty())
	            return;

            foreach (var item in items)
            {
                _usersCache.Add(item.ItemGuid, item);
                // Add throws if two users share a GUID or a UserName, and also if UserName is
                // null. An exception here leaves the two caches only partly filled.
                _usersCacheByName.Add(item.GetString("UserName", null), item);
            }
        }
    }
}
