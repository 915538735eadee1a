using System.Diagnostics;
using System.IO;

namespace jalsaRen.Core.Setup
{
	/// <summary>
	/// Starts ClientUpdater.exe from the install folder. Without arguments it is the notifier that
	/// asks the update service to install and shows the progress; with a folder and a version it
	/// installs that version from that folder (started by the update service).
	/// </summary>
	public class ClientUpdaterStarter
	{
		private const string CLIENT_UPDATER_FILE_NAME = "ClientUpdater.exe";

		public void Start()
		{
			Run(string.Empty);
		}

		public void UpdateToVersion(string updateFolderPath, string version)
		{
			Run(string.Format("\"{0}\" \"{1}\"", updateFolderPath, version));
		}

		/// <summary>
		/// Does not wait: the updater reports its result through InstallationStatusLogger. A missing
		/// executable throws, so the caller can record the failure.
		/// </summary>
		private static void Run(string arguments)
		{
			string executablePath = Path.Combine(ApplicationSettings.InstallPath, CLIENT_UPDATER_FILE_NAME);
			Logger.LogDebug(string.Format("Starting '{0}' {1}", executablePath, arguments));

			using (Process.Start(new ProcessStartInfo(executablePath, arguments) { UseShellExecute = false }))
			{
			}
		}
	}
}
