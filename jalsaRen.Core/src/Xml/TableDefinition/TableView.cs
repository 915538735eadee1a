/*
 * Holds one named view of a table definition: settings read from XML (sort, filters, view columns,
 * context menu) plus runtime column lists built from them. Setting ParentDefinition copies the
 * parent's columns in. UpdateColumnsBasedOnViewColumns then derives DefaultVisibleColumns,
 * VisibleColumns and DatabaseColumns from ViewColumns, so a parent must be attached first.
 * DatabaseColumns must contain every visible column, which is why callers assign VisibleColumns
 * first. Columns of other definitions can be merged under prefixed names, and Clone gives an
 * unregistered copy with the same parent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.Xml.TableDefinition
{
    [Serializable]
    public class TableView : ICloneable
    {
        /// <summary>
        /// Table names merged by UnionWithColumnsFromAnotherTableDefinition. A name listed here
        /// makes a second merge of that table throw.
        /// </summary>
        private readonly List<string> relatedDefinitions = new List<string>();
        public string DisplayField = "FileAs";

        public static readonly string[] SystemColumns =
        {
            "ItemID",
            "ItemVersion",
            "OwnerGUID"
        };

        /// <summary>
        /// Every column known to this view, keyed by ColumnName. Dictionary.Add makes a repeated
        /// name throw in AddColumn.
        /// </summary>
        private readonly Dictionary<string, TableColumn> allColumns =
            new Dictionary<string, TableColumn>();

        /// <summary>
        /// Maps each required column name to the first column that listed it. Later columns
        /// requiring the same name are not recorded.
        /// </summary>
        private readonly Dictionary<string, TableColumn> requiredColumnsToParentDefinition =
            new Dictionary<string, TableColumn>();

        private TableDefinition parentDefinition;

        /// <summary>
        /// CTE keyword which wraps columns to CTE
        /// </summary>
        public const string CTE_PREFIX = "CteStructure_";

        public TableView()
        {
        }


        private ContextMenuDefinition contextMenu;

        [XmlElement(IsNullable = true)]
        public ContextMenuDefinition ContextMenu
        {
            // Creates an empty definition on first read, and again after null is assigned, so the
            // getter never returns null.
            get => contextMenu ?? (contextMenu = new ContextMenuDefinition());
            set => contextMenu = value;
        }


        [XmlIgnore]
        public string DefaultSortColumn
        {
            // Falls back to FileAs both when DefaultSort is absent and when its SortColumn is null
            // or empty.
            get
            {
                if (DefaultSort == null)
                {
                    return "FileAs";
                }

                return string.IsNullOrEmpty(DefaultSort.SortColumn) ? "FileAs" : DefaultSort.SortColumn;
            }
        }

        [XmlIgnore]
        public string[] DefaultVisibleColumns { get; private set; }

        [XmlIgnore]
        public string[] VisibleColumns { get; set; }

        private string[] databaseColumns;

        [XmlIgnore]
        public string[] DatabaseColumns
        {
            get => this.databaseColumns;

            // Validation runs before anything is stored, so a throw keeps the previous value. The
            // stored array is deduplicated and extended with each named column's UnitColumn and
            // ImageField: setting [Price] when Price has UnitColumn Currency stores Price and
            // Currency. These extras are added after the subset check, so they need not be
            // visible.
            set
            {
                var dbColumns = new HashSet<string>(value);

                // checks whether the visible columns are really subset of database columns
                if (VisibleColumns != null)
                {
                    if (value == null)
                    {
                        if (VisibleColumns.Length != 0)
                        {
                            throw new InvalidOperationException(
                                "DatabaseColumns cannot be changed to null value because VisibleColumns contain some columns.");
                        }
                    }
                    else
                    {
                        // Every current visible column must appear in the new value.
                        foreach (string vColumn in VisibleColumns)
                        {
                            if (!dbColumns.Contains(vColumn))
                            {
                                throw new InvalidOperationException("DatabaseColumns cannot be changed. New value doesn't contain visible column '" +
                                                                                                           vColumn + "'.");
                            }
                        }
                    }
                }

                if (value != null)
                {
                    foreach (string name in value)
                    {
                        // GetColumn throws on null or empty names. A name with no column here is
                        // kept but adds no extra fields.
                        TableColumn column = GetColumn(name);
                        if (column != null)
                        {
                            if (!string.IsNullOrEmpty(column.UnitColumn))
                            {
                                dbColumns.Add(column.UnitColumn);
                            }

                            if (!string.IsNullOrEmpty(column.ImageField))
                            {
                                dbColumns.Add(column.ImageField);
                            }
                        }
                    }
                }

                this.databaseColumns = dbColumns.ToArray();
            }
        }

        [XmlIgnore]
        public string SqlFilter
        {
            get => this.parentDefinition?.Filter ?? string.Empty;
        }

        [XmlAttribute(AttributeName = "Name")]
        public string Name;

        public DataSourceType DataSourceType;

        public Sort DefaultSort;

        public string ActiveFilter;

        public string DataFilter;

        public bool DefaultView;

        public bool UseViewColumnsOnly;

        public Filter[] Filters;

        public TableViewColumn[] ViewColumns;

        /// <summary>
        /// Reassigning the current definition does nothing. Any other definition goes through
        /// AttachDefinition, which registers this view and copies its columns in.
        /// </summary>
        [XmlIgnore]
        public TableDefinition ParentDefinition
        {
            get => this.parentDefinition;

            set
            {
                if (this.parentDefinition != value)
                {
                    AttachDefinition(value);
                }
            }
        }

        [XmlIgnore]
        public string TableName
        {
            get => this.parentDefinition.TableName;
        }

        /// <summary>
        /// Works on a clone, leaving this view untouched. The clone's DatabaseColumns becomes every
        /// known column except those ending in Grouped, while its visible columns stay those from
        /// ViewColumns.
        /// </summary>
        public TableView ConvertToAllColumnsTableView()
        {
            var tableView = Clone() as TableView;

            tableView.DatabaseColumns = tableView.GetAllColumnNames((x) => !x.EndsWith("Grouped"));

            return tableView;
        }

        /// <summary>
        /// The parent is stored in the field, not the property. The clone is therefore not added to
        /// the parent's TableViews, and it holds column clones rather than the parent's instances.
        /// ViewColumns and Filters are copied into new objects, but the ContextMenu instance is
        /// shared with the original. The closing UpdateColumnsBasedOnViewColumns needs a parent and
        /// non-null ViewColumns.
        /// </summary>
        public object Clone()
        {
            TableView clone = new TableView
            {
                Name = this.Name,
                DefaultView = this.DefaultView,
                ActiveFilter = this.ActiveFilter,
                DataFilter = this.DataFilter,
                DefaultSort = this.DefaultSort,
                DataSourceType = this.DataSourceType,
                DisplayField = this.DisplayField,
                ContextMenu = this.ContextMenu,
                UseViewColumnsOnly = this.UseViewColumnsOnly,
                parentDefinition = this.ParentDefinition,
            };

            if (ViewColumns != null)
            {
                clone.ViewColumns = GetViewColumnsClone(ViewColumns);
            }

            if (Filters != null)
            {
                clone.Filters = GetFiltersClone(Filters);
            }

            clone.relatedDefinitions.AddRange(relatedDefinitions);
            foreach (TableColumn column in allColumns.Values)
            {
                if (!clone.ContainsColumn(column.ColumnName))
                {
                    clone.AddColumn((TableColumn)column.Clone());
                }
            }

            clone.UpdateColumnsBasedOnViewColumns();

            return clone;
        }

        /// <summary>
        /// New objects carry only ColumnName and Width, so editing the clone's view columns leaves
        /// the source's alone.
        /// </summary>
        private TableViewColumn[] GetViewColumnsClone(TableViewColumn[] instance)
        {
            if (instance.Length == 0)
            {
                return new TableViewColumn[0];
            }

            TableViewColumn[] viewColumns = new TableViewColumn[instance.Length];
            int idx = 0;
            foreach (TableViewColumn viewColumn in instance)
            {
                viewColumns[idx++] = new TableViewColumn
                {
                    ColumnName = viewColumn.ColumnName,
                    Width = viewColumn.Width
                };
            }

            return viewColumns;
        }

        /// <summary>
        /// New Filter objects copy DisplayName and FilterCondition only.
        /// </summary>
        private Filter[] GetFiltersClone(Filter[] instance)
        {
            if (instance.Length == 0)
            {
                return new Filter[0];
            }

            Filter[] filters = new Filter[instance.Length];
            int idx = 0;
            foreach (Filter filter in instance)
            {
                filters[idx++] = new Filter
                {
                    DisplayName = filter.DisplayName,
                    FilterCondition = filter.FilterCondition
                };
            }

            return filters;
        }

        /// <summary>
        /// The field is set before registering with the parent, so if AddTableView assigns the same
        /// definition back through ParentDefinition, the setter sees no change. The parent's column
        /// objects are added uncloned, so widths written by UpdateColumnsBasedOnViewColumns reach
        /// the parent's columns too.
        /// </summary>
        private void AttachDefinition(TableDefinition tableDefinition)
        {
            this.parentDefinition = tableDefinition;

            if (!tableDefinition.TableViews.Contains(this))
            {
                tableDefinition.AddTableView(this);
            }

            AddTableViewColumns(tableDefinition);
            UpdateColumnsBasedOnViewColumns();
        }

        private void AddTableViewColumns(TableDefinition tableDefinition)
        {
            foreach (TableColumn column in tableDefinition.Columns)
            {
                AddColumn(column);
            }
        }

        public string[] GetAllColumnNames(Func<string, bool> predicate = null)
        {
            IEnumerable<string> column = allColumns.Keys;
            if (predicate != null)
            {
                column = column.Where(predicate);
            }

            return column.ToArray();
        }

        public TableColumn[] GetAllColumns(Func<TableColumn, bool> predicate = null)
        {
            IEnumerable<TableColumn> column = allColumns.Values;
            if (predicate != null)
            {
                column = column.Where(predicate);
            }

            return column.ToArray();
        }

        public string[] GetRelatedDefinitionsFolderNames()
        {
            return relatedDefinitions.ToArray();
        }

        /// <summary>
        /// Returns false if the column is already visible. Otherwise the new list goes to
        /// VisibleColumns first so the subset check passes. DatabaseColumns is rebuilt from that
        /// list plus unit and image fields, so names held only in DatabaseColumns are dropped.
        /// </summary>
        public bool AddVisibleColumn(string columnName)
        {
            if (VisibleColumns.Contains(columnName))
            {
                return false;
            }

            var newVisibleColumns = new List<string>(VisibleColumns);
            newVisibleColumns.Add(columnName);

            DatabaseColumns = VisibleColumns = newVisibleColumns.ToArray();
            return true;
        }

        /// <summary>
        /// Does nothing if the name is already present. Otherwise the setter also appends the
        /// column's unit and image fields.
        /// </summary>
        public void AddDatabaseColumn(string columnName)
        {
            if (DatabaseColumns.Contains(columnName))
            {
                return;
            }

            var newDatabaseColumns = new List<string>(DatabaseColumns);
            newDatabaseColumns.Add(columnName);

            DatabaseColumns = newDatabaseColumns.ToArray();
        }

        /// <summary>
        /// A duplicate ColumnName throws before any required-column mapping is recorded. Each
        /// required name not yet mapped gets this column as its recorded parent.
        /// </summary>
        public void AddColumn(TableColumn column)
        {
            if (column == null)
            {
                throw new ArgumentNullException("column");
            }

            allColumns.Add(column.ColumnName, column);
            if (!column.RequiredColumns.IsEmpty())
            {
                foreach (RequiredColumn requiredColumn in column.RequiredColumns)
                {
                    if (!requiredColumnsToParentDefinition.ContainsKey(requiredColumn.ColumnName))
                    {
                        requiredColumnsToParentDefinition.Add(requiredColumn.ColumnName, column);
                    }
                }
            }
        }

        /// <summary>
        /// Adds a renamed clone: prefix Orders on Price with UnitColumn Currency adds Orders_Price
        /// with UnitColumn Orders_Currency. ImageField keeps its name.
        /// </summary>
        public void AddColumn(TableColumn column, string columnPrefix)
        {
            TableColumn newColumn = (TableColumn)column.Clone();

            newColumn.ColumnName = columnPrefix + "_" + column.ColumnName;
            if (!string.IsNullOrEmpty(column.UnitColumn))
            {
                newColumn.UnitColumn = columnPrefix + "_" + column.UnitColumn;
            }

            AddColumn(newColumn);
        }

        /// <summary>
        /// Throws if this table was already merged. Each non-ignored column of the other
        /// definition's DefaultView is cloned and marked as foreign, and ItemID becomes a hidden
        /// edit box. Names get the table prefix when useColumnNameTablePrefix is set, for ItemID,
        /// or on a clash. For example, merging Orders unprefixed keeps Price but turns an existing
        /// FileAs into Orders_FileAs.
        /// </summary>
        public void UnionWithColumnsFromAnotherTableDefinition(TableDefinition tableDefinition,
                                                               bool useColumnNameTablePrefix = true,
                                                               string columnCaptionModulePrefix = null,
                                                               string[] ignoredColumnNames = null)
        {
            if (relatedDefinitions.Contains(tableDefinition.TableName))
            {
                throw new InvalidOperationException("Table definition already contains " + tableDefinition.TableName + " in related definitions.");
            }

            foreach (TableColumn column in tableDefinition.DefaultView.allColumns.Values)
            {
                if (ignoredColumnNames == null || !ignoredColumnNames.Contains(column.ColumnName))
                {
                    TableColumn clonedColumn = (TableColumn)column.Clone();

                    if (column.ColumnName == "ItemID")
                    {
                        clonedColumn.Type = ColumnType.ctEditbox;
                        clonedColumn.Visible = false;
                    }

                    if (useColumnNameTablePrefix || column.ColumnName == "ItemID" || ContainsColumn(clonedColumn.ColumnName))
                    {
                        clonedColumn.ColumnName = tableDefinition.TableName + "_" + column.ColumnName;
                    }

                    // Checked after ItemID is hidden, so ItemID never gets the caption prefix.
                    if (columnCaptionModulePrefix != null && clonedColumn.Visible)
                    {
                        clonedColumn.Caption = columnCaptionModulePrefix + ": " + clonedColumn.Caption;
                    }

                    // The unit column follows useColumnNameTablePrefix only, not the clash rule
                    // used for the name.
                    if (!string.IsNullOrEmpty(column.UnitColumn) & useColumnNameTablePrefix)
                    {
                        clonedColumn.UnitColumn = tableDefinition.TableName + "_" + column.UnitColumn;
                    }

                    clonedColumn.RelatedTableDefinitionFolderName = tableDefinition.TableName;
                    clonedColumn.IsColumnFromAnotherTableDefinition = true;

                    AddColumn(clonedColumn);
                }
            }

            // Resets all three column lists to the view columns, discarding earlier changes. The
            // table name is recorded only after every column was added.
            UpdateColumnsBasedOnViewColumns();
            relatedDefinitions.Add(tableDefinition.TableName);
        }

        /// <summary>
        /// Removes the name from all three lists, VisibleColumns before DatabaseColumns so the
        /// setter validates against the reduced list. It then drops the column and any
        /// required-column mappings pointing at it.
        /// </summary>
        public void RemoveColumn(string columnName)
        {
            if (string.IsNullOrEmpty(columnName))
            {
                throw new ArgumentNullException("columnName");
            }

            DefaultVisibleColumns = DefaultVisibleColumns.Where((x) => x != columnName).ToArray();
            VisibleColumns = VisibleColumns.Where((x) => x != columnName).ToArray();
            DatabaseColumns = DatabaseColumns.Where((x) => x != columnName).ToArray();

            allColumns.Remove(columnName);
            requiredColumnsToParentDefinition.RemoveAll(x => x.Value.ColumnName == columnName);
        }

        /// <summary>
        /// Requires VisibleColumns to match DatabaseColumns position by position. Grouping Status
        /// yields StatusGrouped, and ungrouping strips the suffix. The rename is applied to a copy
        /// of VisibleColumns and assigned to both lists, visible first.
        /// </summary>
        public void GroupVisibleColumn(string oldColumnName, bool group, out string newColumnName)
        {
            for (int i = 0; i < VisibleColumns.Length; i++)
            {
                if (VisibleColumns[i] != DatabaseColumns[i])
                {
                    throw new InvalidOperationException("This method can be used only when all VisibleColumns are in DatabaseColumns");
                }
            }

            newColumnName = group ? (oldColumnName + "Grouped") : oldColumnName.RemoveGroupedSuffix();
            DatabaseColumns = VisibleColumns =ChangeColumnName((string[])VisibleColumns.Clone(), oldColumnName, newColumnName);
        }

        /// <summary>
        /// Replaces only the first occurrence, writing into the given array, which is why the
        /// caller passes a copy. An absent name throws.
        /// </summary>
        private string[] ChangeColumnName(string[] columns, string oldColumnName, string newColumnName)
        {
            if (columns == null)
            {
                throw new ArgumentNullException("columns");
            }

            int idx = Array.IndexOf(columns, oldColumnName);
            if (idx < 0)
            {
                throw new InvalidOperationException("Unable to find column '" + oldColumnName + "'");
            }

            columns.SetValue(newColumnName, idx);
            return columns;
        }

        public bool ContainsColumn(string columnName)
        {
            if (string.IsNullOrEmpty(columnName))
            {
                throw new ArgumentNullException("columnName");
            }

            return allColumns.ContainsKey(columnName);
        }

        public bool IsRelatedTableDefinitionAlreadyAdded(string relatedDefinition)
        {
            return relatedDefinitions.Contains(relatedDefinition);
        }

        public TableColumn GetColumn(string columnName)
        {
            if (string.IsNullOrEmpty(columnName))
            {
                throw new ArgumentNullException("columnName");
            }

            TableColumn column;
            if (allColumns.TryGetValue(columnName, out column))
            {
                return column;
            }

            return null;
        }

        public TableColumn GetRequiredColumnParentDefinition(string columnName)
        {
            if (string.IsNullOrEmpty(columnName))
            {
                throw new ArgumentNullException("columnName");
            }

            TableColumn parentColumn;
            if (requiredColumnsToParentDefinition.TryGetValue(columnName, out parentColumn))
            {
                return parentColumn;
            }

            return null;
        }

        public Dictionary<string, ConditionalFormatRule[]> GetAllConditionalFormatRules()
        {
            return allColumns.Values
                .Where(x => !x.ConditionalFormatRules.IsEmpty())
                .ToDictionary(x => x.ColumnName, x => x.ConditionalFormatRules);
        }

        /// <summary>
        /// Sets all possible field as visible
        /// </summary>
        public void MakeAllColumnsVisible()
        {
            // Picks columns whose Visible flag is set and whose name does not end in Grouped.
            // DefaultVisibleColumns is left as it was.
            string[] columns = GetAllColumnNames((x) => GetColumn(x).Visible && !x.EndsWith("Grouped"));

            DatabaseColumns = VisibleColumns = columns;
        }

        /// <summary>
        /// Requires an attached parent and non-null ViewColumns. View columns with no matching
        /// column are skipped, and a positive Width overwrites the column's width. For example,
        /// FileAs width 120, Missing, and Phone width 0 give [FileAs, Phone], with FileAs set to
        /// 120 and Phone keeping its width.
        /// </summary>
        public void UpdateColumnsBasedOnViewColumns()
        {
            if (parentDefinition == null)
            {
                throw new InvalidOperationException("Parent definition not initialized");
            }

            var columns = new List<string>(ViewColumns.Length);

            foreach (TableViewColumn viewColumn in ViewColumns)
            {
                TableColumn column = GetColumn(viewColumn.ColumnName);
                if (column != null)
                {
                    if (viewColumn.Width > 0)
                    {
                        column.Width = viewColumn.Width;
                    }

                    columns.Add(column.ColumnName);
                }
            }

            // The assignment runs right to left, so VisibleColumns is set before DatabaseColumns
            // validates against it.
            DatabaseColumns = VisibleColumns = DefaultVisibleColumns = columns.ToArray();
        }

        public bool ContainsViewColumn(string name)
        {
            return Array.Exists(ViewColumns, x => x.ColumnName == name);
        }

        private bool ContainsVisibleColumn(string name)
        {
            return Array.Exists(VisibleColumns, x => x == name);
        }

        /// <summary>
        /// Like GetColumn, but throws with the parent's table name when the column is missing, so
        /// it needs ParentDefinition set.
        /// </summary>
        protected internal TableColumn FindRelatedColumn(string columnName)
        {
            TableColumn column = GetColumn(columnName);
            if (column == null)
            {
                string foundTable = this.ParentDefinition.TableName;

                throw new InvalidOperationException("Referenced column '" + columnName + "' is missing in '" + foundTable + "' table definition");
            }

            return column;
        }
    }
}
