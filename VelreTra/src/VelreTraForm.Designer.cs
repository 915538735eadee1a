namespace VelreTra
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using DevExpress.Utils;
    using DevExpress.Utils.Menu;
    using DevExpress.XtraBars;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Repository;
    using VelreTra.Controls;
    using jalsaRen.Core.GUI.Base;
    using jalsaRen.Core.GUI.Bars;
    using jalsaRen.Core.GUI.Common.Editors;
    using jalsaRen.Core.GUI.Common.Lang;
    using jalsaRen.Core.GUI.EventArgs;
    using jalsaRen.Core.GUI.Interfaces;
    using jalsaRen.Core.GUI.Lang;
    using LangCheckBox = jalsaRen.Core.GUI.Common.Lang.LangCheckBox;

    public partial class VelreTraForm
    {
        /// <summary>Required designer variable.</summary>
        private IContainer components = null;
        private PrintableLangButton btnApplyFilter;
        private jalsaRen.Core.GUI.jalsaRenFilterControl fcItemsFilter;
        private jalsaRen.Core.GUI.Bars.BarManager barManager;
        private jalsaRen.Core.GUI.Bars.PopupMenu popupMenu;
        private BarDockControl barDockControlTop;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;
        private SplitButton btnSaveFilter;
        private jalsaRen.Core.GUI.Bars.PopupMenu cmFiltersManagement;
        private BarButtonItem tsCustomizeFiltersItem;
        private DevExpress.Utils.ImageCollection imageCollection;
        private RadioGroup radioGroup;
        private MarketingListGridControlWithProgress gcSelectedItems;
        private PrintableLangButton btnAddItems;
        private PrintableLangButton btnReplaceItems;
        private PrintableLangButton btnCancel;
        private BarAndDockingController barAndDockingController;
        private DevExpress.XtraLayout.LayoutControl layoutControl;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup3;
        private LangLayoutControlItem lciSourcesTitle;
        private LangLayoutControlItem lciFilterTitle;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup4;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem8;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private jalsaRenSplitterItem splitterItem1;
        private LangCheckBox chbRemoveOptOuts;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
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
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(VelreTraForm));
            this.radioGroup = new DevExpress.XtraEditors.RadioGroup();
            this.layoutControl = new DevExpress.XtraLayout.LayoutControl();
            this.fcItemsFilter = new jalsaRen.Core.GUI.jalsaRenFilterControl();
            this.btnSaveFilter = new SplitButton();
            this.cmFiltersManagement = new jalsaRen.Core.GUI.Bars.PopupMenu(this.components);
            this.tsCustomizeFiltersItem = new DevExpress.XtraBars.BarButtonItem();
            this.barManager = new jalsaRen.Core.GUI.Bars.BarManager(this.components);
            this.barAndDockingController = new DevExpress.XtraBars.BarAndDockingController(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.imageCollection = new DevExpress.Utils.ImageCollection(this.components);
            this.btnApplyFilter = new PrintableLangButton();
            this.btnAddItems = new PrintableLangButton();
            this.btnReplaceItems = new PrintableLangButton();
            this.btnCancel = new PrintableLangButton();
            this.gcSelectedItems = new VelreTra.Controls.MarketingListGridControlWithProgress();
            this.chbRemoveOptOuts = new LangCheckBox();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlGroup3 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciSourcesTitle = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.lciFilterTitle = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.splitterItem1 = new jalsaRen.Core.GUI.Base.jalsaRenSplitterItem();
            this.layoutControlGroup4 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem8 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.popupMenu = new jalsaRen.Core.GUI.Bars.PopupMenu(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.radioGroup.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).BeginInit();
            this.layoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmFiltersManagement)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barAndDockingController)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chbRemoveOptOuts.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciSourcesTitle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciFilterTitle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu)).BeginInit();
            this.SuspendLayout();
            // 
            // radioGroup
            // 
            this.radioGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.radioGroup.Location = new System.Drawing.Point(73, 12);
            this.radioGroup.Name = "radioGroup";
            this.radioGroup.Size = new System.Drawing.Size(819, 56);
            this.radioGroup.StyleController = this.layoutControl;
            this.radioGroup.TabIndex = 1;
            this.radioGroup.EditValueChanged += new System.EventHandler(this.radioGroup_EditValueChanged);
            // 
            // layoutControl
            // 
            this.layoutControl.AllowCustomization = false;
            this.layoutControl.Controls.Add(this.radioGroup);
            this.layoutControl.Controls.Add(this.fcItemsFilter);
            this.layoutControl.Controls.Add(this.btnSaveFilter);
            this.layoutControl.Controls.Add(this.btnApplyFilter);
            this.layoutControl.Controls.Add(this.btnAddItems);
            this.layoutControl.Controls.Add(this.btnReplaceItems);
            this.layoutControl.Controls.Add(this.btnCancel);
            this.layoutControl.Controls.Add(this.gcSelectedItems);
            this.layoutControl.Controls.Add(this.chbRemoveOptOuts);
            this.layoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl.Location = new System.Drawing.Point(0, 0);
            this.layoutControl.Name = "layoutControl";
            this.layoutControl.OptionsView.UseDefaultDragAndDropRendering = false;
            this.layoutControl.OptionsView.UseParentAutoScaleFactor = true;
            this.layoutControl.Root = this.layoutControlGroup1;
            this.layoutControl.Size = new System.Drawing.Size(904, 641);
            this.layoutControl.TabIndex = 5;
            // 
            // fcItemsFilter
            // 
            this.fcItemsFilter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.fcItemsFilter.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.fcItemsFilter.Location = new System.Drawing.Point(73, 72);
            this.fcItemsFilter.Name = "fcItemsFilter";
            this.fcItemsFilter.Size = new System.Drawing.Size(819, 220);
            this.fcItemsFilter.TabIndex = 3;
            this.fcItemsFilter.Text = "Items filter";
            this.fcItemsFilter.FilterChanged += new DevExpress.XtraEditors.FilterChangedEventHandler(this.fcItemsFilter_FilterChanged);
            // 
            // btnSaveFilter
            // 
            this.btnSaveFilter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnSaveFilter.Location = new System.Drawing.Point(73, 296);
            this.btnSaveFilter.MaximumSize = new System.Drawing.Size(141, 23);
            this.btnSaveFilter.MinimalCountOfMenuItems = 2;
            this.btnSaveFilter.MinimumSize = new System.Drawing.Size(141, 23);
            this.btnSaveFilter.Name = "btnSaveFilter";
            this.btnSaveFilter.Size = new System.Drawing.Size(141, 23);
            this.btnSaveFilter.SplitMenuStrip = this.cmFiltersManagement;
            this.btnSaveFilter.StyleController = this.layoutControl;
            this.btnSaveFilter.TabIndex = 4;
            this.btnSaveFilter.Text = "SaveFilter";
            this.btnSaveFilter.Click += new System.EventHandler(this.btnSaveFilter_Click);
            // 
            // cmFiltersManagement
            // 
            this.cmFiltersManagement.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.tsCustomizeFiltersItem, true)});
            this.cmFiltersManagement.Manager = this.barManager;
            this.cmFiltersManagement.Name = "cmFiltersManagement";
            // 
            // tsCustomizeFiltersItem
            // 
            this.tsCustomizeFiltersItem.Caption = "tsCustomizeFiltersItem";
            this.tsCustomizeFiltersItem.Id = 0;
            this.tsCustomizeFiltersItem.Name = "tsCustomizeFiltersItem";
            this.tsCustomizeFiltersItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.tsCustomizeFiltersItem_ItemClick);
            // 
            // barManager
            // 
            this.barManager.Controller = this.barAndDockingController;
            this.barManager.DockControls.Add(this.barDockControlTop);
            this.barManager.DockControls.Add(this.barDockControlBottom);
            this.barManager.DockControls.Add(this.barDockControlLeft);
            this.barManager.DockControls.Add(this.barDockControlRight);
            this.barManager.Form = this;
            this.barManager.Images = this.imageCollection;
            this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.tsCustomizeFiltersItem});
            this.barManager.MaxItemId = 1;
            // 
            // barAndDockingController
            // 
            this.barAndDockingController.PropertiesBar.AllowLinkLighting = false;
            this.barAndDockingController.PropertiesBar.ScaleIcons = false;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Manager = this.barManager;
            this.barDockControlTop.Size = new System.Drawing.Size(904, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 641);
            this.barDockControlBottom.Manager = this.barManager;
            this.barDockControlBottom.Size = new System.Drawing.Size(904, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Manager = this.barManager;
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 641);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(904, 0);
            this.barDockControlRight.Manager = this.barManager;
            this.barDockControlRight.Size = new System.Drawing.Size(0, 641);
            // 
            // imageCollection
            // 
            this.imageCollection.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection.ImageStream")));
            // 
            // btnApplyFilter
            // 
            this.btnApplyFilter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnApplyFilter.Location = new System.Drawing.Point(751, 296);
            this.btnApplyFilter.MaximumSize = new System.Drawing.Size(141, 23);
            this.btnApplyFilter.MinimumSize = new System.Drawing.Size(141, 23);
            this.btnApplyFilter.Name = "btnApplyFilter";
            this.btnApplyFilter.Size = new System.Drawing.Size(141, 23);
            this.btnApplyFilter.StyleController = this.layoutControl;
            this.btnApplyFilter.TabIndex = 5;
            this.btnApplyFilter.Text = "ApplyFilter";
            this.btnApplyFilter.Translate = "ApplyFilter";
            this.btnApplyFilter.Click += new System.EventHandler(this.btnApplyFilter_Click);
            // 
            // btnAddItems
            // 
            this.btnAddItems.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAddItems.Location = new System.Drawing.Point(575, 606);
            this.btnAddItems.MaximumSize = new System.Drawing.Size(103, 23);
            this.btnAddItems.MinimumSize = new System.Drawing.Size(103, 23);
            this.btnAddItems.Name = "btnAddItems";
            this.btnAddItems.Size = new System.Drawing.Size(103, 23);
            this.btnAddItems.StyleController = this.layoutControl;
            this.btnAddItems.TabIndex = 1;
            this.btnAddItems.Text = "AddItems";
            this.btnAddItems.Translate = "AddItems";
            this.btnAddItems.Click += new System.EventHandler(this.btnAddItems_Click);
            // 
            // btnReplaceItems
            // 
            this.btnReplaceItems.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnReplaceItems.Location = new System.Drawing.Point(682, 606);
            this.btnReplaceItems.MaximumSize = new System.Drawing.Size(103, 23);
            this.btnReplaceItems.MinimumSize = new System.Drawing.Size(103, 23);
            this.btnReplaceItems.Name = "btnReplaceItems";
            this.btnReplaceItems.Size = new System.Drawing.Size(103, 23);
            this.btnReplaceItems.StyleController = this.layoutControl;
            this.btnReplaceItems.TabIndex = 2;
            this.btnReplaceItems.Text = "ReplaceItems";
            this.btnReplaceItems.Translate = "ReplaceItems";
            this.btnReplaceItems.Click += new System.EventHandler(this.btnReplaceItems_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.CausesValidation = false;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(789, 606);
            this.btnCancel.MaximumSize = new System.Drawing.Size(103, 23);
            this.btnCancel.MinimumSize = new System.Drawing.Size(103, 23);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(103, 23);
            this.btnCancel.StyleController = this.layoutControl;
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Translate = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // gcSelectedItems
            // 
            this.gcSelectedItems.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gcSelectedItems.Appearance.BackColor = System.Drawing.Color.White;
            this.gcSelectedItems.Appearance.Options.UseBackColor = true;
            this.gcSelectedItems.Location = new System.Drawing.Point(12, 333);
            this.gcSelectedItems.Name = "gcSelectedItems";
            this.gcSelectedItems.SelectedItemsGridView = null;
            this.gcSelectedItems.Size = new System.Drawing.Size(880, 269);
            this.gcSelectedItems.TabIndex = 0;
            // 
            // chbRemoveOptOuts
            // 
            this.chbRemoveOptOuts.AutoSizeInLayoutControl = true;
            this.chbRemoveOptOuts.EditValue = true;
            this.chbRemoveOptOuts.Location = new System.Drawing.Point(644, 297);
            this.chbRemoveOptOuts.MenuManager = this.barManager;
            this.chbRemoveOptOuts.Name = "chbRemoveOptOuts";
            this.chbRemoveOptOuts.Properties.AppearanceDisabled.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chbRemoveOptOuts.Properties.AppearanceDisabled.Options.UseForeColor = true;
            this.chbRemoveOptOuts.Properties.AppearanceReadOnly.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chbRemoveOptOuts.Properties.AppearanceReadOnly.Options.UseForeColor = true;
            this.chbRemoveOptOuts.Properties.Caption = "RemoveOptOuts";
            this.chbRemoveOptOuts.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.chbRemoveOptOuts.Size = new System.Drawing.Size(103, 20);
            this.chbRemoveOptOuts.StyleController = this.layoutControl;
            this.chbRemoveOptOuts.TabIndex = 6;
            this.chbRemoveOptOuts.Translate = "RemoveOptOuts";
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlGroup2});
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Size = new System.Drawing.Size(904, 641);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlGroup2
            // 
            this.layoutControlGroup2.GroupBordersVisible = false;
            this.layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlGroup3,
            this.splitterItem1,
            this.layoutControlGroup4});
            this.layoutControlGroup2.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup2.Name = "mainControlsContaineritem";
            this.layoutControlGroup2.Size = new System.Drawing.Size(884, 621);
            // 
            // layoutControlGroup3
            // 
            this.layoutControlGroup3.GroupBordersVisible = false;
            this.layoutControlGroup3.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciSourcesTitle,
            this.lciFilterTitle,
            this.layoutControlItem3,
            this.layoutControlItem4,
            this.emptySpaceItem1,
            this.layoutControlItem1});
            this.layoutControlGroup3.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup3.Name = "Panel1item";
            this.layoutControlGroup3.Size = new System.Drawing.Size(884, 311);
            // 
            // lciSourcesTitle
            // 
            this.lciSourcesTitle.Control = this.radioGroup;
            this.lciSourcesTitle.Location = new System.Drawing.Point(0, 0);
            this.lciSourcesTitle.Name = "lciSourcesTitle";
            this.lciSourcesTitle.Size = new System.Drawing.Size(884, 60);
            this.lciSourcesTitle.Text = "SourcesTitle";
            this.lciSourcesTitle.TextLocation = DevExpress.Utils.Locations.Left;
            this.lciSourcesTitle.TextSize = new System.Drawing.Size(58, 13);
            this.lciSourcesTitle.Translate = "SourcesTitle";
            // 
            // lciFilterTitle
            // 
            this.lciFilterTitle.Control = this.fcItemsFilter;
            this.lciFilterTitle.Location = new System.Drawing.Point(0, 60);
            this.lciFilterTitle.Name = "lciFilterTitle";
            this.lciFilterTitle.Size = new System.Drawing.Size(884, 224);
            this.lciFilterTitle.Text = "FilterTitle";
            this.lciFilterTitle.TextLocation = DevExpress.Utils.Locations.Left;
            this.lciFilterTitle.TextSize = new System.Drawing.Size(58, 13);
            this.lciFilterTitle.Translate = "FilterTitle";
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.btnSaveFilter;
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 284);
            this.layoutControlItem3.Name = "btnSaveFilteritem";
            this.layoutControlItem3.Size = new System.Drawing.Size(206, 27);
            this.layoutControlItem3.Text = " ";
            this.layoutControlItem3.TextSize = new System.Drawing.Size(58, 13);
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.btnApplyFilter;
            this.layoutControlItem4.Location = new System.Drawing.Point(739, 284);
            this.layoutControlItem4.Name = "btnApplyFilteritem";
            this.layoutControlItem4.Size = new System.Drawing.Size(145, 27);
            this.layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem4.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(206, 284);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(426, 27);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.ContentVertAlignment = DevExpress.Utils.VertAlignment.Center;
            this.layoutControlItem1.Control = this.chbRemoveOptOuts;
            this.layoutControlItem1.ControlAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.layoutControlItem1.FillControlToClientArea = false;
            this.layoutControlItem1.Location = new System.Drawing.Point(632, 284);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(107, 27);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // splitterItem1
            // 
            this.splitterItem1.AllowHotTrack = true;
            this.splitterItem1.Inverted = true;
            this.splitterItem1.IsCollapsible = DevExpress.Utils.DefaultBoolean.True;
            this.splitterItem1.Location = new System.Drawing.Point(0, 311);
            this.splitterItem1.Name = "splitterItem1";
            this.splitterItem1.RegistryName = "MarketingListMainSplitter";
            this.splitterItem1.Size = new System.Drawing.Size(884, 10);
            // 
            // layoutControlGroup4
            // 
            this.layoutControlGroup4.GroupBordersVisible = false;
            this.layoutControlGroup4.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem5,
            this.layoutControlItem6,
            this.layoutControlItem7,
            this.layoutControlItem8,
            this.emptySpaceItem2});
            this.layoutControlGroup4.Location = new System.Drawing.Point(0, 321);
            this.layoutControlGroup4.Name = "Panel2item";
            this.layoutControlGroup4.Size = new System.Drawing.Size(884, 300);
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.btnAddItems;
            this.layoutControlItem5.Location = new System.Drawing.Point(563, 273);
            this.layoutControlItem5.Name = "btnAddItemsitem";
            this.layoutControlItem5.Size = new System.Drawing.Size(107, 27);
            this.layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem5.TextVisible = false;
            // 
            // layoutControlItem6
            // 
            this.layoutControlItem6.Control = this.btnReplaceItems;
            this.layoutControlItem6.Location = new System.Drawing.Point(670, 273);
            this.layoutControlItem6.Name = "btnReplaceItemsitem";
            this.layoutControlItem6.Size = new System.Drawing.Size(107, 27);
            this.layoutControlItem6.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem6.TextVisible = false;
            // 
            // layoutControlItem7
            // 
            this.layoutControlItem7.Control = this.btnCancel;
            this.layoutControlItem7.Location = new System.Drawing.Point(777, 273);
            this.layoutControlItem7.Name = "btnCancelitem";
            this.layoutControlItem7.Size = new System.Drawing.Size(107, 27);
            this.layoutControlItem7.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem7.TextVisible = false;
            // 
            // layoutControlItem8
            // 
            this.layoutControlItem8.Control = this.gcSelectedItems;
            this.layoutControlItem8.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem8.Name = "MarketingListGridControlWithProgressitem";
            this.layoutControlItem8.Size = new System.Drawing.Size(884, 273);
            this.layoutControlItem8.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem8.TextVisible = false;
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.Location = new System.Drawing.Point(0, 273);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(563, 27);
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // popupMenu
            // 
            this.popupMenu.Manager = this.barManager;
            this.popupMenu.Name = "popupMenu";
            // 
            // VelreTraForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(904, 641);
            this.Controls.Add(this.layoutControl);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.MinimumSize = new System.Drawing.Size(600, 480);
            this.Name = "VelreTraForm";
            this.Text = "Marketing list";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.VelreTraForm_FormClosing);
            this.Load += new System.EventHandler(this.VelreTraForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.radioGroup.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).EndInit();
            this.layoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cmFiltersManagement)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barAndDockingController)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chbRemoveOptOuts.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciSourcesTitle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciFilterTitle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
