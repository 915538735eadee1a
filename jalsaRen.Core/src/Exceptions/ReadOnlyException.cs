/*
 * Derives from NotSupportedException, so existing handlers for NotSupportedException also catch
 * it.
 */
using System;

namespace jalsaRen.Core.Exceptions
{
    [Serializable]
    public class ReadOnlyException: NotSupportedException
    {
        public ReadOnlyException(){}
        public ReadOnlyException(string message) : base(message){}
    }
}
