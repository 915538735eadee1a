/*
 * Runs an interactive login and opens authenticated web service connections. TryToAuthorize shows
 * AuthorizeDialog with a wait form on the GUI thread. It then blocks the calling thread until the
 * dialog's AfterLogin event or an error signals a wait handle. GetConnectionWithSession logs in a
 * Connection and, when the token or session is rejected, prompts again through TryToAuthorize and
 * retries. The DoWithNewWebServiceConnection overloads wrap this with values from
 * ApplicationSettings and dispose the connection after the caller's action. A static proxy creates
 * helper objects in the default AppDomain, and a small factory builds the wait form.
 */
using jalsaRen.Core.Exceptions;
using DevExpress.Utils.Extensions;
using DevExpress.XtraWaitForm;
using System;
using System.Linq;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using jalsaRen.Core.WebService;
using jalsaRen.Core.Helpers;
using jalsaRen.Core.Enums;
using jalsaRen.Core.OutlookAccess;
using jalsaRen.Core.GUI.Dialogs;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Data;

namespace jalsaRen.Core.GUI.Helpers
{
    /// <summary>
    /// Authorize dialog helper
    /// </summary>
    public class AuthorizeDialogHelper : System.MarshalByRefObject
    {
        /// <summary>
        /// Set only by the constructor that takes an invoker; TryToAuthorize posts the dialog
        /// through it when no synchronization context was captured.
        /// </summary>
        private readonly ISynchronizeInvoke guiInvoker;
        /// <summary>
        /// Captured only by the parameterless constructor, so it is null when an invoker was
        /// supplied, and that choice decides how TryToAuthorize reaches the GUI thread.
        /// </summary>
        private readonly SynchronizationContext synchronizationContext;

        /// <summary>Initializes a new instance of the <see cref="AuthorizeDialogHelper"/> class.</summary>
        /// <exception cref="InvalidOperationException">This code should run in GUI thread</exception>
        public AuthorizeDialogHelper()
        {
            // Constructing from a thread without a running message loop throws, so the context
            // captured below belongs to a GUI thread.
            if (!System.Windows.Forms.Application.MessageLoop)
                throw new InvalidOperationException("This code should run in GUI thread");

            // Installs a WinForms context when the thread has none, so later Send calls from other
            // threads are marshalled back to this thread.
            if (SynchronizationContext.Current == null)
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());

            this.synchronizationContext = SynchronizationContext.Current;
        }

        /// <summary>Initializes a new instance of the <see cref="AuthorizeDialogHelper"/> class.</summary>
        /// <param name="guiInvoker">The GUI invoker.</param>
        /// <exception cref="ArgumentNullException">guiInvoker</exception>
        public AuthorizeDialogHelper(ISynchronizeInvoke guiInvoker)
        {
            if (guiInvoker == null)
                throw new ArgumentNullException(nameof(guiInvoker));

            this.guiInvoker = guiInvoker;
        }

        /// <summary>
        /// Tries to authorize.
        /// </summary>
        /// <param name="accessToken">The access token.</param>
        public bool TryToAuthorize(out string accessToken, out bool userCancelled, string webServiceUrl = null, string userName = null, bool userNameForced = false, bool loginPromptForced = false, string passwordCrypted = null, bool rememberMe = false, bool storeToken = false, IWin32Window parent = null, string clientId = "olc")
        {
            // Signalled either by the dialog's AfterLogin handler or by the error handler; the
            // calling thread blocks on it below.
            var authorizationFinished = new ManualResetEvent(false);

            accessToken = null;
            userCancelled = false;
            AuthorizeResult result = null;
            // Evaluated on the calling thread: with a message loop the dialog is shown modally
            // inline, otherwise it is marshalled to the GUI thread and shown modeless.
            var displayAsModal = System.Windows.Forms.Application.MessageLoop;

            Action displayAuthorizeDialog = () =>
            {
                try
                {
                    // Without an explicit owner, the active explorer window handle is wrapped and
                    // used as the owner of both forms.
                    parent = parent ?? new WindowWrapper(OutlookApplicationManager.Instance.ActiveExplorerHandle);

                    // The no-op action means the wait form only displays the logging-in text; it
                    // is shown before the dialog and passed to it.
                    var waitForm = DemoWaitFormHelper.CreateWaitForm(d => { }, ApplicationSettings.ApplicationTitle, ResourceManager.GetResourceString("LoggingIn"));
                    waitForm.Show(parent);

                    AuthorizeDialog dialog = new AuthorizeDialog(waitForm, webServiceUrl, userName, userNameForced, loginPromptForced, passwordCrypted, rememberMe, parent, clientId);

                    // Stores the outcome before signalling, so the waiting thread reads result
                    // only after it has been written.
                    dialog.AfterLogin += (sender, afterLoginArgs) =>
                    {
                        result = afterLoginArgs.Argument;
                        authorizationFinished.Set();

                        // A modal dialog only needs closing, because ShowDialog then returns and
                        // disposes both forms below. A modeless dialog has no such caller, so the
                        // handler disposes the forms itself.
                        if (dialog.Modal)
                        {
                            dialog.Close();
                            waitForm.Close();
                        }
                        else
                        {
                            dialog.Dispose();
                            waitForm.Dispose();
                        }
                    };

                    if (displayAsModal)
                    {
                        dialog.ShowDialog(parent);
                        dialog.Dispose();
                        waitForm.Dispose();
                    }
                    else
                    {
                        // Modeless path: the handle is forced and the dialog's load timer started;
                        // the lambda returns at once and AfterLogin later completes the flow.
                        dialog.EnsureCreateHandle();
                        dialog.EnableLoadTimer();
                    }
                }
                catch (Exception error)
                {
                    // Any exception leaves result null, so TryToAuthorize returns false instead of
                    // waiting forever.
                    Logger.LogError("Error occurred during authorization.", error);
                    authorizationFinished.Set();
                }
            };

            if (displayAsModal)
                displayAuthorizeDialog();
            else
            {
                if (synchronizationContext != null)
                {
                    // Send blocks until the lambda finishes on the GUI thread, whereas BeginInvoke
                    // below returns immediately; either way the wait loop that follows does the
                    // real blocking.
                    synchronizationContext.Send(d => displayAuthorizeDialog(), null);
                }
                else
                {
                    guiInvoker.BeginInvoke(new MethodInvoker(displayAuthorizeDialog), null);
                }
            }

            // Each round waits up to 100 ms and then sleeps 500 ms, so a signal that arrives
            // during the sleep is picked up by the next WaitOne.
            while (!authorizationFinished.WaitOne(100))
            {
                Thread.Sleep(500);
            }

            // A null result means an exception occurred or no AfterLogin arrived; both out
            // parameters then keep their null and false defaults.
            if (result == null)
            {
                return false;
            }

            accessToken = result.AccessToken;
            userCancelled = result.UserCancelled;
            // The token is persisted only when login succeeded and the caller asked for it; the
            // token and cancel flag are returned out either way.
            if (result.Result && storeToken)
            {
                ApplicationSettings.AccessToken = accessToken;
            }

            return result.Result;
        }

        /// <summary>
        /// Extract reference access token with information about web service URL (used for login using token, without url) and username
        /// </summary>
        public static void ExtractReferenceAccessToken(ref string accessToken, out string webServiceUrl, out string userName)
        {
            if (string.IsNullOrEmpty(accessToken))
                throw new ArgumentNullException(nameof(accessToken));

            // Expects "token.encodedUrl": the first segment becomes the bare token and the second
            // is Base64Url-decoded into the server URL. Extra segments are ignored, and input
            // without a dot throws IndexOutOfRangeException.
            var atParts = accessToken.Split('.');

            accessToken = atParts[0];
            webServiceUrl = Security.Base64UrlDecode(atParts[1]);

            // Asks the decoded server which user owns the bare token; the ref parameter already
            // holds only the token at this point.
            userName = AuthorizationHelper.IntrospectUserName(webServiceUrl, accessToken);

            if (string.IsNullOrEmpty(userName))
            {
                throw new InvalidOperationException("Unable to get username using access token");
            }
        }

        /// <summary>Does the action with new web service connection.</summary>
        /// <typeparam name="T">Result type.</typeparam>
        /// <param name="action">The action.</param>
        /// <param name="clientVersion">Clent Version.</param>
        public static T DoWithNewWebServiceConnection<T>(Func<Connection, T> action, string clientVersion, IWin32Window parent = null)
        {
            // Session reuse is forced off because the private overload rejects a custom client
            // version combined with reuse.
            return DoWithNewWebServiceConnection(action, false, clientVersion, parent);
        }

        /// <summary>Does the action with new web service connection.</summary>
        /// <typeparam name="T">Result type.</typeparam>
        /// <param name="action">The action.</param>
        public static T DoWithNewWebServiceConnection<T>(Func<Connection, T> action, bool reUseSession = true, IWin32Window parent = null)
        {
            return DoWithNewWebServiceConnection(action, reUseSession, null, parent);
        }

        /// <summary>Does the action with new web service connection.</summary>
        /// <typeparam name="T">Result type.</typeparam>
        /// <param name="action">The action.</param>
        private static T DoWithNewWebServiceConnection<T>(Func<Connection, T> action, bool reUseSession, string clientVersion, IWin32Window parent = null)
        {
            // A stored session id may belong to a different client version, so the combination is
            // rejected up front.
            if (!string.IsNullOrEmpty(clientVersion) && reUseSession)
            {
                throw new ArgumentException("Cannot reuse session id when a custom client version string is used. The session id might be created for different client version.", nameof(reUseSession));
            }

            // UserGuid.Value throws when no user guid is stored. A token obtained on re-login is
            // stored only with the default client version, and the stored session id is passed
            // only when reuse is requested.
            return DoWithNewWebServiceConnection(action,
                                                 ApplicationSettings.Server,
                                                 ApplicationSettings.UserName,
                                                 ApplicationSettings.AccessToken,
                                                 ApplicationSettings.UserGuid.Value,
                                                 string.IsNullOrEmpty(clientVersion),
                                                 reUseSession ? ApplicationSettings.SessionId : null,
                                                 clientVersion,
                                                 parent);
        }

        /// <summary>Does the action with new web service connection.</summary>
        /// <typeparam name="T">Result type.</typeparam>
        /// <param name="action">The action.</param>
        public static T DoWithNewWebServiceConnection<T>(Func<Connection, T> action, string server, string userName, string accessToken, Guid? userGuid = null, bool storeToken = false, Guid? sessionId = null, string clientVersion = null, IWin32Window parent = null)
        {
            // If login fails or re-authorization is declined, the action receives null; using
            // tolerates that and otherwise disposes the connection after the action returns.
            using (var connection = GetConnectionWithSession(server, userGuid, userName, accessToken, clientVersion, storeToken, sessionId, parent))
            {
                return action(connection);
            }
        }

        /// <summary>
        /// Gets the web service connection with session.
        /// </summary>
        /// <param name="url">WebService URL</param>
        /// <param name="userGuid">User guid (pass <b>null</b> when you want to use current active user)</param>
        /// <param name="userName">Username.</param>
        /// <param name="accessToken">The access token.</param>
        /// <param name="version">Version.</param>
        /// <returns></returns>
        public static Connection GetConnectionWithSession(string url, Guid? userGuid, string userName, string accessToken, string version = null, bool storeToken = false, Guid? sessionId = null, IWin32Window parent = null)
        {
            // Omitting the version falls back to the application's internal version.
            var rv = new Connection(url, userGuid, userName, null, version ?? ApplicationSettings.InternalVersion, null, false, accessToken, sessionId);
            bool success = false;

            try
            {
                // On success the caller owns the connection; every other exit disposes it in the
                // finally block.
                if (rv.LogIn() != null)
                {
                    success = true;
                    return rv;
                }
                else
                {
                    return null;
                }
            }
            catch (jalsaRenWebServiceException ex)
            {
                // Invalid session or expired access token
                if (ex.ReturnCode == jalsaRen.Core.jalsaRenWS.enReturnCode.ccTokenNotMatching || ex.ReturnCode == jalsaRen.Core.jalsaRenWS.enReturnCode.ccInvalidSession)
                {
                    // Re-prompts with the user name forced. The parameterless constructor throws
                    // InvalidOperationException when the current thread has no message loop.
                    if (new AuthorizeDialogHelper().TryToAuthorize(out accessToken, out _, url, userName, true, parent: parent, storeToken: storeToken))
                    {
                        // Retries with the new token and a null session id so a fresh session is
                        // created. A further rejection prompts again, and the failed connection is
                        // still disposed by the finally block.
                        return GetConnectionWithSession(url, userGuid, userName, accessToken, version, storeToken, null, parent);
                    }
                    else
                    {
                        return null;
                    }
                }
                else
                {
                    // Other return codes propagate unchanged after the connection is disposed.
                    throw;
                }
            }
            finally
            {
                if (!success)
                {
                    rv.Dispose();
                }
            }
        }
    }

    /// <summary>
    /// Attempts to bypass an issue in the <see cref="PiasResolver"/>
    /// not being able to load other components into the custom domain
    /// </summary>
    [Serializable]
    public static class OutlookDefaultDomainProxy
    {
        /// <summary>
        /// Assigned once by the static constructor; every later member works against this domain.
        /// </summary>
        private static AppDomain _defaultAppDomain;

        /// <summary>
        /// Runs once, before the first use of any member, so Initialize and InitializeRemoting both
        /// trigger it.
        /// </summary>
        static OutlookDefaultDomainProxy()
        {
            _defaultAppDomain = Core.Proxy.DomainProxyBase.GetAppDomain("DefaultDomain");

            // CodeBase is a URI, so it is converted to a local file path before the assembly is
            // loaded into the other domain.
            var domainSetupHelperAssemblyLocation = new Uri(System.Reflection.Assembly.GetAssembly(typeof(Core.GUI.Common.Helpers.DomainSetupHelper)).CodeBase).LocalPath;
            var domainSetupHelper = _defaultAppDomain.CreateInstanceFromAndUnwrap(domainSetupHelperAssemblyLocation, typeof(Core.GUI.Common.Helpers.DomainSetupHelper).FullName) as Core.GUI.Common.Helpers.DomainSetupHelper;
            domainSetupHelper.SetUp(true, true);
            // create PiasResolver that can help with resolving paths of refernces as well
            var piasResolverAssemblyLocation = new Uri(System.Reflection.Assembly.GetAssembly(typeof(Core.Helpers.InMemoryAssemblyResolver)).CodeBase).LocalPath;
            // Both resolver types are loaded from the assembly file containing
            // InMemoryAssemblyResolver and created in the default domain; the returned instances
            // are not kept.
            _defaultAppDomain.CreateInstanceFromAndUnwrap(piasResolverAssemblyLocation, typeof(Core.Helpers.PiasResolver).FullName);
            _defaultAppDomain.CreateInstanceFromAndUnwrap(piasResolverAssemblyLocation, typeof(Core.Helpers.InMemoryAssemblyResolver).FullName);
        }

        /// <summary>
        /// Simple way to trigger initialization of this proxy class
        /// </summary>
        public static void Initialize()
        {
        }
        /// <summary>
        /// Needed to initialize the Remoting from the Default AppDomain
        /// </summary>
        public static void InitializeRemoting()
        {
            // Triggers the static constructor first if needed, then creates the remoting
            // configurator in the default domain and calls RegisterClient on the unwrapped
            // instance.
            var configuratorAssemblyLocation = new Uri(System.Reflection.Assembly.GetAssembly(typeof(Core.Remoting.Configurator)).CodeBase).LocalPath;
            var configurator = _defaultAppDomain.CreateInstanceFromAndUnwrap(configuratorAssemblyLocation, typeof(Core.Remoting.Configurator).FullName) as Core.Remoting.Configurator;
            configurator.RegisterClient();
        }
    }

    /// <summary>
    /// Builds wait forms with a fixed size and centred position.
    /// </summary>
    public static class DemoWaitFormHelper
    {
        public static DemoWaitForm CreateWaitForm(Action<DemoWaitForm> action, string caption = null, string description = null)
        {
            var waitForm = new DemoWaitForm
            {
                StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen,
                ClientSize = new System.Drawing.Size(266, 76),
                AutoSize = false,
                AutoScaleDimensions = new System.Drawing.SizeF(6, 13),
                AutoScaleMode = AutoScaleMode.Font
            };

            // Null or empty text leaves the form's default caption or description unchanged.
            if (!string.IsNullOrEmpty(caption))
            {
                waitForm.SetCaption(caption);
            }
            if (!string.IsNullOrEmpty(description))
            {
                waitForm.SetDescription(description);
            }

            // The action is deferred until the form loads, i.e. when it is first shown, not when
            // it is created.
            waitForm.Load += (sender, e) =>
            {
                action(waitForm);
            };

            return waitForm;
        }
    }
}
