/*
 * Runs a modal dialog with two tabs: one logs in to an existing email-campaign account and the
 * other creates a new account. The OK button is enabled only when the active tab's fields are
 * filled and the address matches the email pattern. This check is re-run on every text change and
 * on each tab switch. OK then dispatches by the active tab to a connector call against the
 * production server. On success the returned hash is stored in ApiEmailCampaignHash, a flag
 * records which path succeeded, and the dialog closes with OK. A WebException shows an error and
 * closes the dialog with Abort.
 */
using System;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using jalsaRen.Core.Api.Emailkampanecz;
using jalsaRen.Core.Exceptions;

namespace jalsaRen.Core.GUI.Common.Dialogs
{
    public partial class RegisterEmailCampaignDialog : XtraForm
    {
        #region Members

        /// <summary>
        /// Set only by LoginTabOkClick. EmailAddress checks this flag before isNewAccountCreated,
        /// so the login address wins if both flags are true.
        /// </summary>
        private bool isUserLogged;
        private bool isNewAccountCreated;

        #endregion

        #region Enums

        /// <summary>
        /// Enum representing tabs in dialog
        /// </summary>
        private enum EmailCampaignTab
        {
            LoginTab,
            RegistrationTab
        }
        #endregion

        #region Properties

        /// <summary>
        /// Getter for selected tab
        /// </summary>
        private EmailCampaignTab ActiveTab
        {
            // The cast works only while the enum order matches the page order in TabPages: login
            // page at index 0, registration at index 1. Reordering or adding pages needs the enum
            // changed to match.
            get { return (EmailCampaignTab)xtraTabControl.SelectedTabPageIndex; }
        }

        /// <summary>
        /// Using return value in condition it checks validity of all set data
        /// </summary>
        private bool IsNewAccountTabValid
        {
            get
            {
                // The password and its confirmation are not compared here; RegistrationTabOkClick
                // checks that they match when OK is clicked.
                return !string.IsNullOrEmpty(tbNewAccountEmail.Text) && IsCorrectEmailAddressString(tbNewAccountEmail.Text) &&
                    !string.IsNullOrEmpty(tbNewAccountPassword.Text) && !string.IsNullOrEmpty(tbNewAccountPasswordConfirm.Text);
            }
        }

        /// <summary>
        ///  Using return value in condition it checks validity of all set data
        /// </summary>
        private bool IsExistingAccountTabValid
        {
            get
            {
                return !string.IsNullOrEmpty(tbPassword.Text) && !string.IsNullOrEmpty(tbEmailAddress.Text) && 
                    IsCorrectEmailAddressString(tbEmailAddress.Text);
            }
        }

        /// <summary>
        /// Getter for email address in relevant tab
        /// </summary>
        public string EmailAddress
        {
            get
            {
                // Returns null until a login or registration succeeds, so callers should read it
                // only after the dialog returns OK.
                if (isUserLogged)
                {
                    return tbEmailAddress.Text;
                }

                return isNewAccountCreated ? tbNewAccountEmail.Text : null;
            }
        }

        /// <summary>
        /// Hash from Email campaign service
        /// </summary>
        public string ApiEmailCampaignHash { get; private set; }

        #endregion

        #region Constructors

        public RegisterEmailCampaignDialog()
        {
            InitializeComponent();
            TranslateControls();

            // Run once here so OK starts disabled while the fields are empty. In the second
            // constructor, setting the address text raises TextChanged, which re-evaluates the
            // button.
            SetOkButton();
        }

        public RegisterEmailCampaignDialog(string emailCampaignAddress) : this()
        {
            if (!string.IsNullOrEmpty(emailCampaignAddress))
            {
                tbEmailAddress.Text = emailCampaignAddress;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Translate controls in this dialog
        /// </summary>
        private void TranslateControls()
        {
            Text = GetResourceString("RegisterEmailCampaignWindowTitle");
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                // With no default branch, an unexpected tab index makes OK do nothing.
                switch (ActiveTab)
                {
                    case EmailCampaignTab.LoginTab:
                        LoginTabOkClick();
                        break;
                    case EmailCampaignTab.RegistrationTab:
                        RegistrationTabOkClick();
                        break;
                }
            }
            catch (WebException webException)
            {
                Logger.LogError("Connection to Emailkampane.cz not established", webException);

                // A 500 status picks the server error message. A missing response makes the
                // null-conditional yield null, which like any other status picks the
                // not-established message.
                string messageText = (webException.Response as HttpWebResponse)?.StatusCode == HttpStatusCode.InternalServerError
                    ? GetResourceString("ServerConnectionError") : GetResourceString("NotEstablishedConnectionError");

                MessageBoxHelper.Error(this, messageText);
                CloseWithResult(DialogResult.Abort);
            }
        }

        /// <summary>
        /// Tries to create new account in email campaign
        /// </summary>
        private void RegistrationTabOkClick()
        {
            // A mismatch only warns; the dialog stays open so the user can correct the fields.
            if (!string.Equals(tbNewAccountPassword.Text, tbNewAccountPasswordConfirm.Text, StringComparison.CurrentCulture))
            {
                MessageBoxHelper.Warn(this, GetResourceString("PasswordsDontMatch"));
                return;
            }

            // A false result is reported as an existing account and keeps the dialog open.
            isNewAccountCreated = CreateNewAccount(tbNewAccountEmail.Text, tbNewAccountPassword.Text);

            if (isNewAccountCreated)
            {
                MessageBoxHelper.Inform(this, GetResourceString("RegistrationSuccessful"), MessageBoxButtons.OK);
                CloseWithResult(DialogResult.OK);

            }
            else
            {
                MessageBoxHelper.Warn(this, GetResourceString("NewAccountExist"));
            }
        }

        /// <summary>
        /// Tries to login to email campaign
        /// </summary>
        private void LoginTabOkClick()
        {
            try
            {
                // If the missing-hash exception is thrown, the flag keeps its earlier value and
                // the dialog stays open.
                isUserLogged = TryLoginToEmailCampaign(tbEmailAddress.Text, tbPassword.Text);
            }
            catch (EmailCampaignNoHashReceivedException)
            {
                MessageBoxHelper.Warn(this, GetResourceString("UnableToCreateLinkToEmailkampaneczService"));
                return;
            }

            if (isUserLogged)
            {
                MessageBoxHelper.Inform(this, GetResourceString("LoginSuccessful"), MessageBoxButtons.OK);
                CloseWithResult(DialogResult.OK);
            }
            else
            {
                MessageBoxHelper.Warn(this, GetResourceString("LoginFailCheckLoginDetails"));
            }
        }

        private void CloseWithResult(DialogResult result)
        {
            // The result is set before Close so that ShowDialog returns it to the caller.
            DialogResult = result;
            Close();
        }

        /// <summary>
        /// Tries to login to email campaign
        /// </summary>
        /// <returns>true - successfully logged in; false - unable to log in</returns>
        private bool TryLoginToEmailCampaign(string email, string password)
        {
            // A new connector is created per attempt. The session id replaces ApiEmailCampaignHash
            // only on success, so a failed attempt keeps any earlier value.
            var emailCampaignConnector = new EmailCampaignConnector(email, ApiServer.Production);

            if (emailCampaignConnector.LoginUser(password, out string sessionId))
            {
                ApiEmailCampaignHash = sessionId;
                return true;
            }
            return false;
        }

        private bool CreateNewAccount(string email, string password)
        {
            var emailCampaignConnector = new EmailCampaignConnector(email, ApiServer.Production);

            // As with login, the hash is stored only when the connector reports success.
            if (emailCampaignConnector.CreateNewAccount(password, out string hash))
            {
                ApiEmailCampaignHash = hash;
                return true;
            }

            return false;
        }

        private void xtraTabControl_SelectedPageChanged(object sender, TabPageChangedEventArgs e)
        {
            // Each tab has its own validity rule, so the button state must be recomputed when the
            // visible tab changes.
            SetOkButton();
        }

        /// <summary>
        /// Controls clickability of btnOk button according to selected tab and data inside its controls
        /// </summary>
        private void SetOkButton()
        {
            switch (ActiveTab)
            {
                case EmailCampaignTab.LoginTab:
                    btnOk.Enabled = IsExistingAccountTabValid;
                    break;
                case EmailCampaignTab.RegistrationTab:
                    btnOk.Enabled = IsNewAccountTabValid;
                    break;
            }
        }

        /// <summary>
        /// Checks whether string matches email pattern
        /// </summary>
        /// <param name="emailAddress">Address to check</param>
        /// <returns>true - if match pattern, otherwise false</returns>
        private bool IsCorrectEmailAddressString(string emailAddress)
        {
            // Requires text, an '@', then either a bracketed numeric prefix or dot-terminated
            // domain labels, and a final part of two to four letters or one to three digits;
            // top-level parts longer than four letters do not match.
            return Regex.IsMatch(emailAddress,
                @"^([\w-\.]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([\w-]+\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$");
        }

        private string GetResourceString(string resourceKey)
        {
            return CachedResourceStringManager.Instance.GetResourceString(resourceKey);
        }

        private void ExistingLoginDetailsTabTextBoxes_EditValueChanged(object sender, EventArgs e)
        {
            // Shared by both login text boxes, so editing either field recomputes the button from
            // the login tab's rule.
            btnOk.Enabled = IsExistingAccountTabValid;
        }

        private void NewAccountTabTextBoxes_EditValueChanged(object sender, EventArgs e)
        {
            // Shared by the three registration text boxes, applying the registration tab's rule.
            btnOk.Enabled = IsNewAccountTabValid;
        }
        #endregion
    }
}
