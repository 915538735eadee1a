/*
 * Opens the administration web portal in a browser, or starts the local AdministrationApp.exe, and
 * can hand either one a session id for the current user. A session is requested only when a user
 * guid, a user name and a database connection string are configured. It comes from a new
 * web-service connection and is kept only if that connection reports an admin user.
 * StartAdministrationPortal falls back to launching the desktop app, with default arguments, when
 * no portal URL can be built.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

using jalsaRen.Core.Extensions;
using jalsaRen.Core.WebService;

namespace jalsaRen.Core.GUI.Helpers
{
    public static class AdminAppHelper
    {
        /// <summary>
        /// Client version sent when a session is created for the web portal; the desktop app path
        /// sends ApplicationSettings.AdminAppInternalVersion instead.
        /// </summary>
        private const string ADMINISTRATION_PORTAL_CLIENT_VERSION = "AdministrationWebApp01";

        public static void StartAdministrationPortal(string initialPage = null)
        {
            // A null or empty URL here means the Server setting is missing; a missing session
            // alone does not empty it.
            string url = GetAdministrationPortalUrl(initialPage);
            if (string.IsNullOrEmpty(url))
            {
                StartAdministrationApplication();
                Logger.LogError("Unable to get admin portal url.");
                return;
            }

            jalsaRen.Core.Utility.DisplayWebPage(url);
        }

        /// <summary>
        /// Even with no session, the URL is still built from server, user name and guid. An unset
        /// UserGuid is passed as Guid.Empty through GetValueOrDefault.
        /// </summary>
        public static string GetAdministrationPortalUrl(string initialPage = null, string urlParams = null, IWin32Window parent = null)
        {
            if (string.IsNullOrEmpty(ApplicationSettings.Server))
            {
                Logger.LogError("Application setting 'Server' has to be set.");
                return null;
            }

            var sessionResult = GetAdministrationPortalSession(ADMINISTRATION_PORTAL_CLIENT_VERSION, parent);

            return Utility.GetAdministrationPortalUrl(
                ApplicationSettings.Server,
                ApplicationSettings.UserName,
                ApplicationSettings.UserGuid.GetValueOrDefault(),
                initialPage,
                urlParams,
                sessionResult);
        }

        /// <summary>
        /// Returns null when the user settings are incomplete, the connection is null, no session
        /// is available, the user is not an admin, or creating the connection throws.
        /// </summary>
        private static Guid? GetAdministrationPortalSession(string clientVersion = ADMINISTRATION_PORTAL_CLIENT_VERSION, IWin32Window parent = null)
        {
            if (CanStartAdminPortalAsAdmin())
            {
                Func<Connection, Guid?> func = connection =>
                {
                    if (connection == null)
                    {
                        return null;
                    }

                    // Turned off before the session is read, so the returned id is meant to
                    // outlive this connection and stay usable by the portal or the desktop app.
                    connection.LogOutSessionOnDispose = false;

                    if (!connection.TryGetSession(out Guid? session))
                    {
                        return null;
                    }

                    if (!connection.IsAdmin)
                    {
                        return null;
                    }

                    return session.Value;
                };

                try
                {
                    return AuthorizeDialogHelper.DoWithNewWebServiceConnection(func, clientVersion, parent);
                }
                catch (Exception e)
                {
                    // The exception is logged and swallowed, and the method falls through to
                    // return null.
                    Logger.LogError("Unable to create session for administration center.", e);
                }
            }

            return null;

            bool CanStartAdminPortalAsAdmin()
            {
                if (!ApplicationSettings.UserGuid.HasValue || string.IsNullOrEmpty(ApplicationSettings.UserName))
                {
                    return false;
                }

                if (string.IsNullOrEmpty(ApplicationSettings.DatabaseConnectionString))
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// The session flag decides which identity arguments are passed. With createSession set but
        /// no session obtained, no user arguments are passed at all. Example: createSession false
        /// and initialPage "billing" gives "--userName u --webService s --showPage billing".
        /// </summary>
        public static void StartAdministrationApplication(string initialPage = null, IWin32Window parent = null, bool createSession = true)
        {
            using (var process = new Process())
            {
                process.StartInfo.FileName = Path.Combine(ApplicationSettings.InstallPath, "AdministrationApp.exe");

                

                string arguments = string.Empty;

                if (createSession)
                {
                    Guid? session = GetAdministrationPortalSession(ApplicationSettings.AdminAppInternalVersion, parent);

                    if (session != null)
                    {
                        arguments = $"--sessionId {session} --userGuid {ApplicationSettings.UserGuid} --userName {ApplicationSettings.UserName} --webService {ApplicationSettings.Server}";
                    }
                }
                else
                {
                    arguments = $"--userName {ApplicationSettings.UserName} --webService {ApplicationSettings.Server}";
                }

                string modulePageArgument = string.Empty;

                if (!String.IsNullOrEmpty(initialPage))
                {
                    modulePageArgument = $"--showPage {initialPage}";
                }
                
                if (!String.IsNullOrEmpty(arguments) || !String.IsNullOrEmpty(modulePageArgument))
                {
                    // Trim drops the joining space when only one of the two parts is present, for
                    // example when just --showPage is passed.
                    process.StartInfo.Arguments = $"{arguments} {modulePageArgument}".Trim();
                }

                process.Start();

                // The process object is disposed right after this; only the handle wrapper goes,
                // and the started application keeps running.
                process.MoveMainWindowToForeground();
            }
        }

        public static void StartAdminPortalOnCommercialOfferPage()
        {
            StartAdministrationPortal("billing/subscriptions");
        }

        public static string GetAdministrationPortalUrlOnEkProductOffer(IWin32Window parent = null)
        {
            // Same subscriptions page as the commercial offer, with extra query parameters,
            // returned as a URL rather than opened.
            return GetAdministrationPortalUrl("billing/subscriptions", "ek=1&embedded=1", parent);
        }
    }
}
