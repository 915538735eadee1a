/*
 * Fallback that claims no exception and whose Process changes nothing, so it reports only the
 * Reset defaults: failure text, error icon and a shown notification.
 */
namespace jalsaRen.Core.Synchronization.SynchronizationExceptionInfoProviders
{
    internal class DefaultInfoProvider : SynchronizationExceptionInfoProviderBase
    {
        public override bool IsHandled(System.Exception exception)
        {
            return false;
        }

        public override void Process(SynchronizeThread synchronizeThread, bool isUpload, System.Exception exception)
        {
        }
    }
}
