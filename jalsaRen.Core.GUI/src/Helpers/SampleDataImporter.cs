/*
 * Downloads a zipped sample database backup that matches the current UI culture, unpacks it into a
 * temp folder under the common application data path, restores it on the configured SQL Server
 * through a stored procedure, and hands the restored database to the Importer. ImportSampleData
 * runs these steps in order on the calling thread. StartSampleDatabaseDownload only starts an
 * asynchronous WebClient download. Its completion handler reports back through the
 * webClientWorkDone and webClientError fields, which ImportSampleData polls. Progress for the
 * download, the restore and the import all goes through the single reporter passed to the
 * constructor.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Net;
using System.Threading;
using jalsaRen.Core.Data;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.BasicVersionDataImporter;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Resources;
using jalsaRen.Core.WmiWrapper;

namespace jalsaRen.Core.GUI.Helpers
{
	public class SampleDataImporter
	{
		private const string SAMPLE_DATA_URL = "https://download.example/db/sample_";
		private const string SAMPLE_PROJECT_ORIENTED = "ProjectDB";
		private const string SAMPLE_SALES_ORIENTED = "SalesDB";

		/// <summary>
		/// Set to true by the completion handler on success and on failure alike, and reset to
		/// false each time a download starts.
		/// </summary>
		private bool webClientWorkDone;
		/// <summary>
		/// Holds the wrapped download failure; once it is non-null the wait in ImportSampleData
		/// ends and the exception is rethrown there.
		/// </summary>
		private Exception webClientError;
		private readonly Importer dataImporter;
		private readonly IStageProgressReporter progressReporter;


		public SampleDataImporter(Importer dataImporter, IStageProgressReporter progressReporter)
		{
			if (dataImporter == null)
				throw new ArgumentNullException("dataImporter");

			if (progressReporter == null)
				throw new ArgumentNullException("progressReporter");

			this.dataImporter = dataImporter;
			this.progressReporter = progressReporter;
		}


		public void ImportSampleData(string defaultLanguage, bool isProjectOriented = true)
		{
			// The chosen name is used three ways: as the restore target, as the InitialCatalog for
			// the importer, and in the URL choice inside StartSampleDatabaseDownload.
			string sampleDatabaseName = isProjectOriented ? SAMPLE_PROJECT_ORIENTED : SAMPLE_SALES_ORIENTED;
			string sampleDatabaseFilePath = GetSampleDatabaseFilePath();
			// Extraction folder Temp\SampleDB, next to the downloaded Temp\SampleDB.zip; the
			// restore step expects sample_db.bak inside it.
			string targetDatabasePath = Path.Combine(ApplicationSettings.CommonApplicationDataPath, Path.Combine("Temp", "SampleDB"));
			Directory.CreateDirectory(targetDatabasePath);

			var fileManager = new ZipFileManager();

			// The WebClient is disposed as soon as the async download has started; completion is
			// signalled through the webClientWorkDone flag and the webClientError field.
			StartSampleDatabaseDownload(sampleDatabaseName);

			// Polls every 100 ms until the completion handler sets the flag and the zip is no
			// longer locked. If the download fails the loop ends and the error is thrown here.
			while (this.webClientError == null && (!this.webClientWorkDone || FileSystem.IsFileUsedByAnotherProcess(sampleDatabaseFilePath)))
				Thread.Sleep(100);

			// Reached on failure as well as success, because the loop above also exits as soon as
			// an error is stored.
			if (this.webClientError != null)
				throw this.webClientError;

			fileManager.DecompressFilesUsingZip(sampleDatabaseFilePath, targetDatabasePath);

			// The first string keeps the catalog from the settings and is used to run the restore.
			// The second switches the catalog to the sample database for the importer; for
			// example, isProjectOriented true gives InitialCatalog=ProjectDB.
			var connectionStringBuilder = new SqlConnectionStringBuilder(ApplicationSettings.DatabaseConnectionString);
			string communicationConnectionString = connectionStringBuilder.ToString();
			connectionStringBuilder.InitialCatalog = sampleDatabaseName;
			string databaseConnectionString = connectionStringBuilder.ToString();

			using (var connection = new SqlConnection(communicationConnectionString))
			{
				connection.Open();

				// Reported before the restore call because that call can block for a long time.
				progressReporter.ReportProgress("SampleDataRestoring", ResourceManager.GetResourceString("SampleDataRestoring"));

				using (var sqlCommand = new SqlCommand("jalsaRenSPLocal_RestoreDatabase", connection))
				{
					sqlCommand.CommandType = CommandType.StoredProcedure;
					sqlCommand.Parameters.AddWithValue("DatabaseName", sampleDatabaseName);
					sqlCommand.Parameters.AddWithValue("BackupPath", Path.Combine(targetDatabasePath, "sample_db.bak"));
					// A timeout of 0 lets SqlCommand wait without limit, so a large restore is not
					// cut off.
					sqlCommand.CommandTimeout = 0;
					sqlCommand.ExecuteNonQuery();
				}
			}

			// The importer receives the connection string to the restored sample database and the
			// extraction folder, and reports through the same reporter.
			this.dataImporter.ImportData(this.progressReporter, defaultLanguage, false, databaseConnectionString, targetDatabasePath);
		}


		private string GetSampleDatabaseFilePath()
		{
			// The same path is the download target and the file whose lock the wait loop checks.
			return Path.Combine(ApplicationSettings.CommonApplicationDataPath, Path.Combine("Temp", "SampleDB.zip"));
		}

		private void StartSampleDatabaseDownload(string selectedSampleOption)
		{
			// Both fields are cleared before the download starts so values from an earlier run
			// cannot end the wait at once.
			this.webClientWorkDone = false;
			this.webClientError = null;
			var fileName = GetSampleDatabaseFilePath();

			using (WebClient webClient = new WebClient())
			{
				webClient.DownloadProgressChanged += (object obj, DownloadProgressChangedEventArgs e) => DownloadProgressChanged(e, this.progressReporter);

                string url = (selectedSampleOption == SAMPLE_PROJECT_ORIENTED) ? "https://download.example/db/sample_project_db_" : "https://download.example/db/sample_sales_db_";
                url	+= ApplicationSettings.GetSupportedTwoLetterCultureString(Thread.CurrentThread.CurrentUICulture) + ".zip";

				// The error is stored before the flag is set; the wait loop leaves on either
				// field, and the error check after the loop decides the outcome.
				webClient.DownloadFileCompleted += new AsyncCompletedEventHandler(delegate (object webClientSender, AsyncCompletedEventArgs webClientArgs)
				{
					if (webClientArgs.Error != null)
					{
						this.progressReporter.ReportProgress(
							"SampleDownloadFailed",
							ResourceManager.GetResourceString("SampleDownloadFailed"));

						// This exception is stored here and thrown by ImportSampleData.
						this.webClientError = new InvalidOperationException("Unable to download file '" + fileName + "'", webClientArgs.Error);
					}

					this.webClientWorkDone = true;
				});

				// Returns as soon as the download is queued, so this method finishes before the
				// file exists.
				webClient.DownloadFileAsync(new Uri(url), fileName);
			}
		}

		private void DownloadProgressChanged(DownloadProgressChangedEventArgs eventChanged, IStageProgressReporter progressReporter)
		{
			// Produces text like "<resource text> (42%)" from the event's percentage.
			progressReporter.ReportProgress(
				"DownloadingSampleDatabase",
				string.Format("{0} ({1}%)", ResourceManager.GetResourceString("DownloadingSampleDatabase"), eventChanged.ProgressPercentage));
		}
	}
}
