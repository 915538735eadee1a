using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Threading;
using jalsaRen.Core.Exceptions;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.Data
{
    /// <summary>
    /// Manager for SQL transactions. Data layer should use instance of this object to perform DML operations
    /// and enclose DML operation in transaction.
    /// </summary>
    public class TransactionManager : DisposableObject, IDatabaseTransaction
    {
        /// <summary> Number of seconds when it's tried to perform delete operation if some other transaction is still running </summary>
        public const int BEGIN_TRAN_WAIT_TIMEOUT = 15;

        /// <summary>
        /// Set when a nested transaction rolls back. While it is set, new begins and the master
        /// commit throw, until the master itself is rolled back.
        /// </summary>
        private bool shouldRollback = false; 
        /// <summary>
        /// Counts the master plus nested transactions; reset to 0 when the master finishes.
        /// </summary>
        private int transactionCounter = 0;
        /// <summary>
        /// ManagedThreadId of the thread that began the master transaction; -1 when none is active.
        /// </summary>
        private int transactionThread = -1;
        /// <summary>
        /// Ids are never removed, so committing or rolling back a finished id again throws. Ids not
        /// in the dictionary pass CheckTransactionState unchecked.
        /// </summary>
        private Dictionary<Guid, TransactionState> transactionStates = new Dictionary<Guid, TransactionState>();

        /// <summary>
        /// State of a single transaction
        /// </summary>
        private enum TransactionState
        {
            InProgress = 0,
            Committed = 1,
            Rollbacked = 2
        }

        /// <summary>
        /// Returns time when transaction was started
        /// </summary>
        public DateTime TransactionStart { get; private set; } = DateTime.MinValue;

        /// <summary>
        /// Initializes a new instance of the <see cref="TransactionManager"/> class.
        /// </summary>
        /// <param name="pool">SQL connection pool</param>
        public TransactionManager(SqlConnectionPool pool)
        {
            SqlConnectionPool = pool;
            MasterTransactionId = Guid.Empty;
        }

        /// <summary>
        /// Frees all unmanaged resources and performs other cleanup operations before the TransactionManager is reclaimed by garbage collection.
        /// </summary>
        ~TransactionManager()
        {
            Dispose(false);
        }

        /// <summary> Returns connection instance </summary>
        private SqlConnection Connection
        {
            get
            {
                if (SqlConnectionPool != null)
                {
                    return SqlConnectionPool.GetConnection();
                }

                return null;
            }
        }

        /// <summary> Returns current transaction object </summary>
        public SqlTransaction Transaction { get; private set; }

        /// <summary>
        /// Tries to start a transaction. If there's another transaction in progress, it waits 100 milliseconds and tries again.
        /// </summary>
        /// <param name="isolationlevel">Transaction isolation level. If there is already
        /// another transaction running, this value is ignored.</param>
        /// <param name="allowBulkInsert">
        /// Determines if bulk insert is allowed during the transaction
        /// </param>
        /// <returns>GUID of the created transaction</returns>
        /// <exception cref="jalsaRenSqlException">If the transaction cannot be started</exception>
        public Guid TryBeginTransaction(IsolationLevel isolationlevel, bool allowBulkInsert = false)
        {
            // Retries every 100 ms while another thread's transaction is active. The wait ends
            // with BEGIN_TRANSACTION_TIMEOUT once that transaction is older than 15 s, measured
            // from its start, not from when this wait began. Example: if the other transaction
            // started 10 s ago, this loop waits about 5 s more.
            bool condition = true;

            Guid transactionId = Guid.Empty;

            while (condition)
            {
                try
                {
                    transactionId = BeginTransaction(isolationlevel, allowBulkInsert);
                    condition = false;
                }
                catch (jalsaRenSqlException ex)
                {
                    if (ex.ErrorCode == SqlErrorCode.ANOTHER_TRANSACTION_ALIVE)
                    {
                        Thread.Sleep(100);
                    }
                    else if (ex.ErrorCode == SqlErrorCode.TRANSACTION_ALREADY_RUNNING)
                    {
                        // generate a nested transaction id instead of starting a new transaction in the sql server
                        // and bind it to the parent transaction
                        transactionId = Guid.NewGuid();
                        transactionCounter++;
                        transactionStates.Add(transactionId, TransactionState.InProgress);

                        condition = false;
                    }
                    else
                    {
                        throw;
                    }
                }
            }

            return transactionId;
        }

        /// <summary>
        /// Begins transaction
        /// </summary>
        /// <param name="isolationLevel">Transaction isolation level</param>
        /// <param name="allowBulkInsert">
        /// Determines if bulk insert is allowed during the transaction
        /// </param>
        /// <returns>GUID of the created transaction</returns>
        private Guid BeginTransaction(IsolationLevel isolationLevel, bool allowBulkInsert = false)
        {
            ValidateTransactionState();

            // Checks run in this order: a transaction on the same thread means nesting, one that
            // is too old on another thread means timeout, anything else means wait and retry.
            if (ActiveTransaction)
            {
                if (Thread.CurrentThread.ManagedThreadId == transactionThread)
                {
                    throw new jalsaRenSqlException("There is already a transaction running in current thread!", null, SqlErrorCode.TRANSACTION_ALREADY_RUNNING);
                }

                if (DateTime.Now.Subtract(TransactionStart).TotalSeconds > BEGIN_TRAN_WAIT_TIMEOUT)
                {
                    throw new jalsaRenSqlException("Transaction time-out. Cannot start new transaction, because there is still another one running.", null, SqlErrorCode.BEGIN_TRANSACTION_TIMEOUT);
                }

                throw new jalsaRenSqlException("There is still an active transaction!", null, SqlErrorCode.ANOTHER_TRANSACTION_ALIVE);
            }

            // The monitor on the connection stays held until OnMasterTransactionFinished exits it.
            // Monitor.Exit throws SynchronizationLockException when called on a thread that does
            // not own the lock, so the master must finish on the thread that began it.
            if (!Monitor.TryEnter(Connection, 15000))
            {
                throw new TimeoutException("Cannot acquire lock to start new transaction");
            }

            try
            {
                if (Connection.State == ConnectionState.Closed)
                {
                    Connection.Open();
                }

                Transaction = Connection.BeginTransaction(isolationLevel);
            }
            catch
            {
                Monitor.Exit(Connection);
                throw;
            }
            TransactionStart = DateTime.Now;

            transactionThread = Thread.CurrentThread.ManagedThreadId;
            AllowBulkInsert = allowBulkInsert;

            var transactionId = Guid.NewGuid();

            // Only the first real transaction becomes the master; the id is cleared again when the
            // master finishes.
            if (MasterTransactionId == Guid.Empty)
            {
                MasterTransactionId = transactionId;
            }

            //SqlTransaction doesn't support nesting
            transactionCounter++;
            transactionStates.Add(transactionId, TransactionState.InProgress);

            return transactionId;
        }

        /// <summary>
        /// Guid of the master transaction
        /// </summary>
        public Guid MasterTransactionId { get; private set; }

        /// <summary>
        /// SQL connection pool instance
        /// </summary>
        protected SqlConnectionPool SqlConnectionPool { get; private set; }

        /// <summary>
        /// Determines whether current transaction can be used to real work or it must be rollbacked
        /// </summary>
        private void ValidateTransactionState()
        {
            if (shouldRollback)
            {
                throw new jalsaRenSqlException("Transaction has to be rollbacked!");
            }
        }

        /// <summary> Determines if there is some active transaction by current or a different user </summary>
        public bool ActiveTransaction
        {
            // After commit or rollback, SqlTransaction.Connection becomes null, so a finished
            // transaction counts as inactive even before the reference is cleared.
            get { return Transaction != null && Transaction.Connection != null; }
        }

        /// <summary>
        /// Determines if bulk insert is allowed during the transaction
        /// </summary>
        public bool? AllowBulkInsert { get; private set; }

        /// <summary>
        /// Marks current transaction as commited
        /// </summary>
        /// <param name="transactionId">Transaction identifier</param>
        public void CommitTransaction(Guid transactionId)
        {
            if (transactionId == Guid.Empty)
            {
                throw new ArgumentException("Invalid transaction identifier supplied", nameof(transactionId));
            }

            CheckTransactionState(transactionId);

            // Only the master commit reaches SQL Server; nested commits are bookkeeping only.
            if (MasterTransactionId == transactionId)
            {
                // A rolled-back nested transaction makes this throw; the caller must roll back the
                // master instead.
                ValidateTransactionState();

                Transaction.Commit();
                Transaction.Dispose();

                SetTransactionCommitted(transactionId);
                OnMasterTransactionFinished();
            }
            else
            {
                DecreaseTransactionCounter();

                SetTransactionCommitted(transactionId);
            }
        }

        /// <summary>
        /// Marks current transaction as rollbacked
        /// </summary>
        /// <param name="transactionId">Transaction identifier</param>
        public void RollbackTransaction(Guid transactionId)
        {
            if (transactionId == Guid.Empty)
            {
                throw new ArgumentException("Invalid transaction identifier supplied", nameof(transactionId));
            }

            CheckTransactionState(transactionId);

            if (MasterTransactionId == transactionId)
            {
                try
                {
                    // if trigger encounter an error and rolled transaction back, there's nothing to do in this module...
                    if (Transaction.Connection == null || Transaction.Connection.State == ConnectionState.Closed)
                    {
                        return;
                    }

                    Transaction.Rollback();
                    Transaction.Dispose();
                }
                catch (Exception ex)
                {
                    // Only the error that IsTransactionTerminatedException recognizes is
                    // swallowed; any other exception propagates after the finally block runs.
                    if (!IsTransactionTerminatedException(ex))
                    {
                        throw;
                    }
                }
                finally
                {
                    shouldRollback = false;

                    SetTransactionRollbacked(transactionId);
                    OnMasterTransactionFinished();
                }
            }
            else
            {
                // Rolling back a nested transaction dooms the whole master transaction.
                shouldRollback = true;

                DecreaseTransactionCounter();
                SetTransactionRollbacked(transactionId);
            }
        }

        /// <summary>
        /// Tries to begin transaction in snapshot isolation level
        /// </summary>
        /// <param name="allowBulkInsert">
        /// Determines if bulk insert is allowed during the transaction
        /// </param>
        /// <returns>GUID of the created transaction</returns>
        /// <exception cref="jalsaRenSqlException">If the transaction cannot be started</exception>
        public Guid TryBeginTransaction(bool allowBulkInsert = false)
        {
            // Snapshot isolation is the default here; SQL Server rejects it unless the database
            // allows snapshot isolation.
            return TryBeginTransaction(IsolationLevel.Snapshot, allowBulkInsert);
        }

        /// <summary>
        /// Disposes current instance
        /// </summary>
        /// <param name="disposing">True if called from Dispose(), false if called from destructor</param>
        protected override void Dispose(bool disposing)
        {
            // Disposing does not release the connection monitor and does not close the connection.
            if (disposing)
            {
                if (Transaction != null)
                {
                    Transaction.Dispose();
                    Transaction = null;
                }

                SqlConnectionPool = null;
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Determines if the exception is transaction terminated exception
        /// </summary>
        /// <param name="ex">Exception</param>
        /// <returns>Boolean flag whether the exception is or isn't TTE</returns>
        private bool IsTransactionTerminatedException(Exception ex)
        {
            Exception inner = ex;
            // Walks the InnerException chain down to the first SqlException.
            while ((inner != null) && !(inner is SqlException))
            {
                inner = inner.InnerException;
            }

            if ((inner != null) && (((SqlException)inner).Number == 232))   // transaction is terminated number
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Resets all master transaction related variables to default values
        /// </summary>
        private void OnMasterTransactionFinished()
        {
            // Resets everything, so the next BeginTransaction starts a new master.
            TransactionStart = DateTime.MinValue;
            transactionThread = -1;
            Transaction = null;
            AllowBulkInsert = null;
            MasterTransactionId = Guid.Empty;
            transactionCounter = 0;
            // Connection is fetched from the pool for the calling thread, which must be the thread
            // holding the monitor.
            Monitor.Exit(Connection);
        }

        /// <summary>
        /// Marks a transaction as committed
        /// </summary>
        /// <param name="transactionId"></param>
        private void SetTransactionCommitted(Guid transactionId)
        {
            SetTransactionState(transactionId, TransactionState.Committed);
        }

        /// <summary>
        /// Marks a transaction as rollbacked
        /// </summary>
        /// <param name="transactionId"></param>
        private void SetTransactionRollbacked(Guid transactionId)
        {
            SetTransactionState(transactionId, TransactionState.Rollbacked);
        }

        /// <summary>
        /// Tries to update transaction state
        /// </summary>
        /// <param name="transactionId">Transaction id</param>
        /// <param name="state">Target state</param>
        private void SetTransactionState(Guid transactionId, TransactionState state)
        {
            if (transactionStates.ContainsKey(transactionId))
            {
                transactionStates[transactionId] = state;
            }
        }

        /// <summary>
        /// Checks if transaction can be committed or rollbacked
        /// </summary>
        /// <param name="transactionId">Transaction id</param>
        private void CheckTransactionState(Guid transactionId)
        {
            TransactionState state;

            // An unknown id is not rejected here.
            if (transactionStates.TryGetValue(transactionId, out state))
            {
                if (state == TransactionState.InProgress)
                {
                    return;
                }

                throw new InvalidOperationException($"Transaction has already been {state}");
            }
        }

        /// <summary>
        /// Decreases the number of nested transactions
        /// </summary>
        private void DecreaseTransactionCounter()
        {
            transactionCounter--;
        }
    }
}
