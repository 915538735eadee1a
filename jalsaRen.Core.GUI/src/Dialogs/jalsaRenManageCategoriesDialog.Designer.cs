using DevExpress.XtraGrid.Views.Grid;
using jalsaRen.Core.GUI.Lang;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;

namespace jalsaRen.Core.GUI.Dialogs
{
    partial class jalsaRenManageCategoriesDialog
    {
        System.ComponentModel.IContainer components = null;

        DevExpress.XtraEditors.Repository.RepositoryItemTextEdit categoryNameRepositoryItem;
        DevExpress.XtraGrid.GridControl gridControl;
        DevExpress.XtraGrid.Views.Grid.GridView gridView;
        PrintableLangButton btnOK;
        private DevExpress.XtraGrid.Columns.GridColumn gcCategoryName;
        PrintableLangButton btnCancel;
        private DevExpress.XtraGrid.Columns.GridColumn gcItemGuid;
        PrintableLangButton btnDelete;
        private DevExpress.XtraGrid.Columns.GridColumn gcDeleted;

        protected override void Dispose(bool disposing)
        {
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
            this.gridControl = new DevExpress.XtraGrid.GridControl();
            this.gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcItemGuid = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcCategoryName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.categoryNameRepositoryItem = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.gcDeleted = new DevExpress.XtraGrid.Columns.GridColumn();
            this.btnOK = new jalsaRen.Core.GUI.Lang.PrintableLangButton();
            this.btnCancel = new jalsaRen.Core.GUI.Lang.PrintableLangButton();
            this.btnDelete = new jalsaRen.Core.GUI.Lang.PrintableLangButton();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.categoryNameRepositoryItem)).BeginInit();
            this.SuspendLayout();
            // 
            // gridControl
            // 
            this.gridControl.Location = new System.Drawing.Point(12, 12);
            this.gridControl.MainView = this.gridView;
            this.gridControl.Name = "gridControl";
            this.gridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.categoryNameRepositoryItem});
            this.gridControl.Size = new System.Drawing.Size(500, 272);
            this.gridControl.TabIndex = 0;
            this.gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView});
            // 
            // gridView
            // 
            this.gridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcItemGuid,
            this.gcCategoryName,
            this.gcDeleted});
            this.gridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.CellFocus;
            this.gridView.GridControl = this.gridControl;
            this.gridView.GroupFormat = "{1}";
            this.gridView.Name = "gridView";
            this.gridView.OptionsBehavior.EditorShowMode = DevExpress.Utils.EditorShowMode.MouseDown;
            this.gridView.OptionsCustomization.AllowColumnMoving = false;
            this.gridView.OptionsCustomization.AllowColumnResizing = false;
            this.gridView.OptionsCustomization.AllowFilter = false;
            this.gridView.OptionsCustomization.AllowGroup = false;
            this.gridView.OptionsCustomization.AllowMergedGrouping = DevExpress.Utils.DefaultBoolean.True;
            this.gridView.OptionsCustomization.AllowQuickHideColumns = false;
            this.gridView.OptionsEditForm.ShowOnDoubleClick = DevExpress.Utils.DefaultBoolean.False;
            this.gridView.OptionsFilter.AllowFilterEditor = false;
            this.gridView.OptionsMenu.EnableColumnMenu = false;
            this.gridView.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridView.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.gridView.OptionsView.ShowGroupExpandCollapseButtons = false;
            this.gridView.OptionsView.ShowGroupPanel = false;
            this.gridView.OptionsView.ShowIndicator = false;
            this.gridView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gcCategoryName, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.gridView.PopupMenuShowing += OnGridViewPopupMenuShowing;
            this.gridView.ShowingEditor += OnGridViewShowingEditor;
            this.gridView.FocusedRowChanged += OnGridViewFocusedRowChanged;
            this.gridView.KeyDown += OnGridViewKeyDown;
            this.gridView.ValidatingEditor += OnGridViewValidatingEditor;
            // 
            // gcItemGuid
            // 
            this.gcItemGuid.FieldName = "ItemGUID";
            this.gcItemGuid.Name = "gcItemGuid";
            // 
            // gcCategoryName
            // 
            this.gcCategoryName.Caption = "CategoryName";
            this.gcCategoryName.ColumnEdit = this.categoryNameRepositoryItem;
            this.gcCategoryName.FieldName = "NewCategoryName";
            this.gcCategoryName.Name = "gcCategoryName";
            this.gcCategoryName.Visible = true;
            this.gcCategoryName.VisibleIndex = 0;
            this.gcCategoryName.Width = 492;
            // 
            // categoryNameRepositoryItem
            // 
            this.categoryNameRepositoryItem.AutoHeight = false;
            this.categoryNameRepositoryItem.Name = "categoryNameRepositoryItem";
            // 
            // gcDeleted
            // 
            this.gcDeleted.Caption = "Deleted";
            this.gcDeleted.FieldName = "Deleted";
            this.gcDeleted.Name = "gcDeleted";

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
            this.btnOK.Click += OnOkButtonClick;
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
            this.btnCancel.Click += OnCancelButtonClick;
            // 
            // btnDelete
            // 
            this.btnDelete.Location = new System.Drawing.Point(12, 290);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(75, 23);
            this.btnDelete.TabIndex = 1;
            this.btnDelete.Text = "Delete";
            this.btnDelete.Translate = "Delete";
            this.btnDelete.Click += OnDeleteButtonClick;
            // 
            // jalsaRenManageCategoriesDialog
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(529, 325);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.gridControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "jalsaRenManageCategoriesDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Manage Categories";
            this.FormClosing += OnFormClosing;
            ((System.ComponentModel.ISupportInitialize)(this.gridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.categoryNameRepositoryItem)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
