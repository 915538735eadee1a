/*
 * Wraps one Outlook application for the rest of the product. Each call goes to the Outlook
 * session, to a Redemption session, or to a MailboxHelper. The Redemption session is opened on
 * first use and bound to the same MAPI logon, and the MailboxHelper is built lazily on both
 * sessions. Raw Outlook items and folders are handed back as product wrappers, chosen by the COM
 * interface each object supports. Most methods take a short-lived COM reference (explorer,
 * inspectors, current user) and release it in a finally block before returning. Outlook's Quit,
 * MapiLogonComplete and NewInspector events are subscribed in the constructor and forwarded only
 * while their flags are set, and Dispose undoes the subscriptions and releases the sessions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.OutlookAccess.Folders;
using jalsaRen.Core.OutlookAccess.Helpers;
using jalsaRen.Core.OutlookAccess.Interfaces;
using Microsoft.Office.Interop.Outlook;
using Redemption;
using Exception = System.Exception;
using OutlookApplication = Microsoft.Office.Interop.Outlook.Application;

namespace jalsaRen.Core.OutlookAccess
{
    /// <summary>
    /// The product's wrapper of one Outlook application: items and folders come back wrapped, store
    /// questions go to the mailbox helper, and the Redemption session is opened on first use.
    /// </summary>
    public class Application : DisposableObject, IOutlookApplication
    {
        /// <summary>
        /// Guards _redemptionInitialized so that Redemption's library setup runs at most once per
        /// process, whichever instance reaches it first.
        /// </summary>
        private static readonly object _redemptionLock = new object();
        private static bool _redemptionInitialized;
        /// <summary>
        /// Set by the first Application ever constructed; Dispose does not clear it, so
        /// GetRunningApplication keeps returning that object.
        /// </summary>
        private static OutlookApplication _runningApplication;

        private OutlookApplication application;
        private NameSpace session;
        /// <summary>
        /// Opened lazily by RdoSession; null until then and again after Dispose.
        /// </summary>
        private RDOSession rdoSession;
        /// <summary>
        /// Created lazily by the MailboxHelper property; building it opens the Redemption session
        /// too.
        /// </summary>
        private MailboxHelper mailboxHelper;
        private ExchangeAddressTranslator exchangeAddressTranslator;

        public Application(OutlookApplication application)
        {
            this.application = application ?? throw new ArgumentNullException(nameof(application));
            // The session is cached once, and profile name, connection mode, folder and item
            // lookups all go through it. The Quit subscription that follows goes through
            // ApplicationEvents_11_Event because Application also has a Quit method, so the name
            // alone is ambiguous.
            this.session = application.Session;
            ((ApplicationEvents_11_Event)application).Quit += this.Application_Quit;
            application.MapiLogonComplete += this.Application_MapiLogonComplete;
            application.Inspectors.NewInspector += this.Inspectors_NewInspector;
            // Only the first instance becomes the process-wide one; later instances leave it as it
            // is.
            if (_runningApplication == null)
            {
                _runningApplication = application;
            }
        }

        ~Application()
        {
            // Dispose(false) only drops field references; unsubscribing events and releasing COM
            // objects happen only on an explicit Dispose.
            this.Dispose(false);
        }

        /// <summary>
        /// The Outlook instance this process runs with (Outlook allows one per session): the one the
        /// add-in was started with, else the one Outlook gives.
        /// </summary>
        public static OutlookApplication GetRunningApplication()
        {
            // When no instance has been constructed yet, a fresh COM Application is created on
            // every call rather than cached.
            return _runningApplication ?? new OutlookApplication();
        }

        /// <summary>
        /// The wrapped Outlook application object itself, whose events callers bind to.
        /// </summary>
        public OutlookApplication WrapperInstance
        {
            get { return this.application; }
        }

        /// <summary>
        /// Set by the Quit handler whether or not Quit is forwarded, and never cleared.
        /// </summary>
        public bool IsClosing { get; private set; }

        /// <summary>Outlook's events passed on to the add-in; each only while its *EventEnabled flag is set.</summary>
        public event EventHandler<jalsaRen.Core.Events.GenericEventArgs<Inspector>> NewInspector;
        public event System.Action Quit;
        public event System.Action MapiLogonComplete;

        /// <summary>
        /// The flags start false, so no event is forwarded until the owner switches its flag on.
        /// </summary>
        public bool NewInspectorEventEnabled { get; set; }
        public bool QuitEventEnabled { get; set; }
        public bool MapiLogonCompleteEventEnabled { get; set; }
        public bool ItemSendEventEnabled { get; set; }

        /// <summary>
        /// Read from the session on each access, so it follows Outlook going offline or
        /// reconnecting.
        /// </summary>
        public OlExchangeConnectionMode ExchangeConnectionMode => this.session.ExchangeConnectionMode;

        public bool IsDefaultStoreInExchangeCachedMode()
        {
            return this.MailboxHelper.IsDefaultStoreInExchangeCachedMode();
        }

        /// <summary>The name of the Outlook profile that is signed in.</summary>
        public string OutlookProfileName => this.session.CurrentProfileName;

        /// <summary>
        /// Would create the Exchange rule for the tracked copies of sent emails (the add-in puts the user in Bcc
        /// only once it exists). How that rule is made is not in the source tree, so none is created: false.
        /// </summary>
        public bool CreateEmailTrackingRule()
        {
            Logger.LogWarning("The email tracking rule is not created (its definition is not available).");
            return false;
        }

        /// <summary>The ribbon of the active explorer window.</summary>
        public Ribbon GetRibbon()
        {
            // Redemption's SafeExplorer is pointed at the active explorer, and its ribbon is what
            // gets wrapped.
            SafeExplorer safeExplorer = RedemptionObjectBuilder.CreateSafeExplorer();
            safeExplorer.Item = this.application.ActiveExplorer();
            return new Ribbon(safeExplorer.Ribbon);
        }

        public bool IsExchangeOfflineOrDisconnected()
        {
            // Example: olCachedOffline gives true, while olCachedConnectedFull, olOnline or
            // olNoExchange fall to the default and give false.
            switch (this.ExchangeConnectionMode)
            {
                case OlExchangeConnectionMode.olOffline:
                case OlExchangeConnectionMode.olCachedOffline:
                case OlExchangeConnectionMode.olDisconnected:
                case OlExchangeConnectionMode.olCachedDisconnected:
                    return true;
                default:
                    return false;
            }
        }

        private RDOSession RdoSession
        {
            get
            {
                if (this.rdoSession != null)
                {
                    return this.rdoSession;
                }

                // The lock covers only the one-time library setup; the per-instance session below
                // is created outside it.
                lock (_redemptionLock)
                {
                    if (!_redemptionInitialized)
                    {
                        try
                        {
                            RedemptionObjectBuilder.InitializeRedemption();
                        }
                        catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
                        {
                            // No native library loading here (as under Mono): Redemption's classes are created directly.
                            Logger.LogWarning("Redemption library cannot be loaded", ex);
                        }

                        // The flag is set after a load failure too, so setup is not retried. Any
                        // other exception escapes before this line and leaves the flag false, so
                        // the next access tries again.
                        _redemptionInitialized = true;
                    }
                }

                this.rdoSession = RedemptionObjectBuilder.CreateRDOSession();
                // Handing Redemption the Outlook session's MAPIOBJECT makes it share Outlook's
                // logon and profile instead of logging on separately.
                this.rdoSession.MAPIOBJECT = this.session.MAPIOBJECT;
                return this.rdoSession;
            }
        }

        private MailboxHelper MailboxHelper
        {
            // Built from this wrapper and both sessions, so the first access also opens the
            // Redemption session.
            get { return this.mailboxHelper ?? (this.mailboxHelper = new MailboxHelper(this, this.session, this.RdoSession)); }
        }

        /// <summary>
        /// Opens the parts that are otherwise opened on first use (Redemption session, stores).
        /// </summary>
        public void ForceLoad()
        {
            // Only the property read matters: it builds MailboxHelper and, with it, the Redemption
            // session.
            var helper = this.MailboxHelper;
        }

        #region Explorer and inspectors

        public IntPtr ActiveExplorerHandle
        {
            get
            {
                var explorer = this.application.ActiveExplorer();
                // With no explorer window there is no handle to give, so IntPtr.Zero is returned.
                if (explorer == null)
                {
                    return IntPtr.Zero;
                }

                try
                {
                    var window = explorer as IWin32Window;
                    // When the explorer does not implement IWin32Window, FindWindowEx searches
                    // top-level windows by that window class and the explorer's caption. It
                    // returns the first match, or zero if there is none.
                    return window != null ? window.Handle : APIWrapper.FindWindowEx(IntPtr.Zero, IntPtr.Zero, "rctrl_renwnd32", explorer.Caption);
                }
                finally
                {
                    // Released after the caption is read, so only the handle outlives the call.
                    InteropUtils.ReleaseComObject(explorer);
                }
            }
        }

        public void ActivateExplorer()
        {
            var explorer = this.application.ActiveExplorer();
            try
            {
                explorer?.Activate();
            }
            finally
            {
                InteropUtils.ReleaseComObject(explorer);
            }
        }

        public Explorer GetActiveExplorer()
        {
            return this.application.ActiveExplorer();
        }

        public bool IsActiveInlineResponse
        {
            get
            {
                var explorer = this.application.ActiveExplorer();
                try
                {
                    // True only while an inline reply is open in the explorer; no explorer counts
                    // as false.
                    return explorer != null && explorer.ActiveInlineResponse != null;
                }
                finally
                {
                    InteropUtils.ReleaseComObject(explorer);
                }
            }
        }

        /// <summary>
        /// Item type of the folder shown in the active explorer.
        /// </summary>
        public OlItemType GetCurrentFolderDefaultItemType()
        {
            var explorer = this.application.ActiveExplorer();
            MAPIFolder folder = null;
            try
            {
                folder = explorer.CurrentFolder;
                return folder.DefaultItemType;
            }
            finally
            {
                // Released in reverse order of acquisition; only the item type value leaves the
                // method.
                InteropUtils.ReleaseComObject(folder);
                InteropUtils.ReleaseComObject(explorer);
            }
        }

        /// <summary>
        /// Items selected in the active explorer.
        /// </summary>
        public Selection GetSelection()
        {
            var explorer = this.application.ActiveExplorer();
            try
            {
                // explorer.Selection is handed to the Selection wrapper, and only the explorer
                // reference is released here.
                return new Selection(this, explorer.Selection);
            }
            finally
            {
                InteropUtils.ReleaseComObject(explorer);
            }
        }

        public Inspector GetInspector(IntPtr windowHandle)
        {
            Inspectors inspectors = null;
            try
            {
                inspectors = this.application.Inspectors;
                // Each open inspector is wrapped in turn to read its window handle. A match is
                // returned to the caller, who then owns it, and every other wrapper is disposed at
                // once.
                foreach (Microsoft.Office.Interop.Outlook.Inspector inspector in inspectors)
                {
                    var wrapper = new Inspector(this, inspector);
                    if (wrapper.Handle == windowHandle)
                    {
                        return wrapper;
                    }

                    wrapper.Dispose();
                }

                return null;
            }
            finally
            {
                InteropUtils.ReleaseComObject(inspectors);
            }
        }

        /// <summary>
        /// True when an inspector window shows the item with the given entry ID.
        /// </summary>
        public bool IsInspector(string entryId)
        {
            Inspectors inspectors = null;
            try
            {
                inspectors = this.application.Inspectors;
                foreach (Microsoft.Office.Interop.Outlook.Inspector inspector in inspectors)
                {
                    // isFromInspector is true because the item comes from an open window. The
                    // wrapper is disposed whether or not it matches, and items of kinds that are
                    // not wrapped give null and are skipped.
                    using (var item = this.GetWrapperObject(inspector.CurrentItem, true))
                    {
                        // Entry IDs are compared with the ordinal, case-sensitive string ==.
                        if (item != null && item.EntryID == entryId)
                        {
                            return true;
                        }
                    }
                }

                return false;
            }
            finally
            {
                InteropUtils.ReleaseComObject(inspectors);
            }
        }

        #endregion

        #region Current user

        public string CurrentUserName
        {
            get
            {
                // Read through the Outlook session, so unlike the SMTP properties below it does
                // not open the Redemption session.
                var currentUser = this.session.CurrentUser;
                try
                {
                    return currentUser?.Name;
                }
                finally
                {
                    InteropUtils.ReleaseComObject(currentUser);
                }
            }
        }

        public string CurrentUserSmtpAddress
        {
            get
            {
                // Any address type is translated, so an SMTP user's own address comes back as
                // well.
                var currentUser = this.RdoSession.CurrentUser;
                try
                {
                    return currentUser == null ? null : this.ExchangeAddressTranslator.GetSmtpAddress(currentUser);
                }
                finally
                {
                    InteropUtils.ReleaseComObject(currentUser);
                }
            }
        }

        /// <summary>
        /// SMTP address of the signed-in user when that user is an Exchange user, otherwise null.
        /// </summary>
        public string CurrentUserAddress
        {
            get
            {
                var currentUser = this.RdoSession.CurrentUser;
                try
                {
                    // Example: a current user of type SMTP gives null here, while
                    // CurrentUserSmtpAddress still returns an address.
                    return currentUser == null || currentUser.Type != "EX" ? null : this.ExchangeAddressTranslator.GetSmtpAddress(currentUser);
                }
                finally
                {
                    InteropUtils.ReleaseComObject(currentUser);
                }
            }
        }

        public ExchangeAddressTranslator ExchangeAddressTranslator
        {
            // Built once on the Outlook session and reused by every SMTP lookup in this class and
            // by AppointmentItem through GetSmtpAddress.
            get { return this.exchangeAddressTranslator ?? (this.exchangeAddressTranslator = new ExchangeAddressTranslator(this.session)); }
        }

        public string GetSmtpAddress(string entryId)
        {
            // The entry ID is resolved with Redemption and the translator turns the entry into an
            // SMTP address; an entry that is not found gives null.
            var addressEntry = this.RdoSession.GetAddressEntryFromID(entryId);
            try
            {
                return addressEntry == null ? null : this.ExchangeAddressTranslator.GetSmtpAddress(addressEntry);
            }
            finally
            {
                InteropUtils.ReleaseComObject(addressEntry);
            }
        }

        #endregion

        #region Stores

        public OfficeVersionType OutlookVersionType
        {
            get { return OfficeUtils.OfficeVersionType; }
        }

        public string DefaultStoreId
        {
            get { return this.MailboxHelper.DefaultStoreId; }
        }

        /// <summary>
        /// True when the default store is served by the Kerio Outlook Connector.
        /// </summary>
        public bool IsKerioOutlookConnect
        {
            get
            {
                var store = this.MailboxHelper.GetDefaultStore();
                try
                {
                    // PR_PROVIDER_DISPLAY of the store
                    var provider = store?.Fields["http://schemas.microsoft.com/mapi/proptag/0x3006001F"] as string;
                    // A case-insensitive substring test on the provider's display name. A null
                    // store or a field value that is not a string gives false.
                    return provider != null && provider.IndexOf("Kerio", StringComparison.OrdinalIgnoreCase) >= 0;
                }
                finally
                {
                    InteropUtils.ReleaseComObject(store);
                }
            }
        }

        public bool IsAccountTrackedForEmails(string storeId)
        {
            return this.MailboxHelper.IsAccountTrackedForEmails(storeId);
        }

        public bool IsDefaultStoreInExchangeOnlineMode()
        {
            return this.MailboxHelper.IsDefaultStoreInExchangeOnlineMode();
        }

        public bool IsStoreInExchangeCachedMode(string storeId)
        {
            return this.MailboxHelper.IsStoreInExchangeCachedMode(storeId);
        }

        public bool IsStoreInExchangeOnlineMode(string storeId)
        {
            return this.MailboxHelper.IsStoreInExchangeOnlineMode(storeId);
        }

        public bool IsStoreInExchangeMode(string storeId)
        {
            return this.MailboxHelper.IsStoreInExchangeMode(storeId);
        }

        public bool IsStoreImap(string storeId)
        {
            return this.MailboxHelper.IsStoreImap(storeId);
        }

        public Mailbox[] GetMailboxes()
        {
            return this.MailboxHelper.GetMailboxes();
        }

        public string GetPrimaryEmailAccountName()
        {
            return this.MailboxHelper.GetPrimaryEmailAccountName();
        }

        /// <summary>
        /// Creates the category in the store's master category list unless it is there already.
        /// </summary>
        public void CreateGlobalCategoryIfNotExists(string storeId, string categoryName)
        {
            var store = this.MailboxHelper.GetStore(storeId);
            // An unknown store ID leaves without creating anything.
            if (store == null)
            {
                return;
            }

            var categories = store.Categories;
            try
            {
                // A null from the indexer is taken as absent, and only then is the name added, so
                // repeated calls do not duplicate the category.
                if (categories[categoryName] == null)
                {
                    categories.Add(categoryName);
                }
            }
            finally
            {
                InteropUtils.ReleaseComObject(categories);
            }
        }

        public object GetRdoObjectFromOutlookObject(object outlookObject)
        {
            // A null object returns null without opening the Redemption session.
            return outlookObject == null ? null : this.RdoSession.GetRDOObjectFromOutlookObject(outlookObject);
        }

        #endregion

        #region Folders

        public FolderBase GetDefaultFolder(OlDefaultFolders folder)
        {
            return this.MailboxHelper.GetDefaultFolder(folder);
        }

        /// <summary>
        /// Default folder of the CRM folder name (Contacts, Tasks, Calendar, Emails).
        /// </summary>
        public FolderBase GetDefaultFolder(string folderName)
        {
            // The folder name maps to an item type and that to a default folder. A name whose type
            // is not appointment, contact or task ends at the Inbox.
            return this.GetDefaultFolder(GetDefaultFolderType(FolderWrapperFactory.GetOlItemTypeByFolderName(folderName)));
        }

        public FolderBase[] GetDefaultFolders(OlDefaultFolders folderType)
        {
            return this.MailboxHelper.GetDefaultFolders(folderType);
        }

        /// <summary>
        /// The folder with the entry ID, or null when it cannot be opened.
        /// </summary>
        public FolderBase GetFolder(string entryId, string storeId = null)
        {
            // Null or empty IDs return null before any COM call.
            if (string.IsNullOrEmpty(entryId))
            {
                return null;
            }

            try
            {
                // Without a store ID only the entry ID is passed; with one, the two-argument
                // overload is used.
                var folder = storeId == null ? this.session.GetFolderFromID(entryId) : this.session.GetFolderFromID(entryId, storeId);
                return folder == null ? null : FolderWrapperFactory.GetFolder(this, folder);
            }
            catch (COMException ex)
            {
                // A COMException is logged and reported as null; other exceptions propagate.
                Logger.LogWarning("Unable to get folder '" + entryId + "'", ex);
                return null;
            }
        }

        public FolderBase GetPrimaryMailboxIpmRootFolder()
        {
            return this.MailboxHelper.GetPrimaryMailboxIpmRootFolder();
        }

        /// <summary>
        /// Creates a folder of the given type beside the default folder of that type.
        /// </summary>
        public FolderBase CreateFolderNextToDefault(OlDefaultFolders folderType, string name)
        {
            using (var defaultFolder = this.GetDefaultFolder(folderType))
            {
                // The new folder is added under the default folder's parent, so it becomes a
                // sibling of, for example, the default Calendar. No default folder, or a parent
                // that is not a folder, gives null.
                var parent = defaultFolder?.MAPIFolder.Parent as MAPIFolder;
                if (parent == null)
                {
                    return null;
                }

                Microsoft.Office.Interop.Outlook.Folders folders = null;
                try
                {
                    folders = parent.Folders;
                    // folderType both names the default folder to sit beside and sets the new
                    // folder's item type through Folders.Add.
                    return FolderWrapperFactory.GetFolder(this, folders.Add(name, folderType));
                }
                finally
                {
                    InteropUtils.ReleaseComObject(folders);
                }
            }
        }

        public Dictionary<string, string> GetCalendarFolders()
        {
            return this.MailboxHelper.GetTrackedFolders(OlItemType.olAppointmentItem);
        }

        public Dictionary<string, string> GetTaskFolders()
        {
            return this.MailboxHelper.GetTrackedFolders(OlItemType.olTaskItem);
        }

        public string[] GetTrackedCalendarIdentifiers()
        {
            // Entry IDs of the default calendar of every mailbox GetDefaultFolders returns;
            // AppointmentItem.IsInTrackedFolder tests parent folders against this list.
            return this.GetDefaultFolders(OlDefaultFolders.olFolderCalendar).Select(x => x.EntryID).ToArray();
        }

        public string[] GetTrackedTaskIdentifiers()
        {
            return this.GetDefaultFolders(OlDefaultFolders.olFolderTasks).Select(x => x.EntryID).ToArray();
        }

        private static OlDefaultFolders GetDefaultFolderType(OlItemType itemType)
        {
            switch (itemType)
            {
                case OlItemType.olAppointmentItem:
                    return OlDefaultFolders.olFolderCalendar;
                case OlItemType.olContactItem:
                    return OlDefaultFolders.olFolderContacts;
                case OlItemType.olTaskItem:
                    return OlDefaultFolders.olFolderTasks;
                default:
                    // Mail and every other item type map to the Inbox.
                    return OlDefaultFolders.olFolderInbox;
            }
        }

        #endregion

        #region Items

        /// <summary>
        /// Wraps an Outlook item by what it actually is; items of other kinds give null.
        /// </summary>
        public ItemBase GetWrapperObject(object item, bool isFromInspector = false)
        {
            if (item == null)
            {
                return null;
            }

            // The checks run mail, contact, task, then appointment. Each as-cast asks the COM
            // object for that interface, and the first that succeeds picks the wrapper.
            var mailItem = item as Microsoft.Office.Interop.Outlook.MailItem;
            if (mailItem != null)
            {
                return new MailItem(this, mailItem, isFromInspector);
            }

            var contactItem = item as Microsoft.Office.Interop.Outlook.ContactItem;
            if (contactItem != null)
            {
                return new ContactItem(this, contactItem, isFromInspector);
            }

            var taskItem = item as Microsoft.Office.Interop.Outlook.TaskItem;
            if (taskItem != null)
            {
                return new TaskItem(this, taskItem, isFromInspector);
            }

            var appointmentItem = item as Microsoft.Office.Interop.Outlook.AppointmentItem;
            if (appointmentItem != null)
            {
                return new AppointmentItem(this, appointmentItem, isFromInspector);
            }

            // Any other kind of Outlook item gives null and is not wrapped.
            return null;
        }

        public ItemBase CreateItem(OlItemType olItemType)
        {
            // olItemType must be one of the four wrapped kinds; any other comes back as null.
            return this.GetWrapperObject(this.application.CreateItem(olItemType));
        }

        public MailItem CreateEmail()
        {
            // The cast holds because a created mail item always wraps as MailItem.
            return (MailItem)this.CreateItem(OlItemType.olMailItem);
        }

        public IItemBase CreateAndGetItemLinked(ILocalItemStore itemStore, OlItemType olItemType, Guid relatedItemGuid, string relatedFolderName, string relationType, bool display, bool modal, Dictionary<string, object> defaultValues = null)
        {
            var item = this.CreateItem(olItemType);
            // A fresh GUID identifies the new item. The three LinkWithNew properties record the
            // related item, its CRM folder and the relation, which AppointmentItem reads back as
            // its superior item.
            item.ItemGuid = Guid.NewGuid();
            item.SetGuidUserProperty(OutlookItemUserProperties.LinkWithNew_ItemId, relatedItemGuid);
            item.SetStringUserProperty(OutlookItemUserProperties.LinkWithNew_Folder, relatedFolderName);
            item.SetStringUserProperty(OutlookItemUserProperties.LinkWithNew_RelationType, relationType);
            Library.SetDefaultValues(item, defaultValues);

            // A displayed item is left for the user to save; otherwise it is saved at once so it
            // exists in the store.
            if (display)
            {
                item.Display(modal);
            }
            else
            {
                item.Save();
            }

            // The caller owns the returned wrapper and must dispose it.
            return item;
        }

        public Guid CreateItemLinked(ILocalItemStore itemStore, OlItemType olItemType, Guid relatedItemGuid, string relatedFolderName, string relationType, bool display, bool modal, Dictionary<string, object> defaultValues = null)
        {
            using (var item = this.CreateAndGetItemLinked(itemStore, olItemType, relatedItemGuid, relatedFolderName, relationType, display, modal, defaultValues))
            {
                // ItemGuid has a value because CreateAndGetItemLinked set it; the wrapper is
                // disposed before the GUID is returned.
                return item.ItemGuid.Value;
            }
        }

        public IItemBase GetItemByDescription(OutlookItemDescriptor descriptor)
        {
            if (descriptor == null)
            {
                throw new ArgumentNullException(nameof(descriptor));
            }

            // The entry ID is tried first. When it is empty or no longer opens an item, the lookup
            // falls back to a GUID search, which needs both the GUID and the folder name.
            if (!string.IsNullOrEmpty(descriptor.EntryId))
            {
                var item = this.GetItemByEntryId(descriptor.EntryId, descriptor.StoreId);
                if (item != null)
                {
                    return item;
                }
            }

            return descriptor.ItemGuid.HasValue && !string.IsNullOrEmpty(descriptor.FolderName)
                ? this.GetItemByGuid(descriptor.ItemGuid.Value, descriptor.FolderName)
                : null;
        }

        /// <summary>
        /// The item with the entry ID, or null when it cannot be opened.
        /// </summary>
        public ItemBase GetItemByEntryId(string entryId, string storeId = null)
        {
            try
            {
                var item = storeId == null ? this.session.GetItemFromID(entryId) : this.session.GetItemFromID(entryId, storeId);
                return this.GetWrapperObject(item);
            }
            catch (COMException ex)
            {
                Logger.LogWarning("Unable to get item '" + entryId + "'", ex);
                return null;
            }
        }

        /// <summary>
        /// Looks for the item in every tracked folder of the CRM folder's kind.
        /// </summary>
        public IItemBase GetItemByGuid(Guid itemGuid, string folderName)
        {
            var folderType = GetDefaultFolderType(FolderWrapperFactory.GetOlItemTypeByFolderName(folderName));
            // Calendar and task items are searched in the default folder of every mailbox; other
            // kinds are searched only in the primary default folder, for example the one default
            // Contacts folder.
            var folders = folderType == OlDefaultFolders.olFolderCalendar || folderType == OlDefaultFolders.olFolderTasks
                ? this.GetDefaultFolders(folderType)
                : new[] { this.GetDefaultFolder(folderType) };

            // Null folders are skipped, and the first folder holding the GUID wins, in the order
            // the folders come back.
            foreach (var folder in folders.Where(x => x != null))
            {
                var item = Library.GetItemByGuid(itemGuid, folder);
                if (item != null)
                {
                    return item;
                }
            }

            return null;
        }

        public bool DisplayItem(IUserLicenseLocalItemStore itemStore, Guid itemGuid, string folderName)
        {
            using (var item = this.GetItemByGuid(itemGuid, folderName))
            {
                if (item == null)
                {
                    // No searched folder holds the GUID.
                    return false;
                }

                item.Display();
                return true;
            }
        }

        public void DisplayExistingItem(IItemIdentificator itemIdentificator)
        {
            using (var item = this.GetItemByGuid(itemIdentificator.ItemGuid, itemIdentificator.FolderName))
            {
                // An item that is not found is ignored without error.
                item?.Display();
            }
        }

        public MailItem LoadMailItemFromFile(string path)
        {
            // A file of a wrapped kind other than mail makes the cast throw InvalidCastException,
            // and a kind that is not wrapped gives null.
            return (MailItem)this.GetWrapperObject(this.session.OpenSharedItem(path));
        }

        /// <summary>
        /// Opens a saved mail; the hash is handed to the mail's hash cache so it is not computed again.
        /// </summary>
        public void OpenEmailFromFile(string mailHash, string path)
        {
            var mailItem = this.LoadMailItemFromFile(path);
            // An empty hash is not passed on, so the mail's hash is left to be computed as usual.
            if (!string.IsNullOrEmpty(mailHash))
            {
                mailItem.TryAssignHash(mailHash);
            }

            mailItem.Display();
        }

        #endregion

        private void Application_Quit()
        {
            // IsClosing is set first and unconditionally, so code can see that Outlook is quitting
            // even with Quit forwarding off.
            this.IsClosing = true;
            if (this.QuitEventEnabled)
            {
                this.Quit?.Invoke();
            }
        }

        private void Application_MapiLogonComplete()
        {
            if (this.MapiLogonCompleteEventEnabled)
            {
                this.MapiLogonComplete?.Invoke();
            }
        }

        private void Inspectors_NewInspector(Microsoft.Office.Interop.Outlook.Inspector inspector)
        {
            if (this.NewInspectorEventEnabled)
            {
                // A wrapper is created only when forwarding is on, so a disabled event creates no
                // wrapper.
                this.NewInspector?.Invoke(this, new jalsaRen.Core.Events.GenericEventArgs<Inspector>(new Inspector(this, inspector)));
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Unsubscribing and releasing touch other COM objects, so they happen only on an
            // explicit Dispose. The helper is disposed before the Redemption session it was built
            // with is released, and the application object itself is dropped without release.
            if (!this.Disposed && disposing)
            {
                ((ApplicationEvents_11_Event)this.application).Quit -= this.Application_Quit;
                this.application.MapiLogonComplete -= this.Application_MapiLogonComplete;
                this.application.Inspectors.NewInspector -= this.Inspectors_NewInspector;
                this.mailboxHelper?.Dispose();
                InteropUtils.ReleaseComObject(this.rdoSession);
                InteropUtils.ReleaseComObject(this.session);
            }

            // Cleared on both paths so that the wrapper no longer references the COM objects;
            // _runningApplication is left untouched.
            this.mailboxHelper = null;
            this.rdoSession = null;
            this.session = null;
            this.application = null;
            base.Dispose(disposing);
        }
    }
}
