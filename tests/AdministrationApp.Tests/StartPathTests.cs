using System;
using System.Diagnostics;
using System.IO;
using jalsaRen.Core;
using jalsaRen.Core.Administration.AdministrationPage;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.IO;
using jalsaRen.Core.jalsaRenWS;
using jalsaRen.Core.WebService;
using jalsaRenServer;
using Xunit;

namespace AdministrationApp.Tests
{
    /// <summary>
    /// The app's start with all sign-in arguments, without its windows: a session made by LogIn is taken over by a
    /// connection for the user (GetLoginData), the server passes the version check (the app's assemblies share one version), and the management store is made
    /// and reads the licence key and the user, as Program.Start and LoginHelper.TryInitializeItemStore do.
    /// </summary>
    public class StartPathTests : ServerTestBase
    {
        [Fact]
        public void SessionIsTakenOverAndItemStoreInitialized()
        {
            var first = new Connection(server.Url, null, "admin", "admin", Service.Version);
            var login = first.LogIn();
            Assert.Equal(enReturnCode.rcSuccess, login.ReturnCode);

            var connection = new Connection(server.Url, login.UserId, "admin", null, ApplicationSettings.AdminAppInternalVersion,
                null, false, null, login.SessionId);
            Assert.NotNull(connection.LogIn());

            InfoResponse info = Connection.GetInfo(connection.Url);
            Assert.Equal(enReturnCode.rcSuccess, info.ReturnCode);
            Assert.True(new Version(info.jalsaRenVersion).EqualsBuild(typeof(jalsaRenWSManagementStore).Assembly.GetName().Version));

            var store = new jalsaRenWSManagementStore(connection);
            store.GetLicenseKey();
            Assert.NotNull(store.LicenseKeyManager);
            Assert.Equal("admin", store.UserName);
        }

        /// <summary>
        /// The app run on a fresh profile (a HOME of its own; --version ends it at the arguments, before the window)
        /// leaves the folder that the local licence storage reads (LicenseKeyLocalStorage): it reads, and holds no key.
        /// </summary>
        [Fact]
        public void StartOnFreshProfileLeavesLicenceStorageReadable()
        {
            var home = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "adminapp-home-" + Guid.NewGuid())).FullName;
            try
            {
                var exe = Path.Combine(Path.GetDirectoryName(new Uri(typeof(StartPathTests).Assembly.CodeBase).LocalPath), "AdministrationApp.exe");
                var start = new ProcessStartInfo("mono", "\"" + exe + "\" --version") { UseShellExecute = false };
                start.EnvironmentVariables["HOME"] = home;
                using (var app = Process.Start(start))
                {
                    Assert.True(app.WaitForExit(60000));
                }

                Assert.Null(new MutuallyWatchedFile(Path.Combine(home, ".jalsaRen-CRM", "License"), "license.jalsaren").ReadFileExclusively());
            }
            finally
            {
                Directory.Delete(home, true);
            }
        }
    }
}
