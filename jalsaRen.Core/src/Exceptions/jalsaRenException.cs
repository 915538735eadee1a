using System;
using System.Runtime.Serialization;

namespace jalsaRen.Core.Exceptions
{
    /// <summary>
    /// Abstract root of the jalsaRen* exception family; only subclasses can be raised.
    /// </summary>
    [Serializable]
    public abstract class jalsaRenException : Exception
    {
        protected jalsaRenException(string message) : base(message)
        {
        }

        protected jalsaRenException(string message, Exception innerException) : base(message, innerException)
        {
        }

        protected jalsaRenException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
