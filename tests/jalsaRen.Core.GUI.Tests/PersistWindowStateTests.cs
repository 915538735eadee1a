/*
 * Tests window-state persistence against a fake window that has no screen. PersistWindowState
 * subscribes to the window's events when it is constructed. It stores size and state when
 * FormClosing is raised without cancel, and it restores them for a later window under the same
 * registry key. Each test uses a new key, so values stored by one test never reach another. Nested
 * controls that implement the persist-state interface are handed the state object and follow its
 * restoring and stored events.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using jalsaRen.Core;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Interfaces;
using Xunit;

namespace jalsaRen.Core.GUI.Tests
{
	public class PersistWindowStateTests
	{
		/// <summary>
		/// A window without a screen: the state reads and writes only these values.
		/// </summary>
		private class TestWindow : IPersistStateWindow
		{
			/// <summary>
			/// A plain Control supplies the collection that Controls returns, so nested controls
			/// can be added without a form.
			/// </summary>
			private readonly Control control = new Control();

			public event FormClosingEventHandler FormClosing;
			public event EventHandler Resize;
			public event EventHandler Move;

			public int Left { get; set; }
			public int Top { get; set; }
			/// <summary>
			/// Width and Height go through Size and keep the other dimension, for example Width =
			/// 640 on 300x200 gives 640x200.
			/// </summary>
			public int Width { get => Size.Width; set => Size = new Size(value, Size.Height); }
			public int Height { get => Size.Height; set => Size = new Size(Size.Width, value); }
			public Point Location { get; set; }
			public Size Size { get; set; } = new Size(300, 200);
			public FormBorderStyle FormBorderStyle { get; set; } = FormBorderStyle.Sizable;
			public FormWindowState WindowState { get; set; }
			public Control.ControlCollection Controls => control.Controls;

			public void Close(bool cancel = false)
			{
				// Close raises Resize and Move before FormClosing, and the cancel flag reaches the
				// handlers through FormClosingEventArgs.
				Resize?.Invoke(this, System.EventArgs.Empty);
				Move?.Invoke(this, System.EventArgs.Empty);
				FormClosing?.Invoke(this, new FormClosingEventArgs(CloseReason.UserClosing, cancel));
			}
		}

		/// <summary>
		/// A new Guid under the dialogs key for every call.
		/// </summary>
		private static string NewKey() => RegistrySettings.REGISTRY_KEY_WINDOW_DIALOGS + "\\Tests\\" + Guid.NewGuid();

		[Fact]
		public void ClosingStoresTheSizeAndTheNextWindowGetsIt()
		{
			string key = NewKey();
			var first = new TestWindow();
			// The state object is not kept in a variable; its handlers on the window's events are
			// what keep it working.
			new PersistWindowState(first, key);
			first.Size = new Size(640, 480);
			first.Close();

			var second = new TestWindow();
			var state = new PersistWindowState(second, key);
			// The 100x100 default is ignored because a size was stored under this key.
			state.RestoreWindowSize(new Size(100, 100));

			Assert.Equal(new Size(640, 480), second.Size);
			Assert.True(state.IsWindowSizeRestoredFromRegistry);
		}

		[Fact]
		public void WithoutStoredValuesTheDefaultSizeIsUsed()
		{
			var window = new TestWindow();
			var state = new PersistWindowState(window, NewKey());

			// With nothing under the key, the given 800x600 is applied and the restored flag stays
			// false.
			state.RestoreWindowSize(new Size(800, 600));

			Assert.Equal(new Size(800, 600), window.Size);
			Assert.False(state.IsWindowSizeRestoredFromRegistry);
		}

		[Fact]
		public void CancelledClosingStoresNothing()
		{
			string key = NewKey();
			var window = new TestWindow { Size = new Size(500, 400) };
			var state = new PersistWindowState(window, key);
			bool stored = false;
			state.WindowStateStored += (sender, storedKey) => stored = true;

			// With cancel set, nothing is written and WindowStateStored is not raised.
			window.Close(cancel: true);

			Assert.False(stored);
			// No Width value exists under the key afterwards.
			Assert.False(RegistrySettings.IsUserSetting(key, "Width"));
		}

		[Fact]
		public void AMinimizedWindowIsRestoredNormal()
		{
			string key = NewKey();
			var first = new TestWindow();
			new PersistWindowState(first, key);
			first.WindowState = FormWindowState.Minimized;
			first.Close();

			var second = new TestWindow { WindowState = FormWindowState.Maximized };
			// Minimized is stored but restored as Normal, overriding both the window's own
			// Maximized and the Maximized default passed in.
			new PersistWindowState(second, key).RestoreWindowState(FormWindowState.Maximized);

			Assert.Equal(FormWindowState.Normal, second.WindowState);
		}

		[Fact]
		public void NestedControlsLoadAndStoreUnderTheWindowKey()
		{
			string key = NewKey();
			var window = new TestWindow();
			var nested = new PersistingControl();
			window.Controls.Add(nested);
			var state = new PersistWindowState(window, key);

			// RestoreWindowSize without a default still raises WindowStateRestoring for the nested
			// control.
			state.RestoreWindowSize();
			window.Close();

			// Both events carry the window's own key, so a nested control loads and stores under
			// it.
			Assert.Equal(key, nested.LoadedFrom);
			Assert.Equal(key, nested.StoredTo);
			Assert.True(state.IsPersistentControlsInitialized);
		}

		private class PersistingControl : Control, IPersistStateControl
		{
			public string LoadedFrom { get; private set; }
			public string StoredTo { get; private set; }

			public void InitPersistState(PersistWindowState state)
			{
				// The control subscribes when the state object hands itself over and records the
				// key that each event carries.
				state.WindowStateRestoring += (sender, key) => LoadedFrom = key;
				state.WindowStateStored += (sender, key) => StoredTo = key;
			}
		}
	}
}
