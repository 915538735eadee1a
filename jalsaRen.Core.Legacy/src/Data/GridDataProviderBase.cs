using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using jalsaRen.Core.Constants;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Helpers;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Xml.Base;
using jalsaRen.Core.Xml.TableDefinition;
using JetBrains.Annotations;

namespace jalsaRen.Core.Data
{
	/// <summary>
	/// Common class for any provider of grid data source, that should be used in the <see cref="UniversalGridView"/>.
	/// </summary>
	public abstract class GridDataProviderBase : IGridDataProvider
	{
		/// <summary>
		/// Specifies special unique column name that should be HARDCODED in grid.
		/// </summary>
		/// <remarks>
		/// Is applied only when grid in XTRA SERVER MODE! MUST BE OF INTEGRAL NUMERIC TYPE.
		/// </remarks>
		[NotNull]
		public const string SERVER_MODE_UNIQUE_COLUMN_NAME = "RowID";
		protected readonly ILocalItemStore itemStore;
		protected readonly TableView tableView;
		private readonly bool isServerMode;

		/// <summary>
		/// Gets the table which should be used in the <see cref="UniversalGridView"/>.
		/// </summary>
		public abstract string TableName { get; }

		/// <summary>
		/// Gets the value indicates if data source has single object type exactly.
		/// </summary>
		public abstract bool IsSingleObjectTypeDataSource { get; }

		/// <summary>
		/// Initializes a new instance of the <see cref="GridDataProviderBase"/> class.
		/// </summary>
		/// <param name="itemStore">The item store.</param>
		/// <param name="isServerMode"></param>
		/// <param name="tableView">The table view.</param>
		/// <exception cref="ArgumentNullException">
		/// <para><paramref name="itemStore"/> is <see langword="null"/>.</para>
		/// <para>- or -</para>
		/// <para><paramref name="tableView"/> is <see langword="null"/>.</para>
		/// </exception>
		public GridDataProviderBase([NotNull] ILocalItemStore itemStore, [NotNull] TableView tableView, bool isServerMode = false)
		{
			if (itemStore == null)
				throw new ArgumentNullException("itemStore");
			if (tableView == null)
				throw new ArgumentNullException("tableView");

			this.itemStore = itemStore;
			this.tableView = tableView;
			this.isServerMode = isServerMode;
		}

		/// <summary>
		/// Gets the select data query to get all items.
		/// </summary>
		/// <param name="usedSqlQueryParameters">The used SQL query parameters.</param>
		/// <param name="filterSql">Additional filter</param>
		/// <returns></returns>
		public abstract string GetSelectDataQuery(out List<DbQueryParameter> usedSqlQueryParameters, string filterSql = null);

		/// <summary>
		/// Gets the get table list SQL.
		/// </summary>
		/// <param name="folderName">Name of the folder.</param>
		/// <param name="composedColumns"></param>
		/// <param name="filter">Filter on related tables</param>
		/// <returns></returns>
		/// <exception cref="ArgumentNullException"><paramref name="folderName"/> is <see langword="null"/> or empty.</exception>
		/// <exception cref="InvalidOperationException">Unable to find definition for some column.</exception>
		protected string GetTableListSql([NotNull] String folderName, [NotNull] out string composedColumns, out string filter)
		{
			if (string.IsNullOrEmpty(folderName))
				throw new ArgumentNullException("folderName");

			// The out values are set first so the early return still leaves them assigned.
			composedColumns = string.Empty;
			filter = null;
			// With no database columns there is nothing to select, so an empty query comes back
			// with empty outputs.
			if (tableView.DatabaseColumns.IsEmpty())
				return String.Empty;

			// The base field list leaves out Object and Enum columns; they are added by the loop
			// below with their joins.
			var fieldList = GetFieldList(folderName, false, isServerMode);

			var useTable = new StringBuilder(folderName);
			var filterBuilder = new StringBuilder();
			string orderBy = String.Empty;
			bool orderingByRelatedTableField = false;

			// The loop index i makes the aliases Relations{i} and RelatedTable{i} unique per
			// column, so two columns linked to the same table do not clash.
			for (int i = 0; i < tableView.DatabaseColumns.Length; i++)
			{
				TableColumn column = GetColumnDefinition(tableView.DatabaseColumns[i]);

				if (column.Type == ColumnType.ctRelation)
				{
					var relationsTable = "[Relations]";
					if (!String.IsNullOrEmpty(column.RelatedTableFilter) && !String.IsNullOrWhiteSpace(column.RelatedTableFilter))
						filterBuilder.Append("AND " + column.RelatedTableFilter.Replace(column.RelatedTable, string.Format("RelatedTable{0}", i)) + " ");

					if (column.RelationsTableName != null)
						relationsTable = "(" + column.RelationsTableName + ")";

					// Every Object column wraps the FROM clause in two more opening parentheses;
					// the ")" after the relations join and the ")" after the related table join
					// close them, keeping nested LEFT JOINs balanced.
					useTable.Insert(0, "((");
					string relationTableName = String.Format("Relations{0}", i);
					useTable.Append(" LEFT JOIN " + relationsTable + " AS " + relationTableName);
					useTable.Append(" ON " + folderName + ".ItemID = " + relationTableName + ".ItemGUID1");

					useTable.Append(String.Format(" AND {0}.RelationTypeID = {1}", relationTableName,
												  RelationTypes.GetRelationTypeId(column.RelationType ?? "GENERAL")));

					useTable.Append(String.Format(" AND {0}.ObjectTypeID2 = {1}", relationTableName, ObjectTypeItem.ObjectTypeId(itemStore, column.RelatedTable)));
					// Rows with ItemState 3 are left out of every relation join, the same as the
					// related-items and count commands do.
					useTable.Append(String.Format(" AND {0}.ItemState <> {1}", relationTableName, 3));
					// A Direction of -1 means any direction, so no condition is added.
					if (column.Direction != -1)
						useTable.Append(" AND " + relationTableName + ".Direction = " + column.Direction);

					useTable.Append(String.Format(") LEFT JOIN {0} AS RelatedTable{1}", column.RelatedTable, i));
					useTable.Append(" ON " + relationTableName + ".ItemGUID2 = RelatedTable" + i +
									".ItemID)");

					string fieldToCollateWith = String.Format("RelatedTable{0}.{1}", i, column.RelatedDisplayField ?? "FileAs");
					// A column named with the "Grouped" suffix gets an empty string instead of
					// NULL, so rows with no linked record still share one value.
					if (column.ColumnName.EndsWith("Grouped"))
					{
						fieldToCollateWith = "ISNULL(" + fieldToCollateWith + ", '')";

						if (isServerMode)
						{
							orderingByRelatedTableField = true;
							orderBy += (", " + fieldToCollateWith + " ASC");
						}
					}
					if (isServerMode)
						orderingByRelatedTableField = true;
					// composedColumns collects the same expressions without aliases so the caller
					// can add them to the GROUP BY list.
					fieldList += ", " + fieldToCollateWith + " AS " + column.ColumnName;
					composedColumns += ", " + fieldToCollateWith;
				}
				else if (column.Type == ColumnType.ctComboBox)
				{
					// Enum values are stored per field name, so the lookup uses the column name
					// without the "Grouped" suffix.
					var columnName = column.ColumnName.RemoveGroupedSuffix();
					useTable.Append(String.Format(" LEFT JOIN EnumValuesRelations AS Relations{0}", i));
					useTable.Append(String.Format(" ON {0}.ItemID = Relations{1}.RelatedItemGUID AND Relations{1}.FieldName = '{2}'",
												  folderName, i, columnName));
					useTable.Append(String.Format(" LEFT JOIN EnumValues AS RelatedTable{0}", i));
					useTable.Append(String.Format(" ON Relations{0}.EnumValueGUID = RelatedTable{0}.ItemID", i));

					var fieldToCollateWith = String.Format("RelatedTable{0}.{1}", i, column.RelatedDisplayField ?? "FileAs");
					// Enum display values are always turned from NULL into an empty string,
					// grouped or not.
					fieldToCollateWith = "ISNULL(" + fieldToCollateWith + ", '')";
					if (isServerMode)
					{
						orderingByRelatedTableField = true;
						orderBy += (", " + fieldToCollateWith + " ASC");
					}
					fieldList += ", " + fieldToCollateWith + " AS " + column.ColumnName;
					composedColumns += ", " + fieldToCollateWith;
				}
			}

			if (filterBuilder.Length > 0)
				filter = filterBuilder.ToString().Substring("AND ".Length);

			if (orderingByRelatedTableField)
			{
				// The RowID is spliced in by replacing DISTINCT, so without it the ROW_NUMBER
				// could never be inserted and the query would have no RowID column.
				if (!fieldList.Contains("DISTINCT"))
				{
					throw new InvalidOperationException("Field list is expected include 'distinct' query parameter.");
				}
				// Only reachable when at least one Object or Enum column exists in server
				// mode; then the DISTINCT placed before _ID is swapped for a ROW_NUMBER so each
				// row gets an integral RowID for server mode, ordered by ItemID and then by each
				// grouped display value, e.g. "ORDER BY [Folder].ItemID ASC,
				// ISNULL(RelatedTable2.FileAs, '') ASC".
				fieldList = fieldList.Replace("DISTINCT", "ROW_NUMBER() OVER (" + String.Format("ORDER BY [{0}].ItemID ASC{1}", folderName, orderBy) + ") AS RowID,");
			}

			return String.Format("SELECT {0} FROM {1}", fieldList, useTable);
		}


		/// <summary>
		/// Gets the field list.
		/// </summary>
		/// <param name="parentTable">The parent table.</param>
		/// <param name="includeRelatedColumns"></param>
		/// <param name="isServerMode"></param>
		/// <returns></returns>
		public string GetFieldList([NotNull] String parentTable, bool includeRelatedColumns, bool isServerMode = false)
		{
			return GetFieldListTemplate(parentTable, includeRelatedColumns, new SelectColumnAppender(EnsureRowsAreUnique(), isServerMode));
		}

		/// <summary>
		/// Gets the group by field list.
		/// </summary>
		/// <param name="parentTable">The parent table.</param>
		/// <param name="includeRelatedColumns"></param>
		/// <returns></returns>
		public string GetGroupByFieldList(string parentTable, bool includeRelatedColumns)
		{
			return GetFieldListTemplate(parentTable, includeRelatedColumns, new GroupByColumnAppender());
		}

		/// <summary>
		/// Gets the CTE field list.
		/// </summary>
		/// <param name="parentTable">The parent table.</param>
		/// <returns></returns>
		public string GetCteFieldList(string parentTable)
		{
			return GetFieldListTemplate(parentTable, true, new CteColumnAppender(EnsureRowsAreUnique()), true);
		}

		public string GetCteFieldList()
		{
			var columns = GetCteFieldList(tableView.TableName);

			// In server mode with related columns, the CTE holds the RowID made by ROW_NUMBER, so
			// it is listed first.
			if (isServerMode && EnsureRowsAreUnique())
			{
				//get columns with ROW_NUMBER() inserted
				columns = "[RowID], " + columns;
			}

			return columns;
		}

		/// <summary>
		/// Returns all columns with their types
		/// </summary>
		/// <returns></returns>
		public Dictionary<string, Type> GetFieldsTypes()
		{
			return GridDataProviderHelper.GetColumnsWithTypes(itemStore, tableView, isServerMode && EnsureRowsAreUnique());
		}

		public string GetCteName()
		{
			// The CTE name is built from the table name, so an empty name would give a name shared
			// by every table.
			if (string.IsNullOrEmpty(tableView.TableName))
			{
				throw new InvalidOperationException("TableName cannot be null");
			}
			return "CteStructure_" + tableView.TableName;
		}

		/// <summary>
		/// Related columns can repeat a row once per linked record, so DISTINCT or a RowID is
		/// needed whenever such a column is shown.
		/// </summary>
		protected virtual bool EnsureRowsAreUnique()
		{
			return
				tableView.GetAllColumns(x => x.Type == ColumnType.ctRelation || x.Type == ColumnType.ctComboBox)
						 .Any(x => tableView.DatabaseColumns.Contains(x.ColumnName));
		}

		/// <summary>
		/// Gets the field list template.
		/// </summary>
		/// <param name="parentTable">The parent table.</param>
		/// <param name="includeRelatedColumns"></param>
		/// <param name="columnAppender"></param>
		/// <param name="relatedColumnsLast"></param>
		/// <returns></returns>
		private string GetFieldListTemplate(String parentTable, bool includeRelatedColumns, ColumnAppender columnAppender, bool relatedColumnsLast = false)
		{
			if (tableView.DatabaseColumns.IsEmpty())
				return String.Empty;

			StringBuilder fields = new StringBuilder();
			var addedColumns = new HashSet<string>();

			var lastRelatedColumns = new List<TableColumn>();

			// _ID is always the first field, which is where the select appender puts DISTINCT.
			columnAppender.AppendColumn(fields, parentTable, ColumnType.ctNumericBox, "_ID", addedColumns);

			foreach (var columnName in tableView.DatabaseColumns)
			{
				var columnDefinition = GetColumnDefinition(columnName);

				bool relatedColumn = columnDefinition.Type == ColumnType.ctRelation || columnDefinition.Type == ColumnType.ctComboBox;

				if (relatedColumn)
				{
					if (!includeRelatedColumns)
						continue;

					// For the CTE list, related columns go after local and system columns so their
					// order matches the CTE.
					if (relatedColumnsLast)
					{
						// First append all local columns and then do the rest.
						lastRelatedColumns.Add(columnDefinition);
						continue;
					}
				}

				// addedColumns holds aliases already written, so a column pulled in earlier as a
				// required column is not repeated.
				if (!addedColumns.Contains(columnDefinition.ColumnName))
					columnAppender.AppendColumnByTableColumn(fields, parentTable, columnDefinition, addedColumns);

				// Other required column support.
				// Note: This cannot be used together with any relation fields!
				if (!columnDefinition.RequiredColumns.IsEmpty())
				{
					string[] relatedDefinitionsFolderNames = tableView.GetRelatedDefinitionsFolderNames();
					foreach (RequiredColumn requiredColumn in columnDefinition.RequiredColumns)
					{
						if (!requiredColumn.IsVisualStyleRestrictionSatisfied())
							continue;

						if (addedColumns.Contains(requiredColumn.ColumnName))
							continue;

						//whole column definition from <Column> tag
						TableColumn requiredTableColumn = tableView.GetColumn(requiredColumn.ColumnName);
						if (requiredTableColumn != null)
						{
							//if present, we don't want to get related column just from the view, but the whole definition
							//so related column have whole functionality (like using <Column> into compute clause)
							columnAppender.AppendColumnByTableColumn(fields, parentTable, requiredTableColumn, addedColumns);
						}
						else
						{
							//here is generated name from empty group in view

							//related column from related table view?
							string relatedViewTableName = columnDefinition.IsColumnFromAnotherTableDefinition
															  ? columnDefinition.RelatedTableDefinitionFolderName
															  : parentTable;

							columnAppender.AppendColumn(fields, relatedViewTableName, columnDefinition.Type,
														GetColumnNameWithoutPrefix(requiredColumn.ColumnName, relatedDefinitionsFolderNames), addedColumns, requiredColumn.ColumnName);
						}
					}
				}
			}

			// System columns are always added so later code can rely on them, unless already
			// present.
			foreach (var systemColumnName in TableView.SystemColumns)
			{
				if (!addedColumns.Contains(systemColumnName))
				{
					columnAppender.AppendColumn(fields, parentTable, ColumnType.ctNumericBox, systemColumnName, addedColumns);
				}
			}

			if (relatedColumnsLast)
			{
				foreach (var relatedColumn in lastRelatedColumns)
				{
					if (!addedColumns.Contains(relatedColumn.ColumnName))
					{
						columnAppender.AppendColumn(fields, parentTable, relatedColumn.Type, relatedColumn.ColumnName, addedColumns);
					}
				}
			}

			return fields.ToString();
		}


		/// <summary>
		/// Gets the column definition.
		/// </summary>
		/// <param name="columnName">Name of the column.</param>
		/// <returns></returns>
		/// <exception cref="InvalidOperationException">Unable to find definition for column '<paramref name="columnName"/>'</exception>
		private TableColumn GetColumnDefinition(String columnName)
		{
			var columnDefinition = tableView.GetColumn(columnName);
			if (columnDefinition == null)
			{
				throw new InvalidOperationException("Unable to find definition for column '" + columnName + "'");
			}
			return columnDefinition;
		}

		/// <summary>
		/// Gets the column name without prefix.
		/// </summary>
		/// <param name="columnName">Name of the column.</param>
		/// <param name="relatedDefinitionsFolderNames"></param>
		/// <returns></returns>
		string GetColumnNameWithoutPrefix(string columnName, string[] relatedDefinitionsFolderNames)
		{
			//if there are not column prefixes, return column name as is
			if (relatedDefinitionsFolderNames.Length == 0)
				return columnName;

			foreach (var relatedDefinitionFolderName in relatedDefinitionsFolderNames)
			{
				// Only a prefix at the very start counts, e.g. "Contacts_Name" with folder
				// "Contacts" gives "Name".
				if (columnName.IndexOf(relatedDefinitionFolderName + "_") == 0)
				{
					//clean prefix from colname
					return columnName.Replace(relatedDefinitionFolderName + "_", "");
				}
			}

			//not found
			return columnName;
		}

		#region Column appender

		/// <summary>
		/// Base class for column appender.
		/// </summary>
		private abstract class ColumnAppender
		{
			public abstract void AppendColumnByTableColumn(StringBuilder fields, string table, TableColumn columnDefinition, HashSet<string> addedColumns);
			public abstract void AppendColumn(StringBuilder fields, string table, ColumnType columnType, string column, HashSet<string> addedColumns, string columnAlias = null);
			public abstract void AppendExpression(StringBuilder fields, string expression, string column, HashSet<string> addedColumns);

			protected void AppendComma(StringBuilder fields)
			{
				if (fields.Length > 0)
					fields.Append(", ");
			}
		}

		/// <summary>
		/// Class for appendig columns into SELECT command.
		/// </summary>
		private class SelectColumnAppender : ColumnAppender
		{
			private readonly bool useDistinctParameter;
			private readonly bool isServerMode;

			/// <summary>
			/// Initializes a new instance of the <see cref="SelectColumnAppender"/> class.
			/// </summary>
			/// <param name="useDistinctParameter">Specify whether query should be prefixed by DISTINCT keyword.</param>
			/// <param name="isServerMode"></param>
			public SelectColumnAppender(bool useDistinctParameter, bool isServerMode = false)
			{
				this.useDistinctParameter = useDistinctParameter;
				this.isServerMode = isServerMode;
			}

			public override void AppendColumnByTableColumn(StringBuilder fields, string table, TableColumn columnDefinition, HashSet<string> addedColumns)
			{
				if (columnDefinition == null)
					throw new ArgumentNullException("columnDefinition");

				// In server mode, a workflow column is sent through dbo.TranslateEnum so the grid
				// gets the translated value.
				if (isServerMode && !string.IsNullOrEmpty(columnDefinition.WorkflowParentType))
				{
					AppendExpression(fields, String.Format(
						@"dbo.TranslateEnum([{0}].[{1}])", table, columnDefinition.ColumnName), columnDefinition.ColumnName, addedColumns);
					return;
				}

				if (string.IsNullOrEmpty(columnDefinition.Expression))
				{
					if (columnDefinition.IsColumnFromAnotherTableDefinition)
					{
						AppendColumn(fields, columnDefinition.RelatedTableDefinitionFolderName, columnDefinition.Type, columnDefinition.GetColumnNameWithoutPrefix(), addedColumns, columnDefinition.ColumnName);
					}
					else
					{
						AppendColumn(fields, table, columnDefinition.Type, columnDefinition.ColumnName, addedColumns);
					}

					return;
				}

				AppendExpression(fields, columnDefinition.Expression, columnDefinition.ColumnName, addedColumns);
			}

			public override void AppendColumn(StringBuilder fields, string table, ColumnType columnType, string column, HashSet<string> addedColumns, string columnAlias = null)
			{
				switch (columnType)
				{
					case ColumnType.ctCheckBox:
						string expression = "ISNULL(" + String.Format("[{0}].[{1}]", table, column) + ", 0)";
						AppendExpression(fields, expression, columnAlias ?? column, addedColumns);
						return;
					case ColumnType.ctFileSizeBox:
						// Attachment size is shown divided by 1024, e.g. 2048 becomes 2.
						AppendExpression(fields, String.Format("[{0}].[{1}] / 1024", table, column), columnAlias ?? column, addedColumns);
						return;
					case ColumnType.ctDateTimeOffsetEdit:
						// DateTimeOffset values are given their own alias, so later lookups must
						// use the "_DateTimeOffset" name.
						columnAlias = column + "_DateTimeOffset";
						break;
				}

				AppendComma(fields);

				// DISTINCT is only written before _ID, which is always the first field of the
				// select list.
				if (column == "_ID" && useDistinctParameter)
					fields.Append("DISTINCT ");

				if (columnAlias == null)
					columnAlias = column;

				fields.AppendFormat("[{0}].[{1}] AS [{2}]", table, column, columnAlias);
				addedColumns.Add(columnAlias);
			}

			public override void AppendExpression(StringBuilder fields, string expression, string column, HashSet<string> addedColumns)
			{
				AppendComma(fields);
				fields.AppendFormat("{0} AS [{1}]", expression, column);

				addedColumns.Add(column);
			}
		}

		/// <summary>
		/// Class for appendig columns into GROUP BY command.
		/// </summary>
		private class GroupByColumnAppender : ColumnAppender
		{
			public override void AppendColumnByTableColumn(StringBuilder fields, string tableName, TableColumn columnDefinition, HashSet<string> addedColumns)
			{
				// Computed columns enter GROUP BY only when they have required columns; others are
				// left out.
				if (string.IsNullOrEmpty(columnDefinition.Expression))
				{
					AppendColumn(fields, tableName, columnDefinition.Type, columnDefinition.ColumnName, addedColumns, columnDefinition.Format);
				}
				else if (!columnDefinition.RequiredColumns.IsEmpty())
				{
					AppendExpression(fields, columnDefinition.Expression, columnDefinition.ColumnName, addedColumns);
				}
			}

			public override void AppendColumn(StringBuilder fields, string table, ColumnType columnType, string column, HashSet<string> addedColumns, string columnAlias = null)
			{
				AppendComma(fields);
				fields.AppendFormat("[{0}].[{1}]", table, column);
				addedColumns.Add(column);
			}

			public override void AppendExpression(StringBuilder fields, string expression, string column, HashSet<string> addedColumns)
			{
				AppendComma(fields);
				fields.AppendFormat("{0}", expression);
				addedColumns.Add(column);
			}
		}

		private class CteColumnAppender : SelectColumnAppender
		{
			public CteColumnAppender(bool useSelectDistinctParameer)
				: base(useSelectDistinctParameer, true)
			{
			}

			/// <summary>
			/// The CTE list names columns by their aliases only, since the expressions were already
			/// evaluated inside the CTE.
			/// </summary>
			public override void AppendColumnByTableColumn(StringBuilder fields, string tableName, TableColumn columnDefinition, HashSet<string> addedColumns)
			{
				AppendComma(fields);
				fields.AppendFormat("[{0}]", columnDefinition.ColumnName);
				addedColumns.Add(columnDefinition.ColumnName);
			}

			public override void AppendColumn(StringBuilder fields, string table, ColumnType columnType, string column, HashSet<string> addedColumns, string columnAlias = null)
			{
				AppendComma(fields);
				var actualColumn = columnAlias ?? column;
				fields.AppendFormat("[{0}]", actualColumn);
				addedColumns.Add(actualColumn);
			}

			public override void AppendExpression(StringBuilder fields, string expression, string column, HashSet<string> addedColumns)
			{

				AppendComma(fields);
				fields.AppendFormat("[{0}]", column);
				addedColumns.Add(column);
			}
		}
		#endregion
	}

	/// <summary>
	/// Represents the grid data provider that is able to provider related items from parent.
	/// </summary>
	public class RelatedGridDataProvider : GridDataProviderBase
	{
		private readonly Guid itemGuid;
		private readonly RelationItem relation;

		/// <summary>
		/// Initializes a new instance of the <see cref="RelatedGridDataProvider"/> class.
		/// </summary>
		/// <param name="itemStore">The item store.</param>
		/// <param name="tableView"></param>
		/// <param name="itemGuid">The item GUID.</param>
		/// <param name="relation"></param>
		/// <param name="isServerMode"></param>
		/// <exception cref="ArgumentNullException">
		/// <para><paramref name="itemStore"/> is <see langword="null"/>.</para>
		/// <para>- or -</para>
		/// <para><paramref name="relation"/> is <see langword="null"/>.</para>
		/// <para>- or -</para>
		/// <para><paramref name="tableView"/> is <see langword="null"/>.</para>
		/// </exception>
		public RelatedGridDataProvider([NotNull] ILocalItemStore itemStore, TableView tableView, Guid itemGuid, [NotNull] RelationItem relation, bool isServerMode = false)
			: base(itemStore, tableView, isServerMode)
		{
			if (relation == null)
				throw new ArgumentNullException("relation");

			this.itemGuid = itemGuid;
			this.relation = relation;

			TableName = tableView.TableName;
		}

		/// <summary>
		/// Gets the table which should be used in the <see cref="UniversalGridView"/>.
		/// </summary>
		public override string TableName { get; }

		/// <summary>
		/// Gets the value indicates if data source has single object type exactly.
		/// </summary>
		public override bool IsSingleObjectTypeDataSource => true;

		/// <summary>
		/// Gets the count of related items.
		/// </summary>
		/// <returns></returns>
		public int GetCountRelatedItems()
		{
			return GetCountRelatedItems(this.itemGuid, this.relation.TableName, this.relation.RelationGridFilter ?? this.relation.Filter);
		}

		/// <summary>
		/// Gets the related items.
		/// </summary>
		/// <returns>Returns <see cref="DataSet"/> prepared in the way that underlying DataTable is named with "Items" value.</returns>
		public DataSet GetRelatedItems()
		{
			return GetRelatedItems(itemGuid, relation.TableName, relation.RelationGridFilter ?? relation.Filter);
		}

		/// <summary>
		/// Gets the count of related items.
		/// </summary>
		/// <param name="itemGuid">The item GUID.</param>
		/// <param name="relatedTable">The related table.</param>
		/// <param name="filter"></param>
		/// <returns></returns>
		/// <exception cref="ArgumentNullException"><paramref name="relatedTable"/> is <see langword="null"/>.</exception>
		private int GetCountRelatedItems(Guid itemGuid, [NotNull] string relatedTable, string filter)
		{
			if (relatedTable == null)
				throw new ArgumentNullException("relatedTable", @"You must supply table identifier.");

			List<DbQueryParameter> sqlParameters = new List<DbQueryParameter>();
			StringBuilder stringBuilder = new StringBuilder();

			sqlParameters.Add(new DbQueryParameter("@ItemGUID", itemGuid));
			BuildGetCountRelatedItemsCommand(stringBuilder, relatedTable, filter);

			DataSet ds = this.itemStore.SearchItemsIntoDataSet(stringBuilder.ToString(), sqlParameters);
			// No rows means zero related items.
			if (!ds.DataSetHasData())
				return 0;

			return GenericDataSetUtility<int>.GetValueFromDataSet(ds, "Count");
		}

		private string GetRelatedItemsQuery(Guid itemGuid, string relatedTable, out List<DbQueryParameter> usedQueryParameters, string filter = null)
		{
			if (string.IsNullOrEmpty(relatedTable))
				throw new ArgumentNullException("relatedTable");

			var stringBuilder = new StringBuilder();
			string columnsToSelectFrom;
			string filterComposedFromColDefs;

			usedQueryParameters = new List<DbQueryParameter>();
			stringBuilder.Append(
				GetTableListSql(
					relatedTable,
					out columnsToSelectFrom,
					out filterComposedFromColDefs));

			usedQueryParameters.Add(new DbQueryParameter("@ItemGUID", itemGuid));

			// The caller's filter and the column filters are joined only when both exist;
			// otherwise the one present is used.
			if (!string.IsNullOrEmpty(filter) && !string.IsNullOrEmpty(filterComposedFromColDefs))
			{
				filter = "(" + filter + ") AND (" + filterComposedFromColDefs + ")";
			}

			BuildGetRelatedItemsCommand(stringBuilder, relatedTable, filter ?? filterComposedFromColDefs);
			stringBuilder.Append(" GROUP BY ");
			stringBuilder.Append(GetGroupByFieldList(relatedTable, false));
			// composedColumns starts with ", ", so it follows straight after the GROUP BY field
			// list.
			stringBuilder.Append(columnsToSelectFrom);

			return stringBuilder.ToString();
		}

		/// <summary>
		/// Gets the related items.
		/// </summary>
		/// <param name="itemGuid">The item GUID.</param>
		/// <param name="relatedTable">The related table.</param>
		/// <param name="filter"></param>
		/// <returns>Returns <see cref="DataSet"/> prepared in the way that underlying DataTable is named with "Items" value.</returns>
		/// <exception cref="ArgumentNullException"><paramref name="relatedTable"/> is <see langword="null"/>.</exception>
		private DataSet GetRelatedItems(Guid itemGuid, [NotNull] string relatedTable, string filter = null)
		{
			if (string.IsNullOrEmpty(relatedTable))
				throw new ArgumentNullException("relatedTable");

			List<DbQueryParameter> usedQueryParameters;
			string query = GetRelatedItemsQuery(itemGuid, relatedTable, out usedQueryParameters, filter);

			DataSet ds = this.itemStore.SearchItemsIntoDataSet(query, usedQueryParameters);
			// Null comes back when the query gives no table; otherwise the table is renamed
			// "Items" for the grid.
			if (!ds.DataSetHasTables())
				return null;

			ds.GetDataTable().TableName = "Items";
			return ds;
		}

		/// <summary>
		/// Builds the command for getting related items which are related with another item.
		/// </summary>
		/// <param name="sqlQueryStringBuilder">The SQL query string builder.</param>
		/// <param name="relatedTable">The related table.</param>
		/// <param name="filter"></param>
		protected virtual void BuildGetCountRelatedItemsCommand(StringBuilder sqlQueryStringBuilder, string relatedTable, string filter)
		{
			// The "ItemState <> 3" condition is here for SQL server optimization - index is created independently on this condition.
			sqlQueryStringBuilder.AppendFormat(@"SELECT COUNT(DISTINCT ItemGUID2) AS Count 
                FROM Relations INNER JOIN {0} ON Relations.ItemGUID2 = {0}.ItemID AND {0}.ItemState <> {1} 
                WHERE Relations.ItemGUID1 = @ItemGUID AND Relations.ItemState <> {1}{2}", relatedTable, 3,
					string.IsNullOrEmpty(filter) ? null : " AND (" + filter + ")");
		}

		/// <summary>
		/// Builds the command for getting related items which are related with another item.
		/// </summary>
		/// <param name="sqlQueryStringBuilder">The SQL query string builder.</param>
		/// <param name="relatedTable">The related table.</param>
		/// <param name="filter"></param>
		protected virtual void BuildGetRelatedItemsCommand(StringBuilder sqlQueryStringBuilder, string relatedTable, string filter)
		{
			// The "ItemState <> 3" condition is here for SQL server optimization - index is created independently on this condition.
			sqlQueryStringBuilder.AppendFormat(@" INNER JOIN Relations ON {0}.ItemID = Relations.ItemGUID2 WHERE Relations.ItemGUID1 = @ItemGUID AND Relations.ItemState <> {1} AND {0}.ItemState <> {1}{2}", relatedTable, 3,
					string.IsNullOrEmpty(filter) ? null : " AND (" + filter + ")");
		}

		public override string GetSelectDataQuery(out List<DbQueryParameter> usedSqlQueryParameters, string filterSql = null)
		{
			// The filter always comes from the relation, so a caller filter is refused.
			if (!string.IsNullOrEmpty(filterSql))
				throw new ArgumentException(@"Parameter should not be set", "filterSql");

			return GetRelatedItemsQuery(itemGuid, relation.TableName, out usedSqlQueryParameters, filterSql ?? relation.RelationGridFilter ?? relation.Filter);
		}
	}
}
