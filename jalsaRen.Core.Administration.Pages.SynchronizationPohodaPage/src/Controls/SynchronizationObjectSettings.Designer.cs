namespace jalsaRen.Core.Administration.Pages.SynchronizationPohodaPage.Controls
{
    using jalsaRen.Core.Administration.AdministrationPage;
    using jalsaRen.Core.Administration.AdministrationPage.Controls;
    using jalsaRen.Core.GUI.Common.Lang;

    using DevExpress.XtraEditors.Repository;

    partial class SynchronizationObjectSettings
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
            if (ctrlFromPohodaSettings != null)
            {
                this.ctrlFromPohodaSettings.ActivationStatusChanged -= this.OnActivationStatusChanged;
                this.ctrlFromPohodaSettings.RunManuallyRequest -= this.ctrlFromPohodaSettings_RunManuallyRequest;
            }

            if (ctrlToPohodaSettings != null)
            {
                this.ctrlToPohodaSettings.ActivationStatusChanged -= this.OnActivationStatusChanged;
                this.ctrlToPohodaSettings.RunManuallyRequest -= this.ctrlToPohodaSettings_RunManuallyRequest;
            }

            mappingsDataSet?.Dispose();

            //To prevent this items from timed disposal
            this.repositoryLookupField.Dispose();
            this.repositoryLookupMappedField.Dispose();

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
            this.mappingsBinding = new System.Windows.Forms.BindingSource(this.components);
            this.ctrlToPohodaSettings = new SynchronizationFilterSettings();
            this.ctrlFromPohodaSettings = new SynchronizationFilterSettings();
            this.grdMappings = new DevExpress.XtraGrid.GridControl();
            this.grdvMappings = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumnMappedField = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryLookupMappedField = new AdministrationInterfaceAutoSaveRepositoryItemGridLookUpEdit();
            this.gridColumnField = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryLookupField = new AdministrationInterfaceAutoSaveRepositoryItemGridLookUpEdit();
            this.colRemoveMapping = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemButtonDelete = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.LayoutControl = new DevExpress.XtraLayout.LayoutControl();
            this.errorInformationProvider = new ErrorInformationProvider();
            this.layoutControlGroup1 = new LangLayoutControlGroup();
            this.lciImportToPohodaSettings = new LangLayoutControlItem();
            this.licMappingGrid = new LangLayoutControlItem();
            this.lciImportFromPohodaSettings = new LangLayoutControlItem();
            this.licErrorInformationProvider = new DevExpress.XtraLayout.LayoutControlItem();
            this.mappingRestrictionPanel = new DevExpress.XtraEditors.PanelControl();
            this.mappingRestrictionIconBox = new DevExpress.XtraEditors.PictureEdit();
            this.mappingRestrictionTextBox = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.mappingsBinding)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdMappings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdvMappings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryLookupMappedField)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryLookupField)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonDelete)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LayoutControl)).BeginInit();
            this.LayoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciImportToPohodaSettings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.licMappingGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciImportFromPohodaSettings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.licErrorInformationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mappingRestrictionPanel)).BeginInit();
            this.mappingRestrictionPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mappingRestrictionIconBox.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // ctrlToPohodaSettings
            // 
            this.ctrlToPohodaSettings.ActivationStatus = false;
            this.ctrlToPohodaSettings.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ctrlToPohodaSettings.IsImportToPohoda = true;
            this.ctrlToPohodaSettings.Location = new System.Drawing.Point(2, 146);
            this.ctrlToPohodaSettings.MaximumSize = new System.Drawing.Size(0, 23);
            this.ctrlToPohodaSettings.MinimumSize = new System.Drawing.Size(200, 21);
            this.ctrlToPohodaSettings.Name = "ctrlToPohodaSettings";
            this.ctrlToPohodaSettings.Size = new System.Drawing.Size(507, 23);
            this.ctrlToPohodaSettings.TabIndex = 2;
            this.ctrlToPohodaSettings.TranslateFilterString = true;
            this.ctrlToPohodaSettings.RunManuallyRequest += this.ctrlToPohodaSettings_RunManuallyRequest;
            // 
            // ctrlFromPohodaSettings
            // 
            this.ctrlFromPohodaSettings.ActivationStatus = false;
            this.ctrlFromPohodaSettings.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ctrlFromPohodaSettings.IsImportToPohoda = false;
            this.ctrlFromPohodaSettings.Location = new System.Drawing.Point(2, 115);
            this.ctrlFromPohodaSettings.MaximumSize = new System.Drawing.Size(0, 23);
            this.ctrlFromPohodaSettings.MinimumSize = new System.Drawing.Size(200, 21);
            this.ctrlFromPohodaSettings.Name = "ctrlFromPohodaSettings";
            this.ctrlFromPohodaSettings.Size = new System.Drawing.Size(507, 23);
            this.ctrlFromPohodaSettings.TabIndex = 1;
            this.ctrlFromPohodaSettings.TranslateFilterString = false;
            this.ctrlFromPohodaSettings.RunManuallyRequest += this.ctrlFromPohodaSettings_RunManuallyRequest;
            // 
            // grdMappings
            // 
            this.grdMappings.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grdMappings.DataSource = this.mappingsBinding;
            this.grdMappings.Location = new System.Drawing.Point(2, 177);
            this.grdMappings.MainView = this.grdvMappings;
            this.grdMappings.Margin = new System.Windows.Forms.Padding(8);
            this.grdMappings.Name = "grdMappings";
            this.grdMappings.RepositoryItems.AddRange(new RepositoryItem[] {
            this.repositoryLookupField,
            this.repositoryLookupMappedField,
            this.repositoryItemButtonDelete});
            this.grdMappings.Size = new System.Drawing.Size(507, 169);
            this.grdMappings.TabIndex = 3;
            this.grdMappings.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.grdvMappings});
            this.grdMappings.SizeChanged += this.grdMappings_SizeChanged;
            // 
            // grdvMappings
            // 
            this.grdvMappings.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnMappedField,
            this.gridColumnField,
            this.colRemoveMapping});
            this.grdvMappings.GridControl = this.grdMappings;
            this.grdvMappings.Name = "grdvMappings";
            this.grdvMappings.OptionsCustomization.AllowSort = false;
            this.grdvMappings.OptionsMenu.EnableColumnMenu = false;
            this.grdvMappings.OptionsMenu.EnableFooterMenu = false;
            this.grdvMappings.OptionsMenu.EnableGroupPanelMenu = false;
            this.grdvMappings.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.grdvMappings.OptionsView.ShowGroupPanel = false;
            this.grdvMappings.OptionsView.ShowIndicator = false;
            this.grdvMappings.CustomDrawCell += this.grdvMappings_CustomDrawCell;
            this.grdvMappings.ShowingEditor += this.grdvMappings_ShowingEditor;
            this.grdvMappings.ShownEditor += this.grdvMappings_ShownEditor;
            this.grdvMappings.ValidateRow += this.grdvMappings_ValidateRow;
            this.grdvMappings.RowUpdated += this.grdvMappings_RowUpdated;
            this.grdvMappings.ValidatingEditor += this.GrdvMappings_ValidatingEditor;
            // 
            // gridColumnMappedField
            // 
            this.gridColumnMappedField.Caption = "POHODA";
            this.gridColumnMappedField.ColumnEdit = this.repositoryLookupMappedField;
            this.gridColumnMappedField.FieldName = "MappedField";
            this.gridColumnMappedField.Name = "gridColumnMappedField";
            this.gridColumnMappedField.Visible = true;
            this.gridColumnMappedField.VisibleIndex = 0;
            // 
            // repositoryLookupMappedField
            // 
            this.repositoryLookupMappedField.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryLookupMappedField.Name = "repositoryLookupMappedField";
            this.repositoryLookupMappedField.NullText = "";
            this.repositoryLookupMappedField.PopupFilterMode = DevExpress.XtraEditors.PopupFilterMode.Contains;
            this.repositoryLookupMappedField.ReadOnly = false;
            this.repositoryLookupMappedField.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.repositoryLookupMappedField.QueryPopUp += this.OnRepositoryLookupQueryPopUp;
            // 
            // gridColumnField
            // 
            this.gridColumnField.Caption = "jalsaRen-CRM";
            this.gridColumnField.ColumnEdit = this.repositoryLookupField;
            this.gridColumnField.FieldName = "Field";
            this.gridColumnField.FilterMode = DevExpress.XtraGrid.ColumnFilterMode.DisplayText;
            this.gridColumnField.Name = "gridColumnField";
            this.gridColumnField.Visible = true;
            this.gridColumnField.VisibleIndex = 1;
            // 
            // repositoryLookupField
            // 
            this.repositoryLookupField.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryLookupField.Name = "repositoryLookupField";
            this.repositoryLookupField.NullText = "";
            this.repositoryLookupField.PopupFilterMode = DevExpress.XtraEditors.PopupFilterMode.Contains;
            this.repositoryLookupField.ReadOnly = false;
            this.repositoryLookupField.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.repositoryLookupField.QueryPopUp += this.OnRepositoryLookupQueryPopUp;
            // 
            // colRemoveMapping
            // 
            this.colRemoveMapping.ColumnEdit = this.repositoryItemButtonDelete;
            this.colRemoveMapping.MaxWidth = 25;
            this.colRemoveMapping.MinWidth = 25;
            this.colRemoveMapping.Name = "colRemoveMapping";
            this.colRemoveMapping.Visible = true;
            this.colRemoveMapping.VisibleIndex = 2;
            this.colRemoveMapping.Width = 25;
            // 
            // repositoryItemButtonDelete
            // 
            this.repositoryItemButtonDelete.AutoHeight = false;
            this.repositoryItemButtonDelete.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph)});
            this.repositoryItemButtonDelete.Name = "repositoryItemButtonDelete";
            this.repositoryItemButtonDelete.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.repositoryItemButtonDelete.Click += this.repositoryItemButtonDelete_Click;
            // 
            // LayoutControl
            // 
            this.LayoutControl.AllowCustomization = false;
            this.LayoutControl.Controls.Add(this.ctrlToPohodaSettings);
            this.LayoutControl.Controls.Add(this.grdMappings);
            this.LayoutControl.Controls.Add(this.ctrlFromPohodaSettings);
            this.LayoutControl.Controls.Add(this.errorInformationProvider);
            this.LayoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LayoutControl.Location = new System.Drawing.Point(0, 0);
            this.LayoutControl.Name = "LayoutControl";
            this.LayoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(2645, 205, 657, 539);
            this.LayoutControl.OptionsView.UseParentAutoScaleFactor = true;
            this.LayoutControl.Root = this.layoutControlGroup1;
            this.LayoutControl.Size = new System.Drawing.Size(511, 349);
            this.LayoutControl.TabIndex = 30;
            // 
            // errorInformationProvider
            // 
            this.errorInformationProvider.ErrorMessage = "";
            this.errorInformationProvider.Location = new System.Drawing.Point(2, 10);
            this.errorInformationProvider.Name = "errorInformationProvider";
            this.errorInformationProvider.Size = new System.Drawing.Size(507, 101);
            this.errorInformationProvider.TabIndex = 4;
            this.errorInformationProvider.Text = "ErrorInformationProvider";
            this.errorInformationProvider.RefreshRequired += this.OnErrorInformationProviderRefreshRequired;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciImportToPohodaSettings,
            this.licMappingGrid,
            this.lciImportFromPohodaSettings,
            this.licErrorInformationProvider});
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 8, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(511, 349);
            this.layoutControlGroup1.Text = "Root";
            this.layoutControlGroup1.TextVisible = false;
            // 
            // lciImportToPohodaSettings
            // 
            this.lciImportToPohodaSettings.Control = this.ctrlToPohodaSettings;
            this.lciImportToPohodaSettings.Location = new System.Drawing.Point(0, 136);
            this.lciImportToPohodaSettings.Name = "lciImportToPohodaSettings";
            this.lciImportToPohodaSettings.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 6);
            this.lciImportToPohodaSettings.Size = new System.Drawing.Size(511, 31);
            this.lciImportToPohodaSettings.Text = "ImportToPohodaSettings";
            this.lciImportToPohodaSettings.TextLocation = DevExpress.Utils.Locations.Left;
            this.lciImportToPohodaSettings.TextSize = new System.Drawing.Size(0, 0);
            this.lciImportToPohodaSettings.TextVisible = false;
            // 
            // licMappingGrid
            // 
            this.licMappingGrid.Control = this.grdMappings;
            this.licMappingGrid.Location = new System.Drawing.Point(0, 167);
            this.licMappingGrid.Name = "grdMappingsitem";
            this.licMappingGrid.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 3);
            this.licMappingGrid.Size = new System.Drawing.Size(511, 174);
            this.licMappingGrid.Text = "grdMappingsitem";
            this.licMappingGrid.TextSize = new System.Drawing.Size(0, 0);
            this.licMappingGrid.TextVisible = false;
            this.licMappingGrid.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // lciImportFromPohodaSettings
            // 
            this.lciImportFromPohodaSettings.Control = this.ctrlFromPohodaSettings;
            this.lciImportFromPohodaSettings.Location = new System.Drawing.Point(0, 105);
            this.lciImportFromPohodaSettings.Name = "lciImportFromPohodaSettings";
            this.lciImportFromPohodaSettings.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 6);
            this.lciImportFromPohodaSettings.Size = new System.Drawing.Size(511, 31);
            this.lciImportFromPohodaSettings.Text = "ImportFromPohodaSettings";
            this.lciImportFromPohodaSettings.TextSize = new System.Drawing.Size(0, 0);
            this.lciImportFromPohodaSettings.TextVisible = false;
            // 
            // licErrorInformationProvider
            // 
            this.licErrorInformationProvider.Control = this.errorInformationProvider;
            this.licErrorInformationProvider.Location = new System.Drawing.Point(0, 0);
            this.licErrorInformationProvider.Name = "layoutControlItem1";
            this.licErrorInformationProvider.Size = new System.Drawing.Size(511, 105);
            this.licErrorInformationProvider.TextSize = new System.Drawing.Size(0, 0);
            this.licErrorInformationProvider.TextVisible = false;
            this.licErrorInformationProvider.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // mappingRestrictionPanel
            // 
            this.mappingRestrictionPanel.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.mappingRestrictionPanel.Controls.Add(this.mappingRestrictionIconBox);
            this.mappingRestrictionPanel.Controls.Add(this.mappingRestrictionTextBox);
            this.mappingRestrictionPanel.Location = new System.Drawing.Point(89, 228);
            this.mappingRestrictionPanel.Name = "mappingRestrictionPanel";
            this.mappingRestrictionPanel.Size = new System.Drawing.Size(333, 55);
            this.mappingRestrictionPanel.TabIndex = 31;
            this.mappingRestrictionPanel.Visible = false;
            // 
            // mappingRestrictionIconBox
            // 
            this.mappingRestrictionIconBox.Location = new System.Drawing.Point(12, 12);
            this.mappingRestrictionIconBox.Name = "mappingRestrictionIconBox";
            this.mappingRestrictionIconBox.Properties.AllowFocused = false;
            this.mappingRestrictionIconBox.Properties.AllowScrollOnMouseWheel = DevExpress.Utils.DefaultBoolean.False;
            this.mappingRestrictionIconBox.Properties.AllowZoom = DevExpress.Utils.DefaultBoolean.False;
            this.mappingRestrictionIconBox.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.mappingRestrictionIconBox.Properties.Appearance.Options.UseBackColor = true;
            this.mappingRestrictionIconBox.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.mappingRestrictionIconBox.Properties.ReadOnly = true;
            this.mappingRestrictionIconBox.Properties.ShowCameraMenuItem = DevExpress.XtraEditors.Controls.CameraMenuItemVisibility.Never;
            this.mappingRestrictionIconBox.Properties.ShowEditMenuItem = DevExpress.Utils.DefaultBoolean.False;
            this.mappingRestrictionIconBox.Properties.ShowMenu = false;
            this.mappingRestrictionIconBox.Size = new System.Drawing.Size(32, 32);
            this.mappingRestrictionIconBox.TabIndex = 1;
            // 
            // mappingRestrictionTextBox
            // 
            this.mappingRestrictionTextBox.AllowHtmlString = true;
            this.mappingRestrictionTextBox.Appearance.Options.UseTextOptions = true;
            this.mappingRestrictionTextBox.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.mappingRestrictionTextBox.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.mappingRestrictionTextBox.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.mappingRestrictionTextBox.Location = new System.Drawing.Point(55, 14);
            this.mappingRestrictionTextBox.Name = "mappingRestrictionTextBox";
            this.mappingRestrictionTextBox.Size = new System.Drawing.Size(263, 36);
            this.mappingRestrictionTextBox.TabIndex = 0;
            this.mappingRestrictionTextBox.Text = "RestrictionText <href=/>Click here</href>";
            // 
            // SynchronizationObjectSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mappingRestrictionPanel);
            this.Controls.Add(this.LayoutControl);
            this.Name = "SynchronizationObjectSettings";
            this.Size = new System.Drawing.Size(511, 349);
            ((System.ComponentModel.ISupportInitialize)(this.mappingsBinding)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdMappings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdvMappings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryLookupMappedField)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryLookupField)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonDelete)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LayoutControl)).EndInit();
            this.LayoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciImportToPohodaSettings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.licMappingGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciImportFromPohodaSettings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.licErrorInformationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mappingRestrictionPanel)).EndInit();
            this.mappingRestrictionPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mappingRestrictionIconBox.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraGrid.GridControl grdMappings;
        private DevExpress.XtraGrid.Views.Grid.GridView grdvMappings;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnField;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnMappedField;
        private System.Windows.Forms.BindingSource mappingsBinding;
        private DevExpress.XtraGrid.Columns.GridColumn colRemoveMapping;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonDelete;
        private AdministrationInterfaceAutoSaveRepositoryItemGridLookUpEdit repositoryLookupField;
        private AdministrationInterfaceAutoSaveRepositoryItemGridLookUpEdit repositoryLookupMappedField;
        private SynchronizationFilterSettings ctrlFromPohodaSettings;
        private SynchronizationFilterSettings ctrlToPohodaSettings;
        private DevExpress.XtraLayout.LayoutControl LayoutControl;
        private LangLayoutControlGroup layoutControlGroup1;
        private LangLayoutControlItem licMappingGrid;
        private LangLayoutControlItem lciImportFromPohodaSettings;
        private LangLayoutControlItem lciImportToPohodaSettings;
        private ErrorInformationProvider errorInformationProvider;
        private DevExpress.XtraLayout.LayoutControlItem licErrorInformationProvider;
        private DevExpress.XtraEditors.PanelControl mappingRestrictionPanel;
        private DevExpress.XtraEditors.PictureEdit mappingRestrictionIconBox;
        private DevExpress.XtraEditors.LabelControl mappingRestrictionTextBox;
    }
}
