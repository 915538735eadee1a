/*
 * Serializable exception that carries only the message given by the caller.
 */
using System;

namespace jalsaRen.Core.Exceptions
{
    [Serializable]
    public class BinaryDataNotReadyException : Exception
    {
        public BinaryDataNotReadyException(string message) : base(message)
        {
        }
    }
}
