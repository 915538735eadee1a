/*
 * Shows full-text search results from several synchronized folders in one grid, one row per
 * matching item, with the folder's name in a TableName column. InitializeGrid loads the
 * FulltextSearch table definition from the assembly, stores the query and starts multi-type
 * initialization. CreateGridDataProvider hands that query to the nested provider, which builds one
 * SQL text as a UNION ALL of one SELECT per eligible folder. It uses SQL Server CONTAINSTABLE
 * ranking when the store reports full-text as enabled, and LIKE matching otherwise.
 * ProvideDataInternal runs it and wraps the first result table in an IndexedDataView keyed by _ID.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Reflection;
using System.Text;
using DevExpress.Utils.Menu;
using DevExpress.XtraGrid.Views.Base;
using jalsaRen.Core.Data;
using jalsaRen.Core.Expressions;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Common.Interfaces;
using jalsaRen.Core.GUI.EventArgs;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Xml;
using jalsaRen.Core.Xml.TableDefinition;

namespace jalsaRen.Core.GUI.Grid
{
    /// <summary>
    /// Представляет таблицу с результатами полнотекстового поиска.
    /// </summary>
    public sealed class jalsaRenFullTextSearchOutlookGrid : jalsaRenOutlookGrid
    {
        /// <summary>
        /// Search text set by InitializeGrid and passed to the data provider when that provider is
        /// created.
        /// </summary>
        private string query;
        private IContainer components;

        #region Constructors

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="jalsaRenFullTextSearchOutlookGrid"/>.
        /// </summary>
        public jalsaRenFullTextSearchOutlookGrid()
        {
            InitializeComponent();
            NoItemsInfoText = null;
            ShowCopyRecord = false;
            ShowNewItemRow = false;

            // We need to hide items unavailable to use
            ShowNoItemsPage = false;
            ShowToggleItemsOfflineStateMenuItem = false;
            ShowActions = false;

            GridView.FindPanelVisible = false;
        }

        #endregion

        #region Properties

        public override bool IsCustomMenuSupported
        {
            get
            {
                return true;
            }
        }

        protected override bool IsLinkWithMenuItemSupported
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Each result row can come from a different folder, so the table name is read from the
        /// focused row instead of being fixed for the grid.
        /// </summary>
        public override string TableName
        {
            get
            {
                int rowHandle = gridView.FocusedRowHandle;
                return GetTableName(rowHandle);
            }
        }
        #endregion

        #region Public methods

        public void InitializeGrid(IUserLicenseLocalItemStore itemStore, string query)
        {
            Assembly executingAssembly = this.GetType().Assembly;
            TableDefinition tableDefinition = TableDefinition.LoadTableDefinitionFromAssembly("FulltextSearch.xml",
                "jalsaRen.Core.GUI.TableDefinitions",
                executingAssembly, new ExpressionValuesFormatterExtended(itemStore, executingAssembly));
            // Stored before InitializeMultiTypeDataGrid, so that it is already set if the provider
            // is created during that call.
            this.query = query;
            InitializeMultiTypeDataGrid(itemStore, tableDefinition, "FulltextSearch", false);
        }

        public override DXSubMenuItem CreateImportMenuItem()
        {
            return null;
        }

        public override DXMenuItem CreateNewMenuItem()
        {
            return null;
        }

        #endregion

        #region Protected methods

        protected override IGridUserStateKeeper CreateGridUserStateKeeper()
        {
            // State is kept by IdColumnGridUserStateKeeper; in this grid _ID is a ROW_NUMBER
            // assigned on each query run, so the same item can get a different _ID after another
            // search.
            return new IdColumnGridUserStateKeeper(this.gridView);
        }

        protected override GridDataProvider CreateGridDataProvider(ILocalItemStore itemStore)
        {
            return new FullTextSearchGridDataProvider(itemStore, this.TableView, this.query,
                this.IsServerModeSupported);
        }

        protected override object ProvideDataInternal(DataLoadEventArgs args)
        {
            // Null when the provider returns no data set or one without tables; otherwise only the
            // first table is shown.
            DataSet data = this.GridDataProvider.ListFolder(null, null, true, this.Filter);
            if (data != null && DataSetExtensions.DataSetHasTables(data))
            {
                return new IndexedDataView(data.Tables[0], "_ID");
            }

            return null;
        }

        protected override void SetMenuItemStateInternal(object sender, MenuItemEventArgs args)
        {
            DXMenuItem menuItem = args.MenuItem;
            // The tag is cast to string, so a tag of another type throws InvalidCastException,
            // while a null tag simply goes on to the base.
            string tag = (string)menuItem.Tag;

            // Import items are hidden whatever the base would decide; all other items get the base
            // state logic.
            if (tag == "MENU_ITEM_IMPORT" || tag == "MENU_ITEM_IMPORT_FROM_EXCEL")
            {
                menuItem.Visible = false;
            }
            else
            {
                base.SetMenuItemStateInternal(sender, args);
            }
        }

        protected override string GetTableName(int rowHandle)
        {
            // Reads the TableName column that the provider's query fills with the folder name; a
            // null or empty value throws.
            string tableName = (string)GetRowCellValue(rowHandle, "TableName");

            if (string.IsNullOrEmpty(tableName))
            {
                throw new InvalidOperationException("TableName cannot be null");
            }

            return tableName;
        }

        protected override void Dispose(bool disposing)
        {
            // components is created in InitializeComponent and is disposed only on explicit
            // disposal.
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Private methods

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
        }

        #endregion

        #region Nested classes

        /// <summary>
        /// Обеспечивает данными таблицу с результатами полнотекстового поиска.
        /// </summary>
        private class FullTextSearchGridDataProvider : GridDataProvider
        {
            private readonly bool fulltextEnabled;
            private readonly string searchString;

            public FullTextSearchGridDataProvider(ILocalItemStore itemStore, TableView tableView, string searchString,
                bool isServerMode = false) : base(itemStore, tableView, isServerMode)
            {
                // Evaluated once per provider: a stored procedure result that converts to 1
                // selects CONTAINSTABLE queries, and any other value selects LIKE queries.
                this.fulltextEnabled = Convert.ToInt32(itemStore.ExecuteScalar("jalsaRenSPLocal_IsFulltextEnabled")) == 1;
                this.searchString = searchString;
            }

            public override string GetListFolderQuery(string folderName, out List<DbQueryParameter> usedSqlQueryParameters,
                string sortByColumn = null, bool ascendingSortOrder = true, string filterSql = null)
            {
                // No SQL parameters are used: folderName, sorting and filterSql are ignored, and
                // the search text is written into the SQL text itself.
                usedSqlQueryParameters = null;
                return this.fulltextEnabled ? GetFulltextSearchQuery(this.searchString)
                    : GetKeyWordsSearchQuery(this.searchString);
            }

            private string GetFulltextSearchQuery(string searchString)
            {
                SynchronizationSettings settings = XmlManager.SynchronizationSettings;
                StringBuilder sb = new StringBuilder();

                // Double quotes are removed because the text is placed inside a quoted phrase in
                // the CONTAINSTABLE condition, and single quotes are doubled for the N'...'
                // literal; for example, a "red" car's becomes a red car''s.
                searchString = searchString.Replace("\"", string.Empty);
                searchString = searchString.Replace("'", "''");
                // One SELECT per synchronized folder that has full-text search enabled, joined
                // with UNION ALL. If no folder qualifies, a SELECT that returns no rows is used.
                foreach (var item in settings.Items)
                {
                    string tableName = item.Folder;

                    // Folders without FulltextSearch are left out; unlike the keyword query, empty
                    // folders are still included.
                    if (!item.FulltextSearch)
                    {
                        continue;
                    }

                    string fileAsColumnName;
                    string noteColumnName;
                    GetTableSearchFields(tableName, out fileAsColumnName, out noteColumnName);

                    // UNION ALL goes only between SELECTs, so the first one gets no separator.
                    if (sb.Length != 0)
                    {
                        sb.AppendLine("UNION ALL");
                    }

                    sb.AppendFormat("SELECT t.ItemID, t.ItemState, t.{0}, t.{1}, t.OwnerGUID, t.CreatedByGUID, ",
                        fileAsColumnName, noteColumnName);
                    sb.AppendFormat("t.ItemCreated, t.ModifiedByGUID, t.ItemChanged, '{0}' AS TableName, f.RANK AS Rank", tableName);
                    sb.AppendLine();
                    sb.AppendFormat("FROM [{0}] t", tableName);
                    sb.AppendLine();
                    // CONTAINSTABLE searches the FileAs and note columns for the whole text as one
                    // phrase; its KEY is joined to ItemID, and its RANK becomes the Rank column
                    // used for ordering.
                    sb.AppendFormat("INNER JOIN CONTAINSTABLE({0}, ({2}, {3}), N'\"{1}\"') f ON f.[KEY] = t.ItemID",
                        tableName, searchString, fileAsColumnName, noteColumnName);
                    sb.AppendLine();
                }

                if (sb.Length == 0)
                {
                    sb.AppendLine("SELECT NULL AS ItemID, NULL AS ItemState, NULL AS FileAs, NULL AS Note, NULL AS OwnerGUID, NULL AS CreatedByGUID, NULL AS ItemCreated, NULL AS ModifiedByGUID, NULL AS ItemChanged, NULL AS TableName, NULL AS Rank WHERE 1 = 0");
                }

                // The union is wrapped so that _ID numbers rows 1, 2, 3 and so on by Rank and then
                // ItemChanged, both descending, matching the final ORDER BY; ROW_NUMBER is
                // evaluated after the WHERE, so rows with ItemState 3 take no number.
                sb.Insert(0,
                    "SELECT _ID = ROW_NUMBER() OVER (ORDER BY Results.Rank DESC, Results.ItemChanged DESC), Results.* FROM (");
                sb.Append(") Results WHERE Results.ItemState <> 3 ORDER BY Results.Rank DESC, Results.ItemChanged DESC");

                return sb.ToString();
            }

            private string GetKeyWordsSearchQuery(string searchString)
            {
                // Quotes are doubled before splitting, so each word is escaped as well.
                searchString = searchString.Replace("'", "''");
                // Splitting on spaces drops empty words, since an empty word would match any
                // value through LIKE '%%'.
                string[] searchWords = searchString.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                SynchronizationSettings settings = XmlManager.SynchronizationSettings;
                StringBuilder sb = new StringBuilder();

                foreach (var item in settings.Items)
                {
                    string tableName = item.Folder;

                    // Folders that are not marked for full-text search, or that hold no items
                    // according to the store's CountItems, are skipped.
                    if (!item.FulltextSearch || itemStore.CountItems(null, tableName) == 0)
                    {
                        continue;
                    }

                    string fileAsColumnName;
                    string noteColumnName;
                    GetTableSearchFields(tableName, out fileAsColumnName, out noteColumnName);

                    if (sb.Length != 0)
                    {
                        sb.AppendLine("UNION ALL");
                    }

                    sb.AppendFormat("SELECT t.ItemID, t.ItemState, t.{0}, t.{1}, t.OwnerGUID, t.CreatedByGUID, ",
                        fileAsColumnName, noteColumnName);
                    sb.AppendFormat("t.ItemCreated, t.ModifiedByGUID, t.ItemChanged, '{0}' AS TableName", tableName);
                    sb.AppendLine();
                    sb.AppendFormat("FROM [{0}] t", tableName);
                    sb.AppendLine();
                    sb.AppendLine("WHERE ");

                    // Each of the two columns is matched against the whole text, and also against
                    // each word when there are at least two; for example, red car gives LIKE %red
                    // car%, %red% and %car% for FileAs, then the same three for the note column,
                    // all joined with OR.
                    string[] fieldNames = new string[] { fileAsColumnName, noteColumnName };
                    foreach (string fieldName in fieldNames)
                    {
                        sb.AppendFormat("t.[{0}] LIKE N'%{1}%' OR ", fieldName, searchString);
                        if (searchWords.Length > 1)
                        {
                            foreach (string searchWord in searchWords)
                            {
                                sb.AppendFormat("t.[{0}] LIKE N'%{1}%' OR ", fieldName, searchWord);
                            }
                        }
                    }

                    // Drops the last 'OR ' (three characters), so the WHERE clause ends with its
                    // final LIKE condition.
                    sb.Remove(sb.Length - 3, 3);
                }

                // If no folder qualified, this SELECT with no rows keeps the wrapped query valid;
                // it has no Rank column, like the keyword SELECTs.
                if (sb.Length == 0)
                {
                    sb.AppendLine("SELECT NULL AS ItemID, NULL AS ItemState, NULL AS FileAs, NULL AS Note, NULL AS OwnerGUID, NULL AS CreatedByGUID, NULL AS ItemCreated, NULL AS ModifiedByGUID, NULL AS ItemChanged, NULL AS TableName WHERE 1 = 0");
                }

                // Without a rank, _ID and the final order follow ItemChanged descending only.
                sb.Insert(0,
                    "SELECT _ID = ROW_NUMBER() OVER (ORDER BY Results.ItemChanged DESC), Results.* FROM (");
                sb.Append(") Results WHERE Results.ItemState <> 3 ORDER BY Results.ItemChanged DESC");

                return sb.ToString();
            }

            private void GetTableSearchFields(string tableName, out string fileAsColumnName, out string noteColumnName)
            {
                // Every table is searched in FileAs; the second column is Body for Tasks and Note
                // for every other table.
                fileAsColumnName = "FileAs";
                if (tableName == "Tasks")
                {
                    noteColumnName = "Body";
                }
                else
                {
                    noteColumnName = "Note";
                }
            }
        }

        #endregion
    }
}
