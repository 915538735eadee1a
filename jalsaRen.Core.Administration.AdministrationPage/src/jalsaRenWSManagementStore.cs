/*
 * Connects the administration pages to the remote web service. Each public method sends the
 * session identifier and its arguments to the service in one call and checks the returned code. It
 * then turns the returned DataSet into OutlookItem arrays, DataRows or converted response objects.
 * Service calls made here run through the overridden CallWebServiceMethod, which handles a forced
 * password change, a rejected access token and a moved service before the caller sees the result.
 * Most methods report network failures as InternetConnectionException and anything else as a
 * StoreException that wraps the cause. Shared state is limited to the current user's item, loaded
 * lazily under a lock, and the license key manager, which is rebuilt on demand after it is purged.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;

using jalsaRen.Core.Administration.AdministrationPage.Licences;
using jalsaRen.Core.Api.Pohoda.Data;
using jalsaRen.Core.Api.Pohoda.Enumerations;
using jalsaRen.Core.Data;
using jalsaRen.Core.jalsaRenWS;
using jalsaRen.Core.Events;
using jalsaRen.Core.Exceptions;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Dialogs;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Licence;
using jalsaRen.Core.Licence.Enumerations;
using jalsaRen.Core.Licence.Restrictions;
using jalsaRen.Core.Modules;
using jalsaRen.Core.WebService;
using SynchronizationObject = jalsaRen.Core.Api.Pohoda.Enumerations.SynchronizationObject;
using PohodaImportData = jalsaRen.Core.Api.Pohoda.Data.PohodaImportData;

using GeneralResponse = jalsaRen.Core.jalsaRenWS.GeneralResponse;
using InfoResponse = jalsaRen.Core.jalsaRenWS.InfoResponse;
using ItemResponse = jalsaRen.Core.jalsaRenWS.ItemResponse;            
using RelatedTable = jalsaRen.Core.jalsaRenWS.RelatedTable;
using AvailableVersionResponse = jalsaRen.Core.jalsaRenWS.AvailableVersionResponse;
using CheckStatusMethodResponse = jalsaRen.Core.jalsaRenWS.CheckStatusMethodResponse;

using PohodaImportResponse = jalsaRen.Core.Api.Pohoda.Data.PohodaImportResponse;
using PohodaResultState = jalsaRen.Core.Api.Pohoda.Enumerations.PohodaResultState;
using LicenseResponse = jalsaRen.Core.jalsaRenWS.LicenseResponse;

namespace jalsaRen.Core.Administration.AdministrationPage
{
    /// <summary>
    /// The store is bound to a single Connection passed to the base class.
    /// base.CallWebServiceMethod performs the raw service call. This class adds recovery steps on
    /// top of it in its override and supplies its own DataSet-to-item conversion through the
    /// GetItemsFromDataSet override.
    /// </summary>
    public class jalsaRenWSManagementStore : BasicItemStore, Core.Interfaces.IItemStore
    {
        #region Fields

        /// <summary>
        /// Used only by the UserItem getter. The import methods further down have a parameter with
        /// the same name, and inside them the name refers to that parameter, not to this lock.
        /// </summary>
        private readonly object synchronizationObject = new object();
        /// <summary>
        /// Filled on the first UserItem access and never reset by this class, so the user's item is
        /// loaded at most once per store unless loading fails.
        /// </summary>
        private OutlookItem userItem;
        /// <summary>
        /// Null means the license has not been loaded yet. GetLicenseKey sets it after a successful
        /// service call, and PurgeLicenseKeyManager clears it so that the next LicenseKeyManager
        /// access fetches the license again.
        /// </summary>
        private LicenseKeyManager licenseKeyManager;

        #endregion

        #region Events

        /// <summary>
        /// Raised by PurgeLicenseKeyManager after the cached manager has been dropped. A listener
        /// that reads LicenseKeyManager from its handler therefore causes a fresh license fetch.
        /// </summary>
        public event EventHandler LicenseChanged;

        /// <summary>
        /// Raised when the service rejects the access token. A handler must store the new token in
        /// the event argument. If the argument is left null or empty, CallWebServiceMethod rethrows
        /// the original token error instead of retrying.
        /// </summary>
        public event EventHandler<GenericEventArgs<string>> RefreshAccessToken;

        /// <summary>
        /// This is a public delegate field, not an event, so code outside the class can also
        /// replace or invoke it. CallWebServiceMethod invokes it after it has switched to a moved
        /// service address and repeated the call.
        /// </summary>
        public EventHandler WebServiceUrlUpdated;

        #endregion

        #region Constructors

        /// <summary>
        /// Does no work of its own. Every service access later goes through the Connection handed
        /// to the base class.
        /// </summary>
        public jalsaRenWSManagementStore(Connection connection)
            : base(connection)
        {
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Hides the base member with new so that the same Connection object is exposed publicly.
        /// </summary>
        new public Connection Connection => base.Connection;

        /// <summary>
        /// Read from the Connection on every access. The service-call lambdas in this class read
        /// Connection.SID when they run, not when they are built, so a retry after a fresh login
        /// uses the current session value.
        /// </summary>
        public Guid SID => Connection.SID;

        public string UserName => Connection.UserName;

        public string Url => Connection.Url;

        /// <summary>
        /// Removes every occurrence of the service file name from the URL, not just a trailing one.
        /// For a URL ending in "/svc/jalsaRenWS.asmx" the result ends in "/svc/". A URL that does
        /// not contain the name is returned unchanged.
        /// </summary>
        public string WebServiceBaseUrl => Url.Replace("jalsaRenWS.asmx", string.Empty);

        public OutlookItem UserItem
        {
            get
            {
                // The lock makes concurrent first readers wait. Only one of them calls LoadItem,
                // and the others get the cached item once the lock is released.
                lock (synchronizationObject)
                {
                    if (userItem == null)
                    {
                        userItem = LoadItem(UserGuid, "Users");
                        // If the lookup returns nothing, the getter throws and the field stays
                        // null, so the next access tries the load again instead of caching the
                        // failure.
                        if (userItem == null)
                        {
                            throw new InvalidOperationException(string.Format("Unable to get item for user with GUID '{0}'", UserGuid));
                        }
                    }

                    return userItem;
                }
            }
        }

        /// <summary>
        /// Passed as the triggers flag to every SaveItems call in this class. A derived store can
        /// override it to save without server-side triggers.
        /// </summary>
        protected virtual bool RaiseTriggers => true;

        /// <summary>
        /// Fallback client version that SaveDataSet uses when the caller passes none. Unless a
        /// derived class overrides it, null is forwarded to the service.
        /// </summary>
        protected virtual string ClientVersion { get; } = null;

        /// <summary>
        /// Get the LicenseKeyManager to work with the License Key
        /// </summary>
        public LicenseKeyManager LicenseKeyManager
        {
            get
            {
                // The field is read once into a local, so the value that was checked for null is
                // the same value that is returned, even if a purge runs in between.
                var manager = licenseKeyManager;

                if (manager != null)
                {
                    return manager;
                }

                // Performs a service round trip and throws StoreException on failure. On success
                // it leaves a new manager in the field, and that manager is returned.
                GetLicenseKey();

                return licenseKeyManager;
            }
        }

        #endregion

        #region public methods

        /// <summary>
        /// Returns true if logged user is
        /// under administrator account
        /// </summary>
        /// <returns><c>True</c> if account is administrator.</returns>
        public bool IsLoggedUserJalsarenAdmin => UserName == "admin";

        #region Methods operating at the level of OutlookItem

        /// <summary>
        /// Searches one folder on the service. The filter query may use named parameters supplied
        /// through parameters, and fields and order are passed through unchanged. The returned rows
        /// are converted into OutlookItems keyed by ItemGUID.
        /// </summary>
        public OutlookItem[] SearchItems(string[] fields, string query, string folderName, DbQueryParameter[] parameters = null, string order = null)
        {
            try
            {
                // When no parameters are given, the null-conditional operator sends null to the
                // service instead of an empty converted array.
                var response = CallWebServiceMethod(() => Connection.WebService.SearchItems(Connection.SID, folderName, fields, query, order, parameters?.ConvertToWsReferenceQueryParameters()));

                if (response.ReturnCode != enReturnCode.rcSuccess)
                {
                    // This exception is thrown inside the try block, so the final catch clause
                    // below catches it and wraps it in a StoreException. Callers therefore see the
                    // service error as the inner exception.
                    throw new Core.Exceptions.jalsaRenWebServiceException(response.Description, response);
                }

                return GetItemsFromDataSet(response.Items, folderName);
            }
            catch (ThreadAbortException)
            {
                throw;
            }
            catch (WebException exc)
            {
                throw new InternetConnectionException(exc.Message, exc);
            }
            catch (SocketException exc)
            {
                throw new InternetConnectionException(exc.Message);
            }
            catch (Exception exc)
            {
                throw new StoreException(string.Concat("Cannot search items in folder '", folderName, "'."), exc);
            }
        }

        #endregion

        /// <summary>
        /// Returns false and shows nothing when the license does not restrict the functionality
        /// globally. Otherwise it passes the restriction reported by the license manager to the
        /// dialog overload. Reading LicenseKeyManager here may first fetch the license from the
        /// service.
        /// </summary>
        public bool ShowUpgradeLicenceWhenFunctionalityIsRestricted(Functionality functionality)
        {
            if (!LicenseKeyManager.IsFunctionalityGloballyRestrictedByLicense(functionality, out var restriction))
            {
                return false;
            }
            return ShowUpgradeLicenceWhenFunctionalityIsRestricted(restriction);
        }

        public bool ShowUpgradeLicenceWhenFunctionalityIsRestricted(LicenseRestriction restriction)
        {
            // The dialog reports its result through a callback. The license cache is dropped only
            // when the user confirms with OK, so that the upgraded license is read again.
            UpgradeUserLicenseDialog.Show(restriction, dialogResult =>
            {
                if (dialogResult != DialogResult.OK)
                {
                    return;
                }

                PurgeLicenseKeyManager();
            });

            // Returns true as soon as Show returns, whatever the user picks in the dialog. True
            // here only means that the functionality was restricted and the dialog was offered.
            return true;
        }

        /// <summary>
        /// Purges license key manager
        /// </summary>
        public void PurgeLicenseKeyManager()
        {
            // The field is cleared before the event is raised, so handlers that read
            // LicenseKeyManager start a reload instead of receiving the old manager.
            licenseKeyManager = null;
            LicenseChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Call the webservice to update license key from server.
        /// </summary>
        public void UpdateLicenceKey()
        {
            try
            {
                // Asks the server to download the licence key now. The new key is read back
                // afterwards through GetLicenseKey.
                var response = CallWebServiceMethod(() => Connection.WebService.DownloadLicenceKeyNow(Connection.SID));

                if (response.ReturnCode != enReturnCode.rcSuccess)
                {
                    throw new Core.Exceptions.jalsaRenWebServiceException(response.Description, response);
                }

                // The manager is replaced (with the downloaded key read back from the server) only
                // after a successful download. On failure the previous manager stays.
                GetLicenseKey();
            }
            catch (ThreadAbortException)
            {
                throw;
            }
            catch (WebException exc)
            {
                throw new InternetConnectionException(exc.Message, exc);
            }
            catch (SocketException exc)
            {
                throw new InternetConnectionException(exc.Message );
            }
            catch (Exception exc)
            {
                // GetLicenseKey throws its own StoreException inside this try block. That
                // exception is caught here and wrapped again, so a failed read-back reaches the
                // caller as two nested StoreExceptions.
                throw new StoreException("Unable to update the licence key", exc);
            }
        }

        /// <summary>
        /// Gets the license key from the database. Downloads it from server if it is not available. Saves the key to database if necessary.
        /// </summary>
        public void GetLicenseKey()
        {
            try
            {
                // Unlike most calls in this class, this service method takes the session
                // identifier as a string.
                var response = CallWebServiceMethod(() => Connection.WebService.GetLicenseInfo(Connection.SID.ToString()));

                if (response.ReturnCode != enReturnCode.rcSuccess)
                {
                    throw new Core.Exceptions.jalsaRenWebServiceException(response.Description, response);
                }

                // The field is replaced only after a successful response. A failed call leaves the
                // previous manager, or null, in place.
                licenseKeyManager = new LicenseKeyManager(response);
            }
            catch (ThreadAbortException)
            {
                throw;
            }
            catch (WebException exc)
            {
                throw new InternetConnectionException(exc.Message, exc);
            }
            catch (SocketException exc)
            {
                throw new InternetConnectionException(exc.Message);
            }
            catch (Exception exc)
            {
                throw new StoreException("Cannot get number of licenses", exc);
            }
        }

        public UserActiveLicences GetUserLicencesOfActiveUsers()
        {
            // Uses the two-argument search with a fixed filter for active users. Reading
            // LicenseKeyManager afterwards may trigger a license fetch if the cache was purged.
            var users = SearchItems("Active=1", "Users");

            return new UserActiveLicences(users, LicenseKeyManager);
        }

        public override bool SaveItem(OutlookItem item)
        {
            return SaveItem(item, null);
        }

        /// <summary>
        /// Prepares an item for upload and saves it. The item must name its folder. New items start
        /// at version 1 with a creation stamp, and existing items have their version increased by
        /// one. Both kinds get the changed-by fields and a change timestamp, then the item is
        /// uploaded as a one-row DataSet.
        /// </summary>
        public override bool SaveItem(OutlookItem item, string clientVersion)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            if (item.FolderName == null)
            {
                throw new StoreException("FolderName has to be specified");
            }

            // Checks whether the item already exists in its folder; the answer decides between the
            // "new" and "existing" branches.
            if (!this.ItemExists(item.ItemGuid, item.FolderName))
            {
                item["ItemVersion"] = 1;
                item["Server_ItemCreated"] = DateTimeOffset.Now;
                // Records the current user as the creator. Reading UserItem may load the user's
                // item from the service on first use.
                ItemManager.SetCreatedItemCompulsoryFields(item, UserItem.ItemGuid);
            }
            else
            {
                // Convert.ToInt32 turns a null field into 0. An existing item with no stored
                // version is therefore saved as version 1, and version 4 becomes 5.
                item["ItemVersion"] = Convert.ToInt32(item["ItemVersion"]) + 1;
            }

            ItemManager.SetChangedItemCompulsoryFields(item, UserItem.ItemGuid);
            item["Server_ItemChanged"] = DateTimeOffset.Now;

            // The DataSet is keyed by ItemGUID. SaveDataSet throws if the service rejects it, so
            // the method only reaches the cache purge and the true result after a successful save.
            SaveDataSet(item.FolderName, item.CreateDataSetForUpload("ItemGUID"),clientVersion);
            if(item.FolderName == "GlobalSettings")
            {
                // Saving to the GlobalSettings folder invalidates the cached settings, so later
                // reads see the new values.
                GlobalSettingsManager.PurgeCache();
            }

            return true;
        }

        /// <summary>
        /// Adds a WrongClientVersions record for the given version unless a record with that
        /// version already exists. Searching before saving means calling it twice with the same
        /// version stores only one record.
        /// </summary>
        public void DisableVersion(string version)
        {
            try
            {
                var parameters = new[] { new DbQueryParameter("@ClientVersion", version ?? string.Empty) };
                var items = SearchItems("ClientVersion=@ClientVersion", "WrongClientVersions", parameters);
                if (items.IsEmpty())
                {
                    var item = new OutlookItem("WrongClientVersions");
                    item["ClientVersion"] = version;
                    SaveItem(item);
                }
            }
            catch (Exception exc)
            {
                throw new StoreException("Cannot get column permissions", exc);
            }
        }

        /// <summary>
        /// Uploads a prepared DataSet to one folder and returns true on success; any rejection or
        /// failure is thrown instead of being returned. The explicit clientVersion takes priority,
        /// and ClientVersion is used when it is null.
        /// </summary>
        public bool SaveDataSet(string folderName, DataSet dataSet, string clientVersion = null)
        {
            try
            {
                var response = CallWebServiceMethod(() => Connection.WebService.SaveItems(Connection.SID, folderName, dataSet, RaiseTriggers, false,null, clientVersion ?? ClientVersion));

                if (response.ReturnCode != enReturnCode.rcSuccess)
                {
                    throw new Core.Exceptions.jalsaRenWebServiceException(response.Description, response);
                }

                return true;
            }
            catch (ThreadAbortException)
            {
                throw;
            }
            catch (WebException exc)
            {
                throw new InternetConnectionException(exc.Message, exc);
            }
            catch (SocketException exc)
            {
                throw new InternetConnectionException(exc.Message );
            }
            catch (Exception exc)
            {
                throw new StoreException(string.Concat("Cannot save the item to webservice to folder ", folderName), exc);
            }
        }

        /// <summary>
        /// Gets current list of modules (object types) from WS.
        /// </summary>
        /// <param name="customizable">An optional value of customizable property for filtering.</param>
        /// <returns>An array of data rows representing the modules.</returns>
        public DataRow[] GetModules(bool? customizable = null)
        {
            try
            {
                var response = CallWebServiceMethod(() => Connection.WebService.GetObjectTypes(Connection.SID));
                if (response.ReturnCode != enReturnCode.rcSuccess)
                {
                    throw new Core.Exceptions.jalsaRenWebServiceException(response.Description, response);
                }

                // A response without a table gives null, not an empty array, so callers must
                // handle both.
                var table = response.Items.GetDataTable();
                if (table == null)
                {
                    return null;
                }

                // The filter uses DataTable.Select expression syntax. With customizable true it
                // reads "IsModule = 1 AND Active = 1 AND Customizable = 1". With null the
                // customizable condition is left out.
                var filter = new StringBuilder("IsModule = 1 AND Active = 1");
                if (customizable.HasValue)
                {
                    filter.AppendFormat(" AND Customizable = {0}", customizable.Value ? 1 : 0);
                }

                // Select returns an empty array when no row matches the filter.
                return table.Select(filter.ToString());
            }
            catch (WebException exc)
            {
                throw new InternetConnectionException(exc.Message, exc);
            }
            catch (SocketException exc)
            {
                throw new InternetConnectionException(exc.Message );
            }
            catch (Exception exc)
            {
                throw new StoreException("Cannot list the modules.", exc);
            }
        }

        /// <summary>
        /// Gets current list of modules that are customizable.
        /// </summary>
        /// <returns>An array of data rows representing the modules.</returns>
        public OutlookItem[] GetCustomizableModules()
        {
            try
            {
                // Returns rows from the ObjectTypes folder with Customizable set as OutlookItems,
                // unlike GetModules, which returns raw DataRows from a separate service method.
                return SearchItems("Customizable = 1", "ObjectTypes");
            }
            catch (Exception exc)
            {
                throw new StoreException("Cannot get customizable modules", exc);
            }
        }      

        public OutlookItem[] GetGlobalSettings()
        {
            try
            {
                // Returns only the settings flagged as visible. Any failure is wrapped again in a
                // StoreException carrying this method's message.
                return SearchItems("Visible = 1", "GlobalSettings");
            }
            catch (Exception exc)
            {
                throw new StoreException("Cannot get global settings", exc);
            }
        }

        public OutlookItem GetGlobalSettingsItem(string name)
        {
            try
            {
                // A null name is searched as an empty string. When several settings share a name,
                // only the first returned item is used.
                var parameters = new[] { new DbQueryParameter("@Name", name ?? string.Empty) };
                var filter = "Name = @Name";
                var outlookItem = SearchItems(filter, "GlobalSettings", parameters);
                if (outlookItem.IsEmpty())
                {
                    return null;
                }

                return outlookItem.First();
            }
            catch (Exception exc)
            {
                throw new StoreException("Cannot get global settings item", exc);
            }
        }

        public Guid? GetEnumTypeIdentifierByName(string enumTypeName)
        {
            try
            {
                // Fetches only identifiers, not whole items. The first match is returned, or null
                // when no enum type has the name.
                var parameters = new DbQueryParameter("@EnumName", enumTypeName).ConvertToArray();
                var identifiers = SearchItemsIdentifiers("EnumName = @EnumName", "EnumTypes", parameters);
                var identifier = identifiers.FirstOrDefault();
                return identifier == null ? (Guid?)null : identifier.ItemGuid;
            }
            catch (Exception exc)
            {
                throw new StoreException("Cannot get enum type item", exc);
            }
        }

        public bool IsEnumValueUsedInWorkflow(Guid enumValueGuid)
        {
            try
            {
                var parameters = new DbQueryParameter("@ParentType", enumValueGuid).ConvertToArray();
                // An enum value counts as used when at least one Models record has it as
                // ParentType. The count is computed through the inherited CountItems, not by
                // loading the records.
                return CountItems("ParentType = @ParentType", "Models", parameters) > 0;
            }
            catch (Exception exc)
            {
                throw new StoreException("Cannot get enum value", exc);
            }
        }

        public bool IsEnumTypeInDatabase(string enumTypeName)
        {
            try
            {
                // A null name is searched as an empty string. The result is true when at least one
                // enum type with that name exists.
                var parameters = new[] { new DbQueryParameter("@EnumName", enumTypeName ?? string.Empty) };
                var filter = "EnumName=@EnumName";
                OutlookItem[] enumTypeItems = SearchItems(filter, "EnumTypes", parameters);

                return !enumTypeItems.IsEmpty();
            }
            catch (Exception exc)
            {
                throw new StoreException("cannot get enum type", exc);
            }
        }

        /// <param name="enumTypeGuid">Guid of enum type the values belongs to</param>
        public OutlookItem[] GetEnumValuesByEnumType(Guid enumTypeGuid, bool onlyVisible = false)
        {
            try
            {
                var sqlParameters = new[]
                {
                    new DbQueryParameter("@EnumType", enumTypeGuid),
                    new DbQueryParameter("@Visible", onlyVisible)
                };

                // The @Visible parameter switches the filter. When onlyVisible is false, "@Visible
                // = 0" is true for every row and all values are returned. When it is true, only
                // rows with Visible = 1 match. Only ItemGUID and the column for the current
                // two-letter language code are fetched.
                return SearchItems(new[] { "ItemGUID", AdministrationPageBase.TwoLetterLangCode }, "EnumType = @EnumType AND (@Visible = 0 OR Visible = 1)", "EnumValues", sqlParameters);
            }
            catch (Exception exc)
            {
                throw new StoreException("Cannot get enum values", exc);
            }
        }

        /// <summary>
        /// Returns how many settings have the name and outputs the GUID of the first one. For
        /// example, two matches give 2 and the GUID of the first returned item. No match gives 0
        /// and a null GUID.
        /// </summary>
        public int GetGlobalSettingCountItemsByName(string name, out Guid? foundItemGuid)
        {
            try
            { 
                var parameters = new[] { new DbQueryParameter("@Name", name ?? string.Empty) };
                var filter = "Name=@Name";
                var outlookItems = SearchItems(filter, "GlobalSettings", parameters);

                if (outlookItems.IsEmpty())
                {
                    foundItemGuid = null;
                    return 0;
                }

                foundItemGuid = outlookItems.First().ItemGuid;
                return outlookItems.Length;
            }
            catch (Exception exc)
            {
                throw new StoreException("Cannot get global settings item", exc);
            }
        }

        /// <summary>
        /// Gets all user permissions
        /// </summary>
        /// <param name="groupGuid">group guid</param>
        public OutlookItem[] GetModulePermissions(Guid groupGuid, bool includeSystemPermissions)
        {
            try
            {
                var sqlParameters = new[]
                {
                    new DbQueryParameter("@GroupGUID", groupGuid),
                };

                // Without includeSystemPermissions, the filter gains " AND IsSystem = 0" so that
                // system permissions are left out.
                return SearchItems("[GroupGUID] = @GroupGUID" + (includeSystemPermissions ? string.Empty : " AND IsSystem = 0"), "ModulePermissions",sqlParameters);
            }
            catch (Exception exc)
            {
                throw new StoreException("Cannot get user permissions", exc);
            }
        }

        /// <summary>
        /// Gets all user column permissions
        /// </summary>
        /// <param name="groupGuid">group guid</param>
        public OutlookItem[] GetColumnPermissions(Guid groupGuid)
        {
            try
            {
                // The group GUID is placed directly into the filter in quotes, using the default
                // Guid string format, instead of being passed as a query parameter.
                var result = SearchItems(string.Format("[GroupGUID] = '{0}'", groupGuid), "ColumnPermissions");
                return result;
            }
            catch (Exception exc)
            {
                throw new StoreException("Cannot get column permissions", exc);
            }
        }

        /// <summary>
        /// Gets database columns of the module from WS.
        /// </summary>
        /// <param name="itemType">The folder name.</param>
        /// <returns>An array of database columns of the module.</returns>
        public jalsaRenWS.DatabaseColumn[] GetColumns(string itemType)
        {
            try
            {
                // Returns the column descriptors exactly as the service sends them, with no
                // conversion into items.
                var response = CallWebServiceMethod(() => Connection.WebService.GetDatabaseColumns(Connection.SID, itemType, false));
                if (response.ReturnCode != enReturnCode.rcSuccess)
                {
                    throw new Core.Exceptions.jalsaRenWebServiceException(response.Description, response);
                }

                return response.Columns;
            }
            catch (WebException exc)
            {
                throw new InternetConnectionException(exc.Message, exc);
            }
            catch (SocketException exc)
            {
                throw new InternetConnectionException(exc.Message);
            }
            catch (Exception exc)
            {
                throw new StoreException("Unable to get columns from module '" + itemType + "'.", exc);
            }
        }

        /// <summary>
        /// Saves a module permission through the generic SaveItems call, fixed to the
        /// ModulePermissions folder. Unlike SaveItem, it uploads the item as it is, without
        /// changing its version or audit fields.
        /// </summary>
        public bool SaveModulePermission(OutlookItem permItem)
        {
            try
            {
                if (permItem.FolderName == null)
                {
                    // These validation exceptions are thrown inside the try block, so the final
                    // catch wraps them in another StoreException that carries the folder name.
                    throw new StoreException("FolderName not specified");
                }

                if (permItem.FolderName != "ModulePermissions")
                {
                    throw new StoreException("FolderName must be 'ModulePermissions'");
                }

                var response = CallWebServiceMethod(() => Connection.WebService.SaveItems(Connection.SID, "ModulePermissions", permItem.CreateDataSetForUpload("ItemGUID"), RaiseTriggers, false));

                if (response.ReturnCode != enReturnCode.rcSuccess)
                {
                    throw new Core.Exceptions.jalsaRenWebServiceException(response.Description, response);
                }

                return true;
            }
            catch (WebException exc)
            {
                throw new InternetConnectionException(exc.Message, exc);
            }
            catch (SocketException exc)
            {
                throw new InternetConnectionException(exc.Message );
            }
            catch (Exception exc)
            {
                throw new StoreException(string.Concat("Cannot save the item to webservice to folder ", permItem.FolderName), exc);
            }
        }

        /// <summary>
        /// Works like SaveModulePermission, but is fixed to the ColumnPermissions folder. The item
        /// is uploaded without any version or audit stamping.
        /// </summary>
        public bool SaveColumnPermission(OutlookItem columnItem)
        {
            try
            {
                if (columnItem.FolderName == null)
                {
                    throw new StoreException("FolderName not specified");
                }

                if (columnItem.FolderName != "ColumnPermissions")
                {
                    throw new StoreException("FolderName must be 'ColumnPermissions'");
                }

                var response = CallWebServiceMethod(() => Connection.WebService.SaveItems(Connection.SID, "ColumnPermissions", columnItem.CreateDataSetForUpload("ItemGUID"), RaiseTriggers, false));

                if (response.ReturnCode != enReturnCode.rcSuccess)
                {
                    throw new Core.Exceptions.jalsaRenWebServiceException(response.Description, response);
                }

                return true;
            }
            catch (WebException exc)
            {
                throw new InternetConnectionException(exc.Message, exc);
            }
            catch (SocketException exc)
            {
                throw new InternetConnectionException(exc.Message );
            }
            catch (Exception exc)
            {
                throw new StoreException(string.Concat("Cannot save the item to webservice to folder ", columnItem.FolderName), exc);
            }
        }

        /// <summary>
        /// Returns user permission
        /// </summary>
        /// <param name="groupGuid">group guid</param>
        public OutlookItem GetModulePermission(Guid groupGuid, int objectTypeId)
        {
            try
            {
                // The group GUID and the object type number are placed directly into the filter.
                // The first match is returned, or null when the group has no permission for that
                // type.
                var items = SearchItems(string.Format("[GroupGUID] = '{0}' AND [ObjectTypeID] = {1}", groupGuid, objectTypeId), "ModulePermissions");
                if (items.IsEmpty())
                {
                    return null;
                }

                return items.First();
            }
            catch (Exception exc)
            {
                throw new StoreException("Cannot get module permission item ", exc);
            }
        }

        public OutlookItem GetColumnPermission(Guid groupGuid, int objectTypeId, string columnName)
        {
            // This check runs outside the try block, so the ArgumentNullException reaches the
            // caller unwrapped, and an empty column name raises it as well.
            if (string.IsNullOrEmpty(columnName))
            {
                throw new ArgumentNullException("columnName");
            }

            try
            {
                var parameters = new[] { new DbQueryParameter("@ColumnName", columnName) };
                var filter = string.Format("[GroupGUID] = '{0}' AND [ObjectTypeID] = {1} AND [ColumnName] = @ColumnName", groupGuid, objectTypeId);
                // Only the column name is passed as a parameter. The first matching permission is
                // returned, or null when there is none.
                var items = SearchItems(filter, "ColumnPermissions", parameters);
                if (items.IsEmpty())
                {
                    return null;
                }

                return items.First();
            }
            catch (Exception exc)
            {
                throw new StoreException("Cannot get column permission item ", exc);
            }
        }

        public bool IsUserAdmin(string userName)
        {
            try
            {
                // The server decides whether the named user is an administrator. The response's
                // Result is returned directly, without checking its return code.
                var response = CallWebServiceMethod(() => Connection.WebService.IsAdmin(Connection.SID, userName));
                return response.Result;
            }
            catch (WebException exc)
            {
                throw new InternetConnectionException(exc.Message, exc);
            }
            catch (SocketException exc)
            {
                throw new InternetConnectionException(exc.Message );
            }
            catch (Exception exc)
            {
                throw new StoreException("Cannot get group status.", exc);
            }
        }

        /// <summary>
        /// Gets list of users
        /// </summary>
        public OutlookItem[] GetUsers()
        {
            try
            {
                // Uses the service's dedicated user listing instead of a folder search and
                // converts the rows as items of the Users folder.
                var response = CallWebServiceMethod(() => Connection.WebService.GetUsers(Connection.SID));
                if (response.ReturnCode != enReturnCode.rcSuccess)
                {
                    throw new Core.Exceptions.jalsaRenWebServiceException(response.Description, response);
                }

                return GetItemsFromDataSet(response.Items, "Users");
            }
            catch (WebException exc)
            {
                throw new InternetConnectionException(exc.Message, exc);
            }
            catch (SocketException exc)
            {
                throw new InternetConnectionException(exc.Message );
            }
            catch (Exception exc)
            {
                throw new StoreException("Cannot search for users.", exc);
            }
        }

        /// <summary>
        /// Gets list of groups as is returned from WS.
        /// </summary>
        public DataSet GetGroupsRaw()
        {
            try
            {
                // Makes the same call as GetGroups, but returns the DataSet unconverted for
                // callers that need the raw tables.
                var response = CallWebServiceMethod(() => Connection.WebService.GetGroups(Connection.SID));
                if (response.ReturnCode != enReturnCode.rcSuccess)
                {
                    throw new Core.Exceptions.jalsaRenWebServiceException(response.Description, response);
                }

                return response.Items;
            }
            catch (WebException exc)
            {
                throw new InternetConnectionException(exc.Message, exc);
            }
            catch (SocketException exc)
            {
                throw new InternetConnectionException(exc.Message );
            }
            catch (Exception exc)
            {
                throw new StoreException("Cannot search for groups.", exc);
            }
        }

        /// <summary>
        /// Gets list of groups
        /// </summary>
        public OutlookItem[] GetGroups()
        {
            try
            {
                var response = CallWebServiceMethod(() => Connection.WebService.GetGroups(Connection.SID));
                if (response.ReturnCode != enReturnCode.rcSuccess)
                {
                    throw new Core.Exceptions.jalsaRenWebServiceException(response.Description, response);
                }

                return GetItemsFromDataSet(response.Items, "Groups");
            }
            catch (WebException exc)
            {
                throw new InternetConnectionException(exc.Message, exc);
            }
            catch (SocketException exc)
            {
                throw new InternetConnectionException(exc.Message );
            }
            catch (Exception exc)
            {
                throw new StoreException("Cannot search for groups.", exc);
            }
        }

        public OutlookItem[] GetNonCategoryGroups()
        {
            // Leaves out both kinds of category groups. The method has no try block of its own, so
            // errors arrive in the form that SearchItems gives them.
            return SearchItems("IsCategory = 0 AND IsOutlookCategory = 0", "Groups");
        }

        public OutlookItem[] GetModulePermissionsGroups()
        {
            // Also leaves out groups that are marked as not controlling module permissions.
            return SearchItems("DisallowControlModulePermissions = 0 AND IsCategory = 0 AND IsOutlookCategory = 0", "Groups");
        }

        /// <summary>
        /// Gets all items from history table that match given criteria.
        /// </summary>
        public OutlookItem[] GetHistory(string criteria)
        {
            try
            {
                // The criteria string is sent to the service as the filter exactly as the caller
                // wrote it.
                return SearchItems(criteria, "WorkflowHistory");
            }
            catch (Exception exc)
            {
                throw new StoreException("Cannot get history for workflow", exc);
            }
        }

        public OutlookItem[] GetActions(Guid flowGuid)
        {
            // The flow GUID is passed as a parameter and no sort order is requested. Errors are
            // not wrapped again here.
            return SearchItems(
                        "FlowGUID = @FlowGUID",
                         "Actions",
                        new[] {
                                new DbQueryParameter("@FlowGUID", flowGuid),
                                },
                        null);
        }

        public OutlookItem[] GetParentStateByModelGuid(string modelGuid)
        {
            try
            {
                var parameters = new[] { new DbQueryParameter("@ModelGUID", modelGuid ?? string.Empty) };
                // Selects the enum values that serve as parent states in the flows of the given
                // model. A null model GUID is searched as an empty string.
                var filter = "ItemGUID IN (SELECT ParentStatusGUID FROM EWF_Flows WHERE ModelGUID = @ModelGUID)";
                return SearchItems(filter, "EnumValues", parameters);
            }
            catch (Exception exc)
            {
                throw new StoreException("Cannot get states by model", exc);
            }
        }

        public OutlookItem[] GetChildStateByModelGuid(string modelGuid)
        {
            try
            {
                var parameters = new[] { new DbQueryParameter("@ModelGUID", modelGuid ?? string.Empty) };
                // The counterpart of the parent lookup: it selects the enum values used as child
                // states in the model's flows.
                return SearchItems("ItemGuid IN (SELECT ChildStatusGUID FROM EWF_FLOWS WHERE ModelGUID = @ModelGUID)",
                   "EnumValues", parameters);
            }
            catch (Exception exc)
            {
                throw new StoreException("Cannot get states by model", exc);
            }
        }

        public bool CheckIfUserIsAdmin(string userName)
        {
            var result = false;
            try
            {
                var parameters = new[] { new DbQueryParameter("@UserName", userName ?? string.Empty) };
                // Matches only when the user belongs to a group with IsAdmin set; the user is
                // found by UserName, so the display name plays no part.
                var filter = "EXISTS(SELECT gr.fileAs, gr.isadmin, rel.ItemGUID2, us.FileAs FROM EWD_Users us INNER JOIN EWR_ObjectRelations rel ON us.ItemGUID = rel.ItemGUID1 INNER JOIN EWD_Groups gr ON rel.ItemGUID2 = gr.ItemGUID WHERE us.UserName=@UserName and IsAdmin = 1) AND UserName=@UserName";
                var administrators = SearchItems(filter, "Users", parameters);
                // True when the search returns at least one user row. Any failure is reported as
                // StoreException and never as false.
                result = !administrators.IsEmpty();
            }
            catch (Exception exc)
            {
                throw new StoreException("Cannot check if user is in admin group", exc);
            }

            return result;
        }

        /// <summary>
        /// Saves a user through the service's dedicated user endpoint, with no version stamping
        /// beforehand. A version conflict reported by the server is retried with a corrected
        /// version number.
        /// </summary>
        public bool SaveUser(OutlookItem item)
        {
            try
            {
                if (item.FolderName == null)
                {
                    throw new StoreException("FolderName not specified");
                }

                if (item.FolderName != "Users")
                {
                    throw new StoreException("FolderName must be 'Users'");
                }

                var response = CallWebServiceMethod(() => Connection.WebService.SaveUsers(Connection.SID, item.CreateDataSetForUpload("ItemGUID")));

                if (response.ReturnCode != enReturnCode.rcSuccess)
                {
                    throw new Core.Exceptions.jalsaRenWebServiceException(response.Description, response);
                }

                return true;
            }
            catch (Core.Exceptions.jalsaRenWebServiceException exc)
            {
                if (exc.ReturnCode == enReturnCode.VersionMismatch)
                {
                    var existingItem = this.LoadItem(item);

                    // The version becomes the stored version plus one, or the item's own version
                    // plus one if no stored item is found. For example, local 3 and server 5 give
                    // 6. The save is then attempted again.
                    item.ItemVersion = (existingItem?.ItemVersion ?? item.ItemVersion) + 1;
                    return SaveUser(item);
                }

                throw;
            }
            catch (WebException exc)
            {
                throw new InternetConnectionException(exc.Message, exc);
            }
            catch (SocketException exc)
            {
                throw new InternetConnectionException(exc.Message );
            }
            catch (Exception exc)
            {
                throw new StoreException(string.Concat("Cannot save the item to webservice to folder ", item.FolderName), exc);
            }
        }

        /// <summary>
        /// Deletes Group item through the WS.
        /// </summary>
        public void DeleteGroup(Guid itemGuid)
        {
            // Removes the group's column permissions, module permissions and team roles before the
            // group itself. Each removal is a separate call, so an exception part way through
            // leaves the earlier folders already cleared.
            try
            {
                RemoveRelatedToGroupFrom(itemGuid, "ColumnPermissions");
                RemoveRelatedToGroupFrom(itemGuid, "ModulePermissions");
                RemoveRelatedToGroupFrom(itemGuid, "TeamRoles");

                var response = CallWebServiceMethod(() => Connection.WebService.RemoveGroups(Connection.SID, new[] { itemGuid }));

                if (response.ReturnCode != enReturnCode.rcSuccess)
                {
                    throw new Core.Exceptions.jalsaRenWebServiceException(response.Description, response);
                }
            }
            catch (Exception exc)
            {
                // There is no network-specific clause here, so every failure, including connection
                // errors, reaches the caller as StoreException.
                throw new StoreException("Cannot delete the group.", exc);
            }
        }

        // JUN-3478: removing related items to group
        private void RemoveRelatedToGroupFrom(Guid groupGuid, string folderName)
        {
            // Fetches only the ItemGUID column of the folder's rows that belong to the group. The
            // filter names the folder explicitly, for example "ModulePermissions.GroupGUID =
            // '<guid>'".
            var itemsResponse = CallWebServiceMethod(() => Connection.WebService.SearchItems(Connection.SID, folderName, new[] { "ItemGUID" }, string.Format("{0}.GroupGUID = '{1}'", folderName, groupGuid), string.Empty, null));

            if (itemsResponse.ReturnCode != enReturnCode.rcSuccess)
            {
                throw new Core.Exceptions.jalsaRenWebServiceException(itemsResponse.Description, itemsResponse);
            }

            // Reads the first returned table. Each ItemGUID value is cast directly to Guid, so
            // that column must hold Guid values.
            var itemIdentifiers = new Guid[itemsResponse.Items.Tables[0].Rows.Count];
            for (var i = 0; i < itemsResponse.Items.Tables[0].Rows.Count; i++)
            {
                itemIdentifiers[i] = (Guid)itemsResponse.Items.Tables[0].Rows[i]["ItemGUID"];
            }

            // RemoveItems is called even when the array is empty, that is, when the group had no
            // rows in this folder.
            var removeItemsResponse = CallWebServiceMethod(() => Connection.WebService.RemoveItems(Connection.SID, folderName, itemIdentifiers, null));
            if (removeItemsResponse.ReturnCode != enReturnCode.rcSuccess)
            {
                throw new Core.Exceptions.jalsaRenWebServiceException(removeItemsResponse.Description, removeItemsResponse);
            }
        }

        /// <summary>
        /// Removes all values assigned to given enun type from server
        /// </summary>
        /// <param name="enumTypeGuid">enum type guid</param>
        public void RemoveEnumValuesForEnumType(Guid enumTypeGuid)
        {
            // Finds every value of the enum type and removes them in a second call. The method has
            // no try block, so errors reach the caller as CallWebServiceMethod or the array
            // handling raise them.
            var itemsResponse = CallWebServiceMethod(() => Connection.WebService.SearchItems(Connection.SID, "EnumValues", new[] { "ItemGUID" }, string.Format("EnumType='{0}'", enumTypeGuid), string.Empty, null));

            var itemIdentifiers = new Guid[itemsResponse.Items.Tables[0].Rows.Count];
            for (var i = 0; i < itemIdentifiers.Length; i++)
            {
                itemIdentifiers[i] = (Guid)itemsResponse.Items.Tables[0].Rows[i]["ItemGUID"];
            }
            var response = CallWebServiceMethod(() => Connection.WebService.RemoveItems(Connection.SID, "EnumValues", itemIdentifiers, null));

            if (response.ReturnCode != enReturnCode.rcSuccess)
            {
                throw new Core.Exceptions.jalsaRenWebServiceException(response.Description, response);
            }
        }

        /// <summary>
        /// Saves Group item using the WS.
        /// </summary>
        /// <param name="diItem">The DI item.</param>
        /// <returns>True if operation suceeded.</returns>
        public bool SaveGroup(OutlookItem diItem)
        {
            // Saves a group through the service's dedicated group endpoint. The item must belong
            // to the Groups folder and is uploaded without version stamping.
            try
            {
                if (diItem.FolderName == null)
                {
                    throw new StoreException("FolderName not specified");
                }

                if (diItem.FolderName != "Groups")
                {
                    throw new StoreException("FolderName must be 'Groups'");
                }

                var response = CallWebServiceMethod(() => Connection.WebService.SaveGroups(Connection.SID, diItem.CreateDataSetForUpload("ItemGUID")));

                if (response.ReturnCode != enReturnCode.rcSuccess)
                {
                    throw new Core.Exceptions.jalsaRenWebServiceException(response.Description, response);
                }

                return true;
            }
            catch (WebException exc)
            {
                throw new InternetConnectionException(exc.Message, exc);
            }
            catch (SocketException exc)
            {
                throw new InternetConnectionException(exc.Message );
            }
            catch (Exception exc)
            {
                throw new StoreException(string.Concat("Cannot save the item to webservice to folder ", diItem.FolderName), exc);
            }
        }

        /// <summary>
        /// Gets list of additional fields
        /// </summary>
        public OutlookItem[] GetAdditionalFields(string moduleName)
        {
            try
            {
                // Asks the service for the additional fields of one module and converts the rows
                // as items of the AdditionalFields folder.
                var response = CallWebServiceMethod(() => Connection.WebService.GetAdditionalFields(Connection.SID, moduleName));
                if (response.ReturnCode != enReturnCode.rcSuccess)
                {
                    throw new Core.Exceptions.jalsaRenWebServiceException(response.Description, response);
                }

                return GetItemsFromDataSet(response.Items, "AdditionalFields");
            }
            catch (WebException exc)
            {
                throw new InternetConnectionException(exc.Message, exc);
            }
            catch (SocketException exc)
            {
                throw new InternetConnectionException(exc.Message );
            }
            catch (Exception exc)
            {
                throw new StoreException("Cannot search for additional fields.", exc);
            }
        }

        /// <summary>
        /// Saves AF item using the WS.
        /// </summary>
        /// <param name="additionalField">The DI item.</param>
        /// <returns>True if operation suceeded.</returns>
        public bool SaveAdditionalField(OutlookItem additionalField)
        {
            try
            {
                // The cast unboxes the stored value, so it must be a boxed int. A null or any
                // other numeric type throws, and that exception becomes a StoreException. For
                // example, 0 becomes 1 and is treated as new, while 2 becomes 3 and is treated as
                // a change.
                var newVersion = (int)additionalField["ItemVersion"] + 1;
                additionalField["ItemVersion"] = newVersion;
                if (newVersion > 1)
                {
                    ItemManager.SetChangedItemCompulsoryFields(additionalField, UserItem.ItemGuid);
                    // For an existing field, only the change fields are stamped and FieldID is
                    // marked read-only in the upload; no creation stamp is set at this step.
                    additionalField.SetFieldReadOnly("FieldID");
                }

                var response = CallWebServiceMethod(() => Connection.WebService.SaveAdditionalFields(Connection.SID, additionalField.CreateDataSetForUpload("ItemGUID")));

                if (response.ReturnCode != enReturnCode.rcSuccess)
                {
                    throw new Core.Exceptions.jalsaRenWebServiceException(response.Description, response);
                }

                // The additional-field cache is cleared only after the service accepts the save.
                // After a failure the cache keeps its old contents.
                AdditionalFieldsManager.ClearCache();
                return true;
            }
            catch (WebException exc)
            {
                throw new InternetConnectionException(exc.Message, exc);
            }
            catch (SocketException exc)
            {
                throw new InternetConnectionException(exc.Message );
            }
            catch (Exception exc)
            {
                throw new StoreException(string.Concat("Cannot save the item to webservice to folder ", additionalField.FolderName), exc);
            }
        }

        public void DeleteAdditionalField(Guid itemGuid)
        {
            try
            {
                // Removes one field through the dedicated endpoint. As with saving, the cache is
                // cleared only after success.
                var response = CallWebServiceMethod(() => Connection.WebService.RemoveAdditionalFields(Connection.SID, new[] { itemGuid }));

                if (response.ReturnCode != enReturnCode.rcSuccess)
                {
                    throw new Core.Exceptions.jalsaRenWebServiceException(response.Description, response);
                }

                AdditionalFieldsManager.ClearCache();
            }
            catch (WebException exc)
            {
                throw new InternetConnectionException(exc.Message, exc);
            }
            catch (SocketException exc)
            {
                throw new InternetConnectionException(exc.Message );
            }
            catch (Exception exc)
            {
                throw new StoreException("Cannot remove the additional field.", exc);
            }
        }

        /// <summary>
        /// Deletes list of ColumnPermission items with given uids.
        /// </summary>
        /// <param name="itemGuids">List of uids of CP</param>
        public void DeleteColumnPermissions(Guid[] itemGuids)
        {
            try
            {
                // Through DeleteItems, a null array raises InvalidOperationException, which is
                // wrapped here in StoreException. Network errors already arrive as
                // InternetConnectionException and are wrapped as well.
                DeleteItems(itemGuids, "ColumnPermissions");
            }
            catch (Exception exc)
            {
                throw new StoreException("Cannot remove the column permission.", exc);
            }
        }

        /// <summary>
        /// Deletes list of ModulePermission items with given uids.
        /// </summary>
        /// <param name="itemGuids">List of uids of MP</param>
        public void DeleteModulePermissions(Guid[] itemGuids)
        {
            try
            {
                DeleteItems(itemGuids, "ModulePermissions");
            }
            catch (Exception exc)
            {
                throw new StoreException("Cannot remove the module permission.", exc);
            }
        }

        /// <summary>
        /// Gets related items to a given one.
        /// </summary>
        public OutlookItem[] GetRelatedItems(Guid itemGuid, string relatedItemsType, string relationType)
        {
            try
            {
                // Asks the service for items of relatedItemsType that are linked to itemGuid
                // through relationType. The rows are converted with relatedItemsType as their
                // folder name.
                var response = CallWebServiceMethod(() => Connection.WebService.GetRelatedItems(Connection.SID, relatedItemsType, null, null, itemGuid, relationType, null, 0, 0, null));

                if (response.ReturnCode != enReturnCode.rcSuccess)
                {
                    throw new Core.Exceptions.jalsaRenWebServiceException(response.Description, response);
                }

                return GetItemsFromDataSet(response.Items, relatedItemsType);
            }
            catch (WebException exc)
            {
                throw new InternetConnectionException(exc.Message, exc);
            }
            catch (SocketException exc)
            {
                throw new InternetConnectionException(exc.Message );
            }
            catch (Exception exc)
            {
                throw new StoreException("Cannot get the table name.", exc);
            }
        }

        /// <summary>
        /// Gets login type used in web service, either jalsaRen or LDAP.
        /// </summary>
        public LoginType GetLoginType()
        {
            try
            {
                // Reads the login type from the general service info. If the service returns no
                // login type, .Value throws InvalidOperationException, which reaches the caller
                // wrapped in StoreException.
                var response = GetWebServiceInfo();
                if (response.ReturnCode != enReturnCode.rcSuccess)
                {
                    throw new Core.Exceptions.jalsaRenWebServiceException(response.Description, response);
                }
                return response.LoginType.Value;
            }
            catch (WebException exc)
            {
                throw new InternetConnectionException(exc.Message, exc);
            }
            catch (SocketException exc)
            {
                throw new InternetConnectionException(exc.Message );
            }
            catch (Exception exc)
            {
                throw new StoreException("Cannot get the login type.", exc);
            }
        }

        #endregion methods

        #region overrides

        protected override OutlookItem[] GetItemsFromDataSet(DataSet dataSet, string folderName)
        {
            // Converts rows keyed by the ItemGUID column and tags each item with the given folder
            // name. Every conversion in this class goes through here.
            return OutlookItem.LoadItemsFromDataSet(dataSet, "ItemGUID", folderName, false);
        }

        #endregion overrides

        /// <summary>
        /// Works like SearchItems but returns the raw DataSet. Note the argument order: filter and
        /// table come first, and fields and sort order come last.
        /// </summary>
        public DataSet SearchItemsIntoDataSet(string filterCondition, string tableName, DbQueryParameter[] queryParameters = null, string[] fields = null, string orderBy = null)
        {
            try
            {
                var response = CallWebServiceMethod(() => Connection.WebService.SearchItems(Connection.SID, tableName, fields, filterCondition, orderBy, queryParameters?.ConvertToWsReferenceQueryParameters()));

                if (response.ReturnCode != enReturnCode.rcSuccess)
                {
                    throw new Core.Exceptions.jalsaRenWebServiceException(response.Description, response);
                }

                // The result must contain at least one table, and its first table must have an
                // ItemGUID column. Otherwise the method throws InvalidOperationException, which
                // the final catch wraps in StoreException.
                if (response.Items == null || response.Items.Tables.Count == 0 || !response.Items.Tables[0].Columns.Contains("ItemGUID"))
                {
                    throw new InvalidOperationException("Invalid DataSet received from the WS.");
                }

                return response.Items;
            }
            catch (ThreadAbortException)
            {
                throw;
            }
            catch (WebException exc)
            {
                throw new InternetConnectionException(exc.Message, exc);
            }
            catch (SocketException exc)
            {
                throw new InternetConnectionException(exc.Message);
            }
            catch (Exception exc)
            {
                throw new StoreException(string.Concat("Cannot search items in folder '", tableName, "'."), exc);
            }
        }

        #region Pohoda

        public DataTable GetPohodaDataForImport(SynchronizationObject synchronizationObject, string pohodaExecutablePath, string pohodaUserName, string pohodaUserPassword, string pohodaDatabaseLocation, string pohodaDatabaseName, string pohodaDatabaseLoginName, string pohodaDatabasePassword, string companyIdentificationNumber, int executionTimeout, bool structureOnly)
        {
            try
            {
                // Both passwords are encrypted with Security.Encrypt before they are sent. The
                // enum cast converts by underlying numeric value, so the local and service enums
                // must use the same numbers for the same objects.
                var response = CallWebServiceMethod(
                    () => Connection.WebService.GetDataFromPohodaForImport(
                        Connection.SID,
                        (jalsaRenWS.SynchronizationObject)synchronizationObject,
                        pohodaExecutablePath,
                        pohodaUserName,
                        Security.Encrypt(pohodaUserPassword),
                        pohodaDatabaseLocation,
                        pohodaDatabaseName,
                        pohodaDatabaseLoginName,
                        Security.Encrypt(pohodaDatabasePassword),
                        companyIdentificationNumber,
                        executionTimeout,
                        structureOnly));

                if (response.ReturnCode != enReturnCode.rcSuccess)
                {
                    // The helper always throws, so the data is read only after a successful
                    // response.
                    ProcessPohodaUnsucessfullResponse(response);
                }

                return response.Data.GetDataTable();
            }
            catch (ThreadAbortException)
            {
                throw;
            }
            catch (UserFriendlyMessageExceptionBase)
            {
                throw;
            }
            catch (WebException exc)
            {
                throw new InternetConnectionException(exc.Message, exc);
            }
            catch (SocketException exc)
            {
                throw new InternetConnectionException(exc.Message);
            }
            catch (jalsaRenWebServiceException exc)
            {
                // This one return code is turned into a dedicated exception. Every other service
                // error is rethrown unwrapped.
                if (exc.ReturnCode == enReturnCode.SqlAdHocDistributedQueriesDisabled)
                {
                    throw new SqlAdHocDistributedQueriesDisabledException();
                }

                throw;
            }
            catch (Exception exc)
            {
                // The message depends on structureOnly, so a failed structure request and a failed
                // data request read differently.
                throw new StoreException("Cannot get data " + (structureOnly ? "structure" : "for import") + ".", exc);
            }
        }

        public PohodaImportResponse[] ImportDataIntoPohoda(SynchronizationObject synchronizationObject, PohodaImportData[] importData)
        {
            try
            {
                // Each import record is converted to its service form before sending, and the enum
                // is cast by numeric value as in the import call above.
                var response = CallWebServiceMethod(() => Connection.WebService.ImportDataIntoPohoda(Connection.SID, (jalsaRenWS.SynchronizationObject)synchronizationObject, importData.Select(x => x.ConvertForWebService()).ToArray()));

                if (response.ReturnCode != enReturnCode.rcSuccess)
                {
                    ProcessPohodaUnsucessfullResponse(response);
                }

                // Unlike the data request, this method has no clause for service exceptions. A
                // failure without a user-friendly description therefore reaches the caller wrapped
                // in StoreException.
                return ConvertPohodaImportResponse(response.ImportResponses);
            }
            catch (ThreadAbortException)
            {
                throw;
            }
            catch (UserFriendlyMessageExceptionBase)
            {
                throw;
            }
            catch (WebException exc)
            {
                throw new InternetConnectionException(exc.Message, exc);
            }
            catch (SocketException exc)
            {
                throw new InternetConnectionException(exc.Message);
            }
            catch (Exception exc)
            {
                throw new StoreException("Cannot import data to Pohoda.", exc);
            }
        }

        /// <summary>
        /// Updates pohoda data with given sql command and for the given synchronize object type.
        /// </summary>
        /// <param name="synchronizationObject">Type of the object to update.</param>
        /// <param name="sqlCommand">Sql command to execute.</param>
        public bool UpdatePohodaData(SynchronizationObject synchronizationObject, string sqlCommand)
        {
            try
            {
                var response = CallWebServiceMethod(() => Connection.WebService.UpdatePohodaData(Connection.SID, (jalsaRenWS.SynchronizationObject)synchronizationObject, sqlCommand));

                // Reports an unsuccessful return code as false instead of throwing; only network
                // and unexpected failures raise exceptions.
                return response.ReturnCode == enReturnCode.rcSuccess;
            }
            catch (ThreadAbortException)
            {
                throw;
            }
            catch (WebException exc)
            {
                throw new InternetConnectionException(exc.Message, exc);
            }
            catch (SocketException exc)
            {
                throw new InternetConnectionException(exc.Message);
            }
            catch (Exception exc)
            {
                throw new StoreException("Cannot import data to Pohoda.", exc);
            }
        }

        #endregion Pohoda
       
        
        /// <summary>
        /// Checks whether the additional field can be removed.
        /// </summary>
        /// <param name="additionalFieldGuid">Additional field guid</param>
        /// <returns>True if can be removed.</returns>
        public bool CanRemoveAdditionalField(Guid additionalFieldGuid)
        {
            try
            {
                var response = CallWebServiceMethod(() => Connection.WebService.CanRemoveAdditionalField(SID, additionalFieldGuid));

                // A refusal is logged as a warning together with the service's description, and
                // false is returned; it is not treated as an error.
                if (!response.Result)
                {
                    Logger.LogWarning(string.Format("Additional field with ItemId '{0}' could not be removed. {1}", additionalFieldGuid, response.Description));
                }

                return response.Result;
            }
            catch (WebException exc)
            {
                throw new InternetConnectionException(exc.Message, exc);
            }
            catch (SocketException exc)
            {
                throw new InternetConnectionException(exc.Message);
            }
            catch (Exception exc)
            {
                throw new StoreException(string.Format("Unable to find out whether additional field with Guid '{0}' can be removed.", additionalFieldGuid), exc);
            }
        }

        /// <summary>
        /// Removes workflow model.
        /// </summary>
        /// <param name="modelGuid">Model guid</param>
        public GeneralResponse RemoveWorkflowModel(Guid modelGuid)
        {
            try
            {
                // The response is returned even when it reports failure, which is only logged, so
                // the caller must check its return code.
                var response = CallWebServiceMethod(() => Connection.WebService.RemoveWorkFlowModel(SID, modelGuid));
                if (response.ReturnCode != enReturnCode.rcSuccess)
                {
                    Logger.LogError(string.Format("Model with id '{0}' could not be removed. {1}", modelGuid, response.Description));
                }

                return response;
            }
            catch (WebException exc)
            {
                throw new InternetConnectionException(exc.Message, exc);
            }
            catch (SocketException exc)
            {
                throw new InternetConnectionException(exc.Message);
            }
            catch (Exception exc)
            {
                throw new StoreException(string.Format("Unable to remove workflow model with Guid '{0}'", modelGuid), exc);
            }
        }

        /// <summary>
        /// Removes workflow state.
        /// </summary>
        /// <param name="stateGuid">State guid</param>
        public GeneralResponse RemoveWorkflowState(Guid stateGuid)
        {
            try
            {
                // Follows the same pattern as model removal: failure is logged, and the response
                // is handed back for the caller to inspect.
                var response = CallWebServiceMethod(() => Connection.WebService.RemoveWorkFlowState(SID, stateGuid));

                if (response.ReturnCode != enReturnCode.rcSuccess)
                {
                    Logger.LogError(string.Format("Workflow state with id '{0}' could not be removed. {1}", stateGuid, response.Description));
                }

                return response;
            }
            catch (WebException exc)
            {
                throw new InternetConnectionException(exc.Message, exc);
            }
            catch (SocketException exc)
            {
                throw new InternetConnectionException(exc.Message);
            }
            catch (Exception exc)
            {
                throw new StoreException(string.Format("Unable to remove workflow state with Guid '{0}'", stateGuid), exc);
            }
        }


        /// <summary>
        /// Gets update history stored on the ws server
        /// </summary>
        public AvailableVersionResponse GetCurrentAvailableVersion()
        {
            // This method and the version and status methods below return the raw response without
            // checking its return code and without wrapping exceptions. Errors surface as
            // CallWebServiceMethod raises them.
            return CallWebServiceMethod(() => Connection.WebService.GetCurrentAvailableVersion(SID));
        }

        /// <summary>
        /// Gets information about WS.
        /// </summary>
        public InfoResponse GetWebServiceInfo()
        {
            return CallWebServiceMethod(() => Connection.WebService.GetInfo(SID));
        }

        /// <summary>
        /// Returns list of all available WS versions from ws update history as is returned from WS.
        /// </summary>
        /// <returns>List of all available WS versions from ws update history</returns>
        public AvailableVersionResponse GetLatestAvailableVersion()
        {
            return CallWebServiceMethod(() => Connection.WebService.GetLatestAvailableVersionNow(SID));            
        }

        /// <summary>
        /// Approves version for update
        /// </summary>
        /// <param name="outlookClientVersion">outlook client version</param>
        /// <param name="webServiceVersion">web service version</param>
        public GeneralResponse ApproveVersionForUpdate(string outlookClientVersion, string webServiceVersion)
        {
            return CallWebServiceMethod(() => Connection.WebService.ApproveVersionForUpdate(SID, outlookClientVersion, webServiceVersion));
        }

        /// <summary>
        /// Starts WS side of version state check
        /// </summary>
        public CheckStatusMethodResponse CheckStatus()
        {
            return CallWebServiceMethod(() => Connection.WebService.CheckStatus(SID));
        }

        public string GetUpdateStatusLogFileUrl()
        {
            var uri = Connection.Url;

            // Throws UriFormatException if the connection URL cannot be parsed.
            var uriParser = new Uri(uri);
            // The URL must end in the service file. Example: for a URL whose last segment is
            // jalsaRenWS.asmx, that segment is cut off and Download/UpdateResultMessages.txt is
            // appended in its place.
            var lastSegment = uriParser.Segments[uriParser.Segments.Length - 1];
            if (lastSegment != "jalsaRenWS.asmx")
            {
                throw new InvalidOperationException("The last segment of the connection uri is not jalsaRenWS.asmx.");
            }

            // Remove last segment and add the update status file url segment:
            return uri.Substring(0, uri.Length - lastSegment.Length) + "Download/UpdateResultMessages.txt";
        }

        /// <summary>
        /// Tries a fresh login and returns the service's response. A rejected login returns the
        /// response carried by the exception, or null if that response is not a LoginResponse. Any
        /// other failure is logged and returns null.
        /// </summary>
        public LoginResponse TryReLogin()
        {
            try
            {
                return Connection.LogIn();
            }
            catch (jalsaRenWebServiceException exc)
            {
                return exc.Response as LoginResponse;
            }
            catch (Exception exc)
            {
                Logger.LogWarning("An exception was caught during trying to reloggin into web service.", exc);
                return null;
            }
        }

        /// <summary>
        /// Updates values in the ObjectTypesOptions table.
        /// </summary>
        public void UpdateObjectTypeOptions(byte objectTypeId, bool? trackHistory = null, bool? privateItemsEnabled = null)
        {
            var sqlParameters = new[]
            {
                new DbQueryParameter("@ObjectTypeID", objectTypeId),
            };

            // The first options row for the object type is used. If none exists, a new row is
            // created with creation fields and the type number.
            var option = SearchItems("ObjectTypeID = @ObjectTypeID", "ObjectTypesOptions", sqlParameters).FirstOrDefault();

            if (option == null)
            {
                option = new OutlookItem("ObjectTypesOptions");
                ItemManager.SetCreatedItemCompulsoryFields(option, UserItem.ItemGuid);
                option.SetByte("ObjectTypeID", objectTypeId);
            }

            // Only the flags the caller supplies are written, so a null argument leaves the stored
            // value unchanged.
            if (trackHistory.HasValue)
            {
                option.SetBoolean("TrackHistory", trackHistory);
            }

            if (privateItemsEnabled.HasValue)
            {
                option.SetBoolean("PrivateItemsEnabled", privateItemsEnabled);
            }

            // SaveItem handles versioning, so a new row is stored as version 1 and an existing
            // row's version goes up by one.
            SaveItem(option);
        }

        #region Protected Methods

        /// <summary>
        /// Calls the web service method and handles a required password change, an invalid or expired access token and a moved web service.
        /// </summary>
        protected override TResult CallWebServiceMethod<TResult>(WebServiceMethodDelegate<TResult> method)
        {
            // Stays at its default value only when a catch clause below returns directly. In every
            // other path the call has either returned a result or thrown.
            TResult result = default(TResult);
            try
            {
                result = base.CallWebServiceMethod(method);
            }
            catch (jalsaRenWebServiceException exc) when (exc.ReturnCode == enReturnCode.rcLoginPasswordChangeForced)
            {
                // After the warning, the application is restarted and the default value is
                // returned. Callers do not get a usable result from this path.
                MessageBoxHelper.ShowWarning(this.GetResourceString("PasswordChangeRequired"));

                Application.Restart();
                return default(TResult);
            }
            catch (jalsaRenWebServiceException exc) when (exc.ReturnCode == enReturnCode.rcBadAccessToken || exc.ReturnCode == enReturnCode.AccessTokenExpired || exc.ReturnCode == enReturnCode.AccessTokenRevoked)
            {
                // Handlers are asked for a new token. Without one, the original token error is
                // rethrown. With one, the connection is updated and the call is repeated once.
                // That retry's result is returned directly, so it skips the moved-service check
                // below.
                var e = new GenericEventArgs<string>();
                RefreshAccessToken?.Invoke(this, e);
                if (string.IsNullOrEmpty(e.Argument))
                {
                    throw;
                }

                Connection.WebService.RefreshAccessToken(e.Argument);
                return base.CallWebServiceMethod(method);
            }

            // The result type must expose ReturnCode, which this check relies on. A moved service
            // is handled by switching the Connection to the new address and logging in there
            // before the call is repeated.
            if (result.ReturnCode == enReturnCode.WebServiceMoved)
            {
                string newWebServiceUrl = GetNewWebServiceAddressAfterMoving();
                Connection.UpdateUrl(newWebServiceUrl);

                Connection.LogIn();
                // The call is repeated with method() directly, not through the base wrapper.
                // Because the lambda reads Connection.SID when it runs, the retry uses the session
                // from the new login.
                result = method();

                // Raised only after the retry has finished, so listeners already see the new URL
                // and the new login.
                WebServiceUrlUpdated?.Invoke(this, EventArgs.Empty);
            }

            return result;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Removes items from one folder. A null array is rejected, and network errors are
        /// translated here, but service rejections are left for the public callers to wrap.
        /// </summary>
        private void DeleteItems(Guid[] itemGuids, string folderName)
        {
            try
            {
                if (itemGuids == null)
                {
                    throw new InvalidOperationException("itemGuids cannot be empty");
                }

                var response = CallWebServiceMethod(() => Connection.WebService.RemoveItems(Connection.SID, folderName, itemGuids));

                if (response.ReturnCode != enReturnCode.rcSuccess)
                {
                    throw new Core.Exceptions.jalsaRenWebServiceException(response.Description, response);
                }
            }
            catch (WebException exc)
            {
                throw new InternetConnectionException(exc.Message, exc);
            }
            catch (SocketException exc)
            {
                throw new InternetConnectionException(exc.Message);
            }
        }

        private PohodaImportResponse[] ConvertPohodaImportResponse(jalsaRenWS.PohodaImportResponse[] importResponses)
        {
            // When IsEmpty reports the array as empty, the result is null, not an empty array.
            if (importResponses.IsEmpty())
            {
                return null;
            }
            return importResponses.Select(x => ConvertImportResponse(x)).ToArray();
        }

        private PohodaImportResponse ConvertImportResponse(jalsaRenWS.PohodaImportResponse importResponse)
        {
            // Copies the identifying fields and converts the nested detail lists. The state is
            // converted by parsing its name, so both enums need a member with the same name. If
            // there is none, Enum.Parse throws, and the import call reports that failure as a
            // StoreException.
            var result = new PohodaImportResponse(importResponse.ItemGuid, importResponse.FolderName)
            {
                PohodaID = importResponse.PohodaID,
                ResultDetails = this.ConvertImportDetails(importResponse.ResultDetails),
                ProducedDetails = this.ConvertProducedDetails(importResponse.ProducedDetails),
                State = (PohodaResultState)Enum.Parse(typeof(PohodaResultState), importResponse.State.ToString()),
            };

            return result;
        }

        private Api.Pohoda.Models.Responses.ProducedDetails ConvertProducedDetails(jalsaRenWS.ProducedDetails producedDetails)
        {
            // This local static helper converts nested item details. A null list stays null, and
            // each entry keeps its type while its items are converted with ConvertItems.
            static Api.Pohoda.Models.Responses.ItemDetails[] GetConvertedItemDetails(jalsaRenWS.ItemDetails[] itemDetails)
            {
                if (itemDetails == null)
                {
                    return null;
                }

                var result = itemDetails.Select(x => new Api.Pohoda.Models.Responses.ItemDetails()
                {
                    Type = x.type,
                    Items = ConvertItems(x.item),
                })?.ToArray();

                return result;
            }

            // Copies the produced-document fields one to one and renames the service's short field
            // names, such as extId to ExternalId.
            var result = new Api.Pohoda.Models.Responses.ProducedDetails()
            {
                ActionType = producedDetails.actionType,
                Code = producedDetails.code,
                ExternalId = producedDetails.extId,
                Id = producedDetails.id,
                Number = producedDetails.number,
                ItemDetails = GetConvertedItemDetails(producedDetails.itemDetails)
            };

            return result;
        }

        private Api.Pohoda.Models.Responses.ImportDetail[] ConvertImportDetails(jalsaRenWS.ImportDetail[] importDetail)
        {
            // When IsEmpty reports the array as empty, the result is null. Otherwise each detail
            // is converted in order.
            if (importDetail.IsEmpty())
            {
                return null;
            }

            var result = importDetail.Select(x => this.GetConvertedImportDetail(x)).ToArray();

            return result;
        }

        private Api.Pohoda.Models.Responses.ImportDetail GetConvertedImportDetail(jalsaRenWS.ImportDetail importDetail)
        {
            // A field-by-field copy. The XPath of the detail is stored as ElementSignature, and
            // errno is stored as ErrorNumber.
            var result = new Api.Pohoda.Models.Responses.ImportDetail()
            {
                State = importDetail.state,
                ErrorNumber = importDetail.errno,
                ElementSignature = importDetail.XPath,
                Note = importDetail.note,
                ValueProduced = importDetail.valueProduced,
                ValueRequested = importDetail.valueRequested,
            };

            return result;
        }

        /// <summary>
        /// Converts a null list to null. Each entry keeps its action type, and its produced
        /// identifiers are wrapped in a new ProducedItem.
        /// </summary>
        internal static Api.Pohoda.Models.Responses.Item[] ConvertItems(jalsaRenWS.Item[] item)
        {
            if (item == null)
            {
                return null;
            }

            var result = item.Select(x => new Api.Pohoda.Models.Responses.Item()
            {
                ActionType = x.actionType,
                ProducedItem = new Api.Pohoda.Models.Responses.ProducedItem()
                {
                    Identifiers = x.producedItem,
                },
            })?.ToArray();

            return result;
        }

        private void ProcessPohodaUnsucessfullResponse(jalsaRenWS.PohodaSynchronizationResponse response)
        {
            // This method never returns normally. With no user-friendly text, it throws a plain
            // service exception. With that text, it throws the user-friendly variant, which the
            // import methods pass on unchanged if its type derives from
            // UserFriendlyMessageExceptionBase.
            if (string.IsNullOrEmpty(response.UserFriendlyDescription))
            {
                throw new jalsaRenWebServiceException(response.Description, response);
            }

            throw new jalsaRenUserFriendlyMessageWebServiceException(response);
        }

        #endregion;
    }
}
