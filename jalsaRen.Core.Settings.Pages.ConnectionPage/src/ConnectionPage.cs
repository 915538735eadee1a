/*
 * Settings page for changing the web service address and the signed-in user, staging both changes
 * as registry values. Initialize creates the users manager and loads the current server and user
 * name into the controls. ValidatePage and the switch-user button sign in through
 * CheckWebServiceLogin; on success it stores the service info and may replace the user name.
 * ValidatePage then initializes the database and keeps the connection string, so SaveChanges must
 * follow a successful ValidatePage. When neither the address nor the user name differs from the
 * application settings, validation passes at once and nothing is saved.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraLayout;
using jalsaRen.Core.Data;
using jalsaRen.Core.jalsaRenWS;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.Setup;
using jalsaRen.Core.Settings.UserSettingsPage;
using jalsaRen.Core.WebService;
using jalsaRen.Core.WSDataInterface;
using jalsaRen.Core.Enums;
using jalsaRen.Core.GUI.Common.Controls;
using jalsaRen.Core.GUI.Common.Dialogs;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.Interfaces;
using Security = jalsaRen.Core.Security;

namespace jalsaRen.Core.Settings.Pages.ConnectionPage
{
    public partial class ConnectionPage : BasePage, IUserSettingsPage
    {
        /// <summary>
        /// File name handed to RegistryCreatorExporter; its file is cleared at the start of each
        /// save.
        /// </summary>
        private const string REG_FILE_NAME = "OutlookRestarter.reg";
        /// <summary>
        /// Set only by a successful CheckWebServiceLogin; SaveChangesToRegistry reads its domain
        /// name, unique id, company name and login type.
        /// </summary>
        private ServiceInfo serviceInfo;
        /// <summary>
        /// Filled by the database check in ValidatePage and written encrypted by
        /// SaveChangesToRegistry.
        /// </summary>
        private string connectionString;
        /// <summary>
        /// Created in Initialize; GetUserFileAs uses it whenever the database is ready, so
        /// Initialize must run before UserName is set.
        /// </summary>
        private UsersManager usersManager;

        public ConnectionPage()
        {
            InitializeComponent();
        }

        #region Properties

        public int PageOrder => 6;
        string IUserSettingsPage.PageName => base.PageName;

        /// <summary>
        /// True when the address box differs from ApplicationSettings.Server or the page's user
        /// differs from ApplicationSettings.UserName. This is the same test that gates validation
        /// and saving.
        /// </summary>
        public bool RestartRequired => IsWebServiceChanged() || IsUsernameChanged();

        /// <summary>
        /// The raw user name lives in the label's Tag, and the label text shows the localized
        /// LoggedInAsUser format with the display name. Reading the property therefore never has to
        /// parse the text.
        /// </summary>
        private string UserName
        {
            get => (string) lblLogin.Tag;
            set
            {
                lblLogin.Text = string.Format(this.GetResourceString("LoggedInAsUser"), GetUserFileAs(value));
                lblLogin.Tag = value;
            }
        }
        #endregion
        #region Methods
        /// <summary>
        /// Returns the user's FileAs from the users manager. It falls back to the plain name when
        /// the database is not ready or no user with that name is found.
        /// </summary>
        private string GetUserFileAs(string userName)
        {
            if (!ApplicationSettings.IsDatabaseReady)
            {
                return userName;
            }

            return !usersManager.TryGetUser(userName, out var user) ? userName : user.FileAs;
        }

        public override bool IsEnabled()
        {
            return true;
        }

        /// <summary>
        /// Creates the users manager that the UserName setter relies on. It then turns on auto
        /// scroll only for sizable windows and fills the controls.
        /// </summary>
        public void Initialize(IUserLicenseLocalItemStore itemStore, bool isSizableWindow)
        {
            usersManager = new UsersManager(itemStore);
            ConnectionPageConvertedLayout.AutoScroll = isSizableWindow;
            LoadControlValues();
        }

        /// <summary>
        /// Must run after usersManager is set, because assigning UserName calls GetUserFileAs.
        /// </summary>
        private void LoadControlValues()
        {
            txtWSAddress.Text = ApplicationSettings.Server;
            UserName = ApplicationSettings.UserName;
        }

        public void SaveChanges()
        {
            SaveChangesToRegistry();
        }

        /// <summary>
        /// Returns early when nothing changed. Otherwise every value goes under one client key: the
        /// new server and user, the service info from the last successful login and an encrypted
        /// connection string. It also clears the user GUID and access token and resets the change
        /// id, synchronization, structure and offer-button values to zero.
        /// </summary>
        private void SaveChangesToRegistry()
        {
            if (!IsWebServiceChanged() && !IsUsernameChanged())
            {
                return;
            }

            var registryCreatorExporter = new RegistryCreatorExporter(REG_FILE_NAME);
            registryCreatorExporter.ClearRegFile();

            registryCreatorExporter.AddKeyToExport("Server",
                txtWSAddress.Text, "[HKEY_CURRENT_USER\\Software\\Memos\\jalsaRen Outlook Client]");
            registryCreatorExporter.AddKeyToExport("ServerDomainName",
                serviceInfo.DomainName, "[HKEY_CURRENT_USER\\Software\\Memos\\jalsaRen Outlook Client]");
            registryCreatorExporter.AddKeyToExport("DatabaseUniqueId",
                serviceInfo.UniqueId, "[HKEY_CURRENT_USER\\Software\\Memos\\jalsaRen Outlook Client]");
            registryCreatorExporter.AddKeyToExport("CompanyName",
                serviceInfo.CompanyName, "[HKEY_CURRENT_USER\\Software\\Memos\\jalsaRen Outlook Client]");
            registryCreatorExporter.AddKeyToExport("DomainLoginUsed",
                serviceInfo.LoginType == LoginType.AD ? 1 : 0, "[HKEY_CURRENT_USER\\Software\\Memos\\jalsaRen Outlook Client]");
            registryCreatorExporter.AddKeyToExport("Username",
                UserName, "[HKEY_CURRENT_USER\\Software\\Memos\\jalsaRen Outlook Client]");
            registryCreatorExporter.AddKeyToExport("UserGuid",
                string.Empty, "[HKEY_CURRENT_USER\\Software\\Memos\\jalsaRen Outlook Client]");
            registryCreatorExporter.AddKeyToExport("AccessToken",
                string.Empty, "[HKEY_CURRENT_USER\\Software\\Memos\\jalsaRen Outlook Client]");

            registryCreatorExporter.AddKeyToExport("DatabaseConnectionString",
                Security.Encrypt(connectionString),
                "[HKEY_CURRENT_USER\\Software\\Memos\\jalsaRen Outlook Client]");
            registryCreatorExporter.AddKeyToExport("DatabaseStructureCreated",
                0, "[HKEY_CURRENT_USER\\Software\\Memos\\jalsaRen Outlook Client]");
            registryCreatorExporter.AddKeyToExport("LastChangeID",
                "0", "[HKEY_CURRENT_USER\\Software\\Memos\\jalsaRen Outlook Client]");
            registryCreatorExporter.AddKeyToExport("Synchronized",
                0, "[HKEY_CURRENT_USER\\Software\\Memos\\jalsaRen Outlook Client]");

            registryCreatorExporter.AddKeyToExport("ShowCommercialOfferButton",
                0, "[HKEY_CURRENT_USER\\Software\\Memos\\jalsaRen Outlook Client]");

            // RecreateDatabase is added only when the service returned no unique id.
            if (string.IsNullOrEmpty(serviceInfo.UniqueId))
            {
                registryCreatorExporter.AddKeyToExport("RecreateDatabase",
                    0, "[HKEY_CURRENT_USER\\Software\\Memos\\jalsaRen Outlook Client]");
            }
        }

        /// <summary>
        /// Checks run in order: the service is reachable, then sign-in, then database
        /// initialization. Each failure shows a warning and returns false, while a cancelled
        /// sign-in returns false with no message.
        /// </summary>
        public bool ValidatePage()
        {
            bool databaseInitialized;

            if (!IsWebServiceChanged() && !IsUsernameChanged())
            {
                return true;
            }

            if (!jalsaRenWSConnection.CheckWebService(txtWSAddress.Text))
            {
                ShowWebServiceLoginResult(WebServiceLoginResult.ServiceNotAvailable);
                return false;
            }

            var loginToAzureRmResult = CheckWebServiceLogin(null);
            if (!loginToAzureRmResult.HasValue)
            {
                return false;
            }
            if (loginToAzureRmResult.HasValue)
            {
                switch (loginToAzureRmResult.Value)
                {
                    case WebServiceLoginResult.Success:
                        // Builds a connection string from the user name and the service's unique
                        // id. When the database check and initialization succeed, the resulting
                        // string is kept for SaveChanges.
                        databaseInitialized = DataStorage.CheckAndInitializeDatabase(
                            DataStorage.BuildNewConnectionString(UserName, serviceInfo.UniqueId), UserName,
                            serviceInfo.UniqueId, false, out connectionString, out _);

                        if (databaseInitialized)
                        {
                            return true;
                        }

                        MessageBoxHelper.Show(GetStringFromPageAssemblyResources("DatabaseNotAvailable"),
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return false;
                    // The user must set a new password first. After the dialog is confirmed, the
                    // whole validation runs again and signs in once more; cancelling the dialog
                    // ends validation with false.
                    case WebServiceLoginResult.ChangePasswordForced:
                        MessageBoxHelper.Warn(this, GetSharedResourceString("PasswordChangeRequired"));

                        using (var passwordDialog = new PasswordDialog(
                            txtWSAddress.Text,
                            UserName,
                            null)
                        {
                            ShowInTaskbar = true,
                            ShowRememberPassword = false
                        })
                        {
                            if (passwordDialog.ShowDialog() != DialogResult.OK)
                            {
                                return false;
                            }
                        }

                        return ValidatePage();
                    default:
                        break;
                }
            }

            // Any result other than the two handled above ends here with its localized message.
            ShowWebServiceLoginResult(loginToAzureRmResult.Value);
            return false;
        }

        /// <summary>
        /// Maps the login result to a localized message through CredentialsHelper and shows it as a
        /// warning.
        /// </summary>
        private void ShowWebServiceLoginResult(WebServiceLoginResult logInResult)
        {
            MessageBoxHelper.Show(CredentialsHelper.GetErrorMessageForLoginResultFromResources(logInResult),
                MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Signs in to the web service in the address box through the sign-in dialog, as the shown
        /// user or, when switching user, as whoever signs in (that user then becomes the page's
        /// user). A successful login keeps the service information that SaveChanges writes. Null
        /// when the sign-in is cancelled or fails.
        /// </summary>
        private WebServiceLoginResult? CheckWebServiceLogin(string passwordCrypted, bool switchUser = false)
        {
            // When switching user, no name is passed to the dialog; otherwise the current user's
            // name is passed. A false return becomes null, which every caller treats as a silent
            // cancel.
            if (!new AuthorizeDialogHelper().TryToAuthorize(out string accessToken, out _, txtWSAddress.Text,
                switchUser ? null : UserName, !switchUser, switchUser, passwordCrypted, parent: this))
            {
                return null;
            }

            // For a switch, the user name comes from introspecting the new access token, because
            // the dialog was given no name.
            string userName = switchUser ? jalsaRen.Core.Helpers.AuthorizationHelper.IntrospectUserName(txtWSAddress.Text, accessToken) : UserName;
            WebServiceLoginResult result = jalsaRenWSConnection.CheckWebServiceLogin(txtWSAddress.Text, userName, null, null, out ServiceInfo info, accessToken);
            // Only a successful check replaces the stored service info and user; any other result
            // leaves the earlier values in place.
            if (result == WebServiceLoginResult.Success)
            {
                serviceInfo = info;
                UserName = userName;
            }

            return result;
        }

        /// <summary>
        /// Uses an exact, case-sensitive comparison, so a difference only in letter case counts as
        /// a change.
        /// </summary>
        private bool IsWebServiceChanged()
        {
            return !ApplicationSettings.Server.Equals(txtWSAddress.Text);
        }

        private bool IsUsernameChanged()
        {
            return !UserName.Equals(ApplicationSettings.UserName);
        }
        #endregion

        /// <summary>
        /// Only checks that the service answers at the typed address; no sign-in happens.
        /// </summary>
        private void btnTestWS_Click(object sender, EventArgs e)
        {
            if (jalsaRenWSConnection.CheckWebService(txtWSAddress.Text))
            {
                MessageBoxHelper.Show(GetStringFromPageAssemblyResources("WSAvailable"),
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                ShowWebServiceLoginResult(WebServiceLoginResult.ServiceNotAvailable);
            }
        }

        /// <summary>
        /// The sign-in runs under a wait cursor. A success only updates UserName and serviceInfo,
        /// and RestartRequired, ValidatePage and SaveChanges pick up the change later.
        /// </summary>
        private void btnSwitchUser_Click(object sender, EventArgs e)
        {
            if (jalsaRenWSConnection.CheckWebService(txtWSAddress.Text))
            {
                GUI.Common.Design.DisplayWaitCursor(() =>
                {
                    var loginToAzureRmResult = CheckWebServiceLogin(null, true);

                    if (loginToAzureRmResult.HasValue)
                    {
                        switch (loginToAzureRmResult.Value)
                        {
                            case WebServiceLoginResult.Success:
                                return;
                            default:
                                ShowWebServiceLoginResult(loginToAzureRmResult.Value);
                                break;
                        }
                    }
                });
            }
            else
            {
                ShowWebServiceLoginResult(WebServiceLoginResult.ServiceNotAvailable);
            }
        }

        /// <summary>
        /// Signs in as the current user first, so serviceInfo matches the typed address before its
        /// login type is checked. AD logins are refused with a warning.
        /// </summary>
        private void btnChangePassword_Click(object sender, EventArgs e)
        {
            var loginToAzureRmResult = CheckWebServiceLogin(null);
            if (!loginToAzureRmResult.HasValue)
            {
                return;
            }

            if (loginToAzureRmResult.HasValue)
            {
                switch (loginToAzureRmResult.Value)
                {
                    case WebServiceLoginResult.Success:
                        break;
                    default:
                        ShowWebServiceLoginResult(loginToAzureRmResult.Value);
                        return;
                }
            }

            if (serviceInfo.LoginType == LoginType.AD)
            {
                MessageBoxHelper.Warn(GetStringFromPageAssemblyResources("UnableToChangePasswordInDomain"));
                return;
            }

            // Cancelling the dialog returns quietly; on OK a success message is shown.
            using (var passwordDialog = new PasswordDialog(
                txtWSAddress.Text,
                UserName,
                null)
            {
                ShowRememberPassword = false,
            })
            {
                if (passwordDialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                MessageBoxHelper.Inform(GetStringFromPageAssemblyResources("PasswordWasSuccessfullyChanged"),
                    MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Points the page's resource lookups, such as GetStringFromPageAssemblyResources, at this
        /// page's own assembly.
        /// </summary>
        protected override System.Reflection.Assembly PageAssembly => typeof(ConnectionPage).Assembly;
    }
}
