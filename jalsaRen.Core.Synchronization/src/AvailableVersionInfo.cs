using System;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Enums;

namespace jalsaRen.Core.Synchronization
{
    /// <summary>
    /// Compares the installed client version with the newest one the server offers for this client
    /// type.
    /// </summary>
    internal class AvailableVersionInfo
    {
        private readonly IRemoteItemStore remoteStore;

        public AvailableVersionInfo(IRemoteItemStore remoteStore)
        {
            if (remoteStore == null)
                throw new ArgumentNullException("remoteStore");

            this.remoteStore = remoteStore;
        }

        public int CompareCurrentVersionToAvailableVersion()
        {
            // The available version comes from the server; the installed one is read from
            // ApplicationSettings. Returns 0 when the server cannot be asked,
            // so callers treat that as "up to date".
            var serverVersion = GetLatestVersionFromServer();
            if (serverVersion == null)
                return 0;

            var availableVersion = new Version(serverVersion);
            var currentVersion = new Version(ApplicationSettings.Version);

            // Negative means the installed version is older, e.g. 1.2.0 against 1.3.0 gives -1.
            return currentVersion.CompareTo(availableVersion);
        }

        private string GetLatestVersionFromServer()
        {
            try
            {
                return this.remoteStore.GetModuleVersion(ClientTypes.OutlookClient);
            }
            catch (Exception ex)
            {
                // Any failure here is logged and swallowed so a version check never stops the
                // caller.
                Logger.LogError ("Unable to get latest version information from the server", ex);
                return null;
            }
        }
    }
}
