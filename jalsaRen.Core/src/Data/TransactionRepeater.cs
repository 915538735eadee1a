/*
 * Runs a delegate inside a database transaction through IDatabaseTransaction. When a SQL error
 * accepted by ShouldRetryTransaction is thrown, the whole delegate runs again in a new
 * transaction. The delegate's bool result decides the outcome: true commits, false rolls back, and
 * either value is returned. When a transaction is already active, the delegate joins it, with no
 * commit, rollback or retry here.
 */
using System;
using System.Data.SqlClient;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.Data
{
    public class TransactionRepeater
    {
        #region Instance Constructors

        public TransactionRepeater(IDatabaseTransaction databaseTransactionHelper)
        {
            if (databaseTransactionHelper == null) throw new ArgumentNullException("databaseTransactionHelper");
            this.databaseTransactionHelper = databaseTransactionHelper;
        }

        #endregion

        #region Instance Methods

        /// <summary>
        /// The loop has no retry limit; it repeats for as long as the delegate keeps throwing
        /// retryable SQL errors.
        /// </summary>
        public bool RunInTransaction(Func<bool> transactionCommands, bool allowBulkInsert = false)
        {
            if (databaseTransactionHelper.ActiveTransaction)
            {
                // Joins the caller's transaction; committing or rolling back stays with whoever
                // opened it.
                return transactionCommands.Invoke();
            }

            var success = false;
            while (!success)
            {
                Guid? transactionId = null;
                bool noExceptionFailure = false;
                try
                {
                    // transactionId stays null if beginning the transaction throws, so the
                    // rollback below is skipped.
                    transactionId = databaseTransactionHelper.TryBeginTransaction(allowBulkInsert);
                    success = transactionCommands.Invoke();
                    noExceptionFailure = true;
                }
                // check for transient error
                catch (Exception ex)
                {
                    var shouldRethrowException = true;

                    var sqlException = ex;
                    // Walks the InnerException chain. For example, an InvalidOperationException
                    // that wraps a SqlException numbered 1205 is retried.
                    while (sqlException != null && !(sqlException is SqlException))
                    {
                        sqlException = sqlException.InnerException;
                    }

                    if (sqlException != null && ShouldRetryTransaction(((SqlException)sqlException).Number))
                    {
                        Logger.LogDebug("Repeating action due to SQL exception.", ex);
                        shouldRethrowException = false;
                    }

                    if (transactionId != null)
                    {
                        databaseTransactionHelper.RollbackTransaction((Guid)transactionId);
                    }

                    if (shouldRethrowException)
                    {
                        throw;
                    }
                }

                // Reached with the flag false only after a retryable exception was swallowed, so a
                // new transaction starts.
                if (!noExceptionFailure)
                {
                    continue;
                }

                // if transactionCommands fails, ROLLBACK TRANSACTION
                if (success)
                {
                    // If the commit throws, rollback is tried only while a transaction is still
                    // active, and the exception is then rethrown.
                    try
                    {
                        databaseTransactionHelper.CommitTransaction((Guid)transactionId);
                    }
                    catch
                    {
                        // http://stackoverflow.com/questions/1480777/what-will-happen-if-you-try-to-commit-a-failed-transaction
                        // A commit can fail because of errors during a procedure, or for reasons beyond the procedure. 
                        // If it fails, because there isn't an active transaction, then you get this error. 
                        // Since a rollback would usually work, but CANNOT if there's no active transaction, 
                        // that could explain why it says to check it before issuing a rollback. :-)
                        if (databaseTransactionHelper.ActiveTransaction)
                        {
                            databaseTransactionHelper.RollbackTransaction((Guid)transactionId);
                        }
                        throw;
                    }
                }
                else
                {
                    // A false result from the delegate is not retried: the transaction is rolled
                    // back and false is returned.
                    databaseTransactionHelper.RollbackTransaction((Guid)transactionId);
                }

                return success;
            }

            return false;
        }
        
        /// <summary>
        /// Returns true for exactly the four numbers listed; any other number gives false and is
        /// rethrown by RunInTransaction.
        /// </summary>
        public static bool ShouldRetryTransaction(int sqlExceptionNumber)
        {
            //1205 - deadlock
            //3960 - Snapshot isolation transaction aborted due to update conflict.
            var shouldRetryThis = sqlExceptionNumber == 1205 || sqlExceptionNumber == 3960 || sqlExceptionNumber == 3961 || sqlExceptionNumber == 3988;
            return shouldRetryThis;
        }

        #endregion

        #region Instance Fields

        private readonly IDatabaseTransaction databaseTransactionHelper;

        #endregion
    }
}
