/*
 * Runs a background loop that keeps a local SQL item store in step with a remote web-service
 * store. Each pass connects if needed, uploads queued local changes and temp files, and then
 * either downloads whole folders or only the changes since the stored change id. Progress and
 * errors are reported through events. StartSynchronization drives CreateConnection and
 * SynchronizeData. SynchronizeData picks index defragmentation, database structure creation, a
 * full download (SynchronizeAll) or an incremental one (SynchronizeChanges). Instance flags such
 * as synchronizeNow and synchronizationErrorDisplayed, and persistent ApplicationSettings values
 * such as LastChangeId, SynchronizeAllRequestedCounter and Synchronized, carry state between
 * passes. itemStore and remoteStore stay null until CreateConnection succeeds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using jalsaRen.Core.CachedDataInterface;
using jalsaRen.Core.CachedDataInterface.Interfaces;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Permissions;
using DatabaseColumn = jalsaRen.Core.Data.DatabaseColumn;
using jalsaRen.Core.Enums;
using jalsaRen.Core.jalsaRenWS;
using jalsaRen.Core.Exceptions;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Common.Dialogs;
using jalsaRen.Core.GUI.Data;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.GUI.WPF.Forms.Enums;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Licence;
using jalsaRen.Core.Modules;
using jalsaRen.Core.MSSQLDataInterface;
using jalsaRen.Core.OutlookAccess;
using jalsaRen.Core.OutlookAccess.Interfaces;
using jalsaRen.Core.Remoting;
using jalsaRen.Core.Resources;
using jalsaRen.Core.WebService;
using jalsaRen.Core.Workflow;
using jalsaRen.Core.Xml;
using jalsaRen.Core.WSDataInterface;
using jalsaRen.Core.Api.SecuredData;
using SynchronizationItem = jalsaRen.Core.Xml.SynchronizationSettings.SynchronizationItem;

namespace jalsaRen.Core.Synchronization
{
    public class SynchronizeThread : DisposableObject, IBaloonNotificator
    {
        /// <summary>
        /// Marshals dialogs (authorization, password) onto the GUI thread and is handed to the
        /// cached item store for the same purpose.
        /// </summary>
        private readonly ISynchronizeInvoke guiInvoker;

        /// <summary>
        /// Receives the status message plus current and total item counts; ChangeStateText raises
        /// it for every status change.
        /// </summary>
        public event StateChangeEvent StateChanged;

        /// <summary>
        /// Receives balloon text, an icon flag and an optional click callback.
        /// </summary>
        public event NotificationEvent NewNotification;

        /// <summary>
        /// Asks the host to show a welcome-screen page with optional accept and deny callbacks and
        /// parameters.
        /// </summary>
        public event DialogNotificationEvent NewDialogNotification;
		
        /// <summary>
        /// Drives the connection status icon (offline, connecting, connected, disconnected).
        /// </summary>
        public event ConnectionStatusEvent ConnectionStatusChanged;
		
		/// <summary>
		/// Raised once CreateDatabaseStructure has finished every step and marked the structure as
		/// created.
		/// </summary>
		public event EventHandler DatabaseStructureCreated;
		
        private const int CLR_DISABLED_SQL_ERROR_NUMBER = 6263;

        /// <summary>
        /// Milliseconds slept between checks in the idle wait loop and between retries of a locked
        /// temp file in UploadBinaries.
        /// </summary>
        private const int UPLOAD_CHECK_INTERVAL = 1000;

        /// <summary>
        /// Lower bound, in seconds, of the random idle wait after a successful pass.
        /// </summary>
        private const int SYNCHRONIZATION_MIN_INTERVAL = 10;

        /// <summary>
        /// Upper bound, in seconds, of the random idle wait after a successful pass.
        /// </summary>
        private const int SYNCHRONIZATION_MAX_INTERVAL = 30;

        /// <summary>
        /// Fixed idle wait, in seconds, after a failed pass.
        /// </summary>
        private const int SYNCHRONIZATION_ERROR_INTERVAL = 60;

        /// <summary>
        /// The feedback check is skipped until the process has been running this many minutes.
        /// </summary>
        private const int FEEDBACK_REQUEST_CHECK_POSTPONE_MINUTES = 15;

        /// <summary>
        /// Lists the folders to synchronize and their settings; read once in the constructor.
        /// </summary>
        private readonly SynchronizationSettings settings;

        /// <summary>
        /// Created lazily from localStore by the PermissionsManager property and reused afterwards.
        /// </summary>
        private PermissionsManager permissionsManager;
        /// <summary>
        /// Cached store that combines localStore and remoteStore; null until CreateConnection
        /// succeeds and again after DisposeRemoteStore.
        /// </summary>
        private SynchronizeThread.SynchronizeCachedItemStore itemStore;
        /// <summary>
        /// Created in the constructor and kept until Dispose, so it exists even while the thread is
        /// offline.
        /// </summary>
        private MSSQLItemStore localStore;
        /// <summary>
        /// Connection to the server; created and dropped together with itemStore.
        /// </summary>
        private jalsaRenItemStore remoteStore;
        /// <summary>
        /// Set by SynchronizeNow, SynchronizeAll and CreateDatabaseStructure; it ends the idle wait
        /// early and is cleared at the start of the next pass.
        /// </summary>
        private bool synchronizeNow;
        /// <summary>
        /// When set, the next pass only defragments indexes and does no data synchronization.
        /// </summary>
        private bool defragmentIndexesRequested;
        private bool workOffline;
        /// <summary>
        /// Until true, server item-change events are ignored and the permanent-failure warning is
        /// not raised.
        /// </summary>
        private bool firstSynchronizationDone;
        /// <summary>
        /// When true, the first incremental pass calls EnableIndexes for all tables and then clears
        /// it.
        /// </summary>
        private bool checkAllIndexes;
        /// <summary>
        /// Keeps the offline balloon from repeating on every pass.
        /// </summary>
        private bool workOfflineBalloonNotificationShowed;

        /// <summary>
        /// Seconds of continuous uploading after which TryUploadItem pauses for half a second.
        /// </summary>
        private const int UPLOAD_MAX_TIME = 3; //seconds

        /// <summary>
        /// Time the current upload burst started; null when no burst is running.
        /// </summary>
        private DateTimeOffset? uploadCycleStart;
        /// <summary>
        /// Holds the starting point of a full download that failed, so TryGetItemsLastChange can
        /// use it.
        /// </summary>
        private SynchronizationInfo lastSynchronizeAllInfo;

        /// <summary>
        /// Reset at the start of each pass; the first exception of the pass is reported and later
        /// ones are ignored by OnSynchronizationException.
        /// </summary>
        private bool synchronizationErrorDisplayed;

        /// <summary>
        /// Makes the storage-almost-full dialog appear at most once per instance.
        /// </summary>
        private bool cloudStorageAlmostFullNotificationDisplayed;

        /// <summary>
        /// Counts SynchronizeData calls; the maintenance and permanent-failure checks run only on
        /// the third call.
        /// </summary>
        private int synchronizationAttemptsCount;

        /// <summary>
        /// Date on which the licence-expiry balloon was last shown; it limits that balloon to once
        /// per day.
        /// </summary>
        private DateTime lastShowLicenceExpireBalloon = DateTime.MinValue;

        /// <summary>
        /// Last message passed to ChangeStateText, kept so the status can be read without an event
        /// subscription.
        /// </summary>
        public string CurrentStatusText
        {
            get;
            private set;
        }

        /// <summary>
        /// Signalled to end StartSynchronization; it is also passed to the item store as its abort
        /// event.
        /// </summary>
        public ManualResetEvent StopThreadEvent
        {
            get;
            set;
        } = new ManualResetEvent(false);

        /// <summary>
        /// Requires a GUI invoker and a local store of type MSSQLItemStore; anything else throws
        /// InvalidOperationException. No server connection is made here.
        /// </summary>
        public SynchronizeThread(ISynchronizeInvoke guiInvoker, string databaseConnectionString = null, string userName = null)
		{
			if (guiInvoker == null)
			{
				throw new ArgumentNullException("guiInvoker");
			}
			this.guiInvoker = guiInvoker;
			synchronizeNow = false;
			settings = XmlManager.SynchronizationSettings;
			localStore = CreateLocalStore(databaseConnectionString, userName) as MSSQLItemStore;
			if (localStore == null)
			{
				throw new InvalidOperationException("Unable to create local store");
			}
			// Both flags start from the persisted Synchronized value. An already synchronized
			// database therefore reacts to item-change events at once and enables all indexes on
			// its first incremental pass.
			checkAllIndexes = (firstSynchronizationDone = ApplicationSettings.Synchronized);
		}

		/// <summary>
		/// An empty or null connection string falls back to the default local database; otherwise
		/// the given connection string is used.
		/// </summary>
		private ILocalItemStore CreateLocalStore(string databaseConnectionString = null, string userName = null)
		{
			SqlDatabaseInitializationInformation sqlDatabaseInitializationInformation = new SqlDatabaseInitializationInformation(-10, 0);
			if (string.IsNullOrEmpty(databaseConnectionString))
			{
				return DataStorage.CreateLocalItemStore(sqlDatabaseInitializationInformation, userName);
			}
			return DataStorage.CreateLocalItemStore(databaseConnectionString, sqlDatabaseInitializationInformation, userName);
		}

		/// <summary>
		/// Returns the cached combined store, not localStore, so it is null before CreateConnection
		/// and after DisposeRemoteStore.
		/// </summary>
		public ILocalItemStore LocalStore
		{
			get
			{
				return this.itemStore;
			}
		}

		public IRemoteItemStore RemoteStore
		{
			get
			{
				return this.remoteStore;
			}
		}

		/// <summary>
		/// Server and user name must be non-empty. The password fails only when it equals the empty
		/// string, so a null password still passes this check.
		/// </summary>
		public bool IsConnectionSettingValid()
		{
			if (string.IsNullOrEmpty(ApplicationSettings.Server))
			{
				return false;
			}
			if (string.IsNullOrEmpty(ApplicationSettings.UserName))
			{
				return false;
			}
			if (ApplicationSettings.Password == string.Empty)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Returns true at once if a connection already exists. Otherwise missing arguments are
		/// filled from ApplicationSettings, the remote store is built, the licence is refreshed,
		/// the cached store is created and the server's UniqueId is checked. Any exception is
		/// reported and makes the result false.
		/// </summary>
		public bool CreateConnection(string server = null, Guid? userGuid = null, string userName = null, string password = null, bool outlookSave = true)
		{
			bool result;
			try
			{
				if (this.itemStore != null)
				{
					result = true;
				}
				else
				{
					if (server == null)
					{
						server = ApplicationSettings.Server;
					}
					if (userGuid == null)
					{
						userGuid = ApplicationSettings.UserGuid;
					}
					if (userName == null)
					{
						userName = ApplicationSettings.UserName;
					}
					if (password == null)
					{
						password = ApplicationSettings.Password;
					}
					string serverDomainName = ApplicationSettings.ServerDomainName;
					// With no password and no access token, the user is prompted; if that fails or
					// the user picks offline mode, no stores are built.
					if (password == null && string.IsNullOrEmpty(ApplicationSettings.AccessToken) && !this.TryToAuthorize(false))
					{
						result = false;
					}
					else
					{
						this.remoteStore = new jalsaRenItemStore(server, userGuid, userName, password, serverDomainName, true, ApplicationSettings.AccessToken, ApplicationSettings.SessionId);
						this.remoteStore.OnLicenseChanged += this.OnLicenseChanged;
						this.RefreshLicense();
						// remoteStore serves both as the remote item store and as the file store
						// for attachments.
						this.itemStore = new SynchronizeThread.SynchronizeCachedItemStore(this.guiInvoker, this.localStore, this.remoteStore, this.remoteStore, outlookSave);
						ServiceInfo info;
						// Also copies the support mail and company name into ApplicationSettings.
						this.SaveServiceInfo(out info);
						if (string.IsNullOrEmpty(info.UniqueId))
						{
							throw new InvalidOperationException("The remote store returned empty UniqueId");
						}
						// The first successful connection pins the UniqueId. A later server with a
						// different id throws here, lands in the catch below and returns false.
						if (string.IsNullOrEmpty(ApplicationSettings.UniqueId))
						{
							ApplicationSettings.UniqueId = info.UniqueId;
						}
						if (ApplicationSettings.UniqueId != info.UniqueId)
						{
							throw new InvalidOperationException(string.Concat(new string[]
							{
								"The remote itemstore unique id has changed from '",
								ApplicationSettings.UniqueId,
								"' to '",
								info.UniqueId,
								"'. If this is an intended change, open change the UniqueId value in system registry."
							}));
						}
						// Handlers are attached to each newly built cached store, so a rebuilt
						// connection gets them again.
						this.itemStore.ThrowExceptionForNonexistingColumn = false;
						this.itemStore.AbortEvent = this.StopThreadEvent;
						this.itemStore.SynchronizationProgress += this.itemStore_SynchronizationProgress;
						this.itemStore.ItemChanged += this.itemStore_ItemChanged;
						result = true;
					}
				}
			}
			catch (Exception ex)
			{
                this.OnSynchronizationException(ex, false);
				// For a NotLicensed error, OnSynchronizationException has already dropped the
				// connection and may have reconnected with a new password. Skipping the dispose
				// here keeps that new connection.
				if (!(ex.GetBaseException() is jalsaRenWebServiceException) || ((jalsaRenWebServiceException)ex.GetBaseException()).ReturnCode != jalsaRenWS.enReturnCode.NotLicensed)
				{
					this.DisposeRemoteStore();
				}
				result = false;
			}
			return result;
		}

		/// <summary>
		/// Needs remoteStore, so it is only valid after CreateConnection has built it.
		/// </summary>
		public void RefreshLicense()
		{
			this.remoteStore.DownloadLicenseInfo();
		}

		/// <summary>
		/// Built on first use from localStore, so it works without a server connection.
		/// </summary>
		protected PermissionsManager PermissionsManager
		{
			get
			{
				if (this.permissionsManager != null)
				{
					return this.permissionsManager;
				}
				this.permissionsManager = PermissionsManager.Create(this.localStore);
				return this.permissionsManager;
			}
		}

		private void SaveServiceInfo(out ServiceInfo info)
		{
			info = this.remoteStore.GetServiceInfo();
			ApplicationSettings.SupportMail = info.SupportMail;
			ApplicationSettings.CompanyName = info.CompanyName;
		}

        /// <summary>
        /// Raised by the remote store when the licence changes. It clears the custom-field count
        /// cache, reloads licence info locally, refreshes ribbon buttons and sends the
        /// SynchDatabase remote command.
        /// </summary>
        private void OnLicenseChanged(object sender, EventArgs e)
        {
            AdditionalFieldsManager.ClearActiveCustomFieldsCountCache();
            this.localStore.UpdateLicenceInfo();
            Library.UpdateMainRibbonButtonsAndMenus(OutlookApplicationManager.Instance);
            RemoteObjectCaller.ExecuteCommand(RemoteCommands.SynchDatabase, null);
        }

        /// <summary>
        /// Ignored until the first full synchronization completes, so the initial bulk download
        /// does not trigger the reactions in OnServerItemChanged.
        /// </summary>
        private void itemStore_ItemChanged(ILocalItemStore itemStore, OutlookItem diItem, OutlookItem previousVersion)
        {
            if (!this.firstSynchronizationDone)
            {
                return;
            }
            this.OnServerItemChanged(diItem, previousVersion);
        }

		/// <summary>
		/// Reacts to specific server folders. Feature activation changes and permission or role
		/// changes for the current user request a full download; model or action changes clear the
		/// workflow cache.
		/// </summary>
		private void OnServerItemChanged(OutlookItem item, OutlookItem previousVersion)
		{
			string folderName = item.FolderName;
			if (folderName == "Features")
			{
				// A feature item at version 1 triggers nothing.
				if (item.ItemVersion == 1)
				{
					return;
				}
				bool? active = item.GetBoolean("Active", null);
				bool? previousActive = previousVersion?.GetBoolean("Active", null);
				// Compares nullable values. For example, active true against a missing previous
				// version (null) counts as a change, while null against null does not.
				if (active == previousActive)
				{
					return;
				}
				this.SynchronizeObjectTypes();
				this.SynchronizeAll("Features has been changed.");
			}
			else if (folderName == "ModulePermissions")
			{
				// Only permission items for groups in the current user's UserGroups are
				// considered.
				if (!this.PermissionsManager.UserGroups.ContainsKey((Guid)item["GroupGUID"]))
				{
					return;
				}
				// A new permission item, or one whose View text changed, requests a full download.
				if (previousVersion == null || (string)item["View"] != (string)previousVersion["View"])
				{
					this.SynchronizeAll("View rule of module permissions changed.");
				}
			}
			else if (folderName == "UnifiedRelations")
			{
				byte groupsObjectTypeId = ObjectTypeItem.ObjectTypeId(this.itemStore, "Groups");
				Guid userGuid = this.PermissionsManager.UserGuid;
				// Matches a relation where one side is of the Groups object type and the other
				// side is the current user, in either order.
				if ((groupsObjectTypeId == Convert.ToInt32(item["ObjectTypeID1"]) && (Guid)item["ItemGUID2"] == userGuid) || (groupsObjectTypeId == Convert.ToInt32(item["ObjectTypeID2"]) && (Guid)item["ItemGUID1"] == userGuid))
				{
					this.SynchronizeAll("User roles changed.");
				}
			}
			else if (folderName == "Models" || folderName == "Actions")
			{
				BasicWorkflowManager.PurgeCache();
			}
        }

        /// <summary>
        /// Only sets a flag; the next pass in SynchronizeData performs the work, and only if the
        /// last maintenance is more than a day old.
        /// </summary>
        public void RequestDefragmentationOfIndexes()
        {
            this.defragmentIndexesRequested = true;
        }

		/// <summary>
		/// Thread body. It loops until StopThreadEvent is signalled: run one pass, then wait a
		/// random interval (or 60 s after a failure) while watching for stop, immediate-sync
		/// requests and pending uploads.
		/// </summary>
		public void StartSynchronization()
		{
			try
			{
				List<ItemVersion> lastUploadedItems = new List<ItemVersion>();
				// Any suspension left over from before the thread started is cleared.
				ApplicationSettings.SynchronizationSuspendCounter = 0;
				if (!this.firstSynchronizationDone)
				{
					// Requests a full download when no synchronization has ever completed.
					ApplicationSettings.SynchronizeAllData("First synchronization was not done yet.");
				}
				// A null event throws here; the outer catch logs it and the thread ends.
				if (this.StopThreadEvent == null)
				{
					throw new NotImplementedException("StopThreadEvent parameter cannot be null");
				}
				// May block for the configured number of seconds before the first pass.
				this.PostponeSyncStart();
				// WaitOne with a zero timeout only polls the event and never blocks.
				while (!this.StopThreadEvent.WaitOne(0, true))
				{
					bool synchronizationOK = true;
					try
					{
						this.synchronizationErrorDisplayed = false;
						bool newData = false;
						// The request is captured and cleared first, so a request made during this
						// pass triggers another one.
						bool synchronizeNowRequested = this.synchronizeNow;
						if (this.synchronizeNow)
						{
							this.synchronizeNow = false;
						}
						this.workOffline = ApplicationSettings.WorkOffline;
						if (this.workOffline)
						{
							this.ChangeStatusIcon(ConnectionStatusEnum.Offline);
							// If offline for more than a day since the last successful sync, the
							// offline dialog is shown. Otherwise the balloon is shown once, unless
							// the user explicitly asked to sync.
							if ((DateTime.Now - new DateTime(ApplicationSettings.LastSynchronized)).TotalDays > 1.0)
							{
								this.ShowOfflineNotificationDialog();
							}
							else if (!synchronizeNowRequested && !this.workOfflineBalloonNotificationShowed)
							{
								this.ShowWorkOfflineNotification();
							}
						}
						else
						{
							// Marked as shown while online, so a later switch to offline does not
							// raise the balloon through the branch above.
							this.workOfflineBalloonNotificationShowed = true;
							this.ChangeStateTextUsingResourceKey("CONNECTING", new object[0]);
							this.ChangeStatusIcon(ConnectionStatusEnum.Connecting);
							// No server configured: offline mode is persisted and this pass ends
							// without connecting.
							if (!string.IsNullOrEmpty(ApplicationSettings.Server))
							{
								if (!this.IsConnectionSettingValid())
								{
									// OnLoginFailed drops the stores, prompts for credentials and
									// requests an immediate pass if authorization succeeds.
									this.OnLoginFailed(jalsaRenWS.enReturnCode.InvalidSettings);
								}
							}
							else
							{
								Logger.LogWarning("Web service not specified in registry");
								this.workOffline = (ApplicationSettings.WorkOffline = true);
							}
							if (this.workOffline)
							{
								this.ChangeStatusIcon(ConnectionStatusEnum.Offline);
							}
							else if (this.CreateConnection(null, null, null, null, true))
							{
								// lastUploadedItems persists across passes until an incremental
								// download succeeds, so this client's own uploads are skipped when
								// they come back from the server.
								this.SynchronizeData(lastUploadedItems, ref newData, ref synchronizationOK);
								if (ApplicationSettings.IsDatabaseReady)
								{
									this.CheckIfFeedbackShouldBeRequested();
								}
							}
						}
					}
					catch (Exception ex)
					{
						Logger.LogError("Unhandled exception during synchronization", ex);
						synchronizationOK = false;
					}
					DateTime waitStart = DateTime.Now;
					bool suspended = false;
					// For example, a successful pass waits 10 to 30 seconds, while a failed one
					// waits 60.
					int interval = synchronizationOK ? this.GetRandomSynchronizationInterval() : SYNCHRONIZATION_ERROR_INTERVAL;
					// The loop keeps waiting as long as the suspend counter is positive,
					// regardless of elapsed time. Otherwise it waits until the interval has
					// elapsed.
					while ((suspended = (ApplicationSettings.SynchronizationSuspendCounter > 0)) || (!suspended && (DateTime.Now - waitStart).TotalSeconds < interval))
					{
						if (this.StopThreadEvent.WaitOne(0, true))
						{
							return;
						}
						if (this.synchronizeNow)
						{
							break;
						}
						// Pending uploads are checked only when online, not suspended and after a
						// successful pass.
						if (!this.workOffline && !suspended && synchronizationOK)
						{
							try
							{
								int changesCount;
								// True when local changes exist and the newest one is not only a
								// few seconds old. The loop then sleeps one more second and starts
								// a new pass early.
								if (this.CanStartUpload(out changesCount, DateTime.Now))
								{
									Thread.Sleep(UPLOAD_CHECK_INTERVAL);
									break;
								}
							}
							catch (Exception ex)
							{
								this.OnSynchronizationException(ex, false);
								synchronizationOK = false;
							}
						}
						Thread.Sleep(UPLOAD_CHECK_INTERVAL);
					}
				}
			}
			catch (Exception ex)
			{
				Logger.LogError("Synchronization thread failed", ex);
			}
        }

        /// <summary>
        /// Runs after a successful connection once the database is ready. It asks the feedback
        /// service when the user should next be asked for feedback and stores flags that other code
        /// reads.
        /// </summary>
        private void CheckIfFeedbackShouldBeRequested()
        {
            var proc = Process.GetCurrentProcess();
            if (proc == null)
            {
                return;
            }
            // Skipped during the first 15 minutes after process start.
            if (proc.StartTime.AddMinutes(FEEDBACK_REQUEST_CHECK_POSTPONE_MINUTES) > DateTime.Now)
            {
                return;
            }

            var userFeedbackRequestNextCheckDate = ApplicationSettings.UserFeedbackRequestNextCheckDate;
            // A stored next-check date later than today postpones the check.
            if (userFeedbackRequestNextCheckDate.HasValue &&
                userFeedbackRequestNextCheckDate > DateTime.Today)
            {
                // check delayed
                return;
            }

            // A secured-data API token from the server is required; any non-success response ends
            // the check.
            var securedDataApiTokenResponse = remoteStore?.ObtainSecuredDataApiToken();
            if (securedDataApiTokenResponse == null || securedDataApiTokenResponse.ReturnCode != enReturnCode.rcSuccess)
            {
                return;
            }

            var userGuid = itemStore.UserGuid;
            const string USER_TABLE = "Users";
            var whereExpressionUserTable = "ItemID = @ItemID";
            var parameterUserTable = new DbQueryParameter[]
            {
                new DbQueryParameter("@ItemID", userGuid)
            };
            // Reads the ItemCreated column of the current user's row in Users; the value must be a
            // DateTimeOffset or the check is logged and abandoned.
            var userRegisteredDateObj = itemStore.SearchItemsIntoDataSet(whereExpressionUserTable, USER_TABLE,
                                                                          parameterUserTable, fields:
                                                                          new[] { "ItemCreated" }).GetFirstRow()[0];
            DateTimeOffset userRegisteredDate;
            if (userRegisteredDateObj != null && userRegisteredDateObj is DateTimeOffset)
            {
                userRegisteredDate = (DateTimeOffset)userRegisteredDateObj;
            }
            else
            {
                Logger.LogError("User item created date could not be obtained or is of unexpected data type");
                return;
            }

            var timesLimitReached = 0;
            var nextFeedbackRequestDate = UserFeedbackHelper.GetNextFeedbackRequestDate(securedDataApiTokenResponse.Token,
                                                                                          securedDataApiTokenResponse.ServiceUrl,
                                                                                          userGuid, userRegisteredDate.Date,
                                                                                          out timesLimitReached);
            // The flag is true only when a date is returned that is today or earlier; a null date
            // becomes MaxValue and yields false.
            ApplicationSettings.UserFeedbackRequestShow = (nextFeedbackRequestDate ?? DateTime.MaxValue) <= DateTime.Today;

            if (!nextFeedbackRequestDate.HasValue)
            {
                return;
            }
            // Once the service returns a date, the next check is postponed before deciding whether
            // to show the request.
            ApplicationSettings.PostponeUserFeedbackRequestNextCheck();
            if(nextFeedbackRequestDate > DateTime.Today)
            {
                return;
            }

            // Stores the times-limit-reached count from the service alongside the show flag.
            ApplicationSettings.UserFeedbackRequestPostponementFromLastErrorEncountered = timesLimitReached;
            ApplicationSettings.UserFeedbackRequestShow = true;
            // Sends CheckSessionIdExpired as a remote command.
            RemoteObjectCaller.ExecuteCommand(RemoteCommands.CheckSessionIdExpired);
        }

        /// <summary>
        /// One pass over the connected stores. Defragmentation, structure creation, full-name field
        /// updates and data synchronization exclusively share the pass. Failures surface as
        /// synchronizationOK false and a single failure notification.
        /// </summary>
        private void SynchronizeData(List<ItemVersion> lastUploadedItems, ref bool newData, ref bool synchronizationOK)
		{
			try
			{
				// A requested defragmentation takes the whole pass.
				if (this.defragmentIndexesRequested)
				{
					synchronizationOK &= this.DefragmentDatabaseIndexes();
					// The request is cleared only on success, so a failed defragmentation is
					// retried on the next pass.
					if (synchronizationOK)
					{
						this.defragmentIndexesRequested = false;
					}
				}
				else
				{
					DateTimeOffset lastChange;
					long lastChangeId;
					Exception exception;
					// Structure creation takes the whole pass. On success it sets synchronizeNow,
					// so the data pass follows immediately.
					if (!ApplicationSettings.DatabaseStructureCreated)
					{
						synchronizationOK &= this.CreateDatabaseStructure(out exception);
					}
					else if (ApplicationSettings.UpdateFullNameRelatedFieldsRequested)
					{
						Utility.UpdateFullNameRelatedFields(this.itemStore, this.settings.Items);
					}
					else if (this.TryGetItemsLastChange(out lastChange, out lastChangeId, out exception))
					{
						if (this.ShouldShowLicencesExpireBalloonNotification())
						{
							this.ShowLicencesExpireBalloonNotification();
							this.ChangeStatusIcon(ConnectionStatusEnum.Connecting);
						}
						int currentDbSizePercentage;
						// Shown at most once per instance and only to administrators.
						if (!this.cloudStorageAlmostFullNotificationDisplayed && this.remoteStore.IsLoggedUserAdmin && this.IsDatabaseStorageCapacityLimitNearlyReached(out currentDbSizePercentage))
						{
							this.cloudStorageAlmostFullNotificationDisplayed = true;
							this.ShowAfterStartDialogNotification(WelcomeScreenPages.CloudStorageIsAlmostFullPage, true, null, null, new Hashtable
							{
								{
									"StorageCapacityUsage",
									currentDbSizePercentage
								}
							});
						}
						// Reset here because this branch alone decides the pass result.
						synchronizationOK = true;
						newData = false;
						try
						{
							// Uploads run after any earlier completed sync, or on a first sync
							// when local changes are already queued.
							if (ApplicationSettings.Synchronized || this.GetItemChangesCount(DateTime.Now) != 0)
							{
								this.UploadItems(ref synchronizationOK, ref newData, lastUploadedItems, OutlookApplicationManager.Instance);
								if (!synchronizationOK)
								{
									throw new InvalidOperationException("Upload failed");
								}
								// After an upload that sent data, lastChange and lastChangeId are
								// read again before the download steps use them.
								if (newData && !this.TryGetItemsLastChange(out lastChange, out lastChangeId, out exception))
								{
									throw new InvalidOperationException("Unable to get last change");
								}
							}
							// Throws for a non-positive id, which the catch below turns into a
							// failed pass. A missing stored id (-1) or one larger than the
							// server's requests a full download.
							if (this.ShouldSynchronizeFolders(lastChangeId) && ApplicationSettings.SynchronizeAllRequestedCounter == 0)
							{
								ApplicationSettings.SynchronizeAllData("Last change information is missing.");
							}
							// A positive counter means a full download is pending.
							if (ApplicationSettings.SynchronizeAllRequestedCounter > 0)
							{
								if (!ApplicationSettings.Synchronized)
								{
									this.RaiseNewNotificationByResourceKey("MESSAGE_FIRST_SYNCHRONIZATION", NotifyInfoFlags.Info, null);
								}
								// BeginSynchronizeAll and EndSynchronizeAll bracket the full
								// download; the finally runs End even when it throws.
								this.itemStore.BeginSynchronizeAll();
								try
								{
									this.SynchronizeAll(this.settings.Items, ref synchronizationOK, ref newData, lastChange, true);
									// Yields new info only when this download failed and none was
									// stored. A success, or a second failure in a row, stores
									// null.
									this.lastSynchronizeAllInfo = ((!synchronizationOK && this.lastSynchronizeAllInfo == null) ? new SynchronizationInfo(lastChange, lastChangeId) : null);
								}
								finally
								{
									this.itemStore.EndSynchronizeAll();
								}
								// Only the last pending request runs the cache and offline-state
								// updates and drops the counter to 0.
								if (synchronizationOK && ApplicationSettings.SynchronizeAllRequestedCounter == 1)
								{
									this.UpdateCachedColumnsOnAllTables();
									this.UpdateEmailsOfflineState();
									this.UpdateDocumentsOfflineState();
									ApplicationSettings.SynchronizeAllRequestedCounter--;
								}
								// Requests made during the download collapse into one more full
								// download. For example, a counter of 2 becomes 1, the next pass
								// downloads again and then reaches 0.
								if (ApplicationSettings.SynchronizeAllRequestedCounter > 1)
								{
									ApplicationSettings.SynchronizeAllRequestedCounter = 1;
								}
							}
							else
							{
								// All indexes are enabled once, on the first incremental pass
								// after the constructor.
								if (this.checkAllIndexes)
								{
									this.localStore.EnableIndexes(null);
									this.checkAllIndexes = false;
								}
								// Re-reads the last change id right before the incremental
								// download so it uses the current value.
								if (this.TryGetItemsLastChange(out lastChange, out lastChangeId, out exception))
								{
									this.SynchronizeChanges(ref synchronizationOK, lastUploadedItems, ref newData, ref lastChangeId);
								}
								else
								{
									synchronizationOK = false;
								}
							}
						}
						catch (Exception ex)
						{
							synchronizationOK = false;
							this.OnSynchronizationException(ex, false);
						}
						if (synchronizationOK)
						{
							// Captured before Synchronized is set below, so post-first-sync cache
							// resets and style updates run only once.
							bool firstSynchronization = !ApplicationSettings.Synchronized;
							if (ApplicationSettings.EnableConstraintsRequested)
							{
								this.itemStore.EnableConstraints(true);
								ApplicationSettings.EnableConstraintsRequested = false;
							}
							ApplicationSettings.Synchronized = true;
							this.firstSynchronizationDone = true;
							if (newData)
							{
								DataStorage.NotifyAboutDataUpdate();
							}
							if (firstSynchronization)
							{
								AdditionalFieldsManager.ClearCache();
								GlobalSettingsManager.PurgeCache();
								Library.UpdateMainRibbonButtonsAndMenus(OutlookApplicationManager.Instance);
								this.UpdateApplicationVisualStyle();
							}
							// Persists progress; the next pass downloads only changes after this
							// id.
							ApplicationSettings.LastChangeId = lastChangeId;
							ApplicationSettings.LastSynchronized = DateTime.Now.Ticks;
							this.ChangeStatusIcon(ConnectionStatusEnum.Connected);
							this.ChangeStateText(this.GetResourceString("IDLE") + " (" + this.GetResourceString("MESSAGE_ITEMS_UPDATED") + ")", 0, 0);
						}
					}
					else
					{
						synchronizationOK = false;
					}
				}
				// Shows the failure notification once per pass unless OnSynchronizationException
				// already reported an error.
				if (!synchronizationOK && !this.synchronizationErrorDisplayed)
				{
					this.synchronizationErrorDisplayed = true;
					this.ChangeStatusIcon(ConnectionStatusEnum.Disconnected);
					this.ChangeStateTextUsingResourceKey("SYNCHRONIZATION_FAILED", new object[0]);
					this.ShowSynchronizationFailedNotification();
				}
				// Runs only on the third call, since the counter keeps rising afterwards. A
				// failure with no new data checks for a long-lasting problem; a success schedules
				// defragmentation if maintenance is more than a day old.
				this.synchronizationAttemptsCount++;
				if (this.synchronizationAttemptsCount == 3)
				{
					if (!newData && !synchronizationOK)
					{
						this.CheckForPermanentSynchronizationProblem();
					}
					if (synchronizationOK)
					{
						this.defragmentIndexesRequested = this.ShouldStartDatabaseMaintenance();
					}
				}
			}
			catch (Exception ex)
			{
				synchronizationOK = false;
				this.OnSynchronizationException(ex, false);
			}
        }

        private void UpdateApplicationVisualStyle()
        {
            VisualStyleHelper visualStyleHelper = new VisualStyleHelper(this.itemStore);
            visualStyleHelper.SetVisualStyleApplicationSetting(visualStyleHelper.GetVisualStyleFromUserSettings());
        }

        /// <summary>
        /// Warns only after a completed first sync and when the last success is at least 3 days
        /// old.
        /// </summary>
        private void CheckForPermanentSynchronizationProblem()
        {
            if (!this.firstSynchronizationDone)
            {
                return;
            }
            if ((DateTime.Now - new DateTime(ApplicationSettings.LastSynchronized)).TotalDays < 3.0)
            {
                return;
            }
            this.RaiseNewNotification(this.GetResourceString("SYNCHRONIZATION_PERMANENTLY_FAILING"), NotifyInfoFlags.Warning, null);
        }

        /// <summary>
        /// True when a licence manager exists and the balloon has not yet been shown today.
        /// </summary>
        private bool ShouldShowLicencesExpireBalloonNotification()
        {
            var manager = jalsaRen.Core.Licence.LicenseKeyLocalStorage.Manager;
            if (manager == null)
            {
                return false;
            }
            if (lastShowLicenceExpireBalloon == DateTime.Today.Date)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Decides whether a full download is needed. For example, stored 500 against server 480
        /// returns true, while stored 480 against server 500 returns false and leaves 20 changes
        /// for the incremental download.
        /// </summary>
        private bool ShouldSynchronizeFolders(long lastChangeId)
        {
            if (lastChangeId <= 0L)
            {
                throw new ArgumentException("Value should be positive", "lastChangeId");
            }
            if (ApplicationSettings.LastChangeId == -1L)
            {
                Logger.LogDebug("There is no LastChangeId in the registry, synchronization of folders will be invoked");
                return true;
            }
            if (ApplicationSettings.LastChangeId > lastChangeId)
            {
                Logger.LogWarning("LastChangeId in registry is bigger that lastChangeId provided by the server, synchronization of folders will be invoked");
                return true;
            }
            return false;
        }

        /// <summary>
        /// Clicking opens the job queue. The balloon is not forced, so it follows the
        /// ShowOtherNotifications setting.
        /// </summary>
        private void ShowSynchronizationFailedNotification()
        {
            this.ShowOtherNotificationByResourceKey("MESSAGE_SYNCHRONIZATION_FAILED", NotifyInfoFlags.Error, delegate ()
            {
                RemoteObjectCaller.ExecuteCommand(RemoteCommands.ShowJobQueue, null);
            }, false);
        }

        private int GetRandomSynchronizationInterval()
        {
            return StaticRandom.Next(SYNCHRONIZATION_MIN_INTERVAL, SYNCHRONIZATION_MAX_INTERVAL);
        }

		/// <summary>
		/// Runs only once the database is ready. It sleeps for the PostponeSyncStart global
		/// setting, in seconds; errors are logged and the thread continues.
		/// </summary>
		private void PostponeSyncStart()
		{
			if (!ApplicationSettings.IsDatabaseReady)
			{
				return;
			}
			try
			{
				int postponeSyncStart = new GlobalSettingsManager(this.localStore).PostponeSyncStart;
                string message = string.Format(this.GetResourceString("MESSAGE_POSTPONE_SYNC_START"), postponeSyncStart);
				this.ChangeStateText(message, 0, 0);
				Thread.Sleep(postponeSyncStart * 1000);
			}
			catch (Exception exception)
			{
				Logger.LogError("Unable to Postpone synchronization start", exception);
			}
		}

        private void ChangeStatusIcon(ConnectionStatusEnum status)
        {
            if (this.ConnectionStatusChanged != null)
            {
                this.ConnectionStatusChanged(status);
            }
        }

        /// <summary>
        /// Counts local changes up to till. It returns true only when online, the structure exists,
        /// changes are pending and the newest change is not brand new. count is set even when the
        /// result is false.
        /// </summary>
        private bool CanStartUpload(out int count, DateTimeOffset till)
        {
            count = 0;
            if (ApplicationSettings.WorkOffline)
            {
                return false;
            }
            if (this.itemStore != null && ApplicationSettings.DatabaseStructureCreated)
            {
                count = this.GetItemChangesCount(till);
            }
            if (count == 0)
            {
                return false;
            }
            // Newest queued change time; count is non-zero here, so the table has at least one
            // row.
            DateTimeOffset lastChange = (DateTimeOffset)this.itemStore.SearchItemsIntoDataSet("SELECT MAX(ItemCreated) FROM ItemChanges").Tables[0].Rows[0][0];
            int secondsSinceLastChange = DateTimeOffset.Now.Subtract(lastChange).Seconds;
            // A change made in the last few seconds holds back the upload while further edits may
            // still arrive.
            if (secondsSinceLastChange >= 0 && secondsSinceLastChange < 3)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Counts queued local changes created up to till, via a stored procedure.
        /// </summary>
        private int GetItemChangesCount(DateTimeOffset till)
        {
            return Convert.ToInt32(this.itemStore.ExecuteScalar("jalsaRenSPLocal_GetItemChangesCount", new object[] { till }));
        }

		/// <summary>
		/// Uploads temp files first, then queued item changes one at a time. The number of items is
		/// fixed by a count taken at the start. Uploaded versions go into lastUploadedItems. Any
		/// failure, including a suspension, leaves synchronizationOK false.
		/// </summary>
		public void UploadItems(ref bool synchronizationOK, ref bool newData, List<ItemVersion> lastUploadedItems, IOutlookApplication outlookApplication)
		{
			if (!this.UploadBinaries())
			{
				synchronizationOK = false;
				return;
			}
			// A null argument counts every queued change, with no time limit.
			int changesCount = Convert.ToInt32(this.itemStore.ExecuteScalar("jalsaRenSPLocal_GetItemChangesCount", new object[] { null }));
			int uploadedCount = 0;
			if (changesCount == 0)
			{
				return;
			}
			try
			{
				DateTimeOffset now = DateTimeOffset.Now;
				// Removals are reserved before any item is uploaded.
				this.ReserveItemRemove();
				bool uploaded;
				do
				{
					// Throws SynchronizationSuspendedException on stop, suspension or offline
					// mode; the catch below turns that into a failed upload.
					this.CheckSynchronizationSuspendState();
					this.ChangeStateTextUsingResourceKey("MESSAGE_UPLOADING_ITEMS", new object[]
					{
						++uploadedCount,
						changesCount
					});
					// For example, with 3 changes the status reads 1/3, 2/3 and 3/3. The loop also
					// stops early when an upload fails or no row is left.
					ItemVersion itemVersion = this.TryUploadItem(ref synchronizationOK, ref newData, now, outlookApplication);
					uploaded = synchronizationOK && itemVersion != null;
					if (uploaded)
					{
						lastUploadedItems.Add(itemVersion);
					}
				}
				while (uploadedCount < changesCount && uploaded);
			}
			catch (Exception exception)
			{
				synchronizationOK = false;
				this.OnSynchronizationException(exception, true);
			}
		}

        /// <summary>
        /// Every long loop calls this between steps so stop, suspension and offline requests
        /// interrupt work promptly.
        /// </summary>
        private void CheckSynchronizationSuspendState()
        {
            if (StopThreadEvent.WaitOne(0, true) || ApplicationSettings.SynchronizationSuspendCounter != 0 || ApplicationSettings.WorkOffline)
            {
                throw new SynchronizationSuspendedException();
            }
        }

        /// <summary>
        /// For each queued removal outside UnifiedRelations, reserves the remove on the server if
        /// the item is private or the user has any listed delete rule. Items with no matching rule
        /// are left unreserved.
        /// </summary>
        private void ReserveItemRemove()
        {
            DataSet dataSet = localStore.SearchItemsIntoDataSet(@"
                SELECT
                    changes.ItemGUID, types.FolderName
                FROM
                    ItemChanges changes INNER JOIN
                    ObjectTypes types ON changes.ObjectTypeID = types.ObjectTypeID
                WHERE
                changes.Removed = 1
                ");
            if (!dataSet.DataSetHasData())
            {
                return;
            }

            foreach (DataRow dataRow in dataSet.Tables[0].Rows)
            {
                Guid itemGuid = (Guid)dataRow["ItemGUID"];
                string folderName = (string)dataRow["FolderName"];
                if (folderName == "UnifiedRelations")
                {
                    continue;
                }

                if (IsItemPrivate(itemGuid, folderName))
                {
                    itemStore.ReserveRemoveItem(itemGuid, folderName);
                    continue;
                }

                var modulePermissionRule = PermissionsManager.RequestModulePermissionRule(jalsaRen.Core.Data.Permissions.ModulePermission.Delete, folderName);
                switch (modulePermissionRule)
                {
                    case ModulePermissionRule.mprAll:
                    case ModulePermissionRule.mprOwn:
                    case ModulePermissionRule.mprRelated:
                    case ModulePermissionRule.mprGroup:
                    case ModulePermissionRule.mprInherited:
                        itemStore.ReserveRemoveItem(itemGuid, folderName);
                        break;
                }
            }
        }

        /// <summary>
        /// Private-item lookup runs only for folders with private items enabled; otherwise the item
        /// is never private.
        /// </summary>
        private bool IsItemPrivate(Guid itemGuid, string folderName)
        {
            if (!ObjectTypeItem.IsPrivateItemsEnabled(this.itemStore, folderName))
            {
                return false;
            }
            return Convert.ToBoolean(this.itemStore.ExecuteScalar("jalsaRenSPLocal_IsItemPrivate", new object[]{
                itemGuid,
                folderName
            }));
        }

        /// <summary>
        /// Waits until an upload may start, then uploads a single item. It returns null when
        /// nothing older than start is left.
        /// </summary>
        private ItemVersion TryUploadItem(ref bool synchronizationOK, ref bool newData, DateTimeOffset start, IOutlookApplication outlookApplication)
        {
            ItemVersion result = null;
            var tryAgain = true;
            while (tryAgain)
            {
                if (this.uploadCycleStart != null)
                {
                    // The burst timer compares the seconds part of the elapsed time. When it
                    // reaches 3, the loop sleeps 500 ms, clears the timer and tries again,
                    // starting a new burst.
                    if (DateTimeOffset.Now.Subtract(uploadCycleStart.Value).Seconds >= UPLOAD_MAX_TIME)
                    {
                        Thread.Sleep(500);
                        uploadCycleStart = null;
                        continue;
                    }
                }
                int count;
                // Pending changes that are still too recent cause a 100 ms wait and a retry.
                if (!this.CanStartUpload(out count, start) && count != 0)
                {
                    Thread.Sleep(100);
                }
                else
                {
                    if (uploadCycleStart == null)
                    {
                        uploadCycleStart = DateTimeOffset.Now;
                    }
                    // A zero count means nothing is left to upload, so null is returned.
                    if (count != 0)
                    {
                        result = this.UploadItem(ref synchronizationOK, ref newData, start, outlookApplication);
                    }
                    tryAgain = false;
                }
            }
            return result;
        }

        /// <summary>
        /// Picks the oldest queued change up to till and uploads it inside a TransactionRepeater
        /// transaction.
        /// </summary>
        private ItemVersion UploadItem(ref bool synchronizationOK, ref bool newData, DateTimeOffset till, IOutlookApplication outlookApplication)
        {
            ItemChangeRecord row = null;
            bool newDataTemp = false;
            bool synchronizationOKTemp = true;
            new TransactionRepeater(this.itemStore).RunInTransaction(delegate ()
            {
                // The temporaries are reset at the start of the delegate so every run of it starts
                // clean.
                newDataTemp = false;
                synchronizationOKTemp = true;
                row = this.itemStore.PickFirstChangedItemIdentifier(till);
                newDataTemp |= row != null;
                synchronizationOKTemp &= this.itemStore.UploadItem(outlookApplication, this, row);
                return synchronizationOKTemp;
            }, false);

            if (synchronizationOKTemp)
            {
                // The after-upload hook runs only on success and outside the transaction.
                this.itemStore.InvokeAfterItemUploaded(row);
            }
            newData |= newDataTemp;
            synchronizationOK &= synchronizationOKTemp;
            // The row is returned even on failure; callers check synchronizationOK before using
            // it.
            return row;
        }

		/// <summary>
		/// Uploads every file in temp storage in order and returns false as soon as one save fails.
		/// A StoreException caused by an IOException is retried after one second without limit; any
		/// other StoreException propagates.
		/// </summary>
		private bool UploadBinaries()
		{
			List<FileInfo> correspondingData = new TempDataStorage(this.localStore).GetCorrespondingData();
			int uploadedCount = 0;
			foreach (FileInfo fileInfo in correspondingData)
			{
				Logger.LogDebug("Uploading binary '" + fileInfo.Name + "'");
				string message = string.Format("{0} ({1}/{2})", this.GetResourceString("MESSAGE_UPLOADING_FILES"), ++uploadedCount, correspondingData.Count);
				this.ChangeStateText(message, 0, 0);
				bool retry;
				do
				{
					retry = false;
					try
					{
						Guid tempFileId = TempDataStorage.GetTempFileId(fileInfo);
						if (!this.SaveAttachment(tempFileId, fileInfo))
						{
							return false;
						}
					}
					catch (StoreException ex)
					{
						if (!(ex.InnerException is IOException))
						{
							throw;
						}
						Thread.Sleep(UPLOAD_CHECK_INTERVAL);
						retry = true;
					}
				}
				while (retry);
			}
			return true;
		}

		/// <summary>
		/// True when the most recent server attachment version should be replaced rather than kept
		/// as history. That needs version tracking to be off or licence-restricted, no local
		/// version temp file, and a version-1 attachment on the server. An incompletely uploaded
		/// previous version throws.
		/// </summary>
		private bool CheckRemovePreviousVersion(Guid itemGuid, FileInfo fi)
		{
			// Tracking enabled and allowed by the licence means versions are kept, so nothing is
			// removed.
			if (new GlobalSettingsManager(this.localStore).TrackDocumentVersions && !this.localStore.UserLicenseHelper.IsGlobalSettingRestrictedByLoadedLicense("TrackDocumentVersions"))
			{
				return false;
			}
			if (File.Exists(AttachmentUtility.GetFileVersionTempPath(itemGuid)))
			{
				return false;
			}
			if (!this.remoteStore.IsAttachmentPresent(itemGuid, new int?(1)))
			{
				return false;
			}
			bool isReadOnly;
			ulong attachmentSize = this.remoteStore.GetAttachmentSize(itemGuid, 1, out isReadOnly);
			ulong attachmentUploadedSize = this.remoteStore.GetAttachmentUploadedSize(itemGuid, 1);
			if (attachmentSize != attachmentUploadedSize)
			{
				throw new InvalidOperationException(string.Format("Previous version of document '{0}' has not been fully uploaded", itemGuid));
			}
			return true;
		}

		/// <summary>
		/// Finds the item that owns the temp file. Documents may first drop the previous server
		/// version. With no owning item it reports success and leaves the file in temp storage. A
		/// successful save deletes the temp file.
		/// </summary>
		private bool SaveAttachment(Guid itemGuid, FileInfo fi)
		{
			OutlookItem attachmentParentItem = AttachmentUtility.GetAttachmentParentItem(this.localStore, itemGuid);
			if (attachmentParentItem != null && attachmentParentItem.FolderName == "Documents" && this.CheckRemovePreviousVersion(itemGuid, fi))
			{
				this.remoteStore.RemoveMostRecentAttachment(itemGuid);
			}
			if (attachmentParentItem == null)
			{
				return true;
			}
			if (this.remoteStore.SaveNewAttachment(fi.FullName, attachmentParentItem))
			{
				FileSystem.DeleteFileFromTempStore(itemGuid);
			}
			else
			{
				Logger.LogWarning(string.Format("Error when uploading binary '{0}'", itemGuid));
				return false;
			}
			return true;
		}

		/// <summary>
		/// Downloads server changes from the stored LastChangeId up to lastChange in batches. After
		/// each successful batch it persists the new id, so an interrupted run resumes from there.
		/// On success it clears lastUploadedItems and returns the reached id through lastChange.
		/// </summary>
		private void SynchronizeChanges(ref bool synchronizationOK, List<ItemVersion> lastUploadedItems, ref bool newData, ref long lastChange)
		{
			long localLastChange = ApplicationSettings.LastChangeId;
			DateTime now = DateTime.Now;
			try
			{
				long serverLastChange = lastChange;
				// The difference must fit in an int for the progress count.
				if (serverLastChange - localLastChange > 2147483647L)
				{
					throw new InvalidOperationException("Too many changes");
				}
				// For example, a local id of 100 and a server id of 250 give 150 changes to report
				// progress against.
				int count = (int)(serverLastChange - localLastChange);
				if (count == 0)
				{
					return;
				}
				this.itemStore.OfflineWork = false;
				this.ChangeStateTextUsingResourceKey("MESSAGE_SYNCHRONIZING_CHANGES", new object[0]);
				SynchronizeThread.SynchronizationOfChangesStateUpdater stateUpdater = new SynchronizeThread.SynchronizationOfChangesStateUpdater(this, count);
				Dictionary<Guid, string> newDownloadedItems = new Dictionary<Guid, string>();
				IOutlookApplication application = OutlookApplicationManager.Instance;
				do
				{
					this.CheckSynchronizationSuspendState();
					stateUpdater.Update(localLastChange, serverLastChange);
					synchronizationOK &= this.SynchronizeChanges(application, this.settings, lastUploadedItems, newDownloadedItems, ref newData, ref localLastChange, serverLastChange, stateUpdater);
					if (synchronizationOK)
					{
						// A local id past the server id is treated as an error rather than being
						// saved.
						if (localLastChange > serverLastChange)
						{
							throw new InvalidOperationException(string.Format("Local LastChangeId('{0}') cannot be bigger then server LastChangeId('{1}')", localLastChange, serverLastChange));
						}
						stateUpdater.Update(localLastChange, serverLastChange);
						ApplicationSettings.LastChangeId = localLastChange;
					}
				}
				while (synchronizationOK && localLastChange < serverLastChange);
				Logger.LogDebug(string.Format("Synchronization finished with LastChangeID '{0}'", serverLastChange));
				if (synchronizationOK)
				{
					// New items in folders that others inherit permissions from can make more
					// items visible, so those modules are downloaded fully afterwards.
					this.DownloadNewItemsWithInheritedPermission(ref synchronizationOK, ref newData, newDownloadedItems, now);
				}
			}
			catch (Exception exception)
			{
				synchronizationOK = false;
				this.OnSynchronizationException(exception, false);
			}
			finally
			{
				// Runs also after the catch. Because the catch sets synchronizationOK false, only
				// a fully successful run clears the list and updates lastChange.
				if (synchronizationOK)
				{
					lastUploadedItems.Clear();
					lastChange = localLastChange;
				}
			}
        }

        /// <summary>
        /// Downloads one batch of change identifiers and applies them in groups per folder and
        /// state. The first failed group returns false without advancing localLastChange.
        /// </summary>
        private bool SynchronizeChanges(IOutlookApplication application, SynchronizationSettings synchronizationSettings, List<ItemVersion> lastUploadedItems, Dictionary<Guid, string> newDownloadedItems, ref bool newData, ref long localLastChange, long serverLastChange, SynchronizeThread.SynchronizationOfChangesStateUpdater stateUpdater)
        {
            if (synchronizationSettings == null)
            {
                throw new ArgumentNullException("synchronizationSettings");
            }
            long newLastChangeId = 0L;
            int downloadBatchSize = ApplicationSettings.DownloadBatchSize;
            // Starts from the persisted LastChangeId, which the caller updates after each batch.
            // The upper limit is capped, for example a local id of 100, batch 50 and server 250
            // gives an upper limit of 150.
            ItemVersion[] changedItemsIdentifiers = this.remoteStore.GetChangedItemsIdentifiers(ApplicationSettings.LastChangeId, ref newLastChangeId, Math.Min(localLastChange + downloadBatchSize, serverLastChange));
            if (!changedItemsIdentifiers.IsEmpty<ItemVersion>())
            {
                if (newLastChangeId <= 0L)
                {
                    throw new InvalidOperationException("newLastChangeId is invalid");
                }
                // Groups are applied in server order, so removals and downloads keep their
                // relative order.
                List<List<ItemVersion>> batches = this.CreateSynchronizeChangesBatches(synchronizationSettings, lastUploadedItems, changedItemsIdentifiers);
                int processedCount = 0;
                foreach (List<ItemVersion> batch in batches)
                {
                    SynchronizationItem synchronizationItem = synchronizationSettings.GetSynchronizationItem(batch[0].FolderName);
                    if (batch[0].ItemState != ItemState.isRemoved)
                    {
                        if (!this.itemStore.DownloadItemUsingItemChanges(application, synchronizationSettings, synchronizationItem, batch.ToArray(), newDownloadedItems))
                        {
                            return false;
                        }
                    }
                    else if (!this.itemStore.RemoveItemUsingItemChanges(application, synchronizationSettings, synchronizationItem, batch.ToArray(), newDownloadedItems))
                    {
                        return false;
                    }
                    processedCount += batch.Count;
                    newData = true;
                    // Progress within the batch is shown as if each processed item advanced the
                    // change id by one.
                    stateUpdater.Update(localLastChange + processedCount, serverLastChange);
                }
                // Jumps to the id the server reported for the end of this batch.
                localLastChange = newLastChangeId;
                return true;
            }
            // An empty range still advances by at most one batch. For example, local 100, batch 50
            // and server 120 advance by 20 to 120, so the outer loop ends.
            localLastChange += Math.Min(downloadBatchSize, serverLastChange - localLastChange);
            Logger.LogDebug(string.Format("Items has been removed from the EWD_ItemChanges table, increasing localLastChange to '{0}'", localLastChange));
            return true;
        }

        /// <summary>
        /// Splits identifiers into runs of consecutive items that share folder and state, skipping
        /// folders not set for sync and items this client just uploaded. For example, [A new, A
        /// new, B new, A removed] gives three batches.
        /// </summary>
        private List<List<ItemVersion>> CreateSynchronizeChangesBatches(SynchronizationSettings synchronizationSettings, List<ItemVersion> lastUploadedItems, ItemVersion[] remoteItems)
        {
            List<List<ItemVersion>> batches = new List<List<ItemVersion>>();
            foreach (ItemVersion itemVersion in remoteItems)
            {
                if (synchronizationSettings.IsValidSynchronizationFolder(itemVersion.FolderName) && !lastUploadedItems.Contains(itemVersion))
                {
                    if (batches.Count == 0 || batches[batches.Count - 1][0].FolderName != itemVersion.FolderName || batches[batches.Count - 1][0].ItemState != itemVersion.ItemState)
                    {
                        batches.Add(new List<ItemVersion>());
                    }
                    batches[batches.Count - 1].Add(itemVersion);
                }
            }
            return batches;
        }

        /// <summary>
        /// Runs a full download of the valid inherited-permission modules, but only if this
        /// incremental run downloaded an item of a type listed for inheritance.
        /// </summary>
        private void DownloadNewItemsWithInheritedPermission(ref bool synchronizationOK, ref bool newData, Dictionary<Guid, string> newDownloadedItems, DateTime start)
        {
            bool inheritanceItemDownloaded = false;
            foreach (string value in PermissionsManager.ITEM_TYPES_FOR_INHERITANCE)
            {
                if (newDownloadedItems.ContainsValue(value))
                {
                    inheritanceItemDownloaded = true;
                    break;
                }
            }
            if (!inheritanceItemDownloaded)
            {
                return;
            }
            List<string> inheritedPermissionModules = this.PermissionsManager.InheritedPermissionModules;
            List<SynchronizationItem> synchronizationItems = new List<SynchronizationItem>();
            foreach (string folderName in inheritedPermissionModules)
            {
                if (this.settings.IsValidSynchronizationFolder(folderName))
                {
                    SynchronizationItem synchronizationItem = this.settings.GetSynchronizationItem(folderName);
                    synchronizationItems.Add(synchronizationItem);
                }
            }
            if (synchronizationItems.Count == 0)
            {
                return;
            }
            Logger.LogDebug("New items found in modules with INHERITED permissions, starting SynchronizeAll");
            this.SynchronizeAll(synchronizationItems, ref synchronizationOK, ref newData, start, true);
        }

        /// <summary>
        /// Downloads whole folders up to till. Constraints are optionally switched off around the
        /// loop, and the local cache is cleaned after each folder while everything has succeeded. A
        /// suspension thrown inside the loop leaves the method before constraints are re-enabled.
        /// </summary>
        public void SynchronizeAll(IEnumerable<SynchronizationItem> synchronizationItems, ref bool synchronizationOK, ref bool newData, DateTimeOffset till, bool disableConstraints = true)
        {
            if (disableConstraints)
            {
                this.itemStore.EnableConstraints(false);
            }
            if (!synchronizationItems.IsEmpty<SynchronizationItem>())
            {
                this.itemStore.OfflineWork = false;
            }
            // The cut-off moves one second later, for example 12:00:00 becomes 12:00:01.
            till = till.AddSeconds(1.0);
            IOutlookApplication application = OutlookApplicationManager.Instance;
            foreach (SynchronizationItem synchronizationItem in synchronizationItems)
            {
                this.CheckSynchronizationSuspendState();
                this.ChangeStateText(string.Format(this.GetResourceString("MESSAGE_SYNCHRONIZING_ITEMS"), Modules.ModuleManager.GetModuleFriendlyName(synchronizationItem.Folder)), 0, 0);
                // After one folder fails, the remaining folders are still downloaded, but
                // CleanCache no longer runs.
                synchronizationOK &= this.itemStore.DownloadItems(application, synchronizationItem, till, ref newData);
                if (synchronizationOK)
                {
                    CleanCache();
                }
            }
            if (disableConstraints)
            {
                this.itemStore.EnableConstraints(true);
            }
        }

        /// <summary>
        /// Formats the resource message with the module's friendly name when a folder is given,
        /// then appends the counts, for example "(40/200)".
        /// </summary>
        private void itemStore_SynchronizationProgress(string messageKey, int itemsProcessed, int totalItems, string folderName = null)
        {
            string message = this.GetResourceString(messageKey);
            if (folderName != null)
            {
                message = string.Format(message, Modules.ModuleManager.GetModuleFriendlyName(folderName));
            }
            this.ChangeStateText(message + string.Format(" ({0}/{1})", itemsProcessed, totalItems), itemsProcessed, totalItems);
        }

        /// <summary>
        /// Only sets a flag; the thread's wait loop notices it within about a second and starts a
        /// pass.
        /// </summary>
        public void SynchronizeNow()
        {
            this.synchronizeNow = true;
        }

        /// <summary>
        /// Requests a full download and an immediate pass. While a full download runs, or when none
        /// is pending, the request goes through SynchronizeAllData. Otherwise the counter is
        /// already positive and is set to 1.
        /// </summary>
        public void SynchronizeAll(string synchronizationReason)
        {
            if (this.itemStore.IsSynchronizeAll || ApplicationSettings.SynchronizeAllRequestedCounter == 0)
            {
                ApplicationSettings.SynchronizeAllData(synchronizationReason);
            }
            else
            {
                ApplicationSettings.SynchronizeAllRequestedCounter = 1;
            }
            this.synchronizeNow = true;
        }

        /// <summary>
        /// Accepting turns synchronization back on; declining shows the offline balloon instead.
        /// </summary>
        private void ShowOfflineNotificationDialog()
        {
            this.ShowAfterStartDialogNotification(WelcomeScreenPages.OfflineNotification, false, delegate ()
            {
                this.EnableSynchronization();
            }, delegate ()
            {
                this.ShowWorkOfflineNotification();
            }, null);
        }

        /// <summary>
        /// Forced, so it appears even when other notifications are turned off; clicking it turns
        /// synchronization back on.
        /// </summary>
        private void ShowWorkOfflineNotification()
        {
            this.workOfflineBalloonNotificationShowed = true;
            this.ShowOtherNotificationByResourceKey("JALSAREN_IS_WORKING_OFFLINE_INFO", NotifyInfoFlags.Info, delegate ()
            {
                this.EnableSynchronization();
            }, true);
        }

        /// <summary>
        /// Persists online mode and wakes the thread for an immediate pass.
        /// </summary>
        private void EnableSynchronization()
        {
            ApplicationSettings.WorkOffline = false;
            this.SynchronizeNow();
        }

        /// <summary>
        /// The helper calls back for each expiry notice. The callback records today's date, which
        /// suppresses the balloon for the rest of the day, and maps Info to an info balloon and
        /// everything else to a warning.
        /// </summary>
        private void ShowLicencesExpireBalloonNotification()
        {
            LicenseExpirationNotificationsHelper helper = new LicenseExpirationNotificationsHelper(LicenseKeyLocalStorage.Manager, delegate (NotificationType notificationType, string notificationMessage, Action onIgnoreNotificationCallback, NotificationHyperlink link)
            {
                this.lastShowLicenceExpireBalloon = DateTime.Today.Date;

                var flag = notificationType == NotificationType.Info ? NotifyInfoFlags.Info : NotifyInfoFlags.Warning;

                this.RaiseNewNotification(notificationMessage, flag, delegate ()
                {
                    link?.OnClickCallback?.Invoke();
                });
            });
            helper.CheckLicenseExpiration();
        }

        /// <summary>
        /// Leaves both fields null, so the next CreateConnection builds a fresh connection.
        /// </summary>
        internal void DisposeRemoteStore()
        {
            if (this.itemStore != null)
            {
                this.itemStore.Dispose();
                this.itemStore = null;
            }
            if (this.remoteStore != null)
            {
                this.remoteStore.Dispose();
                this.remoteStore = null;
            }
        }

        /// <summary>
        /// Releases the connection and the local store only on an explicit dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.DisposeRemoteStore();
                if (this.localStore != null)
                {
                    this.localStore.Dispose();
                    this.localStore = null;
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Reports at most one exception per pass. SynchronizationExceptionInfoProvider maps the
        /// exception to a status, text, balloon, dialog and log level. A NotLicensed web-service
        /// error drops the connection, asks for a new password and reconnects with it.
        /// </summary>
        private void OnSynchronizationException(Exception exception, bool isUpload)
        {
            if (this.synchronizationErrorDisplayed)
            {
                return;
            }
            this.synchronizationErrorDisplayed = true;
            // A null exception still marks the pass as reported, but nothing is shown or logged.
            if (exception == null)
            {
                return;
            }
            SynchronizationExceptionInfoProvider synchronizationExceptionInfoProvider = new SynchronizationExceptionInfoProvider(this);
            string statusText;
            ConnectionStatusEnum status;
            bool shouldShow;
            bool isShortNotification;
            BaloonNotification baloonNotification;
            DialogNotification dialogNotification;
            LogEntryType logEntryType;
            synchronizationExceptionInfoProvider.Process(exception, isUpload, out statusText, out status, out shouldShow, out isShortNotification, out baloonNotification, out dialogNotification, out logEntryType);
            this.ChangeStatusIcon(status);
            if (!string.IsNullOrEmpty(statusText))
            {
                this.ChangeStateText(statusText, 0, 0);
            }
            if (shouldShow)
            {
                if (baloonNotification != null)
                {
                    this.ShowBallonNotification(baloonNotification, isShortNotification);
                }
                if (dialogNotification != null)
                {
                    this.ShowAfterStartDialogNotification(dialogNotification.WelcomeScreenPage, true, dialogNotification.Callback, null, null);
                }
            }
            if (exception.GetBaseException() is jalsaRenWebServiceException && ((jalsaRenWebServiceException)exception.GetBaseException()).ReturnCode == jalsaRenWS.enReturnCode.NotLicensed)
            {
                this.DisposeRemoteStore();
                string password;
                // The error flag is already set, so failures during this reconnect are not
                // reported again.
                if (this.ForceUserToChangePassword(out password))
                {
                    this.ChangeStateTextUsingResourceKey("CONNECTING", new object[0]);
                    this.ChangeStatusIcon(ConnectionStatusEnum.Connecting);
                    if (this.CreateConnection(null, null, null, password, true))
                    {
                        this.GetResourceString("IDLE");
                        this.ChangeStatusIcon(ConnectionStatusEnum.Connected);
                    }
                }
            }
            if (exception != null)
            {
                string logMessage = "Synchronization failed";
                // Messages of user-friendly exceptions are added to the log text.
                if (exception is UserFriendlyMessageExceptionBase)
                {
                    logMessage = logMessage + ". " + exception.Message;
                }
                Logger.LogEntry(logMessage, exception, logEntryType);
            }
        }

        /// <summary>
        /// Accepts only InvalidSettings, UserNotFound and InvalidUserGuid; any other code throws.
        /// InvalidUserGuid also clears the stored guid and forces the login prompt.
        /// </summary>
        protected internal void OnLoginFailed(jalsaRenWS.enReturnCode returnCode)
        {
            this.DisposeRemoteStore();
            if (returnCode != jalsaRenWS.enReturnCode.InvalidSettings && returnCode != jalsaRenWS.enReturnCode.UserNotFound && returnCode != jalsaRenWS.enReturnCode.InvalidUserGuid)
            {
                throw new InvalidOperationException(string.Format("Unsupported return code '{0}'", returnCode));
            }
            if (returnCode == jalsaRenWS.enReturnCode.InvalidUserGuid)
            {
                ApplicationSettings.UserGuid = null;
            }
            if (!this.TryToAuthorize(returnCode == jalsaRenWS.enReturnCode.InvalidUserGuid))
            {
                return;
            }
            this.SynchronizeNow();
        }

		/// <summary>
		/// Shows the authorization dialog through guiInvoker. If the user chooses offline work,
		/// that choice is persisted and the offline icon and balloon are shown.
		/// </summary>
		private bool TryToAuthorize(bool loginPromptForced = false)
		{
			string authorizationResult;
			bool workOfflineSelected;
			if (new AuthorizeDialogHelper(this.guiInvoker).TryToAuthorize(out authorizationResult, out workOfflineSelected, ApplicationSettings.Server, ApplicationSettings.UserName, true, loginPromptForced, null, false, true, null, "olc"))
			{
				return true;
			}
			if (workOfflineSelected)
			{
				ApplicationSettings.WorkOffline = true;
				this.ChangeStatusIcon(ConnectionStatusEnum.Offline);
				this.ShowWorkOfflineNotification();
			}
			return false;
		}

		/// <summary>
		/// Shows the password dialog on the GUI thread, pre-filled with the decrypted stored
		/// password. The minimum length applies only after a completed sync. The new password is
		/// returned encrypted, in the same form CreateConnection gets from settings, and is stored
		/// only if the user asks to remember it.
		/// </summary>
		private bool ForceUserToChangePassword(out string password)
		{
			int? minimumPasswordLength = null;
			if (ApplicationSettings.Synchronized)
			{
				minimumPasswordLength = new int?(new GlobalSettingsManager(this.localStore).MinimumPasswordLength);
			}
			string passwordEncrypted = null;
			bool result = (bool)this.guiInvoker.SafeInvoke(new Func<bool>(delegate
			{
				using (PasswordDialog passwordDialog = new PasswordDialog(null, null, Security.Decrypt(ApplicationSettings.Password), minimumPasswordLength))
				{
					passwordDialog.ShowDialog();
					if (passwordDialog.DialogResult != DialogResult.OK)
					{
						return false;
					}
					passwordEncrypted = Security.Encrypt(passwordDialog.Password);
					if (passwordDialog.RememberPassword)
					{
						ApplicationSettings.Password = passwordEncrypted;
					}
				}
				return true;
			}), null);
			password = passwordEncrypted;
			return result;
        }

		/// <summary>
		/// Builds the local schema in order: core objects and defaults, object types, each folder's
		/// table, columns and procedures, group-list functions, and post-create steps. It then
		/// downloads SqlObjects, runs migrations and adds foreign keys for new columns. Only after
		/// all of that is the structure marked as created.
		/// </summary>
		public bool CreateDatabaseStructure(out Exception exception)
		{
			bool result;
			try
			{
				exception = null;
				this.ChangeStateTextUsingResourceKey("MESSAGE_CREATING_DATABASE_STRUCTURE", new object[0]);
				this.itemStore.CreateCoreSqlObjects();
				this.itemStore.ExecuteScalar("jalsaRenSPLocal_FixDataBeforeDatabaseStructureUpgrade", new object[0]);
				this.itemStore.ExecuteScalar("jalsaRenSPLocal_SetDatabaseDefaults", new object[0]);
				this.SynchronizeObjectTypes();
				Dictionary<string, DatabaseColumn[]> newForeignKeyColumns = new Dictionary<string, DatabaseColumn[]>();
				IEnumerable<DatabaseColumn> newColumns = null;
				// Foreign keys for new columns are collected here and created at the end, once
				// every table exists.
				foreach (SynchronizationItem synchronizationItem in this.settings.Items)
				{
					this.itemStore.CreateTable(synchronizationItem.Folder);
					this.itemStore.SynchronizeTableColumns(synchronizationItem.Folder, out newColumns);
					this.itemStore.CreateCommonFolderProcedures(synchronizationItem.Folder);
					if (!newColumns.IsEmpty<DatabaseColumn>())
					{
						newForeignKeyColumns.Add(synchronizationItem.Folder, newColumns.ToArray<DatabaseColumn>());
					}
				}
				// Group-list functions are created after all tables exist; UnifiedRelations and
				// Groups get none.
				foreach (SynchronizationItem synchronizationItem in this.settings.Items)
				{
					if (!synchronizationItem.Folder.Equals("UnifiedRelations") && !synchronizationItem.Folder.Equals("Groups"))
					{
						this.itemStore.CreateGroupListFunction(synchronizationItem.Folder);
					}
				}
				this.itemStore.DoPostDatabaseCreateSteps(this.settings.Items);
				DateTimeOffset lastChange;
				long lastChangeId;
				// The item store's last change serves as the cut-off for the SqlObjects download.
				if (!this.TryGetItemsLastChange(out lastChange, out lastChangeId, out exception))
				{
					result = false;
				}
				else
				{
					bool synchronizationOK = true;
					bool newData = false;
					// Constraints are not toggled for this single-folder download.
					this.SynchronizeAll(new SynchronizationItem[]
					{
						this.settings.GetSynchronizationItem("SqlObjects")
					}, ref synchronizationOK, ref newData, lastChange, false);
					if (!synchronizationOK)
					{
						result = false;
					}
					else
					{
						this.ChangeStateTextUsingResourceKey("MESSAGE_CREATING_DATABASE_STRUCTURE", new object[0]);
						this.localStore.ExecuteProcedure("jalsaRenSP_MigrateDateTimeToDateTimeOffset", new object[0]);
						this.localStore.ExecuteProcedure("jalsaRenSPLocal_MigrateRelationTypeToRelationTypeID", new object[0]);
						this.localStore.ClearTableColumnCache("UnifiedRelations");
						this.itemStore.CreateCommonFolderProcedures("UnifiedRelations");
						foreach (string folderName in newForeignKeyColumns.Keys)
						{
							foreach (DatabaseColumn databaseColumn in newForeignKeyColumns[folderName])
							{
								this.localStore.CreateForeignKey(folderName, databaseColumn.ColumnName, databaseColumn.ReferencedColumn);
							}
						}
						// A database that was already synchronized gets its cached columns rebuilt
						// now, and queued jobs doing the same work are dropped.
						if (ApplicationSettings.Synchronized)
						{
							this.UpdateCachedColumnsOnAllTables();
							this.RemoveUpdateCacheColumnQueuedJobs();
						}
						ApplicationSettings.DatabaseStructureCreated = true;
						AdditionalFieldsManager.ClearCache();
						if (this.DatabaseStructureCreated != null)
						{
							this.DatabaseStructureCreated(this, EventArgs.Empty);
						}
						Library.UpdateMainRibbonButtonsAndMenus(OutlookApplicationManager.Instance);
						// Requests the data pass immediately instead of waiting out the idle
						// interval.
						this.synchronizeNow = true;
						result = true;
					}
				}
			}
			catch (Exception ex)
			{
				exception = ex;
				this.OnSynchronizationException(ex, false);
				result = false;
			}
			return result;
		}

		/// <summary>
		/// Also refreshes ribbon buttons and menus.
		/// </summary>
		private void SynchronizeObjectTypes()
		{
			this.itemStore.SynchronizeObjectTypes();
			Library.UpdateMainRibbonButtonsAndMenus(OutlookApplicationManager.Instance);
        }

        /// <summary>
        /// Returns true without doing anything when no sync has completed or maintenance ran within
        /// the last day, so the request is still cleared. On success it records the maintenance
        /// time.
        /// </summary>
        private bool DefragmentDatabaseIndexes()
        {
            try
            {
                if (!ApplicationSettings.Synchronized)
                {
                    return true;
                }
                if (!ShouldStartDatabaseMaintenance())
                {
                    return true;
                }
                ChangeStateTextUsingResourceKey("MESSAGE_DATEBASE_DEFRAGMENT_INDEXES", new object[0]);
                Logger.LogDebug("Defragmenting indexes");
                localStore.DefragmentIndexes();
                ApplicationSettings.LastDatabaseMaintenance = DateTime.Now.Ticks;
                return true;
            }
            catch (Exception exception)
            {
                OnSynchronizationException(exception, false);
                return false;
            }
        }

        /// <summary>
        /// For example, a last maintenance 30 hours ago gives 1.25 days, which is true. A stored
        /// value of 0 ticks also gives true.
        /// </summary>
        private bool ShouldStartDatabaseMaintenance()
        {
            return (DateTime.Now - new DateTime(ApplicationSettings.LastDatabaseMaintenance)).TotalDays > 1.0;
        }

        private void CleanCache()
        {
            this.itemStore.ExecuteProcedure("jalsaRenSPLocal_CleanCache", new object[0]);
        }

        /// <summary>
        /// Rebuilds cached columns for every synchronized folder.
        /// </summary>
        private void UpdateCachedColumnsOnAllTables()
        {
            ChangeStateTextUsingResourceKey("MESSAGE_PREPARING_CACHE", new object[0]);
            foreach (SynchronizationItem synchronizationItem in settings.Items)
            {
                itemStore.UpdateCachedColumns(synchronizationItem.Folder);
            }
        }

        /// <summary>
        /// Marks an email offline for each file in the emails folder whose name, minus the
        /// extension, parses as a Guid; other files are skipped.
        /// </summary>
        private void UpdateEmailsOfflineState()
        {
            string[] filesFullPathInLocation = Directory.GetFiles(ApplicationSettings.EmailsFolderPath);
            if (filesFullPathInLocation.IsEmpty())
            {
                return;
            }

            foreach (var emailFilePath in filesFullPathInLocation)
            {
                Guid emailItemGuid;
                if (!Guid.TryParse(Path.GetFileNameWithoutExtension(emailFilePath), out emailItemGuid))
                {
                    continue;
                }

                AttachmentUtility.UpdateEmailOfflineState(itemStore, emailItemGuid, Enums.OfflineDocumentsStates.OFFLINE);
            }
        }

        /// <summary>
        /// Marks a document offline when its local folder exists, the item loads and its local
        /// attachment is up to date.
        /// </summary>
        private void UpdateDocumentsOfflineState()
        {
            var allDocuments = this.itemStore.SearchItemsIdentifiers(null, "Documents");
            if (allDocuments.IsEmpty())
            {
                return;
            }

            foreach (ItemVersion iiDoc in allDocuments)
            {
                var folderPath = AttachmentUtility.GetDocumentLocalFolderPath(iiDoc.ItemGuid);
                if (!Directory.Exists(folderPath))
                {
                    continue;
                }
                var doc = itemStore.LoadItem(iiDoc.ItemGuid, "Documents");
                if (doc == null)
                {
                    continue;
                }
                var localDocumentState = AttachmentUtility.LocalDocumentAttachmentExistsAndItIsUpToDate(itemStore, doc);
                if (localDocumentState)
                {
                    AttachmentUtility.UpdateDocumentOfflineState(itemStore, iiDoc.ItemGuid, Enums.OfflineDocumentsStates.OFFLINE);
                }
            }
        }

        /// <summary>
        /// Reads the last change id and time from the item store. An id of 0 together with MinValue
        /// is replaced by the current time. Errors are reported and return false with id -1.
        /// </summary>
        public bool TryGetItemsLastChange(out DateTimeOffset lastChange, out long lastChangeId, out Exception exception)
        {
            lastChange = DateTimeOffset.MinValue;
            lastChangeId = -1L;
            try
            {
                exception = null;
                if (lastSynchronizeAllInfo != null)
                {
                    lastChange = lastSynchronizeAllInfo.Start;
                    lastChangeId = lastSynchronizeAllInfo.LastChangeId;
                }
                lastChangeId = itemStore.GetItemsLastChange(out lastChange);
                if (lastChangeId == 0L && lastChange == DateTimeOffset.MinValue)
                {
                    lastChange = DateTimeOffset.Now;
                }
                return true;
            }
            catch (Exception ex)
            {
                exception = ex;
                OnSynchronizationException(ex, false);
                return false;
            }
        }

        /// <summary>
        /// Does nothing when no handler is attached.
        /// </summary>
        internal void ShowAfterStartDialogNotification(WelcomeScreenPages notificationPage, bool forceNotificationShow = false, Action onNotificationAcceptCallBack = null, Action onNotificationDenyCallBack = null, Hashtable parameters = null)
        {
            if (NewDialogNotification != null)
            {
                NewDialogNotification(notificationPage, forceNotificationShow, onNotificationAcceptCallBack, onNotificationDenyCallBack, parameters);
            }
        }

        /// <summary>
        /// Unless forced, these notifications obey the ShowOtherNotifications setting.
        /// </summary>
        private void ShowOtherNotificationByResourceKey(string resourceKey, NotifyInfoFlags flag, Action onBalloonClickCallBack = null, bool force = false)
        {
            if (!force && !ApplicationSettings.ShowOtherNotifications)
            {
                return;
            }
            RaiseNewNotificationByResourceKey(resourceKey, flag, onBalloonClickCallBack);
        }

        /// <summary>
        /// Connection notifications follow ShowConnectionNotification, and force does not override
        /// it. Other notifications are shown when ShowOtherNotifications is on or force is set.
        /// </summary>
        public void ShowBallonNotification(BaloonNotification ballonNotification, bool force = false)
        {
            if (!(ballonNotification.IsConnectionNotification ? ApplicationSettings.ShowConnectionNotification : (ApplicationSettings.ShowOtherNotifications | force)))
            {
                return;
            }
            RaiseNewNotification(ballonNotification.Text, ballonNotification.Icon, ballonNotification.Callback);
        }

        private void RaiseNewNotificationByResourceKey(string resourceKey, NotifyInfoFlags flag, Action onBalloonClickCallBack = null)
        {
            RaiseNewNotification(this.GetResourceString(resourceKey), flag, onBalloonClickCallBack);
        }

        private void RaiseNewNotification(string text, NotifyInfoFlags flag, Action onBalloonClickCallBack = null)
        {
            if (this.NewNotification != null)
            {
                this.NewNotification(text, flag, onBalloonClickCallBack);
            }
        }

        private void ChangeStateTextUsingResourceKey(string resourceKey, params object[] formatValues)
        {
            ChangeStateText(string.Format(this.GetResourceString(resourceKey), formatValues), 0, 0);
        }

        /// <summary>
        /// The text is stored even when nobody is subscribed.
        /// </summary>
        private void ChangeStateText(string message, int currentItem = 0, int totalItems = 0)
        {
            CurrentStatusText = message;
            if (StateChanged != null)
            {
                StateChanged(message, currentItem, totalItems);
            }
        }

        /// <summary>
        /// Returns true when server database usage is 90% or more of the licensed megabytes. For
        /// example, 920 of 1000 gives 92. No limit, a zero limit or usage above the limit all
        /// return false.
        /// </summary>
        private bool IsDatabaseStorageCapacityLimitNearlyReached(out int storageCapacityUsage)
        {
            LicenseKeyManager manager = LicenseKeyLocalStorage.RequireManager();
            storageCapacityUsage = 0;
            if (!manager.DatabaseLicensedMegabytes.HasValue)
            {
                return false;
            }
            if (manager.DatabaseLicensedMegabytes.Value == 0)
            {
                return false;
            }

            var dbSize = remoteStore.GetCurrentDbSize();
            if (dbSize > manager.DatabaseLicensedMegabytes.Value)
            {
                return false;
            }
            storageCapacityUsage = Convert.ToInt32(Math.Round(((100 * dbSize) / manager.DatabaseLicensedMegabytes.Value), 0));
            return storageCapacityUsage >= 90;
        }

        /// <summary>
        /// Removes queued jobs whose names match the cache-column update procedure pattern.
        /// </summary>
        private void RemoveUpdateCacheColumnQueuedJobs()
        {
            DataSet dataSet = itemStore.SearchItemsIntoDataSet("SELECT DISTINCT [Name] FROM [QueuedJobs] WHERE [Name] LIKE 'jalsaRenSPLocal_UpdateCacheColumn_%_af_%'");
            if (!dataSet.DataSetHasData())
            {
                return;
            }
            foreach (string procedureName in dataSet.Get<string>("Name"))
            {
                itemStore.RemoveProcedureFromQueuedJobs(procedureName);
            }
        }

        /// <summary>
        /// Used by the nested state updater to look up resource strings from this assembly.
        /// </summary>
        protected static Assembly _currentAssembly = Assembly.GetAssembly(typeof(SynchronizeThread));

        /// <summary>
        /// Formats incremental-download progress. For example, 150 items to download, server id 250
        /// and local id 180 give 150 - 70 = 80, shown as (80/150).
        /// </summary>
        private class SynchronizationOfChangesStateUpdater
        {
            public SynchronizationOfChangesStateUpdater(SynchronizeThread synchronizeThread, int itemsToBeDownloaded)
            {
                this.synchronizeThread = synchronizeThread;
                this.itemsToBeDownloaded = itemsToBeDownloaded;
            }

            public void Update(long localLastChange, long serverLastChange)
            {
                string arg = string.Format("{0} ({1}/{2})", StaticCachedResourceStringManager.GetResourceString(_currentAssembly, "MESSAGE_SYNCHRONIZING_CHANGES"), Math.Min((long)this.itemsToBeDownloaded - (serverLastChange - localLastChange), (long)this.itemsToBeDownloaded), this.itemsToBeDownloaded);
                this.synchronizeThread.ChangeStateText(arg, 0, 0);
            }

            private readonly SynchronizeThread synchronizeThread;

            private readonly int itemsToBeDownloaded;
        }

        /// <summary>
        /// Cached store whose resolver callback during upload is run on the GUI thread through
        /// guiInvoker.
        /// </summary>
        private class SynchronizeCachedItemStore : CachedItemStore
        {
            private readonly ISynchronizeInvoke guiInvoker;

            public SynchronizeCachedItemStore(ISynchronizeInvoke guiInvoker, MSSQLItemStore localDataStore, IRemoteItemStore remoteDataStore = null, IFileStore fileStore = null, bool outlookSave = true) : base(localDataStore, remoteDataStore, fileStore, outlookSave, null)
            {
                if (guiInvoker == null)
                {
                    throw new ArgumentNullException("guiInvoker");
                }
                this.guiInvoker = guiInvoker;
            }

            protected override void OpenItemUpdatedByResolverDuringUpload(string message, Guid itemGuid, string folderName)
            {
                this.guiInvoker.SafeInvoke(new MethodInvoker(delegate ()
                {
                    base.OpenItemUpdatedByResolverDuringUpload(message, itemGuid, folderName);
                }), new object[0]);
            }
        }
    }
}
