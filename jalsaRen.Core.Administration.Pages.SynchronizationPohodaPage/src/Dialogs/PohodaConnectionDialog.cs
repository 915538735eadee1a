/*
 * Shows a dialog where the user sets the location of a Pohoda database and the credentials for it,
 * stores them in the settings provider and accepts them only once a connection check passes. The
 * constructor infers Access or SQL Server from the database file name's extension and fills the
 * fields from saved settings. It also adds a credential entry to the authentication list, beside
 * the Windows entry at index 0. On OK the values are written first, then the check runs through
 * the data provider, and a failed check rolls back exactly those three settings.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using jalsaRen.Core.Administration.AdministrationPage;
using jalsaRen.Core.Administration.AdministrationPage.Dialogs;
using jalsaRen.Core.Administration.Pages.SynchronizationPohodaPage.Enums;
using jalsaRen.Core.Exceptions;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Resources;

namespace jalsaRen.Core.Administration.Pages.SynchronizationPohodaPage.Dialogs
{
    internal class PohodaConnectionDialog : DialogBase
    {
        #region Fields

        private readonly AdministrationInterfacePohodaSettingsProvider settingsProvider;
        private readonly AdministrationInterfacePohodaDataProvider dataProvider;
        private readonly IAdministrationInterface administrationInterface;
        private readonly DatabaseType databaseType;
        private readonly string databaseName;
        /// <summary>
        /// Index that Items.Add returned for the credential-based entry; since the designer puts
        /// one item in the list first, this is normally 1.
        /// </summary>
        private int userNameAuhtenticationComboBoxIndex;

        #endregion

        #region Constructors

        public PohodaConnectionDialog(AdministrationInterfacePohodaSettingsProvider settingsProvider, 
            AdministrationInterfacePohodaDataProvider dataProvider, IAdministrationInterface administrationInterface,
            string databaseName)
        {
            if (settingsProvider == null)
                throw new ArgumentNullException("settingsProvider");
            if (dataProvider == null)
                throw new ArgumentNullException("dataProvider");
            if (administrationInterface == null)
                throw new ArgumentNullException("administrationInterface");
            // An empty name raises ArgumentNullException too, not only null.
            if (string.IsNullOrEmpty(databaseName))
                throw new ArgumentNullException("databaseName");
            
            this.settingsProvider = settingsProvider;
            this.dataProvider = dataProvider;
            this.administrationInterface = administrationInterface;
            this.databaseName = databaseName;
            // Comparison ignores case, so "Data.MDB" gives Access while "Pohoda" or "x.accdb" give
            // SqlServer.
            databaseType = databaseName.ToLower().EndsWith(".mdb") ? DatabaseType.Access : DatabaseType.SqlServer;
            
            string databaseLocation = settingsProvider.PohodaDatabaseLocation;

            InitializeComponent();

            switch (databaseType)
            {
                case DatabaseType.SqlServer:
                    cmbDatabaseType.Text = this.GetResourceString("MicrosoftSqlServerDatabase");
                    // With no saved location the box holds prompt text, which the focus handler
                    // selects so typing replaces it.
                    txtServerNameOrPath.Text = string.IsNullOrEmpty(databaseLocation) ?
                        this.GetResourceString("EnterServerName") : databaseLocation;

                    userNameAuhtenticationComboBoxIndex = cmbAuthentication.Properties.Items.Add(this.GetResourceString("SqlServerAuthentication"));
                    break;

                case DatabaseType.Access:
                    cmbDatabaseType.Text = this.GetResourceString("MicrosoftAccesDatabase");
                    lblServerNameOrPath.Text = this.GetResourceString("DatabaseFilePath");
                    txtServerNameOrPath.Text = string.IsNullOrEmpty(databaseLocation) ? GetPohodaDataPath() : databaseLocation;

                    userNameAuhtenticationComboBoxIndex = cmbAuthentication.Properties.Items.Add(this.GetResourceString("AccessDatabaseAuthentication"));
                    break;
                default:
                    throw new InvalidOperationException("'" + Enum.GetName(typeof(DatabaseType), databaseType) + "' is unknown database type");
            }
            // Starting at index 0 raises SelectedIndexChanged, which disables the login and
            // password fields.
            cmbAuthentication.SelectedIndex = 0;
            this.txtLogin.Text = this.settingsProvider.PohodaDatabaseLoginName;
            this.txtPassword.Text = this.settingsProvider.PohodaDatabasePassword;

            // Any saved login or password, even just one of them, switches to the credential
            // entry, so the fields become enabled.
            if (!string.IsNullOrEmpty(this.txtPassword.Text) || !string.IsNullOrEmpty(this.txtLogin.Text))
                cmbAuthentication.SelectedIndex = userNameAuhtenticationComboBoxIndex;

            // Attached after the initial text is set, so every later focus selects whatever the
            // box holds.
            this.txtServerNameOrPath.GotFocus += this.txtServerNameOrPath_GotFocus;
            this.txtServerNameOrPath.Select();

            this.txtDatabaseName.Text = this.databaseName;
            this.txtDatabaseName.ReadOnly = true;
        }

        #endregion
        
        #region Methods

        /// <summary>
        /// Static so other callers can test a connection without opening the dialog; the result is
        /// captured from the lambda passed to the busy-panel call and stays false if that lambda
        /// never assigned it.
        /// </summary>
        public static bool CheckDatabaseConnection(AdministrationInterfacePohodaDataProvider dataProvider, 
            IAdministrationInterface administrationInterface)
        {
            bool connectionCorrect = false;
            administrationInterface.ShowBusyPanelTextOnAction(
                () =>
                {       
                    connectionCorrect = dataProvider.CheckDatabaseConnection();
                }, 
                null, 
                StaticCachedResourceStringManager.GetResourceString(typeof(PohodaConnectionDialog).Assembly, "CheckingDatabaseConnection"));
            return connectionCorrect;
        }

        private bool ValidateDatabase()
        {
            if (!CheckPohodaDatabaseConnection())
                return false;

            return true;
        }

        private bool CheckPohodaDatabaseConnection()
        {
            try
            {
                // Exceptions other than the ad hoc distributed queries one are not caught here and
                // reach btnOk_Click, skipping RevertSettings.
                if (PohodaConnectionDialog.CheckDatabaseConnection(this.dataProvider, this.administrationInterface))
                    return true;
            }
            catch (SqlAdHocDistributedQueriesDisabledException ex)
            {
                // The exception's own message is shown and focus is left where it is, unlike the
                // generic failure below.
                MessageBoxHelper.ShowWarning(ex.Message, null);
                return false;
            }

            MessageBoxHelper.ShowWarning(this.GetResourceString("WarnCouldNotConnectToPohodaDatabase"), null);
            this.txtServerNameOrPath.Select();
            return false;
        }

        private void SaveSettings()
        {
            // Set before the values so the settings page will ask to save them, even if they match
            // the old ones.
            this.settingsProvider.PromptToSaveChanges = true;
            settingsProvider.PohodaDatabaseLocation = this.txtServerNameOrPath.Text;

            // With Windows authentication selected, empty strings are stored, so earlier saved
            // credentials are cleared rather than kept.
            string login = cmbAuthentication.SelectedIndex == userNameAuhtenticationComboBoxIndex ? this.txtLogin.Text : String.Empty;
            settingsProvider.PohodaDatabaseLoginName = login;

            string password = cmbAuthentication.SelectedIndex == userNameAuhtenticationComboBoxIndex ? this.txtPassword.Text : String.Empty;
            settingsProvider.PohodaDatabasePassword = password;
        }

        private void RevertSettings()
        {
            // These names must match the provider's property names written in SaveSettings, or
            // those values would survive a failed check.
            this.settingsProvider.ClearChanges(new string[] {"PohodaDatabaseLocation", 
                "PohodaDatabaseLoginName", "PohodaDatabasePassword"});
            
            // The save prompt is turned off only when nothing else in the provider is still
            // unsaved, so other pending edits keep it on.
            if (!this.settingsProvider.HasUnsavedChnages)
                this.settingsProvider.PromptToSaveChanges = false;
        }

        /// <summary>
        /// Returns resource prompt text shown in the path box, not a path found on disk.
        /// </summary>
        private string GetPohodaDataPath()
        {
            return this.GetResourceString("PromptEnterDatabaseFilePath");
        }

        #endregion

        #region Event handlers

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Settings are written before the check, so a failed check has to undo them through
            // RevertSettings.
            this.SaveSettings();
            if (!ValidateDatabase())
            {
                this.RevertSettings();
                return;
            }

            // Reached only after a successful check; Cancel closes through the designer's
            // DialogResult and never touches settings.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void cmbAuthentication_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Chained assignment enables all four controls for any entry other than index 0, the
            // Windows entry.
            this.lblLogin.Enabled = 
                    this.lblPassword.Enabled = this.txtPassword.Enabled = this.txtLogin.Enabled =
                    cmbAuthentication.SelectedIndex != 0;
        }

        private void txtServerNameOrPath_GotFocus(object sender, EventArgs e)
        {
            // Selecting the whole text lets a prompt or an old value be overwritten in one go.
            this.txtServerNameOrPath.SelectionStart = 0;
            this.txtServerNameOrPath.SelectionLength = this.txtServerNameOrPath.Text.Length;
        }

        #endregion

        #region Windows Form Designer
        
        private IContainer components = null;
        private DevExpress.XtraEditors.ComboBoxEdit cmbDatabaseType;
        private jalsaRen.Core.GUI.Common.Lang.LangLabel lblDatabaseType;
        private jalsaRen.Core.GUI.Common.Lang.LangLabel lblDatabaseName;
        private DevExpress.XtraEditors.TextEdit txtDatabaseName;
        private jalsaRen.Core.GUI.Common.Lang.LangLabel lblAuthentication;
        private DevExpress.XtraEditors.ComboBoxEdit cmbAuthentication;
        private jalsaRen.Core.GUI.Common.Lang.LangLabel lblLogin;
        private jalsaRen.Core.GUI.Common.Lang.LangLabel lblPassword;
        private jalsaRen.Core.GUI.Common.Lang.LangButton btnOk;
        private jalsaRen.Core.GUI.Common.Lang.LangButton btnCancel;
        private DevExpress.XtraEditors.TextEdit txtLogin;
        private jalsaRen.Core.GUI.Common.Controls.PasswordBox txtPassword;
        private DevExpress.XtraEditors.TextEdit txtServerNameOrPath;
        private jalsaRen.Core.GUI.Common.Lang.LangLabel lblServerNameOrPath;

        /// <summary>
        ///   Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the controls; the single "Windows Authentication" item added here is the index 0
        /// that the constructor and the authentication handler rely on.
        /// </summary>
        private void InitializeComponent()
        {
            this.cmbDatabaseType = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lblDatabaseType = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            this.lblDatabaseName = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            this.txtDatabaseName = new DevExpress.XtraEditors.TextEdit();
            this.lblAuthentication = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            this.cmbAuthentication = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lblLogin = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            this.lblPassword = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            this.btnOk = new jalsaRen.Core.GUI.Common.Lang.LangButton();
            this.btnCancel = new jalsaRen.Core.GUI.Common.Lang.LangButton();
            this.txtLogin = new DevExpress.XtraEditors.TextEdit();
            this.txtPassword = new jalsaRen.Core.GUI.Common.Controls.PasswordBox();
            this.txtServerNameOrPath = new DevExpress.XtraEditors.TextEdit();
            this.lblServerNameOrPath = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            
            ((System.ComponentModel.ISupportInitialize)(this.cmbDatabaseType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDatabaseName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbAuthentication.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLogin.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPassword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtServerNameOrPath.Properties)).BeginInit();
            
            this.SuspendLayout();
            // 
            // cmbDatabaseType
            // 
            this.cmbDatabaseType.EditValue = "";
            this.cmbDatabaseType.Location = new System.Drawing.Point(149, 12);
            this.cmbDatabaseType.Name = "cmbDatabaseType";
            this.cmbDatabaseType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbDatabaseType.Properties.ReadOnly = true;
            this.cmbDatabaseType.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cmbDatabaseType.Size = new System.Drawing.Size(252, 20);
            this.cmbDatabaseType.TabIndex = 0;
            // 
            // lblDatabaseType
            // 
            this.lblDatabaseType.AutoEllipsis = true;
            this.lblDatabaseType.Location = new System.Drawing.Point(12, 15);
            this.lblDatabaseType.Name = "lblDatabaseType";
            this.lblDatabaseType.Size = new System.Drawing.Size(70, 13);
            this.lblDatabaseType.TabIndex = 8;
            this.lblDatabaseType.Text = "DatabaseType";
            this.lblDatabaseType.Translate = "DatabaseType";
            // 
            // lblDatabaseName
            // 
            this.lblDatabaseName.AutoEllipsis = true;
            this.lblDatabaseName.Location = new System.Drawing.Point(12, 67);
            this.lblDatabaseName.Name = "lblDatabaseName";
            this.lblDatabaseName.Size = new System.Drawing.Size(73, 13);
            this.lblDatabaseName.TabIndex = 10;
            this.lblDatabaseName.Text = "DatabaseName";
            this.lblDatabaseName.Translate = "DatabaseName";
            // 
            // txtDatabaseName
            // 
            this.txtDatabaseName.Location = new System.Drawing.Point(149, 64);
            this.txtDatabaseName.Name = "txtDatabaseName";
            this.txtDatabaseName.Size = new System.Drawing.Size(252, 20);
            this.txtDatabaseName.TabIndex = 2;
            // 
            // lblAuthentication
            // 
            this.lblAuthentication.AutoEllipsis = true;
            this.lblAuthentication.Location = new System.Drawing.Point(12, 93);
            this.lblAuthentication.Name = "lblAuthentication";
            this.lblAuthentication.Size = new System.Drawing.Size(70, 13);
            this.lblAuthentication.TabIndex = 11;
            this.lblAuthentication.Text = "Authentication";
            this.lblAuthentication.Translate = "Authentication";
            // 
            // cmbAuthentication
            // 
            this.cmbAuthentication.Location = new System.Drawing.Point(149, 90);
            this.cmbAuthentication.Name = "cmbAuthentication";
            this.cmbAuthentication.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbAuthentication.Properties.Items.AddRange(new object[] {
            "Windows Authentication"});
            this.cmbAuthentication.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cmbAuthentication.Size = new System.Drawing.Size(252, 20);
            this.cmbAuthentication.TabIndex = 3;
            this.cmbAuthentication.SelectedIndexChanged += new System.EventHandler(this.cmbAuthentication_SelectedIndexChanged);
            // 
            // lblLogin
            // 
            this.lblLogin.AutoEllipsis = true;
            this.lblLogin.Location = new System.Drawing.Point(27, 119);
            this.lblLogin.Name = "lblLogin";
            this.lblLogin.Size = new System.Drawing.Size(71, 13);
            this.lblLogin.TabIndex = 12;
            this.lblLogin.Text = "DatabaseLogin";
            this.lblLogin.Translate = "DatabaseLogin";
            // 
            // lblPassword
            // 
            this.lblPassword.AutoEllipsis = true;
            this.lblPassword.Location = new System.Drawing.Point(27, 145);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(86, 13);
            this.lblPassword.TabIndex = 13;
            this.lblPassword.Text = "DatabsePassword";
            this.lblPassword.Translate = "DatabsePassword";
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.btnOk.Location = new System.Drawing.Point(248, 179);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(73, 21);
            this.btnOk.TabIndex = 6;
            this.btnOk.Text = "Ok";
            this.btnOk.Translate = "Ok";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(328, 179);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(73, 21);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Translate = "Cancel";
            // 
            // txtLogin
            // 
            this.txtLogin.Location = new System.Drawing.Point(170, 116);
            this.txtLogin.Name = "txtLogin";
            this.txtLogin.Size = new System.Drawing.Size(231, 20);
            this.txtLogin.TabIndex = 4;
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(170, 142);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.ShowGenerateNewPasswordButton = false;
            this.txtPassword.Size = new System.Drawing.Size(231, 20);
            this.txtPassword.TabIndex = 5;
            // 
            // txtServerNameOrPath
            // 
            this.txtServerNameOrPath.Location = new System.Drawing.Point(149, 38);
            this.txtServerNameOrPath.Name = "txtServerNameOrPath";
            this.txtServerNameOrPath.Size = new System.Drawing.Size(252, 20);
            this.txtServerNameOrPath.TabIndex = 1;
            // 
            // lblServerNameOrPath
            // 
            this.lblServerNameOrPath.AutoEllipsis = true;
            this.lblServerNameOrPath.Location = new System.Drawing.Point(12, 41);
            this.lblServerNameOrPath.Name = "lblServerNameOrPath";
            this.lblServerNameOrPath.Size = new System.Drawing.Size(59, 13);
            this.lblServerNameOrPath.TabIndex = 9;
            this.lblServerNameOrPath.Text = "ServerName";
            this.lblServerNameOrPath.Translate = "ServerName";
            // 
            // PohodaConnectionDialog
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(411, 209);
            this.Controls.Add(this.txtServerNameOrPath);
            this.Controls.Add(this.lblServerNameOrPath);
            this.Controls.Add(this.txtPassword);
            this.Controls.Add(this.txtLogin);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.lblPassword);
            this.Controls.Add(this.lblLogin);
            this.Controls.Add(this.lblAuthentication);
            this.Controls.Add(this.cmbAuthentication);
            this.Controls.Add(this.txtDatabaseName);
            this.Controls.Add(this.lblDatabaseName);
            this.Controls.Add(this.lblDatabaseType);
            this.Controls.Add(this.cmbDatabaseType);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PohodaConnectionDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Database connection";
            this.Translate = "DatabaseConnectionDialogTitle";
            
            ((System.ComponentModel.ISupportInitialize)(this.cmbDatabaseType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDatabaseName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbAuthentication.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLogin.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPassword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtServerNameOrPath.Properties)).EndInit();
            
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
