/*
 * Abstract root of import outcomes; subclasses fix the success flag and build the message.
 */
using jalsaRen.Core.Interfaces.DataImport;

namespace jalsaRen.Core.DataImporter.ImportResults.Base
{
    public abstract class ImportResultBase : IImportResult
    {
        public abstract bool Result { get; }
        public abstract string GetResultMessage();
    }
}
