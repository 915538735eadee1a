/*
 * Serializable exception for telephony errors, created with a message and, if needed, an inner
 * exception.
 */
using System;
using System.Security.Permissions;

namespace jalsaRen.Core.Exceptions
{
    [Serializable]
    public class TelephonyException : Exception
    {
        public TelephonyException(string message, Exception innerException) : base(message, innerException)
        {
        }

        public TelephonyException(string message) : base(message)
        {
        }
    }
}
