using System;
using jalsaRen.Core.OutlookAccess;

namespace jalsaRen.Core.Office.Addins.TasksAddin.Controls
{
	/// <summary>
	/// The superior item of a task was changed in the task panel: the task with its previous and its new
	/// superior item (guid and folder; null when there is none).
	/// </summary>
	public class TaskParentChangedArgs
	{
		public TaskParentChangedArgs(TaskItem taskItem, Guid? previousItemGuid, string previousItemTableName, Guid? newItemGuid, string newItemTableName)
		{
			TaskItem = taskItem;
			PreviousItemGuid = previousItemGuid;
			PreviousItemTableName = previousItemTableName;
			NewItemGuid = newItemGuid;
			NewItemTableName = newItemTableName;
		}

		public TaskItem TaskItem { get; private set; }

		public Guid? PreviousItemGuid { get; private set; }

		public string PreviousItemTableName { get; private set; }

		public Guid? NewItemGuid { get; private set; }

		public string NewItemTableName { get; private set; }
	}
}
