/*
 * Wraps a DataTable in a DataView sorted by an ID column. When the table has no primary key yet,
 * it tries to give it one made of that column plus every column whose name ends in "Grouped". If
 * setting the key fails, the error and the rows that collide on those columns are logged, and
 * construction goes on without the key.
 */
using System;
using System.Collections.Generic;
using System.Data;
using jalsaRen.Core.Extensions;
using System.Linq;
using System.Text;

namespace jalsaRen.Core.Data
{
public class IndexedDataView : DataView
	{
		#region Constructors and destructors

		public IndexedDataView(DataTable table, string primaryKey = "_ID")
			: base(table)
		{
			if (table == null)
				return;

			List<DataColumn> pKeyColumns = new List<DataColumn>();
			DataColumn mainPkeyColumn = table.Columns[primaryKey];

			// if the primary key is already set for relations, just set default sort
			if (table.PrimaryKey.Length == 1)
			{
				Sort = primaryKey;
				return;
			}

			// A table whose key already has two or more columns is left alone and gets no default
			// sort.
			if (table.PrimaryKey.Length > 1)
				return; // we don't support multiprimary key as of yet

			// create composite primary key from _ID and all *Grouped columns
			pKeyColumns.Add(mainPkeyColumn);
			foreach (DataColumn column in table.Columns)
			{
				if (column.ColumnName.EndsWith("Grouped"))
				{
					pKeyColumns.Add(column);
				}
			}

			SetPrimaryKey(table, pKeyColumns.ToArray());

			// set default sort order
			Sort = primaryKey;
		}

		#endregion Constructors and destructors

		#region Methods

		private static void SetPrimaryKey(DataTable table, DataColumn[] columns)
		{
			try
			{
				// Setting the key throws when existing rows repeat a key value; the exception is
				// logged here and not rethrown, so the constructor still sets Sort.
				table.PrimaryKey = columns;
			}
			catch (Exception ex)
			{
				Logger.LogError($"Unable to set primary key on columns '{ string.Join(", ", columns.Select(x => x.ColumnName)).Trim() }'", ex);

				// find duplciate rows and display it in log
				var duplicateRows = table.AsEnumerable()
				                       .GroupBy(x => x, new GroupByEqualityComparer(columns))
				                       .Where(x => x.Count() > 1);

				StringBuilder sbDups = new StringBuilder("Duplicated rows list:");
				StringBuilder sbRowInfo = new StringBuilder();

				// Each group of two or more rows equal on the key columns is written out one row
				// per line, listing every column of the table as name = 'value'.
				foreach (var dup in duplicateRows)
				{
					foreach (var row in dup)
					{
						foreach (DataColumn col in row.Table.Columns)
						{
							sbRowInfo.AppendFormat("{0}{1} = '{2}'", (sbRowInfo.Length == 0 ? "" : ", "), col.ColumnName, row.GetColumnValueNormalized(col.ColumnName));
						}

						sbDups.AppendLine(sbRowInfo.ToString());
						sbRowInfo.Clear();
					}
				}

				Logger.LogDebug(sbDups.ToString());
			}
		}

		#endregion Methods

		private class GroupByEqualityComparer : IEqualityComparer<DataRow>
		{
			private readonly DataColumn[] columns;

			public GroupByEqualityComparer(DataColumn[] columns)
			{
				this.columns = columns;
			}

			public bool Equals(DataRow x, DataRow y)
			{
				foreach (var col in columns)
				{
					if (!Equals(x.GetColumnValueNormalized(col.ColumnName), y.GetColumnValueNormalized(col.ColumnName)))
					{
						return false;
					}
				}

				return true;
			}

			public int GetHashCode(DataRow obj)
			{
				int result = 0;
				foreach (var col in columns)
				{
					// The hash is the sum of the normalized values' hashes, with a null counting
					// as 0, so rows that are equal under Equals get the same sum.
					result += obj.GetColumnValueNormalized(col.ColumnName)?.GetHashCode() ?? 0;
				}

				return result;
			}
		}
	}
}
