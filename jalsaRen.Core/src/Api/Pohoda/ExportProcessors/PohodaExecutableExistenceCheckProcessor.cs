/*
 * Reports whether the configured Pohoda executable exists, using the same data-table interface as
 * the export processors. Both data and structure requests return a one-row table with Status "OK"
 * when the path is set and the file exists, and null otherwise.
 */
using System.Data;
using System.IO;
using jalsaRen.Core.Api.Pohoda.Interfaces;

namespace jalsaRen.Core.Api.Pohoda.ExportProcessors
{
	public class PohodaExecutableExistenceCheckProcessor : IExportProcessor
	{
		private readonly IWebServiceSettingsProvider settingsProvider;

		public PohodaExecutableExistenceCheckProcessor(IWebServiceSettingsProvider settingsProvider)
		{
			this.settingsProvider = settingsProvider;
		}

		public DataTable GetData()
		{
			return CheckPohodaExecutableExistence();
		}

		public DataTable GetDataStructure()
		{
			return CheckPohodaExecutableExistence();
		}

		public bool CheckEntryExistence(int? pohodaId)
		{
			throw new System.NotImplementedException();
		}

		private DataTable CheckPohodaExecutableExistence()
		{
			if (CheckPohodaExecutable())
				return GetSuccessfullResponse();
			return null;
		}

		private bool CheckPohodaExecutable()
		{
			// An unset path counts as missing, so File.Exists is only called with a real path.
			string pohodaExecutablePath = settingsProvider.PohodaExecutablePath;
			if (string.IsNullOrEmpty(pohodaExecutablePath))
				return false;
			return File.Exists(pohodaExecutablePath);
		}

		private DataTable GetSuccessfullResponse()
		{
			DataTable dataTable = new DataTable
			{
				Columns = {{"Status", typeof(string)}}
			};

			DataRow dataRow = dataTable.NewRow();
			dataRow["Status"] = "OK";
			dataTable.Rows.Add(dataRow);

			return dataTable;
		}
	}
}
