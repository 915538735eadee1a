namespace jalsaRen.Core.GUI.Common.Dialogs
{
    partial class RegisterEmailCampaignDialog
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.xtraTabControl = new DevExpress.XtraTab.XtraTabControl();
            this.tabPageLogin = new jalsaRen.Core.GUI.Common.Lang.LangTabPage();
            this.langGroupBoxExistingLoginDetails = new DevExpress.XtraEditors.PanelControl();
            this.lblExistingLoginDetails = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            this.tbPassword = new System.Windows.Forms.TextBox();
            this.lblPassword = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            this.tbEmailAddress = new System.Windows.Forms.TextBox();
            this.lblEmailAddress = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            this.tabPageRegistration = new jalsaRen.Core.GUI.Common.Lang.LangTabPage();
            this.langGroupBoxCreateNewAccount = new DevExpress.XtraEditors.PanelControl();
            this.lblNewAccountPasswordConfirm = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            this.tbNewAccountPasswordConfirm = new System.Windows.Forms.TextBox();
            this.tbNewAccountPassword = new System.Windows.Forms.TextBox();
            this.lblNewAccountPassword = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            this.lblCreateNewAccount = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            this.tbNewAccountEmail = new System.Windows.Forms.TextBox();
            this.lblNewAccountEmail = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            this.btnOk = new jalsaRen.Core.GUI.Common.Lang.LangButton();
            this.btnCancel = new jalsaRen.Core.GUI.Common.Lang.LangButton();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl)).BeginInit();
            this.xtraTabControl.SuspendLayout();
            this.tabPageLogin.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.langGroupBoxExistingLoginDetails)).BeginInit();
            this.langGroupBoxExistingLoginDetails.SuspendLayout();
            this.tabPageRegistration.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.langGroupBoxCreateNewAccount)).BeginInit();
            this.langGroupBoxCreateNewAccount.SuspendLayout();
            this.SuspendLayout();
            // 
            // xtraTabControl
            // 
            this.xtraTabControl.Location = new System.Drawing.Point(1, 1);
            this.xtraTabControl.Name = "xtraTabControl";
            this.xtraTabControl.SelectedTabPage = this.tabPageLogin;
            this.xtraTabControl.Size = new System.Drawing.Size(355, 148);
            this.xtraTabControl.TabIndex = 0;
            this.xtraTabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabPageLogin,
            this.tabPageRegistration});
            this.xtraTabControl.Text = "tabControl";
            this.xtraTabControl.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.xtraTabControl_SelectedPageChanged);
            // 
            // tabPageLogin
            // 
            this.tabPageLogin.Controls.Add(this.langGroupBoxExistingLoginDetails);
            this.tabPageLogin.Name = "tabPageLogin";
            this.tabPageLogin.Size = new System.Drawing.Size(346, 117);
            this.tabPageLogin.Text = "Login";
            this.tabPageLogin.Translate = "RegisterEmailCampaignLoginTab";
            // 
            // langGroupBoxExistingLoginDetails
            // 
            this.langGroupBoxExistingLoginDetails.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.langGroupBoxExistingLoginDetails.Appearance.Options.UseBackColor = true;
            this.langGroupBoxExistingLoginDetails.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.langGroupBoxExistingLoginDetails.Controls.Add(this.lblExistingLoginDetails);
            this.langGroupBoxExistingLoginDetails.Controls.Add(this.tbPassword);
            this.langGroupBoxExistingLoginDetails.Controls.Add(this.lblPassword);
            this.langGroupBoxExistingLoginDetails.Controls.Add(this.tbEmailAddress);
            this.langGroupBoxExistingLoginDetails.Controls.Add(this.lblEmailAddress);
            this.langGroupBoxExistingLoginDetails.Location = new System.Drawing.Point(3, 0);
            this.langGroupBoxExistingLoginDetails.Name = "langGroupBoxExistingLoginDetails";
            this.langGroupBoxExistingLoginDetails.Size = new System.Drawing.Size(340, 104);
            this.langGroupBoxExistingLoginDetails.TabIndex = 0;
            this.langGroupBoxExistingLoginDetails.Text = "Already existing login details";
            // 
            // lblExistingLoginDetails
            // 
            this.lblExistingLoginDetails.Location = new System.Drawing.Point(4, 9);
            this.lblExistingLoginDetails.Name = "lblExistingLoginDetails";
            this.lblExistingLoginDetails.Size = new System.Drawing.Size(286, 13);
            this.lblExistingLoginDetails.TabIndex = 0;
            this.lblExistingLoginDetails.Text = "Existing login details";
            this.lblExistingLoginDetails.Translate = "ExistingLoginDetails";
            // 
            // tbPassword
            // 
            this.tbPassword.Location = new System.Drawing.Point(118, 58);
            this.tbPassword.Name = "tbPassword";
            this.tbPassword.PasswordChar = '*';
            this.tbPassword.Size = new System.Drawing.Size(219, 20);
            this.tbPassword.TabIndex = 2;
            this.tbPassword.TextChanged += new System.EventHandler(this.ExistingLoginDetailsTabTextBoxes_EditValueChanged);
            // 
            // lblPassword
            // 
            this.lblPassword.Location = new System.Drawing.Point(5, 61);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(75, 13);
            this.lblPassword.TabIndex = 0;
            this.lblPassword.Text = "Password";
            this.lblPassword.Translate = "Password";
            // 
            // tbEmailAddress
            // 
            this.tbEmailAddress.Location = new System.Drawing.Point(118, 32);
            this.tbEmailAddress.Name = "tbEmailAddress";
            this.tbEmailAddress.Size = new System.Drawing.Size(219, 20);
            this.tbEmailAddress.TabIndex = 1;
            this.tbEmailAddress.TextChanged += new System.EventHandler(this.ExistingLoginDetailsTabTextBoxes_EditValueChanged);
            // 
            // lblEmailAddress
            // 
            this.lblEmailAddress.Location = new System.Drawing.Point(5, 35);
            this.lblEmailAddress.Name = "lblEmailAddress";
            this.lblEmailAddress.Size = new System.Drawing.Size(107, 13);
            this.lblEmailAddress.TabIndex = 0;
            this.lblEmailAddress.Text = "Email address";
            this.lblEmailAddress.Translate = "EmailAddress";
            // 
            // tabPageRegistration
            // 
            this.tabPageRegistration.Controls.Add(this.langGroupBoxCreateNewAccount);
            this.tabPageRegistration.Name = "tabPageRegistration";
            this.tabPageRegistration.Size = new System.Drawing.Size(346, 117);
            this.tabPageRegistration.Text = "Registration";
            this.tabPageRegistration.Translate = "RegisterEmailCampaignRegistrationTab";
            // 
            // langGroupBoxCreateNewAccount
            // 
            this.langGroupBoxCreateNewAccount.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.langGroupBoxCreateNewAccount.Appearance.Options.UseBackColor = true;
            this.langGroupBoxCreateNewAccount.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.langGroupBoxCreateNewAccount.Controls.Add(this.lblNewAccountPasswordConfirm);
            this.langGroupBoxCreateNewAccount.Controls.Add(this.tbNewAccountPasswordConfirm);
            this.langGroupBoxCreateNewAccount.Controls.Add(this.tbNewAccountPassword);
            this.langGroupBoxCreateNewAccount.Controls.Add(this.lblNewAccountPassword);
            this.langGroupBoxCreateNewAccount.Controls.Add(this.lblCreateNewAccount);
            this.langGroupBoxCreateNewAccount.Controls.Add(this.tbNewAccountEmail);
            this.langGroupBoxCreateNewAccount.Controls.Add(this.lblNewAccountEmail);
            this.langGroupBoxCreateNewAccount.Location = new System.Drawing.Point(3, 0);
            this.langGroupBoxCreateNewAccount.Name = "langGroupBoxCreateNewAccount";
            this.langGroupBoxCreateNewAccount.Size = new System.Drawing.Size(343, 114);
            this.langGroupBoxCreateNewAccount.TabIndex = 0;
            this.langGroupBoxCreateNewAccount.Text = "CreateNewAccount";
            // 
            // lblNewAccountPasswordConfirm
            // 
            this.lblNewAccountPasswordConfirm.Location = new System.Drawing.Point(5, 87);
            this.lblNewAccountPasswordConfirm.Name = "lblNewAccountPasswordConfirm";
            this.lblNewAccountPasswordConfirm.Size = new System.Drawing.Size(98, 13);
            this.lblNewAccountPasswordConfirm.TabIndex = 0;
            this.lblNewAccountPasswordConfirm.Text = "Confirm password";
            this.lblNewAccountPasswordConfirm.Translate = "PasswordConfirm";
            // 
            // tbNewAccountPasswordConfirm
            // 
            this.tbNewAccountPasswordConfirm.Location = new System.Drawing.Point(118, 84);
            this.tbNewAccountPasswordConfirm.Name = "tbNewAccountPasswordConfirm";
            this.tbNewAccountPasswordConfirm.PasswordChar = '*';
            this.tbNewAccountPasswordConfirm.Size = new System.Drawing.Size(219, 20);
            this.tbNewAccountPasswordConfirm.TabIndex = 3;
            this.tbNewAccountPasswordConfirm.TextChanged += new System.EventHandler(this.NewAccountTabTextBoxes_EditValueChanged);
            // 
            // tbNewAccountPassword
            // 
            this.tbNewAccountPassword.Location = new System.Drawing.Point(118, 58);
            this.tbNewAccountPassword.Name = "tbNewAccountPassword";
            this.tbNewAccountPassword.PasswordChar = '*';
            this.tbNewAccountPassword.Size = new System.Drawing.Size(219, 20);
            this.tbNewAccountPassword.TabIndex = 2;
            this.tbNewAccountPassword.TextChanged += new System.EventHandler(this.NewAccountTabTextBoxes_EditValueChanged);
            // 
            // lblNewAccountPassword
            // 
            this.lblNewAccountPassword.Location = new System.Drawing.Point(5, 61);
            this.lblNewAccountPassword.Name = "lblNewAccountPassword";
            this.lblNewAccountPassword.Size = new System.Drawing.Size(98, 13);
            this.lblNewAccountPassword.TabIndex = 0;
            this.lblNewAccountPassword.Text = "Password";
            this.lblNewAccountPassword.Translate = "Password";
            // 
            // lblCreateNewAccount
            // 
            this.lblCreateNewAccount.Location = new System.Drawing.Point(4, 9);
            this.lblCreateNewAccount.Name = "lblCreateNewAccount";
            this.lblCreateNewAccount.Size = new System.Drawing.Size(313, 13);
            this.lblCreateNewAccount.TabIndex = 0;
            this.lblCreateNewAccount.Text = "Create new account";
            this.lblCreateNewAccount.Translate = "CreateNewAccount";
            // 
            // tbNewAccountEmail
            // 
            this.tbNewAccountEmail.Location = new System.Drawing.Point(118, 32);
            this.tbNewAccountEmail.Name = "tbNewAccountEmail";
            this.tbNewAccountEmail.Size = new System.Drawing.Size(219, 20);
            this.tbNewAccountEmail.TabIndex = 1;
            this.tbNewAccountEmail.TextChanged += new System.EventHandler(this.NewAccountTabTextBoxes_EditValueChanged);
            // 
            // lblNewAccountEmail
            // 
            this.lblNewAccountEmail.Location = new System.Drawing.Point(5, 35);
            this.lblNewAccountEmail.Name = "lblNewAccountEmail";
            this.lblNewAccountEmail.Size = new System.Drawing.Size(98, 13);
            this.lblNewAccountEmail.TabIndex = 0;
            this.lblNewAccountEmail.Text = "Email address";
            this.lblNewAccountEmail.Translate = "EmailAddress";
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(190, 153);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 4;
            this.btnOk.Text = "Ok";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            this.btnOk.Translate = "OK";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(275, 153);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Translate = "Cancel";
            // 
            // RegisterEmailCampaignDialog
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(354, 183);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.xtraTabControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RegisterEmailCampaignDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "jalsaRen-CRM® - Professional email";
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl)).EndInit();
            this.xtraTabControl.ResumeLayout(false);
            this.tabPageLogin.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.langGroupBoxExistingLoginDetails)).EndInit();
            this.langGroupBoxExistingLoginDetails.ResumeLayout(false);
            this.langGroupBoxExistingLoginDetails.PerformLayout();
            this.tabPageRegistration.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.langGroupBoxCreateNewAccount)).EndInit();
            this.langGroupBoxCreateNewAccount.ResumeLayout(false);
            this.langGroupBoxCreateNewAccount.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraTab.XtraTabControl xtraTabControl;
        private GUI.Common.Lang.LangTabPage tabPageLogin;
        private GUI.Common.Lang.LangTabPage tabPageRegistration;
        private GUI.Common.Lang.LangButton btnOk;
        private GUI.Common.Lang.LangButton btnCancel;
        private DevExpress.XtraEditors.PanelControl langGroupBoxExistingLoginDetails;
        private System.Windows.Forms.TextBox tbPassword;
        private GUI.Common.Lang.LangLabel lblPassword;
        private System.Windows.Forms.TextBox tbEmailAddress;
        private GUI.Common.Lang.LangLabel lblEmailAddress;
        private DevExpress.XtraEditors.PanelControl langGroupBoxCreateNewAccount;
        private System.Windows.Forms.TextBox tbNewAccountEmail;
        private GUI.Common.Lang.LangLabel lblNewAccountEmail;
        private GUI.Common.Lang.LangLabel lblExistingLoginDetails;
        private GUI.Common.Lang.LangLabel lblCreateNewAccount;
        private System.Windows.Forms.TextBox tbNewAccountPassword;
        private GUI.Common.Lang.LangLabel lblNewAccountPassword;
        private System.Windows.Forms.TextBox tbNewAccountPasswordConfirm;
        private GUI.Common.Lang.LangLabel lblNewAccountPasswordConfirm;
    }
}
