using jalsaRen.Core.Administration.AdministrationPage;

namespace jalsaRen.Core.Administration.Pages.SynchronizationPohodaPage
{
    /// <summary>
    /// Administration module for the Pohoda synchronization page; only the base overrides below set
    /// its icon, page type and edit ability.
    /// </summary>
    public class SynchronizationPohodaModule : AdministrationModule
    {
        public SynchronizationPohodaModule()
        {
        }

        /// <summary>
        /// Specifies access right for page under Administration module is EDIT
        /// </summary>
        public override AdminPageEditAbilityEnum EditAbility { get => AdminPageEditAbilityEnum.Edit; }

        /// <summary>
        /// Overriding the icon name of module
        /// </summary>
        public override string ModuleIconName => "Administration_Pohoda";

        /// <summary>
        /// Overriding the type of module - page in Administration module
        /// </summary>
        public override PageTypes PageType => PageTypes.SynchronizationWithPohoda;
    }
}
