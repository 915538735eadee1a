/*
 * Round-trips the play-sounds setting through the telephony settings page. One page shows the
 * stored value, flips the check box, validates and saves. A second page then reads the flipped
 * value back. The original value is restored in finally, so the global setting is left as it was
 * found.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;
using jalsaRen.Core.Settings.Pages.TelephonyPage;
using jalsaRen.Core.Settings.UserSettingsPage;
using jalsaRen.Core.Telephony;
using Xunit;

namespace Settings.Tests
{
	public class TelephonyPageTests
	{
		/// <summary>
		/// Find searches nested controls too; [0] throws if no control by that name exists.
		/// </summary>
		private static CheckEdit PlaySounds(Control page) => (CheckEdit)page.Controls.Find("chkPlaySounds", true)[0];

		[Fact]
		public void ASavedSettingIsReadBackByTheNextPage()
		{
			bool stored = jalsaRen.Core.ApplicationSettings.PlayTelephoneSounds;
			// The line manager must initialize before a page is created; the test stops here if
			// Initialize returns false.
			Assert.True(LineManager.Initialize());
			try
			{
				using (var page = new TelephonyPage())
				{
					IUserSettingsPage settingsPage = page;
					settingsPage.Initialize(null, false);
					Assert.Equal(stored, PlaySounds(page).Checked);
					PlaySounds(page).Checked = !stored;
					Assert.True(settingsPage.ValidatePage());
					settingsPage.SaveChanges();
				}
				Assert.Equal(!stored, jalsaRen.Core.ApplicationSettings.PlayTelephoneSounds);

				using (var page = new TelephonyPage())
				{
					((IUserSettingsPage)page).Initialize(null, false);
					Assert.Equal(!stored, PlaySounds(page).Checked);
				}
			}
			finally
			{
				jalsaRen.Core.ApplicationSettings.PlayTelephoneSounds = stored;
			}
		}
	}
}
