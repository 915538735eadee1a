/*
 * Keeps an aborted synchronization thread from counting as an error. SetLastErrorEncountered is
 * false, the notification is hidden and logging drops to Information. Status text and icon stay as
 * Reset or a previous call left them.
 */
using System.Threading;
using jalsaRen.Core.Enums;

namespace jalsaRen.Core.Synchronization.SynchronizationExceptionInfoProviders
{
    internal class ThreadAbortExceptionInfoProvider : SynchronizationExceptionInfoProviderBase
    {
        public override bool SetLastErrorEncountered
        {
            get { return false; }
        }
        
        public override bool IsHandled(System.Exception exception)
        {
            return exception is ThreadAbortException;
        }

        public override void Process(SynchronizeThread synchronizeThread, bool isUpload, System.Exception exception)
        {
            LogEntryType = LogEntryType.Information;
            ShowNotification = false;
        }
    }
}
