namespace jalsaRen.Core.Extensions
{
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Linq;

	using jalsaRen.Core.Data;
	using jalsaRen.Core.Interfaces;

	/// <summary>Class containing extensions methods for <see cref="System.Data.DataSet"/> class.</summary>
	public static class DataSetExtensions
    {
	    #region Methods

		/// <summary>Checks if specified <see cref="System.Data.DataSet"/> contains tables and has data.</summary>
		/// <param name="dataSet">This <see cref="System.Data.DataSet"/>.</param>
		/// <returns>True if data set has data.</returns>
		public static bool DataSetHasData(this DataSet dataSet)
	    {
		    if (dataSet == null)
		    {
		        throw new ArgumentNullException("dataSet");
		    }
		    // Only rows of the first table are counted; rows in later tables do not make the set
		    // have data.
		    return dataSet.GetRowsCount() > 0;
		}

		/// <summary>Checks if specified <see cref="System.Data.DataSet"/> contains tables.</summary>
		/// <param name="dataSet">This <see cref="System.Data.DataSet"/>.</param>
		/// <returns>True if data set contains tables.</returns>
		public static bool DataSetHasTables(this DataSet dataSet)
	    {
	        if (dataSet == null)
	        {
	            throw new ArgumentNullException("dataSet");
	        }
	        return dataSet.Tables.Count > 0;
		}

		/// <summary>Returns rows count or 0 if there's no data available in specified <see cref="System.Data.DataSet"/>.</summary>
		/// <param name="dataSet">This <see cref="System.Data.DataSet"/>.</param>
		/// <returns>Rows count or 0 if there's no data available in specified <see cref="System.Data.DataSet"/>.</returns>
		public static int GetRowsCount(this DataSet dataSet)
		{
			// No tables means zero rows rather than an error.
			var dataTable = dataSet.GetDataTable();
		    if (dataTable == null)
		    {
		        return 0;
		    }
			return dataTable.Rows.Count;
		}

		/// <summary>Checks if specified <see cref="System.Data.DataSet"/> contains data row at specified index (zero-based).</summary>
		/// <param name="dataSet">This <see cref="System.Data.DataSet"/>.</param>
		/// <param name="rowIndex">Row Index (zero-based).</param>
		/// <returns>True if data set has data.</returns>
		public static bool DataSetHasRow(this DataSet dataSet, int rowIndex)
	    {
		    if (dataSet == null)
		    {
		        throw new ArgumentNullException("dataSet");
		    }
		    // Negative indexes are not checked and return true whenever the first table has any
		    // rows.
		    return rowIndex < dataSet.GetRowsCount();
		}

	    /// <summary>Returns the first row or null if there are no rows available.</summary>
		/// <param name="dataSet">This <see cref="System.Data.DataSet"/>.</param>
		/// <returns>The first row or null if there are no rows available.</returns>
		public static DataRow GetFirstRow(this DataSet dataSet)
		{
		    if (dataSet == null)
		    {
		        throw new ArgumentNullException("dataSet");
		    }
		    return !dataSet.DataSetHasData() ? null : dataSet.GetDataTable().Rows[0];
		}

		/// <summary>Returns row at specified index (zero-based) or null if there are no rows available.
		/// If there are more than one row availble an exception is thrown.</summary>
		/// <param name="dataSet">This <see cref="System.Data.DataSet"/>.</param>
		/// <returns>Row at specified index (zero-based) or null if there are no rows available.</returns>
		public static DataRow GetSingleRowOrDefault(this DataSet dataSet)
		{
            if (dataSet == null)
            {
                throw new ArgumentNullException("dataSet");
            }
            if (!dataSet.DataSetHasData())
			{
				return null;
			}

            // More than one row in the first table is an error, not a reason to take the first
            // row.
            if (dataSet.GetRowsCount() > 1)
            {
                throw new InvalidOperationException("DataSet contains more than one Row");
            }
			return dataSet.GetDataTable().Rows[0];
		}

		/// <summary>Returns <see cref="System.Data.DataView"/> object containing data in <see cref="System.Data.DataSet"/> or null if no data is available.</summary>
		/// <remarks>If primaryKey is not empty it is added to <see cref="System.Data.DataSet"/> and DataView is created for it, otherwise DataView is created without PrimaryKey.</remarks>
		/// <param name="dataSet">This <see cref="System.Data.DataSet"/>.</param>
		/// <param name="primaryKey">Primary key name.</param>
		/// <returns><see cref="System.Data.DataView"/> object containing data in <see cref="System.Data.DataSet"/> or null if no data is available.</returns>
		public static DataView GetDataView(this DataSet dataSet, string primaryKey = null)
	    {
		    if (dataSet == null)
		    {
		        throw new ArgumentNullException("dataSet");
		    }
		    var dataTable = dataSet.GetDataTable();
		    if (dataTable == null)
		    {
		        return null;
		    }

            // Setting the primary key mutates the first table and its shared DefaultView, so the
            // change is seen by all other users of that table.
            if (!string.IsNullOrEmpty(primaryKey))
			{
				// Columns indexer returns null for an unknown column name, which the PrimaryKey
				// setter does not accept.
				dataTable.PrimaryKey = new[] { dataTable.Columns[primaryKey] };
				dataTable.DefaultView.Sort = primaryKey;
			}

			return dataTable.DefaultView;
		}

		/// <summary>Returns the first <see cref="System.Data.DataTable"/> from the table collection or null if no tables are available</summary>
		/// <param name="dataSet"><see cref="System.Data.DataSet"/> object containing the table collection.</param>
		/// <returns>The first <see cref="System.Data.DataTable"/> from the table collection or null if no tables are available.</returns>
		public static DataTable GetDataTable(this DataSet dataSet)
		{
			if (dataSet == null)
			{
				throw new ArgumentNullException("dataSet");
			}
			return dataSet.Tables.Count == 0 ? null : dataSet.Tables[0];
		}

	    /// <summary>Converts the specified <see cref="System.Data.DataSet"/> to an <see cref="System.Array"/> of OutlookItem objects or null if no data is available.</summary>
	    /// <param name="dataSet">This <see cref="System.Data.DataSet"/>.</param>
	    /// <param name="itemStore">Interface used to store items.</param>
	    /// <param name="folderName">Name of the folder where the item is stored.</param>
	    /// <returns><see cref="System.Array"/> of OutlookItem objects or null if no data is available.</returns>
	    public static OutlookItem[] ConvertDataSetToOutlookItems(this DataSet dataSet, IItemStore itemStore, string folderName)
	    {
		    if (dataSet == null)
		    {
		        throw new ArgumentNullException("dataSet");
		    }

		    if (itemStore == null)
		    {
		        throw new ArgumentNullException("itemStore");
		    }

		    if (string.IsNullOrEmpty(folderName))
		    {
		        throw new ArgumentNullException("folderName");
		    }
            // This checks only for tables, so a set whose first table is empty still reaches the
            // conversion with no rows.
            return !dataSet.DataSetHasTables() 
                ? null 
                : OutlookItemUtility.ConvertDataRowsToOutlookItems(itemStore, dataSet.Tables[0].Rows.Cast<DataRow>(), folderName);
	    }

	    /// <summary>Converts the specified <see cref="System.Data.DataSet"/> to an <see cref="System.Array"/> of <see cref="ItemVersion"/> objects or null if no data is available.</summary>
	    /// <param name="dataSet">This <see cref="System.Data.DataSet"/>.</param>
	    /// <param name="folderName">Name of the folder where the item is stored.</param>
	    /// <returns><see cref="System.Array"/> of <see cref="ItemVersion"/> objects or null if no data is available.</returns>
        public static ItemVersion[] ConvertDataSetToItemVersions(this DataSet dataSet, string folderName)
	    {
	        if (dataSet == null)
	        {
	            throw new ArgumentNullException("dataSet");
	        }

	        if (string.IsNullOrEmpty(folderName))
	        {
	            throw new ArgumentNullException("folderName");
	        }

            // Unlike the Outlook item conversion, an existing but empty first table also gives
            // null here.
            return !dataSet.DataSetHasData() 
                ? null 
                : ItemVersion.ConvertDataRowsToItemVersions(dataSet.Tables[0].Rows.Cast<DataRow>(), folderName);
	    }

	    /// <summary>Returns IEnumerable with values for selected column or null if no data available in set.</summary>
		/// <param name="dataSet">This <see cref="System.Data.DataSet"/>.</param>
		/// <param name="columnName">Column name (case insensitive).</param>
		/// <typeparam name="T">Type of the returned objects.</typeparam>
		/// <returns>IEnumerable with values for selected column or null if no data available in set.</returns>
		public static IEnumerable<T> Get<T>(this DataSet dataSet, string columnName)
        {
			// Null when the first table has no rows; the null dataSet check is left to
			// DataSetHasData.
			if (!dataSet.DataSetHasData())
			{
				return null;
			}

			if (!dataSet.GetDataTable().Columns.Contains(columnName))
			{
				throw new InvalidOperationException("DataSet does not contain column with ColumnName = '" + columnName + "'");
			}

			// Evaluation is deferred: values are read from the rows when the result is enumerated.
			return dataSet.GetDataTable().Select().Select(x => x.Get<T>(columnName));
		}

	    /// <summary>Returns IEnumerable with Nullable values for selected column or null if no data available in set.</summary>
		/// <param name="dataSet">This <see cref="System.Data.DataSet"/>.</param>
		/// <param name="columnName">Column name (case insensitive).</param>
		/// <typeparam name="T">Type of the returned objects.</typeparam>
		/// <returns>IEnumerable with Nullable values for selected column or null if no data available in set.</returns>
		public static IEnumerable<T?> GetNullable<T>(this DataSet dataSet, string columnName) where T : struct
	    {
			if (!dataSet.DataSetHasData())
			{
				return null;
			}

			if (!dataSet.GetDataTable().Columns.Contains(columnName))
			{
				throw new InvalidOperationException("DataSet does not contain column with ColumnName = '" + columnName + "'");
			}

			return dataSet.GetDataTable().Select().Select(x => x.GetNullable<T>(columnName));
		}

	    #endregion Methods

	}
}
