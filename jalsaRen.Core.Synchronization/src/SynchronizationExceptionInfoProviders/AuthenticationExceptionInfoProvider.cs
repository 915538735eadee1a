/*
 * Handles authentication failures detected by Utility.IsAuthenticationException. It shows the
 * last-synchronized status with a warning icon, hides the notification and logs at Debug level. It
 * then passes rcLoginFailed to the thread's OnLoginFailed, and SetLastErrorEncountered returns
 * false.
 */
using jalsaRen.Core.jalsaRenWS;

namespace jalsaRen.Core.Synchronization.SynchronizationExceptionInfoProviders
{
    internal class AuthenticationExceptionInfoProvider : SynchronizationExceptionInfoProviderBase
    {
        public override bool SetLastErrorEncountered
        {
            get { return false; }
        }

        public override bool IsHandled(System.Exception exception)
        {
            return Utility.IsAuthenticationException(exception);
        }

        public override void Process(SynchronizeThread synchronizeThread, bool isUpload, System.Exception exception)
        {
            StatusText = GetLastSynchronizedText();
            StatusIcon = Interfaces.ConnectionStatusEnum.Warning;
            ShowNotification = false;
            LogEntryType = Enums.LogEntryType.Debug;

            synchronizeThread.OnLoginFailed(enReturnCode.rcLoginFailed);
        }
    }
}
