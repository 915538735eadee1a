using System;
using System.Data.SqlClient;

namespace jalsaRen.Core.Data
{
    /// <summary>
    /// Connection parameters parser
    /// </summary>
    public class ConnectionStringParser
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectionStringParser"/> class.
        /// </summary>
        /// <param name="connectionString">Connection string to parse</param>
        public ConnectionStringParser(string connectionString)
        {
            if (string.IsNullOrEmpty(connectionString))
            {
                throw new ArgumentNullException(nameof(connectionString));
            }

            this.ConnectionString = connectionString;
            // SqlConnectionStringBuilder throws ArgumentException for unknown keywords or a
            // malformed string.
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(connectionString);
            this.ServerName = builder.DataSource;
            this.DatabaseName = builder.InitialCatalog;
            this.UserName = builder.UserID;
            this.Password = builder.Password;
            // IsLocalDbInstance also sets IsDataSourceNamedPipe as a side effect.
            this.IsLocalDb = this.IsLocalDbInstance(builder.DataSource);
            this.IsLocalInstance = this.IsLocalDb;
            this.IntegratedSecurity = builder.IntegratedSecurity;

            // default values
            this.ServiceName = "MSSQLSERVER";
            this.ServerInstanceName = string.Empty;

            // Example: "srv\\INST" gives ServerInstanceName "INST", ServiceName "MSSQL$INST" and a
            // local check on "srv". For "(localdb)\\X" the service name stays at its default and
            // IsLocalInstance stays true. Only the first two segments are used.
            if (builder.DataSource.Contains("\\"))
            {
                string[] items = builder.DataSource.Split('\\');

                this.ServerInstanceName = items[1];

                if (!this.IsLocalDb)
                {
                    this.ServiceName = $@"MSSQL${this.ServerInstanceName}";
                    this.IsLocalInstance = this.IsInstanceLocal(items[0]);
                }
            }
            else
            {
                // Without an instance, only ".", "localhost" or the machine name count as local,
                // compared case-insensitively.
                this.IsLocalInstance = this.IsInstanceLocal(builder.DataSource);
            }
        }

        private bool IsInstanceLocal(string serverName)
        {
            return serverName.Equals(".", StringComparison.InvariantCultureIgnoreCase) ||
                   serverName.Equals("localhost", StringComparison.InvariantCultureIgnoreCase) ||
                   serverName.Equals(Environment.MachineName, StringComparison.InvariantCultureIgnoreCase);
        }

        private bool IsLocalDbInstance(string dataSource)
        {
            // The prefix is compared case-insensitively, so "(LocalDB)\\x" matches too.
            if (dataSource.StartsWith(@"(localdb)\", StringComparison.InvariantCultureIgnoreCase))
            {
                return true;
            }

            if (dataSource.StartsWith(@"np:\\.\pipe\LOCALDB#", StringComparison.InvariantCultureIgnoreCase))
            {
                // The assignment yields true, so this both records the pipe format and returns
                // true.
                return this.IsDataSourceNamedPipe = true;
            }

            return false;
        }

        /// <summary>
        /// Returns connection string set in the object initializer
        /// </summary>
        public string ConnectionString { get; }

        /// <summary>
        /// Determines whether to use integrated security or not
        /// </summary>
        public bool IntegratedSecurity { get; private set; }

        /// <summary>
        /// Sql Server name including instance if exists
        /// </summary>
        public string ServerName { get; private set; }

        /// <summary>
        /// Sql Server service name
        /// </summary>
        public string ServiceName { get; private set; }

        /// <summary>
        /// Sql Server name
        /// </summary>
        public string ServerInstanceName { get; private set; }

        /// <summary>
        /// Sql Server database name
        /// </summary>
        public string DatabaseName { get; private set; }

        /// <summary>
        /// User name
        /// </summary>
        public string UserName { get; private set; }

        /// <summary>
        /// User password
        /// </summary>
        public string Password { get; private set; }

        /// <summary>
        /// If the connection is localdb instance
        /// </summary>
        public bool IsLocalDb { get; private set; }

        /// <summary>
        /// If the instance is a local sql instance
        /// </summary>
        public bool IsLocalInstance { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the data source is in the following format: np:\\.\pipe\LOCALDB#SOMEIDENTIFIER\tsql\query
        /// </summary>
        public bool IsDataSourceNamedPipe { get; private set; }
    }
}
