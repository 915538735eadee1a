/*
 * Wraps one Outlook MAPI folder so that callers can read its identity and web-view settings, move
 * to its parent or its subfolders, and count, find or list its items. Item tracking works through
 * the folder's Items collection. The two Enable methods set flags, and UpdateItemsTracking keeps
 * one Items object with both handlers attached while either flag is on, releasing it once both are
 * off. Incoming events are turned into ItemBase wrappers by the application and passed to the
 * OnItemAdd and OnItemChange hooks, where subclasses decide whether to raise ItemAdded or
 * ItemChanged. Every COM object fetched here is released in a finally block, unless it is handed
 * on to a new wrapper or collection.
 */
using System;
using jalsaRen.Core.OutlookAccess.Interfaces;
using Microsoft.Office.Interop.Outlook;
using Exception = System.Exception;

namespace jalsaRen.Core.OutlookAccess.Folders
{
    /// <summary>
    /// Wraps an Outlook folder: lookup of its items, its place in the folder tree, and the add and
    /// change events of its items, which the subclasses filter and pass on tagged with the CRM folder
    /// name.
    /// </summary>
    public abstract class FolderBase : DisposableObject
    {
        /// <summary>
        /// Fixed folder names that subclasses can return as FolderName or pass as folderName with
        /// the ItemAdded and ItemChanged events.
        /// </summary>
        public const string FolderNameContacts = "Contacts";
        public const string FolderNameCompanies = "Companies";
        public const string FolderNameTasks = "Tasks";
        public const string FolderNameCalendar = "Calendar";

        /// <summary>
        /// Signature of ItemAdded and ItemChanged; folderName is whatever the subclass passes to
        /// FireItemAddedEvent or FireItemChangedEvent.
        /// </summary>
        public delegate void FolderEventHandler(ItemBase item, string folderName);

        public event FolderEventHandler ItemAdded;
        public event FolderEventHandler ItemChanged;
        public event ErrorEventHandler Error;

        private MAPIFolder folder;
        /// <summary>
        /// The Items object whose events are subscribed. After UpdateItemsTracking it is non-null
        /// exactly while at least one tracking flag is on, and Dispose releases it whatever the
        /// flags are.
        /// </summary>
        private Items trackedItems;
        /// <summary>
        /// Both flags are checked again inside the handlers, so switching one kind off stops its
        /// events even while the shared Items object stays subscribed for the other kind.
        /// </summary>
        private bool trackItemAdd;
        private bool trackItemChange;

        protected FolderBase(IOutlookApplication application, MAPIFolder folder)
        {
            this.OutlookApplication = application ?? throw new ArgumentNullException(nameof(application));
            this.folder = folder ?? throw new ArgumentNullException(nameof(folder));
        }

        ~FolderBase()
        {
            this.Dispose(false);
        }

        /// <summary>
        /// CreateSubFolder maps this to the default folder type given to new subfolders.
        /// </summary>
        public abstract OlItemType OLItemType { get; }

        /// <summary>
        /// COM type name of the items this folder holds.
        /// </summary>
        protected abstract string ItemTypeName { get; }

        protected abstract Type ItemType { get; }

        /// <summary>
        /// The CRM folder name of the items; folders with no CRM counterpart give their Outlook name.
        /// </summary>
        public virtual string FolderName
        {
            get { return this.Name; }
        }

        public IOutlookApplication OutlookApplication { get; }

        public MAPIFolder MAPIFolder
        {
            get { return this.folder; }
        }

        public string Name
        {
            get { return this.folder.Name; }
        }

        public string EntryID
        {
            get { return this.folder.EntryID; }
        }

        public string StoreID
        {
            get { return this.folder.StoreID; }
        }

        public string FolderPath
        {
            get { return this.folder.FolderPath; }
        }

        public string WebViewUrl
        {
            get { return this.folder.WebViewURL; }
            set { this.folder.WebViewURL = value; }
        }

        public bool WebViewOn
        {
            get { return this.folder.WebViewOn; }
            set { this.folder.WebViewOn = value; }
        }

        /// <summary>
        /// Shows the folder in the active explorer window.
        /// </summary>
        public void DisplayInActiveExplorer()
        {
            // The explorer reference is released in finally even when setting CurrentFolder
            // throws.
            var explorer = this.OutlookApplication.GetActiveExplorer();
            try
            {
                explorer.CurrentFolder = this.folder;
            }
            finally
            {
                InteropUtils.ReleaseComObject(explorer);
            }
        }

        /// <summary>
        /// The parent folder, or null for the root of a store.
        /// </summary>
        public FolderBase GetParentFolder()
        {
            // Parent is typed object. When it is not a MAPIFolder, the cast yields null and no
            // wrapper is made.
            var parent = this.folder.Parent as MAPIFolder;
            // The parent COM object is not released here; it goes into the wrapper the factory
            // returns.
            return parent == null ? null : FolderWrapperFactory.GetFolder(this.OutlookApplication, parent);
        }

        /// <summary>
        /// The direct subfolder with the given name, or null.
        /// </summary>
        public FolderBase GetSubFolder(string name)
        {
            Microsoft.Office.Interop.Outlook.Folders folders = null;
            try
            {
                // Folders is fetched once and released in finally, whether or not a match is
                // found.
                folders = this.folder.Folders;
                foreach (MAPIFolder subFolder in folders)
                {
                    // Names are compared with ordinal, case-sensitive equality, and the first
                    // match wins.
                    if (subFolder.Name == name)
                    {
                        return FolderWrapperFactory.GetFolder(this.OutlookApplication, subFolder);
                    }

                    // Subfolders that do not match are released as the loop goes. The matching one
                    // is kept because the returned wrapper receives it.
                    InteropUtils.ReleaseComObject(subFolder);
                }

                return null;
            }
            finally
            {
                InteropUtils.ReleaseComObject(folders);
            }
        }

        /// <summary>
        /// Creates a subfolder holding the same type of items as this folder.
        /// </summary>
        public FolderBase CreateSubFolder(string name)
        {
            Microsoft.Office.Interop.Outlook.Folders folders = null;
            try
            {
                folders = this.folder.Folders;
                // The new folder's type follows this folder's item type. For example, OLItemType
                // olContactItem gives olFolderContacts, and any type GetDefaultFolderType does not
                // map falls back to olFolderInbox.
                var subFolder = folders.Add(name, GetDefaultFolderType(this.OLItemType));
                return FolderWrapperFactory.GetFolder(this.OutlookApplication, subFolder);
            }
            finally
            {
                InteropUtils.ReleaseComObject(folders);
            }
        }

        /// <summary>
        /// The first item matching the Outlook filter, or null.
        /// </summary>
        public ItemBase Find(string criteria)
        {
            Items items = null;
            try
            {
                items = this.folder.Items;
                // Find returns null when nothing matches the filter, and then no wrapper is asked
                // for.
                var item = items.Find(criteria);
                return item == null ? null : this.OutlookApplication.GetWrapperObject(item);
            }
            finally
            {
                InteropUtils.ReleaseComObject(items);
            }
        }

        /// <summary>
        /// All items of type T matching the Outlook filter.
        /// </summary>
        public ItemBaseCollection<T> FindAll<T>(string criteria) where T : ItemBase
        {
            Items items = null;
            try
            {
                items = this.folder.Items;
                // Restrict returns a separate filtered Items object, which the collection
                // receives. The unfiltered Items is released in finally.
                return new ItemBaseCollection<T>(this.OutlookApplication, items.Restrict(criteria));
            }
            finally
            {
                InteropUtils.ReleaseComObject(items);
            }
        }

        /// <summary>
        /// Number of items in the folder.
        /// </summary>
        public int ItemsCount
        {
            get
            {
                Items items = null;
                try
                {
                    items = this.folder.Items;
                    // Count is read before the finally block releases the collection.
                    return items.Count;
                }
                finally
                {
                    InteropUtils.ReleaseComObject(items);
                }
            }
        }

        /// <summary>
        /// All items of type T in the folder; the collection keeps the folder's items.
        /// </summary>
        public ItemBaseCollection<T> GetItems<T>() where T : ItemBase
        {
            // This Items object is not released here because the returned collection receives it.
            return new ItemBaseCollection<T>(this.OutlookApplication, this.folder.Items);
        }

        public void EnableItemAddTracking(bool enable)
        {
            // Each flag is stored before UpdateItemsTracking runs, because that method decides
            // from both flags together.
            this.trackItemAdd = enable;
            this.UpdateItemsTracking();
        }

        public void EnableItemChangedTracking(bool enable)
        {
            this.trackItemChange = enable;
            this.UpdateItemsTracking();
        }

        /// <summary>
        /// The folder's Items collection is held while any tracking is on, so that its events keep coming.
        /// </summary>
        private void UpdateItemsTracking()
        {
            // Subscribes only when nothing is held yet. Enabling the second kind later reuses the
            // same Items object, so the handlers are never attached twice.
            if (this.trackedItems == null && (this.trackItemAdd || this.trackItemChange))
            {
                this.trackedItems = this.folder.Items;
                ((ItemsEvents_Event)this.trackedItems).ItemAdd += this.Items_ItemAdd;
                ((ItemsEvents_Event)this.trackedItems).ItemChange += this.Items_ItemChange;
            }
            else if (this.trackedItems != null && !this.trackItemAdd && !this.trackItemChange)
            {
                // Both kinds are now off, so the subscription and the COM object are dropped.
                this.ReleaseTrackedItems();
            }
        }

        private void ReleaseTrackedItems()
        {
            // Called from both UpdateItemsTracking and Dispose, so it returns quietly when nothing
            // is held.
            if (this.trackedItems == null)
            {
                return;
            }

            ((ItemsEvents_Event)this.trackedItems).ItemAdd -= this.Items_ItemAdd;
            ((ItemsEvents_Event)this.trackedItems).ItemChange -= this.Items_ItemChange;
            // Handlers are detached before the COM object is released, and then the field is
            // cleared so that a later enable subscribes afresh.
            InteropUtils.ReleaseComObject(this.trackedItems);
            this.trackedItems = null;
        }

        private void Items_ItemAdd(object item)
        {
            // Outlook keeps raising ItemAdd while only change tracking holds the collection; this
            // check drops those events.
            if (!this.trackItemAdd)
            {
                return;
            }

            try
            {
                var wrapper = this.OutlookApplication.GetWrapperObject(item);
                // A null wrapper is skipped silently, and no hook is called.
                if (wrapper != null)
                {
                    this.OnItemAdd(wrapper);
                }
            }
            catch (Exception ex)
            {
                // Exceptions are not passed back to Outlook's event source. They are reported
                // through OnError with a description prefixed by the runtime type's name.
                this.OnError(this.GetType().Name + "::ItemAdd: Exception caught", ex);
            }
        }

        private void Items_ItemChange(object item)
        {
            if (!this.trackItemChange)
            {
                return;
            }

            try
            {
                var wrapper = this.OutlookApplication.GetWrapperObject(item);
                if (wrapper != null)
                {
                    this.OnItemChange(wrapper);
                }
            }
            catch (Exception ex)
            {
                this.OnError(this.GetType().Name + "::ItemChange: Exception caught", ex);
            }
        }

        /// <summary>
        /// The base hooks do nothing, so ItemAdded and ItemChanged are raised only when a subclass
        /// calls FireItemAddedEvent or FireItemChangedEvent.
        /// </summary>
        protected virtual void OnItemAdd(ItemBase item)
        {
        }

        protected virtual void OnItemChange(ItemBase item)
        {
        }

        protected void FireItemAddedEvent(ItemBase item, string folderName)
        {
            this.ItemAdded?.Invoke(item, folderName);
        }

        protected void FireItemChangedEvent(ItemBase item, string folderName)
        {
            this.ItemChanged?.Invoke(item, folderName);
        }

        /// <summary>
        /// Reports to the Error subscribers if there are any, and otherwise to Logger.LogError, so
        /// each error is reported one way only.
        /// </summary>
        protected void OnError(string description, Exception ex)
        {
            if (this.Error != null)
            {
                this.Error(description, ex);
            }
            else
            {
                Logger.LogError(description, ex);
            }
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
                    return OlDefaultFolders.olFolderInbox;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (!this.Disposed && disposing)
            {
                // The tracked items are released before the folder, and both only on explicit
                // disposal.
                this.ReleaseTrackedItems();
                InteropUtils.ReleaseComObject(this.folder);
            }

            // The folder reference is dropped on finalization too, where the COM release above is
            // skipped.
            this.folder = null;
            base.Dispose(disposing);
        }
    }
}
