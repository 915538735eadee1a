using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Resources;

namespace jalsaRen.Core.GUI.Dialogs
{
	/// <summary>
	/// Base of the product's dialogs: sets its title and icon when loaded, reads resource strings
	/// and, when built with savePosition, restores and stores its size, position and state.
	/// </summary>
	public class jalsaRenDialog : XtraForm, IPersistStateWindow
	{
		/// <summary>
		/// Class style that greys out the caption's close button.
		/// </summary>
		private const int CS_NOCLOSE = 0x200;

		public jalsaRenDialog()
			: this(false)
		{
		}

		public jalsaRenDialog(bool savePosition)
		{
			if (savePosition)
			{
				PersistState = new PersistWindowState(this);
				PersistState.RestoreWindowState(DefaultWindowState);
			}
		}

		/// <summary>
		/// The window state used when no stored state exists (only with savePosition).
		/// </summary>
		protected virtual FormWindowState DefaultWindowState => FormWindowState.Normal;

		/// <summary>
		/// The window size used when no stored size exists (only with savePosition).
		/// </summary>
		protected virtual Size? DefaultWindowSize => null;

		/// <summary>
		/// Null unless the dialog was created with savePosition.
		/// </summary>
		public PersistWindowState PersistState { get; }

		public virtual string GetWindowTitle()
		{
			return ApplicationSettings.ApplicationName;
		}

		protected virtual Icon GetWindowIcon()
		{
			return jalsaRen.Resources.ResourceManager.Instance.GetIcon("jalsaRen");
		}

		protected void SetWindowTitle()
		{
			Text = GetWindowTitle();
		}

		/// <summary>
		/// A string of the assembly the dialog is declared in (its module's resources).
		/// </summary>
		public string GetFormResourceString(string resourceKey)
		{
			return StaticCachedResourceStringManager.GetResourceString(GetType().Assembly, resourceKey);
		}

		public string GetSystemResourceString(string resourceKey)
		{
			return ResourceManager.GetResourceString(resourceKey);
		}

		protected static CreateParams DisableCloseButton(CreateParams createParams)
		{
			createParams.ClassStyle |= CS_NOCLOSE;
			return createParams;
		}

		protected override void OnLoad(System.EventArgs e)
		{
			// The designer has no runtime settings or resources.
			if (!DesignMode)
			{
				SetWindowTitle();
				Icon = GetWindowIcon();
			}
			base.OnLoad(e);
		}

		protected override void OnCreateControl()
		{
			if (!DesignMode && PersistState != null)
			{
				PersistState.RestoreWindowSize(DefaultWindowSize);
				PersistState.RestoreWindowLocation();
			}
			base.OnCreateControl();
		}

		event FormClosingEventHandler IPersistStateWindow.FormClosing
		{
			add { FormClosing += value; }
			remove { FormClosing -= value; }
		}

		event EventHandler IPersistStateWindow.Resize
		{
			add { Resize += value; }
			remove { Resize -= value; }
		}

		event EventHandler IPersistStateWindow.Move
		{
			add { Move += value; }
			remove { Move -= value; }
		}
	}
}
