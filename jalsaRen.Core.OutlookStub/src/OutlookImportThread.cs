/*
 * Queues Outlook items for import into a cached item store and imports them on a background
 * worker. Add merges items into one pending batch per import type under _syncQueue, then restarts
 * a two-second timer whose tick moves all pending batches onto _importQueue, so a batch is
 * released only once Add has been quiet for that interval. Add also starts the worker if none is
 * running. The worker takes one batch at a time, waits until the remote server and store are
 * reachable, processes each item and counts the results by outcome for ImportResultProcessor. The
 * synchronous methods skip the queue, and Stop signals the worker and aborts it if it has not
 * exited within 100 ms.
 */
using System;
using System.Runtime.Remoting;
using System.Collections;
using System.Collections.Generic;
using System.Timers;
using System.Threading;

using jalsaRen.Core;
using jalsaRen.Core.Util;
using jalsaRen.Core.Data;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Remoting;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.Threading;
using jalsaRen.Core.DataInterface;
using jalsaRen.Core.OutlookAccess;
using jalsaRen.Core.CachedDataInterface;
using jalsaRen.Core.Exceptions;

namespace jalsaRen.Core.OutlookStub {
  internal class OutlookImportThread : IDisposable {
    /// <summary>
    /// Timer interval in milliseconds (2 seconds), counted from the most recent Add because Add
    /// stops and restarts the timer.
    /// </summary>
    private const double TEMP_QUEUE_PROCESS_INTERVAL = 2000;
    /// <summary>
    /// How long Add waits for the queue lock; if the lock is not obtained in time, Add returns
    /// false and queues nothing.
    /// </summary>
    private readonly static TimeSpan time2WaitForAddNewItem2Import = new TimeSpan(0, 0, 3);

    private jalsaRen.Core.Threading.Thread _thread;
    /// <summary>
    /// Lock for both _importQueue and _tempQueue, taken by Add, the timer callback and the worker
    /// thread.
    /// </summary>
    private object _syncQueue;
    private bool _disposed;
    private Queue<ImportBatch> _importQueue;
    /// <summary>
    /// Created only when CheckRemoteServerAndDatabase first succeeds; the worker and
    /// RemoveSynchronously process items against it.
    /// </summary>
    private CachedItemStore _itemStore;
    /// <summary>
    /// Set by Stop; the worker polls it without blocking and exits once it is set.
    /// </summary>
    private ManualResetEvent eStopThread;
    private ILocalItemStore _localStore;
    /// <summary>
    /// Holds at most one batch per import type, so every Add of the same type between timer ticks
    /// goes into the same batch.
    /// </summary>
    private IDictionary<OutlookImportType, ImportBatch> _tempQueue;
    private System.Timers.Timer _tempQueueTimer;

    public OutlookImportThread() {
      this.eStopThread = new ManualResetEvent(false);

      this._disposed = false;

      this._syncQueue = new object();
      this._importQueue = new Queue<ImportBatch>();

      this._tempQueue = new Dictionary<OutlookImportType, ImportBatch>();
      this._tempQueueTimer = new System.Timers.Timer();
      this._tempQueueTimer.Interval = TEMP_QUEUE_PROCESS_INTERVAL;
      this._tempQueueTimer.Enabled = false;
      this._tempQueueTimer.Elapsed += new ElapsedEventHandler(_tempQueueTimer_Elapsed);
    }

    ~OutlookImportThread() {
      Dispose(false);
    }

    /// <summary>
    /// Starts a fresh worker when there is none or the last one has exited; Add calls it while
    /// holding the lock, so two Adds cannot start two workers.
    /// </summary>
    private void CheckImportThread() {
      if (this._thread == null || !this._thread.IsAlive) {
        this._thread = new jalsaRen.Core.Threading.Thread(new ThreadStart(ImportThreadFnc));
        this._thread.Start();
      }
    }

    #region Import thread function

    private void ImportThreadFnc() {
      try {
        do {
          try {
            // Before the first synchronization nothing is dequeued: the worker sleeps 10 seconds
            // and batches stay queued.
            CanImportStatus importStatus = CanImport();
            if (importStatus == CanImportStatus.Can) {
              ImportBatch batch = null;

              lock (this._syncQueue) {
                if (this._importQueue.Count > 0) {
                  batch = this._importQueue.Dequeue();
                }
              }

              if (batch != null && batch.Count > 0) {
                IDictionary<ImportResult, Int32> batchResult = new Dictionary<ImportResult, Int32>();

                int index = 0;
                string folderName = null;
                foreach (OutlookItemDescriptor item in batch) {
                  index++;
                  // The folder name of the first item labels the progress notifications for the
                  // whole batch.
                  if (folderName == null) {
                    folderName = item.FolderName;
                  }
                  // Progress covers only the first Count - DontShowNotificationCount items; with
                  // Count 10 and 3 hidden, items 1 to 7 report "n of 7" and items 8 to 10 report
                  // nothing.
                  if (batch.ShowProgressNotification && index <= (batch.Count - batch.DontShowNotificationCount)) {
                    ImportResultProcessor.ShowProgressNotification(folderName, batch.Count - batch.DontShowNotificationCount, index);
                  }

                  ImportItemBase eItem = ImportItemsFactory.GetItem(item, jalsaRen.Core.OutlookAccess.Application.Instance);
                  // An item the factory does not map to an import item counts as Success_NoAction
                  // and is not processed.
                  if (eItem == null) {
                    AddResult2BatchResult(batchResult, ImportResult.Success_NoAction);
                    continue;
                  }

                  // Retries every 15 seconds with no limit until the server check passes and the
                  // store exists; each failed check may log and notify again, and only an abort
                  // from Stop can end this wait.
                  while (!CheckRemoteServerAndDatabase()) {
                    System.Threading.Thread.Sleep(new TimeSpan(0, 0, 15));
                  }

                  ImportResult itemResult = ImportResult.Failed;
                  try {
                    // An exception while processing counts the item as Failed, and the import item
                    // is disposed either way.
                    itemResult = eItem.Process(this._itemStore);
                  } catch (Exception ex) {
                    Logger.LogEntry("Exception caught while importing outlook item into jalsaRen.", ex, LogEntryType.Error);
                    itemResult = ImportResult.Failed;
                  } finally {
                    if (eItem != null) eItem.Dispose();
                  }
                  AddResult2BatchResult(batchResult, itemResult);
                }
                // Receives counts per outcome, e.g. {Success: 4, Failed: 1} for a five-item batch.
                ImportResultProcessor.ProcessImportResult(batch, batchResult);
              }
            } else {
              System.Threading.Thread.Sleep(10000);
            }

            // Idle wait: every 200 ms, exit if Stop was signalled, otherwise go back to the outer
            // loop once a batch is queued.
            while (true) {
              if (this.eStopThread.WaitOne(0, true)) {
                return;
              }

              lock (this._syncQueue) {
                if (this._importQueue.Count > 0) {
                  break;
                }
              }
              System.Threading.Thread.Sleep(200);
            }
          } catch (Exception ex) {
            // An exception here ends only this pass; the outer loop goes on until Stop is
            // signalled.
            Logger.LogEntry("Exception caught while importing outlook item into jalsaRen.", ex, LogEntryType.Error);
          }
        } while (!this.eStopThread.WaitOne(0, true));
      } catch (Exception ex) {
        Logger.LogEntry("Exception caught while importing outlook items into jalsaRen. Error=" + ex.ToString(),
                        LogEntryType.Error);
      } finally {
        // Logged at Error level on every exit, a normal Stop included.
        Logger.LogEntry("Import thread fnc exited.", LogEntryType.Error);
      }
    }

    private CanImportStatus CanImport() {
      if (!ApplicationSettings.Synchronized) {
        return CanImportStatus.Cannot_FirstSynchronization;
      }
      return CanImportStatus.Can;
    }

    /// <summary>
    /// Counts how often each result occurs; a missing key starts at 0 before the increment.
    /// </summary>
    private void AddResult2BatchResult(IDictionary<ImportResult, Int32> batchResult, ImportResult result)
    {
      if (!batchResult.ContainsKey(result))
      {
        batchResult.Add(result, 0);
      }
      batchResult[result] = batchResult[result] + 1;
    }
    #endregion

    private void _tempQueueTimer_Elapsed(object sender, ElapsedEventArgs e) {
      // Waits at most one second for the lock; if Add or the worker holds it longer, this tick is
      // skipped and the pending batches wait for a later tick.
      if (!Monitor.TryEnter(this._syncQueue, 1000)) {
        return;
      }
      try {
        if (this._tempQueue.Count < 1) {
          return;
        }

        // Every pending batch is moved, and the dictionary is cleared so the next Add starts new
        // batches.
        foreach (ImportBatch importBatch in this._tempQueue.Values) {
          this._importQueue.Enqueue(importBatch);
        }
        this._tempQueue.Clear();
      } catch (Exception exception) {
        ErrorForm.DumpException(null, "Failed to add item to import queue.", exception);
        Logger.LogEntry("Failed to add item to import queue. Error=" + exception.ToString(), LogEntryType.Error);
      } finally {
        Monitor.Exit(this._syncQueue);
      }
    }

    #region public methods

    /// <summary>
    /// Returns true once the items are in a pending batch; exceptions, including a missing "ItemId"
    /// or "Parent" parameter when item2Import is null, are logged and rethrown.
    /// </summary>
    public bool Add(object item2Import, Hashtable parameters, bool showImportResultDialog, bool showErrorResultNotification, bool showProgressNotification, OutlookImportType importType) {
      if (!Monitor.TryEnter(this._syncQueue, time2WaitForAddNewItem2Import))
        return false;
      try {
        // Stopping the timer resets its countdown, so it restarts in finally.
        _tempQueueTimer.Stop();

        ImportBatch importBatch = null;
        // An existing batch keeps the dialog and notification flags of the Add that created it;
        // later Adds set only the per-item progress flag.
        if (this._tempQueue.ContainsKey(importType)) {
          importBatch = this._tempQueue[importType];
        } else {
          importBatch = new ImportBatch(showImportResultDialog, showErrorResultNotification, showProgressNotification, importType);
          this._tempQueue.Add(importType, importBatch);
        }

        if (item2Import == null) {
          importBatch.Add(new OutlookItemDescriptor(null, null, parameters["ItemId"].ToString(), parameters["Parent"].ToString(), parameters), showProgressNotification);
        } else {
          OutlookItemDescriptor desc = null;

          Microsoft.Office.Interop.Outlook.Selection selection = item2Import as Microsoft.Office.Interop.Outlook.Selection;
          if (selection != null) {
            // Each element of a selection becomes its own descriptor; elements that give no
            // descriptor are skipped, and each element's COM reference is released.
            foreach (object outlookItem in selection) {
              desc = OutlookItemDescriptor.FromMSOutlookItem(outlookItem, parameters);
              if (desc != null) {
                importBatch.Add(desc, showProgressNotification);
              }

              InteropUtils.ReleaseComObject(outlookItem);
            }
          } else {
            desc = OutlookItemDescriptor.FromMSOutlookItem(item2Import, parameters);
            if (desc != null) {
              importBatch.Add(desc, showProgressNotification);
            }
          }
        }

        return true;
      } catch (Exception exception) {
        Logger.LogEntry("Failed to add item to import queue. Error=" + exception.ToString(), LogEntryType.Error);
        throw;
      } finally {
        // The COM reference of the argument is released on every path, success or failure.
        InteropUtils.ReleaseComObject(item2Import);
        CheckImportThread();
        _tempQueueTimer.Start();

        Monitor.Exit(this._syncQueue);
      }
    }

    /// <summary>
    /// Runs on the caller's thread against the given store instead of the cached one; returns
    /// Failed when no import item is built or the connection check fails, and the using block
    /// disposes the import item.
    /// </summary>
    public ImportResult SynchronizeSynchronously(ILocalItemStore itemStore, OutlookItemDescriptor itemDescriptor) {
      if (itemDescriptor == null) {
        throw new ArgumentNullException("itemDescriptor");
      }

      using (ImportItemBase importItem = ImportItemsFactory.GetItem(itemDescriptor)) {
        if (importItem == null) {
          return ImportResult.Failed;
        }

        if (!CheckRemoteServerAndDatabase()) {
          return ImportResult.Failed;
        }

        return importItem.Process(itemStore);
      }
    }

    public ImportResult RemoveSynchronously(OutlookItemDescriptor itemDescriptor) {
      if (itemDescriptor == null) {
        throw new ArgumentNullException("itemDescriptor");
      }

      // Any Params the descriptor had are replaced by a single Action=Remove entry.
      itemDescriptor.Params = new Hashtable(1);
      itemDescriptor.Params.Add("Action", "Remove");

      ImportItemBase importItem = ImportItemsFactory.GetItem(itemDescriptor, null);
      if (!CheckRemoteServerAndDatabase()) {
        return ImportResult.Failed;
      }

      ImportResult result = ImportResult.Failed;
      try {
        // Uses the shared cached store, which the connection check above has just ensured exists.
        result = importItem.Process(this._itemStore);
      } finally {
        importItem.Dispose();
      }
      return result;
    }

    /// <summary>
    /// Stop all import queue processing actitivity.
    /// </summary>
    public void Stop() {
      this.eStopThread.Set();

      // Gives the worker 100 ms to notice the event and exit before aborting it.
      if (this._thread != null && !this._thread.Join(100)) {
        this._thread.Abort();
      }
    }

    #endregion

    /// <summary>
    /// Returns false without logging when the remote server check fails; a failure to create the
    /// store is wrapped with the database resource key, logged and shown as a notification before
    /// returning false.
    /// </summary>
    private bool CheckRemoteServerAndDatabase() {
      try {
        if (!WindowManager.CheckeWayAgentRemoteServer()) {
          return false;
        }

        if (this._itemStore == null) {
          try {
            this._localStore = DataStorage.GetLocalItemStore();
            this._itemStore = new CachedItemStore(this._localStore, null);
            this._itemStore.OutlookAutoSave = false;
          } catch (Exception ex) {
            throw new jalsaRenGeneralException("ERR_LOST_CONNECTION2_DATABASE",
              "Failed to connect to jalsaren remote server.", ex);
          }
        }

        return true;

      } catch (jalsaRenGeneralException ex) {
        Logger.LogEntry("Importing has problem with connection to remote server or database. Error="
                        + ex.ToString(), LogEntryType.Error);
        // Shows the exception's own resource key, or the generic connection message if it has
        // none.
        new Notificator().ShowNotification(
          LangResource.GetResourceString(GetType().Assembly,
                                         ex.ErrorDescriptionResourceKey ?? "ERR_LOST_CONNECTION2_JALSAREN"),
          NotifyInfoFlags.Error
          );
        return false;
      } catch (Exception ex) {
        Logger.LogEntry("Importing has problem with connection to remote server or database. Error="
                        + ex.ToString(), LogEntryType.Error);
        new Notificator().ShowNotification(
          LangResource.GetResourceString(GetType().Assembly, "ERR_LOST_CONNECTION2_JALSAREN"), NotifyInfoFlags.Error);
        return false;
      }
    }

    #region IDisposable Members

    public void Dispose() {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Only an explicit Dispose stops the worker; finalization skips Stop but still disposes the
    /// timer and stores, the worker being stopped first so that it no longer uses them.
    /// </summary>
    private void Dispose(bool disposing) {
      if (!this._disposed) {
        if (disposing) {
          this.Stop();
        }

        if (this._tempQueueTimer != null) {
          this._tempQueueTimer.Dispose();
          this._tempQueueTimer = null;
        }

        if (this._itemStore != null) {
          this._itemStore.Dispose();
          this._itemStore = null;
        }

        if (this._localStore != null) {
          ((IDisposable)this._localStore).Dispose();
          this._localStore = null;
        }
      }
      // Set on every call, so later calls do nothing.
      this._disposed = true;
    }
    #endregion
  }
}
