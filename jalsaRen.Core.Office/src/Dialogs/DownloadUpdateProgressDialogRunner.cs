using System.Windows.Forms;
using jalsaRen.Core.GUI.Dialogs;

namespace jalsaRen.Core.Office
{
    /// <summary>
    /// Downloads the announced update (<see cref="ApplicationSettings.AvailableVersion"/>) with the progress
    /// dialog in front of the given window.
    /// </summary>
    internal static class DownloadUpdateProgressDialogRunner
    {
        public static void Show(IWin32Window owner)
        {
            if (string.IsNullOrEmpty(ApplicationSettings.AvailableVersion))
            {
                Logger.LogWarning("No update is announced, nothing to download");
                return;
            }

            using (var dialog = new DownloadUpdateProgressDialog(ApplicationSettings.LatestUpdateFilePath, ApplicationSettings.AvailableVersionUrl, ApplicationSettings.AvailableVersionChecksum))
            {
                // The dialog has already told the user when the disk is too full.
                if (dialog.InsufficientDiskSpace)
                {
                    return;
                }

                if (!dialog.FileExistsOnServer)
                {
                    Logger.LogWarning("The update " + ApplicationSettings.AvailableVersionUrl + " is not on the server");
                    return;
                }

                dialog.ShowDialog(owner);
            }
        }
    }
}
