namespace jalsaRen.Core.Administration.Pages.WorkflowPage
{
    partial class DiagramsPage
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.gridWorkflowDiagrams = new jalsaRen.Core.Administration.AdministrationPage.Controls.PageGridControl();
            this.grvWorkflowDiagrams = new jalsaRen.Core.Administration.AdministrationPage.Controls.PageGridView();
            this.gcName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcItemGuid = new DevExpress.XtraGrid.Columns.GridColumn();
            this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            this.grdStates = new jalsaRen.Core.Administration.AdministrationPage.Controls.PageGridControl();
            this.grvStates = new jalsaRen.Core.Administration.AdministrationPage.Controls.PageGridView();
            this.gridColumn3 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn4 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn5 = new DevExpress.XtraGrid.Columns.GridColumn();
            ((System.ComponentModel.ISupportInitialize)(this.gridWorkflowDiagrams)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grvWorkflowDiagrams)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1.Panel1)).BeginInit();
            this.splitContainerControl1.Panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1.Panel2)).BeginInit();
            this.splitContainerControl1.Panel2.SuspendLayout();
            this.splitContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdStates)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grvStates)).BeginInit();
            this.SuspendLayout();
            // 
            // gridWorkflowDiagrams
            // 
            this.gridWorkflowDiagrams.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridWorkflowDiagrams.Location = new System.Drawing.Point(0, 0);
            this.gridWorkflowDiagrams.MainView = this.grvWorkflowDiagrams;
            this.gridWorkflowDiagrams.Name = "gridWorkflowDiagrams";
            this.gridWorkflowDiagrams.Size = new System.Drawing.Size(207, 344);
            this.gridWorkflowDiagrams.TabIndex = 0;
            this.gridWorkflowDiagrams.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.grvWorkflowDiagrams});
            this.gridWorkflowDiagrams.RowDoubleClick += new System.EventHandler(this.gridWorkflowDiagrams_RowDoubleClick);
            this.gridWorkflowDiagrams.KeyUp += new System.Windows.Forms.KeyEventHandler(this.gridWorkflowDiagrams_KeyUp);
            // 
            // grvWorkflowDiagrams
            // 
            this.grvWorkflowDiagrams.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.grvWorkflowDiagrams.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcName,
            this.gcItemGuid});
            this.grvWorkflowDiagrams.GridControl = this.gridWorkflowDiagrams;
            this.grvWorkflowDiagrams.Name = "grvWorkflowDiagrams";
            this.grvWorkflowDiagrams.OptionsMenu.EnableColumnMenu = false;
            this.grvWorkflowDiagrams.OptionsMenu.EnableFooterMenu = false;
            this.grvWorkflowDiagrams.OptionsMenu.EnableGroupPanelMenu = false;
            this.grvWorkflowDiagrams.OptionsSelection.InvertSelection = true;
            this.grvWorkflowDiagrams.OptionsView.ShowGroupPanel = false;
            this.grvWorkflowDiagrams.OptionsView.ShowIndicator = false;
            this.grvWorkflowDiagrams.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.True;
            this.grvWorkflowDiagrams.Parent = this;
            this.grvWorkflowDiagrams.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gcName, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.grvWorkflowDiagrams.PopupMenuShowing += new DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventHandler(this.grvWorkflowDiagrams_PopupMenuShowing);
            this.grvWorkflowDiagrams.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.grvWorkflowDiagrams_FocusedRowChanged);
            this.grvWorkflowDiagrams.GotFocus += new System.EventHandler(this.grvWorkflowDiagrams_GotFocus);
            // 
            // gcName
            // 
            this.gcName.Caption = "WorkflowDiagrams";
            this.gcName.FieldName = "Name";
            this.gcName.Name = "gcName";
            this.gcName.OptionsColumn.AllowEdit = false;
            this.gcName.Visible = true;
            this.gcName.VisibleIndex = 0;
            // 
            // gcItemGuid
            // 
            this.gcItemGuid.FieldName = "ModelItemGuid";
            this.gcItemGuid.Name = "gcItemGuid";
            // 
            // splitContainerControl1
            // 
            this.splitContainerControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl1.Location = new System.Drawing.Point(0, 0);
            this.splitContainerControl1.Name = "splitContainerControl1";
            this.splitContainerControl1.Panel1.Controls.Add(this.gridWorkflowDiagrams);
            this.splitContainerControl1.Panel1.Text = "Panel1";
            this.splitContainerControl1.Panel2.Controls.Add(this.grdStates);
            this.splitContainerControl1.Panel2.Text = "Panel2";
            this.splitContainerControl1.Size = new System.Drawing.Size(456, 344);
            this.splitContainerControl1.SplitterPosition = 207;
            this.splitContainerControl1.TabIndex = 2;
            this.splitContainerControl1.Text = "splitContainerControl1";
            this.splitContainerControl1.SplitterMoved += new System.EventHandler(this.splitContainerControl1_SplitterMoved);
            // 
            // grdStates
            // 
            this.grdStates.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdStates.Location = new System.Drawing.Point(0, 0);
            this.grdStates.MainView = this.grvStates;
            this.grdStates.Name = "grdStates";
            this.grdStates.Size = new System.Drawing.Size(239, 344);
            this.grdStates.TabIndex = 0;
            this.grdStates.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.grvStates});
            this.grdStates.RowDoubleClick += new System.EventHandler(this.grdStates_RowDoubleClick);
            // 
            // grvStates
            // 
            this.grvStates.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.grvStates.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn3,
            this.gridColumn4,
            this.gridColumn5});
            this.grvStates.GridControl = this.grdStates;
            this.grvStates.Name = "grvStates";
            this.grvStates.OptionsMenu.EnableColumnMenu = false;
            this.grvStates.OptionsMenu.EnableFooterMenu = false;
            this.grvStates.OptionsMenu.EnableGroupPanelMenu = false;
            this.grvStates.OptionsView.ShowGroupPanel = false;
            this.grvStates.OptionsView.ShowIndicator = false;
            this.grvStates.Parent = this;
            this.grvStates.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gridColumn3, DevExpress.Data.ColumnSortOrder.Ascending),
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gridColumn4, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.grvStates.GotFocus += new System.EventHandler(this.grvStates_GotFocus);
            // 
            // gridColumn3
            // 
            this.gridColumn3.Caption = "ParentStatus";
            this.gridColumn3.FieldName = "ParentStateName";
            this.gridColumn3.Name = "gridColumn3";
            this.gridColumn3.OptionsColumn.AllowEdit = false;
            this.gridColumn3.OptionsColumn.AllowFocus = false;
            this.gridColumn3.Visible = true;
            this.gridColumn3.VisibleIndex = 0;
            // 
            // gridColumn4
            // 
            this.gridColumn4.Caption = "ChildStatus";
            this.gridColumn4.FieldName = "ChildStateName";
            this.gridColumn4.Name = "gridColumn4";
            this.gridColumn4.OptionsColumn.AllowEdit = false;
            this.gridColumn4.Visible = true;
            this.gridColumn4.VisibleIndex = 1;
            // 
            // gridColumn5
            // 
            this.gridColumn5.Caption = "ItemGuid";
            this.gridColumn5.FieldName = "ItemGuid";
            this.gridColumn5.Name = "gridColumn5";
            // 
            // DiagramsPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainerControl1);
            this.Name = "DiagramsPage";
            this.Size = new System.Drawing.Size(456, 344);
            ((System.ComponentModel.ISupportInitialize)(this.gridWorkflowDiagrams)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grvWorkflowDiagrams)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1.Panel1)).EndInit();
            this.splitContainerControl1.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1.Panel2)).EndInit();
            this.splitContainerControl1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdStates)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grvStates)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private jalsaRen.Core.Administration.AdministrationPage.Controls.PageGridControl gridWorkflowDiagrams;
        private jalsaRen.Core.Administration.AdministrationPage.Controls.PageGridView grvWorkflowDiagrams;
        private DevExpress.XtraGrid.Columns.GridColumn gcName;
        private DevExpress.XtraGrid.Columns.GridColumn gcItemGuid;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
        private jalsaRen.Core.Administration.AdministrationPage.Controls.PageGridControl grdStates;
        private jalsaRen.Core.Administration.AdministrationPage.Controls.PageGridView grvStates;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn3;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn4;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn5;
    }
}
