using jalsaRen.Core.GUI.Data.BusinessObjects;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Modules;
using jalsaRen.Core.Workflow;

namespace jalsaRen.Core.GUI.Workflow
{
	/// <summary>
	/// Runs the workflow actions of a business object in the GUI; the messages of its actions are
	/// resource strings of the object's module.
	/// </summary>
	public class ActionsExecutor : BasicActionsExecutor
	{
		protected readonly BusinessObject businessObject;

		public ActionsExecutor(IUserLicenseLocalItemStore itemStore, BusinessObject businessObject)
			: base(itemStore, businessObject)
		{
			this.businessObject = businessObject;
		}

		/// <summary>
		/// Whether an action may open a window while it runs (false where no user is watching, as
		/// during a data import).
		/// </summary>
		protected virtual bool CanShowDialogDuringActionExecution => true;

		public string GetFormResourceString(string resourceKey)
		{
			return ModuleManager.GetModuleResourceString(dataItem.FolderName, resourceKey);
		}
	}
}
