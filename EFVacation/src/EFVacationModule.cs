/*
 * Ties the "Vacation" table into the host as a form module. CreateModuleInformation names its
 * folder, module name and table definition file, CreateForm builds an EFVacationForm, and the two
 * layout properties give the base class a classic or a modern detail container. The explicit
 * interface members pass the layout lookup and module information through to the base class, and
 * the functionality hooks offer nothing.
 */
using System;
using System.Collections;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.Enums;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI.Modules;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Modules;
using jalsaRen.Core.Modules.Interfaces;

namespace EFVacation
{
    /// <summary>
    /// Registers the vacation module of the "Vacation" table, creating its form and its layouts.
    /// </summary>
    public class EFVacationModule : FormModuleBase, IFormModule, IModule
    {
        /// <summary>
        /// Expression-bodied, so every read builds a new container and no instance is shared
        /// between callers; the same holds for the modern layout below.
        /// </summary>
        protected override ItemDetailContainerBase ClassicItemDetailLayoutLayer => new Layout.ClassicItemDetailContainer();

        protected override ItemDetailContainerBase ModernItemDetailLayoutLayer => new Layout.ModernItemDetailContainer();

        protected override ModuleInformation CreateModuleInformation()
        {
            return new ModuleInformation()
            {
                Folder = "Vacation",
                Name = "EFVacation",
                TableDefinitionFileName = "Vacation.xml"
            };
        }

        public OutlookForm CreateForm(IUserLicenseLocalItemStore itemStore, IFormManager formManager, Hashtable parameters = null, Guid? itemGuid = null, bool isPrintOnly = false)
        {
            return new EFVacationForm(itemStore, formManager, parameters, itemGuid, isPrintOnly);
        }

        /// <summary>
        /// Returns null for every name and parameter set, so this module supports no extra
        /// functionality.
        /// </summary>
        public object GetSupportForFunctionality(string name, Hashtable parameters)
        {
            return null;
        }

        /// <summary>
        /// Returns false whatever name or parameters are passed.
        /// </summary>
        public bool ExecuteFunctionality(string name, Hashtable parameters)
        {
            return false;
        }

        /// <summary>
        /// This explicit implementation only forwards to the base class method.
        /// </summary>
        ItemDetailContainerBase IFormModule.GetItemDetailContainer(LayoutTypes layoutType)
        {
            return base.GetItemDetailContainer(layoutType);
        }

        ModuleInformation IModule.ModuleInformation => base.ModuleInformation;
    }
}
