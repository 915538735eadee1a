/*
 * Serves one accepted socket connection as a minimal HTTP server that returns HTML pages built
 * from embedded resources. StartProcessing hands Process to a new thread. Process reads the
 * request line and headers, plus a POST body up to Content-Length, and passes the URL and body to
 * ProcessRequest, which routes by path. Images/ paths come from ImageRequestHandler with cacheable
 * headers, a progress page is returned while the database is not ready, and other paths get a
 * template whose $...$ placeholders are replaced, with request values escaped. Each response is a
 * header block followed by the body bytes.
 */
using System;
using System.Net.Sockets;
using System.Text;
using jalsaRen.Core.Resources.Base;
using jalsaRen.Core.Resources;
using jalsaRen.Core.Modules;
using jalsaRen.Core.Threading;
using DevExpress.Skins;

namespace jalsaRen.Core.Office.Services
{
    public class ClientHandler
    {
        #region Attributes
        /// <summary>
        /// The Today page path; it must be a const because it is used as a switch case label.
        /// </summary>
        public const string HUB_URI = "jalsaRenToday";
        /// <summary>
        /// Static and shared by all handlers; loads the HTML templates from this assembly's
        /// resources.
        /// </summary>
        private static readonly StringCachedResourceManager _stringResourceManager = new StringCachedResourceManager(typeof(ClientHandler).Assembly);
        /// <summary>
        /// Owned by this handler: shut down by CloseSocket and disposed when Process ends.
        /// </summary>
        private Socket clientSocket;
        #endregion

        #region Constructors
        /// <summary>
        /// Rejects a null socket up front so every later step can use it without checks.
        /// </summary>
        public ClientHandler(Socket clientSocket)
        {
            if (clientSocket == null)
            {
                throw new ArgumentNullException("clientSocket");
            }
            this.clientSocket = clientSocket;
        }
        #endregion

        #region Public Methods
        public void StartProcessing()
        {
            // Returns at once; the request is read and answered on the new thread.
            Thread.RunInNewThread(() => Process());
        }

        /// <summary>
        /// Non-socket exceptions are logged. A connection reset by the client ends quietly, and
        /// other socket errors are rethrown. The finally block disposes the socket on every path,
        /// including after CloseSocket.
        /// </summary>
        private void Process()
        {
            try
            {
                // The first 1024 bytes hold the request line and headers; a POST body that does
                // not fit is read on below.
                byte[] receiveBuffer = new byte[1024];
                int received = clientSocket.Receive(receiveBuffer, receiveBuffer.Length, SocketFlags.None);
                string request = Encoding.Default.GetString(receiveBuffer, 0, received);

                // First line of the HTTP request must starts with the GET with a requested path.
                // Example: "GET /eTool/today.htm/?P1=PP1&P2=PP2 HTTP/1.1"
                if (!request.StartsWith("GET") && !request.StartsWith("POST"))
                {
                    CloseSocket();
                    return;
                }

                // The search for "HTTP" starts at index 1. The URL is the text before the space
                // that precedes it, e.g. "GET /jalsaRenReports/?a=1".
                int httpIndex = request.IndexOf("HTTP", 1);
                // httpIndex - 1 drops the space before "HTTP". If "HTTP" is absent, httpIndex is
                // -1, Substring throws, and the outer catch logs the error.
                string url = request.Substring(0, httpIndex - 1);

                string postData = null;
                // The body is read only when the first chunk already holds both a Content-Length
                // header and the blank line that ends the headers.
                if (request.StartsWith("POST") && request.IndexOf("Content-Length:") > 0 && request.IndexOf("\r\n\r\n") > 0)
                {
                    // 16 is the length of "Content-Length: ", so the value runs from there to the
                    // next CRLF; "Content-Length: 42\r\n" gives 42.
                    string length = request.Substring(request.IndexOf("Content-Length: ") + 16);
                    length = length.Substring(0, length.IndexOf("\r\n"));
                    int bodyStart = request.IndexOf("\r\n\r\n") + 4;
                    int bodyLength = int.Parse(length);
                    // Keeps receiving until the whole body has arrived or the peer stops sending;
                    // the Math.Min below cuts a short body to what arrived.
                    while (request.Length - bodyStart < bodyLength)
                    {
                        int more = clientSocket.Receive(receiveBuffer, receiveBuffer.Length, SocketFlags.None);
                        if (more <= 0)
                            break;
                        request += Encoding.Default.GetString(receiveBuffer, 0, more);
                    }
                    postData = request.Substring(bodyStart, Math.Min(bodyLength, request.Length - bodyStart));
                }

                try
                {
                    ProcessRequest(url, clientSocket, postData);
                }
                catch (Exception ex)
                {
                    // Routing errors are sent back to the client as the page text instead of the
                    // page.
                    SendResponse(ex.ToString(), "201 OK", clientSocket);
                }

                CloseSocket();
            }
            catch (SocketException ex)
            {
                // if user closed the IE then this exception will be thrown
                // 10054 == WSAECONNRESET, Connection reset by peer.
                if (ex.NativeErrorCode == 10054)
                {
                    return;
                }

                throw;
            }
            catch (Exception ex)
            {
                Logger.LogError("Cannot send data to client", ex);
            }
            finally
            {
                clientSocket.Dispose();
            }
        }
        #endregion

        #region Private methods
        private void CloseSocket()
        {
            clientSocket.Shutdown(SocketShutdown.Both);
            clientSocket.Close();
        }

        /// <summary>
        /// Writes the status line and headers in ASCII. contentBytesLength must be the byte count
        /// of the body that SendData sends next. cache=true, used for images, allows caching;
        /// otherwise three headers forbid it.
        /// </summary>
        private void SendHeader(int contentBytesLength, string statusCode, Socket socket, bool cache = false)
        {
            //Building the Header
            StringBuilder sbHeader = new StringBuilder(200);
            sbHeader.AppendFormat("HTTP/1.1 {0} \r\n", statusCode);
            sbHeader.AppendLine("Server: jalsaRen.Applications.Agent");
            sbHeader.AppendLine("Content-Type: text/html");
            sbHeader.AppendLine("Accept-Ranges: bytes");
            if (cache)
            {
                sbHeader.AppendLine("Cache-Control: max-age=1440"); //24 minutes
            }
            else
            {
                sbHeader.AppendLine("Cache-Control: no-cache");
                sbHeader.AppendLine("Pragma: no-cache");
                sbHeader.AppendLine("Expires: -1");
            }

            sbHeader.AppendFormat("Content-Length: {0}\r\n\r\n", contentBytesLength);
            SendData(Encoding.ASCII.GetBytes(sbHeader.ToString()), socket);
        }

        /// <summary>
        /// Sends nothing when the socket already reports it is disconnected; send failures are
        /// rethrown wrapped in a general Exception.
        /// </summary>
        private void SendData(byte[] bSendData, Socket socket)
        {
            try
            {
                if (socket.Connected)
                {
                    socket.Send(bSendData, bSendData.Length, SocketFlags.None);
                }
            }
            catch (Exception ex)
            {
                // Connection was reset
                throw new Exception("Cannot send data to client.", ex);
            }
        }

        /// <summary>
        /// The text after the first '/' is the request path. A query after '?' becomes the
        /// parameter string, and a trailing '/' is trimmed from the path, so "GET
        /// /jalsaRenReports/?a=1" yields path "jalsaRenReports" and parameters "a=1". A POST body
        /// replaces any query parameters.
        /// </summary>
        private void ProcessRequest(string url, Socket socket, string postData)
        {
            string response;

            // URL should starts with a schema and port: http://127.0.0.1:33125/ followed by one of the supported
            // requests: jalsaRenToday/?, http://127.0.0.1:33125/jalsaRenReports/?
            if (url.IndexOf("/") < 0 || url.IndexOf("/") + 1 == url.Length)
            {
                // A URL with no '/' or nothing after it has no path to route.
                throw new Exception("Invalid request");
            }

            string request = url.Substring(url.IndexOf("/") + 1);
            string parameterString = null;

            // Separate search parameter from the request
            if (request.IndexOf("?") > 0)
            {
                parameterString = request.Substring(request.IndexOf("?") + 1);
                request = request.Substring(0, request.IndexOf("?")).TrimEnd('/');
            }

            if (postData != null)
            {
                parameterString = postData;
            }

            // Images are served even while the database is not ready, because the progress page
            // itself loads /Images/ProgressItem.bmp.
            if (request.StartsWith("Images/"))
            {
                ImageRequestHandler imgRequestHandler = new ImageRequestHandler(request);
                byte[] responseBuffer = imgRequestHandler.ProcessRequest();
                SendResponse(responseBuffer, "200 OK", socket, true);
                return;
            }

            if (!ApplicationSettings.IsDatabaseReady)
            {
                response = LoadHTML("SynchronizationInProgress.htm");
                response = response.Replace("$PROGRESSTEXT$", WebServer.SynchronizationProgress);

                string progressImages = string.Empty;
                // Draws up to 11 progress images in proportion to the items done; for example, 5
                // of 10 items gives i < 5.5, which draws 6 images.
                if (WebServer.SychronizationCurrentItem > 0)
                {
                    for (int i = 0;
                         i < ((double)WebServer.SychronizationCurrentItem / (double)WebServer.SynchronizationTotalItems) * 11;
                         i++)
                    {
                        progressImages += "<img src=\"/Images/ProgressItem.bmp\" border=\"0\" />";
                    }
                }
                response = response.Replace("$PROGRESSIMAGES$", progressImages);
                response = response.Replace("$SYNC_PROGRESSTEXT_INFO1$", GetResourceString("HTMLPAGE_SYNCHRONIZATIONINPROGRESS_INFO1"));
                response = response.Replace("$SYNC_PROGRESSTEXT_INFO2$", GetResourceString("HTMLPAGE_SYNCHRONIZATIONINPROGRESS_INFO2"));
                response = response.Replace("$SYNC_PROGRESSTEXT_INFO3$", GetResourceString("HTMLPAGE_SYNCHRONIZATIONINPROGRESS_INFO3"));

                response = response.Replace("$TITLE$", GetResourceString("HTMLPAGE_SYNCHRONIZATIONINPROGRESS_TITLE"));

                // Sizes scale with the DPI factor; a factor of 1.5 gives 150% zoom and a 600px by
                // 300px table.
                response = response.Replace("$ZOOM$", string.Format("{0}%", DpiProvider.Default.DpiScaleFactor * 100f));
                response = response.Replace("$TABLE_WIDTH$", string.Format("{0}px", 400f * DpiProvider.Default.DpiScaleFactor));
                response = response.Replace("$TABLE_HEIGHT$", string.Format("{0}px", 200f * DpiProvider.Default.DpiScaleFactor));

                SendResponse(response, "200 OK", socket);
                return;
            }

            // Any path that is not a named page falls to FolderView, which uses the path as a
            // module or folder name.
            switch (request)
            {
                case HUB_URI:
                    response = LoadHTML("Today.htm");
                    response = response.Replace("$TITLE$", ApplicationSettings.ApplicationTitle + " - " + GetResourceString("HTMLPAGE_TODAY_TITLE"));
                    response = response.Replace("$PARAMETER_STRING$", EscapeScriptString(parameterString ?? string.Empty));
                    break;
                case "jalsaRenReports":
                    response = LoadHTML("Reports.htm");
                    response = response.Replace("$TITLE$", ApplicationSettings.ApplicationTitle + " - " + GetResourceString("HTMLPAGE_REPORTS_TITLE"));
                    break;
                case "jalsaRenFulltextSearch":
                    response = LoadHTML("FulltextSearch.htm");
                    // Drops the first two characters of the parameter string before escaping, so
                    // "q=abc" becomes "abc"; a string shorter than two characters throws.
                    string searchString = parameterString != null ? EscapeScriptString(parameterString.Substring(2)) : string.Empty;
                    response = response.Replace("$QUERY$", searchString);
                    response = response.Replace("$TITLE$", ApplicationSettings.ApplicationTitle + " - " + GetResourceString("HTMLPAGE_FULLTEXTSEARCH_TITLE"));
                    break;
                default:
                    response = LoadHTML("FolderView.htm");
                    response = response.Replace("$TITLE$", ApplicationSettings.ApplicationTitle + " - " + ModuleManager.GetModuleFriendlyName(request));
                    response = response.Replace("$FOLDERNAME$", EscapeScriptString(request));
                    response = response.Replace("$PARAMETER_STRING$", EscapeScriptString(parameterString ?? string.Empty));
                    break;
            }

            SendResponse(response, "200 OK", socket);
        }

        /// <summary>
        /// The body is encoded as UTF-8, so Content-Length counts bytes, not characters.
        /// </summary>
        private void SendResponse(string response, string statusCode, Socket socket, bool cache = false)
        {
            SendResponse(Encoding.UTF8.GetBytes(response), statusCode, socket, cache);
        }

        private void SendResponse(byte[] response, string statusCode, Socket socket, bool cache = false)
        {
            SendHeader(response.Length, statusCode, socket, cache);
            SendData(response, socket);
        }

        private static String LoadHTML(string fileName)
        {
            return _stringResourceManager.LoadResource("jalsaRen.Core.Office.Resources", fileName);
        }

        private string GetResourceString(string resourceName)
        {
            return StaticCachedResourceStringManager.GetResourceString(typeof(ClientHandler).Assembly, resourceName);
        }

        private static string EscapeScriptString(string value)
        {
            StringBuilder sb = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                switch (c)
                {
                    case '\\':
                    case '\'':
                    case '"':
                    case '<':
                    case '>':
                    case '\r':
                    case '\n':
                    case '\u2028':
                    case '\u2029':
                        sb.AppendFormat("\\u{0:x4}", (int)c);
                        break;
                    default:
                        sb.Append(c);
                        break;
                }
            }
            return sb.ToString();
        }
        #endregion
    }
}
