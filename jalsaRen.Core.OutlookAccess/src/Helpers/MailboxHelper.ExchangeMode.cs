using System;
using System.Linq;
using jalsaRen.Core.OutlookAccess.Folders;
using Microsoft.Office.Interop.Outlook;
using Redemption;

namespace jalsaRen.Core.OutlookAccess.Helpers
{
  public partial class MailboxHelper
  {
    /// <summary>
    /// An Exchange store counts as cached when the profile's Exchange connection runs in one of the
    /// cached modes.
    /// </summary>
    public bool IsStoreInExchangeCachedMode(string storeId)
    {
      return IsStoreInExchangeMode(storeId) && IsConnectionCached();
    }

    /// <summary>
    /// An Exchange store works online when the profile's Exchange connection is not cached.
    /// </summary>
    public bool IsStoreInExchangeOnlineMode(string storeId)
    {
      return IsStoreInExchangeMode(storeId) && !IsConnectionCached();
    }

    /// <summary>
    /// Public folder stores hold no mailbox of their own, so they cannot be picked as mailboxes.
    /// </summary>
    private static bool CanStoreBeCustomized(RDOStore store)
    {
      return store.StoreKind != TxStoreKind.skPublicFolders;
    }

    /// <summary>
    /// IMAP accounts keep sent mail in the server's sent folder, a subfolder of the store's IPM root
    /// named by the server, rather than in the folder Outlook reports as default.
    /// </summary>
    private bool GetCustomizedSentItems(RDOStore mailbox, out FolderBase folder)
    {
      folder = null;
      if (mailbox.StoreKind != TxStoreKind.skIMAP)
        return false;

      var ipmRoot = mailbox.IPMRootFolder;
      try
      {
        using (var root = this.outlookApplication.GetFolder(ipmRoot.EntryID, ipmRoot.StoreID))
        {
          if (root == null)
            return false;

          folder = new[] { "Sent Items", "Sent", "Sent Mail", "Sent Messages" }.Select(root.GetSubFolder).FirstOrDefault(x => x != null);
          return folder != null;
        }
      }
      finally
      {
        InteropUtils.ReleaseComObject(ipmRoot);
      }
    }

    private bool IsConnectionCached()
    {
      switch (this.session.ExchangeConnectionMode)
      {
        case OlExchangeConnectionMode.olCachedConnectedFull:
        case OlExchangeConnectionMode.olCachedConnectedHeaders:
        case OlExchangeConnectionMode.olCachedConnectedDrizzle:
        case OlExchangeConnectionMode.olCachedOffline:
        case OlExchangeConnectionMode.olCachedDisconnected:
          return true;
        default:
          return false;
      }
    }
  }
}
