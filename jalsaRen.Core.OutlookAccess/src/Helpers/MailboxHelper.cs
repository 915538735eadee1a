/*
 * Resolves the stores of the current Outlook profile through Redemption and turns default and
 * tracked folders into FolderBase wrappers. The constructor runs InitializeStores, which takes the
 * primary mailbox from the store of the RDO default Inbox. It then walks the top-level session
 * folders and registers each reachable store in allStores; the primary store and configured
 * mailboxes also go into mailTrackedStores. Query methods look stores up by entry ID in allStores,
 * and GetDefaultFolders memoises its result per folder type. COM objects met while iterating are
 * released in finally blocks, and the cached stores are released on Dispose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.OutlookAccess.Folders;
using Microsoft.Office.Interop.Outlook;
using Redemption;
using Exception = System.Exception;

namespace jalsaRen.Core.OutlookAccess.Helpers
{
  public partial class MailboxHelper : DisposableObject
  {
    private readonly Application outlookApplication;
    private readonly NameSpace session;
    private readonly RDOSession rdoSession;
    /// <summary>
    /// Every store found by InitializeStores, keyed by store entry ID. It is filled only there, so
    /// GetStore and the IsStore* checks know only the stores present at construction.
    /// </summary>
    private readonly Dictionary<string, RDOStore> allStores = new Dictionary<string, RDOStore>();
    /// <summary>
    /// The subset of allStores whose emails are tracked. It holds the same RDOStore instances, so
    /// Dispose releases them once through allStores and only clears this dictionary.
    /// </summary>
    private readonly Dictionary<string, RDOStore> mailTrackedStores = new Dictionary<string, RDOStore>();
    /// <summary>
    /// Arrays built by GetDefaultFolders, one per folder type. Entries are added once and never
    /// removed here.
    /// </summary>
    private readonly Dictionary<OlDefaultFolders, FolderBase[]> defaultFoldersCache = new Dictionary<OlDefaultFolders, FolderBase[]>();

    /// <summary>
    /// Stays null if no default Inbox can be resolved. In that case InitializeStores returns early
    /// and both store dictionaries stay empty.
    /// </summary>
    private RDOStore primaryMailbox;

    #region Properties

    public string DefaultStoreId
    {
      get { return this.primaryMailbox == null ? null : this.primaryMailbox.EntryID; }
    }

    public const string JALSAREN_CRM_SENT_ITEMS_FOLDER_NAME = "jalsaRen-CRM";

    #endregion Properties

    #region Construction

    /// <summary>
    /// InitializeStores runs inside the constructor, so building a MailboxHelper already performs
    /// COM calls against the profile.
    /// </summary>
    public MailboxHelper(Application outlookApplication, NameSpace session, RDOSession rdoSession)
    {
      if (outlookApplication == null)
        throw new ArgumentNullException("outlookApplication");
      if (session == null)
        throw new ArgumentNullException("session");
      if (rdoSession == null)
        throw new ArgumentNullException("rdoSession");

      this.outlookApplication = outlookApplication;
      this.session = session;
      this.rdoSession = rdoSession;

      this.InitializeStores();
    }

    /// <summary>
    /// Dispose(false) skips the store release, because that branch runs only when disposing is
    /// true.
    /// </summary>
    ~MailboxHelper()
    {
      this.Dispose(false);
    }

    #endregion Construction

    #region Public methods

    /// <summary>
    /// Throws for a null or empty ID. It is true only for the primary store and the configured
    /// mailboxes registered in InitializeStores.
    /// </summary>
    public bool IsAccountTrackedForEmails(string storeId)
    {
      if (string.IsNullOrEmpty(storeId))
        throw new ArgumentNullException("storeId");

      return this.mailTrackedStores.ContainsKey(storeId);
    }

    /// <summary>
    /// Returns false when there is no primary mailbox. Otherwise it delegates with the primary
    /// store's entry ID.
    /// </summary>
    public bool IsDefaultStoreInExchangeCachedMode()
    {
      if (this.primaryMailbox == null)
        return false;

      return IsStoreInExchangeCachedMode(this.primaryMailbox.EntryID);
    }

    public bool IsDefaultStoreInExchangeOnlineMode()
    {
      if (this.primaryMailbox == null)
        return false;

      return IsStoreInExchangeOnlineMode(this.primaryMailbox.EntryID);
    }

    public bool IsDefaultStoreExchange()
    {
      if (this.primaryMailbox == null)
        return false;

      return IsStoreInExchangeMode(this.primaryMailbox.EntryID);
    }

    /// <summary>
    /// Exchange mode is decided by whether the RDO store object is an RDOExchangeMailboxStore. An
    /// ID missing from allStores gives false rather than an error.
    /// </summary>
    public bool IsStoreInExchangeMode(string storeId)
    {
      if (string.IsNullOrEmpty(storeId))
        throw new ArgumentNullException("storeId");

      var store = GetStore(storeId);

      if (store == null)
        return false;

      return store is RDOExchangeMailboxStore;
    }

    public bool IsStoreImap(string storeId)
    {
      if (string.IsNullOrEmpty(storeId))
        throw new ArgumentNullException("storeId");

      var store = GetStore(storeId);

      if (store == null)
        return false;

      return store.StoreKind == TxStoreKind.skIMAP;
    }

    public bool IsStorePublicFolders(string storeId)
    {
      if (string.IsNullOrEmpty(storeId))
        throw new ArgumentNullException("storeId");

      var store = GetStore(storeId);

      if (store == null)
        return false;

      return store.StoreKind == TxStoreKind.skPublicFolders;
    }

    /// <summary>
    /// Calendar and task requests first use the configured folder identifier. If the setting is
    /// empty or GetFolder returns null, the request falls back to the primary mailbox's own default
    /// folder.
    /// </summary>
    public FolderBase GetDefaultFolder(OlDefaultFolders folderType)
    {
      if (folderType == OlDefaultFolders.olFolderCalendar && !string.IsNullOrEmpty(ApplicationSettings.DefaultCalendarFolder))
      {
        var calendar = this.outlookApplication.GetFolder(ApplicationSettings.DefaultCalendarFolder, null);
        if (calendar != null)
          return calendar;
      }

      if (folderType == OlDefaultFolders.olFolderTasks && !string.IsNullOrEmpty(ApplicationSettings.DefaultTaskFolder))
      {
        var calendar = this.outlookApplication.GetFolder(ApplicationSettings.DefaultTaskFolder, null);
        if (calendar != null)
          return calendar;
      }

      return GetDefaultFolder(this.primaryMailbox, folderType);
    }

    /// <summary>
    /// The RDO root folder is used only for its entry and store IDs. The finally block releases it
    /// after GetFolder has built the returned wrapper.
    /// </summary>
    public FolderBase GetPrimaryMailboxRootFolder()
    {
      var rootFolder = this.primaryMailbox.RootFolder;

      try
      {
        return this.outlookApplication.GetFolder(rootFolder.EntryID, rootFolder.StoreID);
      }
      finally
      {
        InteropUtils.ReleaseComObject(rootFolder);
      }
    }

    public string GetPrimaryEmailAccountName()
    {
      return this.primaryMailbox.Name;
    }

    /// <summary>
    /// Works like GetPrimaryMailboxRootFolder, but on the IPM subtree root.
    /// </summary>
    public FolderBase GetPrimaryMailboxIpmRootFolder()
    {
      var ipmRootFolder = this.primaryMailbox.IPMRootFolder;

      try
      {
        return this.outlookApplication.GetFolder(ipmRootFolder.EntryID, ipmRootFolder.StoreID);
      }
      finally
      {
        InteropUtils.ReleaseComObject(ipmRootFolder);
      }
    }

    /// <summary>
    /// An unknown store ID returns null. Known stores then follow the private overload's rules, so
    /// a non-primary store yields null for types other than Sent Items, Inbox, Deleted Items,
    /// Calendar and Tasks.
    /// </summary>
    public FolderBase GetDefaultFolder(string storeId, OlDefaultFolders folderType)
    {
      if (string.IsNullOrEmpty(storeId))
        throw new ArgumentNullException("storeId");

      var store = GetStore(storeId);

      if (store == null)
        return null;

      return GetDefaultFolder(store, folderType);
    }

    /// <summary>
    /// Memoised per folder type. The first call with olFolderInbox collects the Inbox of each
    /// tracked store, and later calls return that same array.
    /// </summary>
    public FolderBase[] GetDefaultFolders(OlDefaultFolders folderType)
    {
      FolderBase[] folders;
      if (this.defaultFoldersCache.TryGetValue(folderType, out folders))
        return folders;

      switch (folderType)
      {
        case OlDefaultFolders.olFolderCalendar:
          // Calendars use the configured tracked folders, falling back to the single default
          // calendar.
          folders = GetFoldersToTrack(ApplicationSettings.TrackedCalendarFolders, folderType);
          break;
        case OlDefaultFolders.olFolderTasks:
          folders = GetFoldersToTrack(ApplicationSettings.TrackedTaskFolders, folderType);
          break;
        case OlDefaultFolders.olFolderDeletedItems:
          // Deleted Items covers the tracked stores plus the stores that hold the tracked calendar
          // and task folders.
          folders = GetDeletedItemsFoldersToTrack();
          break;
        default:
          // One folder per tracked store, with nulls skipped. For olFolderDrafts the private
          // overload returns null for non-primary stores, so the array holds only the primary
          // Drafts folder.
          var defaultFolders = new List<FolderBase>();
          foreach (var mailbox in this.mailTrackedStores.Values)
          {
            var folder = GetDefaultFolder(mailbox, folderType);
            if (folder != null)
            {
              Logger.LogDebug(
                string.Format("Folder '{0}' added into the collection of default folders for '{1}' folder type", folder.FolderPath, folderType));
              defaultFolders.Add(folder);
            }
          }

          folders = defaultFolders.ToArray();
          break;
      }

      // Empty arrays are cached as well. If a lookup above throws, nothing is cached and the next
      // call retries.
      this.defaultFoldersCache.Add(folderType, folders);
      return folders;
    }

    /// <summary>
    /// Finds the jalsaRen-CRM subfolder under the primary Sent Items. It creates the subfolder only
    /// when create is true, and otherwise returns null when it is missing. The using block disposes
    /// the Sent Items wrapper, not the returned subfolder.
    /// </summary>
    public FolderBase GetExchangeCachedSentItemsFolder(bool create = false)
    {
      using (var sentItemsFolder = GetDefaultFolderDefinedByOutlook(this.primaryMailbox, OlDefaultFolders.olFolderSentMail))
      {
        var euwioFolder = sentItemsFolder.GetSubFolder(JALSAREN_CRM_SENT_ITEMS_FOLDER_NAME);

        if (euwioFolder != null)
          return euwioFolder;

        if (create)
        {
          euwioFolder = sentItemsFolder.CreateSubFolder(JALSAREN_CRM_SENT_ITEMS_FOLDER_NAME);
        }

        return euwioFolder;
      }
    }

    /// <summary>
    /// This is a plain dictionary lookup with null for unknown IDs. A null entryId makes
    /// Dictionary.TryGetValue throw ArgumentNullException.
    /// </summary>
    public RDOStore GetStore(string entryId)
    {
      RDOStore store;
      if (!this.allStores.TryGetValue(entryId, out store))
        return null;

      return store;
    }
    #endregion Public methods

    #region Private methods
    /// <summary>
    /// Maps the two enums by member name; for example, olFolderInbox parses to
    /// rdoDefaultFolders.olFolderInbox. Enum.Parse throws ArgumentException when RDO has no member
    /// of that name, and GetDefaultFolderDefinedByOutlook catches and logs it.
    /// </summary>
    private rdoDefaultFolders ConvertOlDefaultFoldersToRdo(OlDefaultFolders folderType)
    {
      return (rdoDefaultFolders)Enum.Parse(typeof(rdoDefaultFolders), folderType.ToString());
    }

    private FolderBase GetDefaultFolder(RDOStore mailbox, OlDefaultFolders folderType)
    {
      FolderBase folder;

      switch (folderType)
      {
        case OlDefaultFolders.olFolderSentMail:
        {
          // A customized Sent Items folder takes precedence, and the store's built-in one is used
          // only when GetCustomizedSentItems returns false.
          if (!GetCustomizedSentItems(mailbox, out folder))
          {
            folder = GetDefaultFolderDefinedByOutlook(mailbox, folderType);
          }

          break;
        }
        case OlDefaultFolders.olFolderInbox:
        case OlDefaultFolders.olFolderDeletedItems:
        case OlDefaultFolders.olFolderCalendar:
        case OlDefaultFolders.olFolderTasks:
        {
          folder = GetDefaultFolderDefinedByOutlook(mailbox, folderType);

          break;
        }
        default:
        {
          // All other folder types are served for the primary mailbox only.
          if (mailbox != this.primaryMailbox)
            return null;

          folder = GetDefaultFolderDefinedByOutlook(this.primaryMailbox, folderType);
          break;
        }
      }

      return folder;
    }

    /// <summary>
    /// Asks the RDO store for its default folder and rebuilds it as a FolderBase through GetFolder
    /// with its entry and store IDs. Any exception, including a failed enum conversion, is logged
    /// and gives null. The RDO folder is released in every case.
    /// </summary>
    private FolderBase GetDefaultFolderDefinedByOutlook(RDOStore mailbox, OlDefaultFolders folderType)
    {
      RDOFolder folder = null;
      try
      {
        folder = mailbox.GetDefaultFolder(ConvertOlDefaultFoldersToRdo(folderType));
        if (folder == null)
          return null;

        return this.outlookApplication.GetFolder(folder.EntryID, folder.StoreID);
      }
      catch (Exception exception)
      {
        Logger.LogError(string.Format("Unable to get default folder '{0}' in '{1}' store", folderType, mailbox.Name), exception);
        return null;
      }
      finally
      {
        InteropUtils.ReleaseComObject(folder);
      }
    }

    /// <summary>
    /// Returns one Mailbox per distinct store among the top-level session folders. It skips
    /// unavailable stores, stores Redemption cannot open, and stores rejected by
    /// CanStoreBeCustomized. Each Mailbox carries the top-level folder's entry ID, the store ID and
    /// the folder name.
    /// </summary>
    public Mailbox[] GetMailboxes()
    {
      var mailboxes = new Dictionary<string, Mailbox>();

      Microsoft.Office.Interop.Outlook.Folders folders = null;

      try
      {
        folders = this.session.Folders;

        foreach (MAPIFolder folder in folders)
        {
          try
          {
            string storeId;
            if (!TryGetStoreId(folder, out storeId))
              continue;

            // The first top-level folder seen for a store wins, and later ones for the same store
            // are ignored.
            if (mailboxes.ContainsKey(storeId))
              continue;

            var mailbox = GetStoreFromID(storeId);

            if (mailbox == null)
              continue;
            if (!CanStoreBeCustomized(mailbox))
              continue;

            mailboxes.Add(storeId, new Mailbox(folder.EntryID, storeId, folder.Name));
          }
          finally
          {
            InteropUtils.ReleaseComObject(folder);
          }
        }
      }
      finally
      {
        InteropUtils.ReleaseComObject(folders);
      }

      return mailboxes.Values.ToArray();
    }

    /// <summary>
    /// Gets all folders that are of pointed item type across all available stores. Key is folder's entry Id and Value is folder full path.
    /// </summary>
    public Dictionary<string, string> GetTrackedFolders(OlItemType itemType)
    {
      // Keyed by entry ID, so a folder reached twice is listed once. Only direct children of each
      // top-level folder are examined.
      var folders = new Dictionary<string, string>();

      Microsoft.Office.Interop.Outlook.Folders allFolders = null;

      try
      {
        allFolders = this.session.Folders;

        foreach (MAPIFolder folder in allFolders)
        {
          IEnumerable<MAPIFolder> specifiedFolders = null;

          try
          {
            string storeId;
            if (!TryGetStoreId(folder, out storeId))
              continue;

            specifiedFolders = GetSpecifiedFoldersInFolder(folder, itemType);

            if (specifiedFolders.IsEmpty())
              continue;

            foreach (MAPIFolder specifiedFolder in specifiedFolders)
            {
              try
              {
                string specifiedFolderStoreId;
                if (!TryGetStoreId(specifiedFolder, out specifiedFolderStoreId))
                  continue;

                if (folders.ContainsKey(specifiedFolder.EntryID))
                  continue;

                // A leading double backslash is stripped, so "\\Mailbox\Calendar" becomes
                // "Mailbox\Calendar".
                var folderName = specifiedFolder.FolderPath.StartsWith(@"\\")
                  ? specifiedFolder.FolderPath.Substring(2)
                  : specifiedFolder.FolderPath;

                folders.Add(specifiedFolder.EntryID, folderName);
              }
              finally
              {
                // Each yielded subfolder is released here, because the iterator releases only the
                // ones it skips.
                InteropUtils.ReleaseComObject(specifiedFolder);
              }
            }
          }
          finally
          {
            InteropUtils.ReleaseComObject(folder);
          }
        }
      }
      finally
      {
        InteropUtils.ReleaseComObject(allFolders);
      }

      return folders;
    }

    /// <summary>
    /// Configured identifiers that GetFolder cannot resolve are skipped. If none resolve, or none
    /// are configured, the public GetDefaultFolder is used, which may itself apply the configured
    /// default folder. For example, two configured IDs with one resolvable give a one-folder array.
    /// </summary>
    private FolderBase[] GetFoldersToTrack(string[] trackedFoldersIdentifiers, OlDefaultFolders defaultFolderType)
    {
      var folders = new List<FolderBase>();
      if (!trackedFoldersIdentifiers.IsEmpty())
      {
        foreach (var trackedFolderIdentifier in trackedFoldersIdentifiers)
        {
          var calendarFolder = this.outlookApplication.GetFolder(trackedFolderIdentifier, null);

          if (calendarFolder != null)
            folders.Add(calendarFolder);
        }
      }

      if (folders.IsEmpty())
      {
        var defaultFolder = GetDefaultFolder(defaultFolderType);

        if (defaultFolder != null)
          folders.Add(defaultFolder);
      }

      return folders.ToArray();
    }

    /// <summary>
    /// A lazy iterator, so the COM calls run during the caller's foreach. Subfolders whose
    /// DefaultItemType cannot be read or does not match are released here, while matching ones pass
    /// to the caller still unreleased.
    /// </summary>
    private static IEnumerable<MAPIFolder> GetSpecifiedFoldersInFolder(MAPIFolder folder, OlItemType itemType)
    {
      foreach (MAPIFolder subFolder in folder.Folders)
      {
        OlItemType subFolderType;
        try
        {
          subFolderType = subFolder.DefaultItemType;
        }
        catch (COMException e)
        {
          Logger.LogWarning(string.Format("Unable to check whether the folder '{0}' is '{1}' folder", subFolder.Name, itemType), e);

          InteropUtils.ReleaseComObject(subFolder);
          continue;
        }

        if (subFolderType != itemType)
        {
          InteropUtils.ReleaseComObject(subFolder);
          continue;
        }

        yield return subFolder;
      }
    }

    /// <summary>
    /// Keyed by store ID, so each store contributes at most one Deleted Items folder. The tracked
    /// stores are covered first. For example, a tracked calendar in another store B then adds B's
    /// Deleted Items, unless B is unknown or a public folder store.
    /// </summary>
    public FolderBase[] GetDeletedItemsFoldersToTrack()
    {
      var deletedItemsFolders = new Dictionary<string, FolderBase>();

      foreach (var mailbox in this.mailTrackedStores.Values)
      {
        var folder = GetDefaultFolderDefinedByOutlook(mailbox, OlDefaultFolders.olFolderDeletedItems);

        if (folder != null && !deletedItemsFolders.ContainsKey(folder.StoreID))
          deletedItemsFolders.Add(folder.StoreID, folder);
      }

      var allFolders = new List<FolderBase>();
      allFolders.AddRange(GetFoldersToTrack(ApplicationSettings.TrackedCalendarFolders, OlDefaultFolders.olFolderCalendar));
      allFolders.AddRange(GetFoldersToTrack(ApplicationSettings.TrackedTaskFolders, OlDefaultFolders.olFolderTasks));

      foreach (var folder in allFolders)
      {
        if (deletedItemsFolders.ContainsKey(folder.StoreID))
          continue;

        // Folders whose store is not in allStores are skipped.
        var store = GetStore(folder.StoreID);

        if (store == null || store.StoreKind == TxStoreKind.skPublicFolders)
          continue;

        var deletedItemsFolder = GetDefaultFolder(store, OlDefaultFolders.olFolderDeletedItems);
        if (deletedItemsFolder != null)
          deletedItemsFolders.Add(deletedItemsFolder.StoreID, deletedItemsFolder);
      }

      return deletedItemsFolders.Values.ToArray();
    }

    private void InitializeStores()
    {
      // The configured identifiers are read before any store is opened and are matched below
      // against the entry IDs of top-level folders.
      var primaryMailboxIdentifiers = GetEmailMailboxesToTrackEntryIdentificators();

      this.primaryMailbox = GetDefaultStore();
      if (this.primaryMailbox == null)
        return;

      var folders = this.session.Folders;

      try
      {
        foreach (MAPIFolder folder in this.session.Folders)
        {
          try
          {
            string storeId;
            if (!TryGetStoreId(folder, out storeId))
              continue;

            if (this.allStores.ContainsKey(storeId))
              continue;

            // The existing primaryMailbox instance is reused for the primary store. This keeps the
            // reference comparison mailbox != this.primaryMailbox in GetDefaultFolder true only
            // for other stores.
            var mailbox = storeId == this.primaryMailbox.EntryID ? this.primaryMailbox : GetStoreFromID(storeId);
            if (mailbox == null)
              continue;

            this.allStores.Add(mailbox.EntryID, mailbox);

            // The primary store is matched by store ID, while configured mailboxes are matched by
            // the top-level folder's entry ID.
            if (storeId == this.primaryMailbox.EntryID || primaryMailboxIdentifiers.Contains(folder.EntryID))
              this.mailTrackedStores.Add(mailbox.EntryID, mailbox);
          }
          finally
          {
            InteropUtils.ReleaseComObject(folder);
          }
        }
      }
      finally
      {
        InteropUtils.ReleaseComObject(folders);
      }
    }

    /// <summary>
    /// Denied access and COM failures are logged as warnings and give null, so callers skip that
    /// store. Other exception types propagate.
    /// </summary>
    private RDOStore GetStoreFromID(string storeId)
    {
      try
      {
        return this.rdoSession.GetStoreFromID(storeId);
      }
      catch (UnauthorizedAccessException exception)
      {
        Logger.LogWarning("Unable to get store '" + storeId + "'", exception);
        return null;
      }
      catch (COMException exception)
      {
        Logger.LogWarning("Unable to get store '" + storeId + "'", exception);
        return null;
      }
    }

    /// <summary>
    /// The configured default mailbox is appended if it is missing from the picked list. For
    /// example, picked A and B with default C give A, B, C, while default A leaves A, B.
    /// </summary>
    private string[] GetEmailMailboxesToTrackEntryIdentificators()
    {
      var configuredPickedMailboxes = ApplicationSettings.PickedMailBoxes;
      var configuredDefaultMailbox = ApplicationSettings.DefaultMailBox;
      if (!string.IsNullOrEmpty(configuredDefaultMailbox) && !configuredPickedMailboxes.Contains(configuredDefaultMailbox))
      {
        return configuredPickedMailboxes.Concat(new[] { configuredDefaultMailbox }).ToArray();
      }
      else
      {
        return configuredPickedMailboxes;
      }
    }

    /// <summary>
    /// Reading StoreID throws COMException for a store that cannot be reached. This is logged at
    /// debug level and reported as false, so callers skip the folder.
    /// </summary>
    private bool TryGetStoreId(MAPIFolder folder, out string storeId)
    {
      storeId = null;

      try
      {
        storeId = folder.StoreID;
        return true;
      }
      catch (COMException exception)
      {
        Logger.LogDebug("Store is not available", exception);
        return false;
      }
    }


    /// <summary>
    /// The default store is the store that owns RDO's default Inbox, and it is null when there is
    /// no Inbox. The Inbox folder is released after its Store has been read.
    /// </summary>
    public RDOStore GetDefaultStore()
    {
      RDOFolder folder = null;
      try
      {
        folder = this.rdoSession.GetDefaultFolder(rdoDefaultFolders.olFolderInbox);
        if (folder == null)
          return null;
        return folder.Store;
      }
      finally
      {
        InteropUtils.ReleaseComObject(folder);
      }
    }
    #endregion Private methods

    #region Dispose

    protected override void Dispose(bool disposing)
    {
      if (!this.Disposed)
      {
        if (disposing)
        {
          // Each store is released once through allStores. mailTrackedStores shares these
          // instances, so it is only cleared.
          foreach (var store in this.allStores.Values)
            InteropUtils.ReleaseComObject(store);

          this.mailTrackedStores.Clear();
        }
      }

      base.Dispose(disposing);
    }

    #endregion Dispose
  }
}
