/*
 * Opens a single non-modal WebView2 window with a plan-comparison page for a license restriction.
 * The window width follows how many editions the page will compare. The URL carries the culture
 * and the feature:edition pair, plus a web-access session and user GUID when a new session can be
 * obtained. When the page posts "CheckoutCompleted", the licenses and features are refreshed
 * through a remote command, and any other message goes to the base class.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Skins.XtraForm;
using jalsaRen.Core.Enums;
using jalsaRen.Core.jalsaRenWS;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Common.Forms;
using jalsaRen.Core.GUI.Common.Helpers;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.Licence;
using jalsaRen.Core.Licence.Restrictions;
using jalsaRen.Core.Net;
using jalsaRen.Core.Remoting;
using jalsaRen.Core.Resources;
using jalsaRen.Core.WebService;
using Microsoft.Web.WebView2.Core;

namespace jalsaRen.Core.GUI.Dialogs {
    public class UpgradeUserLicenseDialog : WebView2DialogBase {
        /// <summary>
        /// These are logical widths, scaled for DPI together with a height of 700 in
        /// AdjustWindowSize.
        /// </summary>
        private const int ONE_EDITION_WIDTH = 900;
        private const int TWO_EDITIONS_TO_COMPARE_WIDTH = 1140;
        private const int THREE_EDITIONS_TO_COMPARE_WIDTH = 1366;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// The private constructor runs InitializeComponent first, so the size set here replaces
        /// the designer size.
        /// </summary>
        protected UpgradeUserLicenseDialog(LicenseRestriction restriction) : this() {
            AdjustWindowSize(restriction);
            SetWebViewSource(restriction);
        }

        private UpgradeUserLicenseDialog() {
            InitializeComponent();
            fluentDesignFormControl.Visible = false;
        }

        /// <summary>
        /// No host object is exposed, so the page talks to the host only through web messages.
        /// </summary>
        protected override object HostObject => null;
        protected override bool AllowWindowDrag => true;

        /// <summary>
        /// Only one instance is shown at a time. If one is already open, it only receives focus,
        /// and it keeps its original size and URL, ignoring this restriction. Show returns at once
        /// because the window is not modal.
        /// </summary>
        public static void Show(LicenseRestriction restriction, Action<DialogResult> upgradeDialogClosedCallback = null) {
            UpgradeUserLicenseDialog dialog = Application.OpenForms.OfType<UpgradeUserLicenseDialog>().FirstOrDefault();
            if (dialog != null) {
                dialog.Focus();
            } else {
                dialog = new UpgradeUserLicenseDialog(restriction);
                dialog.Show();
            }
            if (upgradeDialogClosedCallback != null) {
                // The handler is declared as null first so the lambda can refer to itself and
                // unsubscribe. This makes each callback fire once, and each call to Show adds its
                // own handler.
                FormClosedEventHandler formClosedHandler = null;
                formClosedHandler = (sender, e) => {
                    dialog.FormClosed -= formClosedHandler;
                    upgradeDialogClosedCallback(((UpgradeUserLicenseDialog)sender).DialogResult);
                };
                dialog.FormClosed += formClosedHandler;
            }
        }

        protected override void OnWebMessageReceived(CoreWebView2WebMessageReceivedEventArgs args) {
            // The "is var" pattern always matches, so only the string comparison decides which
            // branch runs.
            if (args.TryGetWebMessageAsString() is var response && response == "CheckoutCompleted") {
                Logger.LogDebug($"Checkout completed, invoking refresh of license.");
                GUI.Common.Design.DisplayWaitCursor(() => {
                    RemoteObjectCaller.ExecuteCommand(RemoteCommands.UpdateFeaturesAndLicenses, null);
                });
            } else {
                base.OnWebMessageReceived(args);
            }
        }

        protected override FormPainter CreateFormBorderPainter() => new CustomColorBorderFormPainter(Color.FromArgb(0, 120, 212), this, LookAndFeel);

        private void SetWebViewSource(LicenseRestriction restriction) {
            // Enum values interpolate by name; for example, culture "en", feature X and edition Y
            // give "lang=en&features=X:Y".
            string url = "lang=" + ApplicationSettings.CurrentCultureString + $"&features={restriction.AvailableInFeature}:{restriction.AvailableInEdition}";
            Guid? webAccessSession = GetWebAccessSession();
            if (webAccessSession.HasValue) {
                // With a session, the query becomes "sessionId=<guid>&userGuid=<guid>&lang=…".
                url = $"sessionId={webAccessSession}&userGuid={ApplicationSettings.UserGuid}&" + url;
            }
            
            // The "?" comes after the "#/compare-plans" fragment, so the parameters stay inside
            // the fragment for the page's client-side routing to read.
            WebView2.Source = new Uri($"{UrlBuilder.Combine(ApplicationSettings.Server, $"/Web/#/compare-plans")}?" + url);
        }

        /// <summary>
        /// The width depends on how many editions the page shows: an owned feature or no known feature
        /// compares two, Corporate or Professional three, Essential two, anything else one.
        /// </summary>
        private void AdjustWindowSize(LicenseRestriction restriction) {
            // For example, an unowned feature that needs Enterprise gives 1366, and an
            // already-owned feature gives 1140.
            int formWidth;
            if (!Enum.IsDefined(typeof(Feature), restriction.AvailableInFeature)) {
                formWidth = TWO_EDITIONS_TO_COMPARE_WIDTH;
            } else if (UserLicenseLocalHelper.Instance.CurrentFeaturesAndEditions.TryGetValue(restriction.AvailableInFeature, out Edition availableEdition)) {
                formWidth = TWO_EDITIONS_TO_COMPARE_WIDTH;
            } else if (restriction.AvailableInEdition == Edition.Enterprise || restriction.AvailableInEdition == Edition.Professional) {
                formWidth = THREE_EDITIONS_TO_COMPARE_WIDTH;
            } else if (restriction.AvailableInEdition == Edition.Basic) {
                formWidth = TWO_EDITIONS_TO_COMPARE_WIDTH;
            } else {
                formWidth = ONE_EDITION_WIDTH;
            }
            ClientSize = DevExpressGuiHelper.GetDpiScaledSize(formWidth, 700);
        }

        private Guid? GetWebAccessSession() {
            // The session id is handed to the page in the URL, so the connection is told not to
            // log that session out when it is disposed.
            Guid? GetSessionGuid(Connection connection) {
                if (connection != null && connection.TryGetSession(out Guid? sessionGuid)) {
                    connection.LogOutSessionOnDispose = false;
                    return sessionGuid.Value;
                }
                return null;
            }

            // Any failure is logged and returns null, which leaves the URL without session
            // parameters.
            try {
                return AuthorizeDialogHelper.DoWithNewWebServiceConnection(GetSessionGuid, "web access", this);
            } catch (Exception e) {
                Logger.LogError("Unable to create new session.", e);
                return null;
            }
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The designer client size here is replaced by AdjustWindowSize in the public constructor.
        /// </summary>
        private void InitializeComponent() {
            SuspendLayout();
            // 
            // UpgradeUserLicenseDialog
            // 
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            ClientSize = new Size(1138, 699);
            ControlBox = false;
            FormBorderEffect = DevExpress.XtraEditors.FormBorderEffect.None;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "UpgradeUserLicenseDialog";
            StartPosition = FormStartPosition.CenterScreen;
            TransparencyKey = Color.FromArgb(219, 215, 216);
            ResumeLayout(false);
        }
    }
}
