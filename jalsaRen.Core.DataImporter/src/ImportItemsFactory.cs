/*
 * Walks the rows of a loaded DataTable one at a time and turns each row into an
 * ImportItemContainer, reporting whole-number percent progress. LoadData must be called before
 * GetNextImportItemContainerToImport, and calling it again resets the cursor to the first row. For
 * each row the factory decides whether it matches an existing item. It first tries a mapped
 * item-identifier column holding a Guid, which must exist in the folder. Failing that, it tries
 * the columns marked unique for the folder's object type. The Guid it finds, or null for a new
 * item, is handed to the container.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Permissions;
using jalsaRen.Core.DataImporter.Data;
using jalsaRen.Core.DataImporter.Exceptions;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Interfaces.DataImport;
using jalsaRen.Core.Interfaces.DataImport.Interfaces;

namespace jalsaRen.Core.DataImporter
{
    /// <summary>
    /// Subclasses can change how rows are matched to existing items by overriding
    /// GetExistingItemIdentificator.
    /// </summary>
    public abstract class ImportItemsFactory
    {
        protected readonly IUserLicenseLocalItemStore itemStore;
        protected readonly string folderName;
        private readonly IImportBusinessObjectFactory importBusinessObjectFactory;

        /// <summary>
        /// Index of the next row to hand out; advanced by each successful
        /// GetNextImportItemContainerToImport call.
        /// </summary>
        private int currentRowIndex;
        /// <summary>
        /// Stays null until LoadData runs, which is how the iterator detects it was never loaded.
        /// </summary>
        private DataTable data;

        /// <summary>
        /// Rejects a null store or factory and a null or empty folder name, so later lookups can
        /// use all three without checks.
        /// </summary>
        public ImportItemsFactory(IUserLicenseLocalItemStore itemStore, string folderName, IImportBusinessObjectFactory importBusinessObjectFactory)
        {
            if (itemStore == null)
            {
                throw new ArgumentNullException("itemStore");
            }

            if (String.IsNullOrEmpty(folderName))
            {
                throw new ArgumentException("'folderName' cannot be null or empty.", "folderName");
            }

            if (importBusinessObjectFactory == null)
            {
                throw new ArgumentNullException("importBusinessObjectFactory");
            }

            this.itemStore = itemStore;
            this.folderName = folderName;
            this.importBusinessObjectFactory = importBusinessObjectFactory;
        }

        public void LoadData(DataTable data)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }

            currentRowIndex = 0;
            this.data = data;
        }
 
        public bool GetNextImportItemContainerToImport(IImportFieldsProvider importFieldsProvider, bool processWorkflowActions, bool createCompanyWhileImportingContacts, out ImportItemContainer importItemContainer, out int progress)
        {
            if (data == null)
            {
                throw new InvalidOperationException("LoadData must be processed first.");
            }

            // Once every row has been handed out, further calls keep returning false with a null
            // container and 100 percent progress.
            if (currentRowIndex >= data.Rows.Count)
            {
                importItemContainer = null;
                progress = 100;
                return false;
            }

            var dataRow = data.Rows[currentRowIndex];
            var existingItemIdentificator = GetExistingItemIdentificator(dataRow, importFieldsProvider);
            importItemContainer = new ImportItemContainer(importBusinessObjectFactory, itemStore, dataRow, folderName, existingItemIdentificator, processWorkflowActions, createCompanyWhileImportingContacts);
            // Integer division after advancing the cursor: with 3 rows the calls report 33, 66 and
            // 100.
            progress = (++currentRowIndex) * 100 / data.Rows.Count;
            return true;
        }

        /// <summary>
        /// Matching by explicit Guid takes priority, and unique fields are consulted only when no
        /// Guid was supplied.
        /// </summary>
        protected virtual Guid? GetExistingItemIdentificator(DataRow dataRow, IImportFieldsProvider importFieldsProvider)
        {
            var itemGuid = GetExistingItemIdentificatorByItemGuid(dataRow, importFieldsProvider);
            if (itemGuid != null)
            {
                return itemGuid;
            }

            return GetExistingItemIdentificatorByUniqueFields(dataRow, importFieldsProvider);
        }

        /// <summary>
        /// Returns null when the identifier field is unmapped, the mapped column is absent from the
        /// table, or the cell yields no Guid.
        /// </summary>
        private Guid? GetExistingItemIdentificatorByItemGuid(DataRow dataRow, IImportFieldsProvider importFieldsProvider)
        {
            var itemIdentificatorField = importFieldsProvider.GetItemIdentificatorField();

            var columnName = itemIdentificatorField.MappedExcelField;
            if (columnName == null)
            {
                return null;
            }

            if (!dataRow.Table.Columns.Contains(columnName))
            {
                return null;
            }

            var itemIdentificator = Convert.ToString(dataRow.GetColumnValueNormalized(columnName)).ToNullableGuid();
            if (itemIdentificator == null)
            {
                return null;
            }

            // A Guid that is given but not found in this folder throws InvalidItemIdException
            // instead of being imported as a new item.
            if (!itemStore.ItemExists(itemIdentificator.Value, folderName))
            {
                throw new InvalidItemIdException(itemIdentificator.Value);
            }

            return itemIdentificator.Value;
        }

        /// <summary>
        /// Try to find existing item by unique columns in existing folder. 
        /// </summary>
        private Guid? GetExistingItemIdentificatorByUniqueFields(DataRow dataRow, IImportFieldsProvider importFieldsProvider)
        {
            // The unique columns are defined per object type, so the folder is first resolved to
            // its object type id.
            var objectTypeId = ObjectTypeItem.ObjectTypeId(itemStore, folderName);

            var parameters = new[]
                                 {
                                     new DbQueryParameter("@Mandatory", (byte)ColumnMandatoryType.Unique), 
                                     new DbQueryParameter("@ObjectTypeID", objectTypeId)
                                 };
            const string sql = "SELECT ColumnName FROM ColumnPermissions WHERE ItemState <> 3 AND Mandatory = @Mandatory AND ObjectTypeID = @ObjectTypeID";
            var set = itemStore.SearchItemsIntoDataSet(sql, parameters);
            if (!set.DataSetHasData())
            {
                return null;
            }

            // Reads the first column of each result row as the internal names of the columns
            // flagged unique.
            var columnsNames = (from DataRow row in set.Tables[0].Select() select row[0]).Cast<string>();
            var query = String.Empty;

            var queryParameters = new List<DbQueryParameter>();

            foreach (var uniqueColumnInternalName in columnsNames)
            {
                // Every unique column must be known to the fields provider; an unknown name throws
                // rather than being silently ignored.
                var uniqueField = importFieldsProvider.Fields.FirstOrDefault(x => x.InternalName == uniqueColumnInternalName);
                if (uniqueField == null)
                {
                    throw new InvalidOperationException("'" + uniqueColumnInternalName + "' is unknown column internal name.");
                }

                // Unique columns that are unmapped, absent from the table, or null in this row add
                // no condition.
                if (String.IsNullOrEmpty(uniqueField.MappedExcelField))
                {
                    continue;
                }

                if (dataRow.Table.Columns.Contains(uniqueField.MappedExcelField))
                {
                    var value = dataRow.GetColumnValueNormalized(uniqueField.MappedExcelField);
                    if (value == null)
                    {
                        continue;
                    }

                    if (query.Length > 0)
                    {
                        query += " AND ";
                    }

                    // Conditions are joined with AND, one parameter per column: with unique
                    // columns Email and Code where only Email has a value, the query is "Email =
                    // @Email".
                    query += (uniqueColumnInternalName + " = @" + uniqueColumnInternalName);
                    queryParameters.Add(new DbQueryParameter("@" + uniqueColumnInternalName, value));
                }
            }

            // With no usable unique value there is nothing to match on, so the row is treated as
            // new without searching.
            if (queryParameters.Count == 0)
            {
                return null;
            }

            var foundItems = itemStore.SearchItemsIdentifiers(query, folderName, queryParameters.ToArray());
            if (foundItems.IsEmpty())
            {
                return null;
            }

            // More than one match means the unique values are not unique in the folder, and the
            // import of this row throws.
            if (foundItems.Length > 1)
            {
                throw new InvalidOperationException("Duplicities were found in unique fields during import");
            }

            return foundItems.First().ItemGuid;
        }
    }
}
