/*
 * Defines the column permissions administration module by supplying only its icon name and its
 * PageTypes value, with all other behavior inherited from AdministrationModule.
 */
using jalsaRen.Core.Administration.AdministrationPage; 

namespace jalsaRen.Core.Administration.Pages.ColumnPermissionsPage
{
    public class ColumnPermissionsModule : AdministrationModule
    {
        public override string ModuleIconName => "Administration_ColumnPermission";
        
        public override PageTypes PageType => PageTypes.ColumnPermissions;
    }
}
