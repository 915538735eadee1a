namespace jalsaRen.Core.Administration.Pages.ActivityHistoryTrackingPage
{
    partial class ActivityHistoryTrackingPage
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
            this.grdObjectTypes = new jalsaRen.Core.Administration.AdministrationPage.Controls.PageGridControl();
            this.grdvObjectTypes = new jalsaRen.Core.Administration.AdministrationPage.Controls.PageGridView();
            this.colFeatureName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTrackHistory = new DevExpress.XtraGrid.Columns.GridColumn();
            this.chkTrackHistory = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.colPrivateItemsEnabled = new DevExpress.XtraGrid.Columns.GridColumn();
            this.chkPrivateItemsEnabled = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.grdObjectTypes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdvObjectTypes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkTrackHistory)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPrivateItemsEnabled)).BeginInit();
            this.SuspendLayout();
            // 
            // grdObjectTypes
            // 
            this.grdObjectTypes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdObjectTypes.Location = new System.Drawing.Point(0, 0);
            this.grdObjectTypes.MainView = this.grdvObjectTypes;
            this.grdObjectTypes.Name = "grdObjectTypes";
            this.grdObjectTypes.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.chkTrackHistory,
            this.chkPrivateItemsEnabled});
            this.grdObjectTypes.Size = new System.Drawing.Size(495, 538);
            this.grdObjectTypes.TabIndex = 0;
            this.grdObjectTypes.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.grdvObjectTypes});
            // 
            // grdvObjectTypes
            // 
            this.grdvObjectTypes.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colFeatureName,
            this.colTrackHistory,
            this.colPrivateItemsEnabled});
            this.grdvObjectTypes.GridControl = this.grdObjectTypes;
            this.grdvObjectTypes.Name = "grdvObjectTypes";
            this.grdvObjectTypes.OptionsCustomization.AllowSort = false;
            this.grdvObjectTypes.OptionsMenu.EnableColumnMenu = false;
            this.grdvObjectTypes.OptionsMenu.EnableFooterMenu = false;
            this.grdvObjectTypes.OptionsMenu.EnableGroupPanelMenu = false;
            this.grdvObjectTypes.OptionsView.ColumnAutoWidth = false;
            this.grdvObjectTypes.OptionsView.ShowGroupPanel = false;
            this.grdvObjectTypes.OptionsView.ShowIndicator = false;
            this.grdvObjectTypes.Parent = this;
            this.grdvObjectTypes.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colFeatureName, DevExpress.Data.ColumnSortOrder.Ascending)});
            // 
            // colFeatureName
            // 
            this.colFeatureName.Caption = "Module";
            this.colFeatureName.FieldName = "DisplayName";
            this.colFeatureName.Name = "colFeatureName";
            this.colFeatureName.OptionsColumn.AllowEdit = false;
            this.colFeatureName.Visible = true;
            this.colFeatureName.VisibleIndex = 0;
            this.colFeatureName.Width = 150;
            // 
            // colTrackHistory
            // 
            this.colTrackHistory.Caption = "TrackHistory";
            this.colTrackHistory.ColumnEdit = this.chkTrackHistory;
            this.colTrackHistory.FieldName = "TrackHistory";
            this.colTrackHistory.Name = "colTrackHistory";
            this.colTrackHistory.Visible = true;
            this.colTrackHistory.VisibleIndex = 1;
            // 
            // chkTrackHistory
            // 
            this.chkTrackHistory.AutoHeight = false;
            this.chkTrackHistory.Name = "chkTrackHistory";
            this.chkTrackHistory.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.chkTrackHistory_EditValueChanging);
            // 
            // colPrivateItemsEnabled
            // 
            this.colPrivateItemsEnabled.Caption = "PrivateItemsEnabled";
            this.colPrivateItemsEnabled.ColumnEdit = this.chkPrivateItemsEnabled;
            this.colPrivateItemsEnabled.FieldName = "PrivateItemsEnabled";
            this.colPrivateItemsEnabled.Name = "colPrivateItemsEnabled";
            this.colPrivateItemsEnabled.Visible = true;
            this.colPrivateItemsEnabled.VisibleIndex = 2;
            this.colPrivateItemsEnabled.Width = 65;
            // 
            // chkPrivateItemsEnabled
            // 
            this.chkPrivateItemsEnabled.AutoHeight = false;
            this.chkPrivateItemsEnabled.Name = "chkPrivateItemsEnabled";
            this.chkPrivateItemsEnabled.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.chkPrivateItemsEnabled_EditValueChanging);
            // 
            // ActivityHistoryTrackingPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grdObjectTypes);
            this.Name = "ActivityHistoryTrackingPage";
            this.Size = new System.Drawing.Size(495, 538);
            ((System.ComponentModel.ISupportInitialize)(this.grdObjectTypes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdvObjectTypes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkTrackHistory)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPrivateItemsEnabled)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private jalsaRen.Core.Administration.AdministrationPage.Controls.PageGridControl grdObjectTypes;
        private jalsaRen.Core.Administration.AdministrationPage.Controls.PageGridView grdvObjectTypes;
        private DevExpress.XtraGrid.Columns.GridColumn colFeatureName;
        private DevExpress.XtraGrid.Columns.GridColumn colTrackHistory;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit chkTrackHistory;
        private DevExpress.XtraGrid.Columns.GridColumn colPrivateItemsEnabled;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit chkPrivateItemsEnabled;
    }
}
