/*
 * Treats BinaryDataNotReadyException as a transient wait rather than a failure. Process replaces
 * the default failure status with the waiting-for-other-operations text and a warning icon, hides
 * the notification and logs at Debug, and SetLastErrorEncountered returns false.
 */
using jalsaRen.Core.Exceptions;

namespace jalsaRen.Core.Synchronization.SynchronizationExceptionInfoProviders
{
    internal class BinaryDataNotReadyExceptionInfoProvider : SynchronizationExceptionInfoProviderBase
    {
        public override bool SetLastErrorEncountered
        {
            get { return false; }
        }

        public override bool IsHandled(System.Exception exception)
        {
            return exception is BinaryDataNotReadyException;
        }

        public override void Process(SynchronizeThread synchronizeThread, bool isUpload, System.Exception exception)
        {
            StatusText = GetWaitingForOtherOperationsText();
            StatusIcon = Interfaces.ConnectionStatusEnum.Warning;
            ShowNotification = false;
            LogEntryType = Enums.LogEntryType.Debug;
        }
    }
}
