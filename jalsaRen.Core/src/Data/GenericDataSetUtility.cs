using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Data;
using System.Xml.Serialization;
using jalsaRen.Core.Exceptions;
using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.Data
{
	/// <summary>
	/// Class extending functionality of Generic.DataSetUtility class.
	/// This class does not have logic, but is serves to simpilfy calls inside
	/// the logic classes, adding some additional error checking (whether dataSet
	/// is empty, do nothing and return empty value).
	/// </summary>
	public static class GenericDataSetUtility<T>
	{
		/// <summary>
		/// Returns a value of specified column from the dataSet.
		/// </summary>
		/// <param name="dataSet"></param>
		/// <param name="columnName"></param>
		/// <returns></returns>
		public static T? GetValueFromDataSet(DataSet dataSet, String columnName)
		{
			// Reads from the first accessible row of the first table, skipping rows
			// IsRowAccessible rejects.
			if (dataSet.DataSetHasData() == false) return default(T?);

			return GetValueFromDataSet(dataSet, columnName, GetFirstAccessibleRowIndex(dataSet.Tables[0].Rows), default(T));
		}

		/// <summary>
		/// Returns a value of specified column from the dataSet.
		/// </summary>
		/// <param name="dataSet"></param>
		/// <param name="columnName"></param>
		/// <param name="rowIndex"></param>
		/// <returns></returns>
		public static T? GetValueFromDataSet(DataSet dataSet, String columnName, Int32 rowIndex)
		{
			return GetValueFromDataSet(dataSet, columnName, rowIndex, default(T));
		}

		/// <summary>
		/// Return value of specified column from the first row of given dataSet.
		/// </summary>
		/// <param name="dataSet"></param>
		/// <param name="columnName"></param>
		/// <param name="defaultReturnValue"></param>
		/// <returns></returns>
		public static T GetValueFromDataSet(DataSet dataSet, String columnName, T defaultReturnValue)
		{
			if (dataSet.DataSetHasData() == false) return defaultReturnValue;

			return GetValueFromDataSet(dataSet, columnName, GetFirstAccessibleRowIndex(dataSet.Tables[0].Rows), defaultReturnValue);
		}

		/// <summary>
		/// Returns value of specified column from the given dataSet.
		/// </summary>
		/// <param name="dataSet"></param>
		/// <param name="columnName"></param>
		/// <param name="rowIndex"></param>
		/// <param name="defaultReturnValue"></param>
		/// <returns></returns>
		public static T GetValueFromDataSet(DataSet dataSet, String columnName, Int32 rowIndex, T defaultReturnValue)
		{
			if (dataSet.DataSetHasData() == false) return defaultReturnValue;

			// Minus one marks a data set with no accessible row, so the default is returned.
			if (rowIndex == -1) return defaultReturnValue;

			// A missing column throws even when the value would be skipped, so misspelled column
			// names surface.
			if (dataSet.Tables[0].Columns.Contains(columnName) == false) throw new jalsaRenDataException("Table does not contain specified column");

			// An index past the end returns the default instead of throwing.
			if (rowIndex >= dataSet.Tables[0].Rows.Count) return defaultReturnValue;

			if (dataSet.Tables[0].Rows[rowIndex].IsRowAccessible() == false) return defaultReturnValue;

			if (dataSet.Tables[0].Rows[rowIndex][columnName] == DBNull.Value) return defaultReturnValue;

			if (dataSet.Tables[0].Rows[rowIndex][columnName] == null) return defaultReturnValue;

			// The DBNull and null checks above guarantee a value for the converter's type lookup.
			return GetValueFromDataRowInternal(dataSet.Tables[0].Rows[rowIndex], columnName);
		}

		/// <summary>
		/// Gets values from a column from all rows.
		/// </summary>
		public static List<T>? GetValuesFromDataSet(DataSet dataSet, String columnName)
		{
			// Never returns null; an empty data set gives an empty list.
			var list = new List<T>();

			if (dataSet.DataSetHasData() == false) return list;

			if ((dataSet.Tables[0].Columns.Contains(columnName)) == false) throw new jalsaRenDataException("Table does not contain specified column");

			foreach (DataRow row in dataSet.Tables[0].Rows)
			{
				if (row.IsRowAccessible() && (row.IsNull(columnName) == false))
				{
					// A direct cast, so the column type must match T exactly, unlike the
					// single-value getters that try a type converter.
					list.Add((T)row[columnName]);
				}
			}

			return list;
		}

		/// <summary>
		/// Return value from column in the given dataRow.
		/// </summary>
		/// <param name="dataRow"></param>
		/// <param name="columnName"></param>
		/// <returns></returns>
		public static T? GetValueFromDataRow(DataRow dataRow, String columnName)
		{
			return GetValueFromDataRow(dataRow, columnName, default(T));
		}

		/// <summary>
		/// Return value from column in the given dataRow. If value is not set, it throws an exception.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="dataRow"></param>
		/// <param name="columnName"></param>
		/// <returns></returns>
		public static T GetNotNullValueFromDataRow(DataRow dataRow, String columnName)
		{
			if (dataRow == null) throw new ArgumentNullException(nameof(dataRow));
			if (String.IsNullOrEmpty(columnName)) throw new ArgumentNullException(nameof(columnName));

			// A null value throws before the read, so the default returned by the call below is
			// never used.
			if (dataRow.IsNull(columnName)) throw new InvalidOperationException("Value for column '" + columnName + "' not set");

			return GetValueFromDataRow(dataRow, columnName);
		}

		/// <summary>
		/// Return value from column in the given dataRow.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="dataRow"></param>
		/// <param name="columnName"></param>
		/// <param name="defaultReturnValue">Value returned if the row is empty, or the value is null/dbNULL.</param>
		/// <returns></returns>
		public static T GetValueFromDataRow(DataRow dataRow, String columnName, T defaultReturnValue)
		{
			if (dataRow == null) return defaultReturnValue;

			if (dataRow.Table.Columns.Contains(columnName) == false) throw new jalsaRenDataException("Table does not contain specified column");

			if (dataRow[columnName] == DBNull.Value) return defaultReturnValue;

			if (dataRow[columnName] == null) return defaultReturnValue;

			return GetValueFromDataRowInternal(dataRow, columnName);
		}

		private static T GetValueFromDataRowInternal(DataRow dataRow, String columnName)
		{
			object value = dataRow[columnName];

			// Converts through the value's own type converter when it supports T, e.g. to string;
			// otherwise casts directly, which throws on a type mismatch.
			var typeConverter = System.ComponentModel.TypeDescriptor.GetConverter(value.GetType());
			if (typeConverter.CanConvertTo(typeof(T)))
				return (T)typeConverter.ConvertTo(value, typeof(T));

			return (T)value;
		}

		/// <summary>
		/// Gets index of first row in a table that is marked as non deleted by SQL function IsRowAccessible.
		/// </summary>
		/// <param name="rows"></param>
		/// <returns>
		/// Index of first row in a table that is marked as non deleted.
		/// Function returns -1 if there is no such a row. In that case, caller function
		/// should use -1 as input value for method, as generally -1 is assigned to rows
		/// that are marked as deleted. So, routine "give me values from row.Status=-1" etc.
		/// will work correctly.
		/// </returns>
		private static Int32 GetFirstAccessibleRowIndex(DataRowCollection rows)
		{
			for (var j = 0; j < rows.Count; j++)
			{
				if (rows[j].IsRowAccessible())
				{
					return j;
				}
			}

			return -1;
		}

	}
}
