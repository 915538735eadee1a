using jalsaRen.Core.GUI.Lang;
namespace ConnectionPage
{
    partial class ConnectionPage
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        #region private variables
        private int _pageIndex;
        private string _pageName;
        private bool _enabled;
        private bool _isPasswordHashed;
        private bool needRestart;
        private bool errorDuringSave;
        #endregion

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.gbxCredentials = new jalsaRen.Core.GUI.Lang.LangGroupBox();
            this.lblPassword = new jalsaRen.Core.GUI.Lang.LangLabel();
            this.lblUserName = new jalsaRen.Core.GUI.Lang.LangLabel();
            this.txtPassword = new DevExpress.XtraEditors.TextEdit();
            this.chkUseADCredetials = new jalsaRen.Core.GUI.Lang.LangCheckBox();
            this.btnTestLogin = new jalsaRen.Core.GUI.Lang.LangButton();
            this.lblLogin = new jalsaRen.Core.GUI.Lang.LangLabel();
            this.txtLogin = new DevExpress.XtraEditors.TextEdit();
            this.gbxWebService = new jalsaRen.Core.GUI.Lang.LangGroupBox();
            this.lblWSAddress = new jalsaRen.Core.GUI.Lang.LangLabel();
            this.btnTestWS = new jalsaRen.Core.GUI.Lang.LangButton();
            this.lblAddress = new jalsaRen.Core.GUI.Lang.LangLabel();
            this.txtWSAddress = new DevExpress.XtraEditors.TextEdit();
            ((System.ComponentModel.ISupportInitialize)(this.gbxCredentials)).BeginInit();
            this.gbxCredentials.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtPassword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkUseADCredetials.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLogin.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbxWebService)).BeginInit();
            this.gbxWebService.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtWSAddress.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // gbxCredentials
            // 
            this.gbxCredentials.Controls.Add(this.lblPassword);
            this.gbxCredentials.Controls.Add(this.lblUserName);
            this.gbxCredentials.Controls.Add(this.txtPassword);
            this.gbxCredentials.Controls.Add(this.chkUseADCredetials);
            this.gbxCredentials.Controls.Add(this.btnTestLogin);
            this.gbxCredentials.Controls.Add(this.lblLogin);
            this.gbxCredentials.Controls.Add(this.txtLogin);
            this.gbxCredentials.Location = new System.Drawing.Point(9, 115);
            this.gbxCredentials.Name = "gbxCredentials";
            this.gbxCredentials.Size = new System.Drawing.Size(410, 245);
            this.gbxCredentials.TabIndex = 1;
            this.gbxCredentials.Text = "Credentials";
            this.gbxCredentials.Translate = "Credentials";
            this.gbxCredentials.UseTransparentBackground = true;
            // 
            // lblPassword
            // 
            this.lblPassword.Appearance.Options.UseTextOptions = true;
            this.lblPassword.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblPassword.Location = new System.Drawing.Point(10, 106);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(46, 13);
            this.lblPassword.TabIndex = 12;
            this.lblPassword.Text = "Password";
            this.lblPassword.Translate = "Password";
            // 
            // lblUserName
            // 
            this.lblUserName.Appearance.Options.UseTextOptions = true;
            this.lblUserName.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblUserName.Location = new System.Drawing.Point(10, 75);
            this.lblUserName.Name = "lblUserName";
            this.lblUserName.Size = new System.Drawing.Size(51, 13);
            this.lblUserName.TabIndex = 11;
            this.lblUserName.Text = "User name";
            this.lblUserName.Translate = "Login";
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(110, 103);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Properties.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(156, 20);
            this.txtPassword.TabIndex = 2;
            this.txtPassword.EditValueChanged += new System.EventHandler(this.txtPassword_EditValueChanged);
            // 
            // chkUseADCredetials
            // 
            this.chkUseADCredetials.Enabled = false;
            this.chkUseADCredetials.Location = new System.Drawing.Point(8, 32);
            this.chkUseADCredetials.Name = "chkUseADCredetials";
            this.chkUseADCredetials.Properties.Caption = "UseADCredetials";
            this.chkUseADCredetials.Size = new System.Drawing.Size(389, 19);
            this.chkUseADCredetials.TabIndex = 0;
            this.chkUseADCredetials.Translate = "UseADCredetials";
            this.chkUseADCredetials.CheckedChanged += new System.EventHandler(this.ChekBoxChanged);
            // 
            // btnTestLogin
            // 
            this.btnTestLogin.Location = new System.Drawing.Point(272, 100);
            this.btnTestLogin.Name = "btnTestLogin";
            this.btnTestLogin.Size = new System.Drawing.Size(125, 23);
            this.btnTestLogin.TabIndex = 3;
            this.btnTestLogin.Text = "TestLogin";
            this.btnTestLogin.ToolTipTranslate = null;
            this.btnTestLogin.Translate = "TestLogin";
            this.btnTestLogin.Click += new System.EventHandler(this.btnTestLogin_Click);
            // 
            // lblLogin
            // 
            this.lblLogin.Appearance.Options.UseTextOptions = true;
            this.lblLogin.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblLogin.Location = new System.Drawing.Point(8, 72);
            this.lblLogin.Name = "lblLogin";
            this.lblLogin.Size = new System.Drawing.Size(0, 13);
            this.lblLogin.TabIndex = 1;
            this.lblLogin.Translate = null;
            // 
            // txtLogin
            // 
            this.txtLogin.Location = new System.Drawing.Point(110, 72);
            this.txtLogin.Name = "txtLogin";
            this.txtLogin.Size = new System.Drawing.Size(157, 20);
            this.txtLogin.TabIndex = 1;
            // 
            // gbxWebService
            // 
            this.gbxWebService.Controls.Add(this.lblWSAddress);
            this.gbxWebService.Controls.Add(this.btnTestWS);
            this.gbxWebService.Controls.Add(this.lblAddress);
            this.gbxWebService.Controls.Add(this.txtWSAddress);
            this.gbxWebService.Location = new System.Drawing.Point(9, 10);
            this.gbxWebService.Name = "gbxWebService";
            this.gbxWebService.Size = new System.Drawing.Size(410, 100);
            this.gbxWebService.TabIndex = 0;
            this.gbxWebService.Text = "WebService";
            this.gbxWebService.Translate = "WebService";
            this.gbxWebService.UseTransparentBackground = true;
            // 
            // lblWSAddress
            // 
            this.lblWSAddress.Appearance.Options.UseTextOptions = true;
            this.lblWSAddress.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblWSAddress.Location = new System.Drawing.Point(10, 35);
            this.lblWSAddress.Name = "lblWSAddress";
            this.lblWSAddress.Size = new System.Drawing.Size(55, 13);
            this.lblWSAddress.TabIndex = 12;
            this.lblWSAddress.Text = "WSAddress";
            this.lblWSAddress.Translate = "WSAddress";
            // 
            // btnTestWS
            // 
            this.btnTestWS.Location = new System.Drawing.Point(272, 58);
            this.btnTestWS.Name = "btnTestWS";
            this.btnTestWS.Size = new System.Drawing.Size(125, 23);
            this.btnTestWS.TabIndex = 2;
            this.btnTestWS.Text = "TestWS";
            this.btnTestWS.ToolTipTranslate = null;
            this.btnTestWS.Translate = "TestWS";
            this.btnTestWS.Click += new System.EventHandler(this.btnTestWS_Click);
            // 
            // lblAddress
            // 
            this.lblAddress.Appearance.Options.UseTextOptions = true;
            this.lblAddress.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblAddress.Location = new System.Drawing.Point(8, 32);
            this.lblAddress.Name = "lblAddress";
            this.lblAddress.Size = new System.Drawing.Size(0, 13);
            this.lblAddress.TabIndex = 1;
            this.lblAddress.Translate = null;
            // 
            // txtWSAddress
            // 
            this.txtWSAddress.Location = new System.Drawing.Point(110, 32);
            this.txtWSAddress.Name = "txtWSAddress";
            this.txtWSAddress.Size = new System.Drawing.Size(284, 20);
            this.txtWSAddress.TabIndex = 0;
            // 
            // ConnectionPage
            // 
            this.Controls.Add(this.gbxCredentials);
            this.Controls.Add(this.gbxWebService);
            this.Name = "ConnectionPage";
            this.Size = new System.Drawing.Size(429, 370);
            this.UseTransparentBackground = true;
            ((System.ComponentModel.ISupportInitialize)(this.gbxCredentials)).EndInit();
            this.gbxCredentials.ResumeLayout(false);
            this.gbxCredentials.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtPassword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkUseADCredetials.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLogin.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbxWebService)).EndInit();
            this.gbxWebService.ResumeLayout(false);
            this.gbxWebService.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtWSAddress.Properties)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private jalsaRen.Core.GUI.Lang.LangGroupBox gbxCredentials;
        private jalsaRen.Core.GUI.Lang.LangCheckBox chkUseADCredetials;
        private jalsaRen.Core.GUI.Lang.LangButton btnTestLogin;
        private jalsaRen.Core.GUI.Lang.LangLabel lblLogin;
        private DevExpress.XtraEditors.TextEdit txtLogin;
        private jalsaRen.Core.GUI.Lang.LangGroupBox gbxWebService;
        private jalsaRen.Core.GUI.Lang.LangButton btnTestWS;
        private jalsaRen.Core.GUI.Lang.LangLabel lblAddress;
        private DevExpress.XtraEditors.TextEdit txtWSAddress;
        private DevExpress.XtraEditors.TextEdit txtPassword;
        private jalsaRen.Core.GUI.Lang.LangLabel lblPassword;
        private jalsaRen.Core.GUI.Lang.LangLabel lblUserName;
        private jalsaRen.Core.GUI.Lang.LangLabel lblWSAddress;
    }
}
