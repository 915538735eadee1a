/*
 * Builds data sources for lookup editors bound to table columns, and reports through out
 * parameters which fields to display and use as keys. GetCachedRelationDataSource serves Relation
 * columns with instant-feedback sources, and also returns an optional unbound placeholder item and
 * the IDisposable objects the source was built with. GetGridLookUpEditDataSource serves Enum, Date
 * and ForeignKey columns through DataViewCache and refuses Relation columns.
 * GetMultiSelectComboBoxDataSource loads the related table, from the cache or by a query built
 * from the column's filter.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.Data;
using jalsaRen.Core.GUI.Data.DatabaseObjectDescriptors;
using jalsaRen.Core.GUI.Dialogs;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Modules;
using jalsaRen.Core.Xml.TableDefinition;

namespace jalsaRen.Core.GUI.RepositoryItems
{
    public static class RepositoryItemsHelper
    {
        public static object GetCachedRelationDataSource(IUserLicenseLocalItemStore itemStore, string folderName, 
            TableColumn tableColumn, out string displayField, out string keyField, out TableView tableView, out bool isTextValueAllowed, 
            out UnboundOutlookItem unboundItem, out IDisposable[] disposableObjects)
        {
            // Only the single-table, text-allowed path below creates an unbound item, so it starts
            // as null for every other path.
            unboundItem = null;
            // A column that relates to more than one table is built from its own
            // TableDefinitionXml, and free text is not supported in that case.
            if (tableColumn.GetRelatedTablesAndRelationTypesFromExpression(out isTextValueAllowed).Count > 1)
            {
                if (isTextValueAllowed)
                {
                    throw new NotImplementedException();
                }

                if (String.IsNullOrEmpty(tableColumn.TableDefinitionXml))
                {
                    throw new InvalidOperationException("TableDefinitionXml is expected to be specified");
                }

                tableView = ModuleManager.GetTableDefinition(itemStore, folderName, tableColumn.TableDefinitionXml).DefaultView;

                // The display field falls back from the view, to the column, then to "FileAs".
                displayField = tableView.DisplayField ?? tableColumn.DisplayField ?? "FileAs";
                keyField = tableColumn.KeyField ?? "ItemID";

                // The descriptor type is resolved from the related table name, while the filter
                // comes from the view loaded above.
                Type type = DatabaseObjectDescriptorHelper.GetDatabaseObjectDescriptorTypeByViewName(tableColumn.RelatedTable);
                return XpoSessionHelper.CreateInstantFeedbackSource(itemStore, type, out disposableObjects, tableView.DataFilter);
            }

            var relTableDefinition = ModuleManager.GetTableDefinition(itemStore, tableColumn.RelatedTable, null);
            // A view whose name starts with "SingleRelationTextBox" wins over the default view. A
            // view with a null name counts as no match.
            tableView = relTableDefinition.TableViews.FirstOrDefault(x => x.Name?.StartsWith("SingleRelationTextBox") ?? false) ?? relTableDefinition.DefaultView;

            displayField = tableView.DisplayField ?? tableColumn.DisplayField ?? "FileAs";
            keyField = tableColumn.KeyField ?? "ItemID";
            // One server-mode provider feeds whichever of the two sources below is returned.
            var importantDataProvider = new GridDataProvider(itemStore, tableView, isServerMode: true);
            if (!isTextValueAllowed)
            {
                return XpoSessionHelper.CreateInstantFeedbackSource(itemStore, importantDataProvider, 
                    out disposableObjects, tableView.DataFilter);
            }

            // When free text is allowed, the unbound item goes into the source and also back to
            // the caller.
            unboundItem = new UnboundOutlookItem();
            return XpoSessionHelper.CreateInstantFeedbackSourceWithUnboundItem(itemStore, importantDataProvider, unboundItem,
                out disposableObjects, tableView.DataFilter);
        }

        public static DataView GetGridLookUpEditDataSource(ILocalItemStore itemStore, TableColumn tableColumn, out string displayField, out string keyField)
        {
            switch (tableColumn.Type)
            {
                case ColumnType.Enum:
                    var query = string.Empty;
                    if (!string.IsNullOrEmpty(tableColumn.WorkflowParentType))
                    {
                        // The language-code column itself is the display field. The key is always
                        // ItemID, and tableColumn.KeyField is ignored on this path.
                        displayField = ApplicationSettings.TwoLetterLangCode;
                        keyField = "ItemID";
                        // Finds the values of the enum type that Models links to the parent type
                        // named WorkflowParentType. Single quotes are doubled for the SQL literal,
                        // so O'Neil becomes O''Neil.
                        query = $"SELECT [EnumValues].[{keyField}], [EnumValues].[{displayField}], [EnumValues].[Visible], [EnumValues].[IsSystem] FROM [EnumValues] INNER JOIN [Models] ON [Models].[EnumTypeGUID] = [EnumValues].[EnumType] INNER JOIN [EnumValues] [EnumValuesTypes] ON [EnumValuesTypes].[ItemID] = [Models].[ParentType] INNER JOIN [EnumTypes] ON [EnumTypes].[ItemID] = [EnumValuesTypes].[EnumType] WHERE [EnumTypes].[EnumName] = '{tableColumn.WorkflowParentType.Replace("'", "''")}'";
                    }
                    else
                    {
                        displayField = "Text";
                        // IsNullOrEmpty treats an empty KeyField like null here, unlike the ??
                        // fallbacks elsewhere.
                        keyField = String.IsNullOrEmpty(tableColumn.KeyField) ? "ItemID" : tableColumn.KeyField;
                        // The localized column is aliased to Text, so the display field name does
                        // not depend on the language.
                        query = $"SELECT [EnumValues].[{keyField}], [EnumValues].[{ApplicationSettings.TwoLetterLangCode}] AS Text, [EnumValues].[Visible], [EnumValues].[IsSystem] FROM [EnumValues] INNER JOIN [EnumTypes] ON [EnumTypes].[ItemID] = [EnumValues].[EnumType] WHERE [EnumTypes].[EnumName] = '{tableColumn.EnumType?.Replace("'", "''")}'";
                    }

                    return DataViewCache.LoadDataViewFromQuery(itemStore, query, "EnumValues", keyField);

                case ColumnType.Date:
                case ColumnType.ForeignKey:

                    // Date and ForeignKey columns share the same cached two-field view of
                    // tableColumn.Table.
                    displayField = tableColumn.DisplayField ?? "FileAs";
                    keyField = tableColumn.KeyField ?? "ItemID";

                    return DataViewCache.LoadDataView(itemStore, keyField, displayField, tableColumn.Table);

                case ColumnType.Relation:
                    throw new InvalidOperationException($"{nameof (GetGridLookUpEditDataSource)} method cannot provide data source for columns of {ColumnType.Relation} type. " +
                        $"Use {nameof (GetCachedRelationDataSource)} method instead");

                default:
                    throw new NotImplementedException();
            }
        }

        public static DataView GetMultiSelectComboBoxDataSource(ILocalItemStore itemStore, TableColumn tableColumn, out string displayField)
        {
            displayField = tableColumn.RelatedDisplayField ?? tableColumn.DisplayField ?? "FileAs";

            // With no filter, the cached view keyed on ItemID is enough.
            if (String.IsNullOrEmpty(tableColumn.RelatedTableFilter))
            {
                return DataViewCache.LoadDataView(itemStore, "ItemID", displayField, tableColumn.RelatedTable);
            }


            StringBuilder query = new StringBuilder($"SELECT [ItemID], [{displayField}] ");

            // Each bracketed name in the filter is selected too, except one equal to the related
            // table name in any case. For "[Orders].[Status] = 1" with RelatedTable Orders, only
            // [Status] is added. The lazy match takes each bracket pair separately, and a name
            // that appears twice is appended twice.
            var matches = Regex.Matches(tableColumn.RelatedTableFilter, @"\[(.*?)\]");

            foreach (Match match in matches)
            {
                var column = match.Value.TrimStart('[').TrimEnd(']');
                if (!string.Equals(column, tableColumn.RelatedTable, StringComparison.InvariantCultureIgnoreCase))
                {
                    query.Append($", [{column}] ");
                }
            }

            // The filter text is used verbatim as the WHERE clause.
            query.Append($"FROM [{tableColumn.RelatedTable}] WHERE {tableColumn.RelatedTableFilter}");

            // This path queries the store directly instead of going through DataViewCache.
            var dataSet = itemStore.SearchItemsIntoDataSet(query.ToString());

            return dataSet.GetDataView(null);
        }
    }
}
