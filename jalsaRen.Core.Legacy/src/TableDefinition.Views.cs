using System;
using System.IO;
using System.Diagnostics;
using System.Xml;
using System.Xml.Serialization;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using jalsaRen.Core.Data;
using jalsaRen.Core.DataInterface;

namespace jalsaRen.Core
{
	/// <summary>
	/// Serialized version of the table definition XML file.
	/// Each module must have one (or more) view definition.
	/// </summary>
	[Serializable]
	public class TableDefinition
	{
		#region Variables

		/// <summary>
		/// Maps ColumnName to TableColumn; filled once by InitializeTableDefinition, so duplicate
		/// column names in the XML make loading throw.
		/// </summary>
		private Hashtable htColumns = new Hashtable();

		/// <summary>
		/// This constant is to be used for grouped columns, as the hashtable
		/// containing the columns cannot contain duplicates.
		/// </summary>
		public const string GROUPEDCOLUMN_POSTFIX = "Grouped";

		/// <summary>
		/// Not part of the XML; set by the file loader only, so definitions loaded from a stream
		/// keep it null.
		/// </summary>
		[XmlIgnore] 
		public string TableName;

		/// <summary>
		/// This elements indicates the version of the table definition xml.
		/// </summary>
		public int Version;

		/// <summary>
		/// This is busernoss logic filter for the current database table
		/// For example: 'DeletedItem' = FALSE.
		/// This filter is added to a SELECT statement combined with AND,
		/// so do not use WHERE, AND, ORDER or any other SQL 
		/// statement.
		/// </summary>
		public string Filter;

		/// <summary>
		/// This element defines the tableviews for the module.
		/// </summary>
		public TableView[] TableViews;

		/// <summary>
		/// This element defines the columns used by the related TableView.
		/// Only ViewColumns with references to existing TableColumns will
		/// listed.
		/// </summary>
		public TableColumn[] Columns;

		/// <summary>
		/// This element specifies any nessecary global relations.
		/// </summary>
		public ItemRelation CurrentUserRelation;

		/// <summary>
		/// Lazily resolved copy of InternalModuleOptions, so callers never see null even when the
		/// XML omits ModuleOptions.
		/// </summary>
		private ModuleOptions _moduleOptions;

		/// <summary>
		/// This element defines the module options
		/// </summary>
		[XmlElement(IsNullable = true, ElementName = "ModuleOptions")]
		public ModuleOptions InternalModuleOptions;

		/// <summary>
		/// This element contains options for the module
		/// </summary>
		[XmlIgnore]
		public ModuleOptions ModuleOptions
		{
			get
			{
				// Resolved once; later changes to InternalModuleOptions are not picked up after
				// the first read.
				if (_moduleOptions == null)
				{
					_moduleOptions = InternalModuleOptions;
					if (_moduleOptions == null)
						_moduleOptions = new ModuleOptions();
				}
				return _moduleOptions;
			}
		}

		/// <summary>
		/// This element indicates the value source type.
		/// </summary>
		[XmlAttribute]
		public DataSourceType DataSourceType;

		/// <summary>
		/// Cached default TableView to use.
		/// </summary>
		[XmlIgnore]
		public TableView DefaultView;

		/// <summary>
		/// This element contains a TableView matching the specified name.
		/// If no view with the specified name exist, then the default view is returned.
		/// </summary>
		[XmlIgnore]
		public TableView this[string tableViewName]
		{
			get
			{
				// A null name, or a name matching no view, falls back to DefaultView. Matching is
				// case-sensitive.
				if (tableViewName == null)
					return DefaultView;
				foreach (TableView tv in TableViews)
				  if (tableViewName.Equals(tv.Name))
					  return tv;
				return DefaultView;
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Builds the column lookup first, because AttachDefinition resolves view columns through
		/// GetColumn. Throws when there are no views. If several views are flagged default, the
		/// last one wins; if none is, the first view is used.
		/// </summary>
		protected static TableDefinition InitializeTableDefinition(TableDefinition tableDefinition)
		{
			// Throws if Columns was absent from the XML, since foreach over null fails.
			foreach (TableColumn tableColumn in tableDefinition.Columns)
			{
				tableDefinition.htColumns.Add(tableColumn.ColumnName, tableColumn);
			}

			if (tableDefinition.TableViews == null || tableDefinition.TableViews.Length == 0)
				throw new InvalidOperationException("No view is defined. The TableView definition must contain at least one view.");
			foreach (TableView tableView in tableDefinition.TableViews)
			{
				tableView.AttachDefinition(tableDefinition);
				if(tableView.DefaultView)
					tableDefinition.DefaultView = tableView;
			}
			// The Length check always holds here because empty view lists already threw above.
			if(tableDefinition.DefaultView == null && tableDefinition.TableViews.Length > 0)
				tableDefinition.DefaultView = tableDefinition.TableViews[0];
			return tableDefinition;
		}

		/// <summary>
		/// Reads the user's culture setting, with "en" as the default. The result names a folder
		/// and a resource prefix.
		/// </summary>
		private static string GetCultureInfo()
		{
            return ApplicationSettings.GetUserSetting("Culture", "en", false) as string;
		}

		/// <summary>
		/// Loads and deserializes a file, then stamps TableName on the result, which the stream
		/// loader cannot do.
		/// </summary>
		private static TableDefinition TableDefinitionFromFile(string xmlFile, string TableName)
		{
			FileStream fstream = new FileStream(xmlFile, FileMode.Open, FileAccess.Read, FileShare.Read);
			// The FileStream constructor throws rather than returning null, so this branch never
			// runs. A missing file surfaces as FileNotFoundException.
			if (fstream == null)
				throw new NullReferenceException("Cannot find the TableDefinition for " + TableName);

			// Create an XmlTextReader over the FileStream.
			XmlTextReader reader = new XmlTextReader(fstream);
			// Clearing the resolver stops the reader from fetching external DTDs or entities
			// referenced by the XML.
			reader.XmlResolver = null;
			XmlSerializer serializer = new XmlSerializer(typeof (TableDefinition));
			TableDefinition tableDefinition = (TableDefinition)serializer.Deserialize(reader);
			// The stream is not closed if deserialization throws.
			fstream.Close();
			tableDefinition.TableName = TableName;
			return InitializeTableDefinition(tableDefinition);
		}

		/// <summary>
		/// Leaves TableName unset and does not close the caller's stream.
		/// </summary>
		public static TableDefinition TableDefinitionFromStream(Stream stream)
		{
			XmlTextReader reader = new XmlTextReader(stream);
			reader.XmlResolver = null;
			XmlSerializer serializer = new XmlSerializer(typeof (TableDefinition));
			TableDefinition tableDefinition = (TableDefinition)serializer.Deserialize(reader);
			return InitializeTableDefinition(tableDefinition);
		}

		/// <summary>
		/// Loads a table defintion from a file if a culture-specific table-definition file exist. 
		/// Otherwise the resource within the assembly is used (localized).
		/// This method determines if a culture-specific version of the table definition exist
		/// and loads this file.
		/// </summary>
		/// <param name="resourceName">resource name within the assembly (is combined with the culture information)</param>
		/// <param name="TableName">table name of the module</param>
		/// <param name="assembly">module assembly which contains the resource name</param>
		/// <returns></returns>
		public static TableDefinition LoadTableDefinitionFromSetting(string resourceName, string TableName, Assembly assembly)
		{
			// Lookup order: culture folder file, culture resource, xml folder file, neutral
			// resource, then the bare resource name. The first hit wins. For culture "de" and
			// table "Contacts", the first path tried is InstallPath\de\Contacts.xml.
			string tmpCulture = GetCultureInfo();
			Stream resStream = null;
			string resourceFileName = "";

			// First, search in the installation folder with language
            string tmpFilename = ApplicationSettings.InstallPath + "\\" + tmpCulture + "\\" + TableName + ".xml";
			if (File.Exists(tmpFilename))
			{
				Logger.LogEntry("TableDefinitionFromFile: " + tmpFilename + "\r\n", LogEntryType.leDebug);
				return TableDefinitionFromFile(tmpFilename, TableName);
			}

			// else, search in assembly with language
			resourceFileName = assembly.GetName().Name + "." + tmpCulture + "." + resourceName;
			resStream = assembly.GetManifestResourceStream(resourceFileName);
			if (resStream != null)
			{
				Logger.LogEntry("TableDefinitionFromStream: " + resourceFileName + "\r\n", LogEntryType.leDebug);
				return TableDefinitionFromStream(resStream);
			}

			// else, search in the installation folder's xml subfolder
			tmpFilename = ApplicationSettings.InstallPath + "\\xml\\" + TableName + ".xml";
			if (File.Exists(tmpFilename))
			{
				Logger.LogEntry("TableDefinitionFromFile: " + tmpFilename + "\r\n", LogEntryType.leDebug);
				return TableDefinitionFromFile(tmpFilename, TableName);
			}

			// else, search in assembly
			resourceFileName = assembly.GetName().Name + "." + resourceName;
			resStream = assembly.GetManifestResourceStream(resourceFileName);
			if (resStream == null)
			{
				Logger.LogEntry("LoadTableDefinitionFromAssembly: failt\r\n", LogEntryType.leDebug);
				// Last fallback: the name as given, for resources embedded without the
				// assembly-name prefix.
				resStream = assembly.GetManifestResourceStream(resourceName);
			}

			if (resStream == null)
			{
				throw new NullReferenceException("Cannot find the view resource " + resourceName);
			}
			return TableDefinitionFromStream(resStream);
		}

		/// <summary>
		/// Loads a table definition from a resource. 
		/// This method determines if a culture-specific version of the table definition exist
		/// and loads this file.
		/// </summary>
		/// <param name="resourceName">resource name</param>
		/// <param name="assembly">assembly which contains the resource</param>
		/// <returns>the desired table definition</returns>
		public static TableDefinition LoadTableDefinitionFromAssembly(string resourceName, Assembly assembly)
		{
			// Resource-only variant: the culture resource first, skipped when the culture is
			// empty, then the neutral resource, then the bare resource name.
			string tmpCulture = GetCultureInfo();
			Stream resStream = null;
			string resourceFileName = "";

			if (tmpCulture.Length > 0)
			{
				resourceFileName = assembly.GetName().Name + "." + tmpCulture + "." + resourceName;
				resStream = assembly.GetManifestResourceStream(resourceFileName);
			}
			if (resStream == null)
			{
				resourceFileName = assembly.GetName().Name + "." + resourceName;
				resStream = assembly.GetManifestResourceStream(resourceFileName);
			}
			if (resStream == null)
			{
				resStream = assembly.GetManifestResourceStream(resourceName);
			}

			if (resStream == null)
			{
				throw new NullReferenceException("Cannot find the view resource " + resourceName + ".");
			}
			return TableDefinitionFromStream(resStream);
		}

		public static TableDefinition LoadTableDefinitionFromXMLFile(string TableName)
		{
			string tmpCulture = GetCultureInfo();
			string filename = ApplicationSettings.InstallPath + "\\" + tmpCulture + "\\"
				+ TableName + ".xml";
			// The xml folder is only a fallback when a culture is set. With an empty culture, the
			// first path already lacks a culture segment. Returns null when no file exists.
			if (!File.Exists(filename) && tmpCulture.Length > 0)
				filename = ApplicationSettings.InstallPath + "\\xml\\" + TableName + ".xml";
			if (File.Exists(filename))
				return TableDefinitionFromFile(filename, TableName);

			return null;
		}

		/// <summary>
		/// Add additional field columns from the database to the table view.
		/// </summary>
		/// <param name="itemStore">Item store to use</param>
		/// <param name="tableView">Reference to the active table view</param>
		/// <returns>Array of TableColumns</returns>
		public static TableColumn[] AddAdditionalFields(ILocalItemStore itemStore, TableView tableView)
		{
			// Returns the definition's own columns unchanged when there is no table name, no
			// additional-field set for the table, or no result rows. Otherwise it returns a new
			// array with one editbox column per field appended.
			string TableName = tableView.TableName;
			if (string.IsNullOrEmpty(TableName))
				return tableView.ParentDefinition.Columns;
			if (!new jalsaRenAdditionalFieldsManager(itemStore).Exist(TableName))
				return tableView.ParentDefinition.Columns;

			OutlookItem[] addFieldDefItems = itemStore.SearchItems(String.Format("ObjectTypeID = {0}",
				ObjectTypeItem.ObjectTypeId(itemStore, TableName)), "AdditionalFields");
			if (addFieldDefItems == null)
				return tableView.ParentDefinition.Columns;

			List<TableColumn> columns = new List<TableColumn>();
			foreach(TableColumn column in tableView.ParentDefinition.Columns)
				columns.Add(column);
			foreach (OutlookItem row in addFieldDefItems)
			{
				TableColumn column = new TableColumn();
				column.Caption = row["FileAs"].ToString();
				// Prefixing with "af_" and the FieldID keeps these column names apart from the
				// defined ones. FieldID 7 gives "af_7".
				column.ColumnName = "af_" + row["FieldID"].ToString();
				column.Type = ColumnType.ctEditbox;
				column.Width = 100;
				columns.Add(column);
			}
			return columns.ToArray();
		}

		/// <summary>
		/// Returns null for unknown names, so callers can skip view columns with no matching
		/// definition.
		/// </summary>
		public TableColumn GetColumn(string columnName)
		{
			if (!htColumns.Contains(columnName))
				return null;

			return htColumns[columnName] as TableColumn;
		}

		#endregion
	}

	/// <summary>
	/// Column Type.
	/// </summary>
	[Serializable]
	public enum ColumnType 
	{ 
		/// <summary>
		/// No displayed control element (icons only)
		/// </summary>
		ctIcon,

		/// <summary>
		/// Editbox control
		/// </summary>
		ctEditbox, 

		/// <summary>
		/// Checkbox control
		/// </summary>
		ctCheckBox, 

		/// <summary>
		/// DataEdit control
		/// </summary>
		ctDateEdit 
	};

	/// <summary>
	/// Datasource type
	/// </summary>
	[Serializable]
	public enum DataSourceType
	{
		/// <summary>
		/// Generated by database query.
		/// Required database(s) and table: Any.
		/// </summary>
		Generated,

		/// <summary>
		/// Part of the table definition.
		/// Required database(s) and table: Any.
		/// </summary>
		Static,

		/// <summary>
		/// Stored in an own table.
		/// Required database(s) and table: jalsaRen-CRM.
		/// </summary>
		Own,
	}

	/// <summary>
	/// Module options. 
	/// </summary>
	[Serializable]
	public class ModuleOptions
	{
	  /// <summary>
	  /// Specifies a column name which will contain the email address 
	  /// when sending a mail from the context menu.
	  /// </summary>
		[XmlElement(IsNullable=true)]
		public string SendMailColumn;
		/// <summary>
		/// A plain bool cannot be xsi:nil, so this element is required to be non-nullable.
		/// </summary>
		[XmlElement(IsNullable=false)]
		public bool PrintPageBreak;
		[XmlElement(IsNullable=true)]
		public bool? DeletionForbidden;
	}

	/// <summary>
	/// Table view. Defines what to be shown in a grid controle.
	/// </summary>
	[Serializable]
	public class TableView : ICloneable
	{
		#region Variables

		/// <summary>
		///  This element specifies a unique name for the view.
		/// </summary>
		[XmlAttribute(AttributeName="Name")]
		public string Name;

		/// <summary>
		/// This element indicates if the current view is default.
		/// If no default view is specified, then the first view is used.
		/// </summary>
		public bool DefaultView;

		/// <summary>
		/// This element defines the columns to be shown in the grid.
		/// There must be a corresponding column defined in the Table/Columns
		/// element.
		/// </summary>
		public TableViewColumn[] ViewColumns;

		/// <summary>
		/// This element defines the predefined filters selectable in the
		/// filter-lookup.
		/// </summary>
		public Filter[] Filters;

		/// <summary>
		/// This element defines the predefined filters selectable in the
		/// search dialog.
		/// </summary>
		public Filter[] SearchOptions;

		/// <summary>
		/// This element defines the default sort definitions.
		/// </summary>
		public Sort DefaultSort;

		/// <summary>
		/// Parent definition containing this view definition
		/// </summary>
		private TableDefinition _parentDefinition;

		/// <summary>
		/// This element indicates the SQL filter cause to integrate in the 
		/// SQL select statement.
		/// Points to the parent definition' Filter element.
		/// </summary>
		public string SQLFilter
		{
			// An unattached view has an empty filter, never null. An attached one may return null
			// if the XML has no Filter.
			get
			{
				if (_parentDefinition == null)
					return string.Empty;
				return _parentDefinition.Filter;
			}
		}

		/// <summary>
		/// This element defines the columns which are used by this view.
		/// </summary>
		[XmlIgnore]
		public TableColumn[] Columns;

		/// <summary>
		/// This element indicates the parent defintion containig this view definition.
		/// </summary>
		[XmlIgnore] 
		public TableDefinition ParentDefinition
		{
			get { return _parentDefinition; }
		}

		/// <summary>
		/// This element specifies the TableName of the parent TableDefinition.
		/// </summary>
		[XmlIgnore] 
		public string TableName
		{
			// Throws NullReferenceException until AttachDefinition has run.
			get	{return _parentDefinition.TableName;}
		}

		/// <summary>
		/// This element specifies the type of the datasource.
		/// </summary>
		public DataSourceType DataSourceType
		{
			get	{return _parentDefinition.DataSourceType;}
		}

		/// <summary>
		/// This element specifies the context menu options.
		/// </summary>
		public ContextMenuDefinition ContextMenu;

		#endregion

		#region Methods

		/// <summary>
		/// Only view columns with a defined TableColumn are kept. Each is cloned so that a width
		/// override affects this view alone. A width of 0 or less keeps the default width.
		/// ViewColumns must not be null.
		/// </summary>
		internal void AttachDefinition(TableDefinition tableDefinition)
		{
			ArrayList columnList = new ArrayList();
			foreach (TableViewColumn tableViewColumn in this.ViewColumns)
			{
				TableColumn column = tableDefinition.GetColumn(tableViewColumn.ColumnName);
				if (column != null)
				{
					column = (TableColumn)column.Clone();
					if (tableViewColumn.Width > 0)
						column.Width = tableViewColumn.Width;
					columnList.Add(column);
				}
			}

			this.Columns = (TableColumn[])columnList.ToArray(typeof(TableColumn));
			this._parentDefinition = tableDefinition;
		}

		/// <summary>
		/// Builds a SELECT list in view order. Related columns are left out unless requested.
		/// ItemID and OwnerGUID are always appended if absent, so rows stay identifiable. With
		/// table "T" and a single column "Name", the result is "[T].[Name] AS [Name], T.ItemID,
		/// T.OwnerGUID".
		/// </summary>
		public string GetFieldList(string ParentTable, bool includeRelatedColumns)
		{
			if (Columns == null)
				return string.Empty;
			string sqlFieldList = null;

			Dictionary<string, bool> specialFields = new Dictionary<string, bool>(2);
			specialFields.Add("ItemID", false);
			specialFields.Add("OwnerGUID", false);

			foreach (TableColumn column in Columns)
			{
				if (specialFields.ContainsKey(column.ColumnName))
					specialFields[column.ColumnName] = true;
				// && binds tighter than ||, so the condition reads: include related columns, or
				// the column has neither RelatedTable nor Table.
				if (includeRelatedColumns || column.RelatedTable == null && column.Table == null)
				{
					if (sqlFieldList != null)
						sqlFieldList += ", ";
					if (column.Expression == null || column.Expression == string.Empty)
						sqlFieldList += string.Format("[{0}].[{1}] AS [{1}]", ParentTable, column.ColumnName);
					else
						sqlFieldList += string.Format("{0} AS [{1}]", column.Expression, column.ColumnName);
					if (column.ImageField != null)
						sqlFieldList += string.Format(", [{0}].[{1}] AS [{1}]", ParentTable, column.ImageField);
				}
			}

			// append missing special columns
			foreach (KeyValuePair<string, bool> specialField in specialFields)
			{
				if (specialField.Value == false)
				{
					if (sqlFieldList != null)
						sqlFieldList += ", ";
					sqlFieldList += string.Format("{0}.{1}", ParentTable, specialField.Key);
				}
			}

			return sqlFieldList;
		}

		/// <summary>
		/// Same as GetFieldList, but lists only plain columns, since expression columns cannot be
		/// grouped by name.
		/// </summary>
		public string GetGroupByFieldList(string ParentTable, bool includeRelatedColumns)
		{
			if (Columns == null)
				return string.Empty;
			string sqlFieldList = null;

			Dictionary<string, bool> specialFields = new Dictionary<string, bool>(2);
			specialFields.Add("ItemID", false);
			specialFields.Add("OwnerGUID", false);

			foreach (TableColumn column in Columns)
			{
				if (specialFields.ContainsKey(column.ColumnName))
					specialFields[column.ColumnName] = true;
				if (includeRelatedColumns || column.RelatedTable == null && column.Table == null)
				{
					if (column.Expression == null || column.Expression == string.Empty)
					{
						if (sqlFieldList != null)
							sqlFieldList += ", ";
						sqlFieldList += string.Format("{0}.{1}", ParentTable, column.ColumnName);
					}
					if (column.ImageField != null)
						sqlFieldList += (sqlFieldList != null ? ", " : "") + string.Format("{0}.{1}", ParentTable, column.ImageField);
				}
			}

			// append missing special columns
			foreach (KeyValuePair<string, bool> specialField in specialFields)
			{
				if (specialField.Value == false)
				{
					if (sqlFieldList != null)
						sqlFieldList += ", ";
					sqlFieldList += string.Format("{0}.{1}", ParentTable, specialField.Key);
				}
			}

			return sqlFieldList;
		}

		private bool CheckColumn(string columnName)
		{
			foreach (TableColumn column in this.Columns)
				if (column.ColumnName.Equals(columnName))
					return true;
			return false;
		}

		#endregion

		#region ICloneable Members

		/// <summary>
		/// Arrays are copied shallowly and DefaultSort and ContextMenu are shared. Columns are
		/// rebuilt by re-attaching to the same parent, which must be set.
		/// </summary>
		public object Clone()
		{
			TableView clonedInstance = new TableView();
			clonedInstance.Name = this.Name;
			clonedInstance.DefaultView = this.DefaultView;
			if (this.ViewColumns != null)
				clonedInstance.ViewColumns = (TableViewColumn[])this.ViewColumns.Clone();
			if (this.Filters != null)
				clonedInstance.Filters = (Filter[])this.Filters.Clone();
			if (this.SearchOptions != null)
				clonedInstance.SearchOptions = (Filter[])this.SearchOptions.Clone();
			clonedInstance.DefaultSort = this.DefaultSort;
			clonedInstance.AttachDefinition(ParentDefinition);
			clonedInstance.ContextMenu = this.ContextMenu;
			return clonedInstance;
		}

		#endregion
	}

	/// <summary>
	/// Column layout in the table view.
	/// </summary>
	[Serializable]
	public class TableViewColumn
	{
		/// <summary>
		/// This element indicates the name of the column to use.
		/// </summary>
		[XmlAttribute] 
		public string ColumnName;

		/// <summary>
		/// This element indicates the width of the column in the view.
		/// </summary>
		[XmlAttribute] 
		public int Width;
	}

	/// <summary>
	/// Defines any predefined filters.
	/// </summary>
	[Serializable]
	public class Filter
	{
		/// <summary>
		/// This element indicates the filter displayname.
		/// </summary>
		[XmlAttribute] 
		public string DisplayName;

		/// <summary>
		/// This element defines the filter cause which will be parsed by the
		/// WhereClause interpreter.
		/// </summary>
		[XmlAttribute] 
		public string FilterCondition;
	}

	/// <summary>
	/// Defines a Sort order.
	/// </summary>
	[Serializable]
	public class Sort
	{
		/// <summary>
		/// This element specifies the column name to sort.
		/// </summary>
		[XmlAttribute] 
		public string SortColumn;

		/// <summary>
		/// This element specifies the sort order.
		/// </summary>
		[XmlAttribute]
		public DevExpress.Data.ColumnSortOrder SortOrder = DevExpress.Data.ColumnSortOrder.Ascending;
	}

	/// <summary>
	/// Definition of a context menu and behavour.
	/// </summary>
	[Serializable]
	public class ContextMenuDefinition
	{
		/// <summary>
		/// Specifies a column name which will contain the email address 
		/// when sending a mail from the context menu.
		/// </summary>
		[XmlElement] 
		public string SendMail;

		/// <summary>
		/// A non-nullable bool element defaults to false when it is absent.
		/// </summary>
		[XmlElement] 
		public bool SendableByMail;

		[XmlElement(IsNullable = true)] 
		public bool? ConvertToProject;

		[XmlElement(IsNullable = true)] 
		public bool? Import2Outlook;

		[XmlElement(IsNullable = true)] 
		public bool? SynchronizeWithOutlook;

		/// <summary>
		/// Defaults to true when the element is missing; an explicit nil yields null.
		/// </summary>
		[XmlElement(IsNullable = true)] 
		public bool? RemoveItem = true;
	}

	/// <summary>
	/// Implements a Win32 window.
	/// </summary>
	public class WindowWrapper : System.Windows.Forms.IWin32Window
	{
		IntPtr hwnd;

		public WindowWrapper(IntPtr handle)
		{
			hwnd = handle;
		}

		/// <summary>
		/// Takes the main window of the first matching process. Handle stays zero when none is
		/// found.
		/// </summary>
		public WindowWrapper(string processName)
		{
			Utility.FindProcesses(processName, null, (System.Management.ManagementObject p, ref bool stop) =>
			{
				// p is a Win32_Process instance.
				using (var proc = Process.GetProcessById(Convert.ToInt32(p["Handle"])))
					hwnd = proc.MainWindowHandle;
				// Setting stop ends the enumeration after the first match.
				stop = true;
			});
		}

		public IntPtr Handle
		{
			get { return hwnd; }
		}
	}

	/// <summary>
	/// Log entry type
	/// </summary>
	[Serializable]
	public enum LogEntryType : int
	{
		/// <summary>
		/// Used for debug messages
		///</summary>
		leDebug,

		/// <summary>
		/// Used for warning messages
		///</summary>
		leWarning,

		/// <summary>
		/// Used for error messages
		///</summary>
		leError
	}

	/// <summary>
	/// Database type
	/// </summary>
	public enum DatabaseType : int
	{
		/// <summary>
		/// MS Access
		/// </summary>
		MSAccess = 1, 
		
		/// <summary>
		/// Microsoft SQL server
		/// </summary>
		MSSQL
	}
	/// <summary>
	/// Theme enum. Values 0-3 in same order as Theme in jalsaRen.xsd
	/// </summary>
	public enum Theme
	{
		/// <summary>
		/// Numeric values 0 to 3 are relied on, so do not reorder.
		/// </summary>
		WindowsClassic, XPBlue, XPGreen, XPSilver
	}
}
