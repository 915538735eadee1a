using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.OutlookAccess.Interfaces;

namespace jalsaRen.Core.OutlookAccess
{
    /// <summary>
    /// Class that controls lifespan of <see cref="IOutlookApplication"/> instances.
    /// </summary>
    public static class OutlookApplicationManager
    {
        #region Public static properties
        /// <summary>
        /// One IOutlookApplication per thread, keyed by the Thread object itself. All writes happen
        /// under a lock on this dictionary, and so do the reads.
        /// </summary>
        private static Dictionary<Thread, IOutlookApplication> _outlookApplicationInstances = new Dictionary<Thread, IOutlookApplication>();

        /// <summary>
        /// Instance of <see cref="IOutlookApplication"/> that represents Outlook application instance related to current thread.
        /// When instance related to current thread is not already created, a new lazily initialized instance is created.
        /// </summary>
        public static IOutlookApplication Instance
        {
            get
            {
                IOutlookApplication item;
                lock (_outlookApplicationInstances)
                {
                    if (_outlookApplicationInstances.TryGetValue(Thread.CurrentThread, out item))
                    {
                        return item;
                    }

                    // Instances that belong to threads which have ended are disposed only here,
                    // when some thread creates its first instance.
                    DisposeOutlookApplicationsOfInactiveThreads();

                    item = new LazyApplication();
                    _outlookApplicationInstances.Add(Thread.CurrentThread, item);

                    return item;
                }
            }
        }
        #endregion Public static properties
        #region Public static methods
        /// <summary>
        /// Method retries getting the instance, because sometimes COMException is throw when instance is not available yet.
        /// Don't use this method in GUI thread, blocking Loop cause unpredictable behaviour.
        /// </summary>
        /// <param name="retryCount">Waiting three attempts</param>
        /// <returns></returns>
        public static IOutlookApplication GetInstanceWhenAvailable(int retryCount = 3)
        { 
            // Retrying sleeps the thread, so calling this from a thread that runs a message loop
            // would freeze the UI.
            if (System.Windows.Forms.Application.MessageLoop)
            {
                throw new InvalidOperationException("This cannot be done in GUI thread");
            }

            var retry = 1;

            // ReSharper disable once LoopVariableIsNeverChangedInsideLoop
            while (retry <= retryCount)
            {
                try
                {
                    return Instance;
                }
                catch (System.Runtime.InteropServices.COMException e)
                {
                    // Only COM errors that mean "operation unavailable" are retried, with 500 ms
                    // between attempts. With retryCount 3 that is at most two waits, 1 s in all,
                    // before the last error is rethrown.
                    if (e.IsOperationUnavailable() && retry != retryCount)
                    {
                        System.Threading.Thread.Sleep(500);
                        retry++;
                    }
                    else
                    {
                        throw;
                    }
                }
            }

            throw new InvalidOperationException("Unable to get Outlook instance");
        }

        /// <summary>
        /// Disposes instance of <see cref="IOutlookApplication"/> related with current thread, removing that instance from the storage.
        /// </summary>
        public static void DisposeCurrentThreadInstance()
        {
            lock (_outlookApplicationInstances)
            {
                IOutlookApplication outlookApplication;
                if (_outlookApplicationInstances.TryGetValue(Thread.CurrentThread, out outlookApplication))
                {
                    outlookApplication.Dispose();
                    _outlookApplicationInstances.Remove(Thread.CurrentThread);
                }
            }
        }

        /// <summary>
        /// The keys are copied first because entries are removed while looping. The caller must
        /// hold the lock.
        /// </summary>
        private static void DisposeOutlookApplicationsOfInactiveThreads()
        {
            foreach (var thread in _outlookApplicationInstances.Keys.ToArray())
            {
                if (!thread.IsAlive)
                {
                    _outlookApplicationInstances[thread].Dispose();
                    _outlookApplicationInstances.Remove(thread);
                }
            }
        }

        /// <summary>
        /// Registers Outlook application instance with specified thread.
        /// </summary>
        /// <param name="application"></param>
        /// <returns></returns>
        public static Application RegisterApplication(Microsoft.Office.Interop.Outlook.Application application)
        {
            lock (_outlookApplicationInstances)
            {
                // A thread can own only one instance. A LazyApplication made earlier by Instance
                // also blocks registering here.
                if (_outlookApplicationInstances.ContainsKey(Thread.CurrentThread))
                {
                    throw new InvalidOperationException("Instance for this thread already registered");
                }

                var jalsaRenApplication = new OutlookAccess.Application(application);
                _outlookApplicationInstances.Add(Thread.CurrentThread, jalsaRenApplication);

                return jalsaRenApplication;
            }
        }
        #endregion Public static methods
    }
}
