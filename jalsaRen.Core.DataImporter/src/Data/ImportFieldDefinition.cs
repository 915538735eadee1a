/*
 * Describes one target column of a table view for import. The constructor reads the column from
 * the TableView and sorts it into at most one kind: category, workflow, currency, default currency
 * price, enumeration, multi-value, date, boolean, numeric, relation, foreign key, phone or text.
 * It sets the matching flag and any extra detail, such as the enumeration type or the related
 * table. A processor claims the field with ReserveFor, so only one holds it at a time, and frees
 * it with Release. MappedExcelField is set from outside and links the definition to the
 * spreadsheet column that ImportItemContainer reads cell values from.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using jalsaRen.Core.Constants;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.DataImporter.Interfaces;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Interfaces.DataImport;
using jalsaRen.Core.Xml.TableDefinition;

using JetBrains.Annotations;

namespace jalsaRen.Core.DataImporter.Data
{
    public class ImportFieldDefinition : IImportFieldDefinition
    {
        /// <summary>
        /// Columns the currency helper lists as currency fields for the folder, without duplicates.
        /// It is filled only in the constructor and used there to pick the currency kind.
        /// </summary>
        private readonly List<string> currencyFieldNames = new List<string>();

        /// <summary>
        /// Columns the helper lists as default-currency price fields for the folder. A column in
        /// both lists counts as a currency field, because that test comes first.
        /// </summary>
        private readonly List<string> defaultCurrencyPriceFieldNames = new List<string>();

        /// <summary>
        /// Construction throws in three cases: the column type fits no kind, a relation or link
        /// column has no relation type, or it has no related table. So no definition is ever
        /// returned without a kind, except for ItemID.
        /// </summary>
        public ImportFieldDefinition(
            [NotNull] ILocalItemStore itemStore,
            [NotNull] TableView tableView,
            [NotNull] string columnName,
            [NotNull] string folderName)
        {
            TableColumn = tableView.GetColumn(columnName);
            DisplayName = TableColumn.Caption;
            InternalName = TableColumn.ColumnName;
            IsSystem = TableColumn.IsSystem;

            // The ItemID column keeps only its names and IsSystem. It skips the currency lookups,
            // gets no kind flag, and IsAdditionalField stays false.
            if (columnName == "ItemID")
            {
                return;
            }

            var currencyExchangeHelper = new CurrencyExchangeRateHelper(itemStore, false);
            // A null list from the helper is replaced by an empty array, so the Contains checks
            // below fail instead of throwing.
            defaultCurrencyPriceFieldNames.AddRange(
                currencyExchangeHelper.GetPriceColumnNames(
                    folderName, PriceColumnInformationType.CurrencyExchangeDefaultPriceFields) ?? new string[0]);
            currencyFieldNames.AddRange(
                currencyExchangeHelper.GetPriceColumnNames(
                    folderName, PriceColumnInformationType.CurrencyExchangeCurrencyFields)
                    ?.Distinct() ?? new string[0]);
            // The tests run in this fixed order and stop at the first match, so name-based kinds
            // win over the column type. For example, a numeric column that is also listed as a
            // currency field becomes IsCurrencyField and never gets NumericFormat.
            if (TableColumn.ColumnName == "Categories")
            {
                IsCategoryField = true;
            }
            else if (IsFieldRelatedToWorkflow(tableView))
            {
                IsWorkflowField = true;
            }
            else if (currencyFieldNames.Contains(TableColumn.ColumnName))
            {
                IsCurrencyField = true;
            }
            else if (defaultCurrencyPriceFieldNames.Contains(TableColumn.ColumnName))
            {
                IsDefaultCurrencyPriceField = true;
            }
            else if (TableColumn.Type == ColumnType.Enumeration)
            {
                IsEnumerationField = true;
                EnumerationType = TableColumn.EnumType;
            }
            else if (TableColumn.Type == ColumnType.MultiValue)
            {
                // A multi-value column with an enumeration type is a multi-value enumeration. With
                // none, it is treated as a multi-value relation.
                if (!string.IsNullOrEmpty(TableColumn.EnumType))
                {
                    IsMultiValueEnumerationField = true;
                    EnumerationType = TableColumn.EnumType;
                }
                else
                {
                    IsMultiValueRelationField = true;
                }
            }
            else if (IsColumnOfTypeDate(TableColumn.Type))
            {
                IsDateTimeField = true;
            }
            else if (TableColumn.Type == ColumnType.Boolean)
            {
                IsBooleanField = true;
            }
            else if (TableColumn.Type == ColumnType.Numeric)
            {
                NumericFormat = TableColumn.Format;
                IsNumericField = true;
            }
            else if (TableColumn.Type == ColumnType.Relation || TableColumn.Type == ColumnType.Link)
            {
                // Link columns share the relation kind. Both RelationType and RelatedTable must be
                // non-empty, or construction fails.
                IsRelationField = true;
                if (String.IsNullOrEmpty(TableColumn.RelationType))
                {
                    throw new InvalidOperationException("RelationType has to be specified");
                }

                if (String.IsNullOrEmpty(TableColumn.RelatedTable))
                {
                    throw new InvalidOperationException("RelatedTable has to be specified");
                }

                RelatedTable = TableColumn.RelatedTable;
                RelationType = TableColumn.RelationType;
            }
            else if (TableColumn.Type == ColumnType.ForeignKey)
            {
                IsForeignKeyField = true;
                // ForeignKeyTable comes from the column's Table property, not from RelatedTable.
                ForeignKeyTable = TableColumn.Table;
            }
            else if (TableColumn.Type == ColumnType.PhoneNumber)
            {
                IsPhoneNumberField = true;
            }
            else if (IsColumnOfTypeText(TableColumn.Type))
            {
                IsTextField = true;
            }
            else
            {
                // Reached by any ColumnType not tested above. The message names the column, so the
                // failing mapping can be found.
                throw new InvalidOperationException(
                    "Unable to determine column type for '" + TableColumn.ColumnName + "'");
            }

            // Computed for every column that got a kind, whichever kind it was.
            IsAdditionalField = AdditionalFieldsManager.IsAdditionalFieldColumn(TableColumn.ColumnName);
        }

        /// <summary>
        /// The processor that currently owns this field; null while unclaimed.
        /// </summary>
        public IImportItemProcessor Processor { get; private set; }

        public string DisplayName { get; }

        public string InternalName { get; }

        public bool IsSystem { get; }

        /// <summary>
        /// Caption of the spreadsheet column mapped to this field, or null when unmapped. In that
        /// case ImportItemContainer.GetOriginalDataValue returns null for the field.
        /// </summary>
        public string MappedExcelField { get; set; }

        public string EnumerationType { get; }

        public string RelatedTable { get; }

        public string ForeignKeyTable { get; }

        public string RelationType { get; }

        public bool IsCategoryField { get; }

        public bool IsTextField { get; }

        public bool IsBooleanField { get; }

        public bool IsEnumerationField { get; }

        public bool IsMultiValueEnumerationField { get; }

        public bool IsMultiValueRelationField { get; }

        public bool IsRelationField { get; }

        public bool IsNumericField { get; }

        public bool IsDateTimeField { get; }

        public bool IsForeignKeyField { get; }

        public bool IsAdditionalField { get; }

        public bool IsPhoneNumberField { get; }

        public bool IsWorkflowField { get; }

        public bool IsCurrencyField { get; }

        public bool IsDefaultCurrencyPriceField { get; }

        public string NumericFormat { get; }

        /// <summary>
        /// Claims the field for one processor. A second claim throws until Release clears the
        /// owner, even when the same processor asks again.
        /// </summary>
        protected internal void ReserveFor(IImportItemProcessor processor)
        {
            if (Processor != null)
            {
                throw new InvalidOperationException("Item already has a processor");
            }

            Processor = processor;
        }

        /// <summary>
        /// Clears the owner without any check, so any caller can release a field, whoever claimed
        /// it.
        /// </summary>
        public void Release()
        {
            Processor = null;
        }

        public TableColumn TableColumn { get; }

        public override string ToString()
        {
            return DisplayName;
        }

        private bool IsColumnOfTypeText(ColumnType columnType)
        {
            return columnType == ColumnType.Text || columnType == ColumnType.LongText || columnType == ColumnType.RichText;
        }

        private bool IsColumnOfTypeDate(ColumnType columnType)
        {
            return columnType == ColumnType.Date || columnType == ColumnType.DateTime || columnType == ColumnType.Time
                   || columnType == ColumnType.DateTimeOffset || columnType == ColumnType.Duration;
        }

        /// <summary>
        /// StateEn itself always counts. The table's item type field counts only when the view also
        /// has a StateEn column; otherwise it falls through to the type-based tests.
        /// </summary>
        private bool IsFieldRelatedToWorkflow(TableView tableView)
        {
            if (TableColumn.ColumnName == "StateEn")
            {
                return true;
            }

            return TableColumn.ColumnName == CommonSystemFields.GetItemTypeFieldName(tableView.TableName)
                   && IsWorkflowEnabled(tableView);
        }

        private bool IsWorkflowEnabled(TableView tableView)
        {
            return tableView.GetAllColumnNames().Contains("StateEn");
        }
    }
}
