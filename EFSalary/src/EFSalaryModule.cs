using System;
using System.Collections;

using jalsaRen.Core.Enums;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.GUI.Modules;
using jalsaRen.Core.GUI.Enums;
using jalsaRen.Core.GUI.SmartControls;
using jalsaRen.Core.Workflow;
using jalsaRen.Core.Modules;
using jalsaRen.Core.Modules.Interfaces;
using jalsaRen.Core.Interfaces;

using EFSalary.Layout;
using ItemDetailContainerBase = jalsaRen.Core.GUI.Base.ItemDetailContainerBase;

namespace EFSalary
{
    /// <summary>
    /// Module for managing the salaries function.
    /// </summary>
    public class EFSalaryModule : FormModuleBase, IFormModule, IModule
    {
		/// <summary>
		/// A new container is built on each read, so callers own and dispose what they get.
		/// </summary>
		protected override ItemDetailContainerBase ClassicItemDetailLayoutLayer =>
			new ClassicItemDetailContainer();

		/// <summary>
		/// Counterpart of the classic layout; each read also returns a new instance.
		/// </summary>
		protected override ItemDetailContainerBase ModernItemDetailLayoutLayer =>
			new ModernItemDetailContainer();

		/// <summary>
		/// Folder, name and table definition file name tie this module to the salary records;
		/// changing them changes which records it loads.
		/// </summary>
		protected override ModuleInformation CreateModuleInformation()
        {
            return new ModuleInformation
            {
                Folder = "Salaries",
                Name = "EFSalary",
                TableDefinitionFileName = "Salaries.xml",
                HelpUrlShortCode = "ZseC4"
            };
        }

        /// <summary>
        /// Passes every argument straight to the form, so the defaults here must match the form
        /// constructor's defaults.
        /// </summary>
        public OutlookForm CreateForm(IUserLicenseLocalItemStore itemStore, IFormManager formManager, Hashtable parameters = null, Guid? itemGuid = null, bool isPrintOnly = false)
        {
            return new EFSalaryForm(itemStore, formManager, parameters, itemGuid, isPrintOnly);
        }

        /// <summary>
        /// Returns an object with support for the functionality with the specified <paramref name="name" />.
        /// </summary>
        /// <param name="name">The name of the functionality.</param>
        /// <param name="parameters">The parameters that describes the functionality.</param>
        /// <returns>A field control or control handler.</returns>
        public object GetSupportForFunctionality(string name, Hashtable parameters)
        {
            // No extra functionality is offered, so callers always get null whatever name they
            // pass.
            return null;
        }

        /// <summary>
        /// Executes the specified functionality with the specified <paramref name="parameters" />.
        /// </summary>
        /// <param name="name">The name of the functionality.</param>
        /// <param name="parameters">The parameters for the functionality.</param>
        /// <returns>True if the execution was successful; otherwise, false.</returns>
        public bool ExecuteFunctionality(string name, Hashtable parameters)
        {
            // Always reports failure, since this module runs no named functionality.
            return false;
        }

        #region======================================== IFormModule =========================================

        /// <summary>
        /// Gets the item detail container for the <paramref name="layoutType"/>.
        /// </summary>
        /// <param name="layoutType">Type of layout for the container to be returned.</param>
        /// <returns>The item detail container.</returns>
        ItemDetailContainerBase IFormModule.GetItemDetailContainer(LayoutTypes layoutType)
        {
            // Explicit interface member that hands off to the base class to choose between the
            // classic and modern layouts.
            return GetItemDetailContainer(layoutType);
        }

        /// <summary>
        /// Exposes the base-class information, which is built from CreateModuleInformation.
        /// </summary>
        ModuleInformation IModule.ModuleInformation => ModuleInformation;

        #endregion
    }
}
