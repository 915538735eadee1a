/*
 * Shows a feedback web form in a borderless WebView2 dialog and lets the page call back into the
 * host. The constructor fetches a secured-data access token from the web service, builds a
 * BoundObject with it and the user's details, then points WebView2 at the form page. The base
 * class takes the BoundObject through HostObject, and AddHostObject injects a window.jalsaren
 * script wrapper that calls it synchronously. The page reads the token, feedback details and
 * language through that wrapper, and closes or hides the dialog through it.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using DevExpress.Skins.XtraForm;
using jalsaRen.Core.Enums;
using jalsaRen.Core.jalsaRenWS;
using jalsaRen.Core.GUI.Common.Forms;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.Remoting;
using jalsaRen.Core.WebService;
using Microsoft.Web.WebView2.Core;

namespace jalsaRen.Core.GUI.Dialogs {
    public class FeedbackFormCefDialog : WebView2DialogBase {
        private readonly BoundObject boundObject;
        private readonly string startUrl;
        private System.ComponentModel.IContainer components;

        public FeedbackFormCefDialog() : base(false) { }
        /// <summary>
        /// The token request runs synchronously before the page loads, and GetAccessToken yields
        /// null if it fails.
        /// </summary>
        public FeedbackFormCefDialog(Guid userGuid, int score, string userEmailAddress) : this() {
            InitializeComponent();
            fluentDesignFormControl.Visible = false;
            boundObject = new BoundObject(this, GetAccessToken(), userGuid, score, userEmailAddress);
            startUrl = ApplicationSettings.UseFeedbackFormDevPage ? $"http://localhost:3000/" : $"https://feedback-form.example/#/";
            WebView2.Source = new Uri(startUrl);
        }

        protected override Padding DefaultMargin => new Padding(0);

        /// <summary>
        /// The injected script reaches this instance as hostObjects.sync.jalsaren, so every public
        /// member of BoundObject is callable from the page.
        /// </summary>
        protected override object HostObject => boundObject;

        protected override bool AllowWindowDrag => true;

        protected override FormPainter CreateFormBorderPainter() => new CustomColorBorderFormPainter(Color.FromArgb(0, 120, 212), this, LookAndFeel);

        /// <summary>
        /// COM visibility with a dual interface lets WebView2 expose the object to script through
        /// IDispatch.
        /// </summary>
        [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
        public class BoundObject {
            private readonly FeedbackFormCefDialog userReviewCefDialog;
            private readonly FeedbackInfo feedbackInfo;
            private readonly AccessToken accessToken;

            public BoundObject(FeedbackFormCefDialog userReviewCefDialog, AccessToken accessToken, Guid userGuid, int score, string userEmailAddress) {
                this.accessToken = accessToken;

                this.userReviewCefDialog = userReviewCefDialog;
                // A new GUID per dialog gives each opened form its own feedback id.
                feedbackInfo = new FeedbackInfo(Guid.NewGuid(), userGuid, score, userEmailAddress);
            }

            /// <summary>
            /// Script calls arrive through WebView2, so the work is queued on the UI thread with
            /// BeginInvoke and returns without waiting for the form to close. The form is hidden
            /// first, and the OK result lets the code that showed the dialog see how it ended.
            /// </summary>
            public void Close() {
                userReviewCefDialog.BeginInvoke(new MethodInvoker(() => {
                    userReviewCefDialog.Hide();
                    userReviewCefDialog.DialogResult = DialogResult.OK;
                    userReviewCefDialog.Close();
                }));
            }

            public void Hide() {
                userReviewCefDialog.BeginInvoke(new MethodInvoker(() => {
                    userReviewCefDialog.Hide();
                }));
            }

            public AccessToken GetAccessToken() {
                return accessToken;
            }

            public FeedbackInfo GetFeedbackInfo() {
                return feedbackInfo;
            }

            /// <summary>
            /// The culture code passes through only for "cs" or "sk". For example, "sk" returns
            /// "sk", while "de" or null falls to the discard and returns "en".
            /// </summary>
            public string GetLanguage() {
                string culture = ApplicationSettings.Culture;
                return culture switch {
                    "cs" or "sk" => culture,
                    _ => "en",
                };
            }
        }

        /// <summary>
        /// The constructor rejects null or empty values, so every instance carries both a token and
        /// a service URL. The script reads the properties by the exact names 'Token' and
        /// 'ServiceURL', so renaming them breaks the page.
        /// </summary>
        [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
        public class AccessToken {
            private readonly string token;
            private readonly string serviceUrl;

            public AccessToken(string token, string serviceUrl) {
                if (string.IsNullOrEmpty(token)) {
                    throw new ArgumentException($"'{nameof(token)}' cannot be null or empty.", nameof(token));
                }
                if (string.IsNullOrEmpty(serviceUrl)) {
                    throw new ArgumentException($"'{nameof(serviceUrl)}' cannot be null or empty.", nameof(serviceUrl));
                }

                this.token = token;
                this.serviceUrl = serviceUrl;
            }

            public string Token => token;
            public string ServiceURL => serviceUrl;
        }

        [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
        public class FeedbackInfo {
            private readonly Guid feedbackGuid;
            private readonly Guid userGuid;
            private readonly int score;
            private readonly string userEmailAddress;

            public FeedbackInfo(Guid feedbackGuid, Guid userGuid, int score, string userEmailAddress) {
                this.feedbackGuid = feedbackGuid;
                this.userGuid = userGuid;
                this.score = score;
                this.userEmailAddress = userEmailAddress;
            }

            /// <summary>
            /// The GUIDs are exposed as strings so the script receives plain text values.
            /// </summary>
            public string FeedbackGuid => feedbackGuid.ToString();
            public string UserGuid => userGuid.ToString();
            public string UserEmailAddress => userEmailAddress;
            public int Score => score;
            /// <summary>
            /// This is computed on each read, with the style enum cast to its number; a value of 2
            /// gives "OTL;AVS=2".
            /// </summary>
            public string ClientInformation => $"OTL;AVS={(int)ApplicationSettings.ApplicationVisualStyle}";
        }

        /// <summary>
        /// Every failure is caught, logged and turned into null. This covers a connection error,
        /// the InvalidOperationException for a non-success return code, and an ArgumentException
        /// from AccessToken when the token or URL is empty.
        /// </summary>
        private static AccessToken GetAccessToken() {
            try {
                SecuredDataApiTokenResponse response = AuthorizeDialogHelper.DoWithNewWebServiceConnection(connection => connection.ObtainSecuredDataApiToken(), true, null);
                if (response.ReturnCode != enReturnCode.rcSuccess) {
                    throw new InvalidOperationException($"Secured data access token could not be obtained. {response.Description}");
                }
                return new AccessToken(response.Token, response.ServiceUrl);
            } catch (Exception e) {
                Logger.LogError($"Unable to get AccessToken", e);
            }
            return null;
        }

        /// <summary>
        /// The sync host proxies block the script until the host returns. The returned objects are
        /// copied into plain script objects via getHostProperty, so the page gets values rather
        /// than live proxies. The optional chaining makes close, hide and getLanguage yield
        /// undefined outside WebView2.
        /// </summary>
        protected override void AddHostObject(StringBuilder javaScript) {
            javaScript.AppendLine(@"
window.jalsaren = new Object();
window.jalsaren.close = function() { window.chrome?.webview?.hostObjects.sync.jalsaren.close(); };
window.jalsaren.hide = function() { window.chrome?.webview?.hostObjects.sync.jalsaren.hide(); };
window.jalsaren.getLanguage = function() { return window.chrome?.webview?.hostObjects.sync.jalsaren.getLanguage(); };
window.jalsaren.getAccessToken = function() {
	const proxy = window.chrome?.webview?.hostObjects.sync.jalsaren.getAccessToken();
	const item = new Object();
	item.token = proxy.getHostProperty('Token');
	item.serviceURL = proxy.getHostProperty('ServiceURL');
	return item;
};
window.jalsaren.getFeedbackInfo = function() {
	const proxy = window.chrome?.webview?.hostObjects.sync.jalsaren.getFeedbackInfo();
	const item = new Object();
	item.feedbackGuid = proxy.getHostProperty('FeedbackGuid');
	item.userGuid = proxy.getHostProperty('UserGuid');
	item.userEmailAddress = proxy.getHostProperty('UserEmailAddress');
	item.score = proxy.getHostProperty('Score');
	item.clientInformation = proxy.getHostProperty('ClientInformation');
	return item;
};
");
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// This sets a fixed 616×528 client area with no control box, and the form opens centred on
        /// screen.
        /// </summary>
        private void InitializeComponent() {
            SuspendLayout();
            // 
            // FeedbackFormCefDialog
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(616, 528);
            ControlBox = false;
            FormBorderEffect = DevExpress.XtraEditors.FormBorderEffect.None;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            IconOptions.ShowIcon = true;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "UserReviewCefDialog";
            StartPosition = FormStartPosition.CenterScreen;
            TransparencyKey = Color.FromArgb(219, 215, 216);
            ResumeLayout(false);
        }
    }
}
