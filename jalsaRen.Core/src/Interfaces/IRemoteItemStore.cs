using jalsaRen.Core.Data;
using jalsaRen.Core.Enums;
using jalsaRen.Core.WebService;
using System;
using System.Collections.Generic;
using System.Data;


namespace jalsaRen.Core.Interfaces
{
  /// <summary>
  /// A server-side store that also handles file transfer.
  /// </summary>
  public interface IRemoteItemStore : IItemStore, IDisposable, IFileStore
  {
    /// <summary>
    /// Vola sa na synchronizaciu na starne RemoteItemStore
    /// </summary>
    void BeginSynchronizeAll();
    /// <summary>
    /// Vola sa na synchronizaciu na starne RemoteItemStore
    /// </summary>
    void EndSynchronizeAll();

    /// <summary>
    /// Returns items with version numbers and items smaller than lastChange.
    /// </summary>
    /// <param name="lastChange">Last cached item change number in item table (ITEM.CHANGE)</param>
    ItemVersion[] GetChangedItemsIdentifiers(long lastChange, ref long newLastChangeId, long maxLastChangeId);


    /// <summary>
    /// DEPRECATED
    /// 
    /// Get max number in Item change column
    /// </summary>
    long GetItemsLastChange(out DateTimeOffset lastChange);

    /// <summary>
    /// DEPRECATED
    /// </summary>
    void ReserveRemoveItem(Guid itemGuid, string folderName);

    /// <summary>
    /// Vrati pocet zaznamov na zaklade filtra
    /// </summary>
    /// <param name="filterCondition"></param>
    /// <param name="folderName"></param>
    /// <returns></returns>
    int SearchItemsIntoDataSetCount(string filterCondition, string folderName, IEnumerable<DbQueryParameter> queryParameters = null);

    /// <summary>
    /// startAt and limit page the result; order is the sort expression.
    /// </summary>
    DataSet SearchItemsIntoDataSet(string folderName, string[] returnFields, string filter, int startAt, int limit, string order, IEnumerable<DbQueryParameter> queryParameters = null);

    /// <summary>
    /// Saves a single item to the server
    /// </summary>
    /// <param name="item">An item structure</param>
    /// <returns></returns>
    bool SaveItem(OutlookItem item, string clientVersion);

    /// <summary>
    /// Saves multiple items to the server in one transaction
    /// </summary>
    /// <param name="items">An array of item structures. Each of them has to be of the same type</param>
    /// <returns></returns>
    bool SaveItems(OutlookItem[] items, string clientVersion);

    /// <summary>
    /// A null revision leaves the revision unspecified in the check.
    /// </summary>
    bool IsAttachmentPresent(Guid itemGuid, int? revision);

    /// <summary>
    /// Returns the stored size and reports whether the stored data is compressed; the original size
    /// comes from GetAttachmentOriginalSize.
    /// </summary>
    ulong GetAttachmentSize(Guid itemGuid, int revision, out bool isCompressed);

    ulong GetAttachmentOriginalSize(Guid itemGuid, int revision);

    /// <summary>
    /// Returns a checksum of all changes item records till a given moment, including whole history ("revisions") of items ITEM_PARENT
    /// </summary>
    long GetItemsChecksum(string itemType, DateTimeOffset till);

    /// <summary>
    /// Gives the version the server holds for the given client type.
    /// </summary>
    string GetModuleVersion(ClientTypes clientType);

    /// <summary>
    /// Used when the service has moved, to learn its new address.
    /// </summary>
    string GetNewWebServiceAddressAfterMoving();

    ServiceInfo GetServiceInfo();
  }
}
