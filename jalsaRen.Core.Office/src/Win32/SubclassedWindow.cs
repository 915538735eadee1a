using System;
using System.Security.Permissions;
using System.Windows.Forms;

namespace jalsaRen.Core.Office.Win32
{
	[System.Runtime.InteropServices.ComVisible(false)]
	public sealed class SubclassedWindow : System.Windows.Forms.NativeWindow
	{
		public delegate void VisibilityChangedHandler(bool visible);

		private const int WM_UPDATEWINDOW = 0x8001;

		public event System.EventHandler SizeChanged;
		public event System.EventHandler Close;
		public event System.EventHandler Closing;
		public event System.EventHandler UpdateWindow;
		public event System.EventHandler Destroy;
		public event VisibilityChangedHandler VisibilityChanged;

		Timer _queryUnloadTimer = null;

		/// <summary>
		/// The timer polls every 300 ms for a handle that has become invalid without WM_DESTROY
		/// reaching this subclass. It starts only once a handle is assigned.
		/// </summary>
		public SubclassedWindow()
		{
			_queryUnloadTimer = new Timer();
			_queryUnloadTimer.Tick += queryUnloadTimer_Tick;
			_queryUnloadTimer.Interval = 300;
		}

		/// <summary>
		/// Destroy can fire both from here and from WM_DESTROY. The timer stops once it fires,
		/// so polling raises Destroy at most once per assigned handle.
		/// </summary>
		void queryUnloadTimer_Tick(object sender, EventArgs e)
		{
			if (QueryUnload())
			{
				_queryUnloadTimer.Stop();
				OnDestroy();
			}
		}

		protected override void OnHandleChange()
		{
			// The base call must run first so that Handle already holds the new value when it is
			// read below.
			base.OnHandleChange(); // (before reading this.Handle)

			if (_queryUnloadTimer != null)
			{
				if (this.Handle != IntPtr.Zero)
					_queryUnloadTimer.Start();
				else
				{
					// Once the handle is released the timer is torn down and set to null, so a
					// later handle change starts no polling.
					_queryUnloadTimer.Stop();
					_queryUnloadTimer.Tick -= new EventHandler(queryUnloadTimer_Tick);
					_queryUnloadTimer.Dispose();
					_queryUnloadTimer = null;
				}
			}
		}

		[PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
		protected override void WndProc(ref System.Windows.Forms.Message m)
		{
			if (m.Msg == Win32Constants.WM_SIZE)
				OnSizeChanged();
			else if (m.Msg == Win32Constants.WM_CLOSE)
				OnClosing();
			else if (m.Msg == Win32Constants.WM_DESTROY)
				OnDestroy();
			else if (m.Msg == WM_UPDATEWINDOW)
				OnUpdateWindow();
			else if (m.Msg == Win32Constants.WM_SHOWWINDOW)
			{
				// Is the window being show?
				bool visible = ((int)m.WParam == 1);
				// Hiding raises VisibilityChanged and then Close, in that order. Subscribers to
				// Close also see windows that are only hidden.
				OnVisibilityChanged(visible);

				// Nope... fire a OnClose...
				if (!visible)
					OnClose();
			}

			// Do information processing
			base.WndProc(ref m);
		}

		void OnVisibilityChanged(bool visible)
		{
			try
			{
				VisibilityChanged?.Invoke(visible);
			}
			catch (System.Exception ex)
			{
				// Handlers run inside the window procedure, so an exception is logged and
				// swallowed rather than allowed to escape back into the native message loop.
				Logger.LogError("Unhandled exception in the OnVisibilityChanged method", ex);
			}
		}

		void OnDestroy()
		{
			try
			{
				Destroy?.Invoke(this, EventArgs.Empty);
			}
			catch (System.Exception ex)
			{
				Logger.LogError("Unhandled exception in the OnDestroy method", ex);
			}
		}

		void OnClose()
		{
			try
			{
				Close?.Invoke(this, EventArgs.Empty);
			}
			catch (System.Exception ex)
			{
				Logger.LogError("Unhandled exception in the OnClose method", ex);
			}
		}

		void OnClosing()
		{
            try
            {
                Closing?.Invoke(this, EventArgs.Empty);
            }
            catch (System.Exception ex)
            {
                Logger.LogError("Unhandled exception in the OnClosing method", ex);
            }
        }

		void OnSizeChanged()
		{
			try
			{
				SizeChanged?.Invoke(this, null);
			}
			catch (System.Exception ex)
			{
				Logger.LogError("Unhandled exception in the OnSizeChanged method", ex);
			}
		}

		void OnUpdateWindow()
		{
			try
			{
				UpdateWindow?.Invoke(this, null);
			}
			catch (System.Exception ex)
			{
				Logger.LogError("Error while updating window", ex);
			}
		}

		/// <summary>
		/// True only when GetWindow returns zero and the last Win32 error is 1400, an invalid
		/// window handle, so a window that is simply without an owner is not taken as gone.
		/// </summary>
		private bool QueryUnload()
		{
			// if a window queried is no longer valid methods is set to return 0.
			// more detail about it can be found in http://msdn.microsoft.com/en-us/library/ms633515.aspx.
			// and error would be raised if method was set to throw exceptions.
			if (SafeNativeMethods.GetWindow(this.Handle, 0) == IntPtr.Zero &&
				System.Runtime.InteropServices.Marshal.GetLastWin32Error() == 1400)
			{
				// Invalid handle
				return true;
			}

			return false;
		}
	}
}
