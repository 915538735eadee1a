/*
 * Registers the global settings page with the administration module, giving its icon name and page
 * type.
 */
namespace jalsaRen.Core.Administration.Pages.GlobalSettings
{
	public class GlobalSettingsModule : AdministrationPage.AdministrationModule
	{
		public override string ModuleIconName => "Administration_GlobalSettings";

		public override AdministrationPage.PageTypes PageType => AdministrationPage.PageTypes.GlobalSettings;
	}
}
