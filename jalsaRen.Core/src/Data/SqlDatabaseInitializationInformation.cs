namespace jalsaRen.Core.Data
{
    /// <summary> Holds information related to the creation of new database connection </summary>
    public class SqlDatabaseInitializationInformation
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SqlDatabaseInitializationInformation"/> class.
        /// </summary>
        /// <param name="deadlockPriority">SQL connection deadlock priority</param>
        /// <param name="commandTimeout">SQL connection command timeout</param>
        public SqlDatabaseInitializationInformation(int deadlockPriority = 0, int? commandTimeout = null)
        {
            // Defaults: deadlock priority 0, and a null timeout leaves the command's own default
            // in place.
            DeadlockPriority = deadlockPriority;
            CommandTimeout = commandTimeout;
        }

        /// <summary>
        /// Deadlock priority
        /// </summary>
        public int DeadlockPriority { get; private set; }

        /// <summary>
        /// Command timeout, if null, default timeout 30 seconds is set (SqlCommand.CommandTimeout)
        /// </summary>
        public int? CommandTimeout { get; private set; }
    }
}
