/*
 * Lays out a detail panel of library editor controls, each bound to a data field through its Field
 * property, and hands cboType to the base container as the item type selector. The birth date is
 * the only value checked in code. The Load handler caps dtpBirthdate at the current time, and
 * CheckBirthDate compares the entered day with that cap. Validating keeps focus in the editor,
 * Leave only warns, and OnBeforeSave cancels the save.
 */
namespace DorveZa.Layout
{
    using jalsaRen.Core.Extensions;
    using jalsaRen.Core.GUI;
    using jalsaRen.Core.GUI.Base;
    using jalsaRen.Core.GUI.Common;
    using jalsaRen.Core.GUI.Common.Editors.ClearableControls;
    using jalsaRen.Core.GUI.Enums;
    using jalsaRen.Core.GUI.Interfaces;
    using DevExpress.XtraEditors;
    using System;
    using System.ComponentModel;
using ValidatorTypes = jalsaRen.Core.GUI.ValidatorTypes;

    /// <summary>
    /// This is the staff detail panel; cboType is exposed as the item type selector for the base
    /// detail container.
    /// </summary>
    public class ItemDetailContainerBase : jalsaRen.Core.GUI.Base.ItemDetailContainerBase
    {
        protected jalsaRenTextBox txtMSN;
        protected jalsaRenPhoneBox txtBusinessTelephoneNumber;
        protected jalsaRenTextBox txtICQ;
        protected jalsaRenPhoneBox txtMobileTelephoneNumber;
        protected jalsaRenSkypeBox txtSkype;
        protected jalsaRenEmailBox tbxEmail2Address;
        protected jalsaRenEmailBox tbxEmail1Address;
        protected jalsaRenNameBox tbxFullName;
        protected jalsaRenTextBox tbxBirthPlace;
        protected jalsaRenEnumComboBox cboFamilyStatus;
        /// <summary>
        /// Bounded by the designer MinValue and MaxValue until the Load handler lowers MaxValue to
        /// the load time; its Leave and Validating handlers are wired in InitializeComponent.
        /// </summary>
        protected jalsaRenDateEdit dtpBirthdate;
        protected jalsaRenEncryptedTextBox tbxPersonalIdentificationNumber;
        protected jalsaRenTextBox tbxIDCardNumber;
        protected jalsaRenTextBox txtUserName;
        protected jalsaRenTextBox txtTransportMode;
        protected jalsaRenTextBox txtTimeAccessibility;
        protected jalsaRenTextBox txtTravelDistance;
        /// <summary>
        /// Read-only numeric box shown with two decimals and validated as Double, so it cannot be
        /// edited here.
        /// </summary>
        protected jalsaRenNumericBox txtRemainingDaysOfHoliday;
        protected jalsaRenEnumComboBox cboDateOfSalary;
        protected jalsaRenNumericBox nbxHolidayLength;
        protected jalsaRenTextBox tbxHealthInsurance;
        protected jalsaRenTextBox tbxIdentificationNumber;
        /// <summary>
        /// Picks one record from the Users table under relation type SUPERVISOR and displays its
        /// FileAs value.
        /// </summary>
        protected jalsaRenSingleRelationTextBox tbxSupervisor;
        protected jalsaRenTextBox tbxBankAccount;
        protected jalsaRenTextBox txtJobTitle;
        /// <summary>
        /// Stores the image as a byte array; both e-mail boxes point to it through
        /// ProfilePhotoControl.
        /// </summary>
        protected jalsaRenPhotoBox picProfilePhoto;
        protected jalsaRenTextBox txtPoBox;
        protected jalsaRenEnumComboBox cboCountry;
        protected jalsaRenTextBox txtPostalCode;
        protected jalsaRenMemoEdit txtStreet;
        protected jalsaRenTextBox txtCity;
        protected jalsaRenTextBox txtState;
        protected jalsaRenWorkflowTypeComboBox cboType;
        private IContainer components;


        public ItemDetailContainerBase()
        {
            this.InitializeComponent();
            // The handler reads dtpBirthdate, which InitializeComponent creates just above.
            this.Load += new EventHandler(this.DorveZaForm_Load);
        }

        public override jalsaRen.Core.GUI.jalsaRenTypeComboBox ItemTypeControl
        {
            // The field is created in InitializeComponent with EnumType UserType, Field TypeEn and
            // EmptyValueAllowed false.
            get { return this.cboType; }
        }

        private void DorveZaForm_Load(object sender, EventArgs e)
        {
            if (!this.DesignMode)
            {
                // The cap is taken once, when the panel loads, so a panel left open past midnight
                // still rejects the new day's date until it is reloaded. It is skipped in design
                // mode so the designer does not serialize a fixed date.
                this.dtpBirthdate.Properties.MaxValue = DateTime.Now;
            }
        }

        protected override void OnBeforeSave(IDataItemDetailForm detailForm, CancelEventArgs e)
        {
            // The base checks run first; a failed birth date then cancels the save even if the
            // base accepted it.
            base.OnBeforeSave(detailForm, e);
            // Reads the field directly, so a future date is caught at save even if the editor
            // never raised Validating.
            if (!CheckBirthDate(this.dtpBirthdate))
            {
                e.Cancel = true;
            }
        }        

        private void dtpBirthdate_Validating(object sender, CancelEventArgs e)
        {
            // Only dtpBirthdate has this handler attached, so the cast holds; attaching it to a
            // control not derived from DateEdit would throw InvalidCastException.
            if (!this.CheckBirthDate((DateEdit)sender))
            {
                // Cancelling Validating keeps focus in the editor until the date is corrected.
                e.Cancel = true;
            }
        }        

        /// <summary>
        /// This warns again on leaving the field but cannot block focus; blocking is done only by
        /// Validating.
        /// </summary>
        private void dtpBirthdate_Leave(object sender, EventArgs e)
        {
            this.CheckBirthDate((DateEdit)sender);
        }

        /// <summary>
        /// Returns false, after a warning, only when a cap below DateTime.MaxValue is set and the
        /// entered day is later than the cap's day. Example: with the cap taken at 14:30 on day D,
        /// an entry for D+1 at midnight fails because D+1 is greater than D.
        /// </summary>
        private bool CheckBirthDate(DateEdit dateEdit)
        {
            // The designer default MaxValue is 9999-12-31 23:59:59.997, which is just below
            // DateTime.MaxValue, so the check still runs in the designer-default case; only a
            // MaxValue of exactly DateTime.MaxValue skips it.
            if (dateEdit.Properties.MaxValue < DateTime.MaxValue)
            {
                // The comparison is on whole days only, so a birth date of today passes even
                // though MaxValue was captured at a later time of day.
                if (dateEdit.DateTime.Date > dateEdit.Properties.MaxValue.Date)
                {
                    // The warning text comes from the resource key BIRTHDATE_IN_FUTURE, shown with
                    // this panel as owner.
                    MessageBoxHelper.Warn(this, this.GetResourceString("BIRTHDATE_IN_FUTURE"));
                    return false;
                }
            }

            return true;
        }

        /// <summary> 
        /// Clean up any resources being used. 
        /// </summary>
        
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            
            // Called whether or not disposing is true, so the base class sees every dispose call.
            base.Dispose(disposing);
        }
        #region Component Designer generated code
        
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.picProfilePhoto = new jalsaRen.Core.GUI.jalsaRenPhotoBox();
            this.txtJobTitle = new jalsaRen.Core.GUI.jalsaRenTextBox();
            this.txtMSN = new jalsaRen.Core.GUI.jalsaRenTextBox();
            this.txtBusinessTelephoneNumber = new jalsaRen.Core.GUI.jalsaRenPhoneBox();
            this.txtICQ = new jalsaRen.Core.GUI.jalsaRenTextBox();
            this.txtMobileTelephoneNumber = new jalsaRen.Core.GUI.jalsaRenPhoneBox();
            this.txtSkype = new jalsaRen.Core.GUI.jalsaRenSkypeBox();
            this.tbxEmail2Address = new jalsaRen.Core.GUI.jalsaRenEmailBox();
            this.tbxEmail1Address = new jalsaRen.Core.GUI.jalsaRenEmailBox();
            this.tbxFullName = new jalsaRen.Core.GUI.jalsaRenNameBox();
            this.tbxBirthPlace = new jalsaRen.Core.GUI.jalsaRenTextBox();
            this.cboFamilyStatus = new jalsaRen.Core.GUI.jalsaRenEnumComboBox();
            this.tbxIDCardNumber = new jalsaRen.Core.GUI.jalsaRenTextBox();
            this.dtpBirthdate = new jalsaRen.Core.GUI.jalsaRenDateEdit();
            this.tbxPersonalIdentificationNumber = new jalsaRen.Core.GUI.jalsaRenEncryptedTextBox();
            this.txtUserName = new jalsaRen.Core.GUI.jalsaRenTextBox();
            this.txtTransportMode = new jalsaRen.Core.GUI.jalsaRenTextBox();
            this.txtTimeAccessibility = new jalsaRen.Core.GUI.jalsaRenTextBox();
            this.txtTravelDistance = new jalsaRen.Core.GUI.jalsaRenTextBox();
            this.txtRemainingDaysOfHoliday = new jalsaRen.Core.GUI.jalsaRenNumericBox();
            this.cboDateOfSalary = new jalsaRen.Core.GUI.jalsaRenEnumComboBox();
            this.nbxHolidayLength = new jalsaRen.Core.GUI.jalsaRenNumericBox();
            this.tbxHealthInsurance = new jalsaRen.Core.GUI.jalsaRenTextBox();
            this.tbxIdentificationNumber = new jalsaRen.Core.GUI.jalsaRenTextBox();
            this.tbxSupervisor = new jalsaRen.Core.GUI.jalsaRenSingleRelationTextBox();
            this.tbxBankAccount = new jalsaRen.Core.GUI.jalsaRenTextBox();
            this.txtPoBox = new jalsaRen.Core.GUI.jalsaRenTextBox();
            this.cboCountry = new jalsaRen.Core.GUI.jalsaRenEnumComboBox();
            this.txtPostalCode = new jalsaRen.Core.GUI.jalsaRenTextBox();
            this.txtStreet = new jalsaRen.Core.GUI.jalsaRenMemoEdit();
            this.txtCity = new jalsaRen.Core.GUI.jalsaRenTextBox();
            this.txtState = new jalsaRen.Core.GUI.jalsaRenTextBox();
            this.cboType = new jalsaRen.Core.GUI.jalsaRenWorkflowTypeComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.picProfilePhoto.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtJobTitle.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMSN.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtICQ.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbxEmail2Address.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbxEmail1Address.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbxBirthPlace.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbxIDCardNumber.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpBirthdate.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpBirthdate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbxPersonalIdentificationNumber.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtUserName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTransportMode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTimeAccessibility.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTravelDistance.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRemainingDaysOfHoliday.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbxHolidayLength.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbxHealthInsurance.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbxIdentificationNumber.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbxBankAccount.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPoBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPostalCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtStreet.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCity.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtState.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // picProfilePhoto
            // 
            this.picProfilePhoto.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picProfilePhoto.Field = "ProfilePicture";
            this.picProfilePhoto.Location = new System.Drawing.Point(309, 32);
            this.picProfilePhoto.Name = "picProfilePhoto";
            this.picProfilePhoto.Properties.AllowFocused = false;
            this.picProfilePhoto.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.picProfilePhoto.Properties.Appearance.Options.UseBackColor = true;
            this.picProfilePhoto.Properties.NullText = " ";
            this.picProfilePhoto.Properties.PictureStoreMode = DevExpress.XtraEditors.Controls.PictureStoreMode.ByteArray;
            this.picProfilePhoto.Properties.ShowCameraMenuItem = DevExpress.XtraEditors.Controls.CameraMenuItemVisibility.Auto;
            this.picProfilePhoto.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
            this.picProfilePhoto.Size = new System.Drawing.Size(68, 68);
            this.picProfilePhoto.TabIndex = 1;
            // 
            // txtJobTitle
            // 
            this.txtJobTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtJobTitle.Field = "JobTitle";
            this.txtJobTitle.Location = new System.Drawing.Point(159, 80);
            this.txtJobTitle.MinimumSize = new System.Drawing.Size(60, 20);
            this.txtJobTitle.Name = "txtJobTitle";
            this.txtJobTitle.Properties.MaxLength = 255;
            this.txtJobTitle.Size = new System.Drawing.Size(146, 20);
            this.txtJobTitle.TabIndex = 3;
            // 
            // txtMSN
            // 
            this.txtMSN.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtMSN.Field = "MSN";
            this.txtMSN.Location = new System.Drawing.Point(730, 152);
            this.txtMSN.MinimumSize = new System.Drawing.Size(60, 20);
            this.txtMSN.Name = "txtMSN";
            this.txtMSN.Size = new System.Drawing.Size(240, 20);
            this.txtMSN.TabIndex = 15;
            // 
            // txtBusinessTelephoneNumber
            // 
            this.txtBusinessTelephoneNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtBusinessTelephoneNumber.EditValue = "";
            this.txtBusinessTelephoneNumber.Field = "BusinessPhoneNumber";
            this.txtBusinessTelephoneNumber.Location = new System.Drawing.Point(730, 32);
            this.txtBusinessTelephoneNumber.MinimumSize = new System.Drawing.Size(80, 20);
            this.txtBusinessTelephoneNumber.Name = "txtBusinessTelephoneNumber";
            this.txtBusinessTelephoneNumber.ReadOnly = false;
            this.txtBusinessTelephoneNumber.Size = new System.Drawing.Size(240, 20);
            this.txtBusinessTelephoneNumber.TabIndex = 10;
            this.txtBusinessTelephoneNumber.UseTransparentBackground = true;
            // 
            // txtICQ
            // 
            this.txtICQ.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtICQ.Field = "ICQ";
            this.txtICQ.Location = new System.Drawing.Point(730, 128);
            this.txtICQ.MinimumSize = new System.Drawing.Size(60, 20);
            this.txtICQ.Name = "txtICQ";
            this.txtICQ.Size = new System.Drawing.Size(240, 20);
            this.txtICQ.TabIndex = 14;
            // 
            // txtMobileTelephoneNumber
            // 
            this.txtMobileTelephoneNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtMobileTelephoneNumber.EditValue = "";
            this.txtMobileTelephoneNumber.Field = "MobilePhoneNumber";
            this.txtMobileTelephoneNumber.Location = new System.Drawing.Point(730, 56);
            this.txtMobileTelephoneNumber.MinimumSize = new System.Drawing.Size(80, 20);
            this.txtMobileTelephoneNumber.Name = "txtMobileTelephoneNumber";
            this.txtMobileTelephoneNumber.ReadOnly = false;
            this.txtMobileTelephoneNumber.Size = new System.Drawing.Size(240, 20);
            this.txtMobileTelephoneNumber.TabIndex = 11;
            this.txtMobileTelephoneNumber.UseTransparentBackground = true;
            // 
            // txtSkype
            // 
            this.txtSkype.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSkype.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.txtSkype.Appearance.Options.UseBackColor = true;
            this.txtSkype.Location = new System.Drawing.Point(730, 176);
            this.txtSkype.MinimumSize = new System.Drawing.Size(100, 20);
            this.txtSkype.Name = "txtSkype";
            this.txtSkype.Size = new System.Drawing.Size(240, 20);
            this.txtSkype.TabIndex = 16;
            this.txtSkype.UseTransparentBackground = true;
            // 
            // tbxEmail2Address
            // 
            this.tbxEmail2Address.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbxEmail2Address.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.tbxEmail2Address.Field = "Email2Address";
            this.tbxEmail2Address.LinkType = jalsaRen.Core.Enums.LinkTypes.Email;
            this.tbxEmail2Address.Location = new System.Drawing.Point(730, 104);
            this.tbxEmail2Address.MinimumSize = new System.Drawing.Size(60, 20);
            this.tbxEmail2Address.Name = "tbxEmail2Address";
            this.tbxEmail2Address.ProfilePhotoControl = this.picProfilePhoto;
            this.tbxEmail2Address.Properties.MaxLength = 255;
            this.tbxEmail2Address.Properties.Name = "fProperties";
            this.tbxEmail2Address.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            this.tbxEmail2Address.Size = new System.Drawing.Size(240, 20);
            this.tbxEmail2Address.TabIndex = 13;
            // 
            // tbxEmail1Address
            // 
            this.tbxEmail1Address.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbxEmail1Address.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.tbxEmail1Address.Field = "Email1Address";
            this.tbxEmail1Address.LinkType = jalsaRen.Core.Enums.LinkTypes.Email;
            this.tbxEmail1Address.Location = new System.Drawing.Point(730, 80);
            this.tbxEmail1Address.MinimumSize = new System.Drawing.Size(60, 20);
            this.tbxEmail1Address.Name = "tbxEmail1Address";
            this.tbxEmail1Address.ProfilePhotoControl = this.picProfilePhoto;
            this.tbxEmail1Address.Properties.MaxLength = 255;
            this.tbxEmail1Address.Properties.Name = "fProperties";
            this.tbxEmail1Address.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            this.tbxEmail1Address.Size = new System.Drawing.Size(240, 20);
            this.tbxEmail1Address.TabIndex = 12;
            // 
            // tbxFullName
            // 
            this.tbxFullName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbxFullName.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.tbxFullName.Appearance.Options.UseBackColor = true;
            this.tbxFullName.ControlVisualStyle = ControlVisualStyle.Classic;
            this.tbxFullName.Location = new System.Drawing.Point(14, 56);
            this.tbxFullName.MinimumSize = new System.Drawing.Size(160, 20);
            this.tbxFullName.Name = "tbxFullName";
            this.tbxFullName.Size = new System.Drawing.Size(291, 20);
            this.tbxFullName.Space = 55;
            this.tbxFullName.TabIndex = 2;
            this.tbxFullName.TextToControlDistance = 4;
            this.tbxFullName.TextWidth = 141;
            // 
            // tbxBirthPlace
            // 
            this.tbxBirthPlace.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbxBirthPlace.Field = "BirthPlace";
            this.tbxBirthPlace.Location = new System.Drawing.Point(159, 128);
            this.tbxBirthPlace.MinimumSize = new System.Drawing.Size(60, 20);
            this.tbxBirthPlace.Name = "tbxBirthPlace";
            this.tbxBirthPlace.Properties.MaxLength = 255;
            this.tbxBirthPlace.Size = new System.Drawing.Size(218, 20);
            this.tbxBirthPlace.TabIndex = 5;
            // 
            // cboFamilyStatus
            // 
            this.cboFamilyStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cboFamilyStatus.EnumType = "FamilyStatus";
            this.cboFamilyStatus.Field = "FamilyStatusEn";
            this.cboFamilyStatus.Location = new System.Drawing.Point(159, 176);
            this.cboFamilyStatus.MinimumSize = new System.Drawing.Size(60, 20);
            this.cboFamilyStatus.Name = "cboFamilyStatus";
            this.cboFamilyStatus.Size = new System.Drawing.Size(218, 20);
            this.cboFamilyStatus.TabIndex = 7;
            // 
            // tbxIDCardNumber
            // 
            this.tbxIDCardNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbxIDCardNumber.Field = "IDCardNumber";
            this.tbxIDCardNumber.Location = new System.Drawing.Point(159, 176);
            this.tbxIDCardNumber.MinimumSize = new System.Drawing.Size(60, 20);
            this.tbxIDCardNumber.Name = "tbxIDCardNumber";
            this.tbxIDCardNumber.Properties.MaxLength = 255;
            this.tbxIDCardNumber.Size = new System.Drawing.Size(224, 20);
            this.tbxIDCardNumber.TabIndex = 1;
            // 
            // dtpBirthdate
            // 
            this.dtpBirthdate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dtpBirthdate.EditValue = null;
            this.dtpBirthdate.Field = "Birthdate";
            this.dtpBirthdate.Location = new System.Drawing.Point(159, 104);
            this.dtpBirthdate.MinimumSize = new System.Drawing.Size(80, 20);
            this.dtpBirthdate.Name = "dtpBirthdate";
            this.dtpBirthdate.Properties.Appearance.Options.UseTextOptions = true;
            this.dtpBirthdate.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.dtpBirthdate.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.dtpBirthdate.Properties.CalendarView = DevExpress.XtraEditors.Repository.CalendarView.Classic;
            this.dtpBirthdate.Properties.MaxValue = new System.DateTime(9999, 12, 31, 23, 59, 59, 997);
            this.dtpBirthdate.Properties.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.dtpBirthdate.Properties.VistaDisplayMode = DevExpress.Utils.DefaultBoolean.True;
            this.dtpBirthdate.Size = new System.Drawing.Size(218, 20);
            this.dtpBirthdate.TabIndex = 4;
            this.dtpBirthdate.Leave += new System.EventHandler(this.dtpBirthdate_Leave);
            this.dtpBirthdate.Validating += new System.ComponentModel.CancelEventHandler(this.dtpBirthdate_Validating);
            // 
            // tbxPersonalIdentificationNumber
            // 
            this.tbxPersonalIdentificationNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbxPersonalIdentificationNumber.Field = "PersonalIdentificationNumber";
            this.tbxPersonalIdentificationNumber.Location = new System.Drawing.Point(159, 152);
            this.tbxPersonalIdentificationNumber.MinimumSize = new System.Drawing.Size(60, 20);
            this.tbxPersonalIdentificationNumber.Name = "tbxPersonalIdentificationNumber";
            this.tbxPersonalIdentificationNumber.Properties.MaxLength = 255;
            this.tbxPersonalIdentificationNumber.Size = new System.Drawing.Size(218, 20);
            this.tbxPersonalIdentificationNumber.TabIndex = 6;
            // 
            // txtUserName
            // 
            this.txtUserName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtUserName.EditValue = "";
            this.txtUserName.Field = "UserName";
            this.txtUserName.Location = new System.Drawing.Point(159, 32);
            this.txtUserName.MinimumSize = new System.Drawing.Size(60, 20);
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.Properties.AllowMouseWheel = false;
            this.txtUserName.Properties.MaxLength = 100;
            this.txtUserName.Properties.ReadOnly = true;
            this.txtUserName.Size = new System.Drawing.Size(146, 20);
            this.txtUserName.TabIndex = 0;
            // 
            // txtTransportMode
            // 
            this.txtTransportMode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtTransportMode.Field = "TransportMode";
            this.txtTransportMode.Location = new System.Drawing.Point(773, 314);
            this.txtTransportMode.MinimumSize = new System.Drawing.Size(60, 20);
            this.txtTransportMode.Name = "txtTransportMode";
            this.txtTransportMode.Properties.MaxLength = 255;
            this.txtTransportMode.Size = new System.Drawing.Size(197, 20);
            this.txtTransportMode.TabIndex = 25;
            // 
            // txtTimeAccessibility
            // 
            this.txtTimeAccessibility.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtTimeAccessibility.Field = "TimeAccessibility";
            this.txtTimeAccessibility.Location = new System.Drawing.Point(773, 290);
            this.txtTimeAccessibility.MinimumSize = new System.Drawing.Size(60, 20);
            this.txtTimeAccessibility.Name = "txtTimeAccessibility";
            this.txtTimeAccessibility.Properties.MaxLength = 255;
            this.txtTimeAccessibility.Size = new System.Drawing.Size(197, 20);
            this.txtTimeAccessibility.TabIndex = 24;
            // 
            // txtTravelDistance
            // 
            this.txtTravelDistance.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtTravelDistance.Field = "TravelDistance";
            this.txtTravelDistance.Location = new System.Drawing.Point(773, 266);
            this.txtTravelDistance.MinimumSize = new System.Drawing.Size(60, 20);
            this.txtTravelDistance.Name = "txtTravelDistance";
            this.txtTravelDistance.Properties.MaxLength = 255;
            this.txtTravelDistance.Size = new System.Drawing.Size(197, 20);
            this.txtTravelDistance.TabIndex = 23;
            // 
            // txtRemainingDaysOfHoliday
            // 
            this.txtRemainingDaysOfHoliday.Field = "RemainingDaysOfHoliday";
            this.txtRemainingDaysOfHoliday.Location = new System.Drawing.Point(499, 290);
            this.txtRemainingDaysOfHoliday.MinimumSize = new System.Drawing.Size(60, 20);
            this.txtRemainingDaysOfHoliday.Name = "txtRemainingDaysOfHoliday";
            this.txtRemainingDaysOfHoliday.Properties.Appearance.Options.UseTextOptions = true;
            this.txtRemainingDaysOfHoliday.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.txtRemainingDaysOfHoliday.Properties.Mask.EditMask = "##############0.00";
            this.txtRemainingDaysOfHoliday.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.txtRemainingDaysOfHoliday.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.txtRemainingDaysOfHoliday.Properties.ReadOnly = true;
            this.txtRemainingDaysOfHoliday.Size = new System.Drawing.Size(171, 20);
            this.txtRemainingDaysOfHoliday.TabIndex = 21;
            this.txtRemainingDaysOfHoliday.ValidatorType = jalsaRen.Core.GUI.ValidatorTypes.Double;
            // 
            // cboDateOfSalary
            // 
            this.cboDateOfSalary.EmptyValueAllowed = false;
            this.cboDateOfSalary.EnumType = "SalaryDate";
            this.cboDateOfSalary.Field = "SalaryDateEn";
            this.cboDateOfSalary.Location = new System.Drawing.Point(499, 314);
            this.cboDateOfSalary.MinimumSize = new System.Drawing.Size(60, 20);
            this.cboDateOfSalary.Name = "cboDateOfSalary";
            this.cboDateOfSalary.Size = new System.Drawing.Size(171, 20);
            this.cboDateOfSalary.TabIndex = 22;
            // 
            // nbxHolidayLength
            // 
            this.nbxHolidayLength.Field = "HolidayLength";
            this.nbxHolidayLength.Location = new System.Drawing.Point(499, 266);
            this.nbxHolidayLength.MinimumSize = new System.Drawing.Size(60, 20);
            this.nbxHolidayLength.Name = "nbxHolidayLength";
            this.nbxHolidayLength.Properties.Appearance.Options.UseTextOptions = true;
            this.nbxHolidayLength.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.nbxHolidayLength.Properties.Mask.EditMask = "##0.00";
            this.nbxHolidayLength.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.nbxHolidayLength.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.nbxHolidayLength.Properties.MaxLength = 255;
            this.nbxHolidayLength.Size = new System.Drawing.Size(171, 20);
            this.nbxHolidayLength.TabIndex = 20;
            this.nbxHolidayLength.UseCustomEditMask = true;
            this.nbxHolidayLength.ValidatorType = jalsaRen.Core.GUI.ValidatorTypes.Double;
            // 
            // tbxHealthInsurance
            // 
            this.tbxHealthInsurance.Field = "HealthInsurance";
            this.tbxHealthInsurance.Location = new System.Drawing.Point(124, 290);
            this.tbxHealthInsurance.MinimumSize = new System.Drawing.Size(60, 20);
            this.tbxHealthInsurance.Name = "tbxHealthInsurance";
            this.tbxHealthInsurance.Properties.MaxLength = 255;
            this.tbxHealthInsurance.Size = new System.Drawing.Size(231, 20);
            this.tbxHealthInsurance.TabIndex = 18;
            // 
            // tbxIdentificationNumber
            // 
            this.tbxIdentificationNumber.Field = "IdentificationNumber";
            this.tbxIdentificationNumber.Location = new System.Drawing.Point(124, 266);
            this.tbxIdentificationNumber.MinimumSize = new System.Drawing.Size(60, 20);
            this.tbxIdentificationNumber.Name = "tbxIdentificationNumber";
            this.tbxIdentificationNumber.Properties.MaxLength = 255;
            this.tbxIdentificationNumber.Size = new System.Drawing.Size(231, 20);
            this.tbxIdentificationNumber.TabIndex = 17;
            // 
            // tbxSupervisor
            // 
            this.tbxSupervisor.DisplayMember = "FileAs";
            this.tbxSupervisor.LayoutFolderName = "Users";
            this.tbxSupervisor.LayoutKey = "Supervisor";
            this.tbxSupervisor.Location = new System.Drawing.Point(124, 314);
            this.tbxSupervisor.MinimumSize = new System.Drawing.Size(60, 20);
            this.tbxSupervisor.Name = "tbxSupervisor";
            this.tbxSupervisor.PermissionKey = "Supervisor";
            this.tbxSupervisor.RelationType = "SUPERVISOR";
            this.tbxSupervisor.Size = new System.Drawing.Size(231, 20);
            this.tbxSupervisor.TabIndex = 19;
            this.tbxSupervisor.TableName = "Users";
            this.tbxSupervisor.TooTipTranslate = "SelectSupervisor";
            // 
            // tbxBankAccount
            // 
            this.tbxBankAccount.Field = "BankAccount";
            this.tbxBankAccount.Location = new System.Drawing.Point(159, 200);
            this.tbxBankAccount.MinimumSize = new System.Drawing.Size(60, 20);
            this.tbxBankAccount.Name = "tbxBankAccount";
            this.tbxBankAccount.Properties.MaxLength = 255;
            this.tbxBankAccount.Size = new System.Drawing.Size(218, 20);
            this.tbxBankAccount.TabIndex = 8;
            // 
            // txtPoBox
            // 
            this.txtPoBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtPoBox.EditValue = "";
            this.txtPoBox.Field = "HomeAddressPOBox";
            this.txtPoBox.Location = new System.Drawing.Point(454, 200);
            this.txtPoBox.MinimumSize = new System.Drawing.Size(60, 20);
            this.txtPoBox.Name = "txtPoBox";
            this.txtPoBox.Properties.AllowMouseWheel = false;
            this.txtPoBox.Properties.MaxLength = 256;
            this.txtPoBox.Size = new System.Drawing.Size(169, 20);
            this.txtPoBox.TabIndex = 5;
            // 
            // cboCountry
            // 
            this.cboCountry.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cboCountry.EnumType = "CountryCode";
            this.cboCountry.Field = "HomeAddressCountryEn";
            this.cboCountry.Location = new System.Drawing.Point(454, 176);
            this.cboCountry.MinimumSize = new System.Drawing.Size(60, 20);
            this.cboCountry.Name = "cboCountry";
            this.cboCountry.Size = new System.Drawing.Size(169, 20);
            this.cboCountry.TabIndex = 4;
            // 
            // txtPostalCode
            // 
            this.txtPostalCode.EditValue = "";
            this.txtPostalCode.Field = "HomeAddressPostalCode";
            this.txtPostalCode.Location = new System.Drawing.Point(454, 152);
            this.txtPostalCode.MinimumSize = new System.Drawing.Size(60, 20);
            this.txtPostalCode.Name = "txtPostalCode";
            this.txtPostalCode.Properties.AllowMouseWheel = false;
            this.txtPostalCode.Properties.MaxLength = 256;
            this.txtPostalCode.Size = new System.Drawing.Size(75, 20);
            this.txtPostalCode.TabIndex = 3;
            // 
            // txtStreet
            // 
            this.txtStreet.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtStreet.EditValue = "";
            this.txtStreet.Field = "HomeAddressStreet";
            this.txtStreet.Location = new System.Drawing.Point(454, 32);
            this.txtStreet.MinimumSize = new System.Drawing.Size(60, 40);
            this.txtStreet.Name = "txtStreet";
            this.txtStreet.Properties.AllowMouseWheel = false;
            this.txtStreet.Properties.MaxLength = 256;
            this.txtStreet.Properties.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.txtStreet.Size = new System.Drawing.Size(169, 68);
            this.txtStreet.TabIndex = 0;
            // 
            // txtCity
            // 
            this.txtCity.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtCity.EditValue = "";
            this.txtCity.Field = "HomeAddressCity";
            this.txtCity.Location = new System.Drawing.Point(454, 104);
            this.txtCity.MinimumSize = new System.Drawing.Size(60, 20);
            this.txtCity.Name = "txtCity";
            this.txtCity.Properties.AllowMouseWheel = false;
            this.txtCity.Properties.MaxLength = 256;
            this.txtCity.Size = new System.Drawing.Size(169, 20);
            this.txtCity.TabIndex = 1;
            // 
            // txtState
            // 
            this.txtState.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtState.EditValue = "";
            this.txtState.Field = "HomeAddressState";
            this.txtState.Location = new System.Drawing.Point(454, 128);
            this.txtState.MinimumSize = new System.Drawing.Size(60, 20);
            this.txtState.Name = "txtState";
            this.txtState.Properties.AllowMouseWheel = false;
            this.txtState.Properties.MaxLength = 256;
            this.txtState.Size = new System.Drawing.Size(169, 20);
            this.txtState.TabIndex = 2;
            // 
            // cboType
            // 
            this.cboType.EmptyValueAllowed = false;
            this.cboType.EnumType = "UserType";
            this.cboType.Field = "TypeEn";
            this.cboType.Location = new System.Drawing.Point(0, 0);
            this.cboType.MinimumSize = new System.Drawing.Size(60, 20);
            this.cboType.Name = "cboType";
            this.cboType.Size = new System.Drawing.Size(100, 20);
            // 
            // ItemDetailContainerBase
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ItemDetailContainerBase";
            ((System.ComponentModel.ISupportInitialize)(this.picProfilePhoto.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtJobTitle.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMSN.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtICQ.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbxEmail2Address.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbxEmail1Address.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbxBirthPlace.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbxIDCardNumber.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpBirthdate.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpBirthdate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbxPersonalIdentificationNumber.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtUserName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTransportMode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTimeAccessibility.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTravelDistance.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRemainingDaysOfHoliday.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbxHolidayLength.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbxHealthInsurance.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbxIdentificationNumber.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbxBankAccount.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPoBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPostalCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtStreet.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCity.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtState.Properties)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
