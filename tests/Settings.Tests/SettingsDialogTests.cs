/*
 * Drives the settings dialog with three fake pages: one valid, one that fails validation, and one
 * disabled. Pressing OK while an enabled page is invalid saves nothing and leaves the dialog
 * without an OK result. Once every enabled page is valid, each enabled page saves exactly once,
 * and the disabled page is never initialized or saved.
 */
using System.Windows.Forms;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Settings;
using jalsaRen.Core.Settings.UserSettingsPage;
using Xunit;

namespace Settings.Tests
{
	public class SettingsDialogTests
	{
		private class Page : UserControl, IUserSettingsPage
		{
			/// <summary>
			/// Active feeds IsEnabled and Valid feeds ValidatePage; Initialized and Saved record
			/// what the dialog did to the page.
			/// </summary>
			public bool Active = true, Valid = true, Initialized;
			public int Saved;
			public string PageName => Name;
			public int PageOrder => 0;
			public bool RestartRequired => false;
			public bool IsEnabled() => Active;
			public bool IsVisible(IUserLicenseLocalItemStore itemStore) => true;
			public void Initialize(IUserLicenseLocalItemStore itemStore, bool isSizableWindow) => Initialized = true;
			public void SaveChanges() => Saved++;
			public bool ValidatePage() => Valid;
		}

		[Fact]
		public void OkSavesTheEnabledPagesOnlyOnceEveryOneIsValid()
		{
			var valid = new Page { Name = "valid" };
			var invalid = new Page { Name = "invalid", Valid = false };
			var disabled = new Page { Name = "disabled", Active = false };
			using (var dialog = new SettingsDialog(null, new[] { valid, invalid, disabled }))
			{
				dialog.Show();
				Assert.False(disabled.Initialized);
				// The dialog also clears the control's own Enabled for a page whose IsEnabled
				// returns false, because the page never sets it.
				Assert.False(disabled.Enabled);

				((IButtonControl)dialog.AcceptButton).PerformClick();
				// The sum is zero because every page is validated before any SaveChanges, so even
				// the valid page is not saved.
				Assert.Equal(0, valid.Saved + invalid.Saved);
				Assert.NotEqual(DialogResult.OK, dialog.DialogResult);

				invalid.Valid = true;
				((IButtonControl)dialog.AcceptButton).PerformClick();
				Assert.Equal(1, valid.Saved);
				Assert.Equal(1, invalid.Saved);
				Assert.Equal(0, disabled.Saved);
				// The second click saves each enabled page once more in total, not once per click.
				Assert.Equal(DialogResult.OK, dialog.DialogResult);
			}
		}
	}
}
