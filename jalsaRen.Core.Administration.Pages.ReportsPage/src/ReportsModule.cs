/*
 * Describes the reports administration module: its page type, its icon resource name, and the New
 * and Edit abilities, combined as flags.
 */
using jalsaRen.Core.Administration.AdministrationPage;

namespace jalsaRen.Core.Administration.Pages.ReportsPage
{
	public class ReportsModule : AdministrationModule
	{
		public override AdministrationPage.AdminPageEditAbilityEnum EditAbility
		{
			get { return AdministrationPage.AdminPageEditAbilityEnum.New | AdministrationPage.AdminPageEditAbilityEnum.Edit; }
		}

		public override string ModuleIconName
		{
			get { return "Administration_Reports"; }
		}

		public override AdministrationPage.PageTypes PageType
		{
			get { return AdministrationPage.PageTypes.Reports; }
		}
	}
}
