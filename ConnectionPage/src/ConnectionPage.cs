/*
 * Settings page for the web service address, user name and password, which it loads from the
 * application registry and writes back on Save once the service and login have been checked. The
 * _isPasswordHashed flag ties the methods together: Initialize sets it true because the loaded
 * password is already a hash, and editing the password box clears it. Save and the login test then
 * send either the box text unchanged or its GetMD5 hash. When Save succeeds and the user name or
 * server has changed, ChangeDatabase points the database connection string at a per-user database
 * name.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;

using jalsaRen.Core;
using jalsaRen.Core.WSDataInterface;
using jalsaRen.Core.Data;

namespace ConnectionPage
{
	/// <summary>
	/// Settings page for the web service connection.
	/// </summary>
	public partial class ConnectionPage : UserSettingsPage.UserSettingsPage
	{
		UserSettingsPage.UserSettingUtility utility = new UserSettingsPage.UserSettingUtility();

		#region Constructors
		/// <summary>
		/// Create a new ConnectionPage
		/// </summary>
		public ConnectionPage()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		#endregion

		public override void Initialize()
		{
			// Enabled() returns this value, so the page is not offered when
			// ApplicationSettings.IsSingleVersion is true.
			_enabled = !ApplicationSettings.IsSingleVersion;
			_pageName = Translate("PageName");
			_pageIndex = 4;

            // The AD option is forced off and locked on every Initialize, so the login and
            // password boxes are what Save and the login test use.
            chkUseADCredetials.Checked = false;
            chkUseADCredetials.Enabled = false;
			txtWSAddress.Text = utility.LoadFromApplicationRegistry("Server", "").ToString();
			txtLogin.Text = utility.LoadFromApplicationRegistry("Username", "").ToString();
            txtPassword.Text = utility.LoadFromApplicationRegistry("Password", "").ToString();
            // Set after filling the password box, because that assignment can raise
            // EditValueChanged, which clears this flag; in the other order the stored hash would
            // be hashed a second time.
            _isPasswordHashed = true;
			
		}
		/// <summary>
		/// Gets the translated text
		/// </summary>
		/// <param name="translateText"></param>
		/// <returns></returns>
		private string Translate(string translateText)
		{
			return jalsaRen.Core.LangResource.GetResourceString(Assembly.GetExecutingAssembly(), translateText);
		}

		#region public methods

		/// <summary>
		/// displayed page name in the tree
		/// </summary>
		/// <returns></returns>
		public override string GetPageName()
		{
			return _pageName;
		}

		/// <summary>
		/// source page index
		/// </summary>
		/// <returns></returns>
		public override int PageIndex()
		{
			return _pageIndex;
		}

		/// <summary>
		/// Display page in tree view?
		/// </summary>
		/// <returns></returns>
		public override bool Enabled()
		{
			return _enabled;
		}

        public override bool NeedRestart
        {
            get
            {
                return needRestart;
            }
        }

        public override bool ErrorDuringSave
        {
            get
            {
                return errorDuringSave;
            }
        }

		/// <summary>
		/// Save settings from fields to the registry
		/// </summary>
		public override void Save()
		{
			base.Save();
            errorDuringSave = false;
			string username = utility.LoadFromApplicationRegistry("Username", "").ToString();
            // If the password box was not edited, it still holds the stored hash and is sent as
            // is. After an edit, for example typing "secret", GetMD5("secret") is sent and later
            // stored instead.
            string passwordHash = _isPasswordHashed ?
                txtPassword.Text : ApplicationSettings.GetMD5(txtPassword.Text);
			string server = utility.LoadFromApplicationRegistry("Server", "").ToString();

			// Both comparisons are against the registry values, not against what Initialize
			// loaded, and are case-sensitive.
			bool nameChanged = username.Equals(txtLogin.Text) == false;
			bool serverChanged = server.Equals(txtWSAddress.Text) == false;
			// Checks run only when the name or server differs from the registry or the password
			// was edited. With nothing changed, Save writes nothing and errorDuringSave stays
			// false.
			if (nameChanged || serverChanged || !_isPasswordHashed)
			{
				if (chkUseADCredetials.Checked)
				{
                    MessageBox.Show(Translate("NotImpplemented"));
				}
				else if (CheckWS(txtWSAddress.Text) == jalsaRenWS.enReturnCode.rcSuccess)
				{
					if (CheckWSLogin(txtWSAddress.Text, txtLogin.Text, passwordHash))
					{
						utility.SaveToApplicationRegistry("Server", txtWSAddress.Text);
						// This value goes through SaveToRegistry, not SaveToApplicationRegistry
						// like the other three, and is stored as 1 or 0.
						utility.SaveToRegistry("UseADCredetials", (chkUseADCredetials.Checked) ? (int)1 : (int)0);
						utility.SaveToApplicationRegistry("Username", txtLogin.Text);
                        utility.SaveToApplicationRegistry("Password", passwordHash);
                        // Set only after all four values have been written following a successful
                        // service and login check.
                        needRestart = true;
					}
					else
					{
						MessageBox.Show(Translate("LoginFailed"), Translate("jalsaRenSettings"),
							MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        errorDuringSave = true;
					}
				}
				else
				{
					MessageBox.Show(Translate("WSNotAvailable"), Translate("jalsaRenSettings"),
						MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    errorDuringSave = true;
				}
			}
            // A password-only change never switches databases; a changed name or server does so
            // only if no error was flagged above.
            if (nameChanged || serverChanged)
            {
                if (!errorDuringSave)
                {
                    ChangeDatabase();
                }
            }
		}

		#endregion

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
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

        private void ChekBoxChanged(object sender, EventArgs e)
        {
            SetVisibility();
        }

        private void SetVisibility()
        {
            txtLogin.Enabled = !chkUseADCredetials.Checked;
            txtPassword.Enabled = !chkUseADCredetials.Checked;
        }

        #region private methods
        private void btnTestWS_Click(object sender, EventArgs e)
		{
			// Only tests whether the service answers; nothing is saved and the login is not tried.
			if (CheckWS(txtWSAddress.Text) == jalsaRenWS.enReturnCode.rcSuccess)
			{
				MessageBox.Show(Translate("WSAvailable"), Translate("jalsaRenSettings"),
					MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			else
			{
				MessageBox.Show(Translate("WSNotAvailable"), Translate("jalsaRenSettings"),
					MessageBoxButtons.OK, MessageBoxIcon.Stop);
			}
		}

		private void btnTestLogin_Click(object sender, EventArgs e)
		{
            if (chkUseADCredetials.Checked)
            {
                MessageBox.Show(Translate("NotImpplemented"));
                return;
            }
			if (CheckWS(txtWSAddress.Text) == jalsaRenWS.enReturnCode.rcSuccess)
			{
                // Uses the same hash-or-plain rule as Save, and testing does not change
                // _isPasswordHashed.
                if (CheckWSLogin(txtWSAddress.Text, txtLogin.Text,
                    _isPasswordHashed ? txtPassword.Text : ApplicationSettings.GetMD5(txtPassword.Text)))
				{
					MessageBox.Show(Translate("WSConnected"), Translate("jalsaRenSettings"),
						MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				else
				{
					MessageBox.Show(Translate("LoginFailed"), Translate("jalsaRenSettings"),
						MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
			else
			{
				MessageBox.Show(Translate("WSNotAvailable"), Translate("jalsaRenSettings"),
					MessageBoxButtons.OK, MessageBoxIcon.Stop);
			}
		}

		/// <summary>
		/// Callers treat only rcSuccess as available; any other return code is reported as
		/// WSNotAvailable.
		/// </summary>
		private jalsaRenWS.enReturnCode CheckWS(string path)
		{
            return jalsaRenItemStore.CheckWebService(path);
		}

		private bool CheckWSLogin(string path, string userName, string passwordHash)
		{
            return jalsaRenItemStore.CheckWebServiceLogin(path, userName, passwordHash);
		}

        private void ChangeDatabase()
        {
            // Keeps the server, user and password of the current connection string and replaces
            // only the database name: a login of "demo" gives "jalsaRen_demo".
            ConnectionStringParser parsed = new ConnectionStringParser(
                ApplicationSettings.GetUserSetting("DatabaseConnectionString", true).ToString());
            string connectionString = DataStorage.GetDatabaseConnectionString(parsed.ServerName,
                string.Format("jalsaRen_{0}", txtLogin.Text), parsed.UserName, parsed.Password);
            ApplicationSettings.SaveUserSetting("DatabaseConnectionString", connectionString, true);
            // Resets the structure, change-id and sync markers and sets RecreateDatabase, so these
            // stored settings no longer describe the previous database.
            ApplicationSettings.SaveUserSetting("DatabaseStructureCreated", 0);
            ApplicationSettings.SaveUserSetting("LastChangeId", 0);
            ApplicationSettings.SaveUserSetting("Synchronized", 0);
            ApplicationSettings.SaveUserSetting("RecreateDatabase", 1);
        }

        private void txtPassword_EditValueChanged(object sender, EventArgs e)
        {
            // Any edit, even typing the old hash back in, marks the box as plain text, so the next
            // Save or login test hashes it.
            _isPasswordHashed = false;
        }
		#endregion
	}
}
