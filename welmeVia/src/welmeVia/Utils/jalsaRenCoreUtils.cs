/*
 * Process-wide singleton that lazily creates and hands out the shared cached item store, the
 * OutlookStub synchronizer and the remote form manager. The instance and the item store are each
 * created under their own lock. Item lookups go through the cached store. Agent form commands are
 * sent only when the agent remote server check passes.
 */
namespace welmeVia.Utils {
	using jalsaRen.Core;
	using jalsaRen.Core.CachedDataInterface;
	using jalsaRen.Core.Data;
	using jalsaRen.Core.DataInterface;
	using jalsaRen.Core.Remoting;
	using jalsaRen.Core.OutlookStub;
	
	using jalsaRen.Core.OutlookAccess;
	using Outlook = Microsoft.Office.Interop.Outlook;
	using MiscUtil.Threading;
	
	using System.Collections;
	
	public class jalsaRenCoreUtils : DisposableObject
	{
		private static readonly jalsaRen.Core.Threading.SyncLock coreUtilsLock;
		private readonly jalsaRen.Core.Threading.SyncLock itemStoreLock = new jalsaRen.Core.Threading.SyncLock("CoreUtilsItemStoreLock");

		private static jalsaRenCoreUtils instance;
		
		private CachedItemStore _itemStore;
		private OutlookStub _outlookStub;
		private FormManager _formManager;
		
		private jalsaRenCoreUtils() {
		}

		/// <summary>
		/// Calling this method forces the static initialization of the class.
		/// </summary>
		public static void Init() {
		}
		
		/// <summary>
		/// Creates the lock in the static constructor, so it exists before Instance can first be
		/// read. Calling Init forces this to run.
		/// </summary>
		static jalsaRenCoreUtils() {
			coreUtilsLock = new jalsaRen.Core.Threading.SyncLock("CoreUtilsLock");
		}

		/// <summary>
		/// Creates the single instance on first access, under coreUtilsLock, so concurrent first
		/// calls share one object.
		/// </summary>
		public static jalsaRenCoreUtils Instance {
			get {
				using(coreUtilsLock.Lock()) {
					if (instance == null)
						instance = new jalsaRenCoreUtils();
				}
				return instance;
			}
		}

		/// <summary>
		/// Created on first access without a lock, unlike the instance and the item store.
		/// </summary>
		public OutlookStub OutlookStub {
			get {
				if (_outlookStub == null) {
					_outlookStub = new OutlookStub();
				}

				return _outlookStub;
			}
		}
		
		/// <summary>
		/// Created once under its own lock, with OutlookAutoSave turned off.
		/// </summary>
		public CachedItemStore ItemStoreSingleton {
			get {
				using(itemStoreLock.Lock()) {
					if (_itemStore == null) {
						_itemStore = new CachedItemStore(DataStorage.LocalItemStore, null);
						_itemStore.OutlookAutoSave = false;
					}
					return _itemStore;
				}
			}
		}
		
		private FormManager RemoteFormManager {
			get	{
				if (_formManager == null) {
					_formManager = new FormManager();
				}
				return _formManager;
			}
		}
		
		#region <Methods>
		#region <Handling items IIS>
		/// <summary>
		/// Returns false without touching the store when the folder is null or the id is not a
		/// GUID. Otherwise it reports whether the cached store can load the item.
		/// </summary>
		public bool ExistsItemIneWay(string folder, string itemId) {
			if (folder == null || !Utility.IsGUID(itemId))
				return false;

			// Select item to jalsaRen DB
			return (ItemStoreSingleton.LoadItem(itemId, folder) != null);
		}

		public OutlookItem LoadItem(string folder, string itemId) {
			return ItemStoreSingleton.LoadItem(itemId, folder);
		}
		#endregion

		#region <Handling items GUI>
		/// <summary>
		/// Returns a boxed false when the agent remote server check fails. Otherwise it returns
		/// whatever the remote form manager's command returns.
		/// </summary>
		public object ExecuteAgentFormCommand(RemoteCommands remoteCommand, Hashtable parameters) {
			if (!WindowManager.CheckeWayAgentRemoteServer()) {
				return false;
			}

			return RemoteFormManager.ExecuteCommand(remoteCommand, parameters);
		}
		#endregion
		#endregion

		#region <Construction/Destruction>
		/// <summary>
		/// The item store and stub are disposed only when disposing is true. The _disposed flag is
		/// set in either case.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (!_disposed) {
				if (disposing) {
					if (_itemStore != null) {
						_itemStore.Dispose();
						_itemStore = null;
					}

					if (_outlookStub != null) {
						_outlookStub.Dispose();
						_outlookStub = null;
					}
				}
				_disposed = true;
			}
		}
		#endregion
	}
}
