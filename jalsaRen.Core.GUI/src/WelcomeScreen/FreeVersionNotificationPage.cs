using System;
using System.Windows.Forms;

namespace jalsaRen.Core.GUI.WelcomeScreen
{
    /// <summary>
    /// Free version notification page.
    /// </summary>
    public partial class FreeVersionNotificationPage : WelcomeScreenPageBase
    {
        private readonly Dialogs.WelcomeScreen welcomeScreen;

        public FreeVersionNotificationPage(Dialogs.WelcomeScreen welcomeScreen)
        {
            // The page cannot show the offer without the welcome screen, so a missing one fails at
            // construction.
            if (welcomeScreen == null)
            {
                throw new ArgumentNullException("welcomeScreen");
            }

            this.welcomeScreen = welcomeScreen;

            this.InitializeComponent();
        }

        #region WelcomeScreenPageBase implementation

        /// <summary>
        /// Gets a value indicating if applying page header text to dialog title is enabled.
        /// </summary>
        public override bool ApplyHeaderTextToWindowTitle
        {
            get { return true; }
        }

        /// <summary>
        /// Gets this page's header translation key.
        /// </summary>
        public override string HeaderTranslationKey
        {
            get { return "FreeVersionNotificationHeader"; }
        }

        /// <summary>
        /// Gets this page's header detail translation key.
        /// </summary>
        public override string HeaderDescriptionTranslationKey
        {
            get { return "FreeVersionNotificationHeaderDescription"; }
        }
        /// <summary>
        /// The footer is hidden because each panel carries its own button to leave the page.
        /// </summary>
        public override bool IsFooterVisible => false;

        public override void OnPageVisibleChanged(bool visible, bool nextButtonClicked)
        {
            if (visible)
            {
                // Focus goes to the upgrade button each time the page becomes visible, whichever
                // way the user navigated here; hiding the page leaves focus unchanged.
                this.ActiveControl = this.btnUpgrade;
            }
        }

        /// <summary>
        /// Validates the page and determines if the next button can be enabled.
        /// </summary>
        public override bool ValidatePage()
        {
            return true;
        }

        /// <summary>
        /// Shows the commercial offer page.
        /// </summary>
        private void OnUpgradeClick(object sender, System.EventArgs e)
        {
            // Only raises the request on the welcome screen; the button's DialogResult of OK is
            // set in the designer, so the outcome seen by the caller depends on both.
            this.welcomeScreen.RaiseShowCommercialOfferPage();
        }

        #endregion
    }
}
