using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Threading;

namespace jalsaRen.Core.Data
{
    /// <summary>
    /// SQL connection pool which manages SqlDataSource connections
    /// The main purpose of this object is to ensure that there's only one
    /// open connection in one thread at any time. It also handles situations
    /// when working with temporary threads like looping over search results.
    /// </summary>
    public class SqlConnectionPool: DisposableObject
    {
        /// <summary>
        /// Set after the constructor's own CreateNewConnection call; GetConnection reads it later
        /// to build connections for other threads.
        /// </summary>
        private string ConnectionString { get; set; }

        /// <summary>
        /// Keyed by Thread, so each thread holds at most one connection. Entries of finished
        /// threads are removed only when a new connection is created or when the pool is disposed.
        /// </summary>
        private readonly Dictionary<Thread, SqlConnection> connections = new Dictionary<Thread, SqlConnection>(10);

        /// <summary>
        /// Constructor which initializes connection for the current thread
        /// </summary>
        /// <param name="connectionString"></param>
        public SqlConnectionPool(string connectionString)
        {
            // Registers a connection for the constructing thread straight away, so that thread's
            // first GetConnection finds it.
            CreateNewConnection(connectionString);
            ConnectionString = connectionString;
        }

        /// <summary>
        /// Destructor is here to ensure that disposed all unsused items which haven't been catched by GC
        /// </summary>
        ~SqlConnectionPool()
        {
            Dispose(false);
        }

        /// <summary>
        /// Returns the calling thread's connection. A stored instance with an empty
        /// ConnectionString is treated as disposed and replaced. Returns null if the pool was
        /// disposed while this thread waited for the lock.
        /// </summary>
        public SqlConnection GetConnection()
        {
            if (Disposed)
            {
                throw new InvalidOperationException("SqlConnectionPool has been already disposed");
            }

            SqlConnection connection;

            // The thread's own entry is read under the lock too, because another thread may be
            // changing the dictionary.
            lock (connections)
            {
                if ((connections.TryGetValue(Thread.CurrentThread, out connection)) && (!string.IsNullOrEmpty(connection.ConnectionString)))
                {
                    return connection;
                }

                // A stale instance must be removed before CreateNewConnection, because
                // Dictionary.Add throws on a duplicate thread key.
                if (connection != null)
                {
                    connections.Remove(Thread.CurrentThread);

                    connection.Dispose();
                    connection = null;
                }

                // Because the disposing process can be lenghty, we need to 
                // check if the current pool instance is not already disposed.
                // Because of the lock statement, the dispose method
                // will be executed only after current thread is done with its task
                if (Disposed)
                {
                    return null;
                }
                connection = CreateNewConnection(ConnectionString);

                return connection;
            }
        }

        /// <summary>
        /// Creates a new SQL connection for the current thread
        /// </summary>
        /// <param name="connectionString"></param>
        /// <returns>Instance of the initalized connection object</returns>
        private SqlConnection CreateNewConnection(string connectionString)
        {
            // Dead-thread cleanup runs before every add. Connections of finished threads are
            // therefore released only when some thread needs a new connection, or on Dispose.
            CloseConnectionsOfDeadThreads();

            SqlConnection connection = new SqlConnection(connectionString);
            connections.Add(Thread.CurrentThread, connection);

            return connection;
        }

        /// <summary>
        /// Iterates through the current dictionary of connections and tries to close
        /// all connections which are attached to a dead thread.
        /// </summary>
        private void CloseConnectionsOfDeadThreads()
        {
            if (connections.Count == 0)
            {
                return;
            }

            lock (connections)
            {
                // The keys are copied because removing entries while enumerating the dictionary
                // would throw.
                Thread[] threads = connections.Keys.ToArray();

                foreach (Thread thread in threads)
                {
                    if (thread.IsAlive)
                    {
                        continue;
                    }

                    CloseConnection(connections[thread]);

                    connections.Remove(thread);
                }
            }
        }

        /// <summary>
        /// Closes the connection instance (and therefore the underlying SQL connection!) in the current 
        /// thread and removes it from the pool.
        /// </summary>
        public void DisposeCurrentThreadConnection()
        {
            SqlConnection connection;

            lock (connections)
            {
                // A thread that never asked for a connection has nothing to close.
                if (!connections.TryGetValue(Thread.CurrentThread, out connection))
                {
                    return;
                }

                CloseConnection(connection);
                connections.Remove(Thread.CurrentThread);
            }
        }

        /// <summary>
        /// Frees all connections and handles other custom disposing of this object
        /// </summary>
        /// <param name="disposing">True if called from Dispose(), false if called from destructor</param>
        protected override void Dispose(bool disposing)
        {
            // Only the disposing thread's connection and those of dead threads are closed here.
            // Connections of other live threads stay in the dictionary. The finalizer path touches
            // no managed objects.
            if (disposing && connections.Count > 0)
            {
                lock (connections)
                {
                    DisposeCurrentThreadConnection();
                    CloseConnectionsOfDeadThreads();
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Ends all connections held by this object
        /// </summary>
        private void CloseAllConnections()
        {
            foreach (var connection in connections.Values)
            {
                if (connection != null)
                {
                    CloseConnection(connection);
                }
            }

            connections.Clear();
        }

        /// <summary>
        /// Closes a Sql connection
        /// </summary>
        /// <param name="connection"></param>
        private void CloseConnection(SqlConnection connection)
        {
            try
            {
                // Only open connections are closed, but the Dispose in finally runs in every case,
                // including when Close throws.
                if (connection.State == System.Data.ConnectionState.Open)
                {
                    connection.Close();
                }
            }
            catch (Exception ex)
            {
                Logger.LogError("Unable to close active connection", ex);
            }
            finally
            {
                // Everytime Dispose is called, a connection instance is broken, so GetConnection method cannot use it any more.
                // So after closing it, we have to call Dispose as well to ensure the instance is not treated as valid in the
                // GetConnection method, so will be flagged for removal from the pool
                connection.Dispose();
            }
        }
    }
}
