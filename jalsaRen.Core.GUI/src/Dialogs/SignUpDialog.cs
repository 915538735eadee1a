/*
 * Hosts the sign-up web page in a WebView2 dialog and exposes the nested BoundObject to the page
 * as window.jalsaren, whose functions call it synchronously through WebView2 host objects. Calls
 * that talk to the web service or show message boxes are queued on the thread pool by RunTask,
 * marshal their UI work back to the dialog with SafeInvoke, and report a result to the page by
 * invoking the JavaScript callback it passed. Local database creation and data import go through
 * RunTaskInBackground, which sets the shared isFinished and hasErrorOccured flags, while
 * SignUpProgressReporter keeps the latest stage and message for the page to poll. The two events
 * passed to the constructor are set from here: initializationFinished once the local database
 * exists, and initializationFailed when the form closes with an error or before background work
 * has finished.
 */
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.Skins.XtraForm;
using DevExpress.Xpo.Helpers;
using jalsaRen.Core.Data;
using jalsaRen.Core.Exceptions;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Common.Enums;
using jalsaRen.Core.GUI.Common.Forms;
using jalsaRen.Core.GUI.Common.Helpers;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.Helpers;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Interfaces.DataImport;
using jalsaRen.Core.OutlookAccess.Exceptions;
using jalsaRen.Core.OutlookAccess.Interfaces;
using jalsaRen.Core.Remoting;
using jalsaRen.Core.Threading;
using jalsaRen.Core.WebService;
using Microsoft.Web.WebView2.Core;
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using jalsaRen.Core.Resources;
using jalsaRen.Core.Resources.Base;

namespace jalsaRen.Core.GUI.Dialogs
{
    /// <summary>
    /// A borderless, skinned WebView2 dialog whose whole UI is the sign-up page; the C# side only
    /// answers calls from that page and signals the two initialization events.
    /// </summary>
    public class SignUpDialog : WebView2DialogBase
    {
        /// <summary>
        /// Written to the console by OnInitializationFinished just before initializationFinished is
        /// set.
        /// </summary>
        public const string MESSAGE_INITIALIZATION_FINISHED = "InitializationFinished";

        /// <summary>
        /// Written to the console by OnUseLegacyInitialization before it switches the legacy
        /// welcome screen setting on.
        /// </summary>
        public const string MESSAGE_USE_LEGACY_INITIALIZATION = "UseLegacyInitialization";

        /// <summary>
        /// Set by OnInitializationFinished once CreateLocalDatabase has created the local database;
        /// stays null when the parameterless constructor is used on its own.
        /// </summary>
        private readonly RemotingManualResetEvent initializationFinished;

        /// <summary>
        /// Set by OnFormClosed when the dialog closes while BoundObject reports an error or has not
        /// finished.
        /// </summary>
        private readonly RemotingManualResetEvent initializationFailed;

        /// <summary>
        /// Created in the constructor and handed out as HostObject, so every window.jalsaren call
        /// in the page lands on this one instance and its shared state.
        /// </summary>
        private readonly BoundObject boundObject;

        /// <summary>
        /// Served from the virtual host mapped in OnCoreWebView2InitializationCompleted, which
        /// points at the folder LoadOfflineVersion writes the page into.
        /// </summary>
        private const string OFFLINE_SIGNUP_URL = "https://jalsaren/SignUp.html";

        private IContainer components = null;

        /// <summary>
        /// Holds the address last given to WebView2.Source, either the online sign-up page or
        /// OFFLINE_SIGNUP_URL.
        /// </summary>
        private string startUrl;

        /// <summary>
        /// Set only by LoadOfflineVersion; BoundObject reads it for IsOffline and GetHostingUrl.
        /// </summary>
        private bool isOffline;


        protected override bool AllowWindowDrag => true;

        /// <summary>
        /// The page reaches this object through hostObjects.sync.jalsaren, as set up in
        /// AddHostObject.
        /// </summary>
        protected override object HostObject => boundObject;


        /// <summary>
        /// Runs InitializeComponent, then the skin setup, then LoadUrl, so navigation starts before
        /// the two-argument constructor stores its events.
        /// </summary>
        public SignUpDialog()
            : base(false)
        {
            InitializeComponent();
            // The dialog has no title bar of its own; the page draws the whole surface, and
            // AllowWindowDrag lets the window be moved.
            fluentDesignFormControl.Visible = false;

            // Must exist before LoadUrl so the host object is ready when the page starts calling
            // into it.
            boundObject = new BoundObject(this);

            // Without turning off the default look and feel, the Office 2016 skin set on the next
            // line would not apply to this form.
            LookAndFeel.UseDefaultLookAndFeel = false;
            LookAndFeel.SetSkinStyle(Office2016.GetOfficeSkinName(Office2016Schemes.MediumGrey));

            LoadUrl();
        }

        /// <summary>
        /// Chains to the parameterless constructor, so the page is already loading before the
        /// argument checks below run.
        /// </summary>
        public SignUpDialog(RemotingManualResetEvent initializationFinished, RemotingManualResetEvent initializationFailed)
            : this()
        {
            // Both events are required, because OnInitializationFinished and OnFormClosed set them
            // without checking for null.
            if (initializationFinished == null)
            {
                throw new ArgumentNullException("initializationFinished");
            }

            if (initializationFailed == null)
            {
                throw new ArgumentNullException("initializationFailed");
            }

            this.initializationFinished = initializationFinished;
            this.initializationFailed = initializationFailed;
        }

        /// <summary>
        /// Forwarded from the bound object, whose background work sets the flag; OnFormClosed reads
        /// it.
        /// </summary>
        public bool HasErrorOccured => boundObject.HasErrorOccured;

        public bool IsFinished => boundObject.IsFinished;


        /// <summary>
        /// Chooses the online page unless the legacy welcome screen setting is on or CheckUrl
        /// rejects the online address; otherwise it shrinks the window and falls back to the page
        /// bundled as a resource.
        /// </summary>
        private void LoadUrl()
        {
            if (!ApplicationSettings.UseLegacyWelcomeScreenDialog && CheckUrl("https://signup.example/#/login"))
            {
                // UseSignUpDevPage swaps in another address for the same route; either way the
                // address is kept in startUrl.
                startUrl = (ApplicationSettings.UseSignUpDevPage ? "http://localhost:3000/#/login" : "https://signup.example/#/login");
                WebView2.Source = new Uri(startUrl);
            }
            else
            {
                // The bundled page is laid out for 640 by 480, smaller than the 1280 by 720 set in
                // InitializeComponent.
                ClientSize = new Size(640, 480);
                LoadOfflineVersion();
            }
        }

        /// <summary>
        /// The base initialization runs first, so CoreWebView2 exists before the mapping and cookie
        /// calls below use it.
        /// </summary>
        protected override void OnCoreWebView2InitializationCompleted()
        {
            base.OnCoreWebView2InitializationCompleted();

            // Maps the "jalsaren" host name onto ApplicationSettings.OfflineData, so
            // OFFLINE_SIGNUP_URL reads SignUp.html from that folder.
            WebView2.CoreWebView2.SetVirtualHostNameToFolderMapping("jalsaren", ApplicationSettings.OfflineData, CoreWebView2HostResourceAccessKind.Allow);
            // Cookies are cleared every time WebView2 initializes, so each sign-up starts without
            // a login session kept from an earlier run.
            WebView2.CoreWebView2.CookieManager.DeleteAllCookies();
        }

        /// <summary>
        /// Copies the embedded SignUp.html into the OfflineData folder and navigates to it through
        /// the virtual host mapping.
        /// </summary>
        private void LoadOfflineVersion()
        {
            string contents = new StringCachedResourceManager(typeof(SignUpDialog).Assembly).LoadResource("jalsaRen.Core.GUI.Resources", "SignUp.html");
            // Overwrites any earlier copy, so the page on disk always matches the resource in this
            // assembly.
            System.IO.File.WriteAllText(System.IO.Path.Combine(ApplicationSettings.OfflineData, "SignUp.html"), contents);

            startUrl = OFFLINE_SIGNUP_URL;
            isOffline = true;

            WebView2.Source = new Uri(startUrl);
        }

        private void OnUseLegacyInitialization()
        {
            Console.WriteLine(MESSAGE_USE_LEGACY_INITIALIZATION);

            ApplicationSettings.UseLegacyWelcomeScreenDialog = true;
        }

        /// <summary>
        /// Called from CreateLocalDatabase on the background thread right after the local database
        /// is created, before any sample data or Outlook import starts.
        /// </summary>
        private void OnInitializationFinished()
        {
            Console.WriteLine(MESSAGE_INITIALIZATION_FINISHED);
            initializationFinished.Set();
        }

        /// <summary>
        /// The base handler runs first; the failure event is then set from the bound object's
        /// flags.
        /// </summary>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);

            try
            {
                // isFinished starts false, so closing the dialog through Cancel before any
                // background work has completed sets the failure event; so does any error recorded
                // by the background work.
                if (HasErrorOccured || !IsFinished)
                {
                    initializationFailed.Set();
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and swallowed so closing the form never fails because of
                // the event.
                Logger.LogError("Unable to set initialization failed", ex);
            }
        }

        protected override Padding DefaultMargin => new Padding(0);

        protected override bool GetAllowSkin() => true;

        /// <summary>
        /// Draws the form border with OrangeBorderFormPainter using this form's LookAndFeel.
        /// </summary>
        protected override FormPainter CreateFormBorderPainter() => new OrangeBorderFormPainter(this, LookAndFeel);

        /// <summary>
        /// Every member of window.jalsaren forwards synchronously to BoundObject through the
        /// WebView2 host object. The progress call copies the host properties into a plain object
        /// so the page can read them as normal fields.
        /// </summary>
        protected override void AddHostObject(StringBuilder javaScript)
        {
            // Add jalsaren object to JavaScript, forward all calls to boundObject and use dispatch helper for callbacks
            javaScript.AppendLine("window.jalsaren = new Object();" +
                "window.jalsaren.getPreferredOutlookClientVersion = function() { return window.chrome?.webview?.hostObjects.sync.jalsaren.getPreferredOutlookClientVersion(); };" +
                "window.jalsaren.getTimeZone = function() { return window.chrome?.webview?.hostObjects.sync.jalsaren.getTimeZone(); };" +
                "window.jalsaren.getInitialCountry = function() { return window.chrome?.webview?.hostObjects.sync.jalsaren.getInitialCountry(); };" +
                "window.jalsaren.getHostingUrl = function() { return window.chrome?.webview?.hostObjects.sync.jalsaren.getHostingUrl(); };" +
                "window.jalsaren.cancel = function() { window.chrome?.webview?.hostObjects.sync.jalsaren.cancel(); };" +
                "window.jalsaren.start = function() { window.chrome?.webview?.hostObjects.sync.jalsaren.start(); };" +
                "window.jalsaren.minimize = function() { window.chrome?.webview?.hostObjects.sync.jalsaren.minimize(); };" +
                "window.jalsaren.sendError = function() { window.chrome?.webview?.hostObjects.sync.jalsaren.sendError(); };" +
                "window.jalsaren.saveApplicationSetting = function(name, value) { window.chrome?.webview?.hostObjects.sync.jalsaren.saveApplicationSetting(name, value); };" +
                "window.jalsaren.login = function(callback, webServiceUrl, userName) { window.chrome?.webview?.hostObjects.sync.jalsaren.login(callback, webServiceUrl, userName); };" +
                "window.jalsaren.getClientMachineIdentifier = function(jalsaRenWebServiceUrl) { return window.chrome?.webview?.hostObjects.sync.jalsaren.getClientMachineIdentifier(jalsaRenWebServiceUrl); };" +
                "window.jalsaren.getClientMachineName = function() { return window.chrome?.webview?.hostObjects.sync.jalsaren.getClientMachineName(); };" +
                "window.jalsaren.setWindowSize = function(width, height) { window.chrome?.webview?.hostObjects.sync.jalsaren.setWindowSize(width, height); };" +
                "window.jalsaren.setLanguage = function(language) { window.chrome?.webview?.hostObjects.sync.jalsaren.setLanguage(language); };" +
                "window.jalsaren.isOffline = function() { return window.chrome?.webview?.hostObjects.sync.jalsaren.isOffline(); };" +
                "window.jalsaren.isOutlookClient = function() { return window.chrome?.webview?.hostObjects.sync.jalsaren.isOutlookClient(); };" +
                "window.jalsaren.shouldUseOAuth = function() { return window.chrome?.webview?.hostObjects.sync.jalsaren.shouldUseOAuth(); };" +
                "window.jalsaren.createLocalDatabase = function(databaseSelectionOption, jalsaRenWebServiceUrl, username, password, rememberPassword, databaseLanguage) { window.chrome?.webview?.hostObjects.sync.jalsaren.createLocalDatabase(databaseSelectionOption, jalsaRenWebServiceUrl, username, password, rememberPassword, databaseLanguage); };" +
                "window.jalsaren.importSampleData = function(databaseLanguage) { window.chrome?.webview?.hostObjects.sync.jalsaren.importSampleData(databaseLanguage); };" +
                "window.jalsaren.isUrlSecure = function(url, callback) { window.chrome?.webview?.hostObjects.sync.jalsaren.isUrlSecure(url, callback); };" +
                "window.jalsaren.checkLogin = function(jalsaRenWebServiceUrl, username, password, callback) { window.chrome?.webview?.hostObjects.sync.jalsaren.checkLogin(jalsaRenWebServiceUrl, username, password, callback); };" +
                "window.jalsaren.checkWebService = function(jalsaRenWebServiceUrl, callback) { window.chrome?.webview?.hostObjects.sync.jalsaren.checkWebService(jalsaRenWebServiceUrl, callback); };" +
                "window.jalsaren.tryToAuthorize = function(jalsaRenWebServiceUrl, username, callback) { window.chrome?.webview?.hostObjects.sync.jalsaren.tryToAuthorize(jalsaRenWebServiceUrl, username, callback); };" +
                "window.jalsaren.changePassword = function(jalsaRenWebServiceUrl, username, oldPassword, newPassword, callback) { window.chrome?.webview?.hostObjects.sync.jalsaren.changePassword(jalsaRenWebServiceUrl, username, oldPassword, newPassword, callback); };" +
                "window.jalsaren.importFromOutlook = function(sync, createCompanies, categoryName) { window.chrome?.webview?.hostObjects.sync.jalsaren.importFromOutlook(sync, createCompanies, categoryName); };" +
                "window.jalsaren.importFromExcel = function() { window.chrome?.webview?.hostObjects.sync.jalsaren.importFromExcel(); };" +
                "window.jalsaren.getLocalDatabaseCreationProgress = function() {" +
                    "const proxy = window.chrome?.webview?.hostObjects.sync.jalsaren.getLocalDatabaseCreationProgress();" +
                    "const item = new Object();" +
                    "item.hasErrorOccured = proxy.getHostProperty('HasErrorOccured');" +
                    "item.isFinished = proxy.getHostProperty('IsFinished');" +
                    "item.progressMessage = proxy.getHostProperty('ProgressMessage');" +
                    "item.progressStage = proxy.getHostProperty('ProgressStage');" +
                    "return item;" +
                "};");
        }

        /// <summary>
        /// Runs the action on the thread pool and returns at once, so the page's synchronous host
        /// call does not block while the work runs.
        /// </summary>
        private static void RunTask(Action action)
        {
            System.Threading.Tasks.Task.Run(new Action(() =>
            {
                try
                {
                    action.Invoke();
                }
                catch (Exception ex)
                {
                    // Exceptions are logged and swallowed; if the action throws before it invokes
                    // its JavaScript callback, the page never receives a callback.
                    Logger.LogError("RunTask failed", ex);
                }
            }));
        }

        /// <summary>
        /// COM visible with an AutoDual class interface so WebView2 can expose it to script; its
        /// public methods are the targets of the window.jalsaren functions built in AddHostObject.
        /// </summary>
        [ClassInterface(ClassInterfaceType.AutoDual)]
        [ComVisible(true)]
        public class BoundObject
        {
            /// <summary>
            /// The dialog supplies the UI thread for SafeInvoke and BeginInvoke, the owner for
            /// message boxes and the isOffline flag.
            /// </summary>
            private readonly SignUpDialog dialog;

            /// <summary>
            /// Shared by every import and database step, so GetLocalDatabaseCreationProgress always
            /// reports whichever step ran last.
            /// </summary>
            private readonly SignUpProgressReporter progressReporter;

            /// <summary>
            /// Set by RunTaskInBackground when a background action throws or its task faults;
            /// nothing here ever clears it again.
            /// </summary>
            private bool hasErrorOccured;

            /// <summary>
            /// Cleared by ImportSampleData and ImportFromOutlook before they start, and set by
            /// RunTaskInBackground when its work completes.
            /// </summary>
            private bool isFinished;

            /// <summary>
            /// username, accessToken and webServiceUrl are filled by TryToAuthorize or Login, and
            /// CreateLocalDatabase uses them in place of the page's values whenever accessToken is
            /// not empty.
            /// </summary>
            private string username;

            private string accessToken;

            private string webServiceUrl;

            public bool HasErrorOccured => hasErrorOccured;

            public bool IsFinished => isFinished;


            public BoundObject(SignUpDialog dialog)
            {
                if (dialog == null)
                {
                    throw new ArgumentNullException("dialog");
                }

                this.dialog = dialog;
                progressReporter = new SignUpProgressReporter(dialog);
            }

            /// <summary>
            /// Posted with BeginInvoke so the host call returns immediately; the form is hidden
            /// before it is closed.
            /// </summary>
            private void Close() => dialog.BeginInvoke(new MethodInvoker(() =>
            {
                dialog.Hide();
                dialog.Close();
            }));

            /// <summary>
            /// Posted to the UI thread; does nothing if the window is already minimized.
            /// </summary>
            public void Minimize() => dialog.BeginInvoke(new MethodInvoker(() =>
            {
                if (dialog.WindowState == FormWindowState.Minimized)
                {
                    return;
                }

                dialog.WindowState = FormWindowState.Minimized;
            }));

            public void Cancel()
            {
                Close();
            }

            /// <summary>
            /// Asks the main window to show the Contacts folder before this dialog closes.
            /// </summary>
            public void Start()
            {
                ShowContactsFolder();
                Close();
            }

            /// <summary>
            /// Runs on the dialog's thread through SafeInvoke and opens a mail containing the error
            /// log.
            /// </summary>
            public void SendError() => dialog.SafeInvoke(new MethodInvoker(() =>
            {
                SendLogByEmailHelper.CreateAndDisplayMailWithErrorLog();
            }));

            public bool IsOffline()
            {
                return dialog.isOffline;
            }

            public string GetPreferredOutlookClientVersion()
            {
                return ApplicationSettings.AssemblyVersion;
            }

            public string GetAcceptedEulaText(string url)
            {
                return SignUpHelper.GetAcceptedEulaText(url);
            }

            public string GetTimeZone()
            {
                return TimeZoneInfo.Local.Id;
            }

            /// <summary>
            /// Region code from the user's regional settings, used by the page as its starting
            /// country.
            /// </summary>
            public string GetInitialCountry()
            {
                var regionalSettings = new RegionalSettings();

                return regionalSettings.RegionTwoLetterISO;
            }

            /// <summary>
            /// The url check throws on the calling thread before anything is queued; the check
            /// itself runs on the thread pool and passes a single boolean to the callback.
            /// </summary>
            public void IsUrlSecure(string url, object callback)
            {
                if (string.IsNullOrEmpty(url))
                {
                    throw new ArgumentNullException("url");
                }

                RunTask(() =>
                {
                    var signInHelper = new SignInHelper(dialog);
                    bool isUrlSecure = signInHelper.CheckConnection(url);
                    IDispatchHelper.InvokeDispMethod(callback, null, isUrlSecure);
                });
            }

            /// <summary>
            /// Null while the online page is in use; only the offline page receives the fixed
            /// hosting service address.
            /// </summary>
            public string GetHostingUrl()
            {
                if (!dialog.isOffline)
                {
                    return null;
                }

                return "https://hosting.example/HostingDaemon/HostingService.svc";
            }

            /// <summary>
            /// accessToken is an out target, so the field is overwritten on every call whether or
            /// not authorization succeeds; the user name and service address are stored only on
            /// success.
            /// </summary>
            private bool TryToAuthorize(string webServiceUrl, string userName = null, bool userNameForced = false, bool loginPromptForced = false)
            {
                var authorizeDialogHelper = new AuthorizeDialogHelper(dialog);
                bool cancelled;
                if (authorizeDialogHelper.TryToAuthorize(out accessToken, out cancelled, webServiceUrl, userName, userNameForced, loginPromptForced,
                        null, false, false, dialog, "olc"))
                {
                    // The stored user name comes from the token, not from the userName argument.
                    username = AuthorizationHelper.IntrospectUserName(webServiceUrl, accessToken);
                    this.webServiceUrl = webServiceUrl;
                    return true;
                }

                return false;
            }

            /// <summary>
            /// Page entry point: the given user name is forced and the login prompt is not, and the
            /// callback receives one boolean.
            /// </summary>
            public void TryToAuthorize(string webServiceUrl, string userName, object callback)
            {
                RunTask(() =>
                {
                    bool success = TryToAuthorize(webServiceUrl, userName, true, false);
                    IDispatchHelper.InvokeDispMethod(callback, null, new object[1] { success });
                });
            }

            /// <summary>
            /// Checks that the address answers with a version and supports OAuth, then authorizes
            /// with a forced login prompt; the callback gets the CheckWebServiceResponseCode as an
            /// int.
            /// </summary>
            public void CheckWebService(string jalsaRenWebServiceUrl, object callback)
            {
                if (string.IsNullOrEmpty(jalsaRenWebServiceUrl))
                {
                    throw new ArgumentNullException("jalsaRenWebServiceUrl");
                }

                RunTask(() =>
                {
                    // The check runs on the dialog thread through SafeInvoke because it can show
                    // an error box or the authorization dialog; only the wait happens on the pool
                    // thread.
                    var responseCode = (CheckWebServiceResponseCode)dialog.SafeInvoke(new Func<CheckWebServiceResponseCode>(() =>
                    {
                    Version wsVersion;
                    try
                    {
                        // Any failure to reach the service or parse its version string ends in the
                        // catch below, which reports Invalid.
                        wsVersion = new Version((Connection.GetInfo(jalsaRenWebServiceUrl)).WebServiceVersion);
                    }
                    catch (Exception ex)
                    {
                        Logger.LogError("Unable to get WebService '" + jalsaRenWebServiceUrl + "' info", ex);
                        MessageBoxHelper.Error(dialog, ResourceManager.GetResourceString("WrongWSAddress"));
                        return CheckWebServiceResponseCode.Invalid;
                    }

                    // A service whose version lacks OAuth support tells the page to switch to the
                    // legacy login.
                    if (!wsVersion.SupportsOAuth())
                    {
                        return CheckWebServiceResponseCode.UseLegacyLogin;
                    }

                    if (TryToAuthorize(jalsaRenWebServiceUrl, null, false, true))
                    {
                        return CheckWebServiceResponseCode.Success;
                    }

                    return CheckWebServiceResponseCode.Invalid;
                    }));
                    // Sent as an int, so the enum's order is what the page sees: Success 0,
                    // Invalid 1, UseLegacyLogin 2.
                    IDispatchHelper.InvokeDispMethod(callback, null, new object[1] { (int)responseCode });
                });
            }

            /// <summary>
            /// Every argument is checked on the calling thread, so an empty value throws back into
            /// the page's call before any work is queued.
            /// </summary>
            public void CheckLogin(string jalsaRenWebServiceUrl, string username, string password, object callback)
            {
                if (string.IsNullOrEmpty(jalsaRenWebServiceUrl))
                {
                    throw new ArgumentNullException("jalsaRenWebServiceUrl");
                }

                if (string.IsNullOrEmpty(username))
                {
                    throw new ArgumentNullException("username");
                }

                if (string.IsNullOrEmpty(password))
                {
                    throw new ArgumentNullException("password");
                }

                if (callback == null)
                {
                    throw new ArgumentNullException("callback");
                }

                RunTask(() =>
                {
                    // Credentials are checked on the dialog thread; SignUpHelper may change the
                    // user name through ref, but only the result code is passed on.
                    var responseCode = (CheckLoginResponseCode)dialog.SafeInvoke(new Func<CheckLoginResponseCode>(() =>
                    {
                        ServiceInfo serviceInfo;
                        // Invalid credentials give Invalid; valid ones with an expired password
                        // give ForcePasswordChange; otherwise Success.
                        if (!SignUpHelper.CheckLoginCredentials(dialog, jalsaRenWebServiceUrl, ref username, password, out serviceInfo, out var passwordIsExpired))
                        {
                            return CheckLoginResponseCode.Invalid;
                        }

                        if (passwordIsExpired)
                        {
                            return CheckLoginResponseCode.ForcePasswordChange;
                        }

                        return CheckLoginResponseCode.Success;
                    }));
                    // The callback receives the code as an int: Success 0, Invalid 1,
                    // ForcePasswordChange 2.
                    IDispatchHelper.InvokeDispMethod(callback, null, new object[1] { (int)responseCode });
                });
            }

            /// <summary>
            /// Same argument checks as CheckLogin; the callback receives true only when the
            /// password change went through.
            /// </summary>
            public void ChangePassword(string jalsaRenWebServiceUrl, string username, string oldPassword, string newPassword, object callback)
            {
                if (string.IsNullOrEmpty(jalsaRenWebServiceUrl))
                {
                    throw new ArgumentNullException("jalsaRenWebServiceUrl");
                }

                if (string.IsNullOrEmpty(username))
                {
                    throw new ArgumentNullException("username");
                }

                if (string.IsNullOrEmpty(oldPassword))
                {
                    throw new ArgumentNullException("oldPassword");
                }

                if (string.IsNullOrEmpty(newPassword))
                {
                    throw new ArgumentNullException("newPassword");
                }

                if (callback == null)
                {
                    throw new ArgumentNullException("callback");
                }

                RunTask(() =>
                {
                    bool passwordChanged = (bool)dialog.SafeInvoke(new Func<bool>(() =>
                    {
                        bool result;
                        string errorMessage;
                        // On failure the helper's error message is shown as a warning before false
                        // is returned.
                        if (!new SignInHelper(dialog).ChangeUserAccountPassword(jalsaRenWebServiceUrl, username, oldPassword, newPassword, out errorMessage))
                        {
                            MessageBoxHelper.Warn(dialog, errorMessage);
                            result = false;
                        }
                        else
                        {
                            result = true;
                        }
                        return result;
                    }));
                    IDispatchHelper.InvokeDispMethod(callback, null, new object[1] { passwordChanged });
                });
            }

            /// <summary>
            /// Applies the page's requested client size, scaled for DPI, and re-centres the window.
            /// </summary>
            public void SetWindowSize(int width, int height)
            {
                dialog.SafeInvoke(new MethodInvoker(() =>
                {
                    // Example: with the client area at 800 by 600 and a scaled request of 805 by
                    // 605 both differences are 5, so nothing changes; a request of 805 by 600
                    // gives 5 and 0 and is applied.
                    var size = new Size(width.GetDpiScaledSize(), height.GetDpiScaledSize());
                    int widthDiff = size.Width - dialog.ClientSize.Width;
                    int heightDiff = size.Height - dialog.ClientSize.Height;

                    // sometimes the web view wants to resize slightly and mess up
                    if (widthDiff == heightDiff && Math.Abs(heightDiff) < 10)
                    {
                        return;
                    }

                    // Centring follows the resize so the new size is placed in the middle of the
                    // screen.
                    dialog.ClientSize = size;
                    dialog.CenterToScreen();
                }));
            }

            /// <summary>
            /// Runs entirely on the dialog thread; once the import dialog is shown, this dialog is
            /// hidden and later closed instead of reappearing.
            /// </summary>
            public void ImportFromExcel() => dialog.SafeInvoke(new MethodInvoker(() =>
            {
                var dialogClosedWithImportStart = false;

                try
                {
                    // An empty path means no file was chosen; the finally block then shows this
                    // dialog again.
                    string filePath = DataImport.ImportManager.GetExcelFileForImport(null);
                    if (string.IsNullOrEmpty(filePath))
                    {
                        return;
                    }

                    Cursor.Current = Cursors.WaitCursor;
                    using (IUserLicenseLocalItemStore itemStore = DataStorage.CreateCachedItemStore())
                    {
                        IImportServicesFactory factory = DataImport.ImportManager.CreateImportServicesFactory("Contacts");
                        using (var importDataDialog = new DataImport.DataImportDialog(filePath, itemStore, factory, dialog.Size, dialog.Location))
                        {
                            // Once the import dialog appears, this dialog is hidden and the flag
                            // tells the finally block to close it rather than show it.
                            importDataDialog.Shown += (sender, e) =>
                            {
                                importDataDialog.BeginInvoke(new MethodInvoker(dialog.Hide));
                                dialogClosedWithImportStart = true;
                            };
                            // Closing after the import finished or failed opens the Contacts
                            // folder; closing at any other state asks for confirmation and keeps
                            // the dialog open unless the answer is Yes.
                            importDataDialog.FormClosing += (sender, args) =>
                            {
                                switch (importDataDialog.CurrentDialogState)
                                {
                                    case DataImport.DataImportDialog.DialogState.Finished:
                                    case DataImport.DataImportDialog.DialogState.ErrorOccured:
                                        ShowContactsFolder();
                                        break;
                                    default:
                                        // The |= keeps a cancel already requested by another
                                        // handler.
                                        args.Cancel |= MessageBoxHelper.Ask(this.GetResourceString("DataImportCancelPrompt")
                                            , MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) != DialogResult.Yes;
                                        break;
                                }
                            };
                            // Blocks until the import dialog closes; the owner is this dialog even
                            // while it is hidden.
                            importDataDialog.ShowDialog(dialog);

                        }
                    }//using(IUserLicenseLocalStore)
                }
                finally
                {
                    // The flag is false when no file was chosen, when an exception occurred before
                    // the import dialog appeared, or when it never showed.
                    if (!dialogClosedWithImportStart)
                    {
                        dialog.Show();
                    }
                    else
                    {
                        dialog.Close();
                    }
                }
            }));

            /// <summary>
            /// IsOutlookClient and ShouldUseOAuth always answer true to the page.
            /// </summary>
            public bool IsOutlookClient() => true;

            public bool ShouldUseOAuth() => true;

            public string GetClientMachineIdentifier(string jalsaRenWebServiceUrl)
            {
                return Connection.GetClientIdentification(jalsaRenWebServiceUrl);
            }

            public string GetClientMachineName()
            {
                return Environment.MachineName;
            }

            /// <summary>
            /// Stores a setting the page sends into the user's registry settings; only string and
            /// int values are accepted and anything else throws.
            /// </summary>
            public void SaveApplicationSetting(string name, object value)
            {
                if (string.IsNullOrEmpty(name))
                {
                    throw new ArgumentNullException("name");
                }

                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                if (value is string stringValue)
                {
                    RegistrySettings.SaveUserSetting(name, stringValue, @"Software\Memos\jalsaRen Outlook Client\jalsaRenSettings", false);
                }
                else if (value is int intValue)
                {
                    RegistrySettings.SaveUserSetting(name, intValue, @"Software\Memos\jalsaRen Outlook Client\jalsaRenSettings");
                }
                else
                {
                    // The exception goes back into the page's synchronous call.
                    throw new NotImplementedException($"Unknown application setting value type '{value.GetType()}'");
                }
            }

            /// <summary>
            /// Blocks until the initial synchronization finishes, reporting through the shared
            /// progress reporter.
            /// </summary>
            private void WaitForSync()
            {
                SignUpHelper.WaitForInitialSynchronization(progressReporter);
            }

            /// <summary>
            /// The action runs on a new STA thread that the background task waits for with Join, so
            /// completion is reported only after the action returns.
            /// </summary>
            private void RunTaskInBackground(Action action) => dialog.SafeInvoke(new MethodInvoker(() =>
            {
                var task = new GuiBackgroundTask<object>();
                task.RunTaskInBackground(() =>
                {
                    Thread.RunInNewThread(new System.Threading.ThreadStart(() =>
                    {
                        try
                        {
                            action.Invoke();
                        }
                        catch (Exception ex)
                        {
                            Logger.LogError("Background action failed", ex);
                            // An exception inside the action is caught here, so the task itself
                            // still completes normally and only this flag records the failure.
                            hasErrorOccured = true;
                        }
                    }), System.Threading.ApartmentState.STA).Join();
                    return true;
                }, x =>
                {
                    // Covers failures outside the action, such as starting or joining the thread.
                    if (x.Status == System.Threading.Tasks.TaskStatus.Faulted)
                    {
                        Logger.LogError("Background action ended with error result", x.Exception);
                        hasErrorOccured = true;
                    }

                    // Set whether or not an error occurred; the page tells the two apart with
                    // hasErrorOccured.
                    isFinished = true;
                });
            }));

            /// <summary>
            /// Clears isFinished before starting, so a poll shows the import as running until
            /// RunTaskInBackground completes.
            /// </summary>
            public void ImportSampleData(string databaseLanguage)
            {
                isFinished = false;
                RunTaskInBackground(() =>
                {
                    WaitForSync();
                    ImportSampleDataInternal(databaseLanguage);
                });
            }

            private void ImportSampleDataInternal(string databaseLanguage)
            {
                var importer = new BasicVersionDataImporter.Importer();
                var sampleDataImporter = new SampleDataImporter(importer, progressReporter);
                sampleDataImporter.ImportSampleData(databaseLanguage, true);
            }

            /// <summary>
            /// The page's sync flag is saved as AutomaticContactSynchronization before the wait for
            /// the initial synchronization.
            /// </summary>
            public void ImportFromOutlook(bool automaticContactSynchronization, bool createCompanies, string categories)
            {
                isFinished = false;
                RunTaskInBackground(() =>
                {
                    ApplicationSettings.AutomaticContactSynchronization = automaticContactSynchronization;

                    WaitForSync();
                    // Categories are split on ", " exactly: "A, B" gives two categories, "A,B"
                    // stays one, and null or empty means no category filter.
                    SynchronizeContacts(
                        createCompanies,
                        string.IsNullOrEmpty(categories)
                            ? null
                            : categories.Split(new string[] { ", " }, StringSplitOptions.RemoveEmptyEntries));
                });
            }

            /// <summary>
            /// Opens a cached item store for the configured database, optionally sets company
            /// creation, then synchronizes contacts with progress reporting; the store is disposed
            /// afterwards.
            /// </summary>
            private void SynchronizeContacts(bool? createCompanies = null, string[] categories = null)
            {
                using (var itemStore = DataStorage.CreateCachedItemStore(true, ApplicationSettings.DatabaseConnectionString) as IOutlookItemStore)
                {
                    // Null leaves the company creation setting as it is; CreateLocalDatabase calls
                    // this way.
                    if (createCompanies != null)
                    {
                        (new GlobalSettingsManager(itemStore)).CreateCompanyWhileImportingContactFromOutlook =
                            createCompanies.Value;
                    }

                    SignUpHelper.SynchronizeContacts(progressReporter, itemStore, categories);

                }//using (itemStore)
            }

            /// <summary>
            /// Creates the local database, signals initialization finished, then fills it as
            /// chosen; the option arrives as the int value of DatabaseSelectionOptions.
            /// </summary>
            public void CreateLocalDatabase(int databaseSelectionOption, string jalsaRenWebServiceUrl,
                string username, string password, bool rememberPassword, string databaseLanguage)
            {
                // After TryToAuthorize or Login has produced a token, the stored user and service
                // address replace the page's values and the password is dropped in favour of the
                // token.
                if (!string.IsNullOrEmpty(accessToken))
                {
                    username = this.username;
                    jalsaRenWebServiceUrl = webServiceUrl;
                    password = null;
                }

                // Unlike the import calls, isFinished is not cleared first, so it keeps any
                // earlier value until this work completes.
                RunTaskInBackground(() =>
                {
                    SignUpHelper.ReportCreatingLocalDatabase(progressReporter);

                    ServiceInfo serviceInfo = SignUpHelper.GetWebServiceInfo(jalsaRenWebServiceUrl, username, password, accessToken);
                    SignUpHelper.CreateLocalDatabase(progressReporter, serviceInfo, jalsaRenWebServiceUrl,
                        username, password, rememberPassword, accessToken, dialog, dialog);

                    // Signalled as soon as the database exists, before any sample data or Outlook
                    // import runs.
                    dialog.OnInitializationFinished();

                    // Option 0 (BlankDatabase) stops here; 1 imports sample data and 2
                    // synchronizes Outlook contacts, each after the initial synchronization.
                    if (databaseSelectionOption == (int)DatabaseSelectionOptions.BlankDatabase)
                    {
                        return;
                    }

                    WaitForSync();

                    var databaseSelection = (DatabaseSelectionOptions)databaseSelectionOption;
                    switch (databaseSelection)
                    {
                        case DatabaseSelectionOptions.SampleData:
                            ImportSampleDataInternal(databaseLanguage);
                            break;
                        case DatabaseSelectionOptions.ImportFromOutlook:
                            SynchronizeContacts();
                            break;
                        default:
                            // Any other value throws inside the background action, which
                            // RunTaskInBackground logs and records as an error.
                            throw new NotImplementedException($"Unknown option '{databaseSelectionOption}'");
                    }
                });
            }

            /// <summary>
            /// Returns null until some step has reported a stage, which lets the page wait for the
            /// first progress report.
            /// </summary>
            public ProgressItem GetLocalDatabaseCreationProgress()
            {
                if (string.IsNullOrEmpty(progressReporter.ProgressStage))
                {
                    return null;
                }

                return new ProgressItem(isFinished, hasErrorOccured, progressReporter.ProgressStage, progressReporter.ProgressMessage);
            }

            /// <summary>
            /// Saves the culture setting and switches the current UI culture to it.
            /// </summary>
            public void SetLanguage(string language)
            {
                ApplicationSettings.Culture = language;
                ApplicationSettings.SetCurrentUICulture(language);
            }

            /// <summary>
            /// Authorizes with a forced login prompt and reports a LoginResponseCode as an int; any
            /// exception becomes Invalid, so the callback is always invoked.
            /// </summary>
            public void Login(object callback, string webServiceUrl = null, string userName = null)
            {
                RunTask(() =>
                {
                    LoginResponseCode responseCode;
                    try
                    {
                        AuthorizeDialogHelper authorizeDialogHelper = new AuthorizeDialogHelper(dialog);
                        // The cancelled flag is discarded; a cancelled login simply counts as
                        // Invalid.
                        if (!authorizeDialogHelper.TryToAuthorize(out accessToken, out _, webServiceUrl, userName, false, true,
                                null, false, false, dialog, "olc"))
                        {
                            responseCode = LoginResponseCode.Invalid;
                        }
                        else if (!accessToken.Contains("."))
                        {
                            Logger.LogError("Access token does not contain WS URL");
                            responseCode = LoginResponseCode.Invalid;
                        }
                        else
                        {
                            // The returned token must contain a dot; it is split into the token
                            // itself, the service address and the user name, all stored on this
                            // object.
                            AuthorizeDialogHelper.ExtractReferenceAccessToken(ref accessToken, out this.webServiceUrl, out username);
                            Version lastWebServiceVersion = new Version(Connection.GetInfo(this.webServiceUrl).WebServiceVersion);
                            Version currentWebServiceVersion = new Version(ApplicationSettings.Version);

                            // When the server build differs from ApplicationSettings.Version,
                            // plain Success is returned without checking admin rights, contacts or
                            // licence.
                            if (!lastWebServiceVersion.EqualsBuild(currentWebServiceVersion))
                            {
                                responseCode = LoginResponseCode.Success;
                            }
                            else
                            {
                                bool isFreeVersion = true;
                                bool showImportOptions = false;
                                // Example: an admin whose last login is 10 seconds old, with 0
                                // contacts and a Free licence, gets SuccessContinueWithImportFree,
                                // which the page receives as 4.
                                responseCode = AuthorizeDialogHelper.DoWithNewWebServiceConnection(connection =>
                                {
                                    // Only admins can trigger the import options; for other users
                                    // showImportOptions stays false.
                                    if (connection.IsAdmin)
                                    {
                                        // A null last login, or one at most 30 seconds ago (a time
                                        // in the future also passes), counts as a fresh
                                        // registration.
                                        var userLastLoginTimeResponse = connection.WebService.ExecuteScalar(connection.SID, "jalsaRenSP_GetUserLastLoginTime", connection.UserID, 0);
                                        if (userLastLoginTimeResponse.ReturnCode != jalsaRen.Core.jalsaRenWS.enReturnCode.rcSuccess)
                                        {
                                            throw new jalsaRenWebServiceException("Unable to get user last login time", userLastLoginTimeResponse);
                                        }

                                        //the user has just registered
                                        if (userLastLoginTimeResponse.Result == null
                                            || 30 >= (DateTime.UtcNow - (DateTime)userLastLoginTimeResponse.Result).TotalSeconds)
                                        {
                                            showImportOptions = true;
                                        }
                                    }

                                    //Contacts folder items count
                                    var contactCountResponse = connection.WebService.GetItemCount(connection.SID, "Contacts");
                                    // A failed count or licence query throws, and the outer catch
                                    // turns that into Invalid.
                                    if (contactCountResponse.ReturnCode != jalsaRen.Core.jalsaRenWS.enReturnCode.rcSuccess)
                                    {
                                        throw new jalsaRenWebServiceException("Unable to get Contacts count", contactCountResponse);
                                    }
                                    // Import options are offered only while the Contacts folder on
                                    // the server is still empty.
                                    showImportOptions &= contactCountResponse.Count == 0;

                                    //License info
                                    var licensingInfoResponse = connection.WebService.GetLicenseInfo(connection.SID.ToString());
                                    if (licensingInfoResponse.ReturnCode != jalsaRen.Core.jalsaRenWS.enReturnCode.rcSuccess)
                                    {
                                        throw new jalsaRenWebServiceException("Unable to get License info", licensingInfoResponse);
                                    }
                                    isFreeVersion = licensingInfoResponse.BusinessType == jalsaRen.Core.jalsaRenWS.BusinessType.Free;

                                    //return code
                                    if (!showImportOptions)
                                    {
                                        // Returned codes in enum order: Success 0, SuccessFree 1,
                                        // SuccessContinueWithImport 3,
                                        // SuccessContinueWithImportFree 4.
                                        if (isFreeVersion)
                                        {
                                            return LoginResponseCode.SuccessFree;
                                        }

                                        return LoginResponseCode.Success;
                                    }

                                    if (isFreeVersion)
                                    {
                                        return LoginResponseCode.SuccessContinueWithImportFree;
                                    }

                                    return LoginResponseCode.SuccessContinueWithImport;

                                }, this.webServiceUrl, username, accessToken);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.LogError("Unable to finish login", ex);
                        responseCode = LoginResponseCode.Invalid;
                    }

                    // Invalid is sent as 2.
                    IDispatchHelper.InvokeDispMethod(callback, null, (int)responseCode);
                });
            }

            /// <summary>
            /// Sends a remote command asking the main window to show itself and select the Contacts
            /// folder.
            /// </summary>
            private void ShowContactsFolder()
            {
                // The command's parameters take a callback; an empty local function fills that
                // slot.
                void UpdateRibbonsFolderViewsGroupsCallback() { }

                var folderParameters = new Hashtable()
                {
                    { "FolderName", "Contacts" },
                    { "Callback", new Action(UpdateRibbonsFolderViewsGroupsCallback) }
                };

                Remoting.RemoteObjectCaller.ExecuteCommand(Core.Enums.RemoteCommands.ShowMainWindowAndSelectFolderByName, folderParameters);
            }
        }

        /// <summary>
        /// Returned to the page as a COM object; the JavaScript wrapper reads these four properties
        /// by name with getHostProperty, so renaming one breaks the page.
        /// </summary>
        [ClassInterface(ClassInterfaceType.AutoDual)]
        [ComVisible(true)]
        public class ProgressItem
        {
            public bool HasErrorOccured { get; private set; }

            public bool IsFinished { get; private set; }

            public string ProgressStage { get; private set; }

            public string ProgressMessage { get; private set; }


            /// <summary>
            /// A stage is required; GetLocalDatabaseCreationProgress returns null instead of
            /// building an item without one.
            /// </summary>
            public ProgressItem(bool isFinished, bool hasErrorOccured, string progressStage, string progressMessage)
            {
                if (string.IsNullOrEmpty(progressStage))
                {
                    throw new ArgumentNullException("progressStage");
                }

                IsFinished = isFinished;
                HasErrorOccured = hasErrorOccured;
                ProgressStage = progressStage;
                ProgressMessage = progressMessage;
            }
        }

        /// <summary>
        /// Passed to the page as int values in declaration order, so inserting or reordering
        /// members changes what the page receives.
        /// </summary>
        public enum LoginResponseCode
        {
            Success,
            SuccessFree,
            Invalid,
            SuccessContinueWithImport,
            SuccessContinueWithImportFree
        }

        /// <summary>
        /// Sent to the page as an int in declaration order: Success 0, Invalid 1,
        /// ForcePasswordChange 2.
        /// </summary>
        public enum CheckLoginResponseCode
        {
            Success,
            Invalid,
            ForcePasswordChange
        }

        /// <summary>
        /// Sent to the page as an int in declaration order: Success 0, Invalid 1, UseLegacyLogin 2.
        /// </summary>
        public enum CheckWebServiceResponseCode
        {
            Success,
            Invalid,
            UseLegacyLogin
        }

        /// <summary>
        /// The page passes these as ints to CreateLocalDatabase: BlankDatabase 0, SampleData 1,
        /// ImportFromOutlook 2.
        /// </summary>
        public enum DatabaseSelectionOptions
        {
            BlankDatabase,
            SampleData,
            ImportFromOutlook
        }

        /// <summary>
        /// Keeps only the latest stage and message for the page to poll and ignores percentages;
        /// questions and messages are shown on the dialog thread.
        /// </summary>
        private class SignUpProgressReporter : IStageProgressReporter, IProgressReporter
        {
            private readonly SignUpDialog dialog;

            public string ProgressMessage { get; private set; }

            public string ProgressStage { get; private set; }


            public SignUpProgressReporter(SignUpDialog dialog)
            {
                this.dialog = dialog;
            }

            /// <summary>
            /// The message box runs through SafeInvoke and the answer is returned through the
            /// captured result; anything other than Yes is false.
            /// </summary>
            public bool Ask(string message)
            {
                bool result = false;
                dialog.SafeInvoke(new MethodInvoker(() =>
                {
                    result = (MessageBoxHelper.Ask(dialog, message, MessageBoxIcon.Question,
                            MessageBoxDefaultButton.Button1) == DialogResult.Yes);
                }));
                return result;
            }

            public void Error(string message) => dialog.SafeInvoke(new MethodInvoker(delegate
            {
                MessageBoxHelper.Error(dialog, message);
            }));

            public void Inform(string message) => dialog.SafeInvoke(new MethodInvoker(delegate
            {
                MessageBoxHelper.Inform(dialog, message, MessageBoxButtons.OK);
            }));


            /// <summary>
            /// Only the message changes; the stage stays as last reported and the percentage is
            /// dropped.
            /// </summary>
            public void ReportProgress(int percent, string text = null)
            {
                ProgressMessage = text;
            }

            public void ReportProgress(string stage, string text)
            {
                ProgressStage = stage;
                ProgressMessage = text;
            }

            /// <summary>
            /// The percentage is dropped; the stage and message are stored as in the two-argument
            /// overload.
            /// </summary>
            public void ReportProgress(string stage, int percent, string text)
            {
                ReportProgress(stage, text);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets the base layout: a fixed 1280 by 720 client area centred on screen with no control
        /// box, which LoadUrl and SetWindowSize may later change.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1280, 720);
            this.ControlBox = false;
            this.FormBorderEffect = DevExpress.XtraEditors.FormBorderEffect.None;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.IconOptions.ShowIcon = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SignUpDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.TransparencyKey = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(215)))), ((int)(((byte)(216)))));
            this.ResumeLayout(false);

        }
    }
}
