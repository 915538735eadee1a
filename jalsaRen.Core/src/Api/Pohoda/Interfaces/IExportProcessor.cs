/*
 * Exposes export data, its table structure, and an existence check by nullable identifier.
 */
using System.Data;

namespace jalsaRen.Core.Api.Pohoda.Interfaces
{
	public interface IExportProcessor
	{
		DataTable GetData();
		DataTable GetDataStructure();
		bool CheckEntryExistence(int? pohodaId);
    }
}
