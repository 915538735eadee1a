/*
 * Builds the marketing list result grid and the SQL that fills it. GetTableDefinition merges
 * result columns from the embedded MarketingListItems definition with source columns found in a
 * sample table. CreateGridView turns such a view into a grid whose first column is an unbound
 * check box. LoadSampleData rewrites a source query to TOP 0 so that only its column schema comes
 * back. LoadRealData wraps the query in DATA_QUERY, which keeps one row per distinct set of
 * partition values and can also exclude opted-out contacts. The sample table is the shared key:
 * its column-name prefixes name the data sources that drive column definitions, additional-field
 * mapping and opt-out conditions.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using DevExpress.Data;
using DevExpress.XtraEditors.Container;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using jalsaRen.Core.Data;
using jalsaRen.Core.Expressions;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI.Modules;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Modules;
using jalsaRen.Core.Resources;
using jalsaRen.Core.Xml.TableDefinition;
using VelreTra.Controls;

namespace VelreTra.Services
{
    class DatabaseSourceAndDataProvider
    {
        /// <summary>
        /// Name and field name of the unbound check-box column that is added first to every grid
        /// created here.
        /// </summary>
        public const string CHECK_MARK_SELECTION_COLUMN_NAME = "CheckMarkSelection";
        /// <summary>
        /// {0} is the source query used as the Data CTE, {1} the select list and {2} the partition
        /// columns. ROW_NUMBER restarts for each distinct combination of {2} and only RN = 1 is
        /// kept, so rows that repeat the same partition values collapse into one, the first by
        /// ParticipantTable. The query ends in a WHERE clause so that opt-out conditions can be
        /// appended with AND.
        /// </summary>
        const string DATA_QUERY = @";WITH Data AS ({0})

SELECT {1} 
FROM (
    -- Create row number partition for grouping
    SELECT RN = ROW_NUMBER() OVER (PARTITION BY {2} ORDER BY ParticipantTable), * 
	FROM Data
) SourceData
WHERE RN = 1";
        /// <summary>
        /// Padding in pixels added on each side of the measured check-box width.
        /// </summary>
        const int CHECKBOX_INDENT = 4;

        /// <summary>
        /// Column-name prefix for result fields; sample columns with this prefix are never treated
        /// as a data source.
        /// </summary>
        const string RESULT_COLUMN_NAME_PREFIX = "Result";

        private readonly IUserLicenseLocalItemStore itemStore;
        private readonly IFormManager formManager;

        public DatabaseSourceAndDataProvider(IUserLicenseLocalItemStore itemStore, IFormManager formManager)
        {
            this.itemStore = itemStore;
            this.formManager = formManager;
        }

        /// <summary>
        /// Column creation is wrapped in BeginInit/EndInit on the grid control, and EndInit runs
        /// even if column creation throws. The check-box column is added before the table view's
        /// columns so it sits at visible index 0.
        /// </summary>
        public GridViewBase CreateGridView(TableView tableView, GridControl gridControl)
        {
            var gridView = new MarketingListGridView
            {
                GridControl = gridControl,
                AllowFilterInvisibleColumns = true
            };
            gridView.OptionsView.ColumnAutoWidth = false;
            gridView.OptionsView.ShowGroupPanel = false;

            ((EditorContainer)gridControl).BeginInit();
            try
            {
                AddCheckBoxColumn(gridView);
                gridView.CreateColumns(tableView, itemStore);
            }
            finally
            {
                ((EditorContainer)gridControl).EndInit();
            }

            return gridView;
        }

        private void AddCheckBoxColumn(GridViewBase view)
        {
            // The check editor is registered in the grid control's repository, so the column's
            // ColumnEdit refers to an item held by that grid.
            var check = ((EditorContainer)view.GridControl).RepositoryItems.Add("CheckEdit") as RepositoryItemCheckEdit;
            var newColumn = view.Columns.Add();
            newColumn.Name = newColumn.FieldName = CHECK_MARK_SELECTION_COLUMN_NAME;
            newColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            newColumn.Visible = true;
            newColumn.VisibleIndex = 0;
            newColumn.Caption = StaticCachedResourceStringManager.GetResourceString(Assembly.GetAssembly(GetType()), "CheckBox_SelectedCaption");
            newColumn.OptionsColumn.ShowCaption = false;
            newColumn.OptionsColumn.AllowEdit = true;
            newColumn.OptionsColumn.AllowSize = false;
            newColumn.OptionsColumn.AllowMove = false;
            newColumn.OptionsFilter.AllowFilter = false;
            newColumn.OptionsFilter.AllowAutoFilter = false;
            // Unbound Boolean column: its values are not read from the data source, and it cannot
            // be sorted, filtered, moved or resized, only edited.
            newColumn.UnboundType = UnboundColumnType.Boolean;
            newColumn.Width = GetCheckBoxWidth(check);
            newColumn.ColumnEdit = check;
        }

        /// <summary>
        /// Measures the best-fit width of the check editor and adds CHECKBOX_INDENT on both sides,
        /// e.g. a 16 pixel result gives 16 + 2 * 4 = 24. If the editor's view info is not a
        /// CheckEditViewInfo, it returns a fixed 30.
        /// </summary>
        private int GetCheckBoxWidth(RepositoryItem columnEdit)
        {
            var viewInfo = columnEdit.CreateViewInfo() as CheckEditViewInfo;
            if (viewInfo == null)
            {
                return 30;
            }

            int result = 0;
            // The shared default graphics is acquired for measuring and released in finally, so it
            // is released even if CalcBestFit throws.
            DevExpress.Utils.Drawing.GraphicsInfo.Default.AddGraphics(null);
            try
            {
                result = viewInfo.CalcBestFit(DevExpress.Utils.Drawing.GraphicsInfo.Default.Graphics).Width;
            }
            finally
            {
                DevExpress.Utils.Drawing.GraphicsInfo.Default.ReleaseGraphics();
            }
            return result + 2 * CHECKBOX_INDENT;
        }

        /// <summary>
        /// Returns the ITEM_OUTLOOK_CAPTION resource of the folder's assembly, or the folder name
        /// itself when the form manager has no assembly for it.
        /// </summary>
        private string GetTableCaption(string folderName)
        {
            var assembly = formManager.GetAssembly(folderName);
            string result = folderName;
            if (assembly != null)
            {
                result = StaticCachedResourceStringManager.GetResourceString(assembly.Assembly, "ITEM_OUTLOOK_CAPTION");
            }
            return result;
        }

        /// <summary>
        /// Adds to the view each sample column that LoadDefinitions matched in its data source's
        /// table definition; a source with no matched columns adds nothing.
        /// </summary>
        private void AppendNonResultColumns(TableView baseViewDefinition, DataTable sample)
        {
            var tableDefinitions = new Dictionary<string, TableDefinition>();
            var tablesColumnsDefinitions = new Dictionary<string, List<TableColumn>>();
            LoadDefinitions(sample, tableDefinitions, tablesColumnsDefinitions);

            foreach (string asm in tableDefinitions.Keys)
            {
                var def = tableDefinitions[asm];
                var columns = tablesColumnsDefinitions[asm];
                if (def != null && !columns.IsEmpty())
                {
                    foreach (var metaTableColumn in columns)
                    {
                        baseViewDefinition.AddColumn(metaTableColumn);
                    }
                }
            }
        }

        /// <summary>
        /// Result columns come first, then source columns discovered from the sample data's column
        /// names.
        /// </summary>
        public TableView GetTableDefinition(DataTable sampleData)
        {
            var view = GetResultDataDefinition();
            AppendNonResultColumns(view, sampleData);
            return view;
        }

        /// <summary>
        /// Works on a clone of the embedded definition's default view, adds the MarketingList
        /// additional fields under the Result_ prefix, and makes every column visible.
        /// </summary>
        private TableView GetResultDataDefinition()
        {
            var asm = GetType().Assembly;

            var view = TableDefinition.LoadTableDefinitionFromAssembly("MarketingListItems.xml", "VelreTra", asm, new ExpressionValuesFormatterExtended(itemStore, asm)).DefaultView.Clone() as TableView;

            var additionalFieldsManager = new AdditionalFieldsManager(itemStore);
            additionalFieldsManager.LoadAdditionalFieldsIntoTableDefinition(PermissionsManager.Create(itemStore), view, "MarketingList", "Result_");

            view.MakeAllColumnsVisible();
            return view;
        }

        /// <summary>
        /// Returns only the schema of the source query (zero rows), or null when the store returns
        /// no data set.
        /// </summary>
        public DataTable LoadSampleData(string query)
        {
            var sampleDataQueryString = CreateLoadSampleDataQuery(query);
            var set = itemStore.SearchItemsIntoDataSet(sampleDataQueryString);
            if (set == null)
            {
                return null;
            }
            return set.GetDataTable();
        }

        /// <summary>
        /// First strips any TOP n that follows SELECT or SELECT DISTINCT, then inserts TOP 0 after
        /// every SELECT or SELECT DISTINCT. The separators matched are spaces, tabs, newlines,
        /// carriage returns and commas. Example: "SELECT DISTINCT TOP 50 a FROM t" becomes "SELECT
        /// DISTINCT a FROM t" and then "SELECT DISTINCT TOP 0 a FROM t". Every match in the text is
        /// rewritten, nested SELECTs included.
        /// </summary>
        private string CreateLoadSampleDataQuery(string query)
        {
            return Regex.Replace(
                Regex.Replace(query, @"\bSELECT([ ,	,\n,\r]+DISTINCT)?[ ,	,\n,\r]+TOP[ ,	,\n,\r]+[0-9]+\b", "SELECT$1", RegexOptions.IgnoreCase),
                @"\bSELECT([ ,	,\n,\r]+DISTINCT)?\b", "SELECT$1 TOP 0",
                RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// ProcessAdditionalFields may rewrite entries of columns in place and append new ones, so
        /// the caller's list changes. When it returns no partition columns (no MarketingList
        /// additional fields), every result column is used for partitioning.
        /// </summary>
        public DataTable LoadRealData(string query, List<string> columns, DataTable sampleData, bool removeOptOuts)
        {
            string[] partitionColumns;
            ProcessAdditionalFields(query, columns, out partitionColumns);
            var sampleDataQueryString = CreateQueryForRealData(query, columns.ToArray(), partitionColumns ?? columns.ToArray(), sampleData, removeOptOuts);
            var set = itemStore.SearchItemsIntoDataSet(sampleDataQueryString);
            if (set == null)
            {
                return null;
            }
            return set.GetDataTable();
        }

        /// <summary>
        /// Handles each MarketingList additional field whose Result_ column the source query does
        /// not already return. If exactly one data source in the sample has an associated field,
        /// the field becomes Source_Column AS Result_Field and the query partitions on
        /// Source_Column. If none or several do, it becomes NULL AS Result_Field and is dropped
        /// from the partitions. Example: with sources Companies and Contacts and a mapping only for
        /// Contacts to Email, the entry becomes Contacts_Email AS Result_Email.
        /// </summary>
        private void ProcessAdditionalFields(string query, List<string> columns, out string[] partitionColumns)
        {
            // Null tells LoadRealData that no additional fields exist.
            partitionColumns = null;

            // Process additional fields: Use NULL where the column doesn't exists otherwise set columns for row partition filtering
            var additionalFieldsManager = new AdditionalFieldsManager(itemStore);
            var additionalFields = additionalFieldsManager.GetFields("MarketingList");
            if (additionalFields.IsEmpty()) return;

            // additional columns needed for correct partition by grouping
            var sample = LoadSampleData(query);
            // The sample is loaded here to see which Result_ columns and data sources the query
            // already provides.
            var sourceDataStoreNames = VelreTraForm.GetFolderNamesListFromSampleData(sample);
            // Partitions start from the column names as passed in; entries for additional fields
            // are replaced or removed below.
            var newPartitions = new List<string>(columns);
            foreach (var field in additionalFields)
            {
                var targetFieldName = "Result_" + field.ColumnName;
                if (sample.Columns.Contains(targetFieldName))
                {
                    continue;
                }

                var targetFieldOrder = columns.IndexOf(targetFieldName);
                if (targetFieldOrder == -1)
                {
                    // new result field
                    columns.Add(targetFieldName);
                    newPartitions.Add(targetFieldName);
                    targetFieldOrder = columns.Count - 1;
                }

                bool fieldAlreadyFound = false;
                string targetSelectColumn = null;
                foreach (var sourceDataName in sourceDataStoreNames)
                {
                    var sourceField = additionalFieldsManager.GetAssociatedAdditionalField("MarketingList", field.Id, sourceDataName);
                    if (sourceField != null)
                    {
                        // Becomes true on the second and any later matching source, so several
                        // matches are treated the same as none.
                        fieldAlreadyFound = targetSelectColumn != null;
                        targetSelectColumn = sourceDataName + '_' + sourceField.ColumnName;
                    }
                }

                if (targetSelectColumn == null || fieldAlreadyFound)
                {
                    // Set NULL in the query
                    columns[targetFieldOrder] = "NULL AS " + targetFieldName;
                    newPartitions.Remove(targetFieldName);
                }
                else
                {
                    // Set the visible column from any data source (all sources can be displayed in one column)
                    columns[targetFieldOrder] = targetSelectColumn + " AS " + targetFieldName;
                    newPartitions[newPartitions.IndexOf(targetFieldName)] = targetSelectColumn;
                }
            }
            // Distinct removes duplicates when two fields map to the same source column.
            partitionColumns = newPartitions.Distinct().ToArray();
        }

        private string CreateQueryForRealData(string query, string[] resultColumns, string[] partitionColumns, DataTable sampleData, bool removeOptOuts)
        {
            // Both lists must be non-empty because they fill the SELECT list and the PARTITION BY
            // clause.
            if (resultColumns.IsEmpty())
            {
                throw new ArgumentNullException("resultColumns", "There has to be some columns visible");
            }

            if (partitionColumns.IsEmpty())
            {
                throw new ArgumentNullException("partitionColumns", "There has to be some partition columns");
            }

            // Participant identifier columns from MarketingListService's mapping, plus
            // ParticipantID and ParticipantTable, are always added to the select list; Union drops
            // any that are already present.
            var participantIds = MarketingListService.ParticipantColumnsMaping.Values.Union(new[] { "ParticipantID", "ParticipantTable" }).ToArray();
            var queryString = String.Format(DATA_QUERY, query, String.Join(", ", resultColumns.Union(participantIds).Distinct()), String.Join(", ", partitionColumns));
            if (removeOptOuts)
            {
                return GetSqlQueryWithRemoveOptOutsCondition(sampleData, queryString);
            }
            else
            {
                return queryString;
            }
        }

        /// <summary>
        /// Appends one condition per recognized data source in the sample to the query's trailing
        /// WHERE RN = 1, joined by AND. Example: sources Companies and Leads give AND
        /// (ISNULL(Companies_EmailOptOut, 0) &lt;&gt; 1 AND ISNULL(Leads_EmailOptOut, 0) &lt;&gt;
        /// 1), so NULL counts as not opted out. A recognized source whose opt-out column is missing
        /// from the sample throws InvalidOperationException. Other sources add nothing, and with no
        /// condition the query is returned unchanged.
        /// </summary>
        private string GetSqlQueryWithRemoveOptOutsCondition(DataTable sampleData, string query)
        {
            // get data source names
            var resultList = VelreTraForm.GetFolderNamesListFromSampleData(sampleData);

            // creation condition based on data source
            string condition = string.Empty;
            foreach (string folderName in resultList)
            {
                switch (folderName)
                {
                    case "Companies":
                        if (!sampleData.Columns.Contains("Companies_EmailOptOut"))
                        {
                            throw new InvalidOperationException("Companies_EmailOptOut is missing in source data");
                        }
                        condition += (condition.Length > 0 ? " AND " : null) + "ISNULL(Companies_EmailOptOut, 0) <> 1";
                        break;
                    case "Contacts":
                        if (!sampleData.Columns.Contains("Contacts_DoNotSendNewsletter"))
                        {
                            throw new InvalidOperationException("Contacts_DoNotSendNewsletter is missing in source data");
                        }
                        condition += (condition.Length > 0 ? " AND " : null) + "ISNULL(Contacts_DoNotSendNewsletter, 0) <> 1";
                        break;
                    case "Leads":
                        if (!sampleData.Columns.Contains("Leads_EmailOptOut"))
                        {
                            throw new InvalidOperationException("Leads_EmailOptOut is missing in source data");
                        }
                        condition += (condition.Length > 0 ? " AND " : null) + "ISNULL(Leads_EmailOptOut, 0) <> 1";
                        break;
                    default:
                        break;
                }
            }

            if (String.IsNullOrEmpty(condition))
            {
                return query;
            }

            return query + " AND (" + condition + ")";
        }

        /// <summary>
        /// Splits each sample column name at its first underscore into data source and column, e.g.
        /// Contacts_Home_Phone gives Contacts and Home_Phone. Names with no underscore, an empty
        /// prefix or the Result prefix (any case) are ignored. Each source's full definition is
        /// loaded once and kept in resultDefinitions. tableDefinitions receives an empty
        /// TableDefinition with the same table name, and tablesColumnsDefinitions collects copies
        /// of the matched columns.
        /// </summary>
        private void LoadDefinitions(DataTable sampleDataTable, IDictionary<string, TableDefinition> tableDefinitions, IDictionary<string, List<TableColumn>> tablesColumnsDefinitions)
        {
            var resultDefinitions = new Dictionary<string, TableDefinition>();

            foreach (var o in sampleDataTable.Columns)
            {
                var column = (DataColumn)o;
                string columnName = column.ColumnName;
                int split = columnName.IndexOf("_");

                if (split >= 0)
                {
                    string dataSourceName = columnName.Substring(0, split);
                    string columnInViewDefinition = columnName.Substring(split + 1);

                    if (!String.IsNullOrEmpty(dataSourceName) &&
                        (!dataSourceName.Equals(RESULT_COLUMN_NAME_PREFIX, StringComparison.InvariantCultureIgnoreCase)))
                    {
                        TableDefinition definition;
                        List<TableColumn> columns;

                        if (!tableDefinitions.ContainsKey(dataSourceName))
                        {
                            // When no definition is found, the column is skipped and nothing is
                            // cached, so the next column with the same prefix tries the lookup
                            // again.
                            definition = formManager.GetTableDefinition(itemStore, PermissionsManager.Create(itemStore), itemStore.UserLicenseHelper, dataSourceName, null);

                            // Probably item assembly missing
                            if (definition == null) continue;

                            var emptyDefinition = new TableDefinition(definition.TableName);
                            columns = new List<TableColumn>();

                            resultDefinitions.Add(dataSourceName, definition);
                            tableDefinitions.Add(dataSourceName, emptyDefinition);
                            tablesColumnsDefinitions.Add(dataSourceName, columns);
                        }
                        else
                        {
                            definition = resultDefinitions[dataSourceName];
                            columns = tablesColumnsDefinitions[dataSourceName];
                        }
                        // Columns not present in the source's default view are skipped.
                        var columnDefinition = definition.DefaultView.GetColumn(columnInViewDefinition);
                        if (columnDefinition != null)
                        {
                            columns.Add(MakeCopyAndInitColumn(columnDefinition, definition, columnName));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The copy is renamed to the full prefixed sample column name, and its caption becomes the
        /// table caption, ": ", and the original column caption.
        /// </summary>
        private TableColumn MakeCopyAndInitColumn(TableColumn columnDefinition, TableDefinition tableDefinition, string columnName)
        {
            var oldCaption = GetTableCaption(tableDefinition.TableName);

            var column = (TableColumn)columnDefinition.Clone();

            column.Caption = oldCaption + ": " + columnDefinition.Caption;
            column.ColumnName = columnName;
            return column;
        }
    }
}
