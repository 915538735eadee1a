using System;

namespace jalsaRen.Core.Extensions
{
    /// <summary>
    /// Extension methods for Exception
    /// </summary>
    public static class ExceptionExtensions
    {
        /// <summary>
        /// Gets an error code associated with the exception.
        /// </summary>
        /// <param name="exception">Instance of <see cref="Exception"/> class.</param>
        /// <returns>
        /// Error code assotiated with exception.
        /// </returns>
        public static int GetErrorCode(this Exception exception)
        {
            int hResult;
            const string FieldName = "_HResult";
            // Reads the private _HResult field of Exception through reflection, because the
            // HResult property is not public on this framework version. If the read fails, the
            // result depends on what the helper leaves in the out value.
            ReflectionHelper.GetNonPublicFieldValue(exception, typeof(Exception), FieldName, out hResult);

            return hResult;
        }
    }
}
