using EFTask.Controls;
using jalsaRen.Core.GUI.Common.Lang;

namespace EFTask.Layout
{
	partial class ItemDetailContainerBase
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		protected TaskUserSingleRelationTextBox srtSolver;
		protected TaskParentMultiObjectLookup molTaskParent;
		protected jalsaRen.Core.FormsCommon.Controls.ParentContactsTextBox srtCompany;
		protected jalsaRen.Core.FormsCommon.Controls.ChildContactsTextBox srtContact;
		protected jalsaRen.Core.GUI.jalsaRenWorkflowTypeComboBox cboType;
		protected jalsaRen.Core.GUI.jalsaRenDateEdit dteStartDate;
		protected jalsaRen.Core.GUI.jalsaRenDateEdit dteDueDate;
		protected jalsaRen.Core.GUI.jalsaRenEnumComboBox cboPriority;
		protected jalsaRen.Core.GUI.jalsaRenTextBox txtSubject;
		protected PercentCompletedSpinEdit spnPercentComplete;
		protected ReminderEditControl rmcReminder;
		protected TaskUserSingleRelationTextBox srtDelegator;
		protected LangLayoutControlItem cboTypeitem;
		protected jalsaRen.Core.GUI.jalsaRenPhotoBox picPicture;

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

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			srtSolver = new EFTask.Controls.TaskUserSingleRelationTextBox();
			molTaskParent = new EFTask.Controls.TaskParentMultiObjectLookup();
			srtCompany = new jalsaRen.Core.FormsCommon.Controls.ParentContactsTextBox();
			srtContact = new jalsaRen.Core.FormsCommon.Controls.ChildContactsTextBox();
			cboType = new jalsaRen.Core.GUI.jalsaRenWorkflowTypeComboBox();
			dteStartDate = new jalsaRen.Core.GUI.jalsaRenDateEdit();
			dteDueDate = new jalsaRen.Core.GUI.jalsaRenDateEdit();
			cboPriority = new jalsaRen.Core.GUI.jalsaRenEnumComboBox();
			txtSubject = new jalsaRen.Core.GUI.jalsaRenTextBox();
			spnPercentComplete = new EFTask.Controls.PercentCompletedSpinEdit();
			rmcReminder = new EFTask.Controls.ReminderEditControl();
			srtDelegator = new EFTask.Controls.TaskUserSingleRelationTextBox();
			cboTypeitem = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
			picPicture = new jalsaRen.Core.GUI.jalsaRenPhotoBox();
			((System.ComponentModel.ISupportInitialize)txtSubject.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)spnPercentComplete.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)cboTypeitem).BeginInit();
			((System.ComponentModel.ISupportInitialize)picPicture.Properties).BeginInit();
			SuspendLayout();
			// 
			// srtSolver
			// 
			srtSolver.DisplayMember = "FileAs";
			srtSolver.LayoutFolderName = "Tasks";
			srtSolver.LayoutKey = "Solver";
			srtSolver.Location = new System.Drawing.Point(659, 110);
			srtSolver.MinimumSize = new System.Drawing.Size(160, 20);
			srtSolver.Name = "srtSolver";
			srtSolver.PermissionKey = "Solver";
			srtSolver.RelationType = "TASKSOLVER";
			srtSolver.Size = new System.Drawing.Size(307, 20);
			srtSolver.TabIndex = 3;
			srtSolver.TableName = "Users";
			srtSolver.TooTipTranslate = "SolverToolTip";
			// 
			// molTaskParent
			// 
			molTaskParent.CompanyBox = srtCompany;
			molTaskParent.ContactBox = srtContact;
			molTaskParent.Location = new System.Drawing.Point(92, 14);
			molTaskParent.MinimumSize = new System.Drawing.Size(160, 20);
			molTaskParent.Name = "molTaskParent";
			molTaskParent.Size = new System.Drawing.Size(874, 20);
			molTaskParent.TabIndex = 0;
			molTaskParent.ValueMember = "ItemID";
			// 
			// srtCompany
			// 
			srtCompany.ChildRelationTextBox = srtContact;
			srtCompany.DisplayMember = "CompanyName";
			srtCompany.LayoutFolderName = "Tasks";
			srtCompany.LayoutKey = "Company";
			srtCompany.Location = new System.Drawing.Point(92, 38);
			srtCompany.MinimumSize = new System.Drawing.Size(160, 20);
			srtCompany.Name = "srtCompany";
			srtCompany.PermissionKey = "Company";
			srtCompany.RelationType = "COMPANY";
			srtCompany.Size = new System.Drawing.Size(874, 20);
			srtCompany.TabIndex = 1;
			srtCompany.TableName = "Companies";
			srtCompany.TooTipTranslate = "ChooseCompany";
			// 
			// srtContact
			// 
			srtContact.DisplayMember = "FileAs";
			srtContact.LayoutFolderName = "Tasks";
			srtContact.LayoutKey = "Contact";
			srtContact.Location = new System.Drawing.Point(92, 62);
			srtContact.MinimumSize = new System.Drawing.Size(160, 20);
			srtContact.Name = "srtContact";
			srtContact.ParentRelationTextBox = srtCompany;
			srtContact.PermissionKey = "Contact";
			srtContact.RelationType = "CONTACT";
			srtContact.Size = new System.Drawing.Size(874, 20);
			srtContact.TabIndex = 2;
			srtContact.TableName = "Contacts";
			srtContact.TooTipTranslate = "ChooseContact";
			// 
			// cboType
			// 
			cboType.EmptyValueAllowed = false;
			cboType.EnumType = "TaskType";
			cboType.Field = "TypeEn";
			cboType.Location = new System.Drawing.Point(70, 32);
			cboType.MinimumSize = new System.Drawing.Size(60, 20);
			cboType.Name = "cboType";
			cboType.Size = new System.Drawing.Size(190, 20);
			cboType.TabIndex = 2;
			// 
			// dteStartDate
			// 
			dteStartDate.EditValue = null;
			dteStartDate.Field = "StartDate";
			dteStartDate.InitValue = jalsaRen.Core.GUI.DateTimePickerInitValueType.None;
			dteStartDate.Location = new System.Drawing.Point(92, 110);
			dteStartDate.Name = "dteStartDate";
			dteStartDate.Size = new System.Drawing.Size(257, 20);
			dteStartDate.TabIndex = 7;
			// 
			// dteDueDate
			// 
			dteDueDate.EditValue = null;
			dteDueDate.Field = "DueDate";
			dteDueDate.InitValue = jalsaRen.Core.GUI.DateTimePickerInitValueType.None;
			dteDueDate.Location = new System.Drawing.Point(92, 134);
			dteDueDate.Name = "dteDueDate";
			dteDueDate.Size = new System.Drawing.Size(257, 20);
			dteDueDate.TabIndex = 7;
			// 
			// cboPriority
			// 
			cboPriority.EnumType = "TaskImportance";
			cboPriority.Field = "ImportanceEn";
			cboPriority.Location = new System.Drawing.Point(441, 110);
			cboPriority.MinimumSize = new System.Drawing.Size(60, 20);
			cboPriority.Name = "cboPriority";
			cboPriority.Size = new System.Drawing.Size(126, 20);
			cboPriority.TabIndex = 7;
			// 
			// txtSubject
			// 
			txtSubject.EditValue = "";
			txtSubject.Field = "Subject";
			txtSubject.Location = new System.Drawing.Point(92, 86);
			txtSubject.MinimumSize = new System.Drawing.Size(60, 20);
			txtSubject.Name = "txtSubject";
			txtSubject.Properties.AllowMouseWheel = false;
			txtSubject.Properties.MaxLength = 256;
			txtSubject.Size = new System.Drawing.Size(874, 20);
			txtSubject.TabIndex = 0;
			// 
			// spnPercentComplete
			// 
			spnPercentComplete.EditValue = new decimal(new int[] { 0, 0, 0, 0 });
			spnPercentComplete.Field = "PercentCompleteDecimal";
			spnPercentComplete.IsEditAreaVisible = true;
			spnPercentComplete.Location = new System.Drawing.Point(441, 134);
			spnPercentComplete.Name = "spnPercentComplete";
			spnPercentComplete.Properties.AllowMouseWheel = false;
			spnPercentComplete.Properties.Appearance.Options.UseTextOptions = true;
			spnPercentComplete.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			spnPercentComplete.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
			spnPercentComplete.Properties.Mask.EditMask = "##0 %";
			spnPercentComplete.Properties.Mask.UseMaskAsDisplayFormat = true;
			spnPercentComplete.Properties.MaskSettings.Set("mask", "##0 %");
			spnPercentComplete.Size = new System.Drawing.Size(126, 20);
			spnPercentComplete.TabIndex = 13;
			// 
			// rmcReminder
			// 
			rmcReminder.Active = false;
			rmcReminder.DueDateControl = dteDueDate;
			rmcReminder.EditValue = null;
			rmcReminder.Location = new System.Drawing.Point(14, 158);
			rmcReminder.Name = "rmcReminder";
			rmcReminder.Size = new System.Drawing.Size(335, 20);
			rmcReminder.TabIndex = 13;
			rmcReminder.TextToControlDistance = 10;
			rmcReminder.TextWidth = 68;
			rmcReminder.UseTransparentBackground = true;
			// 
			// srtDelegator
			// 
			srtDelegator.DisplayMember = "FileAs";
			srtDelegator.LayoutFolderName = "Tasks";
			srtDelegator.LayoutKey = "Delegator";
			srtDelegator.Location = new System.Drawing.Point(659, 134);
			srtDelegator.MinimumSize = new System.Drawing.Size(160, 20);
			srtDelegator.Name = "srtDelegator";
			srtDelegator.PermissionKey = "Delegator";
			srtDelegator.RelationType = "TASKDELEGATOR";
			srtDelegator.Size = new System.Drawing.Size(307, 20);
			srtDelegator.TabIndex = 36;
			srtDelegator.TableName = "Users";
			srtDelegator.TooTipTranslate = "DelegatorToolTip";
			// 
			// cboTypeitem
			// 
			cboTypeitem.Control = cboType;
			cboTypeitem.Location = new System.Drawing.Point(0, 0);
			cboTypeitem.Name = "cboTypeitem";
			cboTypeitem.Size = new System.Drawing.Size(250, 24);
			cboTypeitem.Text = "TaskType";
			cboTypeitem.TextLocation = DevExpress.Utils.Locations.Left;
			cboTypeitem.TextSize = new System.Drawing.Size(45, 13);
			cboTypeitem.Translate = "TaskType";
			// 
			// picPicture
			// 
			picPicture.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			picPicture.Cursor = System.Windows.Forms.Cursors.Default;
			picPicture.DefaultBitmapResourceName = "DocumentsNoPreviewPicture";
			picPicture.Field = "Picture";
			picPicture.Location = new System.Drawing.Point(0, 0);
			picPicture.Name = "picPicture";
			picPicture.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			picPicture.Properties.Appearance.Options.UseBackColor = true;
			picPicture.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			picPicture.Properties.NullText = " ";
			picPicture.Properties.PictureInterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
			picPicture.Properties.PictureStoreMode = DevExpress.XtraEditors.Controls.PictureStoreMode.Image;
			picPicture.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
			picPicture.Size = new System.Drawing.Size(100, 96);
			picPicture.TabIndex = 1;
			// 
			// ItemDetailContainerBase
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			Name = "ItemDetailContainerBase";
			((System.ComponentModel.ISupportInitialize)txtSubject.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)spnPercentComplete.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)cboTypeitem).EndInit();
			((System.ComponentModel.ISupportInitialize)picPicture.Properties).EndInit();
			ResumeLayout(false);
		}
	}
}
