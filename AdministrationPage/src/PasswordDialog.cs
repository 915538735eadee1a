/*
 * Modal dialog that asks for a new password twice and exposes it through Password once accepted.
 * OK is reached from the OK button or the Return key. It rejects entries shorter than 5
 * characters, or two entries that differ, with a warning box and leaves the dialog open. On
 * success it stores the text, sets DialogResult to OK and closes. Escape or the Cancel button
 * closes with DialogResult Cancel and leaves Password null.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using System.Diagnostics.CodeAnalysis;

namespace AdministrationPage
{
    public class PasswordDialog : DevExpress.XtraEditors.XtraForm
    {
        private string _Password;

        private FieldTextBox txtPassword1;
        private FieldTextBox txtPassword2;
        private System.ComponentModel.Container components = null;

        private DevExpress.XtraEditors.LabelControl lblNewPassword;
        private DevExpress.XtraEditors.LabelControl lblConfirmPassword;
        private DevExpress.XtraEditors.SimpleButton btnOK;
        private DevExpress.XtraEditors.SimpleButton btnCancel;

        public PasswordDialog()
        {
            InitializeComponent();
        }

        public string Password
        {
            get { return _Password; }
        }

        private void btnOK_Click(object sender, System.EventArgs e)
        {
            OK();
        }
        
        private void OK()
        {
            // Length is checked only on the first box; the match test below then requires the
            // second box to hold the same text.
            if (txtPassword1.Text.Length < 5)
            {
                MessageBox.Show(
                    this,
                    "Password must contain at least 5 characters.",
                    "jalsaRen Administrace",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                return;
            }
            if (txtPassword1.Text != txtPassword2.Text)
            {
                MessageBox.Show(
                    this,
                    "Passwords don't match.",
                    "jalsaRen Administrace",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                return;
            }
            else
            {
                _Password = txtPassword1.Text;
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        /// <summary>
        /// KeyPreview is set in InitializeComponent, so the form gets Return and Escape before the
        /// focused text box does.
        /// </summary>
        private void PasswordDialog_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            switch (e.KeyData)
            {
                case Keys.Return:
                    OK();
                    break;
                case Keys.Escape:
                    Cancel();
                    break;
                    
            }
        }
    
        private void Cancel()
        {
            DialogResult = DialogResult.Cancel;
            Close();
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
        /// Creates the controls, masks both boxes with '*' and limits them to 15 characters, then
        /// wires btnOK.Click and the form's KeyDown.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PasswordDialog));
            this.txtPassword1 = new AdministrationPage.FieldTextBox();
            this.txtPassword2 = new AdministrationPage.FieldTextBox();
            this.lblNewPassword = new DevExpress.XtraEditors.LabelControl();
            this.lblConfirmPassword = new DevExpress.XtraEditors.LabelControl();
            this.btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.txtPassword1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPassword2.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // txtPassword1
            // 
            this.txtPassword1.ColumnName = null;
            this.txtPassword1.EditValue = "";
            this.txtPassword1.Location = new System.Drawing.Point(104, 16);
            this.txtPassword1.Name = "txtPassword1";
            this.txtPassword1.Properties.MaxLength = 15;
            this.txtPassword1.Properties.PasswordChar = '*';
            this.txtPassword1.Size = new System.Drawing.Size(192, 20);
            this.txtPassword1.TabIndex = 0;
            // 
            // txtPassword2
            // 
            this.txtPassword2.ColumnName = null;
            this.txtPassword2.EditValue = "";
            this.txtPassword2.Location = new System.Drawing.Point(104, 40);
            this.txtPassword2.Name = "txtPassword2";
            this.txtPassword2.Properties.MaxLength = 15;
            this.txtPassword2.Properties.PasswordChar = '*';
            this.txtPassword2.Size = new System.Drawing.Size(192, 20);
            this.txtPassword2.TabIndex = 1;
            // 
            // lblNewPassword
            // 
            this.lblNewPassword.Location = new System.Drawing.Point(11, 20);
            this.lblNewPassword.Name = "lblNewPassword";
            this.lblNewPassword.Size = new System.Drawing.Size(70, 13);
            this.lblNewPassword.TabIndex = 5;
            this.lblNewPassword.Text = "New password";
            // 
            // lblConfirmPassword
            // 
            this.lblConfirmPassword.Location = new System.Drawing.Point(11, 43);
            this.lblConfirmPassword.Name = "lblConfirmPassword";
            this.lblConfirmPassword.Size = new System.Drawing.Size(86, 13);
            this.lblConfirmPassword.TabIndex = 6;
            this.lblConfirmPassword.Text = "Confirm password";
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(140, 71);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 7;
            this.btnOK.Text = "&OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(221, 71);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 8;
            this.btnCancel.Text = "&Cancel";
            // 
            // PasswordDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(322, 104);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lblConfirmPassword);
            this.Controls.Add(this.lblNewPassword);
            this.Controls.Add(this.txtPassword2);
            this.Controls.Add(this.txtPassword1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PasswordDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Create new password";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.PasswordDialog_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.txtPassword1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPassword2.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
