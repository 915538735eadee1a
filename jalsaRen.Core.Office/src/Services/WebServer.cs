/*
 * Accepts local TCP connections on a configurable port and hands each accepted socket to a
 * ClientHandler. Listen polls for pending connections so it can check the shared stop event
 * between polls. Connections whose remote address text differs from the configured loopback
 * address are closed. The static progress fields are public shared values; this class never writes
 * them.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;


namespace jalsaRen.Core.Office.Services
{
    public class WebServer
    {
        #region statics

        /// <summary>
        /// Reflects the last port CreateListener tried, which can differ from the starting 5051.
        /// </summary>
        public static int Port { get { return _Port; } }

        public static string SynchronizationProgress = null;
        public static int SychronizationCurrentItem = 0;
        public static int SynchronizationTotalItems = 0;

        #endregion

        #region members

        static int _Port = 5051;

        ManualResetEvent eStopThread;

        #endregion

        #region private methods

        public WebServer(ManualResetEvent eStopThread)
        {
            this.eStopThread = eStopThread;
        }

        #endregion

        #region public methods

        /// <summary>
        /// Listen for client requests
        /// </summary>
        public void Listen()
        {
            // A listener can't be created if all three attempts in CreateListener fail; the
            // exception then leaves Listen.
            TcpListener listener = CreateListener();

            while (!eStopThread.WaitOne(0, true))
            {
                // Pending() doesn't block, so the stop event is checked at least every 100 ms when
                // no client is waiting.
                if (!listener.Pending())
                {
                    // Thread.Sleep(…) instead of WaitOne(…) because the
                    // listener should not block if a stop was requested
                    Thread.Sleep(100);
                }
                else
                {
                    var socket = listener.AcceptSocket();

                    if (socket.Connected)
                    {
                        // Security check: Only connections from localhost are allowed
                        if (!(socket.RemoteEndPoint is IPEndPoint))
                        {
                            socket.Close();
                            return;
                        }

                        // The address is compared as text with the configured loopback address. A
                        // mismatch closes only this socket, and listening goes on.
                        if (((IPEndPoint)socket.RemoteEndPoint).Address.ToString() != ApplicationSettings.LoopbackAddress)
                        {
                            socket.Close();
                            continue;
                        }

                        var handler = new ClientHandler(socket);

                        // Starts processing the client request
                        handler.StartProcessing();
                    }
                }
            }

            listener.Stop();
        }

        private TcpListener CreateListener()
        {
            // Each attempt reads the port from settings again. After a SocketException, a dynamic
            // port is stored there for the next attempt. The third failure is rethrown.
            for (int attempt = 1; attempt <= 3; attempt++)
            {
                try
                {
                    _Port = Convert.ToInt32(ApplicationSettings.WebServerPort);

                    var listener = new TcpListener(IPAddress.Parse(ApplicationSettings.LoopbackAddress), Port);
                    listener.Start();

                    return listener;
                }
                catch (SocketException)
                {
                    if (attempt == 3)
                    {
                        throw;
                    }

                    // Cannot resolve problem otherwise; use another port	
                    ApplicationSettings.WebServerPort = ApplicationSettings.GetDynamicPort();

                    continue;
                }
            }

            return null;
        }

        #endregion
    }
}
