/*
 * Column-definition helpers: recognising relation columns that list themselves among their
 * required columns, and turning a grouped column name back into its base name.
 */
using jalsaRen.Core.Xml.TableDefinition;
using System.Linq;

namespace jalsaRen.Core.Extensions
{
    public static class TableColumnExtensions
    {
        public static bool IsUnboundItemEnabledRelationField(this TableColumn tableColumn)
        {
            if (tableColumn.Type != ColumnType.ctCachedRelation)
            {
                return false;
            }
            // Only a cached-relation column whose RequiredColumns include an entry with its own
            // name qualifies.
            return tableColumn.RequiredColumns.Any(x => x.ColumnName == tableColumn.ColumnName);
        }

        public static string RemoveGroupedSuffix(this string columnName)
        {
            if (string.IsNullOrEmpty(columnName))
            {
                return columnName;
            }

            if (!columnName.EndsWith("Grouped"))
            {
                return columnName;
            }

            // "PriceGrouped" becomes "Price" and "Grouped" alone becomes an empty string; the
            // EndsWith check is case-sensitive, so "Pricegrouped" stays unchanged.
            return columnName.Substring(0, columnName.Length - "Grouped".Length); // remove ending "Grouped" string
        }
    }
}
