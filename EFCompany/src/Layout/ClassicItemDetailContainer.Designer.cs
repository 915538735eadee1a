namespace EFCompany.Layout
{
    public class ClassicItemDetailContainer : ItemDetailContainerBase
    {
        // Required designer variable.
        private System.ComponentModel.IContainer components;

        private jalsaRen.Core.GUI.jalsaRenRichEdit txtNote;
        private jalsaRen.Core.GUI.jalsaRenOutlookFormLayoutControl layoutControl;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem lciLastActivity;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem lciNextStep;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem lciType;
        private jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup layoutControlGroup1;
        private jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup layoutControlGroup2;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem2;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem3;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem4;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem5;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup layoutControlGroup3;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem6;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem7;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem8;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem9;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem10;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem licVatNumber;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem licIdentificationNumber;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem licCompanyName;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem14;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem15;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem16;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        private jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup layoutControlGroup4;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem17;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem18;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem32;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem20;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem4;
        private jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup layoutControlGroup5;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem21;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem22;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem23;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem24;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem25;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem26;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem27;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem28;
        private jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup layoutControlGroup6;
        private jalsaRen.Core.GUI.Common.Lang.LangTabbedControlGroup tabbedControlGroup1;
        private jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup layoutControlGroup7;
        private Controls.CompaniesAddressLayoutControlItem lciAddress1Street;
        private Controls.CompaniesAddressLayoutControlItem lciAddress1City;
        private Controls.CompaniesAddressLayoutControlItem lciAddress1Region;
        private Controls.CompaniesAddressLayoutControlItem lciAddress1ZIP;
        private Controls.CompaniesAddressLayoutControlItem lciAddress1Country;
        private Controls.CompaniesAddressLayoutControlItem lciAddress1POBox;
        private DevExpress.XtraLayout.EmptySpaceItem AddressZipEmptySpaceItem1;
        private jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup layoutControlGroup8;
        private Controls.CompaniesAddressLayoutControlItem lciAddress2Street;
        private Controls.CompaniesAddressLayoutControlItem lciAddress2City;
        private Controls.CompaniesAddressLayoutControlItem lciAddress2Region;
        private Controls.CompaniesAddressLayoutControlItem lciAddress2ZIP;
        private DevExpress.XtraLayout.EmptySpaceItem AddressZipEmptySpaceItem2;
        private Controls.CompaniesAddressLayoutControlItem lciAddress2Country;
        private Controls.CompaniesAddressLayoutControlItem lciAddress2POBox;
        private jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup layoutControlGroup9;
        private Controls.CompaniesAddressLayoutControlItem lciAddress3Street;
        private Controls.CompaniesAddressLayoutControlItem lciAddress3City;
        private Controls.CompaniesAddressLayoutControlItem lciAddress3Region;
        private Controls.CompaniesAddressLayoutControlItem lciAddress3ZIP;
        private DevExpress.XtraLayout.EmptySpaceItem AddressZipEmptySpaceItem3;
        private Controls.CompaniesAddressLayoutControlItem lciAddress3Country;
        private Controls.CompaniesAddressLayoutControlItem lciAddress3POBox;
        private jalsaRen.Core.GUI.Layout.PictureLayoutControlItem lciPicture;
        private jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup layoutControlGroup11;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem1;
        private jalsaRen.Core.GUI.SmartControls.NoteAndCustomFieldsSplitterItem splitterItem2;
        private jalsaRen.Core.GUI.jalsaRenGeneralCustomFieldsLayoutItem layoutControlItem19;



        public ClassicItemDetailContainer()
        {
            InitializeComponent();
        }

        public override jalsaRen.Core.GUI.jalsaRenOutlookFormLayoutControl LayoutControl
        {
            get { return layoutControl; }
        }

        public override jalsaRen.Core.GUI.jalsaRenTypeComboBox ItemTypeControl
        {
            get { return cboType; }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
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
			this.txtNote = new jalsaRen.Core.GUI.jalsaRenRichEdit();
			this.layoutControl = new jalsaRen.Core.GUI.jalsaRenOutlookFormLayoutControl();
			this.lciPicture = new jalsaRen.Core.GUI.Layout.PictureLayoutControlItem();
			this.lciLastActivity = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
			this.lciNextStep = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
			this.lciType = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
			this.layoutControlGroup1 = new jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup();
			this.layoutControlGroup2 = new jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup();
			this.layoutControlItem2 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
			this.layoutControlItem3 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
			this.layoutControlItem4 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
			this.layoutControlItem5 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
			this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.layoutControlGroup3 = new jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup();
			this.layoutControlItem6 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
			this.layoutControlItem7 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
			this.layoutControlItem8 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
			this.layoutControlItem9 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
			this.layoutControlItem10 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
			this.licVatNumber = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
			this.licIdentificationNumber = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
			this.licCompanyName = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
			this.layoutControlItem14 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
			this.layoutControlItem15 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
			this.layoutControlItem16 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
			this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.layoutControlGroup4 = new jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup();
			this.layoutControlItem17 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
			this.layoutControlItem18 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
			this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.layoutControlItem32 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
			this.layoutControlItem20 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
			this.emptySpaceItem4 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.layoutControlGroup5 = new jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup();
			this.layoutControlItem21 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
			this.layoutControlItem22 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
			this.layoutControlItem23 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
			this.layoutControlItem24 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
			this.layoutControlItem25 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
			this.layoutControlItem26 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
			this.layoutControlItem27 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
			this.layoutControlItem28 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
			this.layoutControlGroup6 = new jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup();
			this.tabbedControlGroup1 = new jalsaRen.Core.GUI.Common.Lang.LangTabbedControlGroup();
			this.layoutControlGroup7 = new jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup();
			this.lciAddress1Street = new EFCompany.Controls.CompaniesAddressLayoutControlItem();
			this.lciAddress1City = new EFCompany.Controls.CompaniesAddressLayoutControlItem();
			this.lciAddress1Region = new EFCompany.Controls.CompaniesAddressLayoutControlItem();
			this.lciAddress1ZIP = new EFCompany.Controls.CompaniesAddressLayoutControlItem();
			this.lciAddress1Country = new EFCompany.Controls.CompaniesAddressLayoutControlItem();
			this.lciAddress1POBox = new EFCompany.Controls.CompaniesAddressLayoutControlItem();
			this.AddressZipEmptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.layoutControlGroup8 = new jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup();
			this.lciAddress2Street = new EFCompany.Controls.CompaniesAddressLayoutControlItem();
			this.lciAddress2City = new EFCompany.Controls.CompaniesAddressLayoutControlItem();
			this.lciAddress2Region = new EFCompany.Controls.CompaniesAddressLayoutControlItem();
			this.lciAddress2ZIP = new EFCompany.Controls.CompaniesAddressLayoutControlItem();
			this.AddressZipEmptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.lciAddress2Country = new EFCompany.Controls.CompaniesAddressLayoutControlItem();
			this.lciAddress2POBox = new EFCompany.Controls.CompaniesAddressLayoutControlItem();
			this.layoutControlGroup9 = new jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup();
			this.lciAddress3Street = new EFCompany.Controls.CompaniesAddressLayoutControlItem();
			this.lciAddress3City = new EFCompany.Controls.CompaniesAddressLayoutControlItem();
			this.lciAddress3Region = new EFCompany.Controls.CompaniesAddressLayoutControlItem();
			this.lciAddress3ZIP = new EFCompany.Controls.CompaniesAddressLayoutControlItem();
			this.AddressZipEmptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.lciAddress3Country = new EFCompany.Controls.CompaniesAddressLayoutControlItem();
			this.lciAddress3POBox = new EFCompany.Controls.CompaniesAddressLayoutControlItem();
			this.layoutControlGroup11 = new jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup();
			this.layoutControlItem1 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
			this.splitterItem2 = new jalsaRen.Core.GUI.SmartControls.NoteAndCustomFieldsSplitterItem();
			this.layoutControlItem19 = new jalsaRen.Core.GUI.jalsaRenGeneralCustomFieldsLayoutItem();
			((System.ComponentModel.ISupportInitialize)(this.deNextStep.Properties.CalendarTimeProperties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.deNextStep.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.deLastActivity.Properties.CalendarTimeProperties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.deLastActivity.Properties)).BeginInit();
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
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.licVatNumber)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.licIdentificationNumber)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.licCompanyName)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem14)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem15)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem16)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem17)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem18)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem32)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem20)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem21)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem22)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem23)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem24)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem25)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem26)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem27)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem28)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup6)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tabbedControlGroup1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup7)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lciAddress1Street)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lciAddress1City)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lciAddress1Region)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lciAddress1ZIP)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lciAddress1Country)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lciAddress1POBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.AddressZipEmptySpaceItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup8)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lciAddress2Street)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lciAddress2City)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lciAddress2Region)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lciAddress2ZIP)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.AddressZipEmptySpaceItem2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lciAddress2Country)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lciAddress2POBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup9)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lciAddress3Street)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lciAddress3City)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lciAddress3Region)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lciAddress3ZIP)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.AddressZipEmptySpaceItem3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lciAddress3Country)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lciAddress3POBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup11)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.splitterItem2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem19)).BeginInit();
			this.SuspendLayout();
			// 
			// deNextStep
			// 
			this.deNextStep.EditValue = null;
			this.deNextStep.Properties.Appearance.Options.UseTextOptions = true;
			this.deNextStep.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.deNextStep.StyleController = this.layoutControl;
			// 
			// deLastActivity
			// 
			this.deLastActivity.EditValue = null;
			this.deLastActivity.Properties.Appearance.Options.UseTextOptions = true;
			this.deLastActivity.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.deLastActivity.StyleController = this.layoutControl;
			// 
			// txtMailingListOther
			// 
			this.txtMailingListOther.StyleController = this.layoutControl;
			// 
			// cboInYear
			// 
			this.cboInYear.StyleController = this.layoutControl;
			// 
			// nbxOurRevenue
			// 
			this.nbxOurRevenue.Properties.Appearance.Options.UseTextOptions = true;
			this.nbxOurRevenue.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.nbxOurRevenue.Properties.Mask.EditMask = "###,###,###,###,##0.00";
			this.nbxOurRevenue.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
			this.nbxOurRevenue.Properties.Mask.UseMaskAsDisplayFormat = true;
			this.nbxOurRevenue.Properties.MaskSettings.Set("MaskManagerType", typeof(DevExpress.Data.Mask.NumericMaskManager));
			this.nbxOurRevenue.Properties.MaskSettings.Set("mask", "###,###,###,###,##0.00");
			this.nbxOurRevenue.StyleController = this.layoutControl;
			// 
			// cbxAdditionalDiscount
			// 
			this.cbxAdditionalDiscount.Properties.Appearance.Options.UseTextOptions = true;
			this.cbxAdditionalDiscount.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.cbxAdditionalDiscount.Properties.Mask.EditMask = "###,##0.0# %";
			this.cbxAdditionalDiscount.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
			this.cbxAdditionalDiscount.Properties.Mask.UseMaskAsDisplayFormat = true;
			this.cbxAdditionalDiscount.Properties.MaskSettings.Set("MaskManagerType", typeof(DevExpress.Data.Mask.NumericMaskManager));
			this.cbxAdditionalDiscount.Properties.MaskSettings.Set("mask", "###,##0.0# %");
			this.cbxAdditionalDiscount.StyleController = this.layoutControl;
			// 
			// dbcSalePrice
			// 
			this.dbcSalePrice.StyleController = this.layoutControl;
			// 
			// cboImportance
			// 
			this.cboImportance.StyleController = this.layoutControl;
			// 
			// txtFunction
			// 
			this.txtFunction.StyleController = this.layoutControl;
			// 
			// jalsaRenNumericBox1
			// 
			this.jalsaRenNumericBox1.Properties.Appearance.Options.UseTextOptions = true;
			this.jalsaRenNumericBox1.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.jalsaRenNumericBox1.Properties.Mask.EditMask = "d";
			this.jalsaRenNumericBox1.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
			this.jalsaRenNumericBox1.Properties.Mask.UseMaskAsDisplayFormat = true;
			this.jalsaRenNumericBox1.Properties.MaskSettings.Set("MaskManagerType", typeof(DevExpress.Data.Mask.NumericMaskManager));
			this.jalsaRenNumericBox1.Properties.MaskSettings.Set("mask", "d");
			this.jalsaRenNumericBox1.StyleController = this.layoutControl;
			// 
			// txtAccountNumber
			// 
			this.txtAccountNumber.StyleController = this.layoutControl;
			// 
			// txtReversal
			// 
			this.txtReversal.Properties.Appearance.Options.UseTextOptions = true;
			this.txtReversal.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.txtReversal.Properties.Mask.EditMask = "###,###,###,###,##0.00";
			this.txtReversal.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
			this.txtReversal.Properties.Mask.UseMaskAsDisplayFormat = true;
			this.txtReversal.Properties.MaskSettings.Set("MaskManagerType", typeof(DevExpress.Data.Mask.NumericMaskManager));
			this.txtReversal.Properties.MaskSettings.Set("mask", "###,###,###,###,##0.00");
			this.txtReversal.StyleController = this.layoutControl;
			// 
			// txtVatNumber
			// 
			this.txtVatNumber.StyleController = this.layoutControl;
			// 
			// txtIdentificationNumber
			// 
			this.txtIdentificationNumber.StyleController = this.layoutControl;
			// 
			// txtCompanyName
			// 
			this.txtCompanyName.StyleController = this.layoutControl;
			// 
			// chbCompetitor
			// 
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
			this.chbPurchaser.Properties.Appearance.Options.UseTextOptions = true;
			this.chbPurchaser.Properties.AppearanceDisabled.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chbPurchaser.Properties.AppearanceDisabled.Options.UseForeColor = true;
			this.chbPurchaser.Properties.AppearanceReadOnly.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chbPurchaser.Properties.AppearanceReadOnly.Options.UseForeColor = true;
			this.chbPurchaser.StyleController = this.layoutControl;
			// 
			// chbSupplier
			// 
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
			this.txtLineOfBusiness.StyleController = this.layoutControl;
			// 
			// cboFirstContact
			// 
			this.cboFirstContact.StyleController = this.layoutControl;
			// 
			// chkEmailOptOut
			// 
			this.chkEmailOptOut.Properties.AppearanceDisabled.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chkEmailOptOut.Properties.AppearanceDisabled.Options.UseForeColor = true;
			this.chkEmailOptOut.Properties.AppearanceReadOnly.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chkEmailOptOut.Properties.AppearanceReadOnly.Options.UseForeColor = true;
			this.chkEmailOptOut.StyleController = this.layoutControl;
			// 
			// jalsaRenICQBox1
			// 
            this.jalsaRenICQBox1.StyleController = this.layoutControl;
			// 
			// jalsaRenMSNBox1
			// 
            this.jalsaRenMSNBox1.StyleController = this.layoutControl;
			// 
			// jalsaRenSkypeBox1
			// 
			this.jalsaRenSkypeBox1.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.jalsaRenSkypeBox1.Appearance.Options.UseBackColor = true;
			// 
			// txtEmail
			// 
			this.txtEmail.StyleController = this.layoutControl;
			// 
			// txtWWW
			// 
			this.txtWWW.StyleController = this.layoutControl;
			// 
			// txtAddress1Street
			// 
			this.txtAddress1Street.StyleController = this.layoutControl;
			// 
			// txtAddress1City
			// 
			this.txtAddress1City.StyleController = this.layoutControl;
			// 
			// txtAddress1State
			// 
			this.txtAddress1State.StyleController = this.layoutControl;
			// 
			// txtAddress1PostalCode
			// 
			this.txtAddress1PostalCode.StyleController = this.layoutControl;
			// 
			// cboAddress1Country
			// 
			this.cboAddress1Country.StyleController = this.layoutControl;
			// 
			// txtAddress1POBox
			// 
			this.txtAddress1POBox.StyleController = this.layoutControl;
			// 
			// cboType
			// 
			this.cboType.StyleController = this.layoutControl;
			// 
			// txtAddress2Street
			// 
			this.txtAddress2Street.StyleController = this.layoutControl;
			// 
			// txtAddress2City
			// 
			this.txtAddress2City.StyleController = this.layoutControl;
			// 
			// txtAddress2State
			// 
			this.txtAddress2State.StyleController = this.layoutControl;
			// 
			// txtAddress2PostalCode
			// 
			this.txtAddress2PostalCode.StyleController = this.layoutControl;
			// 
			// cboAddress2Country
			// 
			this.cboAddress2Country.StyleController = this.layoutControl;
			// 
			// txtAddress2POBox
			// 
			this.txtAddress2POBox.StyleController = this.layoutControl;
			// 
			// txtAddress3Street
			// 
			this.txtAddress3Street.StyleController = this.layoutControl;
			// 
			// txtAddress3City
			// 
			this.txtAddress3City.StyleController = this.layoutControl;
			// 
			// txtAddress3State
			// 
			this.txtAddress3State.StyleController = this.layoutControl;
			// 
			// txtAddress3PostalCode
			// 
			this.txtAddress3PostalCode.StyleController = this.layoutControl;
			// 
			// cboAddress3Country
			// 
			this.cboAddress3Country.StyleController = this.layoutControl;
			// 
			// txtAddress3POBox
			// 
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
			this.txtNote.ActiveViewType = DevExpress.XtraRichEdit.RichEditViewType.Simple;
			this.txtNote.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
			this.txtNote.Field = "Note";
			this.txtNote.LayoutUnit = DevExpress.XtraRichEdit.DocumentLayoutUnit.Pixel;
			this.txtNote.Location = new System.Drawing.Point(14, 408);
			this.txtNote.MinimumSize = new System.Drawing.Size(60, 20);
			this.txtNote.Name = "txtNote";
			this.txtNote.Size = new System.Drawing.Size(412, 26);
			this.txtNote.TabIndex = 35;
			this.txtNote.UseDeferredDataBindingNotifications = false;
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
			this.layoutControl.Controls.Add(this.picPicture);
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
			this.layoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.layoutControl.HiddenItems.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciPicture,
            this.lciLastActivity,
            this.lciNextStep,
            this.lciType});
			this.layoutControl.Location = new System.Drawing.Point(0, 0);
			this.layoutControl.Name = "layoutControl";
			this.layoutControl.OptionsItemText.TextAlignMode = DevExpress.XtraLayout.TextAlignMode.AlignInLayoutControl;
			this.layoutControl.OptionsSerialization.RestoreLayoutItemCustomizationFormText = false;
			this.layoutControl.OptionsSerialization.RestoreLayoutItemText = false;
			this.layoutControl.OptionsView.UseParentAutoScaleFactor = true;
			this.layoutControl.Root = this.layoutControlGroup1;
			this.layoutControl.Size = new System.Drawing.Size(1015, 448);
			this.layoutControl.TabIndex = 1;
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
			this.layoutControl.Controls.SetChildIndex(this.picPicture, 0);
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
			this.lciLastActivity.TextSize = new System.Drawing.Size(50, 20);
			this.lciLastActivity.Translate = "LastActivity";
			// 
			// lciNextStep
			// 
			this.lciNextStep.Control = this.deNextStep;
			this.lciNextStep.Location = new System.Drawing.Point(0, 192);
			this.lciNextStep.Name = "lciNextStep";
			this.lciNextStep.Size = new System.Drawing.Size(357, 24);
			this.lciNextStep.Text = "NextStep";
			this.lciNextStep.TextSize = new System.Drawing.Size(50, 20);
			this.lciNextStep.Translate = "NextStep";
			// 
			// lciType
			// 
			this.lciType.Control = this.cboType;
			this.lciType.Location = new System.Drawing.Point(0, 192);
			this.lciType.Name = "lciType";
			this.lciType.Size = new System.Drawing.Size(180, 24);
			this.lciType.Text = "Type";
			this.lciType.TextSize = new System.Drawing.Size(74, 13);
			this.lciType.Translate = "Type";
			// 
			// layoutControlGroup1
			// 
			this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
			this.layoutControlGroup1.GroupBordersVisible = false;
			this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlGroup2,
            this.layoutControlGroup3,
            this.layoutControlGroup4,
            this.layoutControlGroup5,
            this.layoutControlGroup6,
            this.layoutControlGroup11,
            this.splitterItem2,
            this.layoutControlItem19});
			this.layoutControlGroup1.Name = "Root";
			this.layoutControlGroup1.OptionsItemText.TextToControlDistance = 10;
			this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.layoutControlGroup1.Size = new System.Drawing.Size(1015, 448);
			this.layoutControlGroup1.Text = "Root";
			this.layoutControlGroup1.TextVisible = false;
			// 
			// layoutControlGroup2
			// 
			this.layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem2,
            this.layoutControlItem3,
            this.layoutControlItem4,
            this.layoutControlItem5,
            this.emptySpaceItem2});
			this.layoutControlGroup2.Location = new System.Drawing.Point(0, 256);
			this.layoutControlGroup2.Name = "grbFinanceitem";
			this.layoutControlGroup2.Size = new System.Drawing.Size(339, 117);
			this.layoutControlGroup2.Text = "Finance";
			this.layoutControlGroup2.Translate = "Finance";
			// 
			// layoutControlItem2
			// 
			this.layoutControlItem2.Control = this.cboInYear;
			this.layoutControlItem2.Location = new System.Drawing.Point(165, 0);
			this.layoutControlItem2.Name = "cboInYearitem";
			this.layoutControlItem2.Size = new System.Drawing.Size(150, 24);
			this.layoutControlItem2.Text = "InYear";
			this.layoutControlItem2.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
			this.layoutControlItem2.TextLocation = DevExpress.Utils.Locations.Left;
			this.layoutControlItem2.TextSize = new System.Drawing.Size(88, 13);
			this.layoutControlItem2.TextToControlDistance = 5;
			this.layoutControlItem2.Translate = "InYear";
			// 
			// layoutControlItem3
			// 
			this.layoutControlItem3.Control = this.nbxOurRevenue;
			this.layoutControlItem3.Location = new System.Drawing.Point(0, 0);
			this.layoutControlItem3.Name = "nbxOurRevenueitem";
			this.layoutControlItem3.Size = new System.Drawing.Size(155, 24);
			this.layoutControlItem3.Text = "OurRevenue";
			this.layoutControlItem3.TextLocation = DevExpress.Utils.Locations.Left;
			this.layoutControlItem3.TextSize = new System.Drawing.Size(88, 13);
			this.layoutControlItem3.Translate = "OurRevenue";
			// 
			// layoutControlItem4
			// 
			this.layoutControlItem4.Control = this.cbxAdditionalDiscount;
			this.layoutControlItem4.Location = new System.Drawing.Point(0, 48);
			this.layoutControlItem4.Name = "cbxAdditionalDiscountitem";
			this.layoutControlItem4.Size = new System.Drawing.Size(315, 24);
			this.layoutControlItem4.Text = "AdditionalDiscount";
			this.layoutControlItem4.TextLocation = DevExpress.Utils.Locations.Left;
			this.layoutControlItem4.TextSize = new System.Drawing.Size(88, 13);
			this.layoutControlItem4.Translate = "AdditionalDiscount";
			// 
			// layoutControlItem5
			// 
			this.layoutControlItem5.Control = this.dbcSalePrice;
			this.layoutControlItem5.Location = new System.Drawing.Point(0, 24);
			this.layoutControlItem5.Name = "jalsaRenDbComboBoxitem";
			this.layoutControlItem5.Size = new System.Drawing.Size(315, 24);
			this.layoutControlItem5.Text = "SalePrice";
			this.layoutControlItem5.TextLocation = DevExpress.Utils.Locations.Left;
			this.layoutControlItem5.TextSize = new System.Drawing.Size(88, 13);
			this.layoutControlItem5.Translate = "SalePrice";
			// 
			// emptySpaceItem2
			// 
			this.emptySpaceItem2.AllowHotTrack = false;
			this.emptySpaceItem2.Location = new System.Drawing.Point(155, 0);
			this.emptySpaceItem2.MaxSize = new System.Drawing.Size(10, 0);
			this.emptySpaceItem2.MinSize = new System.Drawing.Size(10, 10);
			this.emptySpaceItem2.Name = "emptySpaceItem2";
			this.emptySpaceItem2.Size = new System.Drawing.Size(10, 24);
			this.emptySpaceItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
			// 
			// layoutControlGroup3
			// 
			this.layoutControlGroup3.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem6,
            this.layoutControlItem7,
            this.layoutControlItem8,
            this.layoutControlItem9,
            this.layoutControlItem10,
            this.licVatNumber,
            this.licIdentificationNumber,
            this.licCompanyName,
            this.layoutControlItem14,
            this.layoutControlItem15,
            this.layoutControlItem16,
            this.emptySpaceItem3});
			this.layoutControlGroup3.Location = new System.Drawing.Point(0, 0);
			this.layoutControlGroup3.Name = "grpCompanyitem";
			this.layoutControlGroup3.Size = new System.Drawing.Size(344, 256);
			this.layoutControlGroup3.Text = "BasicInfo";
			this.layoutControlGroup3.Translate = "BasicInfo";
			// 
			// layoutControlItem6
			// 
			this.layoutControlItem6.Control = this.cboImportance;
			this.layoutControlItem6.Location = new System.Drawing.Point(0, 168);
			this.layoutControlItem6.Name = "cboImportanceitem";
			this.layoutControlItem6.Size = new System.Drawing.Size(181, 43);
			this.layoutControlItem6.Text = "Importance";
			this.layoutControlItem6.TextLocation = DevExpress.Utils.Locations.Left;
			this.layoutControlItem6.TextSize = new System.Drawing.Size(100, 13);
			this.layoutControlItem6.Translate = "Importance";
			// 
			// layoutControlItem7
			// 
			this.layoutControlItem7.Control = this.txtFunction;
			this.layoutControlItem7.Location = new System.Drawing.Point(0, 24);
			this.layoutControlItem7.Name = "txtFunctionitem";
			this.layoutControlItem7.Size = new System.Drawing.Size(320, 24);
			this.layoutControlItem7.Text = "Department";
			this.layoutControlItem7.TextLocation = DevExpress.Utils.Locations.Left;
			this.layoutControlItem7.TextSize = new System.Drawing.Size(100, 13);
			this.layoutControlItem7.Translate = "Department";
			// 
			// layoutControlItem8
			// 
			this.layoutControlItem8.Control = this.jalsaRenNumericBox1;
			this.layoutControlItem8.Location = new System.Drawing.Point(0, 144);
			this.layoutControlItem8.Name = "jalsaRenNumericBox1item";
			this.layoutControlItem8.Size = new System.Drawing.Size(181, 24);
			this.layoutControlItem8.Text = "NumberOfEmployees";
			this.layoutControlItem8.TextLocation = DevExpress.Utils.Locations.Left;
			this.layoutControlItem8.TextSize = new System.Drawing.Size(100, 13);
			this.layoutControlItem8.Translate = "NumberOfEmployees";
			// 
			// layoutControlItem9
			// 
			this.layoutControlItem9.Control = this.txtAccountNumber;
			this.layoutControlItem9.Location = new System.Drawing.Point(0, 48);
			this.layoutControlItem9.Name = "txtAccountNumberitem";
			this.layoutControlItem9.Size = new System.Drawing.Size(320, 24);
			this.layoutControlItem9.Text = "AccountNumber";
			this.layoutControlItem9.TextLocation = DevExpress.Utils.Locations.Left;
			this.layoutControlItem9.TextSize = new System.Drawing.Size(100, 13);
			this.layoutControlItem9.Translate = "AccountNumber";
			// 
			// layoutControlItem10
			// 
			this.layoutControlItem10.Control = this.txtReversal;
			this.layoutControlItem10.Location = new System.Drawing.Point(0, 120);
			this.layoutControlItem10.Name = "txtReversalitem";
			this.layoutControlItem10.Size = new System.Drawing.Size(181, 24);
			this.layoutControlItem10.Text = "Reversal";
			this.layoutControlItem10.TextLocation = DevExpress.Utils.Locations.Left;
			this.layoutControlItem10.TextSize = new System.Drawing.Size(100, 13);
			this.layoutControlItem10.Translate = "Reversal";
			// 
			// licVatNumber
			// 
			this.licVatNumber.Control = this.txtVatNumber;
			this.licVatNumber.Location = new System.Drawing.Point(0, 96);
			this.licVatNumber.Name = "txtVatNumberitem";
			this.licVatNumber.Size = new System.Drawing.Size(320, 24);
			this.licVatNumber.Text = "VatNumber";
			this.licVatNumber.TextLocation = DevExpress.Utils.Locations.Left;
			this.licVatNumber.TextSize = new System.Drawing.Size(100, 13);
			this.licVatNumber.Translate = "VatNumber";
			// 
			// licIdentificationNumber
			// 
			this.licIdentificationNumber.Control = this.txtIdentificationNumber;
			this.licIdentificationNumber.Location = new System.Drawing.Point(0, 72);
			this.licIdentificationNumber.Name = "txtIdentificationNumberitem";
			this.licIdentificationNumber.Size = new System.Drawing.Size(320, 24);
			this.licIdentificationNumber.Text = "IdentificationNumber";
			this.licIdentificationNumber.TextLocation = DevExpress.Utils.Locations.Left;
			this.licIdentificationNumber.TextSize = new System.Drawing.Size(100, 13);
			this.licIdentificationNumber.Translate = "IdentificationNumber";
			// 
			// licCompanyName
			// 
			this.licCompanyName.Control = this.txtCompanyName;
			this.licCompanyName.Location = new System.Drawing.Point(0, 0);
			this.licCompanyName.Name = "txtCompanyNameitem";
			this.licCompanyName.Size = new System.Drawing.Size(320, 24);
			this.licCompanyName.Text = "CompanyName";
			this.licCompanyName.TextLocation = DevExpress.Utils.Locations.Left;
			this.licCompanyName.TextSize = new System.Drawing.Size(100, 13);
			this.licCompanyName.Translate = "CompanyName";
			// 
			// layoutControlItem14
			// 
			this.layoutControlItem14.Control = this.chbCompetitor;
			this.layoutControlItem14.Location = new System.Drawing.Point(191, 168);
			this.layoutControlItem14.Name = "chbCompetitoritem";
			this.layoutControlItem14.Size = new System.Drawing.Size(129, 43);
			this.layoutControlItem14.Text = "Competitor";
			this.layoutControlItem14.TextSize = new System.Drawing.Size(100, 13);
			this.layoutControlItem14.Translate = "Competitor";
			// 
			// layoutControlItem15
			// 
			this.layoutControlItem15.Control = this.chbPurchaser;
			this.layoutControlItem15.Location = new System.Drawing.Point(191, 120);
			this.layoutControlItem15.Name = "chbPurchaseritem";
			this.layoutControlItem15.Size = new System.Drawing.Size(129, 24);
			this.layoutControlItem15.Text = "Purchaser";
			this.layoutControlItem15.TextSize = new System.Drawing.Size(100, 13);
			this.layoutControlItem15.Translate = "Purchaser";
			// 
			// layoutControlItem16
			// 
			this.layoutControlItem16.Control = this.chbSupplier;
			this.layoutControlItem16.Location = new System.Drawing.Point(191, 144);
			this.layoutControlItem16.Name = "chbSupplieritem";
			this.layoutControlItem16.Size = new System.Drawing.Size(129, 24);
            this.layoutControlItem16.Text="Supplier";
			this.layoutControlItem16.TextSize = new System.Drawing.Size(100, 13);
            this.layoutControlItem16.Translate="Supplier";
			// 
			// emptySpaceItem3
			// 
			this.emptySpaceItem3.AllowHotTrack = false;
			this.emptySpaceItem3.Location = new System.Drawing.Point(181, 120);
			this.emptySpaceItem3.MaxSize = new System.Drawing.Size(10, 0);
			this.emptySpaceItem3.MinSize = new System.Drawing.Size(10, 10);
			this.emptySpaceItem3.Name = "emptySpaceItem3";
			this.emptySpaceItem3.Size = new System.Drawing.Size(10, 91);
			this.emptySpaceItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
			// 
			// layoutControlGroup4
			// 
			this.layoutControlGroup4.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem17,
            this.layoutControlItem18,
            this.emptySpaceItem1,
            this.layoutControlItem32,
            this.layoutControlItem20,
            this.emptySpaceItem4});
			this.layoutControlGroup4.Location = new System.Drawing.Point(339, 256);
			this.layoutControlGroup4.Name = "grpMarketingInfoitem";
			this.layoutControlGroup4.Size = new System.Drawing.Size(676, 117);
			this.layoutControlGroup4.Text = "MarketingInformation";
			this.layoutControlGroup4.Translate = "MarketingInformation";
			// 
			// layoutControlItem17
			// 
			this.layoutControlItem17.Control = this.txtLineOfBusiness;
			this.layoutControlItem17.Location = new System.Drawing.Point(0, 24);
			this.layoutControlItem17.Name = "txtLineOfBusinessitem";
			this.layoutControlItem17.Size = new System.Drawing.Size(329, 48);
			this.layoutControlItem17.Text = "LineOfBusiness";
			this.layoutControlItem17.TextLocation = DevExpress.Utils.Locations.Left;
			this.layoutControlItem17.TextSize = new System.Drawing.Size(102, 13);
			this.layoutControlItem17.Translate = "LineOfBusiness";
			// 
			// layoutControlItem18
			// 
			this.layoutControlItem18.Control = this.cboFirstContact;
			this.layoutControlItem18.Location = new System.Drawing.Point(0, 0);
			this.layoutControlItem18.Name = "cboFirstContactitem";
			this.layoutControlItem18.Size = new System.Drawing.Size(329, 24);
			this.layoutControlItem18.Text = "FirstContact";
			this.layoutControlItem18.TextLocation = DevExpress.Utils.Locations.Left;
			this.layoutControlItem18.TextSize = new System.Drawing.Size(102, 13);
			this.layoutControlItem18.Translate = "FirstContact";
			// 
			// emptySpaceItem1
			// 
			this.emptySpaceItem1.AllowHotTrack = false;
			this.emptySpaceItem1.Location = new System.Drawing.Point(329, 0);
			this.emptySpaceItem1.MaxSize = new System.Drawing.Size(10, 0);
			this.emptySpaceItem1.MinSize = new System.Drawing.Size(10, 10);
			this.emptySpaceItem1.Name = "emptySpaceItem1";
			this.emptySpaceItem1.Size = new System.Drawing.Size(10, 72);
			this.emptySpaceItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
			// 
			// layoutControlItem32
			// 
			this.layoutControlItem32.Control = this.txtMailingListOther;
			this.layoutControlItem32.Location = new System.Drawing.Point(339, 24);
			this.layoutControlItem32.Name = "layoutControlItem32";
			this.layoutControlItem32.Size = new System.Drawing.Size(313, 48);
			this.layoutControlItem32.Text = "MailingListOtherValue";
			this.layoutControlItem32.TextSize = new System.Drawing.Size(102, 13);
            this.layoutControlItem32.Translate="MailingListOtherValue";
			// 
			// layoutControlItem20
			// 
			this.layoutControlItem20.Control = this.chkEmailOptOut;
			this.layoutControlItem20.Location = new System.Drawing.Point(339, 0);
			this.layoutControlItem20.Name = "chkMailingListEmailitem";
			this.layoutControlItem20.Size = new System.Drawing.Size(131, 24);
			this.layoutControlItem20.Text = "EmailOptOut";
			this.layoutControlItem20.TextSize = new System.Drawing.Size(102, 13);
			this.layoutControlItem20.Translate = "EmailOptOut";
			// 
			// emptySpaceItem4
			// 
			this.emptySpaceItem4.AllowHotTrack = false;
			this.emptySpaceItem4.Location = new System.Drawing.Point(470, 0);
			this.emptySpaceItem4.Name = "emptySpaceItem4";
			this.emptySpaceItem4.Size = new System.Drawing.Size(182, 24);
			this.emptySpaceItem4.TextSize = new System.Drawing.Size(0, 0);
			// 
			// layoutControlGroup5
			// 
			this.layoutControlGroup5.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem21,
            this.layoutControlItem22,
            this.layoutControlItem23,
            this.layoutControlItem24,
            this.layoutControlItem25,
            this.layoutControlItem26,
            this.layoutControlItem27,
            this.layoutControlItem28});
			this.layoutControlGroup5.Location = new System.Drawing.Point(598, 0);
			this.layoutControlGroup5.Name = "grpContactInformationitem";
			this.layoutControlGroup5.Size = new System.Drawing.Size(417, 256);
			this.layoutControlGroup5.Text = "ContactInformation";
			this.layoutControlGroup5.Translate = "ContactInformation";
			// 
			// layoutControlItem21
			// 
			this.layoutControlItem21.Control = this.txtMobile;
			this.layoutControlItem21.Location = new System.Drawing.Point(0, 24);
			this.layoutControlItem21.Name = "jalsaRenPhoneBoxitem";
			this.layoutControlItem21.Size = new System.Drawing.Size(393, 24);
			this.layoutControlItem21.Text = "Mobile";
			this.layoutControlItem21.TextLocation = DevExpress.Utils.Locations.Left;
			this.layoutControlItem21.TextSize = new System.Drawing.Size(50, 13);
			this.layoutControlItem21.Translate = "Mobile";
			// 
			// layoutControlItem22
			// 
			this.layoutControlItem22.Control = this.jalsaRenICQBox1;
			this.layoutControlItem22.Location = new System.Drawing.Point(0, 120);
			this.layoutControlItem22.Name = "jalsaRenICQBoxitem";
			this.layoutControlItem22.Size = new System.Drawing.Size(393, 24);
			this.layoutControlItem22.Text = "ICQ";
			this.layoutControlItem22.TextLocation = DevExpress.Utils.Locations.Left;
			this.layoutControlItem22.TextSize = new System.Drawing.Size(50, 13);
			this.layoutControlItem22.Translate = "ICQ";
			// 
			// layoutControlItem23
			// 
			this.layoutControlItem23.Control = this.jalsaRenMSNBox1;
			this.layoutControlItem23.Location = new System.Drawing.Point(0, 144);
			this.layoutControlItem23.Name = "jalsaRenMSNBoxitem";
			this.layoutControlItem23.Size = new System.Drawing.Size(393, 24);
			this.layoutControlItem23.Text = "MSN";
			this.layoutControlItem23.TextLocation = DevExpress.Utils.Locations.Left;
			this.layoutControlItem23.TextSize = new System.Drawing.Size(50, 13);
			this.layoutControlItem23.Translate = "MSN";
			// 
			// layoutControlItem24
			// 
			this.layoutControlItem24.Control = this.jalsaRenSkypeBox1;
			this.layoutControlItem24.Location = new System.Drawing.Point(0, 168);
			this.layoutControlItem24.Name = "jalsaRenSkypeBoxitem";
			this.layoutControlItem24.Size = new System.Drawing.Size(393, 43);
			this.layoutControlItem24.Text = "Skype";
			this.layoutControlItem24.TextLocation = DevExpress.Utils.Locations.Left;
			this.layoutControlItem24.TextSize = new System.Drawing.Size(50, 13);
			this.layoutControlItem24.Translate = "Skype";
			// 
			// layoutControlItem25
			// 
			this.layoutControlItem25.Control = this.txtEmail;
			this.layoutControlItem25.Location = new System.Drawing.Point(0, 96);
			this.layoutControlItem25.Name = "txtEmailitem";
			this.layoutControlItem25.Size = new System.Drawing.Size(393, 24);
			this.layoutControlItem25.Text = "Email";
			this.layoutControlItem25.TextLocation = DevExpress.Utils.Locations.Left;
			this.layoutControlItem25.TextSize = new System.Drawing.Size(50, 13);
			this.layoutControlItem25.Translate = "Email";
			// 
			// layoutControlItem26
			// 
			this.layoutControlItem26.Control = this.txtWWW;
			this.layoutControlItem26.Location = new System.Drawing.Point(0, 72);
			this.layoutControlItem26.Name = "txtWWWitem";
			this.layoutControlItem26.Size = new System.Drawing.Size(393, 24);
			this.layoutControlItem26.Text = "WWW";
			this.layoutControlItem26.TextLocation = DevExpress.Utils.Locations.Left;
			this.layoutControlItem26.TextSize = new System.Drawing.Size(50, 13);
			this.layoutControlItem26.Translate = "WWW";
			// 
			// layoutControlItem27
			// 
			this.layoutControlItem27.Control = this.txtBusinessTelephoneNumber;
			this.layoutControlItem27.Location = new System.Drawing.Point(0, 0);
			this.layoutControlItem27.Name = "item0";
			this.layoutControlItem27.Size = new System.Drawing.Size(393, 24);
			this.layoutControlItem27.Text = "Telephone";
			this.layoutControlItem27.TextLocation = DevExpress.Utils.Locations.Left;
			this.layoutControlItem27.TextSize = new System.Drawing.Size(50, 13);
			this.layoutControlItem27.Translate = "Telephone";
			// 
			// layoutControlItem28
			// 
			this.layoutControlItem28.Control = this.txtFaxTelephoneNumber;
			this.layoutControlItem28.Location = new System.Drawing.Point(0, 48);
			this.layoutControlItem28.Name = "item1";
			this.layoutControlItem28.Size = new System.Drawing.Size(393, 24);
			this.layoutControlItem28.Text = "Fax";
			this.layoutControlItem28.TextLocation = DevExpress.Utils.Locations.Left;
			this.layoutControlItem28.TextSize = new System.Drawing.Size(50, 13);
			this.layoutControlItem28.Translate = "Fax";
			// 
			// layoutControlGroup6
			// 
			this.layoutControlGroup6.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.tabbedControlGroup1});
			this.layoutControlGroup6.Location = new System.Drawing.Point(344, 0);
			this.layoutControlGroup6.Name = "langGroupBox4item";
			this.layoutControlGroup6.Size = new System.Drawing.Size(254, 256);
			this.layoutControlGroup6.Text = "ContactAddress";
			this.layoutControlGroup6.Translate = "ContactAddress";
			// 
			// tabbedControlGroup1
			// 
			this.tabbedControlGroup1.Location = new System.Drawing.Point(0, 0);
			this.tabbedControlGroup1.Name = "tabAddressitem";
			this.tabbedControlGroup1.SelectedTabPage = this.layoutControlGroup7;
			this.tabbedControlGroup1.Size = new System.Drawing.Size(230, 211);
			this.tabbedControlGroup1.TabPages.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlGroup7,
            this.layoutControlGroup8,
            this.layoutControlGroup9});
			this.tabbedControlGroup1.Text = "tabAddressitem";
			this.tabbedControlGroup1.Translate = "AddressesTabs";
			// 
			// layoutControlGroup7
			// 
			this.layoutControlGroup7.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciAddress1Street,
            this.lciAddress1City,
            this.lciAddress1Region,
            this.lciAddress1ZIP,
            this.lciAddress1Country,
            this.lciAddress1POBox,
            this.AddressZipEmptySpaceItem1});
			this.layoutControlGroup7.Location = new System.Drawing.Point(0, 0);
			this.layoutControlGroup7.Name = "layoutControlGroup7";
			this.layoutControlGroup7.Size = new System.Drawing.Size(206, 164);
			this.layoutControlGroup7.Text = "Address1";
			this.layoutControlGroup7.Translate = "Address1";
			// 
			// lciAddress1Street
			// 
			this.lciAddress1Street.Control = this.txtAddress1Street;
			this.lciAddress1Street.CustomizationTextSuffixTranslate = "Address1Name";
			this.lciAddress1Street.Location = new System.Drawing.Point(0, 0);
			this.lciAddress1Street.Name = "lciAddress1Street";
			this.lciAddress1Street.Size = new System.Drawing.Size(206, 44);
			this.lciAddress1Street.Text = "Street";
			this.lciAddress1Street.TextLocation = DevExpress.Utils.Locations.Left;
			this.lciAddress1Street.TextSize = new System.Drawing.Size(39, 13);
			this.lciAddress1Street.Translate = "Street";
			// 
			// lciAddress1City
			// 
			this.lciAddress1City.Control = this.txtAddress1City;
			this.lciAddress1City.CustomizationTextSuffixTranslate = "Address1Name";
			this.lciAddress1City.Location = new System.Drawing.Point(0, 44);
			this.lciAddress1City.Name = "lciAddress1City";
			this.lciAddress1City.Size = new System.Drawing.Size(206, 24);
			this.lciAddress1City.Text = "City";
			this.lciAddress1City.TextLocation = DevExpress.Utils.Locations.Left;
			this.lciAddress1City.TextSize = new System.Drawing.Size(39, 13);
			this.lciAddress1City.Translate = "City";
			// 
			// lciAddress1Region
			// 
			this.lciAddress1Region.Control = this.txtAddress1State;
			this.lciAddress1Region.CustomizationTextSuffixTranslate = "Address1Name";
			this.lciAddress1Region.Location = new System.Drawing.Point(0, 68);
			this.lciAddress1Region.Name = "lciAddress1Region";
			this.lciAddress1Region.Size = new System.Drawing.Size(206, 24);
			this.lciAddress1Region.Text = "Region";
			this.lciAddress1Region.TextLocation = DevExpress.Utils.Locations.Left;
			this.lciAddress1Region.TextSize = new System.Drawing.Size(39, 13);
			this.lciAddress1Region.Translate = "Region";
			// 
			// lciAddress1ZIP
			// 
			this.lciAddress1ZIP.Control = this.txtAddress1PostalCode;
			this.lciAddress1ZIP.CustomizationTextSuffixTranslate = "Address1Name";
			this.lciAddress1ZIP.Location = new System.Drawing.Point(0, 92);
			this.lciAddress1ZIP.Name = "lciAddress1ZIP";
			this.lciAddress1ZIP.Size = new System.Drawing.Size(128, 24);
			this.lciAddress1ZIP.Text = "ZIP";
			this.lciAddress1ZIP.TextLocation = DevExpress.Utils.Locations.Left;
			this.lciAddress1ZIP.TextSize = new System.Drawing.Size(39, 13);
			this.lciAddress1ZIP.Translate = "ZIP";
			// 
			// lciAddress1Country
			// 
			this.lciAddress1Country.Control = this.cboAddress1Country;
			this.lciAddress1Country.CustomizationTextSuffixTranslate = "Address1Name";
			this.lciAddress1Country.Location = new System.Drawing.Point(0, 116);
			this.lciAddress1Country.Name = "lciAddress1Country";
			this.lciAddress1Country.Size = new System.Drawing.Size(206, 24);
			this.lciAddress1Country.Text = "Country";
			this.lciAddress1Country.TextLocation = DevExpress.Utils.Locations.Left;
			this.lciAddress1Country.TextSize = new System.Drawing.Size(39, 13);
			this.lciAddress1Country.Translate = "Country";
			// 
			// lciAddress1POBox
			// 
			this.lciAddress1POBox.Control = this.txtAddress1POBox;
			this.lciAddress1POBox.CustomizationTextSuffixTranslate = "Address1Name";
			this.lciAddress1POBox.Location = new System.Drawing.Point(0, 140);
			this.lciAddress1POBox.Name = "lciAddress1POBox";
			this.lciAddress1POBox.Size = new System.Drawing.Size(206, 24);
			this.lciAddress1POBox.Text = "POBox";
			this.lciAddress1POBox.TextLocation = DevExpress.Utils.Locations.Left;
			this.lciAddress1POBox.TextSize = new System.Drawing.Size(39, 13);
			this.lciAddress1POBox.Translate = "POBox";
			// 
			// AddressZipEmptySpaceItem1
			// 
			this.AddressZipEmptySpaceItem1.AllowHotTrack = false;
			this.AddressZipEmptySpaceItem1.CustomizationFormText = "AddressZipEmptySpaceItem1";
			this.AddressZipEmptySpaceItem1.Location = new System.Drawing.Point(128, 92);
			this.AddressZipEmptySpaceItem1.Name = "AddressZipEmptySpaceItem1";
			this.AddressZipEmptySpaceItem1.Size = new System.Drawing.Size(78, 24);
			this.AddressZipEmptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
			// 
			// layoutControlGroup8
			// 
			this.layoutControlGroup8.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciAddress2Street,
            this.lciAddress2City,
            this.lciAddress2Region,
            this.lciAddress2ZIP,
            this.AddressZipEmptySpaceItem2,
            this.lciAddress2Country,
            this.lciAddress2POBox});
			this.layoutControlGroup8.Location = new System.Drawing.Point(0, 0);
			this.layoutControlGroup8.Name = "layoutControlGroup8";
			this.layoutControlGroup8.Size = new System.Drawing.Size(206, 164);
			this.layoutControlGroup8.Text = "Address2";
			this.layoutControlGroup8.Translate = "Address2";
			// 
			// lciAddress2Street
			// 
			this.lciAddress2Street.Control = this.txtAddress2Street;
			this.lciAddress2Street.CustomizationTextSuffixTranslate = "Address2Name";
			this.lciAddress2Street.Location = new System.Drawing.Point(0, 0);
			this.lciAddress2Street.Name = "lciAddress2Street";
			this.lciAddress2Street.Size = new System.Drawing.Size(206, 44);
			this.lciAddress2Street.Text = "Street";
			this.lciAddress2Street.TextLocation = DevExpress.Utils.Locations.Left;
			this.lciAddress2Street.TextSize = new System.Drawing.Size(39, 13);
			this.lciAddress2Street.Translate = "Street";
			// 
			// lciAddress2City
			// 
			this.lciAddress2City.Control = this.txtAddress2City;
			this.lciAddress2City.CustomizationTextSuffixTranslate = "Address2Name";
			this.lciAddress2City.Location = new System.Drawing.Point(0, 44);
			this.lciAddress2City.Name = "lciAddress2City";
			this.lciAddress2City.Size = new System.Drawing.Size(206, 24);
			this.lciAddress2City.Text = "City";
			this.lciAddress2City.TextLocation = DevExpress.Utils.Locations.Left;
			this.lciAddress2City.TextSize = new System.Drawing.Size(39, 13);
			this.lciAddress2City.Translate = "City";
			// 
			// lciAddress2Region
			// 
			this.lciAddress2Region.Control = this.txtAddress2State;
			this.lciAddress2Region.CustomizationTextSuffixTranslate = "Address2Name";
			this.lciAddress2Region.Location = new System.Drawing.Point(0, 68);
			this.lciAddress2Region.Name = "lciAddress2Region";
			this.lciAddress2Region.Size = new System.Drawing.Size(206, 24);
			this.lciAddress2Region.Text = "Region";
			this.lciAddress2Region.TextLocation = DevExpress.Utils.Locations.Left;
			this.lciAddress2Region.TextSize = new System.Drawing.Size(39, 13);
			this.lciAddress2Region.Translate = "Region";
			// 
			// lciAddress2ZIP
			// 
			this.lciAddress2ZIP.Control = this.txtAddress2PostalCode;
			this.lciAddress2ZIP.CustomizationTextSuffixTranslate = "Address2Name";
			this.lciAddress2ZIP.Location = new System.Drawing.Point(0, 92);
			this.lciAddress2ZIP.Name = "lciAddress2ZIP";
			this.lciAddress2ZIP.Size = new System.Drawing.Size(128, 24);
			this.lciAddress2ZIP.Text = "ZIP";
			this.lciAddress2ZIP.TextLocation = DevExpress.Utils.Locations.Left;
			this.lciAddress2ZIP.TextSize = new System.Drawing.Size(39, 13);
			this.lciAddress2ZIP.Translate = "ZIP";
			// 
			// AddressZipEmptySpaceItem2
			// 
			this.AddressZipEmptySpaceItem2.AllowHotTrack = false;
			this.AddressZipEmptySpaceItem2.CustomizationFormText = "AddressZipEmptySpaceItem2";
			this.AddressZipEmptySpaceItem2.Location = new System.Drawing.Point(128, 92);
			this.AddressZipEmptySpaceItem2.Name = "AddressZipEmptySpaceItem2";
			this.AddressZipEmptySpaceItem2.Size = new System.Drawing.Size(78, 24);
			this.AddressZipEmptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
			// 
			// lciAddress2Country
			// 
			this.lciAddress2Country.Control = this.cboAddress2Country;
			this.lciAddress2Country.CustomizationTextSuffixTranslate = "Address2Name";
			this.lciAddress2Country.Location = new System.Drawing.Point(0, 116);
			this.lciAddress2Country.Name = "lciAddress2Country";
			this.lciAddress2Country.Size = new System.Drawing.Size(206, 24);
			this.lciAddress2Country.Text = "Country";
			this.lciAddress2Country.TextLocation = DevExpress.Utils.Locations.Left;
			this.lciAddress2Country.TextSize = new System.Drawing.Size(39, 13);
			this.lciAddress2Country.Translate = "Country";
			// 
			// lciAddress2POBox
			// 
			this.lciAddress2POBox.Control = this.txtAddress2POBox;
			this.lciAddress2POBox.CustomizationTextSuffixTranslate = "Address2Name";
			this.lciAddress2POBox.Location = new System.Drawing.Point(0, 140);
			this.lciAddress2POBox.Name = "lciAddress2POBox";
			this.lciAddress2POBox.Size = new System.Drawing.Size(206, 24);
			this.lciAddress2POBox.Text = "POBox";
			this.lciAddress2POBox.TextLocation = DevExpress.Utils.Locations.Left;
			this.lciAddress2POBox.TextSize = new System.Drawing.Size(39, 13);
			this.lciAddress2POBox.Translate = "POBox";
			// 
			// layoutControlGroup9
			// 
			this.layoutControlGroup9.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciAddress3Street,
            this.lciAddress3City,
            this.lciAddress3Region,
            this.lciAddress3ZIP,
            this.AddressZipEmptySpaceItem3,
            this.lciAddress3Country,
            this.lciAddress3POBox});
			this.layoutControlGroup9.Location = new System.Drawing.Point(0, 0);
			this.layoutControlGroup9.Name = "layoutControlGroup9";
			this.layoutControlGroup9.Size = new System.Drawing.Size(206, 164);
			this.layoutControlGroup9.Text = "Address3";
			this.layoutControlGroup9.Translate = "Address3";
			// 
			// lciAddress3Street
			// 
			this.lciAddress3Street.Control = this.txtAddress3Street;
			this.lciAddress3Street.CustomizationTextSuffixTranslate = "Address3Name";
			this.lciAddress3Street.Location = new System.Drawing.Point(0, 0);
			this.lciAddress3Street.Name = "lciAddress3Street";
			this.lciAddress3Street.Size = new System.Drawing.Size(206, 44);
			this.lciAddress3Street.Text = "Street";
			this.lciAddress3Street.TextLocation = DevExpress.Utils.Locations.Left;
			this.lciAddress3Street.TextSize = new System.Drawing.Size(39, 13);
			this.lciAddress3Street.Translate = "Street";
			// 
			// lciAddress3City
			// 
			this.lciAddress3City.Control = this.txtAddress3City;
			this.lciAddress3City.CustomizationTextSuffixTranslate = "Address3Name";
			this.lciAddress3City.Location = new System.Drawing.Point(0, 44);
			this.lciAddress3City.Name = "lciAddress3City";
			this.lciAddress3City.Size = new System.Drawing.Size(206, 24);
			this.lciAddress3City.Text = "City";
			this.lciAddress3City.TextLocation = DevExpress.Utils.Locations.Left;
			this.lciAddress3City.TextSize = new System.Drawing.Size(39, 13);
			this.lciAddress3City.Translate = "City";
			// 
			// lciAddress3Region
			// 
			this.lciAddress3Region.Control = this.txtAddress3State;
			this.lciAddress3Region.CustomizationTextSuffixTranslate = "Address3Name";
			this.lciAddress3Region.Location = new System.Drawing.Point(0, 68);
			this.lciAddress3Region.Name = "lciAddress3Region";
			this.lciAddress3Region.Size = new System.Drawing.Size(206, 24);
			this.lciAddress3Region.Text = "Region";
			this.lciAddress3Region.TextLocation = DevExpress.Utils.Locations.Left;
			this.lciAddress3Region.TextSize = new System.Drawing.Size(39, 13);
			this.lciAddress3Region.Translate = "Region";
			// 
			// lciAddress3ZIP
			// 
			this.lciAddress3ZIP.Control = this.txtAddress3PostalCode;
			this.lciAddress3ZIP.CustomizationTextSuffixTranslate = "Address3Name";
			this.lciAddress3ZIP.Location = new System.Drawing.Point(0, 92);
			this.lciAddress3ZIP.Name = "lciAddress3ZIP";
			this.lciAddress3ZIP.Size = new System.Drawing.Size(128, 24);
			this.lciAddress3ZIP.Text = "ZIP";
			this.lciAddress3ZIP.TextLocation = DevExpress.Utils.Locations.Left;
			this.lciAddress3ZIP.TextSize = new System.Drawing.Size(39, 13);
			this.lciAddress3ZIP.Translate = "ZIP";
			// 
			// AddressZipEmptySpaceItem3
			// 
			this.AddressZipEmptySpaceItem3.AllowHotTrack = false;
			this.AddressZipEmptySpaceItem3.CustomizationFormText = "AddressZipEmptySpaceItem3";
			this.AddressZipEmptySpaceItem3.Location = new System.Drawing.Point(128, 92);
			this.AddressZipEmptySpaceItem3.Name = "AddressZipEmptySpaceItem3";
			this.AddressZipEmptySpaceItem3.Size = new System.Drawing.Size(78, 24);
			this.AddressZipEmptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
			// 
			// lciAddress3Country
			// 
			this.lciAddress3Country.Control = this.cboAddress3Country;
			this.lciAddress3Country.CustomizationTextSuffixTranslate = "Address3Name";
			this.lciAddress3Country.Location = new System.Drawing.Point(0, 116);
			this.lciAddress3Country.Name = "lciAddress3Country";
			this.lciAddress3Country.Size = new System.Drawing.Size(206, 24);
			this.lciAddress3Country.Text = "Country";
			this.lciAddress3Country.TextLocation = DevExpress.Utils.Locations.Left;
			this.lciAddress3Country.TextSize = new System.Drawing.Size(39, 13);
			this.lciAddress3Country.Translate = "Country";
			// 
			// lciAddress3POBox
			// 
			this.lciAddress3POBox.Control = this.txtAddress3POBox;
			this.lciAddress3POBox.CustomizationTextSuffixTranslate = "Address3Name";
			this.lciAddress3POBox.Location = new System.Drawing.Point(0, 140);
			this.lciAddress3POBox.Name = "lciAddress3POBox";
			this.lciAddress3POBox.Size = new System.Drawing.Size(206, 24);
			this.lciAddress3POBox.Text = "POBox";
			this.lciAddress3POBox.TextLocation = DevExpress.Utils.Locations.Left;
			this.lciAddress3POBox.TextSize = new System.Drawing.Size(39, 13);
			this.lciAddress3POBox.Translate = "POBox";
			// 
			// layoutControlGroup11
			// 
			this.layoutControlGroup11.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1});
			this.layoutControlGroup11.Location = new System.Drawing.Point(0, 373);
			this.layoutControlGroup11.Name = "layoutControlGroup11";
			this.layoutControlGroup11.Size = new System.Drawing.Size(440, 75);
			this.layoutControlGroup11.Text = "Note";
			this.layoutControlGroup11.Translate = "Note";
			// 
			// layoutControlItem1
			// 
			this.layoutControlItem1.Control = this.txtNote;
			this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
			this.layoutControlItem1.Name = "layoutControlItem1";
			this.layoutControlItem1.Size = new System.Drawing.Size(416, 30);
			this.layoutControlItem1.Text = "Note";
			this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem1.TextVisible = false;
			this.layoutControlItem1.Translate = "Note";
			// 
			// splitterItem2
			// 
			this.splitterItem2.AllowHotTrack = true;
			this.splitterItem2.CustomFieldsLayoutControl =this.layoutControlItem19;
			this.splitterItem2.Inverted = true;
			this.splitterItem2.IsCollapsible = DevExpress.Utils.DefaultBoolean.True;
			this.splitterItem2.Location = new System.Drawing.Point(440, 373);
			this.splitterItem2.Name = "splitterItem2";
			this.splitterItem2.NoteLayoutControlGroup = this.layoutControlGroup11;
			this.splitterItem2.RegistryName = "jalsaRenCustomFieldsControl";
			this.splitterItem2.Size = new System.Drawing.Size(10, 75);
			// 
			// layoutControlItem19
			// 
			this.layoutControlItem19.Location = new System.Drawing.Point(450, 373);
			this.layoutControlItem19.Name = "layoutControlItem19";
			this.layoutControlItem19.Size = new System.Drawing.Size(565, 75);
			// 
			// ClassicItemDetailContainer
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.layoutControl);
			this.Name = "ClassicItemDetailContainer";
			this.Size = new System.Drawing.Size(1015, 448);
			((System.ComponentModel.ISupportInitialize)(this.deNextStep.Properties.CalendarTimeProperties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.deNextStep.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.deLastActivity.Properties.CalendarTimeProperties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.deLastActivity.Properties)).EndInit();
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
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.licVatNumber)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.licIdentificationNumber)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.licCompanyName)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem14)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem15)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem16)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem17)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem18)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem32)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem20)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem21)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem22)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem23)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem24)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem25)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem26)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem27)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem28)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup6)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tabbedControlGroup1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup7)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lciAddress1Street)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lciAddress1City)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lciAddress1Region)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lciAddress1ZIP)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lciAddress1Country)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lciAddress1POBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.AddressZipEmptySpaceItem1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup8)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lciAddress2Street)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lciAddress2City)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lciAddress2Region)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lciAddress2ZIP)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.AddressZipEmptySpaceItem2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lciAddress2Country)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lciAddress2POBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup9)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lciAddress3Street)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lciAddress3City)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lciAddress3Region)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lciAddress3ZIP)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.AddressZipEmptySpaceItem3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lciAddress3Country)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lciAddress3POBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup11)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.splitterItem2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem19)).EndInit();
			this.ResumeLayout(false);

        }
        #endregion
    }
}
