/*
 * Thrown with the fixed message "Synchronization is suspended"; it takes no arguments.
 */
using System;

namespace jalsaRen.Core.Exceptions
{
    [Serializable]
    public class SynchronizationSuspendedException : Exception
    {
        public SynchronizationSuspendedException()
            : base("Synchronization is suspended")
        {
        }
    }
}
