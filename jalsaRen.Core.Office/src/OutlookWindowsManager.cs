using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using jalsaRen.Core.Office.Wrappers;
using jalsaRen.Core.OutlookAccess.Interfaces;
using jalsaRen.Core.OutlookAccess;

namespace jalsaRen.Core.Office
{
	/// <summary>
	/// Attributes all the windows (inspectors) belonging to Outlook.
	/// </summary>
	[ComVisible(false)]
	public class OutlookWindowsManager : DisposableObject
	{
		/// <summary>
		/// Keyed by native window handle; one wrapper per handle, and adding the same handle twice
		/// throws.
		/// </summary>
		private IDictionary<IntPtr, WindowWrapperBase> outlookWindows;


		public OutlookWindowsManager(IOutlookApplication outlookApplication)
		{
			outlookWindows = new Dictionary<IntPtr, WindowWrapperBase>();
		}

		/// <summary>
		/// Adds the specified inspector to navigation
		/// </summary>
		/// <param name="wnd">Inspector to add.</param>
		public void Add(WindowWrapperBase wnd)
		{
			outlookWindows.Add(wnd.WindowHandle, wnd);
		}

		/// <summary>
		/// Removes the specified inspector from navigation.
		/// </summary>
		/// <param name="wnd">Inspector to remove.</param>
		public void Remove(WindowWrapperBase wnd)
		{
			Remove(wnd.WindowHandle);
		}

		/// <summary>
		/// Removes the specified inspector from navigation.
		/// </summary>
		/// <param name="hWnd">Handle of the inspector to remove.</param>
		public void Remove(IntPtr hWnd)
		{
			// ContainsKey does not check whether the value in dictionary is null, e.g. when DeleteAll is running sequentialy -> during is one item that is found by ContainsKey and the other DeleteAll removed inspector before the first one
			if (!Contains(hWnd))
			{
				return;
			}

			outlookWindows.Remove(hWnd);
		}

		/// <summary>
		/// Throws on null inspector, but an inspector that is not tracked gives null.
		/// </summary>
		public WindowWrapperBase Get(Inspector inspector)
		{
			if (inspector == null)
			{
				throw new ArgumentNullException("inspector");
			}

			return Get(inspector.Handle);
		}
		/// <summary>
		/// Gets the window by its handle.
		/// </summary>
		/// <param name="hWnd">Handle of window to find.</param>
		/// <returns>Window with specific handle, provided is part of Outlook windows list.</returns>
		public WindowWrapperBase Get(IntPtr hWnd)
		{
			if (!Contains(hWnd))
			{
				return null;
			}

			return outlookWindows[hWnd];
		}

		/// <summary>
		/// Linear search; returns the first window showing the item, or null.
		/// </summary>
		public WindowWrapperBase Get(Guid itemGuid)
		{
			return outlookWindows.Values.FirstOrDefault(x => x.ItemGuid == itemGuid);
		}

		public IEnumerable<WindowWrapperBase> Windows { get { return outlookWindows.Values; } }

		public bool Contains(IntPtr hWnd)
		{
			return outlookWindows.ContainsKey(hWnd);
		}

		public object ExecuteUIAction(Inspector inspector, jalsaRenActions action, System.Collections.Hashtable parameters)
		{
			WindowWrapperBase wrp = Get(inspector);
			if (wrp == null)
			{
				return null;
			}

			// The item is disposed after the action runs, so the action must not keep it.
			using (ItemBase item = inspector.GetCurrentItem())
			{
				if (item == null)
				{
					return null;
				}

				return wrp.ExecuteAction(action, item, parameters);
			}
		}

		public void UpdateData()
		{
			foreach (WindowWrapperBase wrp in outlookWindows.Values)
			{
				using (ItemBase item = wrp.GetItemBase())
				{
					if (item == null)
						continue;

					wrp.Update(item);
				}
			}
		}

		public void CloseWindows()
		{
			// Keys are copied first because Destroy can raise the destroy event, which removes
			// entries while we iterate.
			IntPtr[] hWnds = new IntPtr[outlookWindows.Count];
			outlookWindows.Keys.CopyTo(hWnds, 0);
			foreach (IntPtr hWnd in hWnds)
			{
				Get(hWnd).Destroy();
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (!Disposed)
			{
				// Windows are destroyed before the dictionary is cleared, so their destroy events
				// still find entries.
				if (disposing && outlookWindows != null)
				{
					CloseWindows();
					outlookWindows.Clear();
					outlookWindows = null;
				}
			}

			base.Dispose(disposing);
		}

		public void OnWrapperDestroy(object sender, EventArgs e)
		{
			// After dispose the dictionary is null, so late destroy events must be ignored.
			if (Disposed)
			{
				return;
			}
			// It is Outlook or jalsaRen inspector out and have to remove from outlookWindows navigation.
			Remove((WindowWrapperBase)sender);
		}
	}
}
