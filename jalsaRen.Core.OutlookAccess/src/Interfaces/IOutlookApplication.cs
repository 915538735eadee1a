using System;
using System.Collections.Generic;
using Redemption;
using jalsaRen.Core.Data;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.OutlookAccess.Folders;
using Microsoft.Office.Interop.Outlook;

namespace jalsaRen.Core.OutlookAccess.Interfaces
{
    /// <summary>
    /// Contract for the Outlook application: stores, folders, item lookup and creation, and
    /// Exchange or IMAP mode checks.
    /// </summary>
    public interface IOutlookApplication : IDisposable
    {
        IntPtr ActiveExplorerHandle { get; }
        string? CurrentUserSmtpAddress { get; }
        string DefaultStoreId { get; }
        bool IsKerioOutlookConnect { get; }
        OfficeVersionType OutlookVersionType { get; }

        void ActivateExplorer();
        MailItem CreateEmail();

        /// <summary>
        /// Gets e-mail of currently signed user. Returns null if the currently signed in user is something different then an exchange user
        /// </summary>
        string? CurrentUserAddress { get; }

        string? CurrentUserName { get; }
        ExchangeAddressTranslator? ExchangeAddressTranslator { get; }

        bool IsClosing { get; }

        /// <summary>
        /// Creates an item linked to the related CRM item and returns it; CreateItemLinked does the
        /// same but returns a GUID.
        /// </summary>
        IItemBase? CreateAndGetItemLinked(ILocalItemStore itemStore, OlItemType olItemType, Guid relatedItemGuid, string relatedFolderName, string relationType, bool display, bool modal, Dictionary<string, object>? defaultValues = null);
        ItemBase? CreateItem(OlItemType olItemType);
        Guid CreateItemLinked(ILocalItemStore itemStore, OlItemType olItemType, Guid relatedItemGuid, string relatedFolderName, string relationType, bool display, bool modal, Dictionary<string, object> defaultValues = null);
        FolderBase? CreateFolderNextToDefault(OlDefaultFolders folderType, string name);
        bool DisplayItem(IUserLicenseLocalItemStore itemStore, Guid itemGuid, string folderName);
        void DisplayExistingItem(IItemIdentificator itemIdentificator);
        Explorer? GetActiveExplorer();
        Inspector? GetInspector(IntPtr windowHandle);

        /// <summary>
        /// Gets calendars with their keys (== FolderName)
        /// </summary>
        /// <returns>Collection of calendars. Key in collection is FolderName</returns>
        Dictionary<string, string> GetCalendarFolders();

        FolderBase? GetDefaultFolder(OlDefaultFolders folder);
        FolderBase? GetDefaultFolder(string folderName);
        /// <summary>
        /// With no store ID the lookup is not limited to one store.
        /// </summary>
        FolderBase? GetFolder(string entryId, string storeId = null);
        IItemBase? GetItemByDescription(OutlookItemDescriptor descriptor);
        ItemBase? GetItemByEntryId(string entryId, string storeId = null);
        IItemBase? GetItemByGuid(Guid itemGuid, string folderName);
        /// <summary>
        /// Returns the Redemption counterpart of an Outlook object, or null.
        /// </summary>
        object? GetRdoObjectFromOutlookObject(object outlookObject);
        string? GetSmtpAddress(string entryId);


        Mailbox[] GetMailboxes();
        string GetPrimaryEmailAccountName();
        FolderBase? GetPrimaryMailboxIpmRootFolder();

        /// <summary>
        /// Gets task folders with their keys (== FolderName)
        /// </summary>
        /// <returns>Collection of task folders. Key in collection is FolderName</returns>
        Dictionary<string, string> GetTaskFolders();

        /// <summary>
        /// Tracked calendar identifiers with addition of tracked calendar folders paths added to the 'OutlookAppointmentImportGlobalUIDTrackingFolder' key
        /// </summary>
        string[]? GetTrackedCalendarIdentifiers();

        /// <summary>
        /// Tracked task identifiers with addition of tracked task folders paths added to the 'OutlookTaskImportGlobalUIDTrackingFolder' key
        /// </summary>
        string[]? GetTrackedTaskIdentifiers();

        /// <summary>
        /// This method gets COM object and its item type. It can gracefully handle situation when the Outlook 'item' is an alien
        /// In some cases the Outlook calendar item (or other item types) can be casted to a different type. This is especially common with [XXX -> Task], [Task -> Journal]
        /// </summary>
        ItemBase? GetWrapperObject(object item, bool isFromInspector = false);
        /// <summary>
        /// These checks take a store ID, e.g. from GetStoreId on an item.
        /// </summary>
        bool IsAccountTrackedForEmails(string storeId);
        bool IsDefaultStoreInExchangeOnlineMode();
        bool IsInspector(string entryId);
        bool IsStoreInExchangeCachedMode(string storeId);
        bool IsStoreInExchangeOnlineMode(string storeId);
        bool IsStoreInExchangeMode(string storeId);
        bool IsStoreImap(string storeId);

        /// <summary>
        /// Creates mail item from existing email .msg file
        /// </summary>
        /// <param name="path">Path to the .msg file</param>
        /// <returns>MailItem</returns>
        MailItem LoadMailItemFromFile(string path);
        /// <summary>
        /// Opens a mail from a file, with the mail hash passed alongside the path.
        /// </summary>
        void OpenEmailFromFile(string mailHash, string path);
        /// <summary>
        /// Creates the category in the given store only when it does not already exist.
        /// </summary>
        void CreateGlobalCategoryIfNotExists(string storeId, string categoryName);
    }
}
