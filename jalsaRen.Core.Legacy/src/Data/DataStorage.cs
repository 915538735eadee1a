/*
 * Static entry points for locating, creating and checking the SQL Server database behind the local
 * item store. Most methods read or write ApplicationSettings, which holds the shared connection
 * string, user name, unique id and synchronization flags, and hand the real work to
 * MSSQLItemStore. The database name is derived from user name and unique id through
 * GetDatabaseName, so CheckAndInitializeDatabase, BuildNewConnectionString and DatabaseName agree
 * on the same name. ChangeDatabase prepares settings that the parameterless
 * CheckAndInitializeDatabase then reads; that method creates the database when needed, stores the
 * validated connection string and resets synchronization state for a newly created database.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using jalsaRen.Core.Data.Permissions;
using jalsaRen.Core.Exceptions;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.MSSQLDataInterface;

namespace jalsaRen.Core.Data
{
	public static class DataStorage
	{
		private const string CACHED_DATA_INTERFACE_ASSEMBLY_NAME = "jalsaRen.Core.CachedDataInterface.dll";
		private const string CACHED_ITEM_STORE_TYPE_NAME = "jalsaRen.Core.CachedDataInterface.CachedItemStore";

		/// <summary>
		/// Uses the connection string stored in ApplicationSettings; the overload below throws
		/// InvalidOperationException when it is null or empty.
		/// </summary>
		public static MSSQLItemStore CreateLocalItemStore(SqlDatabaseInitializationInformation initializationInfo = null, string userName = null)
		{
			return CreateLocalItemStore(ApplicationSettings.DatabaseConnectionString, initializationInfo, userName);
		}

		public static MSSQLItemStore CreateLocalItemStore(string databaseConnectionString, SqlDatabaseInitializationInformation initializationInfo = null, string userName = null)
		{
			string connectionString = databaseConnectionString;

			if (string.IsNullOrEmpty(databaseConnectionString))
			{
				throw new InvalidOperationException("DatabaseConnectionString not defined");
			}

			return new MSSQLItemStore(connectionString, initializationInfo, userName);
		}

		/// <summary>
		///     Tries the connection to server.
		/// </summary>
		public static bool TryConnectionToServer(int maxRetryCount = 3)
		{
			// Only a SqlException with Number -2, the client timeout code, is retried; any other
			// SQL error propagates. Example: with the default of 3 and three timeouts in a row,
			// the loop ends and false is returned; a maxRetryCount of 0 or less returns false
			// without trying.
			var retryCount = 0;

			while (retryCount < maxRetryCount)
			{
				try
				{
					return CheckConnectionToServer();
				}
				catch (SqlException ex)
				{
					if (ex.Number != -2)
					{
						throw;
					}

					retryCount++;
				}
			}

			return false;
		}

		/// <summary>
		/// Provera postojanja baze
		/// </summary>
		public static bool CheckConnectionToServer()
		{
			// Returns true or throws: opening the store is the check itself, and the store is
			// disposed straight away.
			using (var localStore = MSSQLItemStore.CreateStoreAndCheckConnection(ApplicationSettings.DatabaseConnectionString, true))
			{
				return true;
			}
		}

		/// <summary>
		/// Loads the cached data interface assembly from the install path by its assembly name and
		/// creates the store type through reflection; the object array has to match that type's
		/// constructor parameters in this order: outlookSave, connection string, user name, client
		/// version.
		/// </summary>
		public static IUserLicenseLocalItemStore CreateCachedItemStore(bool outlookSave = true, string databaseConnectionString = null, string userName = null, string clientVersion = null)
		{
			var interfaceAssemblyName = ReflectionHelper.GetAssemblyName(Path.Combine(ApplicationSettings.InstallPath, CACHED_DATA_INTERFACE_ASSEMBLY_NAME));
			Assembly interfaceAssembly = Assembly.Load(interfaceAssemblyName.FullName);

			if (interfaceAssembly == null)
			{
				throw new InvalidOperationException("Unable to load CachedDataInterface assembly");
			}

			return (IUserLicenseLocalItemStore) interfaceAssembly.CreateInstance(CACHED_ITEM_STORE_TYPE_NAME,
				false, BindingFlags.CreateInstance, null, new object[] {outlookSave, databaseConnectionString, userName, clientVersion},
				null, null);
		}

		public static void NotifyAboutDataUpdate()
		{
			ApplicationSettings.RefreshLastUpdate();
		}

		/// <summary>
		/// Provera postojanja baze i ako je ima poziva funkciju za upadate
		/// ako baza ne postoji kreira je i iimportuje struktur.
		/// </summary>
		/// <remarks>
		/// Funkcija vraca true ukoliko je za uspesan rezultat jer se pretpostavlja da bi funkcija izlazila kada pukne kreiranje baze.
		/// </remarks>
		public static bool CheckAndInitializeDatabase(string connectionString, string userName, string uniqueId, bool recreateDatabase,
			out string validConnectionString, out bool databaseCreated)
		{
			if (string.IsNullOrEmpty(connectionString)) throw new ArgumentNullException("connectionString");
			if (string.IsNullOrEmpty(userName)) throw new ArgumentNullException("userName");

			// The outputs are set before the try, so a caught failure leaves them null and false.
			validConnectionString = null;
			databaseCreated = false;
			try
			{
				// The longer timeout applies only to the creation step; it is removed again before
				// the connection string is handed back.
				var sqlParser = new SqlConnectionStringBuilder(connectionString)
				{
					ConnectTimeout = 90 //we need longer connection timeout than default 15s
				};

				var databaseName = GetDatabaseName(userName, uniqueId);

				// CreateNewDatabase supplies the connection string to use from here on, and its
				// return value says whether a new database was made.
				databaseCreated = MSSQLItemStore.CreateNewDatabase(sqlParser.ConnectionString, databaseName, out validConnectionString, recreateDatabase);

				// Get latest connection string
				sqlParser.ConnectionString = validConnectionString;
				sqlParser.Remove("Connect Timeout");
				validConnectionString = sqlParser.ConnectionString;

				using (var store = MSSQLItemStore.CreateStoreAndCheckConnection(validConnectionString, false))
				{
					if (new ConnectionStringParser(validConnectionString).IsLocalDb)
					{
						store.PreventLocalDbAutoShutdown();
					}

					// The translate function is created only once settings say the database
					// structure exists.
					if (ApplicationSettings.DatabaseStructureCreated)
					{
						store.CreateTranslateFunction();
					}

					return true;//database created or already exists
				}
			}
			catch (UnsupportedSqlServerException ex)
			{
				Debug.WriteLine(ex.ToString());
				throw;
			}

			catch (Exception ex)
			{
				Logger.LogError("Could not connect to the database", ex);
			}

			return false;
		}

		public static bool CheckAndInitializeDatabase()
		{
			string validConnectionString;
			bool databaseCreated;
			// Without a stored connection string nothing is checked and settings stay untouched.
			if (ApplicationSettings.DatabaseConnectionString == null)
			{
				return false;
			}
			if (!CheckAndInitializeDatabase(ApplicationSettings.DatabaseConnectionString, ApplicationSettings.UserName,
				ApplicationSettings.UniqueId, ApplicationSettings.RecreateDatabase, out validConnectionString, out databaseCreated))
			{
				return false;
			}

			// A database created by this call gets its synchronization state reset, so the next
			// synchronization starts from the beginning.
			if (databaseCreated)
			{
				ForceInitialSynchronization();
			}

			// Settings are written only after success: the stored connection string becomes the
			// validated one and any pending recreate request is cleared.
			ApplicationSettings.DatabaseConnectionString = validConnectionString;
			ApplicationSettings.RecreateDatabase = false;

			return true;
		}

		public static string DatabaseName
		{
			get { return GetDatabaseName(ApplicationSettings.UserName, ApplicationSettings.UniqueId); }
		}

		public static string GetDatabaseName(string userName, string uniqueId)
		{
			if (string.IsNullOrEmpty(userName)) throw new ArgumentNullException("userName");
			// Example: user "jan" with uniqueId "7" gives "jalsaRen_jan_7"; an empty uniqueId
			// gives "jalsaRen_jan".
			return "jalsaRen_" + userName + Core.Utility.IsNullOrEmpty(string.Empty, "_", uniqueId);
		}

		/// <summary>
		/// Server name as chosen or typed by the user, without surrounding spaces; an empty name
		/// stands for the default local instance ".".
		/// </summary>
		public static string ParseServerName(string serverName)
		{
			return string.IsNullOrWhiteSpace(serverName) ? "." : serverName.Trim();
		}

		public static IList<string> GetDatabasesNames(string server, string userName, string userPassword)
		{
			return MSSQLItemStore.GetDatabasesNames(server, userName, userPassword);
		}

		/// <summary>
		///     Checks the database connection.
		/// </summary>
		/// <param name="server">The server.</param>
		/// <param name="database">The database.</param>
		/// <param name="userName">Name of the user.</param>
		/// <param name="userPassword">The user password.</param>
		/// <param name="supressDatabaseExistsCheck">
		///     if set to <c>true</c> [supress database exists check].
		/// </param>
		/// <param name="recreateDatabase">if set to <c>true</c> [recreate database].</param>
		/// <param name="databaseWasCreated">if set to <c>true</c> [database was created].</param>
		/// <param name="result">The result.</param>
		public static string CheckDatabaseConnection(string server, string database, string userName, string userPassword, bool supressDatabaseExistsCheck, bool recreateDatabase,
			out bool databaseWasCreated, out DbConnectionCheckResult result)
		{
			SqlDbConnectionCheckResult resultSql;
			string sqlResult = MSSQLItemStore.CheckDatabaseConnection(server, database, userName, userPassword, supressDatabaseExistsCheck, recreateDatabase, out databaseWasCreated,
				out resultSql);
			// Maps the SQL-specific result one to one onto the general enum; any value without its
			// own case becomes UnknownError.
			switch (resultSql)
			{
				case SqlDbConnectionCheckResult.OperationSucceed:
					result = DbConnectionCheckResult.OperationSucceed;
					break;

				case SqlDbConnectionCheckResult.LoginFailed:
					result = DbConnectionCheckResult.LoginFailed;
					break;

				case SqlDbConnectionCheckResult.LoginFailedAccountDisabled:
					result = DbConnectionCheckResult.LoginFailedAccountDisabled;
					break;

				case SqlDbConnectionCheckResult.LoginFailed2Database:
					result = DbConnectionCheckResult.LoginFailed2Database;
					break;

				case SqlDbConnectionCheckResult.LoginFailed2DefaultDatabase:
					result = DbConnectionCheckResult.LoginFailed2DefaultDatabase;
					break;

				case SqlDbConnectionCheckResult.CreateDatabaseForbidden:
					result = DbConnectionCheckResult.CreateDatabaseForbidden;
					break;

				case SqlDbConnectionCheckResult.CreateDatabaseFailedAlreadyExists:
					result = DbConnectionCheckResult.CreateDatabaseFailedAlreadyExists;
					break;

				case SqlDbConnectionCheckResult.CreateDatabaseFailedDbFilesExists:
					result = DbConnectionCheckResult.CreateDatabaseFailedDbFilesExists;
					break;

				case SqlDbConnectionCheckResult.UnknownError:
					result = DbConnectionCheckResult.UnknownError;
					break;

				default:
					result = DbConnectionCheckResult.UnknownError;
					break;
			}
			return sqlResult;
		}

		public static void ChangeDatabase(string username, string uniqueId)
		{
			// Points settings at a database with a new name on the same server and login, then
			// clears the structure flag, last change id and synchronized flag so that database is
			// initialized and synchronized from scratch.
			ApplicationSettings.DatabaseConnectionString = BuildNewConnectionString(username, uniqueId);
			ApplicationSettings.DatabaseStructureCreated = false;
			ApplicationSettings.LastChangeId = 0;
			ApplicationSettings.Synchronized = false;
			// The recreate request depends on the unique id already stored in settings, not on the
			// uniqueId argument.
			if (string.IsNullOrEmpty(ApplicationSettings.UniqueId))
			{
				ApplicationSettings.RecreateDatabase = true;
			}
		}

		public static string BuildNewConnectionString(string username, string uniqueId)
		{
			// Server, login and password come from the current stored connection string; only the
			// database name changes.
			var sqlParser = new ConnectionStringParser(ApplicationSettings.DatabaseConnectionString);
			return GetDatabaseConnectionString(sqlParser.ServerName, GetDatabaseName(username, uniqueId), sqlParser.UserName, sqlParser.Password);
		}

		public static string GetDatabaseConnectionString(string server, string database, string userName, string userPassword)
		{
			return MSSQLItemStore.GetDatabaseConnectionString(server, database, userName, userPassword);
		}

		/// <summary>
		/// Resets every synchronization marker to its start value; CheckAndInitializeDatabase calls
		/// it after creating a database.
		/// </summary>
		public static void ForceInitialSynchronization()
		{
			ApplicationSettings.Synchronized = false;
			ApplicationSettings.LastChangeId = 0;
			ApplicationSettings.LastUpdate = 0;
			ApplicationSettings.DatabaseStructureCreated = false;
		}

		public static bool DatabaseExists(string server, string userName, string userPassword, string databaseName)
		{
			return MSSQLItemStore.DatabaseExists(server, userName, userPassword, databaseName);
		}
	}
}
