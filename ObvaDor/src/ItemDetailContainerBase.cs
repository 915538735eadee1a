/*
 * Lays out the detail panel for a training item, with controls for the user relation, title, date,
 * grade, result text and picture, each tied to a data field through its Field setting. It plugs
 * into the base container by exposing the title combo as the item's type control and by turning
 * off the automatic relation to the current user. Once Initialize has run, every save of the
 * parent form first copies the title combo's displayed text into the item's FileAs.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Common.Interfaces;
using jalsaRen.Core.GUI.Interfaces;
using DevExpress.XtraEditors;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.API.Native;
using DevExpress.XtraPrinting;
using jalsaRen.Core.GUI.Common.Editors;
using jalsaRen.Core.GUI.Common.Extensions;
using jalsaRen.Core.GUI.Common.Forms;
using jalsaRen.Core.GUI.Forms;
using System.Drawing;

namespace ObvaDor.Layout
{
    /// <summary>
    /// Class representing Training Form detail controls layout.
    /// </summary>
    public class ItemDetailContainerBase : jalsaRen.Core.GUI.Base.ItemDetailContainerBase
    {
        #region Designer items

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// The txtResult control.
        /// </summary>
        protected jalsaRenTextBox txtResult;

        /// <summary>
        /// The cboGrade control.
        /// </summary>
        protected jalsaRenEnumComboBox cboGrade;

        /// <summary>
        /// The day, date control.
        /// </summary>
        protected jalsaRenDateEdit cboDate;

        /// <summary>
        /// The cboTitle type control.
        /// </summary>
        protected jalsaRenWorkflowTypeComboBox cboTitle;

        /// <summary>
        /// The txtUser control.
        /// </summary>
        protected jalsaRenSingleRelationTextBox txtUser;

        /// <summary>
        /// Photo editor bound to the Picture field; InitializeComponent sets it to store the image
        /// as a byte array and zoom it to fit.
        /// </summary>
        protected jalsaRenPhotoBox picPicture;
        #endregion

        /// <summary>
        /// Only builds and configures the controls; hooking into the parent form's save happens
        /// later, in Initialize.
        /// </summary>
        public ItemDetailContainerBase()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Gets the workflow type control.
        /// </summary>
        /// <value>
        /// The workflow type control.
        /// </value>
        public override jalsaRenTypeComboBox ItemTypeControl
        {
            // Returning cboTitle makes the title combo the control the base class uses as the
            // item's type selector.
            get { return cboTitle; }
        }

        /// <summary>
        /// Gets a value indicating whether a relation with the current user is created on a new item.
        /// </summary>
        public override bool CreateRelationWithCurrentUserOnNewItemCreated
        {
            // With false, creating a new training item adds no automatic relation to the logged-on
            // user.
            get { return false; }
        }

        /// <summary>
        /// Helper method for initialization.
        /// </summary>
        /// <param name="parentForm"></param>
        protected override void Initialize(IDataItemDetailForm parentForm)
        {
            // Base setup runs before the save handler is attached.
            base.Initialize(parentForm);
            // The handler never sets e.Cancel, so it only prepares data and never blocks a save.
            parentForm.BeforeSaved += new System.ComponentModel.CancelEventHandler(this.OnBeforeSaved);
        }

        /// <summary>
        /// Handles the BeforeSaved event of the ItemDetailForm control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.CancelEventArgs"/> instance containing the event data.</param>
        private void OnBeforeSaved(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // FileAs is overwritten on every save with the title combo's current text, replacing
            // any earlier value.
            DataItem.FileAs = cboTitle.Text;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The container is released only on explicit disposal (disposing true), not from a
            // finalizer, and only if it exists.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Base cleanup always runs, whether or not the container existed.
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
        	this.txtResult = new jalsaRen.Core.GUI.jalsaRenTextBox();
        	this.cboTitle = new jalsaRen.Core.GUI.jalsaRenWorkflowTypeComboBox();
        	this.txtUser = new jalsaRen.Core.GUI.jalsaRenSingleRelationTextBox();
        	this.cboGrade = new jalsaRen.Core.GUI.jalsaRenEnumComboBox();
        	this.cboDate = new jalsaRen.Core.GUI.jalsaRenDateEdit();
        	this.picPicture = new jalsaRen.Core.GUI.jalsaRenPhotoBox();
            ((System.ComponentModel.ISupportInitialize)(this.txtResult.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboDate.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboDate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPicture.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // txtResult
            // 
            this.txtResult.Field = "Result";
            this.txtResult.Location = new System.Drawing.Point(436, 83);
            this.txtResult.MinimumSize = new System.Drawing.Size(60, 20);
            this.txtResult.Name = "txtResult";
            this.txtResult.Properties.MaxLength = 256;
            this.txtResult.Size = new System.Drawing.Size(194, 20);
            this.txtResult.TabIndex = 4;
            // 
            // cboTitle
            // 
            this.cboTitle.EnumType = "TrainingTitle";
            this.cboTitle.Field = "TitleEn";
            this.cboTitle.Location = new System.Drawing.Point(121, 59);
            this.cboTitle.MinimumSize = new System.Drawing.Size(60, 20);
            this.cboTitle.Name = "cboTitle";
            this.cboTitle.Size = new System.Drawing.Size(194, 20);
            this.cboTitle.TabIndex = 1;
            // 
            // txtUser
            // 
            this.txtUser.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right));
            this.txtUser.DisplayMember = "FileAs";
            this.txtUser.LayoutFolderName = "Training";
            this.txtUser.LayoutKey = "User";
            this.txtUser.Location = new System.Drawing.Point(121, 35);
            this.txtUser.MinimumSize = new System.Drawing.Size(160, 20);
            this.txtUser.Name = "txtUser";
            this.txtUser.PermissionKey = "User";
            this.txtUser.RelationType = "TRAINING";
            this.txtUser.Size = new System.Drawing.Size(509, 20);
            this.txtUser.TabIndex = 0;
            this.txtUser.TableName = "Users";
            this.txtUser.TooTipTranslate = "ChooseUser";
            // 
            // cboGrade
            // 
            this.cboGrade.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cboGrade.EnumType = "TrainingGrade";
            this.cboGrade.Field = "GradeEn";
            this.cboGrade.Location = new System.Drawing.Point(121, 83);
            this.cboGrade.MinimumSize = new System.Drawing.Size(60, 20);
            this.cboGrade.Name = "cboGrade";
            this.cboGrade.Size = new System.Drawing.Size(194, 20);
            this.cboGrade.TabIndex = 2;
            // 
            // cboDate
            // 
            this.cboDate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cboDate.EditValue = null;
            this.cboDate.Field = "Date";
            this.cboDate.Location = new System.Drawing.Point(436, 59);
            this.cboDate.MinimumSize = new System.Drawing.Size(80, 20);
            this.cboDate.Name = "cboDate";
            this.cboDate.Properties.Appearance.Options.UseTextOptions = true;
            this.cboDate.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.cboDate.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cboDate.Properties.CalendarView = DevExpress.XtraEditors.Repository.CalendarView.Classic;
            this.cboDate.Properties.MaxValue = new DateTime(9999, 12, 31, 23, 59, 59, 997);
            this.cboDate.Properties.MinValue = new DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.cboDate.Properties.VistaDisplayMode = DevExpress.Utils.DefaultBoolean.True;
            this.cboDate.Size = new System.Drawing.Size(194, 20);
            this.cboDate.TabIndex = 3;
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
            ((System.ComponentModel.ISupportInitialize)(this.txtResult.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboDate.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboDate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPicture.Properties)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
