/*
 * Handles an UnknownColumnException by clearing DatabaseStructureCreated and starting a new
 * synchronization at once. It then reports a last-synchronized warning without a notification,
 * logged as Information and not counted as an error.
 */
using jalsaRen.Core.Exceptions;

namespace jalsaRen.Core.Synchronization.SynchronizationExceptionInfoProviders
{
    internal class UnknownColumnExceptionInfoProvider : SynchronizationExceptionInfoProviderBase
    {
        public override bool SetLastErrorEncountered
        {
            get { return false; }
        }
        
        public override bool IsHandled(System.Exception exception)
        {
            return exception is UnknownColumnException;
        }

        public override void Process(SynchronizeThread synchronizeThread, bool isUpload, System.Exception exception)
        {
            // The flag is cleared before SynchronizeNow, so the run that call starts already sees
            // it false.
            ApplicationSettings.DatabaseStructureCreated = false;
            synchronizeThread.SynchronizeNow();

            StatusText = GetLastSynchronizedText();
            StatusIcon = Interfaces.ConnectionStatusEnum.Warning;
            ShowNotification = false;
            LogEntryType = Enums.LogEntryType.Information;
        }
    }
}
