using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using jalsaRen.Core.Administration.AdministrationPage;
using jalsaRen.Core.WebService;
using jalsaRenServer;

namespace AdministrationApp.Tests
{
    /// <summary>A server stand-in of the test's own on a free port, its data file made from the seed and deleted afterwards.</summary>
    public abstract class ServerTestBase : IDisposable
    {
        protected readonly SoapServer server;
        private readonly string dataFile = Path.Combine(Path.GetTempPath(), "adminapp-" + Guid.NewGuid() + ".xml");

        protected ServerTestBase()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            server = new SoapServer(port, dataFile);
            server.Start();
        }

        /// <summary>A management store signed in as admin.</summary>
        protected jalsaRenWSManagementStore NewStore() => new jalsaRenWSManagementStore(new Connection(server.Url, null, "admin", "admin", Service.Version));

        public virtual void Dispose()
        {
            server.Dispose();
            File.Delete(dataFile);
        }
    }
}
