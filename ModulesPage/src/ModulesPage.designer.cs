namespace ModulesPage {
    partial class ModulesPage {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.splitMain = new DevExpress.XtraEditors.SplitContainerControl();
            this.grdGroups = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdPermissions = new DevExpress.XtraGrid.GridControl();
            this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn3 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn4 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryLookupView = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.gridColumn5 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryLookupCreate = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.gridColumn6 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn7 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn8 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn9 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryViewEditDelete = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.repositoryCreate = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.bindingGroups = new System.Windows.Forms.BindingSource(this.components);
            this.modulesDataSet = new ModulesDataSet();
            this.bindingPermissions = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.splitMain)).BeginInit();
            this.splitMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdGroups)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdPermissions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryLookupView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryLookupCreate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryViewEditDelete)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryCreate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingGroups)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.modulesDataSet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingPermissions)).BeginInit();
            this.SuspendLayout();
            // 
            // splitMain
            // 
            this.splitMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitMain.Location = new System.Drawing.Point(0, 0);
            this.splitMain.Name = "splitMain";
            // 
            // splitMain.Panel1
            // 
            this.splitMain.Panel1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.splitMain.Panel1.Controls.Add(this.grdGroups);
            this.splitMain.Panel1.Text = "Panel1";
            // 
            // splitMain.Panel2
            // 
            this.splitMain.Panel2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.splitMain.Panel2.Controls.Add(this.grdPermissions);
            this.splitMain.Panel2.Text = "Panel2";
            this.splitMain.Size = new System.Drawing.Size(448, 408);
            this.splitMain.SplitterPosition = 135;
            this.splitMain.TabIndex = 0;
            this.splitMain.Text = "splitContainerControl1";
            this.splitMain.SplitterMoved += new System.EventHandler(this.splitMain_SplitterMoved);
            // 
            // grdGroups
            // 
            this.grdGroups.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // grdGroups.EmbeddedNavigator
            // 
            this.grdGroups.EmbeddedNavigator.Name = "";
            this.grdGroups.Location = new System.Drawing.Point(0, 0);
            this.grdGroups.MainView = this.gridView1;
            this.grdGroups.Name = "grdGroups";
            this.grdGroups.Size = new System.Drawing.Size(135, 408);
            this.grdGroups.TabIndex = 0;
            this.grdGroups.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn1,
            this.gridColumn2});
            this.gridView1.GridControl = this.grdGroups;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsMenu.EnableColumnMenu = false;
            this.gridView1.OptionsMenu.EnableFooterMenu = false;
            this.gridView1.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridView1.OptionsSelection.InvertSelection = true;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            this.gridView1.OptionsView.ShowIndicator = false;
            this.gridView1.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridView1_FocusedRowChanged);
            // 
            // gridColumn1
            // 
            this.gridColumn1.Caption = "Groups";
            this.gridColumn1.FieldName = "GroupName";
            this.gridColumn1.Name = "gridColumn1";
            this.gridColumn1.OptionsColumn.AllowEdit = false;
            this.gridColumn1.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumn1.Visible = true;
            this.gridColumn1.VisibleIndex = 0;
            // 
            // gridColumn2
            // 
            this.gridColumn2.Caption = "gridColumn2";
            this.gridColumn2.FieldName = "ItemID";
            this.gridColumn2.Name = "gridColumn2";
            // 
            // grdPermissions
            // 
            this.grdPermissions.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // grdPermissions.EmbeddedNavigator
            // 
            this.grdPermissions.EmbeddedNavigator.Name = "";
            this.grdPermissions.Location = new System.Drawing.Point(0, 0);
            this.grdPermissions.MainView = this.gridView2;
            this.grdPermissions.Name = "grdPermissions";
            this.grdPermissions.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryViewEditDelete,
            this.repositoryCreate,
            this.repositoryLookupView,
            this.repositoryLookupCreate});
            this.grdPermissions.Size = new System.Drawing.Size(307, 408);
            this.grdPermissions.TabIndex = 0;
            this.grdPermissions.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView2});
            // 
            // gridView2
            // 
            this.gridView2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.gridView2.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn3,
            this.gridColumn4,
            this.gridColumn5,
            this.gridColumn6,
            this.gridColumn7,
            this.gridColumn8,
            this.gridColumn9});
            this.gridView2.GridControl = this.grdPermissions;
            this.gridView2.Name = "gridView2";
            this.gridView2.OptionsCustomization.AllowSort = false;
            this.gridView2.OptionsMenu.EnableColumnMenu = false;
            this.gridView2.OptionsMenu.EnableFooterMenu = false;
            this.gridView2.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridView2.OptionsView.ShowGroupPanel = false;
            this.gridView2.OptionsView.ShowIndicator = false;
            this.gridView2.CellValueChanging += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.gridView2_CellValueChanging);
            // 
            // gridColumn3
            // 
            this.gridColumn3.Caption = "Module";
            this.gridColumn3.FieldName = "Folder";
            this.gridColumn3.Name = "gridColumn3";
            this.gridColumn3.OptionsColumn.AllowEdit = false;
            this.gridColumn3.Visible = true;
            this.gridColumn3.VisibleIndex = 0;
            // 
            // gridColumn4
            // 
            this.gridColumn4.Caption = "View";
            this.gridColumn4.ColumnEdit = this.repositoryLookupView;
            this.gridColumn4.FieldName = "View";
            this.gridColumn4.Name = "gridColumn4";
            this.gridColumn4.Visible = true;
            this.gridColumn4.VisibleIndex = 1;
            // 
            // repositoryLookupView
            // 
            this.repositoryLookupView.AutoHeight = false;
            this.repositoryLookupView.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryLookupView.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("PermissionText", "Permission", 20, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Default, DevExpress.Data.ColumnSortOrder.None)});
            this.repositoryLookupView.Name = "repositoryLookupView";
            this.repositoryLookupView.NullText = "NONE";
            // 
            // gridColumn5
            // 
            this.gridColumn5.Caption = "Create";
            this.gridColumn5.ColumnEdit = this.repositoryLookupCreate;
            this.gridColumn5.FieldName = "Create";
            this.gridColumn5.Name = "gridColumn5";
            this.gridColumn5.Visible = true;
            this.gridColumn5.VisibleIndex = 2;
            // 
            // repositoryLookupCreate
            // 
            this.repositoryLookupCreate.AutoHeight = false;
            this.repositoryLookupCreate.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryLookupCreate.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("PermissionText", "Permission", 20, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Default, DevExpress.Data.ColumnSortOrder.None)});
            this.repositoryLookupCreate.Name = "repositoryLookupCreate";
            this.repositoryLookupCreate.NullText = "NONE";
            // 
            // gridColumn6
            // 
            this.gridColumn6.Caption = "Edit";
            this.gridColumn6.ColumnEdit = this.repositoryLookupView;
            this.gridColumn6.FieldName = "Edit";
            this.gridColumn6.Name = "gridColumn6";
            this.gridColumn6.Visible = true;
            this.gridColumn6.VisibleIndex = 3;
            // 
            // gridColumn7
            // 
            this.gridColumn7.Caption = "Delete";
            this.gridColumn7.ColumnEdit = this.repositoryLookupView;
            this.gridColumn7.FieldName = "Delete";
            this.gridColumn7.Name = "gridColumn7";
            this.gridColumn7.Visible = true;
            this.gridColumn7.VisibleIndex = 4;
            // 
            // gridColumn8
            // 
            this.gridColumn8.Caption = "gridColumn8";
            this.gridColumn8.FieldName = "GroupID";
            this.gridColumn8.Name = "gridColumn8";
            // 
            // gridColumn9
            // 
            this.gridColumn9.Caption = "gridColumn9";
            this.gridColumn9.FieldName = "ObjectTypeID";
            this.gridColumn9.Name = "gridColumn9";
            // 
            // repositoryViewEditDelete
            // 
            this.repositoryViewEditDelete.AutoHeight = false;
            this.repositoryViewEditDelete.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryViewEditDelete.Name = "repositoryViewEditDelete";
            this.repositoryViewEditDelete.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            // 
            // repositoryCreate
            // 
            this.repositoryCreate.AutoHeight = false;
            this.repositoryCreate.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryCreate.Name = "repositoryCreate";
            // 
            // bindingGroups
            // 
            this.bindingGroups.DataMember = "Groups";
            this.bindingGroups.DataSource = this.modulesDataSet;
            this.bindingGroups.Sort = "GroupName ASC";
            // 
            // modulesDataSet
            // 
            this.modulesDataSet.DataSetName = "ModulesDataSet";
            this.modulesDataSet.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // bindingPermissions
            // 
            this.bindingPermissions.DataMember = "ModulePermissions";
            this.bindingPermissions.DataSource = this.modulesDataSet;
            this.bindingPermissions.Sort = "FOLDER ASC";
            // 
            // ModulesPage
            // 
            this.Controls.Add(this.splitMain);
            this.Size = new System.Drawing.Size(448, 408);
            this.Load += new System.EventHandler(this.ModulesPage_Load);
            ((System.ComponentModel.ISupportInitialize)(this.splitMain)).EndInit();
            this.splitMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdGroups)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdPermissions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryLookupView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryLookupCreate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryViewEditDelete)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryCreate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingGroups)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.modulesDataSet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingPermissions)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.SplitContainerControl splitMain;
        private DevExpress.XtraGrid.GridControl grdGroups;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private System.Windows.Forms.BindingSource bindingGroups;
        private ModulesDataSet modulesDataSet;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
        private DevExpress.XtraGrid.GridControl grdPermissions;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
        private System.Windows.Forms.BindingSource bindingPermissions;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn3;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn4;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn5;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn6;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn7;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn8;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn9;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryViewEditDelete;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryCreate;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryLookupView;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryLookupCreate;
    }
}
