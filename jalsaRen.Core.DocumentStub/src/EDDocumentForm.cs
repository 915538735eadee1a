/*
 * Modal dialog that asks for a new document's name and whether it is GDPR relevant. The
 * store-aware constructor hides the GDPR row when the global data-protection rules are off. It
 * disables the checkbox when the user may not edit the Documents GDPR field. Closing with OK is
 * refused while the name is empty or only whitespace.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using jalsaRen.Core.Data;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Common.Lang;
using jalsaRen.Core.GUI.Dialogs;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using jalsaRen.Core.GUI.Lang;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.DocumentStub
{
    public class EDDocumentForm : jalsaRenDialog
    {
        private TextEdit txtDocName;
        private PrintableLangLabel lbDocName;
        private PrintableLangButton btSave;
        private PrintableLangButton btCancel;
        private jalsaRenCheckBox chbGdprRelevant;
        private LangLabel lblGdprRelevant;
        private System.ComponentModel.Container components;

        /// <summary>
        /// Creates and initialize EdDocumentForm instance
        /// </summary>
        public EDDocumentForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// When hidden, the GDPR row's space is removed by shrinking the form by the gap between
        /// the GDPR label and the Save button: 61 - 41 = 20 pixels with the designer layout. The
        /// buttons are anchored to the bottom, so they move up into the freed space.
        /// </summary>
        public EDDocumentForm(IUserLicenseLocalItemStore itemStore)
            : this()
        {
            GlobalSettingsManager gsm = new GlobalSettingsManager(itemStore, null);
            if (!gsm.ApplyGeneralDataProtectionRules)
            {
                this.Height -= (btSave.Top - lblGdprRelevant.Top);
                chbGdprRelevant.Visible = lblGdprRelevant.Visible = false;
            }

            ControlPermissions controlPermissions = new ControlPermissions(itemStore);
            if (!controlPermissions.IsFieldEditable("Documents", "GDPR", itemStore.UserGuid))
            {
                chbGdprRelevant.Enabled = false;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The name box accepts 1 to 118 characters, each a Unicode letter, digit, dot, underscore,
        /// space or hyphen, enforced by a RegEx mask and MaxLength.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtDocName = new DevExpress.XtraEditors.TextEdit();
            this.lbDocName = new Core.GUI.Lang.PrintableLangLabel();
            this.btSave = new Core.GUI.Lang.PrintableLangButton();
            this.btCancel = new Core.GUI.Lang.PrintableLangButton();
            this.chbGdprRelevant = new Core.GUI.jalsaRenCheckBox();
            this.lblGdprRelevant = new Core.GUI.Common.Lang.LangLabel();
            ((System.ComponentModel.ISupportInitialize)(this.txtDocName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chbGdprRelevant.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // txtDocName
            // 
            this.txtDocName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtDocName.Location = new System.Drawing.Point(114, 12);
            this.txtDocName.Name = "txtDocName";
            this.txtDocName.Properties.Mask.EditMask = "((\\p{L})|[0-9._ \\x2D]){1,118}";
            this.txtDocName.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
            this.txtDocName.Properties.MaxLength = 118;
            this.txtDocName.Size = new System.Drawing.Size(223, 20);
            this.txtDocName.TabIndex = 1;
            // 
            // lbDocName
            // 
            this.lbDocName.Appearance.Options.UseTextOptions = true;
            this.lbDocName.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lbDocName.Location = new System.Drawing.Point(12, 15);
            this.lbDocName.Name = "lbDocName";
            this.lbDocName.Size = new System.Drawing.Size(45, 13);
            this.lbDocName.TabIndex = 0;
            this.lbDocName.Text = "DocName";
            this.lbDocName.Translate = "DocName";
            // 
            // btSave
            // 
            this.btSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btSave.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btSave.Location = new System.Drawing.Point(181, 61);
            this.btSave.Name = "btSave";
            this.btSave.Size = new System.Drawing.Size(75, 23);
            this.btSave.TabIndex = 4;
            this.btSave.Text = "Save";
            this.btSave.Translate = "Save";
            // 
            // btCancel
            // 
            this.btCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Location = new System.Drawing.Point(262, 61);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(75, 23);
            this.btCancel.TabIndex = 5;
            this.btCancel.Text = "Cancel";
            this.btCancel.Translate = "Cancel";
            // 
            // chbGdprRelevant
            // 
            this.chbGdprRelevant.Field = null;
            this.chbGdprRelevant.Location = new System.Drawing.Point(114, 38);
            this.chbGdprRelevant.Name = "chbGdprRelevant";
            this.chbGdprRelevant.Properties.AppearanceDisabled.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(31)))), ((int)(((byte)(53)))));
            this.chbGdprRelevant.Properties.AppearanceDisabled.Options.UseForeColor = true;
            this.chbGdprRelevant.Properties.AppearanceReadOnly.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(31)))), ((int)(((byte)(53)))));
            this.chbGdprRelevant.Properties.AppearanceReadOnly.Options.UseForeColor = true;
            this.chbGdprRelevant.Properties.Caption = "";
            this.chbGdprRelevant.Size = new System.Drawing.Size(16, 19);
            this.chbGdprRelevant.TabIndex = 3;
            // 
            // lblGdprRelevant
            // 
            this.lblGdprRelevant.Appearance.Options.UseTextOptions = true;
            this.lblGdprRelevant.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblGdprRelevant.AutoEllipsis = true;
            this.lblGdprRelevant.Location = new System.Drawing.Point(12, 41);
            this.lblGdprRelevant.Name = "lblGdprRelevant";
            this.lblGdprRelevant.Size = new System.Drawing.Size(66, 13);
            this.lblGdprRelevant.TabIndex = 2;
            this.lblGdprRelevant.Text = "GdprRelevant";
            this.lblGdprRelevant.Translate = "GdprRelevant";
            // 
            // EDDocumentForm
            // 
            this.AcceptButton = this.btSave;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(349, 96);
            this.Controls.Add(this.chbGdprRelevant);
            this.Controls.Add(this.lblGdprRelevant);
            this.Controls.Add(this.btSave);
            this.Controls.Add(this.lbDocName);
            this.Controls.Add(this.txtDocName);
            this.Controls.Add(this.btCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EDDocumentForm";
            this.ShowInTaskbar = false;
            this.Text = "EDDocumentForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.EDDocumentForm_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.txtDocName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chbGdprRelevant.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Gets or sets the document name
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string DocumentName
        {
            get { return txtDocName.Text; }
            set { txtDocName.Text = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsGdprRelevant
        {
            // Read-only; it stays false when the row is hidden, since nothing else in this form
            // sets the checkbox.
            get { return chbGdprRelevant.Checked; }
        }

        /// <summary>
        /// Any close other than Cancel is validated. An empty or whitespace-only name shows a
        /// warning, and e.Cancel keeps the dialog open.
        /// </summary>
        private void EDDocumentForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (DialogResult == DialogResult.Cancel)
            {
                return;
            }

            if (string.IsNullOrEmpty(txtDocName.Text) || txtDocName.Text.Trim().Length == 0)
            {
                MessageBoxHelper.Warn(ResourceManager.GetResourceString("NAME_EMPTY_WARNING"));
                e.Cancel = true;
            }
        }
    }
}
