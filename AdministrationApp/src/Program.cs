/*
 * Starts the administration application. It sets up logging, culture and styling, registers the
 * global exception handlers, parses the command line and, if parsing succeeds, runs the main form.
 * The form's Load handler gets an access token, showing the authorize dialog when needed. It then
 * opens a web service connection to initialize the item store and finish the form, and closes the
 * form on any failure. InstallPath reads the install folder from the local machine registry and
 * caches it.
 */
using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

using CommandLine;

using jalsaRen.Core;
using jalsaRen.Core.Administration.AdministrationPage;
using jalsaRen.Core.Administration.AdministrationPage.Helpers;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Common.Dialogs;
using jalsaRen.Core.GUI.Common.Helpers;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.Helpers;
using ErrorDialog = jalsaRen.Core.Administration.AdministrationPage.ErrorDialog;
using Design = jalsaRen.Core.GUI.Common.Design;

using Microsoft.Win32;

namespace AdministrationApp
{
	static class Program
	{
		public const string REGISTRY_KEY = "Software\\Memos\\jalsaRen Outlook Client";
		private static string _path;

		[STAThread]
		static void Main(string[] args)
		{
			try
			{
				Application.EnableVisualStyles();
				Application.SetCompatibleTextRenderingDefault(false);

				// Logging is configured first so that failures in the remaining setup can be
				// logged by the catch below.
				LogConfigurator.Configure(typeof(Program).Assembly, "AdministrationApp.Logger.config");
				new DomainSetupHelper().SetUp(true, true);
				ApplicationSettings.CreateApplicationDataFolders();
				AdministrationPageBase.SetCurrentCulture();
				Design.SetCurrentStyle(true);

				// These handlers are registered before Start runs, so exceptions raised inside the
				// form's message loop reach ProcessUnhandledException.
				AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
				Application.ThreadException += Application_ThreadException;

				// Start runs only when the arguments parse into Arguments, otherwise Main returns
				// without showing a form.
				var result = Parser.Default.ParseArguments<Arguments>(args)
					.WithParsed(Start);
			}
			catch (Exception exception)
			{
				Logger.LogError("AdminApp failed to load", exception);
				Application.Exit();
			}
		}

		private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
		{
			ProcessUnhandledException(e.Exception, "Thread exception");
		}

		private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
		{
			Exception exception = e.ExceptionObject as Exception;
			// ExceptionObject may not be an Exception, and such objects are ignored.
			if (exception == null)
				return;

			ProcessUnhandledException(exception, "Unhandled exception");
		}

		private static void ProcessUnhandledException(Exception exception, string description)
		{
			var resolveExceptionHelper = new ResolveExceptionHelper(exception);
			// If the helper resolves the exception, no error dialog is shown.
			if (resolveExceptionHelper.Resolve())
				return;

			ErrorDialog.DumpException(null, description, exception);
		}

        static void Start(Arguments a)
        {
            var mainForm = new MainForm(false, a);
            // The work runs in Load, so mainForm already exists to own the dialogs and can be
            // closed to end Application.Run.
            mainForm.Load += (s, e) =>
            {
                string webServiceUrl = a.WebService;
                string userName = a.UserName;
                string accessToken = null;

                // The dialog appears if any of the three values is missing. When all three are
                // given, accessToken stays null.
                if (string.IsNullOrEmpty(webServiceUrl) || string.IsNullOrEmpty(userName) || a.SessionId == null)
                {
                    var authorizeDialogHelper = new AuthorizeDialogHelper(mainForm);
                    if (!authorizeDialogHelper.TryToAuthorize(out accessToken, out _, webServiceUrl, userName, false, true,
                            null, false, false, mainForm, "AdministrationApp"))
                    {
                        mainForm.Close();
                        return;
                    }

                    // If a URL was supplied, the user name comes from the token. Otherwise both
                    // URL and user name are taken from the token.
                    if (!string.IsNullOrEmpty(webServiceUrl))
                    {
                        userName = AuthorizationHelper.IntrospectUserName(webServiceUrl, accessToken);
                    }
                    else
                    {
                        AuthorizeDialogHelper.ExtractReferenceAccessToken(ref accessToken, out webServiceUrl, out userName);
                    }
                }

                Design.DisplayWaitCursor(() =>
                {
                    bool connectToWebServiceSucceeded =
                        AuthorizeDialogHelper.DoWithNewWebServiceConnection(connection =>
                            {
                                var loginHelper = new LoginHelper(mainForm);
                                if (!loginHelper.TryInitializeItemStore(connection, userName))
                                {
                                    return false;
                                }

                                mainForm.FinishInitialization(loginHelper.ItemStore, webServiceUrl.StartsWith("https://"));
                                return true;
                            }, webServiceUrl, userName, accessToken, a.UserGuid, false, a.SessionId,
                            ApplicationSettings.AdminAppInternalVersion);

                    // This is false when the item store could not be initialized or the connection
                    // helper reports failure.
                    if (!connectToWebServiceSucceeded)
                    {
                        mainForm.Close();
                    }
                });
            };
            Application.Run(mainForm);
        }

		public static string InstallPath
		{
			get
			{
				// Only a found value is cached, so a null result makes later calls read the
				// registry again.
				if (_path != null)
					return _path;

				RegistryKey key = null;
				try
				{
					// If the key is missing, OpenSubKey returns null, so GetValue throws and the
					// catch returns null.
					key = Registry.LocalMachine.OpenSubKey(REGISTRY_KEY, false);
					object val = key.GetValue("InstallPath");
					if (val != null)
						_path = val.ToString();
					return _path;
				}
				catch (Exception)
				{
					return null;
				}
				finally
				{
					// Runs on every path, including after the early return and the catch.
					if (key != null)
						key.Close();
				}
			}
		}
	}
}
