using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Export;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Filtering;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using jalsaRen.Core.Collections;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.Data.Permissions;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Events;
using jalsaRen.Core.Exceptions;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.Bars.Menu;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Common.Interfaces;
using jalsaRen.Core.GUI.Common.RepositoryItems;
using jalsaRen.Core.GUI.Data;
using jalsaRen.Core.GUI.Data.BusinessObjects;
using jalsaRen.Core.GUI.Dialogs;
using jalsaRen.Core.GUI.EventArgs;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.GUI.Grid.Helpers;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI.SettingsProviders;
using jalsaRen.Core.Helpers;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Licence;
using jalsaRen.Core.Licence.Enumerations;
using jalsaRen.Core.Modules;
using jalsaRen.Core.Net;
using jalsaRen.Core.OutlookAccess;
using jalsaRen.Core.OutlookAccess.Helpers;
using jalsaRen.Core.OutlookAccess.Interfaces;
using jalsaRen.Core.OutlookStub.Helpers;
using jalsaRen.Core.Remoting;
using jalsaRen.Core.Resources;
using jalsaRen.Core.Threading;
using jalsaRen.Core.Transformations.Wml;
using jalsaRen.Core.Xml.Base;
using jalsaRen.Core.Xml.TableDefinition;
using jalsaRen.Resources;
using jalsaRen.Core.GUI.Managers;
using PopupMenuShowingEventArgs = DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventArgs;
using RelationItem = jalsaRen.Core.Xml.Base.RelationItem;
using DragDropEffects = System.Windows.Forms.DragDropEffects;
using ModulePermission = jalsaRen.Core.Data.Permissions.ModulePermission;
using RelationItems = jalsaRen.Core.Xml.Base.RelationItems;

namespace jalsaRen.Core.GUI.Grid
{
	/// <summary>
	/// Outlook folder grid
	/// </summary>
	/// <typeparam name="T">Grid data provider</typeparam>
	public abstract class OutlookFolderGridBase<T> : FolderGridBase, IDataGrid, ILinkWithItemContainer, IWin32Window
	{
		#region fields

		private static readonly Dictionary<string, TableView> _tableViewCache = new Dictionary<string, TableView>();

		private readonly IGridUserStateKeeper stateKeeper;
		private readonly KeepSelectionOnEditHelper keepSelectionOnEditHelper;
		private ReadOnlyDictionary<Guid, CategoryItem> categoriesList;
		private DXSubMenuItem categoriesMenuItem;
		private string linkWithNewSubMenuItemsParentItemFolderName;
		private string linkWithExistingSubMenuItemsParentItemFolderName;
		private bool gridStructureInitialized;
		private string filter;
		private bool showNavigator;
		private int suspendColumnChanged;
		private bool isPreviewSupported;
		private bool hasGridAlreadyBeenLoaded;
		private GridHitInfo downHitInfo;
		private Guid? issuedProposalCartType;

		/// <summary>
		/// The grid view.
		/// </summary>
		protected jalsaRenGridView gridView;

		/// <summary>
		/// The data grid.
		/// </summary>
		protected jalsaRenDataGrid dataGrid;

		#endregion fields

		#region abstract members

		/// <summary>
		/// Creates the grid data provider.
		/// </summary>
		/// <param name="itemStore">Current item store.</param>
		/// <returns>Grid data provider.</returns>
		protected abstract T CreateGridDataProvider(ILocalItemStore itemStore);

		/// <summary>
		/// Creates the existing menu item.
		/// </summary>
		/// <returns>Created menu item.</returns>
		public abstract DXMenuItem CreateExistingMenuItem();

		/// <summary>
		/// Creates the new menu item.
		/// </summary>
		/// <returns>Created menu item.</returns>
		public abstract DXMenuItem CreateNewMenuItem();

		/// <summary>
		/// Creates the open project menu item.
		/// </summary>
		/// <returns>Created menu item.</returns>
		public abstract DXMenuItem CreateOpenProjectMenuItem();

		/// <summary>
		/// Creates the remove menu item.
		/// </summary>
		/// <returns>Created menu item.</returns>
		public abstract DXMenuItem CreateRemoveMenuItem();

		/// <summary>
		/// Creates the save to disk menu item.
		/// </summary>
		/// <returns>Created menu item.</returns>
		public abstract DXMenuItem CreateSaveToDiskMenuItem();

		/// <summary>
		/// Creates the import menu item.
		/// </summary>
		/// <returns>Created menu item.</returns>
		public abstract DXSubMenuItem CreateImportMenuItem();

		/// <summary>
		/// Creates the import to outlook menu item.
		/// </summary>
		/// <returns>Created menu item.</returns>
		public abstract DXMenuItem CreateImport2OutlookMenuItem();

		/// <summary>
		/// Creates the open synchronized item in outlook menu item.
		/// </summary>
		/// <returns>Created menu item.</returns>
		public abstract DXMenuItem CreateOpenSynchronizedItemInOutlookMenuItem();

		/// <summary>
		/// Creates the synchronize with outlook menu item.
		/// </summary>
		/// <returns>Created menu item.</returns>
		public abstract DXMenuCheckItem CreateSynchronizeWithOutlookMenuItem();

		/// <summary>
		/// Creates the open in jalsaRen menu item.
		/// </summary>
		/// <returns>Created menu item.</returns>
		public abstract DXMenuItem CreateOpenIneWayMenuItem();

		/// <summary>
		/// Creates the extended new menu item.
		/// </summary>
		/// <returns>Created menu item.</returns>
		public abstract DXMenuItem CreateExtendedNewMenuItem();

		/// <summary>
		/// Creates the toggle items offline state menu item.
		/// </summary>
		/// <returns>Created menu item.</returns>
		public abstract DXMenuCheckItem CreateToggleItemsOfflineStateMenuItem();

		/// <summary>
		/// Creates the send calendar invitation menu item.
		/// </summary>
		/// <returns>Created menu item.</returns>
		public abstract DXMenuItem CreateSendCalendarInvitationMenuItem();

		/// <summary>
		/// Creates the convert calendar menu item.
		/// </summary>
		/// <returns>Created menu item.</returns>
		public abstract DXSubMenuItem CreateConvertCalendarMenuItem();

		/// <summary>
		/// Creates the refresh menu item.
		/// </summary>
		/// <returns>Created menu item.</returns>
		public abstract DXMenuItem CreateRefreshMenuItem();

		/// <summary>
		/// Creates the reports menu item.
		/// </summary>
		/// <returns>Created menu item.</returns>
		public abstract DXSubMenuItem CreateReportsMenuItem();

		#endregion abstract members

		#region members

		/// <summary>
		/// Gets a value indicating whether LoadData of DataGrid method was called
		/// </summary>
		public bool IsDataLoaded => this.dataGrid.IsDataLoaded;

		/// <summary>
		/// Gets a value indicating whether permissions should be checked.
		/// <para />
		/// Take in account that not all grids are supporting this feature yet - users should be aware of it!
		/// </summary>
		protected bool CheckPermissions
		{
			get => this.gridView.CheckPermissions;
			private set => this.gridView.CheckPermissions = value;
		}

		/// <summary>
		/// Gets a value indicating whether it should be forced to use server mode on the entire grid
		/// </summary>
		protected virtual bool IsServerModeSupported => ApplicationSettings.ServerMode;

		/// <summary>
		/// Gets a value indicating the message key to display when the user
		/// tries to delete a single item in read-only module
		/// </summary>
		protected virtual string CanNotDeleteItemInModuleMessageKey => "CANNOT_DELETE_ITEM_IN_MODULE";

		/// <summary>
		/// Gets a value indicating the message key to display when the user
		/// tries to delete more than one item but none of them can be deleted
		/// </summary>
		protected virtual string CanNotDeleteItemInModulesMessageKey => "CANNOT_DELETE_ITEM_IN_MODULES";

		/// <summary>
		/// Gets a value indicating the message key to display when the user
		/// tries to delete the few (one or more) selected items, but there are some which can't be deleted
		/// and this few selected items will be removed from selection.
		/// </summary>
		protected virtual string DeleteRemainingItemsInModuleMessageKey => "DELETE_REMAINING_ITEMS_IN_MODULE";

		/// <summary>
		/// Gets a value indicating the message key to display when the user
		/// tries to delete the few (more than one) selected items, but there are some which can't be deleted
		/// and this few selected items will be removed from selection.
		/// </summary>
		protected virtual string DeleteRemainingItemsInModulesMessageKey => "DELETE_REMAINING_ITEMS_IN_MODULES";

		/// <summary>
		/// Gets a value indicating the message key to display when the user
		/// wants to delete a single selected item
		/// </summary>
		protected virtual string SingleItemRemoveMessageKey => "SINGLE_ITEM_REMOVE";

		/// <summary>
		/// Gets a value indicating the message key to display when the user
		/// wants to delete more than one selected item
		/// </summary>
		protected virtual string MoreItemsRemoveMessageKey => "MORE_ITEMS_REMOVE";

		/// <summary>
		/// Gets a value indicating the message to display while the item
		/// is being deleted
		/// </summary>
		protected virtual string DeletingMessageKey => "DELETING_ITEMS_TEXT";

		/// <summary>
		/// Gets the table definition for the current grid.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		protected jalsaRen.Core.Xml.TableDefinition.TableDefinition TableDefinition { get; private set; }

		/// <summary>
		/// Gets the table view for the current grid.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		protected internal TableView TableView { get; private set; }

		/// <summary>
		/// Gets the grid data provider.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public T GridDataProvider { get; private set; }

		/// <summary>
		/// Gets the grid's data source.
		/// </summary>
		/// <value>The data source.</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object DataSource => this.dataGrid.DataSource;

		/// <summary>
		/// Gets or sets a value indicating whether the view automatically refreshes each time the grid reloads.
		/// </summary>
		/// <value><c>true</c> if grid should auto refresh its data, <c>false</c> otherwise.</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool AutoRefresh
		{
			get => this.dataGrid.AutoRefresh;
			set => this.dataGrid.AutoRefresh = value;
		}

		/// <summary>
		/// Gets or sets a value specifying the data filtering expression applied to grid rows.
		/// </summary>
		/// <value>The active filter string.</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string ActiveFilterString
		{
			get => this.gridView.ActiveFilterString;
			set => this.gridView.ActiveFilterString = value;
		}

		/// <summary>
		/// Gets or sets whether the filter must be applied to the data displayed in a View.
		/// </summary>
		/// <value><c>true</c> if filter is set, <c>false</c> otherwise.</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool ActiveFilterEnabled
		{
			get => this.gridView.ActiveFilterEnabled;
			set => this.gridView.ActiveFilterEnabled = value;
		}

		/// <summary>
		/// Gets or sets the Filter.
		/// </summary>
		/// <value>The filter.</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string Filter
		{
			get => this.filter;
			set
			{
				// The comparison is null-safe, and an unchanged value does not touch the row
				// filter.
				if (string.Equals(this.filter, value))
				{
					return;
				}

				this.filter = value;

				// The filter applies only when the source is a DataView. Other sources keep the
				// value but are not filtered.
				if (this.DataSource is DataView dataView)
				{
					dataView.RowFilter = this.filter;
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether user can select more than one items.
		/// </summary>
		/// <value><c>true</c> if [allow multi select]; otherwise, <c>false</c>.</value>
		[DefaultValue(false)]
		[Description("Indicates whether a user can select more than one items.")]
		public bool AllowMultiSelect
		{
			get => this.gridView.OptionsSelection.MultiSelect;
			set => this.gridView.OptionsSelection.MultiSelect = value;
		}

		/// <summary>
		/// Gets or sets a value indicating whether allow group menu item is enabled.
		/// </summary>
		/// <value><c>true</c> if [allow Group]; otherwise, <c>false</c>.</value>
		[DefaultValue(true)]
		[Description("Indicates whether a group panel menu item is enabled.")]
		public bool AllowGrouping
		{
    		get => this.gridView.OptionsCustomization.AllowGroup;
			set
			{
				// The group panel menu and grouping are switched together.
				this.gridView.OptionsMenu.EnableGroupPanelMenu = value;
				this.gridView.OptionsCustomization.AllowGroup = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the page for no items is displayed.
		/// </summary>
		/// <value><c>true</c> if [show no items page]; otherwise, <c>false</c>.</value>
		[DefaultValue(false)]
		[Description("Indicates whether the page for no items is displayed.")]
		public bool ShowNoItemsPage { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether to show the navigator.
		/// </summary>
		/// <value><c>true</c> if [show navigator]; otherwise, <c>false</c>.</value>
		[DefaultValue(false)]
		[Description("Indicates whether navigator bar is visible or not.")]
		public bool ShowNavigator
		{
			get
			{
				return this.showNavigator;
			}

			set
			{
				this.showNavigator = value;
				this.SetNavigatorProperties();
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether new item row should be visible or not.
		/// </summary>
		/// <value><c>true</c> if [show new item row]; otherwise, <c>false</c>.</value>
		[DefaultValue(false)]
		[Description("Indicates whether new item row is visible or not.")]
		public bool ShowNewItemRow { get; set; }

		/// <summary>
		/// Gets or sets the dx menu manager.
		/// </summary>
		/// <value>Menu manager.</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IDXMenuManager MenuManager
		{
			get => this.dataGrid.MenuManager;
			set => this.dataGrid.MenuManager = value;
		}

		/// <summary>
		/// Gets the count of selected rows.
		/// </summary>
		/// <value>The count of selected rows.</value>
		public int SelectedRowsCount => this.gridView.SelectedRowsCount;

		/// <summary>
		/// Gets the number of visible rows.
		/// </summary>
		public int VisibleRowsCount => this.gridView.DataRowCount;

		/// <summary>
		/// Gets the data grid.
		/// </summary>
		/// <value>The data grid.</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		protected jalsaRenGridView GridView => this.gridView;

		/// <summary>
		/// Gets a value indicating whether new item can be added to grid or not.
		/// </summary>
		public override bool IsNewItemAllowed => this.ShowNewItemRow && base.IsNewItemAllowed;

		#endregion members

		#region eventhandlers

		/// <summary>
		/// Occurs when data has changed.
		/// </summary>
		[Description("Data in grid has changed.")]
		[Category("Data")]
		[Browsable(true)]
		public event EventHandler DataGridDataUpdated;

		/// <summary>
		/// Occurs when a grid row is double clicked.
		/// </summary>
		[Description("Fires when a grid row is double clicked.")]
		[Category("jalsaRen")]
		[Browsable(true)]
		public event EventHandler<GridRowDoubleClickEventArgs> GridRowDoubleClick;
		#endregion

		/// <summary>
		/// Forces the classic visual style.
		/// </summary>
		public void ForceClassicVisualStyle()
		{
			this.gridView.ForceClassicVisualStyle = true;
		}

		readonly Dictionary<Guid, BusinessObject> editedItemsChache = new Dictionary<Guid, BusinessObject>();

		private int previewMaxHeight = -1;

		#region constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="OutlookFolderGridBase{T}"/> class.
		/// </summary>
		protected OutlookFolderGridBase()
		{
			this.InitializeComponent();

			this.gridView.FindPanelVisible = true;
		    this.stateKeeper = this.CreateGridUserStateKeeper();
			this.keepSelectionOnEditHelper = new KeepSelectionOnEditHelper(this.gridView);
			this.SetNavigatorProperties();
		}

		/// <summary>
		/// Creates the grid view.
		/// </summary>
		/// <returns></returns>
		protected virtual jalsaRenGridView CreateGridView()
		{
			return new jalsaRenGridView();
		}

		/// <summary>
		/// Creates grid user state keeper.
		/// </summary>
		/// <returns>User state keeper.</returns>
		protected virtual IGridUserStateKeeper CreateGridUserStateKeeper()
		{
			return new IdColumnGridUserStateKeeper(this.gridView);
		}

		/// <summary>
		/// Selects all.
		/// </summary>
		public void SelectAll()
		{
			this.GridView.SelectAll();
		}

		/// <summary>
		/// Sends the keys to data grid.
		/// </summary>
		///<param name="keys">The keys.</param>
		public void SendKeysToDataGrid(Keys keys)
		{
			KeyEventArgs e = new KeyEventArgs(keys);
			// OnKeyDown is protected on the grid control, so it is called through reflection.
			ReflectionHelper.CallNonPublicMethod(this.dataGrid, "OnKeyDown", new object[] { e });
		}

		/// <summary>
		/// Get Table View by folder name.
		/// </summary>
		/// <param name="folderName">Name of folder.</param>
		/// <param name="itemStore">Cached item store.</param>
		/// <returns>RowItemGUID</returns>
		protected internal TableView GetTableView(string folderName, IUserLicenseLocalItemStore itemStore = null)
		{
			if (itemStore == null)
			{
				itemStore = this.ItemStore;
			}

			// Checked outside the lock for speed and again inside it, so two threads cannot both
			// add the same folder.
			if (!_tableViewCache.ContainsKey(folderName))
			{
				lock (_tableViewCache)
				{
					if (!_tableViewCache.ContainsKey(folderName))
					{
						_tableViewCache.Add(folderName, ModuleManager.GetTableDefinition(itemStore, folderName).DefaultView);
					}
				}
			}

			return _tableViewCache[folderName];
		}

		/// <summary>
		/// Gets the RowItemGUID of selected items.
		/// </summary>
		/// <returns>RowItemGUIDs list.</returns>
		public Guid[] GetSelectedItemIdentifiers()
		{
			return this.gridView.GetSelectedItemIdentifiers().ToArray();
		}

		/// <summary>
		/// Gets the item identifiers of selected items.
		/// </summary>
		/// <returns>ItemIdentificators list.</returns>
		public ItemIdentificator[] GetSelectedItemIdentificators()
		{
			return this.gridView.GetSelectedItemIdentificators();
		}

		/// <summary>
		/// Gets the DataRows that belong to selected items.
		/// </summary>
		/// <returns>DataRows list.</returns>
		public DataRow[] GetSelectedDataRows()
		{
			int[] selectedHandles = this.gridView.GetSelectedRows();

			// Null, not an empty array, is returned when nothing is selected.
			if (selectedHandles.IsEmpty())
			{
				return null;
			}

			List<DataRow> dataRows = new List<DataRow>();

			foreach (int rowHandle in selectedHandles)
			{
				DataRow dataRow = this.gridView.GetDataRow(rowHandle);

				if (dataRow != null)
				{
					dataRows.Add(dataRow);
				}
			}

			return dataRows.ToArray();
		}

		/// <summary>
		/// Gets the selected data items.
		/// </summary>
		/// <returns>DataItem list.</returns>
		public IDataItem[] GetSelectedDataItems()
		{
			int[] selectedHandles = this.gridView.GetSelectedRows();

			if (selectedHandles.IsEmpty())
			{
				return null;
			}

			List<IDataItem> dataItems = new List<IDataItem>();

			foreach (int rowHandle in selectedHandles)
			{
				DataRow dataRow = this.gridView.GetDataRow(rowHandle);

				if (dataRow != null)
				{
					string tableName = this.gridView.GetFolderName(rowHandle, null);

					dataItems.Add(new RowItem(dataRow, tableName));
				}
			}

			return dataItems.ToArray();
		}

		/// <summary>
		/// Gets the rowHandle based on consecutive integer number.
		/// </summary>
		/// <param name="datasourceIndex">Index needed to return specific row handle.</param>
		/// <returns>Integer rowHandle.</returns>
		public int GetRowHandle(int datasourceIndex)
		{
			return this.GridView.GetRowHandle(datasourceIndex);
		}

		/// <summary>
		/// Gets or sets the focused row handle.
		/// </summary>
		/// <value>The focused row handle.</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int FocusedRowHandle
		{
			get => this.GridView.FocusedRowHandle;
			set => this.GridView.FocusedRowHandle = value;
		}

		/// <summary>
		/// Copy the contents of the focused and selected cells to the Clipboard.
		/// </summary>
		public void CopyToClipboard()
		{
			this.gridView.CopyToClipboard();
		}

		/// <summary>
		/// Paste value from the Clipboard into the focused cell.
		/// </summary>
		public void PasteFromClipboard()
		{
			this.gridView.PasteFromClipboard();
		}

		/// <summary>
		/// Gets the focused row of the grid.
		/// </summary>
		/// <returns>Focused data row.</returns>
		public DataRow GetFocusedDataRow()
		{
			int rowHandle = this.gridView.FocusedRowHandle;

			if (this.gridView.IsDataRow(rowHandle))
			{
				return this.gridView.GetDataRow(rowHandle);
			}

			return null;
		}

		/// <summary>
		/// Sets the value of cell.
		/// </summary>
		/// <param name="rowHandle">The row handle.</param>
		/// <param name="columnName">Name of the column.</param>
		/// <param name="value">The value.</param>
		public void SetRowCellValue(int rowHandle, string columnName, object value)
		{
			this.gridView.SetRowCellValue(rowHandle, columnName, value);
		}

		/// <summary>
		/// Gets the value of the cell.
		/// </summary>
		/// <param name="rowHandle">The row handle.</param>
		/// <param name="columnName">Name of the column.</param>
		/// <returns>System.Object.</returns>
		public object GetRowCellValue(int rowHandle, string columnName)
		{
			return this.gridView.GetRowCellValue(rowHandle, columnName);
		}

		/// <summary>
		/// Handles the 'Bulk print' menu item click event.
		/// </summary>
		/// <param name="waitOnData">If true the bulk print will wait until data is loaded - otherwise not.</param>
		public override void BulkPrint(bool waitOnData = true)
		{
			this.gridView.BulkPrint(waitOnData);
		}

		/// <summary>
		/// Handles the 'Xml export' menu item click event.
		/// </summary>
		public override void XmlExport()
		{
			this.gridView.ExportToXml();
		}

		/// <summary>
		/// Handles the 'Xls export' menu item click event.
		/// </summary>
		public override void XlsExport()
		{
			this.gridView.ExportToXlsx(false);
		}

		/// <summary>
		/// Handles the 'Xls template export' menu item click event.
		/// </summary>
		public override void XlsTemplateExport()
		{
			this.gridView.ExportToXlsx(true);
		}

		/// <summary>
		/// Clears the selection.
		/// </summary>
		public void ClearSelection()
		{
			this.gridView.ClearSelection();
		}

		#endregion constructors

		#region grid initialization

		/// <summary>
		/// Open item in outlook.
		/// </summary>
		/// <param name="itemIdentificator">The item identificator.</param>
		protected override void OpenItemInOutlook(ItemIdentificator itemIdentificator)
		{
			OutlookApplicationManager.Instance.DisplayItem(this.ItemStore, itemIdentificator.ItemGuid, itemIdentificator.FolderName);
		}

		/// <summary>
		/// Initializes the grid internal variables, UI and column setters.
		/// </summary>
		/// <param name="itemStore">Current runtime item store.</param>
		/// <param name="tableView">Table definition to use in folder grid</param>
		/// <param name="checkPermissions">if set to <c>true</c> check permissions will be performed.</param>
		protected void InitGridInternal(IUserLicenseLocalItemStore itemStore, TableView tableView, bool checkPermissions)
		{
			// The base initialization runs first. The lines below read ItemStore,
			// PermissionsManager and TableName through it.
			this.InitGridInternal(itemStore);

			// Initialization is allowed only once per instance. A second call throws.
			if (this.gridStructureInitialized)
			{
				throw new InvalidOperationException("The grid is already initialized");
			}

			if (tableView == null)
			{
				throw new ArgumentNullException(nameof(tableView));
			}

			// The cached or shared view is cloned because this grid changes it, for example
			// through AddVisibleColumn.
			this.TableView = (TableView)tableView.Clone();
			this.CheckPermissions = checkPermissions;
			this.GridDataProvider = this.CreateGridDataProvider(itemStore);
			this.TableDefinition = this.TableView.ParentDefinition;
			// Preview row heights apply only to grids that show a single type which supports
			// preview.
			this.isPreviewSupported = this.IsSingleTypeDataGrid && ObjectTypeItem.GetObjectTypeItem(this.ItemStore, this.TableName).IsPreviewSupported;
			// The new item row is added only for single-type grids whose module has no detail
			// window and in which the user may create items.
			this.EnableNewItemRow();
			this.dataGrid.InitializeDataGrid(itemStore);
			this.gridView.InitializeGridRegistryPath(this);
			this.gridStructureInitialized = true;
		}

		/// <summary>
		/// Enables the new item row.
		/// </summary>
		private void EnableNewItemRow()
		{
			if (!this.IsSingleTypeDataGrid)
			{
				return;
			}

			if (ModuleManager.GetModuleInformation(this.TableName).HasDetailWindow)
			{
				return;
			}

			if (!PermissionsManager.CanCreateItemsInModule(this.TableName))
			{
				return;
			}

			this.GridView.OptionsView.NewItemRowPosition = NewItemRowPosition.Bottom;
		}

        /// <summary>
        /// Initializes the grid data.
        /// </summary>
        /// <param name="loadDataAsync">if set to <c>true</c> [load data async].</param>
        /// <param name="isServerMode">if set to <c>true</c> [is server mode].</param>
        protected virtual void LoadDataInternal(bool loadDataAsync = true, bool isServerMode = false)
		{
			if (!this.dataGrid.IsDataLoaded)
			{
				// The no-items page is decided from the count before the first load.
				if (this.ShowNoItemsPage && this.ProvideDataCountInternal() == 0)
				{
					this.ShowNoItemsControl();
				}
				if (!isServerMode)
				{
            	    this.GridView.ShowLoadingPanel();
				}
				// Columns are created once. Later loads reuse them.
				if (this.GridView.Columns.Count == 0)
				{
					this.dataGrid.CreateColumns(this.TableView, isServerMode);
					this.OnColumnsCreated();
				}
			}

			this.dataGrid.FillGrid(false, loadDataAsync);
		}

		/// <summary>
		/// Provides the data by calling the needed grid data provider methods.
		/// </summary>
		/// <param name="args">Arguments for data loading.</param>
		/// <returns>Data source.</returns>
		protected abstract object ProvideDataInternal(DataLoadEventArgs args);

		/// <summary>
		/// Provides the data count by calling the needed grid data provider method.
		/// </summary>
		/// <returns>Data count.</returns>
		protected abstract int ProvideDataCountInternal();

		/// <summary>
		/// Called when columns created.
		/// </summary>
		protected virtual void OnColumnsCreated()
		{
			foreach (GridColumn gridColumn in this.GridView.Columns)
			{
				if (gridColumn.ColumnEdit != null)
				{
					gridColumn.ColumnEdit.EditValueChanging += this.ColumnEdit_EditValueChanging;
					gridColumn.ColumnEdit.EditValueChanged += this.ColumnEdit_EditValueChanged;

					// Clear buttons start disabled in cells and are enabled in OnShownEditor while
					// a cell editor is active.
					this.UpdateCellEditorButtons(gridColumn.ColumnEdit, false);
				}
			}
		}

		/// <summary>
		/// Called when the filter editor has been created.
		/// </summary>
		/// <param name="sender">The event source.</param>
		/// <param name="e">Event arguments.</param>
		private void OnFilterEditorCreated(object sender, FilterControlEventArgs e)
		{
			e.FilterEditor.BeforeCreateValueEditor += (d, g) =>
			{
				// Editors in the filter editor always have their buttons enabled.
				this.UpdateCellEditorButtons(g.RepositoryItem, true);
			};
		}

		#region grid view methods and properties

		/// <summary>
		/// Gets a value indicating whether this instance is single type data grid.
		/// </summary>
		/// <value><c>true</c> if this instance is single type data grid; otherwise, <c>false</c>.</value>
		public virtual bool IsSingleTypeDataGrid => true;

		/// <summary>
		/// Gets a value indicating whether custom menu items are supported.
		/// </summary>
		public virtual bool IsCustomMenuSupported => this.IsSingleTypeDataGrid;

		/// <summary>Gets the name of the table i.e. name of related folder.</summary>
		/// <value>The name of the table.</value>
		public override string TableName => this.TableDefinition.TableName;

		/// <summary>
		/// Gets the unique key for layout storage of grid. Every folder should return different value.
		/// </summary>
		public override string LayoutStorageKey => this.TableDefinition.TableName;

		/// <summary>
		/// Gets a value indicating whether the 'Link with' menu items are supported.
		/// </summary>
		protected virtual bool IsLinkWithMenuItemSupported => this.TableView.DataSourceType != DataSourceType.Synthetic;

		/// <summary>
		/// Gets the name of the table by row handle.
		/// </summary>
		/// <param name="rowHandle">The row handle.</param>
		/// <returns>Related folder name.</returns>
		protected virtual string GetTableName(int rowHandle)
		{
			return this.TableDefinition.TableName;
		}

		/// <summary>
		/// Called when search panel prompt folder friendly name is required.
		/// </summary>
		/// <param name="sender">The event source.</param>
		/// <param name="args">Event arguments.</param>
		protected virtual void OnSearchPanelPromptFolderFriendlyNameRequested(object sender, GenericEventArgs<string> args)
		{
			if (this.IsSingleTypeDataGrid)
			{
				args.Argument = ModuleManager.GetModuleFriendlyName(this.TableDefinition.TableName);
			}
		}

		/// <summary>
		/// Called when the count of grid rows has changed.
		/// </summary>
		protected virtual void RowsCountChangedInternal()
		{
		}

		/// <summary>
		/// The delete command is offered for a module's items unless the user's rule for deleting
		/// there is "none".
		/// </summary>
		protected virtual bool IsDeleteMenuItemEnabled(string folderName)
		{
			return this.PermissionsManager.RequestModulePermissionRule(ModulePermission.Delete, folderName) != ModulePermissionRule.mprNone;
		}

		/// <summary>
		/// Determines whether the item can be deleted by the current user.
		/// </summary>
		/// <param name="itemIdentificator">Identificator of the item to delete.</param>
		/// <param name="removeGdprHistory">if set to <c>true</c> permission to remove gdpr history is checked too.</param>
		/// <returns>Flag indicating whether deletion of related records is allowed or not.</returns>
		protected virtual bool HasDeleteItemPermisson(ItemIdentificator itemIdentificator, bool removeGdprHistory)
		{
			OutlookItem item = this.ItemStore.LoadItem(itemIdentificator);
			if (item == null)
			{
				return false;
			}

			bool hasPermission = this.PermissionsManager.RequestModulePermission(ModulePermission.Delete, item);
			if (!hasPermission || !removeGdprHistory)
			{
				return hasPermission;
			}

			return GeneralDataProtectionRulesHelperBase.CheckRemoveGdprHistoryPermission(this.ItemStore, item);
		}

		/// <summary>
		/// Deletes the item.
		/// </summary>
		/// <param name="itemStore">Item store used for deletion.</param>
		/// <param name="tableName">Folder name of the item.</param>
		/// <param name="itemGuid">Item guid.</param>
		/// <param name="actionsOnAfterDeleteItem">Actions to perform after the items have been deleted.</param>
		/// <returns>True if the item has been deleted; false otherwise.</returns>
		protected virtual bool DeleteItem(ILocalItemStore itemStore, string tableName, Guid itemGuid, ref List<Action> actionsOnAfterDeleteItem)
		{
			return WindowManager.RemoveItemFromModule(itemStore, itemGuid, tableName, true, this.GetParentWindow());
		}

		/// <summary>
		/// Loads the selected items.
		/// </summary>
		/// <returns>Loaded items.</returns>
		protected OutlookItem[] LoadSelectedItems()
		{
			int[] rowHandles = this.GetSelectedDataRowHandles();

			// No selection gives an empty array, not null.
			if (rowHandles.Length == 0)
			{
				return new OutlookItem[0];
			}

			Dictionary<string, List<Guid>> itemGuidsByFolder = new Dictionary<string, List<Guid>>();

			foreach (int rowHandle in rowHandles)
			{
				string folderName = this.GetTableName(rowHandle);
				Guid? itemGuid = this.gridView.GetRowItemGuid(rowHandle);

				if (!itemGuidsByFolder.ContainsKey(folderName))
				{
					itemGuidsByFolder.Add(folderName, new List<Guid>());
				}

				// Every selected data row is expected to have an item GUID.
				itemGuidsByFolder[folderName].Add(itemGuid.Value);
			}

			List<OutlookItem> items = new List<OutlookItem>();

			foreach (string folderName in itemGuidsByFolder.Keys)
			{
				OutlookItem[] folderItems = this.ItemStore.LoadItems(itemGuidsByFolder[folderName].ToArray(), folderName);
				items.AddRange(folderItems);
			}

			return items.ToArray();
		}

		/// <summary>
		/// Selects the focused row.
		/// </summary>
		protected void SelectFocusedRow()
		{
			if (this.gridView.IsValidRowHandle(this.gridView.FocusedRowHandle))
			{
				this.gridView.SelectRow(this.gridView.FocusedRowHandle);
			}
		}

		/// <summary>
		/// Deletes the selected items.
		/// </summary>
		/// <param name="showProgress">if set to <c>true</c> the progress dialog is displayed.</param>
		protected virtual void DeleteSelectedItems(bool showProgress = true)
		{
			// Synchronization is suspended and grid refresh is held for the whole delete.
			// ResumeRefresh in the finally block runs on every early return too.
			using (new SynchronizationSuspender())
			{
				this.dataGrid.SuspendRefresh();

				try
				{
					int[] rowHandles = this.GetSelectedDataRowHandles();

					if (rowHandles.Length == 0)
					{
						return;
					}

					List<string> forbiddenFolderNames = new List<string>();
					Dictionary<int, ItemIdentificator> removed = new Dictionary<int, ItemIdentificator>();
					HashSet<ItemIdentificator> selectedItems = new HashSet<ItemIdentificator>();

					using (new LayoutSuspender(this))
					{
						foreach (int rowHandle in rowHandles)
						{
							ItemIdentificator itemIdentificator = this.gridView.GetRowItemIdentificator(rowHandle);
							// All selected items, including the forbidden ones, are passed to the
							// confirmation dialog.
							selectedItems.Add(itemIdentificator);

							bool removeGdprHistory = GeneralDataProtectionRulesHelperBase.IsGdprRemoveHistoryEnabled(this.ItemStore, itemIdentificator.FolderName);

							// GDPR history removal permission is checked only when the folder has
							// it enabled.
							if (this.HasDeleteItemPermisson(itemIdentificator, removeGdprHistory))
							{
								removed.Add(rowHandle, itemIdentificator);
							}
							else
							{
								if (!forbiddenFolderNames.Contains(itemIdentificator.FolderName))
								{
									forbiddenFolderNames.Add(itemIdentificator.FolderName);
								}

								// Forbidden rows are unselected now so the final
								// DeleteSelectedRows cannot remove them from the grid.
								this.gridView.UnselectRow(rowHandle);
							}
						}
					}

					bool isConfirmed = false;

					// If some folders are forbidden and some items are allowed, the user is asked
					// once about the remaining items, and the second confirmation below is
					// skipped. If nothing is allowed, only a warning is shown.
					if (forbiddenFolderNames.Count > 0)
					{
						if (removed.Count > 0)
						{
							// The singular or plural key is chosen by the number of forbidden
							// folders, not by the number of items.
							string messageKey = forbiddenFolderNames.Count == 1 ? this.DeleteRemainingItemsInModuleMessageKey : this.DeleteRemainingItemsInModulesMessageKey;
							string message = this.GetMessageWithFriendlyForldeNameInformation(this.GetCaption(messageKey), removed);

							if (this.ShowDeleteDialog(selectedItems, message) != DialogResult.Yes)
							{
								return;
							}

							isConfirmed = true;
						}
						else
						{
							string messageKey = forbiddenFolderNames.Count == 1 ? this.CanNotDeleteItemInModuleMessageKey : this.CanNotDeleteItemInModulesMessageKey;
							MessageBoxHelper.Warn(string.Format(this.GetCaption(messageKey), this.GetJoinedTranslatedTableNames(forbiddenFolderNames)));
							return;
						}
					}

					if (removed.Count == 0)
					{
						return;
					}

					if (!isConfirmed)
					{
						string messageKey = removed.Count == 1 ? this.SingleItemRemoveMessageKey : this.MoreItemsRemoveMessageKey;
						string message = this.GetMessageWithFriendlyForldeNameInformation(this.GetCaption(messageKey), removed);

						if (this.ShowDeleteDialog(selectedItems, message) != DialogResult.Yes)
						{
							return;
						}
					}

					List<int> rowsToUnselect = new List<int>();
					List<Action> actionsOnAfterDeleteItem = new List<Action>();

					using (new LayoutSuspender(this))
					{
						string progressMessage = ResourceManager.GetResourceString(this.DeletingMessageKey);

						BackgroundWorkerProgressDialog.ProgressDoWorkAction deleteMethod = reporter =>
						{
							// Each run uses its own cached store, disposed when the loop ends. It
							// is passed to DeleteItem in place of this.ItemStore.
							using (IUserLicenseLocalItemStore cachedItemStore = DataStorage.CreateCachedItemStore())
							{
								// The counter starts at 1 and is reported before each delete, so
								// the bar ends at 100. For 4 items the steps are 25, 50, 75 and
								// 100.
								int count = 1;

								foreach (KeyValuePair<int, ItemIdentificator> pair in removed)
								{
									ItemIdentificator itemIdentificator = pair.Value;

									// A single item shows no percentage steps, only the progress
									// text.
									if (removed.Count > 1)
									{
										// Integer division: with 3 items the steps are 33, 66 and
										// 100.
										reporter.ReportProgress((count * 100) / removed.Count, progressMessage);
									}

									// Rows whose delete returns false are collected here. They are
									// unselected before DeleteSelectedRows so they stay in the
									// grid.
									if (!this.DeleteItem(cachedItemStore, itemIdentificator.FolderName, itemIdentificator.ItemGuid, ref actionsOnAfterDeleteItem))
									{
										rowsToUnselect.Add(pair.Key);
									}

									count++;
								}
							}
						};

						if (!showProgress)
						{
							deleteMethod.Invoke(new NoProgressReporter());
						}
						else
						{
							using (StaBackgroundWorkerProgressDialog progressForm = new StaBackgroundWorkerProgressDialog(this.GetParentWindow(), deleteMethod))
							{
								progressForm.SupportsCancellation = false;
								progressForm.ProgressText = progressMessage;
								progressForm.ReportsProgress = true;
								// An exception in the worker is rethrown on this thread, so the
								// catch below sees it.
								progressForm.RaiseExceptionOnCallingThread = true;
								progressForm.Run();
							}
						}

						// This must run before DeleteSelectedRows. That call removes every row
						// that is still selected.
						rowsToUnselect.ForEach(x => this.gridView.UnselectRow(x));
						this.gridView.DeleteSelectedRows();
						this.OnAfterDeleteSelectedItems(actionsOnAfterDeleteItem);
					}
				}
				catch (Exception ex)
				{
					// The exception may arrive wrapped. Only the innermost
					// RemoveRelatedItemsForbiddenException is turned into a warning; every other
					// exception is rethrown.
					RemoveRelatedItemsForbiddenException forbiddenException = ex.GetBaseException() as RemoveRelatedItemsForbiddenException;

					if (forbiddenException == null)
					{
						throw;
					}

					string message = ResourceManager.GetResourceString("ITEM_REMOVE_FORBIDDEN_DUE_TO_RELATED_ITEMS");
					string relatedFolderCaption = ModuleManager.GetModuleResourceString(forbiddenException.RelatedFolderName, "FOLDER_TAB_CAPTION");
					// The parent is loaded from this grid's folder to get its FileAs for the
					// message.
					OutlookItem parentItem = this.ItemStore.LoadItem(forbiddenException.ParentItemGuid, this.TableName);
					MessageBoxHelper.Warn(string.Format(message, parentItem["FileAs"], relatedFolderCaption));
				}
				finally
				{
					this.dataGrid.ResumeRefresh();
				}
			}
		}

		/// <summary>
		/// Fills the friendly folder name and item name into the message.
		/// </summary>
		/// <param name="message">Message to fill.</param>
		/// <param name="itemsRemoving">Items being removed.</param>
		/// <returns>Formatted message.</returns>
		private string GetMessageWithFriendlyForldeNameInformation(string message, Dictionary<int, ItemIdentificator> itemsRemoving)
		{
			// Messages without a {0} placeholder are used unchanged.
			if (message.IndexOf("{0}") == -1)
			{
				return message;
			}

			// One item takes the item caption and its friendly name. Several items take the folder
			// caption only.
			string captionKey = itemsRemoving.Count == 1 ? "ITEM_OUTLOOK_CAPTION" : "FOLDER_OUTLOOK_CAPTION";
			ItemIdentificator firstItem = itemsRemoving.First().Value;
			string folderCaption = ModuleManager.GetModuleResourceString(firstItem.FolderName, captionKey).ToLower();

			message = itemsRemoving.Count == 1 ?
				string.Format(message, folderCaption, this.GetItemFriendlyName(firstItem)) :
				string.Format(message, folderCaption);

			// If the friendly name is empty, a quoted placeholder leaves "'' " behind. It is
			// removed here, so "delete contact '' now" becomes "delete contact now".
			return message.Replace("'' ", string.Empty);
		}

		/// <summary>
		/// Gets the friendly name of the item being removed.
		/// </summary>
		/// <param name="removingItemIdentificator">Identificator of the item being removed.</param>
		/// <returns>Friendly name of the item.</returns>
		protected virtual string GetItemFriendlyName(ItemIdentificator removingItemIdentificator)
		{
			return this.ItemStore.LoadItem(removingItemIdentificator)?.FileAs;
		}

		/// <summary>
		/// Shows the delete confirmation dialog.
		/// </summary>
		/// <param name="itemIdentificators">Items to delete.</param>
		/// <param name="message">Message to display.</param>
		/// <returns>Dialog result.</returns>
		protected virtual DialogResult ShowDeleteDialog(HashSet<ItemIdentificator> itemIdentificators, string message)
		{
			return MessageBoxHelper.ShowDeleteDialog(this.ItemStore, message, itemIdentificators, this);
		}

		/// <summary>
		/// Called after the selected items have been deleted.
		/// </summary>
		/// <param name="actionsOnAfterDeleteItem">Actions to perform after deletion.</param>
		protected virtual void OnAfterDeleteSelectedItems(List<Action> actionsOnAfterDeleteItem)
		{
			// In server mode the refill is synchronous. Otherwise it is asynchronous.
			this.dataGrid.FillGrid(false, !this.GridView.IsServerMode);
			DataStorage.NotifyAboutDataUpdate();

			// The actions collected by DeleteItem run only after the grid has been refilled and
			// the update has been announced.
			if (!actionsOnAfterDeleteItem.IsEmpty())
			{
				foreach (Action action in actionsOnAfterDeleteItem)
				{
					action.Invoke();
				}
			}
		}

		/// <summary>
		/// Called when row changed.
		/// </summary>
		/// <param name="sender">The event source.</param>
		/// <param name="e">Event arguments.</param>
		protected virtual void OnRowChanged(object sender, DataRowChangeEventArgs e)
		{
			// Only newly added rows are saved here. Edits to existing rows go through
			// OnColumnChanged.
			if (e.Action != DataRowAction.Add)
			{
				return;
			}

			DataTable table = (DataTable)sender;

			try
			{
				int rowHandle = this.gridView.GetRowHandle(table.Rows.IndexOf(e.Row));

				// The item takes the row's ItemID, set in gridView_InitNewRow, so grid row and
				// stored item share one GUID.
				OutlookItem item = new OutlookItem((Guid)e.Row["ItemID"], this.GetTableName(rowHandle), e.Row.Table.Columns.Count);

				foreach (DataColumn dataColumn in e.Row.Table.Columns)
				{
					if (!dataColumn.ColumnName.Equals("ItemID"))
					{
						string normalizedColumnName = dataColumn.ColumnName;

						// Offset columns map back to the base field name, so
						// "Start_DateTimeOffset" is stored as "Start".
						if (normalizedColumnName.EndsWith("_DateTimeOffset"))
						{
							normalizedColumnName = normalizedColumnName
								.Substring(0, normalizedColumnName.Length - "_DateTimeOffset".Length);
						}

						// Null and DBNull cells become typed empty fields rather than values.
						if (e.Row[dataColumn] == null || e.Row[dataColumn] == DBNull.Value)
						{
							item.AddEmptyField(normalizedColumnName, dataColumn.DataType);
						}
						else
						{
							item[normalizedColumnName] = e.Row[dataColumn];
						}
					}
				}

				this.ItemStore.SaveItem(item);
			}
			catch (Exception ex)
			{
				Logger.LogError("An error occurred while saving row changes.", ex);
				throw;
			}
		}

		/// <summary>
		/// Called when column changed.
		/// </summary>
		/// <param name="sender">The event source.</param>
		/// <param name="e">Event arguments.</param>
		protected virtual void OnColumnChanged(object sender, DataColumnChangeEventArgs e)
		{
			// Writing back into the row (e.Row.Set, UpdateDataRowFromBusinessObject) raises
			// ColumnChanged again. The counter makes those nested calls return at once.
			if (this.IsColumnChangedSuspended())
			{
				return;
			}

			this.SuspendColumnChanged();

			// DBNull is turned into null so it compares equal to a missing database value.
			object value = e.ProposedValue != DBNull.Value ? e.ProposedValue : null;

			try
			{
				using (new SynchronizationSuspender())
				{
					Guid itemGuid = (Guid)e.Row["ItemID"];
					// The focused item is edited, not the item of e.Row. Both are expected to be
					// the same row.
					BusinessObject item = this.GetFocusedOutlookItem();

					if (item == null)
					{
						return;
					}

					string columnName = e.Column.ColumnName;
					// Only the edited column is read back from storage to decide whether a save is
					// needed.
					DataSet searchResult = this.ItemStore.SearchItemsIntoDataSet(
						"ItemID = @ItemGUID",
						item.FolderName,
						new[] { new DbQueryParameter("@ItemGUID", item.ItemGuid) },
						null,
						new[] { columnName });

					object dbValue = searchResult?.GetFirstRow()?[0];

					// no need to update
					if (Equals(dbValue, value))
					{
						return;
					}

					bool multipleRowEdit = false;
					DataRow[] selectedDataRows = null;

					// With fewer than two selected rows no question is asked. The loop below then
					// finds only the edited row and skips it.
					if (this.gridView.SelectedRowsCount < 2 || this.CanEditMultipleRows())
					{
						multipleRowEdit = true;
						// The selected rows are captured now, before saving can refresh or refocus
						// the grid.
						selectedDataRows = this.GetSelectedDataRowHandles().Select(x => this.gridView.GetDataRow(x)).ToArray();
					}

					GUI.Common.Design.DisplayWaitCursor(() =>
					{
						// save
						if (!this.SaveItem(item))
						{
							// After a failed save the stored value is reloaded and written back
							// into the cell, so the grid never shows a value that was not saved.
							item.LoadFromDatabase();
							e.Row.Set(columnName, item[columnName]);
						}
						else
						{
							// update only edited row, to avoid issue with server mode, when user has enabled key column auto search
							// and edits another row due to grid refresh and restore focus on another row
							this.UpdateDataRowFromBusinessObject(e.Row, item);

							// The cached object is dropped so the next load reads the saved state
							// from the database.
							if (this.editedItemsChache.ContainsKey(item.ItemGuid))
							{
								this.editedItemsChache.Remove(item.ItemGuid);
							}

							if (multipleRowEdit)
							{
								this.dataGrid.BeginUpdate();
								foreach (DataRow row in selectedDataRows)
								{
									// The edited row has already been saved above.
									if (!ReferenceEquals(e.Row, row))
									{
										BusinessObject currentItem = this.LoadOutlookItem(row);
										// Each other row is updated only if its field is editable
										// for the user, the field is not read-only on the edited
										// item, and the value can be set. Rows that fail are
										// skipped silently.
										bool result = ControlPermissions.IsFieldEditable(currentItem, columnName) &&
											!item.IsFieldReadOnly(columnName) &&
											currentItem.TrySetFieldValue(columnName, null, value);
										if (result)
										{
											if (!this.SaveItem(currentItem))
											{
												currentItem.LoadFromDatabase();
											}
											else
											{
												this.UpdateDataRowFromBusinessObject(row, currentItem);
											}
										}
									}
								}
							}
						}
					});
				}
			}
			catch (Exception ex)
			{
				Logger.LogError("Unable to change column value", ex);
				throw;
			}
			finally
			{
				this.dataGrid.EndUpdate();
				// Resumed in the finally block so an exception cannot leave ColumnChanged
				// suppressed for good.
				this.ResumeColumnChanged();
			}
		}

		/// <summary>
		/// Determines whether this instance can edit multiple rows.
		/// </summary>
		/// <returns>
		///   <c>True</c> if this instance can edit multiple rows; otherwise, <c>false</c>.
		/// </returns>
		private bool CanEditMultipleRows()
		{
			// Fields that must be unique cannot take one value across several rows, so the
			// question is not asked.
			if (this.GetFocusedOutlookItem().GetFieldMandatoryType(this.gridView.FocusedColumn.FieldName) == ColumnMandatoryType.Unique)
			{
				return false;
			}

			return MessageBoxHelper.Ask(
				ResourceManager.GetResourceString("CAN_EDIT_MULTIPLE_COLUMNS"),
				MessageBoxIcon.Question,
				MessageBoxDefaultButton.Button1) == DialogResult.Yes;
		}

		/// <summary>
		/// Determines whether folder grid is supporting receiving dropped data.
		/// </summary>
		/// <param name="data">Data being dragged</param>
		/// <returns>True if <paramref name="data"/> can be dropped to this grid; False otherwise</returns>
		public override bool IsDropDataSupported(DataObjectWrapper data)
		{
			try
			{
				switch (this.TableName)
				{
					case "Documents":
						// A documents grid accepts files from disk or mail client attachments. An
						// e-mails grid accepts only mail messages.
						if (data.GetDataPresent(DataFormats.FileDrop) && this.IsNotInternalDocumentDrop(data))
						{
							return true;
						}

						return new OutlookDragDropHelper(data).IsOutlookAttachmentDrop();
					case "Emails":
						return new OutlookDragDropHelper(data).IsOutlookMailMessageDrop();
					default:
						return false;
				}
			}
			catch (Exception ex)
			{
				Logger.LogError("Error occurred during IsDropDataSupported method call on " + this.TableName + " grid", ex);
				// Any error while probing the dragged data counts as "not supported".
				return false;
			}
		}

		/// <summary>
		/// Determines whether dragged files are copy or move event.
		/// </summary>
		/// <param name="data">Data being dragged.</param>
		/// <returns><c>True</c> if dragged data is copy event; <c>false</c> otherwise.</returns>
		private bool IsNotInternalDocumentDrop(DataObjectWrapper data)
		{
			string[] fileNames = (string[])data.GetData(DataFormats.FileDrop, false);

			if (fileNames.IsEmpty())
			{
				return false;
			}

			// Files already inside the documents folder come from this application, so they are
			// not imported again.
			return !fileNames.Any(x => x.StartsWith(ApplicationSettings.DocumentsFolderPath));
		}

		/// <summary>
		/// Called when synchronize with outlook menu item clicked.
		/// </summary>
		/// <param name="synchronize">if set to <c>true</c> then <see cref="Application.SynchronizeWithOutlook"/> should be performed, otherwise <see cref="Application.SynchronizeWithOutlookDisable"/>.</param>
		protected virtual void SynchronizeWithOutlookMenuItemClick(bool synchronize)
		{
		}

		/// <summary>
		/// Called when import to outlook menu item clicked.
		/// </summary>
		/// <param name="sender">The event source.</param>
		/// <param name="e">Event arguments.</param>
		protected virtual void ImportToOutlookMenuItemClick(object sender, System.EventArgs e)
		{
			// Can be overrided
		}
		#endregion grid view methods and properties

		/// <summary>
        /// Called when grid view is custom drawing cell.
		/// </summary>
		/// <param name="sender">The event source.</param>
		/// <param name="e">Event arguments.</param>
		protected virtual void GridViewCustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
		{
			// can be overridden
		}

		#region drag and drop methods

		/// <summary>
		/// Receives the mailItems array dragged to the grid
		/// </summary>
		/// <param name="data"></param>
		public override void OnDropData(DataObjectWrapper data)
		{
			try
			{
				string currTableName = this.TableName;

				switch (currTableName)
				{
					case "Emails":
						this.OnDropEmails(data);
						break;
					default:
						// Plain file drops are used directly. Otherwise the files are taken from
						// the mail client drag.
						string[] filePaths = data.GetDataPresent(DataFormats.FileDrop) ?
							(string[])data.GetData(DataFormats.FileDrop, false) :
							new OutlookDragDropHelper(data).GetFiles();

						switch (currTableName)
						{
							case "Documents":
								this.OnDropDocuments(filePaths);
								break;
							default:
								if (Convert.ToBoolean(ModuleManager.ExecuteFunctionality(currTableName, "IsImportSupported")))
								{
									// Module import takes exactly one spreadsheet or CSV file.
									if (filePaths.Length > 1)
									{
										MessageBoxHelper.Inform(ResourceManager.GetResourceString("IMPORT_ONLY_SINGLE_DOCUMENT_SUPPORTED"), MessageBoxButtons.OK);
										return;
									}

									string filePath = filePaths[0];

									if (!filePath.EndsWith("xls", StringComparison.CurrentCultureIgnoreCase) &&
										!filePath.EndsWith("xlsx", StringComparison.CurrentCultureIgnoreCase) &&
										!filePath.EndsWith("csv", StringComparison.CurrentCultureIgnoreCase))
									{
										MessageBoxHelper.Inform(ResourceManager.GetResourceString("IMPORT_EXCEL_FILE_REQUIRED"), MessageBoxButtons.OK);
										return;
									}

									if (MessageBoxHelper.Ask(
										string.Format(ResourceManager.GetResourceString("IMPORT_ASK_USER"), filePath),
										MessageBoxIcon.Question,
										MessageBoxDefaultButton.Button1) != DialogResult.Yes)
									{
										return;
									}

									Hashtable htParams = new Hashtable
									{
										{ "FolderName", currTableName },
										{ "InputFilePath", filePath }
									};
									RemoteObjectCaller.ExecuteCommand(RemoteCommands.ImportXmlDataFile, htParams);
								}
								else
								{
									// Modules without import support ignore the drop and are not
									// reloaded.
									return;
								}

								break;
						}

						break;
				}

				// The grid is reloaded after every handled drop.
				this.LoadData();
			}
			catch (Exception ex)
			{
				Logger.LogError("Error occurred during OnDropData method call on " + this.TableName + " grid", ex);
				MessageBoxHelper.Error(ex.Message);
			}
		}

		/// <summary>
		/// Handler for drop of Email items - it will start a process of importing drag-dropped emails to database.
		/// </summary>
		/// <param name="data">Data being dragged.</param>
		private void OnDropEmails(DataObjectWrapper data)
		{
			if (!this.PermissionsManager.CanCreateItemsInModule("Emails"))
			{
				this.ShowItemCreationForbiddenMessage();
				return;
			}

			MailItem[] mailItems = new OutlookDragDropHelper(data).GetMailItems(OutlookApplicationManager.Instance);
			if (mailItems.IsEmpty())
			{
				return;
			}

			this.ImportEmails(mailItems);
		}

		/// <summary>
		/// Handler for Drop of Document items - it will start a process of importing drag-dropped documents to database.
		/// </summary>
		/// <param name="paths">A list of paths for dragged documents.</param>
		private void OnDropDocuments(string[] paths)
		{
			if (!this.PermissionsManager.CanCreateItemsInModule("Documents"))
			{
				this.ShowItemCreationForbiddenMessage();
				return;
			}

			this.ImportDocuments(paths);
		}

		/// <summary>
		/// Import a list of documents to the database.
		/// </summary>
		/// <param name="fileNames">A list of paths for dragged documents.</param>
		protected virtual void ImportDocuments(string[] fileNames)
		{
			using (DocumentImporterWithProgress importer = new DocumentImporterWithProgress(
				new WindowWrapper(jalsaRen.Core.Utility.GetMainWindowHandle()),
				this.ItemStore,
				fileNames,
				null))
			{
				importer.Save();
			}
		}

		/// <summary>
		/// Import a list of emails to the database.
		/// </summary>
		/// <param name="mailItems">List of mail items to import.</param>
		protected virtual void ImportEmails(MailItem[] mailItems)
		{
			EmailImporterWithProgressDialog.ImportEmailItems(
				new WindowWrapper(jalsaRen.Core.Utility.GetMainWindowHandle()),
				this.ItemStore,
				mailItems,
				this.PermissionsManager,
				null);
		}

		/// <summary>
		/// Shows the item creation forbidden message.
		/// </summary>
		private void ShowItemCreationForbiddenMessage()
		{
			XtraMessageBox.Show(
				StaticCachedResourceStringManager.GetResourceString(Assembly.GetExecutingAssembly(), "ITEM_CREATION_FORBIDDEN"),
				ApplicationSettings.ApplicationName,
				MessageBoxButtons.OK,
				MessageBoxIcon.Exclamation);
		}

		#endregion drag and drop methods
		/// <summary>
		/// Create active menu item.
		/// </summary>
		/// <returns>Created menu check item.</returns>
		public virtual DXMenuCheckItem CreateActiveMenuItem()
		{
			// In case it is defined for single type grid and set to false it will not be displayed at all
			if (this.IsSingleTypeDataGrid && this.IsMenuItemVisible("MENU_ITEM_ACTIVE") == false)
			{
				return null;
			}

			return new DXMenuCheckItem
			{
				Caption = ResourceManager.GetResourceString("MENU_ITEM_ACTIVE")
			};
		}

		private bool IsShowEmailCampaignStatisticsMenuItemEnabled()
		{
			// When the license restricts campaign statistics, the item is always enabled.
			if (UserLicenseLocalHelper.Instance.IsFunctionalityRestrictedByLoadedLicense(Functionality.ProfessionalEmailCampaignsAdvancedStatistics))
			{
				return true;
			}

			DataSet resultRows = this.ItemStore.SearchItemsIntoDataSet(
				"ItemID IN ('" + string.Join("', '", this.GetSelectedItemIdentifiers()) + "')",
				"Marketing",
				null,
				null,
				new[] { "TypeEn", "StateEn", "EmailCampaignHash" });

			if (!resultRows.DataSetHasData())
			{
				return false;
			}

			// At least one selected record must have a campaign hash.
			if (!resultRows.GetDataTable().Rows.AsEnumerable().Any(row => !string.IsNullOrEmpty(row.GetString("EmailCampaignHash"))))
			{
				return false;
			}

			// Every selected record must be an e-mail campaign in the sent state.
			return !resultRows.GetDataTable().Rows.AsEnumerable().Any(
				row => !jalsaRen.Core.Data.Helpers.MarketingHelper.IsEmailkampaneczCampaign(row.GetGuid("TypeEn"), this.ItemStore) ||
				!jalsaRen.Core.Data.Helpers.MarketingHelper.IsEmailkampaneczCampaignSent(row.GetGuid("StateEn"), this.ItemStore));
		}

		/// <summary>
		/// Updates the activate menu item state.
		/// </summary>
		/// <param name="menuItem">MenuItem.</param>
		protected void UpdateActivateMenuItemState(DXMenuCheckItem menuItem)
		{
			if (this.TableName != "Carts")
			{
				return;
			}

			bool isVisible = true;
			Guid[] itemGuids = this.GetSelectedItemIdentifiers();
			if (itemGuids.IsEmpty())
			{
				return;
			}

			OutlookItem[] items = this.ItemStore.LoadItems(itemGuids, "Carts");

			if (items.IsEmpty())
			{
				isVisible = false;
			}
			else
			{
				foreach (OutlookItem item in items)
				{
					if (!this.IsActiveCartMenuItemEnabled(item))
					{
						isVisible = false;
						break;
					}
				}
			}

			// The item is enabled only if every selected cart qualifies. The check mark means all
			// carts are already active.
			menuItem.Enabled = isVisible;
			menuItem.Checked = this.AreAllItemsActivated(items);
		}

		/// <summary>
		/// Determines whether [is active cart menu item enabled]
		/// Active cart menu item is enabled if the user has edit permission to [Active] column 
		/// and if the cart has the first or the next proposal
		/// </summary>
		/// <param name="item">The cart item.</param>
		/// <returns>
		///   <c>True</c> if [is active cart menu item enabled] [menuItem item]; otherwise, <c>false</c>.
		/// </returns>
		private bool IsActiveCartMenuItemEnabled(OutlookItem item)
		{
			if (!this.issuedProposalCartType.HasValue)
			{
				// The enum GUID is looked up once and kept for the life of the grid.
				EnumValueItem enumValueItem = new EnumerationsManager(this.ItemStore).GetEnumValueItemByName("CartType - Issued proposal", "CartType");

				this.issuedProposalCartType = enumValueItem.ItemGuid;
			}

			// Only issued proposal carts that have a CART relation and an editable Active field
			// enable the item.
			if (item.GetGuid("TypeEn", Guid.Empty) != this.issuedProposalCartType)
			{
				return false;
			}

			if (!this.ItemStore.IsRelationPresent(item.ItemGuid, "CART"))
			{
				return false;
			}

			return ControlPermissions.IsFieldEditable(item, "Active");
		}

		/// <summary>
		/// Determines whether all items are active.
		/// </summary>
		/// <param name="items">Items</param>
		/// <returns>
		///   <c>True</c> if all items are active; otherwise, <c>false</c>.
		/// </returns>
		private bool AreAllItemsActivated(OutlookItem[] items)
		{
			if (items.IsEmpty())
			{
				return false;
			}

			foreach (OutlookItem item in items)
			{
				// A missing Active value counts as inactive.
				if (!Convert.ToBoolean(item["Active"] ?? false))
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Create menu item used for sending selected items as pdf attachments
		/// </summary>
		/// <returns>Created menu item.</returns>
		public virtual DXMenuItem CreateSendAsPdfMenuItem()
		{
			return this.CreateTransformationsMenu("MENU_ITEM_SEND_AS_PDF", "SendAsPdfAttachment");
		}

		/// <summary>
		/// Create menu item used for exporting selected items to Word.
		/// </summary>
		/// <returns>Created menu item.</returns>
		public virtual DXMenuItem CreateExportToWordMenuItem()
		{
			return this.CreateTransformationsMenu("MENU_ITEM_EXPORT_TO_WORD", "Word");
		}

		private DXMenuItem CreateTransformationsMenu(string menuItemCaptionResourceKey, string menuItemIconResourceKey)
		{
			IEnumerable<string> itemTypes = this.GetSelectedItemIdentificators()?.Select(x => x.FolderName).Distinct();

			DXMenuItem CreateMenuPlaceHolder()
			{
				return new InvisibleMenuItem()
				{
					Visible = false
				};
			}

			if (itemTypes == null)
			{
				itemTypes = new string[0];
			}

			// Transformations belong to one item type, so a mixed selection gets a hidden
			// placeholder.
			if (itemTypes.Count() > 1)
			{
				// WMLs are item type related - you can't transform two different item types in single run
				return CreateMenuPlaceHolder();
			}

			string itemType = itemTypes.FirstOrDefault() ?? this.TableName;
			XsltTransformationsManager xsltTransformationsManager = new XsltTransformationsManager(this.ItemStore, itemType);

			if (!xsltTransformationsManager.HasTransformations())
			{
				return CreateMenuPlaceHolder();
			}

			XsltTransformationItem[] transformationItems = xsltTransformationsManager.GetTransformations();

			Bitmap menuItemIcon = ResourceManager.Instance.GetIconAsBitmap(menuItemIconResourceKey, IconSizes.Size16);

			// A single transformation gives a plain item. Several give a sub menu with one entry
			// each.
			if (transformationItems.Length == 1)
			{
				return new DXMenuItem(this.GetCaption(menuItemCaptionResourceKey))
				{
					Image = menuItemIcon
				};
			}

			DXSubMenuItem subMenuItem = new DXSubMenuItem(this.GetCaption(menuItemCaptionResourceKey))
			{
				Image = menuItemIcon
			};

			foreach (XsltTransformationItem transformationItem in transformationItems)
			{
				// "&" is doubled so the menu shows it literally instead of as a mnemonic.
				// ProcessTransformationsOnSelectedItems reverses this.
				DXMenuItem curMenuItem = new DXMenuItem(Convert.ToString(transformationItem.Name).Replace("&", "&&"));
				subMenuItem.Items.Add(curMenuItem);
			}

			return subMenuItem;
		}

        /// <summary>
        /// Creates the send mail menu item.
        /// </summary>
        /// <returns>Created menu item.</returns>
        public DXMenuItem CreateSendMailMenuItem()
        {
            if (this.IsSingleTypeDataGrid && this.IsMenuItemVisible("MENU_ITEM_SENDMAIL") == false)
            {
                return null;
            }

		    return new DXMenuItem(this.GetCaption("MENU_ITEM_SENDMAIL"));
        }

        /// <summary>
        /// Creates the open menu item.
        /// </summary>
        /// <returns>DXMenuItem object.</returns>
        public virtual DXMenuItem CreateOpenMenuItem()
        {
			return new DXMenuItem { Caption = this.GetCaption("MENU_ITEM_OPEN") };
        }

        /// <summary>
        /// Creates the print menu item.
        /// </summary>
        /// <returns>Created menu item.</returns>
        public virtual DXMenuItem CreatePrintMenuItem()
        {
            if (this.IsSingleTypeDataGrid && this.IsMenuItemVisible("MENU_ITEM_PRINT") == false)
            {
                return null;
            }

            return new DXMenuItem
            {
                Caption = this.GetCaption("MENU_ITEM_PRINT"),
                Image = ResourceManager.Instance.GetIconAsBitmap("Print", IconSizes.Size16)
            };
        }

		/// <summary>
		/// Creates the link with menu items.
		/// </summary>
		/// <param name="linkWithNew">Menu item for link with new.</param>
		/// <param name="linkWithExisting">Menu item for link with existing.</param>
		public virtual void CreateLinkWithMenuItems(out DXSubMenuItem linkWithNew, out DXSubMenuItem linkWithExisting)
		{
			linkWithNew = linkWithExisting = null;

			if (!this.IsLinkWithMenuItemSupported)
			{
				return;
			}

			// For single type grid the items are displayed only when they are explicitly visible
			if (!(this.IsSingleTypeDataGrid && this.IsMenuItemVisible("MENU_ITEM_ADD_NEW_RELATION") != true))
			{
				linkWithNew = new DXSubMenuItem
				{
					Caption = ResourceManager.GetResourceString("MI_AddNewLink"),
					Image = ResourceManager.Instance.GetIconAsBitmap("AddNewRelation", IconSizes.Size16)
				};

				this.CreateLinkWithSubMenuItems(linkWithNew, this.TableName, true);
			}

			if (!(this.IsSingleTypeDataGrid && this.IsMenuItemVisible("MENU_ITEM_ADD_EXISTING_RELATION") != true))
			{
				linkWithExisting = new DXSubMenuItem
				{
					Caption = ResourceManager.GetResourceString("MI_AddExistLink"),
					Image = ResourceManager.Instance.GetIconAsBitmap("AddExistingRelation", IconSizes.Size16)
				};

				this.CreateLinkWithSubMenuItems(linkWithExisting, this.TableName, false);
			}
		}

		/// <summary>
		/// Creates the setup individual discount menu item.
		/// </summary>
		/// <returns>Created menu item.</returns>
		public virtual DXMenuItem CreateSetupIndividualDiscountMenuItem()
		{
			return null;
		}

		/// <summary>
		/// Creates the send mail menu item.
		/// </summary>
		/// <returns>Created menu item.</returns>
		public virtual DXMenuItem CreateSendByMailMenuItem()
		{
            if (this.IsSingleTypeDataGrid && this.IsMenuItemVisible("MENU_ITEM_SENDBYMAIL") == false)
			{
				return null;
			}

            return new DXMenuItem
            {
                Caption = ResourceManager.GetResourceString("MENU_ITEM_SENDBYMAIL"),
                Image = ResourceManager.Instance.GetIconAsBitmap("SendMail", IconSizes.Size16)
            };
		}

		/// <summary>
		/// Create email reply menu item.
		/// </summary>
		/// <returns>Created menu item.</returns>
		public DXMenuItem CreateEmailReplyMenuItem()
		{
			if (this.IsSingleTypeDataGrid && this.IsMenuItemVisible("MENU_ITEM_EMAIL_REPLY") == false)
			{
				return null;
			}

			return new DXMenuItem
			{
				Caption = ResourceManager.GetResourceString("MENU_ITEM_EMAIL_REPLY"),
				Image = ResourceManager.Instance.GetIconAsBitmap("EmailReply", IconSizes.Size16)
			};
		}

		/// <summary>
		/// Create email reply to all menu item.
		/// </summary>
		/// <returns>Created menu item.</returns>
		public DXMenuItem CreateEmailReplyToAllMenuItem()
		{
			if (this.IsSingleTypeDataGrid && this.IsMenuItemVisible("MENU_ITEM_EMAIL_REPLY_TO_ALL") == false)
			{
				return null;
			}

			return new DXMenuItem
			{
				Caption = ResourceManager.GetResourceString("MENU_ITEM_EMAIL_REPLY_TO_ALL"),
				Image = ResourceManager.Instance.GetIconAsBitmap("EmailReplyAll", IconSizes.Size16)
			};
		}

		/// <summary>
		/// Create email forward menu item.
		/// </summary>
		/// <returns>Created menu item.</returns>
		public DXMenuItem CreateEmailForwardMenuItem()
		{
			if (this.IsSingleTypeDataGrid && this.IsMenuItemVisible("MENU_ITEM_EMAIL_FORWARD") == false)
			{
				return null;
			}

			return new DXMenuItem
			{
				Caption = ResourceManager.GetResourceString("MENU_ITEM_EMAIL_FORWARD"),
				Image = ResourceManager.Instance.GetIconAsBitmap("EmailForward", IconSizes.Size16)
			};
		}

		/// <summary>
		/// Create enmail campaign statistics menu item.
		/// </summary>
		/// <returns>Created menu item.</returns>
		public DXMenuItem CreateEmailCampaignStatisticsMenuItem()
		{
			if (this.IsSingleTypeDataGrid && this.IsMenuItemVisible("MENU_ITEM_SHOW_EMAIL_CAMPAIGN_STATISTICS") == false)
			{
				return null;
			}

			return new FunctionalityRestrictingMenuItem(Functionality.ProfessionalEmailCampaignsAdvancedStatistics, ModuleManager.GetModuleResourceString("Marketing", "CheckMarketingResults"))
			{
				Image = ResourceManager.Instance.GetIconAsBitmap("MarketingStatistics", IconSizes.Size16)
			};
		}

		/// <summary>
		/// Create bulk print menu item.
		/// </summary>
		/// <returns>Created menu item.</returns>
		public virtual DXMenuItem CreateBulkPrintMenuItem()
		{
			return new DXMenuItem(this.GetCaption("MENU_ITEM_BULKPRINT"))
			{
				Image = ResourceManager.Instance.GetIconAsBitmap("BulkPrint", IconSizes.Size16)
			};
		}

		/// <summary>
		/// Create follow up menu item and all its subitems.
		/// </summary>
		/// <returns>Created menu item.</returns>
		public DXSubMenuItem CreateFollowUpMenuItem()
		{
			if (this.IsSingleTypeDataGrid && this.IsMenuItemVisible("MENU_ITEM_FOLLOW_UP") == false)
			{
				return null;
			}

			DXSubMenuItem followUpMenuItem = new DXSubMenuItem(this.GetCaption("MENU_ITEM_FOLLOW_UP"))
			{
				Image = ResourceManager.Instance.GetIconAsBitmap("FlagToday", IconSizes.Size16)
			};

			// The reminder entry is null and skipped when the Reminder field is hidden. The
			// completed entry then starts the group instead.
			bool isReminderFieldVisible = ControlPermissions.IsFieldVisible("Tasks", "Reminder");
			foreach (var data in new[]
			{
				new { CaptionTranslateKey = "MENU_ITEM_FOLLOW_UP_TODAY", ImageResourceKey = "FlagToday", IsCheckItem = true, BeginGroup = false },
				new { CaptionTranslateKey = "MENU_ITEM_FOLLOW_UP_TOMORROW", ImageResourceKey = "FlagTomorrow", IsCheckItem = true, BeginGroup = false },
				new { CaptionTranslateKey = "MENU_ITEM_FOLLOW_UP_THIS_WEEK", ImageResourceKey = "FlagNextWeek", IsCheckItem = true, BeginGroup = false },
				new { CaptionTranslateKey = "MENU_ITEM_FOLLOW_UP_NEXT_WEEK", ImageResourceKey = "FlagNextWeek", IsCheckItem = true, BeginGroup = false },
				new { CaptionTranslateKey = "MENU_ITEM_FOLLOW_UP_NO_DATE", ImageResourceKey = "FlagToday", IsCheckItem = true, BeginGroup = false },
				new { CaptionTranslateKey = "MENU_ITEM_FOLLOW_UP_CUSTOM", ImageResourceKey = "FlagToday", IsCheckItem = true, BeginGroup = false },
				isReminderFieldVisible ? new { CaptionTranslateKey = "MENU_ITEM_FOLLOW_UP_ADD_REMINDER", ImageResourceKey = "TaskReminder", IsCheckItem = false, BeginGroup = true } : null,
				new { CaptionTranslateKey = "MENU_ITEM_MARK_TASK_AS_COMPLETED", ImageResourceKey = "TaskCompleted", IsCheckItem = false, BeginGroup = !isReminderFieldVisible }
			})
			{
				// Null entries stand for hidden items.
				if (data != null)
				{
					DXMenuItem item = data.IsCheckItem ? new DXMenuCheckItem() : new DXMenuItem();
					item.Caption = this.GetCaption(data.CaptionTranslateKey);
					item.Tag = data.CaptionTranslateKey;
					item.Image = ResourceManager.Instance.GetIconAsBitmap(data.ImageResourceKey, IconSizes.Size16);
					item.BeginGroup = data.BeginGroup;
					followUpMenuItem.Items.Add(item);
				}
			}

			return followUpMenuItem;
		}

		/// <summary>
		/// Create export menu item and its subitems.
		/// </summary>
		/// <returns>Created menu item.</returns>
		public virtual DXSubMenuItem CreateExportMenuItem()
		{
			DXSubMenuItem exportMenuItem = new DXSubMenuItem(this.GetCaption("MENU_ITEM_EXPORT"));

			DXMenuItem exportToXml = new DXMenuItem(this.GetCaption("MENU_ITEM_EXPORT_XML"))
			{
				Image = ResourceManager.Instance.GetIconAsBitmap("ExportXml", IconSizes.Size16)
			};

			DXMenuItem exportToXls = new DXMenuItem(this.GetCaption("MENU_ITEM_EXPORT_XLS"))
			{
				Image = ResourceManager.Instance.GetIconAsBitmap("ExportXls", IconSizes.Size16)
			};

			exportMenuItem.Items.Add(exportToXml);
			exportMenuItem.Items.Add(exportToXls);

			return exportMenuItem;
		}

		/// <summary>
		/// Create copy record menu item.
		/// </summary>
		/// <returns>Created menu item.</returns>
		public virtual DXMenuItem CreateCopyRecordMenuItem()
		{
			return new DXMenuItem(this.GetCaption("MENU_ITEM_DUPLICATE_RECORD")) { Enabled = false };
		}

		/// <summary>
		/// Create copy and merge records menu item.
		/// </summary>
		/// <returns>Created menu item.</returns>
		public virtual DXMenuItem CreateCopyAndMergeRecordsMenuItem()
		{
			if (this.IsSingleTypeDataGrid && this.IsMenuItemVisible("MENU_ITEM_COPY_AND_MERGE_RECORDS") == false)
			{
				return null;
			}

			return new DXMenuItem(this.GetCaption("MENU_ITEM_COPY_AND_MERGE_RECORDS")) { Enabled = false };
		}

		/// <summary>
		/// Create gdpr menu item.
		/// </summary>
		/// <returns>Created menu item.</returns>
		public virtual DXMenuCheckItem CreateGdprMenuItem()
		{
			if (this.IsSingleTypeDataGrid && this.IsMenuItemVisible("MENU_TOGGLE_ITEMS_GDPR_RELEVANT") == false)
			{
				return null;
			}

			return new DXMenuCheckItem()
			{
				Caption = this.GetCaption("MENU_ITEM_GDPR"),
				Image = ResourceManager.Instance.GetIconAsBitmap("Gdpr", IconSizes.Size16)
			};
		}

		/// <summary>
		/// Creates the mark tasks as completed menu item.
		/// </summary>
		/// <returns>Created menu item.</returns>
		public virtual DXMenuItem CreateMarkTasksAsCompletedMenuItem()
		{
			if (this.IsSingleTypeDataGrid && this.IsMenuItemVisible("MENU_ITEM_MARK_TASK_AS_COMPLETED") == false)
			{
				return null;
			}

			return new DXMenuItem
			{
				Caption = this.GetCaption("MENU_ITEM_MARK_TASK_AS_COMPLETED"),
				Image = ResourceManager.Instance.GetIconAsBitmap("TaskCompleted", IconSizes.Size16)
			};
		}

		/// <summary>
		/// Create an item in the grid context menu containing a list of all available categories and the possibility to
		/// create a new category and to manage the existing categories.
		/// </summary>
		/// <returns>A DXSubMenuItem containing all categories names as items.</returns>
		public virtual DXSubMenuItem CreateCategoriesMenuItem()
		{
			if (this.IsSingleTypeDataGrid && this.IsMenuItemVisible("MENU_ITEM_CATEGORIES") == false)
			{
				return null;
			}

			CategoriesManager categoriesManager = new CategoriesManager(this.ItemStore, this.PermissionsManager);
			ReadOnlyDictionary<Guid, CategoryItem> curRelatedCategoriesList = categoriesManager.GetCategoriesList();

			// The categories list is cached by reference. The same instance means the menu built
			// before is reused.
			if (ReferenceEquals(this.categoriesList, curRelatedCategoriesList))
			{
				return this.categoriesMenuItem;
			}

			this.categoriesList = curRelatedCategoriesList;

			this.categoriesMenuItem = new DXSubMenuItem(this.GetCaption("MENU_ITEM_CATEGORIES"))
			{
				Image = ResourceManager.Instance.GetIconAsBitmap("Groups", IconSizes.Size16)
			};

			if (!curRelatedCategoriesList.IsEmpty())
			{
				foreach (KeyValuePair<Guid, CategoryItem> pair in curRelatedCategoriesList)
				{
					// capture loop variable inside loop
					string caption = pair.Value.CategoryName;
					Guid tag = pair.Key;

					DXMenuCheckItem groupNameItem = new DXMenuCheckItem(caption)
					{
						Tag = tag
					};
					this.categoriesMenuItem.Items.Add(groupNameItem);
				}
			}

			DXMenuItem newCategoryItem = new DXMenuItem(this.GetResourceString("NewCategory"))
			{
				Tag = "MENU_ITEM_ADD_NEW_CATEGORY",
				Image = ResourceManager.Instance.GetIconAsBitmap("Groups", IconSizes.Size16),
				BeginGroup = true
			};
			this.categoriesMenuItem.Items.Add(newCategoryItem);

			DXMenuItem manageCategoriesItem = new DXMenuItem(this.GetResourceString("MENU_ITEM_MANAGE_CATEGORIES"))
			{
				Tag = "MENU_ITEM_MANAGE_CATEGORIES",
				Image = ResourceManager.Instance.GetIconAsBitmap("Groups", IconSizes.Size16)
			};
			this.categoriesMenuItem.Items.Add(manageCategoriesItem);

			return this.categoriesMenuItem;
		}

		/// <summary>
		/// Creates the link with sub menu items.
		/// </summary>
		/// <param name="parentMenuItem">The parent menu item.</param>
		/// <param name="folderName">Name of the folder.</param>
		/// <param name="isAddNewRelationType">if set to <c>true</c> then relations for add new are added, 
		/// otherwise add existing relations are added.</param>
		protected void CreateLinkWithSubMenuItems(DXSubMenuItem parentMenuItem, string folderName, bool isAddNewRelationType)
		{
			if (isAddNewRelationType)
			{
				this.linkWithNewSubMenuItemsParentItemFolderName = folderName;
			}
			else
			{
				this.linkWithExistingSubMenuItemsParentItemFolderName = folderName;
			}

			RelationItems relationItemsDefinition = ModuleManager.GetRelationItemsDefinition(folderName);

			if (relationItemsDefinition == null || relationItemsDefinition.Items.IsEmpty())
			{
				parentMenuItem.Visible = false;
				return;
			}

			foreach (RelationItem relationItem in this.GetOrderedRelationItemsAccordingToSavedSettings(folderName, relationItemsDefinition.Items))
			{
				// Groups are left out of the link menus here. They are handled by the categories
				// menu.
				if (string.Equals(relationItem.TableName, "Groups"))
				{
					continue;
				}

				if (!ModulesSettings.Instance.IsEnabled(relationItem.TableName) || !this.PermissionsManager.IsModuleAccessible(relationItem.TableName, false))
				{
					continue;
				}

				if ((isAddNewRelationType && relationItem.AddNewRelation) || (!isAddNewRelationType && relationItem.AddExistRelation))
				{
					RelationItemButtonTag relationItemButtonTag = new RelationItemButtonTag(relationItem, isAddNewRelationType);
					Bitmap image = ResourceManager.GetModuleRelationImage(relationItem.TableName, relationItemButtonTag.IsAddNewRelationType);

					DXMenuItem menuItem = new DXMenuItem(ModuleManager.GetModuleResourceString(relationItem.TableName, "ITEM_OUTLOOK_CAPTION"),
						(sender, e) =>
						{
							// The tag is read from the clicked item, not captured from the loop,
							// so a rebuilt menu still passes the right relation.
							RelationItemButtonTag itemButtonTag = (RelationItemButtonTag)((DXMenuItem)sender).Tag;
							LinkEventArgs args = new LinkEventArgs(
								this.CreateLinkWithNewDataProviderOutlookItemWrapper(this.GetFocusedOutlookItem()),
								itemButtonTag.TableName,
								itemButtonTag.RelationType,
								itemButtonTag.Filter);
							if (itemButtonTag.IsAddNewRelationType)
							{
								this.OnLinkWithNew(args);
							}
							else
							{
								this.OnLinkWithExisting(args);
							}
						}, image)
					{
						Tag = relationItemButtonTag
					};
					parentMenuItem.Items.Add(menuItem);
				}
			}
		}

		/// <summary>
		/// Orders the relation items according to the tab order saved in user settings of the module form.
		/// </summary>
		/// <param name="folderName">Name of the folder.</param>
		/// <param name="relationItems">Relation items to order.</param>
		/// <returns>Ordered relation items.</returns>
		private IEnumerable<RelationItem> GetOrderedRelationItemsAccordingToSavedSettings(string folderName, RelationItem[] relationItems)
		{
			// The saved order is looked up only for folders that map to a module name. Any other
			// folder keeps its definition order.
			if (TableNameToModuleNameMapping.COLLECTION.TryGetValue(folderName, out string moduleName))
			{
				string settingsPath = "\\Layouts\\TabControl\\" + moduleName + "." + moduleName + "Form\\Relations\\";
				UserSettings userSettings = new UserSettings(this.ItemStore);
				string[] savedSettings = userSettings.GetSettingsAt(settingsPath);

				// Without any saved "TabIndex" setting, the definition order is kept.
				if (savedSettings != null && savedSettings.Any(x => x.EndsWith("TabIndex")))
				{
					return relationItems.OrderBy(relationItem =>
					{
						string settingName = relationItem.TableName + relationItem.TableViewName + "TabIndex";
						string settingValue = userSettings.GetSetting(settingName, settingsPath, null);

						if (settingValue != null && int.TryParse(settingValue, out int tabIndex))
						{
							return tabIndex;
						}

						// Relations without a saved index sort first, in definition order. The
						// item at index 2 gets -98, which is below any saved index of -100 or
						// more. OrderBy is stable, so equal keys keep their order.
						return -100 + Array.IndexOf(relationItems, relationItem);
					});
				}
			}

			return relationItems;
		}

		/// <summary>
		/// Creates the link with new data provider outlook item wrapper.
		/// </summary>
		/// <param name="item">The item.</param>
		/// <returns>LinkWithNewDataProviderOutlookItemWrapper instance.</returns>
		protected virtual LinkWithNewDataProviderOutlookItemWrapper CreateLinkWithNewDataProviderOutlookItemWrapper(BusinessObject item)
		{
			return new LinkWithNewDataProviderOutlookItemWrapper(item, this.ItemStore);
		}

		/// <summary>
		/// Called when link with new.
		/// </summary>
		/// <param name="args">Link arguments.</param>
		private void OnLinkWithNew(LinkEventArgs args)
		{
			LinkWithNewOutlookItemHelper.LinkWithNew(
				(OutlookItem)this.GetFocusedOutlookItem(),
				this,
				args,
				this.ItemStore);
		}

		/// <summary>
		/// Called when link with existing.
		/// </summary>
		/// <param name="args">Link arguments.</param>
		private void OnLinkWithExisting(LinkEventArgs args)
		{
			LinkWithExistingOutlookItemHelper.LinkWithExisting((OutlookItem)this.GetFocusedOutlookItem(), this, args, this.ItemStore);
		}

		/// <summary>
		/// Called when linking has finished.
		/// </summary>
		/// <param name="sender">The event source.</param>
		/// <param name="e">Link arguments.</param>
		public void OnLinkWithFinished(object sender, LinkEventArgs e)
		{
		}

		/// <summary>
		/// Gets the menu manager.
		/// </summary>
		/// <param name="relationGridParent">The relation grid parent.</param>
		/// <returns>DX menu manager.</returns>
		protected IDXMenuManager GetMenuManager(IRelationGridParent relationGridParent)
		{
			OutlookForm form = relationGridParent as OutlookForm;
			if (form != null)
			{
				return form.MenuManager;
			}

			var detailForm = relationGridParent as IDataItemDetailForm;
			if (detailForm != null)
			{
				return detailForm.LayoutControl.MenuManager;
			}

			return MenuManagerHelper.GetMenuManager(this.LookAndFeel.ActiveLookAndFeel);
		}

		/// <summary>
		/// Determines whether the Email context menu items are supported.
		/// </summary>
		/// <returns>True if email context menu items are supported; false otherwise.</returns>
		protected bool IsEmailContextMenuItemsSupported()
		{
			if (!this.IsSingleTypeDataGrid)
			{
				// This context menu item is supposed to be visible only if all checked items are of the same item type
				if ((this.GetSelectedItemIdentificators() ?? new ItemIdentificator[0]).Select(x => x.FolderName).Distinct().Count() > 1)
				{
					return false;
				}
			}

			if (this.TableView.ContextMenu == null || this.TableName != "Emails")
			{
				return false;
			}

			// Don't display these context menu items if Outlook minimum version is not installed
			if (OutlookApplicationManager.Instance.OutlookVersionType == OfficeVersionType.Office2003)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Determines whether the send by mail context menu item is supported.
		/// </summary>
		/// <returns>True if send by mail context menu item is supported; false otherwise.</returns>
		protected bool IsSendByMailMenuItemSupported()
		{
			if (!this.IsSingleTypeDataGrid)
			{
				// This context menu item is supposed to be visible only if all checked items are of the same item type
				if ((this.GetSelectedItemIdentificators() ?? new ItemIdentificator[0]).Select(x => x.FolderName).Distinct().Count() > 1)
				{
					return false;
				}
			}

			if (this.TableView.ContextMenu == null || this.TableName != "Documents")
			{
				return false;
			}

			// Don't display these context menu items if Outlook minimum version is not installed
			if (OutlookApplicationManager.Instance.OutlookVersionType == OfficeVersionType.Office2003)
			{
				return false;
			}

			return true;
		}

		#endregion grid initialization

		#region save to disk method

		/// <summary>
		/// Saves to disk.
		/// </summary>
		protected void SaveSelectedItemsToDisk()
		{
			this.gridView.SaveToDisk(this.ItemStore);
		}

		#endregion save to disk method

		#region print methods

		/// <summary>
		/// Prints the selected items.
		/// </summary>
		/// <param name="parentOutlookForm">Parent outlook form.</param>
		protected void PrintSelectedItems(IRelationGridParent parentOutlookForm = null)
		{
			ItemIdentificator[] itemIdentificators = this.GetSelectedItemIdentificators();

			if (itemIdentificators.IsEmpty())
			{
				return;
			}

			// Above the configured count, printing needs confirmation.
			if (itemIdentificators.Length > ApplicationSettings.MaximumItemsToProcessWithoutConfirmation &&
				MessageBoxHelper.Ask(string.Format(this.GetCaption("MORE_ITEMS_PRINT"), itemIdentificators.Length), MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) != DialogResult.Yes)
			{
				return;
			}

			if (parentOutlookForm != null)
			{
				Hashtable hashtableParam = new Hashtable
				{
					{ "ItemIdentificators", itemIdentificators },
					{ "FolderName", this.TableName },
					{ "ItemStore", parentOutlookForm.ItemStore },
					{ "ParentOutlookForm", parentOutlookForm }
				};

				// A module can handle printing itself. Only a true result skips the default print.
				bool? specialPrintResult = ModuleManager.ExecuteFunctionality(TableName, "PrintItems", hashtableParam);
				if (specialPrintResult != null && specialPrintResult.Value)
				{
					return;
				}

				parentOutlookForm.FormManager.PrintRecords(parentOutlookForm, itemIdentificators);
			}
			else
			{
				Hashtable hashtableParam = new Hashtable
				{
					{ "ItemIdentificators", itemIdentificators },
					{ "ParentWindow", this.GetParentWindow() }
				};

				RemoteObjectCaller.ExecuteCommand(RemoteCommands.PrintItems, hashtableParam);
			}
		}

		#endregion print methods

		#region convertCalendarToWorkreport method

		/// <summary>
		/// Converts the selected calendars to workreports.
		/// </summary>
		protected void ConvertSelectedCalendarsToWorkreports()
		{
			Guid[] itemIdentifiers = this.GetSelectedItemIdentifiers();

			if (itemIdentifiers.IsEmpty())
			{
				return;
			}

			OutlookItem[] items = this.ItemStore.LoadItems(itemIdentifiers, "Calendar");
			new ConvertAppointmentHelper(this.ItemStore).ConvertAppointments("WorkReports", items);
		}

		#endregion convertCalendarToWorkreport method

		#region convertCalendarToJournal method

		/// <summary>
		/// Converts the selected calendars to journals.
		/// </summary>
		protected void ConvertSelectedCalendarsToJournals()
		{
			Guid[] itemIdentifiers = this.GetSelectedItemIdentifiers();

			if (itemIdentifiers.IsEmpty())
			{
				return;
			}

			OutlookItem[] items = this.ItemStore.LoadItems(itemIdentifiers, "Calendar");
			new ConvertAppointmentHelper(this.ItemStore).ConvertAppointments("Journal", items);
		}

		#endregion

		#region data methods

		/// <summary>
		/// Ensures that all selected rows are loaded
		/// </summary>
		protected void EnsureSelectedRowsAreLoaded()
		{
			if (!this.gridView.IsServerMode)
			{
				return;
			}

			// if PrefetchAllData returns true, that means the operation completed successfully
			// do not pass true in ignoreBlockDataLoading
			if (this.gridView.GetSelectedRows().Any(x => !this.gridView.IsRowLoaded(x))
				&& !this.gridView.DataController.PrefetchAllData(() => false))
			{
				throw new InvalidOperationException("PrefetchAllData operation aborted");
			}
		}

		/// <summary>
		/// Gets the outlook item under mouse cursor.
		/// </summary>
		protected BusinessObject GetFocusedOutlookItem()
		{
			// Negative handles are not data rows, so null is returned for them.
			return this.gridView.FocusedRowHandle < 0 ?
				null :
				this.LoadOutlookItem(this.GetDataRowItemGuid(this.gridView.FocusedRowHandle).Value, this.TableName);
		}

		/// <summary>
		/// Gets the selected row handles of the grid.
		/// </summary>
		/// <returns>Row handles.</returns>
		public int[] GetSelectedDataRowHandles()
		{
			int[] selectedHandles = this.gridView.GetSelectedRows();

			// Group and other non-data handles are dropped.
			if (selectedHandles == null || selectedHandles.Length == 0)
			{
				return new int[0];
			}

			List<int> rowHandles = new List<int>(selectedHandles.Length);

			foreach (int rowHandle in selectedHandles)
			{
				if (this.gridView.IsDataRow(rowHandle))
				{
					rowHandles.Add(rowHandle);
				}
			}

			return rowHandles.ToArray();
		}

		/// <summary>
		/// Gets the item id of specified row.
		/// </summary>
		/// <param name="rowHandle">Handle of the row.</param>
		/// <returns>Item guid.</returns>
		public Guid? GetDataRowItemGuid(int rowHandle)
		{
			return this.gridView.GetRowItemGuid(rowHandle);
		}

		#endregion data methods

		#region visualization methods
		/// <summary>
		/// Sets the navigator properties.
		/// </summary>
		private void SetNavigatorProperties()
		{
			this.dataGrid.UseEmbeddedNavigator = this.ShowNavigator;
		}

		/// <summary>
		/// Sets the column filter based on the information provided.
		/// </summary>
		/// <param name="columnName">Name of the column.</param>
		/// <param name="columnFilterInfo">The column filter info.</param>
		/// <param name="clearCurrentFilterString">if set to <c>true</c> [clear current filter string].</param>
		public virtual void SetColumnFilter(string columnName, ColumnFilterInfo columnFilterInfo, bool clearCurrentFilterString)
		{
			this.gridView.SetColumnFilter(columnName, columnFilterInfo, clearCurrentFilterString);
		}
		#endregion visualization methods

		#region helper methods
		/// <summary>
		/// Gets the joined translated table names.
		/// </summary>
		/// <param name="names">The array of names.</param>
		/// <returns>String.</returns>
		private string GetJoinedTranslatedTableNames(IEnumerable<string> names)
		{
			string result = null;

			foreach (string name in names)
			{
				string translatedName = ModuleManager.GetModuleResourceString(name, "FOLDER_OUTLOOK_CAPTION");

				if (string.IsNullOrEmpty(result))
				{
					result = translatedName;
				}
				else
				{
					result = result + ", " + translatedName;
				}
			}

			return result;
		}

		/// <summary>
		/// Check, if export to excel is available
		/// </summary>
		/// <returns>True if export to excel is enabled, otherwise false.</returns>
		public virtual bool CanExportAllRows()
		{
			if (this.CheckPermissions && !ControlPermissions.IsExportEnabled(this.TableDefinition.TableName, this.gridView.DataRowCount))
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Check if user can export selected rows
		/// </summary>
		/// <returns><c>true</c> if check permissions is false or export rights allow exporting the selected amount; otherwise <c>false</c>.</returns>
		public bool CanExportSelectedRows()
		{
			if (this.CheckPermissions && !ControlPermissions.IsExportEnabled(this.TableDefinition.TableName, this.GetSelectedItemIdentifiers().Count()))
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Check, if selected records can be duplicated.
		/// </summary>
		/// <returns><c>true</c> if record can be duplicated; otherwise <c>false</c>.</returns>
		protected virtual bool CanDuplicateSelectedRecords()
		{
			if (this.TableName == "Carts")
			{
				return this.CanCreateCartsAndGoodsInCartsItems();
			}

			return this.IsNewItemAllowed;
		}

		/// <summary>
		/// Whether optional mandatory relation can be removed or not.
		/// </summary>
		/// <returns>True if the optional mandatory relation can be removed, otherwise false.</returns>
		protected bool CanRemoveOptionalRelation()
		{
			return MessageBoxHelper.Ask(this.GetResourceString("OptionalMandatoryRelationBeingRemoved"), MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes;
		}
		#endregion helper methods

		#region grid view events
		/// <summary>
		/// Handles the PopupMenuShowing event of the gridView control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="PopupMenuShowingEventArgs"/> instance containing the event data.</param>
		private void gridView_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
		{
			// No context menu is shown for the new item row.
			if (this.gridView.IsNewItemRow(e.HitInfo.RowHandle))
			{
				e.Allow = false;
			}
		}

		/// <summary>
		/// Handles the DoubleClick event of the gridView control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void gridView_DoubleClick(object sender, System.EventArgs e)
		{
			// The row is taken from the cursor position, not the focused row, so the clicked row
			// is opened.
			int rowHandle = this.dataGrid.GetClickedRow(this.gridView, this.PointToClient(Cursor.Position));
			if (this.gridView.IsDataRow(rowHandle))
			{
				ItemIdentificator rowItemIdentificator = this.gridView.GetRowItemIdentificator(rowHandle);
				if (rowItemIdentificator == null)
				{
					return;
				}

				EventHandler<GridRowDoubleClickEventArgs> gridRowDoubleClickHandler = this.GridRowDoubleClick;
				if (gridRowDoubleClickHandler != null)
				{
					GridRowDoubleClickEventArgs gridRowDoubleClickEventArgs = new GridRowDoubleClickEventArgs(false, rowItemIdentificator);
					gridRowDoubleClickHandler(this, gridRowDoubleClickEventArgs);
					// A handler that sets Handled replaces the default open.
					if (gridRowDoubleClickEventArgs.Handled)
					{
						return;
					}
				}

				this.OnGridViewRowDoubleClick(rowItemIdentificator);
			}
			else if (this.gridView.IsFilterRow(rowHandle) && this.IsNewItemAllowed)
			{
				this.OnGridViewFilterRowDoubleClick();
			}
		}

		/// <summary>
		/// Handles the MouseDown event of the gridView control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="MouseEventArgs"/> instance containing the event data.</param>
		private void gridView_MouseDown(object sender, MouseEventArgs e)
		{
			GridHitInfo curHitInfo = this.gridView.CalcHitInfo(e.X, e.Y);

			if (this.gridView.IsNewItemRow(curHitInfo.RowHandle) && this.IsNewItemAllowed)
			{
				this.OnGridViewNewItemRowMouseDown();
			}

			// Only a plain left click inside a data row can start a drag.
			if (!(Control.ModifierKeys == Keys.None && e.Button == System.Windows.Forms.MouseButtons.Left && curHitInfo.InDataRow))
			{
				return;
			}

			this.downHitInfo = curHitInfo;
		}

		/// <summary>
		/// Handles the MouseMove event of the gridView control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="MouseEventArgs"/> instance containing the event data.</param>
		private void gridView_MouseMove(object sender, MouseEventArgs e)
		{
			if (!(e.Button == MouseButtons.Left && this.downHitInfo != null))
			{
				return;
			}

			Size dragSize = SystemInformation.DragSize;
			// The rectangle is centred on the mouse-down point. With a 4 by 4 drag size, moving
			// more than 2 pixels in any direction starts the drag.
			Rectangle dragRectangle = new Rectangle(new Point(this.downHitInfo.HitPoint.X - (dragSize.Width / 2), this.downHitInfo.HitPoint.Y - (dragSize.Height / 2)), dragSize);
			if (!dragRectangle.Contains(new Point(e.X, e.Y)))
			{
				this.OnBeforeDoDragDrop();
				// Cleared so a single press starts at most one drag.
				this.downHitInfo = null;
			}
		}

		/// <summary>
		/// Called when the data grids its view DoDragDrop method.
		/// </summary>
		protected virtual void OnBeforeDoDragDrop()
		{
			if (!this.IsSingleTypeDataGrid)
			{
				return;
			}

			if (this.TableName != "Documents")
			{
				return;
			}

			// Dragging documents out counts as export and follows the same limit.
			if (!this.CanExportSelectedRows())
			{
				return;
			}

			DataRow[] dataRows = this.GetSelectedDataRows();

			if (dataRows.IsEmpty())
			{
				return;
			}

			IEnumerable<string> filePaths = dataRows.Select(x => AttachmentUtility.GetDocumentLocalPath(x.GetGuid("ItemID").Value, x.GetString("FileAs")));

			// The drag starts only if every local file exists, so no partial list is offered.
			if (filePaths.Any(x => !File.Exists(x)))
			{
				return;
			}

			// The files are offered as a copy only, so the local document store keeps them.
			this.dataGrid.DoDragDrop(new DataObject(DataFormats.FileDrop, filePaths.ToArray()), DragDropEffects.Copy);
		}

		/// <summary>
		/// Handles the InitNewRow event of the gridView control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="InitNewRowEventArgs"/> instance containing the event data.</param>
		private void gridView_InitNewRow(object sender, InitNewRowEventArgs e)
		{            
			try
			{
		        DataRow row = this.gridView.GetDataRow(e.RowHandle);
		        // The ID is set explicitly so OutlookItem does not have to create it on first
		        // access, which would be slower.
		        row["ItemID"] = OutlookItem.CreateNewGuid(); //explicit item guid has to be created otherwise OutlookItem would create it at first read/write access (which slows down performance)
		        // The new _ID is the current maximum plus one. On an empty table Compute yields
		        // DBNull, which becomes 0, so the first row gets 1. With IDs 5 and 9 present, the
		        // new row gets 10.
		        row["_ID"] = DBNullHelper.Get<long?>(row.Table.Compute("MAX(_ID)", null)).GetValueOrDefault() + 1; //explicit item _ID has to be created otherwise OutlookItem would create it at first read/write access (which slows down performance)
                // The current user becomes the owner of every row added through the new item row.
                row["OwnerGUID"] = jalsaRen.Core.Data.PermissionsManager.Create(this.ItemStore).UserGuid;

		        this.OnInitNewRow(row);
			}
			catch (Exception ex)
			{
				Logger.LogError("Unable to initialize new row", ex);
				throw;
			}
		}

		/// <summary>
		/// Called when initialize new row.
		/// </summary>
		/// <param name="row">New row.</param>
		protected virtual void OnInitNewRow(DataRow row)
		{
		}

		/// <summary>
		/// Handles the EndGrouping event of the gridView control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void gridView_EndGrouping(object sender, System.EventArgs e)
		{
			// No reload is started while the control is being torn down.
			if (this.Disposing)
			{
				return;
			}

			if (this.gridView.OptionsView.ShowGroupPanel)
			{
				// With the group panel shown, the view is scrolled back to the left edge.
				this.gridView.LeftCoord = 0;
			}

			if (!this.gridView.ChangeColumnNamesBasedOnGrouping(this.TableView))
			{
				return;
			}

			// The grid is marked unloaded so LoadDataInternal shows the loading panel again.
			this.dataGrid.IsDataLoaded = false;

			// The reload is posted to the message loop so it runs after the grouping operation has
			// completed, not inside its event.
			this.BeginInvoke(new MethodInvoker(() => this.LoadDataInternal(false, this.IsServerModeSupported)));
		}

		/// <summary>
		/// Handles the KeyDown event of the gridView control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.Windows.Forms.KeyEventArgs"/> instance containing the event data.</param>
		private void gridView_KeyDown(object sender, KeyEventArgs e)
		{
			// Key Down Event handling can be done in sub-grids
			if (e.KeyCode == Keys.C && e.Modifiers == Keys.Control)
			{
				// Ctrl+C is blocked when the selection exceeds the user's export rights.
				if (!this.CanExportSelectedRows())
				{
					e.SuppressKeyPress = true;
					return;
				}
			}

			// Ctrl+Shift+C copies links, one line per selected item, instead of cell text.
			if (e.KeyCode == Keys.C && e.Modifiers == (Keys.Control | Keys.Shift))
			{
				e.SuppressKeyPress = true;
				this.CreateLinksOfSelectedItemsInClipboard();
				return;
			}

			// Enter while not editing opens the focused item. While editing it goes to the editor.
			if (e.KeyCode == Keys.Return && !this.gridView.IsEditing)
			{
				// Enter opens the currently focused item
				int curRowHandle = this.gridView.FocusedRowHandle;
				ItemIdentificator itemIdentificator = this.gridView.GetRowItemIdentificator(curRowHandle);
				if (itemIdentificator == null)
				{
					return;
				}

				this.OpenItem(itemIdentificator, false, false);
			}
			else
			{
				this.OnGridViewKeyDown(e);
			}
		}

		private void CreateLinksOfSelectedItemsInClipboard()
		{
			IDataItem[] dataItems = this.GetSelectedDataItems();

			if (dataItems.IsEmpty())
			{
				return;
			}

			StringBuilder builder = new StringBuilder();

			foreach (IDataItem dataItem in dataItems)
			{
				builder.AppendLine(new LinkBuilder(this.ItemStore).GetLink(dataItem));
			}

			Clipboard.SetText(builder.ToString());
		}

		/// <summary>
		/// Handles the ColumnShownOrHidden event of the gridView control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="args">The <see cref="ColumnActionEventArgs"/> instance containing the event data.</param>
		private void gridView_ColumnShownOrHidden(object sender, ColumnActionEventArgs args)
		{
			if (args.Action != ColumnAction.Shown)
			{
				return;
			}

			string fieldName = args.Column.FieldName;
			// The grid is refilled only when the shown column was not loaded before.
			if (!this.TableView.AddVisibleColumn(fieldName))
			{
				return;
			}

			if (this.dataGrid == null || !this.dataGrid.AutoRefresh)
			{
				return;
			}

			this.dataGrid.FillGrid(true, !this.gridView.IsServerMode);
		}

		/// <summary>
		/// Handles the hyperlink column click event of the view
		/// </summary>
		/// <param name="sender">Event sender.</param>
		/// <param name="e">Event args.</param>
		private void gridView_HyperlinkColumnClick(object sender, HyperlinkColumnEventArgs e)
		{
			Guid? itemGuid = this.gridView.GetFocusedItemGuid();
			HyperlinkItemColumnEventArgs args = new HyperlinkItemColumnEventArgs(e.ColumnDefinition, itemGuid, e.Link);

			this.GridViewHyperlinkColumnClickInternal(args);

			e.Handled = args.Handled;
		}

		/// <summary>
		/// Handles the RowCountChanged event of the gridView control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void gridView_RowCountChanged(object sender, System.EventArgs e)
		{
			this.RowsCountChangedInternal();
		}

		/// <summary>
		/// Handles the PrintMenuItemClick event of the gridView control.
		/// </summary>
		/// <param name="type">Report type.</param>
		/// <param name="view">The grid view.</param>
		private void gridView_PrintMenuItemClick(string type, jalsaRenGridView view)
		{
			this.PrintMenuItemClick(type);
		}

		/// <summary>
		/// Handles the InvalidValueException event of the gridView control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="DevExpress.XtraEditors.Controls.InvalidValueExceptionEventArgs"/> instance containing the event data.</param>
		private void gridView_InvalidValueException(object sender, InvalidValueExceptionEventArgs e)
		{
			this.OnInvalidValueException(sender, e);
		}

		/// <summary>
		/// Handles the ValidateEditor event of the gridView control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventArgs"/> instance containing the event data.</param>
		private void gridView_ValidatingEditor(object sender, BaseContainerValidateEditorEventArgs e)
		{
			this.OnValidatingEditor(sender, e);
		}

		/// <summary>
		/// Occurs when the gridView its ValidateRow event fires.
		/// </summary>
		/// <param name="sender">The grid view.</param>
		/// <param name="e">The event args.</param>
		private void gridView_ValidateRow(object sender, ValidateRowEventArgs e)
		{
			this.OnValidateRow(sender, e);
		}

		/// <summary>
		/// Occurs when the gridView its InvalidRowException event fires.
		/// </summary>
		/// <param name="sender">The grid view.</param>
		/// <param name="e">The event args.</param>
		private void gridView_InvalidRowException(object sender, InvalidRowExceptionEventArgs e)
		{
			this.OnInvalidRowException(sender, e);
		}

		/// <summary>
		/// Handles the ShowingEditor event of the gridView control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.ComponentModel.CancelEventArgs"/> instance containing the event data.</param>
		private void gridView_ShowingEditor(object sender, CancelEventArgs e)
		{
			this.OnShowingEditor(sender, e);
		}

		/// <summary>
		/// Handles the on shown editor event of the grid.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void gridView_ShownEditor(object sender, System.EventArgs e)
		{
			this.OnShownEditor(sender, e);
		}

		/// <summary>
		/// Handles the OnHiddenEditor event of the gridView control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void gridView_HiddenEditor(object sender, System.EventArgs e)
		{
			this.OnHiddenEditor(sender, e);
		}

		/// <summary>
		/// Handles the CalcRowHeight event of the gridView control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="DevExpress.XtraGrid.Views.Grid.RowHeightEventArgs"/> instance containing the event data.</param>
		private void gridView_CalcRowHeight(object sender, RowHeightEventArgs e)
		{
			// Negative handles (group, filter and new item rows) keep their default height.
			if (e.RowHandle < 0)
			{
				return;
			}

			if (!this.isPreviewSupported)
			{
				return;
			}

			int curMaxHeight = this.GetPreviewMaxHeight();

			// The preview height is only a cap: shorter rows keep their height, taller ones are
			// cut to the maximum.
			if (curMaxHeight > e.RowHeight)
			{
				return;
			}

			e.RowHeight = curMaxHeight;
		}

		/// <summary>
		/// Occurs when <see cref="jalsaRenGridView"/>'s VisualStyleChanged event fires.
		/// </summary>
		/// <param name="sender">Event sender - always non-null instance of <see cref="jalsaRenGridView"/>.</param>
		/// <param name="e">Event arguments.</param>
		private void OnGridViewVisualStyleChanged(object sender, System.EventArgs e)
		{
			if (this.IsDisposed || this.dataGrid?.AutoRefresh != true)
			{
				return;
			}

			this.dataGrid.FillGrid(true, !this.gridView.IsServerMode);
		}
		#endregion grid view events

		#region cell editor events/methods
		/// <summary>
		/// Handles the EditValueChanging event of the ColumnEdit control and sends it to the inheriters
		/// by overriding.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="DevExpress.XtraEditors.Controls.ChangingEventArgs"/> instance containing the event data.</param>
		private void ColumnEdit_EditValueChanging(object sender, ChangingEventArgs e)
		{
			// Changes outside data rows are not forwarded.
			if (this.gridView.FocusedRowHandle < 0)
			{
				return;
			}

			BusinessObject curSavedItem = this.GetFocusedOutlookItem();
			string curFieldName = this.gridView.FocusedColumn.FieldName;

			this.OnColumnEditValueChanging(curSavedItem, curFieldName, e);
		}

		/// <summary>
		/// Called when column edit value changing.
		/// </summary>
		/// <param name="item">Item.</param>
		/// <param name="columnName">Column name.</param>
		/// <param name="e">Event arguments.</param>
		protected virtual void OnColumnEditValueChanging(BusinessObject item, string columnName, ChangingEventArgs e)
		{
			if (this.gridView.SelectedRowsCount <= 1)
			{
				return;
			}

			// Typing into unique fields is cancelled while more than one row is selected.
			if (this.GetFocusedOutlookItem().GetFieldMandatoryType(this.gridView.FocusedColumn.FieldName) == ColumnMandatoryType.Unique)
			{
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Check mandatory column rules.
		/// </summary>
		/// <param name="fieldName">Grid column.</param>
		/// <param name="value">Field value.</param>
		/// <param name="item">The item to be checked.</param>
		/// <param name="errorText">Error text.</param>
		/// <returns>True if item passes all mandatory check, otherwise false.</returns>
		private bool CheckMandatoryRules(string fieldName, object value, BusinessObject item, out string errorText)
		{
			errorText = null;

			ColumnMandatoryType mandatoryType = item.GetFieldMandatoryType(fieldName);
			if (mandatoryType == ColumnMandatoryType.None)
			{
				return true;
			}

			// For optional mandatory fields the user decides whether an empty value is allowed.
			// Mandatory and unique fields reject it outright.
			if (value.IsNullOrEmptyOrDefault())
			{
				switch (mandatoryType)
				{
					case ColumnMandatoryType.Optional:
						if (MessageBoxHelper.Ask(this.GetResourceString("QuestionOptionalMandatoryFieldIsEmpty"), MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.No)
						{
							return false;
						}

						return true;
					case ColumnMandatoryType.Mandatory:
					case ColumnMandatoryType.Unique:
						errorText = this.GetResourceString("MandatoryFieldIsEmpty");
						return false;
					default:
						throw new InvalidOperationException(string.Format("{0} is unknown mandatory type", mandatoryType));
				}
			}

			// Uniqueness is checked against the store only for non-empty values.
			if (mandatoryType == ColumnMandatoryType.Unique && !MandatoryRuleValidationHelper.CheckIfValueIsUnique(this.ItemStore, item, fieldName, value))
			{
				errorText = this.GetResourceString("MandatoryUniqueFieldValueIsNotUnique");
				return false;
			}

			return true;
		}

		/// <summary>
		/// Handles the EditValueChanged event of the ColumnEdit control and sends it to the inheriters
		/// by overriding.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void ColumnEdit_EditValueChanged(object sender, System.EventArgs e)
		{
			this.OnColumnEditValueChanged();
		}

		/// <summary>
		/// Updates the cell editor filter, if one is defined for the current cell editor.
		/// </summary>
		/// <param name="gridLookUpEdit">Grid look up edit which requires filter update.</param>
		private void UpdateLookupCellEditorFilter(GridLookUpEdit gridLookUpEdit)
		{
			if (this.gridView.IsFilterRow(this.gridView.FocusedRowHandle))
			{
				return;
			}

			string fieldName = this.gridView.FocusedColumn.FieldName;
			string filter = string.Empty;
			bool isFilterEmpty = false;

			// Workflow state filtering applies only to real data rows.
			if (this.gridView.FocusedRowHandle >= 0)
			{
				if (this.GetFocusedOutlookItem() is WorkflowBusinessObject workflowBusinessObject)
				{
					if (fieldName == workflowBusinessObject.WorkflowStateFieldName)
					{
						filter = this.GetStateFilter(workflowBusinessObject, out isFilterEmpty);
					}
				}
			}

			TableColumn tableColumn = this.TableView.GetColumn(fieldName);
			// The enum filter applies only when no workflow filter was built and the column is an
			// enum without a workflow parent.
			if (string.IsNullOrEmpty(filter) && !string.IsNullOrEmpty(tableColumn.EnumType) && string.IsNullOrEmpty(tableColumn.WorkflowParentType))
			{
				filter = this.GetVisibleEnumValuesFilter(tableColumn.EnumType, gridLookUpEdit.EditValue, out isFilterEmpty);
			}

			EditorButton editorButton = gridLookUpEdit.Properties.Buttons.SingleOrDefault(x => x.Kind == ButtonPredefines.Combo);
			if (editorButton != null)
			{
				// The drop-down button is disabled when the filter can match nothing.
				editorButton.Enabled = !isFilterEmpty;
			}

			DataView dataView = gridLookUpEdit.Properties.DataSource as DataView;
			if (dataView == null)
			{
				Logger.LogWarning("DataSource of grid lookup editor should be of DataView type");
				return;
			}

			// A new view over the same table is created so the filter does not change a view that
			// other editors may share.
			dataView = new DataView(dataView.Table)
			{
				RowFilter = filter
			};

			gridLookUpEdit.Properties.DataSource = dataView;
		}

		/// <summary>
		/// Gets the state filter for workflow control filtering.
		/// </summary>
		/// <param name="workflowBusinessObject">Current workflow business object.</param>
		/// <param name="isEmpty">True if filter returns no values, false otherwise.</param>
		/// <returns>Filter statement to filter a list to contain only workflow states the user has access to.</returns>
		private string GetStateFilter(WorkflowBusinessObject workflowBusinessObject, out bool isEmpty)
		{
			Guid[] stateGuids = workflowBusinessObject.GetAvailableWorkflowStatusesIdentifiers();

			if (stateGuids.IsEmpty())
			{
				isEmpty = true;
				// An empty state list gives a filter that matches no rows, since every row has an
				// ItemID.
				return "[ItemID] IS NULL";
			}

			isEmpty = false;

			DataViewRowFilterContainsConditionBuilder filterBuilder = new DataViewRowFilterContainsConditionBuilder("ItemID");

			foreach (Guid stateGuid in stateGuids)
			{
				filterBuilder.AppendGuidValue(stateGuid);
			}

			return filterBuilder.ToString();
		}

		/// <summary>
		/// Gets the filter for visible only enumerations for a specified type. It always adds a filter for an enumaration
		/// item identified by <paramref name="includeItemGuid"/> even if it is not visible.
		/// </summary>
		/// <param name="enumType">Enumeration type to restrict with filter.</param>
		/// <param name="includeItemGuid">Item guid to always include in a filter string.</param>
		/// <param name="isEmpty">True if filter returns no values, false otherwise.</param>
		/// <returns>A filter string to restrict rows for enum type to show visible enumerations and a passed include item to always show.</returns>
		private string GetVisibleEnumValuesFilter(string enumType, object includeItemGuid, out bool isEmpty)
		{
			// first we need to load all enumerations for a selected enum type - we don't need to include those which are not visible
			EnumValueItem[] enumerations = new EnumerationsManager(this.ItemStore).LoadEnumeration(enumType);

			if (enumerations.IsEmpty())
			{
				isEmpty = true;
				// A null filter means RowFilter shows every row.
				return null;
			}

			isEmpty = false;
			DataViewRowFilterContainsConditionBuilder builder = new DataViewRowFilterContainsConditionBuilder("ItemID");

			foreach (EnumValueItem item in enumerations)
			{
				// The current value is kept even when hidden so the cell can still display it.
				if (item.Visible || Equals(item.ItemGuid, includeItemGuid))
				{
					builder.AppendGuidValue(item.ItemGuid);
				}
			}

			return builder.ToString();
		}

		/// <summary>
		/// Called when showing editor.
		/// </summary>
		/// <param name="sender">The event source.</param>
		/// <param name="e">Event arguments.</param>
		protected virtual void OnShowingEditor(object sender, CancelEventArgs e)
		{
			if (this.gridView.FocusedRowHandle < 0)
			{
				return;
			}

			BusinessObject curSavedItem = this.GetFocusedOutlookItem();
			string curFieldName = this.gridView.FocusedColumn.FieldName;

			// Every column shown in the grid is expected to exist on the business object.
			// Otherwise this throws.
			if (!curSavedItem.ContainsField(curFieldName))
			{
				throw new NotImplementedException();
			}

			if (curSavedItem.IsFieldReadOnly(curFieldName))
			{
				e.Cancel = true;
				return;
			}

			// With several rows selected, editing of unique fields is blocked and other fields are
			// left open.
			if (this.keepSelectionOnEditHelper.SelectedRowsCount > 1)
			{
				e.Cancel = curSavedItem.GetFieldMandatoryType(curFieldName) == ColumnMandatoryType.Unique;
				return;
			}
		}

		/// <summary>
		/// Called when a cell editor is shown. 
		/// </summary>
		/// <param name="sender">The event source.</param>
		/// <param name="e">Event arguments.</param>
		protected void OnShownEditor(object sender, System.EventArgs e)
		{
			BaseEdit edit = ((GridView)sender).ActiveEditor;
			this.UpdateCellEditorButtons(edit.Properties, true);

			GridLookUpEdit gridLookUpEdit = edit as GridLookUpEdit;
			if (gridLookUpEdit != null)
			{
				this.UpdateLookupCellEditorFilter(gridLookUpEdit);
			}
		}

		/// <summary>
		/// Called when a cell editor is hidden. 
		/// </summary>
		/// <param name="sender">The event source.</param>
		/// <param name="e">Event arguments.</param>
		protected virtual void OnHiddenEditor(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Called when validate row event is raised.
		/// </summary>
		/// <param name="sender">The event source.</param>
		/// <param name="e">Event arguments.</param>
		protected virtual void OnInvalidRowException(object sender, InvalidRowExceptionEventArgs e)
		{
		}

		/// <summary>
		/// Called when validate row event is raised.
		/// </summary>
		/// <param name="sender">The event source.</param>
		/// <param name="e">Event arguments.</param>
		protected virtual void OnValidateRow(object sender, ValidateRowEventArgs e)
		{
		}

		/// <summary>
		/// Called when cell editor validating.
		/// <para/>
		/// Note: event raised only when new row is not edited.
		/// </summary>
		/// <param name="sender">The event source.</param>
		/// <param name="e">Event arguments.</param>
		protected virtual void OnValidatingEditor(object sender, BaseContainerValidateEditorEventArgs e)
		{
			// Filter row input is not a field value and is not validated.
			if (this.gridView.IsFilterRow(this.gridView.FocusedRowHandle))
			{
				return;
			}

			BusinessObject curSavedItem = this.GetFocusedOutlookItem();
			string curFieldName = this.gridView.FocusedColumn.FieldName;

			string errorText;
			// Mandatory rules are checked first so an empty value gets the specific mandatory
			// message.
			if (!this.CheckMandatoryRules(curFieldName, e.Value, curSavedItem, out errorText))
			{
				e.Valid = false;
				e.ErrorText = errorText;
				return;
			}

			if (!curSavedItem.Validate(curFieldName, e.Value, false))
			{
				e.Valid = false;
				e.ErrorText = ResourceManager.GetResourceString("INVALID_VALUE");
				return;
			}

			try
			{
				// Setting the value changes the cached object, which is then validated as a whole.
				if (!curSavedItem.TrySetFieldValue(curFieldName, null, e.Value) || !curSavedItem.Validate(true))
				{
					e.Valid = false;
					e.ErrorText = ResourceManager.GetResourceString("INVALID_VALUE");
				}
			}
			catch (WorkflowDefinitionException ex)
			{
				Logger.LogError("Workflow actions definition is corrupted.", ex);
				e.Valid = false;
				e.ErrorText = ResourceManager.GetResourceString("WorkflowActionCouldNotBeValidated") + " " + StaticCachedResourceStringManager.GetSharedResourceString("MoreInformationInApplicationLog");
			}
		}

		/// <summary>
		/// Called when invalid value exception occured.
		/// </summary>
		/// <param name="sender">The event source.</param>
		/// <param name="e">Event arguments.</param>
		protected virtual void OnInvalidValueException(object sender, InvalidValueExceptionEventArgs e)
		{
		}

		/// <summary>
		/// Called when grid view key down.
		/// </summary>
		/// <param name="e">Event arguments.</param>
		protected virtual void OnGridViewKeyDown(KeyEventArgs e)
		{
		}

		/// <summary>
		/// Called when grid view row double clicked.
		/// </summary>
		/// <param name="itemIdentificator">Outlook item identificator.</param>
		protected virtual void OnGridViewRowDoubleClick(ItemIdentificator itemIdentificator)
		{
			this.OpenItem(itemIdentificator, Control.ModifierKeys == Keys.Alt, false);
		}

		/// <summary>
		/// Called when grid view filter row double clicked.
		/// </summary>
		protected virtual void OnGridViewFilterRowDoubleClick()
		{
		}

		/// <summary>
		/// Called when grid view mouse down in new row.
		/// </summary>
		protected virtual void OnGridViewNewItemRowMouseDown()
		{
		}

		/// <summary>
		/// Called when column edit value changed.
		/// </summary>
		protected virtual void OnColumnEditValueChanged()
		{
		}

		/// <summary>
		/// Called when a hyper link column has been clicked.
		/// </summary>
		/// <param name="e">Hyper link event arguments.</param>
		protected virtual void GridViewHyperlinkColumnClickInternal(HyperlinkItemColumnEventArgs e)
		{
			// A relation column opens the related item when one exists.
			if (e.ColumnDefinition.Type == ColumnType.Relation)
			{
				ItemIdentificator relatedItem = this.GetRelationLinkRelatedItem(e);

				if (relatedItem == null)
				{
					return;
				}

				this.OpenItem(relatedItem, true, false);
				e.Handled = true;
				return;
			}

			switch (e.ColumnDefinition.LinkType)
			{
				// Spaces are removed from the number before the scheme prefix is added.
				case LinkTypes.ClickToCall:
					string clickToCallSchemeString = new GlobalSettingsManager(this.ItemStore).ClickToCallSchemeString;
					HyperlinkHelper.Open(e.ColumnDefinition.LinkType, clickToCallSchemeString + e.Link.RemoveWhiteSpaces());
					e.Handled = true;
					break;
				case LinkTypes.Custom:
					throw new NotImplementedException("Only relation grids supports custom processing of hyper links");
				default:
					HyperlinkHelper.Open(e.ColumnDefinition.LinkType, e.Link);
					break;
			}
		}

		/// <summary>
		/// Called when cell menu has been created and it requires InCell items to be created,
		/// both Category and Custom type.
		/// </summary>
		/// <param name="sender">The event source.</param>
		/// <param name="e">Event arguments.</param>
		protected virtual void CreateInCellMenuInternal(object sender, ViewMenuEventArgs e)
		{
		}

		/// <summary>
		/// Called when cell menu has been created and it requires OutCell items to be created,
		/// both Category and Custom type.
		/// </summary>
		/// <param name="sender">The event source.</param>
		/// <param name="e">Event arguments.</param>
		protected virtual void CreateOutCellMenuInternal(object sender, ViewMenuEventArgs e)
		{
		}

		/// <summary>
		/// Set menu item state internal.
		/// </summary>
		/// <param name="sender">The event source.</param>
		/// <param name="args">Menu item event args.</param>
		protected virtual void SetMenuItemStateInternal(object sender, MenuItemEventArgs args)
		{
			DXMenuItem menuItem = args.MenuItem;

			this.SetMenuItemsVisibility(menuItem);
			if (!menuItem.Visible)
			{
				return;
			}

			string menuItemIdentifier = (string)menuItem.Tag;
			switch (menuItemIdentifier)
			{
				case "MENU_ITEM_ADD_NEW_RELATION":
				case "MENU_ITEM_ADD_EXISTING_RELATION":
					if (menuItem is DXSubMenuItem relationMenuItem)
					{
						this.RefreshLinkWithMenuItems(relationMenuItem);
					}

					break;
				case "MENU_ITEM_CATEGORIES":
					menuItem.Enabled = new LinkWithItemHelper(this.GetFocusedOutlookItem(), this.ItemStore).CanAddRelationsWith("Groups", false);
					break;
				case "MENU_ITEM_ACTIVE":
					this.UpdateActivateMenuItemState(menuItem as DXMenuCheckItem);
					break;
				case "MENU_ITEM_EXPORT":
					menuItem.Enabled = this.CanExportAllRows();
					break;
				case "MENU_ITEM_EXPORT_TO_WORD":
					menuItem.Enabled = menuItem.Visible && this.CanExportSelectedRows();
					break;
				case "MENU_ITEM_SENDMAIL":
					menuItem.Enabled = this.SelectedRowsCount > 0 && !string.IsNullOrEmpty(this.GetEmailAddresses(this.GetSelectedItemIdentificators()));
					break;
				case "MENU_ITEM_EMAIL_REPLY":
					menuItem.Enabled = this.gridView.SelectedRowsCount == 1;
					break;
				case "MENU_ITEM_EMAIL_REPLY_TO_ALL":
					menuItem.Enabled = this.gridView.SelectedRowsCount == 1;
					break;
				case "MENU_ITEM_EMAIL_FORWARD":
					menuItem.Enabled = this.gridView.SelectedRowsCount >= 1;
					break;
				case "MENU_ITEM_PRINT":
					menuItem.Enabled = this.TableView.ContextMenu.Print && this.CanExportSelectedRows();
					break;
				case "MENU_ITEM_BULKPRINT":
					menuItem.Enabled = this.CanExportAllRows();
					break;
				case "MENU_ITEM_DUPLICATE_RECORD":
					menuItem.Enabled = this.CanDuplicateSelectedRecords();
					break;
				case "MENU_ITEM_COPY_AND_MERGE_RECORDS":
					menuItem.Enabled = this.gridView.SelectedRowsCount > 1 && this.CanCreateCartsAndGoodsInCartsItems();
					break;
				case "MENU_ITEM_SHOW_EMAIL_CAMPAIGN_STATISTICS":
					menuItem.Enabled = this.IsShowEmailCampaignStatisticsMenuItemEnabled();
					break;
			}
		}

		/// <summary>
		/// Refreshes the menu items available for linking with specified item.
		/// </summary>
		/// <param name="menuItem">Menu item</param>
		private void RefreshLinkWithMenuItems(DXSubMenuItem menuItem)
		{
			//this menu item should be visible only when there is exactly one selected row
			menuItem.Visible = this.SelectedRowsCount == 1;

			if (!menuItem.Visible)
			{
				return;
			}

			if (!this.IsSingleTypeDataGrid)
			{
				// Mixed grids rebuild the sub items when the focused folder differs from the one
				// used to build them.
				bool isAddNewRelationType = Equals(menuItem.Tag, "MENU_ITEM_ADD_NEW_RELATION");
				string currentTableName = this.TableName;
				string actualTableName = isAddNewRelationType ?
					this.linkWithNewSubMenuItemsParentItemFolderName :
					this.linkWithExistingSubMenuItemsParentItemFolderName;

				if (actualTableName != currentTableName)
				{
					menuItem.Items.Clear();
					this.CreateLinkWithSubMenuItems(menuItem, currentTableName, isAddNewRelationType);
				}
			}

			if (!menuItem.Items.IsEmpty())
			{
				LinkWithItemHelper linkWithItemHelper = new LinkWithItemHelper(this.GetFocusedOutlookItem(), this.ItemStore);
				foreach (DXMenuItem item in menuItem.Items)
				{
					RelationItemButtonTag tag = (RelationItemButtonTag)item.Tag;
					item.Enabled = linkWithItemHelper.CanAddRelationsWith(tag.RelationItemInfo, tag.IsAddNewRelationType);
				}
			}

			//overall enabled menu item check
			menuItem.Enabled = menuItem.Items.Any(x => x.Enabled);
		}

		/// <summary>
		/// Sets the menu items visibility.
		/// </summary>
		/// <param name="menuItem">Menu item.</param>
		private void SetMenuItemsVisibility(DXMenuItem menuItem)
		{
			if (menuItem is InvisibleMenuItem)
			{
				menuItem.Visible = false;
				return;
			}

			// A null answer keeps the item's current visibility.
			menuItem.Visible = this.IsMenuItemVisible((string)menuItem.Tag) ?? menuItem.Visible;
		}

		/// <summary>
		/// Determines whether specific menu item is visible.
		/// </summary>
		/// <param name="menuItemIdentificator">The menu item identificator.</param>
		/// <returns>True, false or null (if processed outside).</returns>
		protected virtual bool? IsMenuItemVisible(string menuItemIdentificator)
		{
			switch (menuItemIdentificator)
			{
				case "MENU_ITEM_ADD_NEW_RELATION":
				case "MENU_ITEM_ADD_EXISTING_RELATION":
					if (this.IsSingleTypeDataGrid)
					{
						return ModuleManager.GetRelationItemsDefinition(this.TableName) != null;
					}

					if (this.SelectedRowsCount == 0)
					{
						// Mixed grids hide the item with no selection, and also when any selected
						// folder has no relation definition.
						return false;
					}

					return !this.GetSelectedItemIdentificators()
						.Select(x => x.FolderName)
						.Distinct()
						.Any(folderName => ModuleManager.GetRelationItemsDefinition(folderName) == null);
				case "MENU_ITEM_CATEGORIES":
					if (!this.PermissionsManager.IsModuleAccessible("Groups", false))
					{
						return false;
					}

					if (this.IsSingleTypeDataGrid)
					{
						return ObjectTypeItem.GetObjectTypeItem(this.ItemStore, this.TableName).Categorizable;
					}

					if (this.SelectedRowsCount == 0)
					{
						return false;
					}

					return !this.GetSelectedItemIdentificators()
						.Select(x => x.FolderName)
						.Distinct()
						.Any(folderName => !ObjectTypeItem.GetObjectTypeItem(this.ItemStore, folderName).Categorizable);
				case "MENU_ITEM_ACTIVE":
				case "MENU_ITEM_COPY_AND_MERGE_RECORDS":
					if (this.IsSingleTypeDataGrid)
					{
						return this.TableName.Equals("Carts");
					}

					if (this.SelectedRowsCount == 0)
					{
						return false;
					}

					// Cart folder names (where cart is the only affected table)
					return !this.GetSelectedItemIdentificators().Any(x => !x.FolderName.Equals("Carts"));
				case "MENU_ITEM_CONVERT_CALENDAR_TO_JOURNAL":
					return this.PermissionsManager.IsModuleAccessible("Journal", false);
				case "MENU_ITEM_CONVERT_TO_WORKREPORT":
					return this.PermissionsManager.IsModuleAccessible("WorkReports", false);
				case "MENU_ITEM_EXPORT":
				case "MENU_ITEM_EXPORT_TO_WORD":
				case "MENU_ITEM_BULKPRINT":
					return this.VisibleRowsCount != 0;
				case "MENU_ITEM_PRINT":
					if (this.VisibleRowsCount == 0)
					{
						return false;
					}

					if (this.IsSingleTypeDataGrid)
					{
						return this.TableView.ContextMenu.Print;
					}

					if (this.SelectedRowsCount == 0)
					{
						return false;
					}

					return !this.GetSelectedItemIdentificators().Select(x => x.FolderName).Distinct().Any(folderName => !this.GetTableView(folderName).ContextMenu.Print);
				case "MENU_ITEM_EMAIL_FORWARD":
				case "MENU_ITEM_EMAIL_REPLY":
				case "MENU_ITEM_EMAIL_REPLY_TO_ALL":
					return this.IsEmailContextMenuItemsSupported();
				case "MENU_ITEM_FOLLOW_UP":
				case "MENU_ITEM_MARK_TASK_AS_COMPLETED":
					if (this.IsSingleTypeDataGrid)
					{
						return this.TableName.Equals("Tasks");
					}

					if (this.SelectedRowsCount == 0)
					{
						return false;
					}

					// Tasks folder names (where tasks is the only affected table)
					return !this.GetSelectedItemIdentificators().Any(x => !x.FolderName.Equals("Tasks"));
				case "MENU_ITEM_OPEN_PROJECT":
					if (this.IsSingleTypeDataGrid)
					{
						if (this.TableView.ContextMenu.OpenProject)
						{
							// Null leaves the visibility set elsewhere.
							return null;
						}

						return false;
					}

					if (this.SelectedRowsCount == 0)
					{
						return false;
					}

					if (!this.GetSelectedItemIdentificators().Select(x => x.FolderName).Distinct().Any(folderName => !this.GetTableView(folderName).ContextMenu.OpenProject))
					{
						return null;
					}

					return false;
				case "MENU_REFRESH":
				case "MENU_ITEM_SHOW_EMAIL_CAMPAIGN_STATISTICS":
					if (this.IsSingleTypeDataGrid)
					{
						return this.TableName.Equals("Marketing");
					}

					if (this.SelectedRowsCount == 0)
					{
						return false;
					}

					// Marketing folder names (where marketing is the only affected table)
					return !this.GetSelectedItemIdentificators().Any(x => !x.FolderName.Equals("Marketing"));
				case "MENU_ITEM_SENDMAIL":
					if (this.IsSingleTypeDataGrid)
					{
						return this.TableView.ContextMenu?.SendMail?.Value == true;
					}

					if (this.SelectedRowsCount == 0)
					{
						return false;
					}

					return !this.GetSelectedItemIdentificators().Select(x => x.FolderName).Distinct().Any(folderName => !(this.GetTableView(folderName).ContextMenu?.SendMail?.Value == true));
				case "MENU_ITEM_SENDBYMAIL":
					return this.IsSendByMailMenuItemSupported();
				case "MENU_ITEM_REPORTS":
					return this.IsSingleTypeDataGrid || (this.SelectedRowsCount > 0 && this.GetSelectedItemIdentificators().AreAllItemsOfSameFolderName());
				case "MENU_TOGGLE_ITEMS_GDPR_RELEVANT":
					// GDPR toggling needs the global rule and every selected folder being a GDPR
					// type.
					if (!GlobalSettingsManager.ApplyGeneralDataProtectionRules)
					{
						return false;
					}

					var gdprFolderNames = this.ItemStore.GetObjectTypes().Where(x => x.Gdpr).Select(x => x.FolderName).ToArray();
					var selectedItems = this.GetSelectedItemIdentificators();
					if (selectedItems.IsEmpty())
					{
						return false;
					}

					if (selectedItems.Select(x => x.FolderName).Distinct().Any(x => !gdprFolderNames.Contains(x)))
					{
						// All selected items need to be gdpr type
						return false;
					}

					return true;
				default:
					return null;
			}
		}

		/// <summary>
		/// Called when existing menu item clicked.
		/// </summary>
		/// <param name="sender">The event source.</param>
		/// <param name="e">Event arguments.</param>
		protected virtual void ExistingMenuItemClick(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Called when new menu item clicked.
		/// </summary>
		/// <param name="sender">The event source.</param>
		/// <param name="e">Event arguments.</param>
		protected virtual void NewMenuItemClick(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Called when open menu item clicked.
		/// </summary>
		/// <param name="sender">The event source.</param>
		/// <param name="e">Event args.</param>
		protected virtual void OpenMenuItemClick(object sender, ItemIdentificatorsEventArgs e)
		{
			this.OpenItems(e.Items, false, true);
		}

		/// <summary>
		/// Called when open project menu item clicked.
		/// </summary>
		/// <param name="lead">The lead item.</param>
		protected virtual void OpenProjectMenuItemClick(OutlookItem lead)
		{
		}

		/// <summary>
		/// Called when open in jalsaRen menu item clicked.
		/// </summary>
		/// <param name="sender">The event source.</param>
		/// <param name="e">Event args.</param>
		private void OpenIneWayMenuItemClick(object sender, ItemIdentificatorsEventArgs e)
		{
			this.OpenItems(e.Items, true, false);
		}

		/// <summary>
		/// Called when copy record menu item clicked.
		/// </summary>
		/// <param name="sender">The event source.</param>
		/// <param name="e">Event arguments.</param>
		protected void CopyRecordMenuItemClick(object sender, System.EventArgs e)
		{
			this.gridView.CopyRecords();
		}

		/// <summary>
		/// Called when copy and merge records menu item clicked.
		/// </summary>
		/// <param name="sender">The event source.</param>
		/// <param name="e">Event arguments.</param>
		private void CopyAndMergeRecordsMenuItemClick(object sender, System.EventArgs e)
		{
			var itemIdentifications = this.GetSelectedItemIdentificators();

			if (itemIdentifications.IsEmpty())
			{
				return;
			}

			Hashtable htParams = new Hashtable
			{
				{ "ItemIdentificators", itemIdentifications },
				{ "NewItemFolder", this.TableName }
			};

			RemoteObjectCaller.ExecuteCommand(RemoteCommands.CopyAndMergeCarts, htParams);
		}

		/// <summary>
		/// Called when remove menu item clicked.
		/// </summary>
		/// <param name="sender">The event source.</param>
		/// <param name="e">Event arguments.</param>
		protected virtual void RemoveMenuItemClick(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Called when save to disk menu item clicked.
		/// </summary>
		/// <param name="sender">The event source.</param>
		/// <param name="e">Event arguments.</param>
		protected virtual void SaveToDiskMenuItemClick(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Called when printing template
		/// </summary>
		/// <param name="type">Report type.</param>
		protected virtual void PrintMenuItemClick(string type)
		{
		}

		/// <summary>
		/// Gets the email addresses of the specified item guids.
		/// </summary>
		/// <param name="itemIdentificators">Item Identificators.</param>
		/// <returns>Email addresses.</returns>
		protected string GetEmailAddresses(ItemIdentificator[] itemIdentificators)
		{
			if (this.IsSingleTypeDataGrid)
			{
				string columnName = this.TableView.ContextMenu?.SendMail?.ColumnName;
				return OutlookFormHelper.GetEmailAddresses(this.ItemStore, itemIdentificators.Select(x => x.ItemGuid), this.TableName, columnName);
			}

			IEnumerable<string> folderNames = itemIdentificators.Select(x => x.FolderName).Distinct();
			// Addresses are collected only for a single folder.
			if (folderNames.Count() > 1)
			{
				return null;
			}

			string tableName = folderNames.First();
			string curColumnName = this.GetTableView(tableName).ContextMenu?.SendMail?.ColumnName;

			// Without a configured column, only folders that support address lookup are accepted.
			if (string.IsNullOrEmpty(curColumnName) && !OutlookFormHelper.IsGetEmailAddressSupportedFolderName(tableName))
			{
				return null;
			}

			return OutlookFormHelper.GetEmailAddresses(this.ItemStore, itemIdentificators.Select(x => x.ItemGuid), tableName, curColumnName);
		}

		/// <summary>
		/// Export as word menu item click method.
		/// </summary>
		/// <param name="sender">The event source.</param>
		/// <param name="e">Event arguments.</param>
		private void ExportToWordMenuItemClick(object sender, System.EventArgs e)
		{
			this.ProcessTransformationsOnSelectedItems(
				(DXMenuItem)sender,
				"MENU_ITEM_EXPORT_TO_WORD_SUBMENU",
				"EXPORT_SELECTED_ITEMS",
				(xsltTransformation, item) => WmlXmlGeneratorFactory.GenerateFile(
					this.ItemStore,
					xsltTransformation,
					item,
					true),
				generatedFiles => generatedFiles.ForEach(x => Process.Start(x)));
		}

		/// <summary>
		/// Send as pdf menu item click method.
		/// </summary>
		/// <param name="sender">The event source.</param>
		/// <param name="e">Event arguments.</param>
		private void SendAsPdfMenuItemClick(object sender, System.EventArgs e)
		{
			this.ProcessTransformationsOnSelectedItems(
				(DXMenuItem)sender,
				"MENU_ITEM_SEND_AS_PDF_SUBMENU",
				"GeneratingDocumentsForSelectedItems",
				(xsltTransformation, item) =>
				{
					string wmlFilePath = WmlXmlGeneratorFactory.GenerateFile(
						this.ItemStore,
						xsltTransformation,
						item,
						false);

					if (wmlFilePath == null)
					{
						return null;
					}

					string pdfFilePath = Path.ChangeExtension(wmlFilePath, ".pdf");
					Hashtable hashtableParam = new Hashtable
					{
						{ "InputFilePath", wmlFilePath },
						{ "OutputFilePath", pdfFilePath }
					};

					RemoteObjectCaller.ExecuteCommand(RemoteCommands.ConvertWmlToPdf, hashtableParam);

					// The PDF is also stored as a document of the item when the global setting
					// asks for it.
					if (new GlobalSettingsManager(this.ItemStore).AutomaticallySaveExportedWordDocuments)
					{
						new DocumentImporter(this.ItemStore, pdfFilePath, item).Save();
						DataStorage.NotifyAboutDataUpdate();
					}

					return pdfFilePath;
				},
				generatedFiles =>
				{
					// A single selection addresses the mail to that item's primary address.
					// Several items give a mail with no recipient.
					if (this.SelectedRowsCount == 1)
					{
						// send mail to superior item
						ItemIdentificator selectedRow = this.GetSelectedItemIdentificators().Single();
						string primaryMail = OutlookFormHelper.GetEmailAddress(
							this.ItemStore,
							selectedRow.ItemGuid,
							selectedRow.FolderName);

						string sendMailType = EmailsHelper.IsSuperiorItemFolder(selectedRow.FolderName) ? "SUPERIORITEM" : "GENERAL";
						OutlookItemHelper.CreateOutlookEmailWithAttachment(
							this.ItemStore,
							generatedFiles,
							primaryMail,
							selectedRow.ItemGuid,
							selectedRow.FolderName,
							sendMailType);
					}
					else
					{
						// send unknown mail
						OutlookItemHelper.CreateOutlookEmailWithAttachment(
							this.ItemStore,
							generatedFiles,
							null,
							null,
							null,
							"GENERAL");
					}
				},
				true);
		}

		/// <summary>
		/// Handles selected items transformation by specified function.
		/// </summary>
		/// <param name="menuItem">Transformation menu item.</param>
		/// <param name="subMenuItemTag">Sub menu item tag.</param>
		/// <param name="progressTextResourceKey">Resource key for progress text.</param>
		/// <param name="generateFileFunction">Function generating files on which further actions would be performed.</param>
		/// <param name="processFilesAction">Action processing generated files.</param>
		/// <param name="runProcessFilesActionAfterDialogClose">Determines if process files action should be performed after dialog window is closed.</param>
		private void ProcessTransformationsOnSelectedItems(
			DXMenuItem menuItem,
			string subMenuItemTag,
			string progressTextResourceKey,
			Func<XsltTransformationItem, OutlookItem, string> generateFileFunction,
			Action<IEnumerable<string>> processFilesAction,
			bool runProcessFilesActionAfterDialogClose = false)
		{
			Guid[] itemIdentifiers = this.GetSelectedItemIdentifiers();

			if (itemIdentifiers.IsEmpty())
			{
				return;
			}

			XsltTransformationsManager transformationsManager = new XsltTransformationsManager(this.ItemStore, this.TableName);

			// A click on a sub menu entry uses its caption. A click on the plain item uses the
			// first transformation.
			string transformationName = (string)menuItem.Tag == subMenuItemTag ?
				menuItem.Caption :
				transformationsManager.GetFirstTransformationName();

			// un-escape the ampersands
			transformationName = transformationName?.Replace("&&", "&");

			List<string> exportedFiles = new List<string>();
			BackgroundWorkerProgressDialog progressDialog = null;

			using (BackgroundWorkerProgressDialog curWorker = new BackgroundWorkerProgressDialog(
				this.ParentForm,
				reporter =>
				{
					XsltTransformationItem transformation = transformationsManager.GetTransformation(transformationName);
					if (transformation == null)
					{
						return;
					}

					for (int i = 0; i < itemIdentifiers.Length; i++)
					{
						OutlookItem item = this.ItemStore.LoadItem(itemIdentifiers[i], this.TableName);

						if (item == null)
						{
							continue;
						}

						if (itemIdentifiers.Length > 1)
						{
							// The first item reports nothing. With 4 items the steps are 25, 50
							// and 75.
							if (i > 0)
							{
								reporter.ReportProgress((i * 100) / itemIdentifiers.Length, item.FileAs);
							}
						}

						string generatedFilePath = generateFileFunction.Invoke(transformation, item);

						// A failed file is reported on the UI thread and skipped. The others
						// continue.
						if (string.IsNullOrEmpty(generatedFilePath))
						{
							this.Invoke(new MethodInvoker(() =>
							{
								MessageBoxHelperWithSendLog.ShowMessageWithSendLogOption(
								string.Format(this.GetResourceString("ItemTransformationErrorOccured"), transformationName),
								MessageBoxIcon.Exclamation,
								this.ParentForm);
							}));
						}
						else
						{
							exportedFiles.Add(generatedFilePath);
						}
					}
				},
				arguments =>
				{
					if (arguments.Cancelled)
					{
						return;
					}

					// In such cases it is mandatory to open Outlook dialog on a closing dialog event - dialog Dispose will occur way later
					// which will result into an error "Cannot access a disposed object named "AddTapi.LocationInformation"
					if (runProcessFilesActionAfterDialogClose && !progressDialog.IsDisposed)
					{
						// The action waits for the dialog's Disposed event, when the dialog is
						// fully gone.
						progressDialog.Disposed += (sender, e) => processFilesAction.Invoke(exportedFiles);
					}
					else
					{
						processFilesAction.Invoke(exportedFiles);
					}
				})
			{
				ReportsProgress = true,
				SupportsCancellation = true,
				RaiseExceptionOnCallingThread = true
			})
			{
				progressDialog = curWorker;
				progressDialog.ProgressText = this.GetCaption(progressTextResourceKey);

				try
				{
					progressDialog.Run();
				}
				catch (Exception ex)
				{
					Logger.LogError("Error occured during transformation of selected items", ex);
					MessageBoxHelper.Error(ex.Message);
				}
			}
		}

		/// <summary>
		/// Activate carts menu item click method.
		/// </summary>
		/// <param name="sender">The event source.</param>
		/// <param name="e">Event arguments.</param>
		private void ActivateCartsMenuItemClick(object sender, System.EventArgs e)
		{
			if (this.TableName != "Carts")
			{
				return;
			}

			Guid[] itemGuids = this.GetSelectedItemIdentifiers();
			if (itemGuids.Length == 0)
			{
				return;
			}

			OutlookItem[] items = this.ItemStore.LoadItems(itemGuids, "Carts");
			// If all carts are active the click deactivates all of them. Otherwise it activates
			// the ones the module allows.
			if (this.AreAllItemsActivated(items))
			{
				// deactivate all
				foreach (OutlookItem item in items)
				{
					item["Active"] = false;
					this.ItemStore.SaveItem(item);
				}
			}
			else
			{
				// activate the carts whose activation is allowed
				foreach (OutlookItem item in items)
				{
					// Meeting an already active cart ends the whole method at once, so no reload
					// is done.
					if (Convert.ToBoolean(item["Active"]))
					{
						// we do not need to perform change one active cart - all carts should be disable, but when one is
						// active (already) it means there is no need to perform change - application quality issue - bug -
						// record: invalid state data
						return;
					}

					Hashtable curTable = new Hashtable
						{
							{ "ItemStore", this.ItemStore },
							{ "CartId", item.ItemGuid }
						};

					if (ModuleManager.ExecuteFunctionality("Carts", "IsSetActiveAllowed", curTable))
					{
						// we should achieve activation state update
						item["Active"] = true;
						this.ItemStore.SaveItem(item);
					}
				}
			}

			// In server mode the grid is not reloaded here.
			if (!this.IsServerModeSupported)
			{
				this.LoadDataInternal(true, false);
			}
		}

		/// <summary>
		/// Makes selected items available for offline work.
		/// </summary>
		/// <param name="itemGuids">Item guids to make them offline.</param>
		/// <param name="deleteLocalItems">If true, deletes LocalItems relations else creates them.</param>
		private void ToggleItemsOfflineStateMenuItemClick(Guid[] itemGuids, bool deleteLocalItems)
		{
			Hashtable hashtableParam = new Hashtable
			{
				{ "ItemStore", this.ItemStore },
				{ "ItemGuids", itemGuids },
				{ "DeleteLocalItems", deleteLocalItems }
			};

			ModuleManager.ExecuteFunctionality(this.TableName, "ToggleItemsOfflineState", hashtableParam);
		}

		/// <summary>
		/// Sends the selected calendar entries per mail to attendee as iCalendar items.
		/// </summary>
		/// <param name="sender">The event source.</param>
		/// <param name="e">Event arguments.</param>
		protected virtual void SendCalendarInvitationMenuItemClick(object sender, System.EventArgs e)
		{
			// Can be overridden
		}

		/// <summary>
		/// Handle check `Done` menu item on case when only one row is selected and
		/// if mutiple rows is selected set tasks as completed.
		/// </summary>
		private void MarkTasksAsCompletedMenuItemItemClick()
		{
			Guid[] itemIdentifiers = this.GetSelectedItemIdentifiers();
			if (itemIdentifiers.IsEmpty())
			{
				return;
			}

			string progressMessage = ResourceManager.GetResourceString("UpdatingTasksProgressText");

			BackgroundWorkerProgressDialog.ProgressDoWorkAction updateMethod = reporter =>
			{
				using (DataStorage.CreateCachedItemStore())
				{
					int count = 1;

					foreach (Guid itemGuid in itemIdentifiers)
					{
						// Only successful status changes raise the counter, which starts at 1.
						// Tasks that are already completed are skipped without moving it.
						if (itemIdentifiers.Length > 1)
						{
							reporter.ReportProgress((count * 100) / itemIdentifiers.Length, progressMessage);
						}

						if (new TasksHelper(this.ItemStore).IsTaskCompleted(itemGuid))
						{
							continue;
						}

						if (TaskItemHelper.ChangeTaskStatus(this.ItemStore, itemGuid, TaskItemHelper.TaskStatus.Completed))
						{
							count++;
						}
					}
				}
			};

			using (BackgroundWorkerProgressDialog updateForm = new StaBackgroundWorkerProgressDialog(this.GetParentWindow(), updateMethod))
			{
				updateForm.SupportsCancellation = false;
				updateForm.ProgressText = progressMessage;
				updateForm.ReportsProgress = true;
				updateForm.RaiseExceptionOnCallingThread = true;
				updateForm.Run();
			}

			DataStorage.NotifyAboutDataUpdate();
		}

		/// <summary>
		/// Sets the tasks follow up by specified sub menu item tag.
		/// </summary>
		/// <param name="menuItemIdentificator">Sub menu tag (related to type of follow up).</param>
		private void SetTasksFollowUpSubMenuItemClick(string menuItemIdentificator)
		{
			const string multipleItemsProgressMessage = "UpdatingTasksProgressText";

			switch (menuItemIdentificator)
			{
				case "MENU_ITEM_FOLLOW_UP_TODAY":
				case "MENU_ITEM_FOLLOW_UP_TOMORROW":
				case "MENU_ITEM_FOLLOW_UP_THIS_WEEK":
				case "MENU_ITEM_FOLLOW_UP_NEXT_WEEK":
				case "MENU_ITEM_FOLLOW_UP_NO_DATE":
					{
						Guid[] itemIdentifiers = this.GetSelectedItemIdentifiers();
						if (itemIdentifiers.IsEmpty())
						{
							return;
						}

						string progressMessage = ResourceManager.GetResourceString(multipleItemsProgressMessage);

						BackgroundWorkerProgressDialog.ProgressDoWorkAction method = reporter =>
						{
							TaskFollowUpType followUpType = this.GetFollowUpType(menuItemIdentificator);

							int count = 0;
							foreach (Guid itemGuid in itemIdentifiers)
							{
								if (itemIdentifiers.Length > 1)
								{
									// Post-increment: the first report is 0, so with 4 tasks the
									// steps are 0, 25, 50 and 75.
									reporter.ReportProgress(count++ * 100 / itemIdentifiers.Length, progressMessage);
								}

								TaskItemHelper.SetFollowUp(this.ItemStore, itemGuid, followUpType);
							}
						};

						using (BackgroundWorkerProgressDialog progressForm = new StaBackgroundWorkerProgressDialog(this.GetParentWindow(), method))
						{
							progressForm.SupportsCancellation = false;
							progressForm.ProgressText = progressMessage;
							progressForm.ReportsProgress = true;
							progressForm.RaiseExceptionOnCallingThread = true;
							progressForm.Run();
						}

						DataStorage.NotifyAboutDataUpdate();
						break;
					}

				case "MENU_ITEM_FOLLOW_UP_CUSTOM":
				case "MENU_ITEM_FOLLOW_UP_ADD_REMINDER":
					{
						ItemIdentificator[] itemIdentificators = this.GetSelectedItemIdentificators();

						if (itemIdentificators.IsEmpty())
						{
							return;
						}

						Hashtable htParams = new Hashtable
						{
							{ "ItemStore", this.ItemStore },
							{ "ItemIdentificators", itemIdentificators }
						};

						// The reminder entry uses the same dialog with an extra flag.
						if (menuItemIdentificator == "MENU_ITEM_FOLLOW_UP_ADD_REMINDER")
						{
							htParams.Add("FollowUpReminder", true);
						}

                        if (ModuleManager.ExecuteFunctionality(this.TableName, "ShowTaskFollowUpDialog", htParams))
						{
							DataStorage.NotifyAboutDataUpdate();
						}

						break;
					}

				case "MENU_ITEM_FOLLOW_UP_MARK_COMPLETE":
					this.MarkTasksAsCompletedMenuItemItemClick();
					break;
				default:
					// Any tag not listed here throws.
					throw new InvalidOperationException(menuItemIdentificator + " is unrecognized menu item identificator");
			}
		}

		/// <summary>
		/// Gets the follow up type of the follow up menu item.
		/// </summary>
		/// <param name="menuItemName">Follow up menu item name.</param>
		/// <returns>Follow up type.</returns>
		private TaskFollowUpType GetFollowUpType(string menuItemName)
		{
			switch (menuItemName)
			{
				case "MENU_ITEM_FOLLOW_UP_TODAY":
					return TaskFollowUpType.Today;
				case "MENU_ITEM_FOLLOW_UP_TOMORROW":
					return TaskFollowUpType.Tomorrow;
				case "MENU_ITEM_FOLLOW_UP_THIS_WEEK":
					return TaskFollowUpType.ThisWeek;
				case "MENU_ITEM_FOLLOW_UP_NEXT_WEEK":
					return TaskFollowUpType.NextWeek;
				case "MENU_ITEM_FOLLOW_UP_NO_DATE":
					return TaskFollowUpType.NoDate;
				default:
					throw new ArgumentException(menuItemName + " is unrecognized menuItemName");
			}
		}

		/// <summary>
		/// Called when business object load required.
		/// </summary>
		/// <param name="sender">The event source.</param>
		/// <param name="e">Event arguments.</param>
		private void OnBusinessObjectLoad(object sender, BusinessObjectLoadEventArgs e)
		{
			e.BusinessObject = this.LoadOutlookItem(e.ItemIdentificator.ItemGuid, e.ItemIdentificator.FolderName);
		}

		/// <summary>
		/// Convert calendar to workreport menu item click method.
		/// </summary>
		private void ConvertCalendarToWorkreportMenuItemClick()
		{
			this.ConvertSelectedCalendarsToWorkreports();
		}

		/// <summary>
		/// Convert Calendar to Journal menu item click method.
		/// </summary>
		private void ConvertCalendarToJournalMenuItemClick()
		{
			this.ConvertSelectedCalendarsToJournals();
		}

		/// <summary>
		/// Called when send selected items through email.
		/// </summary>
		protected virtual void OnSendMailMenuItemClick()
		{
			if (this.SelectedRowsCount == 0)
			{
				return;
			}

			ItemIdentificator[] itemIdentifications = this.GetSelectedItemIdentificators();
			string address = this.GetEmailAddresses(itemIdentifications);

			string relationType = (string)ModuleManager.GetSupportForFunctionality(this.TableName, "GetRelationTypeForNewMail"); // always single type grid

			// Several items, or a module without a relation type, get a plain mail, and nothing
			// happens without an address. A single item of a supported module gets a mail linked
			// to it.
			if (string.IsNullOrEmpty(relationType) || itemIdentifications.Length > 1)
			{
				// different sendMail type for multiple items or when a single item type is not supported
				if (string.IsNullOrEmpty(address))
				{
					return;
				}

				OutlookItemHelper.CreateOutlookEmail(address, null, true);
			}
			else
			{
				// open mail items from plugin -> use freerel to hook mail to calendar relation types
				OutlookItemHelper.CreateOutlookEmail(this.ItemStore, address, itemIdentifications[0].ItemGuid, this.TableName, relationType);
			}
		}

		/// <summary>
		/// Called when the selected documents should be sent by email.
		/// </summary>
		protected virtual void SendByEmailMenuItemClick()
		{
			Guid[] itemGuids = this.GetSelectedItemIdentifiers();
			string emailAddress = null;

			// A superior item is looked up only for a single document. Otherwise no recipient is
			// preset.
			if (itemGuids.Length == 1)
			{
				ItemIdentificator superiorItem = new DocumentsHelper(this.ItemStore).GetSuperiorItem(itemGuids.First());

				if (superiorItem != null)
				{
					switch (superiorItem.FolderName)
					{
						case "Companies":
							emailAddress = new CompaniesHelper(this.ItemStore).GetCompanyEmail(superiorItem.ItemGuid);
							break;
						case "Contacts":
							emailAddress = new ContactsHelper(this.ItemStore).GetContactEmail(superiorItem.ItemGuid);
							break;
						case "Projects":
							emailAddress = new ProjectsHelper(this.ItemStore).GetContactEmail(superiorItem.ItemGuid);
							break;
						case "Leads":
							emailAddress = new LeadsHelper(this.ItemStore).GetLeadEmail(superiorItem.ItemGuid);
							break;
					}
				}
			}

			OutlookItemHelper.SendDocumentsByEmail(this.GetParentWindow(), this.ItemStore, itemGuids, this.ItemStore.UserGuid, "Users", emailAddress);
		}

		/// <summary>
		/// Called when setup individual discount menu item clicked.
		/// </summary>
		protected virtual void SetupIndividualDiscountItemClick()
		{
		}
		#endregion cell editor events/methods

		#region data grid events

		/// <summary>
		/// Handles the TableNameRequired event of the dataGrid control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="jalsaRen.Core.GUI.EventArgs.FolderEventArgs" /> instance containing the event data.</param>
		private void dataGrid_TableNameRequired(object sender, FolderEventArgs e)
		{
			e.FolderName = this.GetTableName(e.RowHandle);
		}

		/// <summary>
		/// Called before the data source changed.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void dataGrid_BeforeDataSourceUpdated(object sender, System.EventArgs e)
		{
			// Before the first successful load there is no user state to save.
			if (!this.hasGridAlreadyBeenLoaded)
			{
				return;
			}

			// Server mode keeps row state through its data controller. Otherwise the state keeper
			// saves it by ID column.
			if (!this.IsServerModeSupported)
			{
				this.stateKeeper.SaveGridUserState();
			}
			else
			{
				this.gridView.DataController.SaveRowState();
			}
		}

		/// <summary>
		/// Handles the AfterDataSourceUpdated event of the dataGrid control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
		private void dataGrid_AfterDataSourceUpdated(object sender, System.EventArgs e)
		{
			if (this.IsDisposed || this.Disposing)
			{
				return;
			}

			// Objects cached during edits are dropped on every reload, so later edits read fresh
			// data.
			this.editedItemsChache.Clear();
			this.DataGridDataUpdated?.Invoke(this, System.EventArgs.Empty);

			// State is restored only when it was saved, that is after an earlier load.
			if (this.hasGridAlreadyBeenLoaded)
			{
				if (!this.IsServerModeSupported)
				{
					this.stateKeeper.RestoreGridUserState();
				}
				else
				{
					this.gridView.DataController.RestoreRowState();
				}
			}

			this.GridView.HideLoadingPanel();

			if (this.ShowNoItemsPage)
			{
				// If the no-items page is shown, the method returns before the flag below is set,
				// so the next load also skips state handling.
				if (this.GridView.DataController.ListSource.Count == 0)
				{
					this.ShowNoItemsControl();
					return;
				}
				else
				{
					this.HideNoItemsControl();
				}
			}

			this.hasGridAlreadyBeenLoaded = true;

			if (!this.dataGrid.Visible)
			{
				this.dataGrid.Visible = true;
			}
		}

		/// <summary>
		/// Shows the No items control.
		/// </summary>
		public override void ShowNoItemsControl()
		{
			this.dataGrid.Visible = false;
			base.ShowNoItemsControl();
		}

		/// <summary>
		/// Handles the Load event of the dataGrid control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
		private void dataGrid_Load(object sender, System.EventArgs e)
		{
			this.RowsCountChangedInternal();
		}

		/// <summary>
		/// Handles the ProvideData event of the dataGrid control and delegates the call
		/// to the specific grid provider instance.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="DataLoadEventArgs"/> instance containing the event data.</param>
		private void dataGrid_ProvideData(object sender, DataLoadEventArgs e)
		{
			object dataSource = this.ProvideDataInternal(e);
			e.DataSource = dataSource;

			DataView dataView = dataSource as DataView;
			if (dataView == null)
			{
				return;
			}

			// The handlers are attached to each new table. Each table object gets them on every
			// load where it is returned.
			dataView.Table.ColumnChanged += this.dataView_Table_ColumnChanged;
			dataView.Table.RowChanged += this.dataView_Table_RowChanged;
		}

		private void dataView_Table_RowChanged(object sender, DataRowChangeEventArgs e)
		{
			this.OnRowChanged(sender, e);
		}

		private void dataView_Table_ColumnChanged(object sender, DataColumnChangeEventArgs e)
		{
			this.OnColumnChanged(sender, e);
		}

		/// <summary>
		/// Handles the DragOver event of the dataGrid control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">An instance of the <see cref="System.Windows.Forms.DragEventArgs"/> class containing the event data.</param>
		private void dataGrid_DragOver(object sender, DragEventArgs e)
		{
			try
			{
				this.OnDataGridDragOverInternal(sender, e);
			}
			catch (Exception ex)
			{
				Logger.LogError("Unhandled exception in dataGrid_DragOver", ex);
			}
		}

		/// <summary>
		/// Handles the DragDrop event of the dataGrid control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">An instance of the <see cref="System.Windows.Forms.DragEventArgs"/> class containing the event data.</param>
		private void dataGrid_DragDrop(object sender, DragEventArgs e)
		{
			try
			{
				this.OnDataGridDragDropInternal(sender, e);
			}
			catch (Exception ex)
			{
				Logger.LogError("Unhandled exception in dataGrid_DragDrop", ex);
			}
		}

		internal static bool IsMultiColumnHeaderName(TableColumn tableColumn, out string relationType)
		{
			const string CompaniesPrefix = "_Companies_";

			relationType = null;

			// Example: for an expression containing "_Companies_BILLING_Address]", the text after
			// the prefix is cut at "]" to give "BILLING_Address". Parts that contain lower-case
			// letters are then dropped, leaving "BILLING".
			int index = tableColumn.Expression?.IndexOf(CompaniesPrefix) ?? -1;
			if (index < 0)
			{
				return false;
			}

			relationType = tableColumn.Expression.Substring(index + CompaniesPrefix.Length);
			relationType = relationType.Substring(0, relationType.IndexOf(x => !char.IsLetterOrDigit(x) && x != '_'));

			// Only upper-case or digit parts are kept as the relation type when lower-case text
			// follows it.
			if (relationType.Any(x => char.IsLower(x)))
			{
				relationType = string.Join("_", relationType.Split('_').Where(x => !x.Any(y => char.IsLower(y))));
			}

			return true;
		}

		/// <summary>
		/// Called when custom export to xls; see "DevExpress WinForms Controls Help -> Export Capabilities -> How to Process the CustomizeCell Events".
		/// </summary>
		/// <param name="e">Event arguments.</param>
		private void OnCustomizeCellOnExportToXls(CustomizeCellEventArgs e)
		{
			CustomizeCellEventArgsExtended eEx = e as CustomizeCellEventArgsExtended;
			if (eEx != null && eEx.Row == null)
			{
				// do not export group summary data (NB: DevExpress does not export group summaries at all, no matter custom export logic)
				return;
			}

			if (!this.gridView.IsDataRow(e.RowHandle) || e.Value == null || e.Value is DBNull)
			{
				return;
			}

			string relationType;
			if (!IsMultiColumnHeaderName(this.gridView.GetTableColumn(e.ColumnFieldName, e.RowHandle), out relationType))
			{
				return;
			}

			// GENERAL relations are exported unchanged.
			if (relationType == "GENERAL")
			{
				return;
			}

			ItemIdentificator rowItemIdentificator = this.gridView.GetRowItemIdentificator(e.RowHandle);
			Guid? linkedCompanyGuid = new jalsaRen.Core.Data.RelationsManager(this.ItemStore).GetSingleRelatedItemGuid(rowItemIdentificator.ItemGuid, relationType, "Companies");

			if (!linkedCompanyGuid.HasValue)
			{
				return;
			}

			DbQueryParameter[] parameters =
			{
				new DbQueryParameter("@ItemGUID", linkedCompanyGuid)
			};
			DataSet linkedCompanySearchResult = this.ItemStore.SearchItemsIntoDataSet("SELECT [ID] FROM [Companies] WHERE [ItemID] = @ItemGUID", parameters);

			int? linkedCompanyId = linkedCompanySearchResult?.GetFirstRow()?.GetInteger("ID");

			if (!linkedCompanyId.HasValue)
			{
				return;
			}

			// The linked company's ID is appended in brackets. "Acme" with ID 42 becomes "Acme
			// [42]", and an empty value becomes "[42]". The cast expects a string value in the
			// cell.
			e.Value = e.Value + (!string.IsNullOrEmpty((string)e.Value) ? " " : string.Empty) + "[" + linkedCompanyId + "]";
			// The hyperlink is cleared because the cell text no longer equals the link.
			e.Hyperlink = null;

			e.Handled = true;
		}

		#endregion data grid events

		#region column changed suspending methods

		/// <summary>
		/// Suspends the column changed.
		/// </summary>
		public void SuspendColumnChanged()
		{
			this.suspendColumnChanged++;
		}

		/// <summary>
		/// Resumes the column changed.
		/// </summary>
		public void ResumeColumnChanged()
		{
			this.suspendColumnChanged--;
		}

		/// <summary>
		/// Determines whether [is column changed suspended].
		/// </summary>
		/// <returns><c>True</c> if column changed is suspended; otherwise <c>false</c>.</returns>
		public bool IsColumnChangedSuspended()
		{
			return this.suspendColumnChanged > 0;
		}

		#endregion column changed suspending methods

		#region item methods

		/// <summary>
		/// Loads the business object of the data row.
		/// </summary>
		/// <param name="row">Data row.</param>
		/// <returns>Business object.</returns>
		private BusinessObject LoadOutlookItem(DataRow row)
		{
			if (row == null)
			{
				// Throws on a null row.
				throw new ArgumentNullException(nameof(row));
			}

			// ItemID is cast directly. The row must hold a non-null GUID.
			Guid itemGuid = (Guid)row["ItemID"];
			return this.LoadOutlookItem(itemGuid, this.TableName);
		}

		/// <summary>
		/// Loads the business object, from the cache of edited items if present.
		/// </summary>
		/// <param name="itemGuid">Item guid.</param>
		/// <param name="folderName">Folder name.</param>
		/// <returns>Business object.</returns>
		private BusinessObject LoadOutlookItem(Guid itemGuid, string folderName)
		{
			BusinessObject item;

			// Loading goes through the per-grid cache, so repeated calls for one GUID return the
			// same object with its unsaved changes until it is removed or the cache is cleared.
			if (!this.editedItemsChache.TryGetValue(itemGuid, out item))
			{
				item = this.CreateBusinessObject(itemGuid, folderName);
				item.LoadFromDatabaseAndInitialize();
				this.editedItemsChache.Add(itemGuid, item);
			}

			return item;
		}

		/// <summary>
		/// Creates the business object.
		/// </summary>
		/// <param name="itemGuid">Item guid.</param>
		/// <param name="folderName">Folder name.</param>
		/// <returns>Business object.</returns>
		protected virtual BusinessObject CreateBusinessObject(Guid itemGuid, string folderName)
		{
			return BusinessObjectsFactory.Create(itemGuid, folderName, this.ItemStore);
		}

		/// <summary>
		/// Updates the data row values from the business object.
		/// </summary>
		/// <param name="row">Data row to update.</param>
		/// <param name="item">Source business object.</param>
		private void UpdateDataRowFromBusinessObject(DataRow row, BusinessObject item)
		{
			ItemField field = default;

			// Columns with an expression are computed by the view and are not overwritten.
			foreach (string columnName in row.GetColumnNames())
			{
				if (item.TryGetField(columnName, out field))
				{
					if (string.IsNullOrEmpty(this.TableView.GetColumn(columnName)?.Expression))
					{
						row.Set(columnName, field.Value);
					}
				}
			}
		}

		/// <summary>
		/// Enables or disables the buttons of clearable cell editors.
		/// </summary>
		/// <param name="repositoryItem">Cell editor repository item.</param>
		/// <param name="enabled">if set to <c>true</c> the buttons are enabled.</param>
		private void UpdateCellEditorButtons(RepositoryItem repositoryItem, bool enabled)
		{
			if (!(repositoryItem is ClearableCheckedComboBoxEditRepositoryItem ||
				repositoryItem is ClearableRepositoryItemGridLookUpEdit ||
				repositoryItem is ClearableRepositoryItemLookUpEdit))
			{
				return;
			}

			// Close buttons stay enabled; all other buttons follow the flag.
			foreach (EditorButton button in ((RepositoryItemButtonEdit)repositoryItem).Buttons.Where(x => x.Kind != ButtonPredefines.Close))
			{
				button.Enabled = enabled;
			}
		}

		/// <summary>
		/// Saves the item.
		/// </summary>
		/// <param name="item">Item to save.</param>
		/// <param name="displayOptionalMessages">if set to <c>true</c> optional validation messages are displayed.</param>
		/// <returns>True if the item has been saved; false otherwise.</returns>
		protected virtual bool SaveItem(BusinessObject item, bool displayOptionalMessages = true)
		{
			if (!item.Validate(displayOptionalMessages))
			{
				return false;
			}

			if (!item.OnBeforeSave())
			{
				return false;
			}

			try
			{
				// A false result from the store means not saved, without any exception.
				if (!this.ItemStore.SaveItem(item))
				{
					return false;
				}
			}
			catch (ItemConflictException)
			{
				// After a resolved conflict the save is retried without optional messages, so the
				// user is not asked twice. A declined resolution returns false.
				if (!OutlookItemConflictHelper.OnResolveConflict(this.ItemStore, item, null))
				{
					return false;
				}

				return this.SaveItem(item, false);
			}

			// The object is reloaded after saving so it holds stored values, such as ones set by
			// the store.
			item.OnAfterSave();
			item.LoadFromDatabase();
			return true;
		}

		/// <summary>
		/// Determines whether the user can create carts and goods in carts.
		/// </summary>
		/// <returns>True if both can be created; false otherwise.</returns>
		protected bool CanCreateCartsAndGoodsInCartsItems()
		{
			ModulePermissionRule cartsRule = this.PermissionsManager.RequestModulePermissionRule(ModulePermission.Create, "Carts");
			ModulePermissionRule goodsInCartRule = this.PermissionsManager.RequestModulePermissionRule(ModulePermission.Create, "GoodsInCart");

			return cartsRule != ModulePermissionRule.mprNone && goodsInCartRule != ModulePermissionRule.mprNone;
		}

		/// <summary>
		/// Gets the item related through the clicked relation link.
		/// </summary>
		/// <param name="args">Hyper link event arguments.</param>
		/// <returns>Related item identificator or null.</returns>
		private ItemIdentificator GetRelationLinkRelatedItem(HyperlinkItemColumnEventArgs args)
		{
			Guid itemGuid = args.ItemGuid.Value;
			TableColumn columnDefinition = args.ColumnDefinition;
			jalsaRen.Core.Data.RelationsManager relationsManager = new jalsaRen.Core.Data.RelationsManager(this.ItemStore);

			if (!string.IsNullOrEmpty(columnDefinition.RelationType))
			{
				return relationsManager.GetSingleRelatedItemIdentificator(itemGuid, columnDefinition.RelationType, null, false);
			}

			foreach (KeyValuePair<string, string> pair in columnDefinition.GetRelatedTablesAndRelationTypesFromExpression(out _))
			{
				ItemIdentificator relatedItem = relationsManager.GetSingleRelatedItemIdentificator(itemGuid, pair.Value, pair.Key, false);

				if (relatedItem != null)
				{
					return relatedItem;
				}
			}

			return null;
		}

		/// <summary>
		/// Gets the maximum height of a row showing a preview.
		/// </summary>
		/// <returns>Maximum row height.</returns>
		private int GetPreviewMaxHeight()
		{
			// -1 marks "not read yet", so the setting is read once per grid instance.
			if (this.previewMaxHeight == -1)
			{
				this.previewMaxHeight = new GlobalSettingsManager(this.ItemStore).ItemPreviewMaxHeight;

				// The cap is never below the standard row height. A setting of 10 with rows of 20
				// gives 20.
				if (this.previewMaxHeight < this.gridView.RowHeight)
				{
					this.previewMaxHeight = this.gridView.RowHeight;
				}
			}

			return this.previewMaxHeight;
		}

		/// <summary>
		/// Gets the translated resource string.
		/// </summary>
		/// <param name="translateKey">Resource key.</param>
		/// <returns>Translated string.</returns>
		private string GetResourceString(string translateKey)
		{
			return ResourceManager.GetResourceString(translateKey);
		}

		#endregion item methods

		#region component designer

		private void InitializeComponent()
		{
			this.gridView = this.CreateGridView();
			this.dataGrid = new jalsaRenDataGrid();
			((ISupportInitialize)this.gridView).BeginInit();
			((ISupportInitialize)this.dataGrid).BeginInit();
			this.SuspendLayout();
			// 
			// gridView
			// 
			this.gridView.BorderStyle = BorderStyles.NoBorder;
			this.gridView.GridControl = this.dataGrid;
			this.gridView.IsOnlyVisibleColumnsMode = true;
			this.gridView.Name = "gridView";
			this.gridView.OptionsBehavior.EditorShowMode = EditorShowMode.MouseUp;
			this.gridView.OptionsMenu.ShowGroupSummaryEditorItem = false;
			this.gridView.OptionsSelection.MultiSelect = true;
			this.gridView.OptionsSelection.MultiSelectMode = GridMultiSelectMode.RowSelect;
			this.gridView.OptionsView.ColumnAutoWidth = false;
			this.gridView.OptionsView.NewItemRowPosition = NewItemRowPosition.None;
			this.gridView.OptionsView.ShowGroupPanel = false;
			this.gridView.OptionsView.ShowIndicator = false;
			this.gridView.ExistingMenuItemClick += this.ExistingMenuItemClick;
			this.gridView.NewMenuItemClick += this.NewMenuItemClick;
			this.gridView.OpenMenuItemClick += this.OpenMenuItemClick;
			this.gridView.OpenProjectMenuItemClick += this.OpenProjectMenuItemClick;
			this.gridView.OpenIneWayMenuItemClick += this.OpenIneWayMenuItemClick;
			this.gridView.CopyRecordMenuItemClick += this.CopyRecordMenuItemClick;
			this.gridView.CopyAndMergeRecordsMenuItemClick += this.CopyAndMergeRecordsMenuItemClick;
			this.gridView.RemoveMenuItemClick += this.RemoveMenuItemClick;
			this.gridView.SaveToDiskMenuItemClick += this.SaveToDiskMenuItemClick;
			this.gridView.PrintMenuItemClick += this.gridView_PrintMenuItemClick;
			this.gridView.ImportToOutlookMenuItemClick += this.ImportToOutlookMenuItemClick;
			this.gridView.InitNewRow += this.gridView_InitNewRow;
			this.gridView.SendMailMenuItemClick += this.OnSendMailMenuItemClick;
			this.gridView.SynchronizeWithOutlookMenuItemClick += this.SynchronizeWithOutlookMenuItemClick;
			this.gridView.ToggleItemsOfflineStateMenuItemClick += this.ToggleItemsOfflineStateMenuItemClick;
			this.gridView.MarkTasksAsCompletedMenuItemClick += this.MarkTasksAsCompletedMenuItemItemClick;
			this.gridView.SetTasksFollowUpMenuItemClick += this.SetTasksFollowUpSubMenuItemClick;
			this.gridView.ConvertCalendarToWorkReport += this.ConvertCalendarToWorkreportMenuItemClick;
			this.gridView.ConvertCalendarToJournal += this.ConvertCalendarToJournalMenuItemClick;
			this.gridView.SendByEmailItemClick += this.SendByEmailMenuItemClick;
			this.gridView.SetupIndividualDiscountItemClick += this.SetupIndividualDiscountItemClick;
			this.gridView.SetMenuItemState += this.SetMenuItemStateInternal;
			this.gridView.ExportToWordMenuItemClick += this.ExportToWordMenuItemClick;
			this.gridView.SendAsPdfMenuItemClick += this.SendAsPdfMenuItemClick;
			this.gridView.ActivateCartsMenuItemClick += this.ActivateCartsMenuItemClick;
			this.gridView.CreateInCellMenu += this.CreateInCellMenuInternal;
			this.gridView.CreateOutCellMenu += this.CreateOutCellMenuInternal;
			this.gridView.SendCalendarInvitationMenuItemClick += this.SendCalendarInvitationMenuItemClick;
			this.gridView.ColumnActionEvent += this.gridView_ColumnShownOrHidden;
			this.gridView.HyperlinkColumnClick += this.gridView_HyperlinkColumnClick;
			this.gridView.CustomDrawCell += this.GridViewCustomDrawCell;
			this.gridView.PopupMenuShowing += this.gridView_PopupMenuShowing;
			this.gridView.EndGrouping += this.gridView_EndGrouping;
			this.gridView.KeyDown += this.gridView_KeyDown;
			this.gridView.MouseDown += this.gridView_MouseDown;
			this.gridView.MouseMove += this.gridView_MouseMove;
			this.gridView.DoubleClick += this.gridView_DoubleClick;
			this.gridView.RowCountChanged += this.gridView_RowCountChanged;
			this.gridView.ValidatingEditor += this.gridView_ValidatingEditor;
			this.gridView.InvalidValueException += this.gridView_InvalidValueException;
			this.gridView.ValidateRow += this.gridView_ValidateRow;
			this.gridView.InvalidRowException += this.gridView_InvalidRowException;
			this.gridView.ShowingEditor += this.gridView_ShowingEditor;
			this.gridView.ShownEditor += this.gridView_ShownEditor;
			this.gridView.HiddenEditor += this.gridView_HiddenEditor;
			this.gridView.CalcRowHeight += this.gridView_CalcRowHeight;
			this.gridView.BusinessObjectLoad += this.OnBusinessObjectLoad;
			this.gridView.FilterEditorCreated += this.OnFilterEditorCreated;
			this.gridView.SearchPanelPromptFolderFriendlyNameRequested += this.OnSearchPanelPromptFolderFriendlyNameRequested;
			this.gridView.VisualStyleChanged += this.OnGridViewVisualStyleChanged;
			// 
			// dataGrid
			// 
			this.dataGrid.AllowDrop = true;
			this.dataGrid.Dock = DockStyle.Fill;
			this.dataGrid.EmbeddedNavigator.Buttons.Append.Visible = false;
			this.dataGrid.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
			this.dataGrid.EmbeddedNavigator.Buttons.Edit.Visible = false;
			this.dataGrid.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
			this.dataGrid.EmbeddedNavigator.Buttons.NextPage.Visible = false;
			this.dataGrid.EmbeddedNavigator.Buttons.PrevPage.Visible = false;
			this.dataGrid.EmbeddedNavigator.Buttons.Remove.Visible = false;
			this.dataGrid.EmbeddedNavigator.Name = "";
			this.dataGrid.Location = new Point(0, 0);
			this.dataGrid.MainView = this.gridView;
			this.dataGrid.Name = "dataGrid";
			this.dataGrid.Size = new Size(400, 200);
			this.dataGrid.TabIndex = 0;
			this.dataGrid.ViewCollection.AddRange(new BaseView[] { this.gridView });
			this.dataGrid.FolderNameRequired += this.dataGrid_TableNameRequired;
			this.dataGrid.BeforeDataSourceUpdated += this.dataGrid_BeforeDataSourceUpdated;
			this.dataGrid.AfterDataSourceUpdated += this.dataGrid_AfterDataSourceUpdated;
			this.dataGrid.ProvideData += this.dataGrid_ProvideData;
			this.dataGrid.Load += this.dataGrid_Load;
			this.dataGrid.DragDrop += this.dataGrid_DragDrop;
			this.dataGrid.DragOver += this.dataGrid_DragOver;
			this.dataGrid.CustomizeCellOnExportToXls += this.OnCustomizeCellOnExportToXls;
			// 
			// OutlookFolderGridBase
			// 
			this.AllowDrop = true;
			this.Appearance.BackColor = Color.White;
			this.Appearance.Options.UseBackColor = true;
			this.Controls.Add(this.dataGrid);
			this.Name = "OutlookFolderGridBase";
			this.Size = new Size(400, 200);
			((ISupportInitialize)this.gridView).EndInit();
			((ISupportInitialize)this.dataGrid).EndInit();
			this.ResumeLayout(false);
		}

		#endregion component designer

		/// <summary>
		/// Menu item which is always hidden.
		/// </summary>
		private class InvisibleMenuItem : DXMenuItem
		{
		}
	}
}
