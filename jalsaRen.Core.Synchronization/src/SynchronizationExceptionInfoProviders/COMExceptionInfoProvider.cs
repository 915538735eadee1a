/*
 * Maps COM errors to quiet warning statuses. IsHandled claims every COMException. Process then
 * picks one of three cases, by error code or by the extension checks for an unregistered class or
 * an unavailable operation. Each case gives its own resource text with a warning icon, no
 * notification and Debug logging.
 */
using System.Runtime.InteropServices;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.Synchronization.SynchronizationExceptionInfoProviders
{
    internal class COMExceptionInfoProvider : SynchronizationExceptionInfoProviderBase
    {
        public override bool IsHandled(System.Exception exception)
        {
            return exception is COMException;
        }

        public override void Process(SynchronizeThread synchronizeThread, bool isUpload, System.Exception exception)
        {
            COMException comException = exception as COMException;
            if (comException.ErrorCode == -2147220479) // 0x80040401 MAPI_E_TIMEOUT
            {
                StatusText = GetText("MESSAGE_MAPI_TIMEOUT");
                StatusIcon = ConnectionStatusEnum.Warning;
                ShowNotification = false;
                LogEntryType = Enums.LogEntryType.Debug;
            }
            else if (comException.IsClassNotRegistered() || comException.IsOperationUnavailable())
            {
                StatusText = GetText("MESSAGE_OUTLOOK_UNAVAILABLE");
                StatusIcon = ConnectionStatusEnum.Warning;
                ShowNotification = false;
                LogEntryType = Enums.LogEntryType.Debug;
            }
            else if (comException.ErrorCode == -2147221227) // 0x80040115 MAPI_E_NETWORK_ERROR
            {
                StatusText = GetText("MESSAGE_MAPI_NETWORK_ERROR");
                StatusIcon = ConnectionStatusEnum.Warning;
                ShowNotification = false;
                LogEntryType = Enums.LogEntryType.Debug;
            }
        }
    }
}
