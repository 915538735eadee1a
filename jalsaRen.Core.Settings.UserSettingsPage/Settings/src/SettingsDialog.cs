using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Dialogs;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Settings.UserSettingsPage;

namespace jalsaRen.Core.Settings
{
	/// <summary>
	/// The settings window: the page names on the left, the chosen page on the right. Enabled pages
	/// are initialized with the item store; a page that is not enabled, or that fails to initialize,
	/// is shown greyed out and is not saved. OK validates every initialized page, then saves them all.
	/// </summary>
	public class SettingsDialog : jalsaRenDialog
	{
		private readonly IUserLicenseLocalItemStore itemStore;

		private readonly List<IUserSettingsPage> pages = new List<IUserSettingsPage>();

		private readonly List<IUserSettingsPage> initializedPages = new List<IUserSettingsPage>();

		private readonly ListBox lstPages = new ListBox { Dock = DockStyle.Left, Width = 180, IntegralHeight = false };

		private readonly Panel pnlPage = new Panel { Dock = DockStyle.Fill, Padding = new Padding(8) };

		private readonly SimpleButton btnOk = new SimpleButton { Anchor = AnchorStyles.Right | AnchorStyles.Bottom, Size = new Size(90, 26) };

		private readonly SimpleButton btnCancel = new SimpleButton { Anchor = AnchorStyles.Right | AnchorStyles.Bottom, Size = new Size(90, 26), DialogResult = DialogResult.Cancel };

		public SettingsDialog(IUserLicenseLocalItemStore itemStore, IEnumerable<IUserSettingsPage> pages)
			: base(true)
		{
			this.itemStore = itemStore;
			FormBorderStyle = FormBorderStyle.Sizable;
			StartPosition = FormStartPosition.CenterScreen;
			ClientSize = new Size(820, 560);
			MinimumSize = new Size(600, 400);

			var pnlButtons = new Panel { Dock = DockStyle.Bottom, Height = 42 };
			btnOk.Text = GetFormResourceString("OK");
			btnCancel.Text = GetFormResourceString("Cancel");
			btnOk.Location = new Point(pnlButtons.Width - 196, 8);
			btnCancel.Location = new Point(pnlButtons.Width - 98, 8);
			btnOk.Click += OnOkClick;
			pnlButtons.Controls.Add(btnOk);
			pnlButtons.Controls.Add(btnCancel);
			Controls.Add(pnlPage);
			Controls.Add(lstPages);
			Controls.Add(pnlButtons);
			AcceptButton = btnOk;
			CancelButton = btnCancel;

			foreach (IUserSettingsPage page in pages)
			{
				AddPage(page);
			}
			lstPages.SelectedIndexChanged += (s, e) => ShowPage(lstPages.SelectedIndex);
			if (lstPages.Items.Count > 0)
			{
				lstPages.SelectedIndex = 0;
			}
		}

		public override string GetWindowTitle()
		{
			return GetFormResourceString("Title");
		}

		private void AddPage(IUserSettingsPage page)
		{
			var control = (Control)page;
			try
			{
				if (page.IsEnabled())
				{
					if (!page.IsVisible(itemStore))
					{
						control.Dispose();
						return;
					}
					page.Initialize(itemStore, true);
					initializedPages.Add(page);
				}
			}
			catch (Exception ex)
			{
				// A page whose data cannot be read is shown greyed out; the other pages stay usable.
				Logger.LogError("Unable to initialize settings page '" + control.GetType().FullName + "'", ex);
			}
			control.Enabled = initializedPages.Contains(page);
			control.Dock = DockStyle.Fill;
			control.Visible = false;
			pnlPage.Controls.Add(control);
			pages.Add(page);
			lstPages.Items.Add(page.PageName ?? control.GetType().Name);
		}

		private void ShowPage(int index)
		{
			for (int i = 0; i < pages.Count; i++)
			{
				((Control)pages[i]).Visible = i == index;
			}
		}

		private void OnOkClick(object sender, EventArgs e)
		{
			IUserSettingsPage invalidPage = initializedPages.FirstOrDefault(p => !p.ValidatePage());
			if (invalidPage != null)
			{
				lstPages.SelectedIndex = pages.IndexOf(invalidPage);
				return;
			}
			// Asked before saving: each page compares its controls with the stored settings.
			bool restartRequired = initializedPages.Any(p => p.RestartRequired);
			foreach (IUserSettingsPage page in initializedPages)
			{
				page.SaveChanges();
			}
			if (restartRequired)
			{
				MessageBoxHelper.Inform(this, GetFormResourceString("RestartRequired"));
			}
			DialogResult = DialogResult.OK;
		}
	}
}
