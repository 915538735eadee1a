using System;
using System.Data;
using System.Data.Sql;
using System.ComponentModel;
using jalsaRen.Core.Exceptions;
using jalsaRen.Core.Generic;
using System.Collections.Generic;

namespace jalsaRen.Core.Data
{
    /// <summary>
    /// Every helper reads only Tables[0]; any other tables in the set are ignored.
    /// </summary>
    public static class DataSetUtility<T>
    {
        /// <summary>
        /// Check if dataset has data
        /// </summary>
        /// <param name="dataSet">DataSet to check</param>
        /// <returns>True if there is defferent from zero number of rows in dataset</returns>
        public static bool DatasetHasData(DataSet dataSet)
        {
            // A null set, a set with no tables, or an empty first table all count as having no
            // data.
            if (dataSet == null || dataSet.Tables.Count <= 0)
                return false;
            return dataSet.Tables[0].Rows.Count > 0;
        }

        public static bool DatasetHasRow(DataSet dataSet, int rowIndex)
        {
            if (!DataSetUtility<T>.DatasetHasData(dataSet))
                return false;
            // Only the upper bound is checked, so a negative rowIndex returns true here.
            return rowIndex < dataSet.Tables[0].Rows.Count;
        }

        /// <summary>
        /// Get value from dataset, specifying column name; default return value is null
        /// </summary>
        /// <param name="dataSet">DataSet to get data from</param>
        /// <param name="columnName">name of column</param>
        /// <returns>Value from dataset</returns>
        public static T GetValueFromDataSet(DataSet dataSet, string columnName)
        {
            return GetValueFromDataSet(dataSet, columnName, 0, default(T));
        }

        /// <summary>
        /// Get value from dataset, specifying column name and row index; default return value is null
        /// </summary>
        /// <param name="dataSet">DataSet to get data from</param>
        /// <param name="columnName">name of column</param>
        /// <param name="rowIndex">index of row, default value is zero-th row</param>
        /// <returns>Value from dataset</returns>
        public static T GetValueFromDataSet(DataSet dataSet, string columnName, int rowIndex)
        {
            return GetValueFromDataSet(dataSet, columnName, rowIndex, default(T));
        }

        /// <summary>
        /// Get value from dataset, returning default value if no data could be retrieved from dataset
        /// </summary>
        /// <param name="dataSet">DataSet to get data from</param>
        /// <param name="columnName">name of column</param>
        /// <param name="defaultReturnValue">Value to return if the dataset doesn't contain row or value is database null</param>
        /// <returns>Value from dataset</returns>
        public static T GetValueFromDataSet(DataSet dataSet, string columnName, T defaultReturnValue)
        {
            return GetValueFromDataSet(dataSet, columnName, 0, defaultReturnValue);
        }

        /// <summary>
        /// The order of checks matters. An empty set returns the default before the column is
        /// validated, so a missing column throws only when rows exist. An out-of-range row, DBNull
        /// and null all yield defaultReturnValue.
        /// </summary>
        public static T GetValueFromDataSet(DataSet dataSet, string columnName, int rowIndex,
            T defaultReturnValue)
        {
            if (!DataSetUtility<T>.DatasetHasData(dataSet))
            {
                return defaultReturnValue;
            }
            
            if (!dataSet.Tables[0].Columns.Contains(columnName))
            {
                throw new jalsaRenDataException("Table does not contain specified column");
            }
        
            if (rowIndex >= dataSet.Tables[0].Rows.Count)
            {
                return defaultReturnValue;
            }
            if (dataSet.Tables[0].Rows[rowIndex][columnName] == DBNull.Value ||
                dataSet.Tables[0].Rows[rowIndex][columnName] == null)
            {
                return defaultReturnValue;
            }

            // Null and DBNull are already handled above, so the internal converter always receives
            // a real object.
            return GetValueFromDataRowInternal(dataSet.Tables[0].Rows[rowIndex], columnName);
        }

        /// <summary>
        /// Rows holding DBNull are skipped, so the list can be shorter than the row count. Values
        /// are cast directly with no TypeConverter, so the column type must match T exactly.
        /// </summary>
        public static List<T> GetValuesFromDataSet(DataSet dataSet, string columnName)
        {
            List<T> values = new List<T>();

            if (!DataSetUtility<T>.DatasetHasData(dataSet))
            {
                return values;
            }

            if (!dataSet.Tables[0].Columns.Contains(columnName))
            {
                throw new jalsaRenDataException("Table does not contain specified column");
            }
             
            foreach (DataRow row in dataSet.Tables[0].Rows)
            {
                if (!row.IsNull(columnName))
                    values.Add((T)row[columnName]);
            }

            return values;
        }

        /// <summary>
        /// Returns default(T) when the row is null or the cell is null or DBNull, and throws when
        /// the column is absent.
        /// </summary>
        public static T GetValueFromDataRow(DataRow dataRow, string columnName)
        {
            return GetValueFromDataRow(dataRow, columnName, default(T));
        }

        public static T GetValueFromDataRow(DataRow dataRow, string columnName, T defaultReturnValue)
        {
            if (dataRow == null)
            {
                return defaultReturnValue;
            }
            
            if (!dataRow.Table.Columns.Contains(columnName))
            {
                throw new jalsaRenDataException("Table does not contain specified column");
            }
        
            if (dataRow[columnName] == DBNull.Value ||
                dataRow[columnName] == null)
            {
                return defaultReturnValue;
            }

            return GetValueFromDataRowInternal(dataRow, columnName);
        }

        /// <summary>
        /// Uses the value's own TypeConverter when it can convert to T; otherwise it falls back to
        /// a direct cast. For example, an Int32 cell read as string goes through the converter and
        /// becomes "5".
        /// </summary>
        private static T GetValueFromDataRowInternal(DataRow dataRow, string columnName)
        {
            object value = dataRow[columnName];
            TypeConverter converter = TypeDescriptor.GetConverter(value.GetType());
            if (converter.CanConvertTo(typeof(T)))
            {
                return (T)converter.ConvertTo(value, typeof(T));
            }
            else
            {
                return (T)value;
            }
        }

        public static System.Data.DataRow GetFirstRow(System.Data.DataSet ds)
        {
            // Returns null rather than throwing when there is no first row.
            if (ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
                return null;
            return ds.Tables[0].Rows[0];
        }
        public static string GetColumnValue(System.Data.DataRow dr, string columnName)
        {
            // A missing column returns an empty string rather than throwing, unlike the GetValue
            // methods.
            if (dr == null || !dr.Table.Columns.Contains(columnName) || dr[columnName] == null || dr[columnName] == System.DBNull.Value)
                return string.Empty;
            return dr[columnName].ToString();
        }
    }
}
