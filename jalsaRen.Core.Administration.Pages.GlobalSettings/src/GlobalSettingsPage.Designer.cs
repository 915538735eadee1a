namespace jalsaRen.Core.Administration.Pages.GlobalSettings
{
	partial class GlobalSettingsPage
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
			grdGlobalSettings = new jalsaRen.Core.Administration.AdministrationPage.Controls.PageGridControl();
			gridView = new jalsaRen.Core.Administration.AdministrationPage.Controls.PageGridView();
			gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
			gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
			gridColumn3 = new DevExpress.XtraGrid.Columns.GridColumn();
			gcCategory = new DevExpress.XtraGrid.Columns.GridColumn();
			lueCategory = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
			((System.ComponentModel.ISupportInitialize)grdGlobalSettings).BeginInit();
			((System.ComponentModel.ISupportInitialize)gridView).BeginInit();
			((System.ComponentModel.ISupportInitialize)lueCategory).BeginInit();
			SuspendLayout();
			// 
			// grdGlobalSettings
			// 
			this.grdGlobalSettings.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grdGlobalSettings.Location = new System.Drawing.Point(0, 0);
			this.grdGlobalSettings.MainView = gridView;
			this.grdGlobalSettings.Name = "grdGlobalSettings";
			this.grdGlobalSettings.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] { lueCategory });
			this.grdGlobalSettings.Size = new System.Drawing.Size(388, 340);
			this.grdGlobalSettings.TabIndex = 0;
			this.grdGlobalSettings.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { gridView });
			this.grdGlobalSettings.RowDoubleClick += new System.EventHandler(this.grdGlobalSettings_RowDoubleClick);
			// 
			// gridView
			// 
			this.gridView.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.gridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { gridColumn1, gridColumn2, gridColumn3, gcCategory });
			this.gridView.GridControl = grdGlobalSettings;
			this.gridView.Name = "gridView";
			this.gridView.OptionsMenu.EnableColumnMenu = false;
			this.gridView.OptionsMenu.EnableFooterMenu = false;
			this.gridView.OptionsMenu.EnableGroupPanelMenu = false;
			this.gridView.OptionsView.ShowAutoFilterRow = true;
			this.gridView.OptionsView.ShowGroupPanel = false;
			this.gridView.OptionsView.ShowIndicator = false;
			this.gridView.Parent = this;
			this.gridView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] { new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gridColumn1, DevExpress.Data.ColumnSortOrder.Ascending) });
			// 
			// gridColumn1
			// 
			this.gridColumn1.Caption = "Name";
			this.gridColumn1.FieldName = "Name";
			this.gridColumn1.Name = "gridColumn1";
			this.gridColumn1.OptionsColumn.AllowEdit = false;
			this.gridColumn1.Visible = true;
			this.gridColumn1.VisibleIndex = 0;
			// 
			// gridColumn2
			// 
			this.gridColumn2.Caption = "Value";
			this.gridColumn2.FieldName = "DisplayText";
			this.gridColumn2.Name = "gridColumn2";
			this.gridColumn2.OptionsColumn.AllowEdit = false;
			this.gridColumn2.Visible = true;
			this.gridColumn2.VisibleIndex = 1;
			// 
			// gridColumn3
			// 
			this.gridColumn3.Caption = "gridColumn3";
			this.gridColumn3.FieldName = "ItemID";
			this.gridColumn3.Name = "gridColumn3";
			// 
			// gcCategory
			// 
			this.gcCategory.Caption = "Category";
			this.gcCategory.ColumnEdit = lueCategory;
			this.gcCategory.FieldName = "Category";
			this.gcCategory.Name = "gcCategory";
			this.gcCategory.Visible = true;
			this.gcCategory.VisibleIndex = 2;
			// 
			// lueCategory
			// 
			this.lueCategory.AutoHeight = false;
			this.lueCategory.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
			this.lueCategory.DisplayMember = "Value";
			this.lueCategory.Name = "lueCategory";
			this.lueCategory.NullText = "";
			this.lueCategory.ReadOnly = true;
			this.lueCategory.ValueMember = "Key";
			// 
			// GlobalSettingsPage
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.grdGlobalSettings);
			this.Name = "GlobalSettingsPage";
			this.Size = new System.Drawing.Size(388, 340);
			((System.ComponentModel.ISupportInitialize)grdGlobalSettings).EndInit();
			((System.ComponentModel.ISupportInitialize)gridView).EndInit();
			((System.ComponentModel.ISupportInitialize)lueCategory).EndInit();
			ResumeLayout(false);
		}

		#endregion

		private AdministrationPage.Controls.PageGridControl grdGlobalSettings;
		private AdministrationPage.Controls.PageGridView gridView;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn3;
		private DevExpress.XtraGrid.Columns.GridColumn gcCategory;
		private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit lueCategory;
	}
}
