using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using jalsaRen.Core;
using jalsaRen.Core.Office.Services;
using Xunit;

namespace FormModules.Tests
{
    /// <summary>The add-in's loopback web server answers a request with the page that the request names.</summary>
    public class LocalWebServerTests
    {
        private static readonly FormDriver Driver = FormDriver.Shared;

        /// <summary>
        /// A hub request in the form that the server's comments give ("jalsaRenToday/?..."), on a synchronized
        /// cache, gets the Today page with its parameters.
        /// </summary>
        [Fact]
        public void HubRequestWithAQueryAfterTheSlashGetsTheTodayPage()
        {
            // The cache is synchronized (the double answers for it); its connection string is kept encrypted, with a
            // key that the source leaves blank (README): a key of the test's for the while.
            var key = (byte[])typeof(Security).GetField("encryptKey", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            key[0] = 0x12;
            bool synchronized = ApplicationSettings.Synchronized, created = ApplicationSettings.DatabaseStructureCreated;
            ApplicationSettings.Synchronized = ApplicationSettings.DatabaseStructureCreated = true;
            ApplicationSettings.DatabaseConnectionString = "Data Source=cache";
            try
            {
                string response = Get("GET /jalsaRenToday/?P1=PP1 HTTP/1.1\r\nHost: 127.0.0.1\r\n\r\n");

                Assert.StartsWith("HTTP/1.1 200 OK", response);
                Assert.Contains("id=\"hubGrid\"", response);
                Assert.Contains("grid.ParameterString = 'P1=PP1';", response);
            }
            finally
            {
                ApplicationSettings.DatabaseConnectionString = "";
                key[0] = 0;
                ApplicationSettings.Synchronized = synchronized;
                ApplicationSettings.DatabaseStructureCreated = created;
            }
        }

        /// <summary>
        /// A connection from another local address (127.0.0.2, not the loopback text "127.0.0.1") is closed unanswered,
        /// and the server goes on answering the next request.
        /// </summary>
        [Fact]
        public void ServerStillAnswersAfterRefusingAConnection()
        {
            int port = ApplicationSettings.WebServerPort;
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            ApplicationSettings.WebServerPort = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            var stop = new ManualResetEvent(false);
            var server = new Thread(new WebServer(stop).Listen);
            server.Start();
            try
            {
                Assert.Equal("", Send(IPAddress.Parse("127.0.0.2"), ""));
                Assert.StartsWith("HTTP/1.1 201", Send(IPAddress.Loopback, "GET / HTTP/1.1\r\n\r\n"));
            }
            finally
            {
                stop.Set();
                server.Join();
                ApplicationSettings.WebServerPort = port;
            }
        }

        /// <summary>Connects from the given address to the web server, sends the request and reads the whole response.</summary>
        private static string Send(IPAddress from, string request)
        {
            for (int tries = 1; ; tries++)
            {
                using (var client = new TcpClient(new IPEndPoint(from, 0)))
                {
                    try
                    {
                        // The port that the server binds, not the setting: Mono's registry can answer a read of the
                        // setting made while the server's thread reads it with a value of the wrong kind.
                        client.Connect(IPAddress.Loopback, WebServer.Port);
                    }
                    catch (SocketException) when (tries < 50)
                    {
                        // The server binds its port on its own thread, maybe after the first tries.
                        Thread.Sleep(100);
                        continue;
                    }
                    return Exchange(client, request);
                }
            }
        }

        /// <summary>Sends the request to a client handler over a loopback connection and reads its whole response.</summary>
        private static string Get(string request)
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                using (var client = new TcpClient())
                {
                    client.Connect(IPAddress.Loopback, ((IPEndPoint)listener.LocalEndpoint).Port);
                    new ClientHandler(listener.AcceptSocket()).StartProcessing();
                    return Exchange(client, request);
                }
            }
            finally
            {
                listener.Stop();
            }
        }

        /// <summary>Sends the request over the connected client and reads the whole response.</summary>
        private static string Exchange(TcpClient client, string request)
        {
            NetworkStream stream = client.GetStream();
            byte[] bytes = Encoding.ASCII.GetBytes(request);
            stream.Write(bytes, 0, bytes.Length);
            stream.ReadTimeout = 30000;
            using (var reader = new StreamReader(stream, Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
