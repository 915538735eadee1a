using System.IO;

namespace jalsaRen.Core.Extensions
{
    /// <summary>
    /// Extension methods for IOException class.
    /// </summary>
    public static class IOExceptionExtensions
    {
        /// <summary>
        /// Checks if the specified exception is
        /// file is being used by another process exception.
        /// </summary>
        /// <param name="ex">The exception that will be verified.</param>
        /// <returns>
        /// True if the specified exception is file is being used by another process exception;
        /// otherwise false.
        /// </returns>
        public static bool IsFileIsBeingUsedByAnotherProcessException(this IOException ex)
        {
            // Compared with the HRESULT read by reflection, because IOException exposes no public
            // error code.
            return ex.GetErrorCode() == -2147024864;
        }
    }
}
