using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.Data
{
    /// <summary>
    /// Manages transactions across multiple threads
    /// </summary>
    public class MultiThreadTransactionManager : DisposableObject, IDatabaseTransaction
    {
        /// <summary>
        /// SQL connection pool
        /// </summary>
        protected SqlConnectionPool SqlConnectionPool { get; private set; }

        /// <summary>
        /// Collection holding transaction manager per thread
        /// </summary>
        private readonly Dictionary<Thread, TransactionManager> transactionManagers = new Dictionary<Thread, TransactionManager>();

        /// <summary>
        /// Initializes a new instance of the <see cref="MultiThreadTransactionManager"/> class.
        /// </summary>
        /// <param name="connectionPool">SQL connection pool</param>
        public MultiThreadTransactionManager(SqlConnectionPool connectionPool)
        {
            // One pool is shared by every per-thread TransactionManager this instance creates.
            SqlConnectionPool = connectionPool;
        }

        /// <summary>
        /// Returns current transaction object
        /// </summary>
        public SqlTransaction Transaction => GetTransactionManager().Transaction;

        /// <summary>
        /// Returns time when transaction was started
        /// </summary>
        public DateTime TransactionStart => GetTransactionManager().TransactionStart;

        /// <summary>
        /// Marks current transaction as commited
        /// </summary>
        /// <param name="transactionId">Transaction identifier</param>
        public void CommitTransaction(Guid transactionId)
        {
            // Commit, rollback and every property are routed to the calling thread's manager,
            // which is created on first use. A transaction begun on one thread is not seen from
            // another thread through this class.
            GetTransactionManager().CommitTransaction(transactionId);
        }

        /// <summary>
        /// Marks current transaction as rollbacked
        /// </summary>
        /// <param name="transactionId">Transaction identifier</param>
        public void RollbackTransaction(Guid transactionId)
        {
            GetTransactionManager().RollbackTransaction(transactionId);
        }

        /// <summary>
        /// Determines if there is some active transaction by current or a different user
        /// </summary>
        public bool ActiveTransaction => GetTransactionManager().ActiveTransaction;

        /// <summary>
        /// Determines if bulk insert is allowed during the transaction
        /// </summary>
        public bool? AllowBulkInsert => GetTransactionManager().AllowBulkInsert;

        /// <summary>
        /// Tries to begin transaction
        /// </summary>
        /// <param name="allowBulkInsert">
        /// Determines if bulk insert is allowed during the transaction. If there is already
        /// another transaction running, this value is ignored.
        /// </param>
        /// <returns>GUID of the created transaction or Guid.Empty if there's an attempt to nest two transactions</returns>
        public Guid TryBeginTransaction(bool allowBulkInsert = false)
        {
            return GetTransactionManager().TryBeginTransaction(allowBulkInsert);
        }

        /// <summary>
        /// Tries to begin transaction
        /// </summary>
        /// <param name="isolationlevel">Transaction isolation level. If there is already
        /// another transaction running, this value is ignored.</param>
        /// <param name="allowBulkInsert">
        /// Determines if bulk insert is allowed during the transaction
        /// </param>
        /// <returns>GUID of the created transaction or Guid.Empty if there's an attempt to nest two transactions</returns>
        public Guid TryBeginTransaction(IsolationLevel isolationlevel, bool allowBulkInsert = false)
        {
            return GetTransactionManager().TryBeginTransaction(isolationlevel, allowBulkInsert);
        }

        /// <summary>
        /// Disposes all transaction managers held by this instance.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The finalizer path skips the managers; only an explicit Dispose releases them.
            if (disposing && transactionManagers.Count > 0)
            {
                lock (transactionManagers)
                {
                    DisposeTransactionManagers();
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Disposes all transaction managers.
        /// </summary>
        private void DisposeTransactionManagers()
        {
            foreach (var manager in transactionManagers.Values)
            {
                manager.Dispose();
            }

            transactionManagers.Clear();
        }

        /// <summary>
        /// Disposes all transaction managers that are held in the collection but their
        /// owner threads don't exist anymore
        /// </summary>
        private void DisposeTransactionManagersOfInactiveThreads()
        {
            // The keys are copied because removing entries during enumeration would throw.
            var threads = transactionManagers.Keys.ToArray();

            foreach (var thread in threads)
            {
                if (thread.IsAlive)
                {
                    continue;
                }

                // Disposing a manager drops its transaction and its pool reference; the pool
                // connection itself stays open here.
                transactionManagers[thread].Dispose();
                transactionManagers.Remove(thread);
            }
        }

        /// <summary>
        /// Tries to get current transaction manager. If there isn't any, the new
        /// instance is created.
        /// </summary>
        /// <returns>Current transaction manager</returns>
        private TransactionManager GetTransactionManager()
        {
            if (Disposed)
            {
                throw new InvalidOperationException("MultiThreadTransactionManager has been already disposed");
            }

            // The lookup runs under the same lock as creation and removal, so it never reads the
            // dictionary while another thread changes it.
            lock (transactionManagers)
            {
                if (transactionManagers.ContainsKey(Thread.CurrentThread))
                {
                    return transactionManagers[Thread.CurrentThread];
                }

                return CreateTransactionManager();
            }
        }

        /// <summary>
        /// Creates new transaction manager for current thread
        /// </summary>
        /// <returns>Newly created instance of transaction manager</returns>
        private TransactionManager CreateTransactionManager()
        {
            // Managers of finished threads are cleaned up before the new one is added, so the
            // dictionary does not grow with dead threads.
            DisposeTransactionManagersOfInactiveThreads();

            var newTm = new TransactionManager(SqlConnectionPool);
            transactionManagers.Add(Thread.CurrentThread, newTm);

            return newTm;
        }
    }
}
