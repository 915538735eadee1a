using System.Windows.Forms;

using jalsaRen.Core.Administration.AdministrationPage;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.Administration.Pages.GlobalSettings.GlobalSettingsEditors
{
	/// <summary>
	/// Runs the standard editor and, when it closes with OK, passes the saved value on as the live
	/// inactivity logout time.
	/// </summary>
	class AdminAppInactiveLogoutTimeEditor : BasicGlobalSettingsEditor
	{
		public override DialogResult ShowEditor(Administration.AdministrationPage.IAdministrationInterface administrationInterface, OutlookItem editItem)
		{
			DialogResult dialogResult = base.ShowEditor(administrationInterface, editItem);
			if (dialogResult != DialogResult.OK)
			{
				return dialogResult;
			}
			string valueString = editItem.GetString("Value");
			// A value that is not an integer is left stored, but the logout time is not changed;
			// the dialog result is still returned unchanged.
			if (!int.TryParse(valueString, out int value))
			{
				return dialogResult;
			}
			administrationInterface.InactivityAutomaticLogoutTime = value;
			return dialogResult;
		}
	}
}
