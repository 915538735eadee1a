/*
 * A WinForms user control that arranges an item's detail editors in one DevExpress layout control
 * with three side-by-side groups: name and contact details, address, and a rich-text note. The
 * class is not partial, so editors such as txtMSN and cboType that it positions without declaring
 * are inherited from ItemDetailContainerBase. This class adds only the note editor and the layout
 * items. The base class reaches the layout through the LayoutControl override.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Lang;
using jalsaRen.Core.GUI.Enums;
using DevExpress.XtraLayout;
using DevExpress.XtraEditors;
using jalsaRen.Core.GUI.Common.Lang;

namespace DorveZa.Layout
{
    /// <summary>
    /// The size is fixed at 798x329, and MinimumSize equals Size. The three groups are 266 px wide
    /// each, so 3 x 266 = 798 fills the width exactly.
    /// </summary>
    public class ModernItemDetailContainer : ItemDetailContainerBase
    {
        private System.ComponentModel.IContainer components;
        private jalsaRen.Core.GUI.jalsaRenRichEditWithToolBar txtNote;
        private jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup layoutControlGroup5;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem26;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem25;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem24;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem23;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem22;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem21;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem20;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem19;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem18;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem27;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem16;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem14;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem13;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem lciIDCardNumber;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem11;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem10;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem9;
        private jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup layoutControlGroup3;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem8;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem7;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem6;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem5;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem4;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem3;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem2;
        private jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup layoutControlGroup1;
        /// <summary>
        /// Hosts every editor. Its Root is layoutControlGroup1, and only the items reachable from
        /// that root are shown. The items listed in HiddenItems, such as the ICQ, MSN, bank account
        /// and holiday fields, stay attached to their editors but are not displayed.
        /// </summary>
        private jalsaRen.Core.GUI.WPF.ModernLayoutControl layoutControl;
        private jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup layoutControlGroup11;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem1;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem lciJobTitle;
        private jalsaRen.Core.FormsCommon.Controls.SquarePhotoBoxLayoutControlItem lciProfilePhoto;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem lciStreet;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem lciCity;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem lciRegion;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem lciZIP;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem lciCountry;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem lciPOBox;
        /// <summary>
        /// Keeps an 8 px gap in the address group. ZIP is 90 px wide and Region starts at x 98, so
        /// 90 + 8 = 98, and the gap's MinSize and MaxSize hold its width at 8.
        /// </summary>
        private DevExpress.XtraLayout.EmptySpaceItem AddressZipEmptySpaceItem1;
        /// <summary>
        /// Fills the space below the address group, which is 284 high. It sits at (266, 284) with
        /// height 45, so 284 + 45 = 329 matches the other columns.
        /// </summary>
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem lciType;

        protected override bool InitializeOnParentFormAssignment { get { return false; } }
        /// <summary>
        /// The base class works with this layout; ModernLayoutControl must stay assignable to
        /// jalsaRenOutlookFormLayoutControl.
        /// </summary>
        public override jalsaRenOutlookFormLayoutControl LayoutControl { get { return layoutControl; } }

        public ModernItemDetailContainer()
        {
            // Must run before anything reads LayoutControl, because layoutControl stays null until
            // InitializeComponent assigns it.
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                // Container-owned components are released before base.Dispose, which handles the
                // control's own children.
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Every editor's Properties and every layout item is wrapped in BeginInit/EndInit, with
        /// SuspendLayout/ResumeLayout around the whole. Property changes are therefore applied
        /// together, without a layout pass after each one. The street editor's MinimumSize and
        /// MaximumSize both use height 99, which pins it to a fixed multi-line height.
        /// </summary>
        private void InitializeComponent()
        {
            txtNote = new jalsaRen.Core.GUI.jalsaRenRichEditWithToolBar();
            layoutControl = new jalsaRen.Core.GUI.WPF.ModernLayoutControl();
            lciProfilePhoto = new jalsaRen.Core.FormsCommon.Controls.SquarePhotoBoxLayoutControlItem();
            lciIDCardNumber = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            layoutControlItem13 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            layoutControlItem10 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            layoutControlItem14 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            layoutControlItem11 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            layoutControlItem27 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            lciPOBox = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            layoutControlItem4 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            layoutControlItem2 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            layoutControlItem6 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            layoutControlItem20 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            layoutControlItem19 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            layoutControlItem18 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            layoutControlItem23 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            layoutControlItem21 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            layoutControlItem22 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            layoutControlItem25 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            layoutControlItem24 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            lciType = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            layoutControlItem16 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            layoutControlGroup1 = new jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup();
            layoutControlGroup3 = new jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup();
            lciJobTitle = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            layoutControlItem3 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            layoutControlItem5 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            layoutControlItem8 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            layoutControlItem7 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            layoutControlItem26 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            layoutControlItem9 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            layoutControlGroup5 = new jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup();
            lciStreet = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            lciCity = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            lciZIP = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            lciCountry = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            AddressZipEmptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            lciRegion = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            layoutControlGroup11 = new jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup();
            layoutControlItem1 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            ((System.ComponentModel.ISupportInitialize)(txtMSN.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(txtICQ.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(tbxEmail2Address.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(tbxEmail1Address.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(tbxBirthPlace.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(tbxPersonalIdentificationNumber.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(tbxIDCardNumber.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(txtUserName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(txtTransportMode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(txtTimeAccessibility.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(txtTravelDistance.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(txtRemainingDaysOfHoliday.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(nbxHolidayLength.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(tbxHealthInsurance.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(tbxIdentificationNumber.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(tbxBankAccount.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(txtJobTitle.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(picProfilePhoto.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(txtPoBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(txtPostalCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(txtStreet.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(txtCity.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(txtState.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControl)).BeginInit();
            layoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(lciProfilePhoto)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lciIDCardNumber)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem27)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lciPOBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem20)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem19)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem18)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem23)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem21)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem22)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem25)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem24)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lciType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlGroup3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lciJobTitle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem26)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlGroup5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lciStreet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lciCity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lciZIP)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lciCountry)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(AddressZipEmptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lciRegion)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlGroup11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem1)).BeginInit();
            SuspendLayout();
            // 
            // txtMSN
            // 
            txtMSN.Location = new System.Drawing.Point(676, 52);
            txtMSN.Size = new System.Drawing.Size(294, 20);
            txtMSN.StyleController = layoutControl;
            // 
            // txtBusinessTelephoneNumber
            // 
            txtBusinessTelephoneNumber.ControlVisualStyle = ControlVisualStyle.Modern;
            txtBusinessTelephoneNumber.Location = new System.Drawing.Point(14, 131);
            txtBusinessTelephoneNumber.Size = new System.Drawing.Size(238, 22);
            // 
            // txtICQ
            // 
            txtICQ.Location = new System.Drawing.Point(676, 52);
            txtICQ.Size = new System.Drawing.Size(294, 20);
            txtICQ.StyleController = layoutControl;
            // 
            // txtMobileTelephoneNumber
            // 
            txtMobileTelephoneNumber.ControlVisualStyle = ControlVisualStyle.Modern;
            txtMobileTelephoneNumber.Location = new System.Drawing.Point(14, 173);
            txtMobileTelephoneNumber.Size = new System.Drawing.Size(238, 22);
            // 
            // txtSkype
            // 
            txtSkype.Appearance.BackColor = System.Drawing.Color.Transparent;
            txtSkype.Appearance.Options.UseBackColor = true;
            txtSkype.Location = new System.Drawing.Point(676, 52);
            txtSkype.Size = new System.Drawing.Size(294, 20);
            // 
            // tbxEmail2Address
            // 
            tbxEmail2Address.Location = new System.Drawing.Point(14, 255);
            tbxEmail2Address.Size = new System.Drawing.Size(238, 20);
            tbxEmail2Address.StyleController = layoutControl;
            // 
            // tbxEmail1Address
            // 
            tbxEmail1Address.Location = new System.Drawing.Point(14, 215);
            tbxEmail1Address.Size = new System.Drawing.Size(238, 20);
            tbxEmail1Address.StyleController = layoutControl;
            // 
            // tbxFullName
            // 
            tbxFullName.Appearance.BackColor = System.Drawing.Color.Transparent;
            tbxFullName.Appearance.Options.UseBackColor = true;
            tbxFullName.ControlVisualStyle = ControlVisualStyle.Modern;
            tbxFullName.Location = new System.Drawing.Point(14, 51);
            tbxFullName.Size = new System.Drawing.Size(238, 20);
            tbxFullName.Space = 0;
            // 
            // tbxBirthPlace
            // 
            tbxBirthPlace.Location = new System.Drawing.Point(14, 175);
            tbxBirthPlace.Size = new System.Drawing.Size(363, 20);
            tbxBirthPlace.StyleController = layoutControl;
            // 
            // cboFamilyStatus
            // 
            cboFamilyStatus.Location = new System.Drawing.Point(14, 175);
            cboFamilyStatus.Size = new System.Drawing.Size(363, 20);
            cboFamilyStatus.StyleController = layoutControl;
            // 
            // dtpBirthdate
            // 
            dtpBirthdate.ControlVisualStyle = ControlVisualStyle.Modern;
            dtpBirthdate.EditValue = null;
            dtpBirthdate.Location = new System.Drawing.Point(14, 175);
            dtpBirthdate.Size = new System.Drawing.Size(363, 20);
            dtpBirthdate.StyleController = layoutControl;
            // 
            // tbxPersonalIdentificationNumber
            // 
            tbxPersonalIdentificationNumber.Location = new System.Drawing.Point(14, 175);
            tbxPersonalIdentificationNumber.Size = new System.Drawing.Size(363, 20);
            tbxPersonalIdentificationNumber.StyleController = layoutControl;
            // 
            // tbxIDCardNumber
            // 
            tbxIDCardNumber.Location = new System.Drawing.Point(369, 573);
            tbxIDCardNumber.Size = new System.Drawing.Size(301, 20);
            tbxIDCardNumber.StyleController = layoutControl;
            // 
            // txtUserName
            // 
            txtUserName.Location = new System.Drawing.Point(14, 91);
            txtUserName.Size = new System.Drawing.Size(253, 20);
            txtUserName.StyleController = layoutControl;
            // 
            // txtTransportMode
            // 
            txtTransportMode.Location = new System.Drawing.Point(684, 425);
            txtTransportMode.Size = new System.Drawing.Size(286, 20);
            txtTransportMode.StyleController = layoutControl;
            // 
            // txtTimeAccessibility
            // 
            txtTimeAccessibility.Location = new System.Drawing.Point(684, 425);
            txtTimeAccessibility.Size = new System.Drawing.Size(286, 20);
            txtTimeAccessibility.StyleController = layoutControl;
            // 
            // txtTravelDistance
            // 
            txtTravelDistance.Location = new System.Drawing.Point(684, 425);
            txtTravelDistance.Size = new System.Drawing.Size(286, 20);
            txtTravelDistance.StyleController = layoutControl;
            // 
            // txtRemainingDaysOfHoliday
            // 
            txtRemainingDaysOfHoliday.Location = new System.Drawing.Point(369, 425);
            txtRemainingDaysOfHoliday.Properties.Appearance.Options.UseTextOptions = true;
            txtRemainingDaysOfHoliday.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            txtRemainingDaysOfHoliday.Properties.Mask.EditMask = "##############0.00";
            txtRemainingDaysOfHoliday.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            txtRemainingDaysOfHoliday.Properties.Mask.UseMaskAsDisplayFormat = true;
            txtRemainingDaysOfHoliday.Size = new System.Drawing.Size(301, 20);
            txtRemainingDaysOfHoliday.StyleController = layoutControl;
            // 
            // cboDateOfSalary
            // 
            cboDateOfSalary.Location = new System.Drawing.Point(369, 425);
            cboDateOfSalary.Size = new System.Drawing.Size(301, 20);
            cboDateOfSalary.StyleController = layoutControl;
            // 
            // nbxHolidayLength
            // 
            nbxHolidayLength.Location = new System.Drawing.Point(369, 425);
            nbxHolidayLength.Properties.Appearance.Options.UseTextOptions = true;
            nbxHolidayLength.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            nbxHolidayLength.Properties.Mask.EditMask = "##0.00";
            nbxHolidayLength.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            nbxHolidayLength.Properties.Mask.UseMaskAsDisplayFormat = true;
            nbxHolidayLength.Size = new System.Drawing.Size(301, 20);
            nbxHolidayLength.StyleController = layoutControl;
            // 
            // tbxHealthInsurance
            // 
            tbxHealthInsurance.Location = new System.Drawing.Point(14, 425);
            tbxHealthInsurance.Size = new System.Drawing.Size(341, 20);
            tbxHealthInsurance.StyleController = layoutControl;
            // 
            // tbxIdentificationNumber
            // 
            tbxIdentificationNumber.Location = new System.Drawing.Point(14, 425);
            tbxIdentificationNumber.Size = new System.Drawing.Size(341, 20);
            tbxIdentificationNumber.StyleController = layoutControl;
            // 
            // tbxSupervisor
            // 
            tbxSupervisor.Location = new System.Drawing.Point(14, 295);
            tbxSupervisor.Size = new System.Drawing.Size(238, 20);
            tbxSupervisor.StyleController = layoutControl;
            // 
            // tbxBankAccount
            // 
            tbxBankAccount.Location = new System.Drawing.Point(14, 175);
            tbxBankAccount.Size = new System.Drawing.Size(363, 20);
            tbxBankAccount.StyleController = layoutControl;
            // 
            // txtJobTitle
            // 
            txtJobTitle.Location = new System.Drawing.Point(14, 91);
            txtJobTitle.Size = new System.Drawing.Size(238, 20);
            txtJobTitle.StyleController = layoutControl;
            // 
            // picProfilePhoto
            // 
            picProfilePhoto.Location = new System.Drawing.Point(309, 35);
            picProfilePhoto.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            picProfilePhoto.Properties.Appearance.Options.UseBackColor = true;
            picProfilePhoto.StyleController = layoutControl;
            // 
            // txtPoBox
            // 
            txtPoBox.Location = new System.Drawing.Point(580, 298);
            txtPoBox.Size = new System.Drawing.Size(60, 20);
            txtPoBox.StyleController = layoutControl;
            // 
            // cboCountry
            // 
            cboCountry.Location = new System.Drawing.Point(280, 250);
            cboCountry.Size = new System.Drawing.Size(238, 20);
            cboCountry.StyleController = layoutControl;
            // 
            // txtPostalCode
            // 
            txtPostalCode.Location = new System.Drawing.Point(280, 210);
            txtPostalCode.Size = new System.Drawing.Size(86, 20);
            txtPostalCode.StyleController = layoutControl;
            // 
            // txtStreet
            // 
            txtStreet.Location = new System.Drawing.Point(280, 51);
            txtStreet.MaximumSize = new System.Drawing.Size(0, 99);
            txtStreet.MinimumSize = new System.Drawing.Size(60, 99);
            txtStreet.Size = new System.Drawing.Size(238, 99);
            txtStreet.StyleController = layoutControl;
            // 
            // txtCity
            // 
            txtCity.Location = new System.Drawing.Point(280, 170);
            txtCity.Size = new System.Drawing.Size(238, 20);
            txtCity.StyleController = layoutControl;
            // 
            // txtState
            // 
            txtState.Location = new System.Drawing.Point(378, 210);
            txtState.Size = new System.Drawing.Size(140, 20);
            txtState.StyleController = layoutControl;
            // 
            // cboType
            // 
            cboType.StyleController = layoutControl;
            cboType.TabIndex = 27;
            // 
            // txtNote
            // 
            txtNote.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            txtNote.Location = new System.Drawing.Point(546, 35);
            txtNote.Name = "txtNote";
            txtNote.Size = new System.Drawing.Size(238, 280);
            txtNote.TabIndex = 26;
            // 
            // layoutControl
            // 
            layoutControl.AllowCustomization = false;
            layoutControl.Controls.Add(picProfilePhoto);
            layoutControl.Controls.Add(txtJobTitle);
            layoutControl.Controls.Add(txtMSN);
            layoutControl.Controls.Add(txtBusinessTelephoneNumber);
            layoutControl.Controls.Add(txtICQ);
            layoutControl.Controls.Add(txtMobileTelephoneNumber);
            layoutControl.Controls.Add(txtSkype);
            layoutControl.Controls.Add(tbxEmail2Address);
            layoutControl.Controls.Add(tbxEmail1Address);
            layoutControl.Controls.Add(tbxFullName);
            layoutControl.Controls.Add(tbxBirthPlace);
            layoutControl.Controls.Add(cboFamilyStatus);
            layoutControl.Controls.Add(tbxIDCardNumber);
            layoutControl.Controls.Add(dtpBirthdate);
            layoutControl.Controls.Add(tbxPersonalIdentificationNumber);
            layoutControl.Controls.Add(txtUserName);
            layoutControl.Controls.Add(txtTransportMode);
            layoutControl.Controls.Add(txtTimeAccessibility);
            layoutControl.Controls.Add(txtTravelDistance);
            layoutControl.Controls.Add(txtRemainingDaysOfHoliday);
            layoutControl.Controls.Add(cboDateOfSalary);
            layoutControl.Controls.Add(nbxHolidayLength);
            layoutControl.Controls.Add(tbxHealthInsurance);
            layoutControl.Controls.Add(tbxIdentificationNumber);
            layoutControl.Controls.Add(tbxSupervisor);
            layoutControl.Controls.Add(tbxBankAccount);
            layoutControl.Controls.Add(txtNote);
            layoutControl.Controls.Add(txtPoBox);
            layoutControl.Controls.Add(cboCountry);
            layoutControl.Controls.Add(txtPostalCode);
            layoutControl.Controls.Add(txtStreet);
            layoutControl.Controls.Add(txtCity);
            layoutControl.Controls.Add(txtState);
            layoutControl.Controls.Add(cboType);
            layoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
            layoutControl.HiddenItems.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            lciProfilePhoto,
            lciIDCardNumber,
            layoutControlItem13,
            layoutControlItem10,
            layoutControlItem14,
            layoutControlItem11,
            layoutControlItem27,
            lciPOBox,
            layoutControlItem4,
            layoutControlItem2,
            layoutControlItem6,
            layoutControlItem20,
            layoutControlItem19,
            layoutControlItem18,
            layoutControlItem23,
            layoutControlItem21,
            layoutControlItem22,
            layoutControlItem25,
            layoutControlItem24,
            lciType,
            layoutControlItem16});
            layoutControl.Location = new System.Drawing.Point(0, 0);
            layoutControl.Name = "layoutControl";
            layoutControl.OptionsItemText.TextAlignMode = DevExpress.XtraLayout.TextAlignMode.AlignInLayoutControl;
            layoutControl.OptionsSerialization.RestoreLayoutItemCustomizationFormText = false;
            layoutControl.OptionsSerialization.RestoreLayoutItemText = false;
            layoutControl.OptionsView.UseParentAutoScaleFactor = true;
            layoutControl.Root = layoutControlGroup1;
            layoutControl.Size = new System.Drawing.Size(798, 329);
            layoutControl.TabIndex = 1;
            layoutControl.Controls.SetChildIndex(cboType, 0);
            layoutControl.Controls.SetChildIndex(txtState, 0);
            layoutControl.Controls.SetChildIndex(txtCity, 0);
            layoutControl.Controls.SetChildIndex(txtStreet, 0);
            layoutControl.Controls.SetChildIndex(txtPostalCode, 0);
            layoutControl.Controls.SetChildIndex(cboCountry, 0);
            layoutControl.Controls.SetChildIndex(txtPoBox, 0);
            layoutControl.Controls.SetChildIndex(txtNote, 0);
            layoutControl.Controls.SetChildIndex(tbxBankAccount, 0);
            layoutControl.Controls.SetChildIndex(tbxSupervisor, 0);
            layoutControl.Controls.SetChildIndex(tbxIdentificationNumber, 0);
            layoutControl.Controls.SetChildIndex(tbxHealthInsurance, 0);
            layoutControl.Controls.SetChildIndex(nbxHolidayLength, 0);
            layoutControl.Controls.SetChildIndex(cboDateOfSalary, 0);
            layoutControl.Controls.SetChildIndex(txtRemainingDaysOfHoliday, 0);
            layoutControl.Controls.SetChildIndex(txtTravelDistance, 0);
            layoutControl.Controls.SetChildIndex(txtTimeAccessibility, 0);
            layoutControl.Controls.SetChildIndex(txtTransportMode, 0);
            layoutControl.Controls.SetChildIndex(txtUserName, 0);
            layoutControl.Controls.SetChildIndex(tbxPersonalIdentificationNumber, 0);
            layoutControl.Controls.SetChildIndex(dtpBirthdate, 0);
            layoutControl.Controls.SetChildIndex(tbxIDCardNumber, 0);
            layoutControl.Controls.SetChildIndex(cboFamilyStatus, 0);
            layoutControl.Controls.SetChildIndex(tbxBirthPlace, 0);
            layoutControl.Controls.SetChildIndex(tbxFullName, 0);
            layoutControl.Controls.SetChildIndex(tbxEmail1Address, 0);
            layoutControl.Controls.SetChildIndex(tbxEmail2Address, 0);
            layoutControl.Controls.SetChildIndex(txtSkype, 0);
            layoutControl.Controls.SetChildIndex(txtMobileTelephoneNumber, 0);
            layoutControl.Controls.SetChildIndex(txtICQ, 0);
            layoutControl.Controls.SetChildIndex(txtBusinessTelephoneNumber, 0);
            layoutControl.Controls.SetChildIndex(txtMSN, 0);
            layoutControl.Controls.SetChildIndex(txtJobTitle, 0);
            layoutControl.Controls.SetChildIndex(picProfilePhoto, 0);
            // 
            // lciProfilePhoto
            // 
            lciProfilePhoto.Control = picProfilePhoto;
            lciProfilePhoto.Location = new System.Drawing.Point(295, 0);
            lciProfilePhoto.Name = "lciProfilePhoto";
            lciProfilePhoto.Size = new System.Drawing.Size(72, 72);
            lciProfilePhoto.Text = "ProfilePicture";
            lciProfilePhoto.TextSize = new System.Drawing.Size(0, 0);
            lciProfilePhoto.TextVisible = false;
            lciProfilePhoto.Translate = "ProfilePicture";
            lciProfilePhoto.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // lciIDCardNumber
            // 
            lciIDCardNumber.Control = tbxIDCardNumber;
            lciIDCardNumber.Location = new System.Drawing.Point(0, 141);
            lciIDCardNumber.Name = "lciIDCardNumber";
            lciIDCardNumber.Size = new System.Drawing.Size(305, 47);
            lciIDCardNumber.Text = "IDCardNumber";
            lciIDCardNumber.TextLocation = DevExpress.Utils.Locations.Top;
            lciIDCardNumber.TextSize = new System.Drawing.Size(141, 13);
            lciIDCardNumber.Translate = "IDCardNumber";
            // 
            // layoutControlItem13
            // 
            layoutControlItem13.Control = dtpBirthdate;
            layoutControlItem13.Location = new System.Drawing.Point(0, 123);
            layoutControlItem13.Name = "dtpBirthdateitem";
            layoutControlItem13.Size = new System.Drawing.Size(367, 41);
            layoutControlItem13.Text = "Birthdate";
            layoutControlItem13.TextLocation = DevExpress.Utils.Locations.Top;
            layoutControlItem13.TextSize = new System.Drawing.Size(141, 13);
            layoutControlItem13.Translate = "Birthdate";
            // 
            // layoutControlItem10
            // 
            layoutControlItem10.Control = tbxBirthPlace;
            layoutControlItem10.Location = new System.Drawing.Point(0, 123);
            layoutControlItem10.Name = "tbxBirthPlaceitem";
            layoutControlItem10.Size = new System.Drawing.Size(367, 41);
            layoutControlItem10.Text = "BirthPlace";
            layoutControlItem10.TextLocation = DevExpress.Utils.Locations.Top;
            layoutControlItem10.TextSize = new System.Drawing.Size(141, 13);
            layoutControlItem10.Translate = "BirthPlace";
            // 
            // layoutControlItem14
            // 
            layoutControlItem14.Control = tbxPersonalIdentificationNumber;
            layoutControlItem14.Location = new System.Drawing.Point(0, 123);
            layoutControlItem14.Name = "tbxPersonalIdentificationNumberitem";
            layoutControlItem14.Size = new System.Drawing.Size(367, 41);
            layoutControlItem14.Text = "PersonalIdentificationNumber";
            layoutControlItem14.TextLocation = DevExpress.Utils.Locations.Top;
            layoutControlItem14.TextSize = new System.Drawing.Size(141, 13);
            layoutControlItem14.Translate = "PersonalIdentificationNumber";
            // 
            // layoutControlItem11
            // 
            layoutControlItem11.Control = cboFamilyStatus;
            layoutControlItem11.Location = new System.Drawing.Point(0, 123);
            layoutControlItem11.Name = "cboFamilyStatusitem";
            layoutControlItem11.Size = new System.Drawing.Size(367, 41);
            layoutControlItem11.Text = "FamilyStatus";
            layoutControlItem11.TextLocation = DevExpress.Utils.Locations.Top;
            layoutControlItem11.TextSize = new System.Drawing.Size(141, 13);
            layoutControlItem11.Translate = "FamilyStatus";
            // 
            // layoutControlItem27
            // 
            layoutControlItem27.Control = tbxBankAccount;
            layoutControlItem27.Location = new System.Drawing.Point(0, 123);
            layoutControlItem27.Name = "tbxBankAccountitem";
            layoutControlItem27.Size = new System.Drawing.Size(367, 164);
            layoutControlItem27.Text = "BankAccount";
            layoutControlItem27.TextLocation = DevExpress.Utils.Locations.Top;
            layoutControlItem27.TextSize = new System.Drawing.Size(141, 13);
            layoutControlItem27.Translate = "BankAccount";
            // 
            // lciPOBox
            // 
            lciPOBox.Control = txtPoBox;
            lciPOBox.Location = new System.Drawing.Point(175, 246);
            lciPOBox.Name = "lciPOBox";
            lciPOBox.Size = new System.Drawing.Size(64, 41);
            lciPOBox.Text = "POBox";
            lciPOBox.TextLocation = DevExpress.Utils.Locations.Top;
            lciPOBox.TextSize = new System.Drawing.Size(39, 13);
            lciPOBox.Translate = "POBox";
            // 
            // layoutControlItem4
            // 
            layoutControlItem4.Control = txtICQ;
            layoutControlItem4.Location = new System.Drawing.Point(0, 0);
            layoutControlItem4.Name = "txtICQitem";
            layoutControlItem4.Size = new System.Drawing.Size(298, 41);
            layoutControlItem4.Text = "ICQ";
            layoutControlItem4.TextLocation = DevExpress.Utils.Locations.Top;
            layoutControlItem4.TextSize = new System.Drawing.Size(69, 13);
            layoutControlItem4.Translate = "ICQ";
            // 
            // layoutControlItem2
            // 
            layoutControlItem2.Control = txtMSN;
            layoutControlItem2.Location = new System.Drawing.Point(0, 0);
            layoutControlItem2.Name = "txtMSNitem";
            layoutControlItem2.Size = new System.Drawing.Size(298, 41);
            layoutControlItem2.Text = "MSN";
            layoutControlItem2.TextLocation = DevExpress.Utils.Locations.Top;
            layoutControlItem2.TextSize = new System.Drawing.Size(69, 13);
            layoutControlItem2.Translate = "MSN";
            // 
            // layoutControlItem6
            // 
            layoutControlItem6.Control = txtSkype;
            layoutControlItem6.Location = new System.Drawing.Point(0, 0);
            layoutControlItem6.Name = "jalsaRenSkypeBoxitem";
            layoutControlItem6.Size = new System.Drawing.Size(298, 328);
            layoutControlItem6.Text = "Skype";
            layoutControlItem6.TextLocation = DevExpress.Utils.Locations.Top;
            layoutControlItem6.TextSize = new System.Drawing.Size(69, 13);
            layoutControlItem6.Translate = "Skype";
            // 
            // layoutControlItem20
            // 
            layoutControlItem20.Control = txtTravelDistance;
            layoutControlItem20.Location = new System.Drawing.Point(0, 0);
            layoutControlItem20.Name = "txtTravelDistanceitem";
            layoutControlItem20.OptionsCustomization.AllowDrag = DevExpress.XtraLayout.ItemDragDropMode.Disable;
            layoutControlItem20.Size = new System.Drawing.Size(290, 41);
            layoutControlItem20.Text = "TravelDistance";
            layoutControlItem20.TextLocation = DevExpress.Utils.Locations.Top;
            layoutControlItem20.TextSize = new System.Drawing.Size(79, 13);
            layoutControlItem20.Translate = "TravelDistance";
            // 
            // layoutControlItem19
            // 
            layoutControlItem19.Control = txtTimeAccessibility;
            layoutControlItem19.Location = new System.Drawing.Point(0, 0);
            layoutControlItem19.Name = "txtTimeAccessibilityitem";
            layoutControlItem19.OptionsCustomization.AllowDrag = DevExpress.XtraLayout.ItemDragDropMode.Disable;
            layoutControlItem19.Size = new System.Drawing.Size(290, 41);
            layoutControlItem19.Text = "TimeAccessibility";
            layoutControlItem19.TextLocation = DevExpress.Utils.Locations.Top;
            layoutControlItem19.TextSize = new System.Drawing.Size(79, 13);
            layoutControlItem19.Translate = "TimeAccessibility";
            // 
            // layoutControlItem18
            // 
            layoutControlItem18.Control = txtTransportMode;
            layoutControlItem18.Location = new System.Drawing.Point(0, 0);
            layoutControlItem18.Name = "txtTransportModeitem";
            layoutControlItem18.OptionsCustomization.AllowDrag = DevExpress.XtraLayout.ItemDragDropMode.Disable;
            layoutControlItem18.Size = new System.Drawing.Size(290, 383);
            layoutControlItem18.Text = "TransportMode";
            layoutControlItem18.TextLocation = DevExpress.Utils.Locations.Top;
            layoutControlItem18.TextSize = new System.Drawing.Size(79, 13);
            layoutControlItem18.Translate = "TransportMode";
            // 
            // layoutControlItem23
            // 
            layoutControlItem23.Control = nbxHolidayLength;
            layoutControlItem23.Location = new System.Drawing.Point(0, 0);
            layoutControlItem23.Name = "nbxHolidayLengthitem";
            layoutControlItem23.OptionsCustomization.AllowDrag = DevExpress.XtraLayout.ItemDragDropMode.Disable;
            layoutControlItem23.Size = new System.Drawing.Size(305, 41);
            layoutControlItem23.Text = "HolidayLength";
            layoutControlItem23.TextLocation = DevExpress.Utils.Locations.Top;
            layoutControlItem23.TextSize = new System.Drawing.Size(120, 13);
            layoutControlItem23.Translate = "HolidayLength";
            // 
            // layoutControlItem21
            // 
            layoutControlItem21.Control = txtRemainingDaysOfHoliday;
            layoutControlItem21.Location = new System.Drawing.Point(0, 0);
            layoutControlItem21.Name = "txtRemainingDaysOfHolidayitem";
            layoutControlItem21.OptionsCustomization.AllowDrag = DevExpress.XtraLayout.ItemDragDropMode.Disable;
            layoutControlItem21.Size = new System.Drawing.Size(305, 41);
            layoutControlItem21.Text = "RemainingDaysOfHoliday";
            layoutControlItem21.TextLocation = DevExpress.Utils.Locations.Top;
            layoutControlItem21.TextSize = new System.Drawing.Size(120, 13);
            layoutControlItem21.Translate = "RemainingDaysOfHoliday";
            // 
            // layoutControlItem22
            // 
            layoutControlItem22.Control = cboDateOfSalary;
            layoutControlItem22.Location = new System.Drawing.Point(0, 0);
            layoutControlItem22.Name = "cboDateOfSalaryitem";
            layoutControlItem22.OptionsCustomization.AllowDrag = DevExpress.XtraLayout.ItemDragDropMode.Disable;
            layoutControlItem22.Size = new System.Drawing.Size(305, 383);
            layoutControlItem22.Text = "DateOfSalary";
            layoutControlItem22.TextLocation = DevExpress.Utils.Locations.Top;
            layoutControlItem22.TextSize = new System.Drawing.Size(120, 13);
            layoutControlItem22.Translate = "DateOfSalary";
            // 
            // layoutControlItem25
            // 
            layoutControlItem25.Control = tbxIdentificationNumber;
            layoutControlItem25.Location = new System.Drawing.Point(0, 0);
            layoutControlItem25.Name = "tbxIdentificationNumberitem";
            layoutControlItem25.OptionsCustomization.AllowDrag = DevExpress.XtraLayout.ItemDragDropMode.Disable;
            layoutControlItem25.Size = new System.Drawing.Size(345, 41);
            layoutControlItem25.Text = "IdentificationNumber";
            layoutControlItem25.TextLocation = DevExpress.Utils.Locations.Top;
            layoutControlItem25.TextSize = new System.Drawing.Size(100, 13);
            layoutControlItem25.Translate = "IdentificationNumber";
            // 
            // layoutControlItem24
            // 
            layoutControlItem24.Control = tbxHealthInsurance;
            layoutControlItem24.Location = new System.Drawing.Point(0, 0);
            layoutControlItem24.Name = "tbxHealthInsuranceitem";
            layoutControlItem24.OptionsCustomization.AllowDrag = DevExpress.XtraLayout.ItemDragDropMode.Disable;
            layoutControlItem24.Size = new System.Drawing.Size(345, 383);
            layoutControlItem24.Text = "HealthInsurance";
            layoutControlItem24.TextLocation = DevExpress.Utils.Locations.Top;
            layoutControlItem24.TextSize = new System.Drawing.Size(100, 13);
            layoutControlItem24.Translate = "HealthInsurance";
            // 
            // lciType
            // 
            lciType.Control = cboType;
            lciType.Location = new System.Drawing.Point(0, 348);
            lciType.Name = "lciType";
            lciType.Size = new System.Drawing.Size(947, 24);
            lciType.Text = "Type";
            lciType.TextLocation = DevExpress.Utils.Locations.Top;
            lciType.TextSize = new System.Drawing.Size(100, 13);
            lciType.Translate = "Type";
            // 
            // layoutControlItem16
            // 
            layoutControlItem16.Control = txtUserName;
            layoutControlItem16.Location = new System.Drawing.Point(0, 40);
            layoutControlItem16.Name = "txtUserNameitem";
            layoutControlItem16.Size = new System.Drawing.Size(257, 40);
            layoutControlItem16.Text = "UserName";
            layoutControlItem16.TextLocation = DevExpress.Utils.Locations.Top;
            layoutControlItem16.TextSize = new System.Drawing.Size(69, 13);
            layoutControlItem16.Translate = "UserName";
            // 
            // layoutControlGroup1
            // 
            layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            layoutControlGroup1.GroupBordersVisible = false;
            layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            layoutControlGroup3,
            layoutControlGroup5,
            layoutControlGroup11,
            emptySpaceItem1});
            layoutControlGroup1.Name = "Root";
            layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            layoutControlGroup1.Size = new System.Drawing.Size(798, 329);
            layoutControlGroup1.Text = "Root";
            layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlGroup3
            // 
            layoutControlGroup3.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            lciJobTitle,
            layoutControlItem3,
            layoutControlItem5,
            layoutControlItem8,
            layoutControlItem7,
            layoutControlItem26,
            layoutControlItem9});
            layoutControlGroup3.Location = new System.Drawing.Point(0, 0);
            layoutControlGroup3.Name = "gbxNameAndDescriptionitem";
            layoutControlGroup3.Size = new System.Drawing.Size(266, 329);
            layoutControlGroup3.Text = "NameAndDescription";
            layoutControlGroup3.Translate = "NameAndDescription";
            // 
            // lciJobTitle
            // 
            lciJobTitle.Control = txtJobTitle;
            lciJobTitle.Location = new System.Drawing.Point(0, 40);
            lciJobTitle.Name = "lciJobTitle";
            lciJobTitle.Size = new System.Drawing.Size(242, 40);
            lciJobTitle.Text = "JobTitle";
            lciJobTitle.TextLocation = DevExpress.Utils.Locations.Top;
            lciJobTitle.TextSize = new System.Drawing.Size(69, 13);
            lciJobTitle.Translate = "JobTitle";
            // 
            // layoutControlItem3
            // 
            layoutControlItem3.Control = txtBusinessTelephoneNumber;
            layoutControlItem3.Location = new System.Drawing.Point(0, 80);
            layoutControlItem3.Name = "jalsaRenPhoneBoxitem";
            layoutControlItem3.Size = new System.Drawing.Size(242, 42);
            layoutControlItem3.Text = "Work";
            layoutControlItem3.TextLocation = DevExpress.Utils.Locations.Top;
            layoutControlItem3.TextSize = new System.Drawing.Size(69, 13);
            layoutControlItem3.Translate = "Work";
            // 
            // layoutControlItem5
            // 
            layoutControlItem5.Control = txtMobileTelephoneNumber;
            layoutControlItem5.Location = new System.Drawing.Point(0, 122);
            layoutControlItem5.Name = "item0";
            layoutControlItem5.Size = new System.Drawing.Size(242, 42);
            layoutControlItem5.Text = "Mobile";
            layoutControlItem5.TextLocation = DevExpress.Utils.Locations.Top;
            layoutControlItem5.TextSize = new System.Drawing.Size(69, 13);
            layoutControlItem5.Translate = "Mobile";
            // 
            // layoutControlItem8
            // 
            layoutControlItem8.Control = tbxEmail1Address;
            layoutControlItem8.Location = new System.Drawing.Point(0, 164);
            layoutControlItem8.Name = "tbxEmail1Addressitem";
            layoutControlItem8.Size = new System.Drawing.Size(242, 40);
            layoutControlItem8.Text = "Email1Address";
            layoutControlItem8.TextLocation = DevExpress.Utils.Locations.Top;
            layoutControlItem8.TextSize = new System.Drawing.Size(69, 13);
            layoutControlItem8.Translate = "Email1Address";
            // 
            // layoutControlItem7
            // 
            layoutControlItem7.Control = tbxEmail2Address;
            layoutControlItem7.Location = new System.Drawing.Point(0, 204);
            layoutControlItem7.Name = "tbxEmail2Addressitem";
            layoutControlItem7.Size = new System.Drawing.Size(242, 40);
            layoutControlItem7.Text = "Email2Address";
            layoutControlItem7.TextLocation = DevExpress.Utils.Locations.Top;
            layoutControlItem7.TextSize = new System.Drawing.Size(69, 13);
            layoutControlItem7.Translate = "Email2Address";
            // 
            // layoutControlItem26
            // 
            layoutControlItem26.Control = tbxSupervisor;
            layoutControlItem26.Location = new System.Drawing.Point(0, 244);
            layoutControlItem26.Name = "jalsaRenSingleRelationTextBoxitem";
            layoutControlItem26.OptionsCustomization.AllowDrag = DevExpress.XtraLayout.ItemDragDropMode.Disable;
            layoutControlItem26.Size = new System.Drawing.Size(242, 40);
            layoutControlItem26.Text = "Supervisor";
            layoutControlItem26.TextLocation = DevExpress.Utils.Locations.Top;
            layoutControlItem26.TextSize = new System.Drawing.Size(69, 13);
            layoutControlItem26.Translate = "Supervisor";
            // 
            // layoutControlItem9
            // 
            layoutControlItem9.Control = tbxFullName;
            layoutControlItem9.Location = new System.Drawing.Point(0, 0);
            layoutControlItem9.Name = "jalsaRenNameBoxitem";
            layoutControlItem9.Size = new System.Drawing.Size(242, 40);
            layoutControlItem9.Text = "FullName";
            layoutControlItem9.TextLocation = DevExpress.Utils.Locations.Top;
            layoutControlItem9.TextSize = new System.Drawing.Size(69, 13);
            layoutControlItem9.Translate = "FullName";
            // 
            // layoutControlGroup5
            // 
            layoutControlGroup5.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            lciStreet,
            lciCity,
            lciZIP,
            lciCountry,
            AddressZipEmptySpaceItem1,
            lciRegion});
            layoutControlGroup5.Location = new System.Drawing.Point(266, 0);
            layoutControlGroup5.Name = "gbxContactAddressitem";
            layoutControlGroup5.Size = new System.Drawing.Size(266, 284);
            layoutControlGroup5.Text = "ContactAddress";
            layoutControlGroup5.Translate = "ContactAddress";
            // 
            // lciStreet
            // 
            lciStreet.Control = txtStreet;
            lciStreet.Location = new System.Drawing.Point(0, 0);
            lciStreet.Name = "lciStreet";
            lciStreet.Size = new System.Drawing.Size(242, 119);
            lciStreet.Text = "Street";
            lciStreet.TextLocation = DevExpress.Utils.Locations.Top;
            lciStreet.TextSize = new System.Drawing.Size(39, 13);
            lciStreet.Translate = "Street";
            // 
            // lciCity
            // 
            lciCity.Control = txtCity;
            lciCity.Location = new System.Drawing.Point(0, 119);
            lciCity.Name = "lciCity";
            lciCity.Size = new System.Drawing.Size(242, 40);
            lciCity.Text = "City";
            lciCity.TextLocation = DevExpress.Utils.Locations.Top;
            lciCity.TextSize = new System.Drawing.Size(39, 13);
            lciCity.Translate = "City";
            // 
            // lciZIP
            // 
            lciZIP.Control = txtPostalCode;
            lciZIP.Location = new System.Drawing.Point(0, 159);
            lciZIP.Name = "lciZIP";
            lciZIP.Size = new System.Drawing.Size(90, 40);
            lciZIP.Text = "ZIP";
            lciZIP.TextLocation = DevExpress.Utils.Locations.Top;
            lciZIP.TextSize = new System.Drawing.Size(39, 13);
            lciZIP.Translate = "ZIP";
            // 
            // lciCountry
            // 
            lciCountry.Control = cboCountry;
            lciCountry.Location = new System.Drawing.Point(0, 199);
            lciCountry.Name = "lciCountry";
            lciCountry.Size = new System.Drawing.Size(242, 40);
            lciCountry.Text = "Country";
            lciCountry.TextLocation = DevExpress.Utils.Locations.Top;
            lciCountry.TextSize = new System.Drawing.Size(39, 13);
            lciCountry.Translate = "Country";
            // 
            // AddressZipEmptySpaceItem1
            // 
            AddressZipEmptySpaceItem1.AllowHotTrack = false;
            AddressZipEmptySpaceItem1.Location = new System.Drawing.Point(90, 159);
            AddressZipEmptySpaceItem1.MaxSize = new System.Drawing.Size(8, 0);
            AddressZipEmptySpaceItem1.MinSize = new System.Drawing.Size(8, 10);
            AddressZipEmptySpaceItem1.Name = "AddressZipEmptySpaceItem1";
            AddressZipEmptySpaceItem1.Size = new System.Drawing.Size(8, 40);
            AddressZipEmptySpaceItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            AddressZipEmptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lciRegion
            // 
            lciRegion.Control = txtState;
            lciRegion.Location = new System.Drawing.Point(98, 159);
            lciRegion.Name = "lciRegion";
            lciRegion.Size = new System.Drawing.Size(144, 40);
            lciRegion.Text = "Region";
            lciRegion.TextLocation = DevExpress.Utils.Locations.Top;
            lciRegion.TextSize = new System.Drawing.Size(39, 13);
            lciRegion.Translate = "Region";
            // 
            // layoutControlGroup11
            // 
            layoutControlGroup11.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            layoutControlItem1});
            layoutControlGroup11.Location = new System.Drawing.Point(532, 0);
            layoutControlGroup11.Name = "layoutControlGroup11";
            layoutControlGroup11.Size = new System.Drawing.Size(266, 329);
            layoutControlGroup11.Text = "Note";
            layoutControlGroup11.Translate = "Note";
            // 
            // layoutControlItem1
            // 
            layoutControlItem1.Control = txtNote;
            layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            layoutControlItem1.Name = "layoutControlItem1";
            layoutControlItem1.Size = new System.Drawing.Size(242, 284);
            layoutControlItem1.Text = "Note";
            layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem1.TextVisible = false;
            layoutControlItem1.Translate = "Note";
            // 
            // emptySpaceItem1
            // 
            emptySpaceItem1.AllowHotTrack = false;
            emptySpaceItem1.Location = new System.Drawing.Point(266, 284);
            emptySpaceItem1.Name = "emptySpaceItem1";
            emptySpaceItem1.Size = new System.Drawing.Size(266, 45);
            emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // ModernItemDetailContainer
            // 
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            Controls.Add(layoutControl);
            MinimumSize = new System.Drawing.Size(798, 329);
            Name = "ModernItemDetailContainer";
            Size = new System.Drawing.Size(798, 329);
            ((System.ComponentModel.ISupportInitialize)(txtMSN.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(txtICQ.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(tbxEmail2Address.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(tbxEmail1Address.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(tbxBirthPlace.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(tbxPersonalIdentificationNumber.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(tbxIDCardNumber.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(txtUserName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(txtTransportMode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(txtTimeAccessibility.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(txtTravelDistance.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(txtRemainingDaysOfHoliday.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(nbxHolidayLength.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(tbxHealthInsurance.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(tbxIdentificationNumber.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(tbxBankAccount.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(txtJobTitle.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(picProfilePhoto.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(txtPoBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(txtPostalCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(txtStreet.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(txtCity.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(txtState.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControl)).EndInit();
            layoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(lciProfilePhoto)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lciIDCardNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem27)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lciPOBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem20)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem19)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem18)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem23)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem21)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem22)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem25)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem24)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lciType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlGroup3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lciJobTitle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem26)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlGroup5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lciStreet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lciCity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lciZIP)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lciCountry)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(AddressZipEmptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lciRegion)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlGroup11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem1)).EndInit();
            ResumeLayout(false);
        }
    }
}
