namespace jalsaRen.Core.Threading
{
    /// <summary>
    /// Represents a synchronization lock mechanism using globally unique mutexes.
    /// </summary>
    public class SyncLock : MiscUtil.Threading.SyncLock
    {
        /// <summary>
        /// Default SyncLock timeout.
        /// </summary>
        const int LOCK_TIMEOUT = 60 * 1000;
        /// <summary>
        /// Creates new instance of the SyncLock object.
        /// </summary>
        /// <param name="name">Mutex name to use.</param>
        public SyncLock(string name)
            : base(name, LOCK_TIMEOUT) { }
    }
}
