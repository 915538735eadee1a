using System;
using System.IO;
using Microsoft.Web.WebView2.WinForms;

namespace jalsaRen.Core.GUI.Helpers
{
    public static class WebView2Helper
    {
        /// <summary>
        /// Stays zero until InitActiveXDpiContext runs on Windows 10 1607 or newer.
        /// </summary>
        private static IntPtr _activeXDpiContext = IntPtr.Zero;

        /// <summary>
        /// Meant to run on the thread hosting the ActiveX; only the first non-zero context is kept.
        /// </summary>
        public static void InitActiveXDpiContext()
        {
            if (_activeXDpiContext != IntPtr.Zero)
            {
                return;
            }


            if (!jalsaRen.Core.Utility.IsWindows10V1607OrNewer())
            {
                return;
            }

            _activeXDpiContext = APIWrapper.GetThreadDpiAwarenessContext();
        }


        /// <summary>
        /// Each host gets its own data folder, and the language is set from the application
        /// settings.
        /// </summary>
        public static CoreWebView2CreationProperties CreateWebView2Properties()
        {
            string userDataFolder;
            if (Utility.IsInsideAddinAppDomain())
            {
                userDataFolder = ApplicationSettings.ApplicationDataPath;

                //if a thread has another dpi awareness context than an ActiveX where WebView2 is hosted,
                //create a separate folder for it
                //more info at https://docs.microsoft.com/en-us/microsoft-edge/webview2/reference/win32/icorewebview2environmentoptions.get_language?view=webview2-1.0.2151.40#remarks and https://github.com/MicrosoftEdge/WebView2Feedback/issues/3220
                if (jalsaRen.Core.Utility.IsWindows10V1607OrNewer())
                {
                    var currentDpiContext = APIWrapper.GetThreadDpiAwarenessContext();
                    // A thread that shares the ActiveX DPI context gets a subfolder, so WebView2
                    // environments with different DPI contexts never share one user data folder.
                    if (_activeXDpiContext != IntPtr.Zero && _activeXDpiContext == currentDpiContext)
                    {
                        userDataFolder = Path.Combine(userDataFolder, "Outlook");
                    }
                }
            }
            else if (jalsaRen.Core.Utility.IsInsideAdminApp())
            {
                //The same as an outlook one, but has a separate folder
                userDataFolder = Path.Combine(ApplicationSettings.ApplicationDataPath, "AdministrationApp");
            }
            else if (jalsaRen.Core.Utility.IsInsideWordApp())
            {
                //The same as an outlook one, but has a separate folder
                userDataFolder = Path.Combine(ApplicationSettings.ApplicationDataPath, "Word");
            }
            else if (jalsaRen.Core.Utility.IsInsideExcelApp())
            {
                //The same as an outlook one, but has a separate folder
                userDataFolder = Path.Combine(ApplicationSettings.ApplicationDataPath, "Excel");
            }
            else
            {
                // Any host not listed here has no data folder, so WebView2 cannot be created.
                throw new NotImplementedException("Unable to determine UserDataFolder path");
            }

            return new CoreWebView2CreationProperties
            {
                UserDataFolder = userDataFolder,
                Language = ApplicationSettings.TwoLetterLangCode
            };
        }
    }
}
