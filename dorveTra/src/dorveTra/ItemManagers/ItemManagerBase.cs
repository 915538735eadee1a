/*
 * Mirrors changes in Outlook folders of one item type into the local item store.
 * AddExistingFolders or AddFolder wraps each matching folder and subscribes to its add, change and
 * remove events. The handlers turn the COM item into a descriptor, release the item, and queue the
 * real work on the thread pool. Queued work opens a store transaction, synchronizes the item,
 * applies link relations recorded as Outlook user properties, then refreshes windows and the agent
 * form. Before saving, the link properties are stripped and the item is flagged as changed by the
 * core, so the save is not synchronized back. Subclasses supply the item type, default folder and
 * import-failure handling.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using jalsaRen.Core;
using jalsaRen.Core.Data;
using jalsaRen.Core.DataInterface;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.OutlookAccess;
using jalsaRen.Core.OutlookAccess.Folders;
using jalsaRen.Core.OutlookStub;
using jalsaRen.Core.Remoting;
using dorveTra.Utils;
using dorveTra.Wrappers;
using Microsoft.Office.Interop.Outlook;
using System.Runtime.InteropServices;
using Application = jalsaRen.Core.OutlookAccess.Application;
using Exception = System.Exception;

namespace dorveTra.ItemManagers
{
    [ComVisible(false)]
    public abstract class ItemManagerBase : DisposableObject
    {
        #region Fields
        /// <summary>
        /// Folder wrappers keyed by the FolderBase identifier. A key that is already present makes
        /// AddFolder refuse the folder. Dispose sets this field to null.
        /// </summary>
        private IDictionary<string, FolderBase> _folders;
        /// <summary>
        /// Looked up by jalsaRen item id after an import, and refreshed through UpdateData after
        /// each import, change or removal.
        /// </summary>
        private OutlookWindowsManager _windowManager;
        protected Application _outlookApplication;

        #endregion

        #region Handling events from folders
        /// <summary>
        /// Serializes the reading and applying of LinkWithChange properties in OnAfterItemChanged
        /// across pool threads.
        /// </summary>
        private object _sync_userpropeties_parent_relation = new object();
        /// <summary>
        /// Held for the whole of OnFolderItemAdded, so queued imports run one at a time even though
        /// they arrive on pool threads.
        /// </summary>
        private object synchronizeItemAdding = new object();

        /// <summary>
        /// One shared table reused for each permission query; it is cleared and refilled per call,
        /// so each query locks it while filling and sending it.
        /// </summary>
        private Hashtable remoteCommandParameters = new System.Collections.Hashtable(1);

        #region Custom methods and properties

        /// <summary>
        /// Compared with each folder's DefaultItemType in AddExistingFolders to choose which
        /// folders to track.
        /// </summary>
        abstract public Microsoft.Office.Interop.Outlook.OlItemType FolderItemType { get; }
        /// <summary>
        /// The default folder that AddDefaultFolder adds before the recursive walk.
        /// </summary>
        abstract public Microsoft.Office.Interop.Outlook.OlDefaultFolders DefaultFolders { get; }

        /// <summary>
        /// The folder table starts empty, so no events are tracked until AddFolder,
        /// AddDefaultFolder or AddExistingFolders runs.
        /// </summary>
        public ItemManagerBase(Application outlookApplication, OutlookWindowsManager windowManager)
        {
            _windowManager = windowManager;
            _outlookApplication = outlookApplication;

            _folders = new Dictionary<string, FolderBase>();
        }

        public Application Application
        {
            get { return _outlookApplication; }
        }

        /// <summary>
        /// Runs on the thread that raises the folder event. The descriptor is built before the COM
        /// item is released in finally, so the queued OnFolderItemAdded works only from the
        /// descriptor and fetches a fresh item itself. If building the descriptor throws, the item
        /// is still released and nothing is queued.
        /// </summary>
        private void folder_ItemAdded(object item, string folder)
        {
            OutlookItemDescriptor itemDescriptor = null;

            try
            {
                itemDescriptor = OutlookItemDescriptor.FromMSOutlookItem(item, null);

                System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(OnFolderItemAdded), itemDescriptor);
            }
            finally
            {
                jalsaRen.Core.InteropUtils.ReleaseComObject(item);
            }
        }

        /// <summary>
        /// Follows the same pattern as folder_ItemAdded, but queues OnFolderItemChanged.
        /// </summary>
        private void folder_ItemChanged(object item, string folder)
        {
            OutlookItemDescriptor itemDescriptor = null;

            try
            {
                itemDescriptor = OutlookItemDescriptor.FromMSOutlookItem(item, null);

                System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(OnFolderItemChanged), itemDescriptor);
            }
            finally
            {
                jalsaRen.Core.InteropUtils.ReleaseComObject(item);
            }
        }

        /// <summary>
        /// A removed item can no longer be read, so the descriptor is built only from the folder
        /// name and the id passed by the event.
        /// </summary>
        private void folder_ItemRemoved(object itemId, string folder)
        {
            System.Threading.ThreadPool.QueueUserWorkItem(
                                                new System.Threading.WaitCallback(OnFolderItemRemoved),
                                                OutlookItemDescriptor.Create(folder, itemId.ToString()));
        }

        /// <summary>
        /// Reports errors from the folder wrappers. Any exception thrown by the report itself is
        /// swallowed, so it does not propagate into the wrapper raising the event.
        /// </summary>
        private void taskFolderWrapper_Error(string description, Exception ex)
        {
            try
            {
                ErrorForm.DumpException(null, description, ex);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Runs under the add lock. On success the store commits and views refresh; on a refused
        /// import it rolls back; any exception rolls back and is reported.
        /// </summary>
        private void OnFolderItemAdded(object stateInfo)
        {
            lock (synchronizeItemAdding)
            {
                OutlookItemDescriptor itemDescriptor = (OutlookItemDescriptor)stateInfo;

                // This return comes before the try, so the finally that strips the link properties
                // does not run for items refused here.
                if (!OnBeforeNewItemImport(itemDescriptor))
                    return;

                ILocalItemStore itemStore = null;
                try
                {
                    itemStore = jalsaRenCoreUtils.Instance.ItemStore;
                    itemStore.BeginTransaction();

                    // The result decides between commit and rollback through OnAfterItemImport,
                    // which also shows the error message for forbidden or failed imports.
                    ImportResult res = jalsaRenCoreUtils.Instance.OutlookStub.SynchronizeItemSynchronously(itemStore, itemDescriptor);

                    if (OnAfterItemImport(res, itemDescriptor))
                    {
                        // Writes the jalsaRen marker and the parent and changed relations inside
                        // the same transaction, before the commit.
                        OnAfterItemCreated(itemStore, itemDescriptor);

                        try
                        {
                            if (itemStore != null)
                                itemStore.CommitTransaction();
                        }
                        catch (Exception inner)
                        {
                            ErrorForm.DumpException(null, "Failed to commit transaction on item store", inner);
                        }

                        // Lets an open window for this item react to its creation. The lookup
                        // returns null when no window is open.
                        WindowWrapperBase html = _windowManager.Get(itemDescriptor.JalsaRenItemId);
                        if (html != null)
                            html.OnItemCreated();

                        if (_windowManager != null)
                            _windowManager.UpdateData();

                        // Asks the agent form to reload its data after the commit.
                        jalsaRenCoreUtils.Instance.ExecuteAgentFormCommand(RemoteCommands.RefreshData, null);
                    }
                    else
                    {
                        try
                        {
                            if (itemStore != null)
                                itemStore.RollbackTransaction();
                        }
                        catch (Exception inner)
                        {
                            ErrorForm.DumpException(null, "Failed to commit transaction on item store", inner);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any exception that escapes the steps above rolls back the transaction and is
                    // reported. This includes exceptions from relation saving or the window
                    // refresh; a failed commit is caught by its own handler.
                    if (itemStore != null)
                        itemStore.RollbackTransaction();
                    ErrorForm.DumpException(null, "Failed to import item into item store", ex);
                }
                finally
                {
                    // Runs after success, refusal or failure alike. The item is fetched again, its
                    // link properties are removed, it is flagged as a core change and it is saved,
                    // so the properties are consumed once whatever the outcome. A missing item
                    // throws here, and the fetched item is disposed either way.
                    ItemBase item = _outlookApplication.GetItemByDescription(itemDescriptor, false);

                    try
                    {
                        if (item == null)
                            throw new Exception("Missing item");

                        RemoveParentRelationFromItemCreated(item);

                        //ensures that this item will not be synchronized back to outlookStub
                        jalsaRen.Core.OutlookSynchronization.Library.SeteWayCoreChangedItem(item, true);

                        item.Save();
                    }
                    finally
                    {
                        if (item != null)
                            item.Dispose();
                    }
                }
            }
        }

        private void OnFolderItemChanged(object stateInfo)
        {
            if (synchronizeItemAdding == null)
                return;

            OutlookItemDescriptor itemDescriptor = (OutlookItemDescriptor)stateInfo;

            // Items without a jalsaRen id, or refused by the ModulePermission query, are ignored.
            if (!OnBeforeItem2eWaySynchronization(itemDescriptor))
                return;

            // An item unknown to the store is treated as a new creation. After passing
            // OnBeforeNewItemImport, it is imported through OnFolderItemAdded on this same thread,
            // which repeats that check under the add lock.
            if (!jalsaRenCoreUtils.Instance.ExistsItemIneWay(itemDescriptor.JalsaRenFolder, itemDescriptor.JalsaRenItemId))
            {
                // becouse it can dublicate
                if (!OnBeforeNewItemImport(itemDescriptor))
                    return;

                OnFolderItemAdded(itemDescriptor);
                return;
            }

            // Unlike the add path, the import result is ignored here. The transaction commits
            // whenever synchronization does not throw.
            ILocalItemStore itemStore = null;

            try
            {
                itemStore = jalsaRenCoreUtils.Instance.ItemStore;
                itemStore.BeginTransaction();

                jalsaRenCoreUtils.Instance.OutlookStub.SynchronizeItemSynchronously(itemStore, itemDescriptor);

                // Applies any pending LinkWithChange relation before the commit.
                OnAfterItemChanged(itemStore, itemDescriptor);

                try
                {
                    if (itemStore != null)
                        itemStore.CommitTransaction();
                }
                catch (Exception inner)
                {
                    ErrorForm.DumpException(null, "Failed to commit transaction on item store", inner);
                }
            }
            catch (Exception ex)
            {
                if (itemStore != null) itemStore.RollbackTransaction();
                ErrorForm.DumpException(null, "Failed to synchronize changed item", ex);
                // Returns without refreshing windows or the agent form when synchronization
                // failed.
                return;
            }

            _windowManager.UpdateData();
            jalsaRenCoreUtils.Instance.ExecuteAgentFormCommand(RemoteCommands.RefreshData, null);
        }

        private void OnFolderItemRemoved(object stateInfo)
        {
            OutlookItemDescriptor itemDescriptor = (OutlookItemDescriptor)stateInfo;
            // A removal is mirrored only while the store still holds the item.
            if (jalsaRenCoreUtils.Instance.ExistsItemIneWay(itemDescriptor.JalsaRenFolder, itemDescriptor.JalsaRenItemId))
            {
                // Exist only if remove was in jalsaRen
                jalsaRenCoreUtils.Instance.OutlookStub.RemoveItemSynchronously(itemDescriptor);
                _windowManager.UpdateData();
                jalsaRenCoreUtils.Instance.ExecuteAgentFormCommand(RemoteCommands.RefreshData, null);
            }
        }



        /// <summary>
        /// Returns true for Imported and ImportCanceled, so a canceled import still commits. For a
        /// forbidden or failed result, it shows a message whose resource key ends with the jalsaRen
        /// folder; for example, ImportFailed for a folder named Tasks reads the key
        /// ImportFailed_Tasks. It then calls OnImportFailed and returns false. Any other result
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        protected bool OnAfterItemImport(ImportResult importResult, OutlookItemDescriptor itemDescriptor)
        {
            if (importResult != ImportResult.Imported && importResult != ImportResult.ImportCanceled)
            {
                string message;
                switch (importResult)
                {
                    case ImportResult.ImportForbidden: message = LangResource.GetResourceString(typeof(jalsaRen.Core.OutlookStub.OutlookStub).Assembly, "MESSAGE_ITEM_CREATION_FORBIDDEN_" + itemDescriptor.JalsaRenFolder);
                        break;
                    case ImportResult.ImportFailed: message = LangResource.GetResourceString(typeof(jalsaRen.Core.OutlookStub.OutlookStub).Assembly, "ImportFailed_" + itemDescriptor.JalsaRenFolder);
                        break;
                    default: throw new ArgumentOutOfRangeException("importResult");
                }
                jalsaRen.Core.GUI.MessageBox.ShowUnlocalized(message, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);

                OnImportFailed(importResult);

                return false;
            }

            return true;
        }

        /// <summary>
        /// Called after the error message has been shown and before the caller rolls back.
        /// </summary>
        protected abstract void OnImportFailed(ImportResult importResult);

        /// <summary>
        /// Asks the agent form, synchronously, whether this item may be synchronized to Outlook.
        /// </summary>
        protected bool OnBeforeItem2eWaySynchronization(OutlookItemDescriptor itemDescriptor)
        {
            //for 'not jalsaRen created items' it is necessary to ignore this event
            if (string.IsNullOrEmpty(itemDescriptor.JalsaRenItemId))
                return false;

            object returnedVal;
            lock (remoteCommandParameters)
            {
                remoteCommandParameters.Clear();
                remoteCommandParameters.Add("Functionality", "CanSynchronize2Outlook");
                remoteCommandParameters.Add("__synchronously", true);
                remoteCommandParameters.Add("Folder", itemDescriptor.JalsaRenFolder);
                remoteCommandParameters.Add("ItemID", itemDescriptor.JalsaRenItemId);
                returnedVal = jalsaRenCoreUtils.Instance.ExecuteAgentFormCommand(RemoteCommands.ModulePermission, remoteCommandParameters);
            }

            // Defaults to True, so a null reply or one that is not a jalsaRenBoolean allows
            // synchronization. Only a returned jalsaRenBoolean other than True refuses it.
            jalsaRenBoolean retVal = jalsaRenBoolean.True;
            if (returnedVal != null && returnedVal is jalsaRenBoolean)
                retVal = (jalsaRenBoolean)returnedVal;

            return (retVal == jalsaRenBoolean.True);
        }

        /// <summary>
        /// Decides whether an Outlook item is a new, jalsaRen-originated creation. A missing item
        /// throws. The check refuses an item that is not locally originated, one without
        /// LinkWithChange-Type, or one whose type is anything but Created.
        /// </summary>
        protected bool OnBeforeNewItemImport(OutlookItemDescriptor itemDescriptor)
        {
            using (ItemBase item = _outlookApplication.GetItemByDescription(itemDescriptor, false))
            {
                if (item == null)
                    throw new Exception("Missing item");

                if (item.IsTemporaryItem)
                {
                    // A temporary item is deleted from Outlook and refused, so calling this check
                    // can remove the item.
                    item.Remove();

                    return false;
                }

                // check if items is jalsaRen orginated
                if (!item.ItemLocalyOriginated)
                    return false;

                object objType = item.GetOutlookItemUserPropertyValue("LinkWithChange-Type");
                if (objType == null)
                    return false;

                // Only create
                ItemChangeType type = (ItemChangeType)Convert.ToInt32(objType);
                if (type != ItemChangeType.Created)
                    return false;

                return true;
            }
        }

        /// <summary>
        /// Marks the item with the jalsaRen yes/no property, flags it as a core change and saves
        /// it. It then links the item to its parent from the LinkWithNew properties, and finally
        /// applies any LinkWithChange relation through OnAfterItemChanged. This method is virtual;
        /// an override that skips the base call skips all of these steps.
        /// </summary>
        protected virtual void OnAfterItemCreated(ILocalItemStore itemStore, OutlookItemDescriptor itemDescriptor)
        {
            using (ItemBase item = _outlookApplication.GetItemByDescription(itemDescriptor, false))
            {
                if (item == null)
                    throw new Exception("Missing item");

                //to recognize 'jalsaRen' created item                
                item.SetOutlookItemUserProperty("jalsaRen", OlUserPropertyType.olYesNo, true);

                //ensures that this item will not be synchronized back to outlookStub
                jalsaRen.Core.OutlookSynchronization.Library.SeteWayCoreChangedItem(item, true);

                item.Save();

                //linking to jalsaRen relation
                bool differDirection;
                UniqueRelation relation = GetParentRelationFromItemCreated(itemStore, itemDescriptor, out differDirection, false);

                // The relation is null when the item has no valid LinkWithNew-ItemId, and then no
                // parent link is saved.
                if (relation != null)
                    relation.SaveRelation(differDirection);
            }

            // OnAfterItemChanged fetches its own copy of the item after this one has been
            // disposed.
            OnAfterItemChanged(itemStore, itemDescriptor);
        }

        /// <summary>
        /// Applies a pending LinkWithChange relation recorded on a locally originated item. Every
        /// listed property must be present; a missing one throws. The finally still strips all link
        /// properties and saves, so a partial record is dropped rather than kept. Only the Created
        /// and Deleted change types act; any other type just clears the properties.
        /// </summary>
        protected void OnAfterItemChanged(ILocalItemStore itemStore, OutlookItemDescriptor itemDescriptor)
        {
            using (ItemBase item = _outlookApplication.GetItemByDescription(itemDescriptor, false))
            {
                if (item == null)
                    throw new Exception("Missing item");

                if (item.ItemLocalyOriginated)
                {
                    lock (_sync_userpropeties_parent_relation)
                    {
                        object objType = item.GetOutlookItemUserPropertyValue("LinkWithChange-Type");
                        if (objType != null)
                        {
                            try
                            {
                                ItemChangeType type = (ItemChangeType)Convert.ToInt32(objType);

                                object objDiffer = item.GetOutlookItemUserPropertyValue("LinkWithChange-DifferDirection");
                                if (objDiffer == null)
                                    throw new Exception("Missing linking change differ direction");
                                bool differDirection = Convert.ToBoolean(objDiffer);

                                object objItemId1 = item.GetOutlookItemUserPropertyValue("LinkWithChange-RelationItem-ItemId1");
                                if (objItemId1 == null)
                                    throw new Exception("Missing linking change relation item");
                                string itemId1 = objItemId1.ToString();

                                object objItemId2 = item.GetOutlookItemUserPropertyValue("LinkWithChange-RelationItem-ItemId2");
                                if (objItemId2 == null)
                                    throw new Exception("Missing linking change relation item");
                                string itemId2 = objItemId2.ToString();

                                object objRelationType = item.GetOutlookItemUserPropertyValue("LinkWithChange-RelationItem-RelationType");
                                if (objRelationType == null)
                                    throw new Exception("Missing linking change relation item");
                                string relationType = objRelationType.ToString();

                                object objTypeId1 = item.GetOutlookItemUserPropertyValue("LinkWithChange-RelationItem-TypeId1");
                                if (objTypeId1 == null)
                                    throw new Exception("Missing linking change relation item");
                                // Convert.ToByte throws OverflowException for values outside 0 to
                                // 255, and the finally still clears the properties.
                                byte typeId1 = Convert.ToByte(objTypeId1);

                                object objTypeId2 = item.GetOutlookItemUserPropertyValue("LinkWithChange-RelationItem-TypeId2");
                                if (objTypeId2 == null)
                                    throw new Exception("Missing linking change relation item");
                                byte typeId2 = Convert.ToByte(objTypeId2);

                                object objUnique1 = item.GetOutlookItemUserPropertyValue("LinkWithChange-RelationItem-Unique1");
                                if (objUnique1 == null)
                                    throw new Exception("Missing linking change relation item");
                                bool unique1 = Convert.ToBoolean(objUnique1);

                                object objUnique2 = item.GetOutlookItemUserPropertyValue("LinkWithChange-RelationItem-Unique2");
                                if (objUnique2 == null)
                                    throw new Exception("Missing linking change relation item");
                                bool unique2 = Convert.ToBoolean(objUnique2);

                                object objUserId = item.GetOutlookItemUserPropertyValue("LinkWithChange-RelationItem-UserId");
                                if (objUserId == null)
                                    throw new Exception("Missing linking change relation item");
                                string userId = objUserId.ToString();

                                // Both ends use the literal folder Tasks, whichever folder the
                                // item is in.
                                UniqueRelation relation = new UniqueRelation(itemStore, itemId1, itemId2, "Tasks", "Tasks");
                                relation.ObjectTypeId1 = typeId1;
                                relation.ObjectTypeId2 = typeId2;
                                relation.RelationType = relationType;
                                relation.UniqueRelation1 = unique1;
                                relation.UniqueRelation2 = unique2;
                                relation.UserId = userId;

                                switch (type)
                                {
                                    case ItemChangeType.Created:
                                        relation.SaveRelation(differDirection);
                                        break;
                                    case ItemChangeType.Deleted:
                                        relation.RemoveRelation();
                                        break;
                                }
                            }
                            finally
                            {
                                RemoveParentRelationFromItemCreated(item);

                                //ensures that this item will not be synchronized back to outlookStub
                                jalsaRen.Core.OutlookSynchronization.Library.SeteWayCoreChangedItem(item, true);

                                item.Save();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the relation from a newly created item to its parent out of the LinkWithNew
        /// properties, without saving it. Returns null, with differDirections false, when the item
        /// is not found or LinkWithNew-ItemId is absent or not a GUID. When the id is a GUID but
        /// the folder, relation type or direction is missing, it throws. The new item is end one,
        /// its parent is end two, and the relation belongs to the current user.
        /// </summary>
        public UniqueRelation GetParentRelationFromItemCreated(ILocalItemStore itemStore, OutlookItemDescriptor itemDescriptor, out bool differDirections, bool searchInspectors)
        {
            UniqueRelation relation = null;
            differDirections = false;

            using (ItemBase item = _outlookApplication.GetItemByDescription(itemDescriptor, searchInspectors))
            {
                if (item == null)
                    return null;

                object objId = item.GetOutlookItemUserPropertyValue("LinkWithNew-ItemId");
                if (objId != null && Convert.ToString(objId) != null && Utility.IsGUID(Convert.ToString(objId)))
                {
                    string parentId = objId.ToString();
                    if (!Utility.IsGUID(parentId))
                        throw new Exception("Linking Item id is not GUID");

                    object objFolder = item.GetOutlookItemUserPropertyValue("LinkWithNew-Folder");
                    if (objFolder == null)
                        throw new Exception("Missing linking item folder");
                    string parentFolder = objFolder.ToString();

                    object objRelationType = item.GetOutlookItemUserPropertyValue("LinkWithNew-RelationType");
                    if (objRelationType == null)
                        throw new Exception("Missing linking relation type");
                    string relationType = objRelationType.ToString();

                    object objDiffer = item.GetOutlookItemUserPropertyValue("LinkWithNew-RelationDifferDirection");
                    if (objDiffer == null)
                        throw new Exception("Missing linking relation differ direction value");
                    differDirections = Convert.ToBoolean(objDiffer);

                    // The current user's id, read from a newly created PluginManager's permission
                    // interface.
                    string userId = new PluginManager().PermissionManagerInterface.UserItem.ItemID;

                    relation = new UniqueRelation(itemStore, itemDescriptor.JalsaRenItemId, parentId, itemDescriptor.JalsaRenFolder, parentFolder);
                    relation.RelationType = relationType;
                    // Only end one is marked unique; end two keeps its default.
                    relation.UniqueRelation1 = true;
                    relation.UserId = userId;
                }
            }

            return relation;
        }

        /// <summary>
        /// Removes all four LinkWithNew properties and all ten LinkWithChange properties so they
        /// are read only once. It does not save, so callers call Save afterwards.
        /// </summary>
        protected void RemoveParentRelationFromItemCreated(ItemBase item)
        {
            // NEW
            item.RemoveOutlookItemUserProperty("LinkWithNew-ItemId");
            item.RemoveOutlookItemUserProperty("LinkWithNew-Folder");
            item.RemoveOutlookItemUserProperty("LinkWithNew-RelationType");
            item.RemoveOutlookItemUserProperty("LinkWithNew-RelationDifferDirection");

            // CHANGED
            item.RemoveOutlookItemUserProperty("LinkWithChange-DifferDirection");
            item.RemoveOutlookItemUserProperty("LinkWithChange-Type");
            item.RemoveOutlookItemUserProperty("LinkWithChange-RelationItem-ItemId1");
            item.RemoveOutlookItemUserProperty("LinkWithChange-RelationItem-ItemId2");
            item.RemoveOutlookItemUserProperty("LinkWithChange-RelationItem-RelationType");
            item.RemoveOutlookItemUserProperty("LinkWithChange-RelationItem-TypeId1");
            item.RemoveOutlookItemUserProperty("LinkWithChange-RelationItem-TypeId2");
            item.RemoveOutlookItemUserProperty("LinkWithChange-RelationItem-Unique1");
            item.RemoveOutlookItemUserProperty("LinkWithChange-RelationItem-Unique2");
            item.RemoveOutlookItemUserProperty("LinkWithChange-RelationItem-UserId");
        }
        #endregion

        #endregion

        #region DisposableObject Members

        /// <summary>
        /// Disposes each tracked folder wrapper, then drops the folder table and the window
        /// manager. The _disposed flag makes repeat calls do nothing, and the disposing argument is
        /// not consulted.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (_folders != null)
                {
                    foreach (FolderBase folder in _folders.Values)
                        folder.Dispose();

                    _folders.Clear();
                    _folders = null;
                }

                _windowManager = null;

                _disposed = true;
            }
        }

        #endregion

        #region Folder Managment

        /// <summary>
        /// Returns false without taking ownership when a folder with the same identifier is already
        /// tracked, so the caller must release the COM folder. On success, the wrapper keeps the
        /// folder. Handlers are attached after Initialize and after TrackEvents is enabled.
        /// </summary>
        public bool AddFolder(MAPIFolder olFolder)
        {
            if (_folders.ContainsKey(FolderBase.GetFolderIndetifier(olFolder)))
                return false;

            FolderBase folder = FolderWrapperFactory.GetFolder(olFolder);
            folder.Initialize();

            folder.TrackEvents = true;
            folder.ItemAdded += folder_ItemAdded;
            folder.ItemChanged += folder_ItemChanged;
            folder.ItemRemoved += folder_ItemRemoved;
            folder.Error += taskFolderWrapper_Error;

            _folders.Add(folder.FolderIndetifier, folder);

            return true;
        }

        public void AddDefaultFolder()
        {
            // Adds the subclass's default folder, and releases it here when AddFolder refuses it
            // as a duplicate.
            MAPIFolder olTaskFolder = _outlookApplication.GetDefaultFolder(DefaultFolders);
            if (olTaskFolder != null)
                if (!AddFolder(olTaskFolder))
                    jalsaRen.Core.InteropUtils.ReleaseComObject(olTaskFolder);
        }

        public void AddExistingFolders()
        {
            // The default folder goes first, so when the recursive walk reaches it, the identifier
            // check skips it.
            AddDefaultFolder();

            Folders folders = _outlookApplication.Folders;
            try
            {
                AddExistingFolders(folders);
            }
            finally
            {
                jalsaRen.Core.InteropUtils.ReleaseComObject(folders);
            }
        }

        /// <summary>
        /// Walks the folders depth-first. Each folder whose default item type matches
        /// FolderItemType and is not a custom view is added. Its subfolders are visited whether or
        /// not it matched.
        /// </summary>
        private void AddExistingFolders(Folders folders)
        {
            foreach (MAPIFolder folder in folders)
            {
                bool folderAdded = false;

                try
                {
                    try
                    {
                        // only the basic way to filter out broken folders / dead references
                        string test = folder.EntryID;
                    }
                    catch
                    {
                        // Reading EntryID throws for dead references. The continue still runs the
                        // finally, so such a folder is released.
                        continue;
                    }

                    // check for type
                    if (folder.DefaultItemType == FolderItemType)
                    {
                        // check for the ability to access them
                        // only the basic way to filter out broken folders / dead references
                        if (!FolderBase.IsFolderCustomView(folder))
                        {
                            // This check is repeated here so that a folder already tracked is
                            // released in finally instead of being passed to AddFolder.
                            if (!_folders.ContainsKey(FolderBase.GetFolderIndetifier(folder)))
                                folderAdded = AddFolder(folder);
                        }
                    }

                    if (folder.Folders != null && folder.Folders.Count > 0)
                        AddExistingFolders(folder.Folders);
                }
                finally
                {
                    //only if the folder was added, then it will be released in a "folder release" method
                    if (!folderAdded)
                        jalsaRen.Core.InteropUtils.ReleaseComObject(folder);
                }
            }
        }

        #endregion

    }
}
