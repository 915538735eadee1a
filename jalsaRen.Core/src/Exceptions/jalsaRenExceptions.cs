/*
 * Concrete members of the jalsaRen exception family. The data, general, lannoVelException and SQL
 * variants derive from the abstract jalsaRenException and add at most one extra value: a resource
 * key for the general type and an SqlErrorCode for the SQL type. The web-service variant derives
 * from StoreException instead and keeps the whole service response. Every type here is marked
 * Serializable and has a serialization constructor.
 */
using System;
using System.Runtime.Serialization;
using ICSharpCode.SharpZipLib;
using jalsaRen.Core.jalsaRenWS;

namespace jalsaRen.Core.Exceptions
{
    /// <summary>
    /// Raised for data errors within the jalsaRen exception family.
    /// </summary>
    [Serializable]
    public class jalsaRenDataException : jalsaRenException
    {
        public jalsaRenDataException(string message)
                : base(message)
        {
        }

        public jalsaRenDataException(string message, Exception innerException)
                : base(message, innerException)
        {
        }

        protected jalsaRenDataException(SerializationInfo info, StreamingContext context)
                : base(info, context)
        {
        }
    }

    [Serializable]
    public class jalsaRenGeneralException : jalsaRenException
    {
        public jalsaRenGeneralException(string message)
                : base(message)
        {
        }

        public jalsaRenGeneralException(string message, Exception innerException)
                : base(message, innerException)
        {
        }

        /// <summary>
        /// Stores a resource key next to the message for looking up an error description; the other
        /// constructors leave ErrorDescriptionResourceKey null.
        /// </summary>
        public jalsaRenGeneralException(string errorDescriptionResourceKey, string message, Exception innerException)
                : base(message, innerException)
        {
            ErrorDescriptionResourceKey = errorDescriptionResourceKey;
        }

        protected jalsaRenGeneralException(SerializationInfo info, StreamingContext context)
                : base(info, context)
        {
        }

        public string ErrorDescriptionResourceKey { get; private set; }
    }

    /// <summary>
    /// Raised for system-level errors in the jalsaRen family.
    /// </summary>
    [Serializable]
    public class lannoVelException : jalsaRenException
    {
        public lannoVelException(string message)
                : base(message)
        {
        }

        public lannoVelException(string message, Exception innerException)
                : base(message, innerException)
        {
        }

        protected lannoVelException(SerializationInfo info, StreamingContext context)
                : base(info, context)
        {
        }
    }

    [Serializable]
    public class jalsaRenSqlException : jalsaRenException
    {
        public jalsaRenSqlException(string message)
                : base(message)
        {
        }

        public jalsaRenSqlException(string message, Exception innerException)
                : base(message, innerException)
        {
        }

        /// <summary>
        /// Only this constructor sets errorCode; in the others it keeps the default value of
        /// SqlErrorCode.
        /// </summary>
        public jalsaRenSqlException(string message, Exception innerException, SqlErrorCode code)
                : base(message, innerException)
        {
            errorCode = code;
        }

        protected jalsaRenSqlException(SerializationInfo info, StreamingContext context)
                : base(info, context)
        {
        }

        private readonly SqlErrorCode errorCode;

        public SqlErrorCode ErrorCode
        {
            get { return errorCode; }
        }
    }

    [Serializable]
    public class jalsaRenWebServiceException : StoreException
    {
        /// <summary>
        /// Delegates to the full constructor with no inner exception.
        /// </summary>
        public jalsaRenWebServiceException(string message, GeneralResponse response)
                : this(message, null, response)
        {
        }

        /// <summary>
        /// response must not be null, because it is read for the message and return code before the
        /// body runs. A message "m" becomes "Web service returned an error (&lt;code&gt;): m", and
        /// the code is also passed to StoreException as a string.
        /// </summary>
        public jalsaRenWebServiceException(string message, Exception exception, GeneralResponse response)
                : base("Web service returned an error (" + response.ReturnCode + "): " + message, exception, response.ReturnCode.ToString())
        {
            Response = response;
            ReturnCode = response.ReturnCode;
        }

        public GeneralResponse Response { get; private set; }

        /// <summary>
        /// This hides StoreException.ReturnCode: code that holds the object as a StoreException
        /// sees the string form, while this class exposes the typed enReturnCode.
        /// </summary>
        public enReturnCode ReturnCode { get; private set; }
    }
}
