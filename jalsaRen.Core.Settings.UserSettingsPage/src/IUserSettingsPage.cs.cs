/*
 * Contract for a user settings page: name, order, restart need, visibility, enabled state,
 * initialization, validation and saving.
 */
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.Settings.UserSettingsPage
{
	public interface IUserSettingsPage
	{
		string PageName { get; }

		int PageOrder { get; }

		bool RestartRequired { get; }

		bool IsEnabled();

		bool IsVisible(IUserLicenseLocalItemStore itemStore);

		void Initialize(IUserLicenseLocalItemStore itemStore, bool isSizableWindow);

		void SaveChanges();

		bool ValidatePage();
	}
}
