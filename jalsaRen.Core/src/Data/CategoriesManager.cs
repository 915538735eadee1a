/*
 * Serves the category items of the "Groups" folder from two caches, one for regular categories and
 * one for Outlook categories, and links items to categories through "GROUP" relations. The caches
 * and their timestamps are static, so all instances share them; each instance's
 * useOutlookCategories flag only picks which cache a call uses when no explicit choice is passed.
 * A cache is rebuilt on read whenever its timestamp is null or older than
 * ApplicationSettings.GroupsLastUpdate, under one lock for both caches, and PurgeCache forces that
 * rebuild by clearing the timestamp. The relation methods resolve category names or guids, add
 * missing relations and optionally remove unlisted ones.
 */
using jalsaRen.Core.Collections;
using jalsaRen.Core.Data.Permissions;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ModulePermission = jalsaRen.Core.Data.Permissions.ModulePermission;

namespace jalsaRen.Core.Data
{
    public class CategoriesManager : ICacheable
    {
        private readonly PermissionsManager permissionsManager;

        private readonly IItemStore itemStore;

        /// <summary>
        /// Default cache selector for this instance; methods taking a nullable flag fall back to it
        /// when passed null.
        /// </summary>
        private readonly bool useOutlookCategories;

        /// <summary>
        /// A single lock covers both caches, so a reload of one blocks a reload of the other.
        /// </summary>
        private static readonly object _syncObject = new object();

        public CategoriesManager(IItemStore itemStore, PermissionsManager permissionsManager, bool useOutlookCategories = false)
        {
            if (itemStore == null)
            {
                throw new ArgumentNullException(nameof(itemStore));
            }
            if (permissionsManager == null)
            {
                throw new ArgumentNullException(nameof(permissionsManager));
            }

            this.itemStore = itemStore;
            this.permissionsManager = permissionsManager;
            this.useOutlookCategories = useOutlookCategories;
        }

        #region ICacheable Members

        /// <summary>
        /// Ticks of DateTime.Now taken when each cache was last rebuilt; null means the cache must
        /// be rebuilt on the next read.
        /// </summary>
        private static long? _categoriesChangesLastUpdate;
        private static long? _outlookCategoriesChangesLastUpdate;

        /// <summary>
        /// Replaced as a whole on reload and never mutated, so a reader keeps a consistent
        /// dictionary even while another thread reloads.
        /// </summary>
        private static ReadOnlyDictionary<Guid, CategoryItem> _categoriesCache;
        private static ReadOnlyDictionary<Guid, CategoryItem> _outlookCategoriesCache;

        /// <summary>
        /// Example: on an instance built with false, GetCache() returns the regular cache and
        /// GetCache(true) the Outlook one.
        /// </summary>
        private ReadOnlyDictionary<Guid, CategoryItem> GetCache(bool? useOutlookCategories = null)
        {
            return (useOutlookCategories ?? this.useOutlookCategories) ? _outlookCategoriesCache : _categoriesCache;
        }

        private void SetCache(ReadOnlyDictionary<Guid, CategoryItem> value, bool? useOutlookCategories = null)
        {
            if (useOutlookCategories ?? this.useOutlookCategories)
            {
                _outlookCategoriesCache = value;
            }
            else
            {
                _categoriesCache = value;
            }
        }

        private long? GetLastUpdate(bool? useOutlookCategories = null)
        {
            return (useOutlookCategories ?? this.useOutlookCategories) ? _outlookCategoriesChangesLastUpdate : _categoriesChangesLastUpdate;
        }

        private void SetLastUpdate(long? value, bool? useOutlookCategories = null)
        {
            if (useOutlookCategories ?? this.useOutlookCategories)
            {
                _outlookCategoriesChangesLastUpdate = value;
            }
            else
            {
                _categoriesChangesLastUpdate = value;
            }
        }

        /// <summary>
        /// Resolves category names to guids by their FileAs in "Groups", then hands off to the guid
        /// overload. Names with no matching category are dropped silently.
        /// </summary>
        public void CreateCategoriesRelations(IItemIdentificator item, string[] categories, bool outlookOnlyCategories, bool deleteUnlistedCategories)
        {
            if (item == null)
            {
                throw new ArgumentNullException(nameof(item));
            }

            // With nothing to add and no removal requested there is no work. An empty list with
            // deleteUnlistedCategories still continues, and so removes every category of the item.
            if (!deleteUnlistedCategories && categories.IsEmpty())
            {
                return;
            }

            Guid[] categoryItemIdentifiers = new Guid[0];
            if (!categories.IsEmpty())
            {
                List<DbQueryParameter> queryParameters = new List<DbQueryParameter>();
                List<string> categoryNamesSQParameters = new List<string>();
                for (int dxIndex = 0; dxIndex < categories.Length; dxIndex++)
                {
                    var queryParameterName = "@Category" + dxIndex;
                    queryParameters.Add(new DbQueryParameter(queryParameterName, categories[dxIndex]));
                    categoryNamesSQParameters.Add(queryParameterName);
                }

                // Each name becomes its own parameter: {"Red", "Blue"} gives "FileAs IN
                // (@Category0, @Category1)", with the names bound as values rather than spliced
                // into the SQL.
                var condition = "FileAs IN (" + string.Join(", ", categoryNamesSQParameters) + ")";

                var bulkCategoryItemsIdentifiers = itemStore.SearchItemsIdentifiers(condition, "Groups", queryParameters);
                if (!bulkCategoryItemsIdentifiers.IsEmpty())
                {
                    categoryItemIdentifiers = bulkCategoryItemsIdentifiers.Select(x => x.ItemGuid).ToArray();
                }
            }

            CreateCategoriesRelations(item, categoryItemIdentifiers, outlookOnlyCategories, deleteUnlistedCategories);
        }

        /// <summary>
        /// Adds a GROUP relation, owned by the current user, for each listed category the item
        /// lacks. When deleteUnlistedCategories is set, it also removes relations to categories not
        /// in the list; categories already linked are left untouched.
        /// </summary>
        public void CreateCategoriesRelations(IItemIdentificator item, Guid[] categoryItemIdentifiers, bool outlookOnlyCategories, bool deleteUnlistedCategories)
        {
            if (item == null)
            {
                throw new ArgumentNullException(nameof(item));
            }

            if (!deleteUnlistedCategories && categoryItemIdentifiers.IsEmpty())
            {
                return;
            }

            if (outlookOnlyCategories)
            {
                // Filtering happens before both adding and removing, so with
                // deleteUnlistedCategories a linked non-Outlook category is removed even if it was
                // listed.
                categoryItemIdentifiers = GetOutlookOnlyCategories(categoryItemIdentifiers);
            }

            RelationsManager relationsManager = new RelationsManager(itemStore);

            // Snapshot of the current links taken before any change; a null result counts as no
            // linked categories.
            var itemRelatedCategories = new HashSet<Guid>(relationsManager.GetRelatedItemIdentifiers(item.ItemGuid, "GROUP", "Groups") ?? new Guid[0]);

            if (!categoryItemIdentifiers.IsEmpty())
            {
                var currentUser = permissionsManager.UserGuid;
                foreach (Guid categoryGuid in categoryItemIdentifiers)
                {
                    // Ignore categories that are already set.
                    if (itemRelatedCategories.Contains(categoryGuid))
                    {
                        continue;
                    }
                    new UniqueRelation(item.ItemGuid, categoryGuid, item.FolderName, "Groups", currentUser, "GROUP").SaveRelation(itemStore);
                }
            }

            if (deleteUnlistedCategories)
            {
                // remove all categories that are not in the list of new categories
                var categoriesToRemove = itemRelatedCategories.Where(x => !categoryItemIdentifiers.Contains(x));
                // Example: the item is linked to {A, B} and the list is {B, C}, so C was added
                // above, A is removed here and B is kept.
                foreach (Guid existingRelationItemIdentifier in categoriesToRemove)
                {
                    var relation = relationsManager.GetRelationDataGuid(item.ItemGuid, existingRelationItemIdentifier, "GROUP");
                    // A relation that cannot be found is skipped.
                    if (relation != null)
                    {
                        relationsManager.RemoveRelation(relation.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Keeps only guids present in the Outlook category cache. An empty input is returned as
        /// is, and so is the whole input when that cache is empty.
        /// </summary>
        public Guid[] GetOutlookOnlyCategories(Guid[] categoryGuids)
        {
            if (itemStore == null)
            {
                throw new ArgumentNullException(nameof(itemStore));
            }

            if (categoryGuids.IsEmpty())
            {
                return categoryGuids;
            }

            var outlookCategories = GetCategoriesList(true);

            if (outlookCategories.IsEmpty())
            {
                return categoryGuids;
            }

            return categoryGuids.Where(x => outlookCategories.ContainsKey(x)).ToArray();
        }

        /// <summary>
        /// Looks at this instance's default cache and returns true as soon as one category allows
        /// edit or delete, or false when there are none.
        /// </summary>
        public bool CanEditOrDeleteCategories()
        {
            return GetCategoriesList().Values.Any(category => permissionsManager.RequestModulePermission(ModulePermission.mpEdit, category) ||
                                                              permissionsManager.RequestModulePermission(ModulePermission.mpDelete, category));
        }

        #endregion

        /// <summary>
        /// May rebuild the chosen cache first; the dictionary returned is the shared cached
        /// instance.
        /// </summary>
        public ReadOnlyDictionary<Guid, CategoryItem> GetCategoriesList(bool? useOutlookCategories = null)
        {
            LoadCategoriesIfRequired(useOutlookCategories);

            return GetCache(useOutlookCategories);
        }

        /// <summary>
        /// Looks only in this instance's default cache and returns null for an unknown guid.
        /// </summary>
        public CategoryItem GetCategoryItem(Guid categoryGuid)
        {
            LoadCategoriesIfRequired();

            CategoryItem category;
            if (!GetCache().TryGetValue(categoryGuid, out category))
            {
                return null;
            }

            return category;
        }

        /// <summary>
        /// Saves a new "Groups" item with FileAs and GroupName both set to the name and the
        /// matching flag set to 1, and returns null if the save fails. The caches are not touched
        /// here.
        /// </summary>
        public static IItemIdentificator CreateNewCategory(ILocalItemStore itemStore, string categoryName, bool isOutlookCategory = false)
        {
            OutlookItem category = new OutlookItem("Groups");
            category["FileAs"] = category["GroupName"] = categoryName;
            category[isOutlookCategory ? "IsOutlookCategory" : "IsCategory"] = 1;

            ItemManager.SetCreatedItemCompulsoryFields(category, itemStore.UserGuid);
            ItemManager.SetChangedItemCompulsoryFields(category, itemStore.UserGuid);

            return itemStore.SaveItem(category) ? category : null;
        }

        // Private

        private void LoadCategoriesIfRequired(bool? useOutlookCategories = null)
        {
            // The unlocked check lets reads of a current cache skip the lock, and the repeat
            // inside the lock stops a waiting thread from reloading again after another has
            // finished. Example: a cache stamp of 100 against a GroupsLastUpdate of 150 means a
            // reload.
            var lastUpdate = GetLastUpdate(useOutlookCategories);
            if (lastUpdate == null || lastUpdate < ApplicationSettings.GroupsLastUpdate)
            {
                lock (_syncObject)
                {
                    lastUpdate = GetLastUpdate(useOutlookCategories);
                    if (lastUpdate == null || lastUpdate < ApplicationSettings.GroupsLastUpdate)
                    {
                        // The timestamp is taken before reloading and stored only after the reload
                        // succeeds, so a reload that throws is retried on the next read.
                        long reloadStarted = DateTime.Now.Ticks;
                        ReloadCategories(useOutlookCategories);
                        SetLastUpdate(reloadStarted, useOutlookCategories);
                    }
                }
            }
        }

        /// <summary>
        /// Queries non-removed "Groups" items that have a FileAs and the chosen flag set to 1,
        /// sorted by FileAs, and builds a fresh dictionary keyed by the primary key.
        /// </summary>
        private void ReloadCategories(bool? useOutlookCategories = null)
        {
            string primaryKeyColumnName = itemStore.GetPrimaryKeyColumnName();

            string[] columns = new[] { primaryKeyColumnName, "OwnerGUID", "FileAs", "IsOutlookCategory", "IsCategory" };

            string condition = string.Format("{0} = 1 AND [FileAs] IS NOT NULL AND [ItemState] <> {1}",
                                             ((useOutlookCategories ?? this.useOutlookCategories) ? "[IsOutlookCategory]" : "[IsCategory]"),
                                             (int)ItemState.isRemoved);

            string orderBy = "[FileAs] ASC";

            DataSet ds = itemStore.SearchItemsIntoDataSet(condition, "Groups", null, orderBy, columns);

            Dictionary<Guid, CategoryItem> categories = new Dictionary<Guid, CategoryItem>(ds.Tables[0].Rows.Count);
            if (ds.DataSetHasData())
            {
                foreach (DataRow row in ds.GetDataTable().Rows)
                {
                    // The direct casts need non-null OwnerGUID, IsCategory and IsOutlookCategory
                    // values in every row, and Add needs each key only once, which the primary key
                    // provides.
                    Guid itemGuid = (Guid)row[primaryKeyColumnName];
                    Guid ownerGuid = (Guid)row["OwnerGUID"];
                    string categoryName = (string)row["FileAs"];
                    bool isCategory = (bool)row["IsCategory"];
                    bool isOutlookCategory = (bool)row["IsOutlookCategory"];

                    categories.Add(itemGuid, new CategoryItem(itemGuid, ownerGuid, categoryName, isCategory, isOutlookCategory));
                }
            }

            // Swapping in a new dictionary leaves readers of the old one unaffected.
            SetCache(new ReadOnlyDictionary<Guid, CategoryItem>(categories), useOutlookCategories);
        }

        /// <summary>
        /// Clears the timestamp only for this instance's default cache, so the other cache stays
        /// until its own stamp is outdated. The old dictionary remains in place until the next read
        /// rebuilds it.
        /// </summary>
        public void PurgeCache()
        {
            SetLastUpdate(null);
        }
    }
}
