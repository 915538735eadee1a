using System;
using System.Collections;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.GUI.Modules;
using jalsaRen.Core.GUI.Reports;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Modules;
using EFGoals.Layout;
using ItemDetailContainerBase = jalsaRen.Core.GUI.Base.ItemDetailContainerBase;


namespace EFGoals
{
	public class EFGoalsModule : FormModuleBase, jalsaRen.Core.GUI.Interfaces.IFormModule, jalsaRen.Core.Modules.Interfaces.IModule
	{
		protected override ItemDetailContainerBase ClassicItemDetailLayoutLayer
		{
			// A new container is returned on every read, so each form gets its own instance rather
			// than sharing one.
			get { return new ClassicItemDetailContainer(); }
		}

		protected override ItemDetailContainerBase ModernItemDetailLayoutLayer
		{
			get { return new ModernItemDetailContainer(); }
		}

		/// <summary>
		/// Creates new object that contains module definitions.
		/// </summary>
		/// <returns>Module's definition object.</returns>
		protected override ModuleInformation CreateModuleInformation()
		{
			// Folder must match the "Goals" folder name that EFGoalsForm passes to its base
			// constructor; a mismatch would tie the form and module to different folders.
			return new ModuleInformation()
			{
				Folder = "Goals",
				Name = "EFGoals",
				TableDefinitionFileName = "Goals.xml",
				HelpUrlShortCode = "KIz25"
			};
		}

		/// <summary>
		/// Creates form by specified parameters.
		/// </summary>
		/// <param name="itemStore">Item store that is used by new created form. Cannot be null.</param>
		/// <param name="formManager">Form manager that is used by new created form. Cannot be null.</param>
		/// <param name="parameters">Additional form parameter properties.</param>
		/// <param name="itemGuid">If null the create a new item else open existing item with specified Guid.</param>
		/// <param name="isPrintOnly">Specifies if form used to print or show.</param>
		/// <returns>Returns new created instance.</returns>
		public jalsaRen.Core.GUI.Forms.OutlookForm CreateForm(jalsaRen.Core.Interfaces.IUserLicenseLocalItemStore itemStore, jalsaRen.Core.GUI.Interfaces.IFormManager formManager, System.Collections.Hashtable parameters = null, Guid? itemGuid = null, bool isPrintOnly = false)
		{
			return new EFGoalsForm(itemStore, formManager, parameters, itemGuid, isPrintOnly);
		}

		/// <summary>
		/// Returns null for every name, so this module advertises no extra functionality.
		/// </summary>
		public object GetSupportForFunctionality(string name, Hashtable parameters)
		{
			return null;
		}

		/// <summary>
		/// Always reports false, meaning no named functionality is executed by this module.
		/// </summary>
		public bool ExecuteFunctionality(string name, Hashtable parameters)
		{
			return false;
		}

    jalsaRen.Core.GUI.Base.ItemDetailContainerBase jalsaRen.Core.GUI.Interfaces.IFormModule.GetItemDetailContainer(jalsaRen.Core.GUI.Enums.LayoutTypes layoutType)
    {
      // Forwards explicitly to the base implementation so the interface member picks the classic
      // or modern container from the two layout properties above.
      return base.GetItemDetailContainer(layoutType);
    }

    jalsaRen.Core.Modules.ModuleInformation jalsaRen.Core.Modules.Interfaces.IModule.ModuleInformation
    {
      get
      {
        return base.ModuleInformation;
      }
    }
  }
}
