namespace jalsaRen.Core.Data
{
    using Constants;
    using jalsaRen.Core.Extensions;
    using jalsaRen.Core.Exceptions;
    using jalsaRen.Core.Interfaces;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.Globalization;
    using System.Linq;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Threading;

    /// <summary>
    ///     Generic implementation of item store using MS SQL stored procedures.
    /// </summary>
    public abstract class SqlItemStoreBase<T> : ItemStoreBase, ILocalItemStore, IItemStore, IDisposable, IDatabaseTransaction, IClientVersionAwareItemStore<ILocalItemStore>, IClientVersionAwareItemStore, IClientVersionAwareItemStore<IItemStore>
        where T : SynchronizedSqlCommand
    {
        /// <summary>
        /// Token provided to database connection. If set to non-null, the commands will be cancellable by this token
        /// </summary>
        [ThreadStatic]
        private static CancellationToken? _commandCancellationToken;

        private const string NO_PARAMETERS_LOG_TEXT = "no parameters";
        private const string SQL_NAME_REGEX = @"[\w\d_]+";
        private const string SQL_NAME_WITH_OPTIONAL_BRACKETS_REGEX = @"(\[" + SQL_NAME_REGEX + "\\]|" + SQL_NAME_REGEX + ")";
        private const string SQL_FUNC_NAME_REGEX = "^" + SQL_NAME_REGEX + "$";
        private const string SQL_PROC_NAME_REGEX = @"^((" + SQL_NAME_WITH_OPTIONAL_BRACKETS_REGEX + @"\.)?(" + SQL_NAME_WITH_OPTIONAL_BRACKETS_REGEX + "))$";

        /// <summary>
        /// Gets a prefix of stored procedures.
        /// </summary>
        /// <value>Prefix of database procedures.</value>
        public abstract string ProcedurePrefix { get; }

        /// <summary>
        ///     Gets value indicating whether the Storage table's columns synchronization functionality is currently
        ///     active or not.
        /// </summary>
        /// <value><c>True</c> if columns synchronization is currently active, <c>false</c> otherwise.</value>
        public abstract bool ThrowExceptionForNonexistingColumn { get; set; }

        /// <summary>
        ///     Gets timeout of SqlCommand in seconds.
        /// </summary>
        /// <value>Timeout</value>
        public abstract int CommandTimeout { get; }

        /// <summary>
        /// Gets the value indicating whether the connection string references a server SQL Database or a local SQL Server Express database.
        /// </summary>
        /// <value>
        /// <c>True</c> if the connection references the server SQL Server database, otherwise <c>False</c>.
        /// </value>
        public abstract bool IsServerDatabase { get; }

        /// <summary>
        /// Gets the name of the user performing the command. Used for logging and other purposes.
        /// </summary>
        /// <value>
        /// The name of the user.
        /// </value>
        public abstract string UserName { get; }

        /// <summary>
        /// Gets the connection string used to connect to current database.
        /// </summary>
        /// <value>
        /// The connection string.
        /// </value>
        public abstract string ConnectionString { get; }

        /// <summary>
        /// Gets the value indicating whether there is an active database transaction.
        /// </summary>
        /// <value>
        /// <c>true</c> if there is an active database transaction; otherwise <c>false</c>.
        /// </value>
        public abstract bool ActiveTransaction { get; }

        /// <summary>
        ///     Creates a new database command to use.
        /// </summary>
        /// <returns>Sql command implementing IDbCommand interface to use.</returns>
        public abstract T CreateCommand();

        /// <summary>
        ///     Creates SqlCommand with given type and template.
        /// </summary>
        /// <param name="commandType">Type of the command.</param>
        /// <param name="command">Template for the command.</param>
        /// <returns>Sql command implementing IDbCommand interface to use.</returns>
        public abstract T CreateCommand(string command, CommandType commandType = CommandType.Text);

        /// <summary>
        ///     Enables or disables all foreign/CHECK key constraint checks on Local Item Store
        /// </summary>
        /// <param name="enable">
        ///     If true, key constraint checks are enabled, otherwise through disabled
        /// </param>
        public abstract void EnableConstraints(bool enable);

        /// <summary>
        ///     Rebuilds or defragments all indexes. Automatically choses the appropriate type of defragmentation
        ///     depending on actual state of the indexes.
        /// </summary>
        public abstract void DefragmentIndexes();

        /// <summary>
        ///     Creates a new table using OutlookTable script that matches the provided table name.
        /// </summary>
        /// <param name="tableName">Name of the table to create. The script file name must be 'OutlookTable_TABLENAME.sql'</param>
        public abstract void CreateTable(string tableName);

        /// <summary>
        ///     Creates all procedures that are common for all folders like SearchItemIdentifiers, Get/SetItemState, etc.
        /// </summary>
        /// <param name="tableName">Name of the table to use. The script file name must be 'OutlookProcedures_TABLENAME.sql'</param>
        public abstract void CreateCommonFolderProcedures(string tableName);

        /// <summary>
        ///     Creates the ObjectTypes table and fills it with given object type names and ids.
        /// </summary>
        /// <param name="objectTypes">The object types for which to create the ObjectTypes table.</param>
        public abstract void CreateObjectTypes(ObjectTypeItem[] objectTypes);

        /// <summary>
        ///     Creates core OPS database objects like procedures, functions and views.
        /// </summary>
        public abstract void CreateCoreSqlObjects();

        /// <summary>
        ///     Creates a new columns in the table of the provided folder.
        /// </summary>
        /// <param name="folderName">Name of the folder in which to create the new columns.</param>
        /// <param name="columns">List of existing remote columns</param>
        /// <returns>The dynamic columns column names.</returns>
        public abstract string[] CreateColumns(string folderName, DatabaseColumn[] columns);

        /// <summary>
        ///     Updates the cached columns of the provided folder.
        /// </summary>
        /// <param name="folder">The folder in which to update the columns.</param>
        public abstract void UpdateCachedColumns(string folder);

        /// <summary>
        ///     Removes columns from given folder table which are not in the list
        /// </summary>
        /// <param name="localTableId">Name of the table from which to remove columns.</param>
        /// <param name="remoteColumns">List of columns which are the only columns being kept. Any other column is removed.</param>
        /// <returns>An array of names of columns that were deleted</returns>
        public abstract string[] RemoveColumns(string localTableId, DatabaseColumn[] remoteColumns);

        /// <summary>
        ///     Does the post database create steps.
        /// </summary>
        /// <param name="items">The synchronization items.</param>
        public abstract void DoPostDatabaseCreateSteps(Xml.SynchronizationSettings.SynchronizationItem[] items);

        /// <summary>
        ///     Create procedure which returns list of <see cref = "UserGroupItem" />s
        /// </summary>
        /// <param name="tableName">Table to use</param>
        public abstract void CreateGroupListFunction(string tableName);

        public abstract void ImportData(DataSet data);

        /// <summary>
        ///     Retrieves identifier of first item with at least one unsynchronized change and lock it for exclusive access
        ///     by using 'WITH (NOLOCK, READPAST)'.
        /// </summary>
        /// <remarks>
        ///     One call of this method locks an entry for access by this object, this entry might
        ///     represent multiple changes to certain item.
        /// 
        ///     This should NOT be called by anything but <see cref = "SynchronizingStore{T}" />.
        /// </remarks>
        /// <param name="till">Date time offset from which to search forwards.</param>
        /// <returns>
        ///     Identifier of item with an unsynchronized change or <c>null</c> if no such change exists.
        /// </returns>
        public abstract ItemChangeRecord PickFirstChangedItemIdentifier(DateTimeOffset till);

        /// <summary>
        /// Updates a local item's previously created item change record to indicate that the item has been synchronized
        /// </summary>
        /// <param name="item">
        /// The item whose change entries to update.
        /// </param>
        /// <param name="removed">
        /// If true, the item has been marked to be removed
        /// </param>
        /// <param name="clientVersion">
        /// Client that requested this synchronization. Null if not known (not good!).
        /// </param>
        public abstract void UpdateItemChanges(ItemVersion item, bool removed, string clientVersion = null);

        /// <summary>
        /// Closes the connection used to communicate with database.
        /// </summary>
        public abstract void CloseActiveConnection();

        /// <summary>
        /// Gets the connection to database. If there is a transaction in progress, returns connection on which the transaction has been started.
        /// </summary>
        /// <returns>
        /// Active connection to database, or null if there is no connection.
        /// </returns>
        public abstract SqlConnection Connection { get; }

        /// <summary>
        /// Gets the active transaction if there is any. Null if there is no active transaction.
        /// </summary>
        /// <returns></returns>
        public abstract SqlTransaction Transaction { get; }

        /// <summary>
        /// Translates target folder name to table name.
        /// </summary>
        /// <param name="folderName">Target folder name to translate.</param>
        /// <returns>Target table name.</returns>
        public abstract string TranslateFolderNameToTableName(string folderName);

        /// <summary>
        /// Commits database transaction.
        /// </summary>
        /// <param name="transactionId">
        /// Identifier of transaction to close.
        /// </param>
        public abstract void CommitTransaction(Guid transactionId);

        /// <summary>
        /// Rolls back the transaction.
        /// </summary>
        /// <param name="transactionId">Id of the transaction to rollback.</param>
        public abstract void RollbackTransaction(Guid transactionId);

        /// <summary>
        /// Begins database transaction if not started yet, or returns started transaction id.
        /// </summary>
        /// <param name="allowBulkInsert">True to allow bulk inserting</param>
        /// <returns>
        /// Database transaction id, Guid.Empty if transaction is already active and participates in other one's. If Guid.Empty returned, this instance will no longer allow outer transaction to be rolled back.
        /// </returns>
        public abstract Guid TryBeginTransaction(bool allowBulkInsert = false);

        protected abstract void ExecuteWithClientVersion<TItemStore>(string clientVersion, Action<TItemStore> action)
            where TItemStore : class, IItemStore;

        private void CheckProcedure(string procedureName)
        {
            if (String.IsNullOrEmpty(procedureName))
            {
                return;
            }

            using (var checkProcedureCommand = this.CreateCommand())
            {
                // The lookup resolves the name through OBJECT_ID, which accepts an optional
                // schema and brackets.
                checkProcedureCommand.CommandText = "SELECT COUNT(*) FROM sys.procedures WHERE object_id = OBJECT_ID(@ProcedureName)";
                checkProcedureCommand.Parameters.AddWithValue("@ProcedureName", procedureName);
                if (Convert.ToInt32(checkProcedureCommand.ExecuteScalar()) == 0)
                {
                    throw new NotImplementedException("Procedure '" + procedureName + "' does not exist");
                }
            }
        }

        /// <summary>
        /// Caches procedure parameter names for different procedures (key = procedure name).
        /// </summary>
        private static readonly Dictionary<string, List<string>> proceduresParameters = new Dictionary<string, List<string>>();

        /// <summary>
        /// Gets list of procedure parameter names.
        /// </summary>
        /// <param name="procedureName">
        /// Name of procedure to query
        /// </param>
        /// <returns>
        /// Ordered list of parameter names, given in order of procedure's parameter definition.
        /// </returns>
        /// <exception cref="NotImplementedException">
        /// Procedure does not exist.
        /// </exception>
        /// <exception cref="SqlException">
        /// Sql query failed.
        /// </exception>
        public List<string> GetProcedureParameters(string procedureName)
        {
            // The lookup runs under the lock, as the dictionary is not safe to read while another
            // thread adds to it, and so two threads missing together add the entry only once.
            // Once stored, an entry is never removed or replaced.
            // The cache is static and so shared by every store instance and connection. Entries
            // are keyed by the name exactly as passed, so 'proc' and '[dbo].[proc]' are cached,
            // and checked, separately.
            lock (proceduresParameters)
            {
                if (!proceduresParameters.ContainsKey(procedureName))
                {
                    // Throws NotImplementedException when no procedure of that name exists, so a
                    // missing procedure is not cached as an empty parameter list.
                    this.CheckProcedure(procedureName);

                    using (var getParameters = this.CreateCommand())
                    {
                        const string sql =
@"SELECT par.Name 
                            FROM sys.procedures pro
                                INNER JOIN sys.parameters par
                                    ON pro.object_id = par.object_id 
                                        AND pro.object_id = OBJECT_ID(@ProcedureName)
                            ORDER BY par.parameter_id";

                        getParameters.CommandType = CommandType.Text;
                        getParameters.CommandText = sql;
                        getParameters.Parameters.AddWithValue("@ProcedureName", procedureName);

                        var resultParameters = new List<string>();

                        using (var reader = getParameters.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                // Rows with a NULL name are skipped, so the list holds only named
                                // parameters in parameter_id order.
                                if (!reader.IsDBNull(0))
                                {
                                    resultParameters.Add(reader.GetString(0));
                                }
                            }
                        }

                        // The cached list is the same instance returned to every caller, so
                        // callers must not modify it.
                        proceduresParameters.Add(procedureName, resultParameters);
                    }
                }

                return proceduresParameters[procedureName];
            }
        }

        private readonly HashSet<string> systemColumns = new HashSet<string>();

        public SqlItemStoreBase()
        {
            // GetSystemColumns is a virtual call made from the constructor, so overrides run
            // before any derived constructor body, when derived fields are still unset.
            this.systemColumns = new HashSet<string>(this.GetSystemColumns());
        }

        protected CancellationToken? CommandCancellationToken
        {
            get { return _commandCancellationToken; }
        }

        /// <summary>
        ///     Creates SqlCommand with given type and template, with set of parameters to use.
        /// </summary>
        /// <param name="commandType">Type of the command.</param>
        /// <param name="command">Template for the command.</param>
        /// <param name="parameters">Parameter list to use for the command.</param>
        /// <returns>Sql command implementing IDbCommand interface to use.</returns>
        public T CreateCommand(string command, DbQueryParameter[] parameters, CommandType commandType = CommandType.Text)
        {
            var sqlCommand = this.CreateCommand(command, commandType);
            if (!parameters.IsEmpty())
            {
                foreach (var queryParameter in parameters)
                {
                    sqlCommand.Parameters.AddWithValue(queryParameter.Name, queryParameter.Value);
                }
            }

            return sqlCommand;
        }

        public bool IsSystemColumn(string columnName)
        {
            // An empty name throws ArgumentNullException as well, not only null.
            if (String.IsNullOrEmpty(columnName))
            {
                throw new ArgumentNullException("columnName");
            }

            return this.systemColumns.Contains(columnName);
        }

        /// <summary>
        /// The token is kept per thread, because the field is ThreadStatic. Registering it on one
        /// thread does not affect commands that run on another thread.
        /// </summary>
        public void RegisterCancellationToken(CancellationToken commandCancellationToken)
        {
            _commandCancellationToken = commandCancellationToken;
        }

        public void UnregisterCancellationToken()
        {
            _commandCancellationToken = null;
        }

        /// <summary>
        /// Execute sprocedure and returns the first column's value from the first row of result.
        /// </summary>
        /// <param name="procedureName">
        /// Name of procedure to execute.
        /// </param>
        /// <param name="parameters">
        /// Parameters to pass.
        /// </param>
        /// <returns>
        /// Returns the value of first column in first row returned. This value can be: 
        /// <c>Null</c> if no value was set or had no value, or any other value returned by sprocedure.
        /// </returns>
        /// <exception cref="ArgumentException">
        /// Procedure name cannot be null or empty. Procedure name passed contains invalid characters, e.g. is a target for SQL injection attack.
        /// </exception>
        public override object ExecuteScalar(string procedureName, object[] parameters)
        {
            try
            {
                object result;

                using (var command = this.CreateProcedureCommand(procedureName, parameters))
                {
                    result = command.ExecuteScalar();
                }

                // DBNull is turned into null, and so is a call that returns no rows at all.
                return result is DBNull ? null : result;
            }
            catch (Exception ex)
            {
                throw new StoreException("Unable to execute procedure '" + procedureName + "' with parameters: " + ConvertParametersToLogString(parameters), ex);
            }
        }

        /// <summary>
        /// Executes a sprocedure with specified name containing INSERT or UPDATE statements and data.
        /// </summary>
        /// <typeparam name="TOutputParameter">
        /// Type of data which will be extracted from Procedure's return statement.
        /// </typeparam>
        /// <param name="procedureName">
        /// Name of procedure to execute.
        /// </param>
        /// <param name="parameters">
        /// Parameters to pass to procedure.
        /// </param>
        /// <param name="returnValue">
        /// Gets the returned out value.
        /// </param>
        /// <returns>
        /// Number of rows affected.
        /// </returns>
        /// <exception cref="ArgumentException">
        /// Procedure name cannot be null or empty. Procedure name passed contains invalid characters, e.g. is a target for SQL injection attack
        /// </exception>
        public int ExecuteNonQuery<TOutputParameter>(string procedureName, object[] parameters, out TOutputParameter returnValue)
        {
            // A bool output type is refused before anything runs; the caller is told to use int
            // for the return value instead.
            if (typeof(TOutputParameter) == typeof(bool))
            {
                throw new InvalidOperationException("OutputParameter of bool type is not supported use parameter of int type instead");
            }

            try
            {
                using (var command = this.CreateProcedureCommand(procedureName, parameters))
                {
                    // The procedure's RETURN value is read through a parameter with ReturnValue
                    // direction; its SQL type is derived from TOutputParameter.
                    var returnValueParam = command.Parameters.Add("@ItemExists", SqlDataTransformer.GetSqlDbType(typeof(TOutputParameter)));
                    returnValueParam.Direction = ParameterDirection.ReturnValue;

                    var rowsAffected = command.ExecuteNonQuery();

                    // DBNullHelper converts a NULL or DBNull return value into TOutputParameter.
                    returnValue = DBNullHelper.Get<TOutputParameter>(returnValueParam == null ? null : returnValueParam.Value);

                    return rowsAffected;
                }
            }
            catch (Exception ex)
            {
                throw new StoreException("Unable to execute procedure '" + procedureName + "' with parameters: " + ConvertParametersToLogString(parameters), ex);
            }
        }

        /// <summary>
        /// Convert a list of parameters into log string
        /// </summary>
        /// <param name="queryParameters">
        /// List of parameters to convert
        /// </param>
        /// <returns>
        /// The string of the parameters.
        /// </returns>
        protected static string ConvertDbQueryParametersToLogString(IEnumerable<DbQueryParameter> queryParameters)
        {
            if (queryParameters.IsEmpty())
            {
                return NO_PARAMETERS_LOG_TEXT;
            }

            // Values are logged with their runtime type, for example "@Id='5' of type
            // System.Int32", so type mismatches show up in the log.
            var stringList = queryParameters.Select(
                p => p.Name + "=" + (p.Value == null ? "NULL" : string.Format("'{0}' of type {1}", p.Value, p.Value.GetType())))
                .ToArray();

            return String.Join(", ", stringList);
        }

        /// <summary>
        /// Converts a list of parameters into a log string
        /// </summary>
        /// <param name="parameters">
        /// List of parameters to convert
        /// </param>
        /// <returns>
        /// The string of the parameters.
        /// </returns>
        protected static string ConvertParametersToLogString(IEnumerable<object> parameters)
        {
            if (parameters.IsEmpty())
            {
                return NO_PARAMETERS_LOG_TEXT;
            }

            var stringList = parameters.Select(
                    x =>
                    {
                        string result = x == null ? "NULL" : string.Format("'{0}' of type {1}", x, x.GetType());
                        return result ?? "";
                    }).ToArray();

            return String.Join(", ", stringList);
        }

        /// <summary>
        ///     Executes the command database table command.
        /// </summary>
        /// <param name="sql">The SQL command.</param>
        public void ExecuteCommandNonQuery(string sql, Dictionary<string, object> parameters)
        {
            try
            {
                using (var command = (SynchronizedSqlCommand)this.CreateCommand())
                {
                    command.CommandType = CommandType.Text;
                    command.CommandText = sql;
                    if (parameters != null)
                    {
                        foreach (var pair in parameters)
                        {
                            // Null values are sent as DBNull, because a plain null value on a
                            // SqlParameter is not sent as SQL NULL.
                            command.Parameters.AddWithValue(pair.Key, pair.Value ?? DBNull.Value);
                        }
                    }

                    command.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                throw new StoreException("Unable to execute script: " + sql, ex);
            }
        }

        public DataSet ExecuteCommand(string sql, Dictionary<string, object> parameters)
        {
            try
            {
                using (var command = (SynchronizedSqlCommand)this.CreateCommand())
                {
                    command.CommandType = CommandType.Text;
                    command.CommandText = sql;
                    if (parameters != null)
                    {
                        foreach (var pair in parameters)
                        {
                            command.Parameters.AddWithValue(pair.Key, pair.Value ?? DBNull.Value);
                        }
                    }

                    var dataSet = new DataSet();
                    command.Fill(dataSet);
                    return dataSet;
                }
            }
            catch (Exception ex)
            {
                throw new StoreException("Unable to execute script: " + sql, ex);
            }
        }

        /// <summary>
        /// Executes specified table-valued function and packs all results into dataset.
        /// </summary>
        /// <param name="functionName">
        /// Name of function to execute.
        /// </param>
        /// <param name="parameters">
        /// Parameters to pass.
        /// </param>
        /// <returns>
        /// Data set containing all results returned by the function.
        /// </returns>
        /// <exception cref="ArgumentException">
        /// Function name cannot be null or empty. Function name passed contains invalid characters, e.g. is a target for SQL injection attack.
        /// </exception>
        /// <exception cref="StoreException">
        /// Unable to execute function.
        /// </exception>
        public override DataSet ExecuteTableValuedFunction(string functionName, object[] parameters)
        {
            try
            {
                using (var command = (SynchronizedSqlCommand)this.CreateCommand())
                {
                    command.CommandType = CommandType.Text;
                    command.CommandText = "SELECT * FROM "
                        + this.GetFunctionCallCommand(functionName, parameters, command);

                    var dataSet = new DataSet();

                    command.Fill(dataSet);

                    return dataSet;
                }
            }
            catch (ThreadAbortException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new StoreException("Unable to execute table-valued function '" + functionName + "'", ex);
            }
        }

        /// <summary>
        /// Builds the function call text and adds the passed parameters to the command.
        /// </summary>
        /// <param name="functionName">
        /// The function name.
        /// </param>
        /// <param name="parameters">
        /// An array of parameters to pass to the function.
        /// </param>
        /// <param name="sqlCommand">
        /// The command to which the parameters are added.
        /// </param>
        /// <param name="isSystemFunction">
        /// If true, the supplied name refers to a system procedure or a builtin function.
        /// </param>
        /// <returns>
        /// The function call text.
        /// </returns>
        private string GetFunctionCallCommand(string functionName, object[] parameters, SynchronizedSqlCommand sqlCommand, bool isSystemFunction = false)
        {
            if (String.IsNullOrEmpty(functionName))
            {
                throw new ArgumentException("Argument 'functionName' cannot be null or empty.", "functionName");
            }

            // Function names must be one unbracketed identifier of word characters, with no schema
            // part, because the name is pasted into the command text; this check is what keeps it
            // from carrying other SQL.
            if (!Regex.IsMatch(functionName, SQL_FUNC_NAME_REGEX))
            {
                throw new ArgumentException(
                    "Argument 'functionName' cannot contain other than alphanumeric characters and underscore. This is a potential injection attack. The func name was '" +
                    functionName + "'.",
                    "functionName");
            }

            var callCommand = new StringBuilder();
            // User functions are wrapped as [dbo].[name]; system and builtin functions are emitted
            // bare, for example GETDATE(), because they cannot be called with the dbo schema
            // prefix.
            if (!isSystemFunction)
            {
                callCommand.Append("[dbo].[");
            }

            callCommand.Append(functionName);

            if (!isSystemFunction)
            {
                callCommand.Append("]");
            }

            callCommand.Append("(");

            // adding parameters to the command
            if (parameters != null)
            {
                for (var i = 0;
                    i < parameters.Length;
                    i++)
                {
                    if (i != 0)
                    {
                        callCommand.Append(", ");
                    }

                    // Each value becomes a positional placeholder @ParamNumber0, @ParamNumber1,
                    // and so on. For example, two values give name(@ParamNumber0, @ParamNumber1)
                    // and bind two matching parameters. A null value is sent as DBNull.
                    var parameterName = String.Format("@ParamNumber{0}", i);
                    callCommand.Append(parameterName);
                    sqlCommand.Parameters.AddWithValue(parameterName, parameters[i] ?? DBNull.Value);
                }
            }

            callCommand.Append(")");

            return callCommand.ToString();
        }

        /// <summary>
        /// Enumerates item identifiers in specified folder.
        /// </summary>
        /// <param name="folderName">
        /// Name of folder where to enumerate items.
        /// </param>
        /// <param name="filter">
        /// Filtering condition.
        /// </param>
        /// <param name="queryParameters">
        /// The parameters of the query - dynamically used in the filter parameter.
        /// </param>
        /// <param name="orderBy">
        /// Ordering conditions.
        /// </param>
        /// <returns>
        /// Identifiers of items in target folder.
        /// </returns>
        /// <exception cref="StoreException">
        /// Unable to enumerate item identifiers using specified filter in target folder.
        /// </exception>
        public IEnumerable<ItemVersion> EnumerateItemsIdentifiers(string folderName, string filter = null, IEnumerable<DbQueryParameter> queryParameters = null, string orderBy = null)
        {
            // The table name is bracketed, while filter and orderBy are appended as raw SQL. Any
            // values inside them must be bound through queryParameters rather than concatenated
            // into the strings.
            var query = "SELECT ItemID, ItemVersion, ItemState FROM [" + this.TranslateFolderNameToTableName(folderName) + "]";

            if (!String.IsNullOrEmpty(filter))
            {
                query += " WHERE " + filter;
            }

            if (!String.IsNullOrEmpty(orderBy))
            {
                query += " ORDER BY " + orderBy;
            }

            using (var sqlCommand = this.CreateCommand(query, CommandType.Text))
            {
                if (!queryParameters.IsEmpty())
                {
                    sqlCommand.Parameters.AddRange(DbQueryParameterHelper.ConvertToSqlParameters(queryParameters));
                }

                // The method is an iterator, so the command and reader open only when enumeration
                // begins, and they stay open on the connection until enumeration ends or is
                // disposed. Nothing here runs until the caller enumerates.
                using (var dataReader = sqlCommand.ExecuteReader())
                {
                    while (dataReader.Read())
                    {
                        // Column order matters: 0 is ItemID as a Guid, 1 is ItemVersion as an int,
                        // and 2 is ItemState. ItemState is converted through Convert.ToInt32 so it
                        // is read whatever integer type the column holds.
                        yield return new ItemVersion(dataReader.GetGuid(0), folderName, dataReader.GetInt32(1), (ItemState)Convert.ToInt32(dataReader.GetValue(2)));
                    }
                }
            }
        }

        /// <summary>
        /// Executes named scalar-valued function.
        /// </summary>
        /// <param name="functionName">
        /// Name of scalar-valued function to execute.
        /// </param>
        /// <param name="parameters">
        /// Parameters to pass.
        /// </param>
        /// <returns>
        /// The value returned from scalar-valued function.
        /// </returns>
        /// <exception cref="ArgumentException">
        /// Function name cannot be null
        /// </exception>
        public override object ExecuteScalarValuedFunction(string functionName, object[] parameters)
        {
            return this.ExecuteScalarValuedFunction(functionName, parameters, false);
        }

        /// <summary>
        /// Executes named scalar-valued function.
        /// </summary>
        /// <param name="functionName">
        /// Name of scalar-valued function to execute.
        /// </param>
        /// <param name="isSystemFunction">
        /// If true, the supplied name refers to a system procedure or a builtin function.
        /// </param>
        /// <param name="parameters">
        /// Parameters to pass.
        /// </param>
        /// <returns>
        /// The value returned from scalar-valued function.
        /// </returns>
        /// <exception cref="ArgumentException">
        /// Function name cannot be null
        /// </exception>
        public object ExecuteScalarValuedFunction(string functionName, object[] parameters, bool isSystemFunction)
        {
            try
            {
                using (var command = (SynchronizedSqlCommand)this.CreateCommand())
                {
                    command.CommandType = CommandType.Text;

                    command.CommandText = "SELECT "
                        + this.GetFunctionCallCommand(functionName, parameters, command, isSystemFunction);

                    var value = command.ExecuteScalar();

                    if (value is DBNull)
                    {
                        return null;
                    }

                    return value;
                }
            }
            catch (Exception ex)
            {
                throw new StoreException("Unable to execute scalar-valued function '" + functionName + "'", ex);
            }
        }

        /// <summary>
        /// Executes a procedure and places the results in dataSet
        /// </summary>
        /// <param name="procedureName">
        /// The name of the procedure to execute
        /// </param>
        /// <param name="parameters">
        /// The parameters dictionary consisting of parameter name and parameter value pairs
        /// </param>
        /// <returns>
        /// Data set filled with data.
        /// </returns>
        public DataSet ExecuteProcedure(string procedureName, Dictionary<string, object> parameters)
        {
            try
            {
                using (var command = this.CreateProcedureCommand(procedureName, null))
                {
                    // Here the parameters are bound by name rather than by position, so procedure
                    // metadata is not queried. A null dictionary throws, and the null then reaches
                    // the log call in the catch below as well.
                    foreach (var pair in parameters)
                    {
                        command.Parameters.AddWithValue(pair.Key, pair.Value ?? DBNull.Value);
                    }

                    var dataSet = new DataSet();

                    command.Fill(dataSet);

                    return dataSet;
                }
            }
            catch (Exception ex)
            {
                throw new StoreException("Unable to execute procedure '" + procedureName + "' with parameters: " + ConvertParametersToLogString(parameters.Values), ex);
            }
        }

        /// <summary>
        /// Executes a sproc and returns dataset, based on passed parameters in array.
        /// </summary>
        /// <param name="procedureName">
        /// Name of procedure to execute.
        /// </param>
        /// <param name="parameters">
        /// Parameters to pass to procedure.
        /// </param>
        /// <returns>
        /// DataSet with filled data.
        /// </returns>
        /// <exception cref="ArgumentException">
        /// Procedure name cannot be null or empty. Procedure name passed contains invalid characters, e.g. is a target for SQL injection attack.
        /// </exception>
        /// <exception cref="StoreException">
        /// Unable to execute procedure.
        /// </exception>
        /// <remarks>
        /// Parameters are retrieved by querying the database. This ensures the same sprocedure can be called in many different connections based on different metadata.
        /// </remarks>
        public override DataSet ExecuteProcedure(string procedureName, object[] parameters)
        {
            try
            {
                using (var command = this.CreateProcedureCommand(procedureName, parameters))
                {
                    var dataSet = new DataSet();

                    command.Fill(dataSet);

                    return dataSet;
                }
            }
            catch (Exception ex)
            {
                throw new StoreException("Unable to execute procedure '" + procedureName + "' with parameters: " + ConvertParametersToLogString(parameters), ex);
            }
        }

        public void InsertIntoQueuedJobs(string procedureName, DbQueryParameter[] procedureParameters = null)
        {
            try
            {
                // Parameters are flattened into a single text value such as "@Id='…', @When='…'",
                // which is stored in the Parameters column. Nothing here escapes quotes inside
                // values.
                var procedureParametersConcat = procedureParameters.IsEmpty() ? string.Empty
                    : string.Join(", ", procedureParameters.Select(x => x.Name + "=" + EscapeParameterValue(x)).ToArray());

                var sql = "INSERT INTO [dbo].[QueuedJobs] ([Name], [Parameters]) VALUES (@Name, @Parameters)";

                using (var command = this.CreateCommand(sql, CommandType.Text))
                {
                    // A null procedure name is stored as an empty name rather than NULL.
                    command.Parameters.AddWithValue("@Name", procedureName ?? string.Empty);
                    command.Parameters.AddWithValue("@Parameters", procedureParametersConcat);
                    command.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                throw new StoreException(
                    "Unable to insert job into QueuedJobs. Procedure = '" + procedureName +
                    "', Parameters: " + ConvertDbQueryParametersToLogString(procedureParameters),
                    ex);
            }
        }

        /// <summary>
        /// Formats a value as a SQL literal: null becomes NULL, DateTime and DateTimeOffset use the
        /// SQL date formats, and anything else is its ToString() output wrapped in single quotes.
        /// </summary>
        internal static string EscapeParameterValue(DbQueryParameter parameter)
        {
            if (parameter.Value == null)
            {
                return "NULL";
            }

            if (parameter.Value is DateTime)
            {
                var dateTimeValue = (DateTime)parameter.Value;
                return "'" + dateTimeValue.ToSqlDateTimeString() + "'";
            }

            if (parameter.Value is DateTimeOffset)
            {
                var dateTimeOffsetValue = (DateTimeOffset)parameter.Value;
                return "'" + dateTimeOffsetValue.ToSqlDateTimeOffsetString() + "'";
            }

            return String.Format("'{0}'", parameter.Value);
        }

        /// <summary>
        ///     Loads the item with passed identifier from passed folder.
        /// </summary>
        /// <param name="itemGuid"> item identifier to load (<see cref = "Guid" />)</param>
        /// <param name="folderName"> name of folder from which to load the item.</param>
        /// <returns> OutlookItem instance with matching identifier, or null if no such item exists.</returns>
        /// <exception cref="ArgumentNullException">
        /// Folder name cannot be null or empty.
        /// </exception>
        public override OutlookItem LoadItem(Guid itemGuid, string folderName)
        {
            if (String.IsNullOrEmpty(folderName))
            {
                throw new ArgumentNullException("folderName");
            }

            // Delegates to LoadItems, so itemGuid is matched against the primary key column. Only
            // the first item is returned, and null is returned when nothing matches.
            var items = this.LoadItems(new[] { itemGuid }, folderName);
            if (items == null || items.Length == 0)
            {
                return null;
            }

            return items[0];
        }

        /// <summary>
        /// Loads items with specified identifiers from target folder.
        /// </summary>
        /// <param name="itemGuids">Item identifiers to load (<see cref = "Guid" />.</param>
        /// <param name="folderName">Name of folder to search in.</param>
        /// <param name="orderBy">Sorting condition of search results.</param>
        /// <returns>Items found ordered in the order of passed identifiers.</returns>
        /// <exception cref="ArgumentException">
        /// Identifiers collection cannot be null.
        /// Folder name cannot be null or empty.
        /// </exception>
        /// <exception cref="StoreException">
        /// Cannot search for items in folder using specified filtering condition.
        /// </exception>
        public override OutlookItem[] LoadItems(Guid[] itemGuids, string folderName, string orderBy = null)
        {
            // An empty array throws just like null, so callers must pass at least one identifier.
            if (itemGuids.IsEmpty())
            {
                throw new ArgumentNullException("itemGuids");
            }

            if (String.IsNullOrEmpty(folderName))
            {
                throw new ArgumentNullException("folderName");
            }

            string filter;

            DbQueryParameter[] queryParameters = null;
            var primaryKeyColumnName = this.GetPrimaryKeyColumnName();
            // A single identifier uses a typed parameter; several identifiers use an IN list built
            // below, in which case queryParameters stays null.
            if (itemGuids.Length == 1)
            {
                filter = "[" + primaryKeyColumnName + "] = @ItemGUID";
                queryParameters = new[] { new DbQueryParameter("@ItemGUID", itemGuids[0]) };
            }
            else
            {
                // Several identifiers are written into the SQL as quoted literals rather than
                // parameters. This is possible because Guid.ToString() yields only hex digits and
                // dashes, for example IN ('a…', 'b…').
                filter = "[" + primaryKeyColumnName + "] IN ('"
                    + String.Join("', '", itemGuids.Select(x => x.ToString()).ToArray())
                     + "')";
            }

            var dataSet = this.SearchItemsIntoDataSet(filter, folderName, queryParameters, orderBy);

            // Passing itemGuids makes the result follow the order of the requested identifiers.
            // Identifiers with no matching row are simply absent from the result, so the result
            // can be shorter than the request.
            return this.GetItemsFromDataSet(itemGuids, dataSet, folderName);
        }

        public void RemoveProcedureFromQueuedJobs(string procedureName)
        {
            this.ExecuteProcedure("jalsaRenSPLocal_RemoveQueuedJobs", new object[] { procedureName });
            // The tick stamp is recorded after the removal succeeds, so anything watching
            // QueuedJobsLastUpdate sees the change. If the procedure throws, the stamp is not
            // updated.
            ApplicationSettings.QueuedJobsLastUpdate = DateTime.Now.Ticks;
        }

        /// <summary>
        ///     Creates procedure execution command with command type assigned to <see cref = "CommandType.StoredProcedure" />.
        /// </summary>
        /// <param name="procedureName">
        /// The procedure Name.
        /// </param>
        /// <param name="parameters">
        /// Parameters to pass to procedure.
        /// </param>
        /// <returns>
        /// Created command with procedure execution type.
        /// </returns>
        /// <exception cref="ArgumentException">
        /// Procedure name cannot be null or empty.
        /// </exception>
        private T CreateProcedureCommand(string procedureName, object[] parameters)
        {
            if (String.IsNullOrEmpty(procedureName))
            {
                throw new ArgumentException("Argument 'procedureName' cannot be null or empty.", "procedureName");
            }

            // The name must be a single identifier or schema.identifier, each part optionally in
            // square brackets, made only of word characters. For example 'proc', '[proc]' and
            // '[dbo].[proc]' pass, while 'dbo.proc;DROP' or a name with spaces is rejected before
            // it reaches the command text.
            if (!Regex.IsMatch(procedureName, SQL_PROC_NAME_REGEX))
            {
                throw new ArgumentException("Argument 'procedureName' is not a valid procedure name. Use name like 'jalsaRenSP_MyProcedure', '[jalsaRenSP_MyProcedure]' or '[dbo].[jalsaRenSP_MyProcedure]'. This is a potential injection attack. The proc name was '" + procedureName + "'.", "procedureName");
            }

            var command = this.CreateCommand();
            command.CommandText = procedureName;
            command.CommandType = CommandType.StoredProcedure;

            // With no values there is nothing to bind by position, so the parameter lookup and the
            // sys.procedures check are skipped entirely; the procedure then runs with its own
            // defaults.
            if (parameters.IsEmpty())
            {
                return command;
            }

            // Parameter names are taken from the procedure's own definition, so the values in
            // parameters are bound by position: the i-th value goes to the i-th declared
            // parameter. Callers must pass values in declaration order, and passing more values
            // than the procedure declares makes the indexer below throw, which callers wrap in
            // StoreException.
            var usedParameters = this.GetProcedureParameters(procedureName);

            int i = 0;
            foreach (var p in parameters)
            {
                command.Parameters.AddWithValue(usedParameters[i], p ?? DBNull.Value);
                i++;
            }

            return command;
        }

        /// <summary>
        ///     Loads column list from database.
        /// </summary>
        /// <param name="folderName">Folder from which load column list from.</param>
        /// <returns>Dictionary of key-value paired column names with column metadata</returns>
        protected Dictionary<string, DatabaseColumn> LoadColumnListFromDatabase(string folderName)
        {
            var columns = new Dictionary<string, DatabaseColumn>();
            var tableDefinition = this.ExecuteProcedure(
                "jalsaRenSP_GetTableSchema", 
                new object[] { this.TranslateFolderNameToTableName(folderName) });

            // A missing table or empty schema result yields null rather than an empty dictionary,
            // so callers must check for null.
            if (!tableDefinition.DataSetHasData())
            {
                return null;
            }

            // grab table columns 
            foreach (DataRow columnsRow in tableDefinition.GetDataTable().Rows)
            {
                var columnName = Convert.ToString(columnsRow["COLUMN_NAME"]);
                // Add throws if a column name repeats in the schema result.
                columns.Add(columnName, new DatabaseColumn(columnsRow));
            }

            return columns;
        }

        /// <summary>
        /// Returns a value indicating whether item to the item with given 
        /// properties has relation of specified type.
        /// </summary>
        /// <param name="itemGuid1">
        /// First item to check for relation. This item should be parent to the second one.
        /// </param>
        /// <param name="itemGuid2">
        /// Second item to check for relation. Second item should be child of the first one.
        /// </param>
        /// <param name="relationType">
        /// Type of relation to check for presence.
        /// </param>
        /// <param name="differDirection">
        /// True if direction should be considered, false otherwise. 
        /// If direction is not considered the first item can be child and second one can be child
        /// regardless of direction of the relation. See <see cref="RelationDirection"/>.
        /// </param>
        /// <returns>
        /// Returns true if there if relation between two provided items of specified type exists.
        /// </returns>
        public override bool IsRelationPresent(Guid itemGuid1, Guid itemGuid2, string relationType, bool differDirection = false)
        {
            if (String.IsNullOrEmpty(relationType))
            {
                throw new ArgumentNullException("relationType");
            }

            try
            {
                using (var command = this.CreateCommand(this.ProcedurePrefix + "IsRelationPresent", CommandType.StoredProcedure))
                {
                    command.Parameters.Add("@ItemGUID1", SqlDbType.UniqueIdentifier).Value = itemGuid1;
                    command.Parameters.Add("@ItemGUID2", SqlDbType.UniqueIdentifier).Value = itemGuid2;
                    command.Parameters.Add("@RelationTypeID", SqlDbType.SmallInt).Value = RelationTypes.GetRelationTypeId(relationType);
                    command.Parameters.Add("@DifferDirection", SqlDbType.Bit).Value = differDirection;

                    // The procedure must return an int scalar. A NULL or other type makes the cast
                    // throw, and that error is wrapped below.
                    return (int)command.ExecuteScalar() == 1;
                }
            }
            catch (Exception ex)
            {
                throw new StoreException("Calling SQL procedure " + this.ProcedurePrefix + "IsRelationPresent failed", ex);
            }
        }

        /// <summary>
        /// Tests whether an item with specified item id has a relation of given type to some other item with specified object type id.
        /// </summary>
        /// <param name="itemGuid">
        /// The item id to test the relation with.
        /// </param>
        /// <param name="objectTypeId1">
        /// The object type id of the item on the other hand of the relation.
        /// </param>
        /// <param name="objectTypeId2">
        /// The object type id of the item.
        /// </param>
        /// <param name="relationType">
        /// The relation type - if left out, the method will test if the item is part of any relation.
        /// </param>
        /// <returns>
        /// True if the item is part of the specified relation, false otherwise.
        /// </returns>
        public override bool IsRelationPresent(Guid itemGuid, int objectTypeId1, int objectTypeId2, string relationType = null)
        {
            try
            {
                using (var command = this.CreateCommand(this.ProcedurePrefix + "IsRelationPresent", CommandType.StoredProcedure))
                {
                    command.Parameters.Add("@ItemGUID1", SqlDbType.UniqueIdentifier).Value = itemGuid;
                    command.Parameters.Add("@ObjectTypeID1", SqlDbType.TinyInt).Value = objectTypeId1;
                    command.Parameters.Add("@ObjectTypeID2", SqlDbType.TinyInt).Value = objectTypeId2;
                    if (!string.IsNullOrEmpty(relationType))
                    {
                        command.Parameters.Add("@RelationTypeID", SqlDbType.SmallInt).Value = RelationTypes.GetRelationTypeId(relationType);
                        // When a relation type is given, direction is taken from the relation type
                        // itself. Without a type, the procedure is asked about any relation
                        // between the two object types.
                        command.Parameters.Add("@DifferDirection", SqlDbType.Bit).Value = Relation.IsRelationTypeDirectional(relationType);
                    }

                    return (int)command.ExecuteScalar() == 1;
                }
            }
            catch (Exception ex)
            {
                throw new StoreException("Calling SQL procedure " + this.ProcedurePrefix + "IsRelationPresent failed", ex);
            }
        }

        /// <summary>
        /// Tests whether an item with specified item id has a relation of given type to some other item in the specified folders.
        /// </summary>
        /// <param name="itemGuid">
        /// The item id to test the relation with.
        /// </param>
        /// <param name="folderName1">
        /// The name of the first folder.
        /// </param>
        /// <param name="folderName2">
        /// The name of the second folder.
        /// </param>
        /// <param name="relationType">
        /// The relation type - if left out, the method will test if the item is part of any relation.
        /// </param>
        /// <returns>
        /// True if the item is part of the specified relation, false otherwise.
        /// </returns>
        public bool IsRelationPresent(Guid itemGuid, string folderName1, string folderName2, string relationType = null)
        {
            // Folder names are resolved to object type ids before querying, so unknown folders
            // fail in ObjectTypeItem before any SQL runs.
            var objectTypeId1 = ObjectTypeItem.ObjectTypeId(this, folderName1);
            var objectTypeId2 = ObjectTypeItem.ObjectTypeId(this, folderName2);

            return this.IsRelationPresent(itemGuid, objectTypeId1, objectTypeId2, relationType);
        }

        /// <summary>
        /// Tests whether an item with specified item id has a relation of given type to some other item.
        /// </summary>
        /// <param name="itemGuid">
        /// The item id to test the relation with.
        /// </param>
        /// <param name="relationType">
        /// The relation type.
        /// </param>
        /// <returns>
        /// True if the item is part of the specified relation, false otherwise.
        /// </returns>
        public override bool IsRelationPresent(Guid itemGuid, string relationType)
        {
            if (String.IsNullOrEmpty(relationType))
            {
                throw new ArgumentNullException("relationType");
            }

            try
            {
                using (var command = this.CreateCommand(this.ProcedurePrefix + "IsRelationPresent", CommandType.StoredProcedure))
                {
                    command.Parameters.Add("@ItemGUID1", SqlDbType.UniqueIdentifier).Value = itemGuid;
                    command.Parameters.Add("@RelationTypeID", SqlDbType.SmallInt).Value = RelationTypes.GetRelationTypeId(relationType);
                    // Direction is always considered for this overload.
                    command.Parameters.Add("@DifferDirection", SqlDbType.Bit).Value = true;

                    return (int)command.ExecuteScalar() == 1;
                }
            }
            catch (Exception ex)
            {
                throw new StoreException("Calling SQL procedure " + this.ProcedurePrefix + "IsRelationPresent failed", ex);
            }
        }

        /// <summary>
        /// Returns a value indicating whether item to the item with given 
        /// properties has relation of specified type.
        /// </summary>
        /// <param name="itemGuid1">
        /// First item to check for relation. This item should be parent to the second one.
        /// </param>
        /// <param name="itemGuid2">
        /// Second item to check for relation. Second item should be child of the first one.
        /// </param>
        /// <param name="differDirection">
        /// True if direction should be considered, false otherwise.
        /// If direction is not considered the first item can be child and second one can be child
        /// regardless of direction of the relation. See <see cref="RelationDirection"/>.
        /// </param>
        /// <returns>
        /// Returns true if there if relation between two provided items exists.
        /// </returns>
        public override bool IsRelationPresent(Guid itemGuid1, Guid itemGuid2, bool differDirection = false)
        {
            try
            {
                using (var command = this.CreateCommand(this.ProcedurePrefix + "IsRelationPresent", CommandType.StoredProcedure))
                {
                    command.Parameters.Add("@ItemGUID1", SqlDbType.UniqueIdentifier).Value = itemGuid1;
                    command.Parameters.Add("@ItemGUID2", SqlDbType.UniqueIdentifier).Value = itemGuid2;
                    command.Parameters.Add("@DifferDirection", SqlDbType.Bit).Value = differDirection;

                    return (int)command.ExecuteScalar() == 1;
                }
            }
            catch (Exception ex)
            {
                throw new StoreException("Calling SQL procedure " + this.ProcedurePrefix + "IsRelationPresent failed", ex);
            }
        }

        public DataSet SearchItemsIntoDataSet(string query)
        {
            return this.SearchItemsIntoDataSet(query, null);
        }

        /// <summary>
        ///     Fills the provided data set with search results done using sql command text provided as parameter.
        /// </summary>
        /// <param name="query">Query to execute on database.</param>
        /// <param name="queryParameters">List of query parameters</param>
        /// <returns>The DataSet filled with query results.</returns>
        public DataSet SearchItemsIntoDataSet(string query, IEnumerable<DbQueryParameter> queryParameters)
        {
            if (String.IsNullOrEmpty(query))
            {
                throw new ArgumentNullException("query");
            }

            try
            {
                using (var command = (SynchronizedSqlCommand)this.CreateCommand(query, CommandType.Text))
                {
                    if (!queryParameters.IsEmpty())
                    {
                        command.Parameters.AddRange(DbQueryParameterHelper.ConvertToSqlParameters(queryParameters));
                    }

                    // Filling with the invariant culture keeps DataSet comparisons and formatting
                    // independent of the machine's locale.
                    var dataSet = new DataSet { Locale = CultureInfo.InvariantCulture };
                    command.Fill(dataSet);

                    return dataSet;
                }
            }
            catch (Exception ex)
            {
                throw new StoreException(
                    "Cannot search items using '" + query + "' with parameters: " + ConvertDbQueryParametersToLogString(queryParameters),
                    ex);
            }
        }

        /// <summary>
        ///     Fills the provided data set with search results executed using provided search extensions.
        /// </summary>
        /// <param name="filterCondition">Condition with which to search the database in a form of WHERE clause.</param>
        /// <param name="folderName">Name of folder to search in.</param>
        /// <param name="queryParameters">List of query parameters</param>
        /// <param name="orderBy">Ordering conditions to use. Null if database default order is to be used.</param>
        /// <param name="fields"> The fields to obtain from the sql server. If null or empty, all columns are taken.</param>
        /// <returns>The Dataset filled with search results.</returns>
        public override DataSet SearchItemsIntoDataSet(string filterCondition, string folderName, IEnumerable<DbQueryParameter> queryParameters = null, string orderBy = null, params string[] fields)
        {
            if (String.IsNullOrEmpty(folderName))
            {
                throw new ArgumentNullException("folderName");
            }

            var query = new StringBuilder();

            // Placeholder {1} is the column list and {0} is the bracketed table. A null or empty
            // fields array selects every column, per Utility.GetColumnsForSelect.
            query.AppendFormat(
                CultureInfo.InvariantCulture,
                "SELECT {1} FROM [{0}]",
                this.TranslateFolderNameToTableName(folderName),
                jalsaRen.Core.Utility.GetColumnsForSelect(fields));

            if (!String.IsNullOrEmpty(filterCondition))
            {
                query.AppendFormat(
                    CultureInfo.InvariantCulture,
                    " WHERE {0}",
                    filterCondition);
            }

            if (!String.IsNullOrEmpty(orderBy))
            {
                query.AppendFormat(
                    CultureInfo.InvariantCulture,
                    " ORDER BY {0}",
                    orderBy);
            }

            return this.SearchItemsIntoDataSet(query.ToString(), queryParameters);
        }

        public override OutlookItem[] SearchItems(string filterCondition, string folderName)
        {
            return this.SearchItems(filterCondition, folderName, null);
        }

        /// <summary>
        /// Search for items in target folder using specified filtering condition.
        /// </summary>
        /// <param name="filterCondition">Filtering condition to the search items.</param>
        /// <param name="folderName">Name of folder to search in.</param>
        /// <param name="orderBy">Sorting condition of search results.</param>
        /// <returns>Items that meet passed condition.</returns>
        /// <exception cref="StoreException">
        ///  Cannot search for items in folder using specified filtering condition.
        /// </exception>
        public override OutlookItem[] SearchItems(string filterCondition, string folderName, string orderBy)
        {
            return this.SearchItems(filterCondition, folderName, null, orderBy);
        }

        /// <summary>
        /// Search for items in target folder using specified filtering condition.
        /// </summary>
        /// <param name="filterCondition">Filtering condition to the search items.</param>
        /// <param name="folderName">Name of folder to search in.</param>
        /// <param name="parameters">The query parameters.</param>
        /// <param name="orderBy">Sorting condition of search results.</param>
        /// <returns>Items that meet passed condition.</returns>
        /// <exception cref="StoreException">
        ///  Cannot search for items in folder using specified filtering condition.
        /// </exception>
        public override OutlookItem[] SearchItems(string filterCondition, string folderName, IEnumerable<DbQueryParameter> parameters, string orderBy = null)
        {
            try
            {
                var dataSet = this.SearchItemsIntoDataSet(filterCondition, folderName, parameters, orderBy);

                return this.GetItemsFromDataSet(null, dataSet, folderName);
            }
            catch (Exception ex)
            {
                throw new StoreException("Cannot search for items in folder '" + folderName + "' using filter '" + filterCondition + "' and order '" + orderBy + "'", ex);
            }
        }

        /// <summary>
        /// Search for items identifiers in target table.
        /// </summary>
        /// <param name="filter">The filtering condition. Might use or reference relations only.</param>
        /// <param name="folderName">Name of folder to search in.</param>
        /// <param name="queryParameters">List of query parameters</param>
        /// <param name="orderBy">Sorting condition of search results.</param>
        /// <returns>Identifiers of items that meet passed condition.</returns>
        public override ItemVersion[] SearchItemsIdentifiers(string filter, string folderName, IEnumerable<DbQueryParameter> queryParameters = null, string orderBy = null)
        {
            try
            {
                // ToArray forces the lazy enumeration inside this try, so that database errors are
                // wrapped in StoreException here. orderBy is passed through, so results come in
                // the requested order.
                return this.EnumerateItemsIdentifiers(folderName, filter, queryParameters, orderBy).ToArray();
            }
            catch (Exception ex)
            {
                throw new StoreException("Cannot search for items identifiers in table '" + folderName + "' with filter '" + filter + "'", ex);
            }
        }

        /// <summary>
        /// Counts the items matching passed condition in target folder.
        /// </summary>
        /// <param name="filter">
        /// The filtering condition.
        /// </param>
        /// <param name="folderName">
        /// Name of folder to count items in
        /// </param>
        /// <param name="usedQueryParameters">
        /// The parameters for the filter - dynamic names.
        /// </param>
        /// <returns>
        /// Count of found items.
        /// </returns>
        /// <exception cref="StoreException">
        /// If Cannot count items in target table
        /// </exception>
        public override int CountItems(string filter, string folderName, IEnumerable<DbQueryParameter> usedQueryParameters = null)
        {
            try
            {
                // This check is inside the try, so a missing folder name surfaces as a
                // StoreException wrapping the ArgumentNullException.
                if (String.IsNullOrEmpty(folderName))
                {
                    throw new ArgumentNullException("folderName");
                }

                var query = default(StringBuilder);

                query = new StringBuilder();
                query.AppendFormat(
                    CultureInfo.InvariantCulture,
                    "SELECT COUNT(*) FROM [{0}]",
                    this.TranslateFolderNameToTableName(folderName));

                if (!String.IsNullOrEmpty(filter))
                {
                    query.AppendFormat(
                        CultureInfo.InvariantCulture,
                        " WHERE {0}",
                        filter);
                }

                using (var cmd = this.CreateCommand(query.ToString(), CommandType.Text))
                {
                    if (usedQueryParameters != null
                        && !usedQueryParameters.IsEmpty())
                    {
                        cmd.Parameters.AddRange(
                            DbQueryParameterHelper.ConvertToSqlParameters(usedQueryParameters));
                    }

                    // COUNT(*) always yields a single row, so the scalar is never null here.
                    return Convert.ToInt32(cmd.ExecuteScalar());
                }
            }
            catch (Exception ex)
            {
                throw new StoreException("Cannot count items in table '" + folderName + "' with filter: '" + filter + "'", ex);
            }
        }

        IDbConnection ILocalItemStore.Connection
        {
            get { return Connection; }
        }

        IDbTransaction ILocalItemStore.Transaction
        {
            get { return Transaction; }
        }

        public void ExecuteWithClientVersion(
            string clientVersion, Action<ILocalItemStore> action)
        {
            this.ExecuteWithClientVersion<ILocalItemStore>(clientVersion, action);
        }

        public void ExecuteWithClientVersion(
            string clientVersion, Action<IUserLicenseLocalItemStore> action)
        {
            this.ExecuteWithClientVersion<IUserLicenseLocalItemStore>(clientVersion, action);
        }

        public void ExecuteWithClientVersion(
            string clientVersion, Action<IItemStore> action)
        {
            this.ExecuteWithClientVersion<IItemStore>(clientVersion, action);
        }

        /// <summary>
        /// Gets the items from data set.
        /// </summary>
        /// <param name="itemGuids">
        /// The item GUIDs.
        /// </param>
        /// <param name="dataSet">
        /// The data set.
        /// </param>
        /// <param name="folderName">
        /// Name of the folder.
        /// </param>
        /// <returns>
        /// Ordered list of items.
        /// </returns>
        protected OutlookItem[] GetItemsFromDataSet(Guid[] itemGuids, DataSet dataSet, string folderName)
        {
            // The primary key column name is passed in so that the rows can be mapped to item
            // identifiers.
            var unorderedItems = OutlookItem.LoadItemsFromDataSet(dataSet, this.GetPrimaryKeyColumnName(), folderName, false);

            if (unorderedItems.IsEmpty())
            {
                // no items
                return unorderedItems;
            }

            // A null or empty identifier list means the caller wants database order, as
            // SearchItems does.
            if (itemGuids.IsEmpty())
            {
                // no reordering necessary
                return unorderedItems;
            }

            // order result data by the id
            return unorderedItems.OrderBy(x => Array.IndexOf(itemGuids, x.ItemGuid)).ToArray();
        }
    }
}
