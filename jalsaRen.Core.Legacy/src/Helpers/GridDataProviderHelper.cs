/*
 * Works out which columns a grid over a table view needs and the .NET type of each. GetColumns
 * lists each database column of the view, followed by those of its required columns whose visual
 * style restriction is satisfied. It can also add the bracketed names from the active filter, then
 * removes duplicates. GetColumnsWithTypes can put a RowID key of type long first, then gives each
 * name a type, taking the database schema of the view's table when the definition names a table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.MSSQLDataInterface;
using jalsaRen.Core.Xml.TableDefinition;

namespace jalsaRen.Core.Helpers
{
    public class GridDataProviderHelper
    {
        public static Dictionary<string, Type> GetColumnsWithTypes(ILocalItemStore itemStore, TableView tableView, bool includeServerModeUniqueColumn, bool includeActiveFilterRelatedFieds = false)
        {
            var columns = new Dictionary<string, Type>();
            // RowID goes in first, so a view column also named RowID is skipped by the ContainsKey
            // check below and stays long.
            if (includeServerModeUniqueColumn)
                columns.Add("RowID", typeof(long));

            Dictionary<string, DatabaseColumn> databaseColumns = null;
            if (tableView.ParentDefinition.IsTableNameFilled)
            {
                var fields = itemStore.GetFields(tableView.TableName);
                // ToDictionary throws if the store returns the same column name twice.
                databaseColumns = fields.ToDictionary(x => x.ColumnName, y => y);
            }

            foreach (var columnName in GetColumns(tableView, includeActiveFilterRelatedFieds))
            {
                if (!columns.ContainsKey(columnName))
                    columns.Add(columnName, GetColumnType(columnName, tableView, databaseColumns));
            }

            return columns;
        }

        public static IEnumerable<string> GetColumns(TableView tableView, bool includeActiveFilterRelatedFieds = false)
        {
            return EnumerateColumns(tableView, includeActiveFilterRelatedFieds).Distinct();
        }

        private static IEnumerable<string> EnumerateColumns(TableView tableView, bool includeActiveFilterRelatedFieds)
        {
            foreach (var columnName in tableView.DatabaseColumns)
            {
                yield return columnName;

                var columnDefinition = tableView.GetColumn(columnName);
                if (!columnDefinition.RequiredColumns.IsEmpty())
                {
                    foreach (var requiredColumn in columnDefinition.RequiredColumns)
                    {
                        // Required columns are included only when their visual style restriction
                        // holds; the parent column is always yielded first.
                        if (requiredColumn.IsVisualStyleRestrictionSatisfied())
                            yield return requiredColumn.ColumnName;
                    }
                }
            }

            if (includeActiveFilterRelatedFieds && !String.IsNullOrEmpty(tableView.ActiveFilter))
            {
                foreach (var columnName in GetColumnNamesFromFilterString(tableView.ActiveFilter))
                    yield return columnName;
            }
        }

        private static IEnumerable<string> GetColumnNamesFromFilterString(string filter)
        {
            // The lazy match stops at the first closing bracket. For example, "[Name] = 'a' AND
            // [Age] > 3" yields Name and Age, with the brackets stripped by Substring.
            var matches = new Regex(@"\[(.*?)\]").Matches(filter);
            foreach (Match match in matches)
                yield return match.Value.Substring(1, match.Value.Length - 2);
        }

        private static Type GetColumnType(string columnName, TableView tableView, Dictionary<string, DatabaseColumn> databaseColumns = null)
        {
            Type type;
            var column = tableView.GetColumn(columnName);
            // Columns with a workflow parent type are always typed as string, and this check runs
            // before any schema lookup.
            if (!String.IsNullOrEmpty(column?.WorkflowParentType))
                return typeof(string);

            DatabaseColumn databaseColumn;
            // The type comes from the first source that knows the column: the database schema,
            // then the view column's DataType, then the cached-column check, which gives string.
            // Otherwise the method throws.
            if (databaseColumns != null && databaseColumns.TryGetValue(columnName, out databaseColumn))
                type = Type.GetType(databaseColumn.FrameworkDataType);
            else if (column != null)
                type = column.DataType;
            else if (MSSQLItemStore.IsCachedColumn(columnName))
                return typeof(string);
            else
                throw new InvalidOperationException("'" + columnName + "' is unknown column name");

            // System.Object from either source is rejected, so every returned column has a
            // specific type.
            if (type == typeof(object))
                throw new InvalidOperationException("Type of the column '" + columnName + "' cannot be System.Object");

            return type;
        }
    }
}
