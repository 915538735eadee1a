/*
 * A WinForms detail panel for an email item, whose InitializeComponent builds mostly read-only
 * controls bound through Field names to the item's columns. OpenAttachment saves the item before
 * passing the store and item to EFEmailModule.OpenMail.
 */
using DevExpress.Utils;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using jalsaRen.Core.FormsCommon.Controls;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.Interfaces;
using EFEmail;

namespace EFEmail.Layout
{
	public class ItemDetailContainerBase : jalsaRen.Core.GUI.Base.ItemDetailContainerBase
	{
		private System.ComponentModel.IContainer components;
		protected jalsaRenMultiObjectLookup molSuperiorItem;
		protected jalsaRenEnumComboBox jalsaRenEnumComboBox1;
		protected jalsaRenNumericBox nbxAttachmentCount;
		protected jalsaRenDateTimePicker dtpSentOn;
		protected jalsaRenTextBox txtSubject;
		protected jalsaRenLinkTextBox txtSenderName;
		protected jalsaRenLinkTextBox txtTo;
		protected jalsaRenDateTimePicker dtpReceivedTime;
		protected jalsaRenLinkTextBox jalsaRenLinkTextBox2;
		protected FileSizeStaticBox sbFileSize;
		protected jalsaRenPhotoBox picPicture;
		protected jalsaRenWorkflowTypeComboBox cboType;

		/// <summary>
		/// Creates a new instance of ItemDetailContainerBase
		/// </summary>
		public ItemDetailContainerBase()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Gives the base class cboType, the combo bound to TypeEn, as its item type control.
		/// </summary>
		public override jalsaRenTypeComboBox ItemTypeControl
		{
			get { return cboType; }
		}

		protected void OpenAttachment()
		{
			// A false result from SaveItem stops here, so the mail is opened only after a
			// successful save.
			if (!ParentItemDetailForm.SaveItem(false, true, true))
			{
				return;
			}

			// The explicit cast throws if ItemStore is not an ILocalItemStore.
			EFEmailModule.OpenMail((ILocalItemStore)ItemStore, DataItem, null);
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
		/// SuspendLayout holds layout until every control is configured.
		/// </summary>
		private void InitializeComponent()
		{
            this.molSuperiorItem = new jalsaRen.Core.GUI.jalsaRenMultiObjectLookup();
            this.jalsaRenEnumComboBox1 = new jalsaRen.Core.GUI.jalsaRenEnumComboBox();
            this.nbxAttachmentCount = new jalsaRen.Core.GUI.jalsaRenNumericBox();
            this.dtpSentOn = new jalsaRen.Core.GUI.jalsaRenDateTimePicker();
            this.txtSubject = new jalsaRen.Core.GUI.jalsaRenTextBox();
            this.txtSenderName = new jalsaRen.Core.GUI.jalsaRenLinkTextBox();
            this.txtTo = new jalsaRen.Core.GUI.jalsaRenLinkTextBox();
            this.dtpReceivedTime = new jalsaRen.Core.GUI.jalsaRenDateTimePicker();
            this.jalsaRenLinkTextBox2 = new jalsaRen.Core.GUI.jalsaRenLinkTextBox();
            this.sbFileSize = new jalsaRen.Core.FormsCommon.Controls.FileSizeStaticBox();
            this.picPicture = new jalsaRen.Core.GUI.jalsaRenPhotoBox();
            this.cboType = new jalsaRen.Core.GUI.jalsaRenWorkflowTypeComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.nbxAttachmentCount.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSubject.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSenderName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.jalsaRenLinkTextBox2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPicture.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // molSuperiorItem
            // 
            this.molSuperiorItem.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.molSuperiorItem.DatabaseObjectDescriptorType = jalsaRen.Core.GUI.Enums.DatabaseObjectDescriptorType.EmailSuperiorItemDescriptor;
            this.molSuperiorItem.DataTables = new string[] {
        "Leads",
        "Projects",
        "Marketing"};
            this.molSuperiorItem.DisplayMember = "FileAs";
            this.molSuperiorItem.LayoutFolderName = "Emails";
            this.molSuperiorItem.LayoutKey = "SuperiorItem";
            this.molSuperiorItem.Location = new System.Drawing.Point(114, 35);
            this.molSuperiorItem.MinimumSize = new System.Drawing.Size(160, 20);
            this.molSuperiorItem.Name = "molSuperiorItem";
            this.molSuperiorItem.OrderByColumn = "FileAs";
            this.molSuperiorItem.PermissionKey = "SuperiorItem";
            this.molSuperiorItem.RelationType = "OUTLOOKPROJECT";
            this.molSuperiorItem.Size = new System.Drawing.Size(346, 20);
            this.molSuperiorItem.TabIndex = 0;
            this.molSuperiorItem.TableDefinitionXml = "EmailSuperiorItem.xml";
            this.molSuperiorItem.ValueMember = "ItemID";
            // 
            // jalsaRenEnumComboBox1
            // 
            this.jalsaRenEnumComboBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.jalsaRenEnumComboBox1.EnumType = "Importance";
            this.jalsaRenEnumComboBox1.Field = "ImportanceEn";
            this.jalsaRenEnumComboBox1.Location = new System.Drawing.Point(574, 35);
            this.jalsaRenEnumComboBox1.MinimumSize = new System.Drawing.Size(60, 20);
            this.jalsaRenEnumComboBox1.Name = "jalsaRenEnumComboBox1";
            this.jalsaRenEnumComboBox1.Size = new System.Drawing.Size(216, 20);
            this.jalsaRenEnumComboBox1.TabIndex = 2;
            // 
            // nbxAttachmentCount
            // 
            this.nbxAttachmentCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.nbxAttachmentCount.Field = "AttachmentsCount";
            this.nbxAttachmentCount.Location = new System.Drawing.Point(574, 107);
            this.nbxAttachmentCount.MinimumSize = new System.Drawing.Size(60, 20);
            this.nbxAttachmentCount.Name = "nbxAttachmentCount";
            this.nbxAttachmentCount.Properties.Appearance.Options.UseTextOptions = true;
            this.nbxAttachmentCount.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.nbxAttachmentCount.Properties.Mask.EditMask = "d";
            this.nbxAttachmentCount.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.nbxAttachmentCount.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.nbxAttachmentCount.Properties.MaxLength = 256;
            this.nbxAttachmentCount.Properties.ReadOnly = true;
            this.nbxAttachmentCount.Size = new System.Drawing.Size(216, 20);
            this.nbxAttachmentCount.TabIndex = 1;
            this.nbxAttachmentCount.TabStop = false;
            this.nbxAttachmentCount.ValidatorType = jalsaRen.Core.GUI.ValidatorTypes.Double;
            // 
            // dtpSentOn
            // 
            this.dtpSentOn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.dtpSentOn.EditValue = null;
            this.dtpSentOn.Field = "SentOn";
            this.dtpSentOn.Location = new System.Drawing.Point(574, 59);
            this.dtpSentOn.Name = "dtpSentOn";
            this.dtpSentOn.ReadOnly = true;
            this.dtpSentOn.Size = new System.Drawing.Size(216, 20);
            this.dtpSentOn.TabIndex = 4;
            // 
            // txtSubject
            // 
            this.txtSubject.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSubject.EditValue = "";
            this.txtSubject.Field = "Subject";
            this.txtSubject.Location = new System.Drawing.Point(114, 59);
            this.txtSubject.MinimumSize = new System.Drawing.Size(60, 20);
            this.txtSubject.Name = "txtSubject";
            this.txtSubject.Properties.MaxLength = 256;
            this.txtSubject.Properties.ReadOnly = true;
            this.txtSubject.Size = new System.Drawing.Size(346, 20);
            this.txtSubject.TabIndex = 3;
            // 
            // txtSenderName
            // 
            this.txtSenderName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSenderName.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txtSenderName.Field = "SenderEmailAddress";
            this.txtSenderName.LinkType = jalsaRen.Core.Enums.LinkTypes.Email;
            this.txtSenderName.Location = new System.Drawing.Point(114, 83);
            this.txtSenderName.MinimumSize = new System.Drawing.Size(60, 20);
            this.txtSenderName.Name = "txtSenderName";
            this.txtSenderName.Properties.MaxLength = 256;
            this.txtSenderName.Properties.Name = "fProperties";
            this.txtSenderName.Properties.ReadOnly = true;
            this.txtSenderName.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            this.txtSenderName.Size = new System.Drawing.Size(346, 20);
            this.txtSenderName.TabIndex = 5;
            // 
            // txtTo
            // 
            this.txtTo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtTo.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txtTo.EditValue = "";
            this.txtTo.Field = "To";
            this.txtTo.LinkType = jalsaRen.Core.Enums.LinkTypes.Email;
            this.txtTo.Location = new System.Drawing.Point(114, 107);
            this.txtTo.MinimumSize = new System.Drawing.Size(60, 20);
            this.txtTo.Name = "txtTo";
            this.txtTo.Properties.MaxLength = 256;
            this.txtTo.Properties.Name = "Properties";
            this.txtTo.Properties.ReadOnly = true;
            this.txtTo.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            this.txtTo.Size = new System.Drawing.Size(346, 20);
            this.txtTo.TabIndex = 7;
            // 
            // dtpReceivedTime
            // 
            this.dtpReceivedTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.dtpReceivedTime.EditValue = null;
            this.dtpReceivedTime.Field = "ReceivedTime";
            this.dtpReceivedTime.Location = new System.Drawing.Point(574, 83);
            this.dtpReceivedTime.Name = "dtpReceivedTime";
            this.dtpReceivedTime.ReadOnly = true;
            this.dtpReceivedTime.Size = new System.Drawing.Size(216, 20);
            this.dtpReceivedTime.TabIndex = 6;
            // 
            // jalsaRenLinkTextBox2
            // 
            this.jalsaRenLinkTextBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.jalsaRenLinkTextBox2.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.jalsaRenLinkTextBox2.Field = "Cc";
            this.jalsaRenLinkTextBox2.LinkType = jalsaRen.Core.Enums.LinkTypes.Email;
            this.jalsaRenLinkTextBox2.Location = new System.Drawing.Point(114, 131);
            this.jalsaRenLinkTextBox2.MinimumSize = new System.Drawing.Size(60, 20);
            this.jalsaRenLinkTextBox2.Name = "jalsaRenLinkTextBox2";
            this.jalsaRenLinkTextBox2.Properties.MaxLength = 256;
            this.jalsaRenLinkTextBox2.Properties.Name = "fProperties";
            this.jalsaRenLinkTextBox2.Properties.ReadOnly = true;
            this.jalsaRenLinkTextBox2.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            this.jalsaRenLinkTextBox2.Size = new System.Drawing.Size(346, 20);
            this.jalsaRenLinkTextBox2.TabIndex = 8;
            // 
            // sbFileSize
            // 
            this.sbFileSize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.sbFileSize.Appearance.Options.UseTextOptions = true;
            this.sbFileSize.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.sbFileSize.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.sbFileSize.Field = "FileSize";
            this.sbFileSize.Location = new System.Drawing.Point(574, 131);
            this.sbFileSize.MinimumSize = new System.Drawing.Size(0, 20);
            this.sbFileSize.Name = "sbFileSize";
            this.sbFileSize.Size = new System.Drawing.Size(216, 20);
            this.sbFileSize.TabIndex = 1;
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
            this.picPicture.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            this.picPicture.Properties.NullText = " ";
            this.picPicture.Properties.PictureInterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            this.picPicture.Properties.PictureStoreMode = DevExpress.XtraEditors.Controls.PictureStoreMode.ByteArray;
            this.picPicture.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
            this.picPicture.Size = new System.Drawing.Size(100, 96);
            this.picPicture.TabIndex = 1;
            // 
            // cboType
            // 
            this.cboType.EmptyValueAllowed = false;
            this.cboType.EnumType = "EmailType";
            this.cboType.Field = "TypeEn";
            this.cboType.Location = new System.Drawing.Point(0, 0);
            this.cboType.MinimumSize = new System.Drawing.Size(60, 20);
            this.cboType.Name = "cboType";
            this.cboType.Size = new System.Drawing.Size(100, 20);
            this.cboType.TabIndex = 0;
            // 
            // ItemDetailContainerBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ItemDetailContainerBase";
            ((System.ComponentModel.ISupportInitialize)(this.nbxAttachmentCount.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSubject.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSenderName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.jalsaRenLinkTextBox2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPicture.Properties)).EndInit();
            this.ResumeLayout(false);
		}
	}
}
