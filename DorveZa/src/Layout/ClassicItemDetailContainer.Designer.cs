using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Common.Lang;
using jalsaRen.Core.GUI.Lang;

namespace DorveZa.Layout {
    public class ClassicItemDetailContainer : ItemDetailContainerBase {

        public ClassicItemDetailContainer() {
            InitializeComponent();
        }

        public override jalsaRenOutlookFormLayoutControl LayoutControl {
            get {
                return layoutControl;
            }
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
  
        private void InitializeComponent() {
            this.txtNote = new jalsaRenRichEdit();
            this.layoutControl = new jalsaRenOutlookFormLayoutControl();
            this.lciIDCardNumber = new LangLayoutControlItem();
            this.lciType = new LangLayoutControlItem();
            this.layoutControlGroup1 = new PrintableLangLayoutControlGroup();
            this.layoutControlGroup2 = new PrintableLangLayoutControlGroup();
            this.layoutControlItem2 = new LangLayoutControlItem();
            this.layoutControlItem3 = new LangLayoutControlItem();
            this.layoutControlItem4 = new LangLayoutControlItem();
            this.layoutControlItem5 = new LangLayoutControlItem();
            this.layoutControlItem6 = new LangLayoutControlItem();
            this.layoutControlItem7 = new LangLayoutControlItem();
            this.layoutControlItem8 = new LangLayoutControlItem();
            this.layoutControlGroup3 = new PrintableLangLayoutControlGroup();
            this.layoutControlItem9 = new jalsaRen.Core.GUI.Common.Layout.InvisibleTextLayoutControlItem();
            this.layoutControlItem10 = new LangLayoutControlItem();
            this.layoutControlItem11 = new LangLayoutControlItem();
            this.layoutControlItem13 = new LangLayoutControlItem();
            this.layoutControlItem14 = new LangLayoutControlItem();
            this.layoutControlItem16 = new LangLayoutControlItem();
            this.layoutControlItem27 = new LangLayoutControlItem();
            this.lciJobTitle = new LangLayoutControlItem();
            this.lciProfilePhoto = new jalsaRen.Core.FormsCommon.Controls.SquarePhotoBoxLayoutControlItem();
            this.layoutControlGroup4 = new PrintableLangLayoutControlGroup();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.lcgCompanyData1 = new PrintableLangLayoutControlGroup();
            this.layoutControlItem25 = new LangLayoutControlItem();
            this.layoutControlItem24 = new LangLayoutControlItem();
            this.layoutControlItem26 = new LangLayoutControlItem();
            this.lcgCompanyData2 = new PrintableLangLayoutControlGroup();
            this.layoutControlItem23 = new LangLayoutControlItem();
            this.layoutControlItem21 = new LangLayoutControlItem();
            this.layoutControlItem22 = new LangLayoutControlItem();
            this.lcgCompanyData3 = new PrintableLangLayoutControlGroup();
            this.layoutControlItem20 = new LangLayoutControlItem();
            this.layoutControlItem19 = new LangLayoutControlItem();
            this.layoutControlItem18 = new LangLayoutControlItem();
            this.layoutControlGroup5 = new PrintableLangLayoutControlGroup();
            this.lciStreet = new LangLayoutControlItem();
            this.lciCity = new LangLayoutControlItem();
            this.lciRegion = new LangLayoutControlItem();
            this.lciZIP = new LangLayoutControlItem();
            this.lciCountry = new LangLayoutControlItem();
            this.lciPOBox = new LangLayoutControlItem();
            this.AddressZipEmptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlGroup11 = new PrintableLangLayoutControlGroup();
            this.layoutControlItem1 = new LangLayoutControlItem();
            this.splitterItem2 = new jalsaRen.Core.GUI.SmartControls.NoteAndCustomFieldsSplitterItem();
            this.layoutControlItem15 = new jalsaRen.Core.GUI.jalsaRenGeneralCustomFieldsLayoutItem();
            ((System.ComponentModel.ISupportInitialize)(this.txtMSN.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtICQ.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbxEmail2Address.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbxEmail1Address.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbxBirthPlace.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbxPersonalIdentificationNumber.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbxIDCardNumber.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtUserName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTransportMode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTimeAccessibility.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTravelDistance.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRemainingDaysOfHoliday.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbxHolidayLength.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbxHealthInsurance.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbxIdentificationNumber.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbxBankAccount.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtJobTitle.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picProfilePhoto.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPoBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPostalCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtStreet.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCity.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtState.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).BeginInit();
            this.layoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lciIDCardNumber)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem27)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciJobTitle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciProfilePhoto)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgCompanyData1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem25)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem24)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem26)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgCompanyData2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem23)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem21)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem22)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgCompanyData3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem20)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem19)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem18)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciStreet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciRegion)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciZIP)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCountry)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciPOBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.AddressZipEmptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem15)).BeginInit();
            this.SuspendLayout();
            // 
            // txtMSN
            // 
            this.txtMSN.Location = new System.Drawing.Point(676, 155);
            this.txtMSN.Size = new System.Drawing.Size(210, 20);
            this.txtMSN.StyleController = this.layoutControl;
            // 
            // txtBusinessTelephoneNumber
            // 
            this.txtBusinessTelephoneNumber.Location = new System.Drawing.Point(676, 35);
            this.txtBusinessTelephoneNumber.Size = new System.Drawing.Size(210, 20);
            // 
            // txtICQ
            // 
            this.txtICQ.Location = new System.Drawing.Point(676, 131);
            this.txtICQ.Size = new System.Drawing.Size(210, 20);
            this.txtICQ.StyleController = this.layoutControl;
            // 
            // txtMobileTelephoneNumber
            // 
            this.txtMobileTelephoneNumber.Location = new System.Drawing.Point(676, 59);
            this.txtMobileTelephoneNumber.Size = new System.Drawing.Size(210, 20);
            // 
            // txtSkype
            // 
            this.txtSkype.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.txtSkype.Appearance.Options.UseBackColor = true;
            this.txtSkype.Location = new System.Drawing.Point(676, 179);
            this.txtSkype.Size = new System.Drawing.Size(210, 20);
            // 
            // tbxEmail2Address
            // 
            this.tbxEmail2Address.Location = new System.Drawing.Point(676, 107);
            this.tbxEmail2Address.Size = new System.Drawing.Size(210, 20);
            this.tbxEmail2Address.StyleController = this.layoutControl;
            // 
            // tbxEmail1Address
            // 
            this.tbxEmail1Address.Location = new System.Drawing.Point(676, 83);
            this.tbxEmail1Address.Size = new System.Drawing.Size(210, 20);
            this.tbxEmail1Address.StyleController = this.layoutControl;
            // 
            // tbxFullName
            // 
            this.tbxFullName.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.tbxFullName.Appearance.Options.UseBackColor = true;
            this.tbxFullName.Location = new System.Drawing.Point(14, 59);
            this.tbxFullName.Size = new System.Drawing.Size(258, 20);
            this.tbxFullName.Space = 61;
            this.tbxFullName.TextToControlDistance = 10;
            // 
            // tbxBirthPlace
            // 
            this.tbxBirthPlace.Location = new System.Drawing.Point(165, 131);
            this.tbxBirthPlace.Size = new System.Drawing.Size(179, 20);
            this.tbxBirthPlace.StyleController = this.layoutControl;
            // 
            // cboFamilyStatus
            // 
            this.cboFamilyStatus.Location = new System.Drawing.Point(165, 179);
            this.cboFamilyStatus.Size = new System.Drawing.Size(179, 20);
            this.cboFamilyStatus.StyleController = this.layoutControl;
            // 
            // dtpBirthdate
            // 
            this.dtpBirthdate.EditValue = null;
            this.dtpBirthdate.Location = new System.Drawing.Point(165, 107);
            this.dtpBirthdate.Size = new System.Drawing.Size(179, 20);
            this.dtpBirthdate.StyleController = this.layoutControl;
            // 
            // tbxPersonalIdentificationNumber
            // 
            this.tbxPersonalIdentificationNumber.Location = new System.Drawing.Point(165, 155);
            this.tbxPersonalIdentificationNumber.Size = new System.Drawing.Size(179, 20);
            this.tbxPersonalIdentificationNumber.StyleController = this.layoutControl;
            // 
            // tbxIDCardNumber
            // 
            this.tbxIDCardNumber.StyleController = this.layoutControl;
            // 
            // txtUserName
            // 
            this.txtUserName.Location = new System.Drawing.Point(165, 35);
            this.txtUserName.Size = new System.Drawing.Size(107, 20);
            this.txtUserName.StyleController = this.layoutControl;
            // 
            // txtTransportMode
            // 
            this.txtTransportMode.Location = new System.Drawing.Point(716, 320);
            this.txtTransportMode.Size = new System.Drawing.Size(170, 20);
            this.txtTransportMode.StyleController = this.layoutControl;
            // 
            // txtTimeAccessibility
            // 
            this.txtTimeAccessibility.Location = new System.Drawing.Point(716, 296);
            this.txtTimeAccessibility.Size = new System.Drawing.Size(170, 20);
            this.txtTimeAccessibility.StyleController = this.layoutControl;
            // 
            // txtTravelDistance
            // 
            this.txtTravelDistance.Location = new System.Drawing.Point(716, 272);
            this.txtTravelDistance.Size = new System.Drawing.Size(170, 20);
            this.txtTravelDistance.StyleController = this.layoutControl;
            // 
            // txtRemainingDaysOfHoliday
            // 
            this.txtRemainingDaysOfHoliday.Location = new System.Drawing.Point(469, 296);
            this.txtRemainingDaysOfHoliday.Properties.Appearance.Options.UseTextOptions = true;
            this.txtRemainingDaysOfHoliday.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.txtRemainingDaysOfHoliday.Properties.Mask.EditMask = "##############0.00";
            this.txtRemainingDaysOfHoliday.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.txtRemainingDaysOfHoliday.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.txtRemainingDaysOfHoliday.Size = new System.Drawing.Size(144, 20);
            this.txtRemainingDaysOfHoliday.StyleController = this.layoutControl;
            // 
            // cboDateOfSalary
            // 
            this.cboDateOfSalary.Location = new System.Drawing.Point(469, 320);
            this.cboDateOfSalary.Size = new System.Drawing.Size(144, 20);
            this.cboDateOfSalary.StyleController = this.layoutControl;
            // 
            // nbxHolidayLength
            // 
            this.nbxHolidayLength.Location = new System.Drawing.Point(469, 272);
            this.nbxHolidayLength.Properties.Appearance.Options.UseTextOptions = true;
            this.nbxHolidayLength.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.nbxHolidayLength.Properties.Mask.EditMask = "##0.00";
            this.nbxHolidayLength.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.nbxHolidayLength.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.nbxHolidayLength.Size = new System.Drawing.Size(144, 20);
            this.nbxHolidayLength.StyleController = this.layoutControl;
            // 
            // tbxHealthInsurance
            // 
            this.tbxHealthInsurance.Location = new System.Drawing.Point(124, 296);
            this.tbxHealthInsurance.Size = new System.Drawing.Size(201, 20);
            this.tbxHealthInsurance.StyleController = this.layoutControl;
            // 
            // tbxIdentificationNumber
            // 
            this.tbxIdentificationNumber.Location = new System.Drawing.Point(124, 272);
            this.tbxIdentificationNumber.Size = new System.Drawing.Size(201, 20);
            this.tbxIdentificationNumber.StyleController = this.layoutControl;
            // 
            // tbxSupervisor
            // 
            this.tbxSupervisor.Location = new System.Drawing.Point(124, 320);
            this.tbxSupervisor.Size = new System.Drawing.Size(201, 20);
            this.tbxSupervisor.StyleController = this.layoutControl;
            // 
            // tbxBankAccount
            // 
            this.tbxBankAccount.Location = new System.Drawing.Point(165, 203);
            this.tbxBankAccount.Size = new System.Drawing.Size(179, 20);
            this.tbxBankAccount.StyleController = this.layoutControl;
            // 
            // txtJobTitle
            // 
            this.txtJobTitle.Location = new System.Drawing.Point(165, 83);
            this.txtJobTitle.Size = new System.Drawing.Size(107, 20);
            this.txtJobTitle.StyleController = this.layoutControl;
            // 
            // picProfilePhoto
            // 
            this.picProfilePhoto.Location = new System.Drawing.Point(276, 35);
            this.picProfilePhoto.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.picProfilePhoto.Properties.Appearance.Options.UseBackColor = true;
            this.picProfilePhoto.StyleController = this.layoutControl;
            // 
            // txtPoBox
            // 
            this.txtPoBox.Location = new System.Drawing.Point(421, 203);
            this.txtPoBox.Size = new System.Drawing.Size(148, 20);
            this.txtPoBox.StyleController = this.layoutControl;
            // 
            // cboCountry
            // 
            this.cboCountry.Location = new System.Drawing.Point(421, 179);
            this.cboCountry.Size = new System.Drawing.Size(148, 20);
            this.cboCountry.StyleController = this.layoutControl;
            // 
            // txtPostalCode
            // 
            this.txtPostalCode.Location = new System.Drawing.Point(421, 155);
            this.txtPostalCode.Size = new System.Drawing.Size(63, 20);
            this.txtPostalCode.StyleController = this.layoutControl;
            // 
            // txtStreet
            // 
            this.txtStreet.Location = new System.Drawing.Point(421, 35);
            this.txtStreet.Size = new System.Drawing.Size(148, 68);
            this.txtStreet.StyleController = this.layoutControl;
            // 
            // txtCity
            // 
            this.txtCity.Location = new System.Drawing.Point(421, 107);
            this.txtCity.Size = new System.Drawing.Size(148, 20);
            this.txtCity.StyleController = this.layoutControl;
            // 
            // txtState
            // 
            this.txtState.Location = new System.Drawing.Point(421, 131);
            this.txtState.Size = new System.Drawing.Size(148, 20);
            this.txtState.StyleController = this.layoutControl;
            // 
            // cboType
            // 
            this.cboType.StyleController = this.layoutControl;
            this.cboType.TabIndex = 27;
            // 
            // txtNote
            // 
            this.txtNote.ActiveViewType = DevExpress.XtraRichEdit.RichEditViewType.Simple;
            this.txtNote.AllowDrop = false;
            this.txtNote.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.txtNote.Field = "Note";
            this.txtNote.LayoutUnit = DevExpress.XtraRichEdit.DocumentLayoutUnit.Pixel;
            this.txtNote.Location = new System.Drawing.Point(14, 389);
            this.txtNote.MinimumSize = new System.Drawing.Size(60, 20);
            this.txtNote.Name = "txtNote";
            this.txtNote.Size = new System.Drawing.Size(619, 398);
            this.txtNote.TabIndex = 26;
            this.txtNote.UseDeferredDataBindingNotifications = false;
            // 
            // layoutControl
            // 
            this.layoutControl.AllowCustomization = false;
            this.layoutControl.Controls.Add(this.picProfilePhoto);
            this.layoutControl.Controls.Add(this.txtJobTitle);
            this.layoutControl.Controls.Add(this.txtMSN);
            this.layoutControl.Controls.Add(this.txtBusinessTelephoneNumber);
            this.layoutControl.Controls.Add(this.txtICQ);
            this.layoutControl.Controls.Add(this.txtMobileTelephoneNumber);
            this.layoutControl.Controls.Add(this.txtSkype);
            this.layoutControl.Controls.Add(this.tbxEmail2Address);
            this.layoutControl.Controls.Add(this.tbxEmail1Address);
            this.layoutControl.Controls.Add(this.tbxFullName);
            this.layoutControl.Controls.Add(this.tbxBirthPlace);
            this.layoutControl.Controls.Add(this.cboFamilyStatus);
            this.layoutControl.Controls.Add(this.tbxIDCardNumber);
            this.layoutControl.Controls.Add(this.dtpBirthdate);
            this.layoutControl.Controls.Add(this.tbxPersonalIdentificationNumber);
            this.layoutControl.Controls.Add(this.txtUserName);
            this.layoutControl.Controls.Add(this.txtTransportMode);
            this.layoutControl.Controls.Add(this.txtTimeAccessibility);
            this.layoutControl.Controls.Add(this.txtTravelDistance);
            this.layoutControl.Controls.Add(this.txtRemainingDaysOfHoliday);
            this.layoutControl.Controls.Add(this.cboDateOfSalary);
            this.layoutControl.Controls.Add(this.nbxHolidayLength);
            this.layoutControl.Controls.Add(this.tbxHealthInsurance);
            this.layoutControl.Controls.Add(this.tbxIdentificationNumber);
            this.layoutControl.Controls.Add(this.tbxSupervisor);
            this.layoutControl.Controls.Add(this.tbxBankAccount);
            this.layoutControl.Controls.Add(this.txtNote);
            this.layoutControl.Controls.Add(this.txtPoBox);
            this.layoutControl.Controls.Add(this.cboCountry);
            this.layoutControl.Controls.Add(this.txtPostalCode);
            this.layoutControl.Controls.Add(this.txtStreet);
            this.layoutControl.Controls.Add(this.txtCity);
            this.layoutControl.Controls.Add(this.txtState);
            this.layoutControl.Controls.Add(this.cboType);
            this.layoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl.HiddenItems.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciIDCardNumber,
            this.lciType});
            this.layoutControl.Location = new System.Drawing.Point(0, 0);
            this.layoutControl.Name = "layoutControl";
            this.layoutControl.OptionsItemText.TextAlignMode = DevExpress.XtraLayout.TextAlignMode.AlignInGroups;
            this.layoutControl.OptionsSerialization.RestoreLayoutItemCustomizationFormText = false;
            this.layoutControl.OptionsSerialization.RestoreLayoutItemText = false;
            this.layoutControl.OptionsView.UseParentAutoScaleFactor = true;
            this.layoutControl.Root = this.layoutControlGroup1;
            this.layoutControl.Size = new System.Drawing.Size(900, 801);
            this.layoutControl.TabIndex = 1;
            this.layoutControl.Controls.SetChildIndex(this.cboType, 0);
            this.layoutControl.Controls.SetChildIndex(this.txtState, 0);
            this.layoutControl.Controls.SetChildIndex(this.txtCity, 0);
            this.layoutControl.Controls.SetChildIndex(this.txtStreet, 0);
            this.layoutControl.Controls.SetChildIndex(this.txtPostalCode, 0);
            this.layoutControl.Controls.SetChildIndex(this.cboCountry, 0);
            this.layoutControl.Controls.SetChildIndex(this.txtPoBox, 0);
            this.layoutControl.Controls.SetChildIndex(this.txtNote, 0);
            this.layoutControl.Controls.SetChildIndex(this.tbxBankAccount, 0);
            this.layoutControl.Controls.SetChildIndex(this.tbxSupervisor, 0);
            this.layoutControl.Controls.SetChildIndex(this.tbxIdentificationNumber, 0);
            this.layoutControl.Controls.SetChildIndex(this.tbxHealthInsurance, 0);
            this.layoutControl.Controls.SetChildIndex(this.nbxHolidayLength, 0);
            this.layoutControl.Controls.SetChildIndex(this.cboDateOfSalary, 0);
            this.layoutControl.Controls.SetChildIndex(this.txtRemainingDaysOfHoliday, 0);
            this.layoutControl.Controls.SetChildIndex(this.txtTravelDistance, 0);
            this.layoutControl.Controls.SetChildIndex(this.txtTimeAccessibility, 0);
            this.layoutControl.Controls.SetChildIndex(this.txtTransportMode, 0);
            this.layoutControl.Controls.SetChildIndex(this.txtUserName, 0);
            this.layoutControl.Controls.SetChildIndex(this.tbxPersonalIdentificationNumber, 0);
            this.layoutControl.Controls.SetChildIndex(this.dtpBirthdate, 0);
            this.layoutControl.Controls.SetChildIndex(this.tbxIDCardNumber, 0);
            this.layoutControl.Controls.SetChildIndex(this.cboFamilyStatus, 0);
            this.layoutControl.Controls.SetChildIndex(this.tbxBirthPlace, 0);
            this.layoutControl.Controls.SetChildIndex(this.tbxFullName, 0);
            this.layoutControl.Controls.SetChildIndex(this.tbxEmail1Address, 0);
            this.layoutControl.Controls.SetChildIndex(this.tbxEmail2Address, 0);
            this.layoutControl.Controls.SetChildIndex(this.txtSkype, 0);
            this.layoutControl.Controls.SetChildIndex(this.txtMobileTelephoneNumber, 0);
            this.layoutControl.Controls.SetChildIndex(this.txtICQ, 0);
            this.layoutControl.Controls.SetChildIndex(this.txtBusinessTelephoneNumber, 0);
            this.layoutControl.Controls.SetChildIndex(this.txtMSN, 0);
            this.layoutControl.Controls.SetChildIndex(this.txtJobTitle, 0);
            this.layoutControl.Controls.SetChildIndex(this.picProfilePhoto, 0);
            // 
            // lciIDCardNumber
            // 
            this.lciIDCardNumber.Control = this.tbxIDCardNumber;
            this.lciIDCardNumber.Location = new System.Drawing.Point(0, 144);
            this.lciIDCardNumber.Name = "lciIDCardNumber";
            this.lciIDCardNumber.Size = new System.Drawing.Size(373, 24);
            this.lciIDCardNumber.Text = "IDCardNumber";
            this.lciIDCardNumber.TextLocation = DevExpress.Utils.Locations.Left;
            this.lciIDCardNumber.TextSize = new System.Drawing.Size(141, 13);
            this.lciIDCardNumber.Translate = "IDCardNumber";
            // 
            // lciType
            // 
            this.lciType.Control = this.cboType;
            this.lciType.Location = new System.Drawing.Point(0, 348);
            this.lciType.Name = "lciType";
            this.lciType.Size = new System.Drawing.Size(947, 24);
            this.lciType.Text = "Type";
            this.lciType.TextSize = new System.Drawing.Size(100, 13);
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
            this.layoutControlGroup11,
            this.splitterItem2,
            this.layoutControlItem15});
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.OptionsItemText.TextToControlDistance = 10;
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(900, 801);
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
            this.layoutControlItem6,
            this.layoutControlItem7,
            this.layoutControlItem8});
            this.layoutControlGroup2.Location = new System.Drawing.Point(583, 0);
            this.layoutControlGroup2.Name = "gbxContactInformationitem";
            this.layoutControlGroup2.Size = new System.Drawing.Size(317, 237);
            this.layoutControlGroup2.Text = "ContactInformation";
            this.layoutControlGroup2.Translate = "ContactInformation";
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.txtMSN;
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 120);
            this.layoutControlItem2.Name = "txtMSNitem";
            this.layoutControlItem2.Size = new System.Drawing.Size(293, 24);
            this.layoutControlItem2.Text = "MSN";
            this.layoutControlItem2.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem2.TextSize = new System.Drawing.Size(69, 13);
            this.layoutControlItem2.Translate = "MSN";
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.txtBusinessTelephoneNumber;
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem3.Name = "jalsaRenPhoneBoxitem";
            this.layoutControlItem3.Size = new System.Drawing.Size(293, 24);
            this.layoutControlItem3.Text = "Work";
            this.layoutControlItem3.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem3.TextSize = new System.Drawing.Size(69, 13);
            this.layoutControlItem3.Translate = "Work";
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.txtICQ;
            this.layoutControlItem4.Location = new System.Drawing.Point(0, 96);
            this.layoutControlItem4.Name = "txtICQitem";
            this.layoutControlItem4.Size = new System.Drawing.Size(293, 24);
            this.layoutControlItem4.Text = "ICQ";
            this.layoutControlItem4.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem4.TextSize = new System.Drawing.Size(69, 13);
            this.layoutControlItem4.Translate = "ICQ";
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.txtMobileTelephoneNumber;
            this.layoutControlItem5.Location = new System.Drawing.Point(0, 24);
            this.layoutControlItem5.Name = "item0";
            this.layoutControlItem5.Size = new System.Drawing.Size(293, 24);
            this.layoutControlItem5.Text = "Mobile";
            this.layoutControlItem5.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem5.TextSize = new System.Drawing.Size(69, 13);
            this.layoutControlItem5.Translate = "Mobile";
            // 
            // layoutControlItem6
            // 
            this.layoutControlItem6.Control = this.txtSkype;
            this.layoutControlItem6.Location = new System.Drawing.Point(0, 144);
            this.layoutControlItem6.Name = "jalsaRenSkypeBoxitem";
            this.layoutControlItem6.Size = new System.Drawing.Size(293, 48);
            this.layoutControlItem6.Text = "Skype";
            this.layoutControlItem6.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem6.TextSize = new System.Drawing.Size(69, 13);
            this.layoutControlItem6.Translate = "Skype";
            // 
            // layoutControlItem7
            // 
            this.layoutControlItem7.Control = this.tbxEmail2Address;
            this.layoutControlItem7.Location = new System.Drawing.Point(0, 72);
            this.layoutControlItem7.Name = "tbxEmail2Addressitem";
            this.layoutControlItem7.Size = new System.Drawing.Size(293, 24);
            this.layoutControlItem7.Text = "Email2Address";
            this.layoutControlItem7.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem7.TextSize = new System.Drawing.Size(69, 13);
            this.layoutControlItem7.Translate = "Email2Address";
            // 
            // layoutControlItem8
            // 
            this.layoutControlItem8.Control = this.tbxEmail1Address;
            this.layoutControlItem8.Location = new System.Drawing.Point(0, 48);
            this.layoutControlItem8.Name = "tbxEmail1Addressitem";
            this.layoutControlItem8.Size = new System.Drawing.Size(293, 24);
            this.layoutControlItem8.Text = "Email1Address";
            this.layoutControlItem8.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem8.TextSize = new System.Drawing.Size(69, 13);
            this.layoutControlItem8.Translate = "Email1Address";
            // 
            // layoutControlGroup3
            // 
            this.layoutControlGroup3.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem9,
            this.layoutControlItem10,
            this.layoutControlItem11,
            this.layoutControlItem13,
            this.layoutControlItem14,
            this.layoutControlItem16,
            this.layoutControlItem27,
            this.lciJobTitle,
            this.lciProfilePhoto});
            this.layoutControlGroup3.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup3.Name = "gbxNameAndDescriptionitem";
            this.layoutControlGroup3.OptionsItemText.TextToControlDistance = 4;
            this.layoutControlGroup3.Size = new System.Drawing.Size(358, 237);
            this.layoutControlGroup3.Text = "NameAndDescription";
            this.layoutControlGroup3.Translate = "NameAndDescription";
            // 
            // layoutControlItem9
            // 
            this.layoutControlItem9.Control = this.tbxFullName;
            this.layoutControlItem9.Location = new System.Drawing.Point(0, 24);
            this.layoutControlItem9.Name = "jalsaRenNameBoxitem";
            this.layoutControlItem9.Size = new System.Drawing.Size(262, 24);
            this.layoutControlItem9.Translate = "FullName";
            // 
            // layoutControlItem10
            // 
            this.layoutControlItem10.Control = this.tbxBirthPlace;
            this.layoutControlItem10.Location = new System.Drawing.Point(0, 96);
            this.layoutControlItem10.Name = "tbxBirthPlaceitem";
            this.layoutControlItem10.Size = new System.Drawing.Size(334, 24);
            this.layoutControlItem10.Text = "BirthPlace";
            this.layoutControlItem10.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem10.TextSize = new System.Drawing.Size(141, 13);
            this.layoutControlItem10.Translate = "BirthPlace";
            // 
            // layoutControlItem11
            // 
            this.layoutControlItem11.Control = this.cboFamilyStatus;
            this.layoutControlItem11.Location = new System.Drawing.Point(0, 144);
            this.layoutControlItem11.Name = "cboFamilyStatusitem";
            this.layoutControlItem11.Size = new System.Drawing.Size(334, 24);
            this.layoutControlItem11.Text = "FamilyStatus";
            this.layoutControlItem11.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem11.TextSize = new System.Drawing.Size(141, 13);
            this.layoutControlItem11.Translate = "FamilyStatus";
            // 
            // layoutControlItem13
            // 
            this.layoutControlItem13.Control = this.dtpBirthdate;
            this.layoutControlItem13.Location = new System.Drawing.Point(0, 72);
            this.layoutControlItem13.Name = "dtpBirthdateitem";
            this.layoutControlItem13.Size = new System.Drawing.Size(334, 24);
            this.layoutControlItem13.Text = "Birthdate";
            this.layoutControlItem13.TextSize = new System.Drawing.Size(141, 13);
            this.layoutControlItem13.Translate = "Birthdate";
            // 
            // layoutControlItem14
            // 
            this.layoutControlItem14.Control = this.tbxPersonalIdentificationNumber;
            this.layoutControlItem14.Location = new System.Drawing.Point(0, 120);
            this.layoutControlItem14.Name = "tbxPersonalIdentificationNumberitem";
            this.layoutControlItem14.Size = new System.Drawing.Size(334, 24);
            this.layoutControlItem14.Text = "PersonalIdentificationNumber";
            this.layoutControlItem14.TextSize = new System.Drawing.Size(141, 13);
            this.layoutControlItem14.Translate = "PersonalIdentificationNumber";
            // 
            // layoutControlItem16
            // 
            this.layoutControlItem16.Control = this.txtUserName;
            this.layoutControlItem16.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem16.Name = "txtUserNameitem";
            this.layoutControlItem16.Size = new System.Drawing.Size(262, 24);
            this.layoutControlItem16.Text = "UserName";
            this.layoutControlItem16.TextSize = new System.Drawing.Size(141, 13);
            this.layoutControlItem16.Translate = "UserName";
            // 
            // layoutControlItem27
            // 
            this.layoutControlItem27.Control = this.tbxBankAccount;
            this.layoutControlItem27.Location = new System.Drawing.Point(0, 168);
            this.layoutControlItem27.Name = "tbxBankAccountitem";
            this.layoutControlItem27.Size = new System.Drawing.Size(334, 24);
            this.layoutControlItem27.Text = "BankAccount";
            this.layoutControlItem27.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem27.TextSize = new System.Drawing.Size(141, 13);
            this.layoutControlItem27.Translate = "BankAccount";
            // 
            // lciJobTitle
            // 
            this.lciJobTitle.Control = this.txtJobTitle;
            this.lciJobTitle.Location = new System.Drawing.Point(0, 48);
            this.lciJobTitle.Name = "lciJobTitle";
            this.lciJobTitle.Size = new System.Drawing.Size(262, 24);
            this.lciJobTitle.Text = "JobTitle";
            this.lciJobTitle.TextSize = new System.Drawing.Size(141, 13);
            this.lciJobTitle.Translate = "JobTitle";
            // 
            // lciProfilePhoto
            // 
            this.lciProfilePhoto.Control = this.picProfilePhoto;
            this.lciProfilePhoto.Location = new System.Drawing.Point(262, 0);
            this.lciProfilePhoto.Name = "lciProfilePhoto";
            this.lciProfilePhoto.Size = new System.Drawing.Size(72, 72);
            this.lciProfilePhoto.Text = "ProfilePicture";
            this.lciProfilePhoto.TextSize = new System.Drawing.Size(0, 0);
            this.lciProfilePhoto.TextVisible = false;
            this.lciProfilePhoto.Translate = "ProfilePicture";
            // 
            // layoutControlGroup4
            // 
            this.layoutControlGroup4.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.emptySpaceItem2,
            this.emptySpaceItem3,
            this.lcgCompanyData1,
            this.lcgCompanyData2,
            this.lcgCompanyData3});
            this.layoutControlGroup4.Location = new System.Drawing.Point(0, 237);
            this.layoutControlGroup4.Name = "gbxCompanyDataitem";
            this.layoutControlGroup4.Size = new System.Drawing.Size(900, 117);
            this.layoutControlGroup4.Text = "CompanyData";
            this.layoutControlGroup4.Translate = "CompanyData";
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.Location = new System.Drawing.Point(315, 0);
            this.emptySpaceItem2.MaxSize = new System.Drawing.Size(10, 0);
            this.emptySpaceItem2.MinSize = new System.Drawing.Size(10, 10);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(10, 72);
            this.emptySpaceItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem3
            // 
            this.emptySpaceItem3.AllowHotTrack = false;
            this.emptySpaceItem3.Location = new System.Drawing.Point(603, 0);
            this.emptySpaceItem3.MaxSize = new System.Drawing.Size(10, 0);
            this.emptySpaceItem3.MinSize = new System.Drawing.Size(10, 10);
            this.emptySpaceItem3.Name = "emptySpaceItem3";
            this.emptySpaceItem3.Size = new System.Drawing.Size(10, 72);
            this.emptySpaceItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lcgCompanyData1
            // 
            this.lcgCompanyData1.GroupBordersVisible = false;
            this.lcgCompanyData1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem25,
            this.layoutControlItem24,
            this.layoutControlItem26});
            this.lcgCompanyData1.Location = new System.Drawing.Point(0, 0);
            this.lcgCompanyData1.Name = "lcgCompanyData1";
            this.lcgCompanyData1.OptionsCustomization.AllowDrag = DevExpress.XtraLayout.ItemDragDropMode.CanBeDragged;
            this.lcgCompanyData1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.lcgCompanyData1.ShowInCustomizationForm = false;
            this.lcgCompanyData1.Size = new System.Drawing.Size(315, 72);
            this.lcgCompanyData1.Text = "lcgCompanyData1";
            this.lcgCompanyData1.TextVisible = false;
            // 
            // layoutControlItem25
            // 
            this.layoutControlItem25.Control = this.tbxIdentificationNumber;
            this.layoutControlItem25.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem25.Name = "tbxIdentificationNumberitem";
            this.layoutControlItem25.OptionsCustomization.AllowDrag = DevExpress.XtraLayout.ItemDragDropMode.CanBeDropped;
            this.layoutControlItem25.Size = new System.Drawing.Size(315, 24);
            this.layoutControlItem25.Text = "IdentificationNumber";
            this.layoutControlItem25.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem25.TextSize = new System.Drawing.Size(100, 13);
            this.layoutControlItem25.Translate = "IdentificationNumber";
            // 
            // layoutControlItem24
            // 
            this.layoutControlItem24.Control = this.tbxHealthInsurance;
            this.layoutControlItem24.Location = new System.Drawing.Point(0, 24);
            this.layoutControlItem24.Name = "tbxHealthInsuranceitem";
            this.layoutControlItem24.OptionsCustomization.AllowDrag = DevExpress.XtraLayout.ItemDragDropMode.CanBeDropped;
            this.layoutControlItem24.Size = new System.Drawing.Size(315, 24);
            this.layoutControlItem24.Text = "HealthInsurance";
            this.layoutControlItem24.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem24.TextSize = new System.Drawing.Size(100, 13);
            this.layoutControlItem24.Translate = "HealthInsurance";
            // 
            // layoutControlItem26
            // 
            this.layoutControlItem26.Control = this.tbxSupervisor;
            this.layoutControlItem26.Location = new System.Drawing.Point(0, 48);
            this.layoutControlItem26.Name = "jalsaRenSingleRelationTextBoxitem";
            this.layoutControlItem26.OptionsCustomization.AllowDrag = DevExpress.XtraLayout.ItemDragDropMode.CanBeDropped;
            this.layoutControlItem26.Size = new System.Drawing.Size(315, 24);
            this.layoutControlItem26.Text = "Supervisor";
            this.layoutControlItem26.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem26.TextSize = new System.Drawing.Size(100, 13);
            this.layoutControlItem26.Translate = "Supervisor";
            // 
            // lcgCompanyData2
            // 
            this.lcgCompanyData2.GroupBordersVisible = false;
            this.lcgCompanyData2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem23,
            this.layoutControlItem21,
            this.layoutControlItem22});
            this.lcgCompanyData2.Location = new System.Drawing.Point(325, 0);
            this.lcgCompanyData2.Name = "lcgCompanyData2";
            this.lcgCompanyData2.OptionsCustomization.AllowDrag = DevExpress.XtraLayout.ItemDragDropMode.CanBeDragged;
            this.lcgCompanyData2.ShowInCustomizationForm = false;
            this.lcgCompanyData2.Size = new System.Drawing.Size(278, 72);
            this.lcgCompanyData2.Text = "lcgCompanyData2";
            this.lcgCompanyData2.TextVisible = false;
            // 
            // layoutControlItem23
            // 
            this.layoutControlItem23.Control = this.nbxHolidayLength;
            this.layoutControlItem23.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem23.Name = "nbxHolidayLengthitem";
            this.layoutControlItem23.OptionsCustomization.AllowDrag = DevExpress.XtraLayout.ItemDragDropMode.CanBeDropped;
            this.layoutControlItem23.Size = new System.Drawing.Size(278, 24);
            this.layoutControlItem23.Text = "HolidayLength";
            this.layoutControlItem23.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem23.TextSize = new System.Drawing.Size(120, 13);
            this.layoutControlItem23.Translate = "HolidayLength";
            // 
            // layoutControlItem21
            // 
            this.layoutControlItem21.Control = this.txtRemainingDaysOfHoliday;
            this.layoutControlItem21.Location = new System.Drawing.Point(0, 24);
            this.layoutControlItem21.Name = "txtRemainingDaysOfHolidayitem";
            this.layoutControlItem21.OptionsCustomization.AllowDrag = DevExpress.XtraLayout.ItemDragDropMode.CanBeDropped;
            this.layoutControlItem21.Size = new System.Drawing.Size(278, 24);
            this.layoutControlItem21.Text = "RemainingDaysOfHoliday";
            this.layoutControlItem21.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem21.TextSize = new System.Drawing.Size(120, 13);
            this.layoutControlItem21.Translate = "RemainingDaysOfHoliday";
            // 
            // layoutControlItem22
            // 
            this.layoutControlItem22.Control = this.cboDateOfSalary;
            this.layoutControlItem22.Location = new System.Drawing.Point(0, 48);
            this.layoutControlItem22.Name = "cboDateOfSalaryitem";
            this.layoutControlItem22.OptionsCustomization.AllowDrag = DevExpress.XtraLayout.ItemDragDropMode.CanBeDropped;
            this.layoutControlItem22.Size = new System.Drawing.Size(278, 24);
            this.layoutControlItem22.Text = "DateOfSalary";
            this.layoutControlItem22.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem22.TextSize = new System.Drawing.Size(120, 13);
            this.layoutControlItem22.Translate = "DateOfSalary";
            // 
            // lcgCompanyData3
            // 
            this.lcgCompanyData3.GroupBordersVisible = false;
            this.lcgCompanyData3.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem20,
            this.layoutControlItem19,
            this.layoutControlItem18});
            this.lcgCompanyData3.Location = new System.Drawing.Point(613, 0);
            this.lcgCompanyData3.Name = "lcgCompanyData3";
            this.lcgCompanyData3.OptionsCustomization.AllowDrag = DevExpress.XtraLayout.ItemDragDropMode.CanBeDragged;
            this.lcgCompanyData3.ShowInCustomizationForm = false;
            this.lcgCompanyData3.Size = new System.Drawing.Size(263, 72);
            this.lcgCompanyData3.Text = "lcgCompanyData3";
            this.lcgCompanyData3.TextVisible = false;
            // 
            // layoutControlItem20
            // 
            this.layoutControlItem20.Control = this.txtTravelDistance;
            this.layoutControlItem20.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem20.Name = "txtTravelDistanceitem";
            this.layoutControlItem20.OptionsCustomization.AllowDrag = DevExpress.XtraLayout.ItemDragDropMode.CanBeDropped;
            this.layoutControlItem20.Size = new System.Drawing.Size(263, 24);
            this.layoutControlItem20.Text = "TravelDistance";
            this.layoutControlItem20.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem20.TextSize = new System.Drawing.Size(79, 13);
            this.layoutControlItem20.Translate = "TravelDistance";
            // 
            // layoutControlItem19
            // 
            this.layoutControlItem19.Control = this.txtTimeAccessibility;
            this.layoutControlItem19.Location = new System.Drawing.Point(0, 24);
            this.layoutControlItem19.Name = "txtTimeAccessibilityitem";
            this.layoutControlItem19.OptionsCustomization.AllowDrag = DevExpress.XtraLayout.ItemDragDropMode.CanBeDropped;
            this.layoutControlItem19.Size = new System.Drawing.Size(263, 24);
            this.layoutControlItem19.Text = "TimeAccessibility";
            this.layoutControlItem19.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem19.TextSize = new System.Drawing.Size(79, 13);
            this.layoutControlItem19.Translate = "TimeAccessibility";
            // 
            // layoutControlItem18
            // 
            this.layoutControlItem18.Control = this.txtTransportMode;
            this.layoutControlItem18.Location = new System.Drawing.Point(0, 48);
            this.layoutControlItem18.Name = "txtTransportModeitem";
            this.layoutControlItem18.OptionsCustomization.AllowDrag = DevExpress.XtraLayout.ItemDragDropMode.CanBeDropped;
            this.layoutControlItem18.Size = new System.Drawing.Size(263, 24);
            this.layoutControlItem18.Text = "TransportMode";
            this.layoutControlItem18.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem18.TextSize = new System.Drawing.Size(79, 13);
            this.layoutControlItem18.Translate = "TransportMode";
            // 
            // layoutControlGroup5
            // 
            this.layoutControlGroup5.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciStreet,
            this.lciCity,
            this.lciRegion,
            this.lciZIP,
            this.lciCountry,
            this.lciPOBox,
            this.AddressZipEmptySpaceItem1});
            this.layoutControlGroup5.Location = new System.Drawing.Point(358, 0);
            this.layoutControlGroup5.Name = "gbxContactAddressitem";
            this.layoutControlGroup5.Size = new System.Drawing.Size(225, 237);
            this.layoutControlGroup5.Text = "ContactAddress";
            this.layoutControlGroup5.Translate = "ContactAddress";
            // 
            // lciStreet
            // 
            this.lciStreet.Control = this.txtStreet;
            this.lciStreet.Location = new System.Drawing.Point(0, 0);
            this.lciStreet.Name = "lciStreet";
            this.lciStreet.Size = new System.Drawing.Size(201, 72);
            this.lciStreet.Text = "Street";
            this.lciStreet.TextLocation = DevExpress.Utils.Locations.Left;
            this.lciStreet.TextSize = new System.Drawing.Size(39, 13);
            this.lciStreet.Translate = "Street";
            // 
            // lciCity
            // 
            this.lciCity.Control = this.txtCity;
            this.lciCity.Location = new System.Drawing.Point(0, 72);
            this.lciCity.Name = "lciCity";
            this.lciCity.Size = new System.Drawing.Size(201, 24);
            this.lciCity.Text = "City";
            this.lciCity.TextLocation = DevExpress.Utils.Locations.Left;
            this.lciCity.TextSize = new System.Drawing.Size(39, 13);
            this.lciCity.Translate = "City";
            // 
            // lciRegion
            // 
            this.lciRegion.Control = this.txtState;
            this.lciRegion.Location = new System.Drawing.Point(0, 96);
            this.lciRegion.Name = "lciRegion";
            this.lciRegion.Size = new System.Drawing.Size(201, 24);
            this.lciRegion.Text = "Region";
            this.lciRegion.TextLocation = DevExpress.Utils.Locations.Left;
            this.lciRegion.TextSize = new System.Drawing.Size(39, 13);
            this.lciRegion.Translate = "Region";
            // 
            // lciZIP
            // 
            this.lciZIP.Control = this.txtPostalCode;
            this.lciZIP.Location = new System.Drawing.Point(0, 120);
            this.lciZIP.Name = "lciZIP";
            this.lciZIP.Size = new System.Drawing.Size(116, 24);
            this.lciZIP.Text = "ZIP";
            this.lciZIP.TextLocation = DevExpress.Utils.Locations.Left;
            this.lciZIP.TextSize = new System.Drawing.Size(39, 13);
            this.lciZIP.Translate = "ZIP";
            // 
            // lciCountry
            // 
            this.lciCountry.Control = this.cboCountry;
            this.lciCountry.Location = new System.Drawing.Point(0, 144);
            this.lciCountry.Name = "lciCountry";
            this.lciCountry.Size = new System.Drawing.Size(201, 24);
            this.lciCountry.Text = "Country";
            this.lciCountry.TextLocation = DevExpress.Utils.Locations.Left;
            this.lciCountry.TextSize = new System.Drawing.Size(39, 13);
            this.lciCountry.Translate = "Country";
            // 
            // lciPOBox
            // 
            this.lciPOBox.Control = this.txtPoBox;
            this.lciPOBox.Location = new System.Drawing.Point(0, 168);
            this.lciPOBox.Name = "lciPOBox";
            this.lciPOBox.Size = new System.Drawing.Size(201, 24);
            this.lciPOBox.Text = "POBox";
            this.lciPOBox.TextLocation = DevExpress.Utils.Locations.Left;
            this.lciPOBox.TextSize = new System.Drawing.Size(39, 13);
            this.lciPOBox.Translate = "POBox";
            // 
            // AddressZipEmptySpaceItem1
            // 
            this.AddressZipEmptySpaceItem1.AllowHotTrack = false;
            this.AddressZipEmptySpaceItem1.Location = new System.Drawing.Point(116, 120);
            this.AddressZipEmptySpaceItem1.Name = "AddressZipEmptySpaceItem1";
            this.AddressZipEmptySpaceItem1.Size = new System.Drawing.Size(85, 24);
            this.AddressZipEmptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlGroup11
            // 
            this.layoutControlGroup11.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1});
            this.layoutControlGroup11.Location = new System.Drawing.Point(0, 354);
            this.layoutControlGroup11.Name = "layoutControlGroup11";
            this.layoutControlGroup11.Size = new System.Drawing.Size(647, 447);
            this.layoutControlGroup11.Text = "Note";
            this.layoutControlGroup11.Translate = "Note";
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.txtNote;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(623, 402);
            this.layoutControlItem1.Text = "Note";
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            this.layoutControlItem1.Translate = "Note";
            // 
            // splitterItem2
            // 
            this.splitterItem2.AllowHotTrack = true;
            this.splitterItem2.CustomFieldsLayoutControl = this.layoutControlItem15;
            this.splitterItem2.Inverted = true;
            this.splitterItem2.IsCollapsible = DevExpress.Utils.DefaultBoolean.True;
            this.splitterItem2.Location = new System.Drawing.Point(647, 354);
            this.splitterItem2.Name = "splitterItem2";
            this.splitterItem2.NoteLayoutControlGroup = this.layoutControlGroup11;
            this.splitterItem2.RegistryName = "jalsaRenCustomFieldsControl";
            this.splitterItem2.Size = new System.Drawing.Size(10, 447);
            // 
            // layoutControlItem15
            // 
            this.layoutControlItem15.Location = new System.Drawing.Point(657, 354);
            this.layoutControlItem15.Name = "layoutControlItem15";
            this.layoutControlItem15.Size = new System.Drawing.Size(243, 447);
            // 
            // ClassicItemDetailContainer
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.layoutControl);
            this.Name = "ClassicItemDetailContainer";
            this.Size = new System.Drawing.Size(900, 801);
            ((System.ComponentModel.ISupportInitialize)(this.txtMSN.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtICQ.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbxEmail2Address.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbxEmail1Address.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbxBirthPlace.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbxPersonalIdentificationNumber.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbxIDCardNumber.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtUserName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTransportMode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTimeAccessibility.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTravelDistance.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRemainingDaysOfHoliday.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbxHolidayLength.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbxHealthInsurance.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbxIdentificationNumber.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbxBankAccount.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtJobTitle.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picProfilePhoto.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPoBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPostalCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtStreet.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCity.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtState.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).EndInit();
            this.layoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lciIDCardNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem27)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciJobTitle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciProfilePhoto)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgCompanyData1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem25)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem24)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem26)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgCompanyData2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem23)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem21)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem22)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgCompanyData3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem20)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem19)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem18)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciStreet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciRegion)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciZIP)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCountry)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciPOBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.AddressZipEmptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem15)).EndInit();
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components;
        private jalsaRenRichEdit txtNote;
        private PrintableLangLayoutControlGroup layoutControlGroup5;
        private LangLayoutControlItem layoutControlItem26;
        private LangLayoutControlItem layoutControlItem25;
        private LangLayoutControlItem layoutControlItem24;
        private LangLayoutControlItem layoutControlItem23;
        private LangLayoutControlItem layoutControlItem22;
        private LangLayoutControlItem layoutControlItem21;
        private LangLayoutControlItem layoutControlItem20;
        private LangLayoutControlItem layoutControlItem19;
        private LangLayoutControlItem layoutControlItem18;
        private PrintableLangLayoutControlGroup layoutControlGroup4;
        private LangLayoutControlItem layoutControlItem27;
        private LangLayoutControlItem layoutControlItem16;
        private LangLayoutControlItem layoutControlItem14;
        private LangLayoutControlItem layoutControlItem13;
        private LangLayoutControlItem lciIDCardNumber;
        private LangLayoutControlItem layoutControlItem11;
        private LangLayoutControlItem layoutControlItem10;
        private jalsaRen.Core.GUI.Common.Layout.InvisibleTextLayoutControlItem layoutControlItem9;
        private PrintableLangLayoutControlGroup layoutControlGroup3;
        private LangLayoutControlItem layoutControlItem8;
        private LangLayoutControlItem layoutControlItem7;
        private LangLayoutControlItem layoutControlItem6;
        private LangLayoutControlItem layoutControlItem5;
        private LangLayoutControlItem layoutControlItem4;
        private LangLayoutControlItem layoutControlItem3;
        private LangLayoutControlItem layoutControlItem2;
        private jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup layoutControlGroup2;
        private jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup layoutControlGroup1;
        private jalsaRenOutlookFormLayoutControl layoutControl;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        private jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup layoutControlGroup11;
        private LangLayoutControlItem layoutControlItem1;
        private jalsaRen.Core.GUI.SmartControls.NoteAndCustomFieldsSplitterItem splitterItem2;
        private jalsaRen.Core.GUI.jalsaRenGeneralCustomFieldsLayoutItem layoutControlItem15;
        private LangLayoutControlItem lciJobTitle;
        private jalsaRen.Core.FormsCommon.Controls.SquarePhotoBoxLayoutControlItem lciProfilePhoto;
        private jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup lcgCompanyData1;
        private jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup lcgCompanyData2;
        private jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup lcgCompanyData3;
        private LangLayoutControlItem lciStreet;
        private LangLayoutControlItem lciCity;
        private LangLayoutControlItem lciRegion;
        private LangLayoutControlItem lciZIP;
        private LangLayoutControlItem lciCountry;
        private LangLayoutControlItem lciPOBox;
        private DevExpress.XtraLayout.EmptySpaceItem AddressZipEmptySpaceItem1;
        private LangLayoutControlItem lciType;
    }
}
