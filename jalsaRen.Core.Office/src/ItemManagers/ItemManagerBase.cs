using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;
using jalsaRen.Core.CachedDataInterface;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Office.Wrappers;
using jalsaRen.Core.OutlookAccess;
using jalsaRen.Core.OutlookAccess.Extensions;
using jalsaRen.Core.OutlookAccess.Folders;
using jalsaRen.Core.OutlookAccess.Interfaces;
using jalsaRen.Core.OutlookStub;
using jalsaRen.Core.Remoting;
using jalsaRen.Resources;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Win32;

namespace jalsaRen.Core.Office.ItemManagers
{
  [ComVisible(false)]
  public abstract class ItemManagerBase : DisposableObject
  {
    #region fields

    protected IOutlookApplication OutlookApplication;
    private IDictionary<string, FolderBase> folders;
    private OutlookWindowsManager windowManager;
    #endregion

    #region constructors

    protected ItemManagerBase(IOutlookApplication outlookApplication, OutlookWindowsManager windowManager)
    {
      this.windowManager = windowManager;

      this.OutlookApplication = outlookApplication;
      this.folders = new Dictionary<string, FolderBase>();
    }

    ~ItemManagerBase()
    {
      Dispose(false);
    }
    #endregion

    #region static

    private static CachedItemStore _itemStore;

    protected virtual IUserLicenseLocalItemStore ItemStore
    {
      get
      {
        // In THIS object, only use this from the main thread.
        // Because we cached ItemStore, at the moment it was first called
        // Cache is only on the main thread
        if (Thread.CurrentThread.ManagedThreadId != 1)
          throw new InvalidOperationException("This is supposed to be accessed from the main thread only");
        if (_itemStore == null)
          _itemStore = new CachedItemStore(false, null, null, "ImportFromOutlook");
        return _itemStore;
      }
    }

    /// <summary>Gets the active application in Outlook environment</summary>
    protected internal IOutlookApplication Application
    {
      get { return OutlookApplication; }
    }
    #endregion

    #region virtual & abstract

    public abstract OlItemType FolderItemType { get; }
    public abstract OlDefaultFolders DefaultFolders { get; }
    protected abstract bool IsSynchronizationFunctionalityAllowed();

    /// <summary>Occurs when a folder item has been added</summary>
    /// <param name="item"></param>
    /// <param name="itemDescriptor"></param>
    /// <returns></returns>
    protected virtual bool OnFolderItemAdded(ItemBase item, OutlookItemDescriptor itemDescriptor)
    {
      // Import, the after-import hook, parent-relation saving and the data notification share one
      // transaction; any false return ends the handler before windows are notified or the post-add
      // hook runs.
      if (!new TransactionRepeater(ItemStore).RunInTransaction(() =>
                                                                 {
                                                                   ImportResult result = OutlookImportManager.SynchronizeSynchronously(ItemStore, itemDescriptor, item);
                                                                   if (OnAfterItemImport(result, itemDescriptor, item))
                                                                   {
                                                                     OnAfterItemCreated(ItemStore, item);
                                                                     DataStorage.NotifyAboutDataUpdate();
                                                                     return true;
                                                                   }
                                                                   return false;
                                                                 }))
        return false;
      // Runs outside the transaction, after the import has been committed.
      OnAfterItemAdded(ItemStore, item);
      // Assumes the item has a GUID, which the add validation guarantees for the built-in path.
      WindowWrapperBase windowWrapperBase = windowManager.Get(item.ItemGuid.Value);
      if (windowWrapperBase != null)
        windowWrapperBase.InvokeOnItemCreated(item);
      // The null check comes after windowManager has already been dereferenced above, so it only
      // guards the UpdateData call.
      if (windowManager != null)
        windowManager.UpdateData();
      return true;
    }


    /// <summary>Occurs when a folder item has been changed</summary>
    /// <param name="item"></param>
    /// <param name="itemDescriptor"></param>
    private bool OnFolderItemChanged(ItemBase item, OutlookItemDescriptor itemDescriptor)
    {
      if (!new TransactionRepeater(ItemStore).RunInTransaction(() =>
                                                                 {
                                                                   bool result = false;
                                                                   ImportResult importResult = ImportResult.Failed;
                                                                   // Runs the import under the client version name
                                                                   // "SynchronizationWithOutlook"; the result is passed
                                                                   // out through the captured local because the
                                                                   // callback returns nothing.
                                                                   ItemStore.ExecuteWithClientVersion("SynchronizationWithOutlook", itemStore =>
                                                                                                                                  {
                                                                                                                                    importResult = OutlookImportManager.SynchronizeSynchronously(this.ItemStore, itemDescriptor, item);
                                                                                                                                    if (OnAfterItemImport(importResult, itemDescriptor, item))
                                                                                                                                    {
                                                                                                                                      OnAfterItemChanged(ItemStore, item);
                                                                                                                                      DataStorage.NotifyAboutDataUpdate();
                                                                                                                                      result = true;
                                                                                                                                    }
                                                                                                                                    else
                                                                                                                                      result = false;
                                                                                                                                  });
                                                                   return result;
                                                                 })) return false;
      windowManager.UpdateData();
      return true;
    }

    /// <summary>Occurs when a folder item has been removed</summary>
    /// <param name="itemDescriptor"></param>
    /// <param name="itemBase"></param>
    protected virtual void OnFolderItemRemoved(OutlookItemDescriptor itemDescriptor, ItemBase itemBase)
    {
      // Removal is attempted only when the store still holds the item, but open windows are always
      // told and refreshed, even if the removal failed or the item was unknown.
      if (ItemStore.ItemExists(itemDescriptor.ItemGuid.Value, itemDescriptor.FolderName))
      {
        ImportResult result;
        try
        {
          result = OutlookImportManager.RemoveItemSynchronously(ItemStore, itemDescriptor);
        }
        catch (Exception exception)
        {
          // Removal errors are logged and treated as an error result so window notification below
          // still happens.
          Logger.LogError("Unable to remove item.", exception);
          result = ImportResult.Failed;
        }

        if (result == ImportResult.Success)
          DataStorage.NotifyAboutDataUpdate();
      }
      foreach (WindowWrapperBase window in this.windowManager.Windows)
        window.OnItemRemoved(itemBase);
      windowManager.UpdateData();
    }

    /// <summary>
    /// This method will be invoked after jalsaRen item import so additional operations can be made before data transaction is commited.
    /// Class inheritors should use this method to perform additional import operations
    /// </summary>
    protected virtual bool OnAfterItemImport(ImportResult importResult, OutlookItemDescriptor itemDescriptor, ItemBase baseItem)
    {
      // A failed import shows a notification only when the item is open in an inspector; in every
      // case the failure is logged and false is returned, which makes the surrounding transaction
      // report failure.
      if (!importResult.IsSuccessful())
      {
        string message = OutlookImportManager.GetImportFailedResultMessage(baseItem, importResult);

        if (OutlookApplication.IsInspector(baseItem.EntryID))
          RemoteObjectCaller.ShowNotification(message, jalsaRen.Core.Interfaces.NotifyInfoFlags.Warning);
        Logger.LogWarning(string.Format("Unable to import updated item with Guid '{0}' from folder '{1}' with result '{2}'", itemDescriptor.ItemGuid, itemDescriptor.FolderName, importResult));

        return false;
      }

      return true;
    }

    /// <summary>
    /// Occurs when an item has been updated. It will be updated in Outlook and reloaded in module.
    /// </summary>
    protected virtual bool OnBeforeItem2eWaySynchronization(OutlookItemDescriptor itemDescriptor, ItemBase item)
    {
      // Two-way synchronisation needs a GUID on the descriptor and the item's own permission to be
      // synchronised from Outlook.
      return itemDescriptor.ItemGuid.HasValue && item.CanSynchronizeFromOutlook(ItemStore);
    }

    /// <summary>
    /// This method will be executed before item import. if function will return false import will be cancelled
    /// </summary>
    protected virtual bool OnBeforeNewItemImport(ItemBase item)
    {
      return true;
    }

    /// <summary>
    /// This method is a method that runs whenever the item manager is to add an item.
    /// </summary>
    protected virtual bool OnItemAddedValidation(IItemBase item)
    {
      return IsItemGuidFilled(item);
    }

    /// <summary>
    /// This method is a method that runs whenever the item manager is to add an item.
    /// </summary>
    protected virtual bool OnItemChangedValidation(ItemBase item)
    {
      return IsItemGuidFilled(item);
    }

    private bool IsItemGuidFilled(IItemBase item)
    {
      return item.ItemGuid.HasValue;
    }

    /// <summary>
    /// Should be used to attach Outlook item to module item if relation information is present
    /// </summary>
    /// <param name="itemStore"></param>
    /// <param name="item"></param>
    protected virtual void OnAfterItemAdded(IUserLicenseLocalItemStore itemStore, ItemBase item)
    {
      if (itemStore == null)
        throw new ArgumentNullException(@"itemStore");

      if (item == null)
        throw new ArgumentNullException(@"item");
    }

    /// <summary>Called after the item has been created</summary>
    /// <param name="itemStore"></param>
    /// <param name="item"></param>
    protected virtual void OnAfterItemCreated(ILocalItemStore itemStore, ItemBase item)
    {
      if (itemStore == null)
        throw new ArgumentNullException(@"itemStore");

      if (item == null)
        throw new ArgumentNullException(@"item");

      UniqueRelation relation;
      // A relation is saved only when the item carries the LinkWithNew user properties.
      if ((relation = GetParentRelationFromItemCreated(itemStore, item)) != null)
      {
        relation.SaveRelation(itemStore);
      }
    }

    /// <summary>
    /// Called after the item has been changed
    /// </summary>
    /// <param name="itemStore"></param>
    /// <param name="item"></param>
    protected virtual void OnAfterItemChanged(ILocalItemStore itemStore, ItemBase item)
    {
    }
    #endregion

    public UniqueRelation GetParentRelationFromItemCreated(ILocalItemStore itemStore, ItemBase item)
    {
      if (itemStore == null)
        throw new ArgumentNullException(@"itemStore");

      if (item == null)
        throw new ArgumentNullException(@"item");

      OutlookItemDescriptor descriptor = item.GetDescriptor();
      UniqueRelation relation = null;

      // When LinkWithNew-ItemId is present, the folder and relation type properties are both
      // required; a missing one throws rather than producing a partial relation. Without the
      // ItemId property null is returned.
      Guid? guidStr = item.GetGuidUserProperty("LinkWithNew-ItemId");
      if (guidStr != null)
      {
        string modulName = item.GetStringUserProperty("LinkWithNew-Folder");
        if (modulName == null)
          throw new InvalidOperationException("Missing linking item folder");
        string moduleGuid = modulName.ToString();

        string relationType = item.GetStringUserProperty("LinkWithNew-RelationType");
        if (relationType == null)
          throw new InvalidOperationException("Missing linking relation type");
        
        string relType = relationType.ToString();

        Guid userGuid = FormManager.Instance.PermissionsManager.UserGuid;

        // The relation links the new item's GUID and folder to the linked item's GUID and folder,
        // with the current user's GUID and the relation type.
        relation = new UniqueRelation(descriptor.ItemGuid.Value, guidStr.Value, descriptor.FolderName, moduleGuid, userGuid, relType);
      }

      return relation;
    }

    /// <summary>
    /// The item gets the new GUID first, then loses its superior item information and all linking
    /// user properties, so it no longer points at the old relations.
    /// </summary>
    internal void RemoveRelatedItemInformationAndAssignNewItemGuid(IItemBaseWithSuperiorItemInformation item, Guid? newItemGuid)
    {
      item.ItemGuid = newItemGuid;
      item.RemoveSuperiorItemInformation();
      RemoveParentRelationFromItemCreated(item);
    }

    /// <summary>
    /// Clears both the LinkWithNew properties read when an item is created and the LinkWithChange
    /// properties, so none of them are applied again.
    /// </summary>
    public void RemoveParentRelationFromItemCreated(IItemBase item)
    {
      item.RemoveOutlookItemUserProperty("LinkWithNew-ItemId");
      item.RemoveOutlookItemUserProperty("LinkWithNew-Folder");
      item.RemoveOutlookItemUserProperty("LinkWithNew-RelationType");

      item.RemoveOutlookItemUserProperty("LinkWithChange-Type");

      item.RemoveOutlookItemUserProperty("LinkWithChange-RelationItem-ItemId1");
      item.RemoveOutlookItemUserProperty("LinkWithChange-RelationItem-ItemId2");
      item.RemoveOutlookItemUserProperty("LinkWithChange-RelationItem-RelationType");
      item.RemoveOutlookItemUserProperty("LinkWithChange-RelationItem-TypeId1");
      item.RemoveOutlookItemUserProperty("LinkWithChange-RelationItem-TypeId2");
      item.RemoveOutlookItemUserProperty("LinkWithChange-RelationItem-Folder1");
      item.RemoveOutlookItemUserProperty("LinkWithChange-RelationItem-Folder2");
      item.RemoveOutlookItemUserProperty("LinkWithChange-RelationItem-UserId");
    }

    #region Dispose
    protected override void Dispose(bool disposing)
    {
      if (!Disposed)
      {
        // Disposing under the same lock as the event handlers keeps a handler from running against
        // folders or the window manager while they are being released.
        lock (_synchronizationObject)
        {
          // Folders are managed objects, so they are disposed only on an explicit Dispose and not
          // from the finalizer.
          if (disposing && folders != null)
          {
            foreach (FolderBase folder in folders.Values)
              folder.Dispose();
            folders.Clear();
            folders = null;
          }

          windowManager = null;
        }
      }

      base.Dispose(disposing);
    }
    #endregion

    #region events

    /// <summary>
    /// Removes an item from deleted items and its slave items
    /// </summary>
    /// <param name="item"></param>
    public void OnDeletedItemsItemAdd(ItemBase item)
    {
      lock (_synchronizationObject)
      {
        // not this type
        if (FolderWrapperFactory.GetOlItemTypeByFolderName(item.FolderName) != FolderItemType)
          return;

        // Outlook is closing or there is no connection to the module.
        if (this.IsOutlookUnavailable())
          return;

        if (!IsSynchronizationFunctionalityAllowed())
          return;

        OutlookItemDescriptor descriptor = OutlookItemDescriptor.Create(OutlookApplication, item);
        if (descriptor == null)
          return;

        if (!descriptor.ItemGuid.HasValue)
          return;

        OnFolderItemRemoved(descriptor, item);
      }
    }
    private readonly List<Guid> ignoredItems = new List<Guid>();
    private readonly object _synchronizationObject = new object();

    /// <summary>
    /// Adds folders to be tracked and synchronized. These should only be default folders.
    /// </summary>
    public bool TrackFolder(FolderBase folder)
    {
      // Folders are keyed by EntryID, so tracking the same folder again returns false and does not
      // attach a second set of handlers.
      if (folders.ContainsKey(folder.EntryID))
        return false;

      folder.EnableItemAddTracking(true);
      folder.ItemAdded += folder_ItemAdded;

      folder.EnableItemChangedTracking(true);
      folder.ItemChanged += folder_ItemChanged;

      folder.Error += taskFolderWrapper_Error;

      folders.Add(folder.EntryID, folder);

      Logger.LogDebug("Folder '" + folder.EntryID + "' on path '" + folder.FolderPath + "' added to the collection");
      return true;
    }

    public void TrackDefaultFolder()
    {
      // Nothing is tracked when Outlook has no default folder of this kind.
      FolderBase folder = OutlookApplication.GetDefaultFolder(DefaultFolders);
      if (folder == null)
        return;
      TrackFolder(folder);
    }

    private void folder_ItemAdded(ItemBase item, string folder)
    {
      try
      {
        lock (_synchronizationObject)
        {
          if (IsOutlookUnavailable())
            return;

          ItemBase currentItem = item;
          try
          {
            // Is #guid filled in?
            if (!OnItemAddedValidation(item))
              return;

            // check whether the item was not added before (i.e. whether items are currently being imported at startup)
            if (!ignoredItems.Contains(item.ItemGuid.Value))
              ignoredItems.Add(item.ItemGuid.Value);
            else
            {
              ignoredItems.Remove(item.ItemGuid.Value);
              return;
            }

            // Adding new item 
            if (ItemStore.ItemExists(item.ItemGuid.Value, folder))
                return;

            if (!IsSynchronizationFunctionalityAllowed())
              return;

            if (!OnBeforeNewItemImport(item))
              return;

            // Clears the marker set above so that a later add event for this GUID is not mistaken
            // for the paired duplicate and skipped.
            ignoredItems.Remove(item.ItemGuid.Value);

            OutlookItemDescriptor descriptor = item.GetDescriptor();
            if (descriptor == null)
              return;

            OnFolderItemAdded(item, descriptor);
          }
          finally
          {
            // Item GUID is being generated only when item is being saved
            // due to this fact, there is no need to check if #guid has already been filled in (for the below logic enabling the process of getting the item guid).
            //Also, should not be used adding #guid here because it must click twice ESC key to cancel the adding of item then. 
            if (currentItem.IsChanged)
            {
              Library.SeteWayCoreChangedItem(item, true);
              currentItem.Save();
            }
          }
        }
      }
      catch (Exception ex)
      {
        // Deleted-object COM errors are expected when Outlook quits or the add-in is disabled
        // while an event is in flight, so they are dropped without logging.
        if (ex is COMException && ((COMException)ex).IsObjectHasBeenDeletedError())
          return;	// Exception happens on running Outlook and quiting it (or disable addin) when Outlook is in background (popup with reminder present)		

        Logger.LogError(@"Error in folder_ItemAdded method", ex);
      }
    }

    private void folder_ItemChanged(ItemBase item, string folder)
    {
      try
      {
        lock (_synchronizationObject)
        {
          if (IsOutlookUnavailable())
            return;
          ItemBase currentItem = item;
          try
          {
            // Is #modulGuid filled in?
            if (!OnItemChangedValidation(item))
                return;

            OutlookItemDescriptor descriptor = item.GetDescriptor();
            if (descriptor == null)
              return;

            // if the item was added by Outlook, import it into the module
            if (!ItemStore.ItemExists(descriptor.ItemGuid.Value, descriptor.FolderName))
            {
              folder_ItemAdded(item, folder);
              return;
            }

            if (!IsSynchronizationFunctionalityAllowed())
              return;

            // For example, update by vCard can be set using "LastSyncTime".
            // Vcards imported from Outlook have bigger LastSyncTime, than jalsaRen LastSyncTime, so they are updated

            if (!OnBeforeItem2eWaySynchronization(descriptor, item))
              return;

            OnFolderItemChanged(item, descriptor);
          }
          finally
          {
            if (currentItem.IsChanged)
            {
              Library.SeteWayCoreChangedItem(item, true);
              currentItem.Save();
            }
          }
        }
      }
      catch (Exception exception)
      {
        Logger.LogError(@"Error in folder_ItemChanged method", exception);
      }
    }

    private bool IsOutlookUnavailable()
    {
      // Any of these conditions stops event handling: Outlook shutting down, the remote server not
      // answering within 30000 ms, or the database not being ready.
      return OutlookApplication.IsClosing ||
             !RemoteObjectCaller.IsRemoteServerAlive(RemoteObjectCaller.PING_TIMEOUT) ||
             !ApplicationSettings.IsDatabaseReady;
    }
    
    private static void taskFolderWrapper_Error(string description, Exception ex)
    {
      // Folder errors are shown through the error form with no owner window.
      ErrorForm.DumpException(null, description, ex);
    }
    #endregion
  }
}
