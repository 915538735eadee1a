using System;
using System.Data;
using System.Linq;

namespace jalsaRen.Core.Extensions
{
    /// <summary>
    /// Extension methods for DataTable.
    /// </summary>
    public static class DataTableExtensions
    {
        /// <summary>
        /// Attempts to find the first row.
        /// </summary>
        /// <param name="dataTable">The table to search in.</param>
        /// <param name="key">The search key value.</param>
        /// <param name="row">The first row containing the searched key.</param>
        /// <returns><c>True</c> if the row is found; otherwise <c>False</c>.</returns>
        public static bool TryFind(this DataTable dataTable, object key, out DataRow row)
        {
            if (dataTable == null)
            {
                throw new ArgumentNullException("dataTable");
            }

            if (key == null)
            {
                throw new ArgumentNullException("key");
            }

            // Rows.Find searches by primary key and throws if the table has none. A compound key
            // needs an object array.
            row = dataTable.Rows.Find(key);

            return row != null;
        }

        /// <summary>
        /// Attempts to find row which contains the specified values.
        /// If no row is found, returns false.
        /// </summary>
        /// <param name="dataTable">The table to search in.</param>
        /// <param name="filterExpression">Search criteria. For example, Column Name = 'Value'.</param>
        /// <param name="rows">Sorted rows</param>
        /// <param name="sortOrder">
        /// Sorting criteria. For example, Column Name DESC. If sortOrder is empty sorting isn't applied.
        /// The caller must ensure the name of the columns doesn't contain the space character or
        /// other special characters.
        /// </param>
        /// <returns><c>True</c> if any row is found; otherwise <c>False</c>.</returns>
        public static bool TrySelect(this DataTable dataTable, string filterExpression, out DataRow[] rows, string sortOrder = null)
        {
            if (dataTable == null)
            {
                throw new ArgumentNullException("dataTable");
            }

            // rows is null, not an empty array, when the table has no rows, so callers must check
            // the return value before using rows.
            rows = null;

            if (dataTable.Rows.Count == 0)
            {
                return false;
            }

            // An empty filter string selects every row. A malformed expression throws rather than
            // returning false.
            rows = string.IsNullOrEmpty(sortOrder) ?
                    dataTable.Select(filterExpression) :
                    dataTable.Select(filterExpression, sortOrder);

            return !rows.IsEmpty();
        }

        /// <summary>
        /// Return whether the specified DataTable is empty.
        /// </summary>
        /// <param name="dataTable">DataTable</param>
        /// <returns>True is table is null or has no rows.</returns>
        public static bool IsEmpty(this DataTable dataTable)
        {
            if (dataTable == null || dataTable.Rows.Count == 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Concatenates specified string column of each row with specified separator.
        /// </summary>
        /// <remarks>
        /// If value of column is null or empty string, the row will not be counted.
        /// </remarks>
        /// <param name="dataTable">A DataTable whose rows will be used to create mentioned string.</param>
        /// <param name="columnName">The name of a string column that will be concatenated with separator.</param>
        /// <param name="separator">The string that will be used as separator in string that will be created.</param>
        /// <returns>String where each value is concatenated with separator (e.g. FirstName1 and SecondName2).</returns>
        public static string GetStringDataConcatenated(this DataTable dataTable, string columnName, string separator)
        {
            // GetString with a null default turns missing or DBNull values into null, and those
            // rows are then dropped, along with empty strings. A table with no matching values
            // gives an empty string.
            string[] itemNames = dataTable.AsEnumerable()
                                          .Select(x => x.GetString(columnName, null))
                                          .Where(x => !string.IsNullOrEmpty(x))
                                          .ToArray();

            return string.Join(separator, itemNames);
        }
    }
}
