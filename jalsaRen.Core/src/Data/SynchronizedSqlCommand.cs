/*
 * Wraps a SqlCommand so that only one instance at a time works on a given SqlConnection. The
 * constructor takes a Monitor lock on the connection object and opens the connection if it is
 * closed. The lock is held for the whole lifetime of the instance, until Dispose releases it. Each
 * execution passes the inner command, together with a delegate that stores the result, to
 * SqlCommandRepeater.RunSqlCommand. Monitor locks belong to a thread and are reentrant. So dispose
 * an instance on the thread that created it; a second command that same thread makes on the
 * connection enters immediately instead of waiting.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Threading;

namespace jalsaRen.Core.Data
{
    /// <summary>
    /// Synchronized SQL command.
    /// </summary>
    public class SynchronizedSqlCommand : IDisposable
    {
        /// <summary>
        /// Query timeout.
        /// </summary>
        public const int QUERY_TIMEOUT = 90; // in seconds, this is default case for queries
        public const int DOUBLE_QUERY_TIMEOUT = 180; //special case for groupedItemList procedure/query
        public const int INDEFINITE_TIMEOUT = 0; // indefinite

        #region Members

        /// <summary>
        /// Created only after the lock is taken and the connection is open.
        /// </summary>
        private readonly SqlCommand sqlCommand;
        private readonly SqlConnection sqlConnection;

        #endregion //Members

        #region Properties

        public CommandType CommandType
        {
            get
            {
                return sqlCommand.CommandType;
            }
            set
            {
                sqlCommand.CommandType = value;
            }
        }

        public String CommandText
        {
            get
            {
                return sqlCommand.CommandText;
            }
            set
            {
                sqlCommand.CommandText = value;
            }
        }

        public SqlTransaction Transaction
        {
            get
            {
                return sqlCommand.Transaction;
            }
            set
            {
                sqlCommand.Transaction = value;
            }
        }

        public SqlParameterCollection Parameters
        {
            get
            {
                return sqlCommand.Parameters;
            }
        }

        public Int32 CommandTimeout
        {
            get
            {
                return sqlCommand.CommandTimeout;
            }
            set
            {
                sqlCommand.CommandTimeout = value;
            }
        }

        /// <summary>
        /// Exposes the connection that this instance holds locked.
        /// </summary>
        public SqlConnection Connection
        {
            get { return sqlConnection; }
        }

        #endregion //Properties

        #region Constructors

        /// <summary>
        /// Initializes a new command instance.
        /// </summary>
        /// <param name="sqlConnection">An open SqlConnection</param>
        public SynchronizedSqlCommand(SqlConnection sqlConnection)
            : this(sqlConnection, null)
        {
        }

        /// <summary>
        /// Initializes a new command instance.
        /// </summary>
        /// <param name="sqlConnection">An open SqlConnection</param>
        /// <param name="cmdText">Text of Transact-SQL command</param>
        public SynchronizedSqlCommand(SqlConnection sqlConnection, String cmdText)
        {
            if (sqlConnection == null)
            {
                throw new ArgumentNullException("sqlConnection");
            }
            this.sqlConnection = sqlConnection;

            // The wait is given in milliseconds: 90 * 1000 = 90000 ms. The command text is put
            // into the timeout message.
            if (!Monitor.TryEnter(this.sqlConnection, QUERY_TIMEOUT * 1000))
            {
                throw new TimeoutException("Cannot acquire lock to execute the following command: " +
                    Environment.NewLine + cmdText);
            }

            // Only the Closed state triggers Open; a connection in any other state is used as it
            // is.
            if (this.sqlConnection.State == ConnectionState.Closed)
            {
                try
                {
                    this.sqlConnection.Open();
                }
                catch
                {
                    // Dispose never runs when the constructor throws, so the lock has to be
                    // released here before rethrowing.
                    Monitor.Exit(this.sqlConnection);
                    throw;
                }
            }

            // The timeout and command type are only defaults; callers can change them through the
            // properties before executing.
            sqlCommand = new SqlCommand(cmdText, this.sqlConnection);
            sqlCommand.CommandTimeout = QUERY_TIMEOUT;
            sqlCommand.CommandType = CommandType.Text;
        }

        /// <summary>
        /// Initializes a new command instance.
        /// </summary>
        /// <param name="sqlConnection">An open SqlConnection</param>
        /// <param name="cmdText">Text of Transact-SQL command</param>
        /// <param name="commandType">Command type (text or StoredProcedure)</param>
        public SynchronizedSqlCommand(SqlConnection sqlConnection, String cmdText, CommandType commandType)
            : this(sqlConnection, cmdText)
        {
            sqlCommand.CommandType = commandType;
        }

        #endregion //Constructors

        #region Public methods

        public virtual Object ExecuteScalar()
        {
            Object result = null;
            // The lambda writes the outer variable, so the command's result is what this method
            // returns.
            SqlCommandRepeater.RunSqlCommand(sqlCommand, () => result = sqlCommand.ExecuteScalar());

            return result;
        }

        public virtual Int32 ExecuteNonQuery()
        {
            // Stays -1 if the delegate never assigns it.
            var result = -1;
            SqlCommandRepeater.RunSqlCommand(sqlCommand, () => result = sqlCommand.ExecuteNonQuery());

            return result;
        }

        public virtual SqlDataReader ExecuteReader()
        {
            return ExecuteReader(CommandBehavior.Default);
        }

        /// <summary>
        /// The reader is returned while the connection lock is still held. Finish and close it
        /// before disposing this command, because Dispose lets other threads use the connection.
        /// </summary>
        public virtual SqlDataReader ExecuteReader(CommandBehavior cmdBehavior)
        {
            SqlDataReader reader = null;
            SqlCommandRepeater.RunSqlCommand(sqlCommand, () => reader = sqlCommand.ExecuteReader(cmdBehavior));

            return reader;
        }

        public virtual void Fill(DataSet dataSet)
        {
            if (dataSet == null)
            {
                throw new ArgumentNullException("dataSet");
            }

            // For SqlDataAdapter, a start of 0 and a maximum of 0 mean all rows from the first
            // one. "Table" is the source table name.
            Fill(dataSet, 0, 0, "Table");
        }

        public virtual void Fill(DataSet dataSet, string srcDataTable)
        {
            if (dataSet == null)
            {
                throw new ArgumentNullException("dataSet");
            }

            if (string.IsNullOrEmpty(srcDataTable))
            {
                throw new ArgumentNullException("srcDataTable");
            }

            Fill(dataSet, 0, 0, srcDataTable);
        }

        public virtual void Fill(DataSet dataSet, int startRecord, int maxRecords, string srcDataTable)
        {
            if (dataSet == null)
            {
                throw new ArgumentNullException("dataSet");
            }

            if (string.IsNullOrEmpty(srcDataTable))
            {
                throw new ArgumentNullException("srcDataTable");
            }

            // The adapter wraps this instance's command and is disposed once the fill returns or
            // throws.
            using (var da = new SqlDataAdapter(sqlCommand))
            {
                SqlCommandRepeater.RunSqlCommand(sqlCommand, () => da.Fill(dataSet, startRecord, maxRecords, srcDataTable));
            }
        }

        /// <summary>
        /// Takes no lock, so another thread can call it while an execution runs.
        /// </summary>
        public virtual void Cancel()
        {
            sqlCommand.Cancel();
        }
        #endregion //Public methods

        #region IDisposable Members

        /// <summary>
        /// Call this exactly once, on the creating thread. Monitor.Exit throws
        /// SynchronizationLockException when that thread no longer holds the lock.
        /// </summary>
        public void Dispose()
        {
            if (sqlCommand != null)
            {
                Monitor.Exit(sqlConnection);
                sqlCommand.Dispose();
            }
        }

        #endregion
    }
}
