/*
 * Reads and writes DataRow column values with DBNull handled in one place. Get, Get with a default
 * and GetNullable index the row directly and pass the value through ChangeType. The typed readers,
 * GetBoolean through GetByte, go through GetColumnValueNormalized instead, which turns both a
 * missing column and DBNull into null so the caller's default comes back. Those readers convert
 * with ConvertToT, which skips conversion when the value already has the target type and rethrows
 * conversion failures with the value in the message. Set writes null back as DBNull, so a value
 * set to null reads back as the default.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml.Serialization;

namespace jalsaRen.Core.Extensions
{
    public static class DataRowExtensions
    {
        #region Get(DataRow row, string column)

        /// <summary>
        /// Argument checks run before indexing, but an unknown column is not caught here, so the
        /// DataRow indexer throws for it. DBNull becomes a plain null before ChangeType sees it.
        /// </summary>
        public static T Get<T>(this DataRow row, string column)
        {
            if (row == null) {
                throw new ArgumentNullException("row");
            }

            if (column == null) {
                throw new ArgumentNullException("column");
            }

            if (column == String.Empty) {
                throw new ArgumentException("Column name cannot be empty.", "column");
            }

            object value = row[column];
            if (DBNull.Value.Equals(value)) {
                value = null;
            }

            return (T)value.ChangeType(typeof(T));
        }

        #endregion Get(DataRow row, string column)

        #region Get<T>(this DataRow row, string column, T defaultValue)

        /// <summary>
        /// Same checks as Get, but a DBNull cell is replaced by defaultValue before conversion, so
        /// Get(row, "Qty", 0) on a DBNull cell gives 0.
        /// </summary>
        public static T Get<T>(this DataRow row, string column, T defaultValue) where T: struct
        {
            if (row == null) {
                throw new ArgumentNullException("row");
            }

            if (column == null) {
                throw new ArgumentNullException("column");
            }

            if (column == String.Empty) {
                throw new ArgumentException("Column name cannot be empty.", "column");
            }

            object value = row[column];
            if (DBNull.Value.Equals(value)) {
                value = defaultValue;
            }
             
            return (T)value.ChangeType(typeof(T));
        }

        #endregion Get<T>(this DataRow row, string column, T defaultValue)

        /// <summary>
        /// DBNull becomes null, and the conversion targets T? rather than T.
        /// </summary>
        public static T? GetNullable<T>(this DataRow row, string column) where T : struct
        {
            if (row == null)
            {
                throw new ArgumentNullException("row");
            }

            if (column == null)
            {
                throw new ArgumentNullException("column");
            }

            if (column == String.Empty)
            {
                throw new ArgumentException("Column name cannot be empty.", "column");
            }

            object value = row[column];
            if (DBNull.Value.Equals(value))
            {
                value = null;
            }

            return (T?)value.ChangeType(typeof(T?));
        }


        /// <summary>
        /// A missing column or DBNull gives defaultValue. A stored bool is returned as is, while
        /// other values such as the int 1 or the string "true" go through Convert.ToBoolean.
        /// </summary>
        public static bool? GetBoolean(this DataRow row, string column, bool? defaultValue = null)
        {
            var value = row.GetColumnValueNormalized(column);
            return value == null ? defaultValue : new bool?(ConvertToT(Convert.ToBoolean, value));
        }

        public static DateTime? GetDateTime(this DataRow row, string column, DateTime? defaultValue = null)
        {
            var value = row.GetColumnValueNormalized(column);
            return value == null ? defaultValue : new DateTime?(ConvertToT(Convert.ToDateTime, value));
        }

        /// <summary>
        /// Unlike the Convert-based readers, the stored object is unboxed directly. Any other
        /// stored type, such as a DateTime or a string, throws InvalidCastException without the
        /// ConvertToT message.
        /// </summary>
        public static DateTimeOffset? GetDateTimeOffset(this DataRow row, string column, DateTimeOffset? defaultValue = null)
        {
            var value = row.GetColumnValueNormalized(column);
            return value == null ? defaultValue : new DateTimeOffset?((DateTimeOffset)value);
        }

        public static decimal? GetDecimal(this DataRow row, string column, decimal? defaultValue = null)
        {
            var value = row.GetColumnValueNormalized(column);
            return value == null ? defaultValue : new decimal?(ConvertToT(Convert.ToDecimal, value));
        }

        public static double? GetDouble(this DataRow row, string column, double? defaultValue = null)
        {
            var value = row.GetColumnValueNormalized(column);
            return value == null ? defaultValue : new double?(ConvertToT(Convert.ToDouble, value));
        }

        public static Guid? GetGuid(this DataRow row, string column, Guid? defaultValue = null)
        {
            var value = row.GetColumnValueNormalized(column);
            // The value is also unboxed directly here, so a GUID kept as text in a string column
            // throws InvalidCastException rather than being parsed.
            return value == null ? defaultValue : new Guid?((Guid)value);
        }

        public static int? GetInteger(this DataRow row, string column, int? defaultValue = null)
        {
            var value = row.GetColumnValueNormalized(column);
            return value == null ? defaultValue : new int?(ConvertToT(Convert.ToInt32, value));
        }

        public static long? GetBigInteger(this DataRow row, string column, long? defaultValue = null)
        {
            var value = row.GetColumnValueNormalized(column);
            return value == null ? defaultValue : new long?(ConvertToT(Convert.ToInt64, value));
        }

        /// <summary>
        /// Any non-null value, whatever its type, is turned into text by Convert.ToString.
        /// </summary>
        public static string GetString(this DataRow row, string column, string defaultValue = null)
        {
            var value = row.GetColumnValueNormalized(column);
            return value == null ? defaultValue : Convert.ToString(value);
        }

        public static byte? GetByte(this DataRow row, string column, byte? defaultValue = null)
        {
            var value = row.GetColumnValueNormalized(column);
            // Convert.ToByte overflows above 255, so an int 300 surfaces as InvalidCastException
            // carrying ConvertToT's out-of-range message.
            return value == null ? defaultValue : new byte?(ConvertToT(Convert.ToByte, value));
        }


        #region Set(this DataRow row, string column, object value)

        /// <summary>
        /// A DataRow stores database nulls as DBNull, so null is written as DBNull.Value. Reading
        /// it back through the typed getters then yields their default.
        /// </summary>
        public static void Set(this DataRow row, string column, object value)
        {
            if(row == null) {
                throw new ArgumentNullException("row");
            }

            if(column == null) {
                throw new ArgumentNullException("column");
            }

            if(column == String.Empty) {
                throw new ArgumentException("Column name cannot be empty.", "column");
            }

            row[column] = value ?? DBNull.Value;
        }

        #endregion Set(this DataRow row, string column, object value)

        /// <summary>
        /// Names come from the owning table's Columns collection, in column order.
        /// </summary>
        public static string[] GetColumnNames(this DataRow row)
        {
            var names = new List<string>();
            foreach (DataColumn column in row.Table.Columns)
            {
                names.Add(column.ColumnName);
            }

            return names.ToArray();
        }

        /// <summary>
        /// get normalized value of column
        /// </summary>
        /// <param name="columnName"></param>
        /// <returns>Normalized value</returns>
        public static object GetColumnValueNormalized(this DataRow dataRow, string columnName)
        {
            if (dataRow == null)
            {
                throw new ArgumentNullException("dataRow");
            }

            // An empty name is rejected with ArgumentNullException too, not with ArgumentException
            // as in Get.
            if (String.IsNullOrEmpty(columnName))
            {
                throw new ArgumentNullException("columnName");
            }

            //return null if columnName doesn't present
            if (!dataRow.Table.Columns.Contains(columnName))
            {
                // Returning null instead of throwing is what lets the typed getters fall back to
                // their default for columns absent from the table.
                return null;
            }

            var result = dataRow[columnName];

            // Both a CLR null and DBNull map to null, so callers need to test only one value.
            if (result == null || result == DBNull.Value)
            {
                return null;
            }

            return result;
        }

        /// <summary>
        /// Deleted and Detached rows both count as not accessible; reading current values from a
        /// Deleted row throws in ADO.NET, so callers can check this first.
        /// </summary>
        public static bool IsRowAccessible(this DataRow dataRow)
        {
            if (dataRow == null)
            {
                throw new ArgumentNullException("dataRow");
            }

            return (dataRow.RowState != DataRowState.Deleted) && (dataRow.RowState != DataRowState.Detached);
        }

        public static DataRow CloneDataRow(this DataRow dataRow)
        {
            if (dataRow == null)
                throw new ArgumentNullException("dataRow");

            // Clone copies only the table schema, not its rows, so the new row sits alone in a
            // fresh table with the same columns. Values come over through ItemArray, and adding
            // the row gives it the Added state.
            DataTable dataTable = dataRow.Table.Clone();
            DataRow newDataRow = dataTable.NewRow();
            newDataRow.ItemArray = dataRow.ItemArray;
            dataTable.Rows.Add(newDataRow);
            return newDataRow;
        }

        /// <summary>
        /// Yields lazily, so LINQ operators can run over a DataRowCollection, which itself
        /// implements only the non-generic IEnumerable.
        /// </summary>
        public static IEnumerable<DataRow> AsEnumerable(this DataRowCollection rows)
        {
            foreach (DataRow row in rows)
                yield return row;
        }

        /// <summary>
        /// When value is already T, the boxed value is returned as is; for example, a decimal
        /// column read by GetDecimal skips Convert. Conversion failures are rethrown with the
        /// target type and the value in the message, and an OverflowException comes back as
        /// InvalidCastException.
        /// </summary>
        private static T ConvertToT<T>(Func<object, T> converter, object value)
        {
            if(value == null) {
                throw new ArgumentNullException("value");
            }
            
            if(value is T) {
                return (T)value;
            }

            try {
                return converter(value);
            }
            catch (FormatException ex) {
                throw new FormatException(string.Format("The value is in incorrect format for being converted to {0}. The value was '{1}'.", typeof(T), value), ex);
            }
            catch(InvalidCastException ex) {
                throw new InvalidCastException(string.Format("The value of type {0} cannot be converted to {1}. The value was '{2}'.", value.GetType(), typeof(T), value), ex);
            }
            catch (OverflowException ex) {
                throw new InvalidCastException(string.Format("The value is outside the allowed range to be converted to {0}. The value was '{1}'.", typeof(T), value), ex);
            }
        }
    }
}
