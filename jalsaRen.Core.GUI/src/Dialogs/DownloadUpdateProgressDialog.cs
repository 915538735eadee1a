/*
 * Tracks an update zip that this dialog never writes itself. A background worker polls the file
 * until it exists and reaches the size the server reports, and reports percentages to the bar. At
 * 100 the file's beginning is checked against the expected MD5. The same worker is then rewired to
 * extract the zip into a folder named after the available version, and the user is asked whether
 * to start the client updater. Server file length and free disk space are read once in the
 * constructor.
 */
using System;
using System.IO;
using System.Threading;
using Thread = System.Threading.Thread;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.Setup;
using jalsaRen.Core.Threading;
using jalsaRen.LicenceServer.Licence.VersionFiles;

namespace jalsaRen.Core.GUI.Dialogs
{
public sealed partial class DownloadUpdateProgressDialog : jalsaRenDialog
	{
		private readonly BackgroundWorker worker;
		private readonly ZipFileManager zipManager;
		/// <summary>
		/// Set by the abort button on the UI thread and polled by the download loops, which return
		/// when it is true.
		/// </summary>
		private bool aborted;

		private readonly string updateZipFilePath;
		private readonly string newVersionFileUrl;
		private readonly string newVersionChecksum;
		private readonly long lengthOfServerFile;

		private const int threadingSleepMilliseconds = 400;

		/// <summary>
		/// Zero, as from an unknown or missing server file, makes this false.
		/// </summary>
		public bool FileExistsOnServer => lengthOfServerFile > 0;
		public bool InsufficientDiskSpace { get; }

		private bool FileIsUnzipped
		{
			get
			{
				var updateFolder = UpdateFileFolder;

				if (!Directory.Exists(updateFolder))
					return false;

				// Only top-level files are counted, and a matching count alone counts as unzipped;
				// the file contents are not compared.
				int numberOfUnzippedFiles = Directory.GetFiles(updateFolder).Length;
				int numberOfFilesInZip = zipManager.GetNumberOfFilesInZip(updateZipFilePath);

				return numberOfUnzippedFiles == numberOfFilesInZip;
			}
		}

		private string UpdateFileFolder => Path.Combine(ApplicationSettings.UpdatesFolderPath, ApplicationSettings.AvailableVersion);

		private int CurrentProgress
		{
			get => progressBar.Value;
			set
			{
				// Out-of-range values are ignored, so the bar never throws on a bad percentage.
				if (value < progressBar.Minimum || value > progressBar.Maximum)
				{
					return;
				}

				if (value == 100)
				{
					lblProgressText.Text = GetSystemResourceString("DownloadingUpdateFilesFinished");
				}

				progressBar.Value = value;
			}
		}

		public DownloadUpdateProgressDialog(string updateZipFilePath, string newVersionUrl, string newVersionChecksum)
		{
			worker = new BackgroundWorker
			{
				WorkerReportsProgress = true,
				WorkerSupportsCancellation = true
			};

			zipManager = new ZipFileManager();

			// Empty strings are rejected too, with ArgumentNullException.
			if (string.IsNullOrEmpty(updateZipFilePath))
			{
				throw new ArgumentNullException(nameof(updateZipFilePath));
			}

			if (string.IsNullOrEmpty(newVersionUrl))
			{
				throw new ArgumentNullException(nameof(newVersionUrl));
			}

			if (string.IsNullOrEmpty(newVersionChecksum))
			{
				throw new ArgumentNullException(nameof(newVersionChecksum));
			}

			InitializeComponent();

			this.updateZipFilePath = updateZipFilePath;
			newVersionFileUrl = newVersionUrl;
			this.newVersionChecksum = newVersionChecksum;

			TopMost = true;
			StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;

			// Queried once, so every later size comparison uses this single value.
			lengthOfServerFile = UpdatePackageManager.GetServerFileLength(newVersionUrl);

			// CheckRequiredDiskSpace shows its own message when space is short, so that message
			// appears while the dialog is being constructed.
			InsufficientDiskSpace = !CheckRequiredDiskSpace();

			worker.DoWork += worker_DoWorkDownloadFiles;
			worker.RunWorkerCompleted += worker_RunWorkerCompletedDownloadFiles;
			worker.ProgressChanged += worker_ProgressChangedDownloadFiles;
		}

		private bool CheckRequiredDiskSpace()
		{
			if (Installer.CheckDiskSpace(false, out string message))
			{
				return true;
			}

			MessageBoxHelper.Inform(message, System.Windows.Forms.MessageBoxButtons.OK);
			return false;
		}

		private void worker_ProgressChangedDownloadFiles(object sender, System.ComponentModel.ProgressChangedEventArgs e)
		{
			// Label text travels only with 0 % reports; later reports carry just a percentage.
			if (e.ProgressPercentage == 0 && e.UserState is string labelText)
				lblProgressText.Text = labelText;

			CurrentProgress = e.ProgressPercentage;
		}

		private void worker_RunWorkerCompletedDownloadFiles(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
		{
			// 100 means the file is complete. 0 means the worker stopped before any size progress,
			// for example when the server length is 0 or after an early abort. Other values leave
			// the dialog open; the abort button closes it itself.
			if (CurrentProgress == 100)
			{
				UnzipFile();
			}
			else if (CurrentProgress == 0)
			{
				Close();
			}
		}

		private void VerifyZipFile()
		{
			string checksum = FilesVerification.GetFileBeginningMd5(updateZipFilePath);

			if (checksum != newVersionChecksum)
			{
				throw new InvalidOperationException("Checksum verification failed");
			}
		}

		private void UnzipFile()
		{
			try
			{
				VerifyZipFile();
			}
			catch (InvalidOperationException)
			{
				// A file that fails verification is deleted, so the next attempt waits for a new
				// download instead of reusing it.
				File.Delete(updateZipFilePath);
				Close();
				return;
			}

			progressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
			lblProgressText.Text = GetSystemResourceString("ExtractingFile");
			btnAbort.Enabled = false;

			// The download handlers are detached before the unzip handlers are attached, so the
			// completed event cannot start a second extraction. No progress handler is added
			// because extraction reports no percentage and the bar shows a marquee instead.
			worker.DoWork -= worker_DoWorkDownloadFiles;
			worker.RunWorkerCompleted -= worker_RunWorkerCompletedDownloadFiles;
			worker.ProgressChanged -= worker_ProgressChangedDownloadFiles;

			worker.DoWork += worker_DoWorkUnzipFile;
			worker.RunWorkerCompleted += worker_RunWorkerCompletedUnzipFile;

			worker.RunWorkerAsync(null);
		}

		private void worker_DoWorkUnzipFile(object sender, System.ComponentModel.DoWorkEventArgs e)
		{
			if (!FileIsUnzipped)
			{
				string updateFolder = UpdateFileFolder;

				if (!Directory.Exists(updateFolder))
				{
					Directory.CreateDirectory(updateFolder);
				}
				else
				{
					// An existing folder whose file count did not match is emptied of its
					// top-level files before extraction.
					Array.ForEach(Directory.GetFiles(updateFolder), x => File.Delete(x));
				}

				zipManager.DecompressFilesUsingZip(updateZipFilePath, updateFolder);
			}
		}

		private void worker_RunWorkerCompletedUnzipFile(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
		{
			if (e.Cancelled || e.Error != null)
			{
				Close();
				return;
			}

			progressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
			progressBar.Value = progressBar.Maximum;
			UpdateClient();
			Close();
		}

		private void worker_DoWorkDownloadFiles(object sender, System.ComponentModel.DoWorkEventArgs e)
		{
			FileInfo f = new FileInfo(updateZipFilePath);

			if (!f.Exists)
			{
				worker.ReportProgress(0, GetSystemResourceString("WaitingForDownloadingUpdateFiles"));
				// Bar style is a UI property, so it is changed through Invoke rather than from the
				// worker thread.
				progressBar.Invoke((System.Windows.Forms.MethodInvoker) delegate { progressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee; });
			}

			while (!f.Exists)
			{
				if (aborted)
				{
					return;
				}

				Thread.Sleep(threadingSleepMilliseconds);
				f.Refresh();
			}

			progressBar.Invoke((System.Windows.Forms.MethodInvoker) delegate { progressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous; });
			worker.ReportProgress(0, GetSystemResourceString("DownloadingUpdateFiles"));

			if (lengthOfServerFile == 0)
			{
				return;
			}

			while (f.Length < lengthOfServerFile)
			{
				if (aborted)
				{
					return;
				}

				Thread.Sleep(threadingSleepMilliseconds);
				// The percentage uses the length from before the Refresh below, so it trails by
				// one poll. Example: 512 of 2048 bytes gives round(51200 / 2048) = 25.
				worker.ReportProgress((int)Math.Round(f.Length * 100.0 / lengthOfServerFile));
				f.Refresh();
			}

			// Waits until the writer releases the file; this loop does not check the abort flag.
			while (FileSystem.IsFileUsedByAnotherProcess(updateZipFilePath))
			{
				Thread.Sleep(threadingSleepMilliseconds);
			}

			worker.ReportProgress(100);
		}

		private void btnAbort_Click(object sender, System.EventArgs e)
		{
			aborted = true;
			btnAbort.Enabled = false;

			if (worker != null && worker.IsBusy)
			{
				worker.Abort();
			}

			Close();
		}

		private void DownloadUpdateProgressDialog_Load(object sender, System.EventArgs e)
		{
			ControlBox = false;
		}

		private void DownloadUpdateProgressDialog_Shown(object sender, System.EventArgs e)
		{
			FileInfo f = new FileInfo(updateZipFilePath);

			// A file already at the server's size skips the download and goes straight to
			// verification and extraction.
			if (f.Exists && f.Length == lengthOfServerFile)
			{
				// already downloaded, skip download
				CurrentProgress = 100;
				UnzipFile();
				return;
			}

			ApplicationSettings.WorkOffline = false;
			worker.RunWorkerAsync(null);
		}

		private void UpdateClient()
		{
			if (Installer.IsWindowsUpdateRebootRequired())
			{
				MessageBoxHelper.Inform(GetSystemResourceString("WINDOWS_UPDATE_RESTART_REQUIERED"), System.Windows.Forms.MessageBoxButtons.OK);
				return;
			}

			if (Installer.IsAnotherInstallationRunning())
			{
				MessageBoxHelper.Inform(GetSystemResourceString("SIMULTANEOUS_INSTALLATION_RUNNING"), System.Windows.Forms.MessageBoxButtons.OK);
				return;
			}

			// The user's Yes/No answer is stored as the dialog's own result, so callers can read
			// it after the dialog closes.
			DialogResult = MessageBoxHelper.Show(this, GetSystemResourceString("UpdateClientQuestion"), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question);

			if (DialogResult == System.Windows.Forms.DialogResult.Yes)
			{
				new ClientUpdaterStarter().Start();
			}
		}
	}
}
