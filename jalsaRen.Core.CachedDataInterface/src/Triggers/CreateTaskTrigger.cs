/*
 * Creates an Outlook task for the current user when a relation from the server links a user to a
 * task and the current user ends up as that task's delegator with a known solver. Execute filters
 * in order: serverItem must be true, and the relation must run from Users to Tasks. It then runs
 * only on a new TASKSOLVER relation for a task the current user already delegates, or on a new
 * TASKDELEGATOR relation naming the current user on a task that already has a solver.
 */
using System;
using System.Collections.Generic;

using jalsaRen.Core.Data;
using jalsaRen.Core.Enums;

using jalsaRen.Core.OutlookAccess;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Triggers.Configuration;
using jalsaRen.Core.OutlookAccess.Interfaces;

using jalsaRen.Core.Data.Permissions;
using jalsaRen.Core.Triggers.Interfaces;
using jalsaRen.Core.OutlookStub.Helpers;
using jalsaRen.Core.GUI.Grid.Helpers;

using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.CachedDataInterface.Triggers
{
	public class CreateTaskTrigger : TriggerActionBase
	{
		/// <summary>
		/// Creates a new instance of the Trigger.
		/// </summary>
		public CreateTaskTrigger(TriggerDefinition triggerDefinition)
			: base(triggerDefinition)
		{
		}

		/// <summary>
		/// Perform the action.
		/// </summary>
		public override void Execute(CachedItemStore itemStore, IRemoteItemStore remoteStore, OutlookItem item, IOutlookApplication outlookApplication, Boolean? serverItem, OutlookItem oldItem)
		{
			var manager = PermissionsManager.Create((IUserLicenseLocalItemStore) itemStore);
			// Null and false are treated alike: the trigger acts only when serverItem is true.
			if (serverItem == null || (Boolean)serverItem == false)
				return;

			var objectTypeId1 = Convert.ToByte(item["ObjectTypeID1"]);
			var objectTypeId2 = Convert.ToByte(item["ObjectTypeID2"]);
			if (objectTypeId1 != ObjectTypeItem.ObjectTypeId(itemStore, "Users"))
				return;

			if (objectTypeId2 != ObjectTypeItem.ObjectTypeId(itemStore, "Tasks"))
				return;

			// ItemGUID2 serves below as the task's guid: it is loaded from the Tasks folder and
			// passed to TaskItemHelper.CreateTask.
			var userGuid1 = (Guid)item["ItemGUID1"];
			var userGuid2 = (Guid)item["ItemGUID2"];
			var currentUserGuid = manager.UserGuid;
			var relationType = (String)item["RelationType"];
			var direction = item.GetInteger("Direction").Value;

			// True when the current user is already linked to this task by a TASKDELEGATOR
			// relation.
			var wasTaskDelegate = itemStore.IsRelationPresent(userGuid2, currentUserGuid, "TASKDELEGATOR", false);

			var isNewDelegate = (direction == (int) jalsaRen.Core.Enums.RelationDirection.ChildToParent) && 
								(relationType.Equals("TASKSOLVER")) && 
								wasTaskDelegate;

			Guid? delegateGuid = null;
			Guid? joinedUserGuid = null;

			Boolean isNewSolver = false;

			var relations = new jalsaRen.Core.Data.RelationsManager(itemStore);

			// New-solver case: the relation's user becomes the solver to assign, and the delegator
			// is looked up from the task. The check further down still requires that delegator to
			// be the current user.
			if (isNewDelegate)
			{
				delegateGuid = userGuid1;

				joinedUserGuid = relations.GetSingleRelatedItemGuid(userGuid2, "TASKDELEGATOR", "Users");
			}
			else
			{
				// Otherwise the task must already have a solver, and this relation only counts as
				// a new TASKDELEGATOR link that names the current user.
				delegateGuid = relations.GetSingleRelatedItemGuid(userGuid2, "TASKSOLVER", "Users");

				if (delegateGuid.HasValue)
				{
					joinedUserGuid = userGuid1;
					isNewSolver = (direction == (int)jalsaRen.Core.Enums.RelationDirection.ChildToParent) && 
								   (relationType.Equals("TASKDELEGATOR")) && 
								   (currentUserGuid == joinedUserGuid);
				}
			}

			// checking of disjuctions for skip trigger
			if (!isNewDelegate && !isNewSolver)
				return;

			if (!delegateGuid.HasValue || !joinedUserGuid.HasValue)
				return;

			var newTask = itemStore.LoadItem(userGuid2, "Tasks");
			if (newTask == null)
				return;

			if (!manager.CanCreateItemsInModule("Tasks"))
				return;

			if (!manager.RequestModulePermission(jalsaRen.Core.Data.Permissions.ModulePermission.Create, newTask))
				return;

			// In both cases the task is created only for the delegator, so the joined user must be
			// the current user.
			if (joinedUserGuid != currentUserGuid)
				return;

			if (String.IsNullOrEmpty(outlookApplication.CurrentUserSmtpAddress))
				return;

			using (var task = TaskItemHelper.CreateTask(userGuid2, outlookApplication, itemStore))
			{
				if (task == null) 
					return;

				var solvers = task.Solvers;
				// With the current user's own address removed, an empty list means no other solver
				// is on the task, so the solver found above is assigned.
				solvers.Remove(outlookApplication.CurrentUserSmtpAddress);

				if (solvers == null || solvers.Count == 0)
				{
					var assignTo = itemStore.LoadItem((Guid)delegateGuid, "Users");
					TaskItemHelper.AssignTask(outlookApplication, assignTo, task);
				}

				TaskItemAdditionalInfoFiller.SetAdditionalInfo(itemStore, task);

				if (task.IsChanged)
					task.Save();
			}
		}
	}
}
