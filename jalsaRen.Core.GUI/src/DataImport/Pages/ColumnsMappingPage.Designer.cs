namespace jalsaRen.Core.GUI.DataImport.Pages
{
	partial class ColumnsMappingPage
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
			this.components = new System.ComponentModel.Container();
			this.bindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.mappingDataSet = new System.Data.DataSet();
			this.mappingTable = new System.Data.DataTable();
			this.excelFieldDataColumn = new System.Data.DataColumn();
			this.fieldDataColumn = new System.Data.DataColumn();
			this.isProcessedDataColumn = new System.Data.DataColumn();
			this.sampleDataDataColumn = new System.Data.DataColumn();
			this.sheetPanel = new DevExpress.XtraEditors.PanelControl();
			this.mapFieldsLabel = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
			this.chooseSheetLabel = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
			this.SheetsComboBox = new DevExpress.XtraEditors.ComboBoxEdit();
			this.grdMappings = new DevExpress.XtraGrid.GridControl();
			this.grdvMappings = new jalsaRen.Core.GUI.DataImport.Controls.FluentDesignGridView();
			this.excelFieldGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.sourceDataColumnGridLookUpEditRepositoryItem = new DevExpress.XtraEditors.Repository.RepositoryItemGridLookUpEdit();
			this.repositoryItemGridLookUpEdit1View = new jalsaRen.Core.GUI.DataImport.Controls.FluentDesignPopupGridView();
			this.jalsaRenFieldGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.fieldGridLookUpEditRepositoryItem = new jalsaRen.Core.GUI.DataImport.Controls.ChangeEventSuppressingRepositoryItemGridLookUpEdit();
			this.fieldGridLookUpEditRepositoryItemView = new jalsaRen.Core.GUI.DataImport.Controls.FluentDesignPopupGridView();
			this.sampleDataGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.isProcessedGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			((System.ComponentModel.ISupportInitialize)(this.bindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.mappingDataSet)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.mappingTable)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.sheetPanel)).BeginInit();
			this.sheetPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.SheetsComboBox.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grdMappings)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grdvMappings)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.sourceDataColumnGridLookUpEditRepositoryItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemGridLookUpEdit1View)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.fieldGridLookUpEditRepositoryItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.fieldGridLookUpEditRepositoryItemView)).BeginInit();
			this.SuspendLayout();
			// 
			// bindingSource
			// 
			this.bindingSource.AllowNew = false;
			// DataSource first: Mono's BindingSource drops a DataMember that its DataSet, still initializing, does not hold yet.
			this.bindingSource.DataSource = this.mappingDataSet;
			this.bindingSource.DataMember = "MappingTable";
			// 
			// mappingDataSet
			// 
			this.mappingDataSet.DataSetName = "NewDataSet";
			this.mappingDataSet.Locale = new System.Globalization.CultureInfo("");
			this.mappingDataSet.Tables.AddRange(new System.Data.DataTable[] {
            this.mappingTable});
			// 
			// mappingTable
			// 
			this.mappingTable.Columns.AddRange(new System.Data.DataColumn[] {
            this.excelFieldDataColumn,
            this.fieldDataColumn,
            this.isProcessedDataColumn,
            this.sampleDataDataColumn});
			this.mappingTable.TableName = "MappingTable";
			// 
			// excelFieldDataColumn
			// 
			this.excelFieldDataColumn.ColumnName = "ExcelField";
			// 
			// fieldDataColumn
			// 
			this.fieldDataColumn.ColumnName = "Field";
			// 
			// isProcessedDataColumn
			// 
			this.isProcessedDataColumn.AllowDBNull = false;
			this.isProcessedDataColumn.ColumnName = "Processed";
			this.isProcessedDataColumn.DataType = typeof(bool);
			this.isProcessedDataColumn.DefaultValue = false;
			// 
			// sampleDataDataColumn
			// 
			this.sampleDataDataColumn.ColumnName = "SampleData";
			// 
			// sheetPanel
			// 
			this.sheetPanel.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.sheetPanel.Appearance.Options.UseBackColor = true;
			this.sheetPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.sheetPanel.Controls.Add(this.mapFieldsLabel);
			this.sheetPanel.Controls.Add(this.chooseSheetLabel);
			this.sheetPanel.Controls.Add(this.SheetsComboBox);
			this.sheetPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.sheetPanel.Location = new System.Drawing.Point(0, 0);
			this.sheetPanel.Name = "sheetPanel";
			this.sheetPanel.Size = new System.Drawing.Size(758, 92);
			this.sheetPanel.TabIndex = 12;
			// 
			// mapFieldsLabel
			// 
			this.mapFieldsLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.mapFieldsLabel.Appearance.Options.UseTextOptions = true;
			this.mapFieldsLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.mapFieldsLabel.Location = new System.Drawing.Point(0, 67);
			this.mapFieldsLabel.Margin = new System.Windows.Forms.Padding(0, 12, 3, 8);
			this.mapFieldsLabel.Name = "mapFieldsLabel";
			this.mapFieldsLabel.Size = new System.Drawing.Size(151, 13);
			this.mapFieldsLabel.TabIndex = 15;
			this.mapFieldsLabel.Text = "ColumnsMappingPageMapFields";
			this.mapFieldsLabel.Translate = "ColumnsMappingPageMapFields";
			// 
			// chooseSheetLabel
			// 
			this.chooseSheetLabel.Appearance.Options.UseTextOptions = true;
			this.chooseSheetLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.chooseSheetLabel.Location = new System.Drawing.Point(0, 0);
			this.chooseSheetLabel.Margin = new System.Windows.Forms.Padding(0, 0, 3, 3);
			this.chooseSheetLabel.Name = "chooseSheetLabel";
			this.chooseSheetLabel.Size = new System.Drawing.Size(168, 13);
			this.chooseSheetLabel.TabIndex = 14;
			this.chooseSheetLabel.Text = "ColumnMappingsPageChooseSheet";
			this.chooseSheetLabel.Translate = "ColumnMappingsPageChooseSheet";
			// 
			// SheetsComboBox
			// 
			this.SheetsComboBox.Location = new System.Drawing.Point(0, 24);
			this.SheetsComboBox.Margin = new System.Windows.Forms.Padding(0, 4, 3, 3);
			this.SheetsComboBox.MinimumSize = new System.Drawing.Size(60, 28);
			this.SheetsComboBox.Name = "SheetsComboBox";
			this.SheetsComboBox.Properties.AllowDropDownWhenReadOnly = DevExpress.Utils.DefaultBoolean.False;
			this.SheetsComboBox.Properties.Appearance.Options.UseTextOptions = true;
			this.SheetsComboBox.Properties.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.SheetsComboBox.Properties.AutoHeight = false;
			this.SheetsComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.SheetsComboBox.Properties.DropDownItemHeight = 28;
			this.SheetsComboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.SheetsComboBox.Size = new System.Drawing.Size(278, 28);
			this.SheetsComboBox.TabIndex = 13;
			this.SheetsComboBox.SelectedIndexChanged += new System.EventHandler(this.OnSheetsComboBoxSelectedIndexChanged);
			// 
			// grdMappings
			// 
			this.grdMappings.DataSource = this.bindingSource;
			this.grdMappings.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grdMappings.Location = new System.Drawing.Point(0, 92);
			this.grdMappings.MainView = this.grdvMappings;
			this.grdMappings.Margin = new System.Windows.Forms.Padding(0);
			this.grdMappings.Name = "grdMappings";
			this.grdMappings.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.fieldGridLookUpEditRepositoryItem,
            this.sourceDataColumnGridLookUpEditRepositoryItem});
			this.grdMappings.Size = new System.Drawing.Size(758, 432);
			this.grdMappings.TabIndex = 14;
			this.grdMappings.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.grdvMappings});
			// 
			// grdvMappings
			// 
			this.grdvMappings.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.excelFieldGridColumn,
            this.jalsaRenFieldGridColumn,
            this.sampleDataGridColumn,
            this.isProcessedGridColumn});
			this.grdvMappings.DetailHeight = 458;
			this.grdvMappings.GridControl = this.grdMappings;
			this.grdvMappings.Name = "grdvMappings";
			this.grdvMappings.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
			this.grdvMappings.OptionsCustomization.AllowSort = false;
			this.grdvMappings.OptionsMenu.EnableColumnMenu = false;
			this.grdvMappings.OptionsMenu.EnableFooterMenu = false;
			this.grdvMappings.OptionsMenu.EnableGroupPanelMenu = false;
			this.grdvMappings.OptionsMenu.ShowAutoFilterRowItem = false;
			this.grdvMappings.OptionsView.ColumnHeaderAutoHeight = DevExpress.Utils.DefaultBoolean.False;
			this.grdvMappings.OptionsView.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
			this.grdvMappings.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
			this.grdvMappings.OptionsView.ShowGroupPanel = false;
			this.grdvMappings.OptionsView.ShowIndicator = false;
			this.grdvMappings.RowCellStyle += OnGridMappingsRowCellStyle;
			this.grdvMappings.CustomRowCellEdit += OnGridMappingsCustomRowCellEdit;
			this.grdvMappings.ShownEditor += OnMappingsShownEditor;
			this.grdvMappings.CellValueChanged += OnMappingsCellValueChanged;
			// 
			// excelFieldGridColumn
			// 
			this.excelFieldGridColumn.AppearanceHeader.Options.UseTextOptions = true;
			this.excelFieldGridColumn.AppearanceHeader.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.excelFieldGridColumn.Caption = "Excel";
			this.excelFieldGridColumn.ColumnEdit = this.sourceDataColumnGridLookUpEditRepositoryItem;
			this.excelFieldGridColumn.FieldName = "ExcelField";
			this.excelFieldGridColumn.MinWidth = 23;
			this.excelFieldGridColumn.Name = "excelFieldGridColumn";
			this.excelFieldGridColumn.OptionsColumn.AllowEdit = false;
			this.excelFieldGridColumn.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
			this.excelFieldGridColumn.OptionsColumn.AllowMove = false;
			this.excelFieldGridColumn.OptionsColumn.AllowShowHide = false;
			this.excelFieldGridColumn.OptionsFilter.AllowAutoFilter = false;
			this.excelFieldGridColumn.OptionsFilter.AllowFilter = false;
			this.excelFieldGridColumn.Visible = true;
			this.excelFieldGridColumn.VisibleIndex = 0;
			this.excelFieldGridColumn.Width = 87;
			// 
			// sourceDataColumnGridLookUpEditRepositoryItem
			// 
			this.sourceDataColumnGridLookUpEditRepositoryItem.AllowMouseWheel = false;
			this.sourceDataColumnGridLookUpEditRepositoryItem.AutoHeight = false;
			this.sourceDataColumnGridLookUpEditRepositoryItem.DisplayMember = "Caption";
			this.sourceDataColumnGridLookUpEditRepositoryItem.KeyMember = "ColumnName";
			this.sourceDataColumnGridLookUpEditRepositoryItem.Name = "sourceDataColumnGridLookUpEditRepositoryItem";
			this.sourceDataColumnGridLookUpEditRepositoryItem.PopupView = this.repositoryItemGridLookUpEdit1View;
			this.sourceDataColumnGridLookUpEditRepositoryItem.ReadOnly = true;
			this.sourceDataColumnGridLookUpEditRepositoryItem.SearchMode = DevExpress.XtraEditors.Repository.GridLookUpSearchMode.OnlyInPopup;
			this.sourceDataColumnGridLookUpEditRepositoryItem.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.SingleClick;
			this.sourceDataColumnGridLookUpEditRepositoryItem.ShowFooter = false;
			this.sourceDataColumnGridLookUpEditRepositoryItem.UseCtrlScroll = false;
			this.sourceDataColumnGridLookUpEditRepositoryItem.ValueMember = "ColumnName";
			// 
			// repositoryItemGridLookUpEdit1View
			// 
			this.repositoryItemGridLookUpEdit1View.DetailHeight = 397;
			this.repositoryItemGridLookUpEdit1View.Name = "repositoryItemGridLookUpEdit1View";
			this.repositoryItemGridLookUpEdit1View.OptionsSelection.EnableAppearanceFocusedCell = false;
			this.repositoryItemGridLookUpEdit1View.OptionsView.ShowGroupPanel = false;
			this.repositoryItemGridLookUpEdit1View.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
			// 
			// jalsaRenFieldGridColumn
			// 
			this.jalsaRenFieldGridColumn.AppearanceHeader.Options.UseTextOptions = true;
			this.jalsaRenFieldGridColumn.AppearanceHeader.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.jalsaRenFieldGridColumn.Caption = "jalsaRen-CRM";
			this.jalsaRenFieldGridColumn.ColumnEdit = this.fieldGridLookUpEditRepositoryItem;
			this.jalsaRenFieldGridColumn.FieldName = "Field";
			this.jalsaRenFieldGridColumn.MinWidth = 23;
			this.jalsaRenFieldGridColumn.Name = "jalsaRenFieldGridColumn";
			this.jalsaRenFieldGridColumn.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
			this.jalsaRenFieldGridColumn.OptionsColumn.AllowMove = false;
			this.jalsaRenFieldGridColumn.OptionsColumn.AllowShowHide = false;
			this.jalsaRenFieldGridColumn.OptionsFilter.AllowAutoFilter = false;
			this.jalsaRenFieldGridColumn.OptionsFilter.AllowFilter = false;
			this.jalsaRenFieldGridColumn.Visible = true;
			this.jalsaRenFieldGridColumn.VisibleIndex = 2;
			this.jalsaRenFieldGridColumn.Width = 87;
			// 
			// fieldGridLookUpEditRepositoryItem
			// 
			this.fieldGridLookUpEditRepositoryItem.AutoHeight = false;
			this.fieldGridLookUpEditRepositoryItem.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)});
			this.fieldGridLookUpEditRepositoryItem.Name = "fieldGridLookUpEditRepositoryItem";
			this.fieldGridLookUpEditRepositoryItem.PopupFilterMode = DevExpress.XtraEditors.PopupFilterMode.StartsWith;
			this.fieldGridLookUpEditRepositoryItem.PopupFindMode = DevExpress.XtraEditors.FindMode.Always;
			this.fieldGridLookUpEditRepositoryItem.PopupSizeable = false;
			this.fieldGridLookUpEditRepositoryItem.PopupView = this.fieldGridLookUpEditRepositoryItemView;
			this.fieldGridLookUpEditRepositoryItem.PopupWidthMode = DevExpress.XtraEditors.PopupWidthMode.UseEditorWidth;
			this.fieldGridLookUpEditRepositoryItem.SelectFirstRowOnEnterKey = DevExpress.Utils.DefaultBoolean.True;
			this.fieldGridLookUpEditRepositoryItem.ShowClearButton = false;
			this.fieldGridLookUpEditRepositoryItem.ShowFooter = false;
			this.fieldGridLookUpEditRepositoryItem.Popup += new System.EventHandler(this.OnFieldGridLookUpEditRepositoryItemPopup);
			this.fieldGridLookUpEditRepositoryItem.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.OnFieldRepositoryItemButtonClick);
			this.fieldGridLookUpEditRepositoryItem.EditValueChanged += new System.EventHandler(this.OnGridMappingEditValueChanged);
			this.fieldGridLookUpEditRepositoryItem.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.OnGridMappingEditValueChanging);
			// 
			// fieldGridLookUpEditRepositoryItemView
			// 
			this.fieldGridLookUpEditRepositoryItemView.DetailHeight = 397;
			this.fieldGridLookUpEditRepositoryItemView.Name = "fieldGridLookUpEditRepositoryItemView";
			this.fieldGridLookUpEditRepositoryItemView.OptionsMenu.EnableFooterMenu = false;
			this.fieldGridLookUpEditRepositoryItemView.OptionsSelection.EnableAppearanceFocusedCell = false;
			this.fieldGridLookUpEditRepositoryItemView.OptionsView.ShowColumnHeaders = false;
			this.fieldGridLookUpEditRepositoryItemView.OptionsView.ShowDetailButtons = false;
			this.fieldGridLookUpEditRepositoryItemView.OptionsView.ShowGroupExpandCollapseButtons = false;
			this.fieldGridLookUpEditRepositoryItemView.OptionsView.ShowGroupPanel = false;
			this.fieldGridLookUpEditRepositoryItemView.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
			this.fieldGridLookUpEditRepositoryItemView.OptionsView.ShowIndicator = false;
			this.fieldGridLookUpEditRepositoryItemView.OptionsView.ShowPreviewRowLines = DevExpress.Utils.DefaultBoolean.False;
			this.fieldGridLookUpEditRepositoryItemView.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
			// 
			// sampleDataGridColumn
			// 
			this.sampleDataGridColumn.Caption = "SampleData";
			this.sampleDataGridColumn.FieldName = "SampleData";
			this.sampleDataGridColumn.Name = "sampleDataGridColumn";
			this.sampleDataGridColumn.OptionsColumn.AllowEdit = false;
			this.sampleDataGridColumn.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
			this.sampleDataGridColumn.OptionsColumn.AllowMove = false;
			this.sampleDataGridColumn.OptionsColumn.AllowShowHide = false;
			this.sampleDataGridColumn.OptionsFilter.AllowAutoFilter = false;
			this.sampleDataGridColumn.OptionsFilter.AllowFilter = false;
			this.sampleDataGridColumn.Visible = true;
			this.sampleDataGridColumn.VisibleIndex = 1;
			// 
			// isProcessedGridColumn
			// 
			this.isProcessedGridColumn.Caption = "IsProcessedGridColumn";
			this.isProcessedGridColumn.FieldName = "Processed";
			this.isProcessedGridColumn.Name = "isProcessedGridColumn";
			// 
			// ColumnsMappingPage
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.grdMappings);
			this.Controls.Add(this.sheetPanel);
			this.Name = "ColumnsMappingPage";
			this.Size = new System.Drawing.Size(758, 524);
			((System.ComponentModel.ISupportInitialize)(this.bindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.mappingDataSet)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.mappingTable)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.sheetPanel)).EndInit();
			this.sheetPanel.ResumeLayout(false);
			this.sheetPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.SheetsComboBox.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grdMappings)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grdvMappings)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.sourceDataColumnGridLookUpEditRepositoryItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemGridLookUpEdit1View)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.fieldGridLookUpEditRepositoryItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.fieldGridLookUpEditRepositoryItemView)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.BindingSource bindingSource;
		private System.Data.DataSet mappingDataSet;
		private System.Data.DataTable mappingTable;
		private System.Data.DataColumn excelFieldDataColumn;
		private System.Data.DataColumn fieldDataColumn;
		private System.Data.DataColumn isProcessedDataColumn;
		private DevExpress.XtraEditors.PanelControl sheetPanel;
		private DevExpress.XtraGrid.GridControl grdMappings;
		private Controls.FluentDesignGridView grdvMappings;
		private DevExpress.XtraGrid.Columns.GridColumn excelFieldGridColumn;
		private DevExpress.XtraGrid.Columns.GridColumn jalsaRenFieldGridColumn;
		private Controls.ChangeEventSuppressingRepositoryItemGridLookUpEdit fieldGridLookUpEditRepositoryItem;
		private Controls.FluentDesignPopupGridView fieldGridLookUpEditRepositoryItemView;
		private DevExpress.XtraGrid.Columns.GridColumn isProcessedGridColumn;
		private DevExpress.XtraEditors.ComboBoxEdit SheetsComboBox;
		private Common.Lang.LangLabel mapFieldsLabel;
		private Common.Lang.LangLabel chooseSheetLabel;
		private DevExpress.XtraEditors.Repository.RepositoryItemGridLookUpEdit sourceDataColumnGridLookUpEditRepositoryItem;
		private Controls.FluentDesignPopupGridView repositoryItemGridLookUpEdit1View;
		private System.Data.DataColumn sampleDataDataColumn;
		private DevExpress.XtraGrid.Columns.GridColumn sampleDataGridColumn;
	}
}
