/*
 * Provides an abstract fluent-design dialog whose client area is a WebView2 browser, with a
 * title-bar back button and title item. When the browser core finishes initializing, the base
 * configures settings, subscribes to title, certificate and process-failure events, exposes the
 * subclass's host object to script, registers a startup script and forwards page console output to
 * the logger. Pages talk back through string web messages: move and close requests are handled
 * here and everything else goes to OnWebMessageReceived. Navigation and source events are
 * forwarded to virtual hooks, each wrapped so an exception in a hook is logged rather than raised.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using DevExpress.Utils.Svg;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Commands;
using DevExpress.XtraBars.Docking2010.Customization;
using DevExpress.XtraBars.FluentDesignSystem;
using DevExpress.XtraBars.Helpers;
using DevExpress.XtraBars.Navigation;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars.Ribbon.ViewInfo;
using jalsaRen.Core.Enums;
using jalsaRen.Core.GUI.Common.Helpers;
using jalsaRen.Core.GUI.Extensions;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.Net;
using Image = System.Drawing.Image;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;
using Newtonsoft.Json.Linq;

namespace jalsaRen.Core.GUI.Dialogs
{
    [TypeDescriptionProvider(typeof(AbstractControlDescriptionProvider<WebView2DialogBase, FluentDesignFormBase>))]
    public abstract class WebView2DialogBase : FluentDesignFormBase
    {
        private IContainer components;
        private AccordionControl accordionControl;
        private FluentDesignFormContainer fluentDesignFormContainer;
        private FluentFormDefaultManager fluentFormDefaultManager;
        protected FluentDesignFormControl fluentDesignFormControl;
        private BarButtonItem barButtonItemBack;
        private BarStaticItem barStaticItemTitle;
        private WebView2 webView2;

        /// <summary>
        /// When null, no host object is registered and no window.jalsaren line is injected.
        /// AddHostObject and InjectScripts each read it separately, so a value that changed between
        /// the two reads would leave registration and script out of step.
        /// </summary>
        protected abstract object HostObject { get; }
        /// <summary>
        /// Read once while the startup script is built; true adds the mousedown drag handler to
        /// every page.
        /// </summary>
        protected abstract bool AllowWindowDrag { get; }

        protected WebView2 WebView2
        {
            get { return this.webView2; }
        }

        /// <summary>
        /// Gets or sets if the back button is shown on the dialog.
        /// </summary>
        [DefaultValue(false)]
        public bool ShowBackButton
        {
            // Only Always counts as shown. The item starts as Never in InitializeComponent, which
            // matches DefaultValue(false).
            get { return barButtonItemBack.Visibility == BarItemVisibility.Always; }
            set { barButtonItemBack.Visibility = value ? BarItemVisibility.Always : BarItemVisibility.Never; }
        }

        #region Constructors

        /// <summary>
        /// Unlike the other constructor, this one does not apply the classic style.
        /// </summary>
        protected WebView2DialogBase()
        {
            this.InitializeComponent();
        }

        public WebView2DialogBase(bool savePosition)
            : base(savePosition)
        {
            this.InitializeComponent();
            // Runs after InitializeComponent, so it sees the created controls.
            this.SetClassicStyle();
        }

        #endregion Constructors

        #region Helper Functions

        /// <summary>
        /// Blocking reachability probe. Null or empty input throws. A null request from the helper,
        /// or any exception while creating the request or getting the response, yields false, and
        /// the exception is logged as a warning. Getting a response yields true, and that response
        /// is disposed at once.
        /// </summary>
        protected bool CheckUrl(string url)
        {
            if (string.IsNullOrEmpty(url))
            {
                throw new ArgumentNullException(nameof(url));
            }

            try
            {
                var request = WebRequestHelper.Create(url);

                if (request == null)
                {
                    return false;
                }

                using (request.GetResponse())
                {
                    return true;
                }
            }
            catch (Exception e)
            {
                Logger.LogWarning("Unable to connect to '" + url + "'", e);
                return false;
            }
        }

        public void SetWindowTitle(string title)
        {
            // Keeps the form text and the title-bar caption the same.
            this.Text = barStaticItemTitle.Caption = title;
        }

        /// <summary>
        /// Routes the base class's title hook through the same two-target setter.
        /// </summary>
        protected override void SetWindowTitle()
        {
            SetWindowTitle(GetWindowTitle());
        }
        #endregion Helper Functions

        #region Action Handlers

        protected virtual void OnBackButtonClick()
        {
        }

        private void barButtonItemBack_ItemClick(object sender, ItemClickEventArgs e)
        {
            OnBackButtonClick();
        }

        #endregion Action Handlers

        #region WebView2

        /// <summary>
        /// On failure this handler only logs, so no settings, handlers, host object, script or
        /// subclass hook are applied. Inside the try, an exception stops the remaining steps and is
        /// logged.
        /// </summary>
        private void webView2_CoreWebView2InitializationCompleted(object sender, CoreWebView2InitializationCompletedEventArgs e)
        {
            if (!e.IsSuccess)
            {
                Logger.LogError("WebView2 initialization failed", e.InitializationException);
                return;
            }

            try
            {
                Logger.LogDebug("WebView2 Runtime loaded with version: " + webView2.CoreWebView2.Environment.BrowserVersionString);

                webView2.CoreWebView2.Settings.AreDefaultContextMenusEnabled = false;
                webView2.CoreWebView2.Settings.AreDevToolsEnabled = ApplicationSettings.AllowShowDevTools;
                webView2.CoreWebView2.Settings.IsStatusBarEnabled = false;

                webView2.CoreWebView2.DocumentTitleChanged += this.DocumentTitleChanged;
                webView2.CoreWebView2.ServerCertificateErrorDetected += this.ServerCertificateErrorDetected;
                webView2.CoreWebView2.ProcessFailed += this.ProcessFailed;

                // The host object is added before the scripts are injected so that window.jalsaren
                // can be bound once a page runs the injected code.
                AddHostObject();

                // InjectScripts and EnableLogging are async void and return at their first await.
                // OnCoreWebView2InitializationCompleted can therefore run before the script is
                // registered, and exceptions after those awaits are not caught by this try.
                InjectScripts();

                EnableLogging();

                OnCoreWebView2InitializationCompleted();
            }
            catch (Exception ex)
            {
                Logger.LogError("Error in CoreWebView2InitializationCompleted event", ex);
            }
        }

        /// <summary>
        /// Subscribes to Console.messageAdded before enabling the Console domain, so messages sent
        /// as soon as it is enabled already have a receiver.
        /// </summary>
        private async void EnableLogging()
        {
            webView2.CoreWebView2.GetDevToolsProtocolEventReceiver("Console.messageAdded").DevToolsProtocolEventReceived += ConsoleMessage;
            await webView2.CoreWebView2.CallDevToolsProtocolMethodAsync("Console.enable", "{}");
        }

        /// <summary>
        /// Maps the DevTools console level to a log level and logs the whole raw JSON. For example,
        /// {"message":{"level":"warning"}} logs as a warning. A level of "error", an unknown level
        /// or a missing "message" object (null level) falls to default and logs as an error.
        /// </summary>
        private void ConsoleMessage(object sender, CoreWebView2DevToolsProtocolEventReceivedEventArgs e)
        {
            if (string.IsNullOrEmpty(e.ParameterObjectAsJson))
            {
                return;
            }

            var parameters = JObject.Parse(e.ParameterObjectAsJson);
            var messageLevel = parameters["message"]?.Value<string>("level");

            var logEntryType = LogEntryType.leError;
            switch (messageLevel)
            {
                case "log":
                case "debug":
                case "info":
                    logEntryType = LogEntryType.leDebug;
                    break;
                case "warning":
                    logEntryType = LogEntryType.leWarning;
                    break;
                default:
                    logEntryType = LogEntryType.leError;
                    break;
            }


            Logger.LogEntry("WebView2: " + e.ParameterObjectAsJson, null, logEntryType);
        }

        /// <summary>
        /// Only logs the reason and exit code; nothing is restarted here.
        /// </summary>
        private void ProcessFailed(object sender, CoreWebView2ProcessFailedEventArgs e)
        {
            Logger.LogError($"{"WebView2:"} Process failed with reason '{e.Reason}' and exit code '{e.ExitCode}'");
        }

        /// <summary>
        /// Handles only CertificateIsInvalid; for other statuses the Action is left unchanged. One
        /// trusted public key is stored, and a match with it allows the certificate without asking.
        /// Otherwise the user is asked with the request's host. On approval the new key replaces
        /// the stored one. On refusal the Action stays unchanged.
        /// </summary>
        private void ServerCertificateErrorDetected(object sender, CoreWebView2ServerCertificateErrorDetectedEventArgs e)
        {
            if (e.ErrorStatus != CoreWebView2WebErrorStatus.CertificateIsInvalid)
            {
                return;
            }

            // SSL certificate error
            string newTrustedCertificatePublicKey = e.ServerCertificate.ToX509Certificate2().GetPublicKeyString();

            if (newTrustedCertificatePublicKey == ApplicationSettings.TrustedCertificatePublicKey) // Certificate already validated
            {
                e.Action = CoreWebView2ServerCertificateErrorAction.AlwaysAllow;
                return;
            }

            // Запрос возможности валидации сертификата пользователем
            SignInHelper helper = new SignInHelper(this);
            if (helper.CanAuthorizeUntrustedCertificate(new Uri(e.RequestUri).Host,
                    newTrustedCertificatePublicKey))
            {
                ApplicationSettings.TrustedCertificatePublicKey = newTrustedCertificatePublicKey;
                e.Action = CoreWebView2ServerCertificateErrorAction.AlwaysAllow;
            }
        }

        /// <summary>
        /// Reads the current title from the core and passes it to the overridable UpdateTitle.
        /// </summary>
        private void DocumentTitleChanged(object sender, object e)
        {
            string title = webView2.CoreWebView2.DocumentTitle;

            UpdateTitle(title);
        }

        protected virtual void UpdateTitle(string title)
        {
            // The product name is appended unless the page title already contains it, e.g. "Tasks"
            // becomes "Tasks | jalsaRen-CRM".
            if (!title.Contains("jalsaRen-CRM")) 
            {
                title += " | jalsaRen-CRM";
            }

            SetWindowTitle(title);
        }

        /// <summary>
        /// Registers the object for script; the StringBuilder overload below writes the matching
        /// binding into the startup script.
        /// </summary>
        private void AddHostObject()
        {
            if (HostObject == null)
            {
                return;
            }

            // The name "jalsaren" must match the hostObjects.sync.jalsaren path used in the
            // injected script.
            WebView2.CoreWebView2.AddHostObjectToScript("jalsaren", HostObject);
        }

        /// <summary>
        /// Subclasses can override this to change or drop the injected binding line. It is called
        /// only when HostObject is non-null.
        /// </summary>
        protected virtual void AddHostObject(StringBuilder javaScript)
        {
            // The sync proxy makes page calls block until the host returns; the optional chaining
            // leaves window.jalsaren undefined outside WebView2.
            javaScript.AppendLine("window.jalsaren = window.chrome?.webview?.hostObjects.sync.jalsaren;");
        }

        /// <summary>
        /// Builds one script in fixed order: host binding, window.close override, then the optional
        /// drag handler. It is registered to run on each document created afterwards, so it affects
        /// later navigations rather than a page that was already loaded.
        /// </summary>
        private async void InjectScripts()
        {
            StringBuilder javaScript = new StringBuilder();

            //  Host object for call methods from JavaScript
            if (HostObject != null)
            {
                AddHostObject(javaScript);
            }

            // Close Window Function
            javaScript.AppendLine(
                "window.close = function() { window.chrome.webview.postMessage('" + WindowCloseRequest + "'); };");

            #region Window Move

            // The force class posts a move for any tag. Otherwise only DIV, MAIN, BODY or FORM
            // targets move the window, and only when their className lacks the ignore marker. Both
            // checks are substring matches, so a BUTTON press does nothing and a DIV with class
            // "panel ignore-ew-window-move" does nothing.
            if (this.AllowWindowDrag)
            {
                javaScript.AppendLine(
                    @"
                    document.addEventListener('DOMContentLoaded', function(event) {
                        document.body.onmousedown = function(e)
                        {
                            if (typeof e.target.className === 'string' && e.target.className.indexOf('" + WindowMoveClassName +
                    @"') !== -1) {
                                window.chrome.webview.postMessage('" + WindowMoveRequest + @"');
                                return;
                            }

                            var tagName = e.target.tagName;
                            if (tagName != 'DIV' && tagName != 'MAIN' && tagName != 'BODY' && tagName != 'FORM')
                                return;

                            if (e.target.className.indexOf('" + WindowMoveDisableIdentifier + @"') !== -1)
                                return;

                            e.preventDefault();

                            window.chrome.webview.postMessage('" + WindowMoveRequest + @"');
                        };
                    });");
            }

            #endregion Window Move

            // Awaited inside an async void method, so a failure here is not seen by the caller's
            // try block.
            await webView2.CoreWebView2.AddScriptToExecuteOnDocumentCreatedAsync(javaScript.ToString());
        }

        protected virtual void OnCoreWebView2InitializationCompleted()
        {
        }

        /// <summary>
        /// Built-in requests are consumed first. All other messages, including empty strings, reach
        /// OnWebMessageReceived.
        /// </summary>
        private void webView2_WebMessageReceived(object sender, CoreWebView2WebMessageReceivedEventArgs e)
        {
            try
            {
                if (TryHandleWebMessage(e))
                {
                    return;
                }

                OnWebMessageReceived(e);
            }
            catch (Exception ex)
            {
                Logger.LogError("Error in WebMessageReceived event", ex);
            }
        }

        /// <summary>
        /// These values are spliced into the injected script, so the page and the switch below
        /// always use the same strings.
        /// </summary>
        private const string WindowMoveRequest = "DoWindowMove";
        private const string WindowCloseRequest = "WindowClose";
        private const string WindowMoveClassName = "force-ew-window-move";
        private const string WindowMoveDisableIdentifier = "ignore-ew-window-move";

        private bool TryHandleWebMessage(CoreWebView2WebMessageReceivedEventArgs args)
        {
            string message = args.TryGetWebMessageAsString();
            if (string.IsNullOrEmpty(message))
            {
                return false;
            }

            switch (message)
            {
                case WindowMoveRequest:
                    {
                        // Sent by the injected mousedown handler.
                        BorderlessWindowHelper.MoveWindow(Handle);
                        return true;
                    }
                case WindowCloseRequest:
                    {
                        // Sent by the overridden window.close in the page.
                        Close();
                        return true;
                    }
            }

            return false;
        }

        protected virtual void OnWebMessageReceived(CoreWebView2WebMessageReceivedEventArgs args)
        {
        }

        /// <summary>
        /// Like the other forwarding handlers, this logs any exception thrown by the subclass hook.
        /// </summary>
        private void webView2_NavigationCompleted(object sender, CoreWebView2NavigationCompletedEventArgs e)
        {
            try
            {
                OnNavigationCompleted(e);
            }
            catch (Exception ex)
            {
                Logger.LogError("Error in NavigationCompleted event", ex);
            }
        }

        protected virtual void OnNavigationCompleted(CoreWebView2NavigationCompletedEventArgs args)
        {
        }

        private void webView2_NavigationStarting(object sender, CoreWebView2NavigationStartingEventArgs e)
        {
            try
            {
                OnNavigationStarting(e);
            }
            catch (Exception ex)
            {
                Logger.LogError("Error in NavigationStarting event", ex);
            }
        }

        protected virtual void OnNavigationStarting(CoreWebView2NavigationStartingEventArgs args)
        {
        }

        private void webView2_SourceChanged(object sender, CoreWebView2SourceChangedEventArgs e)
        {
            try
            {
                OnSourceChanged(e);
            }
            catch (Exception ex)
            {
                Logger.LogError("Error in OnSourceChanged event", ex);
            }
        }

        protected virtual void OnSourceChanged(CoreWebView2SourceChangedEventArgs args)
        {
        }

        #endregion

        /// <summary>
        /// components owns fluentFormDefaultManager, which was created with it. The browser control
        /// is disposed explicitly.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();

                webView2?.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Wires the WebView2 event handlers and sets its CreationProperties, which must be in
        /// place before the core is created. The back button starts hidden and the accordion
        /// navigation control is invisible.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(WebView2DialogBase));
            this.accordionControl = new AccordionControl();
            this.fluentDesignFormContainer = new FluentDesignFormContainer();
            this.webView2 = new WebView2();
            this.fluentDesignFormControl = new FluentDesignFormControl();
            this.barButtonItemBack = new BarButtonItem();
            this.barStaticItemTitle = new BarStaticItem();
            this.fluentFormDefaultManager = new FluentFormDefaultManager(this.components);
            this.fluentDesignFormContainer.SuspendLayout();
            ((ISupportInitialize)(this.webView2)).BeginInit();
            ((ISupportInitialize)(this.fluentDesignFormControl)).BeginInit();
            ((ISupportInitialize)(this.fluentFormDefaultManager)).BeginInit();
            this.SuspendLayout();
            // 
            // accordionControl
            // 
            this.accordionControl.Visible = false;
            // 
            // fluentDesignFormContainer
            // 
            this.fluentDesignFormContainer.Controls.Add(this.webView2);
            this.fluentDesignFormContainer.Dock = DockStyle.Fill;
            this.fluentDesignFormContainer.Location = new Point(0, 31);
            this.fluentDesignFormContainer.Name = "fluentDesignFormContainer";
            this.fluentDesignFormContainer.Size = new Size(691, 442);
            this.fluentDesignFormContainer.TabIndex = 0;
            // 
            // webView2
            // 
            this.webView2.AllowExternalDrop = true;
            this.webView2.CreationProperties = WebView2Helper.CreateWebView2Properties();
            this.webView2.DefaultBackgroundColor = Color.White;
            this.webView2.Dock = DockStyle.Fill;
            this.webView2.Location = new Point(0, 0);
            this.webView2.Name = "webView2";
            this.webView2.Size = new Size(691, 442);
            this.webView2.TabIndex = 0;
            this.webView2.ZoomFactor = 1D;
            this.webView2.CoreWebView2InitializationCompleted += this.webView2_CoreWebView2InitializationCompleted;
            this.webView2.NavigationStarting += this.webView2_NavigationStarting;
            this.webView2.NavigationCompleted += this.webView2_NavigationCompleted;
            this.webView2.SourceChanged += this.webView2_SourceChanged;
            this.webView2.WebMessageReceived += this.webView2_WebMessageReceived;
            // 
            // fluentDesignFormControl
            // 
            this.fluentDesignFormControl.FluentDesignForm = this;
            this.fluentDesignFormControl.Items.AddRange(new BarItem[] {
            this.barButtonItemBack,
            this.barStaticItemTitle});
            this.fluentDesignFormControl.Location = new Point(0, 0);
            this.fluentDesignFormControl.Manager = this.fluentFormDefaultManager;
            this.fluentDesignFormControl.Name = "fluentDesignFormControl";
            this.fluentDesignFormControl.Size = new Size(691, 31);
            this.fluentDesignFormControl.TabIndex = 2;
            this.fluentDesignFormControl.TabStop = false;
            this.fluentDesignFormControl.TitleItemLinks.Add(this.barButtonItemBack);
            this.fluentDesignFormControl.TitleItemLinks.Add(this.barStaticItemTitle);
            // 
            // barButtonItemBack
            // 
            this.barButtonItemBack.Caption = "Back";
            this.barButtonItemBack.Id = 1;
            this.barButtonItemBack.ImageOptions.SvgImage = ((SvgImage)(resources.GetObject("barButtonItemBack.ImageOptions.SvgImage")));
            this.barButtonItemBack.Name = "barButtonItemBack";
            this.barButtonItemBack.Visibility = BarItemVisibility.Never;
            this.barButtonItemBack.ItemClick += this.barButtonItemBack_ItemClick;
            // 
            // barStaticItemTitle
            // 
            this.barStaticItemTitle.Caption = "Title";
            this.barStaticItemTitle.Id = 2;
            this.barStaticItemTitle.Name = "barStaticItemTitle";
            // 
            // fluentFormDefaultManager
            // 
            this.fluentFormDefaultManager.Form = this;
            this.fluentFormDefaultManager.Items.AddRange(new BarItem[] {
            this.barButtonItemBack,
            this.barStaticItemTitle});
            this.fluentFormDefaultManager.MaxItemId = 4;
            // 
            // WebView2DialogBase
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(691, 473);
            this.ControlContainer = this.fluentDesignFormContainer;
            this.Controls.Add(this.accordionControl);
            this.Controls.Add(this.fluentDesignFormContainer);
            this.Controls.Add(this.fluentDesignFormControl);
            this.FluentDesignFormControl = this.fluentDesignFormControl;
            this.IconOptions.ShowIcon = true;
            this.Name = "WebView2DialogBase";
            this.NavigationControl = this.accordionControl;
            this.ShowText = false;
            this.fluentDesignFormContainer.ResumeLayout(false);
            ((ISupportInitialize)(this.webView2)).EndInit();
            ((ISupportInitialize)(this.fluentDesignFormControl)).EndInit();
            ((ISupportInitialize)(this.fluentFormDefaultManager)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
