/*
 * Base for ribbon windows. When asked to, it saves and restores window size and position through
 * PersistWindowState. The ribbon's minimized and simplified states are kept in per-user registry
 * settings. Title, icon and help button are set once the handle exists, and the window brings
 * itself to the foreground when shown. Switching the ribbon to the simplified layout shrinks its
 * buttons to SmallWithText, and their own styles return when it switches back. IPersistStateWindow
 * is implemented explicitly by forwarding to the form's own members.
 */
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI.Managers;
using jalsaRen.Core.Interfaces;
using static jalsaRen.Core.Utility;
using jalsaRen.Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
namespace jalsaRen.Core.GUI.Forms
{
	public class RibbonFormBase : RibbonForm, IPersistStateWindow
	{
		private const string USER_SETTING_RIBBON_MINIMIZED = "RibbonMinimized";

		private const string USER_SETTING_RIBBON_SIMPLIFIED = "RibbonSimplified";

		/// <summary>
		/// Holds the original style of each button shrunk for the simplified layout, so it can be
		/// restored; it is filled on the first switch to the simplified layout.
		/// </summary>
		private Dictionary<BarButtonItem, RibbonItemStyles> changedRibbonStyleRibbonButtonsCollection;

		private IContainer components;

		public PersistWindowState PersistState { get; }

		protected virtual string HelpUrl => null;

		public RibbonFormBase()
			: this(true)
		{
		}

		public RibbonFormBase(bool savePosition)
		{
			if (savePosition)
			{
				PersistState = new PersistWindowState(this);
				// Window size and location are restored later, in OnCreateControl.
				PersistState.RestoreWindowState(FormWindowState.Normal);
			}
			// With the Office 2016 skin, form glass is turned off.
			if (OfficeUtils.CurrentOfficeSkinVersion == OfficeSkinVersion.Office2016)
			{
				base.AllowFormGlass = DevExpress.Utils.DefaultBoolean.False;
			}
			InitializeComponent();
		}

		protected void LoadRibbonStateFromRegistry(RibbonControl ribbonControl)
		{
			// The layout handler is attached before the saved layout is applied, so a saved
			// simplified layout also shrinks buttons at load. The save handlers are attached
			// after, so loading does not write the settings back.
			ribbonControl.CommandLayoutChanged += OnRibbonLayoutChanged;
			ribbonControl.Minimized = GetRegistrySettingBoolValue("RibbonMinimized", false);
			ribbonControl.CommandLayout = (GetRegistrySettingBoolValue("RibbonSimplified", false) ? CommandLayout.Simplified : CommandLayout.Classic);
			ribbonControl.MinimizedChanged += delegate
			{
				SetRegistrySettingBoolValue("RibbonMinimized", ribbonControl.Minimized);
			};
			ribbonControl.CommandLayoutChanged += delegate
			{
				SetRegistrySettingBoolValue("RibbonSimplified", ribbonControl.CommandLayout == CommandLayout.Simplified);
			};
		}

		/// <summary>
		/// Settings are read under PersistState's registry key, so a form created with savePosition
		/// false has no key to use.
		/// </summary>
		protected bool GetRegistrySettingBoolValue(string settingName, bool defaultValue)
		{
			if (!RegistrySettings.IsUserSetting(PersistState.RegistryKey, settingName))
			{
				return defaultValue;
			}
			// Stored as a DWORD: 0 gives false and any other number, such as 1, gives true.
			return Convert.ToBoolean(RegistrySettings.GetDWordUserSetting(settingName, Convert.ToInt32(defaultValue), PersistState.RegistryKey));
		}

		protected int GetRegistrySettingIntegerValue(string settingName, int defaultValue)
		{
			if (!RegistrySettings.IsUserSetting(PersistState.RegistryKey, settingName))
			{
				return defaultValue;
			}
			return RegistrySettings.GetDWordUserSetting(settingName, Convert.ToInt32(defaultValue), PersistState.RegistryKey);
		}

		protected void SetRegistrySettingBoolValue(string settingName, bool value)
		{
			RegistrySettings.SaveUserSetting(settingName, Convert.ToInt32(value), PersistState.RegistryKey);
		}

		protected override void OnHandleCreated(System.EventArgs e)
		{
			base.OnHandleCreated(e);
			// In the designer, the runtime title, icon and help button are not applied.
			if (!base.DesignMode)
			{
				SetWindowTitle();
				base.Icon = GetWindowIcon();
				SetHelpButtonState();
			}
		}

		protected override void OnShown(System.EventArgs e)
		{
			base.OnShown(e);
			SwitchTo();
		}

		private void OnHelpButtonClicked(object sender, CancelEventArgs e)
		{
			Utility.DisplayWebPage(HelpUrl);
			// Cancelling stops the form from entering its own help mode after the page is opened.
			e.Cancel = true;
		}

		private void SwitchTo()
		{
			try
			{
				// Nothing is done if this window is already in the foreground.
				if (APIWrapper.GetForegroundWindow() == base.Handle)
				{
					return;
				}
				Logger.LogDebug("Switching to window '" + Text + "', because it was not set as foreground window");
				APIWrapper.SwitchToThisWindow(base.Handle, true);
			}
			catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
			{
				// No user32 here (as under Mono): the shown form stays where the window manager put it.
			}
		}

		protected override void OnCreateControl()
		{
			// Size and location are restored before the base creates the control.
			if (!base.DesignMode && PersistState != null)
			{
				OnRestoreWindowLocationAndSize();
			}
			base.OnCreateControl();
		}

		private void OnRibbonLayoutChanged(object sender, CommandLayoutChangedEventArgs e)
		{
			if (e.CommandLayout == CommandLayout.Simplified)
			{
				// A button in Large style is recorded as Large and set to SmallWithText. On the
				// switch back to Classic it becomes Large again and the record is cleared. Buttons
				// already SmallWithText are never recorded or touched.
				changedRibbonStyleRibbonButtonsCollection = (from x in GetLargeSizeRibbonButtons()
					where x.RibbonStyle != RibbonItemStyles.SmallWithText
					select x).ToDictionary((BarButtonItem x) => x, (BarButtonItem y) => y.RibbonStyle);
				foreach (BarButtonItem key in changedRibbonStyleRibbonButtonsCollection.Keys)
				{
					key.RibbonStyle = RibbonItemStyles.SmallWithText;
				}
			}
			else if (!changedRibbonStyleRibbonButtonsCollection.IsEmpty())
			{
				foreach (KeyValuePair<BarButtonItem, RibbonItemStyles> item in changedRibbonStyleRibbonButtonsCollection)
				{
					item.Key.RibbonStyle = item.Value;
				}
				changedRibbonStyleRibbonButtonsCollection.Clear();
			}
		}

		/// <summary>
		/// Lazily yields the item of each button link in every group of every ribbon page, whatever
		/// its current style.
		/// </summary>
		private IEnumerable<BarButtonItem> GetLargeSizeRibbonButtons()
		{
			foreach (RibbonPage page in Ribbon.Pages)
			{
				foreach (RibbonPageGroup group in page.Groups)
				{
					foreach (object itemLink in group.ItemLinks)
					{
						// Matches only button links whose Item is not null.
						if (itemLink is BarButtonItemLink { Item: { } item })
						{
							yield return item;
						}
					}
				}
			}
		}

		protected virtual void OnRestoreWindowLocationAndSize()
		{
			PersistState.RestoreWindowSize();
			PersistState.RestoreWindowLocation();
		}

		private void SetHelpButtonState()
		{
			// The title-bar help button is shown only when a subclass supplies a HelpUrl.
			if (!string.IsNullOrEmpty(HelpUrl))
			{
				base.HelpButton = true;
			}
		}

		protected virtual Icon GetWindowIcon()
		{
			return ResourceManager.Instance.GetIcon("jalsaRen");
		}

		public virtual string GetWindowTitle()
		{
			return ApplicationSettings.ApplicationName;
		}

		protected void SetWindowTitle()
		{
			Text = GetWindowTitle();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Text = "RibbonFormBase";
			this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(OnHelpButtonClicked);
		}

		/// <summary>
		/// These explicit members forward to the form's events, bounds and state, letting
		/// PersistWindowState subscribe to closing, resize and move and read or write the geometry.
		/// </summary>
		event FormClosingEventHandler IPersistStateWindow.FormClosing
		{
			add
			{
				base.FormClosing += value;
			}
			remove
			{
				base.FormClosing -= value;
			}
		}

		event EventHandler IPersistStateWindow.Resize
		{
			add
			{
				base.Resize += value;
			}
			remove
			{
				base.Resize -= value;
			}
		}

		event EventHandler IPersistStateWindow.Move
		{
			add
			{
				base.Move += value;
			}
			remove
			{
				base.Move -= value;
			}
		}

		int IPersistStateWindow.Left
		{
			get
			{
				return base.Left;
			}
			set
			{
				base.Left = value;
			}
		}

		int IPersistStateWindow.Top
		{
			get
			{
				return base.Top;
			}
			set
			{
				base.Top = value;
			}
		}

		int IPersistStateWindow.Width
		{
			get
			{
				return base.Width;
			}
			set
			{
				base.Width = value;
			}
		}

		int IPersistStateWindow.Height
		{
			get
			{
				return base.Height;
			}
			set
			{
				base.Height = value;
			}
		}

		Point IPersistStateWindow.Location
		{
			get
			{
				return base.Location;
			}
			set
			{
				base.Location = value;
			}
		}

		Size IPersistStateWindow.Size
		{
			get
			{
				return base.Size;
			}
			set
			{
				base.Size = value;
			}
		}

		FormBorderStyle IPersistStateWindow.FormBorderStyle
		{
			get
			{
				return base.FormBorderStyle;
			}
			set
			{
				base.FormBorderStyle = value;
			}
		}

		FormWindowState IPersistStateWindow.WindowState
		{
			get
			{
				return base.WindowState;
			}
			set
			{
				base.WindowState = value;
			}
		}

		Control.ControlCollection IPersistStateWindow.Controls => base.Controls;
	}
}
