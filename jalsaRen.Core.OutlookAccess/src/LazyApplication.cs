/*
 * Implements IOutlookApplication by putting off building the real Application wrapper until a
 * member is first used, then forwarding every call to that one cached object.
 * OutlookApplicationManager.Instance creates one LazyApplication per thread, so handing out a
 * per-thread instance does no Outlook work. Connecting to the running Outlook, and any exception
 * that raises, happens on the first property read or method call instead. Every member except
 * Dispose goes through the Instance property, which is the only place the wrapped object is
 * created.
 */
using System;
using Microsoft.Office.Interop.Outlook;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.OutlookAccess.Folders;
using jalsaRen.Core.OutlookAccess.Interfaces;
using jalsaRen.Core.Enums;

namespace jalsaRen.Core.OutlookAccess
{
    internal class LazyApplication : IOutlookApplication
    {
        /// <summary>
        /// Null until Instance is first read. Dispose checks this field directly so it can tell
        /// whether an Application was ever built.
        /// </summary>
        private Application outlookApplication;
        /// <summary>
        /// Creates the Application on the first read and returns the same cached object on every
        /// later read. There is no lock here; OutlookApplicationManager gives each thread its own
        /// LazyApplication.
        /// </summary>
        private Application Instance
        {
            get
            {
                if (outlookApplication != null)
                {
                    return outlookApplication;
                }
                // Gets the Outlook object through Application.GetRunningApplication and wraps it
                // in a new Application. This is the only construction, so any failure from either
                // call surfaces at the first member use.
                outlookApplication = new Application(Application.GetRunningApplication());
                return outlookApplication;
            }
        }

        public IntPtr ActiveExplorerHandle
        {
            // Like every member below, reading this property makes Instance create the wrapped
            // Application if it does not exist yet, then returns the wrapped object's value
            // unchanged.
            get { return Instance.ActiveExplorerHandle; }
        }
        public string CurrentUserSmtpAddress
        {
            get { return Instance.CurrentUserSmtpAddress; }
        }
        public string DefaultStoreId
        {
            get { return Instance.DefaultStoreId; }
        }
        public bool IsKerioOutlookConnect
        {
            get { return Instance.IsKerioOutlookConnect; }
        }
        public OfficeVersionType OutlookVersionType
        {
            get { return Instance.OutlookVersionType; }
        }
        public string CurrentUserAddress
        {
            get { return Instance.CurrentUserAddress; }
        }
        public string CurrentUserName
        {
            get { return Instance.CurrentUserName; }
        }
        public ExchangeAddressTranslator ExchangeAddressTranslator
        {
            get { return Instance.ExchangeAddressTranslator; }
        }
        public bool IsClosing
        {
            get { return Instance.IsClosing; }
        }
        public void ActivateExplorer()
        {
            Instance.ActivateExplorer();
        }
        /// <summary>
        /// Passes defaultValues through exactly as given, including null when the caller omits it.
        /// </summary>
        public IItemBase CreateAndGetItemLinked(ILocalItemStore itemStore, OlItemType olItemType, Guid relatedItemGuid, string relatedFolderName, string relationType, bool display, bool modal, System.Collections.Generic.Dictionary<string, object> defaultValues = null)
        {
            return Instance.CreateAndGetItemLinked(itemStore, olItemType, relatedItemGuid, relatedFolderName, relationType, display, modal, defaultValues);
        }
        public MailItem CreateEmail()
        {
            return Instance.CreateEmail();
        }
        public FolderBase CreateFolderNextToDefault(OlDefaultFolders folderType, string name)
        {
            return Instance.CreateFolderNextToDefault(folderType, name);
        }
        public void CreateGlobalCategoryIfNotExists(string storeId, string categoryName)
        {
            Instance.CreateGlobalCategoryIfNotExists(storeId, categoryName);
        }
        public ItemBase CreateItem(OlItemType olItemType)
        {
            return Instance.CreateItem(olItemType);
        }
        /// <summary>
        /// Takes the same arguments as CreateAndGetItemLinked, but the wrapped call returns only a
        /// Guid instead of an item wrapper.
        /// </summary>
        public Guid CreateItemLinked(ILocalItemStore itemStore, OlItemType olItemType, Guid relatedItemGuid, string relatedFolderName, string relationType, bool display, bool modal, System.Collections.Generic.Dictionary<string, object> defaultValues = null)
        {
            return Instance.CreateItemLinked(itemStore, olItemType, relatedItemGuid, relatedFolderName, relationType, display, modal, defaultValues);
        }
        public void DisplayExistingItem(IItemIdentificator itemIdentificator)
        {
            Instance.DisplayExistingItem(itemIdentificator);
        }
        public bool DisplayItem(IUserLicenseLocalItemStore itemStore, Guid itemGuid, string folderName)
        {
            return Instance.DisplayItem(itemStore, itemGuid, folderName);
        }
        /// <summary>
        /// Does nothing when Instance was never read, so disposing an unused LazyApplication never
        /// creates an Application only to dispose it. One example is a LazyApplication removed by
        /// OutlookApplicationManager for a dead thread.
        /// </summary>
        public void Dispose()
        {
            if (outlookApplication == null)
            {
                return;
            }
            // outlookApplication is non-null here, so Instance returns the existing object rather
            // than building a new one.
            Instance.Dispose();
        }
        public Microsoft.Office.Interop.Outlook.Explorer GetActiveExplorer()
        {
            return Instance.GetActiveExplorer();
        }
        public System.Collections.Generic.Dictionary<string, string> GetCalendarFolders()
        {
            return Instance.GetCalendarFolders();
        }
        public FolderBase GetDefaultFolder(OlDefaultFolders folder)
        {
            return Instance.GetDefaultFolder(folder);
        }
        public FolderBase GetDefaultFolder(string folderName)
        {
            return Instance.GetDefaultFolder(folderName);
        }
        /// <summary>
        /// A null storeId, the default, is forwarded unchanged.
        /// </summary>
        public FolderBase GetFolder(string entryId, string storeId = null)
        {
            return Instance.GetFolder(entryId, storeId);
        }
        /// <summary>
        /// Returns the Inspector wrapper produced by the wrapped Application. That Inspector
        /// disposes itself when Outlook raises the inspector's Close event.
        /// </summary>
        public Inspector GetInspector(IntPtr windowHandle)
        {
            return Instance.GetInspector(windowHandle);
        }
        public IItemBase GetItemByDescription(OutlookItemDescriptor descriptor)
        {
            return Instance.GetItemByDescription(descriptor);
        }
        public ItemBase GetItemByEntryId(string entryId, string storeId = null)
        {
            return Instance.GetItemByEntryId(entryId, storeId);
        }
        public IItemBase GetItemByGuid(Guid itemGuid, string folderName)
        {
            return Instance.GetItemByGuid(itemGuid, folderName);
        }
        public Mailbox[] GetMailboxes()
        {
            return Instance.GetMailboxes();
        }
        public string GetPrimaryEmailAccountName()
        {
            return Instance.GetPrimaryEmailAccountName();
        }
        public FolderBase GetPrimaryMailboxIpmRootFolder()
        {
            return Instance.GetPrimaryMailboxIpmRootFolder();
        }
        public object GetRdoObjectFromOutlookObject(object outlookObject)
        {
            return Instance.GetRdoObjectFromOutlookObject(outlookObject);
        }
        public string GetSmtpAddress(string entryId)
        {
            return Instance.GetSmtpAddress(entryId);
        }
        public System.Collections.Generic.Dictionary<string, string> GetTaskFolders()
        {
            return Instance.GetTaskFolders();
        }
        public string[] GetTrackedCalendarIdentifiers()
        {
            return Instance.GetTrackedCalendarIdentifiers();
        }
        public string[] GetTrackedTaskIdentifiers()
        {
            return Instance.GetTrackedTaskIdentifiers();
        }
        /// <summary>
        /// isFromInspector defaults to false here. Inspector.GetCurrentItem passes true when
        /// wrapping the item an inspector is showing.
        /// </summary>
        public ItemBase GetWrapperObject(object item, bool isFromInspector = false)
        {
            return Instance.GetWrapperObject(item, isFromInspector);
        }
        public bool IsAccountTrackedForEmails(string storeId)
        {
            return Instance.IsAccountTrackedForEmails(storeId);
        }
        public bool IsDefaultStoreInExchangeOnlineMode()
        {
            return Instance.IsDefaultStoreInExchangeOnlineMode();
        }
        public bool IsInspector(string entryId)
        {
            return Instance.IsInspector(entryId);
        }
        public bool IsStoreImap(string storeId)
        {
            return Instance.IsStoreImap(storeId);
        }
        public bool IsStoreInExchangeCachedMode(string storeId)
        {
            return Instance.IsStoreInExchangeCachedMode(storeId);
        }
        public bool IsStoreInExchangeMode(string storeId)
        {
            return Instance.IsStoreInExchangeMode(storeId);
        }
        public bool IsStoreInExchangeOnlineMode(string storeId)
        {
            return Instance.IsStoreInExchangeOnlineMode(storeId);
        }
        public MailItem LoadMailItemFromFile(string path)
        {
            return Instance.LoadMailItemFromFile(path);
        }
        public void OpenEmailFromFile(string mailHash, string path)
        {
            Instance.OpenEmailFromFile(mailHash, path);
        }
    }
}
