// Stand-in for the product's web service operations (not the real server): one method per operation that the client
// calls, with the client's name and parameters, working on the DataStore. Sessions live in memory; there is no
// licence (GetLicenseInfo answers with an empty licence, DownloadLicenceKeyNow is refused).
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using AdditionalFieldType = jalsaRen.Core.Data.AdditionalFieldType;
using AdditionalFieldsManager = jalsaRen.Core.Data.AdditionalFieldsManager;
using jalsaRen.Core.jalsaRenWS;
using Client = jalsaRen.Core.jalsaRenWS.jalsaRenWS;

namespace jalsaRenServer
{
    public class Service
    {
        /// <summary>Users column with the SHA-256 of the password; never sent to clients.</summary>
        public const string PasswordColumn = "Server_Password";

        private readonly DataStore store;
        private readonly Dictionary<Guid, LoginResponse> sessions = new Dictionary<Guid, LoginResponse>();
        private readonly object sync = new object();

        public Service(DataStore store)
        {
            this.store = store;
        }

        /// <summary>The version reported by GetInfo: the build of the client library.</summary>
        public static string Version => typeof(Client).Assembly.GetName().Version.ToString();

        #region Sessions and users

        public LoginResponse LogIn(string userName, string password, string version, string clientIdentification)
        {
            return LogIn(Guid.Empty, userName, password, version, clientIdentification, null, null, null, false);
        }

        public LoginResponse LogIn(string userName, string password, string version, string clientIdentification, string clientName, string domainName, string timeZoneId, bool isFullSync)
        {
            return LogIn(Guid.Empty, userName, password, version, clientIdentification, clientName, domainName, timeZoneId, isFullSync);
        }

        public LoginResponse LogIn(Guid userGuid, string userName, string password, string version, string clientIdentification, string clientName, string domainName, string timeZoneId, bool isFullSync)
        {
            lock (sync)
            {
                var users = store.Table("Users");
                var user = (userGuid != Guid.Empty ? store.Find(users, userGuid) : null)
                    ?? users.Rows.Cast<DataRow>().FirstOrDefault(r => string.Equals(r["UserName"] as string, userName, StringComparison.OrdinalIgnoreCase));
                if (user == null || !PasswordMatches(user, password))
                    return new LoginResponse { ReturnCode = enReturnCode.rcLoginFailed, Description = "Wrong user name or password." };
                if (user["Server_Locked"] is bool locked && locked)
                    return new LoginResponse { ReturnCode = enReturnCode.rcLoginAccountLocked, Description = "The user account is locked." };
                if (!(user["Active"] is bool active && active))
                    return new LoginResponse { ReturnCode = enReturnCode.rcLoginAccountNotActive, Description = "The user account is not active." };

                var session = new LoginResponse
                {
                    ReturnCode = enReturnCode.rcSuccess,
                    SessionId = Guid.NewGuid(),
                    UserId = (Guid)user["ItemGUID"],
                    IsAdmin = IsUserAdmin(user),
                    UserName = (string)user["UserName"],
                    AppVersion = version,
                };
                sessions[session.SessionId] = session;
                if (users.Columns.Contains("Server_LastLoginTime"))
                {
                    user["Server_LastLoginTime"] = DateTime.Now;
                    store.Save();
                }
                return session;
            }
        }

        public LoginResponse GetLoginData(Guid sessionId)
        {
            lock (sync)
                return sessions.TryGetValue(sessionId, out var session) ? session : BadSession<LoginResponse>();
        }

        public GeneralResponse LogOut(Guid sessionId)
        {
            lock (sync)
                return sessions.Remove(sessionId) ? new GeneralResponse() : BadSession<GeneralResponse>();
        }

        public GeneralResponse ChangeUserPassword(string userName, string password, string newPassword, string version)
        {
            lock (sync)
            {
                var user = store.Table("Users").Rows.Cast<DataRow>().FirstOrDefault(r => string.Equals(r["UserName"] as string, userName, StringComparison.OrdinalIgnoreCase));
                if (user == null || !PasswordMatches(user, password))
                    return new GeneralResponse { ReturnCode = enReturnCode.rcLoginFailed, Description = "Wrong user name or password." };
                user[PasswordColumn] = Hash(Plain(newPassword));
                store.Save();
                return new GeneralResponse();
            }
        }

        public BooleanResponse IsAdmin(Guid sid, string userName)
        {
            return Run<BooleanResponse>(sid, r =>
            {
                var user = store.Table("Users").Rows.Cast<DataRow>().FirstOrDefault(u => string.Equals(u["UserName"] as string, userName, StringComparison.OrdinalIgnoreCase));
                r.Result = user != null && IsUserAdmin(user);
            });
        }

        public ItemResponse GetUsers(Guid SID) => Search(SID, "Users", null, null, null, null);

        public GeneralResponse SaveUsers(Guid SID, DataSet Items) => Save(SID, "Users", Items);

        public GeneralResponse SendWelcomeEmailToUsers(Guid SID, DataSet Items, string webServiceAddress, WelcomeEmailMessageType messageType, string invitedByName)
        {
            return Refuse<GeneralResponse>(SID, "This server has no mail server to send e-mails.");
        }

        public ItemResponse GetGroups(Guid SID) => Search(SID, "Groups", null, null, null, null);

        public GeneralResponse SaveGroups(Guid SID, DataSet Items) => Save(SID, "Groups", Items);

        public GeneralResponse RemoveGroups(Guid SID, Guid[] Items) => RemoveItems(SID, "Groups", Items);

        private bool IsUserAdmin(DataRow user)
        {
            var groups = store.Table("Groups");
            return store.Relations((Guid)user["ItemGUID"]).SelectMany(r => new[] { r["ItemGUID1"], r["ItemGUID2"] }).Select(g => store.Find(groups, DataStore.AsGuid(g)))
                .Any(g => g != null && g["IsAdmin"] is bool isAdmin && isAdmin);
        }

        /// <summary>The client sends the password encrypted by jalsaRen.Core.Security; one that does not decrypt is taken as sent.</summary>
        private static bool PasswordMatches(DataRow user, string sentPassword)
        {
            return user[PasswordColumn] is string hash && string.Equals(hash, Hash(Plain(sentPassword)), StringComparison.OrdinalIgnoreCase);
        }

        private static string Plain(string sentPassword)
        {
            try { return jalsaRen.Core.Security.Decrypt(sentPassword); }
            catch (Exception) { return sentPassword; }
        }

        private static string Hash(string password)
        {
            using (var sha = SHA256.Create())
                return string.Concat(sha.ComputeHash(Encoding.UTF8.GetBytes(password ?? string.Empty)).Select(b => b.ToString("x2")));
        }

        #endregion

        #region Service information and licence

        public InfoResponse GetInfo()
        {
            return new InfoResponse
            {
                LoginType = jalsaRen.Core.jalsaRenWS.LoginType.ewAccountAuth,
                DomainName = string.Empty,
                UniqueID = store.Data.ExtendedProperties["UniqueID"] as string ?? string.Empty,
                CompanyName = "jalsaRenServer stand-in",
                jalsaRenVersion = Version,
                WebServiceVersion = Version,
            };
        }

        public InfoResponse GetInfo(Guid sessionId) => Run<InfoResponse>(sessionId, r => Copy(GetInfo(), r));

        public CheckStatusMethodResponse CheckStatus() => new CheckStatusMethodResponse();

        public CheckStatusMethodResponse CheckStatus(Guid sessionId) => Run<CheckStatusMethodResponse>(sessionId, r => { });

        public string GetVersion() => Version;

        public StringResponse GetModuleVersion(ClientTypes clientType) => new StringResponse { StringData = Version };

        /// <summary>There is no licence: an empty key with no bundles, products or expiration.</summary>
        public LicenseResponse GetLicenseInfo(string sessionId)
        {
            return Run<LicenseResponse>(Guid.TryParse(sessionId, out var sid) ? sid : Guid.Empty, r =>
            {
                r.GeneratedDateUtc = DateTime.UtcNow;
                r.Products = new LicenseKeyProductsV2();
                r.Bundles = new FeaturesLicenseBundle[0];
                r.CurrentUserLicenseInfo = new CurrentUserInfo { UserGuid = sessions[sid].UserId, Features = new FeatureWithEdition[0] };
            });
        }

        public GeneralResponse DownloadLicenceKeyNow(Guid sessionId)
        {
            return Run<GeneralResponse>(sessionId, r =>
            {
                r.ReturnCode = enReturnCode.rcLicenseError;
                r.Description = "No licence server is reachable from this server.";
            });
        }

        public AvailableVersionResponse GetLatestAvailableVersionNow(Guid sessionId) => Run<AvailableVersionResponse>(sessionId, r => { });

        public AvailableVersionResponse GetCurrentAvailableVersion(Guid sessionId) => Run<AvailableVersionResponse>(sessionId, r => { });

        /// <summary>This server knows no change log: the client then shows no versions.</summary>
        public ChangeLogResponse GetChangeLog(Guid sessionId, string fromVersion, string toVersion) => Run<ChangeLogResponse>(sessionId, r => { });

        public GeneralResponse ApproveVersionForUpdate(Guid sessionId, string outlookClientVersion, string webServiceVersion) => Refuse<GeneralResponse>(sessionId, "This server has no update service.");

        public SecuredDataApiTokenResponse ObtainSecuredDataApiToken(Guid sessionId) => Refuse<SecuredDataApiTokenResponse>(sessionId, "This server has no data API.");

        public GeneralResponse CreateEmailCampaignAccount(Guid SID, string email, string regionTwoLetterISO) => Refuse<GeneralResponse>(SID, "This server has no e-mail campaign service.");

        public PohodaSynchronizationResponse GetDataFromPohodaForImport(Guid SID, SynchronizationObject synchronizationObject, string pohodaExecutablePath, string pohodaUserName, string pohodaUserPassword, string pohodaDatabaseLocation, string pohodaDatabaseName, string pohodaDatabaseLoginName, string pohodaDatabasePassword, string companyIdentificationNumber, int executionTimeout, bool structureOnly)
        {
            return Refuse<PohodaSynchronizationResponse>(SID, "This server has no accounting system connected.");
        }

        public PohodaSynchronizationResponse ImportDataIntoPohoda(Guid SID, SynchronizationObject synchronizationObject, PohodaImportData[] importData) => Refuse<PohodaSynchronizationResponse>(SID, "This server has no accounting system connected.");

        public PohodaSynchronizationResponse UpdatePohodaData(Guid SID, SynchronizationObject synchronizationObject, string sqlCommand) => Refuse<PohodaSynchronizationResponse>(SID, "This server has no accounting system connected.");

        public StringResponse GetNewWebServiceAddressAfterMoving()
        {
            return new StringResponse { ReturnCode = enReturnCode.rcGeneralError, Description = "The web service was not moved." };
        }

        public DecimalResponse GetCurrentDbSize(Guid sessionId) => Run<DecimalResponse>(sessionId, r => r.DecimalData = store.SizeInMegabytes);

        public BooleanResponse IsDbCapacityFull(Guid sessionId) => Run<BooleanResponse>(sessionId, r => r.Result = false);

        public StringArrayResponse GetFolderList(Guid sessionId)
        {
            return Run<StringArrayResponse>(sessionId, r => r.Values = store.Table("ObjectTypes").Rows.Cast<DataRow>().Select(o => o["FolderName"] as string).Where(f => f != null).ToArray());
        }

        public StringArrayResponse GetLogFiles(Guid sessionId) => Run<StringArrayResponse>(sessionId, r => r.Values = new string[0]);

        public StringResponse ReadLogFile(Guid sessionId, string fileName)
        {
            return Refuse<StringResponse>(sessionId, "Log file '" + fileName + "' not found.");
        }

        #endregion

        #region Items

        /// <summary>The object types with the options saved for them in ObjectTypesOptions (TrackHistory, PrivateItemsEnabled) in place of their own, as the service joins them.</summary>
        public ItemResponse GetObjectTypes(Guid SID) => Run<ItemResponse>(SID, r =>
        {
            r.Items = store.ToDataSet("ObjectTypes", store.Select("ObjectTypes", null, null, null), null);
            foreach (DataRow option in store.Table("ObjectTypesOptions").Rows)
                foreach (DataRow type in r.Items.Tables[0].Select("ObjectTypeID = " + option["ObjectTypeID"]))
                    foreach (var column in new[] { "TrackHistory", "PrivateItemsEnabled" })
                        if (option[column] != DBNull.Value)
                            type[column] = option[column];
            r.Items.AcceptChanges();
        });

        public ItemResponse SearchItems(Guid SID, string ItemType, string[] ReturnFields, string Filter, string Order, WsQueryParameter[] queryParameters)
        {
            return Search(SID, ItemType, ReturnFields, Filter, Order, queryParameters);
        }

        public ItemResponse SearchItemsIntoDataSet(Guid SID, string ItemType, JoinedObject[] JoinedTables, string[] ReturnFields, string Filter, int StartAt, int Limit, string Order, WsQueryParameter[] queryParameters)
        {
            return Search(SID, ItemType, ReturnFields, Filter, Order, queryParameters, StartAt, Limit);
        }

        public ItemCountResponse SearchItemsCount(Guid SID, string ItemType, JoinedObject[] JoinedTables, string Filter, string Order, WsQueryParameter[] queryParameters)
        {
            return Run<ItemCountResponse>(SID, r => r.Count = store.Select(ItemType, Filter, null, queryParameters).Length);
        }

        public ItemCountResponse SearchItemsIntoDataSetCount(Guid SID, string ItemType, JoinedObject[] JoinedTables, string[] ReturnFields, string Filter, int StartAt, int Limit, string Order, WsQueryParameter[] queryParameters)
        {
            return SearchItemsCount(SID, ItemType, JoinedTables, Filter, Order, queryParameters);
        }

        public ItemCountResponse GetItemCount(Guid SID, string ItemType) => Run<ItemCountResponse>(SID, r => r.Count = store.Table(ItemType).Rows.Count);

        public ItemResponse GetItems(Guid SID, string ItemType, string[] ReturnFields, Guid[] itemGuids, string Order)
        {
            return Run<ItemResponse>(SID, r =>
            {
                var ids = new HashSet<Guid>(itemGuids ?? new Guid[0]);
                var rows = store.Select(ItemType, null, Order, null).Where(row => ids.Contains(DataStore.AsGuid(row["ItemGUID"])));
                r.Items = store.ToDataSet(ItemType, rows, ReturnFields);
            });
        }

        public GeneralResponse SaveItems(Guid SID, string ItemType, DataSet Items, bool raiseTriggers, bool invokeClientSideWorkflowActions)
        {
            return Save(SID, ItemType, Items);
        }

        public GeneralResponse SaveItems(Guid SID, string ItemType, DataSet Items, bool raiseTriggers, bool invokeClientSideWorkflowActions, string[] ignoredUserErrorMessages, string clientVersion)
        {
            return Save(SID, ItemType, Items, clientVersion);
        }

        /// <summary>The item's history as the saves recorded it (see DataStore.LogHistory), oldest change first.</summary>
        public ItemResponse GetItemHistory(Guid SID, Guid itemGuid, string ItemType)
        {
            return Run<ItemResponse>(SID, r => r.Items = store.Data.Tables.Contains("ItemHistory")
                ? store.ToDataSet("ItemHistory", store.Table("ItemHistory").Rows.Cast<DataRow>().Where(h => DataStore.AsGuid(h["ItemGUID"]) == itemGuid).OrderBy(h => (long)h["ChangeID"]), null)
                : null);
        }

        public GeneralResponse RemoveItem(Guid SID, string ItemType, Guid itemGuid, string clientVersion) => RemoveItems(SID, ItemType, new[] { itemGuid });

        public GeneralResponse RemoveItems(Guid SID, string ItemType, Guid[] itemGuids, string clientVersion) => RemoveItems(SID, ItemType, itemGuids);

        public GeneralResponse RemoveItems(Guid SID, string ItemType, Guid[] itemGuids)
        {
            return Run<GeneralResponse>(SID, r =>
            {
                store.Remove(ItemType, itemGuids);
                store.Save();
            });
        }

        public GeneralResponse ReserveItemRemove(Guid SID, string ItemType, Guid itemGuid) => Run<GeneralResponse>(SID, r => { });

        /// <summary>Those of the items whose identifier is held by a Guid column of any item table (the skipped columns aside).</summary>
        public GuidArrayResponse DetermineReferencedIdentifiers(Guid SID, string ItemType, Guid[] itemGuids, ReferencedColumn[] skipColumns)
        {
            return Run<GuidArrayResponse>(SID, r =>
            {
                var referenced = new HashSet<Guid>();
                foreach (DataTable table in store.Data.Tables)
                {
                    if (table.TableName == "Relations" || table.TableName == "ItemChanges" || table.TableName == "Attachments")
                        continue;
                    foreach (var column in table.Columns.Cast<DataColumn>().Where(c => c.DataType == typeof(Guid) && c.ColumnName != "ItemGUID"
                        && !(skipColumns ?? new ReferencedColumn[0]).Any(k => string.Equals(k.FolderName, table.TableName, StringComparison.OrdinalIgnoreCase) && string.Equals(k.ColumnName, c.ColumnName, StringComparison.OrdinalIgnoreCase))))
                        referenced.UnionWith(table.Rows.Cast<DataRow>().Select(row => DataStore.AsGuid(row[column])));
                }
                r.Values = (itemGuids ?? new Guid[0]).Where(referenced.Contains).ToArray();
            });
        }

        public BooleanResponse CanUserViewItems(Guid SID, string ItemType) => Run<BooleanResponse>(SID, r => r.Result = true);

        public BooleanResponse CanUserCreateItems(Guid SID, string ItemType) => Run<BooleanResponse>(SID, r => r.Result = true);

        public BooleanResponse CanUserEditItems(Guid SID, string ItemType) => Run<BooleanResponse>(SID, r => r.Result = true);

        public BooleanResponse CanUserRemoveItems(Guid SID, string ItemType) => Run<BooleanResponse>(SID, r => r.Result = true);

        public BooleanResponse CanUserEditItem(Guid SID, string ItemType, Guid itemGuid) => Run<BooleanResponse>(SID, r => r.Result = store.Find(store.Table(ItemType), itemGuid) != null);

        public BooleanResponse CanUserRemoveItem(Guid SID, string ItemType, Guid itemGuid) => CanUserEditItem(SID, ItemType, itemGuid);

        /// <summary>Items of the folder related to the given item (in either direction), filtered and sorted.</summary>
        public ItemResponse GetRelatedItems(Guid SID, string ItemType, RelatedTable[] RelatedTables, string[] ReturnFields, Guid itemGuid, string relationType, string Filter, int StartAt, int Limit, string Order)
        {
            return Run<ItemResponse>(SID, r =>
            {
                var related = new HashSet<Guid>(store.Relations(itemGuid, relationType)
                    .Select(x => DataStore.AsGuid(x["ItemGUID1"]) == itemGuid ? DataStore.AsGuid(x["ItemGUID2"]) : DataStore.AsGuid(x["ItemGUID1"])));
                var rows = store.Select(ItemType, Filter, Order, null).Where(row => related.Contains(DataStore.AsGuid(row["ItemGUID"])));
                r.Items = store.ToDataSet(ItemType, rows, ReturnFields, StartAt, Limit);
            });
        }

        public BooleanResponse IsRelationPresent(Guid SID, Guid itemGuid1, Guid itemGuid2, string relationType, bool differDirection)
        {
            return Run<BooleanResponse>(SID, r => r.Result = store.Relations(itemGuid1, relationType).Any(x =>
                (DataStore.AsGuid(x["ItemGUID1"]) == itemGuid1 && DataStore.AsGuid(x["ItemGUID2"]) == itemGuid2)
                || (!differDirection && DataStore.AsGuid(x["ItemGUID2"]) == itemGuid1 && DataStore.AsGuid(x["ItemGUID1"]) == itemGuid2)));
        }

        public BooleanResponse IsRelationPresent(Guid SID, Guid itemGuid1, Guid itemGuid2, bool differDirection)
        {
            return IsRelationPresent(SID, itemGuid1, itemGuid2, null, differDirection);
        }

        public BooleanResponse IsRelationPresent(Guid SID, Guid itemGuid, int objectTypeId1, int objectTypeId2, string relationType)
        {
            return Run<BooleanResponse>(SID, r => r.Result = store.Relations(itemGuid, relationType).Any(x =>
                (DataStore.AsGuid(x["ItemGUID1"]) == itemGuid && Convert.ToInt32(x["ObjectTypeID1"]) == objectTypeId1 && Convert.ToInt32(x["ObjectTypeID2"]) == objectTypeId2)
                || (DataStore.AsGuid(x["ItemGUID2"]) == itemGuid && Convert.ToInt32(x["ObjectTypeID2"]) == objectTypeId1 && Convert.ToInt32(x["ObjectTypeID1"]) == objectTypeId2)));
        }

        public BooleanResponse IsRelationPresent(Guid SID, Guid itemGuid, string relationType)
        {
            return Run<BooleanResponse>(SID, r => r.Result = store.Relations(itemGuid, relationType).Any());
        }

        public ColumnResponse GetDatabaseColumns(Guid sessionId, string itemType) => GetDatabaseColumns(sessionId, itemType, false);

        /// <summary>The columns of the folder's table with their SQL types (upper case, as the client wants them); Server_ and _ columns only when asked for.</summary>
        public ColumnResponse GetDatabaseColumns(Guid sessionId, string itemType, bool includeServerColumns)
        {
            return Run<ColumnResponse>(sessionId, r => r.Columns = store.Table(itemType).Columns.Cast<DataColumn>()
                .Where(c => c.ColumnName != PasswordColumn && (includeServerColumns || !(c.ColumnName.StartsWith("Server_") || c.ColumnName.StartsWith("_"))))
                .Select(c => new DatabaseColumn
                {
                    ColumnName = c.ColumnName,
                    ColumnType = SqlType(c.DataType),
                    Nullable = c.ColumnName != "ItemGUID",
                    Size = c.DataType == typeof(string) ? (c.MaxLength > 0 ? c.MaxLength : -1) : 0,
                    Precision = c.DataType == typeof(decimal) ? 18 : 0,
                    Scale = c.DataType == typeof(decimal) ? 4 : 0,
                }).ToArray());
        }

        private static string SqlType(Type type)
        {
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Boolean: return "BIT";
                case TypeCode.Byte: return "TINYINT";
                case TypeCode.Int16: return "SMALLINT";
                case TypeCode.Int32: return "INT";
                case TypeCode.Int64: return "BIGINT";
                case TypeCode.Decimal: return "DECIMAL";
                case TypeCode.Double: return "FLOAT";
                case TypeCode.Single: return "REAL";
                case TypeCode.DateTime: return "DATETIME";
                case TypeCode.String: return "NVARCHAR";
            }
            return type == typeof(Guid) ? "UNIQUEIDENTIFIER" : type == typeof(DateTimeOffset) ? "DATETIMEOFFSET" : "VARBINARY";
        }

        /// <summary>Changes with ids after lastChangeId up to maxLastChangeId (all when 0), in change order.</summary>
        public ItemResponse GetChangedItemsIdentifiers(Guid sessionId, long lastChangeId, long maxLastChangeId)
        {
            return Run<ItemResponse>(sessionId, r => r.Items = store.ToDataSet("ItemChanges", store.Select("ItemChanges",
                "ChangeID > " + lastChangeId + (maxLastChangeId > 0 ? " AND ChangeID <= " + maxLastChangeId : string.Empty), "ChangeID", null), null));
        }

        public LastChangeResponse GetItemsLastChange(Guid sessionId)
        {
            return Run<LastChangeResponse>(sessionId, r =>
            {
                var last = store.Select("ItemChanges", null, "ChangeID DESC", null).FirstOrDefault();
                r.LastChangeId = last == null ? 0 : (long)last["ChangeID"];
                r.LastChange = last == null ? DateTime.UtcNow : (DateTime)last["Changed"];
            });
        }

        /// <summary>A checksum of the folder: the sum of the versions of its items last changed up to the given time.</summary>
        public ChecksumResponse GetItemsChecksum(Guid sessionId, string itemType, DateTime till)
        {
            return Run<ChecksumResponse>(sessionId, r =>
            {
                var changed = store.Table("ItemChanges").Rows.Cast<DataRow>().GroupBy(c => (Guid)c["ItemGUID"]).ToDictionary(g => g.Key, g => g.Max(c => (DateTime)c["Changed"]));
                r.Checksum = store.Table(itemType).Rows.Cast<DataRow>()
                    .Where(i => !changed.TryGetValue(DataStore.AsGuid(i["ItemGUID"]), out var time) || time <= till.ToUniversalTime())
                    .Sum(i => i["ItemVersion"] == DBNull.Value ? 0L : Convert.ToInt64(i["ItemVersion"]));
            });
        }

        #endregion

        #region Attachments

        /// <summary>
        /// Stores one segment of an attachment: a segment without a revision starts a new revision (the next number for
        /// the parent item), the later segments are appended to the revision that the first one got.
        /// </summary>
        public SaveAttachmentResponse SaveItemAttachment(Guid SID, ItemAttachment attachment, bool compressed)
        {
            return Run<SaveAttachmentResponse>(SID, r =>
            {
                var table = store.Table("Attachments");
                var rows = Attachments(attachment.ParentGuid, null).ToList();
                var row = attachment.Revision >= 0 ? rows.FirstOrDefault(a => (int)a["Revision"] == attachment.Revision) : null;
                if (row == null)
                {
                    foreach (var other in rows)
                        other["Active"] = false;
                    row = table.Rows.Add(Guid.NewGuid(), attachment.ParentGuid, attachment.ParentItemType,
                        rows.Select(a => (int)a["Revision"]).DefaultIfEmpty(0).Max() + 1, true, attachment.FileName, attachment.FileExtension,
                        attachment.Size, (object)attachment.CompressedSize ?? DBNull.Value, attachment.FileCreationTime, attachment.FileLastWriteTime, new byte[0]);
                }
                var data = (byte[])row["Data"];
                row["Data"] = data.Concat(attachment.Data ?? new byte[0]).ToArray();
                r.AttachmentRevision = (int)row["Revision"];
                store.Save();
            });
        }

        public AttachmentSizeResponse GetItemAttachmentUploadedSize(Guid SID, Guid itemGuid, int revision)
        {
            return Run<AttachmentSizeResponse>(SID, r => r.UploadedSize = (ulong)((byte[])Attachment(itemGuid, revision)["Data"]).LongLength);
        }

        /// <summary>The original size, or the size of the compressed data when asked for and the attachment is compressed.</summary>
        public AttachmentSizeResponse GetItemAttachmentSize(Guid SID, Guid itemGuid, int revision, bool compressed)
        {
            return Run<AttachmentSizeResponse>(SID, r =>
            {
                var row = Attachment(itemGuid, revision);
                r.UploadedSize = Convert.ToUInt64(compressed && row["CompressedSize"] != DBNull.Value ? row["CompressedSize"] : row["Size"]);
            });
        }

        public BooleanResponse IsAttachmentPresent(Guid SID, Guid itemGuid, int? revision) => Run<BooleanResponse>(SID, r => r.Result = Attachments(itemGuid, revision).Any());

        public BooleanResponse IsAttachmentCompressed(Guid SID, Guid itemGuid, int? revision)
        {
            return Run<BooleanResponse>(SID, r => r.Result = Attachments(itemGuid, revision).Any(a => a["CompressedSize"] != DBNull.Value));
        }

        public BooleanResponse ActivateItemAttachmentRevision(Guid SID, Guid itemGuid, int? revision)
        {
            return Run<BooleanResponse>(SID, r =>
            {
                var rows = Attachments(itemGuid, null).ToList();
                r.Result = rows.Any(a => (int)a["Revision"] == revision);
                if (!r.Result)
                    return;
                foreach (var row in rows)
                    row["Active"] = (int)row["Revision"] == revision;
                store.Save();
            });
        }

        public BooleanResponse RemoveAttachment(Guid SID, Guid parentGuid, int? revision)
        {
            return Run<BooleanResponse>(SID, r =>
            {
                var rows = Attachments(parentGuid, revision).ToList();
                foreach (var row in rows)
                    store.Table("Attachments").Rows.Remove(row);
                r.Result = rows.Count > 0;
                store.Save();
            });
        }

        /// <summary>The stored bytes of an attachment revision (the latest when none is given); null for an unknown session or attachment.</summary>
        public byte[] GetBinaryAttachment(Guid sid, Guid itemGuid, int? revision)
        {
            lock (sync)
            {
                if (!sessions.ContainsKey(sid))
                    return null;
                return Attachments(itemGuid, revision).OrderByDescending(a => (int)a["Revision"]).FirstOrDefault()?["Data"] as byte[];
            }
        }

        private IEnumerable<DataRow> Attachments(Guid parentGuid, int? revision)
        {
            return store.Table("Attachments").Rows.Cast<DataRow>().Where(a => DataStore.AsGuid(a["ParentGUID"]) == parentGuid && (revision == null || (int)a["Revision"] == revision));
        }

        private DataRow Attachment(Guid parentGuid, int revision)
        {
            return Attachments(parentGuid, revision).FirstOrDefault() ?? throw new InvalidOperationException("Attachment of item '" + parentGuid + "' in revision " + revision + " not found.");
        }

        #endregion

        #region Additional fields and workflow

        /// <summary>The additional fields of a module (by folder name), in their rank order.</summary>
        public ItemResponse GetAdditionalFields(Guid SID, string moduleName)
        {
            return Run<ItemResponse>(SID, r =>
            {
                var module = store.Table("ObjectTypes").Rows.Cast<DataRow>().FirstOrDefault(o => string.Equals(o["FolderName"] as string, moduleName, StringComparison.OrdinalIgnoreCase));
                var id = module == null ? -1 : Convert.ToInt32(module["ObjectTypeID"]);
                r.Items = store.ToDataSet("AdditionalFields", store.Select("AdditionalFields", null, "Rank", null).Where(f => Convert.ToInt32(f["ObjectTypeID"]) == id), null);
            });
        }

        /// <summary>Saves the fields; a new field gets the next FieldID and rank, and its column is added to the module's table.</summary>
        public GeneralResponse SaveAdditionalFields(Guid SID, DataSet Items)
        {
            return Run<GeneralResponse>(SID, r =>
            {
                var fields = store.Table("AdditionalFields");
                var incoming = Items.Tables[0];
                foreach (var column in new[] { "FieldID", "Rank" })
                {
                    if (!incoming.Columns.Contains(column))
                        incoming.Columns.Add(column, typeof(int));
                }
                foreach (DataRow row in incoming.Rows)
                {
                    var existing = store.Find(fields, (Guid)DataStore.Coerce(row["ItemGUID"], typeof(Guid)));
                    var objectTypeId = Convert.ToInt32(row["ObjectTypeID"]);
                    if (row["FieldID"] == DBNull.Value)
                        row["FieldID"] = existing?["FieldID"] ?? fields.Rows.Cast<DataRow>().Select(f => Convert.ToInt32(f["FieldID"])).DefaultIfEmpty(0).Max() + 1;
                    if (row["Rank"] == DBNull.Value)
                        row["Rank"] = existing?["Rank"] ?? fields.Rows.Cast<DataRow>().Count(f => Convert.ToInt32(f["ObjectTypeID"]) == objectTypeId) + 1;
                    var type = (AdditionalFieldType)Convert.ToInt32(row["Type"]);
                    var folder = store.Table("ObjectTypes").Rows.Cast<DataRow>().FirstOrDefault(o => Convert.ToInt32(o["ObjectTypeID"]) == objectTypeId)?["FolderName"] as string;
                    var column = AdditionalFieldsManager.GetAdditionalFieldColumnName(Convert.ToInt32(row["FieldID"]), type);
                    if (folder != null && store.Data.Tables.Contains(folder) && !store.Table(folder).Columns.Contains(column))
                        store.Table(folder).Columns.Add(column, ColumnType(type));
                }
                store.SaveRows("AdditionalFields", incoming);
                store.Save();
            });
        }

        private static Type ColumnType(AdditionalFieldType type)
        {
            switch (type)
            {
                case AdditionalFieldType.ComboBox:
                case AdditionalFieldType.Relation: return typeof(Guid);
                case AdditionalFieldType.NumericBox: return typeof(decimal);
                case AdditionalFieldType.CheckBox: return typeof(bool);
                case AdditionalFieldType.DateEdit: return typeof(DateTime);
                default: return typeof(string);
            }
        }

        public GeneralResponse RemoveAdditionalFields(Guid SID, Guid[] Items) => RemoveItems(SID, "AdditionalFields", Items);

        public BooleanResponse CanRemoveAdditionalField(Guid SID, Guid itemGuid) => Run<BooleanResponse>(SID, r => r.Result = true);

        /// <summary>Removes the workflow model with its flows and their actions.</summary>
        public GeneralResponse RemoveWorkFlowModel(Guid SID, Guid modelGuid)
        {
            return Run<GeneralResponse>(SID, r =>
            {
                RemoveFlows(f => DataStore.AsGuid(f["ModelGUID"]) == modelGuid);
                store.Remove("Models", new[] { modelGuid });
                store.Save();
            });
        }

        /// <summary>Removes the workflow state (an enum value) with the flows that lead from or to it; an unknown state is an error.</summary>
        public GeneralResponse RemoveWorkFlowState(Guid SID, Guid stateGuid)
        {
            return Run<GeneralResponse>(SID, r =>
            {
                if (store.Find(store.Table("EnumValues"), stateGuid) == null)
                    throw new InvalidOperationException("Workflow state '" + stateGuid + "' not found.");
                RemoveFlows(f => DataStore.AsGuid(f["ParentStatusGUID"]) == stateGuid || DataStore.AsGuid(f["ChildStatusGUID"]) == stateGuid);
                store.Remove("EnumValues", new[] { stateGuid });
                store.Save();
            });
        }

        private void RemoveFlows(Func<DataRow, bool> which)
        {
            var flows = store.Table("Flows").Rows.Cast<DataRow>().Where(which).Select(f => (Guid)f["ItemGUID"]).ToList();
            store.Remove("Actions", store.Table("Actions").Rows.Cast<DataRow>().Where(a => flows.Contains(DataStore.AsGuid(a["FlowGUID"]))).Select(a => (Guid)a["ItemGUID"]).ToList());
            store.Remove("Flows", flows);
        }

        #endregion

        #region Named procedures and functions

        public ScalarResponse ExecuteScalar(Guid SID, string procedureName, object[] parameters)
        {
            return Run<ScalarResponse>(SID, r => r.Result = Procedure(procedureName, parameters ?? new object[0]));
        }

        public ScalarResponse ExecuteScalarValuedFunction(Guid SID, string functionName, object[] parameters)
        {
            return Run<ScalarResponse>(SID, r => r.Result = Procedure(functionName, parameters ?? new object[0]));
        }

        public ItemResponse ExecuteProcedure(Guid SID, string procedureName, object[] parameters)
        {
            return Run<ItemResponse>(SID, r => r.Items = Procedure(procedureName, parameters ?? new object[0]) as DataSet);
        }

        public ItemResponse ExecuteTableValuedFunction(Guid SID, string functionName, object[] parameters)
        {
            return Run<ItemResponse>(SID, r => r.Items = Procedure(functionName, parameters ?? new object[0]) as DataSet);
        }

        /// <summary>The stored procedures and functions of the database that the client calls by name.</summary>
        private object Procedure(string name, object[] p)
        {
            var users = store.Table("Users");
            switch ((name ?? string.Empty).Replace("[", "").Replace("]", "").Replace("dbo.", ""))
            {
                case "jalsaRenSP_IsUserAccountLocked":
                    return store.Find(users, (Guid)DataStore.Coerce(p[0], typeof(Guid)))?["Server_Locked"] is bool locked && locked;
                case "jalsaRenSP_UnlockUserAccount":
                    var user = store.Find(users, (Guid)DataStore.Coerce(p[0], typeof(Guid)));
                    if (user != null)
                    {
                        user["Server_Locked"] = false;
                        store.Save();
                    }
                    return null;
                case "jalsaRenSP_GetUserLastLoginTime":
                    return store.Find(users, (Guid)DataStore.Coerce(p[0], typeof(Guid)))?["Server_LastLoginTime"] is DateTime time ? (object)time : null;
                case "GetAllWorkflowStatesWithName":
                    // States (enum values) of the workflow enum type, optionally only those with the given name.
                    var type = store.Select("EnumTypes", "EnumName = @Name", null, new[] { new WsQueryParameter { Name = "@Name", Value = Convert.ToString(p[0]), Type = "System.String" } }).FirstOrDefault();
                    var states = store.Table("EnumValues").Rows.Cast<DataRow>().Where(v => type != null && DataStore.AsGuid(v["EnumType"]) == (Guid)type["ItemGUID"]
                        && (p.Length < 2 || p[1] == null || string.Equals(v["FileAs"] as string, Convert.ToString(p[1]), StringComparison.OrdinalIgnoreCase)));
                    return store.ToDataSet("EnumValues", states, null);
                case "GetWorkflowStateGuid":
                    var set = (DataSet)Procedure("GetAllWorkflowStatesWithName", new[] { p.Length > 1 ? p[1] : null, p[0] });
                    return set.Tables[0].Rows.Count > 0 ? set.Tables[0].Rows[0]["ItemGUID"] : null;
                case "jalsaRenSP_ConvertWorkflowToBasic":
                case "jalsaRenSP_ConvertWorkflowToAdvanced":
                    // A basic workflow has no flows; the advanced one starts with none and gets them in the designer.
                    var modelGuid = (Guid)DataStore.Coerce(p[0], typeof(Guid));
                    var model = store.Find(store.Table("Models"), modelGuid) ?? throw new InvalidOperationException("Workflow model '" + modelGuid + "' not found.");
                    model["IsUsingFlows"] = name.EndsWith("Advanced");
                    if (name.EndsWith("Basic"))
                        RemoveFlows(f => DataStore.AsGuid(f["ModelGUID"]) == modelGuid);
                    store.Save();
                    return null;
                case "GetCustomizationStats":
                    // Workflow models per module (the folder of their enum type), basic and advanced ones counted apart.
                    var stats = new DataTable("CustomizationStats") { Columns = { { "FolderName", typeof(string) }, { "Key", typeof(string) }, { "Value", typeof(int) } } };
                    var enumTypes = store.Table("EnumTypes");
                    foreach (var group in store.Table("Models").Rows.Cast<DataRow>()
                        .Select(m => new { Folder = store.Find(enumTypes, DataStore.AsGuid(m["EnumTypeGUID"]))?["FolderName"] as string, Advanced = m["IsUsingFlows"] is bool f && f })
                        .Where(m => m.Folder != null).GroupBy(m => m.Folder))
                    {
                        stats.Rows.Add(group.Key, "CustomEnabledBasicWorkflowsCount", group.Count(m => !m.Advanced));
                        stats.Rows.Add(group.Key, "CustomEnabledAdvancedWorkflowsCount", group.Count(m => m.Advanced));
                    }
                    return new DataSet("dsItems") { Tables = { stats } };
                case "jalsaRenSP_GetLatestRevision":
                    return Attachments((Guid)DataStore.Coerce(p[0], typeof(Guid)), null).Select(a => (int?)a["Revision"]).Max();
                case "GetJournalFirstAcceptableDate":
                    // A closed week (JournalLockInterval 1, Monday first) or month (2) locks its journal once the current one
                    // reaches its JournalLockDay; without an interval nothing is locked (the database's smallest date).
                    object Setting(string n) => store.Table("GlobalSettings").Rows.Cast<DataRow>().FirstOrDefault(r => r["Name"] as string == n)?["Value"];
                    int interval = Convert.ToInt32(Setting("JournalLockInterval") ?? 0), lockDay = Convert.ToInt32(Setting("JournalLockDay") ?? 0);
                    var today = DateTime.Today;
                    var period = interval == 1 ? today.AddDays(-(((int)today.DayOfWeek + 6) % 7)) : new DateTime(today.Year, today.Month, 1);
                    if (interval != 1 && interval != 2)
                        return new DateTime(1753, 1, 1);
                    return (today - period).Days + 1 >= lockDay ? period : interval == 1 ? period.AddDays(-7) : period.AddMonths(-1);
                case "GetExchangeRatesDefaultCurrencyColumnsTable":
                    // The price columns that a folder keeps in the default currency too (<price>DefaultCurrency, and
                    // <price>ParentCurrency where kept); no date or currency column given: the client takes <price>Changed and CurrencyEn.
                    var priceColumns = new DataTable("DefaultCurrencyColumns") { Columns = { { "FolderName", typeof(string) }, { "SourceColumnName", typeof(string) }, { "DateColumnName", typeof(string) }, { "CurrencyEnColumnName", typeof(string) }, { "DoParent", typeof(bool) } } };
                    foreach (DataTable table in store.Data.Tables)
                        foreach (var source in table.Columns.Cast<DataColumn>().Select(c => c.ColumnName).Where(c => table.Columns.Contains(c + "DefaultCurrency")).ToList())
                            priceColumns.Rows.Add(table.TableName, source, null, null, table.Columns.Contains(source + "ParentCurrency"));
                    return new DataSet("dsItems") { Tables = { priceColumns } };
                case "GetDefaultCurrencyIdentifier":
                    return store.Data.Tables.Contains("Currencies") ? store.Table("Currencies").Rows.Cast<DataRow>().Where(c => c["IsDefault"] is bool d && d).Select(c => c["ItemGUID"]).FirstOrDefault() : null;
                default:
                    throw new InvalidOperationException("Could not find stored procedure '" + name + "'.");
            }
        }

        #endregion

        #region Helpers

        private ItemResponse Search(Guid sid, string folder, string[] fields, string filter, string order, WsQueryParameter[] parameters, int startAt = 0, int limit = 0)
        {
            return Run<ItemResponse>(sid, r => r.Items = store.ToDataSet(folder, store.Select(folder, filter, order, parameters), fields, startAt, limit));
        }

        private GeneralResponse Save(Guid sid, string folder, DataSet items, string clientVersion = null)
        {
            return Run<GeneralResponse>(sid, r =>
            {
                if (items == null || items.Tables.Count == 0)
                    return;
                var table = items.Tables[0];
                if (store.Table(folder).TableName == "Users" && table.Columns.Contains(PasswordColumn))
                {
                    // A new password comes in plain text from the administration; only its hash is kept.
                    foreach (DataRow row in table.Rows)
                        row[PasswordColumn] = row[PasswordColumn] is string password && password.Length > 0 ? Hash(password) : store.Find(store.Table("Users"), (Guid)DataStore.Coerce(row["ItemGUID"], typeof(Guid)))?[PasswordColumn] ?? DBNull.Value;
                }
                store.SaveRows(folder, table, sessions[sid].UserId, clientVersion ?? sessions[sid].AppVersion);
                store.Save();
            });
        }

        /// <summary>Runs the operation for a valid session under the store lock; errors become rcGeneralError.</summary>
        private T Run<T>(Guid sid, Action<T> operation) where T : GeneralResponse, new()
        {
            lock (sync)
            {
                if (!sessions.ContainsKey(sid))
                    return BadSession<T>();
                var response = new T { ReturnCode = enReturnCode.rcSuccess };
                try
                {
                    operation(response);
                }
                catch (Exception e)
                {
                    store.Data.RejectChanges();
                    return new T { ReturnCode = enReturnCode.rcGeneralError, Description = e.Message };
                }
                return response;
            }
        }

        private T Refuse<T>(Guid sid, string reason) where T : GeneralResponse, new()
        {
            return Run<T>(sid, r =>
            {
                r.ReturnCode = enReturnCode.rcGeneralError;
                r.Description = reason;
            });
        }

        private static T BadSession<T>() where T : GeneralResponse, new()
        {
            return new T { ReturnCode = enReturnCode.rcBadSession, Description = "The session is not valid." };
        }

        private static void Copy(InfoResponse from, InfoResponse to)
        {
            to.LoginType = from.LoginType;
            to.DomainName = from.DomainName;
            to.UniqueID = from.UniqueID;
            to.CompanyName = from.CompanyName;
            to.jalsaRenVersion = from.jalsaRenVersion;
            to.WebServiceVersion = from.WebServiceVersion;
        }

        #endregion
    }
}
