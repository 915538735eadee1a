/*
 * Builds and runs the SQL that lists the items of one table view for a grid. GetListFolderQuery
 * assembles the statement from the base class's table list SQL, a WHERE clause that hides removed
 * items, optional filters and an ORDER BY; ListFolder runs it through the item store, and
 * GetSelectDataQuery exposes the same query for the view's own table without sorting.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Xml.TableDefinition;

namespace jalsaRen.Core.Data
{
	public class GridDataProvider : GridDataProviderBase
	{
		public GridDataProvider(ILocalItemStore itemStore, TableView tableView, bool isServerMode = false) : base(itemStore, tableView, isServerMode)
		{
		}

		public override string TableName
		{
			get
			{
				return tableView.TableName;
			}
		}

		public override bool IsSingleObjectTypeDataSource
		{
			get
			{
				return true;
			}
		}

		public virtual string GetListFolderQuery(string folderName, out List<DbQueryParameter> usedSqlQueryParameters, string sortByColumn = null, bool ascendingSortOrder = true, string filterSql = null)
		{
			// This builder adds no query parameters, so the list it hands back is always null.
			usedSqlQueryParameters = null;

			// A view without database columns yields no query, and ListFolder then returns null.
			if (tableView.DatabaseColumns == null)
			{
				return null;
			}

			var sqlQuery = new StringBuilder();

			string distinctJoinClause, joinOnClause;
			sqlQuery.Append(GetTableListSql(folderName, out distinctJoinClause, out joinOnClause));

			// Each extra condition is wrapped in parentheses and joined with AND. Example: folder
			// Contacts with filterSql "A OR B" gives "WHERE Contacts.ItemState <> n AND (A OR B)",
			// where n is the integer value of ItemState.isRemoved.
			sqlQuery.Append(" WHERE ");
			sqlQuery.Append(folderName);
			sqlQuery.AppendFormat(".ItemState <> {0}", (int)ItemState.isRemoved);

			if (!string.IsNullOrEmpty(filterSql))
			{
				sqlQuery.Append(" AND (");
				sqlQuery.Append(filterSql);
				sqlQuery.Append(")");
			}

			if (!string.IsNullOrEmpty(joinOnClause))
			{
				sqlQuery.Append(" AND (");
				sqlQuery.Append(joinOnClause);
				sqlQuery.Append(")");
			}

			if (!string.IsNullOrEmpty(tableView.SqlFilter))
			{
				sqlQuery.Append(" AND (");
				sqlQuery.Append(tableView.SqlFilter);
				sqlQuery.Append(")");
			}

			if (!string.IsNullOrEmpty(sortByColumn))
			{
				TableColumn tableColumn = tableView.GetColumn(sortByColumn);

				sqlQuery.Append(" ORDER BY ");

				// Relation columns sort by the related row's display field, FileAs when none is
				// set, under an alias built from the column's position in DatabaseColumns; a
				// relation column at index 2 gives "ORDER BY RelatedTable2.FileAs ASC". Computed
				// columns sort by their expression, plain columns by their bracketed name.
				if (tableColumn.Type == ColumnType.ctRelation)
				{
					sqlQuery.Append("RelatedTable");
					sqlQuery.Append(Array.IndexOf(tableView.DatabaseColumns, sortByColumn));
					sqlQuery.Append(".");
					sqlQuery.Append(tableColumn.RelatedDisplayField ?? "FileAs");
				}
				else if (!string.IsNullOrEmpty(tableColumn.Expression))
				{
					sqlQuery.Append(tableColumn.Expression);
				}
				else
				{
					sqlQuery.Append("[");
					sqlQuery.Append(tableColumn.ColumnName);
					sqlQuery.Append("]");
				}

				sqlQuery.Append(" ");
				sqlQuery.Append(ascendingSortOrder ? "ASC" : "DESC");
			}

			return sqlQuery.ToString();
		}

		public DataSet ListFolder(string folderName, string sortByColumn = null, bool ascendingSortOrder = true, string filterSql = null)
		{
			string sqlQuery = GetListFolderQuery(folderName, out List<DbQueryParameter> sqlQueryParameters, sortByColumn, ascendingSortOrder, filterSql);

			if (string.IsNullOrEmpty(sqlQuery))
			{
				return null;
			}

			Logger.LogDebug("Listing folder using sql query: '" +sqlQuery + "'");
			DataSet result = itemStore.SearchItemsIntoDataSet(sqlQuery, sqlQueryParameters);

			// A failed search and a result without tables are both reported as null.
			if (result == null || !result.DataSetHasTables())
			{
				return null;
			}

			return result;
		}

		public override string GetSelectDataQuery(out List<DbQueryParameter> usedSqlQueryParameters, string filterSql = null)
		{
			return GetListFolderQuery(tableView.TableName, out usedSqlQueryParameters, filterSql: filterSql);
		}
	}
}
