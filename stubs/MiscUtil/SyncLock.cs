// Stand-in for MiscUtil's threading locks (not the real library): a plain timed lock written from what this project calls.
using System;
using System.Threading;

namespace MiscUtil.Threading
{
    /// <summary>A named lock that is taken with a time limit; Lock() hands back a token that frees it when disposed.</summary>
    public class SyncLock
    {
        private readonly object monitor = new object();

        public SyncLock(string name) : this(name, Timeout.Infinite) { }

        public SyncLock(string name, int defaultTimeout)
        {
            Name = name;
            DefaultTimeout = defaultTimeout;
        }

        public string Name { get; }

        public int DefaultTimeout { get; }

        public LockToken Lock() => Lock(DefaultTimeout);

        public LockToken Lock(int timeout)
        {
            if (!Monitor.TryEnter(monitor, timeout))
                throw new LockTimeoutException("Unable to acquire lock '" + Name + "' within " + timeout + " ms.");
            return new LockToken(this);
        }

        internal void Unlock() => Monitor.Exit(monitor);
    }

    /// <summary>Held while a SyncLock is taken; disposing it frees the lock once.</summary>
    public sealed class LockToken : IDisposable
    {
        private SyncLock parent;

        internal LockToken(SyncLock parent) => this.parent = parent;

        public void Dispose()
        {
            var p = Interlocked.Exchange(ref parent, null);
            p?.Unlock();
        }
    }

    public class LockTimeoutException : Exception
    {
        public LockTimeoutException(string message) : base(message) { }
    }
}
