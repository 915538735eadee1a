/*
 * Runs stored-procedure jobs that are queued as rows of the local QueuedJobs table. Start polls on
 * the calling thread until the stop event is set. Each pass reloads the table into a static queue,
 * executes each job unless the same name and parameters appear again later in the queue, and
 * deletes each handled row. The queue and its load timestamp are static, so all instances share
 * them, and the JobsQueue getter reloads them whenever the settings report a newer queue change
 * than the last load.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading;

using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.MSSQLDataInterface;

namespace jalsaRen.Core.Synchronization
{
    public class QueuedJobsProcessor
    {
        /// <summary>
        /// One QueuedJobs row: its key, the procedure name, and the raw parameter text appended
        /// after the name when the job is executed.
        /// </summary>
        private struct Job
        {
            internal Job(long id, string name, string parameters)
            {
                ID = id;
                Name = name;
                Parameters = parameters;
            }

            internal long ID { get; }

            internal string Name { get; }

            internal string Parameters { get; }
        }

        #region Fields
        private readonly MSSQLItemStore localStore;
        private readonly ManualResetEvent stopSynchronizationEvent;
        private const int QUEUED_JOBS_PROCESSING_INTERVAL = 5;
        private static Queue<Job> _jobsQueue = new Queue<Job>();
        /// <summary>
        /// Ticks of the last load of _jobsQueue, compared with
        /// ApplicationSettings.QueuedJobsLastUpdate to decide whether to reload.
        /// </summary>
        private static long _jobsQueueLastUpdate = 0;
        #endregion

        #region .ctors
        public QueuedJobsProcessor(ManualResetEvent stopSynchronizationEvent)
            : this(CreateItemStore(), stopSynchronizationEvent)
        {
        }

        protected QueuedJobsProcessor(MSSQLItemStore itemStore, ManualResetEvent stopSynchronizationEvent)
        {
            if (itemStore == null)
            {
                throw new ArgumentNullException("itemStore");
            }

            if (stopSynchronizationEvent == null)
            {
                throw new ArgumentNullException("stopSynchronizationEvent");
            }

            this.localStore = itemStore;
            this.stopSynchronizationEvent = stopSynchronizationEvent;
        }
        #endregion

        #region properties
        /// <summary>
        /// Returns always up-to-date list of queued jobs.
        /// </summary>
        private Queue<Job> JobsQueue
        {
            get
            {
                // A reload discards whatever is still queued in memory and re-reads the table,
                // which still holds every row not yet deleted.
                if (_jobsQueueLastUpdate < ApplicationSettings.QueuedJobsLastUpdate)
                {
                    _jobsQueue.Clear();
                    FillJobsQueue(this.localStore);
                }

                return _jobsQueue;
            }
        }
        #endregion

        #region private static methods
        private static MSSQLItemStore CreateItemStore()
        {
            return DataStorage.CreateLocalItemStore(new SqlDatabaseInitializationInformation(-10, 0), null);
        }
        #endregion

        #region internal methods
        public void Start()
        {
            // WaitOne with a zero timeout only polls the stop event, so the loop never blocks
            // here.
            while (!this.stopSynchronizationEvent.WaitOne(0, true))
            {
                var updateSettings = false;

                try
                {
                    // updateSettings is passed as out, so a true written before an exception
                    // escapes still reaches the finally block.
                    this.ProcessQueuedJobs(out updateSettings);
                }
                catch (Exception ex)
                {
                    Logger.LogError("Error occurred during processing of queued jobs.", ex);
                }
                finally
                {
                    if (updateSettings)
                    {
                        ApplicationSettings.RefreshLastUpdate();
                    }
                }

                // Example: a pass ending at 10:00:00 sleeps in one-second steps until at least
                // 10:00:05. While SynchronizationSuspendCounter is above zero it keeps sleeping
                // past that, but a stop signal still ends Start within about a second.
                var lastExecutionTime = DateTime.Now;

                //-- Sleep QUEUED_JOBS_PROCESSING_INTERVAL sec or until a signal to terminate occurs
                while (ApplicationSettings.SynchronizationSuspendCounter > 0 || (DateTime.Now - lastExecutionTime).TotalSeconds < QUEUED_JOBS_PROCESSING_INTERVAL)
                {
                    if (this.stopSynchronizationEvent.WaitOne(0, true))
                    {
                        return;
                    }

                    Thread.Sleep(1000);
                }
            }
        }

        protected void ProcessQueuedJobs(out bool isDataChanged)
        {
            isDataChanged = false;

            // Loads the table fresh at the start of every pass, regardless of the timestamp check
            // in JobsQueue.
            _jobsQueue.Clear();
            FillJobsQueue(this.localStore);

            while (!this.JobsQueue.IsEmpty())
            {
                var job = this.JobsQueue.Dequeue();

                // process job only if it does not exist in the queue more then once
                var skipJob = this.JobsQueue.Any(x => x.Name == job.Name && x.Parameters == job.Parameters);
                // A job with a later duplicate is not executed, but its row is still deleted
                // below, so of several identical entries only the last one runs.
                if (!skipJob)
                {
                    try
                    {
                        this.localStore.CreateCommand("EXEC " + job.Name + " " + job.Parameters, CommandType.Text).ExecuteNonQuery();
                    }
                    catch (SqlException ex)
                    {
                        // Error 1205 is the SQL Server deadlock-victim error, and it ends the pass
                        // without logging. Every break leaves the failed job's row in the table,
                        // so that job is retried on the next pass.
                        if (ex.Number == 1205)
                        {
                            //Deadlock situation found
                            break;
                        }
                        else
                        {
                            Logger.LogError("Error occured during queued job execution. Name = '" + job.Name + "' Parameters '" + job.Parameters + "' could not be executed.", ex);
                            break;
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.LogError("Error occured during queued job execution. Name = '" + job.Name + "' Parameters '" + job.Parameters + "' could not be executed.", ex);
                        break;
                    }

                    isDataChanged = true;
                }

                this.RemoveJobFromQueuedJobs(job);
            }
        }

        private static void FillJobsQueue(MSSQLItemStore localStore)
        {
            // When the database is not ready, the timestamp is not updated and the queue stays
            // empty until a later load.
            if (!ApplicationSettings.IsDatabaseReady)
            {
                return;
            }

            var ds = localStore.SearchItemsIntoDataSet("SELECT [ID], [Name], [Parameters] FROM [dbo].[QueuedJobs] ORDER BY [ID]");

            // Stamped before the emptiness check, so an empty table also counts as loaded.
            _jobsQueueLastUpdate = DateTime.Now.Ticks;

            if (!ds.DataSetHasData())
            {
                return;
            }

            foreach (DataRow row in ds.Tables[0].Rows)
            {
                _jobsQueue.Enqueue(new Job(row.GetBigInteger("ID", null).Value, row.GetString("Name", null), row.GetString("Parameters", null)));
            }
        }

        private void RemoveJobFromQueuedJobs(Job job)
        {
            try
            {
                // Deletion errors are logged and swallowed, so a row that cannot be deleted is
                // loaded and run again on the next pass.
                this.localStore.ExecuteCommandNonQuery("DELETE FROM [dbo].[QueuedJobs] WHERE [ID] = @JobID", new Dictionary<string, object> { { "@JobID", job.ID } });
            }
            catch (Exception ex)
            {
                Logger.LogError(string.Format("Error occured during removing job with ID = '{0}' from queued jobs.", job.ID), ex);
            }
        }
        #endregion

    }
}
