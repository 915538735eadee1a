/*
 * Translates the return code carried by jalsaRenWebServiceException into status, notification and
 * recovery actions. Process turns notification on, then switches on ReturnCode to set the
 * reporting properties. Some cases also act: starting an update download, reporting a login
 * failure to the thread, moving to a new server address, or forcing a full resynchronization.
 * Several fields keep state across calls so that some messages show only once, or at most so
 * often.
 */
using System;
using jalsaRen.Core.CachedDataInterface;
using jalsaRen.Core.jalsaRenWS;
using jalsaRen.Core.Exceptions;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Remoting;
using jalsaRen.Core.Resources;
using jalsaRen.Core.Setup;
using jalsaRen.Core.Threading;

namespace jalsaRen.Core.Synchronization.SynchronizationExceptionInfoProviders
{
    internal class jalsaRenWebServiceExceptionInfoProvider : SynchronizationExceptionInfoProviderBase
    {
        /// <summary>
        /// Guards DownloadNewVersion so only one download is started. The background download
        /// writes its result back, so a failed download lets a later mismatch try again.
        /// </summary>
        private bool newVersionDownloadStarted;
        /// <summary>
        /// Set by the first licence-expired report (and the next field by the first wrong-version
        /// report); later reports of the same code in this instance hide the notification.
        /// </summary>
        private bool wasLicenceExpiredMessageAlreadyShown;
        private bool wasWrongClientVersionNotificationAlreadyShown;
        /// <summary>
        /// Set true at the start of each Process call and cleared by the login and recovery
        /// branches.
        /// </summary>
        private bool setLastErrorEncountered = true;
        /// <summary>
        /// Time of the last rcDataStorageFull handling, used to throttle its notifications; null
        /// until the first one.
        /// </summary>
        private DateTime? cloudStorageFullLastDisplayTime;

        public override bool SetLastErrorEncountered
        {
            get { return setLastErrorEncountered; }
        }

        public override bool IsHandled(System.Exception exception)
        {
            return exception is jalsaRenWebServiceException;
        }

        public override void Process(SynchronizeThread synchronizeThread, bool isUpload, System.Exception exception)
        {
            jalsaRenWebServiceException webServiceException = exception as jalsaRenWebServiceException;

            // ForceNotification, StatusIcon, StatusText and LogEntryType are not restored here, so
            // a case that skips them reports the values left by a previous call or by Reset.
            ShowNotification = true;
            setLastErrorEncountered = true;

            switch (webServiceException.ReturnCode)
            {
                case enReturnCode.rcProtocolVersionMismatch:
                    ForceNotification = true; 
                    LogEntryType = Enums.LogEntryType.Debug;

                    AvailableVersionInfo availableVersion = new AvailableVersionInfo(synchronizeThread.RemoteStore);

                    // A result of zero means the installed version matches the one the server
                    // offers, so there is nothing to update to and the client is reported as
                    // incompatible. Any other result leads to the update path.
                    if (availableVersion.CompareCurrentVersionToAvailableVersion() == 0)
                    {
                        StatusText = GetText("SYNCHRONIZATION_NOT_COMPATIBLE");
                        BallonNotification = new BaloonNotification(GetText("MESSAGE_CLIENT_NOT_COMPATIBLE"), NotifyInfoFlags.Error); 
                    }
                    else
                    {
                        int requiredDiskSpace;

                        // When the disk check fails, the required amount is formatted into the
                        // warning and the case returns early. This skips the once-only check
                        // below, so this warning is notified on every call.
                        if (!Installer.CheckDiskSpace(false, out requiredDiskSpace))
                        {
                            string warningMessage = string.Format(GetText("MESSAGE_INSUFFICIENT_DISK_SPACE"), requiredDiskSpace);
                            StatusText = GetText("UPDATE_REQUIRED");
                            BallonNotification = new BaloonNotification(warningMessage, NotifyInfoFlags.Error, () => MessageBoxHelper.Warn(warningMessage));
                            return;
                        }
                        else
                        {
                            StatusText = GetText("UPDATE_REQUIRED");
                            // Clicking the balloon or the dialog sends the remote command that
                            // shows download progress, while DownloadNewVersion starts the package
                            // download or finds it already present.
                            BallonNotification = new BaloonNotification(GetText("MESSAGE_CLIENT_OUTDATED"), NotifyInfoFlags.Error, ShowDownloadProgressBar);
                            DialogNotification = new DialogNotification(Enums.WelcomeScreenPages.UpdateRequiredNotification, ShowDownloadProgressBar);
                            DownloadNewVersion();
                        }
                    }

                    // The first mismatch that reaches this point is notified; every later one in
                    // this instance sets ShowNotification false.
                    if (wasWrongClientVersionNotificationAlreadyShown)
                    {
                        ShowNotification = false;
                    }

                    wasWrongClientVersionNotificationAlreadyShown = true;
                    break;
                case enReturnCode.rcLoginFailed:
                case enReturnCode.rcAccessDeniedTemporarily:
                case enReturnCode.rcAccountNotFound:
                    // These three codes are passed to the thread's OnLoginFailed.
                    // rcAccessDeniedTemporarily is logged as Information and the other two as
                    // Debug.
                    setLastErrorEncountered = false;
                    ShowNotification = false;
                    LogEntryType = webServiceException.ReturnCode == enReturnCode.rcAccessDeniedTemporarily ? Enums.LogEntryType.Information : Enums.LogEntryType.Debug;
                    synchronizeThread.OnLoginFailed(webServiceException.ReturnCode);

                    // In offline mode the status is cleared to an Unknown icon with no text
                    // instead of the last-synchronized warning.
                    if (ApplicationSettings.WorkOffline)
                    {
                        StatusIcon = ConnectionStatusEnum.Unknown;
                        StatusText = null;
                    }
                    else
                    {
                        StatusIcon = ConnectionStatusEnum.Warning;
                        StatusText = GetLastSynchronizedText();                        
                    }
                    break;
                case enReturnCode.rcAccountLocked:
                    StatusText = GetText("SynchronizationAccountLocked");
                    BallonNotification = new BaloonNotification(GetText("MessageAccountLocked"), NotifyInfoFlags.Critical);
                    break;
                case enReturnCode.rcForceChangePasswordPeriodic:
                    ForceNotification = true;
                    StatusText = GetText("SynchronizationPasswordChangeForced");
                    BallonNotification = new BaloonNotification(GetText("MessagePasswordChangeForced"), NotifyInfoFlags.Error);
                    break;
                case enReturnCode.rcNoRights:
                    BallonNotification = new BaloonNotification(GetText("MESSAGE_LOW_PERMISSIONS"), NotifyInfoFlags.Error);
                    LogEntryType = Enums.LogEntryType.Debug;
                    break;
                case enReturnCode.rcUserDeactivated:
                    BallonNotification = new BaloonNotification(GetText("MESSAGE_USER_DEACTIVATED"), NotifyInfoFlags.Error);
                    LogEntryType = Enums.LogEntryType.Debug;
                    break;
                case enReturnCode.rcWrongWorkflowDefinition:
                    // This fixed prefix is stripped from the service message, and what remains
                    // fills the first argument of the resource template. Example: a message made
                    // of this prefix followed by a workflow name leaves only that name in the
                    // balloon text.
                    string webServiceErrorMessage = "Web service returned an error (rcWrongWorkflowDefinition): Cannot save "; 
                    string customErrorMessage = GetText("MESSAGE_WF_DEFINITION_ERROR");

                    BallonNotification = new BaloonNotification(string.Format(customErrorMessage, webServiceException.Message.Replace(webServiceErrorMessage, "")), NotifyInfoFlags.Critical);
                    break;
                case enReturnCode.rcServerOverloaded:
                case enReturnCode.rcNaturalCatastropheOfUnknownScope:
                    StatusText = GetLastSynchronizedText();
                    StatusIcon = ConnectionStatusEnum.Warning;
                    BallonNotification = new BaloonNotification(GetText("MESSAGE_SERVER_OVERLOADED"), NotifyInfoFlags.Info);
                    break;
                case enReturnCode.rcInvalidLicence:
                    ForceNotification = true;
                    StatusText = GetText("INVALID_LICENCE");
                    StatusIcon = ConnectionStatusEnum.Error;
                    BallonNotification = new BaloonNotification(GetText("MESSAGE_INVALID_LICENCE"), NotifyInfoFlags.Error);
                    break;
                case enReturnCode.rcTooManyOAUsers:
                    ForceNotification = true;
                    StatusText = GetText("NOT_ENOUGH_LICENCES_OA");
                    StatusIcon = ConnectionStatusEnum.Error;
                    // The balloon callback opens the administration portal on its Users page; the
                    // OA, WA and MA cases differ only in their resource texts.
                    BallonNotification = new BaloonNotification(GetText("MESSAGE_NOT_ENOUGH_LICENCES_OA"), NotifyInfoFlags.Error, GetLaunchAdministrationCallBack(synchronizeThread.LocalStore, "Users"));
                    break;
                case enReturnCode.rcTooManyWAUsers:
                    ForceNotification = true;
                    StatusText = GetText("NOT_ENOUGH_LICENCES_WA");
                    StatusIcon = ConnectionStatusEnum.Error;
                    BallonNotification = new BaloonNotification(GetText("MESSAGE_NOT_ENOUGH_LICENCES_WA"), NotifyInfoFlags.Error, GetLaunchAdministrationCallBack(synchronizeThread.LocalStore, "Users"));
                    break;
                case enReturnCode.rcTooManyMAUsers:
                    ForceNotification = true;
                    StatusText = GetText("NOT_ENOUGH_LICENCES_MA");
                    StatusIcon = ConnectionStatusEnum.Error;
                    BallonNotification = new BaloonNotification(GetText("MESSAGE_NOT_ENOUGH_LICENCES_MA"), NotifyInfoFlags.Error, GetLaunchAdministrationCallBack(synchronizeThread.LocalStore, "Users"));
                    break;
                case enReturnCode.rcLicenceExpired:
                    ForceNotification = true;
                    string licenceExpiredMessage = GetText("LICENCE_EXPIRED");
                    StatusText = licenceExpiredMessage;
                    StatusIcon = ConnectionStatusEnum.Error;
                    BallonNotification = new BaloonNotification(licenceExpiredMessage, NotifyInfoFlags.Error);

                    // Only the first expired-licence report in this instance is notified; later
                    // ones keep the status and balloon but set ShowNotification false.
                    if (!wasLicenceExpiredMessageAlreadyShown)
                    {
                        wasLicenceExpiredMessageAlreadyShown = true;
                    }
                    else
                    {
                        ShowNotification = false;
                    }
                    break;
                case enReturnCode.rcAccountMovingStarted:
                    // The new address is fetched before DisposeRemoteStore, since it comes from
                    // the remote store being disposed.
                    string newWebServiceAddress = synchronizeThread.RemoteStore.GetNewWebServiceAddressAfterMoving();

                    // SessionId is read before disposing and written back after it, so the session
                    // value carries over to the new server whatever DisposeRemoteStore does to it.
                    Guid? sessionId = ApplicationSettings.SessionId;
                    synchronizeThread.DisposeRemoteStore();
                    ApplicationSettings.SessionId = sessionId;
                    ApplicationSettings.Server = newWebServiceAddress;

                    // When a sign-up password is set, the access token is cleared and the password
                    // is saved, encrypted by Security.Encrypt, before the immediate
                    // synchronization below.
                    if (!string.IsNullOrEmpty(ApplicationSettings.SignUpPassword))
                    {
                        ApplicationSettings.AccessToken = null;
                        ApplicationSettings.SavePasswordToRegistry(Security.Encrypt(ApplicationSettings.SignUpPassword));
                    }

                    // Recovery cases like this one and rcInvalidItemChangeID synchronize again at
                    // once and report a quiet warning.
                    synchronizeThread.SynchronizeNow();
                    StatusText = GetLastSynchronizedText();
                    StatusIcon = ConnectionStatusEnum.Warning;
                    ShowNotification = false;
                    LogEntryType = Enums.LogEntryType.Debug;
                    setLastErrorEncountered = false;
                    break;
                case enReturnCode.rcInvalidItemChangeID:
                    // Marks all data for a full resynchronization with a reason text, then starts
                    // that synchronization immediately.
                    ApplicationSettings.SynchronizeAllData("Invalid ItemChange ID was provided.");
                    synchronizeThread.SynchronizeNow();
                    LogEntryType = Enums.LogEntryType.Debug;
                    StatusText = GetLastSynchronizedText();
                    StatusIcon = ConnectionStatusEnum.Warning;
                    ShowNotification = false;
                    setLastErrorEncountered = false;
                    break;
                case enReturnCode.rcDataStorageFull:
                    // With the commercial offer button enabled, the full-storage dialog page is
                    // shown at most about every two days. Otherwise an error balloon is used,
                    // shown at most once per ten minutes.
                    if (ApplicationSettings.ShowCommercialOfferButton)
                    {
                        // TimeSpan.Days counts whole days, so the dialog returns only after at
                        // least 48 hours. Example: 47 hours since the last handling gives Days of
                        // 1, which is not greater than 1, so nothing is shown.
                        bool shouldDisplayCloudStorageFullNotification = !cloudStorageFullLastDisplayTime.HasValue ||
                                                                         (DateTime.Now - cloudStorageFullLastDisplayTime.Value).Days > 1;
                        if (shouldDisplayCloudStorageFullNotification)
                        {
                            StatusText = GetText("CloudStorageFull");
                            synchronizeThread.ShowAfterStartDialogNotification(Enums.WelcomeScreenPages.CloudStorageFullPage, forceNotificationShow: true);
                        }
                    }
                    else
                    {
                        StatusText = GetText("CloudStorageFull");
                        StatusIcon = ConnectionStatusEnum.Error;
                        BallonNotification = new BaloonNotification(GetText("CloudStorageFull"), NotifyInfoFlags.Critical, () => MessageBoxHelper.Error(GetText("CloudStorageFullMessage")));
                        // Example: a repeat after 5 minutes keeps the balloon hidden, and one
                        // after 11 minutes shows it.
                        ShowNotification = !cloudStorageFullLastDisplayTime.HasValue || (DateTime.Now - cloudStorageFullLastDisplayTime.Value).TotalMinutes > 10;
                        LogEntryType = Enums.LogEntryType.Error;
                    }

                    // The time is recorded on every rcDataStorageFull call, shown or not, so
                    // errors arriving more often than the throttle interval keep postponing the
                    // next display.
                    cloudStorageFullLastDisplayTime = DateTime.Now;
                    break;
                default:
                    // Unlisted return codes get a generic web-service balloon and keep the status
                    // values already set.
                    BallonNotification = new BaloonNotification(GetText("MESSAGE_WEBSERVICE_ERROR"), NotifyInfoFlags.Critical);
                    break;
            }
        }

        void DownloadNewVersion()
        {
            // The flag is set before the checks, so a package that is already downloaded also
            // stops later calls from checking again. Only the background download can set it back
            // to false, through a false result from Download.
            if (newVersionDownloadStarted)
            {
                return;
            }
            newVersionDownloadStarted = true;

            string updateZipFilePath = ApplicationSettings.LatestUpdateFilePath;
            string newVersionUrl = ApplicationSettings.AvailableVersionUrl;

            if (UpdatePackageManager.IsUpdatePackageDownloaded(updateZipFilePath, newVersionUrl))
            {
                return;
            }

            // The download runs on a separate thread, so Process returns without waiting for it.
            Thread.RunInNewThread(() =>
            {
                newVersionDownloadStarted = new FileDownloader(newVersionUrl).Download(updateZipFilePath);
            });
        }

        void ShowDownloadProgressBar()
        {
            // Sends StartUpdateNotification with no argument through RemoteObjectCaller; it serves
            // as the click action of the update balloon and dialog.
            RemoteObjectCaller.ExecuteCommand(Enums.RemoteCommands.StartUpdateNotification, null);
        }
    }
}
