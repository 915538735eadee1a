namespace welmeVia {
	using welmeVia.ItemManagers;
	using welmeVia.Wrappers;
	
	using jalsaRen.Core;
	using jalsaRen.Core.Data;
	using jalsaRen.Core.DataInterface;
	using jalsaRen.Core.OutlookAccess;
	
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Runtime.InteropServices;

	/// <summary>
	/// Used to managed the jalsaRen windows displayed in the outlook pane.
	/// </summary>
	[ComVisible(false)]
	public class OutlookWindowsManager : DisposableObject {
		/// <summary>
		/// Keyed by item id, so at most one window per item is tracked.
		/// </summary>
		private IDictionary<string, WindowWrapperBase> _windows;

		/// <param name="outlookApplication">A reference to the outlook application.</param>
		public OutlookWindowsManager(Application outlookApplication) {
			_windows = new Dictionary<string, WindowWrapperBase>();
		}

		#region <Watched Windows Collection Management>
		/// <summary>
		/// Add a window to the collection to watch for the events.
		/// </summary>
		public void Add(WindowWrapperBase wnd) {
			// A second window for the same item replaces the first instead of throwing a
			// duplicate-key error.
			if (Contains(wnd.ItemId))
				Remove(wnd.ItemId);

			_windows.Add(wnd.ItemId, wnd);
		}

		/// <summary>
		/// Removes a window from the collection of watched windows.
		/// </summary>
		public void Remove(WindowWrapperBase wnd) {
			Remove(wnd.ItemId);
		}

		/// <summary>
		/// Removes a window from the collection of watched windows.
		/// </summary>
		public void Remove(String itemId) {
			if (Contains(itemId))
				_windows.Remove(itemId);
		}
		
		/// <summary>
		/// Gets a window from the watched collection.
		/// </summary>
		public WindowWrapperBase Get(Object item) {
			if(item != null) {
				// A linear search that asks each window whether it shows this Outlook item; the
				// first match wins.
				foreach(WindowWrapperBase window in _windows.Values) {
					if(window.IsItemWindow(item)) {
						return window;
					}
				}
			}
			
			return null;
		}
		
		/// <summary>
		/// Gets a window from the watched collection.
		/// </summary>
		public WindowWrapperBase Get(String itemId) {
			if (!Contains(itemId))
				return null;
				
			return _windows[itemId];
		}
		
		/// <summary>
		/// Determine weather an item is in the watched collection.
		/// </summary>
		public bool Contains(String itemId) {
			return _windows.ContainsKey(itemId);
		}

		/// <summary>
		/// Executes action to inspector with current item.
		/// </summary>
		public object ExecuteUIAction(Inspector inspector, jalsaRenActions action) {
			return ExecuteUIAction(inspector, action, null);
		}
		
		/// <summary>
		/// Executes action to inspector with current item.
		/// </summary>
		public object ExecuteUIAction(Inspector inspector, jalsaRenActions action, Hashtable parameters) {
			// An inspector with no current item yields null and no action.
			if (inspector.CurrentItem == null)
				return null;
			
			WindowWrapperBase outlookWindowWrapper = Get((object)inspector.CurrentItem);
			if (outlookWindowWrapper != null) {
				return outlookWindowWrapper.ExecuteAction(action, parameters);
			}
				
			return null;
		}
		
		public void UpdateData() {
			foreach (WindowWrapperBase window in _windows.Values) {
				window.Update();
			}
		}

		/// <summary>
		/// Sends DestroyControl action to all opened eWays windows.
		/// </summary>
		public void CloseWindows() {
			foreach (WindowWrapperBase window in _windows.Values) {
				window.Destroy();
			}
		}
		#endregion

		#region <Construction / Destruction>
		protected override void Dispose(bool disposing) {
			if (!_disposed) {
				if (_windows != null) {
					// Windows are only forgotten, not destroyed; CloseWindows must be called first
					// to tear them down.
					_windows.Clear();
					_windows = null;
				}

				_disposed = true;
			}
		}
		#endregion

		#region <Events>
		public void OnWrapperDestroy(object sender, EventArgs e) {
			// Ignored after disposal, when the window map is null.
			if (!_disposed) {
				Remove((WindowWrapperBase)sender);
			}
		}
		#endregion
	}
}
