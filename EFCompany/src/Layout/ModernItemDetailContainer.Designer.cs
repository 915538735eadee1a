using EFCompany.Controls;
using System;
using System.Collections.Generic;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Common.Lang;
using jalsaRen.Core.GUI.Lang;
using jalsaRen.Core.GUI.Layout;
using jalsaRen.Core.GUI.WPF.Interfaces;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using jalsaRen.Core.Data;
using jalsaRen.Core.GUI.WPF;
using jalsaRen.Core.GUI.WPF.Forms.Models.HeaderObjectsDescriptors;
using jalsaRen.Core.GUI.WPF.Forms.Models.MenuItemDescriptors;
using jalsaRen.Core.Licence.Enumerations;
using jalsaRen.Core.GUI.Enums;

namespace EFCompany.Layout
{
    public class ModernItemDetailContainer : ItemDetailContainerBase
    {
        public ModernItemDetailContainer()
        {
            InitializeComponent();

            CheckOnlineAvailabilityChanged += OnCheckOnlineAvailabilityChanged;
        }

        protected override bool InitializeOnParentFormAssignment
        {
            get
            {
                return false;
            }
        }

        public override jalsaRenOutlookFormLayoutControl LayoutControl
        {
            get
            {
                return this.layoutControl;
            }
        }

        protected override IEnumerable<IHeaderObjectDescriptor> GetAdditionalHeaderCommands()
        {
            yield return checkOnlineHeaderButton ?? (checkOnlineHeaderButton = CreateCheckOnlineHeaderButton());
        }

        private IHeaderObjectDescriptor CreateCheckOnlineHeaderButton(bool enabled = false)
        {
            string menuItemName = "MI_CheckOnline";
            string menuItemText = "CompanyCheckInfoOnline";

            var country = GetCompanyCountry();
            if ((country?.Name == "CZ" || country?.Name == "SK")) // only for CZ and SK
            {
                return new HeaderButtonDescriptor(OnCheckOnlineClick, captionResourceKey: menuItemName, imageResourceKey: menuItemText, toolTipResourceKey: "MI_CheckOnline_TOOLTIP", GetType().Assembly, restrictedByFunctionality: Functionality.CompaniesBussinesRegisterApiIntegration)
                {
                    Enabled = enabled
                };
            }
            else
            {
                return new MenuItemDescriptor(captionResourceString: menuItemName, imageResourceName: menuItemText, OnCheckOnlineClick, restrictedByFunctionality: Functionality.CompaniesBussinesRegisterApiIntegration, stringResourcesAssembly: GetType().Assembly)
                {
                    Enabled = enabled
                };
            }
        }

        private EnumValueItem GetCompanyCountry()
        {
            string countryCode = new GlobalSettingsManager(ItemStore).MyCompanyCountry;
            if (string.IsNullOrEmpty(countryCode))
            {
                return null;
            }

            var countries = new EnumerationsManager(ItemStore, true, null);
            var country = countries.GetEnumValueItemByValue(countryCode, "CountryCode", true);
            return country;
        }

        private void OnCheckOnlineClick()
        {
            LoadCompanyInformationsFromTaxRegister(null, null, null, SearchByField.None);
        }

        private void OnCheckOnlineAvailabilityChanged(object sender, bool e)
        {
            if (checkOnlineHeaderButton != null)
            {
                checkOnlineHeaderButton.Enabled = e;
            }
            else
            {
                checkOnlineHeaderButton = CreateCheckOnlineHeaderButton(e);
            }
        }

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
	    this.txtNote = new jalsaRen.Core.GUI.jalsaRenRichEditWithToolBar();
            this.layoutControl = new ModernLayoutControl();
            this.lciPicture = new PictureLayoutControlItem();
            this.lciLastActivity = new LangLayoutControlItem();
            this.lciNextStep = new LangLayoutControlItem();
            this.lciType = new LangLayoutControlItem();
            this.layoutControlItem24 = new LangLayoutControlItem();
            this.layoutControlItem23 = new LangLayoutControlItem();
            this.layoutControlItem22 = new LangLayoutControlItem();
            this.layoutControlItem28 = new LangLayoutControlItem();
            this.layoutControlItem21 = new LangLayoutControlItem();
            this.layoutControlGroup5 = new PrintableLangLayoutControlGroup();
            this.layoutControlItem7 = new LangLayoutControlItem();
            this.layoutControlItem9 = new LangLayoutControlItem();
            this.licIdentificationNumber = new LangLayoutControlItem();
            this.licVatNumber = new LangLayoutControlItem();
            this.layoutControlItem10 = new LangLayoutControlItem();
            this.layoutControlItem8 = new LangLayoutControlItem();
            this.layoutControlItem20 = new LangLayoutControlItem();
            this.layoutControlItem32 = new LangLayoutControlItem();
            this.layoutControlItem18 = new LangLayoutControlItem();
            this.layoutControlItem17 = new LangLayoutControlItem();
            this.layoutControlItem2 = new LangLayoutControlItem();
            this.layoutControlItem3 = new LangLayoutControlItem();
            this.layoutControlItem5 = new LangLayoutControlItem();
            this.layoutControlItem4 = new LangLayoutControlItem();
            this.layoutControlGroup4 = new PrintableLangLayoutControlGroup();
            this.layoutControlGroup2 = new PrintableLangLayoutControlGroup();
            this.layoutControlItem19 = new jalsaRenGeneralCustomFieldsLayoutItem();
            this.layoutControlItem6 = new LangLayoutControlItem();
            this.lciAddress1POBox = new CompaniesAddressLayoutControlItem();
            this.lciAddress2POBox = new CompaniesAddressLayoutControlItem();
            this.lciAddress3POBox = new CompaniesAddressLayoutControlItem();
            this.layoutControlGroup1 = new PrintableLangLayoutControlGroup();
            this.layoutControlGroup3 = new PrintableLangLayoutControlGroup();
            this.licCompanyName = new LangLayoutControlItem();
            this.layoutControlItem27 = new LangLayoutControlItem();
            this.layoutControlItem25 = new LangLayoutControlItem();
            this.emptySpaceItem3 = new EmptySpaceItem();
            this.layoutControlItem15 = new LangLayoutControlItem();
            this.layoutControlItem16 = new LangLayoutControlItem();
            this.layoutControlItem14 = new LangLayoutControlItem();
            this.layoutControlItem26 = new LangLayoutControlItem();
            this.layoutControlGroup6 = new PrintableLangLayoutControlGroup();
            this.tabbedControlGroup1 = new LangTabbedControlGroup();
            this.layoutControlGroup9 = new PrintableLangLayoutControlGroup();
            this.lciAddress3Street = new CompaniesAddressLayoutControlItem();
            this.lciAddress3City = new CompaniesAddressLayoutControlItem();
            this.lciAddress3Region = new CompaniesAddressLayoutControlItem();
            this.lciAddress3Country = new CompaniesAddressLayoutControlItem();
            this.lciAddress3ZIP = new CompaniesAddressLayoutControlItem();
            this.AddressZipEmptySpaceItem3 = new EmptySpaceItem();
            this.layoutControlGroup7 = new PrintableLangLayoutControlGroup();
            this.lciAddress1Street = new CompaniesAddressLayoutControlItem();
            this.lciAddress1City = new CompaniesAddressLayoutControlItem();
            this.lciAddress1Region = new CompaniesAddressLayoutControlItem();
            this.lciAddress1Country = new CompaniesAddressLayoutControlItem();
            this.lciAddress1ZIP = new CompaniesAddressLayoutControlItem();
            this.AddressZipEmptySpaceItem1 = new EmptySpaceItem();
            this.layoutControlGroup8 = new PrintableLangLayoutControlGroup();
            this.lciAddress2Street = new CompaniesAddressLayoutControlItem();
            this.lciAddress2City = new CompaniesAddressLayoutControlItem();
            this.lciAddress2Region = new CompaniesAddressLayoutControlItem();
            this.lciAddress2Country = new CompaniesAddressLayoutControlItem();
            this.AddressZipEmptySpaceItem2 = new EmptySpaceItem();
            this.lciAddress2ZIP = new CompaniesAddressLayoutControlItem();
            this.layoutControlGroup11 = new PrintableLangLayoutControlGroup();
            this.layoutControlItem1 = new LangLayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.txtMailingListOther.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboInYear.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbxOurRevenue.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxAdditionalDiscount.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFunction.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.jalsaRenNumericBox1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAccountNumber.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtReversal.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtVatNumber.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtIdentificationNumber.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCompanyName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chbCompetitor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chbPurchaser.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chbSupplier.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLineOfBusiness.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEmailOptOut.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.jalsaRenICQBox1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.jalsaRenMSNBox1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEmail.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtWWW.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAddress1Street.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAddress1City.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAddress1State.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAddress1PostalCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAddress1POBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAddress2Street.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAddress2City.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAddress2State.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAddress2PostalCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAddress2POBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAddress3Street.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAddress3City.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAddress3State.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAddress3PostalCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAddress3POBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPicture.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).BeginInit();
            this.layoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lciPicture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciLastActivity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciNextStep)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem24)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem23)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem22)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem28)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem21)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.licIdentificationNumber)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.licVatNumber)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem20)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem32)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem18)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem17)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem19)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciAddress1POBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciAddress2POBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciAddress3POBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.licCompanyName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem27)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem25)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem26)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabbedControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciAddress3Street)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciAddress3City)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciAddress3Region)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciAddress3Country)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciAddress3ZIP)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.AddressZipEmptySpaceItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciAddress1Street)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciAddress1City)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciAddress1Region)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciAddress1Country)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciAddress1ZIP)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.AddressZipEmptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciAddress2Street)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciAddress2City)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciAddress2Region)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciAddress2Country)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.AddressZipEmptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciAddress2ZIP)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            this.SuspendLayout();
            // 
            // deNextStep
            // 
            this.deNextStep.EditValue = null;
            this.deNextStep.StyleController = this.layoutControl;
            this.deNextStep.ControlVisualStyle = jalsaRen.Core.GUI.Enums.ControlVisualStyle.Modern;
            // 
            // deLastActivity
            // 
            this.deLastActivity.EditValue = null;
            this.deLastActivity.Size = new System.Drawing.Size(136, 20);
            this.deLastActivity.StyleController = this.layoutControl;
            this.deLastActivity.ControlVisualStyle = jalsaRen.Core.GUI.Enums.ControlVisualStyle.Modern;
            // 
            // txtMailingListOther
            // 
            this.txtMailingListOther.Location = new System.Drawing.Point(670, 296);
            this.txtMailingListOther.Size = new System.Drawing.Size(314, 20);
            this.txtMailingListOther.StyleController = this.layoutControl;
            // 
            // cboInYear
            // 
            this.cboInYear.Location = new System.Drawing.Point(176, 291);
            this.cboInYear.Size = new System.Drawing.Size(143, 20);
            this.cboInYear.StyleController = this.layoutControl;
            // 
            // nbxOurRevenue
            // 
            this.nbxOurRevenue.Location = new System.Drawing.Point(14, 296);
            this.nbxOurRevenue.Properties.Appearance.Options.UseTextOptions = true;
            this.nbxOurRevenue.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.nbxOurRevenue.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.nbxOurRevenue.Properties.MaskSettings.Set("MaskManagerType", typeof(DevExpress.Data.Mask.NumericMaskManager));
            this.nbxOurRevenue.Properties.MaskSettings.Set("mask", "###,###,###,###,##0.00");
            this.nbxOurRevenue.Size = new System.Drawing.Size(295, 20);
            this.nbxOurRevenue.StyleController = this.layoutControl;
            // 
            // cbxAdditionalDiscount
            // 
            this.cbxAdditionalDiscount.Location = new System.Drawing.Point(14, 390);
            this.cbxAdditionalDiscount.Properties.Appearance.Options.UseTextOptions = true;
            this.cbxAdditionalDiscount.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.cbxAdditionalDiscount.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.cbxAdditionalDiscount.Properties.MaskSettings.Set("MaskManagerType", typeof(DevExpress.Data.Mask.NumericMaskManager));
            this.cbxAdditionalDiscount.Properties.MaskSettings.Set("mask", "###,##0.0# %");
            this.cbxAdditionalDiscount.Size = new System.Drawing.Size(305, 20);
            this.cbxAdditionalDiscount.StyleController = this.layoutControl;
            // 
            // dbcSalePrice
            // 
            this.dbcSalePrice.Location = new System.Drawing.Point(14, 343);
            this.dbcSalePrice.Size = new System.Drawing.Size(305, 20);
            this.dbcSalePrice.StyleController = this.layoutControl;
            // 
            // cboImportance
            // 
            this.cboImportance.Location = new System.Drawing.Point(14, 248);
            this.cboImportance.Size = new System.Drawing.Size(224, 20);
            this.cboImportance.StyleController = this.layoutControl;
            // 
            // txtFunction
            // 
            this.txtFunction.Location = new System.Drawing.Point(14, 243);
            this.txtFunction.Size = new System.Drawing.Size(214, 20);
            this.txtFunction.StyleController = this.layoutControl;
            // 
            // jalsaRenNumericBox1
            // 
            this.jalsaRenNumericBox1.Location = new System.Drawing.Point(14, 243);
            this.jalsaRenNumericBox1.Properties.Appearance.Options.UseTextOptions = true;
            this.jalsaRenNumericBox1.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.jalsaRenNumericBox1.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.jalsaRenNumericBox1.Properties.MaskSettings.Set("MaskManagerType", typeof(DevExpress.Data.Mask.NumericMaskManager));
            this.jalsaRenNumericBox1.Properties.MaskSettings.Set("mask", "d");
            this.jalsaRenNumericBox1.Size = new System.Drawing.Size(214, 20);
            this.jalsaRenNumericBox1.StyleController = this.layoutControl;
            // 
            // txtAccountNumber
            // 
            this.txtAccountNumber.Location = new System.Drawing.Point(14, 243);
            this.txtAccountNumber.Size = new System.Drawing.Size(214, 20);
            this.txtAccountNumber.StyleController = this.layoutControl;
            // 
            // txtReversal
            // 
            this.txtReversal.Location = new System.Drawing.Point(14, 243);
            this.txtReversal.Properties.Appearance.Options.UseTextOptions = true;
            this.txtReversal.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.txtReversal.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.txtReversal.Properties.MaskSettings.Set("MaskManagerType", typeof(DevExpress.Data.Mask.NumericMaskManager));
            this.txtReversal.Properties.MaskSettings.Set("mask", "###,###,###,###,##0.00");
            this.txtReversal.Size = new System.Drawing.Size(214, 20);
            this.txtReversal.StyleController = this.layoutControl;
            // 
            // txtVatNumber
            // 
            this.txtVatNumber.Location = new System.Drawing.Point(14, 243);
            this.txtVatNumber.Size = new System.Drawing.Size(214, 20);
            this.txtVatNumber.StyleController = this.layoutControl;
            // 
            // txtIdentificationNumber
            // 
            this.txtIdentificationNumber.Location = new System.Drawing.Point(14, 243);
            this.txtIdentificationNumber.Size = new System.Drawing.Size(214, 20);
            this.txtIdentificationNumber.StyleController = this.layoutControl;
            // 
            // txtCompanyName
            // 
            this.txtCompanyName.Location = new System.Drawing.Point(14, 58);
            this.txtCompanyName.Size = new System.Drawing.Size(240, 20);
            this.txtCompanyName.StyleController = this.layoutControl;
            // 
            // chbCompetitor
            // 
            this.chbCompetitor.Location = new System.Drawing.Point(166, 248);
            this.chbCompetitor.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.chbCompetitor.Properties.Appearance.Options.UseBackColor = true;
            this.chbCompetitor.Properties.Appearance.Options.UseTextOptions = true;
            this.chbCompetitor.Properties.AppearanceDisabled.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chbCompetitor.Properties.AppearanceDisabled.Options.UseForeColor = true;
            this.chbCompetitor.Properties.AppearanceReadOnly.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chbCompetitor.Properties.AppearanceReadOnly.Options.UseForeColor = true;
            this.chbCompetitor.StyleController = this.layoutControl;
            // 
            // chbPurchaser
            // 
            this.chbPurchaser.Location = new System.Drawing.Point(14, 248);
            this.chbPurchaser.Properties.Appearance.Options.UseTextOptions = true;
            this.chbPurchaser.Properties.AppearanceDisabled.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chbPurchaser.Properties.AppearanceDisabled.Options.UseForeColor = true;
            this.chbPurchaser.Properties.AppearanceReadOnly.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chbPurchaser.Properties.AppearanceReadOnly.Options.UseForeColor = true;
            this.chbPurchaser.StyleController = this.layoutControl;
            // 
            // chbSupplier
            // 
            this.chbSupplier.Location = new System.Drawing.Point(90, 248);
            this.chbSupplier.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.chbSupplier.Properties.Appearance.Options.UseBackColor = true;
            this.chbSupplier.Properties.Appearance.Options.UseTextOptions = true;
            this.chbSupplier.Properties.AppearanceDisabled.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chbSupplier.Properties.AppearanceDisabled.Options.UseForeColor = true;
            this.chbSupplier.Properties.AppearanceReadOnly.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chbSupplier.Properties.AppearanceReadOnly.Options.UseForeColor = true;
            this.chbSupplier.StyleController = this.layoutControl;
            // 
            // txtLineOfBusiness
            // 
            this.txtLineOfBusiness.Location = new System.Drawing.Point(347, 296);
            this.txtLineOfBusiness.Size = new System.Drawing.Size(637, 20);
            this.txtLineOfBusiness.StyleController = this.layoutControl;
            // 
            // cboFirstContact
            // 
            this.cboFirstContact.Location = new System.Drawing.Point(347, 296);
            this.cboFirstContact.Size = new System.Drawing.Size(637, 20);
            this.cboFirstContact.StyleController = this.layoutControl;
            // 
            // chkEmailOptOut
            // 
            this.chkEmailOptOut.Location = new System.Drawing.Point(680, 296);
            this.chkEmailOptOut.Properties.AppearanceDisabled.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkEmailOptOut.Properties.AppearanceDisabled.Options.UseForeColor = true;
            this.chkEmailOptOut.Properties.AppearanceReadOnly.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkEmailOptOut.Properties.AppearanceReadOnly.Options.UseForeColor = true;
            this.chkEmailOptOut.StyleController = this.layoutControl;
            // 
            // txtMobile
            // 
            this.txtMobile.Location = new System.Drawing.Point(690, 58);
            this.txtMobile.Size = new System.Drawing.Size(294, 20);
            this.txtMobile.ControlVisualStyle = jalsaRen.Core.GUI.Enums.ControlVisualStyle.Modern;
            // 
            // jalsaRenICQBox1
            // 
            this.jalsaRenICQBox1.Location = new System.Drawing.Point(602, 246);
            this.jalsaRenICQBox1.Size = new System.Drawing.Size(382, 20);
            this.jalsaRenICQBox1.StyleController = this.layoutControl;
            // 
            // jalsaRenMSNBox1
            // 
            this.jalsaRenMSNBox1.Location = new System.Drawing.Point(602, 293);
            this.jalsaRenMSNBox1.Size = new System.Drawing.Size(382, 20);
            this.jalsaRenMSNBox1.StyleController = this.layoutControl;
            // 
            // jalsaRenSkypeBox1
            // 
            this.jalsaRenSkypeBox1.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.jalsaRenSkypeBox1.Appearance.Options.UseBackColor = true;
            this.jalsaRenSkypeBox1.Location = new System.Drawing.Point(602, 340);
            this.jalsaRenSkypeBox1.Size = new System.Drawing.Size(382, 20);
            // 
            // txtEmail
            // 
            this.txtEmail.Location = new System.Drawing.Point(14, 154);
            this.txtEmail.Size = new System.Drawing.Size(240, 20);
            this.txtEmail.StyleController = this.layoutControl;
            // 
            // txtWWW
            // 
            this.txtWWW.Location = new System.Drawing.Point(14, 201);
            this.txtWWW.Size = new System.Drawing.Size(240, 20);
            this.txtWWW.StyleController = this.layoutControl;
            // 
            // txtBusinessTelephoneNumber
            // 
            this.txtBusinessTelephoneNumber.Location = new System.Drawing.Point(14, 105);
            this.txtBusinessTelephoneNumber.Size = new System.Drawing.Size(240, 22);
            this.txtBusinessTelephoneNumber.ControlVisualStyle = jalsaRen.Core.GUI.Enums.ControlVisualStyle.Modern;
            // 
            // txtFaxTelephoneNumber
            // 
            this.txtFaxTelephoneNumber.Location = new System.Drawing.Point(690, 105);
            this.txtFaxTelephoneNumber.Size = new System.Drawing.Size(294, 20);
            // 
            // txtAddress1Street
            // 
            this.txtAddress1Street.Location = new System.Drawing.Point(294, 93);
            this.txtAddress1Street.MaximumSize = new System.Drawing.Size(0, 53);
            this.txtAddress1Street.MinimumSize = new System.Drawing.Size(60, 53);
            this.txtAddress1Street.Size = new System.Drawing.Size(212, 53);
            this.txtAddress1Street.StyleController = this.layoutControl;
            // 
            // txtAddress1City
            // 
            this.txtAddress1City.Location = new System.Drawing.Point(294, 173);
            this.txtAddress1City.Size = new System.Drawing.Size(212, 20);
            this.txtAddress1City.StyleController = this.layoutControl;
            // 
            // txtAddress1State
            // 
            this.txtAddress1State.Location = new System.Drawing.Point(391, 220);
            this.txtAddress1State.Size = new System.Drawing.Size(115, 20);
            this.txtAddress1State.StyleController = this.layoutControl;
            // 
            // txtAddress1PostalCode
            // 
            this.txtAddress1PostalCode.Location = new System.Drawing.Point(294, 220);
            this.txtAddress1PostalCode.Size = new System.Drawing.Size(85, 20);
            this.txtAddress1PostalCode.StyleController = this.layoutControl;
            // 
            // cboAddress1Country
            // 
            this.cboAddress1Country.Location = new System.Drawing.Point(294, 267);
            this.cboAddress1Country.Size = new System.Drawing.Size(212, 20);
            this.cboAddress1Country.StyleController = this.layoutControl;
            // 
            // txtAddress1POBox
            // 
            this.txtAddress1POBox.Location = new System.Drawing.Point(294, 314);
            this.txtAddress1POBox.Size = new System.Drawing.Size(212, 20);
            this.txtAddress1POBox.StyleController = this.layoutControl;
            // 
            // cboType
            // 
            this.cboType.StyleController = this.layoutControl;
            // 
            // txtAddress2Street
            // 
            this.txtAddress2Street.Location = new System.Drawing.Point(294, 93);
            this.txtAddress2Street.MaximumSize = new System.Drawing.Size(0, 53);
            this.txtAddress2Street.MinimumSize = new System.Drawing.Size(60, 53);
            this.txtAddress2Street.Size = new System.Drawing.Size(212, 53);
            this.txtAddress2Street.StyleController = this.layoutControl;
            // 
            // txtAddress2City
            // 
            this.txtAddress2City.Location = new System.Drawing.Point(294, 173);
            this.txtAddress2City.Size = new System.Drawing.Size(212, 20);
            this.txtAddress2City.StyleController = this.layoutControl;
            // 
            // txtAddress2State
            // 
            this.txtAddress2State.Location = new System.Drawing.Point(391, 220);
            this.txtAddress2State.Size = new System.Drawing.Size(115, 20);
            this.txtAddress2State.StyleController = this.layoutControl;
            // 
            // txtAddress2PostalCode
            // 
            this.txtAddress2PostalCode.Location = new System.Drawing.Point(294, 220);
            this.txtAddress2PostalCode.Size = new System.Drawing.Size(85, 20);
            this.txtAddress2PostalCode.StyleController = this.layoutControl;
            // 
            // cboAddress2Country
            // 
            this.cboAddress2Country.Location = new System.Drawing.Point(294, 267);
            this.cboAddress2Country.Size = new System.Drawing.Size(212, 20);
            this.cboAddress2Country.StyleController = this.layoutControl;
            // 
            // txtAddress2POBox
            // 
            this.txtAddress2POBox.Location = new System.Drawing.Point(294, 314);
            this.txtAddress2POBox.Size = new System.Drawing.Size(212, 20);
            this.txtAddress2POBox.StyleController = this.layoutControl;
            // 
            // txtAddress3Street
            // 
            this.txtAddress3Street.Location = new System.Drawing.Point(294, 93);
            this.txtAddress3Street.MaximumSize = new System.Drawing.Size(0, 53);
            this.txtAddress3Street.MinimumSize = new System.Drawing.Size(60, 53);
            this.txtAddress3Street.Size = new System.Drawing.Size(212, 53);
            this.txtAddress3Street.StyleController = this.layoutControl;
            // 
            // txtAddress3City
            // 
            this.txtAddress3City.Location = new System.Drawing.Point(294, 173);
            this.txtAddress3City.Size = new System.Drawing.Size(212, 20);
            this.txtAddress3City.StyleController = this.layoutControl;
            // 
            // txtAddress3State
            // 
            this.txtAddress3State.Location = new System.Drawing.Point(391, 220);
            this.txtAddress3State.Size = new System.Drawing.Size(115, 20);
            this.txtAddress3State.StyleController = this.layoutControl;
            // 
            // txtAddress3PostalCode
            // 
            this.txtAddress3PostalCode.Location = new System.Drawing.Point(294, 220);
            this.txtAddress3PostalCode.Size = new System.Drawing.Size(85, 20);
            this.txtAddress3PostalCode.StyleController = this.layoutControl;
            // 
            // cboAddress3Country
            // 
            this.cboAddress3Country.Location = new System.Drawing.Point(294, 267);
            this.cboAddress3Country.Size = new System.Drawing.Size(212, 20);
            this.cboAddress3Country.StyleController = this.layoutControl;
            // 
            // txtAddress3POBox
            // 
            this.txtAddress3POBox.Location = new System.Drawing.Point(294, 314);
            this.txtAddress3POBox.Size = new System.Drawing.Size(212, 20);
            this.txtAddress3POBox.StyleController = this.layoutControl;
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
            this.txtNote.Location = new System.Drawing.Point(546, 35);
            this.txtNote.Name = "txtNote";
            this.txtNote.Size = new System.Drawing.Size(238, 323);
            this.txtNote.TabIndex = 35;
            // 
            // layoutControl
            // 
            this.layoutControl.AllowCustomization = false;
            this.layoutControl.Controls.Add(this.deNextStep);
            this.layoutControl.Controls.Add(this.deLastActivity);
            this.layoutControl.Controls.Add(this.txtMailingListOther);
            this.layoutControl.Controls.Add(this.cboInYear);
            this.layoutControl.Controls.Add(this.nbxOurRevenue);
            this.layoutControl.Controls.Add(this.cbxAdditionalDiscount);
            this.layoutControl.Controls.Add(this.dbcSalePrice);
            this.layoutControl.Controls.Add(this.cboImportance);
            this.layoutControl.Controls.Add(this.txtFunction);
            this.layoutControl.Controls.Add(this.jalsaRenNumericBox1);
            this.layoutControl.Controls.Add(this.txtAccountNumber);
            this.layoutControl.Controls.Add(this.txtReversal);
            this.layoutControl.Controls.Add(this.txtVatNumber);
            this.layoutControl.Controls.Add(this.txtIdentificationNumber);
            this.layoutControl.Controls.Add(this.txtCompanyName);
            this.layoutControl.Controls.Add(this.chbCompetitor);
            this.layoutControl.Controls.Add(this.chbPurchaser);
            this.layoutControl.Controls.Add(this.chbSupplier);
            this.layoutControl.Controls.Add(this.txtLineOfBusiness);
            this.layoutControl.Controls.Add(this.cboFirstContact);
            this.layoutControl.Controls.Add(this.chkEmailOptOut);
            this.layoutControl.Controls.Add(this.txtMobile);
            this.layoutControl.Controls.Add(this.jalsaRenICQBox1);
            this.layoutControl.Controls.Add(this.jalsaRenMSNBox1);
            this.layoutControl.Controls.Add(this.jalsaRenSkypeBox1);
            this.layoutControl.Controls.Add(this.txtEmail);
            this.layoutControl.Controls.Add(this.txtWWW);
            this.layoutControl.Controls.Add(this.txtBusinessTelephoneNumber);
            this.layoutControl.Controls.Add(this.txtFaxTelephoneNumber);
            this.layoutControl.Controls.Add(this.txtNote);
            this.layoutControl.Controls.Add(this.txtAddress1Street);
            this.layoutControl.Controls.Add(this.txtAddress1City);
            this.layoutControl.Controls.Add(this.txtAddress1State);
            this.layoutControl.Controls.Add(this.txtAddress1PostalCode);
            this.layoutControl.Controls.Add(this.cboAddress1Country);
            this.layoutControl.Controls.Add(this.txtAddress1POBox);
            this.layoutControl.Controls.Add(this.cboType);
            this.layoutControl.Controls.Add(this.txtAddress2Street);
            this.layoutControl.Controls.Add(this.txtAddress2City);
            this.layoutControl.Controls.Add(this.txtAddress2State);
            this.layoutControl.Controls.Add(this.txtAddress2PostalCode);
            this.layoutControl.Controls.Add(this.cboAddress2Country);
            this.layoutControl.Controls.Add(this.txtAddress2POBox);
            this.layoutControl.Controls.Add(this.txtAddress3Street);
            this.layoutControl.Controls.Add(this.txtAddress3City);
            this.layoutControl.Controls.Add(this.txtAddress3State);
            this.layoutControl.Controls.Add(this.txtAddress3PostalCode);
            this.layoutControl.Controls.Add(this.cboAddress3Country);
            this.layoutControl.Controls.Add(this.txtAddress3POBox);
            this.layoutControl.Controls.Add(this.picPicture);
            this.layoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl.HiddenItems.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciPicture,
            this.lciLastActivity,
            this.lciNextStep,
            this.lciType,
            this.layoutControlItem24,
            this.layoutControlItem23,
            this.layoutControlItem22,
            this.layoutControlItem28,
            this.layoutControlItem21,
            this.layoutControlGroup5,
            this.layoutControlItem7,
            this.layoutControlItem9,
            this.licIdentificationNumber,
            this.licVatNumber,
            this.layoutControlItem10,
            this.layoutControlItem8,
            this.layoutControlItem20,
            this.layoutControlItem32,
            this.layoutControlItem18,
            this.layoutControlItem17,
            this.layoutControlItem2,
            this.layoutControlItem3,
            this.layoutControlItem5,
            this.layoutControlItem4,
            this.layoutControlGroup4,
            this.layoutControlGroup2,
            this.layoutControlItem19,
            this.layoutControlItem6,
            this.lciAddress1POBox,
            this.lciAddress2POBox,
            this.lciAddress3POBox});
            this.layoutControl.Location = new System.Drawing.Point(0, 0);
            this.layoutControl.Name = "layoutControl";
            this.layoutControl.OptionsItemText.TextAlignMode = DevExpress.XtraLayout.TextAlignMode.AlignInGroups;
            this.layoutControl.OptionsSerialization.RestoreLayoutItemCustomizationFormText = false;
            this.layoutControl.OptionsSerialization.RestoreLayoutItemText = false;
            this.layoutControl.OptionsView.UseParentAutoScaleFactor = true;
            this.layoutControl.Root = this.layoutControlGroup1;
            this.layoutControl.Size = new System.Drawing.Size(798, 372);
            this.layoutControl.TabIndex = 1;
            this.layoutControl.Controls.SetChildIndex(this.picPicture, 0);
            this.layoutControl.Controls.SetChildIndex(this.txtAddress3POBox, 0);
            this.layoutControl.Controls.SetChildIndex(this.cboAddress3Country, 0);
            this.layoutControl.Controls.SetChildIndex(this.txtAddress3PostalCode, 0);
            this.layoutControl.Controls.SetChildIndex(this.txtAddress3State, 0);
            this.layoutControl.Controls.SetChildIndex(this.txtAddress3City, 0);
            this.layoutControl.Controls.SetChildIndex(this.txtAddress3Street, 0);
            this.layoutControl.Controls.SetChildIndex(this.txtAddress2POBox, 0);
            this.layoutControl.Controls.SetChildIndex(this.cboAddress2Country, 0);
            this.layoutControl.Controls.SetChildIndex(this.txtAddress2PostalCode, 0);
            this.layoutControl.Controls.SetChildIndex(this.txtAddress2State, 0);
            this.layoutControl.Controls.SetChildIndex(this.txtAddress2City, 0);
            this.layoutControl.Controls.SetChildIndex(this.txtAddress2Street, 0);
            this.layoutControl.Controls.SetChildIndex(this.cboType, 0);
            this.layoutControl.Controls.SetChildIndex(this.txtAddress1POBox, 0);
            this.layoutControl.Controls.SetChildIndex(this.cboAddress1Country, 0);
            this.layoutControl.Controls.SetChildIndex(this.txtAddress1PostalCode, 0);
            this.layoutControl.Controls.SetChildIndex(this.txtAddress1State, 0);
            this.layoutControl.Controls.SetChildIndex(this.txtAddress1City, 0);
            this.layoutControl.Controls.SetChildIndex(this.txtAddress1Street, 0);
            this.layoutControl.Controls.SetChildIndex(this.txtNote, 0);
            this.layoutControl.Controls.SetChildIndex(this.txtFaxTelephoneNumber, 0);
            this.layoutControl.Controls.SetChildIndex(this.txtBusinessTelephoneNumber, 0);
            this.layoutControl.Controls.SetChildIndex(this.txtWWW, 0);
            this.layoutControl.Controls.SetChildIndex(this.txtEmail, 0);
            this.layoutControl.Controls.SetChildIndex(this.jalsaRenSkypeBox1, 0);
            this.layoutControl.Controls.SetChildIndex(this.jalsaRenMSNBox1, 0);
            this.layoutControl.Controls.SetChildIndex(this.jalsaRenICQBox1, 0);
            this.layoutControl.Controls.SetChildIndex(this.txtMobile, 0);
            this.layoutControl.Controls.SetChildIndex(this.chkEmailOptOut, 0);
            this.layoutControl.Controls.SetChildIndex(this.cboFirstContact, 0);
            this.layoutControl.Controls.SetChildIndex(this.txtLineOfBusiness, 0);
            this.layoutControl.Controls.SetChildIndex(this.chbSupplier, 0);
            this.layoutControl.Controls.SetChildIndex(this.chbPurchaser, 0);
            this.layoutControl.Controls.SetChildIndex(this.chbCompetitor, 0);
            this.layoutControl.Controls.SetChildIndex(this.txtCompanyName, 0);
            this.layoutControl.Controls.SetChildIndex(this.txtIdentificationNumber, 0);
            this.layoutControl.Controls.SetChildIndex(this.txtVatNumber, 0);
            this.layoutControl.Controls.SetChildIndex(this.txtReversal, 0);
            this.layoutControl.Controls.SetChildIndex(this.txtAccountNumber, 0);
            this.layoutControl.Controls.SetChildIndex(this.jalsaRenNumericBox1, 0);
            this.layoutControl.Controls.SetChildIndex(this.txtFunction, 0);
            this.layoutControl.Controls.SetChildIndex(this.cboImportance, 0);
            this.layoutControl.Controls.SetChildIndex(this.dbcSalePrice, 0);
            this.layoutControl.Controls.SetChildIndex(this.cbxAdditionalDiscount, 0);
            this.layoutControl.Controls.SetChildIndex(this.nbxOurRevenue, 0);
            this.layoutControl.Controls.SetChildIndex(this.cboInYear, 0);
            this.layoutControl.Controls.SetChildIndex(this.txtMailingListOther, 0);
            this.layoutControl.Controls.SetChildIndex(this.deLastActivity, 0);
            this.layoutControl.Controls.SetChildIndex(this.deNextStep, 0);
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
            this.lciLastActivity.Location = new System.Drawing.Point(0, 192);
            this.lciLastActivity.Name = "lciLastActivity";
            this.lciLastActivity.Size = new System.Drawing.Size(181, 24);
            this.lciLastActivity.Text = "LastActivity";
            this.lciLastActivity.TextLocation = DevExpress.Utils.Locations.Left;
            this.lciLastActivity.Translate = "LastActivity";
            this.lciLastActivity.TextSize = new System.Drawing.Size(50, 20);
            // 
            // lciNextStep
            // 
            this.lciNextStep.Control = this.deNextStep;
            this.lciNextStep.Location = new System.Drawing.Point(0, 192);
            this.lciNextStep.Name = "lciNextStep";
            this.lciNextStep.Size = new System.Drawing.Size(357, 24);
            this.lciNextStep.Text = "NextStep";
            this.lciNextStep.TextLocation = DevExpress.Utils.Locations.Left;
            this.lciNextStep.Translate = "NextStep";
            this.lciNextStep.TextSize = new System.Drawing.Size(50, 20);
            // 
            // lciType
            // 
            this.lciType.Control = this.cboType;
            this.lciType.Location = new System.Drawing.Point(0, 192);
            this.lciType.Name = "lciType";
            this.lciType.Size = new System.Drawing.Size(180, 24);
            this.lciType.Text = "Type";
            this.lciType.TextLocation = DevExpress.Utils.Locations.Left;
            this.lciType.TextSize = new System.Drawing.Size(74, 13);
            this.lciType.Translate = "Type";
            // 
            // layoutControlItem24
            // 
            this.layoutControlItem24.Control = this.jalsaRenSkypeBox1;
            this.layoutControlItem24.Location = new System.Drawing.Point(0, 282);
            this.layoutControlItem24.Name = "jalsaRenSkypeBoxitem";
            this.layoutControlItem24.Size = new System.Drawing.Size(386, 141);
            this.layoutControlItem24.Text = "Skype";
            this.layoutControlItem24.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem24.Translate = "Skype";
            this.layoutControlItem24.TextSize = new System.Drawing.Size(50, 13);
            // 
            // layoutControlItem23
            // 
            this.layoutControlItem23.Control = this.jalsaRenMSNBox1;
            this.layoutControlItem23.Location = new System.Drawing.Point(0, 235);
            this.layoutControlItem23.Name = "jalsaRenMSNBoxitem";
            this.layoutControlItem23.Size = new System.Drawing.Size(386, 188);
            this.layoutControlItem23.Text = "MSN";
            this.layoutControlItem23.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem23.Translate = "MSN";
            this.layoutControlItem23.TextSize = new System.Drawing.Size(50, 13);
            // 
            // layoutControlItem22
            // 
            this.layoutControlItem22.Control = this.jalsaRenICQBox1;
            this.layoutControlItem22.Location = new System.Drawing.Point(0, 188);
            this.layoutControlItem22.Name = "jalsaRenICQBoxitem";
            this.layoutControlItem22.Size = new System.Drawing.Size(386, 235);
            this.layoutControlItem22.Text = "ICQ";
            this.layoutControlItem22.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem22.Translate = "ICQ";
            this.layoutControlItem22.TextSize = new System.Drawing.Size(50, 13);
            // 
            // layoutControlItem28
            // 
            this.layoutControlItem28.Control = this.txtFaxTelephoneNumber;
            this.layoutControlItem28.Location = new System.Drawing.Point(0, 47);
            this.layoutControlItem28.Name = "item1";
            this.layoutControlItem28.Size = new System.Drawing.Size(298, 470);
            this.layoutControlItem28.Text = "Fax";
            this.layoutControlItem28.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem28.Translate = "Fax";
            this.layoutControlItem28.TextSize = new System.Drawing.Size(50, 13);
            // 
            // layoutControlItem21
            // 
            this.layoutControlItem21.Control = this.txtMobile;
            this.layoutControlItem21.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem21.Name = "jalsaRenPhoneBoxitem";
            this.layoutControlItem21.Size = new System.Drawing.Size(298, 517);
            this.layoutControlItem21.Text = "Mobile";
            this.layoutControlItem21.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem21.Translate = "Mobile";
            this.layoutControlItem21.TextSize = new System.Drawing.Size(50, 13);
            // 
            // layoutControlGroup5
            // 
            this.layoutControlGroup5.Location = new System.Drawing.Point(676, 0);
            this.layoutControlGroup5.Name = "grpContactInformationitem";
            this.layoutControlGroup5.Size = new System.Drawing.Size(322, 562);
            this.layoutControlGroup5.Text = "ContactInformation";
            this.layoutControlGroup5.Translate = "ContactInformation";
            // 
            // layoutControlItem7
            // 
            this.layoutControlItem7.Control = this.txtFunction;
            this.layoutControlItem7.Location = new System.Drawing.Point(0, 282);
            this.layoutControlItem7.Name = "txtFunctionitem";
            this.layoutControlItem7.Size = new System.Drawing.Size(218, 47);
            this.layoutControlItem7.Text = "Department";
            this.layoutControlItem7.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem7.Translate = "Department";
            this.layoutControlItem7.TextSize = new System.Drawing.Size(100, 13);
            // 
            // layoutControlItem9
            // 
            this.layoutControlItem9.Control = this.txtAccountNumber;
            this.layoutControlItem9.Location = new System.Drawing.Point(0, 282);
            this.layoutControlItem9.Name = "txtAccountNumberitem";
            this.layoutControlItem9.Size = new System.Drawing.Size(218, 47);
            this.layoutControlItem9.Text = "AccountNumber";
            this.layoutControlItem9.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem9.Translate = "AccountNumber";
            this.layoutControlItem9.TextSize = new System.Drawing.Size(100, 13);
            // 
            // licIdentificationNumber
            // 
            this.licIdentificationNumber.Control = this.txtIdentificationNumber;
            this.licIdentificationNumber.Location = new System.Drawing.Point(0, 282);
            this.licIdentificationNumber.Name = "txtIdentificationNumberitem";
            this.licIdentificationNumber.Size = new System.Drawing.Size(218, 47);
            this.licIdentificationNumber.Text = "IdentificationNumber";
            this.licIdentificationNumber.TextLocation = DevExpress.Utils.Locations.Left;
            this.licIdentificationNumber.Translate = "IdentificationNumber";
            this.licIdentificationNumber.TextSize = new System.Drawing.Size(100, 13);
            // 
            // licVatNumber
            // 
            this.licVatNumber.Control = this.txtVatNumber;
            this.licVatNumber.Location = new System.Drawing.Point(0, 282);
            this.licVatNumber.Name = "txtVatNumberitem";
            this.licVatNumber.Size = new System.Drawing.Size(218, 47);
            this.licVatNumber.Text = "VatNumber";
            this.licVatNumber.TextLocation = DevExpress.Utils.Locations.Left;
            this.licVatNumber.Translate = "VatNumber";
            this.licVatNumber.TextSize = new System.Drawing.Size(100, 13);
            // 
            // layoutControlItem10
            // 
            this.layoutControlItem10.Control = this.txtReversal;
            this.layoutControlItem10.Location = new System.Drawing.Point(0, 282);
            this.layoutControlItem10.Name = "txtReversalitem";
            this.layoutControlItem10.Size = new System.Drawing.Size(218, 47);
            this.layoutControlItem10.Text = "Reversal";
            this.layoutControlItem10.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem10.Translate = "Reversal";
            this.layoutControlItem10.TextSize = new System.Drawing.Size(100, 13);
            // 
            // layoutControlItem8
            // 
            this.layoutControlItem8.Control = this.jalsaRenNumericBox1;
            this.layoutControlItem8.Location = new System.Drawing.Point(0, 282);
            this.layoutControlItem8.Name = "jalsaRenNumericBox1item";
            this.layoutControlItem8.Size = new System.Drawing.Size(218, 67);
            this.layoutControlItem8.Text = "NumberOfEmployees";
            this.layoutControlItem8.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem8.Translate = "NumberOfEmployees";
            this.layoutControlItem8.TextSize = new System.Drawing.Size(100, 13);
            // 
            // layoutControlItem20
            // 
            this.layoutControlItem20.Control = this.chkEmailOptOut;
            this.layoutControlItem20.Location = new System.Drawing.Point(333, 0);
            this.layoutControlItem20.Name = "chkMailingListEmailitem";
            this.layoutControlItem20.Size = new System.Drawing.Size(106, 47);
            this.layoutControlItem20.Text = "EmailOptOut";
            this.layoutControlItem20.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem20.Translate = "EmailOptOut";
            this.layoutControlItem20.TextSize = new System.Drawing.Size(102, 13);
            // 
            // layoutControlItem32
            // 
            this.layoutControlItem32.Control = this.txtMailingListOther;
            this.layoutControlItem32.Location = new System.Drawing.Point(323, 0);
            this.layoutControlItem32.Name = "layoutControlItem32";
            this.layoutControlItem32.Size = new System.Drawing.Size(318, 141);
            this.layoutControlItem32.Text = "MailingListOtherValue";
            this.layoutControlItem32.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem32.Translate = "MailingListOtherValue";
            this.layoutControlItem32.TextSize = new System.Drawing.Size(102, 13);
            // 
            // layoutControlItem18
            // 
            this.layoutControlItem18.Control = this.cboFirstContact;
            this.layoutControlItem18.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem18.Name = "cboFirstContactitem";
            this.layoutControlItem18.Size = new System.Drawing.Size(641, 47);
            this.layoutControlItem18.Text = "FirstContact";
            this.layoutControlItem18.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem18.Translate = "FirstContact";
            this.layoutControlItem18.TextSize = new System.Drawing.Size(102, 13);
            // 
            // layoutControlItem17
            // 
            this.layoutControlItem17.Control = this.txtLineOfBusiness;
            this.layoutControlItem17.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem17.Name = "txtLineOfBusinessitem";
            this.layoutControlItem17.Size = new System.Drawing.Size(641, 141);
            this.layoutControlItem17.Text = "LineOfBusiness";
            this.layoutControlItem17.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem17.Translate = "LineOfBusiness";
            this.layoutControlItem17.TextSize = new System.Drawing.Size(102, 13);
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.cboInYear;
            this.layoutControlItem2.Location = new System.Drawing.Point(162, 0);
            this.layoutControlItem2.Name = "cboInYearitem";
            this.layoutControlItem2.Size = new System.Drawing.Size(147, 47);
            this.layoutControlItem2.Text = "InYear";
            this.layoutControlItem2.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            this.layoutControlItem2.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem2.Translate = "InYear";
            this.layoutControlItem2.TextSize = new System.Drawing.Size(88, 13);
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.nbxOurRevenue;
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem3.Name = "nbxOurRevenueitem";
            this.layoutControlItem3.Size = new System.Drawing.Size(299, 47);
            this.layoutControlItem3.Text = "OurRevenue";
            this.layoutControlItem3.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem3.Translate = "OurRevenue";
            this.layoutControlItem3.TextSize = new System.Drawing.Size(88, 13);
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.dbcSalePrice;
            this.layoutControlItem5.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem5.Name = "jalsaRenDbComboBoxitem";
            this.layoutControlItem5.Size = new System.Drawing.Size(309, 47);
            this.layoutControlItem5.Text = "SalePrice";
            this.layoutControlItem5.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem5.Translate = "SalePrice";
            this.layoutControlItem5.TextSize = new System.Drawing.Size(88, 13);
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.cbxAdditionalDiscount;
            this.layoutControlItem4.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem4.Name = "cbxAdditionalDiscountitem";
            this.layoutControlItem4.Size = new System.Drawing.Size(309, 47);
            this.layoutControlItem4.Text = "AdditionalDiscount";
            this.layoutControlItem4.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem4.Translate = "AdditionalDiscount";
            this.layoutControlItem4.TextSize = new System.Drawing.Size(88, 13);
            // 
            // layoutControlGroup4
            // 
            this.layoutControlGroup4.Location = new System.Drawing.Point(333, 394);
            this.layoutControlGroup4.Name = "grpMarketingInfoitem";
            this.layoutControlGroup4.Size = new System.Drawing.Size(665, 45);
            this.layoutControlGroup4.Text = "MarketingInformation";
            this.layoutControlGroup4.Translate = "MarketingInformation";
            // 
            // layoutControlGroup2
            // 
            this.layoutControlGroup2.Location = new System.Drawing.Point(0, 394);
            this.layoutControlGroup2.Name = "grbFinanceitem";
            this.layoutControlGroup2.Size = new System.Drawing.Size(998, 45);
            this.layoutControlGroup2.Text = "Finance";
            this.layoutControlGroup2.Translate = "Finance";
            // 
            // layoutControlItem19
            // 
            this.layoutControlItem19.Location = new System.Drawing.Point(451, 394);
            this.layoutControlItem19.Name = "layoutControlItem19";
            this.layoutControlItem19.Size = new System.Drawing.Size(564, 54);
            // 
            // layoutControlItem6
            // 
            this.layoutControlItem6.Control = this.cboImportance;
            this.layoutControlItem6.Location = new System.Drawing.Point(0, 190);
            this.layoutControlItem6.Name = "cboImportanceitem";
            this.layoutControlItem6.Size = new System.Drawing.Size(228, 47);
            this.layoutControlItem6.Text = "Importance";
            this.layoutControlItem6.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem6.Translate = "Importance";
            this.layoutControlItem6.TextSize = new System.Drawing.Size(72, 13);
            // 
            // lciAddress1POBox
            // 
            this.lciAddress1POBox.Control = this.txtAddress1POBox;
            this.lciAddress1POBox.CustomizationTextSuffixTranslate = "Address1Name";
            this.lciAddress1POBox.Location = new System.Drawing.Point(0, 221);
            this.lciAddress1POBox.Name = "lciAddress1POBox";
            this.lciAddress1POBox.Size = new System.Drawing.Size(216, 59);
            this.lciAddress1POBox.Text = "POBox";
            this.lciAddress1POBox.TextLocation = DevExpress.Utils.Locations.Left;
            this.lciAddress1POBox.Translate = "POBox";
            this.lciAddress1POBox.TextSize = new System.Drawing.Size(39, 13);
            // 
            // lciAddress2POBox
            // 
            this.lciAddress2POBox.Control = this.txtAddress2POBox;
            this.lciAddress2POBox.CustomizationTextSuffixTranslate = "Address2Name";
            this.lciAddress2POBox.Location = new System.Drawing.Point(0, 221);
            this.lciAddress2POBox.Name = "lciAddress2POBox";
            this.lciAddress2POBox.Size = new System.Drawing.Size(216, 59);
            this.lciAddress2POBox.Text = "POBox";
            this.lciAddress2POBox.TextLocation = DevExpress.Utils.Locations.Left;
            this.lciAddress2POBox.Translate = "POBox";
            this.lciAddress2POBox.TextSize = new System.Drawing.Size(39, 13);
            // 
            // lciAddress3POBox
            // 
            this.lciAddress3POBox.Control = this.txtAddress3POBox;
            this.lciAddress3POBox.CustomizationTextSuffixTranslate = "Address3Name";
            this.lciAddress3POBox.Location = new System.Drawing.Point(0, 221);
            this.lciAddress3POBox.Name = "lciAddress3POBox";
            this.lciAddress3POBox.Size = new System.Drawing.Size(216, 59);
            this.lciAddress3POBox.Text = "POBox";
            this.lciAddress3POBox.TextLocation = DevExpress.Utils.Locations.Left;
            this.lciAddress3POBox.Translate = "POBox";
            this.lciAddress3POBox.TextSize = new System.Drawing.Size(39, 13);
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlGroup3,
            this.layoutControlGroup6,
            this.layoutControlGroup11});
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.OptionsItemText.TextToControlDistance = 10;
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(798, 372);
            this.layoutControlGroup1.Text = "Root";
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlGroup3
            // 
            this.layoutControlGroup3.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.licCompanyName,
            this.layoutControlItem27,
            this.layoutControlItem25,
            this.emptySpaceItem3,
            this.layoutControlItem15,
            this.layoutControlItem16,
            this.layoutControlItem14,
            this.layoutControlItem26});
            this.layoutControlGroup3.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup3.Name = "grpCompanyitem";
            this.layoutControlGroup3.Size = new System.Drawing.Size(268, 372);
            this.layoutControlGroup3.Text = "BasicInfo";
            this.layoutControlGroup3.Translate = "BasicInfo";
            // 
            // licCompanyName
            // 
            this.licCompanyName.Control = this.txtCompanyName;
            this.licCompanyName.Location = new System.Drawing.Point(0, 0);
            this.licCompanyName.Name = "txtCompanyNameitem";
            this.licCompanyName.Size = new System.Drawing.Size(244, 47);
            this.licCompanyName.Text = "CompanyName";
            this.licCompanyName.TextLocation = DevExpress.Utils.Locations.Left;
            this.licCompanyName.Translate = "CompanyName";
            this.licCompanyName.TextSize = new System.Drawing.Size(72, 13);
            // 
            // layoutControlItem27
            // 
            this.layoutControlItem27.Control = this.txtBusinessTelephoneNumber;
            this.layoutControlItem27.Location = new System.Drawing.Point(0, 47);
            this.layoutControlItem27.Name = "item0";
            this.layoutControlItem27.Size = new System.Drawing.Size(244, 49);
            this.layoutControlItem27.Text = "Telephone";
            this.layoutControlItem27.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem27.Translate = "Telephone";
            this.layoutControlItem27.TextSize = new System.Drawing.Size(72, 13);
            // 
            // layoutControlItem25
            // 
            this.layoutControlItem25.Control = this.txtEmail;
            this.layoutControlItem25.Location = new System.Drawing.Point(0, 96);
            this.layoutControlItem25.Name = "txtEmailitem";
            this.layoutControlItem25.Size = new System.Drawing.Size(244, 47);
            this.layoutControlItem25.Text = "Email";
            this.layoutControlItem25.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem25.Translate = "Email";
            this.layoutControlItem25.TextSize = new System.Drawing.Size(72, 13);
            // 
            // emptySpaceItem3
            // 
            this.emptySpaceItem3.AllowHotTrack = false;
            this.emptySpaceItem3.Location = new System.Drawing.Point(228, 190);
            this.emptySpaceItem3.Name = "emptySpaceItem3";
            this.emptySpaceItem3.Size = new System.Drawing.Size(16, 137);
            this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem15
            // 
            this.layoutControlItem15.Control = this.chbPurchaser;
            this.layoutControlItem15.Location = new System.Drawing.Point(0, 190);
            this.layoutControlItem15.Name = "chbPurchaseritem";
            this.layoutControlItem15.Size = new System.Drawing.Size(76, 137);
            this.layoutControlItem15.Text = "Purchaser";
            this.layoutControlItem15.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem15.Translate = "Purchaser";
            this.layoutControlItem15.TextSize = new System.Drawing.Size(72, 13);
            // 
            // layoutControlItem16
            // 
            this.layoutControlItem16.Control = this.chbSupplier;
            this.layoutControlItem16.Location = new System.Drawing.Point(76, 190);
            this.layoutControlItem16.Name = "chbSupplieritem";
            this.layoutControlItem16.Size = new System.Drawing.Size(76, 137);
            this.layoutControlItem16.Text = "Supplier";
            this.layoutControlItem16.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem16.Translate = "Supplier";
            this.layoutControlItem16.TextSize = new System.Drawing.Size(72, 13);
            // 
            // layoutControlItem14
            // 
            this.layoutControlItem14.Control = this.chbCompetitor;
            this.layoutControlItem14.Location = new System.Drawing.Point(152, 190);
            this.layoutControlItem14.Name = "chbCompetitoritem";
            this.layoutControlItem14.Size = new System.Drawing.Size(76, 137);
            this.layoutControlItem14.Text = "Competitor";
            this.layoutControlItem14.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem14.Translate = "Competitor";
            this.layoutControlItem14.TextSize = new System.Drawing.Size(72, 13);
            // 
            // layoutControlItem26
            // 
            this.layoutControlItem26.Control = this.txtWWW;
            this.layoutControlItem26.Location = new System.Drawing.Point(0, 143);
            this.layoutControlItem26.Name = "txtWWWitem";
            this.layoutControlItem26.Size = new System.Drawing.Size(244, 47);
            this.layoutControlItem26.Text = "WWW";
            this.layoutControlItem26.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem26.Translate = "WWW";
            this.layoutControlItem26.TextSize = new System.Drawing.Size(72, 13);
            // 
            // layoutControlGroup6
            // 
            this.layoutControlGroup6.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.tabbedControlGroup1});
            this.layoutControlGroup6.Location = new System.Drawing.Point(268, 0);
            this.layoutControlGroup6.Name = "langGroupBox4item";
            this.layoutControlGroup6.Size = new System.Drawing.Size(264, 372);
            this.layoutControlGroup6.Text = "ContactAddress";
            this.layoutControlGroup6.Translate = "ContactAddress";
            // 
            // tabbedControlGroup1
            // 
            this.tabbedControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.tabbedControlGroup1.Name = "tabAddressitem";
            this.tabbedControlGroup1.SelectedTabPage = this.layoutControlGroup7;
            this.tabbedControlGroup1.Size = new System.Drawing.Size(240, 327);
            this.tabbedControlGroup1.TabPages.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlGroup7,
            this.layoutControlGroup8,
            this.layoutControlGroup9});
            this.tabbedControlGroup1.Text = "tabAddressitem";
            this.tabbedControlGroup1.Translate = "AddressesTabs";
            // 
            // layoutControlGroup9
            // 
            this.layoutControlGroup9.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciAddress3Street,
            this.lciAddress3City,
            this.lciAddress3Region,
            this.lciAddress3Country,
            this.lciAddress3ZIP,
            this.AddressZipEmptySpaceItem3});
            this.layoutControlGroup9.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup9.Name = "layoutControlGroup9";
            this.layoutControlGroup9.Size = new System.Drawing.Size(216, 280);
            this.layoutControlGroup9.Text = "Address3";
            this.layoutControlGroup9.Translate = "Address3";
            // 
            // lciAddress3Street
            // 
            this.lciAddress3Street.Control = this.txtAddress3Street;
            this.lciAddress3Street.CustomizationTextSuffixTranslate = "Address3Name";
            this.lciAddress3Street.Location = new System.Drawing.Point(0, 0);
            this.lciAddress3Street.Name = "lciAddress3Street";
            this.lciAddress3Street.Size = new System.Drawing.Size(216, 80);
            this.lciAddress3Street.Text = "Street";
            this.lciAddress3Street.TextLocation = DevExpress.Utils.Locations.Left;
            this.lciAddress3Street.Translate = "Street";
            this.lciAddress3Street.TextSize = new System.Drawing.Size(39, 13);
            // 
            // lciAddress3City
            // 
            this.lciAddress3City.Control = this.txtAddress3City;
            this.lciAddress3City.CustomizationTextSuffixTranslate = "Address3Name";
            this.lciAddress3City.Location = new System.Drawing.Point(0, 80);
            this.lciAddress3City.Name = "lciAddress3City";
            this.lciAddress3City.Size = new System.Drawing.Size(216, 47);
            this.lciAddress3City.Text = "City";
            this.lciAddress3City.TextLocation = DevExpress.Utils.Locations.Left;
            this.lciAddress3City.Translate = "City";
            this.lciAddress3City.TextSize = new System.Drawing.Size(39, 13);
            // 
            // lciAddress3Region
            // 
            this.lciAddress3Region.Control = this.txtAddress3State;
            this.lciAddress3Region.CustomizationTextSuffixTranslate = "Address3Name";
            this.lciAddress3Region.Location = new System.Drawing.Point(97, 127);
            this.lciAddress3Region.Name = "lciAddress3Region";
            this.lciAddress3Region.Size = new System.Drawing.Size(119, 47);
            this.lciAddress3Region.Text = "Region";
            this.lciAddress3Region.TextLocation = DevExpress.Utils.Locations.Left;
            this.lciAddress3Region.Translate = "Region";
            this.lciAddress3Region.TextSize = new System.Drawing.Size(39, 13);
            // 
            // lciAddress3Country
            // 
            this.lciAddress3Country.Control = this.cboAddress3Country;
            this.lciAddress3Country.CustomizationTextSuffixTranslate = "Address3Name";
            this.lciAddress3Country.Location = new System.Drawing.Point(0, 174);
            this.lciAddress3Country.Name = "lciAddress3Country";
            this.lciAddress3Country.Size = new System.Drawing.Size(216, 106);
            this.lciAddress3Country.Text = "Country";
            this.lciAddress3Country.TextLocation = DevExpress.Utils.Locations.Left;
            this.lciAddress3Country.Translate = "Country";
            this.lciAddress3Country.TextSize = new System.Drawing.Size(39, 13);
            // 
            // lciAddress3ZIP
            // 
            this.lciAddress3ZIP.Control = this.txtAddress3PostalCode;
            this.lciAddress3ZIP.CustomizationTextSuffixTranslate = "Address3Name";
            this.lciAddress3ZIP.Location = new System.Drawing.Point(0, 127);
            this.lciAddress3ZIP.Name = "lciAddress3ZIP";
            this.lciAddress3ZIP.Size = new System.Drawing.Size(89, 47);
            this.lciAddress3ZIP.Text = "ZIP";
            this.lciAddress3ZIP.TextLocation = DevExpress.Utils.Locations.Left;
            this.lciAddress3ZIP.Translate = "ZIP";
            this.lciAddress3ZIP.TextSize = new System.Drawing.Size(39, 13);
            // 
            // AddressZipEmptySpaceItem3
            // 
            this.AddressZipEmptySpaceItem3.AllowHotTrack = false;
            this.AddressZipEmptySpaceItem3.CustomizationFormText = "AddressZipEmptySpaceItem3";
            this.AddressZipEmptySpaceItem3.Location = new System.Drawing.Point(89, 127);
            this.AddressZipEmptySpaceItem3.MaxSize = new System.Drawing.Size(8, 0);
            this.AddressZipEmptySpaceItem3.MinSize = new System.Drawing.Size(8, 10);
            this.AddressZipEmptySpaceItem3.Name = "AddressZipEmptySpaceItem3";
            this.AddressZipEmptySpaceItem3.Size = new System.Drawing.Size(8, 47);
            this.AddressZipEmptySpaceItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.AddressZipEmptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlGroup7
            // 
            this.layoutControlGroup7.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciAddress1Street,
            this.lciAddress1City,
            this.lciAddress1Region,
            this.lciAddress1Country,
            this.lciAddress1ZIP,
            this.AddressZipEmptySpaceItem1});
            this.layoutControlGroup7.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup7.Name = "layoutControlGroup7";
            this.layoutControlGroup7.Size = new System.Drawing.Size(216, 280);
            this.layoutControlGroup7.Text = "Address1";
            this.layoutControlGroup7.Translate = "Address1";
            // 
            // lciAddress1Street
            // 
            this.lciAddress1Street.Control = this.txtAddress1Street;
            this.lciAddress1Street.CustomizationTextSuffixTranslate = "Address1Name";
            this.lciAddress1Street.Location = new System.Drawing.Point(0, 0);
            this.lciAddress1Street.Name = "lciAddress1Street";
            this.lciAddress1Street.Size = new System.Drawing.Size(216, 80);
            this.lciAddress1Street.Text = "Street";
            this.lciAddress1Street.TextLocation = DevExpress.Utils.Locations.Left;
            this.lciAddress1Street.Translate = "Street";
            this.lciAddress1Street.TextSize = new System.Drawing.Size(39, 13);
            // 
            // lciAddress1City
            // 
            this.lciAddress1City.Control = this.txtAddress1City;
            this.lciAddress1City.CustomizationTextSuffixTranslate = "Address1Name";
            this.lciAddress1City.Location = new System.Drawing.Point(0, 80);
            this.lciAddress1City.Name = "lciAddress1City";
            this.lciAddress1City.Size = new System.Drawing.Size(216, 47);
            this.lciAddress1City.Text = "City";
            this.lciAddress1City.TextLocation = DevExpress.Utils.Locations.Left;
            this.lciAddress1City.Translate = "City";
            this.lciAddress1City.TextSize = new System.Drawing.Size(39, 13);
            // 
            // lciAddress1Region
            // 
            this.lciAddress1Region.Control = this.txtAddress1State;
            this.lciAddress1Region.CustomizationTextSuffixTranslate = "Address1Name";
            this.lciAddress1Region.Location = new System.Drawing.Point(97, 127);
            this.lciAddress1Region.Name = "lciAddress1Region";
            this.lciAddress1Region.Size = new System.Drawing.Size(119, 47);
            this.lciAddress1Region.Text = "Region";
            this.lciAddress1Region.TextLocation = DevExpress.Utils.Locations.Left;
            this.lciAddress1Region.Translate = "Region";
            this.lciAddress1Region.TextSize = new System.Drawing.Size(39, 13);
            // 
            // lciAddress1Country
            // 
            this.lciAddress1Country.Control = this.cboAddress1Country;
            this.lciAddress1Country.CustomizationTextSuffixTranslate = "Address1Name";
            this.lciAddress1Country.Location = new System.Drawing.Point(0, 174);
            this.lciAddress1Country.Name = "lciAddress1Country";
            this.lciAddress1Country.Size = new System.Drawing.Size(216, 106);
            this.lciAddress1Country.Text = "Country";
            this.lciAddress1Country.TextLocation = DevExpress.Utils.Locations.Left;
            this.lciAddress1Country.Translate = "Country";
            this.lciAddress1Country.TextSize = new System.Drawing.Size(39, 13);
            // 
            // lciAddress1ZIP
            // 
            this.lciAddress1ZIP.Control = this.txtAddress1PostalCode;
            this.lciAddress1ZIP.CustomizationTextSuffixTranslate = "Address1Name";
            this.lciAddress1ZIP.Location = new System.Drawing.Point(0, 127);
            this.lciAddress1ZIP.Name = "lciAddress1ZIP";
            this.lciAddress1ZIP.Size = new System.Drawing.Size(89, 47);
            this.lciAddress1ZIP.Text = "ZIP";
            this.lciAddress1ZIP.TextLocation = DevExpress.Utils.Locations.Left;
            this.lciAddress1ZIP.Translate = "ZIP";
            this.lciAddress1ZIP.TextSize = new System.Drawing.Size(39, 13);
            // 
            // AddressZipEmptySpaceItem1
            // 
            this.AddressZipEmptySpaceItem1.AllowHotTrack = false;
            this.AddressZipEmptySpaceItem1.Location = new System.Drawing.Point(89, 127);
            this.AddressZipEmptySpaceItem1.MaxSize = new System.Drawing.Size(8, 0);
            this.AddressZipEmptySpaceItem1.MinSize = new System.Drawing.Size(8, 10);
            this.AddressZipEmptySpaceItem1.Name = "AddressZipEmptySpaceItem1";
            this.AddressZipEmptySpaceItem1.Size = new System.Drawing.Size(8, 47);
            this.AddressZipEmptySpaceItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.AddressZipEmptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlGroup8
            // 
            this.layoutControlGroup8.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciAddress2Street,
            this.lciAddress2City,
            this.lciAddress2Region,
            this.lciAddress2Country,
            this.AddressZipEmptySpaceItem2,
            this.lciAddress2ZIP});
            this.layoutControlGroup8.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup8.Name = "layoutControlGroup8";
            this.layoutControlGroup8.Size = new System.Drawing.Size(216, 280);
            this.layoutControlGroup8.Text = "Address2";
            this.layoutControlGroup8.Translate = "Address2";
            // 
            // lciAddress2Street
            // 
            this.lciAddress2Street.Control = this.txtAddress2Street;
            this.lciAddress2Street.CustomizationTextSuffixTranslate = "Address2Name";
            this.lciAddress2Street.Location = new System.Drawing.Point(0, 0);
            this.lciAddress2Street.Name = "lciAddress2Street";
            this.lciAddress2Street.Size = new System.Drawing.Size(216, 80);
            this.lciAddress2Street.Text = "Street";
            this.lciAddress2Street.TextLocation = DevExpress.Utils.Locations.Left;
            this.lciAddress2Street.Translate = "Street";
            this.lciAddress2Street.TextSize = new System.Drawing.Size(39, 13);
            // 
            // lciAddress2City
            // 
            this.lciAddress2City.Control = this.txtAddress2City;
            this.lciAddress2City.CustomizationTextSuffixTranslate = "Address2Name";
            this.lciAddress2City.Location = new System.Drawing.Point(0, 80);
            this.lciAddress2City.Name = "lciAddress2City";
            this.lciAddress2City.Size = new System.Drawing.Size(216, 47);
            this.lciAddress2City.Text = "City";
            this.lciAddress2City.TextLocation = DevExpress.Utils.Locations.Left;
            this.lciAddress2City.Translate = "City";
            this.lciAddress2City.TextSize = new System.Drawing.Size(39, 13);
            // 
            // lciAddress2Region
            // 
            this.lciAddress2Region.Control = this.txtAddress2State;
            this.lciAddress2Region.CustomizationTextSuffixTranslate = "Address2Name";
            this.lciAddress2Region.Location = new System.Drawing.Point(97, 127);
            this.lciAddress2Region.Name = "lciAddress2Region";
            this.lciAddress2Region.Size = new System.Drawing.Size(119, 47);
            this.lciAddress2Region.Text = "Region";
            this.lciAddress2Region.TextLocation = DevExpress.Utils.Locations.Left;
            this.lciAddress2Region.Translate = "Region";
            this.lciAddress2Region.TextSize = new System.Drawing.Size(39, 13);
            // 
            // lciAddress2Country
            // 
            this.lciAddress2Country.Control = this.cboAddress2Country;
            this.lciAddress2Country.CustomizationTextSuffixTranslate = "Address2Name";
            this.lciAddress2Country.Location = new System.Drawing.Point(0, 174);
            this.lciAddress2Country.Name = "lciAddress2Country";
            this.lciAddress2Country.Size = new System.Drawing.Size(216, 106);
            this.lciAddress2Country.Text = "Country";
            this.lciAddress2Country.TextLocation = DevExpress.Utils.Locations.Left;
            this.lciAddress2Country.Translate = "Country";
            this.lciAddress2Country.TextSize = new System.Drawing.Size(39, 13);
            // 
            // AddressZipEmptySpaceItem2
            // 
            this.AddressZipEmptySpaceItem2.AllowHotTrack = false;
            this.AddressZipEmptySpaceItem2.CustomizationFormText = "AddressZipEmptySpaceItem2";
            this.AddressZipEmptySpaceItem2.Location = new System.Drawing.Point(89, 127);
            this.AddressZipEmptySpaceItem2.MaxSize = new System.Drawing.Size(8, 0);
            this.AddressZipEmptySpaceItem2.MinSize = new System.Drawing.Size(8, 10);
            this.AddressZipEmptySpaceItem2.Name = "AddressZipEmptySpaceItem2";
            this.AddressZipEmptySpaceItem2.Size = new System.Drawing.Size(8, 47);
            this.AddressZipEmptySpaceItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.AddressZipEmptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lciAddress2ZIP
            // 
            this.lciAddress2ZIP.Control = this.txtAddress2PostalCode;
            this.lciAddress2ZIP.CustomizationTextSuffixTranslate = "Address2Name";
            this.lciAddress2ZIP.Location = new System.Drawing.Point(0, 127);
            this.lciAddress2ZIP.Name = "lciAddress2ZIP";
            this.lciAddress2ZIP.Size = new System.Drawing.Size(89, 47);
            this.lciAddress2ZIP.Text = "ZIP";
            this.lciAddress2ZIP.TextLocation = DevExpress.Utils.Locations.Left;
            this.lciAddress2ZIP.Translate = "ZIP";
            this.lciAddress2ZIP.TextSize = new System.Drawing.Size(39, 13);
            // 
            // layoutControlGroup11
            // 
            this.layoutControlGroup11.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1});
            this.layoutControlGroup11.Location = new System.Drawing.Point(532, 0);
            this.layoutControlGroup11.Name = "layoutControlGroup11";
            this.layoutControlGroup11.Size = new System.Drawing.Size(266, 372);
            this.layoutControlGroup11.Text = "Note";
            this.layoutControlGroup11.Translate = "Note";
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.txtNote;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(242, 327);
            this.layoutControlItem1.Text = "Note";
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            this.layoutControlItem1.Translate = "Note";
            // 
            // ModernItemDetailContainer
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.layoutControl);
            this.MinimumSize = new System.Drawing.Size(798, 325);
            this.Name = "ModernItemDetailContainer";
            this.Size = new System.Drawing.Size(798, 372);
            ((System.ComponentModel.ISupportInitialize)(this.txtMailingListOther.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboInYear.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbxOurRevenue.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxAdditionalDiscount.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFunction.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.jalsaRenNumericBox1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAccountNumber.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtReversal.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtVatNumber.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtIdentificationNumber.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCompanyName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chbCompetitor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chbPurchaser.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chbSupplier.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLineOfBusiness.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEmailOptOut.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.jalsaRenICQBox1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.jalsaRenMSNBox1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEmail.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtWWW.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAddress1Street.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAddress1City.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAddress1State.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAddress1PostalCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAddress1POBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAddress2Street.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAddress2City.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAddress2State.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAddress2PostalCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAddress2POBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAddress3Street.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAddress3City.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAddress3State.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAddress3PostalCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAddress3POBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPicture.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).EndInit();
            this.layoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lciPicture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciLastActivity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciNextStep)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem24)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem23)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem22)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem28)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem21)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.licIdentificationNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.licVatNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem20)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem32)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem18)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem17)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem19)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciAddress1POBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciAddress2POBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciAddress3POBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.licCompanyName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem27)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem25)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem26)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabbedControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciAddress3Street)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciAddress3City)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciAddress3Region)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciAddress3Country)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciAddress3ZIP)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.AddressZipEmptySpaceItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciAddress1Street)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciAddress1City)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciAddress1Region)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciAddress1Country)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciAddress1ZIP)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.AddressZipEmptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciAddress2Street)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciAddress2City)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciAddress2Region)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciAddress2Country)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.AddressZipEmptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciAddress2ZIP)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components;
        private ModernLayoutControl layoutControl;
        private IHeaderObjectDescriptor checkOnlineHeaderButton;
        private EmptySpaceItem emptySpaceItem3;
        private PrintableLangLayoutControlGroup layoutControlGroup3;
        private PrintableLangLayoutControlGroup layoutControlGroup5;
        private CompaniesAddressLayoutControlItem lciAddress1City;
        private CompaniesAddressLayoutControlItem lciAddress1Country;
        private CompaniesAddressLayoutControlItem lciAddress1POBox;
        private CompaniesAddressLayoutControlItem lciAddress1Region;
        private CompaniesAddressLayoutControlItem lciAddress1Street;
        private CompaniesAddressLayoutControlItem lciAddress1ZIP;
        private CompaniesAddressLayoutControlItem lciAddress2City;
        private CompaniesAddressLayoutControlItem lciAddress2Country;
        private CompaniesAddressLayoutControlItem lciAddress2POBox;
        private CompaniesAddressLayoutControlItem lciAddress2Region;
        private CompaniesAddressLayoutControlItem lciAddress2Street;
        private CompaniesAddressLayoutControlItem lciAddress2ZIP;
        private CompaniesAddressLayoutControlItem lciAddress3City;
        private CompaniesAddressLayoutControlItem lciAddress3Country;
        private CompaniesAddressLayoutControlItem lciAddress3POBox;
        private CompaniesAddressLayoutControlItem lciAddress3Region;
        private CompaniesAddressLayoutControlItem lciAddress3Street;
        private CompaniesAddressLayoutControlItem lciAddress3ZIP;
        private LangLayoutControlItem lciLastActivity;
        private LangLayoutControlItem lciNextStep;
        private LangLayoutControlItem lciType;
        private PictureLayoutControlItem lciPicture;
        private PrintableLangLayoutControlGroup layoutControlGroup1;
        private PrintableLangLayoutControlGroup layoutControlGroup2;
        private LangLayoutControlItem layoutControlItem2;
        private LangLayoutControlItem layoutControlItem3;
        private LangLayoutControlItem layoutControlItem4;
        private LangLayoutControlItem layoutControlItem5;
        private PrintableLangLayoutControlGroup layoutControlGroup4;
        private LangLayoutControlItem layoutControlItem6;
        private LangLayoutControlItem layoutControlItem7;
        private LangLayoutControlItem layoutControlItem8;
        private LangLayoutControlItem layoutControlItem9;
        private LangLayoutControlItem layoutControlItem10;
        private LangLayoutControlItem licVatNumber;
        private LangLayoutControlItem licIdentificationNumber;
        private LangLayoutControlItem licCompanyName;
        private LangLayoutControlItem layoutControlItem14;
        private LangLayoutControlItem layoutControlItem15;
        private LangLayoutControlItem layoutControlItem16;
        private LangLayoutControlItem layoutControlItem17;
        private LangLayoutControlItem layoutControlItem18;
        private LangLayoutControlItem layoutControlItem20;
        private LangLayoutControlItem layoutControlItem21;
        private LangLayoutControlItem layoutControlItem22;
        private LangLayoutControlItem layoutControlItem23;
        private LangLayoutControlItem layoutControlItem24;
        private LangLayoutControlItem layoutControlItem25;
        private LangLayoutControlItem layoutControlItem26;
        private LangLayoutControlItem layoutControlItem27;
        private LangLayoutControlItem layoutControlItem28;
        private LangLayoutControlItem layoutControlItem32;
        private jalsaRenGeneralCustomFieldsLayoutItem layoutControlItem19;
        private PrintableLangLayoutControlGroup layoutControlGroup6;
        private LangTabbedControlGroup tabbedControlGroup1;
        private PrintableLangLayoutControlGroup layoutControlGroup7;
        private PrintableLangLayoutControlGroup layoutControlGroup8;
        private PrintableLangLayoutControlGroup layoutControlGroup9;
        private EmptySpaceItem AddressZipEmptySpaceItem1;
        private EmptySpaceItem AddressZipEmptySpaceItem2;
        private EmptySpaceItem AddressZipEmptySpaceItem3;
        private PrintableLangLayoutControlGroup layoutControlGroup11;
        private LangLayoutControlItem layoutControlItem1;
        private jalsaRenRichEditWithToolBar txtNote;
    }
}
