/*
 * Registers a module-permissions administration page by overriding AdministrationModule members
 * with fixed name, group, icon and edit-ability values.
 */
using System.Drawing;
using jalsaRen.Core.GUI.Commands;
using jalsaRen.Core.DataInterface;

using AdministrationPage;

namespace ModulesPage
{
    /// <summary>
    /// Информация о страничке
    /// </summary>
    public class ModulesModule : AdministrationModule
    {
        public override string Name
        {
            get { return "Module permissions"; }
        }
        public override Icon Icon
        {
            // Each read loads a new Icon from an embedded resource, located through the assembly
            // and namespace of the runtime type.
            get { return new Icon(this.GetType(), "Module permissions.ico"); }
        }

        public override string GroupName
        {
            get { return "Module permissions"; }
        }

        public override AdministrationPage.AdminPageEditVisibilyEnum EditAbility
        {
            get { return AdminPageEditVisibilyEnum.chbModifySettings; }	
        }
        
    }
}
