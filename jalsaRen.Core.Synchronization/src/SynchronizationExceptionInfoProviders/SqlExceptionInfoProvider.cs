/*
 * Handles SqlException raised during synchronization. A timeout gives a last-synchronized warning
 * with a server-overloaded balloon. A foreign-key violation triggers recovery and an immediate
 * resynchronization. Any other SqlException leaves the properties as they were.
 */
using System.Data.SqlClient;
using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.Synchronization.SynchronizationExceptionInfoProviders
{
    internal class SqlExceptionInfoProvider : SynchronizationExceptionInfoProviderBase
    {
        public override bool IsHandled(System.Exception exception)
        {
            return exception is SqlException;
        }

        public override void Process(SynchronizeThread synchronizeThread, bool isUpload, System.Exception exception)
        {
            SqlException sqlException = exception as SqlException;

            if (sqlException.Number == -2) //timeout
            {
                StatusText = GetLastSynchronizedText();
                StatusIcon = Interfaces.ConnectionStatusEnum.Warning;
                BallonNotification = new CachedDataInterface.BaloonNotification(GetText("MESSAGE_SERVER_OVERLOADED"), Interfaces.NotifyInfoFlags.Info);
                LogEntryType = Enums.LogEntryType.Debug;
            }
            else if (sqlException.IsForeignKeyConstraintViolationException())
            {
                // Two-step recovery keyed on the EnableConstraintsRequested setting. The first
                // violation calls EnableConstraints(false) and sets the flag. Any later violation,
                // while the flag stays true, requests a full resynchronization of all data.
                if (!ApplicationSettings.EnableConstraintsRequested)
                {
                    synchronizeThread.LocalStore.EnableConstraints(false);
                    ApplicationSettings.EnableConstraintsRequested = true;
                }
                else
                {
                    ApplicationSettings.SynchronizeAllData("Foreign key constraint violation occurred.");
                }

                // Both recovery paths then start a synchronization at once.
                synchronizeThread.SynchronizeNow();
                LogEntryType = Enums.LogEntryType.Debug;
                StatusText = GetLastSynchronizedText();
                StatusIcon = Interfaces.ConnectionStatusEnum.Warning;
                ShowNotification = false;
            }
        }
    }
}
