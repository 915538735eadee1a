namespace jalsaRen.Core.Administration.Pages.MarketingListSources
{
    partial class MarketingListSourcesPage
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

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.grdMarketingList = new jalsaRen.Core.Administration.AdministrationPage.Controls.PageGridControl();
            this.gvMarketingList = new jalsaRen.Core.Administration.AdministrationPage.Controls.PageGridView();
            this.colFileAs = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colItemID = new DevExpress.XtraGrid.Columns.GridColumn();
            ((System.ComponentModel.ISupportInitialize)(this.grdMarketingList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvMarketingList)).BeginInit();
            this.SuspendLayout();
            // 
            // grdMarketingList
            // 
            this.grdMarketingList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdMarketingList.Location = new System.Drawing.Point(0, 0);
            this.grdMarketingList.MainView = this.gvMarketingList;
            this.grdMarketingList.Name = "grdMarketingList";
            this.grdMarketingList.Size = new System.Drawing.Size(521, 387);
            this.grdMarketingList.TabIndex = 1;
            this.grdMarketingList.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvMarketingList});
            this.grdMarketingList.KeyDown += new System.Windows.Forms.KeyEventHandler(this.grdMarketingList_KeyDown);
            this.grdMarketingList.RowDoubleClick += new System.EventHandler(this.grdMarketingList_RowDoubleClick);
            // 
            // gvMarketingList
            // 
            this.gvMarketingList.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.gvMarketingList.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colFileAs,
            this.colItemID});
            this.gvMarketingList.GridControl = this.grdMarketingList;
            this.gvMarketingList.Name = "gvMarketingList";
            this.gvMarketingList.OptionsMenu.EnableColumnMenu = false;
            this.gvMarketingList.OptionsMenu.EnableFooterMenu = false;
            this.gvMarketingList.OptionsMenu.EnableGroupPanelMenu = false;
            this.gvMarketingList.OptionsSelection.InvertSelection = true;
            this.gvMarketingList.OptionsView.ShowGroupPanel = false;
            this.gvMarketingList.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
            this.gvMarketingList.OptionsView.ShowIndicator = false;
            this.gvMarketingList.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
            this.gvMarketingList.Parent = this;
            this.gvMarketingList.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gvMarketingList_FocusedRowChanged);
            // 
            // colFileAs
            // 
            this.colFileAs.Caption = "MarketingListSourceName";
            this.colFileAs.FieldName = "FileAs";
            this.colFileAs.Name = "colFileAs";
            this.colFileAs.OptionsColumn.AllowEdit = false;
            this.colFileAs.Visible = true;
            this.colFileAs.VisibleIndex = 0;
            // 
            // colItemID
            // 
            this.colItemID.Caption = "ItemID";
            this.colItemID.FieldName = "ItemID";
            this.colItemID.Name = "colItemID";
            // 
            // MarketingListSourcesPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grdMarketingList);
            this.Size = new System.Drawing.Size(521, 387);
            ((System.ComponentModel.ISupportInitialize)(this.grdMarketingList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvMarketingList)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private AdministrationPage.Controls.PageGridControl grdMarketingList;
        private AdministrationPage.Controls.PageGridView gvMarketingList;
        private DevExpress.XtraGrid.Columns.GridColumn colFileAs;
        private DevExpress.XtraGrid.Columns.GridColumn colItemID;
    }
}
