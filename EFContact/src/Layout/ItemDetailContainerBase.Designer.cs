namespace EFContact.Layout
{
	partial class ItemDetailContainerBase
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
	        if (disposing && (components != null))
	        {
	            components.Dispose();
	        }
	        base.Dispose(disposing);
	    }

		#region Code blocks which cannot be generated because .NET 2.0 designer does not support them

		private void InitializeComponent()
		{
		    this.deNextStep = new jalsaRen.Core.GUI.jalsaRenDateEdit();
		    this.deLastActivity = new jalsaRen.Core.GUI.jalsaRenDateEdit();
		    this.picProfilePhoto = new jalsaRen.Core.GUI.jalsaRenPhotoBox();
		    this.chkDoNotSendNewsletter = new jalsaRen.Core.GUI.Layout.LayoutCheckBox();
		    this.txtDepartment = new jalsaRen.Core.GUI.jalsaRenTextBox();
		    this.tbxFullName = new jalsaRen.Core.GUI.jalsaRenNameBox();
		    this.cboImportance = new jalsaRen.Core.GUI.jalsaRenEnumComboBox();
		    this.tbxEmail3Address = new jalsaRen.Core.GUI.jalsaRenEmailBox();
		    this.tbxEmail2Address = new jalsaRen.Core.GUI.jalsaRenEmailBox();
		    this.tbxEmail1Address = new jalsaRen.Core.GUI.jalsaRenEmailBox();
		    this.txtWWW = new jalsaRen.Core.GUI.jalsaRenLinkTextBox();
		    this.txtFunction = new jalsaRen.Core.GUI.jalsaRenTextBox();
		    this.txtMSN = new jalsaRen.Core.GUI.jalsaRenTextBox();
		    this.txtICQ = new jalsaRen.Core.GUI.jalsaRenTextBox();
		    this.txtSkype = new jalsaRen.Core.GUI.jalsaRenSkypeBox();
		    this.srtCompany = new jalsaRen.Core.GUI.jalsaRenEditableSingleRelationTextBox();
		    this.txtBusinessStreet = new jalsaRen.Core.GUI.jalsaRenMemoEdit();
		    this.txtBusinessCity = new jalsaRen.Core.GUI.jalsaRenTextBox();
		    this.txtBusinessState = new jalsaRen.Core.GUI.jalsaRenTextBox();
		    this.txtBusinessPostalCode = new jalsaRen.Core.GUI.jalsaRenTextBox();
		    this.cboBusinessCountry = new jalsaRen.Core.GUI.jalsaRenEnumComboBox();
		    this.txtBusinessPoBox = new jalsaRen.Core.GUI.jalsaRenTextBox();
		    this.cboType = new jalsaRen.Core.GUI.jalsaRenWorkflowTypeComboBox();
		    this.txtHomeAddressStreet = new jalsaRen.Core.GUI.jalsaRenMemoEdit();
		    this.txtHomeAddressCity = new jalsaRen.Core.GUI.jalsaRenTextBox();
		    this.txtHomeAddressState = new jalsaRen.Core.GUI.jalsaRenTextBox();
		    this.txtHomeAddressPostalCode = new jalsaRen.Core.GUI.jalsaRenTextBox();
		    this.cboHomeAddressCountry = new jalsaRen.Core.GUI.jalsaRenEnumComboBox();
		    this.txtHomeAddressPOBox = new jalsaRen.Core.GUI.jalsaRenTextBox();
		    this.txtOtherAddressStreet = new jalsaRen.Core.GUI.jalsaRenMemoEdit();
		    this.txtOtherAddressCity = new jalsaRen.Core.GUI.jalsaRenTextBox();
		    this.txtOtherAddressState = new jalsaRen.Core.GUI.jalsaRenTextBox();
		    this.txtOtherAddressPostalCode = new jalsaRen.Core.GUI.jalsaRenTextBox();
		    this.cboOtherAddressCountry = new jalsaRen.Core.GUI.jalsaRenEnumComboBox();
		    this.txtOtherAddressPOBox = new jalsaRen.Core.GUI.jalsaRenTextBox();
		    ((System.ComponentModel.ISupportInitialize)(((DevExpress.XtraEditors.Repository.RepositoryItemDateEdit)(((jalsaRen.Core.GUI.Common.Editors.ClearableControls.ClearableDateEdit)(this.deNextStep)).Properties)).CalendarTimeProperties)).BeginInit();
		    ((System.ComponentModel.ISupportInitialize)(((jalsaRen.Core.GUI.Common.Editors.ClearableControls.ClearableDateEdit)(this.deNextStep)).Properties)).BeginInit();
		    ((System.ComponentModel.ISupportInitialize)(((DevExpress.XtraEditors.Repository.RepositoryItemDateEdit)(((jalsaRen.Core.GUI.Common.Editors.ClearableControls.ClearableDateEdit)(this.deLastActivity)).Properties)).CalendarTimeProperties)).BeginInit();
		    ((System.ComponentModel.ISupportInitialize)(((jalsaRen.Core.GUI.Common.Editors.ClearableControls.ClearableDateEdit)(this.deLastActivity)).Properties)).BeginInit();
		    ((System.ComponentModel.ISupportInitialize)(((DevExpress.XtraEditors.PictureEdit)(this.picProfilePhoto)).Properties)).BeginInit();
		    ((System.ComponentModel.ISupportInitialize)(((DevExpress.XtraEditors.CheckEdit)(this.chkDoNotSendNewsletter)).Properties)).BeginInit();
		    ((System.ComponentModel.ISupportInitialize)(((DevExpress.XtraEditors.ButtonEdit)(this.txtDepartment)).Properties)).BeginInit();
		    ((System.ComponentModel.ISupportInitialize)(((DevExpress.XtraEditors.HyperLinkEdit)(this.tbxEmail3Address)).Properties)).BeginInit();
		    ((System.ComponentModel.ISupportInitialize)(((DevExpress.XtraEditors.HyperLinkEdit)(this.tbxEmail2Address)).Properties)).BeginInit();
		    ((System.ComponentModel.ISupportInitialize)(((DevExpress.XtraEditors.HyperLinkEdit)(this.tbxEmail1Address)).Properties)).BeginInit();
		    ((System.ComponentModel.ISupportInitialize)(((DevExpress.XtraEditors.HyperLinkEdit)(this.txtWWW)).Properties)).BeginInit();
		    ((System.ComponentModel.ISupportInitialize)(((DevExpress.XtraEditors.ButtonEdit)(this.txtFunction)).Properties)).BeginInit();
		    ((System.ComponentModel.ISupportInitialize)(((DevExpress.XtraEditors.ButtonEdit)(this.txtMSN)).Properties)).BeginInit();
		    ((System.ComponentModel.ISupportInitialize)(((DevExpress.XtraEditors.ButtonEdit)(this.txtICQ)).Properties)).BeginInit();
		    ((System.ComponentModel.ISupportInitialize)(((DevExpress.XtraEditors.MemoEdit)(this.txtBusinessStreet)).Properties)).BeginInit();
		    ((System.ComponentModel.ISupportInitialize)(((DevExpress.XtraEditors.ButtonEdit)(this.txtBusinessCity)).Properties)).BeginInit();
		    ((System.ComponentModel.ISupportInitialize)(((DevExpress.XtraEditors.ButtonEdit)(this.txtBusinessState)).Properties)).BeginInit();
		    ((System.ComponentModel.ISupportInitialize)(((DevExpress.XtraEditors.ButtonEdit)(this.txtBusinessPostalCode)).Properties)).BeginInit();
		    ((System.ComponentModel.ISupportInitialize)(((DevExpress.XtraEditors.ButtonEdit)(this.txtBusinessPoBox)).Properties)).BeginInit();
		    ((System.ComponentModel.ISupportInitialize)(((DevExpress.XtraEditors.MemoEdit)(this.txtHomeAddressStreet)).Properties)).BeginInit();
		    ((System.ComponentModel.ISupportInitialize)(((DevExpress.XtraEditors.ButtonEdit)(this.txtHomeAddressCity)).Properties)).BeginInit();
		    ((System.ComponentModel.ISupportInitialize)(((DevExpress.XtraEditors.ButtonEdit)(this.txtHomeAddressState)).Properties)).BeginInit();
		    ((System.ComponentModel.ISupportInitialize)(((DevExpress.XtraEditors.ButtonEdit)(this.txtHomeAddressPostalCode)).Properties)).BeginInit();
		    ((System.ComponentModel.ISupportInitialize)(((DevExpress.XtraEditors.ButtonEdit)(this.txtHomeAddressPOBox)).Properties)).BeginInit();
		    ((System.ComponentModel.ISupportInitialize)(((DevExpress.XtraEditors.MemoEdit)(this.txtOtherAddressStreet)).Properties)).BeginInit();
		    ((System.ComponentModel.ISupportInitialize)(((DevExpress.XtraEditors.ButtonEdit)(this.txtOtherAddressCity)).Properties)).BeginInit();
		    ((System.ComponentModel.ISupportInitialize)(((DevExpress.XtraEditors.ButtonEdit)(this.txtOtherAddressState)).Properties)).BeginInit();
		    ((System.ComponentModel.ISupportInitialize)(((DevExpress.XtraEditors.ButtonEdit)(this.txtOtherAddressPostalCode)).Properties)).BeginInit();
		    ((System.ComponentModel.ISupportInitialize)(((DevExpress.XtraEditors.ButtonEdit)(this.txtOtherAddressPOBox)).Properties)).BeginInit();
		    this.SuspendLayout();
		    // 
		    // deNextStep
		    // 
		    this.deNextStep.EditValue = null;
		    this.deNextStep.Field = "NextStep";
		    this.deNextStep.Location = new System.Drawing.Point(0, 0);
		    this.deNextStep.MinimumSize = new System.Drawing.Size(80, 20);
		    this.deNextStep.Name = "deNextStep";
		    ((DevExpress.XtraEditors.Repository.RepositoryItem)(((jalsaRen.Core.GUI.Common.Editors.ClearableControls.ClearableDateEdit)(this.deNextStep)).Properties)).AllowMouseWheel = false;
		    ((DevExpress.XtraEditors.Repository.RepositoryItem)(((jalsaRen.Core.GUI.Common.Editors.ClearableControls.ClearableDateEdit)(this.deNextStep)).Properties)).Appearance.Options.UseTextOptions = true;
		    ((DevExpress.XtraEditors.Repository.RepositoryItem)(((jalsaRen.Core.GUI.Common.Editors.ClearableControls.ClearableDateEdit)(this.deNextStep)).Properties)).Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
		    ((DevExpress.XtraEditors.Repository.RepositoryItemDateEdit)(((jalsaRen.Core.GUI.Common.Editors.ClearableControls.ClearableDateEdit)(this.deNextStep)).Properties)).CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
		                new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
		    ((DevExpress.XtraEditors.Repository.RepositoryItemDateEdit)(((jalsaRen.Core.GUI.Common.Editors.ClearableControls.ClearableDateEdit)(this.deNextStep)).Properties)).CalendarView = DevExpress.XtraEditors.Repository.CalendarView.Classic;
		    ((DevExpress.XtraEditors.Repository.RepositoryItemDateEdit)(((jalsaRen.Core.GUI.Common.Editors.ClearableControls.ClearableDateEdit)(this.deNextStep)).Properties)).MaxValue = new System.DateTime(9999, 12, 31, 23, 59, 59, 997);
		    ((DevExpress.XtraEditors.Repository.RepositoryItemDateEdit)(((jalsaRen.Core.GUI.Common.Editors.ClearableControls.ClearableDateEdit)(this.deNextStep)).Properties)).MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
		    ((DevExpress.XtraEditors.Repository.RepositoryItem)(((jalsaRen.Core.GUI.Common.Editors.ClearableControls.ClearableDateEdit)(this.deNextStep)).Properties)).ReadOnly = true;
		    ((DevExpress.XtraEditors.Repository.RepositoryItemDateEdit)(((jalsaRen.Core.GUI.Common.Editors.ClearableControls.ClearableDateEdit)(this.deNextStep)).Properties)).ShowWeekNumbers = true;
		    ((DevExpress.XtraEditors.Repository.RepositoryItemDateEdit)(((jalsaRen.Core.GUI.Common.Editors.ClearableControls.ClearableDateEdit)(this.deNextStep)).Properties)).VistaDisplayMode = DevExpress.Utils.DefaultBoolean.True;
		    this.deNextStep.Size = new System.Drawing.Size(100, 20);
		    this.deNextStep.TabIndex = 1;
		    // 
		    // deLastActivity
		    // 
		    this.deLastActivity.EditValue = null;
		    this.deLastActivity.Field = "LastActivity";
		    this.deLastActivity.Location = new System.Drawing.Point(0, 0);
		    this.deLastActivity.MinimumSize = new System.Drawing.Size(80, 20);
		    this.deLastActivity.Name = "deLastActivity";
		    ((DevExpress.XtraEditors.Repository.RepositoryItem)(((jalsaRen.Core.GUI.Common.Editors.ClearableControls.ClearableDateEdit)(this.deLastActivity)).Properties)).AllowMouseWheel = false;
		    ((DevExpress.XtraEditors.Repository.RepositoryItem)(((jalsaRen.Core.GUI.Common.Editors.ClearableControls.ClearableDateEdit)(this.deLastActivity)).Properties)).Appearance.Options.UseTextOptions = true;
		    ((DevExpress.XtraEditors.Repository.RepositoryItem)(((jalsaRen.Core.GUI.Common.Editors.ClearableControls.ClearableDateEdit)(this.deLastActivity)).Properties)).Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
		    ((DevExpress.XtraEditors.Repository.RepositoryItemDateEdit)(((jalsaRen.Core.GUI.Common.Editors.ClearableControls.ClearableDateEdit)(this.deLastActivity)).Properties)).CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
		                new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
		    ((DevExpress.XtraEditors.Repository.RepositoryItemDateEdit)(((jalsaRen.Core.GUI.Common.Editors.ClearableControls.ClearableDateEdit)(this.deLastActivity)).Properties)).CalendarView = DevExpress.XtraEditors.Repository.CalendarView.Classic;
		    ((DevExpress.XtraEditors.Repository.RepositoryItemDateEdit)(((jalsaRen.Core.GUI.Common.Editors.ClearableControls.ClearableDateEdit)(this.deLastActivity)).Properties)).MaxValue = new System.DateTime(9999, 12, 31, 23, 59, 59, 997);
		    ((DevExpress.XtraEditors.Repository.RepositoryItemDateEdit)(((jalsaRen.Core.GUI.Common.Editors.ClearableControls.ClearableDateEdit)(this.deLastActivity)).Properties)).MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
		    ((DevExpress.XtraEditors.Repository.RepositoryItem)(((jalsaRen.Core.GUI.Common.Editors.ClearableControls.ClearableDateEdit)(this.deLastActivity)).Properties)).ReadOnly = true;
		    ((DevExpress.XtraEditors.Repository.RepositoryItemDateEdit)(((jalsaRen.Core.GUI.Common.Editors.ClearableControls.ClearableDateEdit)(this.deLastActivity)).Properties)).ShowWeekNumbers = true;
		    ((DevExpress.XtraEditors.Repository.RepositoryItemDateEdit)(((jalsaRen.Core.GUI.Common.Editors.ClearableControls.ClearableDateEdit)(this.deLastActivity)).Properties)).VistaDisplayMode = DevExpress.Utils.DefaultBoolean.True;
		    this.deLastActivity.Size = new System.Drawing.Size(100, 20);
		    this.deLastActivity.TabIndex = 1;
		    // 
		    // picProfilePhoto
		    // 
		    this.picProfilePhoto.Cursor = System.Windows.Forms.Cursors.Hand;
		    this.picProfilePhoto.Field = "ProfilePicture";
		    this.picProfilePhoto.Location = new System.Drawing.Point(0, 0);
		    this.picProfilePhoto.Name = "picProfilePhoto";
		    ((DevExpress.XtraEditors.Repository.RepositoryItem)(((DevExpress.XtraEditors.PictureEdit)(this.picProfilePhoto)).Properties)).NullText = " ";
		    ((DevExpress.XtraEditors.PictureEdit)(this.picProfilePhoto)).Properties.PictureInterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
		    ((DevExpress.XtraEditors.PictureEdit)(this.picProfilePhoto)).Properties.PictureStoreMode = DevExpress.XtraEditors.Controls.PictureStoreMode.ByteArray;
		    ((DevExpress.XtraEditors.PictureEdit)(this.picProfilePhoto)).Properties.ShowCameraMenuItem = DevExpress.XtraEditors.Controls.CameraMenuItemVisibility.Auto;
		    ((DevExpress.XtraEditors.PictureEdit)(this.picProfilePhoto)).Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
		    this.picProfilePhoto.Size = new System.Drawing.Size(100, 96);
		    this.picProfilePhoto.TabIndex = 1;
		    // 
		    // chkDoNotSendNewsletter
		    // 
		    this.chkDoNotSendNewsletter.Field = "DoNotSendNewsletter";
		    this.chkDoNotSendNewsletter.Location = new System.Drawing.Point(0, 0);
		    this.chkDoNotSendNewsletter.Name = "chkDoNotSendNewsletter";
		    ((DevExpress.XtraEditors.Repository.RepositoryItem)(((DevExpress.XtraEditors.CheckEdit)(this.chkDoNotSendNewsletter)).Properties)).AppearanceDisabled.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
		    ((DevExpress.XtraEditors.Repository.RepositoryItem)(((DevExpress.XtraEditors.CheckEdit)(this.chkDoNotSendNewsletter)).Properties)).AppearanceDisabled.Options.UseForeColor = true;
		    ((DevExpress.XtraEditors.Repository.RepositoryItem)(((DevExpress.XtraEditors.CheckEdit)(this.chkDoNotSendNewsletter)).Properties)).AppearanceReadOnly.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
		    ((DevExpress.XtraEditors.Repository.RepositoryItem)(((DevExpress.XtraEditors.CheckEdit)(this.chkDoNotSendNewsletter)).Properties)).AppearanceReadOnly.Options.UseForeColor = true;
		    ((DevExpress.XtraEditors.Repository.BaseRepositoryItemCheckEdit)(((DevExpress.XtraEditors.CheckEdit)(this.chkDoNotSendNewsletter)).Properties)).Caption = "";
		    this.chkDoNotSendNewsletter.Size = new System.Drawing.Size(15, 20);
		    this.chkDoNotSendNewsletter.TabIndex = 8;
		    // 
		    // txtDepartment
		    // 
		    this.txtDepartment.EditValue = "";
		    this.txtDepartment.Field = "Department";
		    this.txtDepartment.Location = new System.Drawing.Point(0, 0);
		    this.txtDepartment.MinimumSize = new System.Drawing.Size(60, 20);
		    this.txtDepartment.Name = "txtDepartment";
		    ((DevExpress.XtraEditors.Repository.RepositoryItemTextEdit)(((DevExpress.XtraEditors.ButtonEdit)(this.txtDepartment)).Properties)).MaxLength = 256;
		    this.txtDepartment.Size = new System.Drawing.Size(100, 20);
		    this.txtDepartment.TabIndex = 4;
		    // 
		    // tbxFullName
		    // 
		    this.tbxFullName.Appearance.BackColor = System.Drawing.Color.Transparent;
		    this.tbxFullName.Appearance.Options.UseBackColor = true;
		    this.tbxFullName.ControlVisualStyle = jalsaRen.Core.GUI.Enums.ControlVisualStyle.Classic;
		    this.tbxFullName.Location = new System.Drawing.Point(0, 0);
		    this.tbxFullName.MinimumSize = new System.Drawing.Size(160, 20);
		    this.tbxFullName.Name = "tbxFullName";
		    this.tbxFullName.Size = new System.Drawing.Size(336, 20);
		    this.tbxFullName.Space = 20;
		    this.tbxFullName.TabIndex = 0;
		    this.tbxFullName.TextWidth = 106;
		    // 
		    // cboImportance
		    // 
		    this.cboImportance.EnumType = "Importance";
		    this.cboImportance.Field = "ImportanceEn";
		    this.cboImportance.Location = new System.Drawing.Point(0, 0);
		    this.cboImportance.MinimumSize = new System.Drawing.Size(60, 20);
		    this.cboImportance.Name = "cboImportance";
		    this.cboImportance.Size = new System.Drawing.Size(100, 20);
		    this.cboImportance.TabIndex = 10;
		    // 
		    // tbxEmail3Address
		    // 
		    this.tbxEmail3Address.Field = "Email3Address";
		    this.tbxEmail3Address.LinkType = jalsaRen.Core.Enums.LinkTypes.Email;
		    this.tbxEmail3Address.Location = new System.Drawing.Point(0, 0);
		    this.tbxEmail3Address.MinimumSize = new System.Drawing.Size(60, 20);
		    this.tbxEmail3Address.Name = "tbxEmail3Address";
		    this.tbxEmail3Address.ProfilePhotoControl = this.picProfilePhoto;
		    ((DevExpress.XtraEditors.Repository.RepositoryItemTextEdit)(((DevExpress.XtraEditors.HyperLinkEdit)(this.tbxEmail3Address)).Properties)).MaxLength = 256;
		    ((DevExpress.XtraEditors.Repository.RepositoryItem)(((DevExpress.XtraEditors.HyperLinkEdit)(this.tbxEmail3Address)).Properties)).Name = "fProperties";
		    ((DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)(((DevExpress.XtraEditors.HyperLinkEdit)(this.tbxEmail3Address)).Properties)).TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
		    this.tbxEmail3Address.Size = new System.Drawing.Size(100, 20);
		    this.tbxEmail3Address.TabIndex = 7;
		    // 
		    // tbxEmail2Address
		    // 
		    this.tbxEmail2Address.Field = "Email2Address";
		    this.tbxEmail2Address.LinkType = jalsaRen.Core.Enums.LinkTypes.Email;
		    this.tbxEmail2Address.Location = new System.Drawing.Point(0, 0);
		    this.tbxEmail2Address.MinimumSize = new System.Drawing.Size(60, 20);
		    this.tbxEmail2Address.Name = "tbxEmail2Address";
		    this.tbxEmail2Address.ProfilePhotoControl = this.picProfilePhoto;
		    ((DevExpress.XtraEditors.Repository.RepositoryItemTextEdit)(((DevExpress.XtraEditors.HyperLinkEdit)(this.tbxEmail2Address)).Properties)).MaxLength = 256;
		    ((DevExpress.XtraEditors.Repository.RepositoryItem)(((DevExpress.XtraEditors.HyperLinkEdit)(this.tbxEmail2Address)).Properties)).Name = "fProperties";
		    ((DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)(((DevExpress.XtraEditors.HyperLinkEdit)(this.tbxEmail2Address)).Properties)).TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
		    this.tbxEmail2Address.Size = new System.Drawing.Size(100, 20);
		    this.tbxEmail2Address.TabIndex = 6;
		    // 
		    // tbxEmail1Address
		    // 
		    this.tbxEmail1Address.Field = "Email1Address";
		    this.tbxEmail1Address.LinkType = jalsaRen.Core.Enums.LinkTypes.Email;
		    this.tbxEmail1Address.Location = new System.Drawing.Point(0, 0);
		    this.tbxEmail1Address.MinimumSize = new System.Drawing.Size(60, 20);
		    this.tbxEmail1Address.Name = "tbxEmail1Address";
		    this.tbxEmail1Address.ProfilePhotoControl = this.picProfilePhoto;
		    ((DevExpress.XtraEditors.Repository.RepositoryItemTextEdit)(((DevExpress.XtraEditors.HyperLinkEdit)(this.tbxEmail1Address)).Properties)).MaxLength = 256;
		    ((DevExpress.XtraEditors.Repository.RepositoryItem)(((DevExpress.XtraEditors.HyperLinkEdit)(this.tbxEmail1Address)).Properties)).Name = "fProperties";
		    ((DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)(((DevExpress.XtraEditors.HyperLinkEdit)(this.tbxEmail1Address)).Properties)).TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
		    this.tbxEmail1Address.Size = new System.Drawing.Size(100, 20);
		    this.tbxEmail1Address.TabIndex = 5;
		    // 
		    // txtWWW
		    // 
		    this.txtWWW.Field = "WebPage";
		    this.txtWWW.LinkType = jalsaRen.Core.Enums.LinkTypes.Http;
		    this.txtWWW.Location = new System.Drawing.Point(0, 0);
		    this.txtWWW.MinimumSize = new System.Drawing.Size(60, 20);
		    this.txtWWW.Name = "txtWWW";
		    ((DevExpress.XtraEditors.Repository.RepositoryItemTextEdit)(((DevExpress.XtraEditors.HyperLinkEdit)(this.txtWWW)).Properties)).MaxLength = 256;
		    ((DevExpress.XtraEditors.Repository.RepositoryItem)(((DevExpress.XtraEditors.HyperLinkEdit)(this.txtWWW)).Properties)).Name = "fProperties";
		    ((DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)(((DevExpress.XtraEditors.HyperLinkEdit)(this.txtWWW)).Properties)).TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
		    this.txtWWW.Size = new System.Drawing.Size(100, 20);
		    this.txtWWW.TabIndex = 9;
		    // 
		    // txtFunction
		    // 
		    this.txtFunction.EditValue = "";
		    this.txtFunction.Field = "Title";
		    this.txtFunction.Location = new System.Drawing.Point(0, 0);
		    this.txtFunction.MinimumSize = new System.Drawing.Size(60, 20);
		    this.txtFunction.Name = "txtFunction";
		    ((DevExpress.XtraEditors.Repository.RepositoryItemTextEdit)(((DevExpress.XtraEditors.ButtonEdit)(this.txtFunction)).Properties)).MaxLength = 256;
		    this.txtFunction.Size = new System.Drawing.Size(100, 20);
		    this.txtFunction.TabIndex = 3;
		    // 
		    // txtMSN
		    // 
		    this.txtMSN.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		    this.txtMSN.Field = "MSN";
		    this.txtMSN.Location = new System.Drawing.Point(0, 0);
		    this.txtMSN.MinimumSize = new System.Drawing.Size(60, 20);
		    this.txtMSN.Name = "txtMSN";
		    this.txtMSN.Size = new System.Drawing.Size(100, 20);
		    this.txtMSN.TabIndex = 19;
		    // 
		    // txtICQ
		    // 
		    this.txtICQ.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		    this.txtICQ.Field = "ICQ";
		    this.txtICQ.Location = new System.Drawing.Point(0, 0);
		    this.txtICQ.MinimumSize = new System.Drawing.Size(60, 20);
		    this.txtICQ.Name = "txtICQ";
		    this.txtICQ.Size = new System.Drawing.Size(100, 20);
		    this.txtICQ.TabIndex = 18;
		    // 
		    // txtSkype
		    // 
		    this.txtSkype.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		    this.txtSkype.Appearance.BackColor = System.Drawing.Color.Transparent;
		    this.txtSkype.Appearance.Options.UseBackColor = true;
		    this.txtSkype.Location = new System.Drawing.Point(0, 0);
		    this.txtSkype.MinimumSize = new System.Drawing.Size(100, 20);
		    this.txtSkype.Name = "txtSkype";
		    this.txtSkype.Size = new System.Drawing.Size(320, 20);
		    this.txtSkype.TabIndex = 20;
		    this.txtSkype.UseTransparentBackground = true;
		    // 
		    // srtCompany
		    // 
		    this.srtCompany.CustomTextColumn = "Company";
		    this.srtCompany.DisplayMember = "CompanyName";
		    this.srtCompany.LayoutFolderName = "Contacts";
		    this.srtCompany.LayoutKey = "Company";
		    this.srtCompany.Location = new System.Drawing.Point(0, 0);
		    this.srtCompany.MinimumSize = new System.Drawing.Size(160, 20);
		    this.srtCompany.Name = "srtCompany";
		    this.srtCompany.PermissionKey = "Company";
		    this.srtCompany.RelationType = "COMPANY";
		    this.srtCompany.Size = new System.Drawing.Size(160, 20);
		    this.srtCompany.TabIndex = 2;
		    this.srtCompany.TableName = "Companies";
		    this.srtCompany.TooTipTranslate = "Company";
		    // 
		    // txtBusinessStreet
		    // 
		    this.txtBusinessStreet.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		    this.txtBusinessStreet.EditValue = "";
		    this.txtBusinessStreet.Field = "BusinessAddressStreet";
		    this.txtBusinessStreet.Location = new System.Drawing.Point(0, 0);
		    this.txtBusinessStreet.MinimumSize = new System.Drawing.Size(60, 40);
		    this.txtBusinessStreet.Name = "txtBusinessStreet";
		    ((DevExpress.XtraEditors.Repository.RepositoryItem)(((DevExpress.XtraEditors.MemoEdit)(this.txtBusinessStreet)).Properties)).AllowMouseWheel = false;
		    ((DevExpress.XtraEditors.Repository.RepositoryItemTextEdit)(((DevExpress.XtraEditors.MemoEdit)(this.txtBusinessStreet)).Properties)).MaxLength = 256;
		    ((DevExpress.XtraEditors.MemoEdit)(this.txtBusinessStreet)).Properties.ScrollBars = System.Windows.Forms.ScrollBars.None;
		    this.txtBusinessStreet.Size = new System.Drawing.Size(100, 96);
		    this.txtBusinessStreet.TabIndex = 0;
		    // 
		    // txtBusinessCity
		    // 
		    this.txtBusinessCity.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		    this.txtBusinessCity.EditValue = "";
		    this.txtBusinessCity.Field = "BusinessAddressCity";
		    this.txtBusinessCity.Location = new System.Drawing.Point(0, 0);
		    this.txtBusinessCity.MinimumSize = new System.Drawing.Size(60, 20);
		    this.txtBusinessCity.Name = "txtBusinessCity";
		    ((DevExpress.XtraEditors.Repository.RepositoryItem)(((DevExpress.XtraEditors.ButtonEdit)(this.txtBusinessCity)).Properties)).AllowMouseWheel = false;
		    ((DevExpress.XtraEditors.Repository.RepositoryItemTextEdit)(((DevExpress.XtraEditors.ButtonEdit)(this.txtBusinessCity)).Properties)).MaxLength = 256;
		    this.txtBusinessCity.Size = new System.Drawing.Size(100, 20);
		    this.txtBusinessCity.TabIndex = 1;
		    // 
		    // txtBusinessState
		    // 
		    this.txtBusinessState.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		    this.txtBusinessState.EditValue = "";
		    this.txtBusinessState.Field = "BusinessAddressState";
		    this.txtBusinessState.Location = new System.Drawing.Point(0, 0);
		    this.txtBusinessState.MinimumSize = new System.Drawing.Size(60, 20);
		    this.txtBusinessState.Name = "txtBusinessState";
		    ((DevExpress.XtraEditors.Repository.RepositoryItem)(((DevExpress.XtraEditors.ButtonEdit)(this.txtBusinessState)).Properties)).AllowMouseWheel = false;
		    ((DevExpress.XtraEditors.Repository.RepositoryItemTextEdit)(((DevExpress.XtraEditors.ButtonEdit)(this.txtBusinessState)).Properties)).MaxLength = 256;
		    this.txtBusinessState.Size = new System.Drawing.Size(100, 20);
		    this.txtBusinessState.TabIndex = 2;
		    // 
		    // txtBusinessPostalCode
		    // 
		    this.txtBusinessPostalCode.EditValue = "";
		    this.txtBusinessPostalCode.Field = "BusinessAddressPostalCode";
		    this.txtBusinessPostalCode.Location = new System.Drawing.Point(0, 0);
		    this.txtBusinessPostalCode.MinimumSize = new System.Drawing.Size(60, 20);
		    this.txtBusinessPostalCode.Name = "txtBusinessPostalCode";
		    ((DevExpress.XtraEditors.Repository.RepositoryItem)(((DevExpress.XtraEditors.ButtonEdit)(this.txtBusinessPostalCode)).Properties)).AllowMouseWheel = false;
		    ((DevExpress.XtraEditors.Repository.RepositoryItemTextEdit)(((DevExpress.XtraEditors.ButtonEdit)(this.txtBusinessPostalCode)).Properties)).MaxLength = 256;
		    this.txtBusinessPostalCode.Size = new System.Drawing.Size(100, 20);
		    this.txtBusinessPostalCode.TabIndex = 3;
		    // 
		    // cboBusinessCountry
		    // 
		    this.cboBusinessCountry.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		    this.cboBusinessCountry.EnumType = "CountryCode";
		    this.cboBusinessCountry.Field = "BusinessAddressCountryEn";
		    this.cboBusinessCountry.Location = new System.Drawing.Point(0, 0);
		    this.cboBusinessCountry.MinimumSize = new System.Drawing.Size(60, 20);
		    this.cboBusinessCountry.Name = "cboBusinessCountry";
		    this.cboBusinessCountry.Size = new System.Drawing.Size(100, 20);
		    this.cboBusinessCountry.TabIndex = 4;
		    // 
		    // txtBusinessPoBox
		    // 
		    this.txtBusinessPoBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		    this.txtBusinessPoBox.EditValue = "";
		    this.txtBusinessPoBox.Field = "BusinessAddressPOBox";
		    this.txtBusinessPoBox.Location = new System.Drawing.Point(0, 0);
		    this.txtBusinessPoBox.MinimumSize = new System.Drawing.Size(60, 20);
		    this.txtBusinessPoBox.Name = "txtBusinessPoBox";
		    ((DevExpress.XtraEditors.Repository.RepositoryItem)(((DevExpress.XtraEditors.ButtonEdit)(this.txtBusinessPoBox)).Properties)).AllowMouseWheel = false;
		    ((DevExpress.XtraEditors.Repository.RepositoryItemTextEdit)(((DevExpress.XtraEditors.ButtonEdit)(this.txtBusinessPoBox)).Properties)).MaxLength = 256;
		    this.txtBusinessPoBox.Size = new System.Drawing.Size(100, 20);
		    this.txtBusinessPoBox.TabIndex = 5;
		    // 
		    // cboType
		    // 
		    this.cboType.EmptyValueAllowed = false;
		    this.cboType.EnumType = "ContactType";
		    this.cboType.Field = "TypeEn";
		    this.cboType.Location = new System.Drawing.Point(0, 0);
		    this.cboType.MinimumSize = new System.Drawing.Size(60, 20);
		    this.cboType.Name = "cboType";
		    this.cboType.Size = new System.Drawing.Size(100, 20);
		    this.cboType.TabIndex = 4;
		    // 
		    // txtHomeAddressStreet
		    // 
		    this.txtHomeAddressStreet.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		    this.txtHomeAddressStreet.EditValue = "";
		    this.txtHomeAddressStreet.Field = "HomeAddressStreet";
		    this.txtHomeAddressStreet.Location = new System.Drawing.Point(0, 0);
		    this.txtHomeAddressStreet.MinimumSize = new System.Drawing.Size(60, 40);
		    this.txtHomeAddressStreet.Name = "txtHomeAddressStreet";
		    ((DevExpress.XtraEditors.Repository.RepositoryItem)(((DevExpress.XtraEditors.MemoEdit)(this.txtHomeAddressStreet)).Properties)).AllowMouseWheel = false;
		    ((DevExpress.XtraEditors.Repository.RepositoryItemTextEdit)(((DevExpress.XtraEditors.MemoEdit)(this.txtHomeAddressStreet)).Properties)).MaxLength = 256;
		    ((DevExpress.XtraEditors.MemoEdit)(this.txtHomeAddressStreet)).Properties.ScrollBars = System.Windows.Forms.ScrollBars.None;
		    this.txtHomeAddressStreet.Size = new System.Drawing.Size(100, 96);
		    this.txtHomeAddressStreet.TabIndex = 0;
		    // 
		    // txtHomeAddressCity
		    // 
		    this.txtHomeAddressCity.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		    this.txtHomeAddressCity.EditValue = "";
		    this.txtHomeAddressCity.Field = "HomeAddressCity";
		    this.txtHomeAddressCity.Location = new System.Drawing.Point(0, 0);
		    this.txtHomeAddressCity.MinimumSize = new System.Drawing.Size(60, 20);
		    this.txtHomeAddressCity.Name = "txtHomeAddressCity";
		    ((DevExpress.XtraEditors.Repository.RepositoryItem)(((DevExpress.XtraEditors.ButtonEdit)(this.txtHomeAddressCity)).Properties)).AllowMouseWheel = false;
		    ((DevExpress.XtraEditors.Repository.RepositoryItemTextEdit)(((DevExpress.XtraEditors.ButtonEdit)(this.txtHomeAddressCity)).Properties)).MaxLength = 256;
		    this.txtHomeAddressCity.Size = new System.Drawing.Size(100, 20);
		    this.txtHomeAddressCity.TabIndex = 1;
		    // 
		    // txtHomeAddressState
		    // 
		    this.txtHomeAddressState.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		    this.txtHomeAddressState.EditValue = "";
		    this.txtHomeAddressState.Field = "HomeAddressState";
		    this.txtHomeAddressState.Location = new System.Drawing.Point(0, 0);
		    this.txtHomeAddressState.MinimumSize = new System.Drawing.Size(60, 20);
		    this.txtHomeAddressState.Name = "txtHomeAddressState";
		    ((DevExpress.XtraEditors.Repository.RepositoryItem)(((DevExpress.XtraEditors.ButtonEdit)(this.txtHomeAddressState)).Properties)).AllowMouseWheel = false;
		    ((DevExpress.XtraEditors.Repository.RepositoryItemTextEdit)(((DevExpress.XtraEditors.ButtonEdit)(this.txtHomeAddressState)).Properties)).MaxLength = 256;
		    this.txtHomeAddressState.Size = new System.Drawing.Size(100, 20);
		    this.txtHomeAddressState.TabIndex = 2;
		    // 
		    // txtHomeAddressPostalCode
		    // 
		    this.txtHomeAddressPostalCode.EditValue = "";
		    this.txtHomeAddressPostalCode.Field = "HomeAddressPostalCode";
		    this.txtHomeAddressPostalCode.Location = new System.Drawing.Point(0, 0);
		    this.txtHomeAddressPostalCode.MinimumSize = new System.Drawing.Size(60, 20);
		    this.txtHomeAddressPostalCode.Name = "txtHomeAddressPostalCode";
		    ((DevExpress.XtraEditors.Repository.RepositoryItem)(((DevExpress.XtraEditors.ButtonEdit)(this.txtHomeAddressPostalCode)).Properties)).AllowMouseWheel = false;
		    ((DevExpress.XtraEditors.Repository.RepositoryItemTextEdit)(((DevExpress.XtraEditors.ButtonEdit)(this.txtHomeAddressPostalCode)).Properties)).MaxLength = 256;
		    this.txtHomeAddressPostalCode.Size = new System.Drawing.Size(100, 20);
		    this.txtHomeAddressPostalCode.TabIndex = 3;
		    // 
		    // cboHomeAddressCountry
		    // 
		    this.cboHomeAddressCountry.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		    this.cboHomeAddressCountry.EnumType = "CountryCode";
		    this.cboHomeAddressCountry.Field = "HomeAddressCountryEn";
		    this.cboHomeAddressCountry.Location = new System.Drawing.Point(0, 0);
		    this.cboHomeAddressCountry.MinimumSize = new System.Drawing.Size(60, 20);
		    this.cboHomeAddressCountry.Name = "cboHomeAddressCountry";
		    this.cboHomeAddressCountry.Size = new System.Drawing.Size(100, 20);
		    this.cboHomeAddressCountry.TabIndex = 4;
		    // 
		    // txtHomeAddressPOBox
		    // 
		    this.txtHomeAddressPOBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		    this.txtHomeAddressPOBox.EditValue = "";
		    this.txtHomeAddressPOBox.Field = "HomeAddressPOBox";
		    this.txtHomeAddressPOBox.Location = new System.Drawing.Point(0, 0);
		    this.txtHomeAddressPOBox.MinimumSize = new System.Drawing.Size(60, 20);
		    this.txtHomeAddressPOBox.Name = "txtHomeAddressPOBox";
		    ((DevExpress.XtraEditors.Repository.RepositoryItem)(((DevExpress.XtraEditors.ButtonEdit)(this.txtHomeAddressPOBox)).Properties)).AllowMouseWheel = false;
		    ((DevExpress.XtraEditors.Repository.RepositoryItemTextEdit)(((DevExpress.XtraEditors.ButtonEdit)(this.txtHomeAddressPOBox)).Properties)).MaxLength = 256;
		    this.txtHomeAddressPOBox.Size = new System.Drawing.Size(100, 20);
		    this.txtHomeAddressPOBox.TabIndex = 5;
		    // 
		    // txtOtherAddressStreet
		    // 
		    this.txtOtherAddressStreet.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		    this.txtOtherAddressStreet.EditValue = "";
		    this.txtOtherAddressStreet.Field = "OtherAddressStreet";
		    this.txtOtherAddressStreet.Location = new System.Drawing.Point(0, 0);
		    this.txtOtherAddressStreet.MinimumSize = new System.Drawing.Size(60, 40);
		    this.txtOtherAddressStreet.Name = "txtOtherAddressStreet";
		    ((DevExpress.XtraEditors.Repository.RepositoryItem)(((DevExpress.XtraEditors.MemoEdit)(this.txtOtherAddressStreet)).Properties)).AllowMouseWheel = false;
		    ((DevExpress.XtraEditors.Repository.RepositoryItemTextEdit)(((DevExpress.XtraEditors.MemoEdit)(this.txtOtherAddressStreet)).Properties)).MaxLength = 256;
		    ((DevExpress.XtraEditors.MemoEdit)(this.txtOtherAddressStreet)).Properties.ScrollBars = System.Windows.Forms.ScrollBars.None;
		    this.txtOtherAddressStreet.Size = new System.Drawing.Size(100, 96);
		    this.txtOtherAddressStreet.TabIndex = 0;
		    // 
		    // txtOtherAddressCity
		    // 
		    this.txtOtherAddressCity.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		    this.txtOtherAddressCity.EditValue = "";
		    this.txtOtherAddressCity.Field = "OtherAddressCity";
		    this.txtOtherAddressCity.Location = new System.Drawing.Point(0, 0);
		    this.txtOtherAddressCity.MinimumSize = new System.Drawing.Size(60, 20);
		    this.txtOtherAddressCity.Name = "txtOtherAddressCity";
		    ((DevExpress.XtraEditors.Repository.RepositoryItem)(((DevExpress.XtraEditors.ButtonEdit)(this.txtOtherAddressCity)).Properties)).AllowMouseWheel = false;
		    ((DevExpress.XtraEditors.Repository.RepositoryItemTextEdit)(((DevExpress.XtraEditors.ButtonEdit)(this.txtOtherAddressCity)).Properties)).MaxLength = 256;
		    this.txtOtherAddressCity.Size = new System.Drawing.Size(100, 20);
		    this.txtOtherAddressCity.TabIndex = 1;
		    // 
		    // txtOtherAddressState
		    // 
		    this.txtOtherAddressState.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		    this.txtOtherAddressState.EditValue = "";
		    this.txtOtherAddressState.Field = "OtherAddressState";
		    this.txtOtherAddressState.Location = new System.Drawing.Point(0, 0);
		    this.txtOtherAddressState.MinimumSize = new System.Drawing.Size(60, 20);
		    this.txtOtherAddressState.Name = "txtOtherAddressState";
		    ((DevExpress.XtraEditors.Repository.RepositoryItem)(((DevExpress.XtraEditors.ButtonEdit)(this.txtOtherAddressState)).Properties)).AllowMouseWheel = false;
		    ((DevExpress.XtraEditors.Repository.RepositoryItemTextEdit)(((DevExpress.XtraEditors.ButtonEdit)(this.txtOtherAddressState)).Properties)).MaxLength = 256;
		    this.txtOtherAddressState.Size = new System.Drawing.Size(100, 20);
		    this.txtOtherAddressState.TabIndex = 2;
		    // 
		    // txtOtherAddressPostalCode
		    // 
		    this.txtOtherAddressPostalCode.EditValue = "";
		    this.txtOtherAddressPostalCode.Field = "OtherAddressPostalCode";
		    this.txtOtherAddressPostalCode.Location = new System.Drawing.Point(0, 0);
		    this.txtOtherAddressPostalCode.MinimumSize = new System.Drawing.Size(60, 20);
		    this.txtOtherAddressPostalCode.Name = "txtOtherAddressPostalCode";
		    ((DevExpress.XtraEditors.Repository.RepositoryItem)(((DevExpress.XtraEditors.ButtonEdit)(this.txtOtherAddressPostalCode)).Properties)).AllowMouseWheel = false;
		    ((DevExpress.XtraEditors.Repository.RepositoryItemTextEdit)(((DevExpress.XtraEditors.ButtonEdit)(this.txtOtherAddressPostalCode)).Properties)).MaxLength = 256;
		    this.txtOtherAddressPostalCode.Size = new System.Drawing.Size(100, 20);
		    this.txtOtherAddressPostalCode.TabIndex = 3;
		    // 
		    // cboOtherAddressCountry
		    // 
		    this.cboOtherAddressCountry.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		    this.cboOtherAddressCountry.EnumType = "CountryCode";
		    this.cboOtherAddressCountry.Field = "OtherAddressCountryEn";
		    this.cboOtherAddressCountry.Location = new System.Drawing.Point(0, 0);
		    this.cboOtherAddressCountry.MinimumSize = new System.Drawing.Size(60, 20);
		    this.cboOtherAddressCountry.Name = "cboOtherAddressCountry";
		    this.cboOtherAddressCountry.Size = new System.Drawing.Size(100, 20);
		    this.cboOtherAddressCountry.TabIndex = 4;
		    // 
		    // txtOtherAddressPOBox
		    // 
		    this.txtOtherAddressPOBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		    this.txtOtherAddressPOBox.EditValue = "";
		    this.txtOtherAddressPOBox.Field = "OtherAddressPOBox";
		    this.txtOtherAddressPOBox.Location = new System.Drawing.Point(0, 0);
		    this.txtOtherAddressPOBox.MinimumSize = new System.Drawing.Size(60, 20);
		    this.txtOtherAddressPOBox.Name = "txtOtherAddressPOBox";
		    ((DevExpress.XtraEditors.Repository.RepositoryItem)(((DevExpress.XtraEditors.ButtonEdit)(this.txtOtherAddressPOBox)).Properties)).AllowMouseWheel = false;
		    ((DevExpress.XtraEditors.Repository.RepositoryItemTextEdit)(((DevExpress.XtraEditors.ButtonEdit)(this.txtOtherAddressPOBox)).Properties)).MaxLength = 256;
		    this.txtOtherAddressPOBox.Size = new System.Drawing.Size(100, 20);
		    this.txtOtherAddressPOBox.TabIndex = 5;
		    // 
		    // ItemDetailContainerBase
		    // 
		    this.Name = "ItemDetailContainerBase";
		    ((System.ComponentModel.ISupportInitialize)(((DevExpress.XtraEditors.Repository.RepositoryItemDateEdit)(((jalsaRen.Core.GUI.Common.Editors.ClearableControls.ClearableDateEdit)(this.deNextStep)).Properties)).CalendarTimeProperties)).EndInit();
		    ((System.ComponentModel.ISupportInitialize)(((jalsaRen.Core.GUI.Common.Editors.ClearableControls.ClearableDateEdit)(this.deNextStep)).Properties)).EndInit();
		    ((System.ComponentModel.ISupportInitialize)(((DevExpress.XtraEditors.Repository.RepositoryItemDateEdit)(((jalsaRen.Core.GUI.Common.Editors.ClearableControls.ClearableDateEdit)(this.deLastActivity)).Properties)).CalendarTimeProperties)).EndInit();
		    ((System.ComponentModel.ISupportInitialize)(((jalsaRen.Core.GUI.Common.Editors.ClearableControls.ClearableDateEdit)(this.deLastActivity)).Properties)).EndInit();
		    ((System.ComponentModel.ISupportInitialize)(((DevExpress.XtraEditors.PictureEdit)(this.picProfilePhoto)).Properties)).EndInit();
		    ((System.ComponentModel.ISupportInitialize)(((DevExpress.XtraEditors.CheckEdit)(this.chkDoNotSendNewsletter)).Properties)).EndInit();
		    ((System.ComponentModel.ISupportInitialize)(((DevExpress.XtraEditors.ButtonEdit)(this.txtDepartment)).Properties)).EndInit();
		    ((System.ComponentModel.ISupportInitialize)(((DevExpress.XtraEditors.HyperLinkEdit)(this.tbxEmail3Address)).Properties)).EndInit();
		    ((System.ComponentModel.ISupportInitialize)(((DevExpress.XtraEditors.HyperLinkEdit)(this.tbxEmail2Address)).Properties)).EndInit();
		    ((System.ComponentModel.ISupportInitialize)(((DevExpress.XtraEditors.HyperLinkEdit)(this.tbxEmail1Address)).Properties)).EndInit();
		    ((System.ComponentModel.ISupportInitialize)(((DevExpress.XtraEditors.HyperLinkEdit)(this.txtWWW)).Properties)).EndInit();
		    ((System.ComponentModel.ISupportInitialize)(((DevExpress.XtraEditors.ButtonEdit)(this.txtFunction)).Properties)).EndInit();
		    ((System.ComponentModel.ISupportInitialize)(((DevExpress.XtraEditors.ButtonEdit)(this.txtMSN)).Properties)).EndInit();
		    ((System.ComponentModel.ISupportInitialize)(((DevExpress.XtraEditors.ButtonEdit)(this.txtICQ)).Properties)).EndInit();
		    ((System.ComponentModel.ISupportInitialize)(((DevExpress.XtraEditors.MemoEdit)(this.txtBusinessStreet)).Properties)).EndInit();
		    ((System.ComponentModel.ISupportInitialize)(((DevExpress.XtraEditors.ButtonEdit)(this.txtBusinessCity)).Properties)).EndInit();
		    ((System.ComponentModel.ISupportInitialize)(((DevExpress.XtraEditors.ButtonEdit)(this.txtBusinessState)).Properties)).EndInit();
		    ((System.ComponentModel.ISupportInitialize)(((DevExpress.XtraEditors.ButtonEdit)(this.txtBusinessPostalCode)).Properties)).EndInit();
		    ((System.ComponentModel.ISupportInitialize)(((DevExpress.XtraEditors.ButtonEdit)(this.txtBusinessPoBox)).Properties)).EndInit();
		    ((System.ComponentModel.ISupportInitialize)(((DevExpress.XtraEditors.MemoEdit)(this.txtHomeAddressStreet)).Properties)).EndInit();
		    ((System.ComponentModel.ISupportInitialize)(((DevExpress.XtraEditors.ButtonEdit)(this.txtHomeAddressCity)).Properties)).EndInit();
		    ((System.ComponentModel.ISupportInitialize)(((DevExpress.XtraEditors.ButtonEdit)(this.txtHomeAddressState)).Properties)).EndInit();
		    ((System.ComponentModel.ISupportInitialize)(((DevExpress.XtraEditors.ButtonEdit)(this.txtHomeAddressPostalCode)).Properties)).EndInit();
		    ((System.ComponentModel.ISupportInitialize)(((DevExpress.XtraEditors.ButtonEdit)(this.txtHomeAddressPOBox)).Properties)).EndInit();
		    ((System.ComponentModel.ISupportInitialize)(((DevExpress.XtraEditors.MemoEdit)(this.txtOtherAddressStreet)).Properties)).EndInit();
		    ((System.ComponentModel.ISupportInitialize)(((DevExpress.XtraEditors.ButtonEdit)(this.txtOtherAddressCity)).Properties)).EndInit();
		    ((System.ComponentModel.ISupportInitialize)(((DevExpress.XtraEditors.ButtonEdit)(this.txtOtherAddressState)).Properties)).EndInit();
		    ((System.ComponentModel.ISupportInitialize)(((DevExpress.XtraEditors.ButtonEdit)(this.txtOtherAddressPostalCode)).Properties)).EndInit();
		    ((System.ComponentModel.ISupportInitialize)(((DevExpress.XtraEditors.ButtonEdit)(this.txtOtherAddressPOBox)).Properties)).EndInit();
		    this.ResumeLayout(false);
		}

		#endregion

		#region UI controls

		/// <summary>
		/// The control deNextStep.
		/// </summary>
		/// <remarks>
		/// On the form designer drag data binding component DataBinding into control.
		/// This component provides data adapter object to the control.
		/// </remarks>
		protected jalsaRen.Core.GUI.jalsaRenDateEdit deNextStep;
		
		/// <summary>
		/// The control deLastActivity.
		/// </summary>
		/// <remarks>
		/// On the form designer drag data binding component DataBinding into control.
		/// This component provides data adapter object to the control.
		/// </remarks>
		protected jalsaRen.Core.GUI.jalsaRenDateEdit deLastActivity;
		
		/// <summary>
		/// The control picProfilePhoto.
		/// </summary>
		/// <remarks>
		/// On the form designer drag data binding component DataBinding into control.
		/// This component provides data adapter object to the control.
		/// </remarks>
		protected jalsaRen.Core.GUI.jalsaRenPhotoBox picProfilePhoto;
		
		/// <summary>
		/// The control chkDoNotSendNewsletter.
		/// </summary>
		/// <remarks>
		/// On the form designer drag data binding component DataBinding into control.
		/// This component provides data adapter object to the control.
		/// </remarks>
		protected jalsaRen.Core.GUI.Layout.LayoutCheckBox chkDoNotSendNewsletter;
		
		/// <summary>
		/// The control txtDepartment.
		/// </summary>
		/// <remarks>
		/// On the form designer drag data binding component DataBinding into control.
		/// This component provides data adapter object to the control.
		/// </remarks>
		protected jalsaRen.Core.GUI.jalsaRenTextBox txtDepartment;
		
		/// <summary>
		/// The control tbxFullName.
		/// </summary>
		/// <remarks>
		/// On the form designer drag data binding component DataBinding into control.
		/// This component provides data adapter object to the control.
		/// </remarks>
		protected jalsaRen.Core.GUI.jalsaRenNameBox tbxFullName;
		
		/// <summary>
		/// The control cboImportance.
		/// </summary>
		/// <remarks>
		/// On the form designer drag data binding component DataBinding into control.
		/// This component provides data adapter object to the control.
		/// </remarks>
		protected jalsaRen.Core.GUI.jalsaRenEnumComboBox cboImportance;
		
		/// <summary>
		/// The control tbxEmail3Address.
		/// </summary>
		/// <remarks>
		/// On the form designer drag data binding component DataBinding into control.
		/// This component provides data adapter object to the control.
		/// </remarks>
		protected jalsaRen.Core.GUI.jalsaRenEmailBox tbxEmail3Address;
		
		/// <summary>
		/// The control tbxEmail2Address.
		/// </summary>
		/// <remarks>
		/// On the form designer drag data binding component DataBinding into control.
		/// This component provides data adapter object to the control.
		/// </remarks>
		protected jalsaRen.Core.GUI.jalsaRenEmailBox tbxEmail2Address;
		
		/// <summary>
		/// The control tbxEmail1Address.
		/// </summary>
		/// <remarks>
		/// On the form designer drag data binding component DataBinding into control.
		/// This component provides data adapter object to the control.
		/// </remarks>
		protected jalsaRen.Core.GUI.jalsaRenEmailBox tbxEmail1Address;
		
		/// <summary>
		/// The control txtWWW.
		/// </summary>
		/// <remarks>
		/// On the form designer drag data binding component DataBinding into control.
		/// This component provides data adapter object to the control.
		/// </remarks>
		protected jalsaRen.Core.GUI.jalsaRenLinkTextBox txtWWW;
		
		/// <summary>
		/// The control txtFunction.
		/// </summary>
		/// <remarks>
		/// On the form designer drag data binding component DataBinding into control.
		/// This component provides data adapter object to the control.
		/// </remarks>
		protected jalsaRen.Core.GUI.jalsaRenTextBox txtFunction;
		
		/// <summary>
		/// The control txtMSN.
		/// </summary>
		/// <remarks>
		/// On the form designer drag data binding component DataBinding into control.
		/// This component provides data adapter object to the control.
		/// </remarks>
		protected jalsaRen.Core.GUI.jalsaRenTextBox txtMSN;
		
		/// <summary>
		/// The control txtICQ.
		/// </summary>
		/// <remarks>
		/// On the form designer drag data binding component DataBinding into control.
		/// This component provides data adapter object to the control.
		/// </remarks>
		protected jalsaRen.Core.GUI.jalsaRenTextBox txtICQ;
		
		/// <summary>
		/// The control txtSkype.
		/// </summary>
		/// <remarks>
		/// On the form designer drag data binding component DataBinding into control.
		/// This component provides data adapter object to the control.
		/// </remarks>
		protected jalsaRen.Core.GUI.jalsaRenSkypeBox txtSkype;
		
		/// <summary>
		/// The control srtCompany.
		/// </summary>
		/// <remarks>
		/// On the form designer drag data binding component DataBinding into control.
		/// This component provides data adapter object to the control.
		/// </remarks>
		protected jalsaRen.Core.GUI.jalsaRenEditableSingleRelationTextBox srtCompany;
		
		/// <summary>
		/// The control txtBusinessStreet.
		/// </summary>
		/// <remarks>
		/// On the form designer drag data binding component DataBinding into control.
		/// This component provides data adapter object to the control.
		/// </remarks>
		protected jalsaRen.Core.GUI.jalsaRenMemoEdit txtBusinessStreet;
		
		/// <summary>
		/// The control txtBusinessCity.
		/// </summary>
		/// <remarks>
		/// On the form designer drag data binding component DataBinding into control.
		/// This component provides data adapter object to the control.
		/// </remarks>
		protected jalsaRen.Core.GUI.jalsaRenTextBox txtBusinessCity;
		
		/// <summary>
		/// The control txtBusinessState.
		/// </summary>
		/// <remarks>
		/// On the form designer drag data binding component DataBinding into control.
		/// This component provides data adapter object to the control.
		/// </remarks>
		protected jalsaRen.Core.GUI.jalsaRenTextBox txtBusinessState;
		
		/// <summary>
		/// The control txtBusinessPostalCode.
		/// </summary>
		/// <remarks>
		/// On the form designer drag data binding component DataBinding into control.
		/// This component provides data adapter object to the control.
		/// </remarks>
		protected jalsaRen.Core.GUI.jalsaRenTextBox txtBusinessPostalCode;
		
		/// <summary>
		/// The control cboBusinessCountry.
		/// </summary>
		/// <remarks>
		/// On the form designer drag data binding component DataBinding into control.
		/// This component provides data adapter object to the control.
		/// </remarks>
		protected jalsaRen.Core.GUI.jalsaRenEnumComboBox cboBusinessCountry;
		
		/// <summary>
		/// The control txtBusinessPoBox.
		/// </summary>
		/// <remarks>
		/// On the form designer drag data binding component DataBinding into control.
		/// This component provides data adapter object to the control.
		/// </remarks>
		protected jalsaRen.Core.GUI.jalsaRenTextBox txtBusinessPoBox;
		
		/// <summary>
		/// The control cboType.
		/// </summary>
		/// <remarks>
		/// On the form designer drag data binding component DataBinding into control.
		/// This component provides data adapter object to the control.
		/// </remarks>
		protected jalsaRen.Core.GUI.jalsaRenWorkflowTypeComboBox cboType;
		
		/// <summary>
		/// The control txtHomeAddressStreet.
		/// </summary>
		/// <remarks>
		/// On the form designer drag data binding component DataBinding into control.
		/// This component provides data adapter object to the control.
		/// </remarks>
		protected jalsaRen.Core.GUI.jalsaRenMemoEdit txtHomeAddressStreet;
		
		/// <summary>
		/// The control txtHomeAddressCity.
		/// </summary>
		/// <remarks>
		/// On the form designer drag data binding component DataBinding into control.
		/// This component provides data adapter object to the control.
		/// </remarks>
		protected jalsaRen.Core.GUI.jalsaRenTextBox txtHomeAddressCity;
		
		/// <summary>
		/// The control txtHomeAddressState.
		/// </summary>
		/// <remarks>
		/// On the form designer drag data binding component DataBinding into control.
		/// This component provides data adapter object to the control.
		/// </remarks>
		protected jalsaRen.Core.GUI.jalsaRenTextBox txtHomeAddressState;
		
		/// <summary>
		/// The control txtHomeAddressPostalCode.
		/// </summary>
		/// <remarks>
		/// On the form designer drag data binding component DataBinding into control.
		/// This component provides data adapter object to the control.
		/// </remarks>
		protected jalsaRen.Core.GUI.jalsaRenTextBox txtHomeAddressPostalCode;
		
		/// <summary>
		/// The control cboHomeAddressCountry.
		/// </summary>
		/// <remarks>
		/// On the form designer drag data binding component DataBinding into control.
		/// This component provides data adapter object to the control.
		/// </remarks>
		protected jalsaRen.Core.GUI.jalsaRenEnumComboBox cboHomeAddressCountry;
		
		/// <summary>
		/// The control txtHomeAddressPOBox.
		/// </summary>
		/// <remarks>
		/// On the form designer drag data binding component DataBinding into control.
		/// This component provides data adapter object to the control.
		/// </remarks>
		protected jalsaRen.Core.GUI.jalsaRenTextBox txtHomeAddressPOBox;
		
		/// <summary>
		/// The control txtOtherAddressStreet.
		/// </summary>
		/// <remarks>
		/// On the form designer drag data binding component DataBinding into control.
		/// This component provides data adapter object to the control.
		/// </remarks>
		protected jalsaRen.Core.GUI.jalsaRenMemoEdit txtOtherAddressStreet;
		
		/// <summary>
		/// The control txtOtherAddressCity.
		/// </summary>
		/// <remarks>
		/// On the form designer drag data binding component DataBinding into control.
		/// This component provides data adapter object to the control.
		/// </remarks>
		protected jalsaRen.Core.GUI.jalsaRenTextBox txtOtherAddressCity;
		
		/// <summary>
		/// The control txtOtherAddressState.
		/// </summary>
		/// <remarks>
		/// On the form designer drag data binding component DataBinding into control.
		/// This component provides data adapter object to the control.
		/// </remarks>
		protected jalsaRen.Core.GUI.jalsaRenTextBox txtOtherAddressState;
		
		/// <summary>
		/// The control txtOtherAddressPostalCode.
		/// </summary>
		/// <remarks>
		/// On the form designer drag data binding component DataBinding into control.
		/// This component provides data adapter object to the control.
		/// </remarks>
		protected jalsaRen.Core.GUI.jalsaRenTextBox txtOtherAddressPostalCode;
		
		/// <summary>
		/// The control cboOtherAddressCountry.
		/// </summary>
		/// <remarks>
		/// On the form designer drag data binding component DataBinding into control.
		/// This component provides data adapter object to the control.
		/// </remarks>
		protected jalsaRen.Core.GUI.jalsaRenEnumComboBox cboOtherAddressCountry;
		
		/// <summary>
		/// The control txtOtherAddressPOBox.
		/// </summary>
		/// <remarks>
		/// On the form designer drag data binding component DataBinding into control.
		/// This component provides data adapter object to the control.
		/// </remarks>
		protected jalsaRen.Core.GUI.jalsaRenTextBox txtOtherAddressPOBox;

		#endregion

		#region Other objects

		private readonly jalsaRen.Core.GUI.AddressControlsWrapper businessAddressControlsWrapper;

		#endregion
	}
}
