using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.Xpo;
using jalsaRen.Core.Data;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Bars.Menu;
using jalsaRen.Core.GUI.Data.DatabaseObjectDescriptors;
using jalsaRen.Core.GUI.Dialogs;
using jalsaRen.Core.GUI.EventArgs;
using jalsaRen.Core.GUI.Extensions;
using jalsaRen.Core.Helpers;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Licence.Enumerations;
using jalsaRen.Core.Modules;
using jalsaRen.Core.OutlookAccess;
using jalsaRen.Core.OutlookAccess.Helpers;
using jalsaRen.Core.OutlookAccess.Interfaces;
using jalsaRen.Core.Remoting;
using jalsaRen.Core.Workflow;
using jalsaRen.Core.Xml.TableDefinition;
using jalsaRen.Resources;
using Application = System.Windows.Forms.Application;

namespace jalsaRen.Core.GUI.Grid {
    /// <summary>
    /// Reusable outlook grid control.
    /// </summary>
    public class jalsaRenOutlookGrid : OutlookFolderGridBase<GridDataProvider> {
        #region Event Handling

        /// <summary>
        /// Fires on FolderName required event.
        /// </summary>
        public event EventHandler<FolderEventArgs> FolderNameRequired;

        #endregion // Event Handling

        private bool isGridInitialized;
        private bool isSingleTypeDataGrid;
        private string layoutStorageSubkey;
        private IDisposable[] disposableObjects;
        private System.ComponentModel.IContainer components;
        private jalsaRen.Core.GUI.Bars.BarManager barManager;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarAndDockingController barAndDockingController;

        #region Functionality

        /// <summary>
        /// In a multi-type grid the table definition is looked up per row, so one selection can mix
        /// tables with different deletion rules.
        /// </summary>
        private bool CanDeleteItem(int rowHandle) {
            TableDefinition tableDefinition;
            if (isSingleTypeDataGrid) {
                tableDefinition = TableDefinition;
            } else {
                // In a multi-type grid this raises FolderNameRequired, which throws when no
                // handler is attached.
                string tableName = GetTableName(rowHandle);
                tableDefinition = ModuleManager.GetTableDefinition(ItemStore, tableName);
            }

            // A missing DeletionForbidden flag counts as allowed; only an explicit true blocks
            // deletion.
            if (tableDefinition.ModuleOptions.DeletionForbidden.GetValueOrDefault(false)) {
                return false;
            }

            // Rows without a GUID skip the workflow lock check and stay deletable if the table
            // allows it.
            Guid? itemGuid = gridView.GetRowItemGuid(rowHandle);
            if (itemGuid.HasValue && BasicWorkflowManager.IsItemLocked(ItemStore, itemGuid.Value)) {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Every selected row must be deletable: one locked or forbidden row disables deletion for
        /// the whole selection, and an empty selection returns false.
        /// </summary>
        private bool CanDeleteSelectedItems() {
            int[] selectedRows = gridView.GetSelectedRows();
            if (selectedRows.IsEmpty()) {
                return false;
            }
            foreach (var selectedRow in selectedRows) {
                if (!CanDeleteItem(selectedRow)) {
                    return false;
                }
            }
            return true;
        }

        #endregion // Functionality

        #region Public Properties

        /// <summary>
        /// Gets or sets a value indicating whether open menu item is visible or not.
        /// </summary>
        [DefaultValue(true)]
        [Description("Indicates whether open menu item is visible or not.")]
        public bool ShowOpenMenuItem { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether copy record menu item is visible or not.
        /// </summary>
        [DefaultValue(true)]
        [Description("Indicates whether copy record menu item is visible or not.")]
        public bool ShowCopyRecord { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether Save to disc menu item is visible or not
        /// </summary>
        [DefaultValue(true)]
        [Description("Indicates whether Save to disc menu item is visible or not")]
        public bool ShowSaveToDiskMenuItem { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether remove menu item is visible or not.
        /// </summary>
        [DefaultValue(true)]
        [Description("Indicates whether remove menu item is visible or not.")]
        public bool ShowRemoveMenuItem { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether print menu item is visible or not.
        /// </summary>
        [DefaultValue(true)]
        [Description("Indicates whether print menu item is visible or not.")]
        public bool ShowPrintMenuItem { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether toggle items offline state item is visible or not.
        /// </summary>
        [DefaultValue(true)]
        [Description("Indicates whether toggle items offline state item is visible or not.")]
        public bool ShowToggleItemsOfflineStateMenuItem { get; set; }

        /// <summary>
        /// Gets a value indicating whether user views are supported for the grid.
        /// </summary>
        public override bool IsUserViewsSupported {
            get { return true; }
        }

        /// <summary>
        /// Gets the layout storage subkey.
        /// </summary>
        /// <value>The layout storage subkey.</value>
        public override string LayoutStorageSubKey {
            get { return layoutStorageSubkey; }
        }

        /// <summary>
        /// Gets the layout storage key.
        /// </summary>
        /// <value>The layout storage key.</value>
        public override string LayoutStorageKey {
            // A multi-type grid has no single table, so it returns a null key instead of borrowing
            // the base key.
            get { return IsSingleTypeDataGrid ? base.LayoutStorageKey : null; }
        }

        /// <summary>
        /// Gets or sets the table name of the grid.
        /// </summary>
        /// <value>The table name, which should be grid associated with.</value>
        public override string TableName {
            // Multi-type grids report no table name; callers that build captions, criteria or
            // report lists from TableName need a single-type grid.
            get { return IsSingleTypeDataGrid ? base.TableName : null; }
        }

        /// <summary>
        /// Gets a value indicating whether the grid is single type one or not.
        /// </summary>
        /// <value>
        /// true if the grid is single type one; otherwise - false.
        /// </value>
        public override bool IsSingleTypeDataGrid {
            get { return isSingleTypeDataGrid; }
        }

        /// <summary>
        /// Gets a value indicating whether new grid item is allowed by current user rights or not.
        /// </summary>
        /// <value>
        /// True, if new item is allowed by current user rights; otherwise - False.
        /// </value>
        public override bool IsNewItemAllowed {
            get {
                // New items need one known table, so multi-type grids never allow them, whatever
                // the user's rights.
                if (!IsSingleTypeDataGrid) {
                    return false;
                }
                return base.IsNewItemAllowed;
            }
        }

        /// <summary>
        /// Gets the value indicating whether ServerMode is supported for the grid.
        /// </summary>
        /// <value>True if the ServerMode is supported; otherwise false.</value>
        protected override bool IsServerModeSupported {
            // Server mode is used only for single-type grids, because the instant feedback source
            // is built for one table.
            get { return isSingleTypeDataGrid && base.IsServerModeSupported; }
        }

        #endregion // Public Properties

        /// <summary>
        /// Initializes a new instance of the <see cref="jalsaRenOutlookGrid"/> class.
        /// </summary>
        public jalsaRenOutlookGrid() {
            InitializeComponent();
            AllowMultiSelect = true;
            ShowNoItemsPage = true;
            ShowNewItemRow = true;
            ShowOpenMenuItem = true;
            ShowCopyRecord = true;
            ShowPrintMenuItem = true;
            ShowRemoveMenuItem = true;
            ShowSaveToDiskMenuItem = true;
            ShowToggleItemsOfflineStateMenuItem = true;
            ShowNavigator = true;
            // The bar manager serves as the menu manager so editors and grid menus share its look
            // and shortcuts.
            MenuManager = barManager;
            dataGrid.ShortCutFixEnabled = true;
        }

        #region PopupMenu Creation

        /// <summary>
        /// Create grid menu "Import2Outlook" item.
        /// </summary>
        /// <returns></returns>
        public override DXMenuItem CreateImport2OutlookMenuItem() {
            if (!TableView.ContextMenu.Import2Outlook) {
                return null;
            }
            return new DXMenuItem(GetCaption("MENU_ITEM_IMPORT_TO_OUTLOOK"));
        }

        /// <summary>
        /// Create grid menu "Open In Outlook" item.
        /// </summary>
        /// <returns></returns>
        public override DXMenuItem CreateOpenSynchronizedItemInOutlookMenuItem() {
            if (!ItemBaseHelper.IsFolderSynchronizableWithOutlook(TableName)) {
                return null;
            }
            return new DXMenuItem();
        }

        /// <summary>
        /// Create grid menu "Open Project In Projects" item.
        /// </summary>
        /// <returns></returns>
        public override DXMenuItem CreateOpenProjectMenuItem() {
            // Multi-type grids always offer the item; single-type grids offer it only when the
            // menu item is configured as visible.
            if (IsSingleTypeDataGrid && IsMenuItemVisible("MENU_ITEM_OPEN_PROJECT") == false) {
                return null;
            }
            return new DXMenuItem(GetCaption("MENU_ITEM_OPEN_PROJECT")) {
                Image = ResourceManager.Instance.GetIconAsBitmap("Projects", IconSizes.Size16)
            };
        }

        /// <summary>
        /// Create grid menu "Synchronize with Outlook" menu item.
        /// </summary>
        /// <returns></returns>
        public override DXMenuCheckItem CreateSynchronizeWithOutlookMenuItem() {
            if (!TableView.ContextMenu.SynchronizeWithOutlook) {
                return null;
            }
            return new FunctionalityRestrictingMenuCheckItem(Functionality.Import_SyncWithOutlookSupport, GetCaption("MENU_ITEM_SYNC_WITH_OUTLOOK"));
        }

        /// <summary>
        /// Create grid menu item for opening items.
        /// </summary>
        /// <returns></returns>
        public override DXMenuItem CreateOpenIneWayMenuItem() {
            if (!ShowOpenMenuItem) {
                return null;
            }
            return new DXMenuItem(GetCaption("MENU_ITEM_OPEN_IN_JALSAREN"));
        }

        /// <summary>
        /// Create grid menu CopyRecord item.
        /// </summary>
        /// <returns></returns>
        public override DXMenuItem CreateCopyRecordMenuItem() {
            if (!ShowCopyRecord) {
                return null;
            }
            return base.CreateCopyRecordMenuItem();
        }

        /// <summary>
        /// Create grid menu New Item item.
        /// </summary>
        /// <returns></returns>
        public override DXMenuItem CreateExistingMenuItem() {
            return null;
        }

        /// <summary>
        /// Create grid menu extended new item.
        /// </summary>
        /// <returns></returns>
        public override DXMenuItem CreateExtendedNewMenuItem() {
            return null;
        }

        /// <summary>
        /// Create grid menu New Item item.
        /// </summary>
        /// <returns></returns>
        public override DXMenuItem CreateNewMenuItem() {
            return new DXMenuItem(GetCaption("MENU_ITEM_NEW")) { Enabled = IsNewItemAllowed };
        }

        /// <summary>
        /// Create grid menu "Open" item.
        /// </summary>
        /// <returns></returns>
        public override DXMenuItem CreateOpenMenuItem() {
            if (!ShowOpenMenuItem) {
                return null;
            }
            return base.CreateOpenMenuItem();
        }

        /// <summary>
        /// Create grid menu Remove item.
        /// </summary>
        /// <returns></returns>
        public override DXMenuItem CreateRemoveMenuItem() {
            if (!ShowRemoveMenuItem) {
                return null;
            }
            var iconName = GeneralDataProtectionRulesHelperBase.IsGdprRemoveHistoryEnabled(ItemStore, TableName) 
                ? "DeleteGdprHistory" 
                : "Delete";

            return new DXMenuItem(GetCaption("MENU_ITEM_DELETE")) {
                Image = ResourceManager.Instance.GetIconAsBitmap(iconName, IconSizes.Size16)
            };
        }

        /// <summary>
        /// Create grid menu Print item.
        /// </summary>
        /// <returns></returns>
        public override DXMenuItem CreatePrintMenuItem() {
            if (!ShowPrintMenuItem) {
                return null;
            }
            DXMenuItem menuItem;
            // A missing context menu or SendMail setting counts as false and gives the plain print
            // item with no submenu.
            bool? sendMailMenuItemVisible = TableView.ContextMenu?.SendMail?.Value;
            if (sendMailMenuItemVisible ?? false) {
                var printMenuItem = new DXSubMenuItem(GetCaption("MENU_ITEM_PRINT"));
                var printItemsMenuItem = new DXMenuItem(GetCaption("MENU_ITEM_PRINT_ITEMS"));
                // The labels and envelope entries are restricted by licence functionality, unlike
                // the plain print-items entry.
                var printLabelsMenuItem = new FunctionalityRestrictingMenuItem(Functionality.PrintLabels, GetCaption("MENU_ITEM_PRINT_LABELS"));
                var printEnvelopeMenuItem = new FunctionalityRestrictingMenuItem(Functionality.PrintEnvelopes, GetCaption("MENU_ITEM_PRINT_ENVELOPES"));
                printItemsMenuItem.Image = ResourceManager.Instance.GetIconAsBitmap("Print", IconSizes.Size16);
                printMenuItem.Items.Add(printItemsMenuItem);
                printMenuItem.Items.Add(printLabelsMenuItem);
                printMenuItem.Items.Add(printEnvelopeMenuItem);
                menuItem = printMenuItem;
            } else {
                menuItem = new DXMenuItem(GetCaption("MENU_ITEM_PRINT")) {
                    Image = ResourceManager.Instance.GetIconAsBitmap("Print", IconSizes.Size16)
                };
            }
            return menuItem;
        }

        /// <summary>
        /// Create grid menu Import submenu item.
        /// </summary>
        /// <returns></returns>
        public override DXSubMenuItem CreateImportMenuItem() {
            var importMenuItem = new DXSubMenuItem(GetCaption("MENU_ITEM_IMPORT"));
            var importExcelMenuItem = new DXMenuItem(GetCaption("MENU_ITEM_IMPORT_FROM_EXCEL")) {
                Image = ResourceManager.Instance.GetIconAsBitmap("ImportXls", IconSizes.Size16)
            };
            var exportTemplate = new DXMenuItem(GetCaption("MENU_ITEM_EXPORT_IMPORT_TEMPLATE")) {
                BeginGroup = true,
                Image = ResourceManager.Instance.GetIconAsBitmap("SaveXlsTemplate", IconSizes.Size16)
            };

            importMenuItem.Items.Add(importExcelMenuItem);
            importMenuItem.Items.Add(exportTemplate);

            return importMenuItem;
        }

        /// <summary>
        /// Create grid menu save to disk item.
        /// </summary>
        /// <returns></returns>
        public override DXMenuItem CreateSaveToDiskMenuItem() {
            if (!ShowSaveToDiskMenuItem) {
                return null;
            }
            return new DXMenuItem(GetCaption("MENU_ITEM_SAVETODISC"));
        }

        /// <summary>
        /// Creates the menu item for toggle items offline state.
        /// </summary>
        /// <returns></returns>
        public override DXMenuCheckItem CreateToggleItemsOfflineStateMenuItem() {
            if (!ShowToggleItemsOfflineStateMenuItem) {
                return null;
            }

            string tableName = TableName;
            // Only Documents and Emails support offline state. TableName is null in a multi-type
            // grid, which matches neither name.
            if (tableName != "Documents" && tableName != "Emails") {
                return null;
            }

            // Builds the key from the table name, e.g. "Documents" gives
            // "MENU_ITEM_TOGGLEDOCUMENTSOFFLINESTATE" after upper-casing.
            string captionName = "MENU_ITEM_TOGGLE" + tableName + "OFFLINESTATE";
            captionName = captionName.ToUpperInvariant();

            return new DXMenuCheckItem() {
                Caption = GetCaption(captionName),
            };
        }

        /// <summary>
        /// Creates the gdpr menu item.
        /// </summary>
        /// <returns></returns>
        public override DXMenuCheckItem CreateGdprMenuItem() {
            // GDPR support is checked per table only when the grid has a single table; multi-type
            // grids always get the base item.
            if (IsSingleTypeDataGrid && !ObjectTypeItem.GetObjectTypeItem(ItemStore, TableName).Gdpr) {
                return null;
            }
            return base.CreateGdprMenuItem();
        }

        /// <summary>
        /// Creates the send calendar invitation menu item.
        /// </summary>
        public override DXMenuItem CreateSendCalendarInvitationMenuItem() {
            return null;
        }

        /// <summary>
        /// Creates the convert calendar invitation menu item.
        /// </summary>
        /// <returns>The new menu item for convert calendar.</returns>
        public override DXSubMenuItem CreateConvertCalendarMenuItem() {
            return null;
        }

        /// <summary>
        /// Creates the refresh menu item.
        /// </summary>
        /// <returns></returns>
        public override DXMenuItem CreateRefreshMenuItem() {
            return new DXMenuItem() {
                Caption = GetCaption("MENU_REFRESH"),
                Image = ResourceManager.Instance.GetIconAsBitmap("Refresh", IconSizes.Size16)
            };
        }

        /// <summary>
        /// Creates the reports menu item.
        /// </summary>
        /// <returns></returns>
        public override DXSubMenuItem CreateReportsMenuItem() {
            if (!PermissionsManager.IsModuleAccessible("Reports", false)) {
                return null;
            }
            DXSubMenuItem reportMenuItem = new DXSubMenuItem(GetCaption("MENU_ITEM_REPORTS")) {
                Image = ResourceManager.Instance.GetIconAsBitmap("Reports", IconSizes.Size16)
            };
            // Reports are listed only for exactly one selected row; otherwise the submenu is
            // returned empty.
            if (SelectedRowsCount != 1) {
                return reportMenuItem;
            }

            var reportsManager = new ReportsManager(ItemStore);
            var reports = reportsManager.GetAvailableReportsForModule(TableName);
            if (reports.IsEmpty()) {
                return reportMenuItem;
            }
            foreach (var report in reports) {
                DXMenuItem menuItem = new DXMenuItem(report.FileAs) {
                    Tag = report,
                };
                reportMenuItem.Items.Add(menuItem);
            }
            return reportMenuItem;
        }

        #endregion // PopupMenu Creation

        #region Grid initialization

        /// <summary>
        /// Initializes the grid instance for multi type data usage (i.e. usage when single folder is not defined).
        /// </summary>
        /// <param name="itemStore">The ItemStore instance.</param>
        /// <param name="tableDefinition">The table definition.</param>
        /// <param name="layoutStorageSubkey">The layout storage subkey.</param>
        /// <param name="checkPermissions">If set to <c>true</c> than table permissions are checked, otherwise no.</param>
        public void InitializeMultiTypeDataGrid(IUserLicenseLocalItemStore itemStore, TableDefinition tableDefinition, string layoutStorageSubkey = "jalsaRenOutlookGrid",
                                                bool checkPermissions = true) {
            // The flag is set before the internal initialization so overridden properties already
            // see the right mode.
            isSingleTypeDataGrid = false;
            InitializeDataGridInternal(itemStore, tableDefinition, layoutStorageSubkey, checkPermissions);
        }

        /// <summary>
        /// Initializes the grid instance for single type data usage (i.e. usage when single folder is defined).
        /// </summary>
        /// <param name="itemStore">The ItemStore instance.</param>
        /// <param name="folderName">The folder name.</param>
        /// <param name="layoutStorageSubkey">The layout storage subkey.</param>
        /// <param name="checkPermissions">If set to <c>true</c> than table permissions are checked, otherwise no.</param>
        public virtual void InitializeSingleTypeDataGrid(IUserLicenseLocalItemStore itemStore, string folderName, string layoutStorageSubkey = "OutlookGrid",
                                                         bool checkPermissions = true) {
            if (itemStore == null) {
                throw new ArgumentNullException("itemStore");
            }
            if (string.IsNullOrEmpty(folderName)) {
                throw new ArgumentNullException("folderName");
            }
            // The flag must be set before InitializeDataGridInternal, because
            // IsServerModeSupported and TableName read it during setup.
            isSingleTypeDataGrid = true;
            TableDefinition tableDefinition = ModuleManager.GetTableDefinition(itemStore, folderName);
            InitializeDataGridInternal(itemStore, tableDefinition, layoutStorageSubkey, checkPermissions);
        }

        /// <summary>
        /// Loads the data.
        /// </summary>
        public override void LoadData() {
            // The first argument is true only for the non-server-mode path; LoadDataSync passes
            // false for both.
            if (IsServerModeSupported) {
                LoadDataInternal(false, true);
            } else {
                LoadDataInternal(true, false);
            }
        }

        /// <summary>
        /// Loads the data asynchronously.
        /// </summary>
        public override void LoadDataAsync() {
            // No separate asynchronous path exists here: this loads the same way LoadData does.
            LoadData();
        }


        /// <summary>
        /// Loads the data.
        /// </summary>
        public void LoadDataSync() {
            LoadDataInternal(false, false);
        }

        #endregion // Grid initialization

        #region Data generation

        /// <summary>
        /// Clearing the array after disposal makes repeated calls, such as a later Dispose, a
        /// no-op.
        /// </summary>
        private void DisposeDisposableObjects() {
            if (disposableObjects == null) {
                return;
            }

            disposableObjects.ForEach(x => x.Dispose());
            disposableObjects = null;
        }

        private XPInstantFeedbackSource GetServerModeDataSource() {
            // Resources from the previous feedback source are released before the out parameter
            // replaces the array, so each reload does not leak them.
            DisposeDisposableObjects();
            return XpoSessionHelper.CreateInstantFeedbackSource(ItemStore, GridDataProvider, out disposableObjects, Filter);
        }

        #endregion // Data generation

        #region Actions Definition

        /// <inheritdoc />
        protected override GridDataProvider CreateGridDataProvider(ILocalItemStore itemStore) {
            return new GridDataProvider(itemStore, TableView, IsServerModeSupported);
        }

        private void InitializeDataGridInternal(IUserLicenseLocalItemStore itemStore, TableDefinition tableDefinition, string layoutStorageSubkey, bool checkPermissions = true) {
            // Initialization is one-time; a second call from either public initializer throws
            // instead of rebinding the grid.
            if (isGridInitialized) {
                throw new InvalidOperationException("The grid is already initialized");
            }
            if (itemStore == null) {
                throw new ArgumentNullException("itemStore");
            }
            if (tableDefinition == null) {
                throw new ArgumentNullException("tableDefinition");
            }

            // A null or empty subkey falls back to "OutlookGrid", even for multi-type grids whose
            // default is "jalsaRenOutlookGrid".
            this.layoutStorageSubkey = string.IsNullOrEmpty(layoutStorageSubkey) ? "OutlookGrid" : layoutStorageSubkey;
            // Marked initialized before InitGridInternal, so a failure inside it still blocks a
            // retry.
            isGridInitialized = true;
            InitGridInternal(itemStore, tableDefinition.DefaultView, checkPermissions);
        }

        /// <summary>
        /// Gets the name of the table for which menu should be created.
        /// </summary>
        /// <param name="rowHandle">The row handle.</param>
        /// <returns>Table name.</returns>
        protected override string GetTableName(int rowHandle) {
            if (IsSingleTypeDataGrid) {
                return TableName;
            }
            // Multi-type grids cannot resolve a row's table themselves; the host must supply it
            // through this event.
            if (FolderNameRequired == null) {
                throw new NotImplementedException("FolderNameRequired event not handled.");
            }
            FolderEventArgs e = new FolderEventArgs(rowHandle);
            FolderNameRequired(this, e);
            return e.FolderName;
        }

        private void PrintSelectedRows(string type) {
            switch (type) {
            // Item printing returns straight away; envelopes and labels go through the remote
            // command with the selected GUIDs.
            case "items":
                PrintSelectedItems(null);
                return;
            case "envelopes":
                PrintEnvelopesOrLabels(type, RemoteCommands.PrintEnvelopes);
                break;
            case "labels":
                PrintEnvelopesOrLabels(type, RemoteCommands.PrintLabels);
                break;
            }
        }

        private void PrintEnvelopesOrLabels(string type, RemoteCommands command) {
            var ids = GetSelectedItemIdentifiers();
            // With nothing selected, no remote command is sent.
            if (ids == null || ids.Length < 1) {
                return;
            }
            var tableArgs = new System.Collections.Hashtable() {
                { "ItemGuids", ids },
                { "Type", type },
                { "Folder", TableName }
            };
            RemoteObjectCaller.ExecuteCommand(command, tableArgs);
        }

        private void DeleteSelectedRows() {
            if (!CanDeleteSelectedItems()) {
                return;
            }
            DeleteSelectedItems(true);
        }

        /// <summary>
        /// Called after menu shown.
        /// </summary>
        /// <remarks>
        /// Should set the state of new created menu items.
        /// </remarks>
        protected override void SetMenuItemStateInternal(object sender, MenuItemEventArgs args) {
            base.SetMenuItemStateInternal(sender, args);
            DXMenuItem menuItem = args.MenuItem;
            // The delete item is re-enabled on each menu show, so lock and permission state
            // follows the current selection.
            if ((string)menuItem.Tag == "MENU_ITEM_DELETE") {
                menuItem.Enabled = CanDeleteSelectedItems();
            }
        }

        /// <summary>
        /// Handles the Click event of the openProjectMenuItem control.
        /// </summary>
        protected override void OpenProjectMenuItemClick(OutlookItem lead) {
            if (lead == null) {
                return;
            }

            var inputParameters = new System.Collections.Hashtable {
                { "LeadItem", lead },
                { "ItemStore", ItemStore }
            };

            ModuleManager.ExecuteFunctionality("Leads", "OpenProjectByLead", inputParameters);
        }


        /// <summary>
        /// Handles the click event of the newMenuItem menu bar control.
        /// </summary>
        /// <remarks>
        /// Opens the new item window.
        /// </remarks>
        protected override void NewMenuItemClick(object sender, System.EventArgs e) {
            OnNewItemClicked();
        }

        /// <summary>
        /// Hanles the click event of the removeMenuItem menu bar control.
        /// </summary>
        /// <remarks>
        /// Removes the currently focused item.
        /// </remarks>
        protected override void RemoveMenuItemClick(object sender, System.EventArgs e) {
            // This path checks CanDeleteSelectedItems before deleting, like the Delete key.
            DeleteSelectedRows();
        }

        /// <inheritdoc />
        protected override void PrintMenuItemClick(string type) {
            PrintSelectedRows(type);
        }

        /// <summary>
        /// Handles the Click event of the saveToDiscMenuItem control.
        /// </summary>
        protected override void SaveToDiskMenuItemClick(object sender, System.EventArgs e) {
            SaveSelectedItemsToDisk();
        }

        /// <summary>
        /// Dispatches the MouseDown event from the grid new item area.
        /// </summary>
        protected override void OnGridViewNewItemRowMouseDown() {
            OnNewItemClicked();
        }

        /// <summary>
        /// Handles the synchronizeWithOutlookMenuItem menu bar control.
        /// </summary>
        /// <param name="synchronize">
        /// if set to <c>true</c>  synchronize; otherwise unsynchronize.
        /// </param>
        protected override void SynchronizeWithOutlookMenuItemClick(bool synchronize) {
            // Returns when the upgrade prompt is shown, meaning the licence lacks Outlook
            // synchronisation.
            if (ItemStore.UserLicenseHelper.ShowUpgradeLicenceWhenFunctionalityIsRestricted(Functionality.Import_SyncWithOutlookSupport)) {
                return;
            }
            var items = LoadSelectedItems();
            if (items.IsEmpty()) {
                return;
            }

            // The counter is 1-based for the "n of total" progress text and advances only when
            // synchronising, since unsynchronising shows no progress.
            int progressItemsCount = 1;
            foreach (var item in items) {
                if (synchronize) {
                    // The caption key depends on each item's folder, so a mixed selection uses a
                    // different progress text per item.
                    string captionName = ("PROGRESS_IMPORT_" + item.FolderName);
                    RemoteObjectCaller.ShowNotification(string.Format(GetCaption(captionName), progressItemsCount, items.Length), NotifyInfoFlags.Info);
                    progressItemsCount++;
                }

                Library.SetSynchronizeWithOutlook(OutlookApplicationManager.Instance, item, synchronize, ItemStore as IOutlookItemStore);
            }
        }

        /// <summary>
        /// Handles the import to outlook menubar item click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected override void ImportToOutlookMenuItemClick(object sender, System.EventArgs e) {
            OutlookItem[] items = LoadSelectedItems();
            if (items.IsEmpty()) {
                return;
            }

            int progressItemsCount = 1;
            // The cast gives null when the store is not an Outlook store, and that null is passed
            // on to the import.
            IOutlookItemStore outlookItemStore = ItemStore as IOutlookItemStore;
            foreach (var item in items) {
                string captionName = ("PROGRESS_IMPORT_" + item.FolderName);
                RemoteObjectCaller.ShowNotification(string.Format(GetCaption(captionName), progressItemsCount, items.Length), NotifyInfoFlags.Info);

                progressItemsCount++;
                Library.ImportItemIntoOutlook(item, OutlookApplicationManager.Instance, outlookItemStore, null);
            }
        }

        #endregion // Actions Definition

        #region Event Handlers

        /// <summary>
        /// Dispatches the KeyDown event from the grid area.
        /// </summary>
        protected override void OnGridViewKeyDown(KeyEventArgs e) {
            // The Delete key goes through the same permission and lock check as the menu before
            // deleting.
            if (e.KeyCode == Keys.Delete) {
                DeleteSelectedRows();
                return;
            }
        }

        /// <summary>
        /// Dispatches the ObjectGridViewRowDoubleClick event from the grid area.
        /// </summary>
        protected override void OnGridViewRowDoubleClick(ItemIdentificator identificator) {
            // Hiding the open item also turns off opening by double-click.
            if (!ShowOpenMenuItem) {
                return;
            }

            base.OnGridViewRowDoubleClick(identificator);
        }

        #endregion // Event Handlers

        #region ObjectOutlookGrid Functions

        /// <summary>
        /// Handles double click event on filter row.
        /// </summary>
        /// <remarks>
        /// It will cause a new outlook item to be created.
        /// </remarks>
        protected override void OnGridViewFilterRowDoubleClick() {
            OnNewItemClicked();
        }

        protected override void GridViewCustomDrawCell(object sender, RowCellCustomDrawEventArgs e) {
            // If we execute custom draw for the indicator column and row handle of the new item pane, then draw new icon
            if (e.RowHandle != DevExpress.XtraGrid.GridControl.NewItemRowHandle || e.Column.AbsoluteIndex != 0) {
                return;
            }
            if (IsNewItemAllowed) {
                Bitmap newRecordIcon = ResourceManager.Instance.GetIconAsBitmap("NewRecord", IconSizes.Size16);
                // Centres the icon in the cell, e.g. a 16 px icon in a 40 px cell starts 12 px
                // from the left edge.
                e.Graphics.DrawImage(newRecordIcon,
                                     e.Bounds.Left + (e.Bounds.Width - newRecordIcon.Width) / 2,
                                     e.Bounds.Top + (e.Bounds.Height - newRecordIcon.Height) / 2);
            }

            // Marked handled even when no icon is drawn, so the cell stays blank when new items
            // are not allowed.
            e.Handled = true;
        }

        /// <summary>
        /// Count of data items
        /// </summary>
        /// <returns>how many items gets loaded</returns>
        protected override int ProvideDataCountInternal() {
            // Deleted items are always excluded; a user filter is wrapped in parentheses so its OR
            // terms cannot escape the AND.
            string criteria = $"ItemState <> {(int)ItemState.Deleted}";
            if (!string.IsNullOrEmpty(Filter)) {
                criteria = $"{criteria} AND ({Filter})";
            }
            return ItemStore.CountItems(criteria, TableName);
        }

        /// <summary>
        /// Used to gather data from server and populate DataSource with it.
        /// </summary>
        protected override object ProvideDataInternal(DataLoadEventArgs args) {
            if (IsServerModeSupported) {
                // Message-loop check: the instant feedback source must be created on the UI
                // thread.
                if (!Application.MessageLoop) {
                    throw new InvalidOperationException("In ServerMode this method has to be called from GUI thread!");
                }
                return GetServerModeDataSource();
            }

            DataSet dsItems = GridDataProvider.ListFolder(TableName, null, true, Filter);
            if (dsItems == null || !dsItems.DataSetHasTables()) {
                return null;
            }
            // Only the first table of the data set is shown, indexed by its "_ID" column.
            return new IndexedDataView(dsItems.Tables[0], "_ID");
        }

        #endregion // ObjectOutlookGrid Functions

        #region Drag & Drop

        /// <inheritdoc />
        public override bool IsDropDataSupported(DataObjectWrapper data) {
            // Dropped files are accepted only when the table's module reports import support;
            // otherwise the base rules decide.
            bool isImportSupported = Convert.ToBoolean(ModuleManager.ExecuteFunctionality(TableName, "IsImportSupported"));
            if (isImportSupported && data.GetDataPresent(DataFormats.FileDrop)) {
                return true;
            }
            return base.IsDropDataSupported(data);
        }

        #endregion // Drag & Drop

        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
                // Releases the server-mode resources along with the designer components.
                DisposeDisposableObjects();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.barManager = new jalsaRen.Core.GUI.Bars.BarManager(this.components);
            this.barAndDockingController = new DevExpress.XtraBars.BarAndDockingController(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barAndDockingController)).BeginInit();
            this.SuspendLayout();
            // 
            // barManager
            // 
            this.barManager.Controller = this.barAndDockingController;
            this.barManager.DockControls.Add(this.barDockControlTop);
            this.barManager.DockControls.Add(this.barDockControlBottom);
            this.barManager.DockControls.Add(this.barDockControlLeft);
            this.barManager.DockControls.Add(this.barDockControlRight);
            this.barManager.Form = this;
            this.barManager.MaxItemId = 0;
            // 
            // barAndDockingController
            // 
            this.barAndDockingController.PropertiesBar.AllowLinkLighting = false;
            // 
            // jalsaRenOutlookGrid
            // 
            this.Appearance.BackColor = System.Drawing.Color.White;
            this.Appearance.Options.UseBackColor = true;
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "jalsaRenOutlookGrid";
            this.Size = new System.Drawing.Size(400, 200);
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barAndDockingController)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
