using System.Collections;
using System.Linq;
using System.Windows.Forms;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Remoting;
using Xunit;

namespace jalsaRen.Core.GUI.Tests
{
	public class WelcomeScreenTests
	{
		/// <summary>
		/// The add-in's after-start notification (AgentLoader.ShowAfterStartNotificationDialog, here the offline
		/// notification of the synchronization): the welcome-screen dialog is built with all its pages and shown on
		/// the screen (Xvfb) with the asked page; it is closed once shown.
		/// </summary>
		[Fact]
		public void AfterStartNotificationDialogIsBuiltAndShown()
		{
			using (Dialogs.WelcomeScreen dlg = new Dialogs.WelcomeScreen(new RemotingManualResetEvent(false), new RemotingManualResetEvent(false)))
			{
				bool shown = false;
				dlg.Shown += (sender, e) =>
				{
					shown = dlg.Visible;
					dlg.BeginInvoke(new MethodInvoker(dlg.Close));
				};

				dlg.ShowPage(WelcomeScreenPages.OfflineNotification);

				Assert.True(shown);
			}
		}

		/// <summary>The synchronization's storage warning (SynchronizeThread: StorageCapacityUsage) opens with the share in use in its text.</summary>
		[Fact]
		public void CloudStorageIsAlmostFullPageShowsTheStorageUsage()
		{
			using (Dialogs.WelcomeScreen dlg = new Dialogs.WelcomeScreen(new RemotingManualResetEvent(false), new RemotingManualResetEvent(false)))
			{
				string text = null;
				dlg.Shown += (sender, e) =>
				{
					text = dlg.Controls.Find("CloudStorageIsAlmostFullPage", true).Single().Controls[0].Text;
					dlg.BeginInvoke(new MethodInvoker(dlg.Close));
				};

				dlg.ShowPage(WelcomeScreenPages.CloudStorageIsAlmostFullPage, null, new Hashtable { { "StorageCapacityUsage", 95 } });

				Assert.Contains("95", text);
			}
		}
	}
}
