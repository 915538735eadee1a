namespace ZalteVel
{
  public partial class ItemContainerWithInMemoryChildItems : jalsaRen.Core.GUI.Common.Editors.UserControl, jalsaRen.Core.GUI.Interfaces.IOutlookControl, jalsaRen.Core.GUI.Interfaces.IIsChanged, jalsaRen.Core.GUI.Interfaces.IOutlookItemContainer, jalsaRen.Core.GUI.Interfaces.IDataItemContainer, jalsaRen.Core.GUI.Interfaces.IOutlookDialog, System.Windows.Forms.IWin32Window, jalsaRen.Core.Interfaces.IIndexableDataItem, jalsaRen.Core.Interfaces.IItemIdentificator, jalsaRen.Core.GUI.Interfaces.ISkipChildControls, jalsaRen.Core.GUI.Interfaces.ICreateSingleRelationTextBoxContainer
  {
    private void InitializeComponent()
    {
        this.pnlMain = new jalsaRen.Core.GUI.NotPrintablePanelControl();
        this.tabControl = new DevExpress.XtraTab.XtraTabControl();
        this.tpgGeneral = new jalsaRen.Core.GUI.Lang.PrintableLangTabPage();
        this.topSplitter = new jalsaRen.Core.GUI.Base.jalsaRenSplitContainerControl();
        this.layoutControl = new DevExpress.XtraLayout.LayoutControl();
        this.qbQuantity = new ZalteVel.Controls.QuantityBox();
        this.crPurchasePrice = new ZalteVel.Controls.CartPurchasePriceCurrencyBox();
        this.ctrlVatRate = new jalsaRen.Core.FormsCommon.Controls.VatEditControl();
        this.srtbName = new ZalteVel.Controls.GoodsCodeAndCodeNameTextBox();
        this.srtbCode = new ZalteVel.Controls.GoodsCodeAndCodeNameTextBox();
        this.meDescription = new jalsaRen.Core.GUI.jalsaRenMemoEdit();
        this.crListPrice = new ZalteVel.Controls.CartListPriceCurrencyBox();
        this.jalsaRenNBDiscount = new jalsaRen.Core.GUI.jalsaRenNumericBox();
        this.crSalePrice = new ZalteVel.Controls.CartSalePriceCurrencyBox();
        this.btnAddItem = new jalsaRen.Core.GUI.Lang.PrintableLangButton();
        this.molSuperiorItem = new ZalteVel.Controls.GoodsInCartSuperiorItemMultiObjectLookup();
        this.layoutControlGroup1 = new jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup();
        this.layoutControlItem1 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
        this.lciVatRate = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
        this.layoutControlItem3 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
        this.layoutControlItem4 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
        this.layoutControlItem7 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
        this.layoutControlItem8 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
        this.layoutControlItem9 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
        this.layoutControlItem10 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
        this.layoutControlItem6 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
        this.emptySpaceItem4 = new DevExpress.XtraLayout.EmptySpaceItem();
        this.layoutControlItem5 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
        this.layoutControlItem13 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
        this.afcUserFields = new ZalteVel.Controls.GoodsInCartAllAdditionalFieldsControl();
        this.tpgNote = new jalsaRen.Core.GUI.Lang.PrintableLangTabPage();
        this.pnlNoteConvertedLayout = new DevExpress.XtraLayout.LayoutControl();
        this.meNote = new jalsaRen.Core.GUI.jalsaRenRichEdit();
        this.layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
        this.layoutControlItem11 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
        ((System.ComponentModel.ISupportInitialize)(this.pnlMain)).BeginInit();
        this.pnlMain.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
        this.tabControl.SuspendLayout();
        this.tpgGeneral.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.topSplitter)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.topSplitter.Panel1)).BeginInit();
        this.topSplitter.Panel1.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.topSplitter.Panel2)).BeginInit();
        this.topSplitter.Panel2.SuspendLayout();
        this.topSplitter.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).BeginInit();
        this.layoutControl.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.meDescription.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.jalsaRenNBDiscount.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.lciVatRate)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem13)).BeginInit();
        this.tpgNote.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.pnlNoteConvertedLayout)).BeginInit();
        this.pnlNoteConvertedLayout.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).BeginInit();
        this.SuspendLayout();
        //
        //pnlMain
        //
        this.pnlMain.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
        this.pnlMain.Controls.Add(this.tabControl);
        this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
        this.pnlMain.Location = new System.Drawing.Point(0, 0);
        this.pnlMain.Name = "pnlMain";
        this.pnlMain.Size = new System.Drawing.Size(890, 223);
        this.pnlMain.TabIndex = 0;
        //
        //tabControl
        //
        this.tabControl.Appearance.BackColor = System.Drawing.Color.Transparent;
        this.tabControl.Appearance.Options.UseBackColor = true;
        this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
        this.tabControl.Location = new System.Drawing.Point(0, 0);
        this.tabControl.Name = "tabControl";
        this.tabControl.SelectedTabPage = this.tpgGeneral;
        this.tabControl.Size = new System.Drawing.Size(890, 223);
        this.tabControl.TabIndex = 0;
        this.tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tpgGeneral,
            this.tpgNote});
        //
        //tpgGeneral
        //
        this.tpgGeneral.Controls.Add(this.topSplitter);
        this.tpgGeneral.Name = "tpgGeneral";
        this.tpgGeneral.Size = new System.Drawing.Size(888, 198);
        this.tpgGeneral.Text = "General";
        this.tpgGeneral.Translate = "General";
        //
        //topSplitter
        //
        this.topSplitter.CollapsePanel = DevExpress.XtraEditors.SplitCollapsePanel.Panel2;
        this.topSplitter.Dock = System.Windows.Forms.DockStyle.Fill;
        this.topSplitter.FixedPanel = DevExpress.XtraEditors.SplitFixedPanel.None;
        this.topSplitter.Location = new System.Drawing.Point(0, 0);
        this.topSplitter.Name = "topSplitter";
        //
        //topSplitter.Panel1
        //
        this.topSplitter.Panel1.Controls.Add(this.layoutControl);
        this.topSplitter.Panel1.MinSize = 554;
        this.topSplitter.Panel1.ShowCaption = true;
        //
        //topSplitter.Panel2
        //
        this.topSplitter.Panel2.Controls.Add(this.afcUserFields);
        this.topSplitter.Panel2.MinSize = 300;
        this.topSplitter.Panel2.Text = "Panel2";
        this.topSplitter.RegistryName = "TopSplitter";
        this.topSplitter.Size = new System.Drawing.Size(888, 198);
        this.topSplitter.SplitterPosition = 560;
        this.topSplitter.TabIndex = 52;
        this.topSplitter.TabStop = true;
        this.topSplitter.Text = "splitContainerControl2";
        this.topSplitter.UseTransparentBackground = true;
        //
        //layoutControl
        //
        this.layoutControl.AllowCustomization = false;
        this.layoutControl.Controls.Add(this.qbQuantity);
        this.layoutControl.Controls.Add(this.crPurchasePrice);
        this.layoutControl.Controls.Add(this.ctrlVatRate);
        this.layoutControl.Controls.Add(this.srtbName);
        this.layoutControl.Controls.Add(this.srtbCode);
        this.layoutControl.Controls.Add(this.meDescription);
        this.layoutControl.Controls.Add(this.crListPrice);
        this.layoutControl.Controls.Add(this.jalsaRenNBDiscount);
        this.layoutControl.Controls.Add(this.crSalePrice);
        this.layoutControl.Controls.Add(this.btnAddItem);
        this.layoutControl.Controls.Add(this.molSuperiorItem);
        this.layoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
        this.layoutControl.Location = new System.Drawing.Point(0, 0);
        this.layoutControl.Name = "layoutControl";
        this.layoutControl.OptionsView.UseParentAutoScaleFactor = true;
        this.layoutControl.Root = this.layoutControlGroup1;
        this.layoutControl.Size = new System.Drawing.Size(560, 198);
        this.layoutControl.TabIndex = 0;
        //
        //qbQuantity
        //
        this.qbQuantity.Appearance.BackColor = System.Drawing.Color.Transparent;
        this.qbQuantity.Appearance.Options.UseBackColor = true;
        this.qbQuantity.Location = new System.Drawing.Point(420, 12);
        this.qbQuantity.Name = "qbQuantity";
        this.qbQuantity.Size = new System.Drawing.Size(128, 20);
        this.qbQuantity.TabIndex = 4;
        this.qbQuantity.UseTransparentBackground = true;
        this.qbQuantity.EditValueChanged += new System.EventHandler(this.cbQuantity_EditValueChanged);
        //
        //crPurchasePrice
        //
        this.crPurchasePrice.Appearance.BackColor = System.Drawing.Color.Transparent;
        this.crPurchasePrice.Appearance.Options.UseBackColor = true;
        this.crPurchasePrice.CurrencyField = "PurchaseCurrencyEn";
        this.crPurchasePrice.EmptyCurrencyTypeAllowed = false;
        this.crPurchasePrice.Field = "PurchasePrice";
        this.crPurchasePrice.Location = new System.Drawing.Point(420, 132);
        this.crPurchasePrice.Margin = new System.Windows.Forms.Padding(0);
        this.crPurchasePrice.Name = "crPurchasePrice";
        this.crPurchasePrice.Size = new System.Drawing.Size(128, 20);
        this.crPurchasePrice.TabIndex = 10;
        this.crPurchasePrice.TrackDateChanged = false;
        this.crPurchasePrice.UseTransparentBackground = true;
        //
        //ctrlVatRate
        //
        this.ctrlVatRate.Appearance.BackColor = System.Drawing.Color.Transparent;
        this.ctrlVatRate.Appearance.Options.UseBackColor = true;
        this.ctrlVatRate.Location = new System.Drawing.Point(420, 108);
        this.ctrlVatRate.MinimumSize = new System.Drawing.Size(60, 20);
        this.ctrlVatRate.Name = "ctrlVatRate";
        this.ctrlVatRate.Size = new System.Drawing.Size(128, 20);
        this.ctrlVatRate.TabIndex = 8;
        //
        //srtbName
        //
        this.srtbName.AlwaysSaveCustomText = true;
        this.srtbName.CustomTextColumn = "FileAs";
        this.srtbName.DisplayMember = "FileAs";
        this.srtbName.LayoutFolderName = "GoodsInCart";
        this.srtbName.LayoutKey = "Name";
        this.srtbName.Location = new System.Drawing.Point(91, 36);
        this.srtbName.LookUpDataSource = "Goods";
        this.srtbName.MinimumSize = new System.Drawing.Size(160, 20);
        this.srtbName.Name = "srtbName";
        this.srtbName.PairedControl = this.srtbCode;
        this.srtbName.PermissionKey = "FileAs";
        this.srtbName.RelationType = "GOODSINFO";
        this.srtbName.Size = new System.Drawing.Size(236, 20);
        this.srtbName.StyleController = this.layoutControl;
        this.srtbName.TabIndex = 1;
        this.srtbName.TableName = "Goods";
        this.srtbName.TableViewName = "SingleRelationTextBoxForName";
        this.srtbName.TooTipTranslate = "ItemNameTooltip";
        this.srtbName.EditValueChangingByUser += new System.EventHandler<DevExpress.XtraEditors.Controls.ChangingEventArgs>(this.OnCodeOrNameEditValueChangingByUser);
        //
        //srtbCode
        //
        this.srtbCode.AlwaysSaveCustomText = true;
        this.srtbCode.CustomTextColumn = "Code";
        this.srtbCode.DisplayMember = "Code";
        this.srtbCode.LabelText = "ItemCode";
        this.srtbCode.LayoutFolderName = "GoodsInCart";
        this.srtbCode.LayoutKey = "Code";
        this.srtbCode.Location = new System.Drawing.Point(91, 12);
        this.srtbCode.LookUpDataSource = "Goods";
        this.srtbCode.MaxLength = 64;
        this.srtbCode.MinimumSize = new System.Drawing.Size(160, 20);
        this.srtbCode.Name = "srtbCode";
        this.srtbCode.PairedControl = this.srtbName;
        this.srtbCode.PermissionKey = "Code";
        this.srtbCode.RelationType = "GOODSINFO";
        this.srtbCode.Size = new System.Drawing.Size(236, 20);
        this.srtbCode.StyleController = this.layoutControl;
        this.srtbCode.TabIndex = 0;
        this.srtbCode.TableName = "Goods";
        this.srtbCode.TableViewName = "SingleRelationTextBoxForCode";
        this.srtbCode.TooTipTranslate = "ItemCodeTooltip";
        this.srtbCode.EditValueChangingByUser += new System.EventHandler<DevExpress.XtraEditors.Controls.ChangingEventArgs>(this.OnCodeOrNameEditValueChangingByUser);
        //
        //meDescription
        //
        this.meDescription.Field = "Description";
        this.meDescription.Location = new System.Drawing.Point(91, 84);
        this.meDescription.MinimumSize = new System.Drawing.Size(60, 20);
        this.meDescription.Name = "meDescription";
        this.meDescription.Properties.MaxLength = 256;
        this.meDescription.Properties.ScrollBars = System.Windows.Forms.ScrollBars.None;
        this.meDescription.Size = new System.Drawing.Size(236, 102);
        this.meDescription.StyleController = this.layoutControl;
        this.meDescription.TabIndex = 3;
        //
        //crListPrice
        //
        this.crListPrice.Appearance.BackColor = System.Drawing.Color.Transparent;
        this.crListPrice.Appearance.Options.UseBackColor = true;
        this.crListPrice.CurrencyField = "SaleCurrencyEn";
        this.crListPrice.EmptyCurrencyTypeAllowed = false;
        this.crListPrice.Field = "ListPrice";
        this.crListPrice.Location = new System.Drawing.Point(420, 36);
        this.crListPrice.Margin = new System.Windows.Forms.Padding(0);
        this.crListPrice.Name = "crListPrice";
        this.crListPrice.Size = new System.Drawing.Size(128, 20);
        this.crListPrice.TabIndex = 5;
        this.crListPrice.TrackDateChanged = false;
        this.crListPrice.UseTransparentBackground = true;
        this.crListPrice.EditValueChanged += new System.EventHandler(this.crListPrice_EditValueChanged);
        this.crListPrice.CurrencyValueChanged += new System.EventHandler(this.crListPrice_CurrencyValueChanged);
        //
        //jalsaRenNBDiscount
        //
        this.jalsaRenNBDiscount.Field = "Discount";
        this.jalsaRenNBDiscount.Location = new System.Drawing.Point(420, 60);
        this.jalsaRenNBDiscount.MinimumSize = new System.Drawing.Size(60, 20);
        this.jalsaRenNBDiscount.Name = "jalsaRenNBDiscount";
        this.jalsaRenNBDiscount.Properties.Appearance.Options.UseTextOptions = true;
        this.jalsaRenNBDiscount.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
        this.jalsaRenNBDiscount.Properties.Mask.EditMask = "###,##0.0# %";
        this.jalsaRenNBDiscount.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
        this.jalsaRenNBDiscount.Properties.Mask.UseMaskAsDisplayFormat = true;
        this.jalsaRenNBDiscount.Size = new System.Drawing.Size(128, 20);
        this.jalsaRenNBDiscount.StyleController = this.layoutControl;
        this.jalsaRenNBDiscount.TabIndex = 6;
        this.jalsaRenNBDiscount.ValidatorType = jalsaRen.Core.GUI.ValidatorTypes.Percent;
        this.jalsaRenNBDiscount.EditValueChanged += new System.EventHandler(this.jalsaRenNBDiscount_EditValueChanged);
        this.jalsaRenNBDiscount.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.jalsaRenNBDiscount_EditValueChanging);
        //
        //crSalePrice
        //
        this.crSalePrice.Appearance.BackColor = System.Drawing.Color.Transparent;
        this.crSalePrice.Appearance.Options.UseBackColor = true;
        this.crSalePrice.CurrencyField = "SaleCurrencyEn";
        this.crSalePrice.EmptyCurrencyTypeAllowed = false;
        this.crSalePrice.Field = "SalePriceExcludingVAT";
        this.crSalePrice.Location = new System.Drawing.Point(420, 84);
        this.crSalePrice.Margin = new System.Windows.Forms.Padding(0);
        this.crSalePrice.Name = "crSalePrice";
        this.crSalePrice.Size = new System.Drawing.Size(128, 20);
        this.crSalePrice.TabIndex = 7;
        this.crSalePrice.TrackDateChanged = false;
        this.crSalePrice.UseTransparentBackground = true;
        this.crSalePrice.EditValueChanged += new System.EventHandler(this.crSalePrice_EditValueChanged);
        this.crSalePrice.CurrencyValueChanged += new System.EventHandler(this.crSalePrice_CurrencyValueChanged);
        //
        //btnAddItem
        //
        this.btnAddItem.Location = new System.Drawing.Point(420, 156);
        this.btnAddItem.MinimumSize = new System.Drawing.Size(0, 23);
        this.btnAddItem.Name = "btnAddItem";
        this.btnAddItem.Size = new System.Drawing.Size(128, 23);
        this.btnAddItem.StyleController = this.layoutControl;
        this.btnAddItem.TabIndex = 11;
        this.btnAddItem.Text = "AddItem";
        this.btnAddItem.Translate = "AddItem";
        this.btnAddItem.Click += new System.EventHandler(this.btnAddItem_Click);
        //
        //molSuperiorItem
        //
        this.molSuperiorItem.DatabaseObjectDescriptorType = jalsaRen.Core.GUI.Enums.DatabaseObjectDescriptorType.CartSuperiorItemDescriptor;
        this.molSuperiorItem.DataTables = new string[] {
        "Leads",
        "Projects"};
        this.molSuperiorItem.DisplayMember = "FileAs";
        this.molSuperiorItem.LayoutFolderName = "GoodsInCart";
        this.molSuperiorItem.LayoutKey = "Project";
        this.molSuperiorItem.Location = new System.Drawing.Point(91, 60);
        this.molSuperiorItem.MinimumSize = new System.Drawing.Size(160, 20);
        this.molSuperiorItem.Name = "molSuperiorItem";
        this.molSuperiorItem.OrderByColumn = "FileAs";
        this.molSuperiorItem.PermissionKey = "Project";
        this.molSuperiorItem.RelationType = "PROJECT";
        this.molSuperiorItem.Size = new System.Drawing.Size(236, 20);
        this.molSuperiorItem.StyleController = this.layoutControl;
        this.molSuperiorItem.TabIndex = 2;
        this.molSuperiorItem.TableDefinitionXml = "CartSuperiorItem.xml";
        this.molSuperiorItem.ValueMember = "ItemID";
        //
        //layoutControlGroup1
        //
        this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
        this.layoutControlGroup1.GroupBordersVisible = false;
        this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.lciVatRate,
            this.layoutControlItem3,
            this.layoutControlItem4,
            this.layoutControlItem7,
            this.layoutControlItem8,
            this.layoutControlItem9,
            this.layoutControlItem10,
            this.layoutControlItem6,
            this.emptySpaceItem4,
            this.layoutControlItem5,
            this.layoutControlItem13});
        this.layoutControlGroup1.Name = "Root";
        this.layoutControlGroup1.Size = new System.Drawing.Size(560, 198);
        this.layoutControlGroup1.Text = "Root";
        this.layoutControlGroup1.TextVisible = false;
        //
        //layoutControlItem1
        //
        this.layoutControlItem1.Control = this.crPurchasePrice;
        this.layoutControlItem1.Location = new System.Drawing.Point(329, 120);
        this.layoutControlItem1.Name = "jalsaRenCurrencyBoxitem";
        this.layoutControlItem1.Size = new System.Drawing.Size(211, 24);
        this.layoutControlItem1.Text = "PurchasePrice";
        this.layoutControlItem1.TextLocation = DevExpress.Utils.Locations.Left;
        this.layoutControlItem1.TextSize = new System.Drawing.Size(67, 13);
        this.layoutControlItem1.Translate = "PurchasePrice";
        //
        //lciVatRate
        //
        this.lciVatRate.Control = this.ctrlVatRate;
        this.lciVatRate.Location = new System.Drawing.Point(329, 96);
        this.lciVatRate.Name = "cboVatRateitem";
        this.lciVatRate.Size = new System.Drawing.Size(211, 24);
        this.lciVatRate.Text = "VatRate";
        this.lciVatRate.TextLocation = DevExpress.Utils.Locations.Left;
        this.lciVatRate.TextSize = new System.Drawing.Size(67, 13);
        this.lciVatRate.Translate = "VatRate";
        //
        //layoutControlItem3
        //
        this.layoutControlItem3.Control = this.srtbName;
        this.layoutControlItem3.Location = new System.Drawing.Point(0, 24);
        this.layoutControlItem3.Name = "jalsaRenEditableSingleRelationTextBoxitem";
        this.layoutControlItem3.Size = new System.Drawing.Size(319, 24);
        this.layoutControlItem3.Text = "ItemName";
        this.layoutControlItem3.TextLocation = DevExpress.Utils.Locations.Left;
        this.layoutControlItem3.TextSize = new System.Drawing.Size(67, 13);
        this.layoutControlItem3.Translate = "ItemName";
        //
        //layoutControlItem4
        //
        this.layoutControlItem4.Control = this.srtbCode;
        this.layoutControlItem4.Location = new System.Drawing.Point(0, 0);
        this.layoutControlItem4.Name = "item0";
        this.layoutControlItem4.Size = new System.Drawing.Size(319, 24);
        this.layoutControlItem4.Text = "ItemCode";
        this.layoutControlItem4.TextLocation = DevExpress.Utils.Locations.Left;
        this.layoutControlItem4.TextSize = new System.Drawing.Size(67, 13);
        this.layoutControlItem4.Translate = "ItemCode";
        //
        //layoutControlItem7
        //
        this.layoutControlItem7.Control = this.crListPrice;
        this.layoutControlItem7.Location = new System.Drawing.Point(329, 24);
        this.layoutControlItem7.Name = "item1";
        this.layoutControlItem7.Size = new System.Drawing.Size(211, 24);
        this.layoutControlItem7.Text = "ListPrice";
        this.layoutControlItem7.TextLocation = DevExpress.Utils.Locations.Left;
        this.layoutControlItem7.TextSize = new System.Drawing.Size(67, 13);
        this.layoutControlItem7.Translate = "ListPrice";
        //
        //layoutControlItem8
        //
        this.layoutControlItem8.Control = this.jalsaRenNBDiscount;
        this.layoutControlItem8.Location = new System.Drawing.Point(329, 48);
        this.layoutControlItem8.Name = "jalsaRenNBDiscountitem";
        this.layoutControlItem8.Size = new System.Drawing.Size(211, 24);
        this.layoutControlItem8.Text = "Discount";
        this.layoutControlItem8.TextLocation = DevExpress.Utils.Locations.Left;
        this.layoutControlItem8.TextSize = new System.Drawing.Size(67, 13);
        this.layoutControlItem8.Translate = "Discount";
        //
        //layoutControlItem9
        //
        this.layoutControlItem9.Control = this.crSalePrice;
        this.layoutControlItem9.Location = new System.Drawing.Point(329, 72);
        this.layoutControlItem9.Name = "item2";
        this.layoutControlItem9.Size = new System.Drawing.Size(211, 24);
        this.layoutControlItem9.Text = "UnitPrice";
        this.layoutControlItem9.TextLocation = DevExpress.Utils.Locations.Left;
        this.layoutControlItem9.TextSize = new System.Drawing.Size(67, 13);
        this.layoutControlItem9.Translate = "UnitPrice";
        //
        //layoutControlItem10
        //
        this.layoutControlItem10.Control = this.btnAddItem;
        this.layoutControlItem10.Location = new System.Drawing.Point(329, 144);
        this.layoutControlItem10.Name = "btnAddItemitem";
        this.layoutControlItem10.Size = new System.Drawing.Size(211, 34);
        this.layoutControlItem10.Text = " ";
        this.layoutControlItem10.TextSize = new System.Drawing.Size(67, 13);
        //
        //layoutControlItem6
        //
        this.layoutControlItem6.Control = this.qbQuantity;
        this.layoutControlItem6.Location = new System.Drawing.Point(329, 0);
        this.layoutControlItem6.Name = "layoutControlItem6";
        this.layoutControlItem6.Size = new System.Drawing.Size(211, 24);
        this.layoutControlItem6.Text = "Quantity";
        this.layoutControlItem6.TextSize = new System.Drawing.Size(67, 13);
        this.layoutControlItem6.Translate = "Quantity";
        //
        //emptySpaceItem4
        //
        this.emptySpaceItem4.AllowHotTrack = false;
        this.emptySpaceItem4.Location = new System.Drawing.Point(319, 0);
        this.emptySpaceItem4.MaxSize = new System.Drawing.Size(10, 0);
        this.emptySpaceItem4.MinSize = new System.Drawing.Size(10, 10);
        this.emptySpaceItem4.Name = "emptySpaceItem4";
        this.emptySpaceItem4.Size = new System.Drawing.Size(10, 178);
        this.emptySpaceItem4.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
        this.emptySpaceItem4.TextSize = new System.Drawing.Size(0, 0);
        //
        //layoutControlItem5
        //
        this.layoutControlItem5.Control = this.meDescription;
        this.layoutControlItem5.Location = new System.Drawing.Point(0, 72);
        this.layoutControlItem5.Name = "meDescriptionitem";
        this.layoutControlItem5.Size = new System.Drawing.Size(319, 106);
        this.layoutControlItem5.Text = "Description";
        this.layoutControlItem5.TextLocation = DevExpress.Utils.Locations.Left;
        this.layoutControlItem5.TextSize = new System.Drawing.Size(67, 13);
        this.layoutControlItem5.Translate = "Description";
        //
        //layoutControlItem13
        //
        this.layoutControlItem13.Control = this.molSuperiorItem;
        this.layoutControlItem13.Location = new System.Drawing.Point(0, 48);
        this.layoutControlItem13.Name = "MultiObjectLookupBaseitem";
        this.layoutControlItem13.Size = new System.Drawing.Size(319, 24);
        this.layoutControlItem13.Text = "Superior item";
        this.layoutControlItem13.TextLocation = DevExpress.Utils.Locations.Left;
        this.layoutControlItem13.TextSize = new System.Drawing.Size(67, 13);
        this.layoutControlItem13.Translate = "SuperiorItem";
        //
        //afcUserFields
        //
        this.afcUserFields.AllowLayoutControlProcessWheelScrollMessages = true;
        this.afcUserFields.Appearance.BackColor = System.Drawing.Color.Transparent;
        this.afcUserFields.Appearance.Options.UseBackColor = true;
        this.afcUserFields.Dock = System.Windows.Forms.DockStyle.Fill;
        this.afcUserFields.Location = new System.Drawing.Point(0, 0);
        this.afcUserFields.MinimumSize = new System.Drawing.Size(280, 0);
        this.afcUserFields.Name = "afcUserFields";
        this.afcUserFields.Padding = new System.Windows.Forms.Padding(5);
        this.afcUserFields.ShowGroupHeader = false;
        this.afcUserFields.Size = new System.Drawing.Size(318, 198);
        this.afcUserFields.TabIndex = 0;
        this.afcUserFields.UseTransparentBackground = true;
        //
        //tpgNote
        //
        this.tpgNote.Controls.Add(this.pnlNoteConvertedLayout);
        this.tpgNote.Name = "tpgNote";
        this.tpgNote.Size = new System.Drawing.Size(888, 198);
        this.tpgNote.Text = "Note";
        this.tpgNote.Translate = "Note";
        //
        //pnlNoteConvertedLayout
        //
        this.pnlNoteConvertedLayout.AllowCustomization = false;
        this.pnlNoteConvertedLayout.Controls.Add(this.meNote);
        this.pnlNoteConvertedLayout.Dock = System.Windows.Forms.DockStyle.Fill;
        this.pnlNoteConvertedLayout.Location = new System.Drawing.Point(0, 0);
        this.pnlNoteConvertedLayout.Name = "pnlNoteConvertedLayout";
        this.pnlNoteConvertedLayout.OptionsView.UseParentAutoScaleFactor = true;
        this.pnlNoteConvertedLayout.Root = this.layoutControlGroup2;
        this.pnlNoteConvertedLayout.Size = new System.Drawing.Size(888, 198);
        this.pnlNoteConvertedLayout.TabIndex = 1;
        //
        //meNote
        //
        this.meNote.ActiveViewType = DevExpress.XtraRichEdit.RichEditViewType.Simple;
        this.meNote.AllowDrop = false;
        this.meNote.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                    | System.Windows.Forms.AnchorStyles.Left) 
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.meNote.Field = "Note";
        this.meNote.LayoutUnit = DevExpress.XtraRichEdit.DocumentLayoutUnit.Pixel;
        this.meNote.Location = new System.Drawing.Point(2, 2);
        this.meNote.MinimumSize = new System.Drawing.Size(60, 20);
        this.meNote.Name = "meNote";
        this.meNote.RegistryName = "GoodsInCartNote";
        this.meNote.Size = new System.Drawing.Size(884, 194);
        this.meNote.TabIndex = 1;
        this.meNote.UseDeferredDataBindingNotifications = false;
        //
        //layoutControlGroup2
        //
        this.layoutControlGroup2.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
        this.layoutControlGroup2.GroupBordersVisible = false;
        this.layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem11});
        this.layoutControlGroup2.Name = "layoutControlGroup2";
        this.layoutControlGroup2.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
        this.layoutControlGroup2.Size = new System.Drawing.Size(888, 198);
        this.layoutControlGroup2.TextVisible = false;
        //
        //layoutControlItem11
        //
        this.layoutControlItem11.Control = this.meNote;
        this.layoutControlItem11.Location = new System.Drawing.Point(0, 0);
        this.layoutControlItem11.Name = "meNoteitem";
        this.layoutControlItem11.Size = new System.Drawing.Size(888, 198);
        this.layoutControlItem11.Text = "meNoteitem";
        this.layoutControlItem11.TextSize = new System.Drawing.Size(0, 0);
        this.layoutControlItem11.TextVisible = false;
        //
        //ItemContainerWithInMemoryChildItems
        //
        this.Controls.Add(this.pnlMain);
        this.Name = "ItemContainerWithInMemoryChildItems";
        this.Size = new System.Drawing.Size(890, 223);
        ((System.ComponentModel.ISupportInitialize)(this.pnlMain)).EndInit();
        this.pnlMain.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
        this.tabControl.ResumeLayout(false);
        this.tpgGeneral.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.topSplitter.Panel1)).EndInit();
        this.topSplitter.Panel1.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.topSplitter.Panel2)).EndInit();
        this.topSplitter.Panel2.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.topSplitter)).EndInit();
        this.topSplitter.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).EndInit();
        this.layoutControl.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.meDescription.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.jalsaRenNBDiscount.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.lciVatRate)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem13)).EndInit();
        this.tpgNote.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.pnlNoteConvertedLayout)).EndInit();
        this.pnlNoteConvertedLayout.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).EndInit();
        this.ResumeLayout(false);

    }
  }
}
