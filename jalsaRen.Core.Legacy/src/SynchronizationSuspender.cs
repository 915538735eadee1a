/*
 * Counts nested suspensions of synchronization in a shared setting: each instance raises the
 * counter when created and lowers it on Dispose, and the Dispose that brings it to zero sends
 * SynchronizeNow, so with two nested suspenders only the outer one triggers synchronization.
 */
using System;
using jalsaRen.Core.Remoting;

namespace jalsaRen.Core
{
    public class SynchronizationSuspender : IDisposable
    {
        public SynchronizationSuspender()
        {
            ApplicationSettings.SynchronizationSuspendCounter++;
        }

        public void Dispose()
        {
            if (ApplicationSettings.SynchronizationSuspendCounter == 0)
            {
                throw new InvalidOperationException("SynchronizationSuspendCounter should be bigger than 0");
            }

            ApplicationSettings.SynchronizationSuspendCounter--;

            if (ApplicationSettings.SynchronizationSuspendCounter == 0)
            {
                RemoteObjectCaller.ExecuteCommand(Enums.RemoteCommands.SynchronizeNow, null);                
            }
        }
    }
}
