/*
 * Runs Outlook item imports on one background STA thread, fed through two queues guarded by
 * _syncQueue. The Add methods merge items into one pending batch per import type in tempQueue and
 * restart a 2-second timer on every call. When the timer elapses, all pending batches move to
 * importQueue. The worker dequeues a batch once the database is ready, processes each item, counts
 * the results and hands them to the GUI thread. Items that report a need for post-import changes
 * go to postImportItems, which a later ProcessPostImportChanges call drains on the caller's
 * thread. Stop signals eStopThread, which ends the worker.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Timers;
using System.Windows.Forms;

using jalsaRen.Core.Data;
using jalsaRen.Core.Enums;
using jalsaRen.Core.OutlookAccess;
using jalsaRen.Core.OutlookStub;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Threading;
using jalsaRen.Core.OutlookAccess.Interfaces;

using Timer = System.Timers.Timer;
using MailDirection = jalsaRen.Core.Enums.MailDirection;

namespace jalsaRen.Core.Office.Import
{
    public class OutlookImportThread : DisposableObject
    {
        #region constants

        /// <summary>
        /// Milliseconds between timer ticks. Because Add stops and restarts the timer, batches move
        /// on only after 2 s without a new Add.
        /// </summary>
        const double TEMP_QUEUE_PROCESS_INTERVAL = 2000;

        #endregion

        #region members

        /// <summary>
        /// Replaced by CheckImportThread whenever it is null or no longer alive.
        /// </summary>
        jalsaRen.Core.Threading.Thread importThread;

        /// <summary>
        /// Batches ready for the worker, in FIFO order; guarded by _syncQueue.
        /// </summary>
        Queue<ImportBatch> importQueue;

        /// <summary>
        /// At most one pending batch per import type, so Adds of the same type in quick succession
        /// form a single batch. Guarded by _syncQueue.
        /// </summary>
        IDictionary<OutlookImportType, ImportBatch> tempQueue;
        Timer tempQueueTimer;

        /// <summary>
        /// Event which halts import thread
        /// </summary>        
        readonly ManualResetEvent eStopThread;

        #endregion

        #region statics

        /// <summary>
        /// Single shared instance, created by the static constructor.
        /// </summary>
        public static OutlookImportThread Instance { get; private set; }

        #endregion

        #region private methods

        /// <summary>
        /// _syncQueue is assigned here before Instance is published, so every path into Add finds
        /// the lock object set.
        /// </summary>
        static OutlookImportThread()
        {
            _syncQueue = new object();

            Instance = new OutlookImportThread();
        }

        /// <summary>
        /// Items waiting for post-import changes. Locked on itself, not on _syncQueue, because the
        /// worker adds to it while another thread drains it.
        /// </summary>
        Queue<ImportItemBase> postImportItems = new Queue<ImportItemBase>();

        /// <summary>
        /// The timer is created disabled. The first Add starts it.
        /// </summary>
        OutlookImportThread()
        {
            eStopThread = new ManualResetEvent(false);

            importQueue = new Queue<ImportBatch>();

            tempQueue = new Dictionary<OutlookImportType, ImportBatch>();
            tempQueueTimer = new Timer();
            tempQueueTimer.Interval = TEMP_QUEUE_PROCESS_INTERVAL;
            tempQueueTimer.Enabled = false;
            tempQueueTimer.Elapsed += new ElapsedEventHandler(OnTempQueueTimerElapsed);
        }
        #endregion

        #region statics

        static object _syncQueue;

        #endregion 

        #region public methods
        /// <summary>
        /// Doda prijatý email na import, aj do Temp. pola, odkiaľ sa budú s dvoCasovým interálom presúvať do hlavného pola.
        /// </summary>
        public Boolean AddReceivedEmail(IOutlookApplication outlookApplication, IUserLicenseLocalItemStore itemStore, MailItem item)
        {
            // Incoming direction, no result dialog, error notifications on, progress notifications
            // off.
            Hashtable parameters = new Hashtable
            {
                { "MailDirection", MailDirection.Incoming }
            };

            return Add(outlookApplication, itemStore, new[] {item}, parameters, false, true, false, OutlookImportType.FromFolderHandler);
        }

        /// <summary>
        /// Doda poslaný email na import, aj do Temp. pola, odkiaľ sa budú s dvoCasovým interálom presúvať do hlavného pola.
        /// </summary>
        public Boolean AddSentEmail(IOutlookApplication outlookApplication, IUserLicenseLocalItemStore itemStore, MailItem item)
        {
            // Same flags as AddReceivedEmail, with Outgoing direction.
            Hashtable parameters = new Hashtable
            {
                { "MailDirection", MailDirection.Outgoing }
            };

            return Add(outlookApplication, itemStore, new[] {item}, parameters, false, true, false, OutlookImportType.FromFolderHandler);
        }

        public Boolean AddEmails(jalsaRen.Core.OutlookAccess.Application outlookApplication, IUserLicenseLocalItemStore itemStore, IEnumerable<MailItem> items)
        {
            // Explorer imports show the result dialog and progress but no error notification, and
            // leave the direction Unknown.
            Hashtable parameters = new Hashtable
            {
                { "MailDirection", MailDirection.Unknown }
            };

            return Add(outlookApplication, itemStore, items, parameters, true, false, true, OutlookImportType.MailFromExplorer);
        }

        public Boolean AddEmails(jalsaRen.Core.OutlookAccess.Application outlookApplication, IUserLicenseLocalItemStore itemStore, IEnumerable<MailItem> items, bool gdprRelevant, bool showImportResultDialog = false)
        {
            // Same as the overload above, but also records the GDPR flag, and the caller chooses
            // whether a result dialog is shown.
            Hashtable parameters = new Hashtable
            {
                { "MailDirection", MailDirection.Unknown },
                { "GdprRelevant", gdprRelevant }
            };

            return Add(outlookApplication, itemStore, items, parameters, showImportResultDialog, false, true, OutlookImportType.MailFromExplorer);
        }

        public Boolean AddContacts(jalsaRen.Core.OutlookAccess.Application outlookApplication, IUserLicenseLocalItemStore itemStore, IEnumerable<ContactItem> items)
        {
            // Contacts get an empty parameter table.
            Hashtable parameters = new Hashtable();

            return Add(outlookApplication, itemStore, items, parameters, true, false, true, OutlookImportType.ContactFromExplorer);
        }

        /// <summary>
        /// Batch-level flags come from the first Add of a type since the last timer flush. A later
        /// Add of the same type reuses that batch and its dialog/notification flags, and passes
        /// only showProgressNotification per item. Returns true whenever no exception escapes.
        /// </summary>
        public Boolean Add(
            IOutlookApplication application,
            IUserLicenseLocalItemStore itemStore,
            IEnumerable<ItemBase> items,
            Hashtable parameters,
            Boolean showImportResultDialog,
            Boolean showErrorResultNotification,
            Boolean showProgressNotification,
            OutlookImportType importType)
        {
            lock (_syncQueue)
            {
                try
                {
                    // Stopping the timer while holding the lock keeps a tick from firing between
                    // this Add and the restart in finally. This delays the flush until 2 s after
                    // the last Add.
                    tempQueueTimer.Stop();

                    if (!tempQueue.TryGetValue(importType, out ImportBatch batch))
                    {
                        batch = new ImportBatch(showImportResultDialog, showErrorResultNotification, showProgressNotification, importType);

                        tempQueue.Add(importType, batch);
                    }

                    foreach (ItemBase item in items)
                    {
                        // Create descriptor
                        OutlookItemDescriptor itemDescriptor = OutlookItemDescriptor.Create(application, item, (Hashtable)parameters.Clone());

                        // Items with no descriptor are skipped and only logged, so a batch can end
                        // up smaller than the input.
                        if (itemDescriptor != null)
                        {
                            batch.Add(itemStore, item, itemDescriptor, showProgressNotification);
                            Logger.LogDebug($"Item '{item.FileAs}' from folder '{item.FolderName}' added to import");
                        }
                        else
                        {
                            Logger.LogDebug($"Unable to get descriptor for item '{item.FileAs}' from folder '{item.FolderName}'");
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogError("Failed to add item to import queue", ex);
                    // The exception is rethrown after logging. The finally block still makes sure
                    // the worker exists and the timer runs, so items added before the failure are
                    // still imported.
                    throw;
                }
                finally
                {
                    CheckImportThread();
                    tempQueueTimer.Start();
                }

                return true;
            }

        }



        public void Stop()
        {
            // The event is set and never reset. Afterwards the worker returns the next time it
            // checks the event.
            eStopThread.Set();

            if (importThread != null)
            {
                // Waits up to 100 ms for the worker to exit, then aborts it.
                if (!importThread.Join(100))
                {
                    importThread.Abort();
                }
            }
        }
        #endregion

        #region private methods
        /// <summary>
        /// Vytvori noveho agenta ak neexistuje alebo neezistuje.
        /// </summary>
        private void CheckImportThread()
        {
            // Only called under _syncQueue, so two Adds can't start two workers at once.
            if (importThread == null || !importThread.IsAlive)
            {
                // STA apartment, run on the project's own Thread wrapper.
                importThread = new jalsaRen.Core.Threading.Thread(ImportThreadFnc, ApartmentState.STA);

                importThread.Start();
            }
        }
        /// <summary>
        /// Metoda agenta.
        /// </summary>
        private void ImportThreadFnc()
        {
            try
            {
                do
                {
                    try
                    {
                        // While the database is not ready, the thread sleeps 10 s and then waits
                        // in the poll loop below.
                        if (CanImport())
                        {
                            ImportBatch batch = null;

                            lock (_syncQueue)
                            {
                                // Only one batch is taken per pass. Processing runs outside the
                                // lock, so Add and the timer are not blocked during a long import.
                                if (importQueue.Count > 0)
                                {
                                    batch = importQueue.Dequeue();
                                }
                            }

                            if (batch != null && batch.Count > 0)
                            {
                                // Polls every 15 s with no stop check, until the agent loader and
                                // database structure are ready.
                                while (!AgentLoader.Initialized || !ApplicationSettings.IsDatabaseStructureReady)
                                {
                                    System.Threading.Thread.Sleep(new TimeSpan(0, 0, 15));
                                }

                                IDictionary<ImportResult, int> batchResults = new Dictionary<ImportResult, int>();

                                int counter = 0;
                                string progressMessage = null;

                                // One cached item store per batch, disposed when the batch
                                // finishes.
                                using (IUserLicenseLocalItemStore itemStore = DataStorage.CreateCachedItemStore(false, null, null, "ImportFromOutlook"))
                                {
                                    Logger.LogDebug($"Started to process batch with '{batch.Count}' items");

                                    foreach (ImportItemBase importItem in batch)
                                    {
                                        OutlookItemDescriptor itemDescriptor = importItem.ItemDescriptor;

                                        counter++;

                                        // Get folder name which should be displayed in dialog 
                                        if (progressMessage == null)
                                        {
                                            // The first item's folder name labels the progress
                                            // notification for the whole batch.
                                            progressMessage = itemDescriptor.FolderName;
                                        }

                                        // Show progress notification
                                        if (batch.ShowProgressNotification && counter <= batch.Count - batch.ItemsWithNoNotificationCount)
                                        {
                                            ImportResultProcessor.ShowProgressNotification(progressMessage, batch.Count - batch.ItemsWithNoNotificationCount, counter);
                                        }

                                        // Defaults to Failed, so an item that throws before
                                        // returning is still counted.
                                        var result = ImportResult.Failed;

                                        // Each import item is disposed right after processing.
                                        // AddPostImportItem keeps a reference that
                                        // ProcessPostImportChanges later uses.
                                        using (importItem)
                                        {
                                            try
                                            {
                                                // Exceptions are logged and counted as Failed,
                                                // so one bad item does not end the batch.
                                                result = importItem.Process(itemStore);

                                                if (importItem.RequiresPostImportChanges(result))
                                                {
                                                    AddPostImportItem(importItem);
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                Logger.LogError("Exception caught while importing outlook item into jalsaRen", ex);
                                                result = ImportResult.Failed;
                                            }
                                        }

                                        AddResultIntoBatch(batchResults, result);
                                    }
                                }

                                // Results are processed on the GUI thread, because ProcessResults
                                // may show dialogs or notifications.
                                AgentLoader.ExecuteActionInGuiThread(() => new ImportResultProcessor(FormManager.Instance.ItemStore, batch, batchResults).ProcessResults());

                                DataStorage.NotifyAboutDataUpdate();
                            }
                        }
                        else
                        {
                            System.Threading.Thread.Sleep(10000);
                        }

                        // Waits in 200 ms steps for the next batch. It returns as soon as a stop
                        // is requested. It also holds off while any batch is still pending in
                        // tempQueue, so it starts again only once the timer has flushed
                        // everything.
                        while (true)
                        {
                            if (eStopThread.WaitOne(0, true))
                            {
                                return;
                            }

                            lock (_syncQueue)
                            {
                                if (importQueue.Count > 0 && tempQueue.Count == 0)
                                {
                                    break;
                                }
                            }

                            System.Threading.Thread.Sleep(200); // prejdi za 200 ms
                        }
                    }
                    catch (Exception ex)
                    {
                        // An abort may reach here wrapped in another exception, so the base
                        // exception is checked. Any other error is logged and the loop goes on
                        // with the next pass.
                        if (ex.GetBaseException() is ThreadAbortException)
                        {
                            return;
                        }

                        Logger.LogError("Exception caught while importing outlook item into jalsaRen", ex);
                    }
                } while (!eStopThread.WaitOne(0, true));

            }
            catch (ThreadAbortException)
            {
                // Swallow aborting exception
                return;
            }
            finally
            {
                Logger.LogDebug("Import thread fnc exited.");
            }
        }

        /// <summary>
        /// Applies queued post-import changes to live Outlook items, in FIFO order. Each item is
        /// dequeued before it is handled, so an item that fails is not retried.
        /// </summary>
        public void ProcessPostImportChanges(jalsaRen.Core.OutlookAccess.Application application, IUserLicenseLocalItemStore itemStore)
        {
            if (application == null)
            {
                throw new ArgumentNullException("application");
            }

            if (itemStore == null)
            {
                throw new ArgumentNullException("itemStore");
            }

            // This count is read before the lock, as a cheap exit when nothing is queued.
            if (postImportItems.Count == 0)
            {
                return;
            }

            lock (postImportItems)
            {
                while (postImportItems.Count > 0)
                {
                    var importItem = postImportItems.Dequeue();

                    try
                    {
                        using (IItemBase item = application.GetItemByDescription(importItem.ItemDescriptor))
                        {
                            if (item == null)
                            {
                                // If the Outlook item can't be found, the method returns and later
                                // entries stay queued for the next call.
                                return;
                            }

                            importItem.PerformPostImportChanges(item, itemStore);
                        }
                    }
                    catch (System.Runtime.InteropServices.COMException cex)
                    {
                        // A "message has been changed" COM error is logged as a warning and ends
                        // this call; later entries stay queued. Any other COM error propagates.
                        if (cex.IsMessageHasBeenChangedException())
                        {
                            Logger.LogWarning($"Changes on the item '{importItem.ItemDescriptor.ItemGuid}' from folder '{importItem.ItemDescriptor.FolderName}' might not have been saved", cex);
                            return;
                        }

                        throw;
                    }
                }
            }
        }

        private void AddPostImportItem(ImportItemBase importItem)
        {
            lock (postImportItems)
            {
                postImportItems.Enqueue(importItem);
            }
        }

        // Can import (only if IOL is ready)
        private Boolean CanImport()
        {
            // Database readiness is the only condition checked here.
            return ApplicationSettings.IsDatabaseReady;
        }

        /// <summary>
        /// Counts results by kind. Example: Failed, Failed, then another result gives Failed = 2
        /// and that result = 1.
        /// </summary>
        public void AddResultIntoBatch(IDictionary<ImportResult, int> batchResult, ImportResult result)
        {
            if (!batchResult.ContainsKey(result))
            {
                batchResult.Add(result, 0);
            }

            batchResult[result]++;
        }

        #endregion

        #region event handlers

        protected override void Dispose(bool disposing)
        {
            // The Disposed guard makes repeated Dispose calls stop the thread and dispose the
            // timer only once.
            if (!Disposed)
            {
                if (disposing)
                {
                    Stop();

                    if (tempQueueTimer != null)
                    {
                        tempQueueTimer.Dispose();
                        // The field is cleared after Dispose.
                        tempQueueTimer = null;
                    }
                }
            }

            base.Dispose(disposing);
        }

        private void OnTempQueueTimerElapsed(Object sender, ElapsedEventArgs e)
        {
            // If Add or the worker holds the lock, this tick is skipped. Since System.Timers.Timer
            // repeats by default, the next tick 2 s later tries again.
            if (!Monitor.TryEnter(_syncQueue))
            {
                return;
            }

            try
            {
                if (tempQueue.Count < 1)
                {
                    return;
                }

                Logger.LogDebug("Moving items from temp queue into the import queue");

                // All pending batches move in one step, so one flush can enqueue one batch per
                // import type.
                foreach (var batch in tempQueue.Values)
                {
                    importQueue.Enqueue(batch);
                }

                tempQueue.Clear();
            }
            catch (Exception ex)
            {
                Logger.LogError("Failed to add item to import queue", ex);
                return;
            }
            finally
            {
                Monitor.Exit(_syncQueue);
            }
        }

        #endregion
    }
}
