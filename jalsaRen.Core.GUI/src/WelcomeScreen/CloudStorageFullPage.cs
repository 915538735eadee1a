using System;
using System.Windows.Forms;
using jalsaRen.Core.GUI.Common.Lang;
using jalsaRen.Core.GUI.WelcomeScreen.Controls;

namespace jalsaRen.Core.GUI.WelcomeScreen
{
    /// <summary>
    /// Třída <see cref="CloudStorageFullPage" /> zobrazuje stránku pro nedostatek
    /// místa na eCloud virtuálním serveru.
    /// </summary>
    public partial class CloudStorageFullPage : WelcomeScreenPageBase
    {
        private readonly Dialogs.WelcomeScreen welcomeScreenDialog;

        #region Konstuktory

        /// <summary>
        /// Konstruktor, nepoužíváme, proto je protected.
        /// </summary>
        protected CloudStorageFullPage() => this.InitializeComponent();

        /// <summary>
        /// Konstruktor třídy <see cref="CloudStorageFullPage" />
        /// </summary>
        public CloudStorageFullPage(Dialogs.WelcomeScreen welcomeScreenDialog) : this()
        {
            // The dialog is required because both the header colour and the upgrade action go
            // through it.
            if (welcomeScreenDialog == null)
            {
                throw new ArgumentNullException(nameof(welcomeScreenDialog));
            }

            this.welcomeScreenDialog = welcomeScreenDialog;
        }

        #endregion Konstuktory

        #region WelcomeScreenPageBase Members

        /// <summary>
        /// Nastavení titulku okna, pokud stránka není zobrazena v <see cref="SelectWelcomeScreenPage" />.
        /// </summary>
        public override bool ApplyHeaderTextToWindowTitle
        {
            // The header text also becomes the window title whenever this page is shown.
            get { return true; }
        }

        /// <summary>
        /// Překladový klíč titulku stránky.
        /// </summary>
        public override string HeaderTranslationKey
        {
            get { return "CloudStorageFullPageHeader"; }
        }

        /// <summary>
        /// Překladový klíč popisu titulku stránky.
        /// </summary>
        public override string HeaderDescriptionTranslationKey
        {
            get { return "CloudStorageFullPageHeaderText"; }
        }

        /// <summary>
        /// True pokud mají byt čto zobrazeny daná tlačítka
        /// v patičce pro danou stránku.
        /// </summary>
        public override bool IsFooterVisible
        {
            // The page has its own two choice buttons, so the wizard footer is hidden.
            get { return false; }
        }

        /// <summary>
        /// Metoda je volána po změně viditelnosti dané stránky.
        /// </summary>
        /// <param name="visible">True pokud je stránka viditelná.</param>
        /// <param name="nextButtonClicked">True pokud je šipka do předu. </param>
        public override void OnPageVisibleChanged(bool visible, bool nextButtonClicked)
        {
            if (visible)
            {
                // The red header is set every time the page becomes visible; nothing on this page
                // resets it when the page is hidden.
                this.welcomeScreenDialog.HeaderColor = System.Drawing.Color.FromArgb(252, 25, 25);
                // Focus goes to the upgrade button so that Enter triggers the upgrade offer by
                // default.
                this.ActiveControl = this.btnUpgrade;
            }
        }

        /// <summary>
        /// Metoda volaná před přechodem na další stránku.
        /// </summary>
        /// <returns>True pokud je vše v pořádku a mže se pokračovat</returns>
        public override bool ValidatePage()
        {
            // The page holds no input, so leaving it is never blocked.
            return true;
        }

        #endregion WelcomeScreenPageBase Members

        #region Event Handlers

        /// <summary>
        /// Only the upgrade path is handled here; the button's DialogResult of OK is set in the
        /// designer, while "continue anyway" has no handler and relies solely on its DialogResult
        /// of Ignore.
        /// </summary>
        private void btnUpgrade_Click(object sender, System.EventArgs e)
        {
            this.welcomeScreenDialog.RaiseShowCommercialOfferPage();
        }

        #endregion Event Handlers
    }
}
