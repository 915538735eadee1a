using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Data.SqlClient;
using System.Reflection;
using System.Net.Sockets;
using System.Threading;
using jalsaRen.Core;
using jalsaRen.Core.Threading;

namespace jalsaRen.Applications.Agent
{
	/// <summary>
	/// Handles incomming http request
	/// </summary>
	public class ClientHandler
	{
		private Socket ClientSocket;
		private jalsaRen.Core.Threading.Thread ClientThread;

		public ClientHandler(Socket ClientSocket)
		{
			this.ClientSocket = ClientSocket;
		}

		/// <summary>
		/// Start handling communication with client (new thread is created)
		/// </summary>
		public void Start()
		{
			ClientThread = new jalsaRen.Core.Threading.Thread(new ThreadStart(Process));
			ClientThread.Name = "Webserver Client thread";
			ClientThread.Start();
		}

		/// <summary>
		/// Process client request
		/// </summary>
		private void Process ()
		{
			try
			{
				if (ClientSocket != null)
				{
					byte[] input = new byte[1024];
					int received = ClientSocket.Receive(input, input.Length, SocketFlags.None);
					string request = Encoding.Default.GetString(input, 0, received);
					if (!(request.StartsWith("GET") || request.StartsWith("POST")))
					{
						ClientSocket.Close();
						return;
					}
					int idx = request.IndexOf("HTTP", 1);
					string protocol = request.Substring(idx, 8);
					string url = request.Substring(0, idx - 1);
					string parameters = null;

					if (request.StartsWith("POST") && request.IndexOf("Content-Length:") > 0 && request.IndexOf("\r\n\r\n") > 0)
					{
						string tmp = request.Substring(request.IndexOf("Content-Length: ") + 16);
						tmp = tmp.Substring(0, tmp.IndexOf("\r\n"));
						int bodyStart = request.IndexOf("\r\n\r\n") + 4;
						int bodyLength = Int32.Parse(tmp);
						while (request.Length - bodyStart < bodyLength)
						{
							int more = ClientSocket.Receive(input, input.Length, SocketFlags.None);
							if (more <= 0)
								break;
							request += Encoding.Default.GetString(input, 0, more);
						}
						parameters = request.Substring(bodyStart, Math.Min(bodyLength, request.Length - bodyStart));
					}

					try
					{
						ProcessRequest(url, ref ClientSocket, parameters);
					}
					catch (Exception ex)
					{
						SendHeader(null, Encoding.Default.GetByteCount(ex.ToString()), "201 OK", ref ClientSocket);
						SendToBrowser(ex.ToString(), ref ClientSocket);
					}
					ClientSocket.Close();
					System.Threading.Thread.Sleep(200);
				}
			}
			catch (Exception e)
			{
				Logger.LogEntry("Cannot send data to client." + e.ToString(), LogEntryType.Error);
			}
		}

		/// <summary>
		/// Detect when handling client request thread is alive
		/// </summary>
		public bool Alive
		{
			get
			{
				return ClientThread != null && ClientThread.IsAlive;
			}
		}

		/// <summary>
		/// Send header to client
		/// </summary>
		/// <param name="sMIMEHeader"></param>
		/// <param name="iTotBytes"></param>
		/// <param name="sStatusCode"></param>
		/// <param name="socket"></param>
		private void SendHeader(string sMIMEHeader, int iTotBytes,
			string sStatusCode, ref Socket socket)
		{

			string sBuffer = "";

            // if Mime type is not provided set default to text/html
            if (sMIMEHeader == null || sMIMEHeader.Length == 0)
			{
                sMIMEHeader = "text/html";  //  Default Mime type is text/html
            } 

            sBuffer = sBuffer + "HTTP/1.1 " + sStatusCode + "\r\n";
			sBuffer += "Server: jalsaRen.Applications.Agent\r\n";
			sBuffer = sBuffer + "Content-Type: " + sMIMEHeader + "\r\n";
			sBuffer += "Accept-Ranges: bytes\r\n";
			sBuffer = sBuffer + "Content-Length: " + iTotBytes + "\r\n\r\n";

			byte[] bSendData = Encoding.ASCII.GetBytes(sBuffer);

			SendData(bSendData, ref socket);
		}

		/// <summary>
		/// Send data to client
		/// </summary>
		/// <param name="sData"></param>
		/// <param name="socket"></param>
		private void SendToBrowser(string sData, ref Socket socket)
		{
			SendData(Encoding.Default.GetBytes(sData), ref socket);
        }

		/// <summary>
		/// Send data to client
		/// </summary>
		/// <param name="bSendData"></param>
		/// <param name="socket"></param>
		private void SendData(byte[] bSendData, ref Socket socket)
		{
			try
			{
				if (socket.Connected)
				{
					socket.Send(bSendData, bSendData.Length, SocketFlags.None);
				}
			}
			catch (Exception e)
			{
                throw new Exception("Cannot send data to client.", e);
			}
		}

		/// <summary>
		/// Analyzes clients request to extract wanted page information (page name and parameters).
		/// Geenrates HTML page accoring to gethered informations
		/// </summary>
		/// <param name="url"></param>
		/// <param name="socket"></param>
        private void ProcessRequest(string url, ref Socket socket, string postData)
        {
            string html;

            LicenseInformation licInfo;

            try
            {
                licInfo = LicenseInformation.GetLicenseInformation();
                if ((DateTime)licInfo.TrialTimeout < DateTime.Now)
                {
                    html = "Your trial period (" + ((DateTime)licInfo.TrialTimeout).ToLongDateString() + ") is expired.";
                    SendHeader(null, html.Length, " 200 OK", ref socket);
                    SendToBrowser(html, ref socket);
                    return;
                }
            }
            catch (FileNotFoundException)
            {
                html = "File License.el was not found.";
                SendHeader(null, html.Length, " 200 OK", ref socket);
                SendToBrowser(html, ref socket);
                return;
            }

            // post data can have only request url without parameters, so need to extract parameters
            // from POST data. If data is not null, then request is POST method.

            string urlParameters = null;

            // determine page name
            if (url.IndexOf("/") < 0 || url.IndexOf("/") + 1 == url.Length)
				throw new Exception("Invalid request");

            string pageName = url.Substring(url.IndexOf("/") + 1);

            // extract parameters
            if (pageName.IndexOf("?") > 0)
            {
                urlParameters = pageName.Substring(pageName.IndexOf("?") + 1);
                pageName = pageName.Substring(0, pageName.IndexOf("?"));
            }

            // if frameset is requested then wrap the page into a frameset
            if (urlParameters != null && urlParameters.StartsWith("frameset"))
            {
                // remove "frame" from parameters
                int idx = urlParameters.IndexOf('&');
                if (urlParameters.IndexOf('&') > 0 && urlParameters.Length > idx)
                    urlParameters = '?' + urlParameters.Substring(idx + 1);
                else
                    urlParameters = "";

                string htmlTemplate = "<HTML><HEAD><TITLE>jalsaRen</TITLE></HEAD><FRAMESET>";
                string htmlFrames = "<FRAME SRC=\"http://{3}:{0}/{1}{2}\">";

                html = htmlTemplate + string.Format(htmlFrames, WebServer.Port, System.Net.WebUtility.HtmlEncode(pageName), System.Net.WebUtility.HtmlEncode(urlParameters), "localhost") + "</FRAMESET></HTML>";
                SendHeader(null, Encoding.Default.GetByteCount(html), " 200 OK", ref socket);
                SendToBrowser(html, ref socket);
            }
            else
            {

                // parse POST data
                if (postData != null)
                    urlParameters = postData;

                #region Synchronization is in progress
                // if synchronization is in progress or is waited for completion then show information about it
                if (MainClass.threadSynchronizationInstance != null &&
                    !ApplicationSettings.Synchronized)
                {
                    if (MainClass.threadSynchronizationInstance.IsConnectionSettingValid())
                    {
                        html = ClientHandler.LoadHTML("synchronizationInProgress.htm");
                        html = html.Replace("$PROGRESSTEXT$", WebServer.SynchronizationProgress);

                        string progressImages = "";
                        if (WebServer.SychronizationCurrentItem > 0)
                        {
                            for (int i = 0; i < (double)WebServer.SychronizationCurrentItem / WebServer.SynchronizationTotalItems * 11; i++)
                                progressImages += "<img src=\"$IMAGES_DIR$/ProgressItem.bmp\" border=0>";
                        }
                        html = html.Replace("$PROGRESSIMAGES$", progressImages);
                        html = html.Replace("$SYNC_PROGRESSTEXT_INFO1$", ResourceManager.GetResourceString("HTMLPAGE_SYNCHRONIZATIONINPROGRESS_INFO1"));
                        html = html.Replace("$SYNC_PROGRESSTEXT_INFO2$", ResourceManager.GetResourceString("HTMLPAGE_SYNCHRONIZATIONINPROGRESS_INFO2"));
                        html = html.Replace("$SYNC_PROGRESSTEXT_INFO3$", ResourceManager.GetResourceString("HTMLPAGE_SYNCHRONIZATIONINPROGRESS_INFO3"));
                    }
                    else
                    {
                        html = ClientHandler.LoadHTML("synchronizationWrongSettings.htm");
                        html = html.Replace("$SYNCWRONGSETT_INFO1$", ResourceManager.GetResourceString("HTMLPAGE_SYNCHRONIZATIONWRONGSETTINGS_INFO1"));
                        html = html.Replace("$SYNCWRONGSETT_INFO2$", ResourceManager.GetResourceString("HTMLPAGE_SYNCHRONIZATIONWRONGSETTINGS_INFO2"));
                    }

                    html = html.Replace("$title$", ResourceManager.GetResourceString("HTMLPAGE_SYNCHRONIZATIONINPROGRESS_TITLE"));
                    html = html.Replace("$IMAGES_DIR$", "file://" + ApplicationSettings.InstallPath.Replace('\\', '/') + "/images");
                    SendHeader(null, Encoding.Default.GetByteCount(html), " 200 OK", ref socket);
                    SendToBrowser(html, ref socket);
                    return;
                }
                #endregion			

                string pageNameUpper = pageName.ToUpperInvariant();
                if (pageNameUpper.Equals("STATUS"))
                {
                    html = ClientHandler.LoadHTML("status.htm");
                    if (WebServer.DataChanged)
                        WebServer.DataChanged = false;
                }
                else if (pageNameUpper.Equals("EWAYTODAY"))
                {
                    html = ClientHandler.LoadHTML("today.htm");
                    html = html.Replace("$title$", ResourceManager.GetResourceString("HTMLPAGE_TODAY_TITLE"));
                }
                else if (pageNameUpper.Equals("EWAYREPORTS"))
                {
                    html = ClientHandler.LoadHTML("reports.htm");
                    html = html.Replace("$title$", ResourceManager.GetResourceString("HTMLPAGE_REPORTS_TITLE"));
                }
                else if (pageNameUpper.Equals("EWAYFULLTEXTSEARCH"))
                {
                    html = ClientHandler.LoadHTML("fulltextSearch.htm");
                    html = html.Replace("$QUERY$", urlParameters == null ? "" : System.Net.WebUtility.HtmlEncode(urlParameters.Substring(2)));
                    html = html.Replace("$title$", ResourceManager.GetResourceString("HTMLPAGE_FULLTEXTSEARCH_TITLE"));
                }
                else
                {
                    if (PluginManager.HTMLInterface == null)
                        throw new InvalidOperationException("HTML generation assembly is not loaded.");

                    PluginManager.HTMLInterface.ModuleManager = MainClass.formManager;
                    html = PluginManager.HTMLInterface.GenerateHTML(pageName, urlParameters);

                    WebServer.DataChanged = false;
                    if (html == null)
                       throw new Exception("Invalid request");
                    html = html.Replace("$IMAGES_DIR$", "file://" + ApplicationSettings.InstallPath.Replace('\\', '/') + "/images");
                    switch (ApplicationSettings.CurrentTheme())
                    {
                        case Theme.ExpressBlue: html = html.Replace("$SCHEME$", "Blue"); break;
                        case Theme.ExpressGreen: html = html.Replace("$SCHEME$", "Green"); break;
                        default: html = html.Replace("$SCHEME$", "Silver"); break;
                    }
                }
                SendHeader(null, Encoding.Default.GetByteCount(html), " 200 OK", ref socket);
                SendToBrowser(html, ref socket);
            }
        }

        /// <summary>
        /// Loads jalsaRen HTML page from assembly resource
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static string LoadHTML(string fileName)
        {
            System.IO.Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("priteLix.html." + fileName);
            if (stream == null)
                return null;

            byte[] buf = new byte[stream.Length];
            stream.Read(buf, 0, (int)stream.Length);
            return Encoding.Default.GetString(buf);
        }
    }
}
