using DevExpress.XtraEditors;
using jalsaRen.Core.GUI.Common.Extensions;
using System;

namespace jalsaRen.Core.GUI.WelcomeScreen
{
    /// <summary>
    /// Page of welcome screen for password change.
    /// </summary>
    public partial class ForcePasswordChangePage : WelcomeScreenPageBase
    {
        /// <summary>
        /// Needed to reach the sign-in page, which holds the old password and the remember-password
        /// flag this page reads and writes.
        /// </summary>
        private readonly Dialogs.WelcomeScreen welcomeScreen;

        /// <summary>Initializes a new instance of the <see cref="ForcePasswordChangePage"/> class.</summary>
        /// <param name="welcomeScreen">The welcome screen.</param>
        /// <exception cref="ArgumentNullException">When welcomeScreen is null.</exception>
        public ForcePasswordChangePage(Dialogs.WelcomeScreen welcomeScreen) : this()
        {
            if (welcomeScreen == null)
            {
                throw new ArgumentNullException(nameof(welcomeScreen));
            }

            this.welcomeScreen = welcomeScreen;

            // Clears a shown validation error as soon as the user edits the password; does nothing
            // when no error is set, so ordinary typing does not move the checkbox.
            txtNewPassword.EditValueChanged += (sender, e) =>
            {
                if (txtNewPassword.ErrorText == null)
                {
                    return;
                }

                txtNewPassword.ErrorText = null;
                this.lblValidationFailedMessage.Visible = false;
                UpdateRememberPasswordCheckBoxPosition();
            };

            chkRememberPassword.CheckedChanged += (sender, e) =>
            {
                // Mirrors the checkbox onto the sign-in page, so the remember-password choice made
                // here is the one the sign-in page keeps.
                this.welcomeScreen.GetPage<SignInPage>(Core.Enums.WelcomeScreenPages.SignInPage).RememberPassword = this.chkRememberPassword.Checked;
            };
        }

        /// <summary>Initializes a new instance of the <see cref="ForcePasswordChangePage"/> class.</summary>
        protected ForcePasswordChangePage()
        {
            InitializeComponent();
            // Places the checkbox right after InitializeComponent, before any text exists, using
            // the layout for an empty box with no error.
            UpdateRememberPasswordCheckBoxPosition();
        }

        /// <summary>
        /// Gets Language translation key for page header description.
        /// </summary>
        /// <value>Language translation key for page header description.</value>
        public override string HeaderDescriptionTranslationKey
        {
            get { return "ForcePasswordChangePageHeader"; }
        }

        /// <summary>
        /// Gets Language translation key for page header.
        /// </summary>
        /// <value>Language translation key for page header.</value>
        public override string HeaderTranslationKey
        {
            get { return "ForcePasswordChangePage"; }
        }

        /// <summary> Gets new password </summary>
        /// <value>New password.</value>
        public string Password
        {
            get
            {
                return txtNewPassword.Text;
            }
        }

        /// <summary> Gets new password error text</summary>
        /// <value>New password error text.</value>
        public string PasswordErrorText
        {
            get
            {
                return txtNewPassword.ErrorText;
            }
            internal set
            {
                // Setting null still shows the label, with empty text, and repositions the
                // checkbox below the strength bar area.
                txtNewPassword.ErrorText = value;
                this.lblValidationFailedMessage.Text = value;
                this.lblValidationFailedMessage.Visible = true;
                UpdateRememberPasswordCheckBoxPosition();
            }
        }

        /// <summary> Gets whether password should be remembered. </summary>
        /// <value>The RememberPassword value.</value>
        internal bool RememberPassword
        {
            get { return this.chkRememberPassword.Checked; }
            set { this.chkRememberPassword.Checked = value; }
        }

        /// <summary> Validates data on given page </summary>
        /// <returns>Bool value whether has been page validated sucessfully</returns>
        public override bool ValidatePage()
        {
            if (!this.ValidateChildren())
            {
                return false;
            }

            // The new password is checked against the old one entered on the sign-in page.
            string oldPassword = this.welcomeScreen.GetPage<SignInPage>(Core.Enums.WelcomeScreenPages.SignInPage).Password;
            string error;
            if (!this.txtNewPassword.Validate(oldPassword, out error))
            {
                // A non-empty password that is only too short gets the error on the box alone,
                // without the orange message label.
                if (this.txtNewPassword.MinPasswordLength > this.txtNewPassword.Text.Length && this.txtNewPassword.Text.Length != 0)
                {
                    txtNewPassword.ErrorText = error;
                }
                else
                {
                    // Every other failure, including an empty box, also shows the message label
                    // below the box.
                    PasswordErrorText = error;
                }
                return false;
            }
            return true;
        }

        /// <summary> Occurs when visibility of page changes </summary>
        /// <param name="visible">The visibility.</param>
        /// <param name="nextButtonClicked">Determines whether next button was clicked.</param>
        public override void OnPageVisibleChanged(bool visible, bool nextButtonClicked)
        {
            if (visible && nextButtonClicked)
            {
                // Only reveals the Next button when the page is reached by clicking Next; hiding
                // the page leaves the button as it is.
                this.welcomeScreen.btnNext.Visible = true;
            }
        }

        /// <summary> Occurs when language was changed </summary>
        public override void OnLanguageChanged()
        {
            // Clears the entered password and the error so no text stays in the old language.
            txtNewPassword.Text = null;
            this.PasswordErrorText = null;
        }

        private void UpdateRememberPasswordCheckBoxPosition()
        {
            // With an empty box and no error, the strength bar is treated as absent and the
            // checkbox sits right under the box; otherwise it goes under the strength bar, which
            // shares its position with the message label.
            chkRememberPassword.Top = txtNewPassword.Text.Length == 0 && string.IsNullOrEmpty(this.txtNewPassword.ErrorText) ?
                txtNewPassword.Top + txtNewPassword.Height + txtNewPassword.Margin.Bottom
                + chkRememberPassword.Margin.Top
                : passwordStrengthBar.Top + passwordStrengthBar.Height + passwordStrengthBar.Margin.Bottom
                + chkRememberPassword.Margin.Top;
        }
    }
}
