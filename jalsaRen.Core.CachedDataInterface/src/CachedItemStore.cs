/*
 * Presents a local SQL item store as the application's item store and keeps it in step with an
 * optional remote store. Ordinary reads and writes go to the local store, and local edits are
 * tagged with ItemState, ItemVersion and a change record. UploadItem later pushes these through
 * SaveLocalItemToRemoteStore or RemoveLocalItemFromRemoteStore, while DownloadItems and the
 * ItemChanges-based methods pull server rows in through SaveRemoteItemToLocalStore. Saves and
 * deletes made through SaveItemLocal and DeleteItemLocal run triggers from a static table that is
 * loaded once from an embedded resource, and items are pushed to the IOutlookApplication side
 * through SaveToOutlook or RemoveFromOutlook. While a local transaction is open those pushes are
 * queued per item GUID; CommitTransaction replays them and RollbackTransaction drops them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Remoting.Lifetime;
using System.Threading;
using jalsaRen.Core.CachedDataInterface.Interfaces;
using jalsaRen.Core.CachedDataInterface.Triggers;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.Enums;
using jalsaRen.Core.jalsaRenWS;
using jalsaRen.Core.Exceptions;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Licence;
using jalsaRen.Core.Licence.Enumerations;
using jalsaRen.Core.Modules;
using jalsaRen.Core.MSSQLDataInterface;
using jalsaRen.Core.OutlookAccess;
using jalsaRen.Core.OutlookAccess.Interfaces;
using jalsaRen.Core.Remoting;
using jalsaRen.Core.Resources;
using jalsaRen.Core.Triggers;
using jalsaRen.Core.Triggers.Configuration;
using jalsaRen.Core.WebService;
using jalsaRen.Core.Xml.SynchronizationSettings;
using jalsaRen.Core.Xml.TableDefinition;
using ClientTypes = jalsaRen.Core.Enums.ClientTypes;
using DatabaseColumn = jalsaRen.Core.Data.DatabaseColumn;

namespace jalsaRen.Core.CachedDataInterface
{
    public class CachedItemStore : ItemStoreBase, IOutlookItemStore, IOutlookAutoSaveItemStore, IUserLicenseLocalItemStore, IUserLicenseItemStore, IItemStore, ILocalItemStore, IDatabaseTransaction, IClientVersionAwareItemStore<ILocalItemStore>, IClientVersionAwareItemStore, IClientVersionAwareItemStore<IItemStore>, IClientVersionAwareItemStore<IUserLicenseLocalItemStore>
    {
        private const String ADDITIONAL_FIELD_PREFIX = "AF";

        /// <summary>
        /// Saves waiting for the open local transaction to commit. The key is ItemGuid, so a later
        /// save of the same item replaces the earlier entry. ProcessItemSaveToOutlookAfterCommit
        /// fills it, and CommitTransaction or RollbackTransaction empties it.
        /// </summary>
        private readonly Dictionary<Guid, OutlookItem> outlookSaveTransactionItems = new Dictionary<Guid, OutlookItem>();
        /// <summary>
        /// Removals waiting for commit, keyed and replaced per ItemGuid the same way as the save
        /// queue. CommitTransaction replays them after all queued saves.
        /// </summary>
        private readonly Dictionary<Guid, OutlookItem> outlookRemoveTransactionItems = new Dictionary<Guid, OutlookItem>();

        /// <summary>
        /// AbortEvent hands the same instance to both stores, so one signal reaches local and
        /// remote operations.
        /// </summary>
        private ManualResetEvent abortEvent;
        /// <summary>
        /// True only while CommitTransaction replays the queues. It makes
        /// ShouldProcessOutlookSaveAfterCommit return false, so the replayed SaveToOutlook and
        /// RemoveFromOutlook calls run at once instead of being queued again.
        /// </summary>
        private Boolean committing;
        /// <summary>
        /// Set only by the constructor that builds its own local store. Dispose releases the local
        /// store only when this is true, so a store passed in by the caller stays the caller's to
        /// dispose.
        /// </summary>
        private readonly Boolean disposeLocalStore;
        private readonly IFileStore fileStore;
        private readonly MSSQLItemStore localDataStore;
        private readonly IRemoteItemStore remoteDataStore;
        /// <summary>
        /// Version label passed to remote saves and to local change records.
        /// ExecuteWithClientVersion swaps it for the length of an action.
        /// </summary>
        private String clientVersion;
        private readonly Object clientVersionLock = new Object();

        /// <summary>
        /// Cache for UserGuid. It is filled on first read.
        /// </summary>
        private Guid? userGuid;

        /// <summary>
        /// localDataStore is required. A null remoteDataStore sets OfflineWork, which makes
        /// UploadItem and DownloadItems return false and keeps LoadItem and the dataset searches on
        /// the local store. OpenOnline starts false, so reads stay local until a caller sets it.
        /// </summary>
        public CachedItemStore(MSSQLItemStore localDataStore, IRemoteItemStore remoteDataStore = null, IFileStore fileStore = null, Boolean outlookSave = true, String clientVersion = null)
        {
            if (localDataStore == null)
                throw new ArgumentNullException("localDataStore");

            this.localDataStore = localDataStore;
            this.remoteDataStore = remoteDataStore;
            this.fileStore = fileStore;

            this.clientVersion = clientVersion;

            OfflineWork = (remoteDataStore == null);
            OutlookAutoSave = outlookSave;
            OpenOnline = false;

            if (fileStore != null)
            {
                fileStore.OnDownloadProgress += this.OnDownloadProgress;
                fileStore.OnUploadProgress += this.OnUploadProgress;
            }
        }

        /// <summary>
        /// Builds a local store from the connection string or user name and owns it. No remote or
        /// file store is attached, so the instance starts in OfflineWork.
        /// </summary>
        public CachedItemStore(Boolean outlookSave = true, String databaseConnectionString = null, String userName = null, String clientVersion = null) :
            this(GetLocalItemStore(userName, databaseConnectionString), null, null, outlookSave, clientVersion)
        {
            this.disposeLocalStore = true;
        }

        /// <summary>
        /// Without a connection string, the two-argument factory overload is called with a null
        /// first argument. Otherwise the connection string is passed through and the middle
        /// argument is null.
        /// </summary>
        private static MSSQLItemStore GetLocalItemStore(String userName, String databaseConnectionString = null)
        {
            if (databaseConnectionString == null)
                return DataStorage.CreateLocalItemStore(null, userName);

            return DataStorage.CreateLocalItemStore(databaseConnectionString, null, userName);
        }

        public override Guid UserGuid
        {
            get
            {
                // GetUserGuid is called once and its result is stored in the nullable field. Later
                // reads return the stored value.
                return userGuid ?? (userGuid = this.GetUserGuid()).Value;
            }
        }

        public override Boolean IsClientDatabase
        {
            get
            {
                return true;
            }
        }

        public UserLicenseHelper UserLicenseHelper
        {
            get
            {
                return UserLicenseLocalHelper.Instance;
            }
        }

        public override LicenseKeyManager GetLicenseKeyManager()
        {
            return LicenseKeyLocalStorage.Manager;
        }

        public Boolean OutlookAutoSave { get; private set; }

        public Boolean OfflineWork { get; set; }

        public Boolean OpenOnline { get; set; }

        private String ClientVersion
        {
            get
            {
                if (String.IsNullOrEmpty(this.clientVersion))
                    return "Unknown";

                return this.clientVersion;
            }
        }

        public void EnableConstraints(Boolean enable)
        {
            this.localDataStore.EnableConstraints(enable);
        }

        public void DefragmentIndexes()
        {
            this.localDataStore.DefragmentIndexes();
        }

        public void CloseActiveConnection()
        {
            this.localDataStore.CloseActiveConnection();
        }

        /// <summary>
        /// Runs the raw SQL against the local store only. Any failure is wrapped in StoreException,
        /// and the message carries the query text.
        /// </summary>
        public DataSet SearchItemsIntoDataSet(String sqlQuery)
        {
            try
            {
                return this.localDataStore.SearchItemsIntoDataSet(sqlQuery);
            }
            catch (Exception e)
            {
                throw new StoreException("Cannot search for items." + Environment.NewLine + "Query='" + sqlQuery + "'", e);
            }
        }

        public DataSet SearchItemsIntoDataSet(String sqlQuery, IEnumerable<DbQueryParameter> queryParameters)
        {
            try
            {
                return this.localDataStore.SearchItemsIntoDataSet(sqlQuery, queryParameters);
            }
            catch (Exception e)
            {
                throw new StoreException("Cannot search for items." + Environment.NewLine + "Query='" + sqlQuery + "'", e);
            }
        }

        /// <summary>
        /// Only the local store is released here, and only when this instance created it.
        /// </summary>
        protected override void Dispose(Boolean disposing)
        {
            if (disposing)
                if (this.disposeLocalStore)
                    this.localDataStore.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Writes an item to the local store and advances its versioning state. A new row becomes
        /// New at version 1. A synchronized row must match the caller's version and then becomes
        /// Updated with the version plus one. A row already pending upload keeps its state and
        /// version. Rows marked ForceDelete are refused with false. The row is then saved, a change
        /// record is written for UploadItem, and the item may be pushed to the IOutlookApplication
        /// side. ItemConflictException and COM errors other than an abort pass through; every other
        /// failure becomes StoreException.
        /// </summary>
        public override Boolean SaveItem(OutlookItem item)
        {
            // Null is rejected before the try block, so it surfaces as NullReferenceException
            // rather than StoreException.
            if (item == null)
                throw new NullReferenceException("Cannot save nullable item.");

            if (String.IsNullOrEmpty(item.FolderName))
                throw new StoreException(String.Format("Item (ID={0}) has no parent specified.", item.ItemGuid));

            try
            {
                // The existing local row decides the path. No row means a new item; otherwise the
                // row's ItemState and ItemVersion drive versioning.
                OutlookItem local = this.localDataStore.LoadItem(item.ItemGuid, item.FolderName);

                Boolean newItem = (local == null);

                // Missing audit columns are filled first. Then columns that the user may not edit,
                // or that the table definition marks as system, are set read-only on the item
                // before it is saved.
                CreateItemCompulsoryFields(item);
                CheckColumnPermissions(item, newItem);

                if (newItem)
                {
                    // A new local item starts at version 1 in state New. Default values are
                    // resolved only on this path.
                    item["ItemState"] = (Int32)ItemState.New;
                    item["ItemVersion"] = 1;

                    DefaultValueResolverFactory.GetDefaultValueResolver(this, new RowItem(item)).Resolve();
                }
                else
                {
                    // A row without ItemState counts as Synchronized. A number that isn't a
                    // defined ItemState member is treated the same way.
                    var itemState = local.GetInteger("ItemState", (Int32)ItemState.Synchronized).Value;
                    if (!Enum.IsDefined(typeof(ItemState), itemState))
                    {
                        itemState = (Int32)ItemState.Synchronized;
                    }

                    // A row already marked for deletion is left untouched and the caller gets
                    // false.
                    if (itemState == (Int32)ItemState.ForceDelete)
                    {
                        return false;
                    }

                    // This is the first edit since the last sync, so the caller must hold the same
                    // version as the local row. Example: local 3 and incoming 3 give version 4 in
                    // state Updated. Incoming 2, or no incoming version (read as 0), throws
                    // ItemConflictException.
                    if (itemState == (Int32)ItemState.Synchronized)
                    {
                        UpdateItemChangedCompulsoryFields(item);

                        Int32 incomingVersion = 0;
                        if (item["ItemVersion"] != null)
                            incomingVersion = (Int32)item["ItemVersion"];

                        var localVersion = Convert.ToInt32(local["ItemVersion"]);
                        if (localVersion != incomingVersion)
                            throw new ItemConflictException(item.ItemGuid, localVersion, incomingVersion);

                        item["ItemVersion"] = incomingVersion + 1;
                        item["ItemState"] = (Int32)ItemState.Updated;
                    }
                    else
                    {
                        // The row is already pending upload (New, Updated or another defined
                        // state). It keeps that state, and its version is not bumped again. The
                        // incoming version is used, or the local one when the item carries none.
                        item["ItemState"] = itemState;
                        item["ItemVersion"] = item.GetInteger("ItemVersion", local.GetInteger("ItemVersion", null));
                    }
                }

                // Duplicate values in unique fields are resolved during the save. A non-removal
                // change record is then written with the current clientVersion. SaveItemLocal runs
                // the AfterSave triggers with the old row as the previous version.
                this.SaveItemLocal(local, item, resolveUniqueFieldsDuplicatedValues: true);

                this.localDataStore.UpdateItemChanges(item, false, this.clientVersion);

                // The item is pushed only when auto-save is on and the folder is either
                // synchronized with the IOutlookApplication side or has SaveToRemote triggers.
                if (this.OutlookAutoSave && this.ShouldCallSaveToOutlook(item.FolderName))
                {
                    this.SaveToOutlook(item, GetOutlookApplication(), null, local);
                }

                return true;
            }
            catch (COMException comException)
            {
                if (comException.IsOperationAbortedError())
                {
                    Logger.LogError(
                        String.Format(
                            "Unable to save changes of item with id '{0}' from table '{1}' to Outlook",
                            item.ItemGuid, item.FolderName));
                    return false;
                }

                throw;
            }
            catch (ItemConflictException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new StoreException(String.Format("Cannot save an item with id '{0}' to table '{1}'", item.ItemGuid, item.FolderName), e);
            }
        }

        public override Boolean SaveItems(OutlookItem[] items)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Reads from the remote store only when OpenOnline is set, OfflineWork is not set, and a
        /// remote store exists. A remote failure is logged and the local row is returned instead. A
        /// null result from the remote store is returned as is, with no local lookup.
        /// </summary>
        public override OutlookItem LoadItem(Guid itemGuid, String tableName)
        {
            try
            {
                try
                {
                    if (!OfflineWork && OpenOnline && this.remoteDataStore != null)
                    {
                        return this.remoteDataStore.LoadItem(itemGuid, tableName);
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogError("Cannot load an item from server", ex);
                }

                return this.localDataStore.LoadItem(itemGuid, tableName);
            }
            catch (Exception e)
            {
                throw new StoreException(String.Format("Cannot load an item '{0}' from table '{1}'", itemGuid, tableName), e);
            }
        }

        /// <summary>
        /// Bulk loads always read the local store, whatever OpenOnline says.
        /// </summary>
        public override OutlookItem[] LoadItems(Guid[] itemGuids, String tableName, String orderBy = null)
        {
            return this.localDataStore.LoadItems(itemGuids, tableName, orderBy);
        }

        /// <summary>
        /// Deletes softly. The row stays in the local store with ItemState ForceDelete and a
        /// removal change record, which UploadItem later turns into a remote delete. Missing items
        /// and items already marked are ignored without error. Any failure, including one from the
        /// pushes or the triggers, is wrapped in StoreException.
        /// </summary>
        public override void DeleteItem(Guid itemGuid, String folderName)
        {
            try
            {
                OutlookItem item = this.localDataStore.LoadItem(itemGuid, folderName);
                if (item == null)
                    return;

                if (Convert.ToInt32(item["ItemState"]) == (Int32)ItemState.ForceDelete)
                    return;
                
                // The copy is taken before the state change, so the previous-version arguments of
                // SaveItemLocal and the SaveToRemote triggers still hold the original state.
                OutlookItem itemCopy = item.Copy();
                        
                item["ItemState"] = (Int32)ItemState.ForceDelete;
                UpdateItemChangedCompulsoryFields(item);

                this.SaveItemLocal(itemCopy, item);
                // Passing true records this change as a removal, which UploadItem routes to
                // RemoveLocalItemFromRemoteStore.
                this.localDataStore.UpdateItemChanges(item, true, this.clientVersion);

                if (this.OutlookAutoSave)
                {
                    // Removal from the IOutlookApplication side depends only on OutlookAutoSave.
                    // The SaveToRemote triggers below also need the folder test in
                    // ShouldCallSaveToOutlook.
                    this.RemoveFromOutlook(item, GetOutlookApplication());
                }

                if (OutlookAutoSave && ShouldCallSaveToOutlook(item.FolderName))
                {
                    ExecuteSaveToOutlookTriggers(item, GetOutlookApplication(), false, itemCopy);
                }
            }
            catch (Exception e)
            {
                throw new StoreException(String.Format("Cannot remove an item (ItemID={0}) from table {1}.",
                    itemGuid, folderName), e);
            }
        }

        public override OutlookItem[] SearchItems(string filterCondition, string folderName)
        {
            return SearchItems(filterCondition, folderName, null, null);
        }

        public override OutlookItem[] SearchItems(string filterCondition, string folderName, string orderBy)
        {
            return SearchItems(filterCondition, folderName, null, orderBy);
        }

        /// <summary>
        /// With OpenOnline set, the search goes to SearchItemsInRemoteStore. That method returns
        /// null when OfflineWork is set, when there is no remote store, or when the remote call
        /// fails, and this branch has no local fallback. Failures of the local search are wrapped
        /// in StoreException together with the filter and order.
        /// </summary>
        public override OutlookItem[] SearchItems(string filterCondition, string tableName, IEnumerable<DbQueryParameter> queryParameters,
                                                  string orderBy = null)
        {
            try
            {
                return OpenOnline ?
                    SearchItemsInRemoteStore(filterCondition, tableName, queryParameters, orderBy) :
                    this.localDataStore.SearchItems(filterCondition, tableName, queryParameters, orderBy);
            }
            catch (Exception ex)
            {
                throw new StoreException("Cannot search for items in table " + tableName + " using query='" +
                    filterCondition + "' and orderBy='" + orderBy + "'", ex);
            }
        }

        /// <summary>
        /// Identifier searches always use the local store.
        /// </summary>
        public override ItemVersion[] SearchItemsIdentifiers(String condition, String tableName,
            IEnumerable<DbQueryParameter> queryParameters = null, String orderBy = null)
        {
           return this.localDataStore.SearchItemsIdentifiers(condition, tableName, queryParameters, orderBy);
        }

        public override ManualResetEvent AbortEvent
        {
            get
            {
                return this.abortEvent;
            }
            // Setting the event propagates it to the local store and, when present, to the remote
            // store.
            set
            {
                this.abortEvent = value;

                this.localDataStore.AbortEvent = value;

                if(this.remoteDataStore!=null)
                    this.remoteDataStore.AbortEvent = value;
            }
        }

        public override String[] GetFolderList()
        {
            return this.localDataStore.GetFolderList();
        }

        public override DatabaseColumn[] GetFields(String tableName)
        {
            return this.localDataStore.GetFields(tableName);
        }

        public override ObjectTypeItem[] GetObjectTypes()
        {
            return this.localDataStore.GetObjectTypes();
        }

        public void ImportData(DataSet data)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Transactions exist only on the local store. While one is open, pushes to the
        /// IOutlookApplication side are queued; see ShouldProcessOutlookSaveAfterCommit.
        /// </summary>
        public Guid TryBeginTransaction(Boolean allowBulkInsert = false)
        {
            return this.localDataStore.TryBeginTransaction(allowBulkInsert);
        }

        /// <summary>
        /// Commits the local transaction first, then replays the queued pushes.
        /// </summary>
        public void CommitTransaction(Guid transactionId)
        {
            this.committing = true;
            try
            {
                this.localDataStore.CommitTransaction(transactionId);

                // Saves are replayed before removals, and one application instance is used for the
                // whole flush. The queues are cleared only after both loops finish. If a replay
                // throws, the entries stay queued until RollbackTransaction or the next successful
                // commit.
                if (this.outlookSaveTransactionItems.Count > 0 ||
                    this.outlookRemoveTransactionItems.Count > 0)
                {
                    IOutlookApplication application = GetOutlookApplication();
                    foreach (OutlookItem item in this.outlookSaveTransactionItems.Values)
                    {
                        this.SaveToOutlook(item, application, null, null);
                    }

                    foreach (OutlookItem item in this.outlookRemoveTransactionItems.Values)
                    {
                        this.RemoveFromOutlook(item, application);
                    }

                    this.outlookSaveTransactionItems.Clear();
                    this.outlookRemoveTransactionItems.Clear();
                }
            }
            finally
            {
                // Reset even on failure, so that later saves made inside a transaction are queued
                // again.
                this.committing = false;
            }
        }

        /// <summary>
        /// Queued pushes are discarded before the local rollback, so rolled-back changes are never
        /// replayed by a later commit.
        /// </summary>
        public void RollbackTransaction(Guid transactionId)
        {
            this.outlookSaveTransactionItems.Clear();
            this.outlookRemoveTransactionItems.Clear();
            this.localDataStore.RollbackTransaction(transactionId);
        }

        public Boolean ThrowExceptionForNonexistingColumn
        {
            get
            {
                return this.localDataStore.ThrowExceptionForNonexistingColumn;
            }
            set
            {
                this.localDataStore.ThrowExceptionForNonexistingColumn = value;
            }
        }

        public void CreateTable(String tableName)
        {
            try
            {
                this.localDataStore.CreateTable(tableName);
            }
            catch (Exception e)
            {
                throw new StoreException("Cannot create table " + tableName + ".", e);
            }
        }

        /// <summary>
        /// Failures are wrapped in StoreException with the same table-creation message that
        /// CreateTable uses.
        /// </summary>
        public void CreateGroupListFunction(String tableName)
        {
            try
            {
                this.localDataStore.CreateGroupListFunction(tableName);
            }
            catch (Exception e)
            {
                throw new StoreException("Cannot create table " + tableName + ".", e);
            }
        }

        public override Int32 CountItems(String query, String tableName,
            IEnumerable<DbQueryParameter> usedParameters = null)
        {
            return this.localDataStore.CountItems(query, tableName, usedParameters);
        }

        /// <summary>
        /// Searches the remote store when online. A remote failure is logged and the local store
        /// answers instead. Local failures are wrapped in StoreException that names the folder and
        /// filter.
        /// </summary>
        public override DataSet SearchItemsIntoDataSet(String filterCondition, String folderName,
                                   IEnumerable<DbQueryParameter> queryParameters = null,
                                   String orderBy = null, String[] fields = null)
        {
            try
            {
                if (!OfflineWork && OpenOnline && this.remoteDataStore != null)
                    try
                    {
                        return this.remoteDataStore.SearchItemsIntoDataSet(
                            filterCondition, folderName, queryParameters, orderBy, fields);
                    }
                    catch (Exception ex)
                    {
                        Logger.LogError("Cannot search items at server", ex);
                    }

                return this.localDataStore.SearchItemsIntoDataSet(
                    filterCondition, folderName, queryParameters, orderBy, fields);
            }
            catch (Exception ex)
            {
                throw new StoreException("Cannot search for items in folder '" + folderName + "' with filter '" +
                    filterCondition + "'.", ex);
            }
        }

        public void CreateObjectTypes(ObjectTypeItem[] objectTypes)
        {
            this.localDataStore.CreateObjectTypes(objectTypes);
        }

        public void CreateCoreSqlObjects()
        {
            this.localDataStore.CreateCoreSqlObjects();
        }

        public String[] CreateColumns(String folderName, DatabaseColumn[] columns)
        {
            return this.localDataStore.CreateColumns(folderName, columns);
        }

        public String[] RemoveColumns(String localTableId, DatabaseColumn[] remoteColumns)
        {
            return this.localDataStore.RemoveColumns(localTableId, remoteColumns);
        }

        public void DoPostDatabaseCreateSteps(SynchronizationItem[] synchronizationItems)
        {
            this.localDataStore.DoPostDatabaseCreateSteps(synchronizationItems);
        }

        public override Boolean IsRelationPresent(Guid itemGuid1, Guid itemGuid2, String relationType,
                                                  Boolean differDirection = false)
        {
            return this.localDataStore.IsRelationPresent(itemGuid1, itemGuid2, relationType, differDirection);
        }

        public override Boolean IsRelationPresent(Guid itemGuid, Int32 objectTypeId1, Int32 objectTypeId2, String relationType)
        {
            return this.localDataStore.IsRelationPresent(itemGuid, objectTypeId1, objectTypeId2, relationType);
        }

        public Boolean IsRelationPresent(Guid itemGuid, String folderName1, String folderName2, String relationType = null)
        {
            return this.localDataStore.IsRelationPresent(itemGuid, folderName1, folderName2, relationType);
        }

        public override Boolean IsRelationPresent(Guid itemGuid, String relationType)
        {
            return this.localDataStore.IsRelationPresent(itemGuid, relationType);
        }

        public override Boolean IsRelationPresent(Guid itemGuid1, Guid itemGuid2, Boolean differDirection = false)
        {
            return this.localDataStore.IsRelationPresent(itemGuid1, itemGuid2, differDirection);
        }

        /// <summary>
        /// Transaction state, timeout and user name all come from the local store.
        /// </summary>
        public Boolean ActiveTransaction
        {
            get
            {
                return this.localDataStore.ActiveTransaction;
            }
        }

        public Int32 CommandTimeout
        {
            get
            {
                return this.localDataStore.CommandTimeout;
            }
        }

        public Boolean IsServerDatabase
        {
            get
            {
                return false;
            }
        }

        public String UserName
        {
            get
            {
                return this.localDataStore.UserName;
            }
        }

        public ItemChangeRecord PickFirstChangedItemIdentifier(DateTimeOffset till)
        {
            return this.localDataStore.PickFirstChangedItemIdentifier(till);
        }

        public void UpdateItemChanges(ItemVersion item, Boolean removed, String clientVersion = null)
        {
            this.localDataStore.UpdateItemChanges(item, removed, clientVersion);
        }

        public void ExecuteWithClientVersion(String clientVersion, Action<IUserLicenseLocalItemStore> action)
        {
            this.ExecuteWithClientVersion<IUserLicenseLocalItemStore>(clientVersion, action);
        }

        public void ExecuteWithClientVersion(String clientVersion, Action<ILocalItemStore> action)
        {
             this.ExecuteWithClientVersion<ILocalItemStore>(clientVersion, action);
        }

        public void ExecuteWithClientVersion(String clientVersion, Action<IItemStore> action)
        {
            this.ExecuteWithClientVersion<IItemStore>(clientVersion, action);
        }

        /// <summary>
        /// Replaces clientVersion for the length of the action and restores the previous value in
        /// finally, even when the action throws. The lock serializes overlapping calls on this
        /// instance, so nested or concurrent actions don't see each other's label. The action
        /// receives this instance cast to the requested interface, and the public overloads ask
        /// only for interfaces that this class implements.
        /// </summary>
        protected void ExecuteWithClientVersion<TItemStore>(String clientVersion, Action<TItemStore> action) where TItemStore : class, IItemStore
        {
            lock (this.clientVersionLock)
            {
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
        }

        /// <summary>
        /// Module version, change lists and checksums below are answered only by the remote store.
        /// </summary>
        public String GetModuleVersion(ClientTypes clientType)
        {
            return this.remoteDataStore.GetModuleVersion(clientType);
        }

        /// <summary>
        /// Only a remote count is available. When OfflineWork is set, OpenOnline is unset, there is
        /// no remote store, or the remote call fails (which is logged), the result is 0 rather than
        /// a local count.
        /// </summary>
        public Int32 SearchItemsIntoDataSetCount(String filterCondition, String folderName,
                                                 IEnumerable<DbQueryParameter> queryParameters = null)
        {
                if (!OfflineWork && OpenOnline && this.remoteDataStore != null)
                    try
                    {
                        return this.remoteDataStore.SearchItemsIntoDataSetCount(
                            filterCondition, folderName, queryParameters);
                    }
                    catch (Exception ex)
                    {
                        Logger.LogError("Cannot search item count at server", ex);
                    }
            return 0;
        }

        /// <summary>
        /// Paged search with only a remote source. It returns null when offline, when OpenOnline is
        /// unset, when there is no remote store, or after a logged remote failure.
        /// </summary>
        public DataSet SearchItemsIntoDataSet(String folderName, String[] returnFields, String filter,
                                              Int32 startAt, Int32 limit, String order,
                                              IEnumerable<DbQueryParameter> queryParameters = null)
        {
                if (!OfflineWork && OpenOnline && this.remoteDataStore != null)
                    try
                    {
                        return this.remoteDataStore.SearchItemsIntoDataSet(folderName, returnFields,
                            filter, startAt, limit, order, queryParameters);
                    }
                    catch (Exception ex)
                    {
                        Logger.LogError("Cannot search items at server", ex);
                    }

            return null;
        }

        public ItemVersion[] GetChangedItemsIdentifiers(long lastChange, ref long newLastChangeId, long maxLastChangeId)
        {
            return this.remoteDataStore.GetChangedItemsIdentifiers(lastChange, ref newLastChangeId, maxLastChangeId);
        }

        public Int64 GetItemsLastChange(out DateTimeOffset lastChange)
        {
            return this.remoteDataStore.GetItemsLastChange(out lastChange);
        }

        public Int64 GetItemsChecksum(String itemType, DateTimeOffset till)
        {
            return this.remoteDataStore.GetItemsChecksum(itemType, till);
        }

        /// <summary>
        /// Nothing is reserved when the item isn't in the local store or its OwnerGUID equals the
        /// local store's UserGuid. Any other item is reserved on the remote store.
        /// </summary>
        public void ReserveRemoveItem(Guid itemGuid, String folderName)
        {
            var item = this.localDataStore.LoadItem(itemGuid, folderName);

            if (item == null)
                return;

            if ((Guid)item["OwnerGUID"] == this.localDataStore.UserGuid)
                return;

            this.remoteDataStore.ReserveRemoveItem(itemGuid, folderName);
        }

        /// <summary>
        /// Raised by FireItemChanged with the local store as the first argument, the new item, and
        /// the previous version when known.
        /// </summary>
        public event ItemChangedDelegate ItemChanged;

        /// <summary>
        /// Trigger actions grouped first by TriggerWhen and then by folder name, in configuration
        /// order. The table is shared by every instance and filled once by InitializeTriggers.
        /// </summary>
        private static readonly Dictionary<TriggerWhen, Dictionary<String, List<TriggerActionBase>>> _triggers = new Dictionary<TriggerWhen, Dictionary<String, List<TriggerActionBase>>>();
        private static Boolean _triggersInitialized = false;
        /// <summary>
        /// Loads the trigger table on first access. The lock on the dictionary and the second flag
        /// check make concurrent first callers load it only once. ShouldCallSaveToOutlook and
        /// ExecuteTriggers index the result directly, so each TriggerWhen they use needs at least
        /// one configured trigger, or the indexer throws KeyNotFoundException.
        /// </summary>
        private static Dictionary<TriggerWhen, Dictionary<String, List<TriggerActionBase>>> Triggers
        {
            get
            {
                if (_triggersInitialized)
                    return _triggers;
                
                lock (_triggers)
                {
                    if (!_triggersInitialized)
                    {
                        InitializeTriggers();
                        _triggersInitialized = true;
                    }
                    return _triggers;
                }
            }
        }

        /// <summary>
        /// Reads the trigger configuration from a resource embedded in this assembly, initializes
        /// TriggersConfiguration from the stream, and files each definition it lists.
        /// </summary>
        private static void InitializeTriggers()
        {
            using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("jalsaRen.Core.CachedDataInterface.Triggers.xml"))
            {
                TriggersConfiguration.Init(stream);
                foreach (TriggerDefinition t in TriggersConfiguration.Instance.Triggers)
                {
                    AddTriggerToCollection(t);
                }
            }
        }

        /// <summary>
        /// Creates the nested dictionary and list the first time a TriggerWhen or folder is seen.
        /// Each definition must produce a ClassTrigger from TriggerFactory whose TriggerAction is a
        /// TriggerActionBase; otherwise the casts throw and the table is not marked initialized.
        /// </summary>
        private static void AddTriggerToCollection(TriggerDefinition trigger)
        {
            var when = trigger.When;
            var folder = trigger.Folder;

            if (!_triggers.ContainsKey(when))
                _triggers.Add(when, new Dictionary<String, List<TriggerActionBase>>());

            if (!_triggers[when].ContainsKey(folder))
                _triggers[when].Add(folder, new List<TriggerActionBase>());

            _triggers[when][folder].Add((TriggerActionBase)((ClassTrigger)TriggerFactory.Create(trigger)).TriggerAction);
        }

        /// <summary>
        /// Progress callback that reports a resource message key, the count processed so far, the
        /// total, and optionally the folder being processed.
        /// </summary>
        public delegate void SynchronizationProgressEvent(String messageKey, Int32 itemsProcessed, Int32 totalItems, String folderName = null);

        public event SynchronizationProgressEvent SynchronizationProgress;
        public event ProgressEvent OnUploadProgress;

        public event ProgressEvent OnDownloadProgress;

        /// <summary>
        /// Sends a local soft delete to the server. The item must be in state ForceDelete. On
        /// success the row is removed locally. If the server refuses with PermissionDenied, the
        /// deletion is undone locally and the method returns normally.
        /// </summary>
        protected void RemoveLocalItemFromRemoteStore(
            IOutlookApplication application, IBaloonNotificator baloonNotificator, OutlookItem localItem)
        {
            Int32 itemState = Convert.ToInt32(localItem["ItemState"]);
            if(itemState != (Int32)ItemState.ForceDelete)
                throw new InvalidOperationException(
                    String.Format("Wrong ItemState '{0}' of the item with GUID '{1}'",
                        itemState, localItem.ItemGuid));

            try
            {
                this.remoteDataStore.DeleteItem(localItem.ItemGuid, localItem.FolderName);
            }
            catch (StoreException storeEx)
            {
                // GetBaseException walks to the innermost exception. Only a web service exception
                // with PermissionDenied is handled here; everything else propagates unchanged.
                var webServiceEx = storeEx.GetBaseException() as jalsaRenWebServiceException;
                if (webServiceEx == null || webServiceEx.ReturnCode != enReturnCode.PermissionDenied)
                    throw;

                Logger.LogWarning(String.Format("Item with GUID '{0}' from folder '{1}' won't be removed because user does not have permissions anymore",
                    localItem.ItemGuid, localItem.FolderName));

                // A stored procedure restores the local row. For tables in the module mapping
                // whose module has a detail window, a balloon notification is shown whose action
                // opens the item's window.
                ExecuteProcedure("jalsaRenSPLocal_UndeleteItem",
                    new Object[] { localItem.ItemGuid, localItem.FolderName });

                if (TableNameToModuleNameMapping.COLLECTION.ContainsKey(localItem.FolderName) &&
                    ModuleManager.GetModuleInformation(localItem.FolderName).HasDetailWindow)
                {
                    String messageText = 
                        String.Format(
                            StaticCachedResourceStringManager.GetSharedResourceString("UnableToDeleteItemMessage"), localItem.FileAs);
                    BaloonNotification notification =
                        new BaloonNotification(messageText, NotifyInfoFlags.Error,
                            () => { WindowManager.OpenWindow(localItem); }, false);
                    baloonNotificator.ShowBallonNotification(notification, false);
                }

                // The in-memory item is then passed to SaveItem, and the method returns without
                // DeleteItemLocal, so the local row is kept.
                this.SaveItem(localItem);

                return;
            }

            // After a successful remote delete the row leaves the local store, with the
            // RemoveFromLocal and AfterRemove triggers and a DataChanged notification.
            this.DeleteItemLocal(localItem, application);
        }

        /// <summary>
        /// Uploads one pending local item and leaves the local row Synchronized. The save is
        /// retried after version conflicts or resolvable web service errors. Local changes are
        /// either kept, with server values merged in by PostUpdater, or discarded in favour of the
        /// server copy. The item is deleted locally when it must be discarded and the server no
        /// longer returns it. The method returns true on every path that doesn't throw.
        /// </summary>
        protected internal Boolean SaveLocalItemToRemoteStore(
            IOutlookApplication application, SynchronizationItem synchronizationSetting, OutlookItem localItem, String clientVersion = null)
        {
            // A missing ItemVersion or a ForceDelete state means the item shouldn't be on this
            // path, so both throw InvalidOperationException.
            if (localItem["ItemVersion"] == null)
                throw new InvalidOperationException("Item version not set.");

            if (localItem.ItemState == ItemState.ForceDelete)
                throw new InvalidOperationException(
                    string.Format("Item with GUID '{0}' from folder '{1}' is marked to be removed" , localItem.ItemGuid, localItem.FolderName));

            // originalItem keeps the pre-upload state as the previous version for the triggers and
            // for the final local save. remoteItem is the server copy before upload, or null when
            // it can't be loaded.
            OutlookItem originalItem = localItem.Copy();
            OutlookItem remoteItem = GetRemoteItem(localItem.ItemGuid, localItem.FolderName);

            Boolean discardChanges = false;
            // BeforeSaveToRemote triggers receive localItem once, before the first attempt;
            // retries don't run them again.
            ExecuteBeforeSaveToRemoteTriggers(localItem, application, originalItem);

            Boolean repeatSave = false;
            // Each pass attempts one remote save. In a do-while, continue jumps to the while test,
            // so setting repeatSave before continuing either retries the save or leaves the loop.
            do
            {
                try
                {
                    repeatSave = false;

                    this.remoteDataStore.SaveItem(localItem, clientVersion ?? this.clientVersion);
                }
                catch (StoreException outer)
                {
                    // Only StoreExceptions whose direct inner exception is a web service exception
                    // are handled; all others propagate.
                    if (outer.InnerException is jalsaRenWebServiceException == false)
                        throw;
                    var webserviceEx = outer.InnerException as jalsaRenWebServiceException;
                    // On a version conflict, folders in _conlictSkipModules never retry and
                    // discard their local changes. Elsewhere OnResolveConflict decides, and when
                    // it allows a retry it has already set ItemVersion one past the server's. The
                    // retry is sent with the client version label ItemConflict, and discardChanges
                    // becomes the opposite of the retry decision.
                    if (webserviceEx.Response.ReturnCode == enReturnCode.RevisionConflict ||
                        webserviceEx.Response.ReturnCode == enReturnCode.ItemVersionConflict)
                    {
                        if (_conlictSkipModules.Contains(localItem.FolderName))
                            repeatSave = false;
                        else
                            repeatSave = OnResolveConflict(this.localDataStore, application, localItem, out remoteItem);

                        if (repeatSave)
                            clientVersion = "ItemConflict";

                        discardChanges = !repeatSave;
                        continue;
                    }

                    // Other web service errors go to WebServiceExceptionResolver. If it can't
                    // resolve them, the exception is rethrown. ContinueUpload false returns true
                    // and leaves the local row untouched. DiscardChanges true leaves the loop with
                    // the server version winning. Anything else retries the save.
                    var resolver = new WebServiceExceptionResolver(this, this.remoteDataStore, localItem, webserviceEx, application);
                    if(!resolver.Resolve())
                        throw;

                    if(!resolver.ContinueUpload)
                        return true;

                    if(resolver.DiscardChanges != null && resolver.DiscardChanges.Value)
                    {
                        discardChanges = true;
                        continue;
                    }

                    repeatSave = true;
                }
            } while (repeatSave);

            // After a successful save, the server copy is reloaded and PostUpdater updates
            // localItem from it using the folder's synchronization settings.
            if(!discardChanges)
            {
                remoteItem = GetRemoteItem(localItem.ItemGuid, localItem.FolderName);
                new PostUpdater(remoteItem).Update(localItem, synchronizationSetting);
            }
            else
            {
                // When discarding, a missing server copy is logged as lost permission and the item
                // is deleted locally. Otherwise the server copy becomes the item that is saved.
                if(remoteItem == null)
                {
                    Logger.LogWarning(String.Format("User does not have permissions to view item '{0}' anymore, removing from local database",
                        localItem.ItemGuid));
                    
                    DeleteItemLocal(localItem, application);
                    return true;
                }
                
                localItem = remoteItem;
            }

            // On both paths the row ends Synchronized and is saved with the pre-upload copy as the
            // previous version, so a later SaveItem starts its version check from this row.
            localItem["ItemState"] = Convert.ToInt32(ItemState.Synchronized);
            this.SaveItemLocal(originalItem, localItem);

            // Only discarded changes are pushed back (when auto-save is on) and reported to the
            // SaveToLocal and DiscardChanges triggers, because only then has the local data been
            // replaced by the server's.
            if (discardChanges)
            {
                if (this.OutlookAutoSave)
                    this.SaveToOutlook(localItem, application, null, originalItem);

                this.ExecuteSaveToLocalTriggers(remoteItem, application, true, originalItem);
                this.ExecuteDiscardChangesTriggers(localItem, application, false, originalItem);
            }

            return true;
        }

        /// <summary>
        /// Decides whether a version conflict is retried. It returns false, meaning discard local
        /// changes, when the server copy can't be loaded, or when CompareTo(localItem, true)
        /// returns false and the local ItemChanged is earlier than the server's. Otherwise it sets
        /// the local version one past the server's and returns true. Example: server version 7
        /// gives local version 8 for the retry.
        /// </summary>
        protected virtual Boolean OnResolveConflict(IUserLicenseLocalItemStore itemStore, IOutlookApplication application, OutlookItem localItem, out OutlookItem remoteItem)
        {
            remoteItem = GetRemoteItem(localItem.ItemGuid, localItem.FolderName);

            if(remoteItem == null)
                return false;

            // ConflictSupervisor is built on the server copy and first updates the unsynchronized
            // fields of localItem before the comparison.
            var supervisor = new ConflictSupervisor(itemStore, remoteItem);
            supervisor.UpdateUnsynchronizedFields(localItem);

            var resolveConflict = true;

            if(!supervisor.CompareTo(localItem, true) &&
                localItem.ItemChanged < remoteItem.ItemChanged)
            {
                Logger.LogDebug(String.Format("Item with GUID '{0}' from folder '{1}' has been changed at '{2}', which is earlier than the server item '{3}', discarding local changes.",
                    localItem.ItemGuid, localItem.FolderName, localItem.ItemChanged, remoteItem.ItemChanged));
                resolveConflict = false;
            }
            
            if (resolveConflict)
            {
                localItem["ItemVersion"] = remoteItem.ItemVersion + 1;
                return true;
            }

            return false;

        }

        /// <summary>
        /// Keeps one pending message per item GUID, and a later message replaces an earlier one.
        /// The dictionary is static, so a message queued by one instance is shown by whichever
        /// instance handles that item's upload notification.
        /// </summary>
        protected internal void AddMessageIntoDictionary(OutlookItem item, string message)
        {
            lock (_afterUploadMessages)
            {
                if (!_afterUploadMessages.ContainsKey(item.ItemGuid))
                {
                    _afterUploadMessages.Add(item.ItemGuid, message);
                    return;
                }
                _afterUploadMessages[item.ItemGuid] = message;
            }
        }

        /// <summary>
        /// Consumes the item's message, if one exists. The entry is removed under the lock, then
        /// OpenItemUpdatedByResolverDuringUpload asks the user.
        /// </summary>
        private void OnAfterItemUploaded(ItemVersion item)
        {
            String message;
            if (!_afterUploadMessages.TryGetValue(item.ItemGuid, out message))
                return;

            lock (_afterUploadMessages)
            {
                _afterUploadMessages.Remove(item.ItemGuid);
                OpenItemUpdatedByResolverDuringUpload(message, item.ItemGuid, item.FolderName);
            }
        }

        /// <summary>
        /// Opens the item's window only when the user answers Yes to the question.
        /// </summary>
        protected internal virtual void OpenItemUpdatedByResolverDuringUpload(string message, Guid itemGuid, string folderName)
        {
            if (MessageBoxHelper.Ask(message, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button1) !=
                System.Windows.Forms.DialogResult.Yes)
                return;

            WindowManager.OpenWindow(folderName, itemGuid);
        }

        public void InvokeAfterItemUploaded(ItemVersion item)
        {
            OnAfterItemUploaded(item);
        }

        /// <summary>
        /// Processes one change record. It returns false when offline or without a remote store. A
        /// null record, a row missing from the local store, or a non-removal record for a row now
        /// marked ForceDelete counts as done and returns true. Removal records go to
        /// RemoveLocalItemFromRemoteStore and other records to SaveLocalItemToRemoteStore, with the
        /// record's ClientVersion. Connection errors and user-facing web service errors pass
        /// through; anything else becomes StoreException.
        /// </summary>
        public Boolean UploadItem(IOutlookApplication application, IBaloonNotificator baloonNotificator, ItemChangeRecord item)
        {
            if (OfflineWork || this.remoteDataStore == null)
                return false;

            if (item == null)
                return true;

            try
            {
                var localItem = this.localDataStore.LoadItem(item.ItemGuid, item.FolderName);

                if (localItem == null)
                    return true;

                if (!item.Removed && localItem.GetInteger("ItemState", null) == (Int32)ItemState.ForceDelete)
                    return true;

                var syncItem = XmlManager.SynchronizationSettings.GetSynchronizationItem(item.FolderName);

                if (item.Removed)
                {
                    this.RemoveLocalItemFromRemoteStore(application, baloonNotificator, localItem);
                }
                else
                {
                    if (localItem.GetInteger("ItemState", null) == (Int32)ItemState.ForceDelete)
                        return true;

                    if (!this.SaveLocalItemToRemoteStore(application, syncItem, localItem, item.ClientVersion))
                        return false;
                }
            }
            catch (InternetConnectionException)
            {
                throw;
            }
            catch (jalsaRenUserFriendlyMessageWebServiceException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new StoreException("Uploading of items failed.", ex);
            }
            return true;
        }

        /// <summary>
        /// Both download checks use this filter, so only server items created up to till are
        /// counted, compared and fetched.
        /// </summary>
        private String GetServerItemCreatedFilter(DateTimeOffset till, out DbQueryParameter parameter)
        {
            parameter = new DbQueryParameter("@Till", till);
            return "Server_ItemCreated <= @Till";
        }

        /// <summary>
        /// Brings one folder into line with the server as of till. If counts and checksums already
        /// match, nothing is done. Otherwise the server's GUID and version pairs are paged, every
        /// GUID that is missing locally or older locally is fetched in batches and saved locally,
        /// and synchronized local items that the server no longer lists are deleted. A repeated
        /// GUID or a count mismatch reruns the whole download. Returns false when offline, and true
        /// otherwise unless an exception is thrown.
        /// </summary>
        public virtual Boolean DownloadItems(IOutlookApplication application,
            SynchronizationItem synchronizationSetting, DateTimeOffset till, ref Boolean newData)
        {
            if(synchronizationSetting == null)
                throw new ArgumentNullException("synchronizationSetting");

            var folder = synchronizationSetting.Folder;
            Logger.LogDebug("Downloading items to folder " + folder + ".");

            if(OfflineWork || this.remoteDataStore == null)
                return false;

            Int32 localItemsCount;
            // If counts and checksums already match, the folder counts as synchronized and nothing
            // is downloaded.
            if (!this.IsDownloadAllRequired(folder, till, out localItemsCount))
                return true;

            // Until the application has completed a synchronization, the folder's indexes are
            // disabled during the bulk load and re-enabled in finally.
            if (!ApplicationSettings.Synchronized)
                this.localDataStore.DisableIndexes(folder);

            var failure = false;
            try
            {
                // Map of local GUID to version. Each GUID the server lists is removed from it, so
                // the entries left at the end are local items the server no longer lists.
                var localItemVersions = new Dictionary<Guid, Int32>(localItemsCount);
                foreach (var localItem in this.localDataStore.EnumerateItemsIdentifiers(folder))
                {
                    localItemVersions.Add(localItem.ItemGuid, localItem.Version);
                }

                DbQueryParameter parameters;
                var filter = this.GetServerItemCreatedFilter(till, out parameters);
                Int32 totalItems = this.remoteDataStore.SearchItemsIntoDataSetCount(filter, folder, parameters.ConvertToArray());
                ICollection<Guid> processedItems = new HashSet<Guid>(totalItems);

                Int32 offset = 0;
                Int32 batchSize = ApplicationSettings.DownloadBatchSize;
                // Pages through the server's GUID and version pairs in the settings' order.
                // Example: page size 500 and total 1200 request offsets 0, 500 and 1000. The third
                // page returns 200 rows, so the short-page branch sets offset to 1200 and stops.
                // With total 1000, the request at offset 1000 has no data and the loop stops with
                // offset 1000.
                for (; offset <= totalItems; offset += ApplicationSettings.DownloadItemVersionsBatchSize)
                {
                    DataSet versions = this.remoteDataStore.SearchItemsIntoDataSet(folder,
                        new[] { "ItemGUID", "ItemVersion" }, filter, offset,
                        ApplicationSettings.DownloadItemVersionsBatchSize, synchronizationSetting.OrderBy,
                        parameters.ConvertToArray());

                    if (!versions.DataSetHasData())
                        break;

                    Int32 versionsCount = versions.Tables[0].Rows.Count;
                    ICollection<Guid> items = new List<Guid>(batchSize);

                    Int32 versionRow = 1;
                    Int32 chunksCount = 0;
                    foreach (DataRow row in versions.Tables[0].Rows)
                    {
                        Guid itemGuid = row.GetGuid("ItemGUID", null).Value;
                        Int32 serverVersion = row.GetInteger("ItemVersion", null).Value;

                        // A GUID seen twice means the paging order moved between requests. The
                        // whole folder is downloaded again from the start, and that result is
                        // returned.
                        if (processedItems.Contains(itemGuid))
                        {
                            Logger.LogWarning(String.Format("Item '{0}' has already been downloaded, restarting download of items in '{1}'",
                                itemGuid, synchronizationSetting.Folder));

                            return this.DownloadItems(application, synchronizationSetting, till, ref newData);
                        }

                        processedItems.Add(itemGuid);

                        Int32 localVersion;
                        // A GUID is queued when it is missing locally or the local version is
                        // lower. Example: local 4 and server 5 is fetched; local 5 and server 5 is
                        // not.
                        if(!localItemVersions.TryGetValue(itemGuid, out localVersion) || localVersion < serverVersion)
                        {
                            items.Add(itemGuid);
                        }
                        localItemVersions.Remove(itemGuid);

                        // The queue is fetched when it reaches DownloadBatchSize or when the last
                        // row of the page is reached with something queued. Example: batch size 50
                        // and 120 queued rows in one page load 50, 50, then the final 20.
                        if (items.Count == batchSize || (versionRow == versions.Tables[0].Rows.Count && items.Count>0))
                        {
                            var loadedItems = this.remoteDataStore.LoadItems(items.ToArray(), folder, synchronizationSetting.OrderBy);

                            foreach(var remoteItem in loadedItems)
                            {
                                Boolean isNew;
                                // SaveRemoteItemToLocalStore throws ItemUploadRequiredException
                                // when the local row has unsent changes, and the handler below
                                // turns that into StoreException for the whole folder.
                                this.SaveRemoteItemToLocalStore(remoteItem, application, out isNew);
                                newData = true;
                            }
                            items.Clear();

                            chunksCount++;
                        }

                        versionRow++;

                        this.SynchronizationProgress?.Invoke("MESSAGE_SYNCHRONIZING_ITEMS",
                            processedItems.Count, totalItems, folder);
                    }

                    // A page shorter than the page size is the last one. Its row count is added to
                    // offset so the final comparison with totalItems sees every row walked.
                    if(versionsCount < ApplicationSettings.DownloadItemVersionsBatchSize)
                    {
                        offset += versionsCount;
                        break;
                    }
                }

                this.SynchronizationProgress?.Invoke("MESSAGE_SYNCHRONIZING_ITEMS", processedItems.Count, totalItems, folder);

                // Leftover local items are deleted directly from the local store, without triggers
                // or pushes, and only when they are Synchronized and their ItemCreated is earlier
                // than till. Pending edits and newer items stay. A leftover GUID that can't be
                // loaded throws.
                if(localItemVersions.Any())
                {
                    foreach (Guid itemGuid in localItemVersions.Keys)
                    {
                        var localItem = this.localDataStore.LoadItem(itemGuid, folder);

                        if (localItem == null)
                            throw new InvalidOperationException(
                                String.Format("Unable to find item with GUID '{0}' in folder '{1}'", itemGuid, folder));

                        if (localItem.ItemState == ItemState.Synchronized && 
                            localItem !=null && localItem["ItemCreated"] != null && localItem["ItemCreated"] is DateTimeOffset &&
                            (DateTimeOffset) localItem["ItemCreated"] < till)
                        {
                            this.localDataStore.DeleteItem(localItem.ItemGuid, localItem.FolderName);
                        }
                    }
                }

                // When the rows walked don't add up to the server count, the folder is downloaded
                // again. The rerun's result is ignored and this call still returns true.
                if (totalItems!=offset)
                {
                    Logger.LogWarning(
                        String.Format("'{0}' items in '{1}' should have been downloaded, but synchronization downloaded '{2}' items", 
                            totalItems, synchronizationSetting.Folder, offset));
                    this.DownloadItems(application, synchronizationSetting, till, ref newData);
                }                    

                return true;
            }
            catch(InternetConnectionException)
            {
                failure = true;
                throw;
            }
            catch (Exception e)
            {
                failure = true;
                throw new StoreException("Synchronization of items in folder '" + folder + "' failed.", e);
            }
            finally
            {
                if (!failure && !ApplicationSettings.Synchronized)
                    this.localDataStore.EnableIndexes(folder);
                OutlookGarbageCollectHelper.Collect(true);
            }
        }

        /// <summary>
        /// Reports whether DownloadItems must walk the folder. The local count covers all rows,
        /// while the remote count covers only items created up to till. Different counts mean true,
        /// and both zero means false. Equal non-zero counts fall through to a checksum comparison.
        /// Example: 10 local and 10 remote rows with equal checksums give false.
        /// </summary>
        public Boolean IsDownloadAllRequired(String folderName, DateTimeOffset till, out Int32 localItemsCount)
        {
            if (String.IsNullOrEmpty(folderName))
                throw new ArgumentNullException("folderName");

            DbQueryParameter parameters;
            String filter = this.GetServerItemCreatedFilter(till, out parameters);

            localItemsCount = this.localDataStore.CountItems(null, folderName);
            Int32 remoteTotalItems = this.remoteDataStore.SearchItemsIntoDataSetCount(filter, folderName, parameters.ConvertToArray());

             if(localItemsCount != remoteTotalItems)
                return true;

             if (localItemsCount==0 && remoteTotalItems==0)
                 return false;

            // A null local checksum counts as 0.
            Int64 localChecksum = ((Int64?)this.localDataStore.ExecuteScalar("jalsaRenSPLocal_GetItemsChecksum", new[] { (Object)folderName })).GetValueOrDefault();
            Int64 remoteChecksum = this.remoteDataStore.GetItemsChecksum(folderName, till);
             if(localChecksum!=remoteChecksum)
                 return true;

            return false;
        }

        /// <summary>
        /// Handles removal records from the server's change list. Only GUIDs still in the local
        /// store are loaded, so unknown GUIDs are skipped silently. Each item is removed with
        /// triggers and pushes and dropped from newDownloadedItems, so it isn't reported as new. A
        /// removed relation may also take its first related item with it.
        /// </summary>
        public Boolean RemoveItemUsingItemChanges(IOutlookApplication application, SynchronizationSettings synchronizationSettings,
            SynchronizationItem folderSynchronizationInfo, ItemVersion[] removedItems, Dictionary<Guid, String> newDownloadedItems)
        {
            Guid[] itemGuids = removedItems.Select(x => x.ItemGuid).ToArray();

            foreach (var itemToRemove in this.localDataStore.LoadItems(itemGuids, folderSynchronizationInfo.Folder))
            {
                Logger.LogDebug(String.Format("Removing removed server item '{0}' from local folder '{1}'",
                    itemToRemove.ItemGuid, itemToRemove.FolderName));

                this.RemoveItemFromLocalStore(application, itemToRemove);

                if (itemToRemove.FolderName == "UnifiedRelations")
                    this.RemoveRelatedItem(application, itemToRemove, synchronizationSettings, newDownloadedItems);

                if(newDownloadedItems.ContainsKey(itemToRemove.ItemGuid))
                    newDownloadedItems.Remove(itemToRemove.ItemGuid);
            }

            return true;
        }

        /// <summary>
        /// Applies server change records for one folder. items must not be empty, and every entry
        /// is loaded from the folder of items[0]. The server copies are saved locally, with
        /// relation endpoints fetched first, and newly created rows are added to
        /// newDownloadedItems. When private items are enabled, changed GUIDs that the server no
        /// longer returns are removed locally.
        /// </summary>
        public Boolean DownloadItemUsingItemChanges(IOutlookApplication application, SynchronizationSettings synchronizationSettings,
            SynchronizationItem syncItem, ItemVersion[] items, Dictionary<Guid, String> newDownloadedItems)
        {
            OutlookItem[] remoteItems = this.remoteDataStore.LoadItemsOrdered(items.Select(x => x.ItemGuid).ToArray(), items[0].FolderName);
            foreach (OutlookItem remoteItem in remoteItems)
            {
                // The highest recorded version for the GUID is compared with the copy just loaded.
                // A record above the copy's version throws. Records equal to the copy, or at
                // version 1 or lower, save it. Example: records 3 and 5 with copy version 5 save
                // it; copy version 6 skips it.
                Int32 serverVersion = items.Where(x => (x.ItemGuid == remoteItem.ItemGuid)).Max(x => x.Version);

                if (serverVersion > remoteItem.ItemVersion)
                {
                    throw new InvalidOperationException(
                        String.Format("ItemVersion of item '{0}' on the server cannot be lower than ItemVersion from ItemChanges",
                            remoteItem.ItemGuid));
                }

                if (serverVersion <= 1 || serverVersion >= remoteItem.ItemVersion)
                {
                    Logger.LogDebug(String.Format("Saving item '{0}' from server to the folder '{1}'",
                        remoteItem.ItemGuid, remoteItem.FolderName));
                    // For relations, both related items are fetched first when they are missing
                    // locally and their folders are synchronized.
                    if (syncItem.Folder == "UnifiedRelations")
                        this.SaveRelatedItems(application, synchronizationSettings, newDownloadedItems, remoteItem);

                    Boolean isNew;
                    this.SaveRemoteItemToLocalStore(remoteItem, application, out isNew);
                    // Dictionary.Add throws on a duplicate key, so a GUID saved as new must not
                    // already be listed in newDownloadedItems.
                    if (isNew)
                        newDownloadedItems.Add(remoteItem.ItemGuid, remoteItem.FolderName);
                }
            }

            Guid[] changedItemGuids = items.Select(x => x.ItemGuid).Distinct().ToArray();
            // Fewer loaded items than distinct changed GUIDs means the server withheld some. With
            // private items enabled, each withheld GUID still in the local store is removed.
            if (changedItemGuids.Length != remoteItems.Length &&
                ObjectTypeItem.IsPrivateItemsEnabled(this, syncItem.Folder))
            {
                Guid[] loadedItemGuids = remoteItems.Select(x => x.ItemGuid).ToArray();
                foreach (Guid itemGuid in changedItemGuids)
                {
                    if (loadedItemGuids.Contains(itemGuid))
                        continue;

                    OutlookItem itemToDelete = this.localDataStore.LoadItem(itemGuid, syncItem.Folder);
                    if (itemToDelete != null)
                        this.RemoveItemFromLocalDataStore(application, itemToDelete, newDownloadedItems);
                }
            }
            
            return true;
        }

        /// <summary>
        /// Looks only at the relation's first side (ItemGUID1 and ObjectTypeID1). That item is
        /// removed locally when its folder is synchronized, it exists in the local store, and the
        /// server returns null for it.
        /// </summary>
        private void RemoveRelatedItem(IOutlookApplication application, OutlookItem removedItem,
            SynchronizationSettings synchronizationSettings,
            Dictionary<Guid, String> newDownloadedItems)
        {
            Guid relatedItemGuid = (Guid)removedItem["ItemGUID1"];
            String relatedFolderName = ObjectTypeItem.ObjectTypeName(this.localDataStore,
                Convert.ToByte(removedItem["ObjectTypeID1"]));

            if (!synchronizationSettings.IsValidSynchronizationFolder(relatedFolderName))
                return;

            OutlookItem itemToDelete = this.localDataStore.LoadItem(relatedItemGuid, relatedFolderName);

            if (itemToDelete == null)
                return;

            if (this.remoteDataStore.LoadItem(relatedItemGuid, relatedFolderName) != null)
                return;

            this.RemoveItemFromLocalDataStore(application, itemToDelete, newDownloadedItems);
        }

        private void RemoveItemFromLocalDataStore(IOutlookApplication application, OutlookItem itemToDelete,
            Dictionary<Guid, string> newDownloadedItems)
        {
            this.RemoveItemFromLocalStore(application, itemToDelete);
            if (newDownloadedItems.ContainsKey(itemToDelete.ItemGuid))
                newDownloadedItems.Remove(itemToDelete.ItemGuid);
        }

        /// <summary>
        /// Only UnifiedRelations rows are accepted. Both sides are resolved to a GUID and a folder
        /// name through the local object types, and each side is passed to SaveRelatedItem.
        /// </summary>
        private void SaveRelatedItems(IOutlookApplication application, SynchronizationSettings synchronizationSettings,
            Dictionary<Guid, string> newDownloadedItems, OutlookItem relation)
        {
            ItemIdentificator[] relatedItems;

            if (relation.FolderName == "UnifiedRelations")
                relatedItems = new[]
                {
                    new ItemIdentificator((Guid)relation["ItemGUID1"], ObjectTypeItem.ObjectTypeName(localDataStore, Convert.ToByte(relation["ObjectTypeID1"]))),
                    new ItemIdentificator((Guid)relation["ItemGUID2"], ObjectTypeItem.ObjectTypeName(localDataStore, Convert.ToByte(relation["ObjectTypeID2"])))
                };
            else
                throw new InvalidOperationException("'" + relation.FolderName + "' is unexpected relation item folder name");

            foreach (var item in relatedItems)
                this.SaveRelatedItem(application, synchronizationSettings, newDownloadedItems, item);
        }

        /// <summary>
        /// Skips folders that aren't synchronized and items already in the local store. Otherwise
        /// it loads the item from the server, saves it locally and lists it as new when it wasn't
        /// stored before.
        /// </summary>
        private void SaveRelatedItem(IOutlookApplication application, SynchronizationSettings synchronizationSettings,
            Dictionary<Guid, String> newDownloadedItems, ItemIdentificator relatedItem)
        {
            if (!synchronizationSettings.IsValidSynchronizationFolder(relatedItem.FolderName))
                return;

            if (this.ItemExists(relatedItem))
                return;

            var newItem = this.remoteDataStore.LoadItem(relatedItem);

            if (newItem != null)
            {
                Boolean isNew;
                this.SaveRemoteItemToLocalStore(newItem, application, out isNew);
                if (isNew)
                    newDownloadedItems.Add(newItem.ItemGuid, newItem.FolderName);
            }
        }

        /// <summary>
        /// Null is ignored. ItemChanged is fired with no previous version before the row is
        /// deleted. The push to the IOutlookApplication side follows only when auto-save is on.
        /// </summary>
        protected virtual void RemoveItemFromLocalStore(IOutlookApplication application, OutlookItem itemToDelete)
        {
            if (itemToDelete == null)
                return;

            this.FireItemChanged(itemToDelete);
            this.DeleteItemLocal(itemToDelete, application);

            if (this.OutlookAutoSave)
            {
                this.RemoveFromOutlook(itemToDelete, application);
            }
        }

        /// <summary>
        /// Stores a server copy as the Synchronized local row. It refuses with
        /// ItemUploadRequiredException when the local row still has unsent changes, so server data
        /// never overwrites pending edits. After the save, the item is pushed, SaveToLocal triggers
        /// run, ItemChanged fires with the old row, and new rows may refresh cached columns.
        /// </summary>
        protected virtual void SaveRemoteItemToLocalStore(OutlookItem remoteItem, IOutlookApplication olApplication, out Boolean isNew)
        {
            var localItem = this.localDataStore.LoadItem(remoteItem.ItemGuid, remoteItem.FolderName);
            isNew = (localItem == null);

            remoteItem["ItemState"] = (Int32)ItemState.Synchronized;
            // GetInteger returns null when ItemState is missing, and null differs from
            // Synchronized, so a local row without a state also throws.
            if (localItem != null && localItem.GetInteger("ItemState", null) != (Int32)ItemState.Synchronized)
                throw new ItemUploadRequiredException(localItem);
 
            this.SaveItemLocal(localItem, remoteItem, serverItem: true);

            // This push ignores OutlookAutoSave, unlike the ones in SaveItem and DeleteItem.
            this.SaveToOutlook(remoteItem, olApplication, true, localItem);
            this.ExecuteSaveToLocalTriggers(remoteItem, olApplication, true, localItem);

            this.FireItemChanged(remoteItem, localItem);

            if (isNew)
            {
                this.UpdateCachedColumnsOnNewItem(remoteItem);
            }
        }

        private void ProcessItemRemoveFromOutlookAfterCommit(OutlookItem item)
        {
            this.ProcessItemOutlookOperationAfterCommit(item, this.outlookRemoveTransactionItems);
        }

        private void ProcessItemSaveToOutlookAfterCommit(OutlookItem item)
        {
            this.ProcessItemOutlookOperationAfterCommit(item, this.outlookSaveTransactionItems);
        }

        /// <summary>
        /// Adds the item or replaces the queued entry for the same ItemGuid, so each queue keeps
        /// only the latest object per item.
        /// </summary>
        private void ProcessItemOutlookOperationAfterCommit(OutlookItem item, Dictionary<Guid, OutlookItem> items)
        {
            if (item == null)
                throw new ArgumentNullException("item");

            if (items.ContainsKey(item.ItemGuid))
                items[item.ItemGuid] = item;
            else
                items.Add(item.ItemGuid, item);
        }

        /// <summary>
        /// Pushes are queued while a local transaction is open, except during CommitTransaction's
        /// own replay.
        /// </summary>
        protected virtual Boolean ShouldProcessOutlookSaveAfterCommit()
        {
            return this.ActiveTransaction && !this.committing;
        }

        /// <summary>
        /// Pushes an item to the IOutlookApplication side, or queues it during a transaction. It
        /// does nothing until the database is ready. For folders not synchronized there, or items
        /// that Library says shouldn't be synchronized, only the SaveToRemote triggers run.
        /// Otherwise the item is imported and those triggers are not run here. Failures are logged
        /// and rethrown.
        /// </summary>
        public void SaveToOutlook(OutlookItem item, IOutlookApplication olApplication, Boolean? serverItem, OutlookItem oldItem)
        {
            if (item == null)
                throw new ArgumentNullException("item");

            if (olApplication == null)
                throw new ArgumentNullException("olApplication");

            try
            {
                if (this.ShouldProcessOutlookSaveAfterCommit())
                {
                    this.ProcessItemSaveToOutlookAfterCommit(item);
                    return ;
                }

                if (!ApplicationSettings.IsDatabaseReady)
                    return;

                OutlookSynchronization sync;

                if (!Library.IsFolderSynchronizedWithOutlook(item.FolderName, out sync))
                {
                    this.ExecuteSaveToOutlookTriggers(item, olApplication, serverItem, oldItem);
                    return;
                }

                if (Library.ShouldSynchronizeWithOutlook(item.ItemGuid, item.FolderName, olApplication, this))
                {
                    Library.ImportItemIntoOutlook(item, olApplication, this);
                }
                else
                {
                    this.ExecuteSaveToOutlookTriggers(item, olApplication, serverItem, oldItem);
                }
            }
            catch (Exception)
            {
                Logger.LogError(String.Format("Unable to save item '{0}' from folder '{1}' to Outlook",
                    item.ItemGuid, item.FolderName));
                throw;
            }
        }

        /// <summary>
        /// True when the folder is synchronized with the IOutlookApplication side or has any
        /// SaveToRemote trigger configured.
        /// </summary>
        private Boolean ShouldCallSaveToOutlook(String folderName)
        {
            Boolean isFolderSynchronizedWithOutlook = Library.IsFolderSynchronizedWithOutlook(folderName);
            Boolean folderHasTriggers = CachedItemStore.Triggers[TriggerWhen.SaveToRemote].ContainsKey(folderName);

            return isFolderSynchronizedWithOutlook || folderHasTriggers;
        }

        /// <summary>
        /// The triggers named SaveToOutlook here are the SaveToRemote set. A missing previous
        /// version is replaced by a fake item with the same GUID, so these triggers always receive
        /// a non-null old item.
        /// </summary>
        private void ExecuteSaveToOutlookTriggers(OutlookItem item, IOutlookApplication olApplication, Boolean? serverItem, OutlookItem oldItem)
        {
            this.ExecuteTriggers(TriggerWhen.SaveToRemote, item, olApplication, serverItem, oldItem ?? item.CreateFakeItemWithSameGuid());
        }

        private void ExecuteBeforeSaveToRemoteTriggers(OutlookItem remoteItem, IOutlookApplication olApplication, OutlookItem oldItem)
        {
            this.ExecuteTriggers(TriggerWhen.BeforeSaveToRemote, remoteItem, olApplication, null, oldItem ?? remoteItem.CreateFakeItemWithSameGuid());
        }

        void IOutlookItemStore.ExecuteSaveToOutlookTriggers(OutlookItem diItem, IOutlookApplication application)
        {
            this.ExecuteSaveToOutlookTriggers(diItem, application, null, null);
        }

        private void ExecuteAfterSaveTriggers(OutlookItem item, OutlookItem oldItem,
                                              Boolean? serverItem = null)
        {
            this.ExecuteTriggers(TriggerWhen.AfterSave, item, GetOutlookApplication(),
                                 serverItem, oldItem ?? item.CreateFakeItemWithSameGuid());
        }

        /// <summary>
        /// Removal triggers receive no previous version at all.
        /// </summary>
        private void ExecuteAfterRemoveTriggers(OutlookItem item, IOutlookApplication outlookApplication)
        {
            this.ExecuteTriggers(TriggerWhen.AfterRemove, item, outlookApplication, null, null);
        }

        private void ExecuteSaveToLocalTriggers(OutlookItem remoteItem, IOutlookApplication olApplication,
                                               Boolean? serverItem, OutlookItem oldItem)
        {
            this.ExecuteTriggers(TriggerWhen.SaveToLocal, remoteItem, olApplication, serverItem, oldItem ?? remoteItem.CreateFakeItemWithSameGuid());
        }

        /// <summary>
        /// Runs with serverItem false and the application returned by GetOutlookApplication.
        /// </summary>
        private void ExecuteRemoveFromLocalTriggers(OutlookItem item)
        {
            this.ExecuteTriggers(TriggerWhen.RemoveFromLocal, item, GetOutlookApplication(), false, null);
        }

        private void ExecuteDiscardChangesTriggers(OutlookItem item, IOutlookApplication olApplication,
                                               Boolean? serverItem, OutlookItem oldItem)
        {
            this.ExecuteTriggers(TriggerWhen.DiscardChanges, item, olApplication, serverItem, oldItem ?? item.CreateFakeItemWithSameGuid());
        }

        /// <summary>
        /// Relation rows run the triggers three times. The first run uses the legacy form of the
        /// item and of the old item. The second run uses the same forms with the direction swapped;
        /// a fake old item isn't swapped. The third run uses the item itself. Other folders run
        /// only the last call.
        /// </summary>
        private void ExecuteTriggers(TriggerWhen triggerWhen,
            OutlookItem item, IOutlookApplication olApplication,
                                     Boolean? serverItem, OutlookItem oldItem)
        {
            if (item.FolderName == "UnifiedRelations")
            {
                OutlookItem legacyRelation = null;
                OutlookItem legacyOldRelation = item.ConvertToLegacyRelation();
                if (oldItem != null)
                    legacyRelation = oldItem.ConvertToLegacyRelation();

                this.ExecuteTriggers(Triggers[triggerWhen], legacyOldRelation, olApplication, serverItem, legacyRelation);

                legacyOldRelation.SwapRelation();
                if (legacyRelation != null && !legacyRelation.IsFakeItem)
                {
                    legacyRelation.SwapRelation();
                }

                this.ExecuteTriggers(Triggers[triggerWhen], legacyOldRelation, olApplication, serverItem, legacyRelation);
            }

            this.ExecuteTriggers(Triggers[triggerWhen], item, olApplication, serverItem, oldItem);
        }

        /// <summary>
        /// Runs each trigger configured for the item's folder in configuration order. Nothing runs
        /// for folders without triggers or before the database is ready. The settings and criteria
        /// helpers are created once per call and shared by all triggers in the folder.
        /// </summary>
        private void ExecuteTriggers(Dictionary<String, List<TriggerActionBase>> triggers, OutlookItem item,
            IOutlookApplication olApplication, Boolean? serverItem, OutlookItem oldItem)
        {
            if (triggers.IsEmpty())
                return;

            if(!triggers.ContainsKey(item.FolderName))
                return;

            if (!ApplicationSettings.IsDatabaseReady)
                return;

            var globalSettingsManager = new GlobalSettingsManager(this);
            var actionCriteriaSolver = new ActionCriteriaSolver(this, item.FolderName);
            foreach (var trigger in triggers[item.FolderName])
            {
                // A trigger is skipped when the loaded license restricts its functionality. A
                // functionality name that doesn't parse is logged, and the trigger still runs.
                if (!String.IsNullOrEmpty(trigger.Definition.EnableByFunctionality))
                {
                    Functionality functionality;
                    if (!Enum.TryParse(trigger.Definition.EnableByFunctionality, out functionality))
                    {
                        Logger.LogError(trigger.Definition.EnableByFunctionality + " is not recognized function");
                    }
                    else if(UserLicenseHelper.IsFunctionalityRestrictedByLoadedLicense(functionality))
                        continue;
                }

                // Missing global settings read as false, so an EnableBy trigger stays off and a
                // DisableBy trigger stays on unless the setting exists.
                if (!String.IsNullOrEmpty(trigger.Definition.EnableByGlobalSettingName) &&
                    !globalSettingsManager.GetBoolean(trigger.Definition.EnableByGlobalSettingName, false))
                {
                    continue;
                }

                if (!String.IsNullOrEmpty(trigger.Definition.DisableByGlobalSettingName) &&
                    globalSettingsManager.GetBoolean(trigger.Definition.DisableByGlobalSettingName, false))
                {
                    continue;
                }

                // Empty criteria always match; otherwise the solver checks the item, the current
                // user and the old item.
                if (trigger.Definition.Action.Criteria.IsEmpty() ||
                    actionCriteriaSolver.Meets(item, this.UserGuid, trigger.Definition, oldItem))
                {
                    Logger.LogDebug(String.Format("Executing '{0}' trigger on item '{1}' from folder '{2}'", 
                        trigger.Definition.Action, item.ItemGuid, item.FolderName));
                    try
                    {
                        trigger.Execute(this, this.remoteDataStore, item, olApplication, serverItem, oldItem);
                    }
                    catch(Exception ex)
                    {
                        Logger.LogError(
                            String.Format("Unable to execute '{0}' trigger on item '{1}' from folder '{2}'",
                                trigger.Definition.Action, item.ItemGuid, item.FolderName), ex);
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Nothing happens for folders not synchronized with the IOutlookApplication side, and the
        /// removal is queued during a transaction. When Library says the item shouldn't be
        /// synchronized, only its synchronization flag is cleared. Contacts and Tasks are skipped
        /// when the license restricts their automatic synchronization.
        /// </summary>
        public void RemoveFromOutlook(OutlookItem item, IOutlookApplication application)
        {
            if (application == null)
                throw new ArgumentNullException("application");

            if (!Library.IsFolderSynchronizedWithOutlook(item.FolderName))
                return;

            if (this.ShouldProcessOutlookSaveAfterCommit())
            {
                this.ProcessItemRemoveFromOutlookAfterCommit(item);
                return;
            }

            if (!Library.ShouldSynchronizeWithOutlook(item.ItemGuid, item.FolderName, application, this, true))
            {
                Library.ChangeSynchronizationFlag(application, item, false);
                return;
            }

            switch (item.FolderName)
            {
                case "Contacts":
                    if (this.UserLicenseHelper.IsFunctionalityRestrictedByLoadedLicense(Functionality.ContactsAutomaticSynchronizationWithOutlook))
                        return;
                    break;
                case "Tasks":
                    if (this.UserLicenseHelper.IsFunctionalityRestrictedByLoadedLicense(Functionality.TasksAutomaticSynchronizationWithOutlook))
                        return;
                    break;
            }

            Library.RemoveItemFromOutlook(application, item.ItemGuid, item.FolderName);
        }

        public override Object InitializeLifetimeService()
        {
            // A zero initial lease time, set while the lease is still in its initial state, gives
            // the remoting object an infinite lease.
            ILease lease = (ILease)base.InitializeLifetimeService();
            if (lease != null)
            {
                if (lease.CurrentState == LeaseState.Initial)
                {
                    lease.InitialLeaseTime = TimeSpan.Zero;
                }
                return lease;
            }

            return null;
        }

        /// <summary>
        /// Replaces local object types with the server's and records the current local time in
        /// ticks as the last update.
        /// </summary>
        public void SynchronizeObjectTypes()
        {
            this.localDataStore.CreateObjectTypes(this.remoteDataStore.GetObjectTypes());
            ApplicationSettings.ObjectTypesLastUpdate = DateTime.Now.Ticks;
        }

        /// <summary>
        /// Adds the server's columns that are missing locally, then removes local columns the
        /// server lacks. foreignKeys is a deferred query over the server columns that have a
        /// ReferencedColumn; it stays null when the server returns no fields.
        /// </summary>
        public void SynchronizeTableColumns(String folder, out IEnumerable<DatabaseColumn> foreignKeys)
        {
            foreignKeys = null;

            var folderFields = this.remoteDataStore.GetFields(folder);
            if (folderFields == null)
                return;
            
            this.localDataStore.CreateColumns(folder, folderFields);
            this.localDataStore.RemoveColumns(folder, folderFields);

            foreignKeys = folderFields.Where(x => x.ReferencedColumn != null);
        }

        public virtual void UpdateCachedColumns(String folder)
        {
            this.localDataStore.UpdateCachedColumns(folder);
        }

        /// <summary>
        /// Refreshes cached columns for a newly downloaded item. It is skipped during
        /// synchronize-all and for folders with neither cached-column relations nor cached
        /// additional fields. It is also skipped when no UnifiedRelations row points to the item on
        /// either side.
        /// </summary>
        private void UpdateCachedColumnsOnNewItem(OutlookItem item)
        {
            if (this.IsSynchronizeAll)
                return;

            var folder = item.FolderName;
            if (!CachedColumnTableRelations.Collection.ContainsKey(folder) &&
                new AdditionalFieldsManager(this).GetCachedColumnsAdditionalFields(folder).IsEmpty())
            {
                return ;
            }
            
            Guid itemGuid = item.ItemGuid;
            const string filterCondition = "ItemGUID1 = @ItemGUID OR ItemGUID2 = @ItemGUID";
            var parameter = new DbQueryParameter("@ItemGUID", itemGuid);
            if (!this.localDataStore.EnumerateItemsIdentifiers("UnifiedRelations", filterCondition, new[] {parameter}).Any())
                return ;

            new Data.CacheColumnUpdator(this.localDataStore).Update(folder, itemGuid);
        }

        /// <summary>
        /// Any remote failure is logged and yields null, the same result as offline or having no
        /// remote store.
        /// </summary>
        private OutlookItem[] SearchItemsInRemoteStore(string filter, String folderName, IEnumerable<DbQueryParameter> queryParameters, string orderBy = null)
        {
            try
            {
                if (!OfflineWork && this.remoteDataStore != null)
                    return this.remoteDataStore.SearchItems(filter, folderName, queryParameters, orderBy);
            }
            catch (Exception ex)
            {
                Logger.LogError("Cannot search items at server", ex);
            }

            return null;
        }

        /// <summary>
        /// A remote failure is logged as a warning and yields null, which callers treat as the item
        /// not existing on the server.
        /// </summary>
        private OutlookItem GetRemoteItem(Guid itemGuid, String folderName)
        {
            OutlookItem remoteItem=null;
            try
            {
                remoteItem = this.remoteDataStore.LoadItem(itemGuid, folderName);
            }
            catch (Exception ex)
            {
                Logger.LogWarning(
                    "Cannot load an item from server", ex);
            }            
            return remoteItem;
        }

        /// <summary>
        /// Invokes each subscriber in turn with the local store as the first argument. An exception
        /// from one subscriber stops the later ones.
        /// </summary>
        private void FireItemChanged(OutlookItem diItem, OutlookItem previousVersion = null)
        {
            if (this.ItemChanged != null)
            {
                foreach (ItemChangedDelegate del in this.ItemChanged.GetInvocationList())
                {
                    del(this.localDataStore, diItem, previousVersion);
                }
            }
        }

        /// <summary>
        /// Fills only audit columns that are null and exist in the table. Both timestamps use the
        /// current time, and the owner, creator and modifier are the local store's UserGuid.
        /// </summary>
        private void CreateItemCompulsoryFields(OutlookItem item)
        {
            var manager = new DatabaseColumnManager(this.localDataStore, item.FolderName);

            if (item["ItemCreated"] == null && manager.IsColumnPartOfTable("ItemCreated"))
                item["ItemCreated"] = DateTimeOffset.Now;

            if (item["ItemChanged"] == null && manager.IsColumnPartOfTable("ItemChanged"))
                item["ItemChanged"] = DateTimeOffset.Now;

            if (item["OwnerGUID"] == null && manager.IsColumnPartOfTable("OwnerGUID"))
                item["OwnerGUID"] = this.localDataStore.UserGuid;

            if (item["CreatedByGUID"] == null && manager.IsColumnPartOfTable("CreatedByGUID"))
                item["CreatedByGUID"] = this.localDataStore.UserGuid;

            if (item["ModifiedByGUID"] == null && manager.IsColumnPartOfTable("ModifiedByGUID"))
                item["ModifiedByGUID"] = this.localDataStore.UserGuid;
        }

        /// <summary>
        /// ItemChanged is refreshed when it is missing or at least one minute old. Example: a value
        /// 40 seconds old is kept, and one 61 seconds old is replaced. ModifiedByGUID is set to the
        /// local user only when the item carries that column.
        /// </summary>
        private void UpdateItemChangedCompulsoryFields(OutlookItem item)
        {
            if (item["ItemChanged"] == null ||
                (DateTimeOffset.Now - (DateTimeOffset)item["ItemChanged"]).TotalMinutes >= 1)
                item["ItemChanged"] = DateTimeOffset.Now;

            if (!item.ColumnNames.Contains("ModifiedByGUID")) 
                return ;
            
            Guid userGuid = this.localDataStore.UserGuid;
            if (item["ModifiedByGUID"] == null ||
                userGuid != (Guid)item["ModifiedByGUID"])
                item["ModifiedByGUID"] = userGuid;
        }

        /// <summary>
        /// Marks read-only every non-system column that the table definition flags as system in its
        /// default view, or that the permissions say is not editable for this item. newItem decides
        /// which permission rule applies.
        /// </summary>
        private void CheckColumnPermissions(OutlookItem item, Boolean newItem)
        {
            var itemColumns = item.ColumnNames.ToArray<String>();
            var permissions = new ControlPermissions(this);
            TableDefinition tableDefinition = ModuleManager.GetTableDefinition(this, item.FolderName, null);

            foreach (String column in itemColumns)
            {
                if (IsSystemColumn(column))
                    continue;

                if (tableDefinition != null && this.IsAutoGeneratedValueColumn(tableDefinition, column)
                    || !permissions.IsFieldEditable(item, column, newItem))
                {
                    item.SetFieldReadOnly(column);
                }
            }
        }

        private Boolean IsAutoGeneratedValueColumn(TableDefinition tableDefinition, String columnName)
        {
            TableColumn column = tableDefinition.DefaultView.GetColumn(columnName);

            return column != null ? column.IsSystem : false;
        }

        /// <summary>
        /// Deletes the given items from the local store, grouped by folder. Folders are walked in
        /// reverse order of synchronizationItems, and folders not listed there are never processed.
        /// Each GUID goes through RemoveItemFromLocalStore, which ignores items no longer in the
        /// store. newData is set for every GUID processed.
        /// </summary>
        public Boolean RemoveItems(
            Application application,
            SynchronizationItem[] synchronizationItems,
            Dictionary<Guid, String> itemsToRemove,
            ref Boolean newData)
        {
            var removedItems = new Dictionary<String, List<Guid>>();
            Int32 totalItemsToProcess = itemsToRemove.Count;
            Int32 itemsProcessed = 0;
            foreach (var itemToDelete in itemsToRemove)
            {
                if (!removedItems.ContainsKey(itemToDelete.Value))
                    removedItems.Add(itemToDelete.Value, new List<Guid>());
                removedItems[itemToDelete.Value].Add(itemToDelete.Key);
            }
            // Clears only the local parameter; the caller's dictionary is unchanged.
            itemsToRemove = null;

            // Walking backwards processes later-configured folders first.
            for (Int32 syncSettingsIndex = synchronizationItems.Length - 1; syncSettingsIndex >= 0; syncSettingsIndex--)
            {
                String folderName = synchronizationItems[syncSettingsIndex].Folder;
                if(!removedItems.ContainsKey(folderName))
                    continue;

                var list = removedItems[folderName];
                if(list == null || list.Count==0)
                    continue;

                foreach (Guid itemGuid in list)
                {
                    NotifyAboutRemoveProgress(++itemsProcessed, totalItemsToProcess);

                    var itemToDelete = this.localDataStore.LoadItem(itemGuid, folderName);
                    this.RemoveItemFromLocalStore(application, itemToDelete);

                    newData = true;
                }
            }

            return true;
        }

        /// <summary>
        /// Reports only on multiples of 20. Example: 45 removals report at 20 and 40, with no
        /// report at 45.
        /// </summary>
        private void NotifyAboutRemoveProgress(Int32 itemsProcessed, Int32 totalCount)
        {
            if (itemsProcessed % 20 != 0) 
                return;
            
            const String messageKey = "MESSAGE_REMOVING_ITEMS_FROM_LOCAL";

            this.SynchronizationProgress?.Invoke(messageKey, itemsProcessed, totalCount);
        }

        /// <summary>
        /// Stored procedures and database functions run on the local store only.
        /// </summary>
        public override Object ExecuteScalar(String procedureName, Object[] parameters)
        {
            return this.localDataStore.ExecuteScalar(procedureName, parameters);
        }

        public Int32 ExecuteNonQuery<TOutputParameter>(String procedureName, Object[] parameters, out TOutputParameter returnValue)
        {
            return this.localDataStore.ExecuteNonQuery<TOutputParameter>(procedureName, parameters, out returnValue);
        }

        public override DataSet ExecuteProcedure(String procedureName, Object[] parameters)
        {
            return this.localDataStore.ExecuteProcedure(procedureName, parameters);
        }

        public override Object ExecuteScalarValuedFunction(String functionName, Object[] parameters)
        {
            return this.localDataStore.ExecuteScalarValuedFunction(functionName, parameters);
        }

        public override DataSet ExecuteTableValuedFunction(String functionName, Object[] parameters)
        {
            return this.localDataStore.ExecuteTableValuedFunction(functionName, parameters);
        }

        public void InsertIntoQueuedJobs(String procedureName, DbQueryParameter[] procedureParameters = null)
        {
            this.localDataStore.InsertIntoQueuedJobs(procedureName, procedureParameters);
        }

        public void RemoveProcedureFromQueuedJobs(String procedureName)
        {
            this.localDataStore.RemoveProcedureFromQueuedJobs(procedureName);
        }

        /// <summary>
        /// Attachment operations are served only by the remote store.
        /// </summary>
        public Boolean IsAttachmentPresent(Guid itemGuid, Int32? revision)
        {
            return remoteDataStore.IsAttachmentPresent(itemGuid, revision);
        }

        public UInt64 GetAttachmentUploadedSize(Guid itemGuid, Int32 revision)
        {
            return remoteDataStore.GetAttachmentUploadedSize(itemGuid, revision);
        }

        public UInt64 GetAttachmentOriginalSize(Guid itemGuid, Int32 revision)
        {
            return remoteDataStore.GetAttachmentOriginalSize(itemGuid, revision);
        }

        /// <summary>
        /// Saves through the unique-field resolver when asked, otherwise with a plain local save.
        /// AfterSave triggers run only when the row was saved, with oldItem (or a fake with the
        /// same GUID) as the previous version.
        /// </summary>
        private bool SaveItemLocal(OutlookItem oldItem, OutlookItem itemToBeSaved, bool? serverItem = null, bool resolveUniqueFieldsDuplicatedValues = false)
        {
            bool saved;
            if (resolveUniqueFieldsDuplicatedValues)
                saved = MandatoryUniqueFieldsHelper.SaveItemAndResolveUniqueFieldsDuplicatedValues(
                    this.localDataStore, PermissionsManager.Create(this), itemToBeSaved);
            else
                saved = this.localDataStore.SaveItem(itemToBeSaved);

            if (!saved)
                return false;

            this.ExecuteAfterSaveTriggers(itemToBeSaved, oldItem, serverItem);
            return true;
        }

        /// <summary>
        /// RemoveFromLocal triggers run while the row still exists, then the row is deleted,
        /// AfterRemove triggers run, and a DataChanged command carrying the item's GUID is sent
        /// through RemoteObjectCaller.
        /// </summary>
        private void DeleteItemLocal(OutlookItem item, IOutlookApplication outlookApplication)
        {
            this.ExecuteRemoveFromLocalTriggers(item);
            this.localDataStore.DeleteItem(item.ItemGuid, item.FolderName);
            this.ExecuteAfterRemoveTriggers(item, outlookApplication);
            var parameters = new Hashtable { { "ItemId", item.ItemGuid } };
            RemoteObjectCaller.ExecuteCommand(RemoteCommands.DataChanged, parameters);
        }

        /// <summary>
        /// True between BeginSynchronizeAll and EndSynchronizeAll. UpdateCachedColumnsOnNewItem
        /// does no work while it is set.
        /// </summary>
        public Boolean IsSynchronizeAll { get; private set; }

        public String ConnectionString
        {
            get
            {
                return this.localDataStore.ConnectionString;
            }
        }

        /// <summary>
        /// The remote store is told first, then the local store's update triggers are disabled for
        /// the bulk synchronization. EndSynchronizeAll reverses both steps in the same order.
        /// </summary>
        public void BeginSynchronizeAll()
        {
            this.remoteDataStore.BeginSynchronizeAll();

            this.localDataStore.DisableUpdateTriggers();
            this.IsSynchronizeAll = true;
        }

        public void EndSynchronizeAll()
        {
            this.remoteDataStore.EndSynchronizeAll();

            this.localDataStore.EnableUpdateTriggers();
            this.IsSynchronizeAll = false;
        }

        public void CreateCommonFolderProcedures(String tableName)
        {
            this.localDataStore.CreateCommonFolderProcedures(tableName);
        }

        /// <summary>
        /// Returns the shared application instance only on a single-threaded apartment thread, and
        /// null on any other thread.
        /// </summary>
        private IOutlookApplication GetOutlookApplication()
        {
            if (Thread.CurrentThread.GetApartmentState() != ApartmentState.STA)
                return null;

            return OutlookApplicationManager.Instance;
        }

        public string GetNewWebServiceAddressAfterMoving()
        {
            return this.remoteDataStore.GetNewWebServiceAddressAfterMoving();
        }

        public ServiceInfo GetServiceInfo()
        {
            return this.remoteDataStore.GetServiceInfo();
        }

        public void RegisterCancellationToken(CancellationToken commandCancellationToken)
        {
            this.localDataStore.RegisterCancellationToken(commandCancellationToken);
        }

        public void UnregisterCancellationToken()
        {
            this.localDataStore.UnregisterCancellationToken();
        }

        /// <summary>
        /// Folder names are used as table names unchanged in this store.
        /// </summary>
        public String TranslateFolderNameToTableName(String folderName)
        {
            return folderName;
        }

        public Boolean IsSystemColumn(String columnName)
        {
            return this.localDataStore.IsSystemColumn(columnName);
        }

        public Boolean SaveNewAttachment(String filePath, OutlookItem parentItem)
        {
            return this.remoteDataStore.SaveNewAttachment(filePath, parentItem);
        }

        public Boolean LoadMostRecentAttachment(Guid itemGuid, String filePath)
        {
            return this.remoteDataStore.LoadMostRecentAttachment(itemGuid, filePath);
        }

        public Boolean LoadAttachment(Guid itemGuid, String filePath, Int32? revision)
        {
            return this.remoteDataStore.LoadAttachment(itemGuid, filePath, revision);
        }

        public Boolean RemoveAttachment(Guid parentGuid, Int32? revision)
        {
            return this.remoteDataStore.RemoveAttachment(parentGuid, revision);
        }

        public Boolean RemoveMostRecentAttachment(Guid parentGuid)
        {
            return this.remoteDataStore.RemoveMostRecentAttachment(parentGuid);
        }

        public Boolean RemoveAllAttachments(Guid parentGuid)
        {
            return this.remoteDataStore.RemoveAllAttachments(parentGuid);
        }

        public Boolean ActivateItemAttachmentRevision(Guid itemGuid, Int32? revision)
        {
            return this.remoteDataStore.ActivateItemAttachmentRevision(itemGuid, revision);
        }

        public Int32? GetRevisionInt(String revisionFilePath)
        {
            return this.remoteDataStore.GetRevisionInt(revisionFilePath);
        }

        public IDbConnection Connection
        {
            get
            {
                return this.localDataStore.Connection;
            }
        }

        public IDbTransaction Transaction
        {
            get
            {
                return this.localDataStore.Transaction;
            }
        }

        public override String WebServiceAddress
        {
            get
            {
                return this.localDataStore.WebServiceAddress;
            }
        }

        /// <summary>
        /// Folders whose version conflicts never retry and always discard local changes in
        /// SaveLocalItemToRemoteStore.
        /// </summary>
        private static readonly HashSet<string> _conlictSkipModules =
            new HashSet<string> {"Layouts", "UnifiedRelations"};

        /// <summary>
        /// Pending messages per item GUID, shared by every instance. Writes are made under a lock
        /// on the dictionary itself.
        /// </summary>
        private static readonly Dictionary<Guid, String> _afterUploadMessages = new Dictionary<Guid, string>();
    }
}
