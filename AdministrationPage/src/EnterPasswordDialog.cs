/*
 * Asks for a password in a modal form. OK, or Enter caught through KeyPreview, accepts only text
 * of at least five characters, stores it in Password and closes with DialogResult.OK. Escape, or
 * the Cancel button whose DialogResult is set in the designer, closes with Cancel. Password stays
 * null unless a value was accepted.
 */
namespace AdministrationPage
{
	using System;
	using System.Drawing;
    using System.ComponentModel;
	using System.Windows.Forms;
    using jalsaRen.Core.GUI.DevExpress;
	using jalsaRen.GUI.Localization;

	/// <summary>
	/// Summary description for EnterPasswordDialog.
	/// </summary>
	public class EnterPasswordDialog : DevExpress.XtraEditors.XtraForm
	{
		/// <summary>
		/// Set only when OK accepts the entry.
		/// </summary>
		private string _Password;

        #region Public properties

		public string Password
		{
			get { return this._Password; }
		}

		#endregion
		private System.ComponentModel.Container components = null;
		private DevExpress.XtraEditors.LabelControl lblOldPassword;
		private DevExpress.XtraEditors.SimpleButton btnOK;
		private DevExpress.XtraEditors.SimpleButton btnCancel;
		private FieldTextBox txtPassword;

		public EnterPasswordDialog()
		{
			InitializeComponent();

		}


		private void btnOK_Click(object sender, System.EventArgs e)
		{
			this.OK();
		}

		private void OK()
		{
			// validate password length
            if (txtPassword.Text.Length < 5)
			{
				MessageBox.Show(this, "Password must contain at least 5 characters.", "jalsaRen Administrace", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}
			this._Password = txtPassword.Text;
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void labelControl1_Click(object sender, System.EventArgs e)
		{
		
		}

		private void EnterPasswordDialog_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
		}

		private void EnterPasswordDialog_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// KeyPreview makes the form see these keys before the text box does, so Enter runs the
			// same length check as the OK button.
			switch(e.KeyData)
			{
				case Keys.Return:
					this.OK();
					break;
				case Keys.Escape:
					this.Cancel();
					break;
			}
		}

		private void Cancel()
		{
			// Setting DialogResult tells a ShowDialog caller that nothing was accepted.
			this.DialogResult = DialogResult.Cancel;	
			this.Close();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EnterPasswordDialog));
            this.lblOldPassword = new DevExpress.XtraEditors.LabelControl();
            this.btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.txtPassword = new FieldTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.txtPassword.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // lblOldPassword
            // 
            this.lblOldPassword.Location = new System.Drawing.Point(12, 16);
            this.lblOldPassword.Name = "lblOldPassword";
            this.lblOldPassword.Size = new System.Drawing.Size(46, 13);
            this.lblOldPassword.TabIndex = 3;
            this.lblOldPassword.Text = "Password";
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(109, 53);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "&OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(190, 53);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "&Cancel";
            // 
            // txtPassword
            // 
            this.txtPassword.ColumnName = null;
            this.txtPassword.EditValue = "";
            this.txtPassword.Location = new System.Drawing.Point(73, 14);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Properties.MaxLength = 15;
            this.txtPassword.Properties.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(192, 20);
            this.txtPassword.TabIndex = 0;
            // 
            // EnterPasswordDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(285, 92);
            this.Controls.Add(this.txtPassword);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lblOldPassword);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EnterPasswordDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Enter password";
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.EnterPasswordDialog_KeyPress);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.EnterPasswordDialog_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.txtPassword.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
