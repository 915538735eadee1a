using System.Runtime.InteropServices;

using jalsaRen.Core.Office.Base;
using jalsaRen.Core.Office.Controllers.Base;
using jalsaRen.Core.Office.ItemManagers;
using jalsaRen.Core.Office.Interop.Ribbon;
using jalsaRen.Core.Office.Wrappers;
using jalsaRen.Core.OutlookAccess;

using MsOffice = Microsoft.Office.Core;
using Outlook = Microsoft.Office.Interop.Outlook;
using OutlookImportType = jalsaRen.Core.OutlookStub.OutlookImportType;

namespace jalsaRen.Core.Office.Addins.TasksAddin
{
	/// <summary>
	/// The add-in part for Outlook tasks: task windows get the task panel, and tasks of the default
	/// task folder are synchronized with the product.
	/// </summary>
	[ComVisible(false)]
	public class Connect : SynchronizableItemConnectBase<TaskItem>
	{
		public Connect(Application application, Outlook.Explorer mainExplorer) : base(application, mainExplorer)
		{
		}

		protected override Outlook.OlItemType ItemType
		{ get { return Outlook.OlItemType.olTaskItem; } }

		protected override OutlookImportType ImportType
		{ get { return OutlookImportType.FromFolderHandler; } }

		protected override string FolderName
		{ get { return "Tasks"; } }

		protected override bool IsAutomaticSynchronizationAllowed
		{ get { return ApplicationSettings.AutomaticTaskSynchronization && !ApplicationSettings.SynchronizeTasksOnStart; } }

		protected override string ContextMenuPrefix
		{ get { return "ContextMenuTasks"; } }

		protected override WindowWrapperBase CreateWindow(Inspector inspector, ItemManagerBase itemManager,
		                                                  FormManager formManager, AttachControllerBase attachController)
		{ return new TaskWindowWrapper(inspector, itemManager, formManager, attachController); }

		protected override ItemManagerBase CreateItemManager(Application outlookApplication, OutlookWindowsManager windowManager)
		{
			var itemManager = new TaskItemManager(outlookApplication, windowManager);
			itemManager.TrackDefaultFolder();
			return itemManager;
		}

		public override void RibbonOnLoad(IRibbonUI ribbon)
		{
			ribbonUI = ribbon;
		}

		/// <summary>
		/// The task window has no ribbon of its own; its panel is shown in the form region.
		/// </summary>
		public override string GetCustomUI(string RibbonID)
		{
			return null;
		}

		/// <summary>
		/// Tasks are synchronized, not saved one by one, so the context menu has no save button.
		/// </summary>
		protected override MsOffice.CommandBarButton CreateContexMenuSaveToeWayButton(MsOffice.CommandBar commandBar, int position)
		{
			return null;
		}

		public override bool? GetGdprSeparatorVisible(Inspector inspector)
		{
			return null;
		}
	}
}
