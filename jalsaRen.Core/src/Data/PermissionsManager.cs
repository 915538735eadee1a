/*
 * Decides what the current user may see and do: per-module rules for view, edit, create, delete,
 * export and history, per-column access and mandatory types, row-count limits, and SQL WHERE
 * fragments that keep queries to items the user owns, is related to, reaches through a group, or
 * reaches through a parent record. Every answer is read from a PermissionsManagerCache. That cache
 * is either one static instance shared by managers built with the static cache, or a private one
 * per manager. Each cache area loads lazily from the item store under its own lock. For the shared
 * cache, an area is cleared when ApplicationSettings reports a newer change time. Module rules are
 * merged over the user's groups, so loading them first resolves the user item and its group
 * membership.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using jalsaRen.Core.Data.Permissions;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Licence.Enumerations;
using ModulePermission = jalsaRen.Core.Data.Permissions.ModulePermission;

namespace jalsaRen.Core.Data
{
    /// <summary>
    /// Inherits MarshalByRefObject, so it can be used across application-domain boundaries by
    /// reference. Managers that share the static cache see each other's loaded data and each
    /// other's purges.
    /// </summary>
    public class PermissionsManager : MarshalByRefObject, ICacheable
    {
        #region Public Constants

        /// <summary>
        /// Display name given to the synthetic group that GetUserGroups adds when the user is
        /// related to no group.
        /// </summary>
        public const string SYSTEM_GROUP_NAME = "System";

        #endregion

        #region Static Fields

        /// <summary>
        /// Process-wide cache shared by every manager built with useStaticCache set. It is created
        /// once, for the user of the first such call. The Check*Cache methods compare an instance's
        /// cache with this field to decide whether change-time invalidation applies.
        /// </summary>
        private static PermissionsManagerCache _permissionsCache;

        /// <summary>
        /// Guards only the one-time creation of the shared static cache. Cache contents use the
        /// per-area locks held inside PermissionsManagerCache.
        /// </summary>
        private static readonly object _syncLock = new object();

        #endregion

        #region Public Static Fields

        /// <summary>
        /// Guid of System User Group.
        /// </summary>
        public static readonly Guid SYSTEM_GROUP_GUID = new Guid("ae01d3bc-fa32-4334-8000-a2257e108cd1");

        /// <summary>
        /// Types of item supported for inheritance in Access Control.
        /// </summary>
        public static readonly string[] ITEM_TYPES_FOR_INHERITANCE = new[]
                                                                     {
                                                                         Constants.Tables.Companies,
                                                                         Constants.Tables.Contacts,
                                                                         Constants.Tables.Leads,
                                                                         Constants.Tables.Projects
                                                                     };

        #endregion

        #region Static Methods

        /// <summary>
        /// Turns a stored byte into a ColumnPermissionType. A byte that matches no member yields
        /// None instead of an out-of-range enum value.
        /// </summary>
        public static ColumnPermissionType GetColumnPermissionType(byte type)
        {
            return
                Enum.IsDefined(typeof(ColumnPermissionType), (int)type) ?
                (ColumnPermissionType)type : ColumnPermissionType.None;
        }

        /// <summary>
        /// Same mapping as GetColumnPermissionType for the Mandatory column: an undefined byte
        /// becomes ColumnMandatoryType.None.
        /// </summary>
        public static ColumnMandatoryType GetColumnMandatoryType(byte type)
        {
            return
                Enum.IsDefined(typeof(ColumnMandatoryType), (int)type) ?
                (ColumnMandatoryType)type : ColumnMandatoryType.None;
        }

        /// <summary>
        /// Inverse of GetColumnPermissionType. It only narrows the enum to a byte, so it assumes
        /// every member's value fits in 0–255.
        /// </summary>
        public static byte GetColumnPermissionTypeDbByte(ColumnPermissionType columnPermissionType)
        {
            return (byte)columnPermissionType;
        }

        public static byte GetColumnMandatoryTypeDbByte(ColumnMandatoryType columnMandatoryType)
        {
            return (byte)columnMandatoryType;
        }

        /// <summary>
        /// Export and History default to mprAll and are narrowed by group rows, while every other
        /// permission defaults to mprNone and is widened. CacheModulePermissions uses this same
        /// split when it merges rows from several groups.
        /// </summary>
        public static ModulePermissionRule GetDefaultRule(ModulePermission modulePermission)
        {
            return
                _restrictiveLogicPermissions.Contains(modulePermission) ?
                ModulePermissionRule.mprAll : ModulePermissionRule.mprNone;
        }

        #endregion

        /// <summary>
        /// Built in the constructor with this manager, and consulted by CanCreateItemsInModule for
        /// the add-relations setting.
        /// </summary>
        private readonly GlobalSettingsManager globalSettingsManager;
        private readonly IItemStore itemStore;
        private readonly PermissionsManagerCache permissionsCache;
        /// <summary>
        /// GUID handed in at construction. GetUserItem looks the user up by it; the UserGuid
        /// property instead returns the GUID of the loaded user item.
        /// </summary>
        private readonly Guid userGuid;
        /// <summary>
        /// Permissions merged by taking the smallest rule across groups instead of the largest; see
        /// GetDefaultRule and CacheModulePermissions.
        /// </summary>
        private static readonly ModulePermission[] _restrictiveLogicPermissions = new[]
                                                                                  {
                                                                                      ModulePermission.mpExport,
                                                                                      ModulePermission.mpHistory
                                                                                  };

        private const int CHANGE_CHECK_DURATION = 30;

        /// <summary>
        /// Private so that callers go through the Create overloads, which decide whether the static
        /// cache or a fresh one is used.
        /// </summary>
        private PermissionsManager(IItemStore itemStore, Guid userGuid, PermissionsManagerCache permissionsCache)
        {
            if (itemStore == null)
            {
                throw new ArgumentNullException("itemStore");
            }

            if (permissionsCache == null)
            {
                throw new ArgumentNullException("permissionsCache");
            }

            this.itemStore = itemStore;
            this.userGuid = userGuid;
            this.permissionsCache = permissionsCache;
            // The settings manager receives this half-built instance, so it must not depend on the
            // user check that follows.
            this.globalSettingsManager = new GlobalSettingsManager(itemStore, this);

            // A cache is tied to one user. When the cache's MissmatchesUser reports that the given
            // GUID differs from its own user, the constructor throws instead of mixing two users'
            // permissions.
            if (permissionsCache.MissmatchesUser(userGuid))
            {
                throw new ArgumentException(string.Format("The passed cache corresponds to user with GUID '{0}', but GUID '{1}' has been passed", permissionsCache.UserGuid, userGuid), "permissionsCache");
            }
        }

        /// <summary>
        /// Entry point that uses the shared static cache. The store's UserLicenseHelper goes into
        /// the cache only if that cache is created by this call.
        /// </summary>
        public static PermissionsManager Create(IUserLicenseLocalItemStore itemStore)
        {
            if (itemStore == null)
            {
                throw new ArgumentNullException("itemStore");
            }

            return Create(itemStore, true, itemStore.UserLicenseHelper);
        }

        /// <summary>
        /// Builds a manager with its own new cache. Such an instance is never invalidated by
        /// ApplicationSettings change times and lives only as long as the manager.
        /// </summary>
        public static PermissionsManager CreateNonCachedInstanceForItemStoreUserGuid(IUserLicenseItemStore itemStore)
        {
            return Create(itemStore, false, itemStore.UserLicenseHelper);
        }

        /// <summary>
        /// Shared factory for the two public variants. useStaticCache picks between the
        /// process-wide cache and a new private one.
        /// </summary>
        private static PermissionsManager Create(IUserLicenseItemStore itemStore, bool useStaticCache, jalsaRen.Core.Licence.UserLicenseHelper userLicenseHelper)
        {
            if (itemStore == null)
            {
                throw new ArgumentNullException("itemStore");
            }

            if (useStaticCache)
            {
                // Fast path: once the static cache exists it is reused without locking. The
                // constructor then rejects a store whose user differs from the cache's user.
                if (_permissionsCache != null)
                {
                    return new PermissionsManager(itemStore, itemStore.UserGuid, _permissionsCache);
                }
                else
                {
                    lock (_syncLock)
                    {
                        // Double-checked creation. Another thread may have created the cache while
                        // this one waited for _syncLock, so it is tested again before it is built.
                        if (_permissionsCache == null)
                        {
                            _permissionsCache = new PermissionsManagerCache(itemStore.UserGuid, userLicenseHelper);
                        }

                        return new PermissionsManager(itemStore, itemStore.UserGuid, _permissionsCache);
                    }
                }
            }
            else
            {
                // The private cache is made for this store's user, so the constructor's user check
                // always passes here.
                return new PermissionsManager(itemStore, itemStore.UserGuid, new PermissionsManagerCache(itemStore.UserGuid, userLicenseHelper));
            }
        }

        /// <summary>
        /// Lets callers supply their own cache. The constructor still rejects nulls and a cache
        /// that belongs to another user.
        /// </summary>
        public static PermissionsManager Create(IItemStore itemStore, Guid userGuid, PermissionsManagerCache permissionsCache)
        {
            return new PermissionsManager(itemStore, userGuid, permissionsCache);
        }

        #region Public Static Methods


        /// <summary>
        /// Parses the exact, case-sensitive strings stored in the ModulePermissions table. For
        /// example, "OWN" gives mprOwn, while "own" or an empty string throws
        /// InvalidOperationException.
        /// </summary>
        public static ModulePermissionRule GetModulePermissionRule(String value)
        {
            if (value == "ALL")
            {
                return ModulePermissionRule.mprAll;
            }
            if (value == "GROUP")
            {
                return ModulePermissionRule.mprGroup;
            }
            if (value == "INHERITED")
            {
                return ModulePermissionRule.mprInherited;
            }
            if (value == "NONE")
            {
                return ModulePermissionRule.mprNone;
            }
            if (value == "OWN")
            {
                return ModulePermissionRule.mprOwn;
            }
            if (value == "RELATED")
            {
                return ModulePermissionRule.mprRelated;
            }
            throw new InvalidOperationException("Unable to convert '" + value + "' to ModulePermissionRule");
        }

        /// <summary>
        /// Inverse of GetModulePermissionRule(string). A value outside the six named rules throws
        /// instead of writing an unknown string.
        /// </summary>
        public static String GetModulePermissionRuleDbString(ModulePermissionRule value)
        {
            switch (value)
            {
                case ModulePermissionRule.mprAll:
                    return "ALL";

                case ModulePermissionRule.mprGroup:
                    return "GROUP";

                case ModulePermissionRule.mprInherited:
                    return "INHERITED";

                case ModulePermissionRule.mprNone:
                    return "NONE";

                case ModulePermissionRule.mprOwn:
                    return "OWN";

                case ModulePermissionRule.mprRelated:
                    return "RELATED";

                default:
                    throw new InvalidOperationException(string.Format("Unable to convert ModulePermissionRule.'{0}' to string.", value));
            }
        }
        #endregion Public Static Methods

        /// <summary>
        /// Lazily lists the folders whose view rule is mprInherited. The list is rebuilt after
        /// PurgeCache sets it to null.
        /// </summary>
        public List<string> InheritedPermissionModules
        {
            get
            {
                // Both locks are taken in the same order GetModulePermissionRule uses, since
                // loading module rules can reach userGroupsPermissionsLock through
                // GetUserGroupGuidsQuery. C# locks are re-entrant, so the nested calls do not
                // block this thread.
                lock (permissionsCache.modulePermissionsLock)
                lock (permissionsCache.userGroupsPermissionsLock)
                {
                    if (permissionsCache.inheritedPermissionModules == null)
                    {
                        CacheInheritedPermissionModules();
                    }

                    return permissionsCache.inheritedPermissionModules;
                }
            }
        }

        /// <summary>
        /// Creation needs the module to be accessible (active, licensed, viewable) and a Create
        /// rule other than mprNone.
        /// </summary>
        public bool CanCreateItemsInModule(string folderName)
        {
            if (!IsModuleAccessible(folderName))
            {
                return false;
            }

            if (RequestModulePermissionRule(ModulePermission.mpCreate, folderName) == ModulePermissionRule.mprNone)
            {
                return false;
            }

            // If the global setting is Disallow, an Edit rule other than mprNone is also required.
            // Any other setting allows creation without Edit.
            return (globalSettingsManager.AllowAddRelationsToNonEditableItems != Enums.AddRelationsToNonEditableItemsTypes.Disallow) || (RequestModulePermissionRule(ModulePermission.mpEdit, folderName) != ModulePermissionRule.mprNone);
        }

        /// <summary>
        /// Convenience overload that drops the reason text.
        /// </summary>
        public bool IsModuleAccessible(string folderName, bool suppressLicenseRestrictionsCheck = false)
        {
            string reason;
            return IsModuleAccessible(folderName, out reason, suppressLicenseRestrictionsCheck);
        }


        /// <summary>
        /// Checks run from cheapest to most costly, and the first failure sets reason. An unknown
        /// folderName throws from IsObjectTypeActive instead of returning false.
        /// </summary>
        public bool IsModuleAccessible(string folderName, out string reason, bool suppressLicenseRestrictionsCheck = false)
        {
            if (!IsObjectTypeActive(folderName))
            {
                reason = "ObjectType not active";
                return false;
            }

            Licence.Restrictions.LicenseRestriction restriction;
            // suppressLicenseRestrictionsCheck skips only the licence test. An inactive object
            // type or a view rule of mprNone still makes the module inaccessible.
            if (!suppressLicenseRestrictionsCheck && permissionsCache.userLicenseHelper.IsModuleRestrictedByLoadedLicense(folderName, out restriction))
            {
                reason = "Restricted by License";
                return false;
            }

            // Only the module-level view rule is checked here. A rule such as mprOwn counts as
            // accessible even if the user owns no item.
            if (RequestModulePermissionRule(ModulePermission.mpView, folderName) == ModulePermissionRule.mprNone)
            {
                reason = "Permission is None";
                return false;
            }

            reason = null;
            return true;
        }

        public bool IsFunctionalityRestrictedByLoadedLicense(Functionality functionality)
        {
            return permissionsCache.userLicenseHelper.IsFunctionalityRestrictedByLoadedLicense(functionality);
        }

        /// <summary>
        /// Wraps the item GUID and folder in a PermissionItem so the IPermissionItem overload can
        /// evaluate it.
        /// </summary>
        public bool RequestModulePermission(ModulePermission permission, ILocalItemStore itemStore, Guid itemGuid, string folderName)
        {
            return RequestModulePermission(permission, new PermissionItem(itemStore, itemGuid, folderName));
        }

        public bool RequestModulePermission(ModulePermission permission, ILocalItemStore itemStore, ItemIdentificator itemIdentificator)
        {
            return RequestModulePermission(permission, new PermissionItem(itemStore, itemIdentificator));
        }

        /// <summary>
        /// Returns true (if status is not mprNone) and set the rule parameter to specify rule. Or false.
        /// </summary>
        /// <param name="permission">Permission enumeration. Contains mpView, mpCreate etc.</param>
        /// <param name="item">Item whose permission is requested</param>
        public bool RequestModulePermission(ModulePermission permission, IPermissionItem item)
        {
            // Creation is decided per module, not per item, so mpCreate is rejected here and must
            // go through CanCreateItemsInModule.
            if (permission == ModulePermission.mpCreate)
            {
                throw new ArgumentException("Use CanCreateItemsInModule method for mpCreate instead", "permission");
            }

            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            // Resolves the user's merged rule for this folder. An unknown folder throws
            // ArgumentException from GetModulePermissionRule.
            ModulePermissionRule rule = GetModulePermissionRule(permission, item.FolderName);
            bool status = false;

            // Deleting a relation is judged through the two items it links, not through the
            // relation item's own owner.
            if (permission == ModulePermission.mpDelete && item.IsRelation)
            {
                status = CanRemoveRelation(rule, item.GetRelationInfo());
            }
            else
            {
                switch (rule)
                {
                    case ModulePermissionRule.mprNone:
                        break;

                    // The inherited test counts rows matching this item's ID and the inherited
                    // filter. It appends further parameters to the list, so one list travels with
                    // the query.
                    case ModulePermissionRule.mprInherited:
                        StringBuilder filterInherited = new StringBuilder();
                        filterInherited.AppendFormat("[{0}].ItemID = @ItemGUID AND ", item.FolderName);

                        List<DbQueryParameter> parametersInherited = new List<DbQueryParameter>();
                        parametersInherited.Add(new DbQueryParameter("@ItemGUID", item.ItemGuid));
                        filterInherited.Append(GetInheritedPermissionFilter(item.FolderName, true, "GIPF", parametersInherited));

                        // A count above zero means a visible parent grants access. Otherwise the
                        // item still gets the related and own checks through the goto.
                        if (itemStore.CountItems(filterInherited.ToString(), item.FolderName, parametersInherited) > 0)
                        {
                            status = true;
                            break;
                        }
                        // Inherited falls through to the related and own tests but never to the
                        // group test.
                        goto case ModulePermissionRule.mprRelated;
                    // Group access is checked first, then related, then own. Each of these is a
                    // broader rule that includes the narrower ones below it in the chain.
                    case ModulePermissionRule.mprGroup:
                        StringBuilder filter = new StringBuilder();
                        filter.Append("ItemID = @ItemGUID AND ");

                        List<DbQueryParameter> parameters = new List<DbQueryParameter>();
                        parameters.Add(new DbQueryParameter("@ItemGUID", item.ItemGuid));
                        filter.Append(GetGroupItemPermissionFilter(item.FolderName, parameters));

                        if (itemStore.CountItems(filter.ToString(), item.FolderName, parameters) > 0)
                        {
                            status = true;
                            break;
                        }
                        // C# does not allow implicit fall-through, so goto case chains the group,
                        // related and own tests.
                        goto case ModulePermissionRule.mprRelated;
                    // Grants access when a live relation links the current user's item (ItemGUID1)
                    // to this item (ItemGUID2).
                    case ModulePermissionRule.mprRelated:
                        StringBuilder relatedFilter = new StringBuilder();
                        relatedFilter.Append("ItemID = @ItemGUID AND ");

                        List<DbQueryParameter> parametersList = new List<DbQueryParameter>();
                        parametersList.Add(new DbQueryParameter("@ItemGUID", item.ItemGuid));
                        relatedFilter.Append(GetRelatedItemsPermissionFilter(item.FolderName, "GRIPF", parametersList));

                        if (itemStore.CountItems(relatedFilter.ToString(), item.FolderName, parametersList) > 0)
                        {
                            status = true;
                            break;
                        }
                        // When no relation links the user to the item, ownership is the last test.
                        goto case ModulePermissionRule.mprOwn;
                    // Ownership compares the item's owner with the loaded user item's GUID, so it
                    // can trigger the user lookup.
                    case ModulePermissionRule.mprOwn:
                        Guid ownerGuid = item.OwnerGuid;

                        // An empty owner GUID makes the item invalid data, and the method throws
                        // rather than denying access quietly.
                        if (ownerGuid == Guid.Empty)
                        {
                            throw new InvalidOperationException(string.Format("Zero guid is not a valid owner identifier for the item '{0}'.", item.ItemGuid));
                        }

                        status = ownerGuid.Equals(UserGuid);
                        break;

                    // mprAll grants without any database query.
                    case ModulePermissionRule.mprAll:
                        status = true;
                        break;
                }
            }

            return status;
        }

        /// <summary>
        /// Public wrapper that also rejects an empty folder name before the lookup validates it
        /// against FOLDER_NAME_COLLECTION.
        /// </summary>
        public ModulePermissionRule RequestModulePermissionRule(ModulePermission permission, string folderName)
        {
            if (string.IsNullOrEmpty(folderName))
            {
                throw new ArgumentNullException("folderName");
            }

            return GetModulePermissionRule(permission, folderName);
        }

        /// <summary>
        /// Looks up the effective access type for a column, loading that folder's column data once.
        /// </summary>
        public ColumnPermissionType RequestColumnPermission(string folderName, string columnName)
        {
            // PrevStateEn has no entries of its own and is judged by the StateEn column's
            // permission.
            if (columnName == "PrevStateEn")
            {
                columnName = "StateEn";
            }

            // Clears stale shared data first, so that ContainsKey below reflects the current
            // change time.
            CheckColumnPermissionsCache();
            if (!permissionsCache.columnPermissionsCache.ContainsKey(folderName))
            {
                CacheColumnPermissions(folderName);
            }

            ColumnPermissionType result;
            if (permissionsCache.columnPermissionsCache[folderName].TryGetValue(columnName, out result))
            {
                return result;
            }

            // A column with no permission rows is fully accessible by default.
            return ColumnPermissionType.All;
        }

        /// <summary>
        /// Does not apply the PrevStateEn aliasing that RequestColumnPermission uses, so
        /// PrevStateEn is looked up under its own name.
        /// </summary>
        public ColumnMandatoryType RequestColumnMandatoryType(string folderName, string columnName)
        {
            CheckColumnPermissionsCache();
            if (!permissionsCache.columnMandatoryCache.ContainsKey(folderName))
            {
                CacheColumnPermissions(folderName);
            }

            ColumnMandatoryType result;
            if (permissionsCache.columnMandatoryCache[folderName].TryGetValue(columnName, out result))
            {
                return result;
            }

            // A column with no rows is treated as not mandatory.
            return ColumnMandatoryType.None;
        }

        /// <summary>
        /// Lists the columns of a folder whose merged mandatory type equals the one asked for. An
        /// empty array means none match.
        /// </summary>
        public string[] GetColumnNamesOfMandatoryType(string folderName, ColumnMandatoryType columnMandatoryType)
        {
            if (string.IsNullOrEmpty(folderName))
            {
                throw new ArgumentNullException("folderName");
            }

            CheckColumnPermissionsCache();
            if (!permissionsCache.columnMandatoryCache.ContainsKey(folderName))
            {
                CacheColumnPermissions(folderName);
            }

            // The order of the returned names follows the enumeration order of the cached
            // dictionary.
            return permissionsCache.columnMandatoryCache[folderName].Where(x => x.Value == columnMandatoryType).Select(x => x.Key).ToArray();
        }

        #region Private Methods

        /// <summary>
        /// Rejects folder names that are not known object types. It then reads the object type's
        /// Active flag from the store.
        /// </summary>
        private bool IsObjectTypeActive(string folderName)
        {
            if (!ObjectTypeItem.FOLDER_NAME_COLLECTION.Contains(folderName))
            {
                throw new ArgumentException("'" + folderName + "' is not valid FolderName", folderName);
            }

            return ObjectTypeItem.GetObjectTypeItem(itemStore, folderName).Active;
        }

        /// <summary>
        /// Decides whether a relation may be removed from the rule on the relation's own folder and
        /// the two items it joins.
        /// </summary>
        private bool CanRemoveRelation(ModulePermissionRule rule, RelationInfo relation)
        {
            Guid guid1 = relation.ItemGuid1;
            Guid guid2 = relation.ItemGuid2;
            // Convert.ToByte throws OverflowException for type IDs outside 0–255.
            byte objectTypeId1 = Convert.ToByte(relation.ObjectTypeId1);
            byte objectTypeId2 = Convert.ToByte(relation.ObjectTypeId2);
            
            string objectTypeName1 = ObjectTypeItem.ObjectTypeName(itemStore, objectTypeId1);
            string objectTypeName2 = ObjectTypeItem.ObjectTypeName(itemStore, objectTypeId2);

            // Only mprOwn looks at the linked items. mprGroup, mprRelated and mprInherited fall to
            // the default case and deny removal.
            switch (rule)
            {
                case ModulePermissionRule.mprNone:
                    return false;
                case ModulePermissionRule.mprOwn:
                    // Under mprOwn, the user may remove the relation if they may delete either
                    // end. The second item is loaded only when the first is refused.
                    if (!RequestModulePermission(ModulePermission.mpDelete, (IPermissionItem)itemStore.LoadItem(guid1, objectTypeName1)))
                    {
                        return RequestModulePermission(ModulePermission.mpDelete, (IPermissionItem)itemStore.LoadItem(guid2, objectTypeName2));
                    }
                    return true;
                case ModulePermissionRule.mprAll:
                    return true;
                // Rules other than None, Own and All end up here.
                default:
                    return false;
            }
        }

        /// <summary>
        /// Builds a SELECT of item IDs from itemTable that are ItemGUID1 of a live relation whose
        /// ItemGUID2 is a row of parentTable that the user may view.
        /// </summary>
        private string PrepareInheritedPermissionQuery(string parentTable, string itemTable, bool allowRecursion, string queryParameterNamePrefix, List<DbQueryParameter> queryParameters)
        {
            StringBuilder query = new StringBuilder();

            // Placeholders {0} and {1} are the item table and the parent table. The inner join
            // names the parent table directly, so the parent filter appended below can refer to
            // its columns.
            query.AppendFormat(
                  "\r\n                " +
                  "SELECT\r\n                    " +
                      "t.ItemID\r\n                " +
                  "FROM\r\n                    " +
                      "{0} t INNER JOIN\r\n                    " +
                      "Relations r1 ON r1.ItemGUID1 = t.ItemID INNER JOIN\r\n                    " +
                      "{1} on r1.itemguid2 = {1}.ItemID\r\n                " +
                  "WHERE\r\n                    " +
                      "r1.ItemState <> {2} AND (", itemTable, parentTable, 3);
            // The prefix is extended with _GPIPQ, so parameter names added by the parent filter
            // stay unique within one statement.
            query.Append(GetParentInheritedPermissionQuery(parentTable, allowRecursion, queryParameterNamePrefix + "_GPIPQ", queryParameters));
            query.Append(")");

            return query.ToString();
        }

        /// <summary>
        /// Checks specified table for ItemGUID (in Guid format) of current logged user in defined columns. Tries to avoid module crossing.
        /// </summary>
        /// <param name="parentTable">Name of table with ItemGUID</param>
        /// <returns>SQL part for generating where statement</returns>
        private string GetParentInheritedPermissionQuery(string parentTable, bool allowRecursion, string queryParameterNamePrefix, List<DbQueryParameter> queryParameters)
        {
            StringBuilder filter = new StringBuilder();

            // The parent's view rule decides the fragment. None and All become the constant
            // conditions 1=0 and 1=1, so they need no parameters.
            switch (GetModulePermissionRule(ModulePermission.mpView, parentTable))
            {
                case ModulePermissionRule.mprNone:
                    //no custom records;
                    return "1=0";

                case ModulePermissionRule.mprAll:
                    //all records;
                    return "1=1";

                case ModulePermissionRule.mprInherited:
                    //nahoru dokud nenajde, co lze nebo nenarazí na mprNone;
                    if (allowRecursion)
                    {
                        // The nested call passes allowRecursion false. Inheritance therefore
                        // climbs at most one more parent level instead of recursing without a
                        // limit.
                        filter.Append(GetInheritedPermissionFilter(parentTable, false, queryParameterNamePrefix + "_GIPF", queryParameters));

                        filter.Append(" OR ");
                    }
                    goto case ModulePermissionRule.mprRelated;

                // Group access on the parent is joined by OR with the related and own tests
                // through the goto chain.
                case ModulePermissionRule.mprGroup:
                    filter.Append(GetGroupItemPermissionFilter(parentTable, queryParameters));
                    filter.Append(" OR ");
                    goto case ModulePermissionRule.mprRelated;

                // Each case leaves a trailing OR that the next case completes, and the chain
                // always ends in the own filter.
                case ModulePermissionRule.mprRelated:
                    filter.Append(GetRelatedItemsPermissionFilter(parentTable, queryParameterNamePrefix + "_GRIPF", queryParameters));
                    filter.Append(" OR ");
                    goto case ModulePermissionRule.mprOwn;

                // For example, a parent rule of mprRelated yields "(related subquery) OR
                // parent.OwnerGUID = @prefix_GOIPF_OwnerItemGUID".
                case ModulePermissionRule.mprOwn:
                    //only custom records, created by him;
                    filter.Append(GetOwnItemsPermissionFilter(parentTable, queryParameterNamePrefix + "_GOIPF", queryParameters));

                    break;
            }

            return filter.ToString();
        }

        /// <summary>
        /// Produces "[table].ItemID IN ( … )" over a UNION ALL of one inherited-permission query
        /// per inheritable parent type.
        /// </summary>
        private string GetInheritedPermissionFilter(string table, bool allowRecursion, string queryParameterNamePrefix, List<DbQueryParameter> queryParameters)
        {
            StringBuilder filter = new StringBuilder();
            filter.AppendFormat("[{0}].ItemID IN ( ", table);

            // The iteration index keeps each branch's parameter names apart. With prefix "GIPF",
            // branch 0 uses "GIPF_PIPQ0", and its related filter becomes
            // "@GIPF_PIPQ0_GPIPQ_GRIPF_RelatedUserItemGUID".
            ushort iteration = 0;

            foreach (string itemType in ITEM_TYPES_FOR_INHERITANCE)
            {
                if (iteration != 0)
                {
                    // UNION ALL goes between branches only, never before the first, so the IN list
                    // stays valid SQL.
                    filter.AppendLine("UNION ALL");
                }

                filter.AppendLine(
                    PrepareInheritedPermissionQuery(itemType, table, allowRecursion, queryParameterNamePrefix + "_PIPQ" + iteration, queryParameters));
                iteration++;
            }

            filter.Append(")");

            return filter.ToString();
        }

        /// <summary>
        /// Returns a condition that is true when any of the user's groups is linked to the row by a
        /// live relation of type 2. The group GUIDs are passed as parameters.
        /// </summary>
        private string GetGroupItemPermissionFilter(string table, List<DbQueryParameter> queryParameters)
        {
            IEnumerable<DbQueryParameter> usedQueryParameters;

            string userGroupsQuery = GetUserGroupGuidsQuery(out usedQueryParameters);

            if (!usedQueryParameters.IsEmpty())
            {
                // The group parameters have fixed names. They are added only if Contains reports
                // them absent, since the group filter can appear several times in one query.
                queryParameters.AddRange(usedQueryParameters.Where(x => !queryParameters.Contains(x)));
            }

            // Placeholder {0} is the table and {1} is the item-state value. The table is written
            // in brackets here, unlike in the related and own filters.
            return string.Format(@"((SELECT COUNT(*) FROM Relations 
                WHERE ((Relations.ItemGUID1 IN (" + userGroupsQuery + @") AND Relations.ItemGUID2 = [{0}].ItemID AND Relations.RelationTypeID = 2 AND Relations.ItemState <> {1}))) > 0)",
                              table, 3);
        }

        /// <summary>
        /// Adds one parameter holding the user's GUID and returns a subquery that is true when a
        /// live relation goes from the user's item to the row.
        /// </summary>
        private string GetRelatedItemsPermissionFilter(string table, string queryParameterNamePrefix, List<DbQueryParameter> queryParameters)
        {
            string queryParameterName = string.Format("@{0}_RelatedUserItemGUID", queryParameterNamePrefix);
            queryParameters.Add(new DbQueryParameter(queryParameterName, UserGuid));

            return string.Format(@"((SELECT COUNT(*) FROM Relations WHERE ((Relations.ItemGUID1 = {1} AND Relations.ItemGUID2 = {0}.ItemID AND Relations.ItemState <> {2}))) > 0)",
                table, queryParameterName, 3);
        }

        /// <summary>
        /// Adds the user's GUID as a parameter and compares it with the table's OwnerGUID column.
        /// The parameter name comes from the prefix, so it does not collide with other fragments.
        /// </summary>
        private string GetOwnItemsPermissionFilter(string table, string queryParameterNamePrefix, List<DbQueryParameter> queryParameters)
        {
            string queryParameterName = string.Format("@{0}_OwnerItemGUID", queryParameterNamePrefix);
            queryParameters.Add(new DbQueryParameter(queryParameterName, UserGuid));

            return string.Format(@"{0}.OwnerGUID = {1}", table, queryParameterName);
        }

        /// <summary>
        /// Groups the current user belongs to, keyed by group GUID with the FileAs name as the
        /// value.
        /// </summary>
        public Dictionary<Guid, string> UserGroups
        {
            get
            {
                bool isInAdminGroup;
                return GetUserGroups(out isInAdminGroup);
            }
        }

        #region User Groups

        /// <summary>
        /// Loads the user's groups and admin flag once per cache and returns them. Both values are
        /// cached together, and a missing one forces a full reload.
        /// </summary>
        private Dictionary<Guid, string> GetUserGroups(out bool isInAdminGroup)
        {
            CheckUserGroupsCache();

            Dictionary<Guid, string> userGroupsCache = permissionsCache.userGroupsCache;
            bool? isInAdminGroupCache = permissionsCache.isInAdminGroup;

            // Lock-free fast path, taken only when both cached values are present.
            if (userGroupsCache != null && isInAdminGroupCache.HasValue)
            {
                isInAdminGroup = isInAdminGroupCache.Value;
                return userGroupsCache;
            }

            // Re-checked under the lock because another thread may have filled the cache
            // meanwhile.
            lock (permissionsCache.userGroupsPermissionsLock)
            {
                if (permissionsCache.userGroupsCache == null || !permissionsCache.isInAdminGroup.HasValue)
                {
                    permissionsCache.isInAdminGroup = null;
                    permissionsCache.userGroupsCache = null;

                    // With no user item, the user is given an empty group set and is not an admin.
                    if (UserItem == null)
                    {
                        permissionsCache.userGroupsCache = new Dictionary<Guid, string>(0);
                        permissionsCache.isInAdminGroup = false;
                        isInAdminGroup = permissionsCache.isInAdminGroup.Value;
                        return permissionsCache.userGroupsCache;
                    }

                    var dic = new Dictionary<Guid, string>();
                    var admin = false;
                    string guidColumnName = itemStore.GetPrimaryKeyColumnName();

                    // Groups come from relations of the user item to the Groups table. The
                    // relation name passed is "GROUP", and only the key, FileAs and IsAdmin
                    // columns are fetched.
                    DataSet groups = new RelationsManager(itemStore).GetRelatedItems(UserGuid, Constants.Tables.Groups, new[] { guidColumnName, "FileAs", "IsAdmin" }, "GROUP");

                    if (groups.DataSetHasData())
                    {
                        foreach (DataRow row in groups.Tables[0].Rows)
                        {
                            Guid guid = row.GetGuid(guidColumnName).Value;
                            String groupName = row.GetString("FileAs");

                            // A group reached through several relations is counted once. The user
                            // is an admin if any of their groups has IsAdmin set.
                            if (!dic.ContainsKey(guid))
                            {
                                dic.Add(guid, groupName);
                                var isAdmin = row.GetBoolean("IsAdmin", false);
                                if (isAdmin.Value)
                                {
                                    admin = true;
                                }
                            }
                        }
                    }
                    else
                    {
                        //Toto pridá Systémového používateľa do zoznamu skupín... 
                        // treba dáť pozor, lebo tým sa zmení aj počet skupín, resp. "vnútorný stav" celého PM.
                        dic.Add(SYSTEM_GROUP_GUID, SYSTEM_GROUP_NAME);
                    }

                    // The system-group fallback means this throws only if rows were returned but
                    // none could be added.
                    if (dic.IsEmpty())
                    {
                        throw new InvalidOperationException("User groups cannot be empty");
                    }

                    permissionsCache.isInAdminGroup = admin;
                    permissionsCache.userGroupsCache = dic;
                }

                isInAdminGroup = permissionsCache.isInAdminGroup.Value;
                return permissionsCache.userGroupsCache;
            }
        }

        /// <summary>
        /// Builds, once per cache, the comma-separated parameter list that is placed inside IN (…)
        /// clauses for the user's groups, together with the parameters it names.
        /// </summary>
        private string GetUserGroupGuidsQuery(out IEnumerable<DbQueryParameter> usedQueryParameters)
        {
            CheckUserGroupsCache();

            // The cached text and parameters are cleared together by CheckUserGroupsCache and
            // PurgeCache, so when the text is present its parameters are too.
            if (permissionsCache.userGroupGuidsQuery != null)
            {
                usedQueryParameters = permissionsCache.userGroupGuidsQueryParameters;
                return permissionsCache.userGroupGuidsQuery;
            }

            lock (permissionsCache.userGroupsPermissionsLock)
            {
                if (permissionsCache.userGroupGuidsQuery == null)
                {
                    StringBuilder userGroupGuids = new StringBuilder();

                    // The array is sized from the group count and filled by position, so each
                    // index matches the numbered parameter name.
                    DbQueryParameter[] queryParameters = new DbQueryParameter[this.UserGroups.Keys.Count];

                    int userGroupIndex = 0;
                    foreach (Guid userGroupGuid in this.UserGroups.Keys)
                    {
                        if (userGroupGuids.Length > 0)
                        {
                            userGroupGuids.Append(", ");
                        }

                        // For two groups this yields "@GetUserGroups_UserGroupGUID0,
                        // @GetUserGroups_UserGroupGUID1" with one parameter per group GUID.
                        string queryParameterName = "@GetUserGroupGuids_UserGroupGUID" + userGroupIndex++;

                        userGroupGuids.Append(queryParameterName);
                        queryParameters[userGroupIndex - 1] = new DbQueryParameter(queryParameterName, userGroupGuid);
                    }

                    // Guard for an empty group set, such as the empty dictionary GetUserGroups
                    // returns when there is no user item.
                    if (userGroupIndex == 0)
                    {
                        throw new InvalidOperationException("Cannot construct SQL command fraction for IN clause because the collection of user groups is empty. There shall always be at least system group.");
                    }

                    permissionsCache.userGroupGuidsQueryParameters = queryParameters;
                    permissionsCache.userGroupGuidsQuery = userGroupGuids.ToString();
                }

                usedQueryParameters = permissionsCache.userGroupGuidsQueryParameters;
                return permissionsCache.userGroupGuidsQuery;
            }
        }

        #endregion User Groups

        /// <summary>
        /// Lazily loads the user item once per cache. Neither PurgeCache nor CheckUserGroupsCache
        /// clears it.
        /// </summary>
        public ItemIdentificator UserItem
        {
            get
            {
                if (permissionsCache.userItem != null)
                {
                    return permissionsCache.userItem;
                }

                lock (permissionsCache.userGroupsPermissionsLock)
                {
                    if (permissionsCache.userItem == null)
                    {
                        permissionsCache.userItem = GetUserItem();
                    }

                    return permissionsCache.userItem;
                }
            }
        }

        /// <summary>
        /// Reads through UserItem, so the first use queries the store and throws if the user does
        /// not exist.
        /// </summary>
        public Guid UserGuid
        {
            get
            {
                return UserItem.ItemGuid;
            }
        }

        /// <summary>
        /// Looks the user up by primary key in the Users table.
        /// </summary>
        private ItemVersion GetUserItem()
        {
            string queryData = itemStore.GetPrimaryKeyColumnName() + " = @UserGuid";
            DbQueryParameter identifierParameter = new DbQueryParameter("@UserGuid", this.userGuid);

            // Passes the GUID as a parameter instead of writing it into the query text.
            ItemVersion[] userVersions = this.itemStore.SearchItemsIdentifiers(queryData, Constants.Tables.Users, identifierParameter.ConvertToArray(), null);

            if (userVersions == null || userVersions.Length == 0)
            {
                throw new InvalidOperationException(string.Format("User with Guid '{0}' not found in ItemStore", this.userGuid));
            }

            // When several versions match, the first one returned is used.
            return userVersions.First();
        }

        /// <summary>
        /// Returns the smallest positive row limit across the user's groups for this folder. Zero
        /// means no limit, and it is also returned for folders without module rows.
        /// </summary>
        public int GetRowCountRestriction(string folderName)
        {
            if (string.IsNullOrEmpty(folderName))
            {
                throw new ArgumentNullException("folderName");
            }

            // The lock keeps the restriction dictionary from being cleared or filled while it is
            // read.
            lock (permissionsCache.modulePermissionsLock)
            {
                CacheModulePermissions();
                int count;

                if (permissionsCache.rowCountRestrictionsCache.TryGetValue(folderName, out count))
                {
                    return count;
                }

                return 0;
            }
        }

        /// <summary>
        /// Counts a folder's editable system-group column settings by mandatory and type value. The
        /// counts are cached per folder until column permissions change.
        /// </summary>
        public void GetCustomMandatoryAndReadOnlyFieldsCount(IUserLicenseLocalItemStore itemStore, string folderName, out int importantFieldsCount, out int mandatoryFieldsCount, out int uniqueFieldsCount, out int readOnlyFieldsCount)
        {
            CheckColumnPermissionsCache();
            SpecialFieldsCount specialFieldsCount;
            // A cache hit skips the query. CheckColumnPermissionsCache above has already emptied
            // this cache if column permissions changed.
            if (permissionsCache.specialFieldsCountCache.TryGetValue(folderName, out specialFieldsCount))
            {
                importantFieldsCount = specialFieldsCount.ImportantFieldsCount;
                mandatoryFieldsCount = specialFieldsCount.MandatoryFieldsCount;
                uniqueFieldsCount = specialFieldsCount.UniqueFieldsCount;
                readOnlyFieldsCount = specialFieldsCount.ReadOnlyFieldsCount;
                return;
            }

            // Uses the itemStore parameter, not the field, both for the object-type lookup and for
            // the query below.
            byte objectTypeId = ObjectTypeItem.ObjectTypeId(itemStore, folderName);

            // Each SUM counts only rows whose setting can be edited. The numeric values and column
            // aliases are filled in by string.Format below.
            const string query = @"SELECT SUM(CASE WHEN ColumnPermissions.[Mandatory] = {0} AND ColumnPermissions.IsMandatoryEditable = 1 THEN 1 ELSE 0 END) {1},
	            SUM(CASE WHEN ColumnPermissions.[Mandatory] = {2} AND ColumnPermissions.IsMandatoryEditable = 1 THEN 1 ELSE 0 END) {3},
	            SUM(CASE WHEN ColumnPermissions.[Mandatory] = {4} AND ColumnPermissions.IsMandatoryEditable = 1 THEN 1 ELSE 0 END) {5},
	            SUM(CASE WHEN ColumnPermissions.[Type] = {6} AND ColumnPermissions.IsTypeEditable = 1 THEN 1 ELSE 0 END) {7}
            FROM ColumnPermissions
            WHERE ColumnPermissions.GroupGUID = @SystemGroupGUID
	            AND ColumnPermissions.ObjectTypeID = @ObjectTypeID";

            // Mandatory values 1, 2 and 3 and Type value 3 go into the CASE tests, each next to
            // the alias that names its sum.
            string queryBeautified = string.Format(query,
                1, "CustomMandatoryFieldsCount",
                2, "CustomOptionalFieldsCount",
                3, "CustomUniqueFieldsCount",
                3, "CustomReadonlyFieldsCount");

            DbQueryParameter[] queryParameters = new[]
                                                 {
                                                     new DbQueryParameter("@SystemGroupGUID", PermissionsManager.SYSTEM_GROUP_GUID),
                                                     new DbQueryParameter("@ObjectTypeID", objectTypeId)
                                                 };

            DataSet result = itemStore.SearchItemsIntoDataSet(queryBeautified, queryParameters);
            DataRow summary = result != null ? result.GetFirstRow() : null;

            if (summary != null)
            {
                // importantFieldsCount takes the sum aliased CustomOptionalFieldsCount. Any sum
                // that comes back null defaults to 0.
                importantFieldsCount = summary.GetInteger("CustomOptionalFieldsCount", 0).Value;
                mandatoryFieldsCount = summary.GetInteger("CustomMandatoryFieldsCount", 0).Value;
                uniqueFieldsCount = summary.GetInteger("CustomUniqueFieldsCount", 0).Value;
                readOnlyFieldsCount = summary.GetInteger("CustomReadonlyFieldsCount", 0).Value;
            }
            else
            {
                // With no result row, all four counts are zero, and that is cached as well.
                importantFieldsCount = mandatoryFieldsCount = uniqueFieldsCount = readOnlyFieldsCount = 0;
            }

            // Dictionary.Add throws if another caller stored this folder in between.
            permissionsCache.specialFieldsCountCache.Add(folderName, new SpecialFieldsCount(importantFieldsCount, mandatoryFieldsCount, uniqueFieldsCount, readOnlyFieldsCount));
        }

        /// <summary>
        /// Validates the folder name, makes sure the merged rules are loaded, and falls back to
        /// GetDefaultRule when the folder or the permission has no entry.
        /// </summary>
        private ModulePermissionRule GetModulePermissionRule(ModulePermission permission, string folderName)
        {
            if (!ObjectTypeItem.FOLDER_NAME_COLLECTION.Contains(folderName))
            {
                throw new ArgumentException("'" + folderName + "' is not valid folderName", folderName);
            }

            lock (permissionsCache.modulePermissionsLock)
            {
                CacheModulePermissions();

                // A folder with no ModulePermissions rows for any of the user's groups gets the
                // defaults: mprAll for Export and History, mprNone for the rest.
                if (!permissionsCache.modulePermissionsCache.ContainsKey(folderName))
                {
                    return GetDefaultRule(permission);
                }

                ModulePermissionRule result;
                if (permissionsCache.modulePermissionsCache[folderName].TryGetValue(permission, out result))
                {
                    return result;
                }

                return GetDefaultRule(permission);
            }
        }

        /// <summary>
        /// Merges the ModulePermissions rows of all the user's groups into one rule per permission
        /// and folder, and records each folder's row limit.
        /// </summary>
        private void CacheModulePermissions()
        {
            CheckModulePermissionsCache();

            // An empty cache means not loaded yet. It stays empty, and is queried again on every
            // call, when the database holds no rows.
            if (permissionsCache.modulePermissionsCache.IsEmpty())
            {
                lock (permissionsCache.modulePermissionsLock)
                {
                    // Tested again under the lock so that only one thread loads the data.
                    if (permissionsCache.modulePermissionsCache.IsEmpty())
                    {
                        Dictionary<string, DataRow[]> data = GetModulePermissions();

                        if (data.IsEmpty())
                        {
                            return; // it's valid if there are no permissions stored in the database
                        }

                        // Third test after the query, since the data load can take time.
                        if (permissionsCache.modulePermissionsCache.IsEmpty())
                        {
                            // cache rows restrictions
                            foreach (string folderName in data.Keys)
                            {
                                DataRow[] rows = data[folderName];

                                // Zero means unrestricted. Only positive limits are considered,
                                // and the smallest wins; for example, rows 0, 500 and 200 give
                                // 200.
                                int minimalRestriction = 0;

                                foreach (DataRow row in rows)
                                {
                                    int? restriction = row.GetInteger("RowsRestriction");

                                    if (!restriction.HasValue)
                                    {
                                        throw new Exception("No row restriction provided");
                                    }

                                    if (restriction.Value > 0)
                                    {
                                        if (minimalRestriction == 0 || minimalRestriction > restriction.Value)
                                        {
                                            minimalRestriction = restriction.Value;
                                        }
                                    }
                                }

                                // Add throws on a duplicate folder, so each folder must appear in
                                // exactly one group from GetModulePermissions.
                                permissionsCache.rowCountRestrictionsCache.Add(folderName, minimalRestriction);

                                Dictionary<ModulePermission, ModulePermissionRule> permissions = new Dictionary<ModulePermission, ModulePermissionRule>();

                                // Names that share a value (mpView and View) are taken once.
                                foreach (ModulePermission permission in Enum.GetValues(typeof(ModulePermission)).Cast<ModulePermission>().Distinct())
                                {
                                    // Starts from the default, so a restrictive permission can
                                    // only go down from mprAll and any other can only go up from
                                    // mprNone.
                                    ModulePermissionRule rule = GetDefaultRule(permission);

                                    foreach (DataRow row in rows)
                                    {
                                        // The column name for each permission comes from
                                        // GetModulePermissionStringRepresentation, and every row
                                        // must hold a value there.
                                        string ruleStr = row.GetString(GetModulePermissionStringRepresentation(permission));

                                        if (string.IsNullOrEmpty(ruleStr))
                                        {
                                            throw new Exception("Invalid permission");
                                        }

                                        ModulePermissionRule rowPermission = GetModulePermissionRule(ruleStr);

                                        // Export and History keep the rule with the smallest
                                        // underlying value across groups, and all others keep the
                                        // largest. With two groups, one group's restrictive
                                        // setting limits Export, while any group's broad setting
                                        // widens View.
                                        if (_restrictiveLogicPermissions.Contains(permission))
                                        {
                                            if (rowPermission < rule)
                                            {
                                                rule = rowPermission;
                                            }
                                        }
                                        else
                                        {
                                            if (rowPermission > rule)
                                            {
                                                rule = rowPermission;
                                            }
                                        }
                                    }

                                    permissions.Add(permission, rule);
                                }

                                permissionsCache.modulePermissionsCache.Add(folderName, permissions);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the per-column access type and mandatory type of one folder from the rows of the
        /// user's groups. Both dictionaries are stored under the folder name.
        /// </summary>
        private void CacheColumnPermissions(string folderName)
        {
            lock (permissionsCache.columnPermissionsLock)
            {
                // The mandatory cache is the marker for both dictionaries because they are always
                // added together.
                if (permissionsCache.columnMandatoryCache.ContainsKey(folderName))
                {
                    return; // someone could have already loaded it while we were waiting for sync lock
                }

                Dictionary<string, ColumnMandatoryType> columnMandatoryCache = new Dictionary<string, ColumnMandatoryType>();
                Dictionary<string, ColumnPermissionType> columnPermissionsCache = new Dictionary<string, ColumnPermissionType>();

                bool isRestricted;

                // Returns rows grouped by column name. isRestricted reports whether the licence
                // limits column permissions, and the loop below uses it to filter rows.
                Dictionary<string, DataRow[]> columnPermissions = GetColumnPermissions(folderName, out isRestricted);

                if (permissionsCache.columnMandatoryCache.ContainsKey(folderName))
                {
                    return; // someone could have already loaded the cache while are were loading the data
                }

                // A folder with no rows still gets empty dictionaries, so later calls do not query
                // again and fall back to All and None.
                if (columnPermissions.IsEmpty())
                {
                    permissionsCache.columnMandatoryCache.Add(folderName, columnMandatoryCache);
                    permissionsCache.columnPermissionsCache.Add(folderName, columnPermissionsCache);

                    return;
                }

                foreach (string columnName in columnPermissions.Keys)
                {
                    DataRow[] rows = columnPermissions[columnName];

                    // The access type starts at All and each row can only lower it.
                    ColumnPermissionType permission = ColumnPermissionType.All;

                    if (!rows.IsEmpty())
                    {
                        foreach (DataRow row in rows)
                        {
                            byte? rowType = row.GetByte("Type");

                            // Under a licence restriction, a row counts only if it belongs to the
                            // system group or its type is marked not editable.
                            if (isRestricted)
                            {
                                Guid? groupGuid = row.GetGuid("GroupGUID");

                                // A row without a group GUID is treated as coming from a
                                // non-system group.
                                if ((groupGuid.HasValue ? (groupGuid != PermissionsManager.SYSTEM_GROUP_GUID) : true) && row.GetBoolean("IsTypeEditable", true).Value)
                                {
                                    continue;
                                }
                            }

                            if (!rowType.HasValue)
                            {
                                throw new InvalidOperationException("Invalid permission type");
                            }

                            else
                            {
                                // Keeps the lower of the current and the row's permission and
                                // stops at None, since nothing is lower.
                                permission = ColumnPermissions.GetLowerPermission(permission, GetColumnPermissionType(rowType.Value));

                                if (permission == ColumnPermissionType.None)
                                {
                                    break;
                                }
                            }
                        }
                    }

                    columnPermissionsCache.Add(columnName, permission);

                    // The mandatory type starts at None and is only made stricter by rows. The
                    // same licence filter applies, but it uses IsMandatoryEditable.
                    ColumnMandatoryType mandatory = ColumnMandatoryType.None;

                    if (!rows.IsEmpty())
                    {
                        foreach (DataRow row in rows)
                        {
                            byte? rowMandatoryType = row.GetByte("Mandatory");

                            if (isRestricted)
                            {
                                Guid? groupGuid = row.GetGuid("GroupGUID");

                                if ((groupGuid.HasValue ? (groupGuid != PermissionsManager.SYSTEM_GROUP_GUID) : true) && row.GetBoolean("IsMandatoryEditable", true).Value)
                                {
                                    continue;
                                }
                            }

                            if (!rowMandatoryType.HasValue)
                            {
                                throw new InvalidOperationException("Invalid mandatory type");
                            }

                            // Keeps the stricter of the two types and stops at Unique.
                            mandatory = ColumnPermissions.GetStricterMandatoryType(mandatory, GetColumnMandatoryType(rowMandatoryType.Value));

                            if (mandatory == ColumnMandatoryType.Unique)
                            {
                                break;
                            }
                        }
                    }

                    columnMandatoryCache.Add(columnName, mandatory);
                }

                permissionsCache.columnMandatoryCache.Add(folderName, columnMandatoryCache);
                permissionsCache.columnPermissionsCache.Add(folderName, columnPermissionsCache);
            }
        }

        /// <summary>
        /// For the shared cache only: if ApplicationSettings records a module-permission change
        /// after this cache's last refresh, the merged rules and row limits are dropped and
        /// reloaded on next use.
        /// </summary>
        private void CheckModulePermissionsCache()
        {
            // A private cache never compares change times, so it keeps what it loaded for the
            // manager's lifetime.
            if (permissionsCache != _permissionsCache)
            {
                return; // this is a non-cached instance. 
            }

            // Both values are DateTime tick counts, with the cache's stamp set to the local time
            // of the last clear.
            DateTime lastChangeCheckWasPerformed = new DateTime(permissionsCache.modulePermissionsLastUpdate);
            DateTime lastChange = new DateTime(ApplicationSettings.ModulePermissionsLastUpdate);

            if (lastChangeCheckWasPerformed < lastChange)
            {
                lock (permissionsCache.modulePermissionsLock)
                {
                    // The clear and the new stamp happen together under the lock that readers of
                    // the module caches hold.
                    permissionsCache.modulePermissionsCache.Clear();
                    permissionsCache.rowCountRestrictionsCache.Clear();
                    permissionsCache.modulePermissionsLastUpdate = DateTime.Now.Ticks;
                }
            }
        }

        /// <summary>
        /// Same change-time test as for module permissions. It also drops the shared raw
        /// ColumnPermissions table, so every folder is re-read from the database.
        /// </summary>
        private void CheckColumnPermissionsCache()
        {
            if (permissionsCache != _permissionsCache)
            {
                return; // this is a non-cached instance. 
            }

            DateTime lastChangeCheckWasPerformed = new DateTime(permissionsCache.columnPermissionsLastUpdate);
            DateTime lastChange = new DateTime(ApplicationSettings.ColumnPermissionsLastUpdate);

            if (lastChangeCheckWasPerformed < lastChange)
            {
                lock (permissionsCache.columnPermissionsLock)
                {
                    permissionsCache.columnPermissions = null;
                    permissionsCache.columnPermissionsCache.Clear();
                    permissionsCache.columnMandatoryCache.Clear();
                    permissionsCache.specialFieldsCountCache.Clear();   // this cache might be outdated as well, so it's reset here
                    permissionsCache.columnPermissionsLastUpdate = DateTime.Now.Ticks;
                }
            }
        }

        /// <summary>
        /// Drops cached groups, the admin flag and the group IN-list when ApplicationSettings
        /// reports a newer group change. The user item is kept.
        /// </summary>
        private void CheckUserGroupsCache()
        {
            if (permissionsCache != _permissionsCache)
            {
                return; // this is a non-cached instance. 
            }

            var lastChange = new DateTime(ApplicationSettings.UserGroupsLastUpdate);
            var lastChangeCheckWasPerformed = new DateTime(permissionsCache.userGroupsLastUpdate);

            if (lastChangeCheckWasPerformed < lastChange)
            {
                lock (permissionsCache.userGroupsPermissionsLock)
                {
                    // Re-read under the lock so that threads queued behind the first one do not
                    // clear the cache again.
                    lastChangeCheckWasPerformed = new DateTime(permissionsCache.userGroupsLastUpdate);

                    if (lastChangeCheckWasPerformed < lastChange)
                    {
                        permissionsCache.isInAdminGroup = null;
                        permissionsCache.userGroupsCache = null;
                        permissionsCache.userGroupGuidsQuery = null;
                        permissionsCache.userGroupGuidsQueryParameters = null;
                        permissionsCache.userGroupsLastUpdate = DateTime.Now.Ticks;
                    }
                }
            }
        }

        /// <summary>
        /// Maps each permission to its column name in the ModulePermissions table. These are the
        /// same names GetModulePermissions selects.
        /// </summary>
        private string GetModulePermissionStringRepresentation(ModulePermission permission)
        {
            switch (permission)
            {
                case ModulePermission.mpView:
                    return "View";
                case ModulePermission.mpEdit:
                    return "Edit";
                case ModulePermission.mpCreate:
                    return "Create";
                case ModulePermission.mpDelete:
                    return "Delete";
                case ModulePermission.mpExport:
                    return "Export";
                case ModulePermission.mpHistory:
                    return "History";
            }

            throw new ArgumentOutOfRangeException("permission");
        }
        #endregion

        /// <summary>
        /// Runs under both locks in InheritedPermissionModules. It checks the view rule of every
        /// folder the store lists.
        /// </summary>
        private void CacheInheritedPermissionModules()
        {
            permissionsCache.inheritedPermissionModules = new List<string>();

            foreach (string _folderName in itemStore.GetFolderList())
            {
                if (GetModulePermissionRule(ModulePermission.mpView, _folderName) == ModulePermissionRule.mprInherited)
                {
                    permissionsCache.inheritedPermissionModules.Add(_folderName);
                }
            }
        }

        /// <summary>
        /// Reuses GetUserGroups, so reading the flag also loads the groups if needed.
        /// </summary>
        public bool IsInAdminGroup
        {
            get
            {
                bool isInAdminGroup;
                GetUserGroups(out isInAdminGroup);
                return isInAdminGroup;
            }
        }

        /// <summary>
        /// Clears every cached area under its own lock, one area at a time, whatever the change
        /// times are.
        /// </summary>
        public void PurgeCache()
        {
            lock (permissionsCache.modulePermissionsLock)
            {
                permissionsCache.modulePermissionsCache.Clear();
                permissionsCache.rowCountRestrictionsCache.Clear();
            }

            lock (permissionsCache.columnPermissionsLock)
            {
                permissionsCache.columnPermissions = null;
                permissionsCache.columnPermissionsCache.Clear();
                permissionsCache.columnMandatoryCache.Clear();
                permissionsCache.specialFieldsCountCache.Clear();
            }

            // Clearing userGroupsCache makes GetUserGroups rebuild the admin flag too. The user
            // item is kept.
            lock (permissionsCache.userGroupsPermissionsLock)
            {
                permissionsCache.userGroupsCache = null;
                permissionsCache.userGroupGuidsQuery = null;
                permissionsCache.userGroupGuidsQueryParameters = null;
                permissionsCache.inheritedPermissionModules = null;
            }
        }

        #region Cache Methods

        /// <summary>
        /// Reads the ModulePermissions rows of all the user's groups and groups them by object-type
        /// name. Returns null when there are none.
        /// </summary>
        private Dictionary<string, DataRow[]> GetModulePermissions()
        {
            IEnumerable<DbQueryParameter> usedQueryParameters;

            // The WHERE clause is an IN list of group parameters, and those same parameters are
            // passed to the search.
            string query = "[GroupGUID] IN (" + GetUserGroupGuidsQuery(out usedQueryParameters) + ")";

            string[] columns = new[] { "ObjectTypeID", "RowsRestriction", "View", "Edit", "Create", "Delete", "Export", "History" };

            // Sorting by ObjectTypeID puts rows of one type next to each other, which the
            // single-pass grouping below depends on.
            DataSet ds = this.itemStore.SearchItemsIntoDataSet(
                query,
                Constants.Tables.ModulePermissions,
                usedQueryParameters,
                "ObjectTypeID ASC",
                columns);

            if (ds == null || !ds.DataSetHasData())
            {
                return null;
            }

            // Rows are grouped as they stream. When the type name changes, the rows gathered so
            // far are stored under the previous name; for example, type IDs 1, 1, 2 give two
            // groups of two rows and one row.
            var groupedRows = new Dictionary<string, DataRow[]>();
            String last = null;
            List<DataRow> items = new List<DataRow>();

            foreach (DataRow row in ds.GetDataTable().Rows)
            {
                String current = ObjectTypeItem.ObjectTypeName(this.itemStore, row.GetByte("ObjectTypeID").Value);

                if (last != null && last != current)
                {
                    groupedRows.Add(last, items.ToArray());
                    items.Clear();
                }

                last = current;
                items.Add(row);
            }

            // Stores the last group, which the loop itself never stores.
            groupedRows.Add(last, items.ToArray());

            return groupedRows;
        }

        /// <summary>
        /// Returns one folder's ColumnPermissions rows grouped by column name. Returns null when
        /// the database or the folder has none.
        /// </summary>
        private Dictionary<string, DataRow[]> GetColumnPermissions(string folderName, out bool isRestricted)
        {
            string query;
            IEnumerable<DbQueryParameter> usedQueryParameters = null;

            // A licence that restricts column permissions changes which rows are fetched.
            // CacheColumnPermissions filters those rows further.
            isRestricted = permissionsCache.userLicenseHelper.IsFunctionalityGloballyRestrictedByLoadedLicense(Functionality.ColumnPermissions);

            if (isRestricted)
            {
                // Under the restriction, the system group's rows and any non-editable rows are
                // fetched, whatever groups the user is in. The GUID is written directly into the
                // text, so no parameters are needed.
                query = string.Format("[GroupGUID] = '{0}' OR IsTypeEditable = 0 OR IsMandatoryEditable = 0", SYSTEM_GROUP_GUID);
            }
            else
            {
                query = "[GroupGUID] IN (" + GetUserGroupGuidsQuery(out usedQueryParameters) + ")";
            }

            // Rows in item state 3 are excluded in both branches.
            query = string.Format("({0}) AND ItemState <> {1}", query, 3);

            string[] columns = new[] { "ObjectTypeID", "ColumnName", "Type", "Mandatory", "GroupGUID" };

            // The raw table holds rows for all object types. It is fetched once and then filtered
            // per folder in memory.
            DataTable columnPermissionsFromCache = permissionsCache.columnPermissions;

            if (columnPermissionsFromCache == null)
            {
                DataSet columnPermissions = this.itemStore.SearchItemsIntoDataSet(
                    query,
                    Constants.Tables.ColumnPermissions,
                    usedQueryParameters,
                    "ObjectTypeID ASC, ColumnName ASC",
                    columns);

                if (columnPermissions.DataSetHasData())
                {
                    permissionsCache.columnPermissions = columnPermissionsFromCache = columnPermissions.GetDataTable();
                }
            }

            if (columnPermissionsFromCache == null)
            {
                return null;
            }

            // DataTable.Select filters the cached rows for this folder's object type without
            // another database query.
            DataRow[] rows = columnPermissionsFromCache.Select(string.Format("ObjectTypeID = {0}", ObjectTypeItem.ObjectTypeId(itemStore, folderName)));

            if (rows.IsEmpty())
            {
                return null;
            }

            // The same single-pass grouping as GetModulePermissions. It relies on the ColumnName
            // sort within each object type.
            Dictionary<string, DataRow[]> groupedRows = new Dictionary<string, DataRow[]>();
            String last = null;
            List<DataRow> items = new List<DataRow>();

            foreach (DataRow row in rows)
            {
                String current = row.GetString("ColumnName");

                if (last != null && last != current)
                {
                    groupedRows.Add(last, items.ToArray());
                    items.Clear();
                }

                last = current;
                items.Add(row);
            }

            groupedRows.Add(last, items.ToArray());

            return groupedRows;
        }

        #endregion
    }
}
