/*
 * Describes one object type (its id, folder name and feature flags) and keeps a process-wide cache
 * of all object types, filled from IItemStore.GetObjectTypes and indexed both by folder name and
 * by id. Every cache reader takes _synchronizationObject and then calls
 * CheckInitializationOrChanges. That call loads the cache on first use, and purges and reloads it
 * once ApplicationSettings.ObjectTypesLastUpdate is later than the ticks stored at the last load.
 * PurgeCache forces the next reader to reload. The ILocalItemStore overloads skip the cache and
 * query the ObjectTypes folder on every call. The two static folder lists are separate from the
 * cache and give picture field names and correctly cased folder names.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Serialization;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.Data
{
    /// <summary>
    /// Every property is get-only and is set once in the constructor, so a cached instance can be
    /// read outside the lock.
    /// </summary>
    [Serializable]
    public class ObjectTypeItem
    {
        #region Instance Constructors

        /// <summary>
        /// Используется для серилиазации, не использовать!
        /// </summary>
        protected internal ObjectTypeItem()
        {

        }

        /// <summary>
        /// Creates new <see cref="ObjectTypeItem"/> instance.
        /// </summary>
        /// <param name="objectTypeDataRow">Datarow which should contain these columns: ObjectTypeID, FolderName, Categorizable, Customizable and PrivateItemsEnabled</param>
        public ObjectTypeItem(System.Data.DataRow objectTypeDataRow)
        {
            // проверяем, есть ли в DataRow'е все необходимые поля 
            string[] necessaryColumns = new[] { "ObjectTypeID", "FolderName", "Categorizable", "Customizable", "PrivateItemsEnabled", "Active", "GDPR", "GDPRHistory", "TrackHistory", "Linkable", "SupportsWorkflow" };
            // Every required column is checked before any value is read, so a row missing a column
            // fails before a property is set.
            foreach (var columnName in necessaryColumns)
            {
                if (!objectTypeDataRow.Table.Columns.Contains(columnName))
                {
                    throw new ArgumentNullException(columnName + " column is missing in ObjectType DataRow", "objectTypeDataRow");
                }
            }
            // A null reference survives the string cast and is rejected here, along with an empty
            // string.
            if (String.IsNullOrEmpty((string) objectTypeDataRow["FolderName"]))
            {
                throw new ArgumentNullException("FolderName cannot be empty", "objectTypeDataRow");
            }
            // присваиваем значения
            Id = (byte)objectTypeDataRow["ObjectTypeID"];
            FolderName = (string)objectTypeDataRow["FolderName"];
            // Each ?? fallback applies only when the row value is a null reference.
            Categorizable = (bool)(objectTypeDataRow["Categorizable"] ?? true);
            Customizable = (bool)(objectTypeDataRow["Customizable"] ?? false);
            IsModule = (bool)(objectTypeDataRow["IsModule"] ?? false);
            PrivateItemsEnabled = (bool)(objectTypeDataRow["PrivateItemsEnabled"] ?? false);
            Active = (bool)(objectTypeDataRow["Active"] ?? false);
            Gdpr = (bool)(objectTypeDataRow["GDPR"] ?? false);
            GdprHistory = (bool)(objectTypeDataRow["GDPRHistory"] ?? false);
            TrackHistory = (bool)(objectTypeDataRow["TrackHistory"] ?? false);
            Removed = objectTypeDataRow.GetBoolean("Removed", false).Value;
            Linkable = (bool)(objectTypeDataRow["Linkable"] ?? false);
            IsWorkflowSupported = (bool)(objectTypeDataRow["SupportsWorkflow"] ?? false);
        }

        #endregion

        #region Instance Properties

        [XmlIgnore]
        public byte Id { get; }

        [XmlIgnore]
        public string FolderName { get; }

        public bool Categorizable { get; }

        public bool Customizable { get; }

        public bool IsModule { get; }

        public bool PrivateItemsEnabled { get; }

        public bool Active { get; }

        public bool Gdpr { get; }

        public bool GdprHistory { get; }

        public bool TrackHistory { get; }

        public bool Removed { get; }

        public bool Linkable { get; }

        /// <summary>
        /// Uses the dictionary's default case-sensitive comparer, so "Documents" gives true, while
        /// "documents" or "Invoices" gives false.
        /// </summary>
        public bool IsPreviewSupported => FoldersWithPictureField.ContainsKey(FolderName);

        public bool IsWorkflowSupported { get; }

        #endregion

        #region Class Methods

        /// <summary>
        /// Callers already hold _synchronizationObject. Dictionary.Add throws on a repeated folder
        /// name or id; the dictionaries then stay partly filled and _initialized stays false, and
        /// CheckInitializationOrChanges purges them on the next call.
        /// </summary>
        private static void CacheObjectTypes(IItemStore itemStore)
        {
            if (itemStore == null)
            {
                throw new ArgumentNullException("itemStore", "You must supply instance of itemstore.");
            }

            var objectTypeItems = itemStore.GetObjectTypes();
            // The ticks are recorded before indexing starts. CheckInitializationOrChanges compares
            // them with ApplicationSettings.ObjectTypesLastUpdate.
            _lastUpdate = DateTime.Now.Ticks;

            foreach (var objectTypeItem in objectTypeItems)
            {
                _objectTypeItemsCacheByFolderName.Add(objectTypeItem.FolderName, objectTypeItem);
                _objectTypeItemsCacheById.Add(objectTypeItem.Id, objectTypeItem);
            }

            // Set only after every item has been added, so a failed load is retried on the next
            // read.
            _initialized = true;
            Logger.LogDebug(Logger.AppendStackTraceToMessage("ObjectTypes cached initialized", true));
        }

        /// <summary>
        /// Removes a collection of cached object types.
        /// </summary>
        public static void PurgeCache()
        {
            // Monitor locks are reentrant, so CheckInitializationOrChanges can call this while it
            // already holds the same lock.
            lock (_synchronizationObject)
            {
                _objectTypeItemsCacheByFolderName.Clear();
                _objectTypeItemsCacheById.Clear();
                _initialized = false;
            }
        }

        /// <summary>
        /// Makes a linear, case-insensitive scan of FOLDER_NAME_COLLECTION and returns the listed
        /// spelling of the first match, or null for an unlisted name. For example, "WORKREPORTS"
        /// gives "WorkReports". The cache is not used.
        /// </summary>
        public static string GetCorrectFolderName(string folderName)
        {
            if (string.IsNullOrEmpty(folderName)) { throw new ArgumentNullException("folderName"); }

            foreach (var small in FOLDER_NAME_COLLECTION)
            {
                // since the file system is case-insensitive, we need to ensure here that we return correct folder names if different case is passed!
                if (small.Equals(folderName, StringComparison.InvariantCultureIgnoreCase)) return small;
            }

            return null;
        }

        /// <summary>
        /// Determines whether private items are enabled for a specified folder.
        /// </summary>
        /// <param name="itemStore">Item store to use.</param>
        /// <param name="folderName">Folder name to check private items settings for.</param>
        /// <returns>
        ///   <c>true</c> if private items are enabled; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsPrivateItemsEnabled(IItemStore itemStore, string folderName)
        {
            if (itemStore == null) { throw new ArgumentNullException("itemStore"); }
            if (String.IsNullOrEmpty(folderName)) { throw new ArgumentNullException("folderName"); }

            ObjectTypeItem objectTypeItem;
            // The lock covers both the freshness check and the lookup. The flag is read after
            // release because the item never changes.
            lock (_synchronizationObject)
            {
                CheckInitializationOrChanges(itemStore);
                if (!_objectTypeItemsCacheByFolderName.TryGetValue(folderName, out objectTypeItem)) { throw new ArgumentException("Unknown folder '" + folderName + "'", "folderName"); }
            }
            
            return objectTypeItem.PrivateItemsEnabled;
        }

        /// <summary>
        /// Returns true only for the exact listed casing. "Tasks" gives true. "tasks" gives false,
        /// because it is compared with "Tasks" and the InvariantCulture comparison is
        /// case-sensitive. An unlisted name gives false, because it is compared with null.
        /// </summary>
        public static bool IsFolderNameCorrect(string folderName)
        {
            if (string.IsNullOrEmpty(folderName)) { return false; }

            return folderName.Equals(GetCorrectFolderName(folderName), StringComparison.InvariantCulture);
        }

        /// <summary>
        /// <para>Возвращает идентификатор ObjectType по имени папки.</para>
        /// <para>Note: При обработке запроса тянутся и кэшируются все данные для dataitem сервиса, 
        /// поэтому нет необходимости делать это в самом сервисе каждый раз.</para>
        /// </summary>
        public static byte ObjectTypeId(IItemStore itemStore, string folderName)
        {
            if (itemStore == null) { throw new ArgumentNullException("itemStore"); }
            if (String.IsNullOrEmpty(folderName)) { throw new ArgumentNullException("folderName"); }

            // Goes through the cached lookup, so an unknown or differently cased folder throws
            // ArgumentException there.
            return GetObjectTypeItem(itemStore, folderName).Id;
        }

        public static string ObjectTypeName(IItemStore itemStore, byte id)
        {
            if (itemStore == null) { throw new ArgumentNullException("itemStore"); }

            lock (_synchronizationObject)
            {
                CheckInitializationOrChanges(itemStore);
                // The existence check and the indexer run under the same lock, so a purge cannot
                // remove the entry between them.
                if (!_objectTypeItemsCacheById.ContainsKey(id)) { throw new ArgumentException(string.Format("ObjectTypeId '{0}' does not exists.", id), "id"); }
                return _objectTypeItemsCacheById[id].FolderName;
            }
        }

        /// <summary>
        /// Folder name of the object type, read from the ObjectTypes folder of an older
        /// (string-identified) item store.
        /// </summary>
        public static string ObjectTypeName(DataInterface.ILocalItemStore itemStore, byte id)
        {
            if (itemStore == null) { throw new ArgumentNullException("itemStore"); }

            // Queries the store on every call with a filter such as "ObjectTypeID = 5", formatted
            // with the invariant culture. Only the first returned row is used.
            var objectTypes = itemStore.SearchItems("ObjectTypeID = " + id.ToString(CultureInfo.InvariantCulture), "ObjectTypes");
            if (objectTypes == null || objectTypes.Length == 0) { throw new ArgumentException(string.Format("ObjectTypeId '{0}' does not exists.", id), "id"); }
            return (string)objectTypes[0]["FolderName"];
        }

        /// <summary>
        /// Object type id of the folder, read from the ObjectTypes folder of an older
        /// (string-identified) item store.
        /// </summary>
        public static byte ObjectTypeId(DataInterface.ILocalItemStore itemStore, string folderName)
        {
            if (itemStore == null) { throw new ArgumentNullException("itemStore"); }
            if (String.IsNullOrEmpty(folderName)) { throw new ArgumentNullException("folderName"); }

            // Single quotes are doubled so the name stays one SQL literal; for example, O'Brien
            // becomes 'O''Brien'.
            var objectTypes = itemStore.SearchItems("FolderName = '" + folderName.Replace("'", "''") + "'", "ObjectTypes");
            if (objectTypes == null || objectTypes.Length == 0) { throw new ArgumentException(string.Format("Folder '{0}' has no object type.", folderName), "folderName"); }
            // Convert.ToByte accepts any convertible numeric value from 0 to 255, unlike the
            // unboxing cast in the constructor. A larger value throws OverflowException.
            return Convert.ToByte(objectTypes[0]["ObjectTypeID"], CultureInfo.InvariantCulture);
        }

        public static ObjectTypeItem GetObjectTypeItem(IItemStore itemStore, string folderName)
        {
            if (itemStore == null) { throw new ArgumentNullException("itemStore"); }
            if (String.IsNullOrEmpty(folderName)) { throw new ArgumentNullException("folderName"); }

            lock (_synchronizationObject)
            {
                CheckInitializationOrChanges(itemStore);

                // The key comparison is case-sensitive: "tasks" is not found even when "Tasks" is
                // cached. Normalise with GetCorrectFolderName first if casing may differ.
                if (!_objectTypeItemsCacheByFolderName.ContainsKey(folderName))
                {
                    // папка неизвестна
                    throw new ArgumentException("FolderName '" + folderName + "' is not found");
                }

                return _objectTypeItemsCacheByFolderName[folderName];
            }
        }

        public static ObjectTypeItem GetObjectTypeItem(IItemStore itemStore, byte objectTypeId)
        {
            if (itemStore == null)
            {
                throw new ArgumentNullException("itemStore");
            }

            lock (_synchronizationObject)
            {
                CheckInitializationOrChanges(itemStore);

                if (!_objectTypeItemsCacheById.ContainsKey(objectTypeId))
                {
                    // папка неизвестна
                    throw new ArgumentException(string.Format("ObjectTypeId '{0}' is not found", objectTypeId));
                }

                return _objectTypeItemsCacheById[objectTypeId];
            }
        }

        /// <summary>
        /// Returns a new array built under the lock, so the caller can enumerate it after the lock
        /// is released. The order follows dictionary enumeration, and the array is empty when no
        /// type matches.
        /// </summary>
        public static string[] GetCustomizableObjectTypes(IItemStore itemStore)
        {
            if (itemStore == null)
            {
                throw new ArgumentNullException("itemStore");
            }

            lock (_synchronizationObject)
            {
                CheckInitializationOrChanges(itemStore);

                var filteredCollection = _objectTypeItemsCacheByFolderName
                    .Where(x => x.Value.Customizable)
                    .Select(x => x.Key);

                return filteredCollection.ToArray();
            }
        }

        public static string[] GetObjectTypesSupportingWorkflow(IItemStore itemStore)
        {
            if (itemStore == null)
            {
                throw new ArgumentNullException("itemStore");
            }

            lock (_synchronizationObject)
            {
                // Same pattern as GetCustomizableObjectTypes, filtered on IsWorkflowSupported
                // instead.
                CheckInitializationOrChanges(itemStore);

                var filteredCollection = _objectTypeItemsCacheByFolderName
                    .Where(x => x.Value.IsWorkflowSupported)
                    .Select(x => x.Key);

                return filteredCollection.ToArray();
            }
        }

        /// <summary>
        /// For example, after ApplicationSettings.ObjectTypesLastUpdate rises above _lastUpdate,
        /// the next reader purges both dictionaries and calls GetObjectTypes again.
        /// </summary>
        private static void CheckInitializationOrChanges(IItemStore itemStore)
        {
            // Readers call this while holding _synchronizationObject, so the cache cannot be purged
            // and refilled while they read it.
            if (_initialized && _lastUpdate >= ApplicationSettings.ObjectTypesLastUpdate) return;

            // Reentrant for the readers that already hold the lock.
            lock (_synchronizationObject)
            {
                // A cache left partly filled by a failed load is purged as well, so the reload
                // does not add keys that are already there.
                if (_initialized || _objectTypeItemsCacheByFolderName.Count > 0 || _objectTypeItemsCacheById.Count > 0)
                {                    
                    PurgeCache();
                }

                // If the load throws, the exception reaches the reader and _initialized stays
                // false, so the next call tries again.
                CacheObjectTypes(itemStore);
            }
        }

        #endregion

        #region Class Fields

        /// <summary>
        /// Содержит имя поля, которое отвечает за его изображение, т.е файлы предварительных просмотров для грида и превью
        /// Например для Documents - Preview, для прочих Picture
        /// </summary>
        public static readonly Dictionary<string, string> FoldersWithPictureField = new Dictionary<string, string>
        {
            { "Bonuses", PICTURE_FIELD_NAME },
            { "Carts", PICTURE_FIELD_NAME },
            { "Companies", PICTURE_FIELD_NAME },
            { "Contacts", "ProfilePicture" },
            { "Documents", "Preview" },
            { "Emails", PICTURE_FIELD_NAME },
            { "Goals", PICTURE_FIELD_NAME },
            { "GoodsInCart", PICTURE_FIELD_NAME },
            { "Goods", PICTURE_FIELD_NAME },
            { "Groups", PICTURE_FIELD_NAME },
            { "Journal", PICTURE_FIELD_NAME },
            { "Knowledge", PICTURE_FIELD_NAME },
            { "Leads", PICTURE_FIELD_NAME },
            { "Marketing", PICTURE_FIELD_NAME },
            { "Projects", PICTURE_FIELD_NAME },
            { "SalePrices", PICTURE_FIELD_NAME },
            { "Salaries", PICTURE_FIELD_NAME },
            { "Tasks", PICTURE_FIELD_NAME },
            { "Training", PICTURE_FIELD_NAME },
            { "Users", "ProfilePicture" },
            { "Vacation", PICTURE_FIELD_NAME },
            { "WorkReports", PICTURE_FIELD_NAME },
        };

        /// <summary>
        /// A public list that is separate from the cache. GetCorrectFolderName scans it in this
        /// order.
        /// </summary>
        public static readonly List<string> FOLDER_NAME_COLLECTION = new List<string>() {   
            "Actions",
            "AdditionalFields",
            "Bonuses",
            "Calendar",
            "CapacityNotes",
            "CapacityNoteTypes",
            "Carts",
            "ColumnPermissions",
            "Companies",
            "Contacts",
            "CurrencyExchangeRates",
            "Documents",
            "Emails",
            "EnumTypes",
            "EnumValues",
            "EnumValuesRelations",
            "Features",
            "Flows",
            "GlobalSettings",
            "Goals",
            "Goods",
            "GoodsInCart",
            "GoodsInSet",
            "Groups",
            "History",
            "Holidays",
            "Children",
            "IndividualDiscounts",
            "InvoiceItems",
            "Invoices",
            "ItemCopyRelations",
            "Journal",
            "Knowledge",
            "Layouts",
            "LayoutsModels",
            "Leads",
            "Ledger",
            "Mappings",
            "Marketing",
            "MarketingList",
            "MarketingListSources",
            "Models",
            "ModulePermissions",
            "ObjectTypesOptions",
            "Payments",
            "PriceListGroups",
            "ProjectAssignments",
            "ProjectAssignmentsPerUserProject",
            "ProjectAssignmentsTotal",
            "ProjectAssignmentsTotalUserProject",
            "ProjectList",
            "Projects",
            "ProjectUsersInCaPlan",
            "RecurrencePatterns",
            "Relations",
            "UnifiedRelations",
            "Reports",
            "RevisionsHistory",
            "Salaries",
            "SalePrices",
            "Prices",
            "SqlObjects",
            "Tasks",
            "TeamRoles",
            "Templates",
            "Training",
            "Users",
            "UserLicensingBundles",
            "UserSettings",
            "Vacation",
            "WebAccess2Options",
            "WebAccessOptions",
            "WorkCommitments",
            "WorkflowHistory",
            "WorkReports",
            "WrongClientVersions",
            "XsltTransformations",
            "Appointments",
            "Responses"
        };

        #endregion

        #region Class Fields

        private const string PICTURE_FIELD_NAME = "Picture";
        /// <summary>
        /// Guards _initialized, _lastUpdate and both cache dictionaries.
        /// </summary>
        private static readonly object _synchronizationObject = new object();
        private static bool _initialized = false;
        /// <summary>
        /// DateTime.Now.Ticks of the last load; zero before the first load.
        /// </summary>
        private static long _lastUpdate;

        /// <summary>
        /// Both dictionaries use default comparers, so folder-name keys are case-sensitive. The
        /// capacity of 100 is only the initial size.
        /// </summary>
        private static readonly IDictionary<string, ObjectTypeItem> _objectTypeItemsCacheByFolderName =
            new Dictionary<string, ObjectTypeItem>(100);
        private static readonly IDictionary<byte, ObjectTypeItem> _objectTypeItemsCacheById =
            new Dictionary<byte, ObjectTypeItem>(100);

        #endregion
    }
}
