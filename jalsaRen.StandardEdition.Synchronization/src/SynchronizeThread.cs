/*
 * Runs a background loop that keeps a local item store in step with a remote store, or with a
 * single-version store, and reports progress through events. Synchronize repeats cycles until the
 * stop event is signalled. Each cycle builds a fresh CachedItemStore through CreateConnection and
 * holds a named mutex. It then creates the database structure, shows the single-version ready
 * state, or uploads local changes and pulls remote ones; a first or forced run synchronizes every
 * configured folder instead. Between cycles it polls the stop event in 100 ms steps and cuts the
 * wait short when a run is requested or uploads are pending. StopThreadEvent must be set before
 * Synchronize is called.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Runtime.CompilerServices;
using jalsaRen.Core;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.WebService;
using jalsaRen.Core.PermissionManager;
using jalsaRen.Core.Data;
using jalsaRen.Core.DataInterface;
using jalsaRen.Core.Security;
using jalsaRen.Core.Threading;
using System.Collections.Generic;

namespace jalsaRen.StandardEdition.Synchronization
{
    /// <summary>
    /// Main synchronization part.
    /// </summary>
    public class SynchronizeThread : MarshalByRefObject, ISynchronizeThread, IDisposable
    {
        /// <summary>
        /// Windows connectivity query used by IsConnectedToInternet; the flags written to the out
        /// parameter are ignored and only the returned bool is used.
        /// </summary>
        [DllImport("wininet.dll")]
        private extern static bool InternetGetConnectedState(out int Description, int ReservedValue);
        /// <summary>
        /// Seconds an upload cycle may run, measured from uploadCycleStart, before TryUploadItems
        /// pauses 500 ms and restarts the timer.
        /// </summary>
        private const int UPLOAD_MAX_TIME = 30; // in seconds
        /// <summary>
        /// Read once in the constructor. Interval is in seconds and is never below 10. Items lists
        /// the folders that CreateDatabaseStructure and SynchronizeAll walk.
        /// </summary>
        private readonly SynchronizationSettings settings;
        /// <summary>
        /// True selects the incremental path of upload followed by pulling changes; false selects
        /// the full per-folder path. Synchronize clears it until the first sync is done,
        /// SynchronizeAll() clears it on request, and a successful cycle sets it back to true.
        /// </summary>
        private bool synchronizeChanges = true;
        /// <summary>
        /// Replaced by CreateConnection on every cycle, which disposes the previous instance first,
        /// so no store outlives one cycle except the last one, which Dispose releases.
        /// </summary>
        private CachedItemStore itemStore;
        private ILocalItemStore localStore;
        private IRemoteItemStore remoteStore;
        /// <summary>
        /// Folders that FinalizeSingleVersionSynchronization reloads from the remote store, in this
        /// order, by calling UpdateFolderSingleVersion for each.
        /// </summary>
        private readonly string[] singleVersionFolders = { "EnumTypes", "EnumValues", "SqlObjects", "Models", "Flows", "Reports" };
        /// <summary>
        /// Polled with a zero timeout throughout the loop. It is also handed to each new
        /// CachedItemStore as its AbortEvent.
        /// </summary>
        private ManualResetEvent eStopThread;
        /// <summary>
        /// Request for a prompt run. It is set by SynchronizeNow, SynchronizeAll,
        /// CreateDatabaseStructure and CanStartUpload, and cleared at the start of the next cycle.
        /// </summary>
        private bool bSynchronizeNow;
        /// <summary>
        /// Seeded from the persisted Synchronized setting. While it is false, ItemChanged is not
        /// forwarded and every cycle takes the full path.
        /// </summary>
        private bool firstSynchronizationDone;
        /// <summary>
        /// Start of the current upload timing window. It is set on the first attempt while it is
        /// null and cleared only by the timeout branch in TryUploadItems, so it keeps running
        /// across calls and cycles.
        /// </summary>
        private DateTime? uploadCycleStart;

        /// <summary>
        /// Backing delegates for the public events. They are read without the accessor lock when
        /// events are raised.
        /// </summary>
        private event StateChangeEvent stateChanged;
        private event NotificationEvent newNotification;
        private event EventHandler dataChanged;
        private event ItemChangedDelegate itemChanged;
        private event ConnectionStatusEvent connectionStatusChanged;
        private event SynchronizationNotificationEventDelegate synchronizationNotification;

        /// <summary>
        /// Each public event wraps its field with explicit accessors.
        /// MethodImplOptions.Synchronized makes add and remove lock the instance, so concurrent
        /// subscriptions do not lose updates to the delegate chain.
        /// </summary>
        public event StateChangeEvent StateChanged
        {
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add { stateChanged += value; }
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove { stateChanged -= value; }
        }

        public event NotificationEvent NewNotification
        {
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add { newNotification += value; }
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove { newNotification -= value; }
        }

        public event EventHandler DataChanged
        {
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add { dataChanged += value; }
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove { dataChanged -= value; }
        }

        public event ItemChangedDelegate ItemChanged
        {
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add { itemChanged += value; }
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove { itemChanged -= value; }
        }

        public event ConnectionStatusEvent ConnectionStatusChanged
        {
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add { connectionStatusChanged += value; }
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove { connectionStatusChanged -= value; }
        }

        public event SynchronizationNotificationEventDelegate SynchronizationNotificationEvent
        {
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add { synchronizationNotification += value; }
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove { synchronizationNotification -= value; }
        }

        /// <summary>
        /// Loads SynchronizationSettings and rejects an Interval under 10 seconds with
        /// InvalidOperationException. For example, an Interval of 30 later gives 300 wait ticks of
        /// 100 ms each.
        /// </summary>
        public SynchronizeThread()
        {
            bSynchronizeNow = false;
            settings = XmlManager.SynchronizationSettings;
            if (settings.Interval < 10)
            {
                throw new System.InvalidOperationException("Interval cannot be less than 10 seconds.");
            }
            itemStore = null;
            // A restart after a completed sync goes straight to incremental mode because this flag
            // is read from the persisted setting.
            firstSynchronizationDone = ApplicationSettings.Synchronized;
        }

        ///<summary>
        ///Stop thread event object.
        ///</summary>
        public ManualResetEvent StopThreadEvent
        {
            // Synchronize throws when this is still null. CreateConnection copies the event into
            // each new store, so replacing it later only reaches stores created afterwards.
            get { return eStopThread; }
            set { eStopThread = value; }
        }

        /// <summary>
        /// Returns true in the single version; otherwise checks user settings for server, user name and password
        /// keys. If one of them is missing, returns false; otherwise returns true.
        /// </summary>
        public bool IsConnectionSettingValid()
        {
            // The single version needs no credentials. Otherwise Server, UserName and Password
            // must each be non-null; only null is tested, so an empty value passes, and
            // AlternativeServer is not required.
            if (ApplicationSettings.IsSingleVersion)
            {
                return true;
            }
            else
            {
                // Check for server address, user name and password.
                if (ApplicationSettings.GetUserSetting("Server") == null)
                {
                    return false;
                }
                if (ApplicationSettings.GetUserSetting("UserName") == null)
                {
                    return false;
                }
                if (ApplicationSettings.GetUserSetting("Password") == null)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Creates remote connection to jalsaren server.
        /// </summary>
        public bool CreateConnection()
        {
            try
            {
                // The CONNECTING state is raised even when the settings then prove invalid and
                // false is returned.
                ChangeState("CONNECTING");
                // A previous store from an earlier cycle is disposed before any new one is built,
                // so every cycle starts with fresh event subscriptions.
                if (itemStore != null)
                {
                    itemStore.Dispose();
                    itemStore = null;
                }
                if (!IsConnectionSettingValid())
                {
                    return false;
                }

                string server = ApplicationSettings.GetUserSetting("Server") as string;
                string alternativeServer = ApplicationSettings.GetUserSetting("AlternativeServer") as string;

                if (!ApplicationSettings.IsSingleVersion)
                {
                    // Both addresses go to the remote store; AlternativeServer may be null here
                    // because it is not checked.
                    remoteStore = new jalsaRenItemStore(new string[] { server, alternativeServer },
                        ApplicationSettings.GetUserSetting("UserName") as string,
                        ApplicationSettings.GetUserSetting("Password") as string);
                }
                else
                {
                    remoteStore = new SingleVersionItemStore();
                }

                // The local store is obtained on every call and wrapped together with the remote
                // store in the cache that the rest of the cycle uses.
                localStore = DataStorage.GetLocalItemStore();
                itemStore = new CachedItemStore(localStore, remoteStore);
                itemStore.ThrowExceptionForNonexistingColumn = false;
                // Long store operations can observe the same stop signal as this loop.
                itemStore.AbortEvent = eStopThread;
                // Handlers are attached to the newly created store only, so each store raises them
                // once per event.
                itemStore.SynchronizationProgress += new CachedItemStore.SynchronizationProgressEvent(itemStore_SynchronizationProgress);
                itemStore.ItemChanged += new ItemChangedDelegate(itemStore_ItemChanged);

                // Any exception above is logged and turns into false, which Synchronize reports as
                // Disconnected.
                return true;
            }
            catch (Exception ex)
            {
                Logger.LogEntry(ex.ToString(), LogEntryType.Error);
                return false;
            }
        }

        /// <summary>
        /// Forwards item changes only after the first sync, so the bulk load of a first run does
        /// not flood listeners. BeginInvoke works only on single-target delegates, so each
        /// subscriber is started on its own from the invocation list.
        /// </summary>
        private void itemStore_ItemChanged(ILocalItemStore itemStore, OutlookItem diItem)
        {
            if (!firstSynchronizationDone) return;

            if (itemChanged != null)
            {
                foreach (ItemChangedDelegate method in itemChanged.GetInvocationList())
                {
                    method.BeginInvoke(itemStore, diItem, null, null);
                }
            }
        }

        /// <summary>
        /// Used only by OnSynchronizationException to tell a connection problem from other store
        /// failures; a failing native call counts as connected.
        /// </summary>
        private static bool IsConnectedToInternet()
        {
            try
            {
                // Synchronize() thread can fail because of a missing Internet connection
                // This method can miss a system without internet connectivity
                // but it is better that system think that it is connected and end with an exception
                // than that it think that it is disconnected although the connection is ok.
                int flags;
                return InternetGetConnectedState(out flags, 0);
            }
            catch
            {
                return true;
            }
        }

        /// <summary>
        /// Does all synchronization process. Throws NotImplementedException when the StopThreadEvent is not set.
        /// In every cycle it tries to create connection to the server by a CreateConnection method; if the connection
        /// is created, the synchronization process is executed; if not, the connection status is set to disconnected
        /// and the failure is logged.
        /// </summary>
        public void Synchronize()
        {
            // Until a first sync has succeeded, every cycle takes the full path.
            if (!firstSynchronizationDone)
            {
                synchronizeChanges = false;
            }

            if (eStopThread == null)
            {
                throw new System.NotImplementedException("StopThreadEvent parameter cannot be null");
            }

            // Each pass through this loop is one synchronization cycle; a signalled stop event
            // ends the loop before the next cycle starts.
            while (!eStopThread.WaitOne(0, true))
            {
                // Starts true each cycle and stays true for offline and failed-connection cycles,
                // so the wait below still checks for pending uploads.
                bool synchronizationOK = true;
                // Offline or in the single version, a manual request only refreshes listeners
                // through DataChanged; otherwise it simply leads into this normal cycle. Either
                // way the request is consumed here.
                if (bSynchronizeNow)
                {
                    if (ApplicationSettings.WorkOffline || ApplicationSettings.IsSingleVersion)
                    {
                        FireDataChangedEvent();
                    }
                    bSynchronizeNow = false;
                }

                // Offline cycles make no connection attempt and report Disconnected every time.
                if (ApplicationSettings.WorkOffline)
                {
                    // Offline mode, don't waste time.
                    if (connectionStatusChanged != null)
                    {
                        connectionStatusChanged.BeginInvoke(ConnectionStatusEnum.Disconnected, null, null);
                    }
                }
                else if (CreateConnection())
                {
                    // Prevent another thread of sychronization running,
                    // manually refreshing over the same thread.
                    System.Threading.Mutex refreshMutex = jalsaRen.Core.Threading.Mutex.GetNamedMutex("jalsaRenRefreshMutex");
                    // Blocks until any other holder of the same named mutex releases it; the
                    // finally block below releases it however the cycle ends, including the break.
                    refreshMutex.WaitOne();
                    try
                    {
                        if (connectionStatusChanged != null)
                        {
                            connectionStatusChanged.BeginInvoke(ConnectionStatusEnum.Syncing, null, null);
                        }

                        // Shown once per cycle until the first sync succeeds; the single version
                        // never shows it.
                        if (!firstSynchronizationDone && !ApplicationSettings.IsSingleVersion)
                        {
                            ShowNotification("MESSAGE_FIRST_SYNCHRONIZATION", NotifyInfoFlags.Info);
                        }

                        // A missing structure takes precedence. Creating it sets bSynchronizeNow,
                        // so the next cycle follows after the short wait instead of a full
                        // interval.
                        if (!ApplicationSettings.DatabaseStructureCreated)
                        {
                            CreateDatabaseStructure();
                        }
                        else if (ApplicationSettings.IsSingleVersion)
                        {
                            ShowSingleVersionReadyState();
                        }
                        else
                        {
                            // Get Time of the latest update.
                            DateTime lastChange;
                            // A return of -1 means the failure was already handled by
                            // OnSynchronizationException. The rest of the cycle is then skipped,
                            // and no status or state event is raised.
                            long lastRemoteRevision = GetItemsLastChange(out lastChange);

                            if (lastRemoteRevision != -1)
                            {
                                synchronizationOK = true;
                                int modifiedCount = 0;

                                try
                                {
                                    bool newData = false;

                                    // 15 is only the initial capacity; the list collects every
                                    // version uploaded in this cycle.
                                    List<ItemVersion> lastUploadedItems = new List<ItemVersion>(15);

                                    // Full path: every configured folder is synchronized up to the
                                    // server's last change time. On success, the removed and
                                    // changed identifiers up to start are picked and their results
                                    // discarded, and then Finished is raised; after a failure
                                    // Finished is not raised.
                                    if (!synchronizeChanges)
                                    {
                                        // Captured before the full pass so the picks in the
                                        // finally block cover only entries created before it
                                        // began.
                                        DateTime start = DateTime.Now;
                                        try
                                        {
                                            FireSynchronizationNotificationEvent(SynchronizationNotificationType.Started);
                                            SynchronizeAll(ref synchronizationOK, ref newData, ref modifiedCount, lastChange);
                                        }
                                        finally
                                        {
                                            if (synchronizationOK)
                                            {
                                                itemStore.PickRemovedItemsIdentifiers(start);
                                                itemStore.PickChangedItemsIdentifiers(start);

                                                FireSynchronizationNotificationEvent(SynchronizationNotificationType.Finished);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Uploads run first so that SynchronizeChanges receives
                                        // the versions just sent. SynchronizeChanges may advance
                                        // lastRemoteRevision through ref, and that value is
                                        // persisted below on success.
                                        UploadItems(ref synchronizationOK, ref newData, lastUploadedItems);
                                        SynchronizeChanges(ref synchronizationOK, lastUploadedItems, ref newData, ref lastRemoteRevision);
                                    }

                                    // get out here if we are supposed to die
                                    if (eStopThread.WaitOne(0, true))
                                    {
                                        // Leaving the loop here skips persisting progress and the
                                        // status events; the finally block still releases the
                                        // mutex.
                                        break;
                                    }

                                    if (newData)
                                    {
                                        FireDataChangedEvent();
                                    }
                                }
                                catch (SynchronizationException) { synchronizationOK = false; }

                                // Only a clean cycle persists Synchronized and LastChangeId and
                                // switches to incremental mode, so a failed cycle repeats from the
                                // old revision.
                                if (synchronizationOK)
                                {
                                    ApplicationSettings.Synchronized = true;
                                    firstSynchronizationDone = true;
                                    synchronizeChanges = true;
                                    ApplicationSettings.LastChangeId = lastRemoteRevision;                                    
                                    FireSynchronizationNotificationEvent(SynchronizationNotificationType.SynchronizationSucceeded);
                                }

                                if (connectionStatusChanged != null)
                                {
                                    // Every cycle that got a revision reports either UpToDate or
                                    // SynchronizationFailed.
                                    connectionStatusChanged.BeginInvoke(synchronizationOK
                                        ? ConnectionStatusEnum.UpToDate
                                        : ConnectionStatusEnum.SynchronizationFailed, null, null);
                                }

                                if (stateChanged != null)
                                {
                                    // modifiedCount is filled only on the full path. It is passed
                                    // as argument 0 of string.Format over the combined resource
                                    // text, so a count of 3 is placed wherever that text holds
                                    // {0}.
                                    string stateMessage = synchronizationOK ? LangResource.GetResourceString(Assembly.GetAssembly(typeof(SynchronizeThread)), "IDLE") : LangResource.GetResourceString(Assembly.GetAssembly(typeof(SynchronizeThread)), "SYNCHRONIZATION_FAILED");
                                    if (modifiedCount > 0)
                                    {
                                        stateChanged.BeginInvoke(string.Format(stateMessage + " (" + LangResource.GetResourceString(Assembly.GetAssembly(typeof(SynchronizeThread)), "MESSAGE_ITEMS_TO_BE_UPDATED") + ")", modifiedCount), 0, 0, null, null);
                                    }
                                    else if (synchronizationOK)
                                    {
                                        stateChanged.BeginInvoke(stateMessage + " (" + LangResource.GetResourceString(Assembly.GetAssembly(typeof(SynchronizeThread)), "MESSAGE_ITEMS_UPDATED") + ")", 0, 0, null, null);
                                    }
                                    else
                                    {
                                        stateChanged.BeginInvoke(stateMessage, 0, 0, null, null);
                                    }
                                }
                            }
                        }
                    }
                    catch (InternetConnectionException ex)
                    {
                        // A connection problem anywhere in the cycle shows the CONNECTING state
                        // and a notification; synchronizationOK keeps its value.
                        OnInternetConnectionException(ex);
                    }
                    finally
                    {
                        // Releases the mutex taken above on every exit path, including the break
                        // and exceptions that are not caught here.
                        if (refreshMutex != null)
                        {
                            refreshMutex.ReleaseMutex();
                        }
                    }
                }
                else
                {
                    // Reached when the settings are incomplete or building the stores threw.
                    Logger.LogEntry("Cannot create server connection.");
                    if (connectionStatusChanged != null)
                    {
                        connectionStatusChanged.BeginInvoke(ConnectionStatusEnum.Disconnected, null, null);
                    }
                }

                // wait synchronization interval
                int count;
                // The interval is waited out in 100 ms ticks, so an Interval of 60 gives 600
                // ticks, about 60 s plus the time spent in CanStartUpload. A stop signal returns
                // from Synchronize immediately.
                for (count = 0; count < settings.Interval * 10; count++)
                {
                    if (eStopThread.WaitOne(0, true))
                    {
                        return;
                    }
                    // start uploading if there is something to upload
                    if (synchronizationOK)
                    {
                        int ct;
                        // Only after a cycle that did not fail, each tick checks for uploads
                        // queued before now; the |= keeps an earlier manual request.
                        bSynchronizeNow |= CanStartUpload(out ct, DateTime.Now);
                    }
                    // When a run is wanted, about 2 s more are waited (20 × 100 ms, still polling
                    // stop) and then the next cycle starts early.
                    if (bSynchronizeNow)
                    {
                        // wait a while before synchronizing again
                        for (int i = 0; i < 20; i++)
                        {
                            if (eStopThread.WaitOne(0, true))
                            {
                                return;
                            }
                            Thread.Sleep(100);
                        }
                        break;
                    }
                    else
                    {
                        Thread.Sleep(100);
                    }
                }
            }
        }

        /// <summary>
        /// Checks the count of items to upload.
        /// </summary>
        /// <param name="count">Number of items to upload.</param>
        /// <param name="till">Only items created before this time are counted.</param>
        /// <returns></returns>
        private bool CanStartUpload(out int count, DateTime till)
        {
            // Returns false in the single version, and also when the store is missing, offline or
            // has no structure, because count then stays 0. It also returns false when nothing is
            // queued before till.
            count = 0;
            if (ApplicationSettings.IsSingleVersion)
                return false;

            // count items to upload           
            if (itemStore != null && !ApplicationSettings.WorkOffline && ApplicationSettings.DatabaseStructureCreated)
            {
                // The cutoff uses the sortable "s" format so it compares as text in the filter;
                // only ItemChanges rows created before till are counted.
                count = itemStore.CountItems("ItemCreated < '" + till.ToString("s") + "'", "ItemChanges");
            }

            if (count == 0)
            {
                return false; // there is nothing to upload
            }

            //check time of the last so far uploaded item
            DateTime start = (DateTime)itemStore.SearchItemsIntoDataSet("SELECT MAX(ItemCreated) FROM ItemChanges").Tables[0].Rows[0][0];

            // MAX is taken over all ItemChanges rows, and it is not null because count > 0 proves
            // at least one row has ItemCreated set. Uploading waits until the newest change is 3 s
            // old so a burst of edits goes together: a change at t blocks until t+3 s.
            if (DateTime.Now.Subtract(start).TotalSeconds < 3)
            {
                return false; // the last change is too recent
            }

            return true; // start uploading
        }

        /// <summary>
        /// Uploads locally modified items to the web services.
        /// </summary>
        private void UploadItems(ref bool synchronizationOK, ref bool newData, List<ItemVersion> lastUploadedItems)
        {
            // A stop request skips uploading entirely, leaving the caller's flags untouched.
            if (eStopThread.WaitOne(0, true))
                return;

            ChangeState("MESSAGE_UPLOADING_ITEMS");

            try
            {
                // Fixes the cutoff for the whole upload, so changes made while it runs wait for
                // the next cycle.
                DateTime start = DateTime.Now;
                // Removals are reserved first, and all removals are drained before changed items
                // are sent.
                ReserveItemRemove();
                ItemVersion[] uploadedItems;

                do
                {
                    // Repeats while a call returns a non-empty batch, draining everything queued
                    // before start in as many rounds as needed; an empty result, including one
                    // from a failed upload, ends the loop.
                    uploadedItems = TryUploadItems(ref synchronizationOK, ref newData, true, start);
                    lastUploadedItems.AddRange(uploadedItems);
                } while (uploadedItems != null && uploadedItems.Length != 0);

                do
                {
                    uploadedItems = TryUploadItems(ref synchronizationOK, ref newData, false, start);
                    lastUploadedItems.AddRange(uploadedItems);
                } while (uploadedItems != null && uploadedItems.Length != 0);
            }
            catch (StoreException ex)
            {
                // The cycle is marked failed. The exception escalates as SynchronizationException
                // only when OnSynchronizationException does not handle it.
                synchronizationOK = false;
                if (!OnSynchronizationException(ex))
                {
                    throw new SynchronizationException("Could not upload items", ex);
                }
            }
        }

        /// <summary>
        /// Reserve items for remove and set status to BeingRemoved.
        /// </summary>
        private void ReserveItemRemove()
        {
            // Lists every removed change with the folder of its object type, found through
            // ObjectTypes.
            DataSet dataSet = localStore.SearchItemsIntoDataSet(
                @"
                SELECT
                    changes.ItemGUID, types.FolderName
                FROM
                    ItemChanges changes INNER JOIN
                    ObjectTypes types ON changes.ObjectTypeID = types.ObjectTypeID
                WHERE
                changes.Removed = 1
                ");

            // An empty result means there is nothing to reserve.
            if (!DataSetUtility<string>.DatasetHasData(dataSet))
            {
                return;
            }

            foreach (DataRow row in dataSet.Tables[0].Rows)
            {
                string itemID = row["ItemGUID"].ToString();
                string objectTypeName = (string)row["FolderName"];

                // Check read/write permission.
                ModulePermissionRule modulePermissionRule = PluginManager.PermissionManagerInterface.RequestModulePermissionRule(ModulePermission.CanRead, objectTypeName);
                // The CanRead rule is requested per row. The three listed rules reserve the
                // removal, and any other rule leaves the row as it is.
                switch (modulePermissionRule)
                {
                    // Allow removing...
                    case ModulePermissionRule.HasPermission:
                    case ModulePermissionRule.HasReadPermissionOnly:
                    case ModulePermissionRule.HasCompletePermission:
                        itemStore.ReserveRemoveItem(itemID, objectTypeName);
                        break;
                }
            }
        }

        /// <summary>
        /// Try to upload items. Alse works with incorrect server time.
        /// </summary>
        /// <param name="synchronizationOK">Value indcates if synchronization was OK.</param>
        /// <param name="newData">Value indicates if we got new data.</param>
        /// <param name="remove">Value indicates if iteam should be removed.</param>
        /// <returns>Array with items which was uploaded.</returns>
        private ItemVersion[] TryUploadItems(ref bool synchronizationOK, ref bool newData, bool remove, DateTime start)
        {
            // Empty by default, so when nothing is queued the caller's do-while ends.
            ItemVersion[] uploadedItems = new ItemVersion[0];
            bool nothingToUpload = true;

            // Loops until either an upload was attempted or nothing was queued.
            while (nothingToUpload)
            {
                //  not uploaded for more that UPLOAD_MAX_TIME,
                //  give up and try again, if some items return correctly to the cycle
                //  must be done after 3s                
                if (uploadCycleStart != null)
                {
                    // After UPLOAD_MAX_TIME seconds since uploadCycleStart, it pauses 500 ms and
                    // restarts the timer on the next pass; it does not return.
                    if (DateTime.Now.Subtract(uploadCycleStart.Value).TotalSeconds >= UPLOAD_MAX_TIME)
                    {
                        Thread.Sleep(500);// give the upload some space
                        uploadCycleStart = null;
                        continue;
                    }
                }
                int uploadCount;
                // False with a non-zero count means items are queued but the newest is under 3 s
                // old, so it retries in 100 ms steps. False with a zero count ends the loop
                // without uploading. For example, 5 queued items whose newest is 1 s old cause
                // about 20 retries.
                if (!CanStartUpload(out uploadCount, start) && uploadCount != 0)
                {
                    Thread.Sleep(100);
                }
                else
                {
                    if (uploadCycleStart == null)
                    {
                        uploadCycleStart = DateTime.Now;
                    }

                    if (uploadCount != 0)
                    {
                        uploadedItems = UploadItems(ref synchronizationOK, ref newData, remove, start);
                    }

                    nothingToUpload = false;
                }
            }


            return uploadedItems;
        }

        /// <summary>
        /// Uploads items.
        /// </summary>
        /// <param name="synchronizationOK">Value indcates if synchronization was OK.</param>
        /// <param name="newData">Value indicates if we got new data.</param>
        /// <param name="remove">Value indicates if iteam should be removed.</param>
        /// <param name="till">Upload max date.</param>
        /// <returns>Items that were uploaded.</returns>
        private ItemVersion[] UploadItems(ref bool synchronizationOK, ref bool newData, bool remove, DateTime till)
        {
            try
            {
                // The pick and the upload share one local transaction, so the picked entries stay
                // queued unless the server accepted them.
                jalsaRen.Core.Data.Helper.TryBeginTransaction(itemStore);

                // load items to upload
                ItemVersion[] uploadedItems;
                if (remove)
                {
                    // The remove flag selects which kind of queued entry is picked, each up to
                    // till.
                    uploadedItems = itemStore.PickRemovedItemsIdentifiers(till);
                }
                else
                {
                    uploadedItems = itemStore.PickChangedItemsIdentifiers(till);
                }

                // new data arrived?
                newData |= uploadedItems != null && uploadedItems.Length != 0;

                // upload them
                bool uploaded = itemStore.UploadItems(uploadedItems, remove);
                // Any picked entries count as new data. The &= keeps an earlier failure from this
                // cycle.
                synchronizationOK &= uploaded;

                if (uploaded)
                {
                    itemStore.CommitTransaction();
                }
                else
                {
                    itemStore.RollbackTransaction();
                    // A rejected batch is rolled back and reported as empty, which also stops the
                    // caller's do-while.
                    uploadedItems = new ItemVersion[0];
                }

                return uploadedItems;
            }
            catch (Exception ex)
            {
                // The transaction is undone before the exception is passed on to the outer
                // UploadItems, which handles StoreException.
                itemStore.RollbackTransaction();
                throw ex;
            }
        }

        /// <summary>
        /// Synchronize changes from the server database.
        /// </summary>
        /// <param name="synchronizationOK">Value indcates if synchronization was OK.</param>
        /// <param name="lastUploadedItems">Items which were last uploaded.</param>
        /// <param name="newData">Value indicates if we got new data.</param>
        /// <param name="lastChange">Remote synchronization revision the synchronization got up to after successful item pull.</param>
        private void SynchronizeChanges(ref bool synchronizationOK, List<ItemVersion> lastUploadedItems, ref bool newData, ref long lastChange)
        {
            try
            {
                // A stop request skips the pull and keeps lastChange unchanged.
                if (eStopThread.WaitOne(0, true))
                {
                    return;
                }

                ChangeState("MESSAGE_SYNCHRONIZING_CHANGES");

                // The store leaves offline mode before talking to the server.
                itemStore.OfflineWork = false;

                // The store receives the settings and the versions uploaded in this cycle, and may
                // advance lastChange through ref; a false result fails the cycle.
                synchronizationOK &= itemStore.SynchronizeChanges(settings, lastUploadedItems, ref lastChange);
                newData |= itemStore.NewData;
            }
            catch (StoreException ex)
            {
                // As in UploadItems, the exception escalates only when OnSynchronizationException
                // returns false.
                synchronizationOK = false;
                if (!OnSynchronizationException(ex))
                {
                    throw new SynchronizationException("Synchronization of changes failed", ex);
                }
            }
        }

        /// <summary>
        /// Synchronize all items.
        /// </summary>
        /// <param name="synchronizationOK">Value indcates if synchronization was OK.</param>
        /// <param name="newData">Value indicates if we got new data.</param>
        /// <param name="modifiedCount">Number of modified items.</param>
        /// <param name="till">Create accessible items so that anything changed until the given date is included.</param>
        private void SynchronizeAll(ref bool synchronizationOK, ref bool newData, ref int modifiedCount, DateTime till)
        {
            // synchronize all items
            foreach (SynchronizationItem item in settings.Items)
            {
                // must we die?
                try
                {
                    // A stop request ends the folder loop at once, skipping the modified count for
                    // the current folder.
                    if (eStopThread.WaitOne(0, true))
                    {
                        break;
                    }

                    if (stateChanged != null)
                    {
                        // Shows the folder currently being synchronized.
                        stateChanged.BeginInvoke(string.Format(LangResource.GetResourceString(Assembly.GetAssembly(typeof(SynchronizeThread)), "MESSAGE_SYNCHRONIZING_ITEMS"), item.Folder), 0, 0, null, null);
                    }

                    itemStore.OfflineWork = false;
                    // A non-positive batch size is replaced with 50 on the settings item itself,
                    // so later cycles already see 50.
                    if (item.BatchSize <= 0)
                    {
                        item.BatchSize = 50;
                    }
                    synchronizationOK &= itemStore.SynchronizeItems(item, till);

                    // Only browseable folders can report new data.
                    if (item.Browseable)
                    {
                        newData |= itemStore.NewData;
                    }
                }
                catch (StoreException ex)
                {
                    // A failing folder does not stop the others. The result of
                    // OnSynchronizationException is ignored here, and the modified count below is
                    // still added for this folder.
                    synchronizationOK = false;
                    OnSynchronizationException(ex);
                }

                // count modified items
                modifiedCount += itemStore.CountItems(string.Format("ItemState = {0} OR ItemState = {1}", (int)ItemState.BeingModified, (int)ItemState.BeingAdded), item.Folder);
            }
        }

        /// <summary>
        /// The resource text takes the folder as {0}, followed by progress such as " (40/200)" for
        /// 40 of 200 items; the counts are also passed to listeners directly.
        /// </summary>
        private void itemStore_SynchronizationProgress(int ItemsProcessed, int TotalItems, string ParentID)
        {
            if (stateChanged != null)
            {
                stateChanged.BeginInvoke(string.Format(LangResource.GetResourceString(Assembly.GetAssembly(typeof(SynchronizeThread)), "MESSAGE_SYNCHRONIZING_ITEMS") + " ({1}/{2})", ParentID, ItemsProcessed, TotalItems), ItemsProcessed, TotalItems, null, null);
            }
        }

        /// <summary>
        /// Synchronize now.
        /// </summary>
        public void SynchronizeNow()
        {
            // Only sets a flag. The wait loop sees it within one 100 ms tick, waits about 2 s
            // more, and then starts a cycle.
            bSynchronizeNow = true;
        }

        /// <summary>
        /// Full synchronize now.
        /// </summary>
        public void SynchronizeAll()
        {
            // The next cycle also takes the full per-folder path.
            bSynchronizeNow = true;
            synchronizeChanges = false;
        }

        /// <summary>
        /// Releases the sync resourses.
        /// </summary>
        public void Dispose()
        {
            // Releases the current cache and local store; the stop event is left to its owner.
            if (itemStore != null)
            {
                itemStore.Dispose();
            }
            if (localStore != null)
            {
                localStore.Dispose();
            }
        }

        /// <summary>
        /// On synchronization exception. Returns false when operation could not be handled elsewhere and should "crash" whole synchronization.
        /// </summary>
        private bool OnSynchronizationException(Exception exception)
        {
            // Returns true when the failure is handled and synchronization can go on; false lets
            // callers that check the result escalate.
            bool logException = true;

            // Without a connection the failure counts as handled; it is logged only as a warning
            // by OnInternetConnectionException, not as a failure.
            if (!IsConnectedToInternet())
            {
                OnInternetConnectionException(new InternetConnectionException("Internet not connected"));
                return true;
            }

            try
            {
                // Notifications other than the connection one can be turned off; the default is to
                // show them.
                bool showOtherNotifications = Convert.ToBoolean(ApplicationSettings.GetUserSetting("ShowOtherNotifications", true));

                // Ignore thread aborts
                Exception aborted = exception;
                // Walks the InnerException chain to the first web service, COM or thread-abort
                // exception; if there is none, aborted ends as null.
                while (aborted != null && !(aborted is jalsaRenWSException || aborted is COMException || aborted is ThreadAbortException))
                    aborted = aborted.InnerException;
                // Thread aborts are neither logged nor reported.
                if (aborted is ThreadAbortException)
                {
                    logException = false;
                    return true;
                }

                // Connection problems
                if (aborted is jalsaRenWSException)
                {
                    jalsaRenWSException ex = (jalsaRenWSException)aborted;
                    // Login problems and unknown service errors return false; insufficient
                    // permissions only warn and return true.
                    switch (ex.ReturnCode)
                    {
                        case enReturnCode.BAD_USER_SESSION:
                        case enReturnCode.ACCESS_DENIED:
                            if (showOtherNotifications)
                                ShowNotification("MESSAGE_BAD_USER_LOGIN", NotifyInfoFlags.Error);
                            return false;

                        // Synchronization can work, just a problem with permissions
                        case enReturnCode.PM_INSUFFICIENT_PERMISIONS:
                            if (showOtherNotifications)
                                ShowNotification("MESSAGE_LOW_PERMISSIONS", NotifyInfoFlags.Warn);
                            return true;

                        default:
                            if (showOtherNotifications)
                                ShowNotification("MESSAGE_WEBSERVICE_ERROR", NotifyInfoFlags.Error);
                            return false;
                    }
                }

                if (aborted is COMException)
                {
                    COMException ex = (COMException)aborted;
                    // This one COM error changes the state text and returns false without logging;
                    // other COM errors fall through to the generic notification.
                    if (ex.ErrorCode == -2147221021) // "Operation aborted"
                    {
                        ChangeState("MESSAGE_OUTLOOK_NOT_RESPONDING");
                        logException = false;
                        return false;
                    }
                }

                // Any other failure shows a generic message and returns false.
                if (showOtherNotifications)
                    ShowNotification("MESSAGE_SYNCHRONIZATION_FAILED", NotifyInfoFlags.Error);

                return false;
            }
            finally
            {
                // Logged on every path that did not clear the flag.
                if (logException)
                {
                    Logger.LogEntry("Synchronization failed.", exception);
                }
            }

        }

        /// <summary>
        /// Shows the CONNECTING state, optionally shows a popup (on unless
        /// ShowConnectionNotification is false), and always logs a warning.
        /// </summary>
        private void OnInternetConnectionException(InternetConnectionException ex)
        {
            ChangeState("CONNECTING");

            // Popup avoiding
            if (Convert.ToBoolean(ApplicationSettings.GetUserSetting("ShowConnectionNotification", true)))
            {
                ShowNotification("MESSAGE_INTERNET_CONNECTION_PROBLEM", NotifyInfoFlags.Info);
            }

            Logger.LogEntry("Problem with connection.", ex, LogEntryType.Warning);
        }

        /// <summary>
        /// Creates database structure.
        /// </summary>
        private void CreateDatabaseStructure()
        {
            try
            {
                // Runs when DatabaseStructureCreated is still unset.
                ChangeState("MESSAGE_CREATING_DATABASE_STRUCTURE");

                // DatabaseServerMemoryUsage is read with a default of 50.
                itemStore.SetServerMemoryUsage(Convert.ToInt32(ApplicationSettings.GetUserSetting("Software\\Memos\\jalsaRen Outlook Client\\jalsaRenSettings", "DatabaseServerMemoryUsage", 50)));
                // Object types come first, then a table and its columns for each configured
                // folder.
                itemStore.SynchronizeObjectTypes();
                foreach (SynchronizationItem item in settings.Items)
                {
                    itemStore.CreateTable(item.Folder);
                    itemStore.SynchronizeTableColumns(item.Folder);
                }

                // Group list functions are created after all tables exist, for every folder except
                // Relations and Groups.
                foreach (SynchronizationItem item in settings.Items)
                {
                    if (!item.Folder.Equals("Relations") && !item.Folder.Equals("Groups"))
                        itemStore.CreateGroupListFunction(item.Folder);
                }

                itemStore.DoPostDatabaseCreateSteps();

                // The single version fills its data before the structure is marked as created.
                if (ApplicationSettings.IsSingleVersion)
                {
                    FinalizeSingleVersionSynchronization();
                }
                // Persisting the flag makes later cycles skip this step; after a failure it stays
                // unset and creation is retried next cycle.
                ApplicationSettings.SaveUserSetting("DatabaseStructureCreated", 1);

                // Requests a prompt cycle so synchronization follows the new structure soon.
                bSynchronizeNow = true;
            }
            catch (StoreException ex)
            {
                // The result is ignored; the cycle just ends without the flag.
                OnSynchronizationException(ex);
            }
        }

        private void FinalizeSingleVersionSynchronization()
        {
            // Check default admin presence
            DataSet usersDataset = itemStore.SearchItemsIntoDataSet(string.Format("UserName = '{0}'", "admin"), "Users");
            // The admin setup runs only when the Users query returns a table with zero rows; a
            // null result or one without tables skips it.
            if (usersDataset != null && usersDataset.Tables.Count > 0 && usersDataset.Tables[0].Rows.Count == 0) // default admin not present
            {
                // Create admin user
                OutlookItem user = new OutlookItem("38f18212-0540-4100-a0eb-5df51d30330f"); // GUID obtained by comparing e-way items saved in database (with table view) and default_user_records.xml in WSManager project.
                // The user is created with a fixed ItemID and saved in the Users folder.
                user.ParentID = "Users";
                user["UserName"] = "admin";
                user["FirstName"] = "Admin";
                user["LastName"] = "Administrator";
                user["FileAs"] = "Administrator";
                user["Active"] = 1;
                itemStore.SaveItem(user);
                
                // Create admin group
                OutlookItem group = new OutlookItem();
                group.ParentID = "Groups";
                group["IsPM"] = 1;
                group["IsAdmin"] = 1;
                group["IsRole"] = 1;
                group["IsCategory"] = 0;
                group["FileAs"] = "Project manager";
                itemStore.SaveItem(group);

                // Values hardcoded in ItemRelationsManager
                UniqueRelation rel = new UniqueRelation(itemStore, user.ItemID, group.ItemID, user.ParentID, group.ParentID);
                rel.RelationType = "GROUP";
                rel.UserId = user.ItemID;
                rel.SaveRelation(false);
            }

            // Each folder listed in singleVersionFolders is reconciled with the remote store.
            foreach (string singleVersionFolderName in singleVersionFolders)
            {
                UpdateFolderSingleVersion(singleVersionFolderName);
            }

            // Marks the single version as synchronized and shows its ready state.
            ApplicationSettings.Synchronized = true;
            ShowSingleVersionReadyState();
        }

        private void UpdateFolderSingleVersion(string folderName)
        {
            // Reconciles one folder: local items missing from the remote list are removed, and
            // then every remote item is saved.
            OutlookItem[] items = remoteStore.SearchItems(null, folderName);
            // Rows in the BeingRemoved state are skipped; a null ItemState is replaced by 1 before
            // the comparison.
            DataSet returnDataset = localStore.SearchItemsIntoDataSet(string.Format("SELECT ItemID FROM {0} WHERE IsNull(ItemState, 1) <> {1}", folderName, (int)ItemState.BeingRemoved));
            bool badItem;
            string itemID;
            // Each local ID is checked against the whole remote list, so the cost grows with local
            // × remote count.
            foreach (DataRow row in returnDataset.Tables[0].Rows)
            {
                badItem = true;
                itemID = row["ItemID"].ToString();
                foreach (OutlookItem item in items)
                {
                    if (item.ItemID == itemID)
                    {
                        badItem = false;
                        break;
                    }
                }
                if (badItem)
                {
                    ItemManager.RemoveItem(itemStore, itemID, folderName);
                }
            }

            // Saving every remote item afterwards adds new items and overwrites existing local
            // ones.
            foreach (OutlookItem item in items)
                itemStore.SaveItem(item);
        }

        /// <summary>
        /// Reports UpToDate and a fixed "Single Version" state text.
        /// </summary>
        private void ShowSingleVersionReadyState()
        {
            if (connectionStatusChanged != null)
            {
                connectionStatusChanged.BeginInvoke(ConnectionStatusEnum.UpToDate, null, null);
            }
            if (stateChanged != null)
            {
                stateChanged.BeginInvoke("Single Version", 0, 0, null, null);
            }
        }

        /// <summary>
        /// Gets time of the latest update.
        /// </summary>
        /// <param name="lastChange">Time of the latest change on the server.</param>
        private long GetItemsLastChange(out DateTime lastChange)
        {
            try
            {
                // On StoreException the failure is handled, lastChange becomes DateTime.MinValue
                // and -1 is returned, which Synchronize treats as "skip this cycle".
                return itemStore.GetItemsLastChange(out lastChange);
            }
            catch (StoreException ex)
            {
                OnSynchronizationException(ex);

                lastChange = DateTime.MinValue;
                return -1;
            }
        }

        /// <summary>
        /// Unlike the other events, notifications are raised synchronously on the sync thread, with
        /// the text looked up from the resource key.
        /// </summary>
        private void ShowNotification(string resourceKey, NotifyInfoFlags flag)
        {
            if (newNotification != null)
            {
                newNotification(LangResource.GetResourceString(Assembly.GetAssembly(typeof(SynchronizeThread)), resourceKey), flag);
            }
        }

        /// <summary>
        /// Looks up the resource text and raises it asynchronously with zero progress counts.
        /// </summary>
        private void ChangeState(string resourceKey)
        {
            if (stateChanged != null)
            {
                stateChanged.BeginInvoke(LangResource.GetResourceString(Assembly.GetAssembly(typeof(SynchronizeThread)), resourceKey), 0, 0, null, null);
            }
        }

        /// <summary>
        /// Each DataChanged subscriber is started on its own because BeginInvoke needs a
        /// single-target delegate.
        /// </summary>
        private void FireDataChangedEvent()
        {
            if (dataChanged != null)
            {
                foreach (EventHandler method in dataChanged.GetInvocationList())
                {
                    method.BeginInvoke(this, null, null, null);
                }
            }
        }

        /// <summary>
        /// Each subscriber is started separately, for the same reason as DataChanged.
        /// </summary>
        private void FireSynchronizationNotificationEvent(SynchronizationNotificationType notification)
        {
            if (synchronizationNotification != null)
            {
                foreach (SynchronizationNotificationEventDelegate method in synchronizationNotification.GetInvocationList())
                {
                    method.BeginInvoke(notification, null, null);
                }
            }
        }
    }
}
