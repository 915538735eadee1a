/*
 * Outcome of an import: a success flag plus a message.
 */
namespace jalsaRen.Core.Interfaces.DataImport
{
  public interface IImportResult
  {
    bool Result { get; }

    string GetResultMessage();
  }
}
