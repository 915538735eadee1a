using System;
using System.Data;
using System.Text;
using jalsaRen.Core;
using jalsaRen.Core.DataInterface;
using jalsaRen.Core.Remoting;
using jalsaRen.Core.Interfaces;


namespace jalsaRen.Core.Data
{
	/// <summary>
	/// Provides quick access to relations
	/// </summary>
	public class jalsaRenRelationsManager
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="itemStore">Specifies interface to item store instance</param>
		public jalsaRenRelationsManager(ILocalItemStore itemStore)
		{
			// The store is required because every query and count in this class goes through it.
			if (itemStore == null)
				throw new ArgumentNullException("itemStore", "You must supply item store instance");
			this.itemStore = itemStore;
		}

		/// <summary>
		/// Returns number of related items for specified UID and table name
		/// </summary>
		/// <param name="ItemID">Item identifier</param>
		/// <param name="RelatedTable">Related table identifier</param>
		/// <param name="RelationType">Requested relation type</param>
		/// <param name="differDirection">True, if direction of related item matters.</param>
		/// <param name="direction">Direction</param>
		/// <returns>Returns number of related items as integer</returns>
		public int GetCountRelatedItems(string ItemID, string RelatedTable, string RelationType, bool differDirection, string direction)
		{
			return GetCountRelatedItems(ItemID, RelatedTable, new string[] { RelationType }, differDirection, direction);
		}

		/// <summary>
		/// Returns number of related items for specified UID and table name
		/// </summary>
		/// <param name="ItemID">Item identifier</param>
		/// <param name="RelatedTable">Related table identifier</param>
		/// <param name="RelationType">Requested relation type</param>
		/// <param name="differDirection">True, if direction of related item matters.</param>
		/// <param name="direction">Direction</param>
		/// <returns>Returns number of related items as integer</returns>
		public int GetCountRelatedItems(string ItemID, string RelatedTable, string[] RelationType, bool differDirection, string direction)
		{
			if (ItemID == null)
				throw new ArgumentNullException("ItemID", "You must supply item identifier.");

			if (RelatedTable == null)
				throw new ArgumentNullException("RelatedTable", "You must supply table identifier.");

			// A null array means the single type GENERAL. The string overloads wrap their argument
			// in a one-element array, so this default never applies to them.
			if (RelationType == null)
				RelationType = new string[] { "GENERAL" };

			// The types are joined with OR. For example, {"GENERAL","OWNER"} gives "RelationType =
			// 'GENERAL' OR RelationType = 'OWNER'". The whole list is later wrapped in parentheses
			// so it stays inside the AND chain.
			string typeCondition = string.Empty;
			foreach (string type in RelationType)
			{
				if (!typeCondition.Equals(string.Empty))
					typeCondition += " OR ";
				typeCondition += string.Format("RelationType = '{0}'", EscapeLiteral(type));
			}

  			// The tripled braces print literal braces around the id, so "abc" becomes '{abc}'.
  			// State 3 rows are excluded both for the relation and, through EXISTS, for the related
  			// item itself.
  			string condition = "ItemGUID1 = '{{{0}}}' AND ObjectTypeID2 = (select ObjectTypeID from ObjectTypes where FolderName = '{1}') AND ({2}) AND ItemState <> {3} AND EXISTS (SELECT ItemID FROM [{1}] WHERE ItemID = ItemGUID2 AND ItemState <> {3})";
			// (2 + 1) is the excluded ItemState value 3 that is used throughout this class.
			condition = string.Format(condition, EscapeLiteral(ItemID.ToString()), RelatedTable, typeCondition, (2 + 1).ToString());

			// Direction is appended unquoted, so the caller must pass text that is a valid SQL
			// value.
			if (differDirection)
				condition += " AND Direction = " + direction;

			// One type counts relation rows directly. With several types, one item can be linked
			// once per type, so grouping by ItemGUID2 counts each related item only once.
			if (RelationType.Length == 1)
				return itemStore.CountItems(condition, "Relations");
			else
				return itemStore.CountItems(null, string.Format("(SELECT ItemGUID2 FROM Relations WHERE {0} GROUP BY ItemGUID2) groups", condition));
		}

		/// <summary>
		/// Returns collection of related items for specified UID (pirmary key) and table name
		/// </summary>
		/// <param name="ItemID">Item primary key</param>
		/// <param name="RelatedTable">Related table name</param>
		/// <param name="RelationType">Requested relation type</param>
		/// <param name="tableView">View definition</param>
		/// <returns>Returns DataSet instance</returns>
		public DataSet GetRelatedItems(string ItemID, string RelatedTable, string RelationType, TableView tableView)
		{
			// Passes -1 as the grid index and ignores direction.
			return GetRelatedItems(ItemID, RelatedTable, RelationType, false, null, -1, tableView);
		}

		/// <summary>
		/// Returns collection of related items for specified UID (pirmary key) and table name
		/// </summary>
		/// <param name="ItemID">Item primary key</param>
		/// <param name="RelatedTable">Related table name</param>
		/// <param name="RelationType">Requested relation type</param>
		/// <param name="differDirection">True, if direction of related item matters.</param>
		/// <param name="direction">Direction</param>
		/// <param name="dataTableIndex">Index of related data grid 1, 2 or 3 used only in jalsaRenDataTable</param>
		/// <param name="tableView">View definition</param>
		/// <returns>Returns DataSet instance</returns>
		public DataSet GetRelatedItems(string ItemID, string RelatedTable, string RelationType, bool differDirection, string direction, int dataTableIndex, TableView tableView)
		{
			return GetRelatedItems(ItemID, RelatedTable, new string[] { RelationType }, differDirection, direction, dataTableIndex, tableView);
		}

		/// <summary>
		/// Returns collection of related items for specified UID (pirmary key) and table name
		/// </summary>
		/// <param name="ItemID">Item primary key</param>
		/// <param name="RelatedTable">Related table name</param>
		/// <param name="RelationType">Requested relation type</param>
		/// <param name="differDirection">True, if direction of related item matters.</param>
		/// <param name="direction">Direction</param>
		/// <param name="dataTableIndex">Index of related data grid 1, 2 or 3 used only in jalsaRenDataTable</param>
		/// <param name="tableView">View definition</param>
		/// <returns>Returns DataSet instance</returns>
		public DataSet GetRelatedItems(string ItemID, string RelatedTable, string[] RelationType, bool differDirection, string direction, int dataTableIndex, TableView tableView)
		{
			return GetRelatedItems(ItemID, RelatedTable, RelationType, differDirection, direction, dataTableIndex, tableView, null);
		}

		/// <summary>
		/// Returns collection of related items for specified UID (pirmary key) and table name
		/// </summary>
		/// <param name="ItemID">Item primary key</param>
		/// <param name="RelatedTable">Related table name</param>
		/// <param name="RelationType">Requested relation type</param>
		/// <param name="differDirection">True, if direction of related item matters.</param>
		/// <param name="direction">Direction</param>
		/// <param name="dataTableIndex">Index of related data grid 1, 2 or 3 used only in jalsaRenDataTable</param>
		/// <param name="tableView">View definition</param>
		/// <param name="filter">Filter</param>
		/// <returns>Returns DataSet instance</returns>
		public DataSet GetRelatedItems(string ItemID, string RelatedTable, string[] RelationType, bool differDirection, string direction, int dataTableIndex, TableView tableView, string filter)
		{
			if (ItemID == null)
				throw new ArgumentNullException("ItemID", "You must supply item identifier.");

			if (RelatedTable == null)
				throw new ArgumentNullException("RelatedTable", "You must supply table identifier.");

			if (tableView == null)
				throw new ArgumentNullException("tableView", "You must supply table view definition.");

			if (RelationType == null)
				RelationType = new string[] { "GENERAL" };

			// The builder starts at the largest query length seen so far by this instance, which
			// avoids regrowing on repeated calls.
			StringBuilder tableSql = new StringBuilder(sqlBuilderCapacity);
			string composedColumns;
			tableSql.Append(GetTableListSQL(RelatedTable, tableView, dataTableIndex, out composedColumns));
			// With a single type there is no GROUP BY. Rows stay one per relation row.
			if (RelationType.Length == 1)
				tableSql.AppendFormat(" INNER JOIN Relations AS ItemRel ON {0}.ItemID = ItemRel.ItemGUID2 WHERE ItemRel.ItemGUID1 = '{{{1}}}' AND ItemRel.ItemState <> {3} AND {2}.ItemState <> {3} AND ItemRel.RelationType= '{4}'", RelatedTable, EscapeLiteral(ItemID), RelatedTable, 2 + 1, EscapeLiteral(RelationType[0]));
			else
			{
				string relationCondition = string.Empty;
				foreach (string type in RelationType)
				{
					if (!relationCondition.Equals(string.Empty))
						relationCondition += " OR ";
					relationCondition += string.Format("ItemRel.RelationType = '{0}'", EscapeLiteral(type));
				}
				// Several types can match one item more than once. The GROUP BY below collapses
				// those duplicates.
				tableSql.AppendFormat(" INNER JOIN Relations AS ItemRel ON {0}.ItemID = ItemRel.ItemGUID2 WHERE ItemRel.ItemGUID1 = '{{{1}}}' AND ItemRel.ItemState <> {3} AND {2}.ItemState <> {3} AND ({4})", RelatedTable, EscapeLiteral(ItemID), RelatedTable, 2 + 1, relationCondition);
			}

			if (differDirection)
			{
				tableSql.Append(" AND ItemRel.Direction = ");
				tableSql.Append(direction);
			}

			// The filter is inserted as raw SQL. The parentheses keep any OR it contains from
			// escaping the AND conditions.
			if (!string.IsNullOrEmpty(filter))
				tableSql.Append(string.Format(" AND ({0})", filter));

			// Every selected non-aggregated column must be grouped. composedColumns supplies the
			// lookup display columns that GetTableListSQL added to the SELECT list.
			if (RelationType.Length != 1)
				tableSql.AppendFormat(" GROUP BY {0}{1}", tableView.GetGroupByFieldList(RelatedTable, false), composedColumns);

			if (tableSql.Length > sqlBuilderCapacity)
				sqlBuilderCapacity = tableSql.Length;

			// Execute SQL search
			DataSet ds = itemStore.SearchItemsIntoDataSet(tableSql.ToString());
			// The caller receives null, not an empty DataSet, when the store returns nothing.
			if (ds == null || ds.Tables.Count == 0)
			{
				Logger.LogEntry("SearchItemsIntoDataSet method has not return any data.", LogEntryType.leDebug);
				return null;
			}
			// Rename table to Items
			ds.Tables[0].TableName = "Items";
			// Return resulted dataset
			return ds;
		}

		/// <summary>
		/// Doubles single quotes for use inside a quoted SQL literal, so O'Brien becomes O''Brien.
		/// Null stays null and formats as empty text.
		/// </summary>
		private static string EscapeLiteral(string value)
		{
			return value == null ? null : value.Replace("'", "''");
		}

		/// <summary>
		/// Returns SQL SELECT command
		/// </summary>
		/// <param name="FolderName">Folder name</param>
		/// <param name="tableView">View definitions</param>
		/// <param name="dataTableIndex">Index of related data grid 1, 2 or 3 used only in jalsaRenDataTable</param>
		/// <param name="composedColumns">String containing column list</param>
		/// <returns>Returns SQL SELECT string</returns>
		protected string GetTableListSQL(string FolderName, TableView tableView, int dataTableIndex, out string composedColumns)
		{
			// With no columns this returns an empty string and an empty composedColumns.
			composedColumns = string.Empty;
			if (tableView.Columns == null)
				return string.Empty;

			string selectSql = tableView.GetFieldList(FolderName, false);
			string fromSql = FolderName;

			// Each lookup column uses its index in its aliases, such as Relations2 and
			// RelatedTable2 for column 2. This keeps repeated joins to the same table apart.
			for (int i = 0; i < tableView.Columns.Length; i++)
			{
				if (tableView.Columns[i].RelatedTable != null)
				{
					// Apply filter for lookup if it's defined
					string relatedTableFilter = string.Empty;
					// Occurrences of the related table name in the filter are rewritten to the
					// alias. For column 2, "Contacts.Active = 1" becomes "RelatedTable2.Active =
					// 1".
					if (tableView.Columns[i].RelatedTableFilter != null && tableView.Columns[i].RelatedTableFilter.Trim().Length > 0)
						relatedTableFilter = "AND " + tableView.Columns[i].RelatedTableFilter.Replace(tableView.Columns[i].RelatedTable, "RelatedTable" + i);

					string relationsTableName = "[Relations]";
					if (tableView.Columns[i].RelationsTableName != null)
						relationsTableName = string.Format("({0})", tableView.Columns[i].RelationsTableName);

					// The two opening parentheses are closed after the Relations join and after
					// the related table join. Each lookup therefore nests all earlier joins as ((A
					// JOIN R) JOIN T).
					fromSql = "((" + fromSql;

					// A Direction of -1 means any direction. A missing RelationType means GENERAL.
					// Relation rows in state 3 are skipped.
					fromSql += string.Format(" LEFT JOIN {5} AS Relations{0} ON ({1}.ItemID = Relations{0}.ItemGUID1 AND (Relations{0}.RelationType = '{3}') AND Relations{0}.ItemState <> 3{6})) LEFT JOIN {2} AS RelatedTable{0} ON Relations{0}.ItemGUID2 = RelatedTable{0}.ItemID {4})",
						i,
						FolderName,
						tableView.Columns[i].RelatedTable,
						(tableView.Columns[i].RelationType == null ? "GENERAL" : tableView.Columns[i].RelationType),
						relatedTableFilter,
						relationsTableName,
						(tableView.Columns[i].Direction == -1) ? "" : " AND Relations" + i + ".Direction = " + tableView.Columns[i].Direction
					);

					// The display field defaults to FileAs and is exposed under the column's own
					// name.
					selectSql += string.Format(", RelatedTable{0}.{2} AS {1}", i, tableView.Columns[i].ColumnName, tableView.Columns[i].RelatedDisplayField ?? "FileAs");

					// This mirrors the select entry without its alias so it can be reused in GROUP
					// BY.
					composedColumns += string.Format(", RelatedTable{0}.{1}", i, tableView.Columns[i].RelatedDisplayField ?? "FileAs");
				}

				else if (tableView.Columns[i].Table != null)
				{
					// Enumeration columns ("?" or ones with a key field) read the column named by
					// the current culture's two-letter language code, such as "de".
					string displayColumn = tableView.Columns[i].DisplayField;
					if (tableView.Columns[i].EnumType != null)
						if (tableView.Columns[i].EnumType.Equals("?") || !String.IsNullOrEmpty(tableView.Columns[i].TableKeyField))
							displayColumn = ApplicationSettings.CurrentCulture.TwoLetterISOLanguageName;
					string joinPrimaryKey = "ItemID";
					string enumTypeID = null;
					string select = tableView.Columns[i].ColumnName;

					if (!String.IsNullOrEmpty(tableView.Columns[i].TableKeyField))
						joinPrimaryKey = tableView.Columns[i].TableKeyField;

					// "?" skips the enumeration type lookup, so the column is joined by plain key
					// only.
					if (tableView.Columns[i].EnumType != null && !tableView.Columns[i].EnumType.Equals("?"))
						enumTypeID = jalsaRenEnumerations.GetEnumerationTypeId(itemStore, tableView.Columns[i].EnumType);

					if (enumTypeID == null)
					{
						fromSql += string.Format(" LEFT JOIN [{0}] AS [{4}] ON ({4}.{3} = {1}.{2})", tableView.Columns[i].Table, FolderName,
							tableView.Columns[i].KeyField, joinPrimaryKey, tableView.Columns[i].Table + i);
					}
					else
					{
						// For a resolved enumeration type, the shown value is the enumeration
						// row's ItemID, which overrides the language column chosen above.
						displayColumn = "ItemID";
						// The key field DataTableIndex compares with the grid index constant
						// instead of a column. For example, index 2 gives "Alias.ItemID = 2".
						if (tableView.Columns[i].KeyField != null && tableView.Columns[i].KeyField.Equals("DataTableIndex"))
							fromSql += string.Format(" LEFT JOIN [{0}] AS [{4}] ON ({4}.{2} = {1} AND {4}.[EnumType] = '{3}')", tableView.Columns[i].Table, dataTableIndex,
								joinPrimaryKey, enumTypeID, tableView.Columns[i].Table + i);
						else
							fromSql += string.Format(" LEFT JOIN [{0}] AS [{5}] ON ({5}.{3} = {1}.{2} AND {5}.[EnumType] = '{4}')", tableView.Columns[i].Table, FolderName,
								tableView.Columns[i].KeyField, joinPrimaryKey, enumTypeID, tableView.Columns[i].Table + i);
					}
					// The alias is the table name plus the column index, for example Categories3.
					selectSql += string.Format(", {0}.{1} AS {2}", tableView.Columns[i].Table + i, displayColumn, select);

					composedColumns += string.Format(", {0}.{1}", tableView.Columns[i].Table + i, displayColumn);
				}

			}

			return string.Format("SELECT {0} FROM {1}", selectSql, fromSql);
		}

		/// <summary>
		/// Returns dataset of items contained within specified folder
		/// </summary>
		/// <param name="FolderName">Folder name</param>
		/// <param name="tableView">Table view definition</param>
		/// <param name="sortByColumn">Index number of sort column or -1 to use default ordering</param>
		/// <param name="ascendingSortOrder">True if ascending sort order shuld be used</param>
		/// <param name="filterSql">Filter SQL string or null</param>
		/// <returns>Returns DataSet instance</returns>
		public DataSet ListFolder(string FolderName, TableView tableView, int sortByColumn, bool ascendingSortOrder, string filterSql)
		{
			// Returns null when the view defines no columns.
			if (tableView.Columns == null)
				return null;

			string composedColumns;
			// Grid index 0 is used for all DataTableIndex joins in folder listings.
			string tableSql = GetTableListSQL(FolderName, tableView, 0, out composedColumns) + " WHERE ";

			tableSql += FolderName + ".ItemState <> " + 3.ToString();

			// Add filter conditions
			if (filterSql != null && filterSql.Length != 0)
				tableSql += " AND (" + filterSql + ")";

			// Add sql filter
			if (tableView.SQLFilter != null && tableView.SQLFilter.Length != 0)
				tableSql += " AND (" + tableView.SQLFilter + ")";

			// Add sorting conditions
			if (sortByColumn >= 0 && sortByColumn < tableView.Columns.Length)
			{
				// An out-of-range sort index leaves the query without ORDER BY.
				tableSql += " ORDER BY ";

				// Lookup columns sort by the joined display field, not by the alias.
				if (tableView.Columns[sortByColumn].RelatedTable != null)
					tableSql += string.Format("RelatedTable{0}.{1}", sortByColumn, tableView.Columns[sortByColumn].RelatedDisplayField == null ? "FileAs" : tableView.Columns[sortByColumn].RelatedDisplayField);
				else if (tableView.Columns[sortByColumn].Expression != null)
					tableSql += tableView.Columns[sortByColumn].Expression;
				else
				{
					// Plain columns sort by their bracketed output name.
					tableSql += string.Format("[{0}]", tableView.Columns[sortByColumn].ColumnName);
				}

				tableSql += " " + (ascendingSortOrder ? "ASC" : "DESC");
			}

			Logger.LogEntry(string.Format("Listing folder using sql query: {0}.", tableSql), LogEntryType.leDebug);
			// Execute SQL search
			DataSet ds = itemStore.SearchItemsIntoDataSet(tableSql);
			if (ds == null || ds.Tables.Count == 0) { return null; }

			// Without a current user, the rows are cleared but the table and its schema are kept.
			// The caller gets an empty table, not null.
			PluginManager pm = new PluginManager();
			OutlookItem currentUserItem = pm.PermissionManagerInterface.UserItem;
			if (currentUserItem == null)
			{
				Logger.LogEntry("jalsaRenRelationsManager: User not found. Does not have any rights?", LogEntryType.leWarning);
				ds.Tables[0].Clear();
			}

			// Return resulted dataset
			return ds;
		}

		/// <summary>
		/// Returns first related item filterd by parent item id, related table and relation type
		/// </summary>
		/// <param name="ItemID">Parent item id</param>
		/// <param name="RelatedTable">Related tablename</param>
		/// <param name="RelationType">Relation type</param>
		/// <returns>outlook item or null</returns>
		public OutlookItem GetSingleRelatedItem(string ItemID, string RelatedTable, string RelationType)
		{
			return RelationsManager.GetSingleRelatedItem(itemStore, ItemID, RelatedTable, RelationType);
		}

		/// <summary>
		/// Returns all relations for the selected item id
		/// </summary>
		/// <param name="itemId">item id</param>
		/// <param name="relationType">relation type</param>
		/// <returns>if succeed all relations related to the item id</returns>
		public OutlookItem[] GetRelationItems(string itemId, string relationType)
		{
			return RelationsManager.GetRelationItems(itemStore, itemId, relationType);
		}

		/// <summary>
		/// Gets all relation items with relation type
		/// </summary>
		/// <param name="ItemID1">Item identifier</param>
		/// <param name="ItemID2">Related item identifier</param>
		/// <param name="RelationType">Relation type</param>
		/// <returns>Relation items</returns>
		public OutlookItem[] GetRelationItems(string ItemID1, string ItemID2, string RelationType) { return RelationsManager.GetRelationItems(itemStore, ItemID1, ItemID2, RelationType); }

		/// <summary>
		/// Removes relations
		/// </summary>
		/// <param name="items">items that represent relations</param>
		public void RemoveRelations(OutlookItem[] items)
		{
			RelationsManager.RemoveRelations(itemStore, items);
		}

		/// <summary>
		/// Creates relation with current user for item
		/// </summary>
		/// <param name="item">item</param>
		/// <param name="itemStore">item store instance</param>
		/// <param name="itemId">current user identifier</param>
		public static void CreateRelationWithCurrentUser(OutlookItem item, ILocalItemStore itemStore, string itemId)
		{
			Logger.LogEntry("Started creating relation with current user.", LogEntryType.leDebug);

			string relationType = "GENERAL";
			TableDefinition tableDefinition = new Resources().GetModuleTableDefinition(item.ParentID);
			// Creation is skipped only when the setting exists and is disabled. With no setting, a
			// GENERAL relation is created.
			if (tableDefinition.CurrentUserRelation != null && !tableDefinition.CurrentUserRelation.Enabled)
			{
				Logger.LogEntry("Creating relation with current user is disabled.", LogEntryType.leDebug);
				return;
			}

			UniqueRelation ua = new UniqueRelation(itemStore, itemId, item.ItemID, "Users", item.ParentID);
			if (tableDefinition.CurrentUserRelation != null && tableDefinition.CurrentUserRelation.RelationType != null)
				relationType = tableDefinition.CurrentUserRelation.RelationType;
			ua.UserId = itemId;
			ua.RelationType = relationType;
			ua.SaveRelation();

			Logger.LogEntry(string.Format("Relation saved to the database with relation type {0}.", relationType), LogEntryType.leDebug);
		}

		/// <summary>
		/// Checks if user has rights to remove relation
		/// </summary>
		/// <param name="itemStore">Item store instance</param>
		/// <param name="itemId1">Item identifier</param>
		/// <param name="itemId2">Related item identifier</param>
		/// <param name="relatedTable1">Table name of item 1</param>
		/// <param name="relatedTable2">Table name of item 2</param>
		/// <param name="relationType">Relation type</param>
		/// <param name="userID">User identifier</param>
		/// <returns>returns true if user can remove relation</returns>
		public bool CanRemoveRelation(ILocalItemStore itemStore, string itemId1, string itemId2, string relatedTable1, string relatedTable2, string relationType, string userID)
		{
			// This uses the itemStore argument, not the instance's store.
			if (userID == null)
				throw new ArgumentNullException("userID", "You must supply user identifier.");

			OutlookItem[] relationItems = RelationsManager.GetRelationItems(itemStore, itemId1, itemId2, relationType);

			OutlookItem item;
			int dir;
			OutlookItem[] items;
			PluginManager pm = new PluginManager();
			bool ok;
			// Only the first relation row decides the result. With no relation rows the result is
			// false.
			foreach (OutlookItem _item in relationItems)
			{
				item = (OutlookItem)_item;
				// Throws if the stored Direction is not a boxed int.
				dir = (int)item["Direction"];

				// Direction 0 additionally requires remove permission on every item found at both
				// ends.
				if (dir == 0)
				{
					items = itemStore.SearchItems(string.Format("ItemID = '{0}'", item["ItemGUID1"]), relatedTable1);
					foreach (OutlookItem _i in items)
					{
						ok = pm.PermissionManagerInterface.RequestModulePermission(ModulePermission.Remove, _i);
						if (!ok) { return false; }
					}

					items = itemStore.SearchItems(string.Format("ItemID = '{0}'", item["ItemGUID2"]), relatedTable2);
					foreach (OutlookItem _i in items)
					{
						ok = pm.PermissionManagerInterface.RequestModulePermission(ModulePermission.Remove, _i);
						if (!ok) { return false; }
					}
				}

				// Finally, remove permission on the relation row itself is required.
				ok = pm.PermissionManagerInterface.RequestModulePermission(ModulePermission.Remove, item);
				return ok;
			}
			return false;
		}

		protected ILocalItemStore itemStore;
		private int sqlBuilderCapacity = 0;
	}
}
