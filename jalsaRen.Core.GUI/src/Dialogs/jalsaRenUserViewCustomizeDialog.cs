/*
 * Lists the user's private and shared saved grid views in one grid grouped by category, and lets
 * the user reorder views within a group or queue them for deletion; nothing is written until the
 * dialog closes with OK. On load, the private and shared name lists are read from the settings
 * provider and merged into one list bound to the grid. Up and Down swap the Order values of
 * neighbouring rows, and Delete removes a row and renumbers its group. On close with OK, SaveData
 * stores the order of changed views the user may write, then deletes the queued views. Button
 * availability is recalculated on every focus change and after each delete, from the permissions
 * on the focused item and its neighbours.
 */
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Permissions;
using jalsaRen.Core.GUI.Data;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.GUI.SettingsProviders;
using jalsaRen.Core.Interfaces;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Enums;
using jalsaRen.Core.GUI.Lang;
using ModulePermission = jalsaRen.Core.Data.Permissions.ModulePermission;

namespace jalsaRen.Core.GUI.Dialogs
{
    public class jalsaRenUserViewCustomizeDialog : jalsaRenDialog
    {
        #region Fields

        /// <summary>
        /// Used to load each row's item for the permission checks in SetButtonStates, and to supply
        /// the current user's guid when SaveData decides which shared views may be saved.
        /// </summary>
        private readonly IUserLicenseLocalItemStore itemStore;
        private readonly PermissionsManager permissionsManager;
        private readonly UserSettings userSettingsProvider;
        /// <summary>
        /// Both name-list paths are derived from layoutBasePath in the constructor; SaveData picks
        /// one of them per row by its IsShared flag.
        /// </summary>
        private readonly string userViewsNamesPath;
        private readonly string sharedUserViewsNamesPath;
        private readonly string layoutBasePath;
        /// <summary>
        /// Read once at construction; admins may save the order of shared views they do not own.
        /// </summary>
        private readonly bool isInAdminGroup;
        /// <summary>
        /// Deletions are only queued here and are applied in SaveData, so closing with Cancel
        /// discards them.
        /// </summary>
        private readonly List<DeletedView> deletedViewNames = new List<DeletedView>();
        /// <summary>
        /// The same list is bound to gcMain; IsUpperItemAvailable and IsLowerItemAvailable scan it
        /// for the Min or Max Order of a group.
        /// </summary>
        private List<GridUserViewDescriptor> dataSource;
        private IContainer components;
        private DevExpress.XtraEditors.StyleController styleController;
        private DevExpress.XtraGrid.GridControl gcMain;
        private DevExpress.XtraGrid.Views.Grid.GridView gvMain;
        private PrintableLangButton btnOK;
        private GridColumn gcOrder;
        private GridColumn gcName;
        private PrintableLangButton btnCancel;
        private PrintableLangButton btnDelete;
        private PrintableLangButton btnDown;
        private PrintableLangButton btnUp;
        private GridColumn gcShared;
        private GridColumn gcCategory;
        private GridColumn gcItemGuid;

        #endregion

        #region Properties

        /// <summary>
        /// Group rows have handles that are not data rows, so every caller checks IsDataRow before
        /// reading cells.
        /// </summary>
        private int CurrentRowHandle
        {
            get { return gvMain.FocusedRowHandle; }
        }

        #endregion

        #region Constructors

        public jalsaRenUserViewCustomizeDialog(IUserLicenseLocalItemStore itemStore, UserSettings userSettingsProvider,
            string layoutBasePath)
        {
            if (itemStore == null) throw new ArgumentNullException("itemStore");
            if (userSettingsProvider == null) throw new ArgumentNullException("userSettingsProvider");
            // An empty path is rejected as well, with the same exception type as null.
            if (string.IsNullOrEmpty(layoutBasePath)) throw new ArgumentNullException("layoutBasePath");

            InitializeComponent();

            this.itemStore = itemStore;
            this.permissionsManager = PermissionsManager.Create(itemStore);
            this.userSettingsProvider = userSettingsProvider;
            this.userViewsNamesPath = LayoutPathProvider.GetUserViewNamesPath(layoutBasePath,
                GridViewType.UserViews);
            this.sharedUserViewsNamesPath = LayoutPathProvider.GetUserViewNamesPath(layoutBasePath,
                GridViewType.SharedUserViews);
            this.layoutBasePath = layoutBasePath;
            this.isInAdminGroup = permissionsManager.IsInAdminGroup;
        }

        #endregion

        #region event handlers

        private void jalsaRenUserViewCustomizeDialog_Load(object sender, System.EventArgs e)
        {
            // The resource captions replace the literal text set in InitializeComponent.
            Text = ResourceManager.GetResourceString("UserViews_ViewsCustomization");
            gcOrder.Caption = ResourceManager.GetResourceString("UserViews_ViewsCustomization_Order");
            gcName.Caption = ResourceManager.GetResourceString("UserViews_ViewsCustomization_Name");
            gcShared.Caption = ResourceManager.GetResourceString("UserViews_ViewsCustomization_Shared");
            LoadData();
        }

        private void jalsaRenUserViewCustomizeDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only OK persists anything; Cancel discards both the reordering and the queued
            // deletions.
            if (this.DialogResult == DialogResult.OK)
            {
                SaveData();
            }
        }

        private void btnDelete_Click(object sender, System.EventArgs e)
        {
            DeleteSelectedRow();
        }

        private void btnUp_Click(object sender, System.EventArgs e)
        {
            MoveSelectedRowUp();
        }

        private void btnDown_Click(object sender, System.EventArgs e)
        {
            MoveSelectedRowDown();
        }

        #endregion

        #region helper methods

        private void DeleteSelectedRow()
        {
            int focusedRowHandle = this.CurrentRowHandle;
            if (!gvMain.IsDataRow(focusedRowHandle))
            {
                return;
            }

            // Reads the stored view name through the "Name" field, not the DisplayText field shown
            // in gcName, because that stored name is what DeleteUserView needs.
            var viewName = (string)gvMain.GetRowCellValue(focusedRowHandle, "Name");
            bool isShared = (bool)gvMain.GetRowCellValue(focusedRowHandle, gcShared);
            this.deletedViewNames.Add(new DeletedView(viewName, isShared));
            gvMain.DeleteRow(focusedRowHandle);

            // Closes the gap left by the removed row; for example, private orders 1,2,3 with 2
            // deleted become 1,2.
            this.RebuildOrderNumbers();

            this.SetButtonStates();
        }

        private bool IsUpperItemAvailable(int focusedRowHandle)
        {
            int orderNumber = (int)gvMain.GetRowCellValue(focusedRowHandle, gcOrder);
            bool isShared = (bool)gvMain.GetRowCellValue(focusedRowHandle, gcShared);
            // Example: if the shared rows hold orders 1 to 4, a focused shared row with order 1
            // gives false, so it cannot move up.
            var minOrderNumber = dataSource.Where(x => x.IsShared == isShared).Min(x => x.Order);
            return orderNumber > minOrderNumber;
        }

        private void MoveSelectedRowUp()
        {
            int focusedRowHandle = this.CurrentRowHandle;
            if (!gvMain.IsDataRow(focusedRowHandle))
            {
                return;
            }

            // Re-sorting is deferred until both Order values are set, so neither row moves between
            // the two SetRowCellValue calls.
            gvMain.BeginDataUpdate();
            try
            {
                // The row sort is Category, then Shared, then Order, and the focused order is
                // above its group minimum, so handle minus one is the previous row of the same
                // group.
                if (IsUpperItemAvailable(focusedRowHandle))
                {
                    int orderNumber = (int)gvMain.GetRowCellValue(focusedRowHandle, gcOrder);
                    gvMain.SetRowCellValue(focusedRowHandle, gcOrder,
                        gvMain.GetRowCellValue(focusedRowHandle - 1, gcOrder));
                    gvMain.SetRowCellValue(focusedRowHandle - 1, gcOrder, orderNumber);
                    // After the deferred sort, the moved item sits one handle higher, so focus
                    // follows it.
                    gvMain.FocusedRowHandle = focusedRowHandle - 1;
                }
            }
            finally
            {
                gvMain.EndDataUpdate();
            }
        }

        private bool IsLowerItemAvailable(int focusedRowHandle)
        {
            int orderNumber = (int)gvMain.GetRowCellValue(focusedRowHandle, gcOrder);
            bool isShared = (bool)gvMain.GetRowCellValue(focusedRowHandle, gcShared);
            var maxOrderNumber = dataSource.Where(x => x.IsShared == isShared).Max(x => x.Order);
            // Example: shared orders 1 to 4 with the focused order at 4 gives false, which
            // disables Down.
            return orderNumber < maxOrderNumber;
        }

        private void MoveSelectedRowDown()
        {
            int focusedRowHandle = this.CurrentRowHandle;
            if (!gvMain.IsDataRow(focusedRowHandle))
            {
                return;
            }

            gvMain.BeginDataUpdate();
            try
            {
                if (IsLowerItemAvailable(focusedRowHandle))
                {
                    // Mirrors MoveSelectedRowUp, swapping the Order value with the next row of the
                    // same group.
                    int orderNumber = (int)gvMain.GetRowCellValue(focusedRowHandle, gcOrder);
                    gvMain.SetRowCellValue(focusedRowHandle, gcOrder,
                        gvMain.GetRowCellValue(focusedRowHandle + 1, gcOrder));
                    gvMain.SetRowCellValue(focusedRowHandle + 1, gcOrder, orderNumber);
                    gvMain.FocusedRowHandle = focusedRowHandle + 1;
                }
            }
            finally
            {
                gvMain.EndDataUpdate();
            }
        }

        /// <summary>
        /// Walks the rows in display order and numbers each group from 1, restarting whenever
        /// IsShared changes. For example, private rows 1,3 and shared rows 2,4 become 1,2 and 1,2.
        /// The values are written straight to the descriptor objects.
        /// </summary>
        private void RebuildOrderNumbers()
        {
            gvMain.BeginUpdate();
            try
            {
                int orderCounter = 1;
                bool isCurrentGroupShared = false;
                for (int i = 0; i < gvMain.RowCount; i++)
                {
                    if (gvMain.IsDataRow(i))
                    {
                        var row = (GridUserViewDescriptor)gvMain.GetRow(i);
                        if (isCurrentGroupShared != row.IsShared)
                        {
                            orderCounter = 1;
                            isCurrentGroupShared = row.IsShared;
                        }
                        row.Order = orderCounter++;
                    }
                }
            }
            finally
            {
                gvMain.EndUpdate();
            }
        }

        private void LoadData()
        {
            GridUserViewDescriptor[] userVievDescriptors = userSettingsProvider.GetUserViews(userViewsNamesPath);
            GridUserViewDescriptor[] sharedUserViewDescriptors = userSettingsProvider.GetUserViews(
                sharedUserViewsNamesPath);

            // Union drops entries that the descriptor's equality treats as duplicates; the grid
            // and dataSource share this one list.
            gcMain.DataSource = dataSource = userVievDescriptors.Union(sharedUserViewDescriptors).ToList();

            // The view hides its expand and collapse buttons, so the groups are opened here.
            gvMain.ExpandAllGroups();
        }

        private void SaveData()
        {
            // Input is blocked while saving; the finally block re-enables the form even if a row
            // throws.
            Cursor = Cursors.WaitCursor;
            this.Enabled = false;
            try
            {
                for (int i = 0; i < gvMain.RowCount; i++)
                {
                    if (gvMain.IsValidRowHandle(i))
                    {
                        var viewDescriptor = gvMain.GetRow(i) as GridUserViewDescriptor;
                        if (viewDescriptor == null)
                        {
                            // The exception propagates out of FormClosing after the cursor and
                            // enabled state are restored.
                            throw new InvalidOperationException(
                                "Grid row object should be object of GridUserViewDescriptor type");
                        }

                        if (viewDescriptor.IsChanged)
                        {
                            // A changed row is saved if the user is an admin, the view is private,
                            // or the user owns the shared view; other changes are silently
                            // skipped.
                            if (isInAdminGroup || !viewDescriptor.IsShared ||
                                viewDescriptor.OwnerGuid == itemStore.UserGuid)
                            {
                                userSettingsProvider.SetUserViewNameOrder(
                                    viewDescriptor.Name,
                                    viewDescriptor.Order,
                                    viewDescriptor.IsShared ? sharedUserViewsNamesPath : userViewsNamesPath,
                                    viewDescriptor.IsShared);
                            }
                        }
                    }
                }

                // Deletions run after the order updates; they take the base layout path rather
                // than a name-list path.
                foreach (var viewName in deletedViewNames)
                {
                    this.userSettingsProvider.DeleteUserView(viewName.ViewName, layoutBasePath, viewName.IsShared);
                }
            }
            finally
            {
                this.Enabled = true;
                Cursor = Cursors.Default;
            }
        }

        private void gvMain_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            SetButtonStates();
        }

        private void OnGridViewCustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
        {
            if (e.Column != gcCategory)
            {
                return;
            }

            // Only the group handle picks the text: -1 shows the private caption and any other
            // handle shows the shared one. This relies on the private group sorting first.
            e.DisplayText = e.GroupRowHandle == -1
                ? ResourceManager.GetResourceString("UserViews_ViewsCustomization_Private")
                : ResourceManager.GetResourceString("UserViews_ViewsCustomization_Shared");
        }

        /// <summary>
        /// Sets delete, up and down buttons availability.
        /// </summary>
        private void SetButtonStates()
        {
            int focusedRowHandle = CurrentRowHandle;
            if (!gvMain.IsDataRow(focusedRowHandle))
            {
                // no selected row - disable all buttons
                btnUp.Enabled = false;
                btnDown.Enabled = false;
                btnDelete.Enabled = false;
                return;
            }

            // Each focus change loads up to three items: the focused row and its neighbours above
            // and below.
            var currentItemGuid = (Guid)gvMain.GetRowCellValue(focusedRowHandle, gcItemGuid);
            OutlookItem currentItem = itemStore.LoadItem(currentItemGuid, "UserSettings");

            bool isUserWriteCurrentItem = permissionsManager.RequestModulePermission(ModulePermission.mpEdit,
                    currentItem);

            bool isUserDeleteCurrentItem = permissionsManager.RequestModulePermission(
                ModulePermission.Delete, currentItem);

            btnUp.Enabled = false;
            btnDown.Enabled = false;
            // Delete depends only on the delete permission for the focused item, not on its
            // position in the group.
            btnDelete.Enabled = isUserDeleteCurrentItem;

            // up button
            bool isUpperItemAvailable = IsUpperItemAvailable(focusedRowHandle);
            if (isUpperItemAvailable)
            {
                bool isUpperItemAvailableToUserToWrite = false;
                // Up needs edit rights on both items, because a move rewrites the Order value of
                // both rows.
                if (gvMain.IsValidRowHandle(focusedRowHandle - 1))
                {
                    var upperItemGuid = (Guid)gvMain.GetRowCellValue(focusedRowHandle - 1, gcItemGuid);
                    OutlookItem upperItem = itemStore.LoadItem(upperItemGuid, "UserSettings");
                    isUpperItemAvailableToUserToWrite = permissionsManager.RequestModulePermission(
                        ModulePermission.mpEdit, upperItem);
                }

                // Non-short-circuit & on two bools gives the same result as the && used for Down.
                btnUp.Enabled = isUserWriteCurrentItem & isUpperItemAvailableToUserToWrite;
            }

            // down button
            bool isLowerItemAvailable = IsLowerItemAvailable(focusedRowHandle);
            if (isLowerItemAvailable)
            {
                bool isLowerItemAvailableToUserToWrite = false;
                if (gvMain.IsValidRowHandle(focusedRowHandle + 1))
                {
                    var lowerItemGuid = (Guid)gvMain.GetRowCellValue(focusedRowHandle + 1, gcItemGuid);
                    OutlookItem lowerItem = itemStore.LoadItem(lowerItemGuid, "UserSettings");
                    isLowerItemAvailableToUserToWrite = permissionsManager.RequestModulePermission(
                        ModulePermission.mpEdit, lowerItem);
                }

                btnDown.Enabled = isUserWriteCurrentItem && isLowerItemAvailableToUserToWrite;
            }
        }

        #endregion

        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is only disposed when it is set.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.gcMain = new DevExpress.XtraGrid.GridControl();
            this.gvMain = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcOrder = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcShared = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcCategory = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcItemGuid = new DevExpress.XtraGrid.Columns.GridColumn();
            this.btnOK = new PrintableLangButton();
            this.btnCancel = new PrintableLangButton();
            this.btnDelete = new PrintableLangButton();
            this.btnDown = new PrintableLangButton();
            this.btnUp = new PrintableLangButton();
            this.styleController = new DevExpress.XtraEditors.StyleController(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.styleController)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvMain)).BeginInit();
            this.SuspendLayout();
            // 
            // gcMain
            // 
            this.gcMain.Location = new System.Drawing.Point(12, 12);
            this.gcMain.MainView = this.gvMain;
            this.gcMain.Name = "gcMain";
            this.gcMain.Size = new System.Drawing.Size(500, 272);
            this.gcMain.TabIndex = 0;
            this.gcMain.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvMain});
            // 
            // gvMain
            // 
            this.gvMain.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcOrder,
            this.gcName,
            this.gcShared,
            this.gcCategory,
            this.gcItemGuid});
            this.gvMain.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gvMain.GridControl = this.gcMain;
            this.gvMain.GroupCount = 1;
            this.gvMain.GroupFormat = "{1}";
            this.gvMain.Name = "gvMain";
            this.gvMain.OptionsBehavior.Editable = false;
            this.gvMain.OptionsCustomization.AllowColumnMoving = false;
            this.gvMain.OptionsCustomization.AllowColumnResizing = false;
            this.gvMain.OptionsCustomization.AllowFilter = false;
            this.gvMain.OptionsCustomization.AllowGroup = false;
            this.gvMain.OptionsCustomization.AllowMergedGrouping = DevExpress.Utils.DefaultBoolean.False;
            this.gvMain.OptionsCustomization.AllowQuickHideColumns = false;
            this.gvMain.OptionsCustomization.AllowSort = false;
            this.gvMain.OptionsMenu.EnableColumnMenu = false;
            this.gvMain.OptionsMenu.EnableGroupPanelMenu = false;
            this.gvMain.OptionsView.ShowGroupExpandCollapseButtons = false;
            this.gvMain.OptionsView.ShowGroupPanel = false;
            this.gvMain.OptionsView.ShowIndicator = false;
            this.gvMain.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gcCategory, DevExpress.Data.ColumnSortOrder.Ascending),
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gcShared, DevExpress.Data.ColumnSortOrder.Ascending),
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gcOrder, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.gvMain.FocusedRowChanged += new FocusedRowChangedEventHandler(this.gvMain_FocusedRowChanged);
            this.gvMain.CustomColumnDisplayText +=this.OnGridViewCustomColumnDisplayText;
            // 
            // gcOrder
            // 
            this.gcOrder.Caption = "Order";
            this.gcOrder.FieldName = "Order";
            this.gcOrder.Name = "gcOrder";
            this.gcOrder.OptionsColumn.AllowEdit = false;
            this.gcOrder.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gcOrder.OptionsColumn.FixedWidth = true;
            this.gcOrder.OptionsColumn.ReadOnly = true;
            this.gcOrder.Visible = true;
            this.gcOrder.VisibleIndex = 0;
            this.gcOrder.Width = 88;
            // 
            // gcName
            // 
            this.gcName.Caption = "Name";
            this.gcName.FieldName = "DisplayText";
            this.gcName.Name = "gcName";
            this.gcName.OptionsColumn.AllowEdit = false;
            this.gcName.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gcName.OptionsColumn.ReadOnly = true;
            this.gcName.Visible = true;
            this.gcName.VisibleIndex = 1;
            this.gcName.Width = 492;
            // 
            // gcShared
            // 
            this.gcShared.Caption = "Shared";
            this.gcShared.FieldName = "IsShared";
            this.gcShared.Name = "gcShared";
            // 
            // gcCategory
            // 
            this.gcCategory.FieldName = "Category";
            this.gcCategory.Name = "gcCategory";
            this.gcCategory.Visible = true;
            this.gcCategory.VisibleIndex = 2;
            // 
            // gcItemGuid
            // 
            this.gcItemGuid.Caption = "ItemID";
            this.gcItemGuid.FieldName = "ItemGuid";
            this.gcItemGuid.Name = "gcItemGuid";
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(356, 290);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "OK";
            this.btnOK.Translate = "OK";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(437, 290);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Translate = "Cancel";
            // 
            // btnDelete
            // 
            this.btnDelete.Location = new System.Drawing.Point(12, 290);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(75, 23);
            this.btnDelete.TabIndex = 1;
            this.btnDelete.Text = "Delete";
            this.btnDelete.Translate = "Delete";
            this.btnDelete.Click += new EventHandler(this.btnDelete_Click);
            // 
            // btnDown
            // 
            this.btnDown.Location = new System.Drawing.Point(205, 290);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new System.Drawing.Size(75, 23);
            this.btnDown.TabIndex = 3;
            this.btnDown.Text = "Down";
            this.btnDown.Translate = "Down";
            this.btnDown.Click += new EventHandler(this.btnDown_Click);
            // 
            // btnUp
            // 
            this.btnUp.Location = new System.Drawing.Point(124, 290);
            this.btnUp.Name = "btnUp";
            this.btnUp.Size = new System.Drawing.Size(75, 23);
            this.btnUp.TabIndex = 2;
            this.btnUp.Text = "Up";
            this.btnUp.Translate = "Up";
            this.btnUp.Click += new EventHandler(this.btnUp_Click);
            // 
            // jalsaRenUserViewCustomizeDialog
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(529, 325);
            this.Controls.Add(this.btnDown);
            this.Controls.Add(this.btnUp);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.gcMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "jalsaRenUserViewCustomizeDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Views customization";
            this.FormClosing += new FormClosingEventHandler(this.jalsaRenUserViewCustomizeDialog_FormClosing);
            this.Load += new EventHandler(this.jalsaRenUserViewCustomizeDialog_Load);
            ((System.ComponentModel.ISupportInitialize)(this.styleController)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvMain)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        #endregion

        #region deleted view

        /// <summary>
        /// Holds the name and shared flag of a view queued for deletion until SaveData applies it.
        /// </summary>
        private class DeletedView
        {
            public string ViewName { get; private set; }

            public bool IsShared { get; private set; }

            public DeletedView(string viewName, bool isShared)
            {
                // A row with an empty name throws here, before DeleteSelectedRow removes it from
                // the grid.
                if (string.IsNullOrEmpty(viewName)) throw new ArgumentNullException("viewName");

                this.ViewName = viewName;
                this.IsShared = isShared;
            }

            public override int GetHashCode()
            {
                // Equal instances have the same name and flag, so they produce the same sum, which
                // keeps the hash consistent with Equals.
                return ViewName.GetHashCode() + IsShared.GetHashCode();
            }

            public override bool Equals(object obj)
            {
                // Null or any other type compares unequal.
                if (!(obj is DeletedView)) return false;

                return ViewName == ((DeletedView)obj).ViewName && IsShared == ((DeletedView)obj).IsShared;
            }
        }

        #endregion
    }
}
