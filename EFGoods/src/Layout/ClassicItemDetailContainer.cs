/*
 * A WinForms user control lays out an item's detail editors in a DevExpress layout control. Most
 * editors come from ItemDetailContainerBase; this class only places and styles them. At the top, a
 * "BasicInfo" group shows two columns of fields and a fixed-size picture. Below it, a note editor
 * and a custom-fields item sit on either side of a collapsible splitter. The layout control and
 * the type combo are exposed through overrides.
 */
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.SmartControls;
using System.Collections.Generic;
using System.Windows.Forms;

namespace EFGoods.Layout
{
    public class ClassicItemDetailContainer : ItemDetailContainerBase
    {
        private System.ComponentModel.IContainer components;

        private jalsaRen.Core.GUI.jalsaRenRichEdit txtNote;
        /// <summary>
        /// Root of every layout item and the StyleController for most editors, so those editors
        /// take its look.
        /// </summary>
        private jalsaRen.Core.GUI.jalsaRenOutlookFormLayoutControl layoutControl;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem3;
        private jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup layoutControlGroup1;
        private jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup layoutControlGroup2;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem2;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem4;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem5;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem6;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem8;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem9;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem10;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem lciVatRate;
        private jalsaRen.Core.GUI.Layout.PictureLayoutControlItem lciPicture;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem lciType;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem7;
        private jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup layoutControlGroup4;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem11;
        /// <summary>
        /// Sits between the note group and the custom-fields item and is linked to both of them.
        /// </summary>
        private NoteAndCustomFieldsSplitterItem splitterItem2;
        private jalsaRen.Core.GUI.jalsaRenGeneralCustomFieldsLayoutItem layoutControlItem1;

        public ClassicItemDetailContainer()
        {
            // Until this runs, layoutControl is null, so LayoutControl returns null.
            InitializeComponent();
        }

        public override jalsaRen.Core.GUI.jalsaRenOutlookFormLayoutControl LayoutControl
        {
            get
            {
                return layoutControl;
            }
        }

        public override jalsaRen.Core.GUI.jalsaRenTypeComboBox ItemTypeControl
        {
            get
            {
                // cboType is inherited; it is shown in the layout through lciType.
                return cboType;
            }
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Widths below add up: 555 for the note group, 10 for the splitter and 235 for custom
        /// fields make 800. Heights add up too: 165 plus 291 make 456. The SuperiorGood item is put
        /// in HiddenItems, so it starts out of view.
        /// </summary>
        private void InitializeComponent()
        {
            txtNote = new jalsaRen.Core.GUI.jalsaRenRichEdit();
            layoutControl = new jalsaRen.Core.GUI.jalsaRenOutlookFormLayoutControl();
            layoutControlItem3 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            layoutControlGroup1 = new jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup();
            layoutControlGroup2 = new jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup();
            layoutControlItem2 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            layoutControlItem4 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            layoutControlItem5 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            layoutControlItem6 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            layoutControlItem8 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            layoutControlItem9 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            layoutControlItem10 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            lciVatRate = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            lciPicture = new jalsaRen.Core.GUI.Layout.PictureLayoutControlItem();
            emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            lciType = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            layoutControlItem7 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            layoutControlGroup4 = new jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup();
            layoutControlItem11 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            splitterItem2 = new jalsaRen.Core.GUI.SmartControls.NoteAndCustomFieldsSplitterItem();
            layoutControlItem1 = new jalsaRen.Core.GUI.jalsaRenGeneralCustomFieldsLayoutItem();
            ((System.ComponentModel.ISupportInitialize)(nbxInventoryCount.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(txtDescription.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(txtName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(txtCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(txtStructure.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(picPicture.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControl)).BeginInit();
            layoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lciVatRate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lciPicture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lciType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlGroup4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(splitterItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem1)).BeginInit();
            SuspendLayout();
            // 
            // crbPurchasePrice
            // 
            crbPurchasePrice.Appearance.BackColor = System.Drawing.Color.Transparent;
            crbPurchasePrice.Appearance.Options.UseBackColor = true;
            crbPurchasePrice.Location = new System.Drawing.Point(441, 83);
            crbPurchasePrice.Size = new System.Drawing.Size(158, 20);
            // 
            // srtSuperiorGood
            // 
            srtSuperiorGood.StyleController = layoutControl;
            // 
            // nbxInventoryCount
            // 
            nbxInventoryCount.Location = new System.Drawing.Point(441, 131);
            nbxInventoryCount.Properties.Appearance.Options.UseTextOptions = true;
            nbxInventoryCount.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            nbxInventoryCount.Properties.Mask.EditMask = "##############0.00";
            nbxInventoryCount.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            nbxInventoryCount.Properties.Mask.UseMaskAsDisplayFormat = true;
            nbxInventoryCount.Properties.MaskSettings.Set("MaskManagerType", typeof(DevExpress.Data.Mask.NumericMaskManager));
            nbxInventoryCount.Properties.MaskSettings.Set("mask", "##############0.00");
            nbxInventoryCount.Size = new System.Drawing.Size(158, 20);
            nbxInventoryCount.StyleController = layoutControl;
            // 
            // txtDescription
            // 
            txtDescription.Size = new System.Drawing.Size(213, 20);
            txtDescription.StyleController = layoutControl;
            // 
            // crbSalePrice
            // 
            crbSalePrice.Appearance.BackColor = System.Drawing.Color.Transparent;
            crbSalePrice.Appearance.Options.UseBackColor = true;
            crbSalePrice.Location = new System.Drawing.Point(441, 59);
            crbSalePrice.Size = new System.Drawing.Size(158, 20);
            // 
            // txtName
            // 
            txtName.Size = new System.Drawing.Size(213, 20);
            txtName.StyleController = layoutControl;
            // 
            // txtCode
            // 
            txtCode.Properties.Appearance.Options.UseTextOptions = true;
            txtCode.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            txtCode.Size = new System.Drawing.Size(213, 20);
            txtCode.StyleController = layoutControl;
            // 
            // txtStructure
            // 
            txtStructure.Size = new System.Drawing.Size(213, 20);
            txtStructure.StyleController = layoutControl;
            // 
            // cboUnit
            // 
            cboUnit.Location = new System.Drawing.Point(441, 35);
            cboUnit.Size = new System.Drawing.Size(158, 20);
            cboUnit.StyleController = layoutControl;
            // 
            // cboVatRate
            // 
            cboVatRate.Appearance.BackColor = System.Drawing.Color.Transparent;
            cboVatRate.Appearance.Options.UseBackColor = true;
            cboVatRate.Location = new System.Drawing.Point(441, 107);
            cboVatRate.Size = new System.Drawing.Size(158, 20);
            // 
            // picPicture
            // 
            picPicture.Location = new System.Drawing.Point(613, 35);
            picPicture.MaximumSize = new System.Drawing.Size(173, 116);
            picPicture.MinimumSize = new System.Drawing.Size(173, 116);
            picPicture.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            picPicture.Properties.Appearance.Options.UseBackColor = true;
            picPicture.Size = new System.Drawing.Size(173, 116);
            picPicture.StyleController = layoutControl;
            // 
            // cboType
            // 
            cboType.Size = new System.Drawing.Size(213, 20);
            cboType.StyleController = layoutControl;
            // 
            // txtNote
            // 
            txtNote.ActiveViewType = DevExpress.XtraRichEdit.RichEditViewType.Simple;
            txtNote.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            txtNote.Field = "Note";
            txtNote.LayoutUnit = DevExpress.XtraRichEdit.DocumentLayoutUnit.Pixel;
            txtNote.Location = new System.Drawing.Point(14, 200);
            txtNote.MinimumSize = new System.Drawing.Size(60, 20);
            txtNote.Name = "txtNote";
            txtNote.Size = new System.Drawing.Size(527, 242);
            txtNote.TabIndex = 11;
            txtNote.UseDeferredDataBindingNotifications = false;
            // 
            // layoutControl
            // 
            layoutControl.AllowCustomization = false;
            layoutControl.Controls.Add(crbPurchasePrice);
            layoutControl.Controls.Add(srtSuperiorGood);
            layoutControl.Controls.Add(nbxInventoryCount);
            layoutControl.Controls.Add(txtDescription);
            layoutControl.Controls.Add(crbSalePrice);
            layoutControl.Controls.Add(txtName);
            layoutControl.Controls.Add(txtCode);
            layoutControl.Controls.Add(txtStructure);
            layoutControl.Controls.Add(cboUnit);
            layoutControl.Controls.Add(txtNote);
            layoutControl.Controls.Add(cboVatRate);
            layoutControl.Controls.Add(picPicture);
            layoutControl.Controls.Add(cboType);
            layoutControl.Dock = DockStyle.Fill;
            layoutControl.HiddenItems.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItem3 });
            layoutControl.Location = new System.Drawing.Point(0, 0);
            layoutControl.Name = "layoutControl";
            layoutControl.OptionsItemText.TextAlignMode = DevExpress.XtraLayout.TextAlignMode.AlignInLayoutControl;
            layoutControl.OptionsSerialization.RestoreLayoutItemCustomizationFormText = false;
            layoutControl.OptionsSerialization.RestoreLayoutItemText = false;
            layoutControl.OptionsView.UseDefaultDragAndDropRendering = false;
            layoutControl.OptionsView.UseParentAutoScaleFactor = true;
            layoutControl.Root = layoutControlGroup1;
            layoutControl.Size = new System.Drawing.Size(800, 456);
            layoutControl.TabIndex = 1;
            layoutControl.Controls.SetChildIndex(cboType, 0);
            layoutControl.Controls.SetChildIndex(picPicture, 0);
            layoutControl.Controls.SetChildIndex(cboVatRate, 0);
            layoutControl.Controls.SetChildIndex(txtNote, 0);
            layoutControl.Controls.SetChildIndex(cboUnit, 0);
            layoutControl.Controls.SetChildIndex(txtStructure, 0);
            layoutControl.Controls.SetChildIndex(txtCode, 0);
            layoutControl.Controls.SetChildIndex(txtName, 0);
            layoutControl.Controls.SetChildIndex(crbSalePrice, 0);
            layoutControl.Controls.SetChildIndex(txtDescription, 0);
            layoutControl.Controls.SetChildIndex(nbxInventoryCount, 0);
            layoutControl.Controls.SetChildIndex(srtSuperiorGood, 0);
            layoutControl.Controls.SetChildIndex(crbPurchasePrice, 0);
            // 
            // layoutControlItem3
            // 
            layoutControlItem3.Control = srtSuperiorGood;
            layoutControlItem3.Location = new System.Drawing.Point(0, 96);
            layoutControlItem3.Name = "jalsaRenSingleRelationTextBoxitem";
            layoutControlItem3.Size = new System.Drawing.Size(309, 24);
            layoutControlItem3.Text = "SuperiorGood";
            layoutControlItem3.TextLocation = DevExpress.Utils.Locations.Left;
            layoutControlItem3.TextSize = new System.Drawing.Size(90, 13);
            layoutControlItem3.Translate = "SuperiorGood";
            // 
            // layoutControlGroup1
            // 
            layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            layoutControlGroup1.GroupBordersVisible = false;
            layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlGroup2, layoutControlGroup4, splitterItem2, layoutControlItem1 });
            layoutControlGroup1.Name = "Root";
            layoutControlGroup1.OptionsItemText.TextToControlDistance = 10;
            layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            layoutControlGroup1.Size = new System.Drawing.Size(800, 456);
            layoutControlGroup1.Text = "Root";
            layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlGroup2
            // 
            layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItem2, layoutControlItem4, layoutControlItem5, layoutControlItem6, layoutControlItem8, layoutControlItem9, layoutControlItem10, emptySpaceItem2, lciVatRate, lciPicture, emptySpaceItem1, lciType, layoutControlItem7 });
            layoutControlGroup2.Location = new System.Drawing.Point(0, 0);
            layoutControlGroup2.Name = "groupBasicInfoitem";
            layoutControlGroup2.Size = new System.Drawing.Size(800, 165);
            layoutControlGroup2.Text = "BasicInfo";
            layoutControlGroup2.Translate = "BasicInfo";
            // 
            // layoutControlItem2
            // 
            layoutControlItem2.Control = crbPurchasePrice;
            layoutControlItem2.Location = new System.Drawing.Point(327, 48);
            layoutControlItem2.Name = "jalsaRenCurrencyBoxitem";
            layoutControlItem2.Size = new System.Drawing.Size(262, 24);
            layoutControlItem2.Text = "PurchasePrice";
            layoutControlItem2.TextLocation = DevExpress.Utils.Locations.Left;
            layoutControlItem2.TextSize = new System.Drawing.Size(90, 13);
            layoutControlItem2.Translate = "PurchasePrice";
            // 
            // layoutControlItem4
            // 
            layoutControlItem4.Control = nbxInventoryCount;
            layoutControlItem4.Location = new System.Drawing.Point(327, 96);
            layoutControlItem4.Name = "nbxInventoryCountitem";
            layoutControlItem4.Size = new System.Drawing.Size(262, 24);
            layoutControlItem4.Text = "InventoryQuantity";
            layoutControlItem4.TextLocation = DevExpress.Utils.Locations.Left;
            layoutControlItem4.TextSize = new System.Drawing.Size(90, 13);
            layoutControlItem4.Translate = "InventoryQuantity";
            // 
            // layoutControlItem5
            // 
            layoutControlItem5.Control = txtDescription;
            layoutControlItem5.Location = new System.Drawing.Point(0, 72);
            layoutControlItem5.Name = "txtDescriptionitem";
            layoutControlItem5.Size = new System.Drawing.Size(317, 24);
            layoutControlItem5.Text = "Description";
            layoutControlItem5.TextLocation = DevExpress.Utils.Locations.Left;
            layoutControlItem5.TextSize = new System.Drawing.Size(90, 13);
            layoutControlItem5.Translate = "Description";
            // 
            // layoutControlItem6
            // 
            layoutControlItem6.Control = crbSalePrice;
            layoutControlItem6.Location = new System.Drawing.Point(327, 24);
            layoutControlItem6.Name = "item0";
            layoutControlItem6.Size = new System.Drawing.Size(262, 24);
            layoutControlItem6.Text = "SalePrice";
            layoutControlItem6.TextLocation = DevExpress.Utils.Locations.Left;
            layoutControlItem6.TextSize = new System.Drawing.Size(90, 13);
            layoutControlItem6.Translate = "SalePrice";
            // 
            // layoutControlItem8
            // 
            layoutControlItem8.Control = txtCode;
            layoutControlItem8.Location = new System.Drawing.Point(0, 24);
            layoutControlItem8.Name = "txtCodeitem";
            layoutControlItem8.Size = new System.Drawing.Size(317, 24);
            layoutControlItem8.Text = "Code";
            layoutControlItem8.TextLocation = DevExpress.Utils.Locations.Left;
            layoutControlItem8.TextSize = new System.Drawing.Size(90, 13);
            layoutControlItem8.Translate = "Code";
            // 
            // layoutControlItem9
            // 
            layoutControlItem9.Control = txtStructure;
            layoutControlItem9.Location = new System.Drawing.Point(0, 96);
            layoutControlItem9.Name = "txtStructureitem";
            layoutControlItem9.Size = new System.Drawing.Size(317, 24);
            layoutControlItem9.Text = "Structure";
            layoutControlItem9.TextLocation = DevExpress.Utils.Locations.Left;
            layoutControlItem9.TextSize = new System.Drawing.Size(90, 13);
            layoutControlItem9.Translate = "Structure";
            // 
            // layoutControlItem10
            // 
            layoutControlItem10.Control = cboUnit;
            layoutControlItem10.Location = new System.Drawing.Point(327, 0);
            layoutControlItem10.Name = "cboUnititem";
            layoutControlItem10.Size = new System.Drawing.Size(262, 24);
            layoutControlItem10.Text = "Unit";
            layoutControlItem10.TextLocation = DevExpress.Utils.Locations.Left;
            layoutControlItem10.TextSize = new System.Drawing.Size(90, 13);
            layoutControlItem10.Translate = "Unit";
            // 
            // emptySpaceItem2
            // 
            emptySpaceItem2.AllowHotTrack = false;
            emptySpaceItem2.Location = new System.Drawing.Point(317, 0);
            emptySpaceItem2.MaxSize = new System.Drawing.Size(10, 0);
            emptySpaceItem2.MinSize = new System.Drawing.Size(10, 10);
            emptySpaceItem2.Name = "emptySpaceItem2";
            emptySpaceItem2.Size = new System.Drawing.Size(10, 120);
            emptySpaceItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lciVatRate
            // 
            lciVatRate.Control = cboVatRate;
            lciVatRate.Location = new System.Drawing.Point(327, 72);
            lciVatRate.Name = "licVatRate";
            lciVatRate.Size = new System.Drawing.Size(262, 24);
            lciVatRate.Text = "licVatRate";
            lciVatRate.TextSize = new System.Drawing.Size(90, 13);
            lciVatRate.Translate = "VatRate";
            // 
            // lciPicture
            // 
            lciPicture.Control = picPicture;
            lciPicture.Location = new System.Drawing.Point(599, 0);
            lciPicture.Name = "picPreviewitem";
            lciPicture.Size = new System.Drawing.Size(177, 120);
            lciPicture.Text = "picPreviewitem";
            lciPicture.TextSize = new System.Drawing.Size(0, 0);
            lciPicture.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            emptySpaceItem1.AllowHotTrack = false;
            emptySpaceItem1.Location = new System.Drawing.Point(589, 0);
            emptySpaceItem1.MaxSize = new System.Drawing.Size(10, 0);
            emptySpaceItem1.MinSize = new System.Drawing.Size(10, 10);
            emptySpaceItem1.Name = "emptySpaceItem1";
            emptySpaceItem1.Size = new System.Drawing.Size(10, 120);
            emptySpaceItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lciType
            // 
            lciType.Control = cboType;
            lciType.Location = new System.Drawing.Point(0, 48);
            lciType.Name = "lciType";
            lciType.Size = new System.Drawing.Size(317, 24);
            lciType.Text = "Type";
            lciType.TextSize = new System.Drawing.Size(90, 13);
            lciType.Translate = "Type";
            // 
            // layoutControlItem7
            // 
            layoutControlItem7.Control = txtName;
            layoutControlItem7.Location = new System.Drawing.Point(0, 0);
            layoutControlItem7.Name = "txtNameitem";
            layoutControlItem7.Size = new System.Drawing.Size(317, 24);
            layoutControlItem7.Text = "Name";
            layoutControlItem7.TextLocation = DevExpress.Utils.Locations.Left;
            layoutControlItem7.TextSize = new System.Drawing.Size(90, 13);
            layoutControlItem7.Translate = "Name";
            // 
            // layoutControlGroup4
            // 
            layoutControlGroup4.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItem11 });
            layoutControlGroup4.Location = new System.Drawing.Point(0, 165);
            layoutControlGroup4.Name = "layoutControlGroup4";
            layoutControlGroup4.Size = new System.Drawing.Size(555, 291);
            layoutControlGroup4.Text = "Note";
            layoutControlGroup4.Translate = "Note";
            // 
            // layoutControlItem11
            // 
            layoutControlItem11.Control = txtNote;
            layoutControlItem11.Location = new System.Drawing.Point(0, 0);
            layoutControlItem11.Name = "layoutControlItem11";
            layoutControlItem11.Size = new System.Drawing.Size(531, 246);
            layoutControlItem11.Text = "Note";
            layoutControlItem11.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem11.TextVisible = false;
            layoutControlItem11.Translate = "Note";
            // 
            // splitterItem2
            // 
            splitterItem2.AllowHotTrack = true;
            splitterItem2.CustomFieldsLayoutControl = layoutControlItem1;
            splitterItem2.Inverted = true;
            splitterItem2.IsCollapsible = DevExpress.Utils.DefaultBoolean.True;
            splitterItem2.Location = new System.Drawing.Point(555, 165);
            splitterItem2.Name = "splitterItem2";
            splitterItem2.NoteLayoutControlGroup = layoutControlGroup4;
            splitterItem2.RegistryName = "jalsaRenCustomFieldsControl";
            splitterItem2.Size = new System.Drawing.Size(10, 291);
            // 
            // layoutControlItem1
            // 
            layoutControlItem1.Location = new System.Drawing.Point(565, 165);
            layoutControlItem1.Name = "layoutControlItem1";
            layoutControlItem1.Size = new System.Drawing.Size(235, 291);
            // 
            // ClassicItemDetailContainer
            // 
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            Controls.Add(layoutControl);
            Name = "ClassicItemDetailContainer";
            Size = new System.Drawing.Size(800, 456);
            ((System.ComponentModel.ISupportInitialize)(nbxInventoryCount.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(txtDescription.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(txtName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(txtCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(txtStructure.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(picPicture.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControl)).EndInit();
            layoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlGroup2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lciVatRate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lciPicture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lciType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlGroup4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(splitterItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem1)).EndInit();
            ResumeLayout(false);
        }
    }
}
