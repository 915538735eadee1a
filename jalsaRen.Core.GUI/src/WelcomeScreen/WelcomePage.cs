/*
 * Shows the entry page of the welcome screen: a logo, a header and two buttons that send the host
 * welcome screen to the sign-up selection page or the sign-in page. The page keeps the host passed
 * to its public constructor. Whenever the page is shown or hidden, it changes the host's footer
 * color, language selector and back button.
 */
using DevExpress.XtraEditors;
using jalsaRen.Core.Enums;
using jalsaRen.Core.GUI.Dialogs;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace jalsaRen.Core.GUI.WelcomeScreen
{
    public partial class WelcomePage : WelcomeScreenPageBase
    {
        private Dialogs.WelcomeScreen welcomeScreen;

        public override bool IsHeaderVisible
        {
            get
            {
                return false;
            }
        }

        public override string HeaderTranslationKey
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public override string HeaderDescriptionTranslationKey
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Builds the controls and loads the logo as an SVG from the shared resource manager; the
        /// public constructor chains here, so every instance gets the logo.
        /// </summary>
        protected WelcomePage()
        {
            InitializeComponent();
            picLogo.SvgImage = jalsaRen.Resources.ResourceManager.Instance.GetScalableBitmap("Logo").SvgImage;
        }

        public WelcomePage(Dialogs.WelcomeScreen welcomeScreen) : this()
        {
            if (welcomeScreen == null)
            {
                throw new ArgumentNullException(nameof(welcomeScreen));
            }

            // Kept for the click handlers and the visibility callback, which all dereference it.
            this.welcomeScreen =
                welcomeScreen;
        }
        private void lblSignUp_Click(object sender, System.EventArgs e)
        {
            welcomeScreen.SwitchToPage(WelcomeScreenPages.SignUpSelectPage);
        }

        private void lblSignIn_Click(object sender, System.EventArgs e)
        {
            welcomeScreen.SwitchToPage(WelcomeScreenPages.SignInPage);
        }

        public override bool ValidatePage()
        {
            return true;
        }

        /// <summary>
        /// Showing the page gives the footer a grey background, shows the language selector, hides
        /// back and focuses sign-up; hiding reverses these, so the next page starts with a white
        /// footer and back visible.
        /// </summary>
        public override void OnPageVisibleChanged(bool visible, bool nextButtonClicked)
        {
            if (visible)
            {
                welcomeScreen.pnlFooterPanel.Appearance.BackColor = SystemColors.ControlLight;
                welcomeScreen.lueLanguagesSelection.Visible = true;
                welcomeScreen.btnBack.Visible = false;

                ActiveControl = lblSignUp;
            }
            else
            {
                welcomeScreen.pnlFooterPanel.Appearance.BackColor = Color.White;
                welcomeScreen.lueLanguagesSelection.Visible = false;
                welcomeScreen.btnBack.Visible = true;
            }
        }
    }
}
