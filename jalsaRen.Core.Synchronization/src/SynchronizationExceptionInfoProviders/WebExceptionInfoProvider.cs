/*
 * Handles every WebException, but only a timeout changes the outcome: the server is reported as
 * busy, with an OK icon and no notification. Other statuses leave the inherited status values
 * unchanged.
 */
namespace jalsaRen.Core.Synchronization.SynchronizationExceptionInfoProviders
{
    using jalsaRen.Core.Interfaces;
    using System;
    using System.Net;

    internal class WebExceptionInfoProvider : SynchronizationExceptionInfoProviderBase
    {
        public override bool IsHandled(Exception exception) => exception is WebException;

        public override void Process(SynchronizeThread synchronizeThread, bool isUpload, Exception exception)
        {
            WebException webException = exception as WebException;

            if (webException.Status == WebExceptionStatus.Timeout)
            {
                StatusText = GetText("MESSAGE_SERVER_IS_BUSY");
                StatusIcon = ConnectionStatusEnum.Ok;
                ShowNotification = false;
            }
        }
    }
}
