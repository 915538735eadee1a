/*
 * Reads one named worksheet of import data into a DataTable.
 */
using System.Data;

namespace jalsaRen.Core.Interfaces.DataImport
{
  public interface IImportDataReader
  {
    DataTable ReadData(string workSheetName);
  }
}
