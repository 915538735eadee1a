/*
 * Contract for the disposable wrapper around one Outlook item used by synchronization. It exposes
 * the item's identity (EntryID, store ID, folder and GUID), its synchronization, auto-sync and
 * temporary flags, and category and user-property editing. It also covers display, save and
 * remove, permission checks, and import of field data into an OutlookItem.
 */
#nullable enable annotations

using System;
using Microsoft.Office.Interop.Outlook;
using jalsaRen.Core.Data;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Interfaces.Office;
using jalsaRen.Core.OutlookAccess.Folders;
using jalsaRen.Core.Xml.SynchronizationSettings;

namespace jalsaRen.Core.OutlookAccess.Interfaces
{
    public interface IItemBase : IDisposable, IOfficeItemBase
    {
        void AddCategory(string categoryName);
        string BillingInformation { get; set; }
        bool CanImport(PermissionsManager permissionsManager);
        bool CanSynchronizeToOutlook(IUserLicenseLocalItemStore itemStore, Guid itemGuid);
        bool CanRemoveFromOutlook(IUserLicenseLocalItemStore itemStore, Guid itemGuid);
        OlDefaultFolders DefaultFolder { get; }
        void Display();
        void Display(bool modal);
        FolderBase? GetParentFolder();
        string? EntryID { get; }
        string? FolderName { get; }
        object? GetOutlookItemUserPropertyValue(string propertyName);
        string? GetRelatedItemValue(ILocalItemStore itemStore, OutlookField fieldInfo, OutlookItem item);
        string? GetStoreId();
        void ImportDataFromOutlookItem(OutlookItem item, IUserLicenseLocalItemStore itemStore, OutlookSynchronization? synchronization = null, bool isNew = false);
        bool IsBillingInformationAccessible();
        bool IsAutoSyncEnabled {get;set;}
        bool IsSynchronized { get; set; }
        /// <summary>
        /// Nullable; an item without a GUID has no stored relation, and IsCurrentUserTaskSolver
        /// returns false for it.
        /// </summary>
        Guid? ItemGuid { get; set; }
        bool IsChanged { get; }
        bool IsReadOnly();
        bool? IsTemporary { get; set; }
        IOutlookApplication? OutlookApplication { get; }
        void Remove();
        void RemoveAllCategories();
        void RemoveCategory(string categoryName);
        void RemoveOutlookItemUserProperty(string propertyName);
        void Save();
        /// <summary>
        /// Reads and writes Outlook fields by name as object. The extension methods cast the result
        /// to the expected type, for example OlTaskStatus, bool or byte[].
        /// </summary>
        object? this[string outlookFieldName] { get; set; }
    }
}
