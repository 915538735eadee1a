using System;
using System.IO;
using jalsaRen.Core;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Setup;
using Xunit;

namespace Programs.Tests
{
    /// <summary>
    /// The update service and the client updater share the installation status files, so these
    /// tests run one after another.
    /// </summary>
    [Collection("InstallationStatus")]
    public class UpdateTests : IDisposable
    {
        private readonly string emptyFolder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public UpdateTests()
        {
            Directory.CreateDirectory(this.emptyFolder);
            InstallationStatusLogger.Clear();
        }

        public void Dispose()
        {
            InstallationStatusLogger.Clear();
            Directory.Delete(this.emptyFolder, true);
        }

        [Fact]
        public void ServiceRecordsAFailureWhenTheUpdaterCannotBeStarted()
        {
            // An install folder without ClientUpdater.exe.
            ProgramRunner.SetStaticField(typeof(ApplicationSettings), "installPath", this.emptyFolder);
            InstallationStatusLogger.SetInformation(InstallationStatusType.AvailableVersion, "7.5.0");

            using (var service = new jalsaRen.UpdateService.UpdateService())
                ProgramRunner.Call(service, "OnCustomCommand", 128);

            Assert.Equal("-1", InstallationStatusLogger.GetInformation(InstallationStatusType.InstallationStatus));
        }

        [Fact]
        public void UpdaterWithFolderAndVersionFailsWithoutTheUpdatePackage()
        {
            var program = typeof(ClientUpdater.Notificator).Assembly.GetType("ClientUpdater.Program");

            ProgramRunner.CallStatic(program, "Update", (object)new[] { this.emptyFolder, "7.5.0" });

            Assert.Equal("-1", InstallationStatusLogger.GetInformation(InstallationStatusType.InstallationStatus));
        }

        [Fact]
        public void UpdaterWithAnEmptyVersionRecordsAFailure()
        {
            var program = typeof(ClientUpdater.Notificator).Assembly.GetType("ClientUpdater.Program");

            Assert.ThrowsAny<Exception>(() => ProgramRunner.CallStatic(program, "Update", (object)new[] { this.emptyFolder, "" }));

            Assert.Equal("-1", InstallationStatusLogger.GetInformation(InstallationStatusType.InstallationStatus));
        }
    }
}
