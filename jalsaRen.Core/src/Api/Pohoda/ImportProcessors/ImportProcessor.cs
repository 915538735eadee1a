/*
 * Sends XML documents to Pohoda and turns Pohoda's response files into import results. FileService
 * saves each document to the input folder, PohodaInvoker runs Pohoda, and FileService then reads
 * back one response pack per saved file. Both Import overloads hold a named mutex while they save,
 * run Pohoda and read results. A result that Pohoda did not mark as an error is then checked
 * against Pohoda's data through an export processor. Update runs a single SQL command against the
 * configured data source, first rewriting it when that source is an Access database.
 */
using jalsaRen.Core.Api.Pohoda.Data;
using jalsaRen.Core.Api.Pohoda.Enumerations;
using jalsaRen.Core.Api.Pohoda.Interfaces;
using jalsaRen.Core.Api.Pohoda.Models;
using jalsaRen.Core.Api.Pohoda.Models.Responses;
using jalsaRen.Core.Api.Pohoda.Services;
using jalsaRen.Core.Exceptions;
using jalsaRen.Core.Extensions;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;

namespace jalsaRen.Core.Api.Pohoda.ImportProcessors
{
	public class ImportProcessor : DataProcessorBase
	{
		/// <summary>
		/// The web service unique id is appended to this base name, so imports that share an id run
		/// one at a time and imports with different ids do not wait for each other.
		/// </summary>
		private const string MUTEX_NAME_BASE = "jalsaRen-CRM_PohodaMutex";
		/// <summary>
		/// 30000 ms, so a caller waits up to 30 seconds for the mutex before giving up.
		/// </summary>
		private const int WAIT_TIMEOUT_MILISECONDS = 30000;
		private const string ID_NODE_START_TAG = "<rdc:id>";
		private const string ID_NODE_END_TAG = "</rdc:id>";

		private readonly string mutexName;
		private readonly FileService fileService;
		private readonly TemplateType templateType;
		private readonly PohodaDocumentService pohodaDocumentService;

		public ImportProcessor(IWebServiceSettingsProvider settingsProvider, TemplateType templateType)
			: base(settingsProvider)
		{
			this.mutexName = MUTEX_NAME_BASE + "_" + settingsProvider.WebServiceUniqueId;

			// The template enum member's name is passed to both services, so file handling and the
			// Pohoda document service use the same template.
			var templateName = Enum.GetName(typeof(TemplateType), templateType);
			this.templateType = templateType;
			this.fileService = new FileService(settingsProvider, templateName);
			this.pohodaDocumentService = new PohodaDocumentService(templateName, settingsProvider.CompanyIdentificationNumber);
		}

		public PohodaImportResponse Import(PohodaImportData importData)
		{
			if (importData == null)
				throw new ArgumentNullException(nameof(importData));

			var mutex = jalsaRen.Core.Threading.Mutex.GetNamedMutex(this.mutexName);
			try
			{
				// Throws InvalidOperationException when the mutex cannot be acquired within the
				// timeout.
				this.CheckIfProcessNotRunningYet(mutex);

				// The file name returned here is the key used later to find Pohoda's response pack
				// for this document.
				var importFileName = this.fileService.SaveDocumentForImport(importData.XmlData, importData.ItemGuid, importData.PohodaId);
				this.InvokePohodaForProcessInput(importFileName);

				return this.GetImportResponse(importFileName, importData);
			}
			finally
			{
				mutex.ReleaseMutex();
			}
		}

		public PohodaImportResponse[] Import(PohodaImportData[] importData)
		{
			// An empty array is rejected with ArgumentNullException.
			if (importData.IsEmpty())
				throw new ArgumentNullException(nameof(importData));

			// A single item goes through the single-item overload, which takes the mutex itself.
			if (importData.Length == 1)
				return new[] { this.Import(importData[0]) };

			var mutex = jalsaRen.Core.Threading.Mutex.GetNamedMutex(this.mutexName);
			try
			{
				this.CheckIfProcessNotRunningYet(mutex);

				// Keyed by saved file name, so Add throws if two items end up with the same file
				// name.
				var importFiles = new Dictionary<string, PohodaImportData>(importData.Length);
				foreach (var data in importData)
				{
					var importFileName = this.fileService.SaveDocumentForImport(data.XmlData, data.ItemGuid, data.PohodaId);
					importFiles.Add(importFileName, data);
				}

				// Passing no file name lets one Pohoda run serve the whole batch instead of one
				// run per file.
				this.InvokePohodaForProcessInput(null);

				var responses = new List<PohodaImportResponse>(importFiles.Count);
				// Responses come back in the dictionary's key enumeration order, not necessarily
				// the order of the input array.
				foreach (var importFileName in importFiles.Keys)
				{
					responses.Add(this.GetImportResponse(importFileName, importFiles[importFileName]));
				}

				return responses.ToArray();
			}
			finally
			{
				mutex.ReleaseMutex();
			}
		}

		public bool Update(SynchronizationObject synchronizationObject, string command)
		{
			using (var connection = this.GetConnection())
			{
				try
				{
					connection.Open();

					if (this.IsDataSourceAccessDatabase())
					{
						this.CheckAdHocDistributedQueriesConfiguration(connection);
						command = this.accessDatabaseHelper.TranslateUpdateCommand(command);
					}

					using (var sqlCommand = new SqlCommand(command, connection) { CommandTimeout = this.settingsProvider.CommandTimeout })
					{
						// Returns true only when exactly one row was affected, so zero or several
						// rows give false.
						return sqlCommand.ExecuteNonQuery() == 1;
					}
				}
				catch (SqlAdHocDistributedQueriesDisabledException)
				{
					// This exception is rethrown without logging; every other exception is logged
					// first and then rethrown.
					throw;
				}
				catch (Exception ex)
				{
					Logger.LogError(ex.Message, ex);
					throw;
				}
				finally
				{
					if (connection.State == ConnectionState.Open)
						connection.Close();
				}
			}
		}

		/// <summary>
		/// Asks the export processor for the item's synchronization object whether PohodaID exists.
		/// If it does not, the response is switched to Error and a note is appended after any
		/// existing details. The caller uses only these changes to the response, not the return
		/// value.
		/// </summary>
		private bool CheckPohodaEntryExiststence(PohodaImportData importData, PohodaImportResponse importResponse)
		{
			var exportProcessor = DataProcessorsFactory.GetExportProcessor(importData.SynchronizationObject, this.settingsProvider);
			if (exportProcessor.CheckEntryExistence(importResponse.PohodaID))
				return true;

			importResponse.State = PohodaResultState.Error;

			var resultDetails = new List<ImportDetail>();
			if (!importResponse.ResultDetails.IsEmpty())
				resultDetails.AddRange(importResponse.ResultDetails);

			resultDetails.Add(new ImportDetail { State = "error", Note = "jalsaRen check entry existence failed." });
			importResponse.ResultDetails = resultDetails.ToArray();

			return false;
		}

		private PohodaImportResponse GetImportResponse(string importFileName, PohodaImportData importData)
		{
			var responsePack = this.fileService.GetPohodaResponsePack(importFileName);
			var importResponse = new PohodaImportResponse(importData.ItemGuid, importData.FolderName, responsePack);

			// An error at either the pack level or the item level is only logged, and the
			// existence check is skipped.
			if (responsePack.State == "error" || responsePack?.ResponsePackItem?.State == "error")
			{
				Logger.LogWarning($"Input file '{importFileName}' could not be processed. Moving input file to archive.", new InvalidOperationException(this.GetExceptionMessageFromImportDetail(importResponse.ResultDetails)));
			}
			else if (importResponse.State != PohodaResultState.Error)
			{
				this.CheckPohodaEntryExiststence(importData, importResponse);
			}

			return importResponse;
		}

		private void CheckIfProcessNotRunningYet(System.Threading.Mutex mutex)
		{
			if (!mutex.WaitOne(WAIT_TIMEOUT_MILISECONDS))
				throw new InvalidOperationException("Unable to start Pohoda, because another process is already running");
		}

		private void InvokePohodaForProcessInput(string inputFileName = null)
		{
			PohodaInvoker.InvokePohodaForProcessInput(this.settingsProvider, inputFileName, true);
		}

		/// <summary>
		/// Starts with a fixed message and, for each detail, ends the previous line and adds only
		/// the fields that are present. For two details, this puts a blank line between them.
		/// Example: one detail with ErrorNumber 5 and Note "x" gives three lines: the base message,
		/// "Error number: 5" and "Error description: x".
		/// </summary>
		private string GetExceptionMessageFromImportDetail(ImportDetail[] importDetail)
		{
			var message = "Error occured on Pohoda input file processing";
			if (importDetail.IsEmpty())
				return message;

			var messageBuilder = new StringBuilder(message);
			foreach (var detail in importDetail)
			{
				messageBuilder.AppendLine();

				if (!string.IsNullOrEmpty(detail.ElementSignature))
					messageBuilder.AppendLine($"Element: {detail.ElementSignature}");

				if (!string.IsNullOrEmpty(detail.ValueProduced))
					messageBuilder.AppendLine($"Value produced: {detail.ValueProduced}");

				if (detail.ErrorNumber.HasValue)
					messageBuilder.AppendLine($"Error number: {detail.ErrorNumber}");

				if (!string.IsNullOrEmpty(detail.Note))
					messageBuilder.AppendLine($"Error description: {detail.Note}");
			}

			return messageBuilder.ToString();
		}
	}
}
