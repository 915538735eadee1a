/*
 * Serializable exception for internet connection failures. The one-argument constructor passes a
 * null inner exception to the base.
 */
using System;

namespace jalsaRen.Core.Exceptions
{
    [Serializable]
    public class InternetConnectionException : Exception
    {
        public InternetConnectionException(string message, Exception ex) : base(message, ex)
        {
        }

        public InternetConnectionException(string message) : base(message, null)
        {
        }
    }
}
