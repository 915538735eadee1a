/*
 * Serializable exception for store errors. It can carry an inner exception and an optional
 * ReturnCode string, and it serves as the base of WorkflowDefinitionException and
 * jalsaRenWebServiceException.
 */
using System;
using System.Runtime.Serialization;

namespace jalsaRen.Core.Exceptions
{
    [Serializable]
    public class StoreException : Exception
    {
        public StoreException(string message, Exception ex)
                : base(message, ex)
        {
        }

        public StoreException(string message, Exception ex, string returnCode)
                : base(message, ex)
        {
            ReturnCode = returnCode;
        }

        public StoreException(string message)
            : base(message, null)
        {
        }

        public StoreException(string message, string returnCode)
            : base(message, null)
        {
            ReturnCode = returnCode;
        }

        public StoreException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// This stays null unless one of the constructors that take a returnCode was used.
        /// </summary>
        public string ReturnCode { get; private set; }

        /// <summary>
        /// Only forwards to the base, so serialization writes nothing beyond the standard exception
        /// data.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }
    }
}
