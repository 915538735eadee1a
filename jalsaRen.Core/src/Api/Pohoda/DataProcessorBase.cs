/*
 * Runs SQL queries against a Pohoda database and returns each result as a DataTable. QueryData is
 * the entry point: it checks the settings, opens a connection from GetConnection, runs the query
 * through GetData, and logs and rethrows any failure. When the database name ends in "mdb", the
 * connection goes to the configured SQL Server instead. Before each query in that case, the server
 * must have Ad Hoc Distributed Queries enabled, and the query is translated by
 * AccessDatabaseHelper. A successful check is remembered in a static flag, so the server settings
 * are read at most until one check passes in the process.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using jalsaRen.Core.Api.Pohoda.ExportProcessors.Helpers;
using jalsaRen.Core.Api.Pohoda.Interfaces;
using jalsaRen.Core.Exceptions;

namespace jalsaRen.Core.Api.Pohoda
{
    public class DataProcessorBase
    {
        /// <summary>
        /// Read through ExecuteScalar; the returned Value is converted to a boolean, so 0 counts as
        /// disabled.
        /// </summary>
        private const string AD_HOC_DISTRIBUTED_QUERIES_CONFIGURATION_STATUS =
            "SELECT Value FROM sys.configurations WHERE name = 'Ad Hoc Distributed Queries'";
        /// <summary>
        /// {0} becomes 1 or 0. The ad hoc option is an advanced option, so sp_configure accepts it
        /// only while 'show advanced options' is 1.
        /// </summary>
        private const string SET_SHOW_ADVANCED_OPTIONS_CONFIGURATION =
            "EXEC sp_configure 'show advanced options', {0}; RECONFIGURE";
        private const string SET_AD_HOC_QUERIES_CONFIGURATION =
            "EXEC sp_configure 'ad hoc distributed queries', 1; RECONFIGURE";
        /// <summary>
        /// This field is static, so it is shared by every instance and subclass. Once it is true,
        /// later checks return at once with no server round trip.
        /// </summary>
        private static bool _adHocDistributedQueriesConfigurationCheckPassed;

        protected readonly IWebServiceSettingsProvider settingsProvider;
        protected readonly string sqlServerConnectionString;
        protected readonly AccessDatabaseHelper accessDatabaseHelper;

        public DataProcessorBase(IWebServiceSettingsProvider settingsProvider)
        {
            if (settingsProvider == null)
            {
                throw new ArgumentNullException("settingsProvider");
            }

            this.settingsProvider = settingsProvider;
            this.sqlServerConnectionString = settingsProvider.ConnectionString;
            // ConnectionString is required below for both kinds of data source, even though only
            // the Access branch of GetConnection uses it.
            accessDatabaseHelper = new AccessDatabaseHelper(settingsProvider);

            if (string.IsNullOrEmpty(sqlServerConnectionString))
            {
                throw new InvalidOperationException("ConnectionString must be supplied");
            }
        }

        protected SqlConnection GetConnection()
        {
            // For an .mdb source, the SQL Server from ConnectionString runs the translated query.
            // Pooling is off in both branches, so closing a connection ends its server session.
            if (IsDataSourceAccessDatabase())
            {
                var stringBuilder = new SqlConnectionStringBuilder(sqlServerConnectionString)
                                        {
                                            Pooling = false
                                        };

                return new SqlConnection(stringBuilder.ToString());
            }

            var dataSource = settingsProvider.PohodaDatabaseLocation;
            var userID = settingsProvider.PohodaDatabaseLoginName;
            var password = settingsProvider.PohodaDatabasePassword;

            var newBuilder = new SqlConnectionStringBuilder
                                 {
                                     DataSource = dataSource,
                                     InitialCatalog = settingsProvider.PohodaDatabaseName,
                                     Pooling = false
                                 };

            // Either a login name or a password switches to SQL authentication. For example, name
            // "sa" with an empty password logs in as "sa" with an empty password. Windows
            // integrated security is used only when both are empty.
            if (!string.IsNullOrEmpty(userID) || !string.IsNullOrEmpty(password))
            {
                newBuilder.UserID = userID;
                newBuilder.Password = password;
            }
            else
            {
                newBuilder.IntegratedSecurity = true;
            }

            return new SqlConnection(newBuilder.ToString());
        }

        protected DataTable QueryData(string query)
        {
            // Both values are checked before any connection is made, including for Access sources,
            // where GetConnection does not use the location.
            if (string.IsNullOrEmpty(settingsProvider.PohodaDatabaseName))
            {
                throw new InvalidOperationException("Database name is not set");
            }

            if (string.IsNullOrEmpty(settingsProvider.PohodaDatabaseLocation))
            {
                throw new InvalidOperationException("Database location is not set");
            }

            using (var connection = GetConnection())
            {
                try
                {
                    connection.Open();

                    // The check runs on the opened connection before the translated query. A
                    // disabled option therefore surfaces as
                    // SqlAdHocDistributedQueriesDisabledException rather than as a failure of the
                    // query itself.
                    if (IsDataSourceAccessDatabase())
                    {
                        CheckAdHocDistributedQueriesConfiguration(connection);
                        query = accessDatabaseHelper.TranslateQuery(query);
                    }

                    return GetData(connection, query);
                }
                catch (SqlAdHocDistributedQueriesDisabledException)
                {
                    // This exception passes through unlogged. Every other exception is logged and
                    // then rethrown unchanged.
                    throw;
                }
                catch (Exception exception)
                {
                    Logger.LogError(exception.Message, exception);
                    throw;
                }
                finally
                {
                    // The connection is closed only if Open succeeded. The using block disposes it
                    // in all cases.
                    if (connection.State == ConnectionState.Open)
                    {
                        connection.Close();
                    }
                }
            }
        }

        /// <summary>
        /// The connection is already open, so Fill runs the command on it. The result table is
        /// named "PohodaData", and the timeout comes from the settings.
        /// </summary>
        private DataTable GetData(SqlConnection connection, string openRowSetQuery)
        {
            using (var command = new SqlCommand(openRowSetQuery, connection)
                                     {
                                         CommandTimeout = settingsProvider.CommandTimeout
                                     })
            using (var adapter = new SqlDataAdapter(command))
            {
                var table = new DataTable("PohodaData");
                adapter.Fill(table);

                return table;
            }
        }

        protected bool IsDataSourceAccessDatabase()
        {
            // This is a case-insensitive suffix test, so both "Data.MDB" and "datamdb" count as
            // Access sources.
            return settingsProvider.PohodaDatabaseName.ToLower().EndsWith("mdb");
        }

        /// <summary>
        /// An exception is thrown only when the option is disabled and enabling it fails. An error
        /// while reading the status is not caught here.
        /// </summary>
        protected void CheckAdHocDistributedQueriesConfiguration(SqlConnection connection)
        {
            if (_adHocDistributedQueriesConfigurationCheckPassed)
            {
                return;
            }

            if (IsAdHocDistributedQueriesConfigurationDisabled(connection) && !TryEnableAdHocDistributedQueries(connection))
            {
                throw new SqlAdHocDistributedQueriesDisabledException();
            }

            _adHocDistributedQueriesConfigurationCheckPassed = true;
        }

        private bool IsAdHocDistributedQueriesConfigurationDisabled(SqlConnection connection)
        {
            using (var command = new SqlCommand(AD_HOC_DISTRIBUTED_QUERIES_CONFIGURATION_STATUS, connection)
                                     {
                                         CommandTimeout = settingsProvider.CommandTimeout
                                     })
            {
                // If no row comes back, ExecuteScalar gives null, which Convert.ToBoolean turns
                // into false, so the option is treated as disabled. A Value of 1 gives true,
                // meaning enabled.
                return !Convert.ToBoolean(command.ExecuteScalar());
            }
        }

        private bool TryEnableAdHocDistributedQueries(SqlConnection connection)
        {
            try
            {
                // Advanced options are turned on, the ad hoc option is set, and advanced options
                // are turned off again. Any failure along the way, such as missing server
                // permissions, is logged and reported as false.
                SetAdvancedOptionsConfiguration(connection, true);
                SetAdHocQueriesConfiguration(connection);
                SetAdvancedOptionsConfiguration(connection, false);
                return true;
            }
            catch (Exception ex)
            {
                Logger.LogError(ex.Message, ex);
                return false;
            }
        }

        private void SetAdHocQueriesConfiguration(SqlConnection connection)
        {
            using (var command = new SqlCommand(SET_AD_HOC_QUERIES_CONFIGURATION, connection)
                                     {
                                         CommandTimeout = settingsProvider.CommandTimeout
                                     })
            {
                command.ExecuteNonQuery();
            }
        }

        private void SetAdvancedOptionsConfiguration(SqlConnection connection, bool enabled)
        {
            using (var command = new SqlCommand(
                                     String.Format(SET_SHOW_ADVANCED_OPTIONS_CONFIGURATION, enabled ? 1 : 0), connection)
                                     {
                                         CommandTimeout = settingsProvider.CommandTimeout
                                     })
            {
                command.ExecuteNonQuery();
            }
        }
    }
}
