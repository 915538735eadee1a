using System;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Permissions;
using jalsaRen.Core.Licence;


namespace jalsaRen.Core.Interfaces
{
  /// <summary>
  /// Provides methods for manipulation of objects.
  /// </summary>
  public interface IItemStore : IDisposable
  {
    /// <summary>
    /// Returns bool like SaveItems, whose docs give true for success.
    /// </summary>
    bool SaveItem(OutlookItem item);
    /// <summary>
    /// Save multiple items defined in the <paramref name="items"/> array.
    /// </summary>
    /// <returns>true for success</returns>
    bool SaveItems(OutlookItem[] items);

    /// <summary>
    /// Load an item.
    /// </summary>
    OutlookItem LoadItem(Guid itemGuid, string folderName);
    /// <summary>
    /// All GUIDs are looked up in the one folderName; orderBy defaults to null.
    /// </summary>
    OutlookItem[] LoadItems(Guid[] itemGuids, string folderName, string orderBy = null);

    /// <summary>
    /// Delete an existing items without the relations.
    /// </summary>
    void DeleteItem(Guid itemGuid, string folderName);
    /// <summary>
    /// Deletes an item with its sub items and relations.
    /// </summary>
    void DeleteItemWithRelations(Guid itemGuid, string folderName);

    /// <summary>
    /// Overloads add orderBy, then query parameters, to the filter and folder.
    /// </summary>
    OutlookItem[] SearchItems(string filterCondition, string folderName);
    OutlookItem[] SearchItems(string filterCondition, string folderName, string orderBy);
    OutlookItem[] SearchItems(string filterCondition, string folderName, IEnumerable<DbQueryParameter> queryParameters, string orderBy = null);

    /// <summary>
    /// Returns a DataSet rather than OutlookItem objects; every argument after folderName defaults
    /// to null.
    /// </summary>
    DataSet SearchItemsIntoDataSet(string filterCondition, string folderName, IEnumerable<DbQueryParameter> queryParameters = null, string orderBy = null, params string[] fields);
    /// <summary>
    /// Same inputs as the DataSet search, but yields ItemVersion entries, not loaded items.
    /// </summary>
    ItemVersion[] SearchItemsIdentifiers(string filterCondition, string folderName, IEnumerable<DbQueryParameter> queryParameters = null, string orderBy = null);

    /// <summary>
    /// Executes a scalar valued stored procedure on the database.
    /// </summary>
    object ExecuteScalar(string procedureName, params object[] parameters);
    /// <summary>
    /// Executes a procedure on the database.
    /// </summary>
    DataSet ExecuteProcedure(string procedureName, params object[] parameters);
    /// <summary>
    /// Executes a scalar valued function on the database.
    /// </summary>
    object ExecuteScalarValuedFunction(string functionName, params object[] parameters);
    /// <summary>
    /// Executes a table valued function on the database.
    /// </summary>
    DataSet ExecuteTableValuedFunction(string functionName, params object[] parameters);

    /// <summary>
    /// Settable by callers; a ManualResetEvent stays signalled until it is reset.
    /// </summary>
    ManualResetEvent AbortEvent { get; set; }

    /// <summary>
    /// Gets list of system folder names according to current user permissions.
    /// </summary>
    string[] GetFolderList();
    /// <summary>
    /// Gets list of field names present in the folder.
    /// </summary>
    DatabaseColumn[] GetFields(string folderName);
    /// <summary>
    /// Gets list of available object types from the database.
    /// </summary>
    ObjectTypeItem[] GetObjectTypes();

    /// <summary>
    /// relationType is a string here, not a RelationType value; differDirection defaults to false.
    /// </summary>
    bool IsRelationPresent(Guid itemGuid1, Guid itemGuid2, string relationType, bool differDirection = false);
    /// <summary>
    /// Gets whether a relation is present in the database. This call is used for the simple relations which have no special attributes.
    /// </summary>
    bool IsRelationPresent(Guid itemGuid, int objectTypeId1, int objectTypeID2, string relationType);
    /// <summary>
    /// Tests one item against a relation type with no second item given.
    /// </summary>
    bool IsRelationPresent(Guid itemGuid, string relationType);
    /// <summary>
    /// Gets whether a relation is present in the database. This call is used for the simple relations which have no special attributes.
    /// </summary>
    bool IsRelationPresent(Guid itemGuid1, Guid itemGuid2, bool differDirection = false);

    /// <summary>
    /// usedQueryParameters defaults to null, as in the search methods.
    /// </summary>
    int CountItems(string condition, string folderName, IEnumerable<DbQueryParameter> usedQueryParameters = null);

    bool IsClientDatabase { get; }
    Guid UserGuid { get; }

    string WebServiceAddress { get; }

    LicenseKeyManager GetLicenseKeyManager();
  }
}
