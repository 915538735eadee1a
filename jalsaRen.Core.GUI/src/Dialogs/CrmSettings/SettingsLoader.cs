namespace jalsaRen.Core.GUI.Dialogs.CrmSettings
{
	/// <summary>
	/// The ribbon's Settings command: opens the same user settings dialog
	/// (jalsaRen.Core.Settings.Settings in jalsaRen.Core.Settings.dll) as the command bar, through
	/// <see cref="jalsaRen.Core.SettingsLoader"/>.
	/// </summary>
	public class SettingsLoader
	{
		public void ShowDialog()
		{
			new jalsaRen.Core.SettingsLoader().ShowDialog();
		}
	}
}
