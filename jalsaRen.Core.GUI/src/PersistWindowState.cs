using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using jalsaRen.Core.GUI.Interfaces;

namespace jalsaRen.Core.GUI
{
	/// <summary>
	/// Stores a window's size, location and state under a per-user registry key when it closes, and
	/// restores them on request. Nested IPersistStateControl controls save and load their own values
	/// under the same key through the WindowStateRestoring/Restored and WindowStateStored events.
	/// </summary>
	public class PersistWindowState
	{
		public delegate void WindowStateDelegate(object sender, string key);

		public delegate void PersistStateControlsInitializingDelegate(PersistWindowState state);

		private const string LEFT = "Left";
		private const string TOP = "Top";
		private const string WIDTH = "Width";
		private const string HEIGHT = "Height";
		private const string WINDOW_STATE = "WindowState";

		private readonly IPersistStateWindow window;

		private Rectangle normalBounds;

		public PersistWindowState(IPersistStateWindow window)
			: this(window, null)
		{
		}

		public PersistWindowState(IPersistStateWindow window, string registryKey)
		{
			this.window = window ?? throw new ArgumentNullException(nameof(window));
			// Without an explicit key each window type gets its own key under the dialogs key.
			RegistryKey = registryKey ?? RegistrySettings.REGISTRY_KEY_WINDOW_DIALOGS + "\\" + window.GetType().FullName;
			DefaultWindowSize = window.Size;
			normalBounds = new Rectangle(window.Location, window.Size);

			window.FormClosing += (sender, e) => OnClosing(sender, e);
			window.Resize += OnWindowBoundsChanged;
			window.Move += OnWindowBoundsChanged;
		}

		/// <summary>
		/// Raised before the stored values are handed to the nested controls.
		/// </summary>
		public event WindowStateDelegate WindowStateRestoring;

		public event WindowStateDelegate WindowStateRestored;

		public event WindowStateDelegate WindowStateStored;

		/// <summary>
		/// Raised once, when the nested controls are asked to subscribe to this state.
		/// </summary>
		public event PersistStateControlsInitializingDelegate PersistStateControlsInitializing;

		public string RegistryKey { get; }

		public Size DefaultWindowSize { get; private set; }

		public bool IsWindowSizeRestoredFromRegistry { get; private set; }

		public bool IsPersistentControlsInitialized { get; private set; }

		public void RestoreWindowState(FormWindowState defaultWindowState)
		{
			var state = (FormWindowState)RegistrySettings.GetDWordUserSetting(WINDOW_STATE, (int)defaultWindowState, RegistryKey);
			// A window is never brought back minimized.
			window.WindowState = state == FormWindowState.Minimized ? FormWindowState.Normal : state;
		}

		public void RestoreWindowSize(Size? defaultSize = null)
		{
			if (defaultSize.HasValue)
			{
				DefaultWindowSize = defaultSize.Value;
			}

			bool stored = RegistrySettings.IsUserSetting(RegistryKey, WIDTH) && RegistrySettings.IsUserSetting(RegistryKey, HEIGHT);
			if (stored && IsSizable())
			{
				window.Size = new Size(RegistrySettings.GetDWordUserSetting(WIDTH, window.Width, RegistryKey),
					RegistrySettings.GetDWordUserSetting(HEIGHT, window.Height, RegistryKey));
				IsWindowSizeRestoredFromRegistry = true;
			}
			else if (defaultSize.HasValue)
			{
				window.Size = defaultSize.Value;
			}

			RestoreControlsState();
		}

		public void RestoreWindowLocation(Point? defaultLocation = null)
		{
			Point? location = defaultLocation;
			if (RegistrySettings.IsUserSetting(RegistryKey, LEFT) && RegistrySettings.IsUserSetting(RegistryKey, TOP))
			{
				location = new Point(RegistrySettings.GetDWordUserSetting(LEFT, 0, RegistryKey), RegistrySettings.GetDWordUserSetting(TOP, 0, RegistryKey));
			}

			// A position saved on a screen that is no longer attached is not used.
			if (location == null || !IsOnScreen(location.Value))
			{
				return;
			}

			if (window is Form form)
			{
				form.StartPosition = FormStartPosition.Manual;
			}
			window.Location = location.Value;
		}

		public void RestoreWindowLocation(int? left, int? top)
		{
			RestoreWindowLocation(left.HasValue && top.HasValue ? new Point(left.Value, top.Value) : (Point?)null);
		}

		public void RestoreWindow(Size defaultSize)
		{
			RestoreWindowSize(defaultSize);
			RestoreWindowLocation();
			RestoreWindowState(FormWindowState.Normal);
		}

		/// <summary>
		/// Saves the normal bounds and the window state, then lets the nested controls store theirs.
		/// </summary>
		protected virtual void OnClosing(object sender, CancelEventArgs e)
		{
			if (e.Cancel)
			{
				return;
			}

			RememberNormalBounds();
			FormWindowState state = window.WindowState == FormWindowState.Minimized ? FormWindowState.Normal : window.WindowState;
			RegistrySettings.SaveUserSetting(WINDOW_STATE, (int)state, RegistryKey);
			RegistrySettings.SaveUserSetting(LEFT, normalBounds.Left, RegistryKey);
			RegistrySettings.SaveUserSetting(TOP, normalBounds.Top, RegistryKey);
			if (IsSizable())
			{
				RegistrySettings.SaveUserSetting(WIDTH, normalBounds.Width, RegistryKey);
				RegistrySettings.SaveUserSetting(HEIGHT, normalBounds.Height, RegistryKey);
			}

			WindowStateStored?.Invoke(this, RegistryKey);
		}

		private void RestoreControlsState()
		{
			if (!IsPersistentControlsInitialized)
			{
				IsPersistentControlsInitialized = true;
				InitPersistentControls(window.Controls);
				PersistStateControlsInitializing?.Invoke(this);
			}

			WindowStateRestoring?.Invoke(this, RegistryKey);
			WindowStateRestored?.Invoke(this, RegistryKey);
		}

		private void InitPersistentControls(Control.ControlCollection controls)
		{
			if (controls == null)
			{
				return;
			}

			foreach (Control control in controls)
			{
				if (control is IPersistStateControl persistStateControl)
				{
					persistStateControl.InitPersistState(this);
				}
				InitPersistentControls(control.Controls);
			}
		}

		private void OnWindowBoundsChanged(object sender, System.EventArgs e)
		{
			RememberNormalBounds();
		}

		private void RememberNormalBounds()
		{
			// Only the bounds of the normal state are kept, so a maximized window reopens at its
			// previous normal size when restored down.
			if (window.WindowState == FormWindowState.Normal)
			{
				normalBounds = new Rectangle(window.Location, window.Size);
			}
		}

		private bool IsSizable()
		{
			return window.FormBorderStyle == FormBorderStyle.Sizable || window.FormBorderStyle == FormBorderStyle.SizableToolWindow;
		}

		private static bool IsOnScreen(Point location)
		{
			foreach (Screen screen in Screen.AllScreens)
			{
				if (screen.WorkingArea.Contains(location))
				{
					return true;
				}
			}
			return false;
		}
	}
}
