/*
 * Lets only one command use a given SqlConnection at a time. The constructor takes the Monitor
 * lock on the connection object, waiting up to 90 seconds, and Dispose releases it. Each instance
 * should therefore be created in a using block and disposed on the same thread. Properties and
 * execute methods pass straight through to the inner command, which gets a 90-second timeout and
 * Text type unless the three-argument constructor overrides it.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Threading;
using jalsaRen.Core.DataInterface;
using jalsaRen.Core.Exceptions;

namespace jalsaRen.Core.MSSQLDataInterface
{
    public class SynchronizedSqlCommand : IDisposable
    {
        readonly SqlCommand sqlCommand;
        /// <summary>
        /// One value serves two timeouts: the lock wait in milliseconds (90 * 1000 = 90000) and the
        /// command timeout in seconds.
        /// </summary>
        const int QUERY_TIMEOUT = 90;	// wait 90 seconds before terminating attempt and generating error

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

        public string CommandText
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

        #endregion

        public SynchronizedSqlCommand(SqlConnection sqlConnection) : this(sqlConnection, null)
        {

        }

        public SynchronizedSqlCommand(SqlConnection sqlConnection, string cmdText)
        {
            if (sqlConnection == null)
            {
                throw new ArgumentNullException("sqlConnection");
            }

            // The lock is on the connection instance itself, so any other code locking that object
            // also contends; on time-out no command is created and no lock is held.
            if (!Monitor.TryEnter(sqlConnection, QUERY_TIMEOUT * 1000))
            {
                throw new StoreException("Cannot get access to current SQL Connection instance, operation time-out.");
            }

            sqlCommand = new SqlCommand(cmdText, sqlConnection);
            sqlCommand.CommandTimeout = QUERY_TIMEOUT;
            sqlCommand.CommandType = CommandType.Text;
        }

        public SynchronizedSqlCommand(SqlConnection sqlConnection, string cmdText, CommandType commandType) : this(sqlConnection, cmdText)
        {
            // The chained constructor has already set Text, so this assignment replaces it.
            sqlCommand.CommandType = commandType;
        }

        public object ExecuteScalar()
        {
            return sqlCommand.ExecuteScalar();
        }

        public int ExecuteNonQuery()
        {
            return sqlCommand.ExecuteNonQuery();
        }

        public SqlDataReader ExecuteReader()
        {
            // The lock stays held until Dispose, not until the returned reader is closed.
            return sqlCommand.ExecuteReader();
        }

        public void Fill(DataSet dataSet)
        {
            if (dataSet == null)
            {
                throw new ArgumentNullException("dataSet");
            }

            var da = new SqlDataAdapter(sqlCommand);
            da.Fill(dataSet);

            // A command that returns no result set, such as a plain UPDATE, leaves zero tables and
            // raises this exception.
            if (dataSet.Tables.Count == 0)
            {
                throw new lannoVelException("Returned dataset does not contain any DataTable");
            }
        }

        #region IDisposable Implementation

        public void Dispose()
        {
            if (sqlCommand != null)
            {
                // Monitor.Exit throws unless the current thread owns the lock, so disposing on
                // another thread fails.
                Monitor.Exit(sqlCommand.Connection);

                sqlCommand.Dispose();
            }
        }

        #endregion
    }
}
