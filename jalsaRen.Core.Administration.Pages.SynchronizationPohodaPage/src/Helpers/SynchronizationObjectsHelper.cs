/*
 * Builds, caches and returns per-folder column lists: filtered table columns, DataColumn copies of
 * them, and the fields offered for synchronization. GetFolderTableColumnsInternal loads a folder's
 * table definition once, keeps only columns the server also reports, and stores them in a static
 * cache. The public methods prefix and clone those cached columns, convert them, or wrap them as
 * SynchronizationField objects, and they cache their own results. Three static dictionaries hold
 * the caches and one lock guards them, so every instance shares them until PurgeCache clears all
 * three. The folder "Common" is virtual: its fields are the ones that Projects and Leads share,
 * merged into one entry.
 */
using jalsaRen.Core.Administration.AdministrationPage;
using jalsaRen.Core.Administration.Pages.SynchronizationPohodaPage.Models;
using jalsaRen.Core.Api.Pohoda.Data.SynchronizationObjects;
using jalsaRen.Core.Api.Pohoda.Interfaces;
using jalsaRen.Core.Constants;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Permissions;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Modules;
using jalsaRen.Core.WebService;
using jalsaRen.Core.Xml.TableDefinition;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Data;

namespace jalsaRen.Core.Administration.Pages.SynchronizationPohodaPage.Helpers
{
    class SynchronizationObjectsHelper
    {
        /// <summary>
        /// Guards all three static caches. Because the caches are keyed only by folder name,
        /// whichever instance fills an entry first decides what every instance gets until
        /// PurgeCache runs.
        /// </summary>
        private static object _syncLock = new object();
        /// <summary>
        /// Name of the virtual folder that merges the Projects and Leads folders. It is compared
        /// against folder names passed in by callers.
        /// </summary>
        private const string CONTRACT_FOLDER_NAME = "Common";
        /// <summary>
        /// Prefix given to merged synchronization fields. It has the same text as
        /// CONTRACT_FOLDER_NAME but is used only by the nested field classes.
        /// </summary>
        private const string COMMON_FIELDS_PREFIX = "Common";
        /// <summary>
        /// Unprefixed, filtered table columns per folder, as built by
        /// GetFolderTableColumnsInternal. The stored instances are shared, so callers clone them
        /// before changing them.
        /// </summary>
        private static Dictionary<string, TableColumn[]> _tableColumns = new Dictionary<string, TableColumn[]>();
        /// <summary>
        /// DataColumns per folder, built from the prefixed output of GetFolderTableColumns.
        /// </summary>
        private static Dictionary<string, DataColumn[]> _folderFieldsCache = new Dictionary<string, DataColumn[]>();
        /// <summary>
        /// Finished synchronization field arrays per folder. The cached array itself is handed out.
        /// </summary>
        private static Dictionary<string, SynchronizationField[]> _synchronizationFieldsCache = new Dictionary<string, SynchronizationField[]>();


        private readonly jalsaRenWSManagementStore itemStore;
        private readonly AdditionalFieldsManager additionalFieldsManager;
        /// <summary>
        /// Format strings that keep a Decimal column typed as decimal in ConvertToDataColumn. A
        /// Decimal column with any other format becomes a string column.
        /// </summary>
        private readonly string[] numericFormat = new string[] { "C", "F", "G", "Q", "#0.## %" };


        #region Constructor
        internal SynchronizationObjectsHelper(jalsaRenWSManagementStore itemStore)
        {
            this.itemStore = itemStore;

            // The manager reads additional-field definitions through the same store that is used
            // for table definitions.
            additionalFieldsManager = new AdditionalFieldsManager(itemStore);
        }
        #endregion Constructor

        #region Methods

        /// <summary>
        /// Clears every cache under the shared lock, so the next call for any folder rebuilds its
        /// entries.
        /// </summary>
        internal static void PurgeCache()
        {
            lock (_syncLock)
            {
                _tableColumns.Clear();
                _folderFieldsCache.Clear();
                _synchronizationFieldsCache.Clear();
            }
        }

        /// <summary>
        /// For an ordinary folder, returns clones prefixed "Folder.Name" and drops af_ columns the
        /// additional-fields manager does not know. For Common, it keeps only Projects columns that
        /// have a matching Leads column. For example, paired additional columns af_1 and af_7
        /// become ColumnName "Projects.af_1/Leads.af_7" with Expression "ISNULL([Projects].[af_1],
        /// [Leads].[af_7])".
        /// </summary>
        internal IEnumerable<TableColumn> GetFolderTableColumns(string folderName)
        {
            if(folderName != CONTRACT_FOLDER_NAME)
            {
                List<TableColumn> additionalFields= new List<TableColumn>();
                foreach (var tableColumn in GetFolderTableColumnsInternal(folderName))
                {
                    if (!IsAdditionalFieldOfSupportedType(tableColumn, folderName))
                        continue;

                    // Cloning is needed because the source columns are the instances stored in
                    // _tableColumns; renaming them in place would alter the cache.
                    TableColumn tableAddtionalField = (TableColumn)tableColumn.Clone();
                    AddPrefix(tableAddtionalField, folderName);
                    additionalFields.Add(tableAddtionalField);
                }
                return additionalFields;
            }
            else
            {
                List<TableColumn> commonFields = new List<TableColumn>();
                var projectTableColumns = GetFolderTableColumnsInternal("Projects");
                var leadTableColumns = GetFolderTableColumnsInternal("Leads");

                foreach (var projectColumn in projectTableColumns)
                {
                    if (!IsAdditionalFieldOfSupportedType(projectColumn, "Projects"))
                        continue;

                    // The first Leads column accepted by IsCommonColumn is used; later matches are
                    // ignored.
                    var leadColumn = leadTableColumns.FirstOrDefault(x => IsCommonColumn(x, projectColumn));
                    if (leadColumn == null)
                        continue;

                    TableColumn commonField = (TableColumn)projectColumn.Clone();
                    // This sets the caption to "Common.<caption>". For additional-field pairs, the
                    // ColumnName it sets is replaced on the next lines.
                    AddPrefix(commonField, CONTRACT_FOLDER_NAME);

                    if (AdditionalFieldsManager.IsAdditionalFieldColumn(projectColumn.ColumnName))
                    {
                        commonField.ColumnName = "Projects." + projectColumn.ColumnName + "/Leads." + leadColumn.ColumnName;
                        if (!string.IsNullOrEmpty(projectColumn.Expression) || !string.IsNullOrEmpty(leadColumn.Expression))
                        {
                            // Merged additional columns get a generated ISNULL expression, so an
                            // existing expression on either side would be lost; such input is
                            // rejected instead.
                            throw new InvalidOperationException("Field is supposed to have no expression");
                        }

                        commonField.Expression = "ISNULL([Projects].[" + projectColumn.ColumnName + "], [Leads].[" + leadColumn.ColumnName + "])";
                    }
                    commonFields.Add(commonField);
                }

                return commonFields.ToArray();
            }
        }

        /// <summary>
        /// GetFieldsInternal reaches GetFolderTableColumnsInternal, which takes _syncLock again. C#
        /// locks are re-entrant on the same thread, so this nesting does not block.
        /// </summary>
        internal DataColumn[] GetFolderDataColumns(string folderName)
        {
            // The cache is read and filled only under the lock. Every caller gets
            // cloned columns, so changes a caller makes never reach the cached array.
            lock (_syncLock)
            {
                if (!_folderFieldsCache.ContainsKey(folderName))
                {
                    _folderFieldsCache.Add(folderName, GetFieldsInternal(folderName));
                }

                return _folderFieldsCache[folderName].Select(x => x.Clone()).ToArray();
            }
        }


        /// <summary>
        /// Get all enumerated fields
        /// </summary>
        internal TableColumn[] GetFolderEnumeratedTableColumns(string folderName)
        {
            if (folderName!= CONTRACT_FOLDER_NAME)
            {
            // Keeps columns that have an enum type or a lookup table, each returned as a prefixed
            // clone.
            var enumeratedTableColumns = GetFolderTableColumnsInternal(folderName)
                .Where(x => IsEnumeratedField(x))
                .Select(x => GetTableColumnWithPrefix(x, folderName));

            foreach (var column in enumeratedTableColumns)
            {
                column.ColumnName = GetFieldSignature(folderName, column.ColumnName);
            }


            return enumeratedTableColumns.ToArray();
            }
            else
            {
                // A Projects enumerated column is kept only when an enumerated Leads column
                // matches it under IsCommonColumn; the result carries the "Common." prefix.
                List<TableColumn> commonFields = new List<TableColumn>();
                var projectTableColumns = GetFolderTableColumnsInternal("Projects")
                    .Where(x => IsEnumeratedField(x))
                    .ToArray();
                var leadTableColumns = GetFolderTableColumnsInternal("Leads")
                    .Where(x => IsEnumeratedField(x))
                    .ToArray();

                foreach (var projectColumn in projectTableColumns)
                {
                    if (leadTableColumns.Any(x => IsCommonColumn(x, projectColumn)))
                    {
                        commonFields.Add(GetTableColumnWithPrefix(projectColumn, CONTRACT_FOLDER_NAME));
                    }
                }

                return commonFields.ToArray();
            }
        }

        /// <summary>
        /// On a cache miss the object's extra and ignored fields are read and the list is built.
        /// Later calls for the same folder name return the stored array, whatever object is passed.
        /// </summary>
        internal SynchronizationField[] GetSynchronizationFields(SynchronizationObjectBase synchronizationObject)
        {
            lock (_syncLock)
            {
                if (!_synchronizationFieldsCache.ContainsKey(synchronizationObject.SynchronizationFolderName))
                {
                    synchronizationObject.GetAdditionalSynchronizationFields(out var additionalSynchronizationFields, out var ignoredFields);

                    if (synchronizationObject.SynchronizationFolderName != CONTRACT_FOLDER_NAME)
                    {
                        _synchronizationFieldsCache.Add(synchronizationObject.SynchronizationFolderName,
                            GetSynchronizationFieldsInternal(synchronizationObject.SynchronizationFolderName, additionalSynchronizationFields, ignoredFields).ToArray());
                    }
                    else
                    {
                        // Both folder lists are built with the same extra fields and ignored
                        // names, so each extra field appears once per folder before merging.
                        var projectSynchronizationFields = GetSynchronizationFieldsInternal("Projects", additionalSynchronizationFields, ignoredFields);
                        var leadSynchronizationFields = GetSynchronizationFieldsInternal("Leads", additionalSynchronizationFields, ignoredFields);

                        var commonSynchronizationFields = new List<SynchronizationField>();
                        // Iterates over a snapshot because matched fields are removed from
                        // projectSynchronizationFields inside the loop. Each name match yields one
                        // Common field, and both originals are dropped so they are not added again
                        // below.
                        foreach (var projectField in projectSynchronizationFields.ToArray() )
                        {
                            var leadField = leadSynchronizationFields.FirstOrDefault(x => x.FieldNameWithoutPrefix == projectField.FieldNameWithoutPrefix);
                            if (leadField != null)
                            {
                                commonSynchronizationFields.Add(new CommonSynchronizationField(projectField));

                                leadSynchronizationFields.Remove(leadField);
                                projectSynchronizationFields.Remove(projectField);
                            }
                        }

                        // Pairs the remaining Projects additional fields with Leads additional
                        // fields that have the same unprefixed caption and data type. The paired
                        // fields are not removed, so they also appear on their own through the
                        // AddRange calls below.
                        foreach (var projectField in projectSynchronizationFields.ToArray()
                            .Where(x => x.IsAdditionalField))
                        {
                            var leadField = leadSynchronizationFields.FirstOrDefault(x => x.IsAdditionalField && projectField.CaptionWithoutPrefix ==
                            x.CaptionWithoutPrefix && projectField.DataType == x.DataType);
                            if (leadField != null)
                            {
                                commonSynchronizationFields.Add(new CommonAdditioanlSynchronizationField(projectField, leadField));
                            }
                        }

                        // Fields with no name match in the other folder are kept under their own
                        // folder, after the merged ones.
                        commonSynchronizationFields.AddRange(projectSynchronizationFields);
                        commonSynchronizationFields.AddRange(leadSynchronizationFields);

                        _synchronizationFieldsCache.Add(synchronizationObject.SynchronizationFolderName, commonSynchronizationFields.ToArray());
                    }
                }
                return _synchronizationFieldsCache[synchronizationObject.SynchronizationFolderName];
            }

        }

        #endregion Methods
        #region Helper methods
        /// <summary>
        /// Collects fields in three steps: plain table columns that pass
        /// IsFieldAvailableForSynchronization, then the folder's additional fields from the
        /// manager, then any extra fields supplied by the synchronization object.
        /// </summary>
        private List<SynchronizationField> GetSynchronizationFieldsInternal(string folderName, Dictionary<string, ISynchronizationField> additionalSynchronizationFields, string[] ignoredFields)
        {
            List<SynchronizationField> synchronizationFields = new List<SynchronizationField>();
            var synchronizationFieldCandidates = GetFolderTableColumnsInternal(folderName).Where(x => IsFieldAvailableForSynchronization(x, ignoredFields));
            foreach (var tableColumn in synchronizationFieldCandidates)
            {
                synchronizationFields.Add(new SynchronizationField(tableColumn, folderName));
            }

            var additionalFieldItemCandidates = additionalFieldsManager.GetFields(folderName);
            foreach(var additionalFieldItem in additionalFieldItemCandidates)
            {
                synchronizationFields.Add(new SynchronizationField(additionalFieldItem, folderName));
            }

            if (!additionalSynchronizationFields.IsEmpty())
            {
                AddNewSynchronizationFields(synchronizationFields, additionalSynchronizationFields.Values.ToArray(), folderName);
            }

            return synchronizationFields;
        }

        /// <summary>
        /// Runs under _syncLock, being called only from GetFolderDataColumns on a cache miss.
        /// </summary>
        private DataColumn[] GetFieldsInternal(string folderName)
        {
            return GetFolderTableColumns(folderName)
                .Select(x => ConvertToDataColumn(x))
                .ToArray();
        }

        /// <summary>
        /// Uses double-checked caching. The PermissionsManager is created outside the lock, and the
        /// second check ensures that only one of two racing callers adds the entry, so
        /// Dictionary.Add never meets a duplicate key.
        /// </summary>
        private IEnumerable<TableColumn> GetFolderTableColumnsInternal(string folderName)
        {
            lock (_syncLock)
            {
                if (_tableColumns.ContainsKey(folderName))
                {
                    return _tableColumns[folderName];
                }
            }

            PermissionsManager permissionsManager = PermissionsManager.CreateNonCachedInstanceForItemStoreUserGuid(itemStore);
            lock (_syncLock)
            {
                if (_tableColumns.ContainsKey(folderName))
                {
                    return _tableColumns[folderName];
                }
                TableDefinition tableDefinition = AdministrationPageBase.ModuleManager.GetTableDefinition(itemStore, permissionsManager, itemStore.UserLicenseHelper, folderName, null);
                if (tableDefinition == null)
                {
                    // A missing table definition is not cached, so the next call for this folder
                    // tries again.
                    return new TableColumn[0];
                }

                // Only columns that the server reports for the folder and that
                // IsIgnoredTableColumn accepts are stored; the names are still unprefixed.
                HashSet<string> serverColumns = new HashSet<string>(itemStore.GetColumns(folderName).Select(x => x.ColumnName));
                _tableColumns.Add(folderName, tableDefinition.DefaultView.GetAllColumnNames().Select(x => tableDefinition.DefaultView.GetColumn(x))
                    .Where(x => !IsIgnoredTableColumn(x) && serverColumns.Contains(x.ColumnName)).ToArray());

                return _tableColumns[folderName];
            }
        }

        /// <summary>
        /// Changes the column in place. An empty caption takes the already-prefixed name; for
        /// example, folder "Leads", column "Name" gives both "Leads.Name" without a double prefix.
        /// </summary>
        private void AddPrefix(TableColumn tableColumn, string folderName)
        {
            tableColumn.ColumnName = GetFieldSignature(folderName, tableColumn.ColumnName);
            tableColumn.Caption = string.IsNullOrEmpty(tableColumn.Caption) ? tableColumn.ColumnName : GetFieldSignature(folderName, tableColumn.Caption);
        }

        /// <summary>
        /// Unlike AddPrefix, this works on a clone and prefixes the caption even when it is empty.
        /// </summary>
        private TableColumn GetTableColumnWithPrefix(TableColumn tableColumn, string prefix)
        {
            var tableColumnWithPrefix = (TableColumn)tableColumn.Clone();
            tableColumnWithPrefix.ColumnName = GetFieldSignature(prefix, tableColumn.ColumnName);
            tableColumnWithPrefix.Caption = GetFieldSignature(prefix, tableColumn.Caption);

            return tableColumnWithPrefix;
        }

        /// <summary>
        /// For example, ("Projects", "Name") gives "Projects.Name".
        /// </summary>
        protected string GetFieldSignature(string folderName, string fieldName)
        {
            return folderName + "." + fieldName;
        }

        /// <summary>
        /// Maps a column type to a .NET type for a DataColumn with the same name and caption. For
        /// example, a Decimal column with format "F" becomes decimal, while one with format "N0"
        /// falls through to string.
        /// </summary>
        private DataColumn ConvertToDataColumn(TableColumn tableColumn)
        {
            Type type;

            switch (tableColumn.Type)
            {
                case ColumnType.Decimal:
                    if (!numericFormat.Contains(tableColumn.Format))
                    {
                        // The goto reuses the string mapping of the CharX case.
                        goto case ColumnType.CharX;
                    }

                    type = typeof(decimal);
                    break;
                case ColumnType.Float:
                case ColumnType.Money:
                    type = typeof(decimal);
                    break;
                case ColumnType.Boolean:
                    type = typeof(bool);
                    break;
                case ColumnType.CharX:
                case ColumnType.Memo:
                case ColumnType.WideChar:
                    type = typeof(string);
                    break;
                case ColumnType.Date:
                case ColumnType.DateTime:
                case ColumnType.Time:
                    type = typeof(DateTime);
                    break;
                // Reference, record, check-item, image, participant and password columns are all
                // typed as Guid.
                case ColumnType.FolderReference:
                case ColumnType.FolderRecordID:
                case ColumnType.CheckItem:
                case ColumnType.Image:
                case ColumnType.NotificationOrParticipant:
                case ColumnType.Password:
                    type = typeof(Guid);
                    break;
                // Columns from GetFolderTableColumnsInternal never reach these cases, because
                // IsIgnoredTableColumn drops both types.
                case ColumnType.TableColumnType:
                case ColumnType.Unknown:
                    throw new InvalidOperationException($"{tableColumn.Type} is unsupported TableColumn Type");
                default:
                    throw new InvalidOperationException($"{tableColumn.Type} is unknown TableColumn Type");
            }

            return new DataColumn(tableColumn.ColumnName, type)
            {
                Caption = tableColumn.Caption
            };
        }

        /// <summary>
        /// Each extra field takes the caption of the unprefixed table column with the same name, or
        /// falls back to its own field name when the folder has no such column.
        /// </summary>
        private void AddNewSynchronizationFields(List<SynchronizationField> synchronizationFields, ISynchronizationField[] fields, string folderName)
        {
            var tableColumns = GetFolderTableColumnsInternal(folderName);
            foreach (var field in fields)
            {
                var tableColumn = tableColumns.FirstOrDefault(x => x.ColumnName == field.FieldName);
                var fieldCaption = field.FieldName;
                if (tableColumn != null)
                {
                    fieldCaption = tableColumn.Caption;
                }

                synchronizationFields.Add(new SynchronizationField(itemStore, field, fieldCaption, folderName));
            }
        }

        /// <summary>
        /// Excludes computed columns, af_ columns (added separately from the manager), names ending
        /// in "En" or "GUID", the caller's ignored names, and common system fields.
        /// </summary>
        private bool IsFieldAvailableForSynchronization(TableColumn tableColumn, string[] ignoredFields = null)
        {
            var columnName = tableColumn.ColumnName;
            if (!string.IsNullOrEmpty(tableColumn.Expression))
                return false;
            if (columnName.StartsWith("af_"))
            {
                return false;
            }
            if (columnName.EndsWith("En"))
            {
                return false;
            }
            if (columnName.EndsWith("GUID"))
            {
                return false;
            }
            if (!ignoredFields.IsEmpty() && ignoredFields.Contains(columnName))
            {
                return false;
            }

            if (CommonSystemFields.Collection.Contains(columnName))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Columns without the af_ prefix always pass. An af_ column passes only if the manager
        /// lists a field with that column name for the folder.
        /// </summary>
        private bool IsAdditionalFieldOfSupportedType(TableColumn tableColumn, string folderName)
        {
            if (!tableColumn.ColumnName.StartsWith("af_"))
            {
                return true;
            }

            var additionalField = additionalFieldsManager.GetFields(folderName).FirstOrDefault(x => x.ColumnName == tableColumn.ColumnName);

            if (additionalField == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Two additional-field columns match when their items have the same name and type and that
        /// type is one of the five simple kinds. Otherwise the column names must be equal, with the
        /// same enum type and lookup table, except for TypeEn, which matches on name alone.
        /// </summary>
        private bool IsCommonColumn(TableColumn leadTableColumn, TableColumn projectTableColumn)
        {

            if (AdditionalFieldsManager.IsAdditionalFieldColumn(leadTableColumn.ColumnName) && AdditionalFieldsManager.IsAdditionalFieldColumn(projectTableColumn.ColumnName))
            {
                var leadAdditionalFieldItem = additionalFieldsManager.GetAdditionalFieldItem("Leads", leadTableColumn.ColumnName);
                var projectAdditionalFieldItem = additionalFieldsManager.GetAdditionalFieldItem("Projects", projectTableColumn.ColumnName);

                if (leadAdditionalFieldItem.Name != projectAdditionalFieldItem.Name || leadAdditionalFieldItem.Type != projectAdditionalFieldItem.Type)
                {
                    return false;
                }
                switch (leadAdditionalFieldItem.Type)
                {
                    case AdditionalFieldType.CheckBox:
                    case AdditionalFieldType.DateEdit:
                    case AdditionalFieldType.NumericBox:
                    case AdditionalFieldType.TextBox:
                    case AdditionalFieldType.MemoBox:
                       return true;
                    default:
                        return false;
                }
            }
            else
            {
                if (leadTableColumn.ColumnName != projectTableColumn.ColumnName)
                {
                    return false;
                }
                else
                {
                    if (leadTableColumn.ColumnName == "TypeEn")
                    {
                        return true;
                    }
                    return leadTableColumn.EnumType == projectTableColumn.EnumType && leadTableColumn.Table == projectTableColumn.Table;
                }
            }
        }

        /// <summary>
        /// Drops columns of unknown or table type, grouped columns, ItemID, and names starting with
        /// an underscore.
        /// </summary>
        private bool IsIgnoredTableColumn(TableColumn tableColumn)
        {
            if (tableColumn.Type == ColumnType.Unknown || tableColumn.Type == ColumnType.TableColumnType)
            {
                return true;
            }

            if (tableColumn.ColumnName.EndsWith("Grouped"))
            {
                return true;
            }

            if (tableColumn.ColumnName == "ItemID")
            {
                return true;
            }

            // duplicated SYSTEM fields
            if (tableColumn.ColumnName.StartsWith("_"))
            {
                return true;
            }

            return false;
        }

        private bool IsEnumeratedField(TableColumn tableColumn)
        {
            // A column counts as enumerated when it has an enum type or a lookup table.
            return !string.IsNullOrEmpty(tableColumn.EnumType) || !string.IsNullOrEmpty(tableColumn.Table);
        }

        #endregion Helper methods

        #region Nested classes
        /// <summary>
        /// Re-labels a name-matched field under the "Common" prefix, keeping its unprefixed name,
        /// caption and data type.
        /// </summary>
        private class CommonSynchronizationField : SynchronizationField
        {
            internal CommonSynchronizationField(SynchronizationField synchronizationField)
                : base(COMMON_FIELDS_PREFIX, synchronizationField.FieldNameWithoutPrefix, synchronizationField.CaptionWithoutPrefix)
            {
                DataType = synchronizationField.DataType;
            }
        }

        private class CommonAdditioanlSynchronizationField : SynchronizationField
        {
            internal CommonAdditioanlSynchronizationField(SynchronizationField synchronizationFieldA, SynchronizationField synchronizationFieldB)
                : base(COMMON_FIELDS_PREFIX, synchronizationFieldA.FieldName + "/" + synchronizationFieldB.FieldName, synchronizationFieldA.CaptionWithoutPrefix)
            {
                IsAdditionalField = true;
                DataType = synchronizationFieldA.DataType;
            }

            /// <summary>
            /// Returns the name without the prefix passed to the base constructor, so the joined
            /// folder names remain the whole field name.
            /// </summary>
            public override string FieldName
            {
                get
                {
                    return FieldNameWithoutPrefix;
                }
            }

            public override string Caption
            {
                get
                {
                    // Adds the joined field name in parentheses, which tells apart two pairs that
                    // share a caption.
                    return CaptionWithPrefix + " (" + FieldName + ")";
                }
            }
        }
        #endregion Nested classes
    }
}
