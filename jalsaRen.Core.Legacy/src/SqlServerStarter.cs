/*
 * Decides at construction, from the parsed connection string, whether the server is a LocalDB
 * instance or a service, and then routes IsStartRequired and Start either to LocalDbManager or to
 * a ServiceStarter.
 */
using jalsaRen.Core.Data;
using jalsaRen.Core.WmiWrapper;

namespace jalsaRen.Core
{
    public class SqlServerStarter
    {
        private readonly ConnectionStringParser connectionStringParser;

        private readonly ServiceStarter serviceStarter;

        private readonly bool isLocalDb;

        public SqlServerStarter(string connectionString)
        {
            this.connectionStringParser = new ConnectionStringParser(connectionString);
            this.isLocalDb = this.connectionStringParser.IsLocalDb;
            if (!this.isLocalDb)
            {
                // Left null for LocalDB; only the non-LocalDB branches below use it.
                this.serviceStarter = new ServiceStarter(this.connectionStringParser.ServiceName);
            }
        }

        public bool IsStartRequired()
        {
            if (this.isLocalDb)
            {
                return !LocalDbManager.IsLocalDbInstanceRunning(this.connectionStringParser.ServerInstanceName);
            }

            return this.serviceStarter.IsStartRequired();
        }

        public bool Start()
        {
            if (this.isLocalDb)
            {
                // Creation is attempted before starting; if it fails, false is returned without a
                // start attempt.
                if (!LocalDbManager.TryCreateInstance(this.connectionStringParser.ServerInstanceName))
                {
                    return false;
                }

                return LocalDbManager.StartLocalDbInstance(this.connectionStringParser.ServerInstanceName);
            }

            return this.serviceStarter.Start();
        }
    }
}
