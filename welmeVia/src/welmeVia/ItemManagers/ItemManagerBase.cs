/*
 * Base class for managers that mirror one Outlook item type into the local item store. AddFolder
 * and AddExistingFolders wrap matching Outlook folders as FolderBase objects and subscribe to
 * their add, change and error events. Added and changed items pass a pre-check hook and are then
 * synchronized through OutlookStub inside a store transaction, under one shared lock. Items
 * arriving through the deleted-items handler are removed from the store. After a successful step,
 * open windows and agent forms are refreshed. Subclasses supply FolderItemType, DefaultFolders and
 * OnImportFailed, and may override the virtual hooks.
 */
namespace welmeVia.ItemManagers {
	using welmeVia.Utils;
	using welmeVia.Wrappers;

	using jalsaRen.Core;
	using jalsaRen.Core.Data;
	using jalsaRen.Core.DataInterface;
	using jalsaRen.Core.GUI;
	using jalsaRen.Core.GUI.Forms;
	using jalsaRen.Core.OutlookAccess;
	using jalsaRen.Core.OutlookAccess.Folders;
	using jalsaRen.Core.OutlookStub;
	using jalsaRen.Core.Remoting;
	using jalsaRen.Shared.Collections;
	using Outlook = Microsoft.Office.Interop.Outlook;
	using MiscUtil.Threading;
	using Application = jalsaRen.Core.OutlookAccess.Application;
	using MessageBox = jalsaRen.Core.GUI.MessageBox;
	
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Windows.Forms;
	using System.Runtime.InteropServices;
	
	/// <summary>
	/// Class provide functionality for all managers like ContactManager, AppointmentManager, etc.
	/// </summary>
	[ComVisibleAttribute(false)]
	public abstract partial class ItemManagerBase : DisposableObject 
	{
		#region <Fields>
		/// <summary>
		/// Serializes add, change and remove handling, so only one item at a time opens, commits or
		/// rolls back a transaction on the shared item store singleton.
		/// </summary>
		private readonly jalsaRen.Core.Threading.SyncLock synchronizationObject = new jalsaRen.Core.Threading.SyncLock("ItemManagerBaseLock");

		private readonly Hashtable remoteCommandParameters = new Hashtable(1);

		/// <summary>
		/// Watched folder wrappers keyed by FolderBase.GetFolderIndetifier, so a folder is never
		/// wrapped twice. The wrappers are owned here and disposed in Dispose.
		/// </summary>
		private IDictionary<string, FolderBase> _folders;

		/// <summary>
		/// Used to notify the window of a newly created item and to refresh all windows after each
		/// store change. It is set to null on dispose.
		/// </summary>
		private OutlookWindowsManager _windowManager;

		/// <summary>
		/// Outlook COM collection released in Dispose.
		/// </summary>
		private Outlook.Items deletedItems;

		protected Application _outlookApplication;
		#endregion

		#region <Methods>

		#region <Construction/Destruction>
		/// <summary>
		/// Creates a new instance of <see cref="ItemManagerBase"/> derived class.
		/// </summary>
		public ItemManagerBase(Application outlookApplication, OutlookWindowsManager windowManager) {
			_windowManager = windowManager;
			_outlookApplication = outlookApplication;
			// Created before any folder can be added, because AddFolder checks this dictionary
			// first.
			_folders = new Dictionary<string, FolderBase>();
			
			InitializeDeletedItemsEvent();
		}
		#endregion

		#region <Outlook folders events>
		/// <summary>
		/// Treats an arriving Outlook item as removed from the store, but only if it belongs to
		/// this manager's item type and is not a temporary draft.
		/// </summary>
		void DeletedItemsFolder_ItemAdd(object item) {
			OutlookItemDescriptor desc = OutlookItemDescriptor.FromMSOutlookItem(item, null);
			if (desc == null) return; // We must have id!
			// Folders with other item types do not concern me..
			if (FolderWrapperFactory.GetOlItemTypeByFolderName(desc.FolderName) != FolderItemType) return;

			// The wrapper is disposed when the using block ends, even on the early return for
			// temporary items.
			using (ItemBase itemBase = Application.GetWrapperObject(item)) {
				if (itemBase.IsTemporaryItem) {
					// A draft item, just ignore it.
					return;
				}			
				OnFolderItemRemoved(desc, itemBase);
			}
		}
		#endregion

		#region <Properties>

		public Application Application {
			get { return _outlookApplication; }
		}

		public abstract Outlook.OlItemType FolderItemType {
			get;
		}

		public abstract Outlook.OlDefaultFolders DefaultFolders {
			get;
		}
		#endregion

		#region <Folders events>
		/// <summary>
		/// New item added to the folder.
		/// </summary>
		/// <remarks>
		/// For new drafted items, item id field is empty.
		/// </remarks>
		private void folder_ItemAdded(ItemBase item, string folder) {
			// Any exception is shown through ErrorForm instead of escaping the folder event. The
			// finally block still runs when the pre-check refuses the item or the import fails, so
			// properties set by the hooks are persisted.
			try {
				if (!OnBeforeNewItemImport(item))
					return;

				OnFolderItemAdded(item);
			} catch (Exception ex) {
				ErrorForm.DumpException(null, ex);
			} finally {
				if (item.IsChanged) {
					// Saving here to avoid another save from within OnFolderItemAdded(),
					// which would start new loop of added/changed events due to the need
					// to set some outlook item properties..
					Library.SeteWayCoreChangedItem(item, true);
					item.Save();  
				}
			}
		}		
		/// <summary>
		/// An item in folder changed.
		/// </summary>
		private void folder_ItemChanged(ItemBase item, string folder) {
			// Routes the change by state. An item with no id is ignored. An item with an id that
			// the store does not hold yet is handled as new by folder_ItemAdded, which saves it in
			// its own finally. Any other item goes through the pre-sync check to
			// OnFolderItemChanged.
			try {
				if (String.IsNullOrEmpty(item.ItemId))	// For new drafted items, item id field is empty.
					return;
				
				OutlookItemDescriptor itemDescriptor = item.GetDescriptor(null);
				
				if (!jalsaRenCoreUtils.Instance.ExistsItemIneWay(itemDescriptor.FolderName, itemDescriptor.ItemId)) {
					// Save the drafted item as a new item
					folder_ItemAdded(item, folder);
					return;
				}

				// A false result from the virtual check skips synchronization, but the finally
				// block below still saves pending changes.
				if (!OnBeforeItem2eWaySynchronization(itemDescriptor, item))
					return;

				OnFolderItemChanged(item);
			} catch (InvalidCastException) { // E-Mail can be moved into "Public Folders". NotesItem is not handled there.
				// ignore.
				return;
			} catch (Exception ex) {
				ErrorForm.DumpException(null, ex);
			} finally {
				if (item.IsChanged) {
					// Saving here to avoid another save from within OnFolderItemChanged(),
					// which would start new loop of added/changed events due to the need
					// to set some outlook item properties..
					Library.SeteWayCoreChangedItem(item, true);
					item.Save();  
				}
			}
		}		
		/// <summary>
		/// Task monitoring produced an error.
		/// </summary>
		private void taskFolderWrapper_Error(string description, Exception ex) {
			// Swallows any failure of the error dump itself, so a reporting problem never
			// propagates back into the folder wrapper.
			try {
				ErrorForm.DumpException(null, description, ex);
			} catch {
			}
		}
		#endregion
		
		#region <Handling of new items>
		/// <param name="item">New or drafted item on a monitored Outlook pane</param>
		/// <returns>true if succeeded</returns>
		bool OnFolderItemAdded(ItemBase item) {
			// Imports a new item in one transaction under the shared lock. It synchronizes the
			// item, validates the result and saves its parent relation. It commits only if all of
			// these succeed, and otherwise rolls back. It returns false on a refused import or a
			// failed commit. It returns true only after the windows and agent forms are refreshed.
			// Exceptions are rethrown after rollback, and folder_ItemAdded reports them.
			using(LockToken l = synchronizationObject.Lock()) {
				// because of direct saving of records from outlook by som users
				// we must use synchronization of item before saving of the record

				ILocalItemStore itemStore = jalsaRenCoreUtils.Instance.ItemStoreSingleton;
				Helper.TryBeginTransaction(itemStore);
				try {
					OutlookItemDescriptor itemDescriptor = item.GetDescriptor(null);
					// Example: if the synchronizer returns Forbidden, OnAfterItemImport shows the
					// folder's message, calls OnImportFailed and returns false. The else branch
					// then rolls back and returns false without refreshing any window.
					if(OnAfterItemImport(jalsaRenCoreUtils.Instance.OutlookStub.SynchronizeItemSynchronously(itemStore, itemDescriptor), itemDescriptor)) {
						// Runs inside the open transaction, so the relation saved here is
						// committed or rolled back together with the item.
						OnAfterItemCreated(itemStore, item);
						try {
							if (itemStore != null) {
								itemStore.CommitTransaction();
							}
						} catch (Exception x) {
							ErrorForm.DumpException(null, "Failed to commit transaction on item store", x);
							return false;
						}
					} else {
						if (itemStore != null) {
							itemStore.RollbackTransaction();
						}
						return false;
					}
				} catch (Exception ex) {
					if (itemStore != null) {
						itemStore.RollbackTransaction();
					}
					throw ex;
				}

				// Only the window showing this item id gets OnItemCreated. Every window is then
				// refreshed below.
				WindowWrapperBase window = _windowManager.Get(item.ItemId);
				if (window != null)
					window.OnItemCreated();

				if (_windowManager != null) {
					_windowManager.UpdateData();
				}
				jalsaRenCoreUtils.Instance.ExecuteAgentFormCommand(RemoteCommands.FormsUpdateData, null);

				return true;
			}
		}
		#endregion
		
		#region <Handling of changed items>
		/// <summary>
		/// Follows the same transaction pattern as OnFolderItemAdded, but calls OnAfterItemChanged,
		/// which is empty by default. It does not notify a single window, and it returns nothing,
		/// so a refused or failed commit is silent to the caller.
		/// </summary>
		void OnFolderItemChanged(ItemBase item) {
			using(LockToken l = synchronizationObject.Lock()) {

				// because of direct saving of records from outlook by som users
				// we must use synchronization of item before saving of the record

				OutlookItemDescriptor itemDescriptor = item.GetDescriptor(null);
				ILocalItemStore itemStore = jalsaRenCoreUtils.Instance.ItemStoreSingleton;
				
				try {
					Helper.TryBeginTransaction(itemStore);
					if(OnAfterItemImport(jalsaRenCoreUtils.Instance.OutlookStub.SynchronizeItemSynchronously(itemStore, itemDescriptor), itemDescriptor)) {
						OnAfterItemChanged(itemStore, item);
						try {
							if (itemStore != null) {
								itemStore.CommitTransaction();
							}
						} catch (Exception ex) {
							ErrorForm.DumpException(null, "Failed to commit transaction on item store", ex);
							return;
						}
					} else {
						if (itemStore != null) {
							itemStore.RollbackTransaction();
						}
						return;
					}
				} catch (Exception ex) {
					if (itemStore != null) {
						itemStore.RollbackTransaction();
					}
					throw ex;
				}
						
				if (_windowManager != null) {
					_windowManager.UpdateData();
				}
				jalsaRenCoreUtils.Instance.ExecuteAgentFormCommand(RemoteCommands.FormsUpdateData, null);
			}
			
		}
		#endregion

		#region <Handling of removed items>
		/// <summary>
		/// User has deleted an item from outlook folder.
		/// </summary>
		protected virtual void OnFolderItemRemoved(OutlookItemDescriptor itemDescriptor, ItemBase itemBase) {
			// Does nothing for items the store does not hold. Windows and forms are refreshed only
			// when removal returns Successful or Ignored. Any other result leaves them untouched.
			using(LockToken l = synchronizationObject.Lock()) {
				if(jalsaRenCoreUtils.Instance.ExistsItemIneWay(itemDescriptor.FolderName, itemDescriptor.ItemId)) {
					ImportResult importResult = jalsaRenCoreUtils.Instance.OutlookStub.RemoveItemSynchronously(itemDescriptor);

					if(importResult == ImportResult.Successful || importResult == ImportResult.Ignored) {
						if (_windowManager != null) {			
							_windowManager.UpdateData();
						}
						jalsaRenCoreUtils.Instance.ExecuteAgentFormCommand(RemoteCommands.FormsUpdateData, null);
					}
				}
			}
		}
		#endregion

		#region <Handling of All Item Operations>
		/// <summary>
		/// Outlook-Item-Descriptor item was imported into jalsaRen Core item store.
		/// </summary>
		/// <returns>true if the item can continue synchronization</returns>
		protected bool OnAfterItemImport(ImportResult importResult, OutlookItemDescriptor itemDescriptor) {
			// Successful and Ignored pass. Forbidden and Error show a resource message whose key
			// ends in the folder name. For example, an Error in folder "Contacts" reads the key
			// "ImportFailed_Contacts". OnImportFailed is then called and the method returns false.
			// Any other result throws NotImplementedException.
			if(importResult != ImportResult.Successful && importResult != ImportResult.Ignored) {
				string format = null;
				
				switch(importResult) {
					case ImportResult.Forbidden:
						format = LangResource.GetResourceString(typeof(OutlookStub).Assembly, "MESSAGE_ITEM_CREATION_FORBIDDEN_" + itemDescriptor.FolderName);
						break;
					case ImportResult.Error:
						format = LangResource.GetResourceString(typeof(OutlookStub).Assembly, "ImportFailed_" + itemDescriptor.FolderName);
						break;
					default:
						throw new NotImplementedException();
				}
				
				MessageBox.ShowUnlocalized(format, MessageBoxButtons.OK, MessageBoxIcon.Error);
				
				OnImportFailed(importResult);
				
				return false;
			}
			
			return true;
		}

		/// <summary>
		/// Called when import operation of Outlook item failed.
		/// </summary>
		protected abstract void OnImportFailed(ImportResult importResult);
		#endregion 

		#region <Handling of Changed Item Operations>
		/// <summary>
		/// Refuses items without an id and items that report they cannot synchronize to the item
		/// store singleton.
		/// </summary>
		protected virtual bool OnBeforeItem2eWaySynchronization(OutlookItemDescriptor itemDescriptor, ItemBase item) {
			if (String.IsNullOrEmpty(itemDescriptor.ItemId)) {
				return false;
			}

			if (!item.CanSynchronizeToeWay(jalsaRenCoreUtils.Instance.ItemStoreSingleton)) {
				return false;
			}

			return true;
		}
		#endregion 

		#region <Handling of New Item Operations>
		/// <summary>
		/// A null item throws. An item with no id, such as a new draft, is refused. A temporary
		/// item is deleted from Outlook and refused.
		/// </summary>
		protected virtual bool OnBeforeNewItemImport(ItemBase item) {
			// Ignore new items without ids - new drafted items
			if (item == null)
				throw new Exception("Missing item");

			if (String.IsNullOrEmpty(item.ItemId)) {
				return false;
			}

			if (item.IsTemporaryItem) {
				item.Remove();
				return false;
			}

			return true;
		}

		/// <summary>
		/// Builds a relation from the item's LinkWithNew properties and saves it. The direction
		/// flag from the lookup is passed through to SaveRelation. An item without link properties
		/// saves nothing.
		/// </summary>
		protected virtual void OnAfterItemCreated(ILocalItemStore itemStore, ItemBase item) {
			if (item == null)
				throw new Exception("Missing item");

			bool relationChanged;
			UniqueRelation relation = GetParentRelationFromItemCreated(itemStore, item, out relationChanged, false);
			if (relation != null) {
				relation.SaveRelation(relationChanged);
			}
		}

		protected virtual void OnAfterItemChanged(ILocalItemStore itemStore, ItemBase item) {
		}

		/// <summary>
		/// Throws instead of returning null, so callers can rely on a value being present.
		/// </summary>
		protected object GetUserPropertyValue(ItemBase item, String name) {
			object value = item.GetOutlookItemUserPropertyValue(name);

			if (value == null)
				throw new Exception(String.Format("Missing value for property '{0}'", name));

			return value;
		}

		/// <summary>
		/// Returns null unless the LinkWithNew-ItemId property holds a GUID. Once it does, the
		/// folder, relation type and direction properties are required, and each missing one
		/// throws. The relation links this item to the GUID item and is marked unique on its first
		/// side, with the current user's id. The direction flag is returned through
		/// differDirections, which is false whenever no relation is built.
		/// </summary>
		public UniqueRelation GetParentRelationFromItemCreated(ILocalItemStore itemStore, ItemBase item, out bool differDirections, bool searchInspectors) {
			UniqueRelation relation = null;
			differDirections = false;

			if (item == null) {
				return null;
			}

			OutlookItemDescriptor itemDescriptor = item.GetDescriptor(null);

			object linkChangeId = item.GetOutlookItemUserPropertyValue("LinkWithNew-ItemId");
			if (linkChangeId != null && Convert.ToString(linkChangeId) != null && Utility.IsGUID(Convert.ToString(linkChangeId))) {
				string itemId2 = linkChangeId.ToString();

				if (!Utility.IsGUID(itemId2)) {
					throw new Exception("Linking Item id is not GUID");
				}

				object folder2Value = item.GetOutlookItemUserPropertyValue("LinkWithNew-Folder");
				if (folder2Value == null) {
					throw new Exception("Missing linking item folder");
				}
				string folder2 = folder2Value.ToString();

				object relationTypeValue = item.GetOutlookItemUserPropertyValue("LinkWithNew-RelationType");
				if (relationTypeValue == null) {
					throw new Exception("Missing linking relation type");
				}
				string relationTypeId = relationTypeValue.ToString();

				object relationDifferValue = item.GetOutlookItemUserPropertyValue("LinkWithNew-RelationDifferDirection");
				if (relationDifferValue == null) {
					throw new Exception("Missing linking relation differ direction value");
				}
				// Convert.ToBoolean accepts a stored bool, number or "True"/"False" string.
				differDirections = Convert.ToBoolean(relationDifferValue);
				
				string userID = (new PluginManager()).PermissionManagerInterface.UserItem.ItemID;
				
				relation = new UniqueRelation(itemStore, itemDescriptor.ItemId, itemId2, itemDescriptor.FolderName, folder2);
				relation.RelationType = relationTypeId;
				relation.UniqueRelation1 = true;
				relation.UserId = userID;
			}

			return relation;
		}

		/// <summary>
		/// Strips every LinkWithNew and LinkWithChange user property from the item. The item is not
		/// saved here.
		/// </summary>
		public void RemoveParentRelationFromItemCreated(ItemBase item) {
			item.RemoveOutlookItemUserProperty("LinkWithNew-ItemId");
			item.RemoveOutlookItemUserProperty("LinkWithNew-Folder");
			item.RemoveOutlookItemUserProperty("LinkWithNew-RelationType");
			item.RemoveOutlookItemUserProperty("LinkWithNew-RelationDifferDirection");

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

		#region <Outlook folders/item management>

		#region <Construction/Destruction>
		/// <summary>
		/// Does the same work whatever the value of disposing. It disposes each folder wrapper,
		/// drops the dictionary and releases the deleted-items COM collection. The _disposed flag
		/// makes repeated calls do nothing.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (!_disposed) {
				if (_folders != null) {
					foreach(FolderBase folderBase in _folders.Values){
						folderBase.Dispose();
					}

					_folders.Clear();
					_folders = null;
				}

				InteropUtils.ReleaseComObject(deletedItems);
				
				_windowManager = null;

				_disposed = true;
			}
		}
		#endregion

		#region <Outlook folders>
		/// <summary>
		/// Add a folder to the collection to watch for the events.
		/// </summary>
		public bool AddFolder(Outlook.MAPIFolder olFolder) {
			// Returns false when the folder is already watched. On false, callers release the
			// MAPIFolder. On true, they keep it unreleased, because the wrapper built from it
			// stays in _folders.
			if (_folders.ContainsKey(FolderBase.GetFolderIndetifier(olFolder)))
				return false; // Already being watched

			FolderBase folder = FolderWrapperFactory.GetFolder(olFolder);
			// The wrapper is initialized and set to track events before the handlers are attached
			// and it is stored.
			folder.Initialize();
			folder.TrackEvents = true;
			folder.ItemAdded += new FolderBase.FolderEventHandler(folder_ItemAdded);
			folder.ItemChanged += new FolderBase.FolderEventHandler(folder_ItemChanged);
			folder.Error += new ErrorEventHandler(taskFolderWrapper_Error);
			_folders.Add(folder.FolderIndetifier, folder);
			
			Logger.LogDebug(String.Format("Folder '{0}' added to the collection", olFolder.Name));
			
			return true;
		}
		
		public void AddDefaultFolder() {
			// May be null, in which case nothing is added.
			Outlook.MAPIFolder olFolder = _outlookApplication.GetDefaultFolder(DefaultFolders);			
			if (olFolder != null) {
				if (!AddFolder(olFolder)) {
					InteropUtils.ReleaseComObject(olFolder);
				}
			}
		}

		/// <summary>
		/// Adds the default folder first, then walks every subfolder under the root recursively.
		/// The root folder and its Folders collection are released in finally, even if the walk
		/// throws.
		/// </summary>
		public void AddExistingFolders() {
			AddDefaultFolder();
			
			Outlook.MAPIFolder rootFolder = _outlookApplication.RootFolder;
			Outlook.Folders subFolders = rootFolder.Folders;
			try {
				AddExistingFolders(subFolders);
			} finally {
				InteropUtils.ReleaseComObject(subFolders);
				InteropUtils.ReleaseComObject(rootFolder);
			}
		}
		
		void AddExistingFolders(Outlook.Folders folders) {
			// Visits each folder in the collection and recurses into its children.
			Functions.IterateOutlookObjects(folders, delegate(object item, ref bool stop) {
				Outlook.MAPIFolder olFolder = item as Outlook.MAPIFolder;
				bool shouldRelease = false;
				try {
					object entryId;
					try {
						// Reading EntryID acts as a probe, and a folder that fails the read is
						// skipped entirely, children included.
						entryId = olFolder.EntryID;
					} catch {
						// may throw E_FAIL exception when on an E-Mail folder.
						return;
					}

					Logger.LogDebug(String.Format("Iterating folder '{0}'", olFolder.FullFolderPath));
					// Watches only folders whose default item type matches this manager, that are
					// not custom views and that are not already watched.
					if (olFolder.DefaultItemType == FolderItemType && !FolderBase.IsFolderCustomView(olFolder) && !_folders.ContainsKey(FolderBase.GetFolderIndetifier(olFolder))) {
						shouldRelease = AddFolder(olFolder);
					}

					/**
					 * The Sf.Folders object will throw COMException if QueryInterface fails
					 * on one of the folders.
					 **/
					if (olFolder.Folders != null && olFolder.Folders.Count > 0)
						AddExistingFolders(olFolder.Folders);
				} finally {
					// Keeps the COM object alive only when AddFolder stored a wrapper for it.
					// Every skipped or duplicate folder is released.
					if (!shouldRelease)
						InteropUtils.ReleaseComObject(olFolder);
				}
			});
		}
		#endregion
		
		#endregion
	}
}
