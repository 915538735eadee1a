/*
 * Reads and changes the URL shown by a web browser control embedded in the active Outlook explorer
 * window. It walks the explorer's child windows to find an "Internet Explorer_Server" window,
 * skipping ones inside Outlook Social Connector or WebExtSuperPaneWindow panes. It then asks that
 * window for its HTML document with the registered WM_HTML_GETOBJECT message and
 * ObjectFromLresult. Two static dictionaries keyed by explorer handle are shared by every
 * instance: the last URL set through SetUrl, and the browser window found for that explorer. Each
 * public method obtains a fresh document and releases it before returning.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.OutlookAccess.Interfaces;
using mshtml;

namespace jalsaRen.Core.OutlookAccess
{
    public class EmbeddedExplorerUrlSwitcher
    {
        /// <summary>
        /// Holds the last URL set successfully for each explorer. GetUrl returns it while the
        /// document is still loading.
        /// </summary>
        private static Dictionary<IntPtr, string> _lastUrlCollection = new Dictionary<IntPtr, string>();
        /// <summary>
        /// Holds the browser child window found for each explorer handle. A window is cached only
        /// after it produced a document.
        /// </summary>
        private static Dictionary<IntPtr, IntPtr> _explorerHandles = new Dictionary<IntPtr, IntPtr>();

        // --- Win32 API declare ---
        private delegate int EnumProc(IntPtr hWnd, ref IntPtr lParam);

        /// <summary>
        /// Interface id passed by reference to ObjectFromLresult.
        /// </summary>
        private Guid IID_IHTMLDocument = new Guid("626FC520-A41E-11CF-A731-00A0C9082637");
        /// <summary>
        /// Captured once in the constructor, so a later change of active explorer is not seen by
        /// this instance.
        /// </summary>
        private IntPtr activeExplorerHandle;
        /// <summary>
        /// Makes SendMessageTimeout return without waiting when the target window is hung.
        /// </summary>
        private const int SMTO_ABORTIFHUNG = 0x0002;

        [DllImport("user32.dll", EntryPoint = "EnumChildWindows")]
        private static extern int EnumChildWindows(IntPtr hWndParent, EnumProc lpEnumFunc, ref IntPtr lParam);


        [DllImport("user32.dll", EntryPoint = "RegisterWindowMessageA")]
        private static extern int RegisterWindowMessage(string lpString);

        [DllImport("user32.dll", EntryPoint = "SendMessageTimeoutA")]
        private static extern int SendMessageTimeout(IntPtr hwnd, int msg, int wParam, int lParam, int fuFlags, int uTimeout, out int lpdwResult);

        [DllImport("OLEACC.dll", EntryPoint = "ObjectFromLresult")]
        private static extern int ObjectFromLresult(int lResult, ref Guid riid, int wParam, ref IHTMLDocument2 ppvObject);

        public EmbeddedExplorerUrlSwitcher(IOutlookApplication outlookApplication)
        {
            this.activeExplorerHandle = outlookApplication.ActiveExplorerHandle;
            // Seeds a null entry so that GetUrl's indexer finds the key even before any SetUrl.
            if (!_lastUrlCollection.ContainsKey(this.activeExplorerHandle))
            {
                _lastUrlCollection.Add(this.activeExplorerHandle, null);
            }
        }

        public void SetUrl(string url)
        {
            var document = this.GetEmbeddedExplorer();
            if (document == null)
            {
                return;
            }

            try
            {
                document.url = url;
                // The URL is recorded only after the assignment to the document succeeds.
                _lastUrlCollection[this.activeExplorerHandle] = url;
            }
            catch (COMException ex)
            {
                // Operation-aborted COM errors are logged as warnings and swallowed. Any other
                // COMException propagates.
                if (ex.IsOperationAbortedError())
                {
                    Logger.LogWarning("Unable to set URL", ex);
                }
                else
                {
                    throw;
                }
            }
            finally
            {
                InteropUtils.ReleaseComObject(document);
            }
        }

        public string GetUrl()
        {
            var document = this.GetEmbeddedExplorer();
            if (document == null)
            {
                return null;
            }

            try
            {
                // While the page is loading, the last URL set through SetUrl is returned instead
                // of document.url. This is null if none was set for this explorer.
                if (document.readyState == "loading")
                {
                    return _lastUrlCollection[this.activeExplorerHandle];
                }
                else
                {
                    return document.url;
                }
            }
            finally
            {
                InteropUtils.ReleaseComObject(document);
            }
        }

        public bool IsExplorerLoaded()
        {
            var document = this.GetEmbeddedExplorer();
            try
            {
                // True exactly when a document could be obtained; the document is released either
                // way.
                if (document == null)
                {
                    return false;
                }

                return true;
            }
            finally
            {
                InteropUtils.ReleaseComObject(document);
            }
        }

        public bool IsIExplorerDisplayed()
        {
            var activeExplorerHandle = this.activeExplorerHandle;
            var control = IntPtr.Zero;

            // The callback stores the first matching browser window in control. If none is found,
            // control stays IntPtr.Zero.
            EnumProc callBackProc = new EnumProc(this.EnumWindows);
            EnumChildWindows(activeExplorerHandle, callBackProc, ref control);

            if (activeExplorerHandle == IntPtr.Zero)
            {
                return false;
            }

            // The visibility of the found browser window decides the result.
            return APIWrapper.IsWindowVisible(control);
        }

        private IHTMLDocument2 GetEmbeddedExplorer()
        {
            IntPtr result;
            // After the first successful lookup, the child window found is reused without
            // enumerating again while it still yields a document. It is cached only if a document was obtained.
            if (_explorerHandles.TryGetValue(activeExplorerHandle, out result))
            {
                var cachedDocument = this.GetEmbeddedExplorer(result);
                if (cachedDocument != null)
                {
                    return cachedDocument;
                }

                _explorerHandles.Remove(activeExplorerHandle);
            }

            // Enumeration starts with lParam holding the explorer handle. EnumWindows overwrites
            // it with the first matching child and stops the walk.
            result = this.activeExplorerHandle;

            EnumProc callBackProc = new EnumProc(this.EnumWindows);
            try
            {
                EnumChildWindows(result, callBackProc, ref result);
            }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
            {
                // No user32 here (as under Mono): there is no embedded browser window to find.
                return null;
            }

            // A document from the newly found window causes that window to be cached for later
            // calls. A null document is returned without caching.
            if (!result.Equals(IntPtr.Zero))
            {
                var document = this.GetEmbeddedExplorer(result);
                if (document != null)
                {
                    _explorerHandles.Add(activeExplorerHandle, result);
                }

                return document;
            }

            return null;
        }

        private IHTMLDocument2 GetEmbeddedExplorer(IntPtr hWnd)
        {
            IHTMLDocument2 document = null;
            var lObjectSent = 0;

            // The registered message id is the same for every caller that registers this name.
            // Zero means registration failed, and null is returned.
            lObjectSent = RegisterWindowMessage("WM_HTML_GETOBJECT");
            if (lObjectSent != 0)
            {
                int result;
                // Waits at most 1000 ms. A zero result means the window returned no object.
                SendMessageTimeout(hWnd, lObjectSent, 0, 0, SMTO_ABORTIFHUNG, 1000, out result);
                if (result != 0)
                {
                    // Turns the returned LRESULT into an IHTMLDocument2 through OLEACC.
                    ObjectFromLresult(result, ref this.IID_IHTMLDocument, 0, ref document);
                }
            }
            return document;
        }

        private int EnumWindows(IntPtr hWnd, ref IntPtr lParam)
        {
            // Returning 1 continues the enumeration; returning 0 stops it after a match.
            int res = 1;

            if (string.Compare(APIWrapper.GetClassName(hWnd), "Internet Explorer_Server") == 0)
            {
                bool isOutlookSocialConnector = false;
                var parent = hWnd;
                // Walks every ancestor. A browser hosted in a social connector or web-extension
                // pane is skipped, and enumeration continues with res still 1.
                while ((parent = APIWrapper.GetParent(parent)) != IntPtr.Zero)
                {
                    var parentTitle = APIWrapper.GetWindowText(parent);
                    if (parentTitle.Contains("Outlook Social Connector") || parentTitle.Equals("WebExtSuperPaneWindow"))
                    {
                        isOutlookSocialConnector = true;
                        break;
                    }
                }

                if (isOutlookSocialConnector)
                {
                    return res;
                }

                // Hands the match back to the caller through lParam.
                lParam = hWnd;
                res = 0;
            }

            return res;
        }
    }
}
