using System;

namespace jalsaRen.Core.Synchronization
{
    /// <summary>
    /// Container for info about synchronization.
    /// </summary>
    public class SynchronizationInfo
    {
        /// <summary>
        /// Date and time of synchronization start.
        /// </summary>
        public DateTimeOffset Start { get; private set; }

        /// <summary>
        /// Id of the change that was synchronized last.
        /// </summary>
        public long LastChangeId { get; private set; }

        /// <summary>
        /// SynchronizationInfo CTOR.
        /// </summary>
        /// <param name="start">Date and time of synchronization start.</param>
        /// <param name="lastChangeId">Id of the change that was synchronized last.</param>
        public SynchronizationInfo(DateTimeOffset start, long lastChangeId)
        {
            // Both values are fixed at construction; there is no way to change them afterwards.
            this.Start = start;
            this.LastChangeId = lastChangeId;
        }
    }
}
