/*
 * Treats SynchronizationSuspendedException as a pause, not an error. The status shows the
 * waiting-for-other-operations text with a warning icon, no notification is shown, the entry is
 * logged as Information and SetLastErrorEncountered returns false.
 */
using jalsaRen.Core.Exceptions;

namespace jalsaRen.Core.Synchronization.SynchronizationExceptionInfoProviders
{
    internal class SynchronizationSuspendedExceptionInfoProvider : SynchronizationExceptionInfoProviderBase
    {
        public override bool SetLastErrorEncountered
        {
            get { return false; }
        }
        
        public override bool IsHandled(System.Exception exception)
        {
            return exception is SynchronizationSuspendedException;
        }

        public override void Process(SynchronizeThread synchronizeThread, bool isUpload, System.Exception exception)
        {
            StatusText = GetWaitingForOtherOperationsText();
            StatusIcon = Interfaces.ConnectionStatusEnum.Warning;
            ShowNotification = false;
            LogEntryType = Enums.LogEntryType.Information;
        }
    }
}
