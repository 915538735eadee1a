/*
 * Contract for the local database side of the item store. It covers raw connection and transaction
 * access, table, column and SQL-object creation for folders, dataset queries and item change
 * tracking. It also covers queued stored-procedure jobs and cancellation of running commands. It
 * is disposable, takes part in transactions through IDatabaseTransaction, and is aware of client
 * versions both generically and non-generically.
 */
using jalsaRen.Core.Data;
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading;

namespace jalsaRen.Core.Interfaces
{
  /// <summary>
  /// Contains methods for Local Database operations
  /// </summary>
  public interface ILocalItemStore : IItemStore, IDisposable, IDatabaseTransaction, IClientVersionAwareItemStore<ILocalItemStore>, IClientVersionAwareItemStore, IClientVersionAwareItemStore<IItemStore>
  {
    IDbConnection Connection { get; }
    /// <summary>
    /// Paired with Connection so commands that callers build can be attached to the store's current
    /// transaction.
    /// </summary>
    IDbTransaction Transaction { get; }

    void EnableConstraints(bool enable);

    void DefragmentIndexes();

    bool ThrowExceptionForNonexistingColumn { get; set; }
    /// <summary>
    /// Creates table in database
    /// </summary>
    void CreateTable(string tableName);

    /// <summary>
    /// Creates common folder procedures
    /// </summary>
    void CreateCommonFolderProcedures(string tableName);

    DataSet SearchItemsIntoDataSet(string sqlQuery);
    /// <summary>
    /// Parameterized overload; values pass as DbQueryParameter items instead of being written into
    /// the SQL text.
    /// </summary>
    DataSet SearchItemsIntoDataSet(string query, IEnumerable<DbQueryParameter> queryParameters);

    /// <summary>
    /// updatne informacie o typoch itemov ako CompanyRelation a Individual
    /// </summary>
    /// <param name="objectTypes"></param>
    void CreateObjectTypes(ObjectTypeItem[] objectTypes);

    void CreateCoreSqlObjects();

    string[] CreateColumns(string folderName, DatabaseColumn[] columns);

    void UpdateCachedColumns(string folder);

    string[] RemoveColumns(string localTableId, jalsaRen.Core.Data.DatabaseColumn[] remoteColumns);

    void DoPostDatabaseCreateSteps(Xml.SynchronizationSettings.SynchronizationItem[] items);

    /// <summary>
    /// Creates GroupList function
    /// </summary>
    void CreateGroupListFunction(string tableName);

    /// <summary>
    /// Importuje data z datasetu
    /// </summary>
    /// <param name="data">DataSet so schemou</param>
    void ImportData(DataSet data);

    ItemChangeRecord PickFirstChangedItemIdentifier(DateTimeOffset till);
    /// <summary>
    /// removed tells a deletion from a save; clientVersion defaults to null when omitted.
    /// </summary>
    void UpdateItemChanges(ItemVersion item, bool removed, string clientVersion = null);

    void CloseActiveConnection();

    string TranslateFolderNameToTableName(string folderName);

    bool IsSystemColumn(string columnName);

    /// <summary>
    /// Meant to be paired with UnregisterCancellationToken, for example in try/finally, so a token
    /// is not left registered.
    /// </summary>
    void RegisterCancellationToken(CancellationToken commandCancellationToken);

    void UnregisterCancellationToken();

    int CommandTimeout { get; }

    string UserName { get; }

    string ConnectionString { get; }
    int ExecuteNonQuery<TOutputParameter>(string procedureName, object[] parameters, out TOutputParameter returnValue);
    bool IsRelationPresent(Guid itemGuid, string folderName1, string folderName2, string relationType = null);

    /// <summary>
    /// procedureParameters defaults to null for procedures queued with no arguments.
    /// </summary>
    void InsertIntoQueuedJobs(string procedureName, DbQueryParameter[] procedureParameters = null);

    void RemoveProcedureFromQueuedJobs(string procedureName);
  }
}
