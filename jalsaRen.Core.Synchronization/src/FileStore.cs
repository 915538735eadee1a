using System;

using jalsaRen.Core.Data;
using jalsaRen.Core.jalsaRenWS;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Exceptions;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.WSDataInterface;

namespace jalsaRen.Core.Synchronization
{
    /// <summary>
    /// Wraps the remote attachment store so that every call gets one automatic re-login and retry
    /// when the session has expired.
    /// </summary>
    public class FileStore : DisposableObject, IFileStore
    {
        #region Fields
        private readonly ILocalItemStore localStore;
        private readonly jalsaRenItemStore remoteStore;
        #endregion

        #region Constructor
        public FileStore(ILocalItemStore localStore)
        {
            if (localStore == null)
            {
                throw new ArgumentNullException("localStore");
            }

            this.localStore = localStore;
            // The remote store is built from the current ApplicationSettings at construction time;
            // later settings changes are not picked up until a new instance is made.
            this.remoteStore = CreateRemoteStore();
            // Progress from the remote store is forwarded through this class's own events.
            this.remoteStore.OnDownloadProgress += this.itemStore_OnDownloadProgress;
            this.remoteStore.OnUploadProgress += this.itemStore_OnUploadProgress;
        }
        #endregion

        #region Public members
        /// <summary>
        /// Uploads a file as a new attachment
        /// </summary>
        /// <param name="filePath">path to the file</param>
        /// <param name="parentItem"></param>
        /// <returns>true if operation completes successfully.</returns>
        public bool SaveNewAttachment(string filePath, OutlookItem parentItem)
        {
            var success = false;

            // The result is captured inside the lambda so the retry in CallRemoteStoreMethod can
            // overwrite it on the second attempt.
            this.CallRemoteStoreMethod(() => success = this.remoteStore.SaveNewAttachment(filePath, parentItem));

            return success;
        }

        /// <summary>
        /// Stores the file in the given filePath from the server to the client.
        /// </summary>
        /// <param name="itemGuid">Unique identifier of attachment to be saved from server to client.</param>
        /// <param name="filePath">Path to the file where attachment should be saved from the server.</param>
        /// <returns>true if operation completes successfully.</returns>
        public bool LoadMostRecentAttachment(Guid itemGuid, string filePath)
        {
            var success = false;

            // LoadAttachment already retries through CallRemoteStoreMethod, so this outer wrapper
            // can run a second login prompt if the inner retry fails again with an expired
            // session.
            this.CallRemoteStoreMethod(() => success = this.LoadAttachment(itemGuid, filePath, null));

            return success;
        }

        /// <summary>
        /// Stores the file in the given filePath from the server to the client.
        /// </summary>
        /// <param name="itemGuid">Unique identifier of attachment to be saved from server to client.</param>
        /// <param name="filePath">Path to the file where attachment should be saved from the server.</param>
        /// <param name="revision">Specific revision of attachment</param>
        /// <returns>true if operation completes successfully.</returns>
        public bool LoadAttachment(Guid itemGuid, string filePath, int? revision)
        {
            var loaded = false;

            this.CallRemoteStoreMethod(() => loaded = this.remoteStore.LoadAttachment(itemGuid, filePath, revision));

            if (!loaded)
            {
                return false;
            }

            // The local offline state is only marked after the download succeeded, so a failed
            // load leaves the previous state untouched.
            var folderName = (string)this.localStore.ExecuteScalar("jalsaRenSPLocal_GetAttachmentFolderName", itemGuid);
            AttachmentUtility.SetAttachmentOfflineState(this.localStore, itemGuid, folderName, OfflineDocumentsStates.OFFLINE);

            return true;
        }

        /// <summary>
        /// Deletes the most recent item attachment from the server to change it to an item with no attachment.
        /// </summary>
        /// <param name="parentGuid">Unique identifier of attachment to be removed from the database.</param>
        /// <returns>true if operation completes successfully.</returns>
        public bool RemoveMostRecentAttachment(Guid parentGuid)
        {
            return this.RemoveAttachment(parentGuid, null);
        }

        /// <summary>
        /// Deletes the item attachment from the server to change it to an item with no attachment.
        /// </summary>
        /// <param name="parentGuid">Unique identifier of attachment to be removed from the database.</param>
        /// <param name="revision">Unique index of attachment revision.</param>
        /// <returns>true if operation completes successfully.</returns>
        public bool RemoveAttachment(Guid parentGuid, int? revision)
        {
            var success = false;

            this.CallRemoteStoreMethod(() => success = this.remoteStore.RemoveAttachment(parentGuid, revision));

            return success;
        }

        /// <summary>
        /// Deletes all item attachment revisions from the server.
        /// </summary>
        /// <param name="parentGuid">Unique identifier of attachment to be removed from the database.</param>
        /// <returns>true if operation completes successfully.</returns>
        public bool RemoveAllAttachments(Guid parentGuid)
        {
            var success = false;

            this.CallRemoteStoreMethod(() => success = this.remoteStore.RemoveAllAttachments(parentGuid));

            return success;
        }

        /// <summary>
        /// Gets the total size of the item attachment already uploaded to the server.
        /// </summary>
        /// <param name="itemGuid">Unique identifier of item attachment to be checked to upload size.</param>
        /// <param name="revision">Revision to be checked for amount of data uploaded to the server.</param>
        /// <returns>Total size of already uploaded chunks of attachment for the given item.</returns>
        public ulong GetAttachmentUploadedSize(Guid itemGuid, int revision)
        {
            ulong uploadedSize = 0;

            this.CallRemoteStoreMethod(() => uploadedSize = this.remoteStore.GetAttachmentUploadedSize(itemGuid, revision));

            return uploadedSize;
        }

        public int? GetRevisionInt(string revisionFilePath)
        {
            int? revisionInt = null;

            this.CallRemoteStoreMethod(() => revisionInt = this.remoteStore.GetRevisionInt(revisionFilePath));

            return revisionInt;
        }

        /// <summary>
        /// Activates the most recent item attachment for given item.
        /// </summary>
        /// <param name="itemGuid">Unique identifier of item attachment to be checked to upload size.</param>
        /// <param name="revision">Revision to be checked for amount of data uploaded to the server.</param>
        /// <returns>Success or fail of activation opertion.</returns>
        public bool ActivateItemAttachmentRevision(Guid itemGuid, int? revision)
        {
            var activated = false;

            this.CallRemoteStoreMethod(() => activated = this.remoteStore.ActivateItemAttachmentRevision(itemGuid, revision));

            return activated;
        }
        #endregion

        #region IFileStore members
        public event ProgressEvent OnDownloadProgress;
        public event ProgressEvent OnUploadProgress;
        #endregion

        #region private methods
        /// <summary>
        /// With no subscriber this returns true, which lets the transfer continue; a subscriber
        /// returning false is passed through unchanged.
        /// </summary>
        private bool itemStore_OnDownloadProgress(long currentProgress, long totalFileSize, string fileName)
        {
            return this.OnDownloadProgress == null || this.OnDownloadProgress(currentProgress, totalFileSize, fileName);
        }

        private bool itemStore_OnUploadProgress(long currentProgress, long totalFileSize, string fileName)
        {
            return this.OnUploadProgress == null || this.OnUploadProgress(currentProgress, totalFileSize, fileName);
        }

        /// <summary>
        /// Implements <see cref="DisposableObject.Dispose(bool)"/>. If <paramref name="disposing"/> is true disposes <see cref="remoteStore"/>.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // dispose managed resources
            if (disposing)
            {
                this.remoteStore.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Runs the action and, only when a StoreException wraps a login-required or expired-token
        /// web service error, asks the user to log in again and runs the action exactly once more.
        /// Any other failure is rethrown with its original stack.
        /// </summary>
        private void CallRemoteStoreMethod(Action action)
        {
            try
            {
                action();
            }
            catch (StoreException ex)
            {
                var webServEx = ex.GetBaseException() as jalsaRenWebServiceException;
                if (webServEx == null)
                {
                    throw;
                }

                // Only these two return codes count as an expired session; every other server
                // error is rethrown.
                bool isLogInRequired = webServEx.Response.ReturnCode == enReturnCode.USER_NEED_TO_BE_LOGGED_IN
                                       || webServEx.Response.ReturnCode == enReturnCode.AccessTokenExpired;

                if (!isLogInRequired)
                {
                    throw;
                }

                var authorizeDialogHelper = new AuthorizeDialogHelper();
                string accessToken;
                bool isOnlineMode;

                // A refused or cancelled login rethrows the original exception instead of
                // reporting the dialog result.
                var isAuthorized = authorizeDialogHelper.TryToAuthorize(
                    out accessToken,
                    out isOnlineMode,
                    ApplicationSettings.Server,
                    ApplicationSettings.UserName,
                    true,
                    false,
                    null,
                    false,
                    true,
                    null,
                    "olc");

                if (!isAuthorized)
                {
                    throw;
                }

                // The new token must reach the store before the retry, or the second call would
                // fail the same way.
                this.remoteStore.RefreshAccessToken(accessToken);

                // This second call is not guarded, so a failure here propagates to the caller.
                action();
            }
        }

        private static jalsaRenItemStore CreateRemoteStore()
        {
            return new jalsaRenItemStore(ApplicationSettings.Server, ApplicationSettings.UserGuid, ApplicationSettings.UserName, ApplicationSettings.Password, ApplicationSettings.ServerDomainName, false, ApplicationSettings.AccessToken, ApplicationSettings.SessionId);
        }

        #endregion
    }
}
