using System;

namespace jalsaRen.Core.DataImporter.Exceptions
{
    /// <summary>
    ///     Expected exception when failes to open the excel spreadsheet
    /// </summary>
    public class FailedToOpenImportDataFileException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FailedToOpenImportDataFileException"/> class.
        /// </summary>
        public FailedToOpenImportDataFileException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FailedToOpenImportDataFileException"/> class.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        /// <param name="innerException">
        /// The exception that is the cause of the current exception, or a null reference (Nothing in Visual Basic) if no inner exception is specified.
        /// </param>
        public FailedToOpenImportDataFileException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
