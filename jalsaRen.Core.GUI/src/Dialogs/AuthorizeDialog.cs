/*
 * Runs an OAuth token sign-in inside a WebView2 form and reports the outcome through the
 * AfterLogin event. The constructor builds the authorize URL and starts navigating while the form
 * is still hidden. Each completed navigation does one of two things: on the sign-in page it
 * submits a stored password, and otherwise it shows the form once the page has rendered text, with
 * a timer retrying if it has not. A navigation to the local redirect URI with a fragment is
 * cancelled, its state is checked and the token is kept in AccessToken. The preventAfterLogin flag
 * stops a later close from reporting a cancelled result after a success.
 */
using System;
using System.Drawing;
using System.Security.Authentication;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;
using DevExpress.XtraWaitForm;
using Newtonsoft.Json;
using jalsaRen.Core.Events;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Data;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Net;
using jalsaRen.Core.Remoting;

namespace jalsaRen.Core.GUI.Dialogs
{
	public class AuthorizeDialog : WebView2DialogBase
	{
		private IWin32Window parent;
		private DemoWaitForm waitForm;

		public string AccessToken { get; private set; }
		/// <summary>
		/// Random per-dialog value sent in the authorize request; a redirect whose state differs is
		/// logged and ignored, so no token is taken from it.
		/// </summary>
		private readonly string state = Guid.NewGuid().ToString();
		/// <summary>
		/// Set just before a success is reported, so that closing the form afterwards does not
		/// raise a second AfterLogin with a cancelled result.
		/// </summary>
		private bool preventAfterLogin = false;
		private readonly string clientId;
		/// <summary>
		/// When non-empty, the sign-in page is filled with this password and submitted
		/// automatically, once.
		/// </summary>
		private readonly string passwordCrypted;
		private readonly string userName;
		/// <summary>
		/// Not readonly: when it starts null, OnNavigationStarting fills it from the first
		/// authorize navigation, and from then on OnNavigationCompleted matches URLs against it
		/// instead of the login service.
		/// </summary>
		private string webServiceUrl;
		private readonly bool rememberMe;
		private readonly bool userNameForced;
		private readonly bool loginPromptForced;
		private bool loginPerformed;
		/// <summary>
		/// Recorded when a password-reset page loads; a later successful login then shows a
		/// notification that the password changed.
		/// </summary>
		private bool wasOnPasswordResetPage;
		/// <summary>
		/// True only when no web service URL was given; the captured URL is then appended,
		/// base64-encoded, to the token.
		/// </summary>
		private bool includeWebServiceUrlInAccessToken;

		private const string LOGIN_SERVICE_URL = "https://login.identity.example";
		private const string AUTH_SIGNIN_URL_PART = "auth/login?signin=";
		private const string AUTH_AUTHORIZE_PART = "auth/connect/authorize";

		protected override bool AllowWindowDrag => true;

		protected override object HostObject => null;

		private System.ComponentModel.IContainer components;

		public event EventHandler<GenericEventArgs<AuthorizeResult>> AfterLogin;

		/// <summary>
		/// Throws if waitForm is missing or if a forced user name is empty, then starts navigation;
		/// the form stays hidden until a page is ready.
		/// </summary>
		public AuthorizeDialog(DemoWaitForm waitForm, string webServiceUrl, string userName, bool userNameForced, bool loginPromptForced, string passwordCrypted = null, bool rememberMe = false, IWin32Window parent = null, string clientId = "your-client-id") : base(false)
		{
			if (waitForm == null)
				throw new InvalidOperationException(nameof(waitForm));
			if (string.IsNullOrEmpty(userName) && userNameForced)
				throw new ArgumentNullException(nameof(userName), "Parameter userName cannot be null when userNameForced is true");

			this.parent = parent;
			this.waitForm = waitForm;
			this.webServiceUrl = webServiceUrl.NullIfEmpty();
			// Empty and null are treated alike, because NullIfEmpty folds both to null.
			includeWebServiceUrlInAccessToken = this.webServiceUrl == null;
			this.userName = userName;
			this.userNameForced = userNameForced;
			this.loginPromptForced = loginPromptForced;
			this.passwordCrypted = passwordCrypted;
			this.rememberMe = rememberMe;
			this.clientId = clientId;

			InitializeComponent();

			LoadAuthorizeUrl(webServiceUrl, userName, userNameForced, loginPromptForced);
		}

		protected override void OnBackButtonClick()
		{
			if (WebView2.CanGoBack)
				WebView2.GoBack();
		}

		/// <summary>
		/// Starts the one-shot retry timer; each tick, every 3 seconds, tries to show the window.
		/// </summary>
		protected internal void EnableLoadTimer()
		{
			tmrLoad.Enabled = true;
		}

		/// <summary>
		/// The query always begins with '?', so '&amp;prompt=login' is valid when appended last.
		/// With no web service URL and user "a@b", the URL is the login service followed by the
		/// base query plus '&amp;login_hint=a%40b&amp;login_forced=false&amp;suppress_ws_error=1'.
		/// With a web service URL, the query goes after its "auth/connect/authorize" path.
		/// </summary>
		private string GetAuthorizeUrl(string webServiceUrl, string userName, bool userNameForced, bool loginPromptForced)
		{
			string queryParmas =
				$"?client_id={clientId}" +
				"&scope=legacy api" +
				"&redirect_uri=http://localhost" +
				$"&state={state}" +
				"&response_type=token" +
				$"&ui_locales={ApplicationSettings.CurrentUICulture.TwoLetterISOLanguageName}";

			if (!string.IsNullOrEmpty(userName))
				queryParmas += $"&login_hint={Uri.EscapeDataString(userName)}&login_forced={userNameForced.ToString().ToLower()}";

			if (string.IsNullOrEmpty(webServiceUrl))
				queryParmas += "&suppress_ws_error=1";

			var url = string.IsNullOrEmpty(webServiceUrl)
				? LOGIN_SERVICE_URL + queryParmas
				: UrlBuilder.Combine(webServiceUrl, AUTH_AUTHORIZE_PART + queryParmas);

			if (loginPromptForced)
				url += "&prompt=login";

			return url;
		}

		private void LoadAuthorizeUrl(string webServiceUrl, string userName, bool userNameForced, bool loginPromptForced)
		{
			// Note that following url shows host_token (legacy stuff) when unable to connect to the login service and provides token using input field. We handle the input field event.
			string url = GetAuthorizeUrl(webServiceUrl, userName, userNameForced, loginPromptForced);
			WebView2.Source = new Uri(url);
		}

		/// <summary>
		/// On failure the error is logged and failure is reported. On success the page scrollbars
		/// are hidden, then the loaded URL decides between auto-login, an error, or showing the
		/// window.
		/// </summary>
		protected override void OnNavigationCompleted(CoreWebView2NavigationCompletedEventArgs args)
		{
			var url = WebView2.Source.AbsoluteUri;
			if (args.IsSuccess)
				WebView2.CoreWebView2.ExecuteScriptAsync("document.body.style.overflow = 'hidden'");
			else
			{
				Logger.LogError($"Navigation to '{url}' was no successful: {args.WebErrorStatus}");
				if (args.WebErrorStatus != CoreWebView2WebErrorStatus.ConnectionAborted) // Navigation have been canceled by redirect to http://localhost with access token
					OnAfterLogin(false, false);
				return;
			}

			ShowBackButton = WebView2.CanGoBack;
			string uri = webServiceUrl ?? LOGIN_SERVICE_URL;

			// Auto-login runs only on the sign-in page, only with a stored password, and only
			// once.
			if (!loginPerformed && url.StartsWith(UrlBuilder.Combine(uri, AUTH_SIGNIN_URL_PART)) && !string.IsNullOrEmpty(passwordCrypted))
				LoginUser();
			else if (!Visible)
			{
				// A 404 on the authorize endpoint is reported as a failure without ever showing
				// the window.
				if (args.HttpStatusCode == 404 && url.StartsWith(UrlBuilder.Combine(uri, AUTH_AUTHORIZE_PART)))
				{
					Logger.LogWarning($"Authorization on URL '{url}' returned 404, old WS is probably used");
					OnAfterLogin(false, false);

					return;
				}

				ShowAuthorizeWindow();
			}

			if (url.StartsWith(UrlBuilder.Combine(uri, "auth/doreset")))
				wasOnPasswordResetPage = true;
		}

		/// <summary>
		/// Reports failure if the browser core is missing or the page gives no text within 5
		/// seconds. With non-empty text, it shows the form owned by parent and hides the wait form;
		/// otherwise it arms the timer to try again.
		/// </summary>
		private async void ShowAuthorizeWindow()
		{
			if (WebView2.CoreWebView2 == null)
			{
				OnAfterLogin(false, false);
				return;
			}

			// Installs a Windows Forms context when none exists, so the code after the await
			// resumes through it before touching Visible and Show.
			if (SynchronizationContext.Current == null)
				SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());

			// In some situation page throws error, for example:
			// System.Runtime.InteropServices.COMException: Value does not fall within the expected range.
			// This is DEP_E_UPGRADE_REQUIRED error from DependencyObject.GetBaseDependencyPropertyByName.
			// Deferring the call to ShowAuthorizeWindow until `document.documentElement.innerText` returns
			// valid value fixes the issue.
			Task<string> waitForResultTask = WebView2.CoreWebView2.ExecuteScriptAsync("document.documentElement.innerText");
			if (await Task.WhenAny(waitForResultTask, Task.Delay(5000)) != waitForResultTask)
			{
				Logger.LogError("Waiting for WebView2 timed out");
				OnAfterLogin(false, false);

				return;
			}

			// The form may have been shown by another path while awaiting, so it is not shown
			// twice.
			if (Visible)
				return;

			if (!string.IsNullOrEmpty(waitForResultTask.Result))
			{
				Show(parent);
				waitForm.Hide();
			}
			else if (!tmrLoad.Enabled)
				tmrLoad.Enabled = true;
		}

		private async void LoginUser()
		{
			// JsonConvert.ToString turns the decrypted password into a quoted, escaped JavaScript
			// string literal; the first form on the page is submitted.
			string script = @"document.getElementById(""password"").value = " + JsonConvert.ToString(Security.Decrypt(passwordCrypted)) + @";
document.getElementById(""rememberMe"").checked = " + rememberMe.ToString().ToLower() + @";
document.forms[0].submit();
";
			await WebView2.CoreWebView2.ExecuteScriptAsync(script);
			// Set only after the script has completed.
			loginPerformed = true;
		}

		/// <summary>
		/// Any close not preceded by a success reports result false with userCancelled true.
		/// </summary>
		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			base.OnFormClosed(e);

			if (preventAfterLogin) // To be set AFTER OnAfterLogin event
				return;

			OnAfterLogin(false, true);
		}

		protected void OnAfterLogin(bool result, bool userCancelled)
		{
			if (result && wasOnPasswordResetPage)
				RemoteObjectCaller.ShowNotification(ResourceManager.GetResourceString("PasswordSuccessfullyChanged"), NotifyInfoFlags.Info, false);

			// AccessToken stays null unless a valid redirect set it.
			AfterLogin?.Invoke(this, new GenericEventArgs<AuthorizeResult>(new AuthorizeResult(result, userCancelled, AccessToken)));
		}

		protected override void OnNavigationStarting(CoreWebView2NavigationStartingEventArgs args)
		{
			base.OnNavigationStarting(args);

			// Save host app address to access token when authorizing against the login service but calling the old version of a web service (called via edoutlookces.asmx)
			if (includeWebServiceUrlInAccessToken && args.Uri.Contains(AUTH_AUTHORIZE_PART))
				webServiceUrl = args.Uri.Substring(0, args.Uri.IndexOf(AUTH_AUTHORIZE_PART));

			// We want to modify http://localhost/#access_token=xxx -> If we detect localhost, we will stop the redirect, parse and display the result
			if (!(args.Uri.StartsWith("http://localhost/") && args.Uri.Contains("#")))
				return;

			// Cancelling keeps the browser from loading the redirect target; the token is read
			// from the URL instead.
			args.Cancel = true;

			var uri = new UriBuilder(args.Uri);
			// The fragment's leading '#' is dropped before parsing its parameters.
			var parameters = new ParameterCollection(uri.Fragment.Substring(1));

			if (parameters.Get("state") != state)
			{
				Logger.LogError($"State in response '{parameters.Get("state")}' does not equal original state '{state}'");

				return;
			}

			string accessToken = parameters.Get("access_token");
			if (string.IsNullOrEmpty(accessToken))
			{
				Logger.LogError("There is no access token in the response");
				return;
			}

			if (includeWebServiceUrlInAccessToken)
				AccessToken = accessToken + "." + Security.Base64Encode(webServiceUrl, false);
			else
				AccessToken = accessToken;

			// The flag has to be set before the form is hidden and the success reported, so that
			// any later close stays silent.
			preventAfterLogin = true;
			Hide();
			OnAfterLogin(true, false);
		}

		#region Designer part

		/// <summary>
		/// The timer disables itself, so each Enable yields one attempt; exceptions are logged,
		/// because nothing else would catch them here.
		/// </summary>
		private void tmrLoad_Tick(object sender, System.EventArgs e)
		{
			try
			{
				tmrLoad.Enabled = false;

				if (Visible || IsDisposed)
					return;

				ShowAuthorizeWindow();
			}
			catch (Exception ex)
			{
				Logger.LogError("Unable to show authorization window", ex);
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.tmrLoad = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// tmrLoad
			// 
			this.tmrLoad.Interval = 3000;
			this.tmrLoad.Tick += new System.EventHandler(this.tmrLoad_Tick);
			// 
			// AuthorizeDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(448, 498);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AuthorizeDialog";
			this.ShowBackButton = true;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.Timer tmrLoad;
		#endregion
	}
}
