/*
 * Reacts to an ItemUploadRequiredException by making sure the local item has a row in ItemChanges
 * and starting a new synchronization. It then shows a warning with the last-synchronized text. The
 * item version from the previous call is remembered; if Equals reports the same version again,
 * Process calls Reset instead, so the default failure status and notification are reported.
 */
using jalsaRen.Core.Data;
using jalsaRen.Core.Exceptions;

namespace jalsaRen.Core.Synchronization.SynchronizationExceptionInfoProviders
{
    internal class ItemUploadRequiredExceptionInfoProvider : SynchronizationExceptionInfoProviderBase
    {
        private ItemVersion lastItemVersion;

        public override bool SetLastErrorEncountered
        {
            get { return false; }
        }

        public override bool IsHandled(System.Exception exception)
        {
            return exception is ItemUploadRequiredException;
        }

        public override void Process(SynchronizeThread synchronizeThread, bool isUpload, System.Exception exception)
        {
            ItemVersion itemVersion = (ItemVersion)(exception as ItemUploadRequiredException).LocalItem;

            if (!itemVersion.Equals(lastItemVersion))
            {
                CheckItemChanges(synchronizeThread, itemVersion);
                synchronizeThread.SynchronizeNow();

                StatusText = GetLastSynchronizedText();
                StatusIcon = Interfaces.ConnectionStatusEnum.Warning;
                ShowNotification = false;
                LogEntryType = Enums.LogEntryType.Information;
            }
            else
            {
                Reset();
            }
            lastItemVersion = itemVersion;
        }

        private void CheckItemChanges(SynchronizeThread synchronizeThread, ItemVersion localItem)
        {
            // Counts ItemChanges rows with this ItemGuid through a bound parameter. Any existing
            // row ends the method, so UpdateItemChanges runs only when the count is zero.
            if (synchronizeThread.LocalStore.CountItems("ItemGUID = @ItemGUID", "ItemChanges", new[] { new Data.DbQueryParameter("@ItemGUID", localItem.ItemGuid) }) > 0)
            {
                return;
            }

            synchronizeThread.LocalStore.UpdateItemChanges(localItem, false);
        }
    }
}
