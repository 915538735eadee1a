using System.Windows.Forms;

using jalsaRen.Core.Administration.AdministrationPage;
using jalsaRen.Core.Data;

namespace jalsaRen.Core.Administration.Pages.GlobalSettings.Interfaces
{
	/// <summary>
	/// Edits one global setting item; returns OK when the setting was changed and saved.
	/// </summary>
	public interface IGlobalSettingsEditor
	{
		DialogResult ShowEditor(IAdministrationInterface administrationInterface, OutlookItem editItem);
	}
}
