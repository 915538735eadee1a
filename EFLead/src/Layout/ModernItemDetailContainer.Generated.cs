/*
 * Builds the detail panel for a lead record: one layout control with four 235-wide columns for
 * basic data, address, other details and a note. The panel sets up editors that it reads but does
 * not create, and it creates only the note editor itself. The constructor builds everything at
 * once, and InitializeOnParentFormAssignment tells the base class not to build it again later.
 * Callers reach the arrangement through LayoutControl, and Dispose releases the components
 * container before the base class runs its own disposal.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Common.Lang;
using jalsaRen.Core.GUI.Layout;
using jalsaRen.Core.GUI.Lang;
using jalsaRen.Core.GUI.WPF;

namespace EFLead.Layout
{
    public class ModernItemDetailContainer : ItemDetailContainerBase
    {
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The only editor this class creates. It is anchored on all four sides and fills the Note
        /// column.
        /// </summary>
        jalsaRenRichEditWithToolBar txtNote;
        /// <summary>
        /// Docked to fill the whole panel, with AllowCustomization false, so users cannot rearrange
        /// its items.
        /// </summary>
        private jalsaRen.Core.GUI.WPF.ModernLayoutControl layoutControl;
        /// <summary>
        /// lciPicture through layoutControlItem19 all go into HiddenItems. Four of them share the
        /// location (0,120), so overlap matters only if one is taken out of HiddenItems.
        /// </summary>
        private jalsaRen.Core.GUI.Layout.PictureLayoutControlItem lciPicture;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem lciLastActivity;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem lciNextStep;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem licEstimatedValue;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem19;
        /// <summary>
        /// Root group with borders off and zero padding, holding the four columns and
        /// emptySpaceItem1.
        /// </summary>
        private jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup layoutControlGroup1;
        /// <summary>
        /// Column at x = 470 stacking Price, EstimatedEnd, Probability, LeadOrigin and
        /// MarketingField every 47, with the last item 95 tall and ending at 283. Its LeadType
        /// item, layoutControlItem7, is hidden.
        /// </summary>
        private jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup layoutControlGroup2;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem2;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem3;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem4;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem5;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem6;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem7;
        /// <summary>
        /// Column at x = 0 with Name, Customer, ContactPerson, ContactEmail and ContactPhone. The
        /// phone item is 95 tall.
        /// </summary>
        private jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup layoutControlGroup3;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem8;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem9;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem10;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem11;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem12;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem17;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem16;
        /// <summary>
        /// Address column: Street is 126 tall around an editor fixed at height 99, then City, the
        /// ZIP and Region row, and Country.
        /// </summary>
        private jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup layoutControlGroup4;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem lciStreet;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem lciCity;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem lciRegion;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem lciZIP;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem lciCountry;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem lciPOBox;
        /// <summary>
        /// Column at x = 705 with a single 211 by 283 item whose caption is hidden.
        /// </summary>
        private jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup layoutControlGroup6;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem1;
        /// <summary>
        /// Hidden, and given no editor control.
        /// </summary>
        private jalsaRen.Core.GUI.jalsaRenGeneralCustomFieldsLayoutItem layoutControlItem18;
        /// <summary>
        /// Ten-wide splitter between ZIP and Region; it is inverted and cannot collapse.
        /// </summary>
        private jalsaRen.Core.GUI.OutlookFormLayoutSplitterItem outlookFormLayoutSplitterItem1;

        public ModernItemDetailContainer()
        {
            // Setup runs here in the constructor, not when a parent form is assigned; see
            // InitializeOnParentFormAssignment.
            InitializeComponent();
        }

        protected override bool InitializeOnParentFormAssignment
        {
            // Always false, because this control builds itself in its constructor.
            get { return false; }
        }

        public override jalsaRen.Core.GUI.jalsaRenOutlookFormLayoutControl LayoutControl
        {
            // Exposes the panel's own layout control, which is also the style controller for most
            // editors.
            get { return layoutControl; }
        }

        protected override void Dispose(bool disposing)
        {
            // components is null unless something assigned it, so disposal is skipped in that
            // case.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Edits deNextStep, txtID, txtPoBox and the other controls it neither declares nor
        /// creates. The base constructor runs first, so those controls must already exist by then
        /// or setup fails. The root is 940 wide: four 235-wide columns at x = 0, 235, 470 and 705.
        /// The address column is 312 tall, and emptySpaceItem1 adds the 16 missing to reach 328. In
        /// its ZIP row, 90 + splitter 10 + Region 111 = 211, the group's inner width. Items in
        /// HiddenItems (picture, dates, ID, PO box, type and others) stay bound to their controls
        /// but are not laid out. RestoreLayoutItemText is false, so a restored layout keeps the
        /// current captions.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtNote = new jalsaRen.Core.GUI.jalsaRenRichEditWithToolBar();
            this.layoutControl = new jalsaRen.Core.GUI.WPF.ModernLayoutControl();
            this.lciPicture = new jalsaRen.Core.GUI.Layout.PictureLayoutControlItem();
            this.lciLastActivity = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.lciNextStep = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.licEstimatedValue = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlItem19 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlItem9 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.lciPOBox = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlItem18 = new jalsaRen.Core.GUI.jalsaRenGeneralCustomFieldsLayoutItem();
            this.layoutControlItem11 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlGroup1 = new jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup();
            this.layoutControlGroup2 = new jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup();
            this.layoutControlItem3 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlItem4 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlItem5 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlItem7 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlItem2 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlItem6 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlGroup3 = new jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup();
            this.layoutControlItem12 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlItem8 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlItem10 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlItem17 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlItem16 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlGroup4 = new jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup();
            this.lciStreet = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.lciCity = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.lciZIP = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.lciCountry = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.lciRegion = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.outlookFormLayoutSplitterItem1 = new jalsaRen.Core.GUI.OutlookFormLayoutSplitterItem();
            this.layoutControlGroup6 = new jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup();
            this.layoutControlItem1 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            ((System.ComponentModel.ISupportInitialize)(this.jalsaRenNBProbability.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtID.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLeadName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtContactEmail.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chbEmailOptOut.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtStreet.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCity.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtState.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPostalCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPoBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPicture.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).BeginInit();
            this.layoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lciPicture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciLastActivity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciNextStep)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.licEstimatedValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem19)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciPOBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem18)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem17)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciStreet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciZIP)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCountry)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciRegion)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.outlookFormLayoutSplitterItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            this.SuspendLayout();
            // 
            // deNextStep
            //
            this.deNextStep.ControlVisualStyle = jalsaRen.Core.GUI.Enums.ControlVisualStyle.Modern;
            this.deNextStep.StyleController = this.layoutControl;
            // 
            // deLastActivity
            // 
            this.deLastActivity.ControlVisualStyle = jalsaRen.Core.GUI.Enums.ControlVisualStyle.Modern;
            this.deLastActivity.StyleController = this.layoutControl;
            // 
            // srtMarketing
            // 
            this.srtMarketing.Location = new System.Drawing.Point(484, 246);
            this.srtMarketing.Size = new System.Drawing.Size(207, 20);
            this.srtMarketing.StyleController = this.layoutControl;
            // 
            // dtpProjectEnd
            // 
            this.dtpProjectEnd.ControlVisualStyle = jalsaRen.Core.GUI.Enums.ControlVisualStyle.Modern;
            this.dtpProjectEnd.Location = new System.Drawing.Point(484, 105);
            this.dtpProjectEnd.Size = new System.Drawing.Size(207, 20);
            this.dtpProjectEnd.StyleController = this.layoutControl;
            // 
            // jalsaRenNBProbability
            // 
            this.jalsaRenNBProbability.Location = new System.Drawing.Point(484, 152);
            this.jalsaRenNBProbability.Properties.Appearance.Options.UseTextOptions = true;
            this.jalsaRenNBProbability.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.jalsaRenNBProbability.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.jalsaRenNBProbability.Properties.MaskSettings.Set("MaskManagerType", typeof(DevExpress.Data.Mask.NumericMaskManager));
            this.jalsaRenNBProbability.Properties.MaskSettings.Set("mask", "###,##0.0# %");
            this.jalsaRenNBProbability.Size = new System.Drawing.Size(207, 20);
            this.jalsaRenNBProbability.StyleController = this.layoutControl;
            // 
            // crbPrice
            // 
            this.crbPrice.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.crbPrice.Appearance.Options.UseBackColor = true;
            this.crbPrice.Location = new System.Drawing.Point(484, 58);
            this.crbPrice.Size = new System.Drawing.Size(207, 20);
            // 
            // cboOrigin
            // 
            this.cboOrigin.Location = new System.Drawing.Point(484, 199);
            this.cboOrigin.Size = new System.Drawing.Size(207, 20);
            this.cboOrigin.StyleController = this.layoutControl;
            // 
            // cboType
            // 
            this.cboType.Location = new System.Drawing.Point(484, 293);
            this.cboType.Size = new System.Drawing.Size(207, 20);
            this.cboType.StyleController = this.layoutControl;
            // 
            // srtCustomer
            // 
            this.srtCustomer.Location = new System.Drawing.Point(14, 105);
            this.srtCustomer.Size = new System.Drawing.Size(207, 20);
            this.srtCustomer.StyleController = this.layoutControl;
            // 
            // srtContactPerson
            // 
            this.srtContactPerson.Location = new System.Drawing.Point(14, 152);
            this.srtContactPerson.Size = new System.Drawing.Size(207, 20);
            this.srtContactPerson.StyleController = this.layoutControl;
            // 
            // txtID
            // 
            this.txtID.Properties.Appearance.Options.UseTextOptions = true;
            this.txtID.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.txtID.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.txtID.Properties.MaskSettings.Set("MaskManagerType", typeof(DevExpress.Data.Mask.NumericMaskManager));
            this.txtID.Properties.MaskSettings.Set("mask", "d");
            this.txtID.StyleController = this.layoutControl;
            // 
            // dtpReceiveDate
            // 
            this.dtpReceiveDate.ControlVisualStyle = jalsaRen.Core.GUI.Enums.ControlVisualStyle.Modern;
            this.dtpReceiveDate.EditValue = null;
            this.dtpReceiveDate.Location = new System.Drawing.Point(14, 295);
            this.dtpReceiveDate.Size = new System.Drawing.Size(136, 20);
            this.dtpReceiveDate.StyleController = this.layoutControl;
            // 
            // txtLeadName
            // 
            this.txtLeadName.Location = new System.Drawing.Point(14, 58);
            this.txtLeadName.Size = new System.Drawing.Size(207, 20);
            this.txtLeadName.StyleController = this.layoutControl;
            // 
            // txtContactPhone
            // 
            this.txtContactPhone.ControlVisualStyle = jalsaRen.Core.GUI.Enums.ControlVisualStyle.Modern;
            this.txtContactPhone.Location = new System.Drawing.Point(14, 246);
            this.txtContactPhone.Size = new System.Drawing.Size(207, 22);
            // 
            // txtContactEmail
            // 
            this.txtContactEmail.Location = new System.Drawing.Point(14, 199);
            this.txtContactEmail.Size = new System.Drawing.Size(207, 20);
            this.txtContactEmail.StyleController = this.layoutControl;
            // 
            // cbEstimatedValue
            // 
            this.cbEstimatedValue.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.cbEstimatedValue.Appearance.Options.UseBackColor = true;
            // 
            // chbEmailOptOut
            // 
            this.chbEmailOptOut.Properties.AppearanceDisabled.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chbEmailOptOut.Properties.AppearanceDisabled.Options.UseForeColor = true;
            this.chbEmailOptOut.Properties.AppearanceReadOnly.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chbEmailOptOut.Properties.AppearanceReadOnly.Options.UseForeColor = true;
            this.chbEmailOptOut.StyleController = this.layoutControl;
            // 
            // txtStreet
            // 
            this.txtStreet.Location = new System.Drawing.Point(249, 58);
            this.txtStreet.MaximumSize = new System.Drawing.Size(0, 99);
            this.txtStreet.MinimumSize = new System.Drawing.Size(60, 99);
            this.txtStreet.Size = new System.Drawing.Size(207, 99);
            this.txtStreet.StyleController = this.layoutControl;
            // 
            // txtCity
            // 
            this.txtCity.Location = new System.Drawing.Point(249, 184);
            this.txtCity.Size = new System.Drawing.Size(207, 20);
            this.txtCity.StyleController = this.layoutControl;
            // 
            // txtState
            // 
            this.txtState.Location = new System.Drawing.Point(349, 231);
            this.txtState.Size = new System.Drawing.Size(107, 20);
            this.txtState.StyleController = this.layoutControl;
            // 
            // txtPostalCode
            // 
            this.txtPostalCode.Location = new System.Drawing.Point(249, 231);
            this.txtPostalCode.Size = new System.Drawing.Size(86, 20);
            this.txtPostalCode.StyleController = this.layoutControl;
            // 
            // cboCountry
            // 
            this.cboCountry.Location = new System.Drawing.Point(249, 278);
            this.cboCountry.Size = new System.Drawing.Size(207, 20);
            this.cboCountry.StyleController = this.layoutControl;
            // 
            // txtPoBox
            // 
            this.txtPoBox.StyleController = this.layoutControl;
            // 
            // picPicture
            // 
            this.picPicture.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.picPicture.Properties.Appearance.Options.UseBackColor = true;
            this.picPicture.StyleController = this.layoutControl;
            // 
            // txtNote
            // 
            this.txtNote.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtNote.Location = new System.Drawing.Point(719, 35);
            this.txtNote.Name = "txtNote";
            this.txtNote.Size = new System.Drawing.Size(207, 279);
            this.txtNote.TabIndex = 35;
            // 
            // layoutControl
            // 
            this.layoutControl.AllowCustomization = false;
            this.layoutControl.Controls.Add(this.srtMarketing);
            this.layoutControl.Controls.Add(this.dtpProjectEnd);
            this.layoutControl.Controls.Add(this.jalsaRenNBProbability);
            this.layoutControl.Controls.Add(this.crbPrice);
            this.layoutControl.Controls.Add(this.cboOrigin);
            this.layoutControl.Controls.Add(this.cboType);
            this.layoutControl.Controls.Add(this.srtCustomer);
            this.layoutControl.Controls.Add(this.srtContactPerson);
            this.layoutControl.Controls.Add(this.txtLeadName);
            this.layoutControl.Controls.Add(this.txtContactPhone);
            this.layoutControl.Controls.Add(this.txtContactEmail);
            this.layoutControl.Controls.Add(this.txtNote);
            this.layoutControl.Controls.Add(this.txtStreet);
            this.layoutControl.Controls.Add(this.txtCity);
            this.layoutControl.Controls.Add(this.txtState);
            this.layoutControl.Controls.Add(this.txtPostalCode);
            this.layoutControl.Controls.Add(this.cboCountry);
            this.layoutControl.Controls.Add(this.deNextStep);
            this.layoutControl.Controls.Add(this.deLastActivity);
            this.layoutControl.Controls.Add(this.txtID);
            this.layoutControl.Controls.Add(this.dtpReceiveDate);
            this.layoutControl.Controls.Add(this.cbEstimatedValue);
            this.layoutControl.Controls.Add(this.chbEmailOptOut);
            this.layoutControl.Controls.Add(this.txtPoBox);
            this.layoutControl.Controls.Add(this.picPicture);
            this.layoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl.HiddenItems.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciPicture,
            this.lciLastActivity,
            this.lciNextStep,
            this.licEstimatedValue,
            this.layoutControlItem19,
            this.layoutControlItem9,
            this.lciPOBox,
            this.layoutControlItem18,
            this.layoutControlItem11,
            this.layoutControlItem7});
            this.layoutControl.Location = new System.Drawing.Point(0, 0);
            this.layoutControl.Name = "layoutControl";
            this.layoutControl.OptionsItemText.TextAlignMode = DevExpress.XtraLayout.TextAlignMode.AlignInGroups;
            this.layoutControl.OptionsSerialization.RestoreLayoutItemCustomizationFormText = false;
            this.layoutControl.OptionsSerialization.RestoreLayoutItemText = false;
            // 
            // layoutControl.OptionsView
            // 
            this.layoutControl.OptionsView.UseDefaultDragAndDropRendering = false;
            this.layoutControl.OptionsView.UseParentAutoScaleFactor = true;
            this.layoutControl.Root = this.layoutControlGroup1;
            this.layoutControl.Size = new System.Drawing.Size(940, 328);
            this.layoutControl.TabIndex = 1;
            this.layoutControl.Controls.SetChildIndex(this.picPicture, 0);
            this.layoutControl.Controls.SetChildIndex(this.txtPoBox, 0);
            this.layoutControl.Controls.SetChildIndex(this.chbEmailOptOut, 0);
            this.layoutControl.Controls.SetChildIndex(this.cbEstimatedValue, 0);
            this.layoutControl.Controls.SetChildIndex(this.dtpReceiveDate, 0);
            this.layoutControl.Controls.SetChildIndex(this.txtID, 0);
            this.layoutControl.Controls.SetChildIndex(this.deLastActivity, 0);
            this.layoutControl.Controls.SetChildIndex(this.deNextStep, 0);
            this.layoutControl.Controls.SetChildIndex(this.cboCountry, 0);
            this.layoutControl.Controls.SetChildIndex(this.txtPostalCode, 0);
            this.layoutControl.Controls.SetChildIndex(this.txtState, 0);
            this.layoutControl.Controls.SetChildIndex(this.txtCity, 0);
            this.layoutControl.Controls.SetChildIndex(this.txtStreet, 0);
            this.layoutControl.Controls.SetChildIndex(this.txtNote, 0);
            this.layoutControl.Controls.SetChildIndex(this.txtContactEmail, 0);
            this.layoutControl.Controls.SetChildIndex(this.txtContactPhone, 0);
            this.layoutControl.Controls.SetChildIndex(this.txtLeadName, 0);
            this.layoutControl.Controls.SetChildIndex(this.srtContactPerson, 0);
            this.layoutControl.Controls.SetChildIndex(this.srtCustomer, 0);
            this.layoutControl.Controls.SetChildIndex(this.cboType, 0);
            this.layoutControl.Controls.SetChildIndex(this.cboOrigin, 0);
            this.layoutControl.Controls.SetChildIndex(this.crbPrice, 0);
            this.layoutControl.Controls.SetChildIndex(this.jalsaRenNBProbability, 0);
            this.layoutControl.Controls.SetChildIndex(this.dtpProjectEnd, 0);
            this.layoutControl.Controls.SetChildIndex(this.srtMarketing, 0);
            // 
            // lciPicture
            // 
            this.lciPicture.Control = this.picPicture;
            this.lciPicture.Location = new System.Drawing.Point(585, 0);
            this.lciPicture.Name = "picPreviewitem";
            this.lciPicture.Size = new System.Drawing.Size(177, 235);
            this.lciPicture.Text = "picPreviewitem";
            this.lciPicture.TextSize = new System.Drawing.Size(0, 0);
            this.lciPicture.TextVisible = false;
            // 
            // lciLastActivity
            // 
            this.lciLastActivity.Control = this.deLastActivity;
            this.lciLastActivity.Location = new System.Drawing.Point(0, 120);
            this.lciLastActivity.Name = "lciLastActivity";
            this.lciLastActivity.Size = new System.Drawing.Size(314, 24);
            this.lciLastActivity.Text = "LastActivity";
            this.lciLastActivity.TextSize = new System.Drawing.Size(50, 20);
            this.lciLastActivity.Translate = "LastActivity";
            // 
            // lciNextStep
            // 
            this.lciNextStep.Control = this.deNextStep;
            this.lciNextStep.Location = new System.Drawing.Point(0, 120);
            this.lciNextStep.Name = "lciNextStep";
            this.lciNextStep.Size = new System.Drawing.Size(314, 24);
            this.lciNextStep.Text = "NextStep";
            this.lciNextStep.TextSize = new System.Drawing.Size(50, 20);
            this.lciNextStep.Translate = "NextStep";
            // 
            // licEstimatedValue
            // 
            this.licEstimatedValue.Control = this.cbEstimatedValue;
            this.licEstimatedValue.Location = new System.Drawing.Point(0, 120);
            this.licEstimatedValue.Name = "licEstimatedValue";
            this.licEstimatedValue.Size = new System.Drawing.Size(276, 24);
            this.licEstimatedValue.Text = "EstimatedValue";
            this.licEstimatedValue.TextSize = new System.Drawing.Size(73, 13);
            this.licEstimatedValue.Translate = "EstimatedValue";
            // 
            // layoutControlItem19
            // 
            this.layoutControlItem19.Control = this.chbEmailOptOut;
            this.layoutControlItem19.Location = new System.Drawing.Point(0, 120);
            this.layoutControlItem19.Name = "layoutControlItem19";
            this.layoutControlItem19.Size = new System.Drawing.Size(243, 24);
            this.layoutControlItem19.Text = "EmailOptOut";
            this.layoutControlItem19.TextSize = new System.Drawing.Size(69, 13);
            this.layoutControlItem19.Translate = "EmailOptOut";
            // 
            // layoutControlItem9
            // 
            this.layoutControlItem9.Control = this.txtID;
            this.layoutControlItem9.Location = new System.Drawing.Point(0, 255);
            this.layoutControlItem9.Name = "txtIDitem";
            this.layoutControlItem9.Size = new System.Drawing.Size(142, 47);
            this.layoutControlItem9.Text = "ID";
            this.layoutControlItem9.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItem9.TextSize = new System.Drawing.Size(71, 13);
            // 
            // lciPOBox
            // 
            this.lciPOBox.Control = this.txtPoBox;
            this.lciPOBox.Location = new System.Drawing.Point(0, 235);
            this.lciPOBox.Name = "lciPOBox";
            this.lciPOBox.Size = new System.Drawing.Size(220, 47);
            this.lciPOBox.Text = "POBox";
            this.lciPOBox.TextLocation = DevExpress.Utils.Locations.Top;
            this.lciPOBox.TextSize = new System.Drawing.Size(39, 13);
            this.lciPOBox.Translate = "POBox";
            // 
            // layoutControlItem18
            // 
            this.layoutControlItem18.Location = new System.Drawing.Point(619, 327);
            this.layoutControlItem18.Name = "layoutControlItem18";
            this.layoutControlItem18.Size = new System.Drawing.Size(232, 84);
            // 
            // layoutControlItem11
            // 
            this.layoutControlItem11.Control = this.dtpReceiveDate;
            this.layoutControlItem11.Location = new System.Drawing.Point(0, 237);
            this.layoutControlItem11.Name = "dtpReceiveDateitem";
            this.layoutControlItem11.Size = new System.Drawing.Size(97, 48);
            this.layoutControlItem11.Text = "ReceiveDate";
            this.layoutControlItem11.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItem11.TextSize = new System.Drawing.Size(71, 13);
            this.layoutControlItem11.Translate = "ReceiveDate";
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlGroup2,
            this.layoutControlGroup3,
            this.layoutControlGroup4,
            this.layoutControlGroup6,
            this.emptySpaceItem1});
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.OptionsItemText.TextToControlDistance = 10;
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(940, 328);
            this.layoutControlGroup1.Text = "Root";
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlGroup2
            // 
            this.layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem3,
            this.layoutControlItem4,
            this.layoutControlItem5,
            this.layoutControlItem2,
            this.layoutControlItem6});
            this.layoutControlGroup2.Location = new System.Drawing.Point(470, 0);
            this.layoutControlGroup2.Name = "gbxTimeFinanceAnalysisitem";
            this.layoutControlGroup2.Size = new System.Drawing.Size(235, 328);
            this.layoutControlGroup2.Text = "OtherInformation";
            this.layoutControlGroup2.Translate = "OtherInformation";
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.dtpProjectEnd;
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 47);
            this.layoutControlItem3.Name = "dtpProjectEnditem";
            this.layoutControlItem3.Size = new System.Drawing.Size(211, 47);
            this.layoutControlItem3.Text = "EstimatedEnd";
            this.layoutControlItem3.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItem3.TextSize = new System.Drawing.Size(69, 13);
            this.layoutControlItem3.Translate = "EstimatedEnd";
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.jalsaRenNBProbability;
            this.layoutControlItem4.Location = new System.Drawing.Point(0, 94);
            this.layoutControlItem4.Name = "jalsaRenNBProbabilityitem";
            this.layoutControlItem4.Size = new System.Drawing.Size(211, 47);
            this.layoutControlItem4.Text = "Probability";
            this.layoutControlItem4.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItem4.TextSize = new System.Drawing.Size(69, 13);
            this.layoutControlItem4.Translate = "Probability";
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.crbPrice;
            this.layoutControlItem5.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem5.Name = "jalsaRenCurrencyBoxitem";
            this.layoutControlItem5.Size = new System.Drawing.Size(211, 47);
            this.layoutControlItem5.Text = "Price";
            this.layoutControlItem5.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItem5.TextSize = new System.Drawing.Size(69, 13);
            this.layoutControlItem5.Translate = "Price";
            // 
            // layoutControlItem7
            // 
            this.layoutControlItem7.Control = this.cboType;
            this.layoutControlItem7.Location = new System.Drawing.Point(0, 235);
            this.layoutControlItem7.Name = "cboTypeitem";
            this.layoutControlItem7.Size = new System.Drawing.Size(211, 48);
            this.layoutControlItem7.Text = "LeadType";
            this.layoutControlItem7.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItem7.TextSize = new System.Drawing.Size(69, 13);
            this.layoutControlItem7.Translate = "LeadType";
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.srtMarketing;
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 188);
            this.layoutControlItem2.Name = "jalsaRenSingleRelationTextBoxitem";
            this.layoutControlItem2.Size = new System.Drawing.Size(211, 95);
            this.layoutControlItem2.Text = "MarketingField";
            this.layoutControlItem2.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItem2.TextSize = new System.Drawing.Size(69, 13);
            this.layoutControlItem2.Translate = "MarketingField";
            // 
            // layoutControlItem6
            // 
            this.layoutControlItem6.Control = this.cboOrigin;
            this.layoutControlItem6.Location = new System.Drawing.Point(0, 141);
            this.layoutControlItem6.Name = "cboOriginitem";
            this.layoutControlItem6.Size = new System.Drawing.Size(211, 47);
            this.layoutControlItem6.Text = "LeadOrigin";
            this.layoutControlItem6.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItem6.TextSize = new System.Drawing.Size(69, 13);
            this.layoutControlItem6.Translate = "LeadOrigin";
            // 
            // layoutControlGroup3
            // 
            this.layoutControlGroup3.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem12,
            this.layoutControlItem8,
            this.layoutControlItem10,
            this.layoutControlItem17,
            this.layoutControlItem16});
            this.layoutControlGroup3.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup3.Name = "gbxBasicInformationitem";
            this.layoutControlGroup3.Size = new System.Drawing.Size(235, 328);
            this.layoutControlGroup3.Text = "BasicInformation";
            this.layoutControlGroup3.Translate = "BasicInformation";
            // 
            // layoutControlItem12
            // 
            this.layoutControlItem12.Control = this.txtLeadName;
            this.layoutControlItem12.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem12.Name = "txtLeadNameitem";
            this.layoutControlItem12.Size = new System.Drawing.Size(211, 47);
            this.layoutControlItem12.Text = "Name";
            this.layoutControlItem12.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItem12.TextSize = new System.Drawing.Size(71, 13);
            this.layoutControlItem12.Translate = "Name";
            // 
            // layoutControlItem8
            // 
            this.layoutControlItem8.Control = this.srtCustomer;
            this.layoutControlItem8.Location = new System.Drawing.Point(0, 47);
            this.layoutControlItem8.Name = "jalsaRenEditableSingleRelationTextBoxitem";
            this.layoutControlItem8.Size = new System.Drawing.Size(211, 47);
            this.layoutControlItem8.Text = "Customer";
            this.layoutControlItem8.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItem8.TextSize = new System.Drawing.Size(71, 13);
            this.layoutControlItem8.Translate = "Customer";
            // 
            // layoutControlItem10
            // 
            this.layoutControlItem10.Control = this.srtContactPerson;
            this.layoutControlItem10.Location = new System.Drawing.Point(0, 94);
            this.layoutControlItem10.Name = "item0";
            this.layoutControlItem10.Size = new System.Drawing.Size(211, 47);
            this.layoutControlItem10.Text = "ContactPerson";
            this.layoutControlItem10.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItem10.TextSize = new System.Drawing.Size(71, 13);
            this.layoutControlItem10.Translate = "ContactPerson";
            // 
            // layoutControlItem17
            // 
            this.layoutControlItem17.Control = this.txtContactEmail;
            this.layoutControlItem17.Location = new System.Drawing.Point(0, 141);
            this.layoutControlItem17.Name = "txtContactEmailitem";
            this.layoutControlItem17.Size = new System.Drawing.Size(211, 47);
            this.layoutControlItem17.Text = "ContactEmail";
            this.layoutControlItem17.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItem17.TextSize = new System.Drawing.Size(71, 13);
            this.layoutControlItem17.Translate = "ContactEmail";
            // 
            // layoutControlItem16
            // 
            this.layoutControlItem16.Control = this.txtContactPhone;
            this.layoutControlItem16.Location = new System.Drawing.Point(0, 188);
            this.layoutControlItem16.Name = "jalsaRenPhoneBoxitem";
            this.layoutControlItem16.Size = new System.Drawing.Size(211, 95);
            this.layoutControlItem16.Text = "ContactPhone";
            this.layoutControlItem16.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItem16.TextSize = new System.Drawing.Size(71, 13);
            this.layoutControlItem16.Translate = "ContactPhone";
            // 
            // layoutControlGroup4
            // 
            this.layoutControlGroup4.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciStreet,
            this.lciCity,
            this.lciZIP,
            this.lciCountry,
            this.lciRegion,
            this.outlookFormLayoutSplitterItem1});
            this.layoutControlGroup4.Location = new System.Drawing.Point(235, 0);
            this.layoutControlGroup4.Name = "gbxContactInformationitem";
            this.layoutControlGroup4.Size = new System.Drawing.Size(235, 312);
            this.layoutControlGroup4.Text = "ContactInformation";
            this.layoutControlGroup4.Translate = "ContactInformation";
            // 
            // lciStreet
            // 
            this.lciStreet.Control = this.txtStreet;
            this.lciStreet.Location = new System.Drawing.Point(0, 0);
            this.lciStreet.Name = "lciStreet";
            this.lciStreet.Size = new System.Drawing.Size(211, 126);
            this.lciStreet.Text = "Street";
            this.lciStreet.TextLocation = DevExpress.Utils.Locations.Top;
            this.lciStreet.TextSize = new System.Drawing.Size(39, 13);
            this.lciStreet.Translate = "Street";
            // 
            // lciCity
            // 
            this.lciCity.Control = this.txtCity;
            this.lciCity.Location = new System.Drawing.Point(0, 126);
            this.lciCity.Name = "lciCity";
            this.lciCity.Size = new System.Drawing.Size(211, 47);
            this.lciCity.Text = "City";
            this.lciCity.TextLocation = DevExpress.Utils.Locations.Top;
            this.lciCity.TextSize = new System.Drawing.Size(39, 13);
            this.lciCity.Translate = "City";
            // 
            // lciZIP
            // 
            this.lciZIP.Control = this.txtPostalCode;
            this.lciZIP.Location = new System.Drawing.Point(0, 173);
            this.lciZIP.Name = "lciZIP";
            this.lciZIP.Size = new System.Drawing.Size(90, 47);
            this.lciZIP.Text = "ZIP";
            this.lciZIP.TextLocation = DevExpress.Utils.Locations.Top;
            this.lciZIP.TextSize = new System.Drawing.Size(39, 13);
            this.lciZIP.Translate = "Zip";
            // 
            // lciCountry
            // 
            this.lciCountry.Control = this.cboCountry;
            this.lciCountry.Location = new System.Drawing.Point(0, 220);
            this.lciCountry.Name = "lciCountry";
            this.lciCountry.Size = new System.Drawing.Size(211, 47);
            this.lciCountry.Text = "Country";
            this.lciCountry.TextLocation = DevExpress.Utils.Locations.Top;
            this.lciCountry.TextSize = new System.Drawing.Size(39, 13);
            this.lciCountry.Translate = "Country";
            // 
            // lciRegion
            // 
            this.lciRegion.Control = this.txtState;
            this.lciRegion.Location = new System.Drawing.Point(100, 173);
            this.lciRegion.Name = "lciRegion";
            this.lciRegion.Size = new System.Drawing.Size(111, 47);
            this.lciRegion.Text = "Region";
            this.lciRegion.TextLocation = DevExpress.Utils.Locations.Top;
            this.lciRegion.TextSize = new System.Drawing.Size(39, 13);
            this.lciRegion.Translate = "Region";
            // 
            // outlookFormLayoutSplitterItem1
            // 
            this.outlookFormLayoutSplitterItem1.AllowHotTrack = true;
            this.outlookFormLayoutSplitterItem1.Inverted = true;
            this.outlookFormLayoutSplitterItem1.IsCollapsible = DevExpress.Utils.DefaultBoolean.False;
            this.outlookFormLayoutSplitterItem1.Location = new System.Drawing.Point(90, 173);
            this.outlookFormLayoutSplitterItem1.Name = "outlookFormLayoutSplitterItem1";
            this.outlookFormLayoutSplitterItem1.RegistryName = "outlookFormLayoutSplitterItem1";
            this.outlookFormLayoutSplitterItem1.Size = new System.Drawing.Size(10, 47);
            // 
            // layoutControlGroup6
            // 
            this.layoutControlGroup6.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1});
            this.layoutControlGroup6.Location = new System.Drawing.Point(705, 0);
            this.layoutControlGroup6.Name = "layoutControlGroup6";
            this.layoutControlGroup6.Size = new System.Drawing.Size(235, 328);
            this.layoutControlGroup6.Text = "Note";
            this.layoutControlGroup6.Translate = "Note";
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.txtNote;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(211, 283);
            this.layoutControlItem1.Text = "Note";
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            this.layoutControlItem1.Translate = "Note";
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(235, 312);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(235, 16);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // ModernItemDetailContainer
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.layoutControl);
            this.MinimumSize = new System.Drawing.Size(900, 325);
            this.Name = "ModernItemDetailContainer";
            this.Size = new System.Drawing.Size(940, 328);
            ((System.ComponentModel.ISupportInitialize)(this.jalsaRenNBProbability.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtID.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLeadName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtContactEmail.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chbEmailOptOut.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtStreet.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCity.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtState.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPostalCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPoBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPicture.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).EndInit();
            this.layoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lciPicture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciLastActivity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciNextStep)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.licEstimatedValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem19)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciPOBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem18)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem17)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciStreet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciZIP)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCountry)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciRegion)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.outlookFormLayoutSplitterItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
