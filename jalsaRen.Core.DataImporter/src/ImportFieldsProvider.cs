/*
 * Builds the list of importable field definitions for a folder from its table definition's default
 * view, then hands out subsets by field kind. The constructor stores the view before
 * LoadUserFields runs. LoadUserFields first extends ignoredColumnNames with the folder's price
 * columns and composite-field columns, then skips those, the fixed "DefaultCurrencyEn" name and
 * any name ending in "Grouped". Fields is fixed after construction. Each kind's subset is filtered
 * from it on first request and cached in its own field until PurgeCache.
 */
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.DataImporter.Data;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Interfaces.DataImport;
using jalsaRen.Core.Modules;
using jalsaRen.Core.Xml.TableDefinition;
using System;
using System.Collections.Generic;
using System.Linq;

namespace jalsaRen.Core.DataImporter
{
    public class ImportFieldsProvider : IImportFieldsProvider
    {
        protected readonly ILocalItemStore itemStore;
        private readonly TableDefinition tableDefinition;
        private readonly TableView tableView;
        private IImportFieldDefinition categoryField;
        /// <summary>
        /// Each of these caches holds null until first requested. A kind with no matching fields
        /// stays null, so its filter reruns on every call.
        /// </summary>
        private IImportFieldDefinition[] textFields;
        private IImportFieldDefinition[] enumerationFields;
        private IImportFieldDefinition[] multiValuesEnumerationFields;
        private IImportFieldDefinition[] dateTimeFields;
        private IImportFieldDefinition[] booleanFields;
        private IImportFieldDefinition[] foreignKeyFields;
        private IImportFieldDefinition[] numericFields;
        private IImportFieldDefinition[] phoneNumberFields;
        private IImportFieldDefinition[] relationFields;
        private IImportFieldDefinition[] workflowFields;
        private IImportFieldDefinition[] defaultCurrencyFields;
        private IImportFieldDefinition[] defaultCurrencyPriceFields;

        /// <summary>
        /// Loads the table definition through the static helper, which checks the arguments before
        /// the chained constructor checks them again.
        /// </summary>
        public ImportFieldsProvider(IUserLicenseLocalItemStore itemStore, string folderName) :
            this(itemStore, folderName, GetTableDefinition(itemStore, folderName))
        { }

        /// <summary>
        /// Starts with one fixed name. LoadUserFields appends price and composite-field column
        /// names at construction, and the list keeps them for GetIgnoredColumnNames.
        /// </summary>
        private readonly List<string> ignoredColumnNames = new List<string> { "DefaultCurrencyEn" };

        public ImportFieldsProvider(ILocalItemStore itemStore, string folderName, TableDefinition tableDefinition)
        {
            if (itemStore == null)
			{
				throw new ArgumentNullException(nameof(itemStore));
			}
            if (string.IsNullOrEmpty(folderName))
			{
				throw new ArgumentNullException(nameof(folderName));
			}
			if (tableDefinition == null)
			{
				throw new ArgumentNullException(nameof(tableDefinition));
			}

			this.itemStore = itemStore;
            FolderName = folderName;
            this.tableDefinition = tableDefinition;
            // Must be set before LoadUserFields, which reads the view and throws when it is null.
            tableView = tableDefinition.DefaultView;
            Fields = LoadUserFields();
        }

        #region IImportFieldsProvider implementation

        public string FolderName
        {
            get;
        }


        /// <summary>
        /// Clears the per-kind caches so the next getter filters Fields again; the cached category
        /// field is kept.
        /// </summary>
        public void PurgeCache()
        {
            textFields = enumerationFields = multiValuesEnumerationFields = dateTimeFields = booleanFields =
                foreignKeyFields = numericFields = phoneNumberFields = relationFields = workflowFields =
                defaultCurrencyFields = null;
            defaultCurrencyPriceFields = null;
        }

        protected IImportFieldDefinition[] GetImportFields(Predicate<IImportFieldDefinition> match)
        {
            var importFieldDefinitions = Array.FindAll(Fields, match);
            // Returns null rather than an empty array when nothing matches, so callers get null
            // for a kind with no fields.
            return importFieldDefinitions.IsEmpty() ? null : importFieldDefinitions;
        }

        protected IImportFieldDefinition GetImportField(Predicate<IImportFieldDefinition> match)
        {
            var importFields = GetImportFields(match);
            if (importFields.IsEmpty())
                return null;
            // More than one match is treated as an error, and no match yields null.
            if (importFields.Length > 1)
                 throw new InvalidOperationException("Multiple definitions returned");
            return importFields[0];
        }

        #endregion

        #region IImportFieldsProvider implementation
        public IImportFieldDefinition[] Fields { get; }

        public IImportFieldDefinition GetItemIdentificatorField()
        {
            // Single throws when Fields has no ItemID field or has more than one.
            return Fields.Single(x => x.InternalName == "ItemID");
        }

        public IImportFieldDefinition GetCategoryField()
        {
            return categoryField ?? 
                  (categoryField = GetImportField(x => x.IsCategoryField));
        }

        public IImportFieldDefinition[] GetTextFields()
        {
            return textFields ?? 
                  (textFields = GetImportFields(x => x.IsTextField));
        }

        public IImportFieldDefinition[] GetEnumerationFields()
        {
            return enumerationFields ?? 
                  (enumerationFields = GetImportFields(x => x.IsEnumerationField));
        }

        public IImportFieldDefinition[] GetMultiValuesEnumerationFields()
        {
            return multiValuesEnumerationFields ??
                  (multiValuesEnumerationFields = GetImportFields(x => x.IsMultiValueEnumerationField));
        }

        public IImportFieldDefinition[] GetDateTimeFields()
        {
            return dateTimeFields ?? 
                  (dateTimeFields = GetImportFields(x => x.IsDateTimeField));
        }

        public IImportFieldDefinition[] GetBooleanFields()
        {
            return booleanFields ?? 
                  (booleanFields = GetImportFields(x => x.IsBooleanField));
        }

        public IImportFieldDefinition[] GetForeignKeyFields()
        {
            return foreignKeyFields ?? 
                  (foreignKeyFields = GetImportFields(x => x.IsForeignKeyField));
        }

        public IImportFieldDefinition[] GetNumericFields()
        {
            return numericFields ?? 
                  (numericFields = GetImportFields(x => x.IsNumericField));
        }

        public IImportFieldDefinition[] GetPhoneNumberFields()
        {
            return phoneNumberFields ?? 
                  (phoneNumberFields = GetImportFields(x => x.IsPhoneNumberField));
        }

        public IImportFieldDefinition[] GetRelationFields()
        {
            return relationFields ?? 
                  (relationFields = GetImportFields(x => x.IsRelationField));
        }

        public IImportFieldDefinition[] GetWorkflowFields()
        {
            return workflowFields ?? 
                  (workflowFields = GetImportFields(x => x.IsWorkflowField));
        }

        public IImportFieldDefinition[] GetDefaultCurrencyFields()
        {
            return defaultCurrencyFields ?? 
                  (defaultCurrencyFields = GetImportFields(x => x.IsCurrencyField));
        }

        public IImportFieldDefinition[] GetDefaultCurrencyPriceFields()
        {
            return defaultCurrencyPriceFields ?? 
                  (defaultCurrencyPriceFields = GetImportFields(x => x.IsDefaultCurrencyPriceField));
        }

        public List<string> GetIgnoredColumnNames()
        {
            // Each name goes through GetExcelColumnCaption, so a name the view does not contain
            // yields a null entry.
            return ignoredColumnNames.Select(x => GetExcelColumnCaption(x)).ToList();
        }
        #endregion

        private static TableDefinition GetTableDefinition(IUserLicenseLocalItemStore itemStore, string folderName)
        {
            if (itemStore == null)
			{
			    throw new ArgumentNullException(nameof(itemStore));
			}
			if (string.IsNullOrEmpty(folderName))
			{
			    throw new ArgumentNullException(nameof(folderName));
			}

			return ModuleManager.GetTableDefinition(itemStore, folderName, null);
        }

        private ImportFieldDefinition[] LoadUserFields()
        {
            if (tableView == null)
			{
				throw new NullReferenceException(nameof(tableView));
			}
            var columns = new List<ImportFieldDefinition>();
            var columnNames = tableView.GetAllColumnNames();
            // Must run before the loop, because it appends the names the loop skips.
            // tableDefinition.TableName is passed as the helper's folder name.
            FillIgnoredColumns(itemStore, tableDefinition.TableName, columnNames);
            foreach (var columnName in columnNames)
            {
                // Names ending in "Grouped" are skipped in addition to the ignored list.
                if (ignoredColumnNames.Contains(columnName) || columnName.EndsWith("Grouped"))
                {
                    continue;
                }
                var definition = new ImportFieldDefinition(itemStore, tableView, columnName, tableView.TableName);
                columns.Add(definition);
            }
            return columns.ToArray();
        }

        private void FillIgnoredColumns(ILocalItemStore itemStore, string folderName, string[] columns)
        {
            var helper = new CurrencyExchangeRateHelper(itemStore, false);
            var priceColumns = helper.GetPriceColumnNames(folderName,
                PriceColumnInformationType.DefaultColumn,
                PriceColumnInformationType.AllColumns);
            
            // Price column names are added only when the helper returns any.
            if (!priceColumns.IsEmpty())
            {
                ignoredColumnNames.AddRange(priceColumns);
            }
            
            // Composite-field columns among the view's columns are excluded from import.
            var readOnlyColumns = tableView.GetAllColumns(x => columns.Contains(x.ColumnName))
                .Where(x => x.Type == ColumnType.CompositeField)
                .Select(x => x.ColumnName)
                .ToArray();

            ignoredColumnNames.AddRange(readOnlyColumns);
        }

        internal string GetExcelColumnCaption(string columnName)
        {
            // The identifier column maps to "#" instead of its view caption.
            if (columnName == "ItemID")
            {
                return "#";    
            }

            var column = tableView.GetColumn(columnName);
           
            // Null when the view has no such column.
            return column?.Caption;
        }
    }
}
