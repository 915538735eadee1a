/*
 * Implements an item store over a SQL Server database, including LocalDB: it keeps one pooled
 * connection per thread, builds and evolves the schema (tables, columns, generated stored
 * procedures, triggers and cache columns), and loads, saves, searches and deletes items in
 * per-folder tables. Inside a transaction started with bulk insert allowed, writes go into
 * per-folder DataTables in bulkInsertItems. Loads, searches and counts look there first, and
 * CommitTransaction flushes them with SqlBulkCopy before committing. Column metadata sits in a
 * static cache shared by all instances, and each schema change clears its table's entry under a
 * lock on that cache.
 */
using System.Linq;
using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.MSSQLDataInterface
{
	public class MSSQLItemStore : jalsaRen.Core.Data.SqlItemStoreBase<jalsaRen.Core.Data.SynchronizedSqlCommand>, jalsaRen.Core.Interfaces.IUserLicenseLocalItemStore, jalsaRen.Core.Interfaces.IUserLicenseItemStore, jalsaRen.Core.Interfaces.IItemStore, System.IDisposable, jalsaRen.Core.Interfaces.ILocalItemStore, jalsaRen.Core.Interfaces.IDatabaseTransaction, jalsaRen.Core.Interfaces.IClientVersionAwareItemStore<jalsaRen.Core.Interfaces.ILocalItemStore>, jalsaRen.Core.Interfaces.IClientVersionAwareItemStore, jalsaRen.Core.Interfaces.IClientVersionAwareItemStore<jalsaRen.Core.Interfaces.IItemStore>, jalsaRen.Core.Interfaces.IClientVersionAwareItemStore<jalsaRen.Core.Interfaces.IUserLicenseLocalItemStore>
	{
		/// <summary>
		/// Created on the first read and then reused, with this store passed to the manager.
		/// GetUpdateCachedColumnsProceduresExecutionsList later reads the backing field directly;
		/// that works only because the same method has already read this property.
		/// </summary>
		private jalsaRen.Core.Data.AdditionalFieldsManager AdditionalFieldsManager => additionalFieldsManager ?? (additionalFieldsManager = new jalsaRen.Core.Data.AdditionalFieldsManager(this));
		public static bool IsBulkInsertSupportedFolder(string folderName)
		{
			// An empty name is rejected the same way as null.
			if (string.IsNullOrEmpty(folderName))
			{
				throw new System.ArgumentNullException("folderName");
			}
			// The lookup is an exact, case-sensitive match against the static list, so buffered
			// bulk insert is refused only for those four exact folder names.
			return !_bulkInsertUnsupportedFolders.Contains(folderName);
		}
		public static bool IsCachedColumn(string columnName)
		{
			// A column counts as cached when its name starts with an underscore, as with
			// "_OfflineState" or "_af_" names. The name must have at least one character, or
			// indexing [0] throws.
			return columnName[0] == '_';
		}
		public static string GetEnableSnapshotIsolationQuery()
		{
			// A new loader reads the script on every call. The Connection getter runs it each time
			// it opens a fresh connection to a database other than master.
			return new SqlResourceLoader().Load("SnapshotIsolation.sql");
		}
		public override void CloseActiveConnection()
		{
			// Only the calling thread's pooled connection is disposed. Connections used by other
			// threads stay as they are.
			sqlConnectionPool.DisposeCurrentThreadConnection();
		}
		public override string TranslateFolderNameToTableName(string folderName)
		{
			// Folder names are used as table names unchanged, so ImportData and the schema code
			// pass folder names straight into SQL.
			return folderName;
		}
		public override System.Data.SqlClient.SqlConnection Connection
		{
			get
			{
				// The pool returns the connection kept for the calling thread. An already open
				// connection is returned at once, so the setup below runs only once per physical
				// open.
				System.Data.SqlClient.SqlConnection connection = sqlConnectionPool.GetConnection();
				if (connection.State == System.Data.ConnectionState.Open)
				{
					return connection;
				}
				// Open must come before the setup queries. ExecuteRawSql builds its command
				// through CreateCommand, which reads Connection again, and that nested read now
				// takes the early return above instead of trying to open the connection a second
				// time.
				connection.Open();
				// The snapshot-isolation script is skipped when the connection string's catalog is
				// master, the catalog used for database creation and existence checks.
				if (new jalsaRen.Core.Data.ConnectionStringParser(connectionString).DatabaseName.ToLower() != "master")
				{
					ExecuteRawSql(GetEnableSnapshotIsolationQuery());
				}
				// Servers that report a version below 10.50 are rejected with
				// UnsupportedSqlServerException on every fresh open, after the setup script has
				// already run.
				CheckSqlServerVersion(connection);
				return connection;
			}
		}
		private void CheckSqlServerVersion(System.Data.SqlClient.SqlConnection connection)
		{
			// ServerVersion is a dotted string such as "10.50.1600.1". Version compares it
			// component by component, so 10.50.1600.1 passes while 10.0.5500 fails because its
			// minor part 0 is below 50.
			System.Version sqlServerVersion = new System.Version(connection.ServerVersion);
			if (sqlServerVersion < new System.Version(10, 50))
			{
				throw new jalsaRen.Core.Exceptions.UnsupportedSqlServerException(sqlServerVersion);
			}
		}
		public override System.Guid UserGuid
		{
			get
			{
				// Looked up once through GetUserGuid and then kept for the lifetime of the store.
				if (!userGuid.HasValue)
				{
					userGuid = this.GetUserGuid();
				}
				return userGuid.Value;
			}
		}
		public override bool IsClientDatabase => true;
		/// <summary>
		/// Always the process-wide local helper instance, whatever connection this store uses.
		/// </summary>
		public jalsaRen.Core.Licence.UserLicenseHelper UserLicenseHelper => jalsaRen.Core.Licence.UserLicenseLocalHelper.Instance;
		public override jalsaRen.Core.Licence.LicenseKeyManager GetLicenseKeyManager()
		{
			return jalsaRen.Core.Licence.LicenseKeyLocalStorage.Manager;
		}
		public override string ConnectionString => connectionString;
		/// <summary>
		/// Backing field for ThrowExceptionForNonexistingColumn. It starts as true.
		/// </summary>
		private bool _throwExceptionForNonexistingColumn = true;
		/// <summary>
		/// Buffers for bulk insert, keyed by folder name or "ItemChanges". Each DataTable holds
		/// rows written in the current bulk-insert transaction that are not yet in the database.
		/// SaveItemToDatabase and UpdateItemChanges fill them; LoadItem, SearchItems,
		/// SearchItemsIdentifiers and CountItems read them; CommitTransaction and
		/// RollbackTransaction empty them.
		/// </summary>
		private readonly System.Collections.Generic.Dictionary<string, System.Data.DataTable> bulkInsertItems = new System.Collections.Generic.Dictionary<string, System.Data.DataTable>();
		public MSSQLItemStore(string connectionString, jalsaRen.Core.Data.SqlDatabaseInitializationInformation initializationInfo = null, string userName = null)
		{
			try
			{
				// The creating thread's id is recorded because the Transaction property hands out
				// the active transaction only on this thread.
				itemStoreThread = System.Threading.Thread.CurrentThread.ManagedThreadId;
				// A LocalDB instance name is rewritten to a named pipe before parsing, and
				// MultipleActiveResultSets is then forced on. The rebuilt string is the one
				// stored, pooled and reported by ConnectionString.
				connectionString = LocalDbManager.ReplaceLocalDbInstanceWithNamedPipe(connectionString);
				System.Data.SqlClient.SqlConnectionStringBuilder builder = new System.Data.SqlClient.SqlConnectionStringBuilder(connectionString);
				SetConnectionStringDefaults(builder);
				connectionString = builder.ConnectionString;
				this.connectionString = connectionString;
				sqlConnectionPool = new jalsaRen.Core.Data.SqlConnectionPool(connectionString);
				transactionManager = new jalsaRen.Core.Data.MultiThreadTransactionManager(sqlConnectionPool);
				// Falls back to the user name from ApplicationSettings when none is passed.
				this.userName = userName ?? ApplicationSettings.UserName;
				// Without initialization info, commandTimeout stays null and CommandTimeout picks
				// its own default.
				if (initializationInfo != null)
				{
					commandTimeout = initializationInfo.CommandTimeout;
					// A non-zero priority is sent at once with SET DEADLOCK_PRIORITY. That opens
					// the constructing thread's connection during construction, and the SET
					// applies only to that session.
					SetDeadlockPriority(initializationInfo.DeadlockPriority);
				}
			}
			catch (System.Exception ex)
			{
				// The catch covers every step above, including connection failures caused by
				// SetDeadlockPriority. The password is masked in the message; connectionString
				// here is the parameter, which may already hold the normalized string.
				throw new jalsaRen.Core.Exceptions.StoreException("Error while creating MSSQLItemStore. ConnectionString: '" + RemovePasswordFromConnectionString(connectionString) + "'", ex);
			}
		}
		public override System.Data.SqlClient.SqlTransaction Transaction
		{
			get
			{
				// Threads other than the creating one always run without a transaction, even while
				// one is active on the creating thread.
				if (System.Threading.Thread.CurrentThread.ManagedThreadId != itemStoreThread)
				{
					return null;
				}
				// The transaction is returned only if it was started on the connection this thread
				// uses now, and reading Connection here may open it. After CloseActiveConnection
				// and a reopen, a transaction left on the old connection yields null.
				if (transactionManager.Transaction != null && transactionManager.Transaction.Connection == Connection)
				{
					return transactionManager.Transaction;
				}
				return null;
			}
		}
		public override void DefragmentIndexes()
		{
			try
			{
				// The whole script runs as one command, and any failure is rethrown as
				// StoreException.
				ExecuteRawSql(new SqlResourceLoader().Load("DefragmentIndexes.sql"));
			}
			catch (System.Exception innerException)
			{
				throw new jalsaRen.Core.Exceptions.StoreException("Unable to defragment indexes.", innerException);
			}
		}
		public void EnableIndexes(string folderName = null)
		{
			SqlResourceLoader loader = new SqlResourceLoader();
			// A null folder becomes the empty string; the script decides what an empty name means.
			loader.AddReplacement("$FOLDER_NAME$", folderName ?? string.Empty);
			ExecuteRawSql(loader.Load("EnableIndexes.sql"));
		}
		public void DisableIndexes(string folderName, bool onlyUnique = false)
		{
			// Unlike EnableIndexes, a folder name is required here.
			if (string.IsNullOrEmpty(folderName))
			{
				throw new System.ArgumentNullException("folderName");
			}
			SqlResourceLoader loader = new SqlResourceLoader();
			loader.AddReplacement("$FOLDER_NAME$", folderName);
			// onlyUnique enters the script text as the literal 1 or 0.
			loader.AddReplacement("$ONLY_UNIQUE$", onlyUnique ? "1" : "0");
			ExecuteRawSql(loader.Load("DisableNonClusteredIndexes.sql"));
		}
		public void EnableUpdateTriggers()
		{
			EnableOrDisableUpdateCachedColumnsTriggers(MSSQLItemStore.TriggersOperation.Enable);
		}
		public void DisableUpdateTriggers()
		{
			EnableOrDisableUpdateCachedColumnsTriggers(MSSQLItemStore.TriggersOperation.Disable);
		}
		public override void EnableConstraints(bool enable)
		{
			// WITH CHECK CHECK validates existing rows again when constraints are switched back
			// on, so enabling fails if rows written while constraints were off violate one.
			// sp_MSforeachtable runs the statement once per user table, putting each table name in
			// place of the question mark.
			if (enable)
			{
				try
				{
					ExecuteRawSql("EXEC sp_MSforeachtable \"ALTER TABLE ? WITH CHECK CHECK CONSTRAINT all\"");
				}
				catch (System.Exception innerException)
				{
					throw new jalsaRen.Core.Exceptions.StoreException("Cannot turn constraint on.", innerException);
				}
			}
			else
			{
				try
				{
					ExecuteRawSql("EXEC sp_MSforeachtable \"ALTER TABLE ? NOCHECK CONSTRAINT all\"");
				}
				catch (System.Exception innerException2)
				{
					throw new jalsaRen.Core.Exceptions.StoreException("Cannot turn constraint off.", innerException2);
				}
			}
			// CleanCache runs after either branch, and only when the ALTER succeeded, because a
			// failure throws first.
			CleanCache();
		}
		public override void CreateTable(string tableName)
		{
			try
			{
				SqlResourceLoader loader = new SqlResourceLoader();
				// The table name is pasted into the script text in place of $TABLENAME$.
				ExecuteRawSql(loader.Load("CreateTable.sql").Replace("$TABLENAME$", tableName));
			}
			catch (System.Exception innerException)
			{
				throw new jalsaRen.Core.Exceptions.StoreException("Cannot create table '" + tableName + "'", innerException);
			}
		}
		public override void CreateGroupListFunction(string tableName)
		{
			try
			{
				SqlResourceLoader loader = new SqlResourceLoader();
				ExecuteRawSql(loader.Load("DropGroupListFunction.sql").Replace("$TABLENAME$", tableName));
			}
			catch (System.Exception innerException)
			{
				throw new jalsaRen.Core.Exceptions.StoreException("Cannot create group list for table '" + tableName + "'", innerException);
			}
		}
		public override string[] CreateColumns(string folderName, jalsaRen.Core.Data.DatabaseColumn[] databaseColumns)
		{
			// Declared outside the try so the error message can name the column being handled when
			// something fails. It is still null if reading the existing columns fails first.
			string processedColumn = null;
			System.Collections.Generic.List<string> createdColumns = new System.Collections.Generic.List<string>();
			try
			{
				System.Collections.Generic.Dictionary<string, jalsaRen.Core.Data.DatabaseColumn> existingColumns = GetColumnsInfo(folderName);
				System.Collections.Generic.List<jalsaRen.Core.Data.DatabaseColumn> columnsToCreate = new System.Collections.Generic.List<jalsaRen.Core.Data.DatabaseColumn>(databaseColumns);
				// Besides the requested columns, relation-cache columns and local-only columns are
				// reconciled too, so they are created or adjusted in the same pass.
				System.Collections.Generic.List<jalsaRen.Core.Data.DatabaseColumn> relationsCachedColumns = GetRelationsCachedColumnList(folderName);
				System.Collections.Generic.List<jalsaRen.Core.Data.DatabaseColumn> localColumns = GetLocalColumnList(folderName);
				if (relationsCachedColumns != null)
				{
					columnsToCreate.AddRange(relationsCachedColumns);
				}
				if (localColumns != null)
				{
					columnsToCreate.AddRange(localColumns);
				}
				foreach (jalsaRen.Core.Data.DatabaseColumn column in columnsToCreate)
				{
					// Computed columns are skipped entirely: they are never created, renamed or
					// altered here.
					if (!column.IsComputed)
					{
						processedColumn = column.ColumnName;
						// Names match case-insensitively. SingleOrDefault throws if two existing
						// columns differ only by case, and the catch turns that into a
						// StoreException naming the column.
						string oldName = System.Linq.Enumerable.SingleOrDefault<string>(existingColumns.Keys, (string name) => processedColumn.Equals(name, System.StringComparison.InvariantCultureIgnoreCase));
						if (oldName != null)
						{
							// A case-only difference, such as existing "subject" against requested
							// "Subject", is fixed with sp_rename. Column info is then reloaded so
							// the lookup under the new name succeeds.
							if (oldName != column.ColumnName)
							{
								RenameColumn(folderName, oldName, column.ColumnName);
								existingColumns = GetColumnsInfo(folderName);
							}
							jalsaRen.Core.Data.DatabaseColumn existingColumn = existingColumns[column.ColumnName];
							string columnDefaultValue = column.DefaultValue;
							string existingColumnDefaultValue = existingColumn.DefaultValue;
							bool isNullable = column.Nullable;
							bool isNullableInDb = existingColumn.Nullable;
							string columnSqlType = column.GetFullSqlType();
							string existingColumnSqlType = existingColumn.GetFullSqlType();
							int columnPrecision = column.Precision;
							int existingColumnPrecision = existingColumn.Precision;
							// There are four independent reasons to change a column: different
							// default text, different full SQL type (ignoring case), different
							// nullability (never for RelationTypeID), and different precision
							// where the type supports it.
							bool isDefaultValueUpdateNeeded = existingColumnDefaultValue != columnDefaultValue;
							bool isSqlTypeUpdatedNeeded = !existingColumnSqlType.Equals(columnSqlType, System.StringComparison.InvariantCultureIgnoreCase);
							bool isNullableUpdateNeeded = isNullableInDb != isNullable && !IgnoreNullableChange(processedColumn);
							bool precisionUpdateNeeded = existingColumnPrecision != columnPrecision && column.SupportsPrecision();
							// Any change first drops the column's foreign keys and indexes,
							// because SQL Server refuses to alter a column that an index or
							// foreign key depends on.
							if (precisionUpdateNeeded || isSqlTypeUpdatedNeeded || isDefaultValueUpdateNeeded || isNullableUpdateNeeded)
							{
								DropForeignKeys(folderName, column);
								DropIndexesOnColumn(folderName, column.ColumnName);
							}
							// This path handles widening: a type or precision change, or NOT NULL
							// turning into NULL. A bound default is dropped first, and
							// isDefaultValueUpdateNeeded is recomputed so the wanted default is
							// added again below. The column is then altered with forceNullable.
							// Example: NVARCHAR(50) NULL with no default, requested as
							// NVARCHAR(100) NULL DEFAULT N'x', is altered to NVARCHAR(100) NULL
							// and then gets the default.
							if (precisionUpdateNeeded || isSqlTypeUpdatedNeeded || (isNullableUpdateNeeded && !isNullableInDb && isNullable))
							{
								if (!string.IsNullOrEmpty(existingColumnDefaultValue))
								{
									DropColumnDefaultConstraint(folderName, column);
									existingColumnDefaultValue = null;
									isDefaultValueUpdateNeeded = existingColumnDefaultValue != columnDefaultValue;
								}
								AlterColumn(folderName, column, true);
								// After the forced ALTER the column is nullable in the database,
								// whatever its previous state was.
								isNullableInDb = true;
							}
							// Runs after any ALTER COLUMN, so a new default constraint is added to
							// the column's final type.
							if (isDefaultValueUpdateNeeded)
							{
								AlterColumnDefaultValue(folderName, column);
							}
							// Tightening to NOT NULL comes last and happens only when no row holds
							// NULL. Otherwise a warning is logged and the column stays nullable,
							// and the next call tries again because the mismatch remains.
							if (isNullableUpdateNeeded && isNullableInDb && !isNullable)
							{
								if (HasColumnNullValues(folderName, column.ColumnName))
								{
									Logger.LogWarning("Column '" + column.ColumnName + "' cannot be set as NOT NULL because there are some NULL values");
								}
								else
								{
									AlterColumn(folderName, column, false);
								}
							}
						}
						else
						{
							// Only columns added here are reported; renamed or altered columns are
							// not part of the returned array.
							CreateColumn(folderName, column);
							createdColumns.Add(column.ColumnName);
						}
					}
				}
				// CreateTable runs after the column pass, with the folder name as the table name.
				CreateTable(folderName);
				return createdColumns.ToArray();
			}
			catch (System.Exception innerException)
			{
				throw new jalsaRen.Core.Exceptions.StoreException("Cannot create column " + processedColumn + " for the table " + folderName, innerException);
			}
		}
		private bool IgnoreNullableChange(string columnName)
		{
			// A nullability difference on RelationTypeID is never acted on.
			return columnName == "RelationTypeID";
		}
		private bool HasColumnNullValues(string folderName, string columnName)
		{
			// Goes through CountItems, so inside a bulk-insert transaction the folder's buffer
			// answers first whenever it can evaluate the filter.
			return CountItems("[" + columnName + "] IS NULL", folderName) > 0;
		}
		private void DropIndexesOnColumn(string folderName, string columnName)
		{
			object[] parameters = new object[]
			{
				folderName,
				columnName
			};
			// The full-text procedure always runs. The index-dropping procedure runs only when
			// GetNumberOfIndexesOnColumn reports more than zero. Both receive the folder and
			// column as positional parameters.
			ExecuteScalar(ProcedurePrefix + "DropFullTextOnTableIfFullTextExistOnColumn", parameters);
			if (System.Convert.ToInt32(ExecuteScalarValuedFunction("GetNumberOfIndexesOnColumn", parameters), System.Globalization.CultureInfo.InvariantCulture) > 0)
			{
				ExecuteScalar(ProcedurePrefix + "DropIndexesOnColumn", parameters);
			}
		}
		public override void UpdateCachedColumns(string folderName)
		{
			jalsaRen.Core.Data.CachedColumnTableRelationCollection cachedColumns = GetCachedRelationColumns(folderName);
			System.Collections.Generic.IEnumerable<jalsaRen.Core.Data.AdditionalFieldItem> cachedColumnAdditionalFields = AdditionalFieldsManager.GetCachedColumnsAdditionalFields(folderName);
			// Returns before touching triggers when the folder has neither relation cache columns
			// nor cached additional fields.
			if (cachedColumns.IsEmpty<jalsaRen.Core.Data.CachedColumnTableRelation>() && cachedColumnAdditionalFields.IsEmpty<jalsaRen.Core.Data.AdditionalFieldItem>())
			{
				return;
			}
			// All triggers on the table are disabled while the cache columns are rewritten, and
			// the finally turns them back on even when an update fails.
			ExecuteRawSql("ALTER TABLE " + folderName + " DISABLE TRIGGER ALL;");
			try
			{
				new jalsaRen.Core.Data.CacheColumnUpdator(this);
				if (!cachedColumns.IsEmpty<jalsaRen.Core.Data.CachedColumnTableRelation>())
				{
					// Each static relation gets its own updater run for this folder.
					foreach (jalsaRen.Core.Data.CachedColumnTableRelation relation in cachedColumns)
					{
						new jalsaRen.Core.Data.CacheColumnUpdator(this).Update(folderName, relation);
					}
				}
				if (!cachedColumnAdditionalFields.IsEmpty<jalsaRen.Core.Data.AdditionalFieldItem>())
				{
					// Each cached additional field is refreshed by running its own generated
					// update procedure.
					foreach (jalsaRen.Core.Data.AdditionalFieldItem field in cachedColumnAdditionalFields)
					{
						new jalsaRen.Core.Data.CacheColumnUpdator(this).UpdateSingleCachedColumn(field.GetUpdateCachedColumnProcedureName(folderName));
					}
				}
			}
			catch (System.Exception innerException)
			{
				throw new jalsaRen.Core.Exceptions.StoreException("Cannot update information in cached columns " + folderName + ".", innerException);
			}
			finally
			{
				ExecuteRawSql("ALTER TABLE " + folderName + " ENABLE TRIGGER ALL;");
			}
			// CleanCache runs only after a successful refresh, because a failure throws out of the
			// catch before reaching it.
			CleanCache();
		}
		public void UpdateLicenceInfo()
		{
			// Skipped until ApplicationSettings.DatabaseStructureCreated is set.
			if (!ApplicationSettings.DatabaseStructureCreated)
			{
				return;
			}
			jalsaRen.Core.Licence.LicenseKeyManager manager = GetLicenseKeyManager();
			// A single UPDATE without WHERE, so every row of Version gets the application version,
			// the four module editions and the business type.
			using (jalsaRen.Core.Data.SynchronizedSqlCommand command = CreateCommand("UPDATE [Version] SET [jalsaRen] = @Version, [ContactsAndCompanies] = @ContactsAndCompanies, [Sales] = @Sales, [Projects] = @Projects, [Marketing] = @Marketing, [BusinessType] = @BusinessType", System.Data.CommandType.Text))
			{
				command.Parameters.AddWithValue("@Version", ApplicationSettings.Version);
				System.Data.SqlClient.SqlParameterCollection parameters = command.Parameters;
				string parameterName = "@ContactsAndCompanies";
				object value;
				// For each feature, the edition name is written when the license manager lists
				// that feature, and DBNull when it does not. SingleOrDefault throws if a feature
				// is listed twice. Example: Sales listed with an edition gives that edition's
				// ToString; Projects missing gives NULL.
				if (manager.GetOverallFeatures().SingleOrDefault(x => x.Feature == jalsaRen.Core.jalsaRenWS.Feature.ContactsAndCompanies) is var generatedExpression)
				{
					value = generatedExpression?.Edition.ToString();
				}
				else
				{
					value = null;
				}
				if (value == null)
				{
					value = System.DBNull.Value;
				}
				parameters.AddWithValue(parameterName, value);
				System.Data.SqlClient.SqlParameterCollection parameters2 = command.Parameters;
				string parameterName2 = "@Sales";
				object value2;
				if (manager.GetOverallFeatures().SingleOrDefault(x => x.Feature == jalsaRen.Core.jalsaRenWS.Feature.Sales) is var generatedExpression2)
				{
					value2 = generatedExpression2?.Edition.ToString();
				}
				else
				{
					value2 = null;
				}
				if (value2 == null)
				{
					value2 = System.DBNull.Value;
				}
				parameters2.AddWithValue(parameterName2, value2);
				System.Data.SqlClient.SqlParameterCollection parameters3 = command.Parameters;
				string parameterName3 = "@Projects";
				object value3;
				if (manager.GetOverallFeatures().SingleOrDefault(x => x.Feature == jalsaRen.Core.jalsaRenWS.Feature.Projects) is var generatedExpression3)
				{
					value3 = generatedExpression3?.Edition.ToString();
				}
				else
				{
					value3 = null;
				}
				if (value3 == null)
				{
					value3 = System.DBNull.Value;
				}
				parameters3.AddWithValue(parameterName3, value3);
				System.Data.SqlClient.SqlParameterCollection parameters4 = command.Parameters;
				string parameterName4 = "@Marketing";
				object value4;
				if (manager.GetOverallFeatures().SingleOrDefault(x => x.Feature == jalsaRen.Core.jalsaRenWS.Feature.Marketing) is var generatedExpression4)
				{
					value4 = generatedExpression4?.Edition.ToString();
				}
				else
				{
					value4 = null;
				}
				if (value4 == null)
				{
					value4 = System.DBNull.Value;
				}
				parameters4.AddWithValue(parameterName4, value4);
				// The business type is always written as its enum name.
				command.Parameters.AddWithValue("@BusinessType", manager.BusinessType.ToString());
				command.ExecuteNonQuery();
			}
		}
		private System.Collections.Generic.List<jalsaRen.Core.Data.DatabaseColumn> GetRelationsCachedColumnList(string folderName)
		{
			// The AdditionalFields table itself never receives relation cache columns.
			if (folderName == "AdditionalFields")
			{
				return null;
			}
			jalsaRen.Core.Data.CachedColumnTableRelationCollection cachedColumns = GetCachedRelationColumns(folderName);
			// Cached additional fields are looked up only once the AdditionalFields table exists;
			// before that, only static relations count.
			System.Collections.Generic.IEnumerable<jalsaRen.Core.Data.AdditionalFieldItem> cachedColumnAdditionalFields = IsTablePresent("AdditionalFields") ? AdditionalFieldsManager.GetCachedColumnsAdditionalFields(folderName) : null;
			if (cachedColumns.IsEmpty<jalsaRen.Core.Data.CachedColumnTableRelation>() && cachedColumnAdditionalFields.IsEmpty<jalsaRen.Core.Data.AdditionalFieldItem>())
			{
				return null;
			}
			// The capacity adds both sources, each counted as zero when null. For example, 2
			// relations and 3 cached fields give 5.
			System.Collections.Generic.List<jalsaRen.Core.Data.DatabaseColumn> relationList = new System.Collections.Generic.List<jalsaRen.Core.Data.DatabaseColumn>(((cachedColumns?.Count) ?? 0) + ((cachedColumnAdditionalFields == null) ? 0 : System.Linq.Enumerable.Count(cachedColumnAdditionalFields)));
			if (!cachedColumns.IsEmpty<jalsaRen.Core.Data.CachedColumnTableRelation>())
			{
				foreach (jalsaRen.Core.Data.CachedColumnTableRelation relation in cachedColumns)
				{
					// Every relation cache column is a nullable NVARCHAR whose size comes from the
					// relation's MaxLength.
					relationList.Add(new jalsaRen.Core.Data.DatabaseColumn(relation.GetColumnName(), "NVARCHAR", true, null, relation.MaxLength));
				}
			}
			if (!cachedColumnAdditionalFields.IsEmpty<jalsaRen.Core.Data.AdditionalFieldItem>())
			{
				foreach (jalsaRen.Core.Data.AdditionalFieldItem field in cachedColumnAdditionalFields)
				{
					// Cached additional-field columns are also nullable NVARCHAR, named and sized
					// by the field itself.
					relationList.Add(new jalsaRen.Core.Data.DatabaseColumn(field.GetCachedColumnName(), "NVARCHAR", true, null, field.GetCachedColumnSize()));
				}
			}
			return relationList;
		}
		private System.Collections.Generic.List<jalsaRen.Core.Data.DatabaseColumn> GetLocalColumnList(string folderName)
		{
			System.Collections.Generic.List<jalsaRen.Core.Data.DatabaseColumn> columns = new System.Collections.Generic.List<jalsaRen.Core.Data.DatabaseColumn>();
			// Documents and Emails get a local-only "_OfflineState" INT NULL column. The leading
			// underscore keeps RemoveColumns from dropping it.
			if (folderName == "Documents" || folderName == "Emails")
			{
				columns.Add(new jalsaRen.Core.Data.DatabaseColumn("_OfflineState", "INT", true, null));
			}
			return columns;
		}
		public override string[] RemoveColumns(string localFolderName, jalsaRen.Core.Data.DatabaseColumn[] remoteColumns)
		{
			string columnName = string.Empty;
			try
			{
				System.Collections.Generic.List<string> removedColumns = new System.Collections.Generic.List<string>();
				// RemoveColumn clears the cache by removing this table's entry from _tableColumns,
				// which leaves the dictionary being enumerated here unchanged.
				foreach (System.Collections.Generic.KeyValuePair<string, jalsaRen.Core.Data.DatabaseColumn> column in GetColumnsInfo(localFolderName))
				{
					columnName = column.Key;
					string localColumnName = columnName;
					// A column is dropped when it is not a system column, does not start with an
					// underscore, and no remote column has exactly the same name. Unlike
					// CreateColumns, this comparison is case-sensitive.
					if (!IsSystemColumn(localColumnName) && !IsLocalOnlyColumn(localColumnName) && System.Array.Find(remoteColumns, (jalsaRen.Core.Data.DatabaseColumn rc) => rc.ColumnName == localColumnName) == null)
					{
						RemoveColumn(localFolderName, column.Value);
						removedColumns.Add(column.Key);
					}
				}
				return removedColumns.ToArray();
			}
			catch (System.Exception innerException)
			{
				// columnName holds the last column examined, so the message names the column whose
				// removal failed.
				throw new jalsaRen.Core.Exceptions.StoreException("Cannot remove column '" + columnName + "' for the table '" + localFolderName + "'", innerException);
			}
		}
		public override void DoPostDatabaseCreateSteps(jalsaRen.Core.Xml.SynchronizationSettings.SynchronizationItem[] synchronizationItems)
		{
			// One loader serves every step, and the steps run in this fixed order: triggers per
			// synchronized folder, helper procedures, type conversion, data fixes, indexes,
			// constraints, clustered index, full text, then translate functions. The first failure
			// stops the rest.
			SqlResourceLoader loader = new SqlResourceLoader();
			foreach (jalsaRen.Core.Xml.SynchronizationSettings.SynchronizationItem si in synchronizationItems)
			{
				CreateUpdateRelatedCacheColumnsTriggers(loader, si.Folder);
			}
			CreateAdditionalProcedures(loader);
			ExecuteRawSql(loader.Load("ConvertNTextToNVarCharMax.sql"));
			ExecuteRawSql(loader.Load("FixInvalidData.sql"));
			ExecuteProcedure("jalsaRenSPLocal_CreateIndexes");
			ExecuteRawSql(loader.Load("CreateConstraints.sql"));
			ExecuteRawSql(loader.Load("CreateClusteredIndex.sql"));
			ExecuteRawSql(loader.Load("EnableFulltext.sql"));
			CreateTranslateFunction();
		}
		private void CreateAdditionalProcedures(SqlResourceLoader loader)
		{
			// Each procedure or function is dropped if present and then recreated from its script,
			// so running this again replaces older definitions.
			ExecuteRawSql(GetDropStoreProcedureIfExistsScript("jalsaRenSPLocal_IsRelationPresent"));
			ExecuteRawSql(loader.Load("IsRelationPresent.sql"));
			ExecuteRawSql(GetDropStoreProcedureIfExistsScript("jalsaRenSPLocal_UpdateItemChanges"));
			ExecuteRawSql(loader.Load("UpdateItemChanges.sql"));
			ExecuteRawSql(GetDropStoreProcedureIfExistsScript("jalsaRenSPLocal_UndeleteItem"));
			ExecuteRawSql(loader.Load("UndeleteItem.sql"));
			ExecuteRawSql(GetDropStoreProcedureIfExistsScript("jalsaRenSPLocal_ForeignKeysGenerator"));
			ExecuteRawSql(loader.Load("ForeignKeysGenerator.sql"));
			ExecuteRawSql(GetDropStoreProcedureIfExistsScript("jalsaRenSPLocal_PickFirstChange"));
			ExecuteRawSql(loader.Load("PickFirstChange.sql"));
			ExecuteRawSql(GetDropStoreProcedureIfExistsScript("jalsaRenSPLocal_GetItemChangesCount"));
			ExecuteRawSql(loader.Load("GetItemChangesCount.sql"));
			ExecuteRawSql(GetDropStoreProcedureIfExistsScript("jalsaRenSPLocal_SetDocumentOfflineState"));
			ExecuteRawSql(loader.Load("SetDocumentOfflineState.sql"));
			ExecuteRawSql(GetDropStoreProcedureIfExistsScript("jalsaRenSPLocal_SetEmailOfflineState"));
			ExecuteRawSql(loader.Load("SetEmailOfflineState.sql"));
			ExecuteRawSql(GetDropStoreProcedureIfExistsScript("jalsaRenSPLocal_GetItemsChecksum"));
			ExecuteRawSql(loader.Load("GetItemsChecksum.sql"));
			ExecuteRawSql(GetDropStoreProcedureIfExistsScript("jalsaRenSPLocal_GetLatestDocumentRevision"));
			ExecuteRawSql(loader.Load("GetLatestDocumentRevision.sql"));
			ExecuteRawSql(GetDropStoreProcedureIfExistsScript("jalsaRenSPLocal_IsFulltextEnabled"));
			ExecuteRawSql(loader.Load("IsFulltextEnabled.sql"));
			ExecuteRawSql(GetDropStoreProcedureIfExistsScript("jalsaRenSPLocal_CleanCache"));
			ExecuteRawSql(loader.Load("CleanCache.sql"));
			ExecuteRawSql(GetDropFunctionIfExistsScript("GetGroupList"));
			ExecuteRawSql(loader.Load("GetGroupList.sql"));
		}
		public override bool SaveItem(jalsaRen.Core.Data.OutlookItem item)
		{
			if (item == null)
			{
				throw new System.ArgumentNullException("item");
			}
			if (string.IsNullOrEmpty(item.FolderName))
			{
				throw new jalsaRen.Core.Exceptions.StoreException("FolderName not specified.");
			}
			if (!jalsaRen.Core.Data.ObjectTypeItem.IsFolderNameCorrect(item.FolderName))
			{
				throw new jalsaRen.Core.Exceptions.StoreException("FolderName '" + item.FolderName + "' is misspelled.");
			}
			try
			{
				// Columns are checked first, so unknown columns or over-long strings fail before
				// any schema side effect happens.
				CheckColumns(item);
				System.Action afterItemSaveAction = null;
				// Some folders carry schema with them: SqlObjects run their script,
				// AdditionalFields add a column, and ColumnPermissions adjust a constraint. These
				// run before the row is written; the AdditionalFields follow-up action waits until
				// the row is saved.
				switch (item.FolderName)
				{
				case "SqlObjects":
					CreateSqlObject(item);
					break;
				case "AdditionalFields":
					CreateAdditionalField(item, out afterItemSaveAction);
					break;
				case "ColumnPermissions":
					SetMandatoryUniqueConstraint(item);
					break;
				}
				// False means the stored item is marked as removed. The after-save action is then
				// skipped.
				if (!SaveItemToDatabase(item))
				{
					return false;
				}
				if (afterItemSaveAction != null)
				{
					afterItemSaveAction();
				}
				return true;
			}
			catch (jalsaRen.Core.Exceptions.StoreException)
			{
				// A StoreException passes through unchanged so its own message survives; anything
				// else is wrapped with the item id and folder.
				throw;
			}
			catch (System.Exception ex)
			{
				throw new jalsaRen.Core.Exceptions.StoreException(string.Format("Cannot save an item with id '{0}' to table '{1}'", item.ItemGuid, item.FolderName), ex);
			}
		}
		public override jalsaRen.Core.Data.OutlookItem LoadItem(System.Guid itemGuid, string folderName)
		{
			if (string.IsNullOrEmpty(folderName))
			{
				throw new System.ArgumentNullException("folderName");
			}
			try
			{
				// Inside a bulk-insert transaction, a buffered row wins, because it may not be in
				// the database yet.
				if (IsBulkInsertAllowed)
				{
					System.Data.DataTable bulkInsertTable = GetBulkInsertDataTable(folderName);
					System.Data.DataRow row;
					if (bulkInsertTable != null && bulkInsertTable.TryFind(itemGuid, out row))
					{
						return jalsaRen.Core.Data.OutlookItem.LoadItemFromDataRow(row, "ItemID");
					}
				}
				System.Data.SqlClient.SqlParameter parameterItemID = new System.Data.SqlClient.SqlParameter("@ItemID", System.Data.SqlDbType.UniqueIdentifier)
				{
					Value = itemGuid
				};
				System.Data.DataSet dataSet = new System.Data.DataSet();
				// Reads through the generated GetItem_<folder> procedure. When no row comes back,
				// the result is null.
				string procedureName = ProcedurePrefix + "GetItem_" + folderName;
				using (jalsaRen.Core.Data.SynchronizedSqlCommand command = CreateCommand(procedureName, System.Data.CommandType.StoredProcedure))
				{
					command.Parameters.Add(parameterItemID);
					command.Fill(dataSet);
				}
				return (dataSet.Tables[0].Rows.Count == 0) ? null : jalsaRen.Core.Data.OutlookItem.LoadItemFromDataRow(dataSet.Tables[0].Rows[0], "ItemID", folderName);
			}
			catch (System.Exception ex)
			{
				throw new jalsaRen.Core.Exceptions.StoreException(string.Format("Cannot load an item with id '{0}' from table '{1}'", itemGuid, folderName), ex);
			}
		}
		public override void DeleteItem(System.Guid itemGuid, string folderName)
		{
			if (string.IsNullOrEmpty(folderName))
			{
				throw new System.ArgumentNullException("folderName");
			}
			try
			{
				// The schema side effects need the item's stored data, so each case loads it
				// before the row is deleted.
				System.Action afterItemDeleteAction = null;
				switch (folderName)
				{
				case "SqlObjects":
					DropSqlObject(LoadItem(itemGuid, folderName));
					break;
				case "AdditionalFields":
					DeleteAdditionalField(LoadItem(itemGuid, folderName), out afterItemDeleteAction);
					break;
				case "ColumnPermissions":
					SetMandatoryUniqueConstraint(LoadItem(itemGuid, folderName), true);
					break;
				}
				// A plain DELETE by ItemID with the folder name as the table. The after-delete
				// action runs only if it succeeds.
				using (jalsaRen.Core.Data.SynchronizedSqlCommand command = CreateCommand("DELETE FROM " + folderName + " WHERE [ItemID] = @ItemGUID", System.Data.CommandType.Text))
				{
					command.Parameters.AddWithValue("@ItemGUID", itemGuid);
					command.ExecuteNonQuery();
				}
				if (afterItemDeleteAction != null)
				{
					afterItemDeleteAction();
				}
			}
			catch (System.Exception ex)
			{
				throw new jalsaRen.Core.Exceptions.StoreException(string.Format("Cannot delete an item (ItemID={0}) from the table {1}.", itemGuid, folderName), ex);
			}
		}
		public override jalsaRen.Core.Data.OutlookItem[] SearchItems(string filterCondition, string folderName, System.Collections.Generic.IEnumerable<jalsaRen.Core.Data.DbQueryParameter> queryParameters, string orderBy)
		{
			try
			{
				// Starts as an empty array so that Count is 0 whenever the buffer is not
				// consulted.
				System.Collections.ICollection itemPropertiesList = new System.Data.DataRow[0];
				// The buffer is searched only with a non-empty filter. Parameter placeholders are
				// replaced by literal values first, because DataTable.Select takes no parameters.
				if (IsBulkInsertAllowed && !string.IsNullOrEmpty(filterCondition))
				{
					System.Data.DataTable bulkInsertTable = GetBulkInsertDataTable(folderName);
					System.Data.DataRow[] selectedRows;
					if (bulkInsertTable != null && bulkInsertTable.TrySelect(jalsaRen.Core.Data.DbQueryParameterHelper.GetNonParameterizedExpression(queryParameters, filterCondition), out selectedRows, orderBy))
					{
						itemPropertiesList = selectedRows;
					}
				}
				// The database is searched through the base class only when the buffer matched
				// nothing; otherwise just the buffered matches are returned.
				if (itemPropertiesList.Count == 0)
				{
					return base.SearchItems(filterCondition, folderName, queryParameters, orderBy);
				}
				System.Collections.Generic.List<jalsaRen.Core.Data.OutlookItem> searchResult = new System.Collections.Generic.List<jalsaRen.Core.Data.OutlookItem>(itemPropertiesList.Count);
				foreach (System.Data.DataRow itemPropertiesSet in itemPropertiesList)
				{
					searchResult.Add(jalsaRen.Core.Data.OutlookItem.LoadItemFromDataRow(itemPropertiesSet, "ItemID", folderName));
				}
				return searchResult.ToArray();
			}
			catch (System.Exception ex)
			{
				throw new jalsaRen.Core.Exceptions.StoreException("Cannot search for items in folder '" + folderName + "' using filter '" + filterCondition + "' and order '" + orderBy + "'", ex);
			}
		}
		public override jalsaRen.Core.Data.ItemVersion[] SearchItemsIdentifiers(string filter, string folderName, System.Collections.Generic.IEnumerable<jalsaRen.Core.Data.DbQueryParameter> queryParameters = null, string orderBy = null)
		{
			try
			{
				if (IsBulkInsertAllowed)
				{
					if (!string.IsNullOrEmpty(filter))
					{
						System.Data.DataTable bulkInsertTable = GetBulkInsertDataTable(folderName);
						System.Data.DataRow[] selectedRows;
						// A buffer answer is used only when it holds at least one row; an empty
						// match falls through to the database search.
						if (bulkInsertTable != null && bulkInsertTable.TrySelect(jalsaRen.Core.Data.DbQueryParameterHelper.GetNonParameterizedExpression(queryParameters, filter), out selectedRows) && !selectedRows.IsEmpty<System.Data.DataRow>())
						{
							return jalsaRen.Core.Data.ItemVersion.ConvertDataRowsToItemVersions(selectedRows, folderName);
						}
					}
				}
				return base.SearchItemsIdentifiers(filter, folderName, queryParameters, orderBy).ToArray();
			}
			catch (System.Exception ex)
			{
				throw new jalsaRen.Core.Exceptions.StoreException("Cannot search for items identifiers in table '" + folderName + "' with filter '" + filter + "'", ex);
			}
		}
		public override jalsaRen.Core.Data.ObjectTypeItem[] GetObjectTypes()
		{
			try
			{
				// Object types are joined with their options, and PrivateItemsEnabled and
				// TrackHistory become 0 when a type has no options row. When the query returns no
				// table, the result is null.
				using (jalsaRen.Core.Data.SynchronizedSqlCommand command = CreateCommand(GET_OBJECT_TYPES_WITH_OPTIONS_QUERY, System.Data.CommandType.Text))
				{
					System.Data.DataSet objectTypeSet = new System.Data.DataSet();
					command.Fill(objectTypeSet);
					if (objectTypeSet.Tables.Count != 0)
					{
						jalsaRen.Core.Data.ObjectTypeItem[] objectTypes = new jalsaRen.Core.Data.ObjectTypeItem[objectTypeSet.Tables[0].Rows.Count];
						for (int i = 0; i < objectTypeSet.Tables[0].Rows.Count; i++)
						{
							objectTypes[i] = new jalsaRen.Core.Data.ObjectTypeItem(objectTypeSet.Tables[0].Rows[i]);
						}
						return objectTypes;
					}
					return null;
				}
			}
			catch (System.Exception ex)
			{
				throw new jalsaRen.Core.Exceptions.StoreException("Cannot get object types.", ex);
			}
		}
		public override System.Threading.ManualResetEvent AbortEvent
		{
			get;
			set;
		}
		public override bool ThrowExceptionForNonexistingColumn
		{
			get => _throwExceptionForNonexistingColumn;
			set
			{
				_throwExceptionForNonexistingColumn = value;
			}
		}
		public override string[] GetFolderList()
		{
			try
			{
				// Folders whose object type is flagged Removed are left out.
				using (jalsaRen.Core.Data.SynchronizedSqlCommand command = CreateCommand("SELECT FolderName FROM ObjectTypes WHERE Removed = 0", System.Data.CommandType.Text))
				{
					System.Data.DataSet folderNameSet = new System.Data.DataSet();
					command.Fill(folderNameSet);
					if (folderNameSet.Tables.Count != 0)
					{
						string[] folderNames = new string[folderNameSet.Tables[0].Rows.Count];
						for (int i = 0; i < folderNames.Length; i++)
						{
							folderNames[i] = (string)folderNameSet.Tables[0].Rows[i]["FolderName"];
						}
						return folderNames;
					}
					return null;
				}
			}
			catch (System.Exception ex)
			{
				throw new jalsaRen.Core.Exceptions.StoreException("Cannot get list of folders.", ex);
			}
		}
		public override int CountItems(string filter, string folderName, System.Collections.Generic.IEnumerable<jalsaRen.Core.Data.DbQueryParameter> usedQueryParameters = null)
		{
			try
			{
				// A successful select on the buffer is final, even when it matches zero rows.
				if (IsBulkInsertAllowed)
				{
					System.Data.DataTable bulkInsertTable = GetBulkInsertDataTable(folderName);
					System.Data.DataRow[] rows;
					if (bulkInsertTable != null && bulkInsertTable.TrySelect(jalsaRen.Core.Data.DbQueryParameterHelper.GetNonParameterizedExpression(usedQueryParameters, filter), out rows))
					{
						return rows.Count<System.Data.DataRow>();
					}
				}
			}
			catch (System.Exception ex)
			{
				throw new jalsaRen.Core.Exceptions.StoreException("Cannot count items in table '" + folderName + "' with filter: '" + filter + "'", ex);
			}
			// The database count runs after the try, so its errors are not wrapped with this
			// method's message.
			return base.CountItems(filter, folderName, usedQueryParameters);
		}
		public override jalsaRen.Core.Data.DatabaseColumn[] GetFields(string tableName)
		{
			try
			{
				return GetColumnsInfo(tableName).Values.ToArray();
			}
			catch (System.Exception ex)
			{
				throw new jalsaRen.Core.Exceptions.StoreException("Cannot search for fields in table " + tableName + ".", ex);
			}
		}
		public override bool ActiveTransaction => transactionManager.ActiveTransaction;
		public override int CommandTimeout
		{
			get
			{
				// With no configured timeout, the value is 90 seconds on a thread running a
				// WinForms message loop and 0 elsewhere, which SqlCommand treats as no limit.
				return commandTimeout ?? (System.Windows.Forms.Application.MessageLoop ? 90 : 0);
			}
		}
		public override bool IsServerDatabase => false;
		public override string UserName => userName;
		public override System.Guid TryBeginTransaction(bool allowBulkInsert = false)
		{
			// allowBulkInsert turns on the buffering paths guarded by IsBulkInsertAllowed.
			return transactionManager.TryBeginTransaction(allowBulkInsert);
		}
		public override void CommitTransaction(System.Guid transactionId)
		{
			try
			{
				// Buffered rows are written before the commit, inside the same transaction, so
				// they commit or roll back together with the other changes.
				foreach (System.Data.DataTable dataTable in bulkInsertItems.Values)
				{
					if (dataTable.Rows.Count != 0)
					{
						using (System.Data.SqlClient.SqlBulkCopy bulkCopy = new System.Data.SqlClient.SqlBulkCopy(Connection, System.Data.SqlClient.SqlBulkCopyOptions.Default, Transaction))
						{
							// 0 removes the time limit for the bulk copy.
							bulkCopy.BulkCopyTimeout = 0;
							bulkCopy.DestinationTableName = dataTable.TableName;
							foreach (System.Data.DataColumn column in dataTable.Columns)
							{
								// Columns are mapped by name, so the buffer's column order may
								// differ from the table's.
								bulkCopy.ColumnMappings.Add(column.ColumnName, column.ColumnName);
							}
							bulkCopy.WriteToServer(dataTable);
						}
					}
				}
			}
			finally
			{
				// Buffers are cleared even when a bulk copy throws; in that case the commit below
				// is never reached.
				bulkInsertItems.Clear();
			}
			transactionManager.CommitTransaction(transactionId);
		}
		public override void RollbackTransaction(System.Guid transactionId)
		{
			// Buffered rows are simply discarded, because they were never sent to the server.
			bulkInsertItems.Clear();
			transactionManager.RollbackTransaction(transactionId);
		}
		public override void CreateCoreSqlObjects()
		{
			SqlResourceLoader loader = new SqlResourceLoader();
			// $INSTALL_PATH$ in the scripts becomes this assembly's directory.
			loader.AddReplacement("$INSTALL_PATH$", typeof(MSSQLItemStore).Assembly.GetAssemblyDirectory());
			// The CLR scripts run only when the login is a member of the sysadmin server role;
			// otherwise both are skipped.
			if (System.Convert.ToInt32(ExecuteScalarValuedFunction("IS_SRVROLEMEMBER", new object[]
			{
				"sysadmin"
			}, true), System.Globalization.CultureInfo.InvariantCulture) == 1)
			{
				string database = Connection.Database;
				try
				{
					// TrustClr runs in master, and the finally switches back to the original
					// database even if it fails.
					Connection.ChangeDatabase("master");
					ExecuteBatchCommand(loader.Load("TrustClr.sql"));
				}
				finally
				{
					Connection.ChangeDatabase(database);
				}
				ExecuteBatchCommand(loader.Load("EnableClr.sql"));
			}
			// The old procedure form of GetNumberOfIndexesOnColumn is dropped. The function of
			// that name is created at the end from its script and is what DropIndexesOnColumn
			// calls.
			ExecuteRawSql(GetDropStoreProcedureIfExistsScript("jalsaRenSPLocal_GetNumberOfIndexesOnColumn"));
			CreateProcedure(loader, "DropIndexesOnColumn", "jalsaRenSPLocal_");
			CreateProcedure(loader, "IsTableCreated", "jalsaRenSPLocal_");
			CreateProcedure(loader, "GetTableSchema", "jalsaRenSP_");
			CreateProcedure(loader, "SetDatabaseDefaults", "jalsaRenSPLocal_");
			CreateProcedure(loader, "SetServerMemoryUsage", "jalsaRenSPLocal_");
			CreateProcedure(loader, "BackupDatabase", "jalsaRenSPLocal_");
			CreateProcedure(loader, "DropFullTextOnTableIfFullTextExistOnColumn", "jalsaRenSPLocal_");
			CreateProcedure(loader, "FixDataBeforeDatabaseStructureUpgrade", "jalsaRenSPLocal_");
			CreateProcedure(loader, "RestoreDatabase", "jalsaRenSPLocal_");
			CreateProcedure(loader, "MigrateRelationTypeToRelationTypeID", "jalsaRenSPLocal_");
			CreateProcedure(loader, "CreateIndexes", "jalsaRenSPLocal_");
			CreateProcedure(loader, "CreateRelationTypeComputedColumn", "jalsaRenSPLocal_");
			// These scripts go through ExecuteBatchCommand, so they may contain several batches
			// separated by GO.
			ExecuteBatchCommand(loader.Load("GetNumberOfColumnsOnIndex.sql"));
			ExecuteBatchCommand(loader.Load("GetMD5.sql"));
			ExecuteBatchCommand(loader.Load("GetShortDate.sql"));
			ExecuteBatchCommand(loader.Load("GetUTC.sql"));
			ExecuteBatchCommand(loader.Load("ConvertDateTimeToUniversalSortableFormat.sql"));
			ExecuteBatchCommand(loader.Load("GetObjectTypeID.sql"));
			ExecuteBatchCommand(loader.Load("GetNumberOfIndexesOnColumn.sql"));
		}
		private void CreateProcedure(SqlResourceLoader loader, string name, string procedurePrefix = "jalsaRenSPLocal_")
		{
			if (loader == null)
			{
				throw new System.ArgumentNullException("loader");
			}
			if (string.IsNullOrEmpty(name))
			{
				throw new System.ArgumentNullException("name");
			}
			// fullName is used only for the drop; the created name comes from the script. Example:
			// ("GetTableSchema", "jalsaRenSP_") drops jalsaRenSP_GetTableSchema and then runs
			// GetTableSchema.sql.
			string fullName = procedurePrefix + name;
			string fileName = name + ".sql";
			ExecuteRawSql(GetDropStoreProcedureIfExistsScript(fullName));
			ExecuteRawSql(loader.Load(fileName));
		}
		public override void CreateObjectTypes(jalsaRen.Core.Data.ObjectTypeItem[] objectTypes)
		{
			SqlResourceLoader loader = new SqlResourceLoader();
			// $VERSION$ in the scripts becomes the application version.
			loader.AddReplacement("$VERSION$", ApplicationSettings.Version);
			try
			{
				ExecuteRawSql(loader.Load("CreateSystemTables.sql"));
				ExecuteRawSql(GetDropStoreProcedureIfExistsScript("jalsaRenSPLocal_InsertUpdateObjectTypes"));
				ExecuteRawSql(loader.Load("InsertUpdateObjectTypes.sql"));
				ExecuteRawSql(GetDropStoreProcedureIfExistsScript("jalsaRenSPLocal_QueueUpdateCacheColumnJob"));
				ExecuteRawSql(loader.Load("QueueUpdateCacheColumnJob.sql"));
				ExecuteRawSql(GetDropStoreProcedureIfExistsScript("jalsaRenSPLocal_RemoveQueuedJobs"));
				ExecuteRawSql(loader.Load("RemoveQueuedJobs.sql"));
				// Each given type is upserted as not removed. Then every stored type whose folder
				// is not in the given list is upserted again with Removed set, so types missing
				// from the new list are marked rather than deleted.
				foreach (jalsaRen.Core.Data.ObjectTypeItem objectType in objectTypes)
				{
					InsertOrUpdateObjectType(objectType, false);
				}
				System.Collections.Generic.HashSet<string> newObjectTypes = new System.Collections.Generic.HashSet<string>(objectTypes.Select((jalsaRen.Core.Data.ObjectTypeItem x) => x.FolderName));
				foreach (jalsaRen.Core.Data.ObjectTypeItem objectType2 in from x in GetObjectTypes()
				where !newObjectTypes.Contains(x.FolderName)
				select x)
				{
					InsertOrUpdateObjectType(objectType2, true);
				}
			}
			catch (System.Exception innerException)
			{
				throw new jalsaRen.Core.Exceptions.StoreException("Error while executing CreateObjectTypes", innerException);
			}
		}
		private void InsertOrUpdateObjectType(jalsaRen.Core.Data.ObjectTypeItem objectType, bool removed = false)
		{
			using (jalsaRen.Core.Data.SynchronizedSqlCommand command = CreateCommand("jalsaRenSPLocal_InsertUpdateObjectTypes", System.Data.CommandType.StoredProcedure))
			{
				command.Parameters.AddWithValue("ObjectTypeID", objectType.Id);
				command.Parameters.AddWithValue("FolderName", objectType.FolderName);
				command.Parameters.AddWithValue("Categorizable", objectType.Categorizable);
				command.Parameters.AddWithValue("Customizable", objectType.Customizable);
				command.Parameters.AddWithValue("IsModule", objectType.IsModule);
				command.Parameters.AddWithValue("PrivateItemsEnabled", objectType.PrivateItemsEnabled);
				command.Parameters.AddWithValue("Active", objectType.Active);
				command.Parameters.AddWithValue("GDPR", objectType.Gdpr);
				command.Parameters.AddWithValue("GDPRHistory", objectType.GdprHistory);
				command.Parameters.AddWithValue("Removed", removed);
				command.Parameters.AddWithValue("Linkable", objectType.Linkable);
				command.Parameters.AddWithValue("SupportsWorkflow", objectType.IsWorkflowSupported);
				command.ExecuteNonQuery();
			}
		}
		public override void UpdateItemChanges(jalsaRen.Core.Data.ItemVersion item, bool removed, string clientVersion = null)
		{
			clientVersion = clientVersion ?? this.clientVersion;
			try
			{
				// All changes in one transaction share the transaction's start time. Outside a
				// transaction (TransactionStart is MinValue), the current time is used.
				System.DateTimeOffset itemCreatedDate = (transactionManager.TransactionStart == System.DateTime.MinValue) ? System.DateTimeOffset.Now : new System.DateTimeOffset(transactionManager.TransactionStart);
				System.Guid itemGuid = item.ItemGuid;
				if (IsBulkInsertAllowed)
				{
					// The ItemChanges buffer is keyed by ItemGUID. A freshly created buffer has
					// only that key column, so the other columns are added once, in the order the
					// row array below expects.
					System.Data.DataTable bulkInsertTable = GetBulkInsertDataTable("ItemChanges", "ItemGUID");
					if (bulkInsertTable.Columns.Count == 1)
					{
						bulkInsertTable.Columns.Add("ObjectTypeID", typeof(byte));
						bulkInsertTable.Columns.Add("Removed", typeof(bool));
						bulkInsertTable.Columns.Add("ItemCreated", typeof(System.DateTimeOffset));
						bulkInsertTable.Columns.Add("ClientVersion", typeof(string));
					}
					byte objectTypeId = jalsaRen.Core.Data.ObjectTypeItem.ObjectTypeId(this, item.FolderName);
					System.Data.DataRow row;
					// The first change for an id adds a row. Later changes in the same transaction
					// only overwrite Removed and keep the first creation time and client version.
					// Example: a save and then a delete of one item leave one row with Removed
					// true.
					if (!bulkInsertTable.TryFind(itemGuid, out row))
					{
						bulkInsertTable.Rows.Add(new object[]
						{
							itemGuid,
							objectTypeId,
							removed,
							itemCreatedDate,
							clientVersion
						});
						return;
					}
					row["Removed"] = removed;
				}
				else
				{
					// Outside bulk mode, the stored procedure records the change immediately, with
					// Removed sent as 0 or 1.
					using (jalsaRen.Core.Data.SynchronizedSqlCommand command = CreateCommand("jalsaRenSPLocal_UpdateItemChanges", System.Data.CommandType.StoredProcedure))
					{
						command.Parameters.Add("@ItemGUID", System.Data.SqlDbType.UniqueIdentifier).Value = itemGuid;
						command.Parameters.Add("@FolderName", System.Data.SqlDbType.NVarChar).Value = item.FolderName;
						command.Parameters.Add("@Removed", System.Data.SqlDbType.Int).Value = (removed ? 1 : 0);
						command.Parameters.Add("@ItemCreated", System.Data.SqlDbType.DateTimeOffset).Value = itemCreatedDate;
						command.Parameters.Add("@ClientVersion", System.Data.SqlDbType.NVarChar).Value = clientVersion;
						command.ExecuteScalar();
					}
				}
			}
			catch (System.Exception innerException)
			{
				throw new jalsaRen.Core.Exceptions.StoreException("Cannot update ItemChanges.", innerException);
			}
		}
		~MSSQLItemStore()
		{
			// The finalizer passes false, so managed members such as the pool and the transaction
			// manager are not disposed from here.
			Dispose(false);
		}
		private void CreateColumn(string tableName, jalsaRen.Core.Data.DatabaseColumn column)
		{
			// Holding the cache lock while clearing and altering makes another thread's locked
			// reload in GetColumnsInfo wait until the new column exists.
			lock (_tableColumns)
			{
				ClearTableColumnCache(tableName);
				using (jalsaRen.Core.Data.SynchronizedSqlCommand command = CreateCommand())
				{
					command.CommandText = GetCreateColumnCommand(tableName, column);
					command.ExecuteNonQuery();
				}
			}
		}
		public void CreateForeignKey(string folderName, string columnName, jalsaRen.Core.Data.ReferencedColumn referencedColumn)
		{
			if (string.IsNullOrEmpty(folderName))
			{
				throw new System.ArgumentNullException("folderName");
			}
			if (string.IsNullOrEmpty(columnName))
			{
				throw new System.ArgumentNullException("columnName");
			}
			if (referencedColumn == null)
			{
				throw new System.ArgumentNullException("referencedColumn");
			}
			// A reference to ItemGUID is redirected to ItemID, the key column name used in the
			// item tables.
			string referencedColumnName = (referencedColumn.ColumnName == "ItemGUID") ? "ItemID" : referencedColumn.ColumnName;
			SqlResourceLoader loader = new SqlResourceLoader();
			loader.AddReplacement("$FOLDER_NAME$", folderName);
			loader.AddReplacement("$COLUMN_NAME$", columnName);
			loader.AddReplacement("$REFERENCED_FOLDER_NAME$", referencedColumn.FolderName);
			loader.AddReplacement("$REFERENCED_COLUMN_NAME$", referencedColumnName);
			using (jalsaRen.Core.Data.SynchronizedSqlCommand command = CreateCommand(loader.Load("CreateForeignKey.sql"), System.Data.CommandType.Text))
			{
				command.ExecuteNonQuery();
			}
		}
		private void RenameColumn(string tableName, string oldName, string newName)
		{
			lock (_tableColumns)
			{
				ClearTableColumnCache(tableName);
				// sp_rename takes the "table.column" pair as objname and only the bare new name.
				ExecuteRawSql("EXEC sp_rename @objname = '" + tableName + "." + oldName + "', @newname = '" + newName + "', @objtype = 'COLUMN'");
			}
		}
		/// <summary>
		/// Takes no lock itself; the schema-changing callers hold the lock on _tableColumns while
		/// calling it.
		/// </summary>
		public void ClearTableColumnCache(string tableName)
		{
			if (_tableColumns.ContainsKey(tableName))
			{
				_tableColumns.Remove(tableName);
			}
		}
		private void AlterColumn(string tableName, jalsaRen.Core.Data.DatabaseColumn column, bool forceNullable)
		{
			// The ALTER text is built before taking the lock; only clearing and executing happen
			// under it.
			string alterColumnCommand = GetAlterColumnCommand(tableName, column, forceNullable);
			lock (_tableColumns)
			{
				ClearTableColumnCache(tableName);
				ExecuteRawSql(alterColumnCommand);
			}
		}
		private void AlterColumnDefaultValue(string tableName, jalsaRen.Core.Data.DatabaseColumn column)
		{
			lock (_tableColumns)
			{
				ClearTableColumnCache(tableName);
				DropColumnDefaultConstraint(tableName, column);
				// The old default is always dropped first. An empty new default leaves the column
				// with none.
				if (string.IsNullOrEmpty(column.DefaultValue))
				{
					return;
				}
				AddColumnDefaultConstraint(tableName, column);
			}
		}
		private void RemoveColumn(string tableName, jalsaRen.Core.Data.DatabaseColumn databaseColumn)
		{
			lock (_tableColumns)
			{
				// The default constraint, foreign keys and indexes are removed before DROP COLUMN,
				// because SQL Server refuses to drop a column that any of them depends on.
				DropColumnDefaultConstraint(tableName, databaseColumn);
				DropForeignKeys(tableName, databaseColumn);
				DropIndexesOnColumn(tableName, databaseColumn.ColumnName);
				ClearTableColumnCache(tableName);
				using (jalsaRen.Core.Data.SynchronizedSqlCommand command = CreateCommand())
				{
					command.CommandText = GetRemoveColumnCommand(tableName, databaseColumn.ColumnName);
					command.ExecuteNonQuery();
				}
			}
		}
		private void DropForeignKeys(string tableName, jalsaRen.Core.Data.DatabaseColumn column)
		{
			SqlResourceLoader loader = new SqlResourceLoader();
			loader.AddReplacement("$TABLE_NAME$", tableName);
			loader.AddReplacement("$COLUMN_NAME$", column.ColumnName);
			ExecuteRawSql(loader.Load("DropForeignKeys.sql"));
		}
		private void DropColumnDefaultConstraint(string tableName, jalsaRen.Core.Data.DatabaseColumn column)
		{
			SqlResourceLoader loader = new SqlResourceLoader();
			loader.AddReplacement("$TABLE_NAME$", tableName);
			loader.AddReplacement("$COLUMN_NAME$", column.ColumnName);
			ExecuteRawSql(loader.Load("DropDefaultConstraint.sql"));
		}
		private void AddColumnDefaultConstraint(string tableName, jalsaRen.Core.Data.DatabaseColumn column)
		{
			if (string.IsNullOrEmpty(column.DefaultValue))
			{
				return;
			}
			SqlResourceLoader loader = new SqlResourceLoader();
			loader.AddReplacement("$TABLE_NAME$", tableName);
			loader.AddReplacement("$COLUMN_NAME$", column.ColumnName);
			loader.AddReplacement("$DEFAULT_VALUE$", column.DefaultValue);
			ExecuteRawSql(loader.Load("AddColumnDefaultConstraint.sql"));
		}
		public override void CreateCommonFolderProcedures(string tableName)
		{
			CreateCommonFolderProceduresInternal(tableName);
			// Additional-field cache procedures are generated only once the AdditionalFields table
			// exists.
			if (!IsTablePresent("AdditionalFields"))
			{
				return;
			}
			CreateAdditionalFieldsCachedColumnsUpdateProcedures(tableName);
		}
		private void CreateCommonFolderProceduresInternal(string folderName)
		{
			System.Collections.Generic.Dictionary<string, jalsaRen.Core.Data.DatabaseColumn> columns = GetColumnsInfo(folderName);
			// The indents only shape the generated procedure text and have no effect on behaviour.
			string indent = "\t";
			string indent2 = "\t\t\t\t\t";
			string indent3 = "\t\t\t\t";
			string indent4 = "\t\t\t\t";
			string indent5 = "\t\t\t";
			string indent6 = "\t";
			// Each list starts with the fixed ItemID, ItemState and ItemVersion entries from the
			// helpers below, which is why those three names are skipped in the loop.
			System.Text.StringBuilder parameterList = GetParameterList(indent);
			System.Text.StringBuilder updateColumnList = GetUpdateColumnList(indent2);
			System.Text.StringBuilder insertColumnList = GetInsertColumnList(indent3);
			System.Text.StringBuilder insertColumnNames = GetInsertColumnNames(indent4);
			System.Text.StringBuilder selectColumnNames = GetSelectColumnNames(indent5);
			System.Text.StringBuilder defaultValue = new System.Text.StringBuilder();
			using (jalsaRen.Core.Data.SynchronizedSqlCommand command = CreateCommand())
			{
				foreach (System.Collections.Generic.KeyValuePair<string, jalsaRen.Core.Data.DatabaseColumn> pair in columns)
				{
					string columnName = pair.Key;
					// Locally cached columns (underscore but not "_af_") are left out of both
					// procedures; "_af_" columns are included.
					if (IsLocallyCachedColumn(pair.Key))
					{
						continue;
					}
					string localColumnName = pair.Key;
					if (!(pair.Key.ToUpperInvariant() == "ITEMID") && !(pair.Key.ToUpperInvariant() == "ITEMSTATE") && !(pair.Key.ToUpperInvariant() == "ITEMVERSION"))
					{
						// Computed columns appear only in the SELECT list. Example: a non-computed
						// Subject NVARCHAR(255) adds ",@Subject NVARCHAR(255)" to the parameters,
						// ",[Subject] = @Subject" to the update list, and ",@Subject" and
						// ",[Subject]" to the two insert lists.
						if (!pair.Value.IsComputed)
						{
							parameterList.AppendFormat("{2},@{0} {1}\n", localColumnName, pair.Value.GetFullSqlType(), indent);
							updateColumnList.AppendFormat("{2},[{0}] = @{1}\n", columnName, localColumnName, indent2);
							insertColumnList.AppendFormat("{1},@{0}\n", localColumnName, indent3);
							insertColumnNames.AppendFormat("{1},[{0}]\n", columnName, indent4);
						}
						selectColumnNames.AppendFormat("{1},[{0}]\n", columnName, indent5);
						// A default makes the procedure start with SET @Col = ISNULL(@Col,
						// default), so a NULL argument stores the default. For example, a default
						// of 0 gives "SET @Priority = ISNULL(@Priority, 0);".
						if (pair.Value.DefaultValue != null)
						{
							defaultValue.AppendFormat("{2}SET @{0} = ISNULL(@{0}, {1});\n", localColumnName, pair.Value.DefaultValue, indent6);
						}
					}
				}
				SqlResourceLoader loader = new SqlResourceLoader();
				// Both procedures are dropped and recreated from their scripts. $CREATION_DATE$ is
				// filled with today's short date string.
				command.CommandText = loader.Load("DropGetItem.sql").Replace("$TABLENAME$", folderName);
				command.ExecuteNonQuery();
				command.CommandText = loader.Load("GetItem.sql").Replace("$TABLENAME$", folderName).Replace("$CREATION_DATE$", System.DateTime.Now.ToShortDateString()).Replace("$SELECT_COLUMNS_NAMES$", selectColumnNames.ToString().Trim());
				command.ExecuteNonQuery();
				command.CommandText = loader.Load("DropInsertUpdateProcedure.sql").Replace("$TABLENAME$", folderName);
				command.ExecuteNonQuery();
				command.CommandText = loader.Load("InsertUpdateProcedure.sql").Replace("$TABLENAME$", folderName).Replace("$CREATION_DATE$", System.DateTime.Now.ToShortDateString()).Replace("$PARAMETERS$", parameterList.ToString().Trim()).Replace("$UPDATE_COLUMNS$", updateColumnList.ToString().Trim()).Replace("$INSERT_COLUMNS$", insertColumnList.ToString().Trim()).Replace("$INSERT_COLUMNS_NAMES$", insertColumnNames.ToString().Trim()).Replace("$SETDEFAULTVALUES$", defaultValue.ToString().Trim());
				command.ExecuteNonQuery();
				// After that, one cache-update procedure is dropped and regenerated for each
				// static relation of this folder.
				if (jalsaRen.Core.Data.CachedColumnTableRelations.Collection.ContainsKey(folderName))
				{
					foreach (jalsaRen.Core.Data.CachedColumnTableRelation relation in jalsaRen.Core.Data.CachedColumnTableRelations.Collection[folderName])
					{
						command.CommandText = GetDropStoreProcedureIfExistsScript(relation.GetProcedureName(folderName));
						command.ExecuteNonQuery();
						// The placeholders are filled from the relation. The last Replace deletes
						// the marker matching the connected server version, so lines tagged with
						// it are no longer commented out.
						command.CommandText = loader.Load(relation.ScriptName).Replace("$RELATEDTABLEJOINCONDITION$", relation.RelatedTableJoinCondition).Replace("$FILEASEXPRESSION$", relation.FileAsExpression).Replace("$DELIMITER$", relation.Delimiter.ToString()).Replace("$TABLENAME$", folderName).Replace("$RELATEDTABLE$", relation.RelatedTable).Replace("$RELATIONTYPE$", relation.RelationType).Replace("$RELATIONTYPEID$", jalsaRen.Core.Constants.RelationTypes.GetRelationTypeId(relation.RelationType).ToString()).Replace("$CACHEDCOLUMNSIZE$", GetCachedColumnStringSize(relation.MaxLength)).Replace("$COLUMNSUFFIX$", relation.ColumnSuffix).Replace(command.Connection.IsSqlServer2012OrNewer() ? "--SINCE_SQL2012" : "--PRE_SQL2012", null);
						command.ExecuteNonQuery();
					}
				}
			}
		}
		private void CreateAdditionalFieldsCachedColumnsUpdateProcedures(string folderName, jalsaRen.Core.Data.AdditionalFieldItem additionalField = null, bool fieldIsBeingRemoved = false)
		{
			// Works on one field when one is given, otherwise on all cached additional fields of
			// the folder.
			System.Collections.Generic.IEnumerable<jalsaRen.Core.Data.AdditionalFieldItem> fields = (additionalField != null) ? new jalsaRen.Core.Data.AdditionalFieldItem[]
			{
				additionalField
			} : AdditionalFieldsManager.GetCachedColumnsAdditionalFields(folderName);
			if (fields.IsEmpty<jalsaRen.Core.Data.AdditionalFieldItem>())
			{
				return;
			}
			using (jalsaRen.Core.Data.SynchronizedSqlCommand command = CreateCommand())
			{
				SqlResourceLoader loader = new SqlResourceLoader();
				foreach (jalsaRen.Core.Data.AdditionalFieldItem field in fields)
				{
					string procedureName = field.GetUpdateCachedColumnProcedureName(folderName);
					command.CommandText = GetDropStoreProcedureIfExistsScript(procedureName);
					command.ExecuteNonQuery();
					// For a field being removed, its procedure is only dropped and its queued jobs
					// are taken out; nothing is recreated.
					if (fieldIsBeingRemoved)
					{
						RemoveProcedureFromQueuedJobs(procedureName);
						continue;
					}
					// Relation fields use the single-item relation script joined on
					// Relations.ItemGUID1. MultiSelectComboBox fields read the EnumValues column
					// named by the two-letter language code. Any other type throws
					// InvalidOperationException.
					if (field.Type != jalsaRen.Core.Data.AdditionalFieldType.Relation)
					{
						if (field.Type != jalsaRen.Core.Data.AdditionalFieldType.MultiSelectComboBox)
						{
							throw new System.InvalidOperationException(string.Format("'{0}' is unsupported additional field type", field.Type));
						}
						command.CommandText = loader.Load("UpdateAdditionalFieldCacheColumn.sql").Replace("$FILEASEXPRESSION$", "EnumValues." + ApplicationSettings.TwoLetterLangCode).Replace("$TABLENAME$", folderName).Replace("$FIELDNAME$", field.GetCachedColumnName()).Replace("$CACHEDCOLUMNSIZE$", GetCachedColumnStringSize(field.GetCachedColumnSize())).Replace(command.Connection.IsSqlServer2012OrNewer() ? "--SINCE_SQL2012" : "--PRE_SQL2012", null);
					}
					else
					{
						command.CommandText = loader.Load("UpdateCacheColumnSingleItemRelated.sql").Replace("$RELATEDTABLEJOINCONDITION$", "Relations.ItemGUID1 = RelatedTable.ItemID").Replace("$FILEASEXPRESSION$", "RelatedTable." + field.GetRelatedTableDisplayField()).Replace("$TABLENAME$", folderName).Replace("$RELATIONTYPE$", field.RelationType).Replace("$RELATIONTYPEID$", jalsaRen.Core.Constants.RelationTypes.GetRelationTypeId(field.RelationType).ToString()).Replace("$RELATEDTABLE$", field.GetRelatedTable()).Replace("$CACHEDCOLUMNSIZE$", GetCachedColumnStringSize(field.GetCachedColumnSize())).Replace("$COLUMNSUFFIX$", null).Replace(command.Connection.IsSqlServer2012OrNewer() ? "--SINCE_SQL2012" : "--PRE_SQL2012", null);
					}
					command.ExecuteNonQuery();
				}
			}
		}
		private void CreateUpdateRelatedCacheColumnsTriggers(SqlResourceLoader resourcesLoader, string folderName)
		{
			string triggerDefinition;
			switch (folderName)
			{
			// Relation tables never get this trigger.
			case "UnifiedRelations":
			case "EnumValuesRelations":
				return;
			case "EnumValues":
				// EnumValues uses its own script, with the language column as the value column.
				triggerDefinition = resourcesLoader.Load("CreateUpdateEnumValuesRelatedCacheColumnsTrigger.sql").Replace("$VALUECOLUMNNAME$", ApplicationSettings.TwoLetterLangCode);
				break;
			default:
			{
				string procedureExecutions = GetUpdateCachedColumnsProceduresExecutionsList(folderName);
				// When no cache procedure depends on this folder, no trigger is created.
				if (string.IsNullOrEmpty(procedureExecutions))
				{
					return;
				}
				string valueColumnName = jalsaRen.Core.Data.CachedColumnTableRelations.GetFolderDisplayField(folderName);
				// The value column's size comes from the folder's display field and is rendered as
				// MAX for -1.
				string valueColumnSize = GetCachedColumnStringSize(GetColumnsInfo(folderName)[valueColumnName].Size);
				triggerDefinition = resourcesLoader.Load("CreateUpdateRelatedCacheColumnsTrigger.sql").Replace("$TABLENAME$", folderName).Replace("$VALUECOLUMNSIZE$", valueColumnSize).Replace("$VALUECOLUMNNAME$", valueColumnName).Replace("$INSERT_UPDATE_PROCEDURE_EXECUTIONS$", procedureExecutions);
				break;
			}
			}
			using (jalsaRen.Core.Data.SynchronizedSqlCommand command = CreateCommand())
			{
				// The trigger is named Update<folder>RelatedCacheColumnsTrigger; it is dropped if
				// present and then created from the filled script.
				command.CommandText = GetDropDatabaseObjectIfExistsScript("Update" + folderName + "RelatedCacheColumnsTrigger", MSSQLItemStore.DatabaseObjectType.Trigger);
				command.ExecuteNonQuery();
				command.CommandText = triggerDefinition.Replace("$CREATION_DATE$", System.DateTime.Now.ToShortDateString());
				command.ExecuteNonQuery();
			}
		}
		private string GetUpdateCachedColumnsProceduresExecutionsList(string folderName)
		{
			MSSQLItemStore.UpdateCachedColumnsTriggerDefinitionBuilder definitionBuilder = new MSSQLItemStore.UpdateCachedColumnsTriggerDefinitionBuilder();
			// The static relations reversed: each source table whose cache columns depend on this
			// folder, with its relation types. They are copied into a mutable Dictionary so the
			// additional-field relations can be merged in.
			System.Collections.Generic.Dictionary<string, string[]> affectedRelations = jalsaRen.Core.Data.CachedColumnTableRelations.GetRelatedItemsReversed(folderName)?.ToDictionary((System.Collections.Generic.KeyValuePair<string, string[]> x) => x.Key, (System.Collections.Generic.KeyValuePair<string, string[]> y) => y.Value);
			if (affectedRelations.IsEmpty<System.Collections.Generic.KeyValuePair<string, string[]>>())
			{
				affectedRelations = AdditionalFieldsManager.GetAllRelationFieldsRelatedToFolder(folderName);
			}
			else
			{
				foreach (System.Collections.Generic.KeyValuePair<string, string[]> additionalFieldRelation in AdditionalFieldsManager.GetAllRelationFieldsRelatedToFolder(folderName))
				{
					if (affectedRelations.ContainsKey(additionalFieldRelation.Key))
					{
						// Types for the same source are merged without duplicates. Example: static
						// {"Contacts": ["A"]} and fields {"Contacts": ["A","B"]} give ["A","B"].
						affectedRelations[additionalFieldRelation.Key] = affectedRelations[additionalFieldRelation.Key].Union(additionalFieldRelation.Value).ToArray<string>();
					}
					else
					{
						affectedRelations.Add(additionalFieldRelation.Key, additionalFieldRelation.Value);
					}
				}
			}
			if (affectedRelations.IsEmpty<System.Collections.Generic.KeyValuePair<string, string[]>>())
			{
				return null;
			}
			foreach (string sourceTable in affectedRelations.Keys)
			{
				foreach (string relationType in affectedRelations[sourceTable])
				{
					// Additional-field relation types map to the field's own procedure and always
					// pass @Value. Static types map to relation procedures that pass @Value only
					// when just a single item is related, and a missing relation throws.
					if (jalsaRen.Core.Data.AdditionalFieldsManager.IsAdditionalFieldRelationType(relationType))
					{
						jalsaRen.Core.Data.AdditionalFieldItem field = additionalFieldsManager.GetRelationAdditionalFieldItem(sourceTable, relationType);
						definitionBuilder.Add(field.GetUpdateCachedColumnProcedureName(sourceTable), true);
					}
					else
					{
						System.Collections.Generic.IEnumerable<jalsaRen.Core.Data.CachedColumnTableRelation> relations = jalsaRen.Core.Data.CachedColumnTableRelations.Collection[sourceTable].GetRelations(folderName, relationType);
						if (relations.IsEmpty<jalsaRen.Core.Data.CachedColumnTableRelation>())
						{
							throw new System.InvalidOperationException("Unable to find table relation for folderName='" + sourceTable + "', relatedTable='" + folderName + "', relationType='" + relationType + "'");
						}
						foreach (jalsaRen.Core.Data.CachedColumnTableRelation relation in relations)
						{
							definitionBuilder.Add(relation.GetProcedureName(sourceTable), !relation.MultipleItemsRelated);
						}
					}
				}
			}
			return definitionBuilder.ToString();
		}
		private static System.Text.StringBuilder GetSelectColumnNames(string indent)
		{
			System.Text.StringBuilder builder = new System.Text.StringBuilder();
			builder.AppendFormat("{0}[ItemID]\n", indent);
			// A NULL ItemState is read as 4 and a NULL ItemVersion as 1; the update list below
			// uses the same two defaults.
			builder.AppendFormat("{1},ISNULL([ItemState], {0}) AS [ItemState]\n", 4, indent);
			builder.AppendFormat("{0},ISNULL([ItemVersion], 1) AS [ItemVersion]\n", indent);
			return builder;
		}
		private static System.Text.StringBuilder GetInsertColumnNames(string indent)
		{
			System.Text.StringBuilder builder = new System.Text.StringBuilder();
			// The fixed insert column names; generated columns follow, each with a leading comma.
			builder.AppendFormat("{1}{0}\n", "[ItemID]", indent);
			builder.AppendFormat("{1},{0}\n", "[ItemState]", indent);
			builder.AppendFormat("{1},{0}\n", "[ItemVersion]", indent);
			return builder;
		}
		private static System.Text.StringBuilder GetInsertColumnList(string indent)
		{
			System.Text.StringBuilder builder = new System.Text.StringBuilder();
			// The matching parameter list for the INSERT VALUES, in the same order as
			// GetInsertColumnNames.
			builder.AppendFormat("{1}@{0}\n", "ItemID", indent);
			builder.AppendFormat("{1},@{0}\n", "ItemState", indent);
			builder.AppendFormat("{1},@{0}\n", "ItemVersion", indent);
			return builder;
		}
		private static System.Text.StringBuilder GetUpdateColumnList(string indent)
		{
			System.Text.StringBuilder builder = new System.Text.StringBuilder();
			// ItemVersion comes first with no leading comma, so every appended column line starts
			// with a comma.
			builder.AppendFormat("{1}[{0}] = IsNull(@{0}, 1)\n", "ItemVersion", indent);
			builder.AppendFormat("{2},[{0}] = IsNull(@{0}, {1})\n", "ItemState", 4, indent);
			return builder;
		}
		private static System.Text.StringBuilder GetParameterList(string indent)
		{
			System.Text.StringBuilder builder = new System.Text.StringBuilder();
			// The fixed parameter declarations that start every generated InsertOrUpdateTable
			// procedure.
			builder.AppendFormat("{0}@ItemID UNIQUEIDENTIFIER\n", indent);
			builder.AppendFormat("{0},@ItemState TINYINT\n", indent);
			builder.AppendFormat("{0},@ItemVersion INT\n", indent);
			return builder;
		}
		private void ExecuteBatchCommand(string batchCommand)
		{
			string[] separators = new string[]
			{
				"\r\nGO"
			};
			// GO is a batch separator for client tools, not T-SQL, so the script is split and each
			// batch sent separately. Only a GO preceded by CRLF splits.
			string[] batch = batchCommand.Split(separators, System.StringSplitOptions.RemoveEmptyEntries);
			foreach (string command in batch)
			{
				if (!string.IsNullOrEmpty(command))
				{
					using (jalsaRen.Core.Data.SynchronizedSqlCommand cmd = CreateCommand(command, System.Data.CommandType.Text))
					{
						cmd.ExecuteNonQuery();
					}
				}
			}
		}
		private static string GetDropStoreProcedureIfExistsScript(string procedureName)
		{
			return GetDropDatabaseObjectIfExistsScript(procedureName, MSSQLItemStore.DatabaseObjectType.Procedure);
		}
		private static string GetDropFunctionIfExistsScript(string functionName)
		{
			return GetDropDatabaseObjectIfExistsScript(functionName, MSSQLItemStore.DatabaseObjectType.Function);
		}
		private static string GetDropDatabaseObjectIfExistsScript(string objectName, MSSQLItemStore.DatabaseObjectType objectType)
		{
			string type;
			switch (objectType)
			{
			case MSSQLItemStore.DatabaseObjectType.Function:
				// sys.objects type codes: FN scalar, IF inline table-valued and TF table-valued
				// functions, FS and FT their CLR forms; P and PC SQL and CLR procedures; TR
				// triggers.
				type = "'FN', 'IF', 'TF', 'FS', 'FT'";
				break;
			case MSSQLItemStore.DatabaseObjectType.Procedure:
				type = "'P', 'PC'";
				break;
			case MSSQLItemStore.DatabaseObjectType.Trigger:
				type = "'TR'";
				break;
			default:
				throw new System.InvalidOperationException(string.Format("'{0}' is unknown database type", objectType));
			}
			// The enum name becomes the DROP keyword. Example: ("X", Procedure) gives IF EXISTS
			// (... OBJECT_ID(N'[dbo].[X]') AND type in ('P', 'PC')) followed by DROP PROCEDURE
			// [dbo].[X].
			return "IF EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[dbo].[" + objectName + "]') AND type in (" + type + "))\r\n                DROP " + objectType.ToString().ToUpperInvariant() + " [dbo].[" + objectName + "]";
		}
		private void DeleteAdditionalField(jalsaRen.Core.Data.OutlookItem item, out System.Action afterItemDeleteAction)
		{
			afterItemDeleteAction = null;
			jalsaRen.Core.Data.AdditionalFieldItem additionalField = new jalsaRen.Core.Data.AdditionalFieldItem(item);
			jalsaRen.Core.Data.DatabaseColumn column = jalsaRen.Core.Data.AdditionalFieldsManager.CreateDatabaseColumn(additionalField);
			// The target table is found from the field's ObjectTypeId; it is "" when no single
			// folder matches.
			string folderName = GetTableNameFromObjectType(additionalField.ObjectTypeId);
			// The column itself stays in the table: its mandatory-unique constraint is dropped,
			// every value is set to NULL, and the procedures are regenerated.
			if (GetColumnsInfo(folderName).ContainsKey(column.ColumnName))
			{
				lock (_tableColumns)
				{
					string constraintName = "IX_" + folderName + "_" + column.ColumnName + "_MandatoryUnique";
					ExecuteRawSql("IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.TABLE_CONSTRAINTS WHERE CONSTRAINT_NAME = N'" + constraintName + "') ALTER TABLE [dbo].[" + folderName + "] DROP CONSTRAINT [" + constraintName + "]");
					ExecuteRawSql("UPDATE [" + folderName + "] SET [" + column.ColumnName + "] = NULL");
					CreateCommonFolderProceduresInternal(folderName);
					if (additionalField.IsFieldValueCached)
					{
						CreateAdditionalFieldsCachedColumnsUpdateProcedures(folderName, additionalField, true);
					}
					if (additionalField.Type == jalsaRen.Core.Data.AdditionalFieldType.Relation)
					{
						// Rebuilding the related table's trigger is deferred until after the row
						// is deleted. The manager cache is cleared first, so the trigger is built
						// from fresh field data.
						afterItemDeleteAction = delegate()
						{
							jalsaRen.Core.Data.AdditionalFieldsManager.ClearCache();
							CreateUpdateRelatedCacheColumnsTriggers(new SqlResourceLoader(), additionalField.GetRelatedTable());
						};
					}
				}
			}
			// Fields on Goods are mirrored on GoodsInCart by handling a copy of the item carrying
			// the GoodsInCart object type id.
			if (folderName != "Goods")
			{
				return;
			}
			jalsaRen.Core.Data.OutlookItem goodsItemInCart = item.Copy();
			goodsItemInCart.SetByte("ObjectTypeID", jalsaRen.Core.Data.ObjectTypeItem.ObjectTypeId(this, "GoodsInCart"));
			System.Action itemInCartDeleteAction;
			DeleteAdditionalField(goodsItemInCart, out itemInCartDeleteAction);
		}
		private void CreateAdditionalField(jalsaRen.Core.Data.OutlookItem item, out System.Action afterItemSaveAction)
		{
			afterItemSaveAction = null;
			jalsaRen.Core.Data.AdditionalFieldItem additionalField = new jalsaRen.Core.Data.AdditionalFieldItem(item);
			string folderName = GetTableNameFromObjectType(additionalField.ObjectTypeId);
			jalsaRen.Core.Data.DatabaseColumn column = jalsaRen.Core.Data.AdditionalFieldsManager.CreateDatabaseColumn(additionalField);
			// If the column already exists, only the cached caption is updated; otherwise the
			// column is created under the cache lock.
			if (GetColumnsInfo(folderName).ContainsKey(column.ColumnName))
			{
				jalsaRen.Core.Xml.TableDefinition.TableDefinition.UpdateFieldCaptionInCache(additionalField.ColumnName, additionalField.Name);
			}
			else
			{
				string createColumnCommand = GetCreateColumnCommand(folderName, column);
				lock (_tableColumns)
				{
					ClearTableColumnCache(folderName);
					CreateAdditionalFieldDatabaseColumn(folderName, additionalField, createColumnCommand);
				}
			}
			if (additionalField.IsFieldValueCached)
			{
				CreateAdditionalFieldsCachedColumnsUpdateProcedures(folderName, additionalField);
			}
			if (additionalField.Type == jalsaRen.Core.Data.AdditionalFieldType.Relation)
			{
				// Runs after the field row is saved. It clears the manager cache so the trigger
				// rebuild for the related table sees the new relation field.
				afterItemSaveAction = delegate()
				{
					jalsaRen.Core.Data.AdditionalFieldsManager.ClearCache();
					CreateUpdateRelatedCacheColumnsTriggers(new SqlResourceLoader(), additionalField.GetRelatedTable());
				};
			}
			if (folderName != "Goods")
			{
				return;
			}
			// As in DeleteAdditionalField, the Goods field is repeated for GoodsInCart on a copy
			// with that type id.
			jalsaRen.Core.Data.OutlookItem goodsItemInCart = item.Copy();
			goodsItemInCart.SetByte("ObjectTypeID", jalsaRen.Core.Data.ObjectTypeItem.ObjectTypeId(this, "GoodsInCart"));
			System.Action itemInCartCreateAction;
			CreateAdditionalField(goodsItemInCart, out itemInCartCreateAction);
		}
		private void CreateAdditionalFieldDatabaseColumn(string folderName, jalsaRen.Core.Data.AdditionalFieldItem additionalField, string createCommand)
		{
			ExecuteRawSql(createCommand);
			// ComboBox columns get a foreign key to EnumValues.ItemID.
			if (additionalField.Type == jalsaRen.Core.Data.AdditionalFieldType.ComboBox)
			{
				CreateForeignKey(folderName, additionalField.ColumnName, new jalsaRen.Core.Data.ReferencedColumn("EnumValues", "ItemID"));
			}
			// The procedures are regenerated so they carry the new column.
			CreateCommonFolderProceduresInternal(folderName);
		}
		private string GetTableNameFromObjectType(int objectTypeId)
		{
			// Anything other than exactly one table with one row returns "".
			System.Data.DataSet ds = SearchItemsIntoDataSet(string.Format("SELECT FolderName FROM ObjectTypes WHERE ObjectTypeId={0}", objectTypeId));
			if (ds == null || ds.Tables.Count != 1 || ds.Tables[0].Rows.Count != 1)
			{
				return "";
			}
			return ds.Tables[0].Rows[0][0].ToString();
		}
		protected override void Dispose(bool disposing)
		{
			// Managed members are disposed only on the first explicit Dispose; the base Dispose is
			// always called.
			if (!base.Disposed)
			{
				if (disposing)
				{
					transactionManager.Dispose();
					sqlConnectionPool.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		public void PreventLocalDbAutoShutdown()
		{
			SqlResourceLoader loader = new SqlResourceLoader();
			ExecuteBatchCommand(loader.Load("PreventLocalDbAutoShutdown.sql"));
		}
		private void ExecuteRawSql(string sql)
		{
			// A null or empty script does nothing, so optional scripts can be passed without
			// checks.
			if (string.IsNullOrEmpty(sql))
			{
				return;
			}
			try
			{
				using (jalsaRen.Core.Data.SynchronizedSqlCommand command = CreateCommand(sql, System.Data.CommandType.Text))
				{
					command.ExecuteNonQuery();
				}
			}
			catch (System.Exception innerException)
			{
				// The message carries the full SQL text, which helps pin down which generated
				// statement failed.
				throw new jalsaRen.Core.Exceptions.StoreException("Cannot execute sql '" + sql + "'", innerException);
			}
		}
		private T ExecuteRawSqlScalar<T>(string sql, params System.Data.SqlClient.SqlParameter[] parameters)
		{
			if (string.IsNullOrEmpty(sql))
			{
				throw new System.ArgumentNullException("sql");
			}
			try
			{
				using (jalsaRen.Core.Data.SynchronizedSqlCommand command = CreateCommand(sql, System.Data.CommandType.Text))
				{
					command.Parameters.AddRange(parameters);
					// The result is unboxed straight to T. A NULL or DBNull result, or one of
					// another type, throws and ends up wrapped in StoreException.
					return (T)((object)command.ExecuteScalar());
				}
			}
			catch (System.Exception innerException)
			{
				throw new jalsaRen.Core.Exceptions.StoreException("Cannot execute sql '" + sql + "'", innerException);
			}
		}
		private bool DatabaseExists(string databaseName)
		{
			// COUNT(*) returns int, so the unboxing works. A null name becomes '' and gives false.
			return ExecuteRawSqlScalar<int>("SELECT COUNT(*) FROM sys.databases WHERE name = @DatabaseName", new System.Data.SqlClient.SqlParameter("@DatabaseName", databaseName ?? string.Empty)) == 1;
		}
		private void CheckColumns(jalsaRen.Core.Data.OutlookItem item)
		{
			System.Collections.Generic.Dictionary<string, jalsaRen.Core.Data.DatabaseColumn> columns = GetColumnsInfo(item.FolderName);
			foreach (string columnName in item.ColumnNames)
			{
				// Locally cached columns and null values are skipped.
				if (IsLocallyCachedColumn(columnName))
				{
					continue;
				}
				object value = item[columnName];
				if (value == null)
				{
					continue;
				}
				int columnValueLength = value.ToString().Length;
				jalsaRen.Core.Data.DatabaseColumn existingColumn;
				if (columns.TryGetValue(columnName, out existingColumn))
				{
					// Length is checked only for NVARCHAR or VARCHAR columns with a positive size.
					// Example: Size 50 and a 60-character value throw InvalidOperationException
					// with both lengths.
					if ((existingColumn.SqlDbType == System.Data.SqlDbType.NVarChar || existingColumn.SqlDbType == System.Data.SqlDbType.VarChar) && existingColumn.Size > 0 && existingColumn.Size < columnValueLength)
					{
						throw new System.InvalidOperationException(string.Format("Cannot save item to table '{0}' because expected max lenght of column '{1}' was '{2}' but the actual length of '{3}' is '{4}'", new object[]
						{
							item.FolderName,
							columnName,
							existingColumn.Size,
							value.ToString(),
							columnValueLength
						}));
					}
					continue;
				}
				else
				{
					// Any remaining column the table lacks throws UnknownColumnException.
					throw new jalsaRen.Core.Exceptions.UnknownColumnException(item.FolderName, columnName);
				}
			}
		}
		private static string GetCreateColumnCommand(string tableName, jalsaRen.Core.Data.DatabaseColumn column)
		{
			// NOT NULL is used only for non-nullable columns that have a default, because SQL
			// Server cannot add a NOT NULL column without a default to a table with rows. Example:
			// ("Tasks", Priority not nullable, default 0) gives ALTER TABLE [Tasks] ADD [Priority]
			// <type> NOT NULL CONSTRAINT [DF_Tasks_Priority] DEFAULT 0;.
			return string.Format(System.Globalization.CultureInfo.InvariantCulture, "ALTER TABLE [{0}] ADD [{1}] {2} {3}{4};", new object[]
			{
				tableName,
				column.ColumnName,
				column.GetFullSqlType(),
				(column.Nullable || column.DefaultValue == null) ? "NULL" : "NOT NULL",
				(column.DefaultValue == null) ? string.Empty : (" CONSTRAINT [DF_" + tableName + "_" + column.ColumnName + "] DEFAULT " + column.DefaultValue)
			});
		}
		private static string GetAlterColumnCommand(string tableName, jalsaRen.Core.Data.DatabaseColumn column, bool forceNullable)
		{
			// forceNullable overrides the column's own setting, which is how CreateColumns widens
			// first and tightens later.
			return string.Format(System.Globalization.CultureInfo.InvariantCulture, "ALTER TABLE {0} ALTER COLUMN [{1}] {2} {3};", new object[]
			{
				tableName,
				column.ColumnName,
				column.GetFullSqlType(),
				(forceNullable || column.Nullable) ? "NULL" : "NOT NULL"
			});
		}
		private static string GetRemoveColumnCommand(string tableName, string columnName)
		{
			return "ALTER TABLE " + tableName + " DROP COLUMN [" + columnName + "]";
		}
		private System.Collections.Generic.Dictionary<string, jalsaRen.Core.Data.DatabaseColumn> GetColumnsInfo(string folderName)
		{
			// Customizable folders are read from the database on every call, outside the add-in
			// app domain, and are never cached.
			if (jalsaRen.Core.Data.ObjectTypeItem.GetObjectTypeItem(this, folderName).Customizable && !Utility.IsInsideAddinAppDomain())
			{
				return LoadColumnListFromDatabase(folderName);
			}
			// An unlocked fast read is followed by a locked second check, so only one thread loads
			// a missing table.
			if (_tableColumns.ContainsKey(folderName))
			{
				return _tableColumns[folderName];
			}
			lock (_tableColumns)
			{
				if (!_tableColumns.ContainsKey(folderName))
				{
					_tableColumns.Add(folderName, LoadColumnListFromDatabase(folderName));
				}
				return _tableColumns[folderName];
			}
		}
		private static System.Data.SqlDbType GetSqlDbType(object diValue)
		{
			return jalsaRen.Core.Data.SqlDataTransformer.GetSqlDbType(diValue.GetType());
		}
		private string GetSqlConstantString(SqlConstantString sqlConstantString)
		{
			if (sqlConstantString == SqlConstantString.BeginTransaction)
			{
				// XACT_ABORT ON makes SQL Server roll back the whole transaction on a runtime
				// error. Any constant other than begin or commit is rejected.
				return "SET XACT_ABORT ON; BEGIN TRANSACTION;";
			}
			if (sqlConstantString != SqlConstantString.CommitTransaction)
			{
				throw new System.NotSupportedException();
			}
			return "COMMIT TRANSACTION;";
		}
		private bool IsBulkInsertAllowed
		{
			get
			{
				// AllowBulkInsert.Value is read only while a transaction is active, because the &&
				// stops before it otherwise.
				return ActiveTransaction && transactionManager.AllowBulkInsert.Value;
			}
		}
		public override string ProcedurePrefix => "jalsaRenSPLocal_";
		public override string WebServiceAddress => ApplicationSettings.Server;
		private System.Data.DataTable GetBulkInsertDataTable(string folderName, string primaryKeyColumn = "ItemID")
		{
			System.Data.DataTable result;
			// One buffer per key. primaryKeyColumn matters only when the buffer is first created.
			if (bulkInsertItems.TryGetValue(folderName, out result))
			{
				return result;
			}
			result = jalsaRen.Core.Data.OutlookItemUtility.CreateDataTableWithPrimaryKey(primaryKeyColumn, folderName);
			bulkInsertItems.Add(folderName, result);
			return result;
		}
		private bool SaveItemToDatabase(jalsaRen.Core.Data.OutlookItem item)
		{
			try
			{
				System.Collections.Generic.Dictionary<string, jalsaRen.Core.Data.DatabaseColumn> columns = GetColumnsInfo(item.FolderName);
				System.Collections.Generic.IEnumerable<string> existingColumnNames = (from column in columns.Values
				select column.ColumnName).ToList<string>();
				// The name check runs only when the item has more column names than the table has
				// columns minus one. Example: with 12 table columns, an item with 11 names skips
				// it; one with 12 has each non-cached name checked.
				if (System.Linq.Enumerable.Count(item.ColumnNames) > System.Linq.Enumerable.Count(existingColumnNames) - 1)
				{
					using (System.Collections.Generic.IEnumerator<string> enumerator = item.ColumnNames.GetEnumerator())
					{
						while (enumerator.MoveNext())
						{
							string columnName = enumerator.Current;
							if (!IsLocallyCachedColumn(columnName))
							{
								if (!System.Linq.Enumerable.Contains(existingColumnNames, columnName))
								{
									throw new jalsaRen.Core.Exceptions.UnknownColumnException(item.FolderName, columnName);
								}
							}
						}
					}
				}
				string procedureName = ProcedurePrefix + "InsertOrUpdateTable_" + item.FolderName;
				// LoadItem also finds rows buffered earlier in this transaction.
				jalsaRen.Core.Data.OutlookItem storedItem = LoadItem(item.ItemGuid, item.FolderName);
				if (storedItem != null)
				{
					int? itemState = storedItem.GetInteger("ItemState", 1);
					// A missing ItemState counts as 1. Items marked as removed are not updated; a
					// warning is logged and false returned.
					if (itemState.Value == (int)jalsaRen.Core.Data.ItemState.isRemoved)
					{
						Logger.LogWarning(string.Format("Item '{0}' from folder '{1}' cannot be updated because it is marked to be removed", item.ItemGuid, item.FolderName));
						return false;
					}
				}
				// New items, and items already buffered, are (re)buffered. Items stored only in
				// the database go through the procedure. Example: a new item saved twice in one
				// transaction is added, then removed and added again.
				if (IsBulkInsertAllowed && IsBulkInsertSupportedFolder(item.FolderName))
				{
					System.Data.DataTable bulkInsertTable = GetBulkInsertDataTable(item.FolderName);
					System.Data.DataRow row;
					bool needsInsert = storedItem == null;
					if (bulkInsertTable.TryFind(item.ItemGuid, out row))
					{
						bulkInsertTable.Rows.Remove(row);
						needsInsert = true;
					}
					if (needsInsert)
					{
						bulkInsertTable.Rows.Add(jalsaRen.Core.Data.OutlookItemUtility.CreateDataRow(item, bulkInsertTable));
						return true;
					}
				}
				using (jalsaRen.Core.Data.SynchronizedSqlCommand command = CreateCommand(procedureName, System.Data.CommandType.StoredProcedure))
				{
					// Every non-cached, non-computed table column gets a parameter, because the
					// generated procedure declares all of them.
					foreach (string columnName2 in existingColumnNames)
					{
						if (!IsLocallyCachedColumn(columnName2) && !columns[columnName2].IsComputed)
						{
							object value = item[columnName2];
							string parameterName = "@" + columnName2;
							System.Data.SqlDbType sqlDataType = columns[columnName2].SqlDbType;
							// Missing or read-only fields keep the stored value. With nothing
							// stored they are sent as NULL, so the procedure's ISNULL default
							// applies.
							if (!item.ContainsField(columnName2) || item.IsFieldReadOnly(columnName2))
							{
								if (storedItem != null && storedItem[columnName2] != null)
								{
									command.Parameters.AddWithValue(parameterName, storedItem[columnName2]);
								}
								else
								{
									command.Parameters.Add(GetSqlParameterWithNullValue(parameterName, sqlDataType));
								}
							}
							else if (value == null)
							{
								command.Parameters.Add(GetSqlParameterWithNullValue(parameterName, sqlDataType));
							}
							else
							{
								// Strings of new or changed items are passed through
								// RemoveInvalidCodePointsAndXmlCharacters; all other values are
								// sent unchanged.
								command.Parameters.Add(parameterName, sqlDataType).Value = ((value is string && (item.ItemState == jalsaRen.Core.Data.ItemState.isChanged || item.ItemState == jalsaRen.Core.Data.ItemState.isNew)) ? Utility.RemoveInvalidCodePointsAndXmlCharacters((string)value) : value);
							}
						}
					}
					command.ExecuteNonQuery();
				}
				return true;
			}
			catch (System.Exception innerException)
			{
				throw new jalsaRen.Core.Exceptions.StoreException(string.Format("Cannot save item with ID='{0}' to folder {1}.", item.ItemGuid, item.FolderName), innerException);
			}
		}
		public static MSSQLItemStore CreateStoreAndCheckConnection(string connectionString, bool useMasterDatabase = false)
		{
			System.Data.SqlClient.SqlConnectionStringBuilder builder = new System.Data.SqlClient.SqlConnectionStringBuilder(connectionString);
			if (useMasterDatabase)
			{
				builder.InitialCatalog = "master";
			}
			MSSQLItemStore store = new MSSQLItemStore(builder.ConnectionString, null, null);
			// Reading Connection opens it and runs the snapshot-isolation script and the version
			// check, so connection problems surface here. The caller owns and disposes the
			// returned store.
			System.Data.SqlClient.SqlConnection conn = store.Connection;
			return store;
		}
		public static bool CreateNewDatabase(string connectionString, string databaseName, out string validConnectionString, bool recreateDatabase)
		{
			System.Data.SqlClient.SqlConnectionStringBuilder builder = new System.Data.SqlClient.SqlConnectionStringBuilder(connectionString);
			if (builder.DataSource == null || builder.DataSource.Trim().Length < 1)
			{
				throw new System.ArgumentException("Server not specified");
			}
			string originalDatabase = builder.InitialCatalog;
			bool targetDatabaseWasCreated = false;
			// System catalogs, and a null or empty catalog, are never the target. Example: catalog
			// "master" with databaseName "Crm" targets Crm.
			if (NotValidDatabases.Contains(originalDatabase))
			{
				originalDatabase = databaseName;
			}
			// Existence checks and creation run through a store connected to master.
			builder.InitialCatalog = "master";
			connectionString = builder.ToString();
			using (MSSQLItemStore store = CreateStoreAndCheckConnection(connectionString, false))
			{
				if (store.DatabaseExists(originalDatabase))
				{
					// An existing database is recreated only when asked. The return value says
					// whether the target was created.
					if (recreateDatabase)
					{
						store.DropDatabase(originalDatabase);
						targetDatabaseWasCreated = true;
						store.CreateDatabase(originalDatabase);
					}
				}
				else
				{
					targetDatabaseWasCreated = true;
					store.CreateDatabase(originalDatabase);
				}
			}
			// The returned connection string points at the target catalog.
			builder.InitialCatalog = originalDatabase;
			validConnectionString = builder.ToString();
			return targetDatabaseWasCreated;
		}
		private void DropDatabase(string databaseName)
		{
			// The name is escaped for N'...' by doubling quotes and for [...] by doubling ], so
			// "a]b" becomes [a]]b]. SINGLE_USER WITH ROLLBACK IMMEDIATE ends other sessions so the
			// DROP does not wait on them.
			string script = string.Format("EXEC msdb.dbo.sp_delete_database_backuphistory @database_name = N'{0}'; USE [master]; ALTER DATABASE [{1}] SET SINGLE_USER WITH ROLLBACK IMMEDIATE; DROP DATABASE [{1}]; ", (databaseName ?? string.Empty).Replace("'", "''"), (databaseName ?? string.Empty).Replace("]", "]]"));
			ExecuteRawSql(script);
		}
		private bool IsTablePresent(string tableName)
		{
			using (jalsaRen.Core.Data.SynchronizedSqlCommand command = CreateCommand())
			{
				// Type U means a user table; the name is placed inside OBJECT_ID.
				command.CommandText = "SELECT COUNT(*) FROM sys.objects WHERE object_id = OBJECT_ID(N'" + tableName + "') AND type in (N'U')";
				return (int)command.ExecuteScalar() == 1;
			}
		}
		public static bool DatabaseExists(string server, string userName, string userPassword, string databaseName)
		{
			string masterConnectionString = GetDatabaseConnectionString(server, "master", userName, userPassword);
			using (MSSQLItemStore store = new MSSQLItemStore(masterConnectionString, null, null))
			{
				// The check runs through a master connection built from the given credentials.
				return store.DatabaseExists(databaseName);
			}
		}
		public static System.Collections.Generic.IList<string> GetDatabasesNames(string server, string userName, string userPassword)
		{
			System.Collections.Generic.IList<string> result = new System.Collections.Generic.List<string>();
			try
			{
				using (System.Data.SqlClient.SqlConnection connection = new System.Data.SqlClient.SqlConnection(GetDatabaseConnectionString(server, "master", userName, userPassword)))
				{
					using (jalsaRen.Core.Data.SynchronizedSqlCommand command = new jalsaRen.Core.Data.SynchronizedSqlCommand(connection))
					{
						// sysdatabases lists every database; those in NotValidDatabases are
						// skipped.
						command.CommandText = "SELECT Name FROM sysdatabases";
						using (System.Data.SqlClient.SqlDataReader dataReader = command.ExecuteReader(System.Data.CommandBehavior.Default))
						{
							while (dataReader.Read())
							{
								string databaseName = dataReader["name"].ToString();
								if (!NotValidDatabases.Contains(databaseName))
								{
									result.Add(databaseName);
								}
							}
						}
					}
				}
			}
			catch (System.Exception ex)
			{
				throw new jalsaRen.Core.Exceptions.StoreException("Error while getting database names. Server: '" + server + "'. Username: '" + userName + "'", ex);
			}
			return result;
		}
		public static string GetDatabaseConnectionString(string server, string database, string userName, string userPassword)
		{
			System.Data.SqlClient.SqlConnectionStringBuilder builder = new System.Data.SqlClient.SqlConnectionStringBuilder
			{
				DataSource = server,
				InitialCatalog = database
			};
			SetConnectionStringDefaults(builder);
			// Integrated security is used only when both user name and password are empty;
			// otherwise SQL authentication is used.
			if (string.IsNullOrEmpty(userName) && string.IsNullOrEmpty(userPassword))
			{
				builder.IntegratedSecurity = true;
			}
			else
			{
				builder.UserID = userName;
				builder.Password = userPassword;
			}
			return builder.ToString();
		}
		private static void SetConnectionStringDefaults(System.Data.SqlClient.SqlConnectionStringBuilder builder)
		{
			builder.MultipleActiveResultSets = true;
		}
		private static string RemovePasswordFromConnectionString(string connectionString)
		{
			try
			{
				System.Data.SqlClient.SqlConnectionStringBuilder builder = new System.Data.SqlClient.SqlConnectionStringBuilder(connectionString);
				if (!string.IsNullOrEmpty(builder.Password))
				{
					// The password is masked as "***". An unparseable string gives "", so the
					// error messages that call this never throw from it.
					builder.Password = "***";
				}
				return builder.ConnectionString;
			}
			catch (System.Exception)
			{
				return string.Empty;
			}
		}
		public static string CheckDatabaseConnection(string server, string database, string userName, string userPassword, bool supressDatabaseExistsCheck, bool recreateDatabase, out bool databaseWasCreated, out SqlDbConnectionCheckResult result)
		{
			// The result stays UnknownError unless the attempt succeeds or a known SQL error
			// number is caught.
			result = SqlDbConnectionCheckResult.UnknownError;
			string connectionString = GetDatabaseConnectionString(server, database, userName, userPassword);
			databaseWasCreated = false;
			try
			{
				if (supressDatabaseExistsCheck)
				{
					databaseWasCreated = CreateNewDatabase(connectionString, database, out connectionString, recreateDatabase);
				}
				else
				{
					// The store is opened only to prove the connection works, then disposed.
					using (CreateStoreAndCheckConnection(connectionString, false))
					{
					}
				}
				result = SqlDbConnectionCheckResult.OperationSucceed;
			}
			catch (jalsaRen.Core.Exceptions.StoreException ex)
			{
				System.Data.SqlClient.SqlException innerException = ex.InnerException as System.Data.SqlClient.SqlException;
				// The SQL error number is used only when it is a defined value of the enum.
				if (innerException != null && System.Enum.IsDefined(typeof(SqlDbConnectionCheckResult), innerException.Number))
				{
					result = (SqlDbConnectionCheckResult)innerException.Number;
				}
				Logger.LogWarning("CheckDatabaseConnection failed", ex);
			}
			catch (System.Data.SqlClient.SqlException ex2)
			{
				if (System.Enum.IsDefined(typeof(SqlDbConnectionCheckResult), ex2.Number))
				{
					result = (SqlDbConnectionCheckResult)ex2.Number;
				}
				Logger.LogWarning("CheckDatabaseConnection failed", ex2);
				// A failed SQL login with a user name is retried with integrated security. The
				// retry passes null credentials, so it cannot recurse again. Failures to open
				// arrive here as raw SqlException, because the Connection getter does not wrap
				// them.
				if (result == SqlDbConnectionCheckResult.LoginFailed && !string.IsNullOrEmpty(userName))
				{
					Logger.LogDebug("Trying to connect using trusted connection instead of user '" + userName + "'");
					return CheckDatabaseConnection(server, database, null, null, supressDatabaseExistsCheck, recreateDatabase, out databaseWasCreated, out result);
				}
			}
			catch (System.Exception ex3)
			{
				result = SqlDbConnectionCheckResult.UnknownError;
				Logger.LogWarning("CheckDatabaseConnection failed", ex3);
			}
			// Returns either the string built from the arguments or the one from CreateNewDatabase
			// that names the target catalog.
			return connectionString;
		}
		public void CreateDatabase(string databaseName)
		{
			// Uses the calling thread's connection to this store's server.
			CreateDatabase(Connection, databaseName);
		}
		public void CreateDatabase(string connectionString, string databaseName)
		{
			try
			{
				using (System.Data.SqlClient.SqlConnection absoulteConnection = new System.Data.SqlClient.SqlConnection(connectionString))
				{
					absoulteConnection.Open();
					CreateDatabase(absoulteConnection, databaseName);
					absoulteConnection.Close();
				}
			}
			catch (System.Exception innerException)
			{
				throw new jalsaRen.Core.Exceptions.StoreException("Error in CreateDatabase. Databasename:'" + databaseName + "'. ConnectionString:'" + RemovePasswordFromConnectionString(connectionString) + "'", innerException);
			}
		}
		public void CreateDatabase(System.Data.SqlClient.SqlConnection connection, string databaseName)
		{
			try
			{
				SqlResourceLoader loader = new SqlResourceLoader();
				loader.AddReplacement("$DATABASENAME$", databaseName);
				// If the instance has a default data path and an .mdf of that name exists there,
				// it is attached together with its _log.ldf instead of creating a new database.
				// Example: data path D:\Data and name Crm give D:\Data\Crm.mdf and
				// D:\Data\Crm_log.ldf.
				string instanceDefaultDataPath = (string)ExecuteScalarValuedFunction("SERVERPROPERTY", new object[]
				{
					"InstanceDefaultDataPath"
				}, true);
				if (!string.IsNullOrEmpty(instanceDefaultDataPath))
				{
					string dataFilePath = System.IO.Path.Combine(instanceDefaultDataPath, databaseName + ".mdf");
					string logFilePath = System.IO.Path.Combine(instanceDefaultDataPath, databaseName + "_log.ldf");
					if (System.IO.File.Exists(dataFilePath))
					{
						loader.AddReplacement("$DATA_FILE_PATH$", Utility.EscapeStringForSQLQuery(dataFilePath));
						loader.AddReplacement("$LOG_FILE_PATH$", Utility.EscapeStringForSQLQuery(logFilePath));
						ExecuteRawSql(loader.Load("AttachDatabase.sql"));
						return;
					}
				}
				using (jalsaRen.Core.Data.SynchronizedSqlCommand command = CreateCommand(loader.Load("CreateDatabase.sql"), System.Data.CommandType.Text))
				{
					command.ExecuteNonQuery();
				}
			}
			catch (System.Exception innerException)
			{
				throw new jalsaRen.Core.Exceptions.StoreException("Cannot check state of the database " + databaseName + ".", innerException);
			}
		}
		public void CreateTranslateFunction()
		{
			SqlResourceLoader loader = new SqlResourceLoader();
			// $LANGCODE$ becomes the current culture string.
			loader.AddReplacement("$LANGCODE$", ApplicationSettings.CurrentCultureString);
			ExecuteBatchCommand(loader.Load("Translate.sql"));
			ExecuteBatchCommand(loader.Load("TranslateEnum.sql"));
		}
		private void CreateSqlObject(jalsaRen.Core.Data.OutlookItem item)
		{
			if (item == null)
			{
				throw new System.ArgumentNullException("item");
			}
			// Any existing object of that name is dropped first, then the item's Script text runs
			// as given.
			DropSqlObject(item);
			string script = item["Script"].ToString();
			ExecuteRawSql(script);
		}
		private void DropSqlObject(jalsaRen.Core.Data.OutlookItem item)
		{
			if (item == null)
			{
				throw new System.ArgumentNullException("item");
			}
			string script = null;
			// Type 1 is a table, 2 a view, 3 a procedure, 4 a function and 5 a trigger. Other
			// values drop nothing. Name is used both inside OBJECT_ID and after DROP.
			switch ((int)item["Type"])
			{
			case 1:
				script = string.Format("IF  EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'{0}') AND type in (N'U')) DROP TABLE {1}", item["Name"], item["Name"]);
				break;
			case 2:
				script = string.Format("IF  EXISTS (SELECT * FROM sys.views WHERE object_id = OBJECT_ID(N'{0}')) DROP VIEW {1}", item["Name"], item["Name"]);
				break;
			case 3:
				script = string.Format("IF  EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'{0}') AND type in (N'P', N'PC')) DROP PROCEDURE {1}", item["Name"], item["Name"]);
				break;
			case 4:
				script = string.Format("IF  EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'{0}') AND type in (N'FN', N'IF', N'TF', N'FS', N'FT')) DROP FUNCTION {1}", item["Name"], item["Name"]);
				break;
			case 5:
				script = string.Format("IF  EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'{0}') AND type in (N'TR')) DROP TRIGGER {1}", item["Name"], item["Name"]);
				break;
			}
			if (!string.IsNullOrEmpty(script))
			{
				ExecuteRawSql(script);
			}
		}
		public override jalsaRen.Core.Data.ItemChangeRecord PickFirstChangedItemIdentifier(System.DateTimeOffset till)
		{
			jalsaRen.Core.Data.ItemChangeRecord result;
			try
			{
				// The procedure receives the till bound as @ItemCreated; the first row of its
				// result becomes the record.
				using (jalsaRen.Core.Data.SynchronizedSqlCommand command = CreateCommand("jalsaRenSPLocal_PickFirstChange", System.Data.CommandType.StoredProcedure))
				{
					command.Parameters.Add(new System.Data.SqlClient.SqlParameter("@ItemCreated", System.Data.SqlDbType.DateTimeOffset)
					{
						Value = till
					});
					System.Data.DataSet itemDataSet = new System.Data.DataSet
					{
						Locale = System.Globalization.CultureInfo.InvariantCulture
					};
					command.Fill(itemDataSet);
					System.Data.DataRow itemRow = itemDataSet.GetFirstRow();
					// No row means no pending change, and null is returned.
					if (itemRow == null)
					{
						result = null;
					}
					else
					{
						System.Guid itemGuid = itemRow.GetGuid("ItemGUID", null).Value;
						string folderName = itemRow.GetString("FolderName", null);
						int itemVersion = itemRow.GetInteger("ItemVersion", null).Value;
						bool removed = itemRow.GetBoolean("Removed", null).Value;
						string clientVersion = itemRow.GetString("ClientVersion", null);
						result = new jalsaRen.Core.Data.ItemChangeRecord(itemGuid, folderName, itemVersion, removed, clientVersion);
					}
				}
			}
			catch (System.Exception innerException)
			{
				throw new jalsaRen.Core.Exceptions.StoreException("Cannot pick item from ItemChanges.", innerException);
			}
			return result;
		}
		private void SetDeadlockPriority(int deadlockPriority)
		{
			// Values outside -10..10, the range SQL Server accepts, are rejected. 0 sends nothing,
			// because it matches the session default.
			if (deadlockPriority < -10 || deadlockPriority > 10)
			{
				throw new System.InvalidOperationException("DeadlockPriority has wrong value");
			}
			if (deadlockPriority != 0)
			{
				ExecuteRawSql(string.Format("SET DEADLOCK_PRIORITY {0};", deadlockPriority));
			}
		}
		public override jalsaRen.Core.Data.SynchronizedSqlCommand CreateCommand()
		{
			return this.CreateCommand(null, System.Data.CommandType.Text);
		}
		public override jalsaRen.Core.Data.SynchronizedSqlCommand CreateCommand(string command, System.Data.CommandType commandType = System.Data.CommandType.Text)
		{
			// A cancelled token stops the command before it is even created.
			if (CommandCancellationToken.HasValue)
			{
				CommandCancellationToken.Value.ThrowIfCancellationRequested();
			}
			// Reading Connection and Transaction here binds the thread's connection and, on the
			// creating thread only, the active transaction.
			jalsaRen.Core.Data.SynchronizedSqlCommand sqlCommand = new jalsaRen.Core.Data.SynchronizedSqlCommand(Connection, command, commandType)
			{
				Transaction = Transaction,
				CommandTimeout = CommandTimeout
			};
			if (CommandCancellationToken.HasValue)
			{
				// A token cancelled later calls Cancel on this command.
				CommandCancellationToken.Value.Register(delegate()
				{
					sqlCommand.Cancel();
				});
			}
			return sqlCommand;
		}
		private void EnableOrDisableUpdateCachedColumnsTriggers(MSSQLItemStore.TriggersOperation triggersOperation)
		{
			try
			{
				SqlResourceLoader loader = new SqlResourceLoader();
				// The enum name in upper case, ENABLE or DISABLE, is pasted into the script.
				loader.AddReplacement("$OPERATION_KEYWORD$", triggersOperation.ToString().ToUpperInvariant());
				ExecuteRawSql(loader.Load("DisableOrEnableUpdateCachedColumnsTriggers.sql"));
			}
			catch (System.Exception innerException)
			{
				throw new jalsaRen.Core.Exceptions.StoreException("Cannot " + triggersOperation.ToString().ToLower() + " update cached column triggers.", innerException);
			}
		}
		private void CleanCache()
		{
			ExecuteProcedure("jalsaRenSPLocal_CleanCache");
		}
		private static System.Data.SqlClient.SqlParameter GetSqlParameterWithNullValue(string parameterName, System.Data.SqlDbType sqlDataType)
		{
			// The SQL type is set explicitly so a DBNull value still carries the column's type.
			return new System.Data.SqlClient.SqlParameter(parameterName, sqlDataType)
			{
				Value = System.DBNull.Value
			};
		}
		private void SetMandatoryUniqueConstraint(jalsaRen.Core.Data.OutlookItem item, bool remove = false)
		{
			byte oldValue;
			byte newValue;
			// On save, the stored Mandatory value is compared with the new one; on removal, the
			// item's value is old and 0 is new. Example: stored 0 and new 1 send (column, type, 0,
			// 1).
			if (!remove)
			{
				jalsaRen.Core.Data.OutlookItem oldItem = this.LoadItem(item);
				oldValue = ((oldItem != null) ? oldItem.GetByte("Mandatory", 0).Value : (byte)0);
				newValue = item.GetByte("Mandatory", 0).Value;
			}
			else
			{
				oldValue = item.GetByte("Mandatory", 0).Value;
				newValue = 0;
			}
			object[] parameters = new object[]
			{
				item.GetString("ColumnName", null),
				item.GetByte("ObjectTypeID", null),
				oldValue,
				newValue
			};
			ExecuteProcedure("jalsaRenSPLocal_SetMandatoryUniqueConstraint", parameters);
		}
		private jalsaRen.Core.Data.CachedColumnTableRelationCollection GetCachedRelationColumns(string folderName)
		{
			// Returns null when the relation collection is null or has no entry for the folder.
			if (!jalsaRen.Core.Data.CachedColumnTableRelations.Collection?.ContainsKey(folderName) ?? true)
			{
				return null;
			}
			return jalsaRen.Core.Data.CachedColumnTableRelations.Collection[folderName];
		}
		private static bool IsLocallyCachedColumn(string columnName)
		{
			// Example: "_OfflineState" is locally cached; "_af_Color" is local-only but not
			// cached, so it is still saved and put in the procedures.
			return IsLocalOnlyColumn(columnName) && !columnName.StartsWith("_af_");
		}
		private static bool IsLocalOnlyColumn(string columnName)
		{
			return IsCachedColumn(columnName);
		}
		private string GetCachedColumnStringSize(int cachedColumnSize)
		{
			// -1 becomes "MAX"; any other size is written as its number, such as 255 giving "255".
			if (cachedColumnSize == -1)
			{
				return "MAX";
			}
			return cachedColumnSize.ToString();
		}
		/// <summary>
		/// System catalogs, plus null and empty, are never treated as user databases, either as a
		/// creation target or in name lists.
		/// </summary>
		private static readonly string[] NotValidDatabases = new string[]
		{
			null,
			string.Empty,
			"master",
			"model",
			"msdb",
			"tempdb"
		};
		private const string SQL_2012_OR_NEWER_SCRIPT_TAG = "--SINCE_SQL2012";
		private const string SQL_2008_R2_OR_OLDER_SCRIPT_TAG = "--PRE_SQL2012";
		private readonly string connectionString;
		/// <summary>
		/// Id of the creating thread, compared on every Transaction read.
		/// </summary>
		private readonly int itemStoreThread;
		private readonly string userName;
		private const string THREAD_ACCESS_ERROR = "Unable to start transaction in another thread that the ItemStore was created to";
		private const string LOCAL_PROCEDURE_PREFIX = "jalsaRenSPLocal_";
		private const string PROCEDURE_PREFIX = "jalsaRenSP_";
		private const string GET_OBJECT_TYPES_WITH_OPTIONS_QUERY = "SELECT ObjectTypes.ObjectTypeID, FolderName, Categorizable, Customizable, IsModule, ISNULL(ObjectTypesOptions.PrivateItemsEnabled, 0) PrivateItemsEnabled, Active, GDPR, GDPRHistory, ISNULL(ObjectTypesOptions.TrackHistory, 0) TrackHistory, Removed, Linkable, SupportsWorkflow\r\nFROM ObjectTypes\r\n    LEFT OUTER JOIN ObjectTypesOptions ON ObjectTypes.ObjectTypeID = ObjectTypesOptions.ObjectTypeID";
		/// <summary>
		/// Static, so it is shared by every store in the process and keyed only by table name.
		/// Writes happen under a lock on the dictionary itself.
		/// </summary>
		private static readonly System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, jalsaRen.Core.Data.DatabaseColumn>> _tableColumns = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, jalsaRen.Core.Data.DatabaseColumn>>();
		/// <summary>
		/// Folders that are always saved through the procedure, even inside a bulk-insert
		/// transaction.
		/// </summary>
		private static readonly System.Collections.Generic.List<string> _bulkInsertUnsupportedFolders = new System.Collections.Generic.List<string>
		{
			"AdditionalFields",
			"SqlObjects",
			"Emails",
			"Documents"
		};
		private readonly jalsaRen.Core.Data.SqlConnectionPool sqlConnectionPool;
		private readonly jalsaRen.Core.Data.MultiThreadTransactionManager transactionManager;
		private jalsaRen.Core.Data.AdditionalFieldsManager additionalFieldsManager;
		private System.Nullable<System.Guid> userGuid;
		/// <summary>
		/// Null means CommandTimeout uses its message-loop based default.
		/// </summary>
		private readonly System.Nullable<int> commandTimeout;
		/// <summary>
		/// Client version recorded with the item changes made inside ExecuteWithClientVersion.
		/// </summary>
		private string clientVersion;
		/// <summary>
		/// Runs the action with the client version set; the previous version is restored afterwards.
		/// </summary>
		protected override void ExecuteWithClientVersion<TItemStore>(string clientVersion, System.Action<TItemStore> action)
		{
			// Saving and restoring the previous value lets calls nest: an inner call with "B"
			// inside an outer "A" puts "A" back when it returns.
			var previousVersion = this.clientVersion;
			try
			{
				this.clientVersion = clientVersion;
				action(this as TItemStore);
			}
			finally
			{
				this.clientVersion = previousVersion;
			}
		}
		/// <summary>
		/// Saves the items in one transaction: all of them or none.
		/// </summary>
		public override bool SaveItems(jalsaRen.Core.Data.OutlookItem[] items)
		{
			System.Guid transactionId = TryBeginTransaction();
			try
			{
				bool saved = true;
				foreach (jalsaRen.Core.Data.OutlookItem item in items)
				{
					// Saving goes on after an item returns false. The result is false if any item
					// was refused, and the batch still commits.
					saved &= SaveItem(item);
				}
				CommitTransaction(transactionId);
				return saved;
			}
			catch
			{
				// Any exception rolls the whole batch back and is rethrown unchanged.
				RollbackTransaction(transactionId);
				throw;
			}
		}
		/// <summary>
		/// Copies each table of the data set into the database table of its folder, column by
		/// column name, inside the current transaction.
		/// </summary>
		public override void ImportData(System.Data.DataSet data)
		{
			foreach (System.Data.DataTable table in data.Tables)
			{
				using (var bulkCopy = new System.Data.SqlClient.SqlBulkCopy(Connection, System.Data.SqlClient.SqlBulkCopyOptions.Default, Transaction))
				{
					// The destination is [dbo].[table], with the table name taken from the
					// DataTable name. Columns are mapped by name.
					bulkCopy.DestinationTableName = "[dbo].[" + TranslateFolderNameToTableName(table.TableName) + "]";
					foreach (System.Data.DataColumn column in table.Columns)
					{
						bulkCopy.ColumnMappings.Add(column.ColumnName, column.ColumnName);
					}
					bulkCopy.WriteToServer(table);
				}
			}
		}
		void jalsaRen.Core.Interfaces.IClientVersionAwareItemStore<jalsaRen.Core.Interfaces.IUserLicenseLocalItemStore>.ExecuteWithClientVersion(string clientVersion, System.Action<jalsaRen.Core.Interfaces.IUserLicenseLocalItemStore> action)
		{
			// This interface's call is routed to the base class's handling.
			base.ExecuteWithClientVersion(clientVersion, action);
		}
		private class UpdateCachedColumnsTriggerDefinitionBuilder
		{
			internal void Add(string procedureName, bool addValueParameter)
			{
				// Every entry after the first starts on a new line indented by three tabs.
				// Example: Add("P1", true) and then Add("P2", false) give "EXEC
				// [dbo].[jalsaRenSPLocal_QueueUpdateCacheColumnJob] 'P1', NULL, @ItemGUID, @Value"
				// and, on the next line, the same for 'P2' without @Value.
				if (stringBuilder.Length > 0)
				{
					stringBuilder.AppendLine();
					stringBuilder.Append("\t\t\t");
				}
				stringBuilder.Append("EXEC [dbo].[jalsaRenSPLocal_QueueUpdateCacheColumnJob] '" + procedureName + "', NULL, @ItemGUID");
				if (!addValueParameter)
				{
					return;
				}
				stringBuilder.Append(", @Value");
			}
			public override string ToString()
			{
				return stringBuilder.ToString();
			}
			private readonly System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
		}
		/// <summary>
		/// Member names are upper-cased into the DROP keyword, so the names must stay FUNCTION,
		/// PROCEDURE and TRIGGER in spelling.
		/// </summary>
		private enum DatabaseObjectType
		{
			Function,
			Procedure,
			Trigger
		}
		/// <summary>
		/// Member names are upper-cased into the ENABLE or DISABLE keyword of the trigger script.
		/// </summary>
		private enum TriggersOperation
		{
			Enable,
			Disable
		}
	}
}
