/*
 * Holds one user's permission data in memory: module and column permission maps, mandatory types,
 * row count limits and special field counts, each keyed by a string. It also keeps the user's
 * item, groups and group query. The class fills none of these past their initial values; it only
 * stores the user guid and license helper and compares users.
 */
using System;
using System.Collections.Generic;
using System.Data;

using jalsaRen.Core.Licence;

namespace jalsaRen.Core.Data.Permissions
{
    public class PermissionsManagerCache
    {
        /// <summary>
        /// Three lock objects, named after the caches they go with. The class never locks on them
        /// itself, so thread safety depends on every user of these fields taking the matching lock.
        /// </summary>
        internal readonly object userGroupsPermissionsLock = new object();
        internal readonly object modulePermissionsLock = new object();
        internal readonly object columnPermissionsLock = new object();

        internal readonly Dictionary<string, Dictionary<ModulePermission, ModulePermissionRule>> modulePermissionsCache = new Dictionary<string, Dictionary<ModulePermission, ModulePermissionRule>>();
        internal readonly Dictionary<string, Dictionary<string, ColumnPermissionType>> columnPermissionsCache = new Dictionary<string, Dictionary<string, ColumnPermissionType>>();
        internal readonly Dictionary<string, Dictionary<string, ColumnMandatoryType>> columnMandatoryCache = new Dictionary<string, Dictionary<string, ColumnMandatoryType>>();
        internal readonly Dictionary<string, int> rowCountRestrictionsCache = new Dictionary<string, int>();
        internal readonly Dictionary<string, SpecialFieldsCount> specialFieldsCountCache = new Dictionary<string, SpecialFieldsCount>();

        private readonly Guid userGuid;

        public Guid UserGuid { get { return this.userGuid; } }

        internal readonly UserLicenseHelper userLicenseHelper;
        internal List<string> inheritedPermissionModules;

        internal ItemVersion userItem;
        internal Dictionary<Guid, string> userGroupsCache;
        internal IEnumerable<DbQueryParameter> userGroupGuidsQueryParameters;
        internal string userGroupGuidsQuery;
        internal bool? isInAdminGroup;

        /// <summary>
        /// All four timestamps start at construction time from the local clock. Three hold ticks as
        /// long values, and userGroupsLastCheck holds a DateTime.
        /// </summary>
        internal DateTime userGroupsLastCheck = DateTime.Now;
        internal long modulePermissionsLastUpdate = DateTime.Now.Ticks;
        internal long columnPermissionsLastUpdate = DateTime.Now.Ticks;
        internal long userGroupsLastUpdate = DateTime.Now.Ticks;

        internal DataTable columnPermissions;

        public PermissionsManagerCache(Guid userGuid, UserLicenseHelper userLicenseHelper)
        {
            if (userLicenseHelper == null)
            {
                throw new ArgumentNullException("userLicenseHelper");
            }

            this.userGuid = userGuid;
            this.userLicenseHelper = userLicenseHelper;
        }

        /// <summary>
        /// True when the cache was built for a user guid other than the one given.
        /// </summary>
        public bool MissmatchesUser(Guid userGuid)
        {
            return UserGuid != userGuid;
        }
    }
}
