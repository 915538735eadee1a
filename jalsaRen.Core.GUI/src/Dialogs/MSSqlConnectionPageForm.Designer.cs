namespace jalsaRen.Core.GUI.Dialogs
{
    partial class MSSqlConnectionPageForm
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MSSqlConnectionPageForm));
            this.btnOk = new jalsaRen.Core.GUI.Common.Lang.LangButton();
            this.btnCancel = new jalsaRen.Core.GUI.Common.Lang.LangButton();
            this.pnlBanner = new DevExpress.XtraEditors.PanelControl();
            this.lblDescription = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            this.lblTitle = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            this.pbBannerImage = new System.Windows.Forms.PictureBox();
            this.gbServer = new jalsaRen.Core.GUI.Common.Lang.LangGroupBox();
            this.lueServers = new DevExpress.XtraEditors.LookUpEdit();
            this.lblSelectServer = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            this.btnRefreshServers = new jalsaRen.Core.GUI.Common.Lang.LangButton();
            this.gbCredentials = new jalsaRen.Core.GUI.Common.Lang.LangGroupBox();
            this.lblUserName = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            this.lblPassword = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            this.tbUserPassword = new DevExpress.XtraEditors.TextEdit();
            this.tbUserName = new DevExpress.XtraEditors.TextEdit();
            this.gbDatabase = new jalsaRen.Core.GUI.Common.Lang.LangGroupBox();
            this.lueDatabases = new DevExpress.XtraEditors.LookUpEdit();
            this.lblChooseDatabase = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            this.btnVerifyConnection = new jalsaRen.Core.GUI.Common.Lang.LangButton();
            this.imageCollection1 = new DevExpress.Utils.ImageCollection(this.components);
            this.panBlackLine = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.pnlBanner)).BeginInit();
            this.pnlBanner.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbBannerImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbServer)).BeginInit();
            this.gbServer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lueServers.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbCredentials)).BeginInit();
            this.gbCredentials.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbUserPassword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbUserName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbDatabase)).BeginInit();
            this.gbDatabase.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lueDatabases.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(452, 424);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(92, 23);
            this.btnOk.TabIndex = 6;
            this.btnOk.Text = "Ok";
            this.btnOk.ToolTipTranslate = null;
            this.btnOk.Translate = "BUTTON_OK";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(552, 424);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(92, 23);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.ToolTipTranslate = null;
            this.btnCancel.Translate = "BUTTON_CANCEL";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // pnlBanner
            // 
            this.pnlBanner.Appearance.BackColor = System.Drawing.Color.White;
            this.pnlBanner.Appearance.Options.UseBackColor = true;
            this.pnlBanner.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlBanner.Controls.Add(this.lblDescription);
            this.pnlBanner.Controls.Add(this.lblTitle);
            this.pnlBanner.Controls.Add(this.pbBannerImage);
            this.pnlBanner.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlBanner.Location = new System.Drawing.Point(0, 0);
            this.pnlBanner.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.pnlBanner.LookAndFeel.UseDefaultLookAndFeel = false;
            this.pnlBanner.Name = "pnlBanner";
            this.pnlBanner.Size = new System.Drawing.Size(658, 80);
            this.pnlBanner.TabIndex = 20;
            this.pnlBanner.Text = "panelControl1";
            // 
            // lblDescription
            // 
            this.lblDescription.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.lblDescription.Appearance.Options.UseFont = true;
            this.lblDescription.Location = new System.Drawing.Point(110, 42);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(494, 16);
            this.lblDescription.TabIndex = 21;
            this.lblDescription.Text = "Connection to SQL server failed. Choose SQL server and database you want to use.";
            this.lblDescription.Translate = "TITLE_DESCRIPTION_MSSQLCONNECTIONPAGE";
            // 
            // lblTitle
            // 
            this.lblTitle.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold);
            this.lblTitle.Appearance.Options.UseFont = true;
            this.lblTitle.Location = new System.Drawing.Point(86, 18);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(304, 18);
            this.lblTitle.TabIndex = 22;
            this.lblTitle.Text = "Attempting to connect to jalsaRen database";
            this.lblTitle.Translate = "TITLE_MSSQLCONNECTIONPAGE";
            // 
            // pbBannerImage
            // 
            this.pbBannerImage.Image = ((System.Drawing.Image)(resources.GetObject("pbBannerImage.Image")));
            this.pbBannerImage.Location = new System.Drawing.Point(16, 16);
            this.pbBannerImage.Name = "pbBannerImage";
            this.pbBannerImage.Size = new System.Drawing.Size(48, 48);
            this.pbBannerImage.TabIndex = 23;
            this.pbBannerImage.TabStop = false;
            // 
            // gbServer
            // 
            this.gbServer.Controls.Add(this.lueServers);
            this.gbServer.Controls.Add(this.lblSelectServer);
            this.gbServer.Controls.Add(this.btnRefreshServers);
            this.gbServer.Location = new System.Drawing.Point(12, 92);
            this.gbServer.Name = "gbServer";
            this.gbServer.Size = new System.Drawing.Size(628, 105);
            this.gbServer.TabIndex = 25;
            this.gbServer.Text = "Database server";
            this.gbServer.Translate = "DATABASE_SERVER";
            this.gbServer.UseTransparentBackground = true;
            // 
            // lueServers
            // 
            this.lueServers.Location = new System.Drawing.Point(151, 36);
            this.lueServers.Name = "lueServers";
            this.lueServers.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lueServers.Properties.NullText = "";
            this.lueServers.Properties.ShowFooter = false;
            this.lueServers.Properties.ShowHeader = false;
            this.lueServers.Size = new System.Drawing.Size(242, 20);
            this.lueServers.TabIndex = 0;
            this.lueServers.ListChanged += new System.ComponentModel.ListChangedEventHandler(this.lueServers_ListChanged);
            this.lueServers.EditValueChanged += new System.EventHandler(this.lueServers_EditValueChanged);
            // 
            // lblSelectServer
            // 
            this.lblSelectServer.Location = new System.Drawing.Point(19, 39);
            this.lblSelectServer.Name = "lblSelectServer";
            this.lblSelectServer.Size = new System.Drawing.Size(85, 13);
            this.lblSelectServer.TabIndex = 24;
            this.lblSelectServer.Text = "Select SQL server";
            this.lblSelectServer.Translate = "DATABASE_SERVER_SELECT";
            // 
            // btnRefreshServers
            // 
            this.btnRefreshServers.Location = new System.Drawing.Point(432, 36);
            this.btnRefreshServers.Name = "btnRefreshServers";
            this.btnRefreshServers.Size = new System.Drawing.Size(144, 23);
            this.btnRefreshServers.TabIndex = 1;
            this.btnRefreshServers.Text = "Refresh";
            this.btnRefreshServers.ToolTipTranslate = null;
            this.btnRefreshServers.Translate = "BUTTON_REFRESH";
            this.btnRefreshServers.Click += new System.EventHandler(this.btnRefreshServers_Click);
            // 
            // gbCredentials
            // 
            this.gbCredentials.Controls.Add(this.lblUserName);
            this.gbCredentials.Controls.Add(this.lblPassword);
            this.gbCredentials.Controls.Add(this.tbUserPassword);
            this.gbCredentials.Controls.Add(this.tbUserName);
            this.gbCredentials.Location = new System.Drawing.Point(12, 206);
            this.gbCredentials.Name = "gbCredentials";
            this.gbCredentials.Size = new System.Drawing.Size(628, 105);
            this.gbCredentials.TabIndex = 26;
            this.gbCredentials.Text = "Logon credentials";
            this.gbCredentials.Translate = "LOGON_CREDENTIALS";
            this.gbCredentials.UseTransparentBackground = true;
            // 
            // lblUserName
            // 
            this.lblUserName.Location = new System.Drawing.Point(19, 39);
            this.lblUserName.Name = "lblUserName";
            this.lblUserName.Size = new System.Drawing.Size(51, 13);
            this.lblUserName.TabIndex = 28;
            this.lblUserName.Text = "User name";
            this.lblUserName.Translate = "USER_NAME";
            // 
            // lblPassword
            // 
            this.lblPassword.Location = new System.Drawing.Point(19, 71);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(46, 13);
            this.lblPassword.TabIndex = 27;
            this.lblPassword.Text = "Password";
            this.lblPassword.Translate = "USER_PASSWORD";
            // 
            // tbUserPassword
            // 
            this.tbUserPassword.Location = new System.Drawing.Point(151, 68);
            this.tbUserPassword.Name = "tbUserPassword";
            this.tbUserPassword.Properties.PasswordChar = '*';
            this.tbUserPassword.Size = new System.Drawing.Size(242, 20);
            this.tbUserPassword.TabIndex = 3;
            // 
            // tbUserName
            // 
            this.tbUserName.Location = new System.Drawing.Point(151, 36);
            this.tbUserName.Name = "tbUserName";
            this.tbUserName.Size = new System.Drawing.Size(242, 20);
            this.tbUserName.TabIndex = 2;
            // 
            // gbDatabase
            // 
            this.gbDatabase.Controls.Add(this.lueDatabases);
            this.gbDatabase.Controls.Add(this.lblChooseDatabase);
            this.gbDatabase.Controls.Add(this.btnVerifyConnection);
            this.gbDatabase.Location = new System.Drawing.Point(12, 320);
            this.gbDatabase.Name = "gbDatabase";
            this.gbDatabase.Size = new System.Drawing.Size(628, 105);
            this.gbDatabase.TabIndex = 28;
            this.gbDatabase.Text = "Database";
            this.gbDatabase.Translate = "DATABASE";
            this.gbDatabase.UseTransparentBackground = true;
            // 
            // lueDatabases
            // 
            this.lueDatabases.Location = new System.Drawing.Point(151, 36);
            this.lueDatabases.Name = "lueDatabases";
            this.lueDatabases.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lueDatabases.Properties.NullText = "";
            this.lueDatabases.Properties.ShowFooter = false;
            this.lueDatabases.Properties.ShowHeader = false;
            this.lueDatabases.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            this.lueDatabases.Size = new System.Drawing.Size(242, 20);
            this.lueDatabases.TabIndex = 4;
            this.lueDatabases.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.lueDatabases_ButtonClick);
            this.lueDatabases.ProcessNewValue += new DevExpress.XtraEditors.Controls.ProcessNewValueEventHandler(this.lueDatabases_ProcessNewValue);
            // 
            // lblChooseDatabase
            // 
            this.lblChooseDatabase.Location = new System.Drawing.Point(19, 39);
            this.lblChooseDatabase.Name = "lblChooseDatabase";
            this.lblChooseDatabase.Size = new System.Drawing.Size(77, 13);
            this.lblChooseDatabase.TabIndex = 29;
            this.lblChooseDatabase.Text = "Select database";
            this.lblChooseDatabase.Translate = "DATABASE_SELECT";
            // 
            // btnVerifyConnection
            // 
            this.btnVerifyConnection.Location = new System.Drawing.Point(432, 36);
            this.btnVerifyConnection.Name = "btnVerifyConnection";
            this.btnVerifyConnection.Size = new System.Drawing.Size(144, 23);
            this.btnVerifyConnection.TabIndex = 5;
            this.btnVerifyConnection.Text = "Verify availabality";
            this.btnVerifyConnection.ToolTipTranslate = null;
            this.btnVerifyConnection.Translate = "BUTTON_VERIFY_AVAILABALITY";
            this.btnVerifyConnection.Click += new System.EventHandler(this.btnVerifyConnection_Click);
            // 
            // imageCollection1
            // 
            this.imageCollection1.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection1.ImageStream")));
            // 
            // panBlackLine
            // 
            this.panBlackLine.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panBlackLine.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panBlackLine.Location = new System.Drawing.Point(0, 80);
            this.panBlackLine.Name = "panBlackLine";
            this.panBlackLine.Size = new System.Drawing.Size(664, 1);
            this.panBlackLine.TabIndex = 29;
            // 
            // MSSqlConnectionPageForm
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(658, 460);
            this.Controls.Add(this.panBlackLine);
            this.Controls.Add(this.pnlBanner);
            this.Controls.Add(this.gbDatabase);
            this.Controls.Add(this.gbCredentials);
            this.Controls.Add(this.gbServer);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "MSSqlConnectionPageForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "MSSqlConnectionPageForm";
            this.Load += new System.EventHandler(this.MSSqlConnectionPageForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pnlBanner)).EndInit();
            this.pnlBanner.ResumeLayout(false);
            this.pnlBanner.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbBannerImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbServer)).EndInit();
            this.gbServer.ResumeLayout(false);
            this.gbServer.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lueServers.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbCredentials)).EndInit();
            this.gbCredentials.ResumeLayout(false);
            this.gbCredentials.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbUserPassword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbUserName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbDatabase)).EndInit();
            this.gbDatabase.ResumeLayout(false);
            this.gbDatabase.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lueDatabases.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private jalsaRen.Core.GUI.Common.Lang.LangButton btnOk;
        private jalsaRen.Core.GUI.Common.Lang.LangButton btnCancel;
        private DevExpress.XtraEditors.PanelControl pnlBanner;
        private System.Windows.Forms.PictureBox pbBannerImage;
        private jalsaRen.Core.GUI.Common.Lang.LangGroupBox gbServer;
        private jalsaRen.Core.GUI.Common.Lang.LangGroupBox gbCredentials;
        private jalsaRen.Core.GUI.Common.Lang.LangGroupBox gbDatabase;
        private jalsaRen.Core.GUI.Common.Lang.LangButton btnRefreshServers;
        private DevExpress.XtraEditors.TextEdit tbUserName;
        private jalsaRen.Core.GUI.Common.Lang.LangButton btnVerifyConnection;
        private jalsaRen.Core.GUI.Common.Lang.LangLabel lblDescription;
        private jalsaRen.Core.GUI.Common.Lang.LangLabel lblTitle;
        private jalsaRen.Core.GUI.Common.Lang.LangLabel lblSelectServer;
        private jalsaRen.Core.GUI.Common.Lang.LangLabel lblChooseDatabase;
        private DevExpress.XtraEditors.TextEdit tbUserPassword;
        private jalsaRen.Core.GUI.Common.Lang.LangLabel lblPassword;
        private DevExpress.Utils.ImageCollection imageCollection1;
        private System.Windows.Forms.Panel panBlackLine;
        private jalsaRen.Core.GUI.Common.Lang.LangLabel lblUserName;
        private DevExpress.XtraEditors.LookUpEdit lueServers;
        private DevExpress.XtraEditors.LookUpEdit lueDatabases;
    }
}
