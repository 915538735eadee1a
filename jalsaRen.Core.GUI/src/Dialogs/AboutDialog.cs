/*
 * Fills the about dialog on load with the title, version, legal text and links, taken from
 * application settings and from resource strings in this dialog's assembly, then shows whether the
 * installed version is current. When an update is available, the update label's link asks the main
 * form over remoting to show its update check and then closes the dialog. OK, Enter and Escape all
 * close it.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using jalsaRen.Core.Enums;
using jalsaRen.Core.GUI.Controls;
using jalsaRen.Core.GUI.Common.Controls;
using jalsaRen.Core.Remoting;
using jalsaRen.Core.Resources;
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace jalsaRen.Core.GUI.Dialogs
{
	public partial class AboutDialog : XtraForm
	{
		/// <summary>
		/// Inicializuje dialog
		/// </summary>
		public AboutDialog()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Load formuláře - nastaví titulkový pruh, obsah, ...
		/// </summary>
		private void AboutDialog_Load(object sender, System.EventArgs e)
		{
			Text = jalsaRen.Core.Resources.StaticCachedResourceStringManager.GetResourceString(GetType().Assembly, "ABOUT");
			lblTitle.Text = ApplicationSettings.ApplicationTitle;
			lblVersion.Text = ApplicationSettings.Version;
			lblText.Text = jalsaRen.Core.Resources.StaticCachedResourceStringManager.GetResourceString(GetType().Assembly, "COPYRIGHT");
			// The label allows HTML strings, so the settings URL becomes a clickable href and is
			// also the visible text.
			lblLink.Text = jalsaRen.Core.Resources.StaticCachedResourceStringManager.GetResourceString(GetType().Assembly, "MOREINFO") + " <href=\"" + ApplicationSettings.ApplicationUrl + "\">" + ApplicationSettings.ApplicationUrl + "</href>";
			lblCopyright.Text = String.Format(jalsaRen.Core.Resources.StaticCachedResourceStringManager.GetResourceString(GetType().Assembly, "COPYRIGHT_VAR"), DateTime.Now.Year);
			// Places the update label 3 pixels right of the version label; with the designer sizes
			// that is 55 + 68 + 3 = 126.
			lblLinkUpdate.Left = lblVersion.Left + lblVersion.Width + 3;
			SetClientIsUpToDate(ApplicationSettings.IsCurrentVersionUpToDate());
		}

		/// <summary>
		/// Vypne odkaz pro aktualizaci a zobrazí zprávu aktuální verze je nainstalována, nebo naopak
		/// </summary>
		private void SetClientIsUpToDate(bool isUpToDate)
		{
			if (isUpToDate)
			{
				lblLinkUpdate.Text = jalsaRen.Core.Resources.StaticCachedResourceStringManager.GetResourceString(GetType().Assembly, "VERSION_UP_TO_DATE");
			}
			else
			{
				lblLinkUpdate.Text = string.Format(jalsaRen.Core.Resources.StaticCachedResourceStringManager.GetResourceString(GetType().Assembly, "UPDATE_TO_THE_NEWEST_VERSION"), "<href=\"" + ApplicationSettings.AvailableVersion + "\">" + ApplicationSettings.AvailableVersion + "</href>");
			}
		}

		private void lblLink_HyperlinkClick(object sender, HyperlinkClickEventArgs e)
		{
			Process.Start("http://" + ApplicationSettings.ApplicationUrl);
		}

		private void lblLinkUpdate_HyperlinkClick(object sender, HyperlinkClickEventArgs e)
		{
			RemoteObjectCaller.ExecuteCommand(RemoteCommands.MainFormShowCheckClientUpdate, null);
			Close();
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void AboutDialog_KeyDown(object sender, KeyEventArgs e)
		{
			// KeyPreview is on, so the form sees these keys before the focused control; KeyData
			// includes modifiers, so only plain Enter or Escape match.
			if (e.KeyData == Keys.Return || e.KeyData == Keys.Escape)
			{
				Close();
			}
		}

		private void btnCrashMe_Click(object sender, System.EventArgs e)
		{
			var x = 1 / (int)(object)0;
		}
	}
}
