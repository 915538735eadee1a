/*
 * Runs an import either from a named worksheet through a reader or directly from a DataTable.
 */
using System.Data;

namespace jalsaRen.Core.Interfaces.DataImport
{
  public interface IImporter
  {
    bool CreateCompanyWhileImportingContacts { get; set; }

    bool ProcessWorkflowActions { get; set; }

    IImportResult Import(IImportDataReader dataReader, string excelDataTableName);

    IImportResult Import(DataTable data);
  }
}
