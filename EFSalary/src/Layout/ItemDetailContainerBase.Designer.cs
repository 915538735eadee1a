namespace EFSalary.Layout
{
	partial class ItemDetailContainerBase
	{
		private System.ComponentModel.IContainer components = null;

		protected jalsaRen.Core.GUI.jalsaRenCurrencyBox crbPersonalCosts;
		protected jalsaRen.Core.GUI.jalsaRenCurrencyBox crbAdditionalCosts;
		protected jalsaRen.Core.GUI.jalsaRenPhotoBox picPicture;
		protected jalsaRen.Core.GUI.jalsaRenSingleRelationTextBox srtUserName;
		protected jalsaRen.Core.GUI.jalsaRenWorkflowTypeComboBox cboSalaryType;
		protected jalsaRen.Core.GUI.jalsaRenDateEdit dtpValidFrom;
		protected jalsaRen.Core.GUI.jalsaRenDateEdit dtpValidTo;
		protected jalsaRen.Core.GUI.Layout.LayoutCheckBox chbDefault;
		protected jalsaRen.Core.GUI.Layout.LayoutCheckBox chbMealTickets;
		protected jalsaRen.Core.GUI.jalsaRenNumericBox nbWorkLoad;
		protected jalsaRen.Core.GUI.jalsaRenEnumComboBox cboWorkLoad;
		protected jalsaRen.Core.GUI.jalsaRenTextBox tbxName;

		#region Windows Form Designer generated code

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.cboWorkLoad = new jalsaRen.Core.GUI.jalsaRenEnumComboBox();
            this.chbDefault = new jalsaRen.Core.GUI.Layout.LayoutCheckBox();
            this.chbMealTickets = new jalsaRen.Core.GUI.Layout.LayoutCheckBox();
            this.srtUserName = new jalsaRen.Core.GUI.jalsaRenSingleRelationTextBox();
            this.dtpValidFrom = new jalsaRen.Core.GUI.jalsaRenDateEdit();
            this.crbAdditionalCosts = new jalsaRen.Core.GUI.jalsaRenCurrencyBox();
            this.crbPersonalCosts = new jalsaRen.Core.GUI.jalsaRenCurrencyBox();
            this.dtpValidTo = new jalsaRen.Core.GUI.jalsaRenDateEdit();
            this.nbWorkLoad = new jalsaRen.Core.GUI.jalsaRenNumericBox();
            this.tbxName = new jalsaRen.Core.GUI.jalsaRenTextBox();
            this.cboSalaryType = new jalsaRen.Core.GUI.jalsaRenWorkflowTypeComboBox();
            this.picPicture = new jalsaRen.Core.GUI.jalsaRenPhotoBox();
            ((System.ComponentModel.ISupportInitialize)(this.chbDefault.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chbMealTickets.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpValidFrom.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpValidFrom.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpValidTo.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpValidTo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbWorkLoad.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbxName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPicture.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // cboWorkLoad
            // 
            this.cboWorkLoad.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cboWorkLoad.EnumType = "WorkLoad";
            this.cboWorkLoad.Field = "WorkLoadEn";
            this.cboWorkLoad.Location = new System.Drawing.Point(693, 83);
            this.cboWorkLoad.MinimumSize = new System.Drawing.Size(60, 20);
            this.cboWorkLoad.Name = "cboWorkLoad";
            this.cboWorkLoad.Size = new System.Drawing.Size(137, 20);
            this.cboWorkLoad.TabIndex = 10;
            // 
            // chbDefault
            // 
            this.chbDefault.Field = "Default";
            this.chbDefault.Location = new System.Drawing.Point(693, 35);
            this.chbDefault.Name = "chbDefault";
            this.chbDefault.Properties.AppearanceDisabled.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chbDefault.Properties.AppearanceDisabled.Options.UseForeColor = true;
            this.chbDefault.Properties.AppearanceReadOnly.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chbDefault.Properties.AppearanceReadOnly.Options.UseForeColor = true;
            this.chbDefault.Properties.Caption = "";
            this.chbDefault.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Default;
            this.chbDefault.Size = new System.Drawing.Size(15, 20);
            this.chbDefault.TabIndex = 8;
            this.chbDefault.SetInitialState += new System.EventHandler(this.OnCheckBoxDefaultSetInitialState);
            // 
            // chbMealTickets
            // 
            this.chbMealTickets.Field = "MealTickets";
            this.chbMealTickets.Location = new System.Drawing.Point(693, 59);
            this.chbMealTickets.Name = "chbMealTickets";
            this.chbMealTickets.Properties.AppearanceDisabled.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chbMealTickets.Properties.AppearanceDisabled.Options.UseForeColor = true;
            this.chbMealTickets.Properties.AppearanceReadOnly.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chbMealTickets.Properties.AppearanceReadOnly.Options.UseForeColor = true;
            this.chbMealTickets.Properties.Caption = "";
            this.chbMealTickets.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Default;
            this.chbMealTickets.Size = new System.Drawing.Size(15, 20);
            this.chbMealTickets.TabIndex = 9;
            // 
            // srtUserName
            // 
            this.srtUserName.DisplayMember = "FileAs";
            this.srtUserName.LayoutFolderName = "Salaries";
            this.srtUserName.LayoutKey = "User";
            this.srtUserName.Location = new System.Drawing.Point(98, 35);
            this.srtUserName.MinimumSize = new System.Drawing.Size(160, 20);
            this.srtUserName.Name = "srtUserName";
            this.srtUserName.PermissionKey = "User";
            this.srtUserName.RelationType = "RATE";
            this.srtUserName.Size = new System.Drawing.Size(462, 20);
            this.srtUserName.TabIndex = 0;
            this.srtUserName.TableName = "Users";
            this.srtUserName.TooTipTranslate = "ChooseUser";
            // 
            // dtpValidFrom
            // 
            this.dtpValidFrom.EditValue = null;
            this.dtpValidFrom.Field = "ValidFrom";
            this.dtpValidFrom.InitValue = jalsaRen.Core.GUI.DateTimePickerInitValueType.CurrentDate;
            this.dtpValidFrom.Location = new System.Drawing.Point(98, 107);
            this.dtpValidFrom.MinimumSize = new System.Drawing.Size(80, 20);
            this.dtpValidFrom.Name = "dtpValidFrom";
            this.dtpValidFrom.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
            this.dtpValidFrom.Properties.Appearance.Options.UseTextOptions = true;
            this.dtpValidFrom.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.dtpValidFrom.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.dtpValidFrom.Properties.CalendarView = DevExpress.XtraEditors.Repository.CalendarView.Classic;
            this.dtpValidFrom.Properties.MaxValue = new System.DateTime(9999, 12, 31, 23, 59, 59, 997);
            this.dtpValidFrom.Properties.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.dtpValidFrom.Properties.VistaDisplayMode = DevExpress.Utils.DefaultBoolean.True;
            this.dtpValidFrom.Size = new System.Drawing.Size(211, 20);
            this.dtpValidFrom.TabIndex = 3;
            // 
            // crbAdditionalCosts
            // 
            this.crbAdditionalCosts.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.crbAdditionalCosts.Appearance.Options.UseBackColor = true;
            this.crbAdditionalCosts.CurrencyField = "CurrencyEn";
            this.crbAdditionalCosts.EmptyCurrencyTypeAllowed = false;
            this.crbAdditionalCosts.Field = "AdditionalCosts";
            this.crbAdditionalCosts.Location = new System.Drawing.Point(407, 83);
            this.crbAdditionalCosts.Margin = new System.Windows.Forms.Padding(0);
            this.crbAdditionalCosts.Name = "crbAdditionalCosts";
            this.crbAdditionalCosts.Size = new System.Drawing.Size(153, 20);
            this.crbAdditionalCosts.TabIndex = 5;
            this.crbAdditionalCosts.TrackDateChanged = false;
            // 
            // crbPersonalCosts
            // 
            this.crbPersonalCosts.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.crbPersonalCosts.Appearance.Options.UseBackColor = true;
            this.crbPersonalCosts.CurrencyField = "CurrencyEn";
            this.crbPersonalCosts.EmptyCurrencyTypeAllowed = false;
            this.crbPersonalCosts.Field = "SupergrossSalary";
            this.crbPersonalCosts.Location = new System.Drawing.Point(98, 83);
            this.crbPersonalCosts.Margin = new System.Windows.Forms.Padding(0);
            this.crbPersonalCosts.Name = "crbPersonalCosts";
            this.crbPersonalCosts.Size = new System.Drawing.Size(211, 20);
            this.crbPersonalCosts.TabIndex = 2;
            this.crbPersonalCosts.TrackDateChanged = false;
            // 
            // dtpValidTo
            // 
            this.dtpValidTo.EditValue = null;
            this.dtpValidTo.Field = "ValidTo";
            this.dtpValidTo.Location = new System.Drawing.Point(407, 107);
            this.dtpValidTo.MinimumSize = new System.Drawing.Size(80, 20);
            this.dtpValidTo.Name = "dtpValidTo";
            this.dtpValidTo.Properties.Appearance.Options.UseTextOptions = true;
            this.dtpValidTo.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.dtpValidTo.Properties.CalendarView = DevExpress.XtraEditors.Repository.CalendarView.Classic;
            this.dtpValidTo.Properties.MaxValue = new System.DateTime(9999, 12, 31, 23, 59, 59, 997);
            this.dtpValidTo.Properties.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.dtpValidTo.Properties.VistaDisplayMode = DevExpress.Utils.DefaultBoolean.True;
            this.dtpValidTo.Size = new System.Drawing.Size(153, 20);
            this.dtpValidTo.TabIndex = 6;
            // 
            // nbWorkLoad
            // 
            this.nbWorkLoad.EditValue = "40";
            this.nbWorkLoad.Field = "Workload";
            this.nbWorkLoad.Location = new System.Drawing.Point(407, 131);
            this.nbWorkLoad.MinimumSize = new System.Drawing.Size(60, 20);
            this.nbWorkLoad.Name = "nbWorkLoad";
            this.nbWorkLoad.Properties.Appearance.Options.UseTextOptions = true;
            this.nbWorkLoad.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.nbWorkLoad.Properties.Mask.EditMask = "d";
            this.nbWorkLoad.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.nbWorkLoad.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.nbWorkLoad.Size = new System.Drawing.Size(153, 20);
            this.nbWorkLoad.TabIndex = 7;
            this.nbWorkLoad.ValidatorType = jalsaRen.Core.GUI.ValidatorTypes.Int;
            this.nbWorkLoad.SetInitialState += new System.EventHandler(this.OnWorkLoadSetInitialState);
            // 
            // tbxName
            // 
            this.tbxName.Field = "FileAs";
            this.tbxName.Location = new System.Drawing.Point(98, 59);
            this.tbxName.MinimumSize = new System.Drawing.Size(60, 20);
            this.tbxName.Name = "tbxName";
            this.tbxName.Properties.MaxLength = 255;
            this.tbxName.Size = new System.Drawing.Size(462, 20);
            this.tbxName.TabIndex = 1;
            // 
            // cboSalaryType
            // 
            this.cboSalaryType.EmptyValueAllowed = false;
            this.cboSalaryType.EnumType = "SalaryType";
            this.cboSalaryType.Field = "SalaryTypeEn";
            this.cboSalaryType.Location = new System.Drawing.Point(98, 131);
            this.cboSalaryType.MinimumSize = new System.Drawing.Size(60, 20);
            this.cboSalaryType.Name = "cboSalaryType";
            this.cboSalaryType.Size = new System.Drawing.Size(211, 20);
            this.cboSalaryType.TabIndex = 4;
            // 
            // picPicture
            // 
            this.picPicture.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.picPicture.DefaultBitmapResourceName = "DocumentsNoPreviewPicture";
            this.picPicture.Field = "Picture";
            this.picPicture.Location = new System.Drawing.Point(0, 0);
            this.picPicture.Name = "picPicture";
            this.picPicture.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.picPicture.Properties.Appearance.Options.UseBackColor = true;
            this.picPicture.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picPicture.Properties.NullText = " ";
            this.picPicture.Properties.PictureInterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            this.picPicture.Properties.PictureStoreMode = DevExpress.XtraEditors.Controls.PictureStoreMode.ByteArray;
            this.picPicture.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
            this.picPicture.Size = new System.Drawing.Size(100, 96);
            this.picPicture.TabIndex = 1;
            // 
            // ItemDetailContainerBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ItemDetailContainerBase";
            ((System.ComponentModel.ISupportInitialize)(this.chbDefault.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chbMealTickets.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpValidFrom.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpValidFrom.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpValidTo.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpValidTo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbWorkLoad.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbxName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPicture.Properties)).EndInit();
            this.ResumeLayout(false);

		}

		#endregion
    }
}
