/*
 * Provides a remote item store that sends item, folder, search, change-tracking, attachment and
 * licence requests to a web service over a shared connection and its session ID. Most public
 * methods follow one pattern. They call through CallWebServiceMethod, turn a non-zero return code
 * into a web service exception, map WebException and SocketException to
 * InternetConnectionException, and wrap any other failure in StoreException. Attachments are
 * uploaded in fixed-size segments that resume from what the server already holds; the data may be
 * gzip-compressed or decrypted first. Downloads use HTTP with a session cookie and a hidden lock
 * file. Successful calls through the one-argument CallWebServiceMethod may refresh the cached
 * licence, and every re-login downloads it again.
 */
namespace jalsaRen.Core.WSDataInterface
{
    using Data;
    using jalsaRen.Core.Data;
    using jalsaRen.Core.jalsaRenWS;
    using jalsaRen.Core.Interfaces;
    using jalsaRen.Core.Net;
    using jalsaRen.Core.Threading;
    using jalsaRen.Core.WebService;
    using Exceptions;

    using System;
    using System.ComponentModel;
    using System.Data;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Net.Http;
    using System.Threading;
    using jalsaRen.Core.Enums;
    using Licence;
    using System.Collections.Generic;
    using Core.Extensions;
    using Core.Helpers;

    using WebServiceException = Exceptions.jalsaRenWebServiceException;
    using DatabaseColumn = jalsaRen.Core.Data.DatabaseColumn;
    using ClientTypes = jalsaRen.Core.Enums.ClientTypes;

    /// <summary>
    /// Remote store built on BasicItemStore. It adds exception translation to the inherited
    /// operations and talks to the web service directly for change tracking, attachments and
    /// licences.
    /// </summary>
    public class jalsaRenItemStore : BasicItemStore, IRemoteItemStore
    {
        /// <summary>
        /// The same connection the base class holds, typed as jalsaRenWSConnection so SID,
        /// IsLogged, IsFullSync, token and sync members can be reached without casts. Both
        /// constructors set it.
        /// </summary>
        protected jalsaRenWSConnection connection;

        /// <summary>
        /// Upper limit, in bytes, for the data in each SaveItemAttachment call. A 70,000-byte
        /// upload is sent as segments of 30,000, 30,000 and 10,000 bytes.
        /// </summary>
        private const int ATTACHMENT_SEGMENT_SIZE = 30000;

        /// <summary>
        /// Local time of the last successful licence download. It stays null until
        /// DownloadLicenseInfo succeeds, and RefreshLicenseKeyInfo skips downloads for five minutes
        /// after it.
        /// </summary>
        private DateTimeOffset? lastLicenseRefreshTime;

        /// <summary>
        /// Read from the connection on every access, so a proxy the connection replaces is picked
        /// up without any state here.
        /// </summary>
        protected jalsaRenWS WebService
        {
            get { return Connection.WebService; }
        } 

        /// <summary>
        /// Reports the connection's full-sync flag as is.
        /// </summary>
        public bool IsFullSync => connection.IsFullSync;


        /// <summary>
        /// Builds a new connection from the credentials and hands it to the base class. The
        /// optional access token and sid are passed through to the connection unchanged.
        /// </summary>
        public jalsaRenItemStore(string url, Guid? userGuid, string userName, string password, string domainName, bool checkAvailableVersion = true, string accessToken = null, Guid? sid = null)
            : base(new jalsaRenWSConnection(url, userGuid, userName, password, domainName, checkAvailableVersion, accessToken, sid))
        {
            // Reads the connection back from the base Connection property, so the typed field
            // refers to the object the base class holds.
            connection = Connection as jalsaRenWSConnection;
        }

        /// <summary>
        /// Uses a connection built elsewhere. The field and the base class share the same instance.
        /// </summary>
        public jalsaRenItemStore(jalsaRenWSConnection connection)
            : base(connection)
        {
            this.connection = connection;
        }


        public override ManualResetEvent AbortEvent { get; set; }

        /// <summary>
        /// Called during uploads with the bytes counted so far, the original size and the local
        /// path. Returning false stops SaveNewAttachment, which then returns false.
        /// </summary>
        public event ProgressEvent OnUploadProgress;
        /// <summary>
        /// Polled about every 100 ms while a download runs, with the bytes received, the expected
        /// size and the target path. Returning false cancels the transfer.
        /// </summary>
        public event ProgressEvent OnDownloadProgress;


        /// <summary>
        /// Raised after a licence response has been stored and the application settings have been
        /// updated from it.
        /// </summary>
        public event EventHandler OnLicenseChanged;


        /// <summary>
        /// Begin/End pair for a full synchronisation; both only delegate to the connection, which
        /// keeps whatever state the pair needs.
        /// </summary>
        public void BeginSynchronizeAll()
        {
            connection.BeginSynchronizeAll();
        }

        public void EndSynchronizeAll()
        {
            connection.EndSynchronizeAll();
        }

        /// <summary>
        ///     Mark an item as removed
        /// </summary>
        public override void DeleteItem(Guid itemGuid, string folderName, string clientVersion = null)
        {
            try
            {
                // This argument check sits inside the try, so the ArgumentNullException is caught
                // below and reaches callers wrapped in StoreException.
                if (string.IsNullOrEmpty(folderName))
                {
                    throw new ArgumentNullException("folderName");
                }

                Logger.LogDebug($"Trying to remove item '{itemGuid}' in folder '{folderName}' from remote server");
                // The client version may be null; it goes to RemoveItem unchanged.
                GeneralResponse retValue = CallWebServiceMethod(() => WebService.RemoveItem(connection.SID, folderName, itemGuid, clientVersion));
                // A non-zero return code means the server refused. The WebServiceException carries
                // the whole response and is itself wrapped in StoreException by the last catch.
                if (0 != retValue.ReturnCode)
                {
                    throw new WebServiceException(retValue.Description, retValue);
                }
            }

            catch (WebException ex)
            {
                // Transport failures keep the WebException as inner exception so callers can tell
                // a lost connection from a refused operation.
                throw new InternetConnectionException(ex.Message, ex);
            }

            catch (System.Net.Sockets.SocketException ex)
            {
                // Socket failures keep only the message; the SocketException itself is not
                // attached.
                throw new InternetConnectionException(ex.Message);
            }

            catch (Exception ex)
            {
                // Every other failure, including the exceptions thrown inside the try, ends here
                // as StoreException naming the folder.
                throw new StoreException("Cannot delete items in folder " + folderName + ".", ex);
            }
        }

        /// <summary>
        /// Asks the server to reserve the removal of an item rather than remove it. The validation
        /// and exception mapping match DeleteItem.
        /// </summary>
        public void ReserveRemoveItem(Guid itemGuid, string folderName)
        {
            try
            {
                if (string.IsNullOrEmpty(folderName))
                {
                    throw new ArgumentNullException("folderName");
                }

                GeneralResponse retValue = CallWebServiceMethod(() => WebService.ReserveItemRemove(connection.SID, folderName, itemGuid));
                if (0 != retValue.ReturnCode)
                {
                    throw new WebServiceException(retValue.Description, retValue);
                }
            }
            catch (WebException ex)
            {
                throw new InternetConnectionException(ex.Message, ex);
            }
            catch (System.Net.Sockets.SocketException ex)
            {
                throw new InternetConnectionException(ex.Message);
            }
            catch (Exception ex)
            {
                throw new StoreException($"Cannot reserve removing of item '{itemGuid}' in folder '{folderName}'", ex);
            }
        }

        public override OutlookItem[] LoadItems(Guid[] itemGuids, string tableName, string orderBy = null)
        {
            try
            {
                // The third argument is passed as null and orderBy goes through unchanged. The
                // server returns a DataSet that GetItemsFromDataSet turns into items for
                // tableName.
                ItemResponse response = CallWebServiceMethod(() => WebService.GetItems(connection.SID, tableName, null, itemGuids, orderBy));
                if (0 != response.ReturnCode)
                {
                    throw new WebServiceException(response.Description, response);
                }

                return GetItemsFromDataSet(response.Items, tableName);
            }

            catch (WebException ex)
            {
                throw new InternetConnectionException(ex.Message, ex);
            }

            catch (System.Net.Sockets.SocketException ex)
            {
                throw new InternetConnectionException(ex.Message);
            }

            catch (Exception ex)
            {
                throw new StoreException("Cannot load items in folder " + tableName + ".", ex);
            }
        }


        public override DataSet SearchItemsIntoDataSet(string filterCondition, string folderName, IEnumerable<DbQueryParameter> queryParameters = null, string orderBy = null, string[] fields = null)
        {
            try
            {
                // The search itself runs in the base class; this override only maps its exceptions
                // onto the store's exception types.
                return base.SearchItemsIntoDataSet(filterCondition, folderName, queryParameters, orderBy, fields);
            }

            catch (WebException ex)
            {
                throw new InternetConnectionException(ex.Message, ex);
            }

            catch (System.Net.Sockets.SocketException ex)
            {
                throw new InternetConnectionException(ex.Message);
            }

            catch (Exception ex)
            {
                throw new StoreException("Cannot search items in folder " + folderName + ".", ex);
            }
        }

        public override ItemVersion[] SearchItemsIdentifiers(string filterCondition, string folderName, IEnumerable<DbQueryParameter> queryParameters = null, string orderBy = null)
        {
            try
            {
                // Same mapping as the DataSet search. The StoreException message also carries the
                // filter text to help trace a failing query.
                return base.SearchItemsIdentifiers(filterCondition, folderName, queryParameters, orderBy);
            }

            catch (WebException ex)
            {
                throw new InternetConnectionException(ex.Message, ex);
            }

            catch (System.Net.Sockets.SocketException ex)
            {
                throw new InternetConnectionException(ex.Message);
            }

            catch (Exception ex)
            {
                throw new StoreException($"Cannot perform a SEARCH on items in folder {folderName}.\r\nQuery={filterCondition}", ex);
            }
        }

        /// <summary>
        /// Fetches the items changed after lastChange, limited by maxLastChangeId, and turns each
        /// returned row into an ItemVersion. newLastChangeId is written only when at least one row
        /// comes back; otherwise the caller's value stays as it was.
        /// </summary>
        public ItemVersion[] GetChangedItemsIdentifiers(long lastChange, ref long newLastChangeId, long maxLastChangeId)
        {
            try
            {
                var response = CallWebServiceMethod(() => WebService.GetChangedItemsIdentifiers(connection.SID, lastChange, maxLastChangeId));


                if (0 != response.ReturnCode)
                    throw new WebServiceException(response.Description, response);

                // Only the table and the ItemGUID column are checked. A missing FolderName,
                // Removed, ItemVersion or ChangeID column fails when the row is read and ends as
                // StoreException.
                if (response.Items == null || response.Items.Tables.Count == 0 || !response.Items.Tables[0].Columns.Contains("ItemGUID"))
                {
                    throw new InvalidOperationException("Invalid DataSet received from the WS.");
                }

                var versions = new ItemVersion[response.Items.Tables[0].Rows.Count];

                for (int i = 0; i < versions.Length; i++)
                {
                    DataRow row = response.Items.Tables[0].Rows[i];

                    var folderName = row["FolderName"].ToString();

                    // A null item ID is rejected before the cast, because unboxing DBNull to Guid
                    // would fail with a less clear InvalidCastException.
                    if (row["ItemGUID"] is DBNull || row["ItemGUID"] == null)
                        throw new InvalidOperationException("Item ID cannot be null.");

                    var itemGuid = (Guid)row["ItemGUID"];

                    // A true Removed flag marks the item as removed, anything else as changed. A
                    // DBNull in Removed or ItemVersion makes Convert throw, so the whole batch
                    // fails.
                    ItemState state = Convert.ToBoolean(row["Removed"]) ? ItemState.isRemoved : ItemState.isChanged;
                    var version = Convert.ToInt32(row["ItemVersion"]);

                    versions[i] = new ItemVersion(itemGuid, folderName, version, state);
                }

                // The new watermark is the ChangeID of the last row in the order the server
                // returned it. For rows with ChangeIDs 101, 102 and 105 it becomes 105. The (long)
                // unbox needs the column to hold a boxed Int64.
                if (versions.Length > 0)
                    newLastChangeId = (long)response.Items.Tables[0].Rows[versions.Length - 1]["ChangeID"];

                return versions;
            }
            catch (WebException ex)
            {
                throw new InternetConnectionException(ex.Message, ex);
            }

            catch (System.Net.Sockets.SocketException ex)
            {
                throw new InternetConnectionException(ex.Message);
            }

            catch (Exception ex)
            {
                throw new StoreException("GetChangedItemsIdentifiers method failed.", ex);
            }
        }

        public long GetItemsChecksum(string itemType, DateTimeOffset till)
        {
            try
            {
                // The cutoff is sent as UTC. For example, 12:00 at +02:00 goes out as 10:00 UTC,
                // so the server compares it in one time zone.
                var response = CallWebServiceMethod(() => WebService.GetItemsChecksum(connection.SID, itemType, till.UtcDateTime));

                if (0 != response.ReturnCode)
                    throw new WebServiceException(response.Description, response);

                return response.Checksum;
            }
            catch (WebException ex)
            {
                throw new InternetConnectionException(ex.Message, ex);
            }

            catch (System.Net.Sockets.SocketException ex)
            {
                throw new InternetConnectionException(ex.Message);
            }

            catch (Exception ex)
            {
                throw new StoreException("GetItemsLastChange method failed.", ex);
            }
        }

        /// <summary>
        /// Returns the server's latest change ID and gives its timestamp through lastChange. Both
        /// come from the same response, so they describe the same change.
        /// </summary>
        public long GetItemsLastChange(out DateTimeOffset lastChange)
        {
            try
            {
                var response = CallWebServiceMethod(() => WebService.GetItemsLastChange(connection.SID));

                if (0 != response.ReturnCode)
                    throw new WebServiceException(response.Description, response);

                lastChange = response.LastChange;

                return response.LastChangeId;
            }
            catch (WebException ex)
            {
                throw new InternetConnectionException(ex.Message, ex);
            }

            catch (System.Net.Sockets.SocketException ex)
            {
                throw new InternetConnectionException(ex.Message);
            }

            catch (Exception ex)
            {
                throw new StoreException("GetItemsLastChange method failed.", ex);
            }
        }

        public override bool SaveItems(OutlookItem[] items, string clientVersion)
        {
            try
            {
                // Saving itself happens in the base class; the catches below only decide which
                // exception type callers see.
                return base.SaveItems(items, clientVersion);
            }
            catch (WebException ex)
            {
                throw new InternetConnectionException(ex.Message, ex);
            }

            catch (System.Net.Sockets.SocketException ex)
            {
                throw new InternetConnectionException(ex.Message);
            }

            catch (ItemConflictException)
            {
                throw;
            }
            catch (jalsaRenUserFriendlyMessageWebServiceException)
            {
                throw;
            }

            catch (Exception ex)
            {
                // The message names the folder of the first item in the batch.
                throw new StoreException("Cannot save items to webservice to folder '" + items.First().FolderName + "'", ex);
            }
        }

        /// <summary>Perform a SEARCH action in table.</summary>
        /// <param name="filterCondition">condition by which the search is performed</param>
        /// <param name="tableName">table name</param>
        public override DataSet SearchItemsIntoDataSet(string filterCondition, string tableName)
        {
            try
            {
                // Unlike the parameterised overload, this sends the raw filter straight to
                // SearchItems with no field list, ordering or query parameters.
                ItemResponse response = CallWebServiceMethod(() => WebService.SearchItems(connection.SID, tableName, null, filterCondition, null, null));
                if (0 != response.ReturnCode)
                {
                    throw new WebServiceException(response.Description, response);
                }

                // The result is accepted only if it has at least one table with an ItemGUID
                // column, because callers of this overload expect item rows.
                if (response.Items == null || response.Items.Tables.Count == 0 || !response.Items.Tables[0].Columns.Contains("ItemGUID"))
                {
                    throw new InvalidOperationException("Invalid DataSet recieved from the WS.");
                }

                return response.Items;
            }

            catch (WebException ex)
            {
                throw new InternetConnectionException(ex.Message, ex);
            }

            catch (System.Net.Sockets.SocketException ex)
            {
                throw new InternetConnectionException(ex.Message);
            }

            catch (Exception ex)
            {
                throw new StoreException("Cannot search items in folder " + tableName + ".", ex);
            }
        }

        /// <summary>
        /// Paged search that returns only returnFields, starting at startAt and taking at most
        /// limit rows in the given order. Query parameters are converted to the web service's own
        /// type only when supplied; null is sent otherwise.
        /// </summary>
        public DataSet SearchItemsIntoDataSet(string folderName, string[] returnFields, string filter, int startAt, int limit, string order, IEnumerable<DbQueryParameter> queryParameters = null)
        {
            try
            {
                ItemResponse response = CallWebServiceMethod(() =>
                    WebService.SearchItemsIntoDataSet(connection.SID, folderName, null, returnFields, filter, startAt, limit, order,
                        queryParameters?.ConvertToWsReferenceQueryParameters()));
                if (0 != response.ReturnCode)
                {
                    throw new WebServiceException(response.Description, response);
                }

                // Unlike the overload above, no ItemGUID column is required, so a field list
                // without it is accepted.
                if (response.Items == null || response.Items.Tables.Count == 0)
                {
                    throw new InvalidOperationException("Invalid DataSet recieved from the WS.");
                }

                return response.Items;
            }

            catch (WebException ex)
            {
                throw new InternetConnectionException(ex.Message, ex);
            }

            catch (System.Net.Sockets.SocketException ex)
            {
                throw new InternetConnectionException(ex.Message);
            }

            catch (Exception ex)
            {
                throw new StoreException("Cannot search items in folder " + folderName + ".", ex);
            }
        }

        /// <summary>Perform a SEARCH action in table and return only Count(*).</summary>
        /// <param name="filterCondition">condition by which the search is performed</param>
        /// <param name="folderName">table name</param>
        /// <param name="queryParameters">params for parametrized Query</param>
        public int SearchItemsIntoDataSetCount(string filterCondition, string folderName, IEnumerable<DbQueryParameter> queryParameters = null)
        {
            try
            {
                // Asks the server for the match count only, so no rows are transferred. The filter
                // and parameters follow the same rules as the searches.
                ItemCountResponse response = CallWebServiceMethod(() =>
                    WebService.SearchItemsCount(connection.SID, folderName, null, filterCondition, null, queryParameters?.ConvertToWsReferenceQueryParameters()));
                if (0 != response.ReturnCode)
                {
                    throw new WebServiceException(response.Description, response);
                }

                return response.Count;
            }

            catch (WebException ex)
            {
                throw new InternetConnectionException(ex.Message, ex);
            }

            catch (System.Net.Sockets.SocketException ex)
            {
                throw new InternetConnectionException(ex.Message);
            }

            catch (Exception ex)
            {
                throw new StoreException("Cannot search item count in folder " + folderName + ".", ex);
            }
        }

        /// <summary>Perform a SEARCH action in table and return OutlookItems. SEE SEARCH DOCUMENTATION</summary>
        /// <param name="filterCondition">condition by which the search is performed</param>
        /// <param name="tableName">table name</param>
        public override OutlookItem[] SearchItems(string filterCondition, string tableName)
        {
            try
            {
                // Items are built by the base class; only the exceptions are mapped here.
                return base.SearchItems(filterCondition, tableName);
            }

            catch (WebException ex)
            {
                throw new InternetConnectionException(ex.Message, ex);
            }

            catch (System.Net.Sockets.SocketException ex)
            {
                throw new InternetConnectionException(ex.Message);
            }

            catch (Exception ex)
            {
                throw new StoreException("Cannot search items in folder " + tableName + ".", ex);
            }
        }



        /// <summary>
        /// Only the two network exception types are mapped here. Any other failure from the base
        /// call reaches callers unwrapped, not as StoreException.
        /// </summary>
        public override ServiceInfo GetServiceInfo()
        {
            try
            {
                return base.GetServiceInfo();
            }

            catch (WebException ex)
            {
                throw new InternetConnectionException(ex.Message, ex);
            }

            catch (System.Net.Sockets.SocketException ex)
            {
                throw new InternetConnectionException(ex.Message);
            }
        }

        /// <summary>
        /// Hands a new token to the connection. No exception mapping is applied to this call or the
        /// next.
        /// </summary>
        public void RefreshAccessToken(string accessToken)
        {
            connection.RefreshAccessToken(accessToken);
        }


        public SecuredDataApiTokenResponse ObtainSecuredDataApiToken()
        {
            return connection.ObtainSecuredDataApiToken();
        }


        /// <summary>
        /// Maps exceptions from the inherited object-type lookup in the same way as the searches.
        /// </summary>
        public override ObjectTypeItem[] GetObjectTypes()
        {
            try
            {
                return base.GetObjectTypes();
            }

            catch (WebException ex)
            {
                throw new InternetConnectionException(ex.Message, ex);
            }

            catch (System.Net.Sockets.SocketException ex)
            {
                throw new InternetConnectionException(ex.Message);
            }

            catch (Exception ex)
            {
                throw new StoreException("Cannot get object types.", ex);
            }
        }

        /// <summary>
        ///     Load single item from database based by GUID
        /// </summary>
        public override OutlookItem LoadItem(Guid itemGuid, string tableName)
        {
            // Loads through the multi-item call with a one-element array. No match yields null,
            // and if several rows come back only the first is returned.
            OutlookItem[] items = LoadItems(new[] { itemGuid }, tableName);
            if (items == null || items.Length == 0)
            {
                return null;
            }

            return items[0];
        }

        /// <summary>
        ///     List the folders defined in the database.
        /// </summary>
        public override string[] GetFolderList()
        {
            try
            {
                StringArrayResponse retValue = CallWebServiceMethod(() => WebService.GetFolderList(connection.SID));
                if (0 != retValue.ReturnCode)
                {
                    throw new WebServiceException(retValue.Description, retValue);
                }

                // A response without a folder array is treated as an error rather than an empty
                // list. The InvalidOperationException ends as StoreException.
                if (retValue.Values == null)
                {
                    throw new InvalidOperationException("No folders received from web service.");
                }

                return retValue.Values;
            }

            catch (WebException ex)
            {
                throw new InternetConnectionException(ex.Message, ex);
            }

            catch (System.Net.Sockets.SocketException ex)
            {
                throw new InternetConnectionException(ex.Message);
            }

            catch (Exception ex)
            {
                throw new StoreException("Cannot gain folder list.", ex);
            }
        }

        /// <summary>
        ///     List the fields in the selected table.
        /// </summary>
        public override DatabaseColumn[] GetFields(string tableName)
        {
            try
            {
                // Field metadata comes from the base class; failures are reported with the folder
                // name.
                return base.GetFields(tableName);
            }

            catch (WebException ex)
            {
                throw new InternetConnectionException(ex.Message, ex);
            }

            catch (System.Net.Sockets.SocketException ex)
            {
                throw new InternetConnectionException(ex.Message);
            }

            catch (Exception ex)
            {
                throw new StoreException("Cannot list fields in folder " + tableName + ".", ex);
            }


        }

        /// <summary>
        ///     Removes an attachment from a parent item.
        /// </summary>
        /// <param name="parentGuid">item's GUID</param>
        /// <param name="revision">revision = -1 removes all attachments</param>
        /// <returns>succes</returns>
        public bool RemoveAttachment(Guid parentGuid, int? revision)
        {
            // The revision is passed on unchanged: null selects the most recent one and -1 all of
            // them, as RemoveMostRecentAttachment and RemoveAllAttachments use it.
            return RemoveAttachmentInternal(parentGuid, revision);
        }

        /// <summary>
        ///     Removes the most recent attachment from a parent item.
        /// </summary>
        /// <param name="parentGuid">item's GUID</param>
        /// <returns>success</returns>
        public bool RemoveMostRecentAttachment(Guid parentGuid)
        {
            return RemoveAttachmentInternal(parentGuid, null);
        }

        public bool RemoveAllAttachments(Guid parentGuid)
        {
            return RemoveAttachmentInternal(parentGuid, -1);
        }

        /// <summary>
        /// Shared by the three removal methods. The return value is the Result flag of the web
        /// service response.
        /// </summary>
        private bool RemoveAttachmentInternal(Guid parentGuid, int? revision)
        {
            try
            {
                BooleanResponse retValue = CallWebServiceMethod(() => WebService.RemoveAttachment(connection.SID, parentGuid, revision));
                return retValue.Result;

            }

            catch (WebException ex)
            {
                throw new InternetConnectionException(ex.Message, ex);
            }

            catch (System.Net.Sockets.SocketException ex)
            {
                throw new InternetConnectionException(ex.Message);
            }

            catch (Exception ex)
            {
                throw new StoreException("Cannot delete the attachment from the webservice", ex);
            }
        }

        /// <summary>
        /// Read-only open that lets other readers share the file while it is uploaded but blocks
        /// writers.
        /// </summary>
        private FileStream GetUploadFileStream(string uploadFilePath)
        {
            return new FileStream(uploadFilePath, FileMode.Open, FileAccess.Read, FileShare.Read);
        }

        /// <summary>
        /// Decrypts the whole file into memory, so memory use grows with the file size. Disposing
        /// the decryptor flushes its final block into memoryStream. ToArray still works if that
        /// also closed the stream, and the result is a fresh, readable, seekable stream at position
        /// 0.
        /// </summary>
        private MemoryStream GetDecryptedFileStream(string uploadFilePath)
        {
            var memoryStream = new MemoryStream();
            var csDecrypt = Security.CreateDecryptorStream(memoryStream);
            using (var fileStream = GetUploadFileStream(uploadFilePath))
            {
                fileStream.CopyTo(csDecrypt);
            }

            csDecrypt.Dispose();
            memoryStream = new MemoryStream(memoryStream.ToArray());
            memoryStream.Position = 0;
            return memoryStream;
        }

        /// <summary>
        /// Uploads filePath as an attachment of parentItem and resumes a partial upload when a
        /// revision is already known. The revision comes from a local version file, where -1 means
        /// a new attachment. Returns false only when a progress callback asks to stop, and true
        /// when everything is uploaded, nothing was left to send, or the parent item no longer
        /// exists on the server.
        /// </summary>
        public bool SaveNewAttachment(string filePath, OutlookItem parentItem)
        {
            var revisionFilePath = AttachmentUtility.GetFileVersionTempPath(parentItem.ItemGuid);
            int? revision = LoadRevisionOfTempFile(revisionFilePath);

            // The .tmpx suffix marks an encrypted local file. Such files are decrypted in memory
            // before sending and are never gzip-compressed.
            var attachmentIsEncrypted = filePath.EndsWith(".tmpx");
            var fileSize = new FileInfo(filePath).Length;

            var compressed = false;

            // Compression is tried only for unencrypted files below 16 * 1024 * 1024 = 16,777,216
            // bytes.
            var isCompressionPossibleAndFallBack = !attachmentIsEncrypted && fileSize < 16 * 1024 * 1024;

            var compressedFilePath = filePath + ".gz";

            // An existing .gz file is reused as is; otherwise it is created here. The finally
            // block below always deletes it.
            if (isCompressionPossibleAndFallBack && !File.Exists(compressedFilePath))
            {
                new ZipFileManager().CompressFileUsingGZip(filePath, compressedFilePath);
            }

            var uploadFilePath = filePath;
            // The compressed copy is sent only if it is strictly smaller. A 1,000,000-byte text
            // file that compresses to 200,000 bytes goes as .gz; a file whose .gz is larger goes
            // as is.
            if (isCompressionPossibleAndFallBack && new FileInfo(compressedFilePath).Length < fileSize)
            {
                compressed = true;
                uploadFilePath = compressedFilePath;
            }


            try
            {
                // For an email with no local revision, an existing revision 1 on the server is
                // reused instead of creating another revision.
                if (revision == -1 && parentItem.FolderName == "Emails" && IsAttachmentPresent(parentItem.ItemGuid, 1))
                {
                    revision = 1;
                }

                //workaround for cases when file.txt is sent to web ws but the ws didn't respond because of error so we didn't receive the message.
                //and the file locally revised locally but not on the webservice
                if (revision != -1 && parentItem.FolderName == "Documents" && !IsAttachmentPresent(parentItem.ItemGuid, revision))
                {
                    revision = -1;
                }

                // Server-side sizes used when resuming. All three stay 0 for a new attachment.
                ulong uploadedSize = 0;

                ulong attachedSize = 0;

                ulong compressedSize = 0;

                const int segmentSize = ATTACHMENT_SEGMENT_SIZE;

                var isNewAttachment = revision == -1;

                var unableToDetermineWhetherFileIsCompressed = false;


                // For an existing revision the server's sizes are read. The server's compressed
                // flag then overrides the local choice, so the resume reads the same form (.gz or
                // original) that was sent first.
                if (!isNewAttachment)
                {
                    attachedSize = GetAttachmentOriginalSize(parentItem.ItemGuid, revision ?? 0);
                    uploadedSize = GetAttachmentSize(parentItem.ItemGuid, revision ?? 0, out unableToDetermineWhetherFileIsCompressed);
                    compressedSize = GetAttachmentUploadedSize(parentItem.ItemGuid, revision ?? 0);
                    compressed = unableToDetermineWhetherFileIsCompressed;
                    uploadFilePath = unableToDetermineWhetherFileIsCompressed ? compressedFilePath : filePath;
                }


                using (Stream sourceStream = attachmentIsEncrypted
                    ? GetDecryptedFileStream(uploadFilePath)
                    : GetUploadFileStream(uploadFilePath))
                {
                    if (attachmentIsEncrypted)
                    {
                        // After decryption the plaintext length replaces the size on disk, so Size
                        // and the comparison below use decrypted bytes.
                        fileSize = sourceStream.Length;
                    }

                    Logger.LogDebug($"Opening file {uploadFilePath} for reading.");

                    if (!isNewAttachment)
                    {
                        // Equal sizes from the two server queries mean the revision is already
                        // complete, so nothing is sent.
                        if (uploadedSize == compressedSize)
                        {
                            return true;
                        }

                        if (unableToDetermineWhetherFileIsCompressed != compressed)
                        {
                            throw new InvalidOperationException($"Attachment on the server has compressed flag '{unableToDetermineWhetherFileIsCompressed}', but attachment being uploaded has compressed flag '{compressed}'");
                        }

                        // A resume is allowed only onto an upload of the same original size. A
                        // local file of 50,000 bytes against 48,000 on the server throws rather
                        // than appending to a different file.
                        if (attachedSize != (ulong)fileSize)
                        {
                            throw new InvalidOperationException($"Size of attachment {parentItem.ItemGuid} on the server differs with the size of attachment to be uploaded (local: {fileSize}; server: {attachedSize})");

                        }
                    }

                    var buffer = new byte[segmentSize];
                    int bytesRead;
                    long totalBytesRead = 0;
                    // Bytes already on the server; the upload continues from this offset.
                    var currentSize = isNewAttachment ? 0 : compressedSize;

                    // If the server already holds as many bytes as the stream contains, the upload
                    // is complete.
                    if (!isNewAttachment && (long)currentSize == sourceStream.Length)
                    {
                        //nothing to do
                        return true;
                    }


                    // Seek returns the new position, which is added to totalBytesRead so progress
                    // includes earlier bytes. With 60,000 bytes on the server, reading starts at
                    // 60,000 and the next segment covers 60,000 to 89,999.
                    if (currentSize > 0)
                    {
                        totalBytesRead += sourceStream.Seek(Convert.ToInt64(currentSize), SeekOrigin.Begin);

                    }

                    // Each pass sends one segment. The loop ends after a short read, so when the
                    // remaining length is an exact multiple of 30,000 a last call with empty Data
                    // is made.
                    do
                    {
                        bytesRead = sourceStream.Read(buffer, 0, segmentSize);
                        totalBytesRead += bytesRead;
                        SaveAttachmentResponse retValue = null;

                        // Size is always the original size. CompressedSize is the stream length
                        // only for compressed uploads. Revision is -1 until the server assigns a
                        // number on the first saved segment.
                        var attachment = new ItemAttachment
                        {
                            Revision = revision,
                            Size = fileSize,
                            CompressedSize = compressed ? (long?)sourceStream.Length : null,
                            ParentGuid = parentItem.ItemGuid,
                            ParentItemType = parentItem.FolderName,
                            Data = new byte[bytesRead]
                        };
                        // Metadata is filled again for every segment, so each segment carries the
                        // same file name, extension and times. Extensions longer than 10
                        // characters are cut, so .longextension becomes .longexten.
                        FillAdditionalAttachmentInformation(attachment, parentItem, filePath);
                        if (attachment.FileExtension.Length > 10)
                        {
                            attachment.FileExtension = attachment.FileExtension.Substring(0, 10);
                        }

                        // Only the bytes actually read are copied, so the last segment has its
                        // exact length.
                        Array.Copy(buffer, 0, attachment.Data, 0, bytesRead);
                        retValue = CallWebServiceMethod(() => WebService.SaveItemAttachment(connection.SID, attachment, compressed));

                        // This callback runs before the return code is checked. Stopping here
                        // leaves the segments already saved on the server.
                        if (OnUploadProgress != null)
                        {
                            if (!OnUploadProgress(totalBytesRead, attachment.Size, filePath))
                            {
                                return false;
                            }
                        }

                        switch (retValue.ReturnCode)
                        {
                            // A parent removed on the server is logged and treated as success, so
                            // synchronisation can continue.
                            case enReturnCode.rcItemNoLongerExists:
                                // TVD-16406: Ability to synchronize item changes when the article has been removed from server
                                Logger.LogWarning($"Can not upload document with id '{attachment.ParentGuid}', because the document has been removed from the server. The error description is: {retValue.Description}");
                                return true;
                            case enReturnCode.rcSuccess:
                                // On the first saved segment of a new attachment, the
                                // server-assigned revision is kept for later segments. It is also
                                // written to the version file so a later call resumes that
                                // revision, and documents get a second version file keyed by
                                // document GUID.
                                if (revision == -1)
                                {
                                    if (retValue.AttachmentRevision == -1)
                                    {
                                        throw new InvalidOperationException("A revision number must be assigned when a new attachment is being saved.");
                                    }

                                    revision = retValue.AttachmentRevision;
                                    AttachmentUtility.CreateVersionFile(revisionFilePath, retValue.AttachmentRevision);
                                    if (parentItem.FolderName == "Documents")
                                    {
                                        AttachmentUtility.CreateVersionFileByDocumentGuid(this, parentItem.ItemGuid, retValue.AttachmentRevision);
                                    }
                                }

                                if (OnUploadProgress != null)
                                {
                                    if (!OnUploadProgress(totalBytesRead, attachment.Size, filePath))
                                    {
                                        return false;
                                    }
                                }

                                break;
                            // A broken attachment on the server is reported as
                            // BinaryDataNotReadyException, which the catch-all below wraps in
                            // StoreException.
                            case enReturnCode.ATTACHMENT_INTRGRITY_ERROR:
                                throw new BinaryDataNotReadyException(
                                    $"Attachment '{attachment.ParentGuid}' in revision '{revision}' is broken and needs to be uploaded again");
                            default:
                                throw new WebServiceException(retValue.Description, retValue);
                        }
                    } while (bytesRead == segmentSize);

                    // File was fully uploaded 
                    OnUploadProgress?.Invoke(sourceStream.Length, sourceStream.Length, filePath);
                }

                return true;
            }

            catch (WebException ex)
            {
                throw new InternetConnectionException(ex.Message, ex);
            }

            catch (System.Net.Sockets.SocketException ex)
            {
                throw new InternetConnectionException(ex.Message);
            }

            catch (Exception ex)
            {
                throw new StoreException("Cannot upload the attachment to the webservice", ex);
            }

            finally
            {
                //cleanup
                FileSystem.DeleteFile(compressedFilePath);
            }
        }

        /// <summary>
        /// Only Emails and Documents parents are supported; any other folder throws. Emails take
        /// their extension from EmailFileExtension. Documents take a dot-prefixed Extension,
        /// DocName and the two timestamps, and a null timestamp falls back to the current local
        /// time.
        /// </summary>
        private void FillAdditionalAttachmentInformation(ItemAttachment attachment, OutlookItem parentItem, string filePath)
        {
            if (parentItem.FolderName != "Emails" && parentItem.FolderName != "Documents")
            {
                throw new NotImplementedException("Invalid ItemType '" + parentItem.FolderName + "'");
            }

            switch (parentItem.FolderName)
            {
                case "Emails":
                    attachment.FileExtension = parentItem.GetString("EmailFileExtension");
                    break;
                case "Documents":
                    var copiedParentItem = parentItem.Copy();
                    FileSystem.FillDocumentInfo(filePath, copiedParentItem);

                    //Extension and FileExtension have both same values.
                    attachment.FileExtension = "." + parentItem["Extension"];
                    attachment.FileName = (string)parentItem["DocName"];
                    attachment.FileCreationTime = (DateTime)(parentItem["CreationTime"] ?? DateTime.Now);
                    attachment.FileLastWriteTime = (DateTime)(parentItem["LastWriteTime"] ?? DateTime.Now);
                    break;
            }
        }

        /// <summary>
        /// A missing version file, or one holding only whitespace, gives -1, which
        /// SaveNewAttachment treats as a new attachment.
        /// </summary>
        private int LoadRevisionOfTempFile(string revisionFilePath)
        {
            var revision = GetRevisionInt(revisionFilePath);
            return revision ?? -1;
        }

        /// <summary>
        /// Asks the server whether the given revision was stored compressed. GetAttachmentSize uses
        /// it to choose which size to request.
        /// </summary>
        public bool IsAttachmentCompressed(Guid itemGuid, int? revision)
        {
            try
            {
                var retValue = CallWebServiceMethod(() => WebService.IsAttachmentCompressed(connection.SID, itemGuid, revision));
                if (0 != retValue.ReturnCode)
                {
                    throw new WebServiceException(retValue.Description, retValue);
                }

                return retValue.Result;
            }

            catch (WebException ex)
            {
                throw new InternetConnectionException(ex.Message, ex);
            }

            catch (System.Net.Sockets.SocketException ex)
            {
                throw new InternetConnectionException(ex.Message);
            }

            catch (Exception ex)
            {
                throw new StoreException("Cannot verify whether an attachment is present on the server", ex);
            }
        }

        /// <summary>
        /// A null revision is passed through unchanged. The answer comes from the response's Result
        /// after a successful return code.
        /// </summary>
        public bool IsAttachmentPresent(Guid itemGuid, int? revision)
        {
            try
            {
                var retValue = CallWebServiceMethod(() => WebService.IsAttachmentPresent(connection.SID, itemGuid, revision));
                if (0 != retValue.ReturnCode)
                {
                    throw new WebServiceException(retValue.Description, retValue);
                }

                return retValue.Result;
            }

            catch (WebException ex)
            {
                throw new InternetConnectionException(ex.Message, ex);
            }

            catch (System.Net.Sockets.SocketException ex)
            {
                throw new InternetConnectionException(ex.Message);
            }


            catch (Exception ex)
            {
                throw new StoreException("Cannot verify whether an attachment is present on the server", ex);
            }
        }

        /// <summary>
        ///     Reads the size of an attachment from db
        /// </summary>
        /// <param name="itemGuid">parent GUID</param>
        /// <param name="revision">revision</param>
        /// <returns>attachment size</returns>
        public ulong GetAttachmentOriginalSize(Guid itemGuid, int revision)
        {
            // Requests the attachment size with the compressed flag set to false, which
            // SaveNewAttachment compares with the local file size.
            try
            {
                var retValue = CallWebServiceMethod(() => WebService.GetItemAttachmentSize(connection.SID, itemGuid, revision, false));
                if (0 != retValue.ReturnCode)
                {
                    throw new WebServiceException(retValue.Description, retValue);
                }

                return retValue.UploadedSize;
            }

            catch (WebException ex)
            {
                throw new InternetConnectionException(ex.Message, ex);
            }

            catch (System.Net.Sockets.SocketException ex)
            {
                throw new InternetConnectionException(ex.Message);
            }

            catch (Exception ex)
            {
                throw new StoreException("Cannot retrieve size of the attachment on the server", ex);
            }
        }

        /// <summary>
        ///     Reads the size of an attachment from db
        /// </summary>
        /// <param name="itemGuid">attachment GUID</param>
        /// <param name="revision">revision</param>
        /// <param name="isCompressed">True if ZIP compression has been used.</param>
        /// <returns>uploaded attachment size</returns>
        public ulong GetAttachmentSize(Guid itemGuid, int revision, out bool isCompressed)
        {
            // Makes two calls: first the compressed flag, then the size for that flag.
            // isCompressed is set only when both calls return, and is reported through the out
            // parameter even when the second return code is non-zero.
            var compressed = false;
            try
            {
                compressed = IsAttachmentCompressed(itemGuid, revision);
                var retValue = CallWebServiceMethod(() => WebService.GetItemAttachmentSize(connection.SID, itemGuid, revision, compressed));
                isCompressed = compressed;
                if (0 != retValue.ReturnCode)
                {
                    throw new WebServiceException(retValue.Description, retValue);
                }

                return retValue.UploadedSize;
            }
            catch (WebException ex)
            {
                throw new InternetConnectionException(ex.Message, ex);
            }

            catch (System.Net.Sockets.SocketException ex)
            {
                throw new InternetConnectionException(ex.Message);
            }

            catch (Exception ex)
            {
                throw new StoreException("Cannot retrieve size of the attachment on the server", ex);
            }
        }

        /// <summary>
        ///     Gets the uploaded size of the attachment. Returns attachment.FileSize if the attachments is fully uplodaded and
        ///     result if not
        /// </summary>
        /// <param name="itemGuid">item's GUID</param>
        /// <param name="revision">revision</param>
        /// <returns>uploaded attachment size</returns>
        public ulong GetAttachmentUploadedSize(Guid itemGuid, int revision)
        {
            try
            {
                // Asks for the bytes received so far. SaveNewAttachment uses this as the offset to
                // resume from.
                var retValue = CallWebServiceMethod(() => WebService.GetItemAttachmentUploadedSize(connection.SID, itemGuid, revision));
                if (0 != retValue.ReturnCode)
                {
                    throw new WebServiceException(retValue.Description, retValue);
                }

                return retValue.UploadedSize;
            }

            catch (WebException ex)
            {
                throw new InternetConnectionException(ex.Message, ex);
            }

            catch (System.Net.Sockets.SocketException ex)
            {
                throw new InternetConnectionException(ex.Message);
            }

            catch (Exception ex)
            {
                throw new StoreException("Cannot retrieve uploaded size of the attachment on the server", ex);
            }
        }

        /// <summary>
        ///     Downloads and stores the latest revision of attachment. If the file already exists it is overwritten.
        /// </summary>
        /// <param name="itemGuid">attachment GUID</param>
        /// <param name="filePath">path to store the attachement to</param>
        /// <returns>success flag</returns>
        public bool LoadMostRecentAttachment(Guid itemGuid, string filePath)
        {
            // Checked before the shared download path; a null revision there means the latest
            // revision on the server.
            if (string.IsNullOrEmpty(filePath))
            {
                throw new ArgumentNullException("filePath");
            }

            return LoadAttachmentInternal(itemGuid, filePath, null);
        }

        /// <summary>
        ///     Downloads and stores the specified revision of attachment.
        /// </summary>
        /// <param name="itemGuid">item's GUID</param>
        /// <param name="filePath">path to store the attachment to</param>
        /// <param name="revision">revision</param>
        /// <returns>success flag</returns>
        public bool LoadAttachment(Guid itemGuid, string filePath, int? revision)
        {
            if (string.IsNullOrEmpty(filePath))
            {
                throw new ArgumentNullException("filePath");
            }

            return LoadAttachmentInternal(itemGuid, filePath, revision);
        }

        private bool LoadAttachmentInternal(Guid itemGuid, string filePath, int? revision)
        {
            // Checked outside the try, so a negative revision reaches callers as ArgumentException
            // rather than StoreException. For example, -1 is refused here even though removal
            // accepts it.
            if (revision != null && revision < 0)
            {
                throw new ArgumentException("Revision can't be less than 0", nameof(revision));
            }

            // download a file
            try
            {

                // Create folder if doesn't exist
                FileSystem.CreateDirectoryForFile(filePath);

                string lockFilePath = FileSystem.GetLockFile(filePath);

                // if the file is locked
                if (!string.IsNullOrEmpty(lockFilePath))
                {
                    // file is locked (cannot be deleted)
                    if (File.Exists(lockFilePath))
                    {
                        return false;
                    }

                    // create a lock file
                    using (File.Create(lockFilePath))
                    {
                        var fileInfo = new FileInfo(lockFilePath);
                        fileInfo.Attributes |= FileAttributes.Hidden;
                    }
                }

                try
                {
                    // Get latest revision from the server if the parameter revision is not specified
                    // Check that the file exists in DB
                    if (revision == null)
                    {
                        // Without a revision, the latest one is looked up through ExecuteScalar
                        // for the item GUID.
                        revision = Convert.ToInt32(ExecuteScalar("jalsaRenSP_GetLatestRevision", itemGuid));
                        if (revision == null)
                        {
                            throw new InvalidOperationException($"Unable to get revision ID for item '{itemGuid}'");
                        }
                    }

                    long downloadedSize = 0;
                    // The expected size is used only as the total passed to the progress callback.
                    ulong fileSize = GetAttachmentOriginalSize(itemGuid, revision.Value);
                    bool result = false;

                    // The completion handler sets this event on error, on cancel and on success,
                    // so the polling loop below always ends.
                    using (var completedEvent = new ManualResetEventSlim(false))
                    {
                        var webClient = new WebClient();
                        // The download endpoint gets the session through a sessionId cookie
                        // instead of a web service argument.
                        webClient.Headers[HttpRequestHeader.Cookie] = $"sessionId={connection.SID}";

                        // Stores the latest byte count for the polling loop to report; no locking
                        // is used between the two threads.
                        webClient.DownloadProgressChanged += (s, args) =>
                        {
                            downloadedSize = args.BytesReceived;
                        };

                        webClient.DownloadFileCompleted += (s, args) =>
                        {
                            // Errors are only logged. result stays false, so the method returns
                            // false rather than throwing.
                            if (args.Error != null)
                            {
                                Logger.LogError($"Unable to download file with GUID '{itemGuid}'");

                                completedEvent.Set();
                                return;
                            }

                            if (args.Cancelled)
                            {
                                completedEvent.Set();
                                return;
                            }

                            result = true;

                            completedEvent.Set();
                        };


                        // Must be executed in separated thread
                        Core.Threading.Thread.RunInNewThread(() =>
                        {
                            // The URL is built from ApiUrl with the item GUID and the resolved
                            // revision as query arguments.
                            string url = UrlBuilder.Combine(ApiUrl,
                                $"GetBinaryAttachment?itemGuid={itemGuid}&revision={revision}");

                            webClient.DownloadFileAsync(new Uri(url), filePath);
                        });

                        // Polls every 100 ms and reports progress on the calling thread. A false
                        // from the callback cancels the transfer, which then completes as
                        // cancelled and returns false.
                        while (!completedEvent.Wait(100))
                        {
                            if (OnDownloadProgress != null)
                            {
                                if (!OnDownloadProgress(downloadedSize, (long)fileSize, filePath))
                                {
                                    webClient.CancelAsync();
                                }
                            }
                        }

                        if (!result)
                        {
                            return result;
                        }

                        // The final progress report uses the received byte count as both values,
                        // marking the download as complete.
                        OnDownloadProgress?.Invoke(downloadedSize, downloadedSize, filePath);

                        // When the GUID resolves to a document, a version file is written beside
                        // the download and the server's creation and last-write times are copied
                        // onto the local file.
                        var document = LoadItem(itemGuid, "Documents");

                        if (document != null)
                        {
                            AttachmentUtility.CreateVersionFileByDocumentGuid(this, itemGuid, revision.Value, Path.GetDirectoryName(filePath));
                            var localFile = new FileInfo(filePath);

                            var creationTime = document["CreationTime"] as DateTime?;
                            var lastWriteTime = document["LastWriteTime"] as DateTime?;

                            if (creationTime.HasValue)
                                localFile.CreationTime = creationTime.Value;

                            if (lastWriteTime.HasValue)
                                localFile.LastWriteTime = lastWriteTime.Value;
                        }
                        return true;
                    }
                }
                finally
                {
                    // remove lock file
                    if (!string.IsNullOrEmpty(lockFilePath))
                    {
                        File.Delete(lockFilePath);
                    }
                }
            }

            catch (InternetConnectionException)
            {
                throw;
            }

            catch (WebException ex)
            {
                throw new InternetConnectionException(ex.Message, ex);
            }

            catch (System.Net.Sockets.SocketException ex)
            {
                throw new InternetConnectionException(ex.Message);
            }

            catch (Exception ex)
            {
                throw new StoreException($"Cannot download the attachment '{itemGuid}' to the path '{filePath}' from the webservice", ex);
            }
        }

        /// <summary>
        /// A null revision is passed through as is; negative values are refused before any call.
        /// The result is the response's Result flag.
        /// </summary>
        public bool ActivateItemAttachmentRevision(Guid itemGuid, int? revision)
        {
            if (revision != null && revision < 0)
            {
                throw new ArgumentException("Revision number below 0 is not valid for this method", nameof(revision));
            }

            try
            {
                return CallWebServiceMethod(() => WebService.ActivateItemAttachmentRevision(connection.SID, itemGuid, revision)).Result;
            }

            catch (WebException ex)
            {
                throw new InternetConnectionException(ex.Message, ex);
            }

            catch (System.Net.Sockets.SocketException ex)
            {
                throw new InternetConnectionException(ex.Message);
            }

            catch (Exception ex)
            {
                throw new StoreException("Cannot delete the attachment from the webservice", ex);
            }
        }

        /// <summary>
        /// Reads a revision number from a version file. A missing file gives null and empty content
        /// throws. Integer text, which may have surrounding whitespace such as "3\r\n", gives 3.
        /// Whitespace-only content gives null, and anything else throws.
        /// </summary>
        public int? GetRevisionInt(string revisionFilePath)
        {
            if (!File.Exists(revisionFilePath))
            {
                return null;
            }

            var revision = File.ReadAllText(revisionFilePath);

            if (string.IsNullOrEmpty(revision))
            {
                throw new InvalidOperationException("There is no version in the '" + revisionFilePath + "' file");
            }

            if (int.TryParse(revision, out var intVersion))
            {
                return intVersion;
            }

            if (string.IsNullOrEmpty(revision.Trim()))
            {
                return null;
            }

            throw new InvalidOperationException("Unable to get version from string '" + revision + "' in '" + revisionFilePath + "' file");
        }


        public override bool IsRelationPresent(Guid itemGuid, int objectTypeId1, int objectTypeID2, string relationType)
        {
            try
            {
                // Checks for a relation of the given type on itemGuid between the two object
                // types; the answer is the response's Result.
                var response = CallWebServiceMethod(() => WebService.IsRelationPresent(connection.SID, itemGuid, objectTypeId1, objectTypeID2, relationType));

                return response.Result;
            }
            catch (WebException ex)
            {
                throw new InternetConnectionException(ex.Message, ex);
            }

            catch (System.Net.Sockets.SocketException ex)
            {
                throw new InternetConnectionException(ex.Message);
            }

            catch (Exception ex)
            {
                throw new StoreException("Error while running IsRelationPresent.", ex);
            }
        }

        public override bool IsRelationPresent(Guid itemGuid1, Guid itemGuid2, string relationType, bool differDirection = false)
        {
            try
            {
                // differDirection is passed through unchanged, letting the server tell the two
                // directions of a relation between the GUIDs apart.
                var response = CallWebServiceMethod(() => WebService.IsRelationPresent(connection.SID, itemGuid1, itemGuid2, relationType, differDirection));

                return response.Result;
            }
            catch (WebException ex)
            {
                throw new InternetConnectionException(ex.Message, ex);
            }

            catch (System.Net.Sockets.SocketException ex)
            {
                throw new InternetConnectionException(ex.Message);
            }

            catch (Exception ex)
            {
                throw new StoreException("Error while running IsRelationPresent.", ex);
            }
        }

        /// <summary>
        /// Retrieves the version of the clients for the specified module.
        /// </summary>
        /// <param name="clientType">Type of the client.</param>
        public string GetModuleVersion(ClientTypes clientType)
        {
            try
            {
                // The web service's ClientTypes has the same names but not always the same values.
                var serviceClientType = (Core.jalsaRenWS.ClientTypes)Enum.Parse(typeof(Core.jalsaRenWS.ClientTypes), clientType.ToString());
                // Unlike the other calls, this one sends no session ID.
                return CallWebServiceMethod(() => WebService.GetModuleVersion(serviceClientType)).StringData;
            }
            catch (WebException ex)
            {
                throw new InternetConnectionException(ex.Message, ex);
            }
            catch (System.Net.Sockets.SocketException ex)
            {
                throw new InternetConnectionException(ex.Message);
            }
            catch (Exception ex)
            {
                throw new StoreException("Error while retrieving version.", ex);
            }
        }

        /// <summary>
        /// Records the refresh time only on success. A non-success return code becomes a
        /// jalsaRenWebServiceException carrying the server's description.
        /// </summary>
        public void DownloadLicenseInfo()
        {
            var downloadLicenceReponse = default(LicenseResponse);
            if (TryDownloadLicenceInfo(out downloadLicenceReponse))
            {
                lastLicenseRefreshTime = DateTimeOffset.Now;
            }
            else
            {
                throw new jalsaRenWebServiceException(downloadLicenceReponse.Description, downloadLicenceReponse);
            }
        }

        private bool TryDownloadLicenceInfo(out LicenseResponse downloadLicenceReponse)
        {
// ReSharper disable once RedundantBaseQualifier
            downloadLicenceReponse = base.CallWebServiceMethod(
                () => WebService.GetLicenseInfo(connection.SID.ToString()),
                throwException: true
            );

            // Only a non-success return code yields false. Missing or mismatched user info throws
            // instead.
            if (downloadLicenceReponse.ReturnCode != enReturnCode.rcSuccess)
            {
                return false;
            }

            if (downloadLicenceReponse.CurrentUserLicenseInfo == null)
            {
                throw new jalsaRenWebServiceException(
                    $"License response does not contain current user info.",
                    downloadLicenceReponse
                );
            }
            else if (downloadLicenceReponse.CurrentUserLicenseInfo.UserGuid != UserGuid)
            {
                throw new jalsaRenWebServiceException(
                    $"License response current user info does not match the current user guid. Server says '{downloadLicenceReponse.CurrentUserLicenseInfo.UserGuid}', jalsaRenItemStore says '{UserGuid}'.",
                    downloadLicenceReponse
                );
            }

            // The stored response must produce a manager, which then drives the settings below.
            LicenseKeyLocalStorage.Store(downloadLicenceReponse);

            var manager = LicenseKeyLocalStorage.RequireManager();

            // The button is shown whenever the licence reports any business type other than the
            // default.
            ApplicationSettings.ShowCommercialOfferButton = manager.BusinessType != default(BusinessType);

            // The setting is written only when it differs from the licence value.
            if (ApplicationSettings.BusinessType != manager.BusinessType)
            {
                ApplicationSettings.BusinessType = manager.BusinessType;
            }

            // Raised only after the licence has been stored and the settings updated, so handlers
            // see the new values.
            OnLicenseChanged?.Invoke(this, EventArgs.Empty);

            return true;
        }

        /// <summary>
        /// A fresh licence is fetched on every re-login; a failure throws from here.
        /// </summary>
        protected override void OnAfterReLogin()
        {
            DownloadLicenseInfo();
        }

        /// <summary>
        /// Every successful call through this overload may trigger a licence refresh. An exception
        /// from that refresh is thrown even though the original call succeeded.
        /// </summary>
        protected override TResult CallWebServiceMethod<TResult>(WebServiceMethodDelegate<TResult> method)
        {
            var response = base.CallWebServiceMethod(method);

            if (response.ReturnCode == enReturnCode.rcSuccess)
                RefreshLicenseKeyInfo();

            return response;
        }

        /// <summary>
        /// Downloads the licence only when all three checks pass: no manager generated in the last
        /// three hours, no download in the last five minutes, and a logged-in connection. For
        /// example, with a manager generated four hours ago and the last download six minutes ago,
        /// a logged-in store downloads; at two minutes it does not.
        /// </summary>
        private void RefreshLicenseKeyInfo()
        {
            var manager = LicenseKeyLocalStorage.Manager;
            var managerIsPresent = manager != null;
            var managerCreatedWithinLimit = managerIsPresent && manager.GeneratedDate >= DateTimeOffset.UtcNow.AddHours(-3); // Three hours ago

            if (managerIsPresent && managerCreatedWithinLimit)
            {
                return;
            }

            if (lastLicenseRefreshTime.HasValue
                && (DateTimeOffset.Now - lastLicenseRefreshTime.Value).TotalMinutes <= 5)
            {
                return;
            }

            if (!connection.IsLogged)
                return;

            DownloadLicenseInfo();
        }

        /// <summary>
        /// Explicit interface implementation that exposes the base method through IRemoteItemStore
        /// without adding it to the class's public surface.
        /// </summary>
        string IRemoteItemStore.GetNewWebServiceAddressAfterMoving()
        {
            return base.GetNewWebServiceAddressAfterMoving();
        }
    }
}
