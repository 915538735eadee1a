/*
 * Carries an exception to a custom handler, which can supply a replacement import result and mark
 * it handled.
 */
using System;
using jalsaRen.Core.Interfaces.DataImport;

namespace jalsaRen.Core.DataImporter
{
    public class ImportExceptionCustomProcessArgs
    {
        public ImportExceptionCustomProcessArgs(Exception exception)
        {
            Exception = exception;
        }

        public Exception Exception { get; }
        public bool Handled { get; private set; }
        public IImportResult Result { get; private set; }

        /// <summary>
        /// A null result throws, so Handled becomes true only together with a non-null Result.
        /// </summary>
        public void SetResult(IImportResult result)
        {
            if (result == null)
            {
                throw new ArgumentNullException(nameof(result));
            }

            Result = result;
            Handled = true;
        }
    }
}
