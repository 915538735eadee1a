using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.Data
{
	public static class OutlookItemUtility
	{
		/// <summary>
		/// Creates a DataSet with the data from the OutlookItems.
		/// Takes as primary key the given primary key column.
		/// </summary>
		public static DataSet CreateDataSetForUpload(this IEnumerable<OutlookItem> items, string primaryKeyColumn = "ItemGUID")
		{
			if (items.IsEmpty())
			{
				return null;
			}
			var firstFolderName = items.First().FolderName;
			if (string.IsNullOrEmpty(firstFolderName))
			{
				throw new InvalidOperationException("Folder name is not defined");
			}
			var dataTable = CreateDataTableWithPrimaryKey(primaryKeyColumn, items.First().FolderName);
			foreach (var item in items)
			{
				if (item.FolderName != firstFolderName)
				{
					throw new ArgumentException("Items has to be from the same folder", "items");
				}
				dataTable.Rows.Add(item.CreateDataRow(dataTable));
			}
			if (dataTable.Columns.Contains("ItemState"))
			{
				dataTable.Columns.Remove("ItemState");
			}
			foreach (DataColumn column in dataTable.Columns)
			{
				if (column.DataType == typeof(DateTime))
				{
					column.DateTimeMode = DataSetDateTime.Unspecified;
				}
			}
			var set = new DataSet("dsItems")
			{
				Tables =
				{
					dataTable
				}
			};
			set.AcceptChanges();
			return set;
		}

		public static DataSet CreateDataSetForUpload(this OutlookItem item, string primaryKeyColumn = "ItemGUID")
		{
			if (item == null)
			{
				throw new ArgumentNullException("item");
			}
			return CreateDataSetForUpload(new[] { item }, primaryKeyColumn);
		}

		/// <summary>
		/// Creates a DataRow with the OutlookItem data
		/// Takes as primary key the given primary key column.
		/// </summary>
		public static DataRow CreateDataRow(this OutlookItem item, string primaryKeyColumn = "ItemGUID")
		{
			if (item == null)
			{
				throw new ArgumentNullException("item");
			}
			return item.CreateDataRow(CreateDataTableWithPrimaryKey(primaryKeyColumn, item.FolderName));
		}

		/// <summary>
		/// The table must have a primary key, and the first key column takes the item GUID.
		/// Read-only fields are skipped, and missing columns are added to the table using the
		/// field's type.
		/// </summary>
		public static DataRow CreateDataRow(this OutlookItem item, DataTable dataTable)
		{
			if (item == null)
			{
				throw new ArgumentNullException("item");
			}
			if (dataTable == null)
			{
				throw new ArgumentNullException("dataTable");
			}
			if (dataTable.PrimaryKey.Count() == 0)
			{
				throw new ArgumentException("PrimaryKey not defined", "dataTable");
			}
			var dataRow = dataTable.NewRow();
			string primaryKeyColumn = dataTable.PrimaryKey[0].ColumnName;
			dataRow[primaryKeyColumn] = item.ItemGuid;
			foreach (var columnName in item.ColumnNames)
			{
				var value = item[columnName];
				if (value == null)
				{
					// All Columns with no values are set to DBNull
					value = DBNull.Value;
				}
				if (!item.IsFieldReadOnly(columnName))
				{
					// Add colum if it doesn't exist
					if (!dataTable.Columns.Contains(columnName))
					{
						var type = item.GetField(columnName).Type;
						dataTable.Columns.Add(columnName, type);
					}
					dataRow[columnName] = value;
				}
			}
			return dataRow;
		}

		/// <summary>
		/// An empty array falls through the loop and returns true, as does a single item.
		/// </summary>
		public static bool HaveAllOutlookItemsSameValueInField(OutlookItem[] outlookItems, string field)
		{
			if (outlookItems == null)
			{
				throw new ArgumentNullException("outlookItems");
			}
			if (string.IsNullOrEmpty(field))
			{
				throw new ArgumentNullException("field");
			}
			// Return true if there is only one item in the array
			if (outlookItems.Length == 1)
			{
				return true;
			}
			// Skip the first item since he is the initial comparing value.
			for (var i = 1; i < outlookItems.Length; i++)
			{
				// Object.Equals will handle null values as well.
				if (Object.Equals(outlookItems[0][field], outlookItems[i][field]) == false)
				{
					return false;
				}
			}
			return true;
		}


		public static DataTable CreateDataTableWithPrimaryKey(string primaryKeyColumn, string folderName)
		{
			var dataTable = new DataTable(folderName);
			var column = dataTable.Columns.Add(primaryKeyColumn, typeof(Guid));
			column.Unique = true;
			dataTable.PrimaryKey = new[] { column };
			return dataTable;
		}

		/// <summary>
		/// Converts given data rows to outlook items.
		/// </summary>
		public static OutlookItem[] ConvertDataRowsToOutlookItems(IItemStore itemStore, IEnumerable<DataRow> rows, string folderName)
		{
			if (itemStore == null)
			{
				throw new ArgumentNullException("itemStore");
			}
			if (rows == null)
			{
				throw new ArgumentNullException("rows");
			}
			if (string.IsNullOrEmpty(folderName))
			{
				throw new ArgumentNullException("folderName");
			}
			var list = new List<OutlookItem>();
			foreach (var row in rows)
			{
				list.Add(OutlookItem.LoadItemFromDataRow(row, itemStore.GetPrimaryKeyColumnName(), folderName));
			}
			return list.ToArray();
		}
	}
}
