/*
 * Detects a web service error whose return code says the user name changed, anywhere in an
 * exception's inner chain, and applies the new name either now or after a restart. IsHandled must
 * run before Process, because it stores the login response that Process reads the new name from.
 * Process drops the remote store and then counts sessions on the configured database. If any
 * exist, the new name is stored in settings and a balloon offers to restart Outlook. Otherwise the
 * name is changed and a synchronisation starts at once.
 */
namespace jalsaRen.Core.Synchronization.SynchronizationExceptionInfoProviders
{
    using jalsaRen.Core.CachedDataInterface;
    using jalsaRen.Core.jalsaRenWS;
    using jalsaRen.Core.Exceptions;
    using jalsaRen.Core.GUI.Common;
    using jalsaRen.Core.Interfaces;
    using System;
    using System.Data.SqlClient;
    using System.Windows.Forms;

    internal class UserNameChangedLoginExceptionInfoProvider : SynchronizationExceptionInfoProviderBase
    {
        /// <summary>
        /// Written by IsHandled and read by Process, so it holds the response of the most recently
        /// matched exception.
        /// </summary>
        private UserNameChangedLoginResponse loginResponse;
        /// <summary>
        /// Becomes true after the first Process call, so every later call on this instance
        /// suppresses the notification.
        /// </summary>
        private bool wasUserNameChangedNotificationAlreadyShown = false;

        public override bool SetLastErrorEncountered => false; // Always false because of synch restart after resolving the exception

        public override bool IsHandled(Exception exception)
        {
            // Matches even when wrapped, e.g. an exception whose inner exception's inner exception
            // is the service exception.
            jalsaRenWebServiceException webSynchronizationException = GetWebServiceException(exception);

            if (webSynchronizationException == null || webSynchronizationException.ReturnCode != enReturnCode.UserNameChanged)
            {
                return false;
            }

            // Relies on the UserNameChanged return code carrying a response of this type.
            loginResponse = (UserNameChangedLoginResponse)webSynchronizationException.Response;
            return true;
        }

        public override void Process(SynchronizeThread synchronizeThread, bool isUpload, Exception exception)
        {
            synchronizeThread.DisposeRemoteStore();

            // Any session on the database, counted server-wide, sends the rename down the restart
            // path instead of applying it now.
            if (HasDatabaseActiveConnections())
            {
                StatusIcon = ConnectionStatusEnum.Error;
                StatusText = GetText("RESTART_REQUIRED");
                // In this branch the new name is only recorded in settings and the rename itself
                // is not performed.
                ApplicationSettings.UserNameChangeRequest = loginResponse.NewUserName;
                BallonNotification = new BaloonNotification(
                    GetText("MESSAGE_USER_NAME_CHANGED_RESTART_REQUIRED"),
                    NotifyInfoFlags.Error,
                    RestartOutlookCallBack,
                    false);
            }
            else
            {
                StatusIcon = ConnectionStatusEnum.Ok;
                StatusText = GetText("MESSAGE_USER_NAME_CHANGED_RECONFIGURATION_WILL_BE_STARTED");
                jalsaRen.Core.Utility.ChangeUserName(loginResponse.NewUserName);
                // With no open sessions the rename is applied directly, and synchronisation is
                // triggered again right away.
                synchronizeThread.SynchronizeNow();
            }

            if (wasUserNameChangedNotificationAlreadyShown)
            {
                ShowNotification = false;
            }

            wasUserNameChangedNotificationAlreadyShown = true;
        }

        private void RestartOutlookCallBack()
        {
            var dialogResult =
                MessageBoxHelper.Ask(
                    GetText("MESSAGE_USER_NAME_CHANGED_RESTART_REQUIRED") + " " + GetText("AskToRestartOutlook"),
                    MessageBoxIcon.Question,
                    MessageBoxDefaultButton.Button1);

            // Any answer but Yes leaves Outlook running.
            if (dialogResult != DialogResult.Yes)
            {
                return;
            }

            jalsaRen.Core.Utility.RestartOutlook(ApplicationSettings.InstallPath);
        }

        private jalsaRenWebServiceException GetWebServiceException(Exception exception)
        {
            if (exception is jalsaRenWebServiceException jalsaRenException)
            {
                return jalsaRenException;
            }

            // Walks InnerException recursively and yields null once the chain ends without a
            // match.
            return exception.InnerException != null ? GetWebServiceException(exception.InnerException) : null;
        }

        /// <summary>
        /// Checks whether there are any active connections to the database
        /// </summary>
        /// <value>
        ///   <c>true</c> if there are active connections to database; otherwise, <c>false</c>.
        /// </value>
        private bool HasDatabaseActiveConnections()
        {
            var builder = new SqlConnectionStringBuilder(ApplicationSettings.DatabaseConnectionString);
            var databaseName = builder.InitialCatalog;

            // The name is kept for the query, and the catalog is cleared so the connection opens
            // on the server's default database instead of the one being counted.
            builder.InitialCatalog = string.Empty;

            int numberOfConnections;

            using (var sqlConnection = new SqlConnection(builder.ConnectionString))
            {
                sqlConnection.Open();

                using (var command = sqlConnection.CreateCommand())
                {
                    command.CommandType = System.Data.CommandType.Text;
                    command.CommandText = "SELECT COUNT(*) FROM sys.sysprocesses WHERE DB_NAME(dbid) = @databaseName";
                    // A null catalog name is sent as an empty string.
                    command.Parameters.AddWithValue("@databaseName", databaseName ?? string.Empty);
                    numberOfConnections = (int)command.ExecuteScalar();
                }

                sqlConnection.Close();
            }

            // One session is enough to count as active.
            return numberOfConnections > 0;
        }
    }
}
