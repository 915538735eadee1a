using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;
using jalsaRen.Core.Expressions;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Xml.TableDefinition;

namespace jalsaRen.Core.Xml.TableDefinition
{
    /// <summary>
    /// Deserialized from embedded XML in the tabledefinition namespace; loaded instances are cached
    /// per resource path and shared by all callers.
    /// </summary>
    [Serializable]
    [XmlRoot(Namespace = "urn:jalsaren:document-schemas:tabledefinition")]
    public class TableDefinition
    {
        /// <summary>
        /// Keyed by base namespace plus resource name; entries live until PurgeCache. Cached
        /// instances are shared, so changes to them are seen by every later load.
        /// </summary>
        private static readonly Dictionary<string, TableDefinition> _definitionCache = new Dictionary<string, TableDefinition>();

        /// <summary>
        /// Postfix to be appended to a table column name to denote that the column is grouped by.
        /// </summary>
        public const string GROUPEDCOLUMN_POSTFIX = "Grouped";

        /// <summary>
        /// Postfix to be appended to a unbound table column name to denote a column that is to display value withoutn timezone conversion.
        /// </summary>
        public const string DATETIMEOFFSET_UNBOUNDCOLUMN_POSTFIX = "_DateTimeOffset";

        private ModuleOptions moduleOptions;

        [XmlElement(IsNullable = true, ElementName = "ModuleOptions")]
        public ModuleOptions ModuleOptions
        {
            // Created lazily so callers never see null even when the XML has no ModuleOptions
            // element.
            get { return moduleOptions ?? (moduleOptions = new ModuleOptions()); }
            set { moduleOptions = value; }
        }

        /// <summary>
        /// The name of the table which is considered the primary table for this definition.
        /// It is an arbitrary name, but usually is the name of the table where the new records are added to.
        /// </summary>
        private string tableName;
        public string TableName
        {
            get { return tableName; }
            set { tableName = value; }
        }


        private TableView defaultView;
        [XmlIgnore]
        public TableView DefaultView
        {
            get
            {
                // Falls back to the first view when none was set; stays null while there are no
                // views.
                if (defaultView == null && TableViews.Count > 0)
                    defaultView = TableViews[0];
                return defaultView;
            }
            set
            {
                defaultView = value;
            }
        }

        /// <summary>
        /// Relation of current user to the relevant business object type.
        /// Used to determine the list of fields that are allowed to be edited for the current user.
        /// </summary>
        public ItemRelation CurrentUserRelation;
        /// <summary>
        /// Flag, which shows whether extra fields will be displayed when working in conjunction with client-server-edit-view.xml
        /// </summary>
        public bool AdditionalFieldsEditable;
        /// <summary>
        /// Filter to be applied to this table when run in browse-mode.
        /// </summary>
        public string Filter;
        /// <summary>
        /// A Version of TableDefinition;
        /// </summary>
        public int Version;

        /// <summary>
        /// Defines whether the TableName property was filled during the TableDefinition's initialization in the TableDefinitionManager.
        /// If this property is <see langword="false"/> TableName is filled during RecordDataSet's loading.
        /// </summary>
        [XmlIgnore]
        public bool IsTableNameFilled { get { return !string.IsNullOrEmpty(tableName); } }

        /// <summary>
        /// Gets a table view by its name.
        /// </summary>
        /// <param name="tableViewName">A name of a view to get.</param>
        /// <returns>A <see cref="TableView"/> or <see langword="null" />.</returns>
        [XmlIgnore]
        public TableView this[string tableViewName]
        {
            get
            {
                // A null, empty or unknown view name returns the default view instead of null when
                // one exists.
                if (string.IsNullOrEmpty(tableViewName))
                    return DefaultView;
                foreach (TableView view in TableViews)
                    if (tableViewName.Equals(view.Name))
                        return view;
                return DefaultView;
            }
        }

        /// <summary>
        /// The columns this definition references.
        /// </summary>
        [XmlArrayItem("TableColumn")]
        public TableColumn[] Columns;

        /// <summary>
        /// A set of views that may work with this data.
        /// </summary>
        [XmlArrayItem("TableView")]
        public List<TableView> TableViews;

        /// <summary>
        /// Constructs an empty instance of this class.
        /// To add table views please use <see cref="AddTableView"/> method.
        /// </summary>
        private TableDefinition()
        {
            // Used by XmlSerializer; starts with empty collections so a definition with missing
            // elements has no null lists.
            this.TableViews = new List<TableView>();
            Columns = new TableColumn[0];
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TableDefinition"/> class.
        /// </summary>
        /// <param name="tableName">Name of the table.</param>
        /// <param name="tableViews">The table views.</param>
        /// <param name="moduleOptions">The module options.</param>
        /// <exception cref="T:System.ArgumentNullException">tableName is null or empty.</exception>
		public TableDefinition(string tableName, List<TableView> tableViews = null, ModuleOptions moduleOptions = null )
        {           
            // An empty name throws ArgumentNullException too, not only null.
            if (string.IsNullOrEmpty(tableName))
                throw new ArgumentNullException("tableName");

            TableName = tableName;
            TableViews = tableViews ?? new List<TableView>();
            ModuleOptions = moduleOptions ?? new ModuleOptions();
            Columns = new TableColumn[0];
        }

        /// <summary>
        /// Loads the table definition from a resource with the specified name from the specified Assembly and stores it in the cache.
		/// <para>
		/// In opposite to the other overload requires to specify exact name of the resource.
		/// </para>
		/// <para>
		/// Format of resource name should be like this: Application_*.TableDefinitions.table.+ view name + .xml
		/// </para>
        /// </summary>
        /// <param name="resourceName">The resource name <br/> Format: Application_*.TableDefinitions.table.+ view name + .xml /></param>
        /// <param name="assembly">the assembly.</param>
        /// <param name="formatter"></param>
        public static TableDefinition LoadTableDefinitionFromAssembly(string resourceName, Assembly assembly, ExpressionValuesFormatter formatter)
        {
            // Assumes the resource lives under the assembly's simple name as its root namespace.
            return LoadTableDefinitionFromAssembly(resourceName, assembly.GetName().Name, assembly, formatter);
        }

        /// <summary>
        /// Loads the table definition from a resource with the specified name from the specified Assembly and stores it in the cache.
		/// <para>
		/// Requires correct base namespace to work.
		/// </para>
		/// <para>
		/// Format of resource name should be like this: Application_*.TableDefinitions.table.+ view name + .xml
		/// </para>
        /// </summary>
		/// <param name="resourceName">The resource name <br/> Format: Application_*.TableDefinitions.table.+ view name + .xml /></param>
        /// <param name="baseNamespace">Base namespace, mostly it's the Assembly name.</param>
        /// <param name="assembly">the assembly.</param>
        /// <param name="formatter"></param>
        public static TableDefinition LoadTableDefinitionFromAssembly(string resourceName, string baseNamespace, Assembly assembly, ExpressionValuesFormatter formatter)
        {            
            var fullPath = baseNamespace + "." + resourceName;

            // The lookup and the load share one lock, so no read meets an Add and two threads
            // loading the same resource add it only once.
            lock (_definitionCache)
            {
                if (_definitionCache.ContainsKey(fullPath))
                {
                    return _definitionCache[fullPath];
                }

                string resourceFullName = baseNamespace;

                resourceFullName += "." + resourceName;

                using (Stream stream = assembly.GetManifestResourceStream(resourceFullName))
                {
                    if (stream == null)
                    {
                        // A missing resource is reported as NullReferenceException, which callers
                        // catching that type depend on.
                        throw new NullReferenceException("Cannot find the view resource " + resourceName + ".");
                    }

                    // Stored only after translation and initialization succeed, so a failing
                    // definition is not cached and is retried on the next load.
                    TableDefinition result = GetDefinitionFromStream(stream, formatter);
                    _definitionCache.Add(fullPath, result);
                    return result;
                }
            }
        }

        private static TableDefinition GetDefinitionFromStream(Stream stream, ExpressionValuesFormatter formatter)
        {
            using (XmlTextReader reader = new XmlTextReader(stream))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(TableDefinition));
                TableDefinition result = (TableDefinition)serializer.Deserialize(reader);
                // Translation runs before initialization, and the cached copy holds the translated
                // captions and names.
                TranslateDefinition(result, formatter);
                InitializeTableDefinition(result);
                return result;
            }
        }

        private static void TranslateDefinition(TableDefinition definition, ExpressionValuesFormatter formatter)
        {
            foreach (var column in definition.Columns)
            {
                // Goes through the Format setter, which throws for a file size column if the
                // formatter changes the mask.
                column.Format = formatter.FormatExpression(column.Format);
                // Column names are translated as well, so view columns are translated the same way
                // below to keep them matching.
                column.ColumnName = formatter.FormatExpression(column.ColumnName);
                column.Expression = formatter.FormatExpression(column.Expression);
                column.Caption = formatter.FormatExpression(column.Caption);
                if (!column.ConditionalFormatRules.IsEmpty())
                {
                    foreach (var rule in column.ConditionalFormatRules)
                    {
                        rule.Expression = formatter.FormatExpression(rule.Expression);
                    }
                }                
            }



            foreach (var view in definition.TableViews)
            {
                foreach (var viewColumn in view.ViewColumns)
                {
                    viewColumn.ColumnName = formatter.FormatExpression(viewColumn.ColumnName);
                }
                view.ActiveFilter = formatter.FormatExpression(view.ActiveFilter);
            }
        }

        public void AddTableView(TableView tableView)
        {
            if (tableView == null)
            {
                return;
            }
            // Adding the same view twice is ignored, and the view is always re-pointed to this
            // definition.
            if (!this.TableViews.Contains(tableView))
                this.TableViews.Add(tableView);
            if (tableView.ParentDefinition != this)
                tableView.ParentDefinition = this;
        }

        private static TableDefinition InitializeTableDefinition(TableDefinition tableDefinition)
        {
            // A definition from XML must have at least one view; otherwise it throws rather than
            // being cached without a default.
            if (tableDefinition.TableViews == null || tableDefinition.TableViews.Count == 0)
                throw new InvalidOperationException("No view is defined. The TableDefinition must contain at least one TableView.");

            foreach (var tableView in tableDefinition.TableViews)
            {
                tableView.ParentDefinition = tableDefinition;

                // If several views are flagged as default, the last one wins.
                if (tableView.DefaultView)
                {
                    tableDefinition.DefaultView = tableView;
                }
            }

            if (tableDefinition.DefaultView == null && tableDefinition.TableViews.Count > 0)
            {
                tableDefinition.DefaultView = tableDefinition.TableViews[0];
            }
            
            return tableDefinition;
        }

        /// <summary>
        /// Updates the caption of references <see cref="TableColumn"/>
        /// </summary>
        /// <param name="columnName">A value to identify the column</param>
        /// <param name="newCaption">New caption</param>
        public static void UpdateFieldCaptionInCache(string columnName, string newCaption)
        {
            // Updates cached instances in place, so every holder of a cached definition sees the
            // new caption; definitions not yet loaded still get the original caption.
            TableDefinition[] tableDefinitions;
            lock (_definitionCache)
            {
                tableDefinitions = _definitionCache.Values.Where(td => td.TableViews.Any(tb => tb.ContainsColumn(columnName))).ToArray();
            }

            foreach (var tabDef in tableDefinitions)
            {
                foreach (var tabView in tabDef.TableViews.Where(x => x.ContainsColumn(columnName)))
                {
                    tabView.GetColumn(columnName).Caption = newCaption;
                }
            }
        }

        /// <summary>
        /// Clears the cached TableDefinitions
        /// </summary>
        public static void PurgeCache()
        {
            // Definitions already handed out stay valid; later loads deserialize fresh copies.
            lock (_definitionCache)
            {
                _definitionCache.Clear();
            }
        }

    }
}
