/*
 * Marks a task for Outlook synchronization when a relation to it makes the current user its
 * solver. The relation record holds the user or delegator in ItemGUID1 and the task in ItemGUID2.
 * It stops if automatic task sync is off or the task already exists in Outlook. It also stops if
 * CheckSolverAndDelegatorRelations rejects the relation, creating the task is not allowed, or the
 * task cannot be loaded.
 */
namespace jalsaRen.Core.CachedDataInterface.Triggers
{
  using System;

  using jalsaRen.Core.Data;
  using jalsaRen.Core.Interfaces;
  using jalsaRen.Core.OutlookAccess;
  using jalsaRen.Core.OutlookAccess.Interfaces;
  using jalsaRen.Core.Triggers.Configuration;

  public class SynchronizeNewTaskTrigger : TriggerActionBase
  {
    public SynchronizeNewTaskTrigger(TriggerDefinition triggerDefinition)
      : base(triggerDefinition)
    {
    }

    public override void Execute(CachedItemStore itemStore, IRemoteItemStore remoteStore, OutlookItem item, IOutlookApplication outlookApplication, bool? serverItem, OutlookItem oldItem)
    {
      if (!ApplicationSettings.AutomaticTaskSynchronization)
      {
        return;
      }

      // ItemGUID2 holds the task side of the relation.
      var taskItemGuid = (Guid) item["ItemGUID2"];

      // An Outlook task that already exists ends the trigger; the using block releases the wrapper
      // before returning.
      using (var outlookTask = outlookApplication.GetItemByDescription(OutlookItemDescriptor.Create(taskItemGuid, "Tasks")) as TaskItem)
      {
        if (outlookTask != null)
        {
          return;
        }
      }

      Guid? solverGuid, delegatorGuid;
      if (!CheckSolverAndDelegatorRelations(itemStore, item, out solverGuid, out delegatorGuid))
      {
        return;
      }

      // Library.AllowCreateNewItem decides whether this task may be created in Outlook.
      if (!Library.AllowCreateNewItem(itemStore, "Tasks", taskItemGuid))
      {
        return;
      }

      var taskItem = itemStore.LoadItem(taskItemGuid, "Tasks");
      if (taskItem == null)
      {
        return;
      }

      // Turns on Outlook synchronization for the loaded task through the shared Outlook
      // application manager.
      Library.SetSynchronizeWithOutlook(OutlookApplicationManager.Instance, taskItem, true, itemStore);
    }

    /// <summary>
    /// Finds the solver and delegator of the task and returns true only when the relation is
    /// TASKSOLVER or TASKDELEGATOR and the solver is the current user. Example: with TASKSOLVER and
    /// ItemGUID1 equal to the user, it returns true. With TASKDELEGATOR, where the task's
    /// TASKSOLVER user is the current user, it also returns true. If that solver is another user,
    /// or the task has no solver, it returns false.
    /// </summary>
    private bool CheckSolverAndDelegatorRelations(ILocalItemStore itemStore, OutlookItem item, out Guid? solverGuid, out Guid? delegatorGuid)
    {
      solverGuid = null;
      delegatorGuid = null;
      var solverOrDelegatorItemGuid = (Guid)item["ItemGUID1"];
      var taskItemGuid = (Guid)item["ItemGUID2"];
      var relationType = (string)item["RelationType"];
      var relationsManager = new jalsaRen.Core.Data.RelationsManager(itemStore);
      // String.Equals here is case-sensitive, so "tasksolver" would not count as a solver
      // relation.
      var isTaskSolverRelation = relationType.Equals("TASKSOLVER");
      var isTaskDelegatorRelation = false;

      if (isTaskSolverRelation)
      {
        solverGuid = solverOrDelegatorItemGuid;
        delegatorGuid = relationsManager.GetSingleRelatedItemGuid(taskItemGuid, "TASKDELEGATOR", "Users");
      }
      else
      {
        // For a non-solver relation, the solver is looked up among the task's TASKSOLVER relations
        // to Users.
        solverGuid = relationsManager.GetSingleRelatedItemGuid(taskItemGuid, "TASKSOLVER", "Users");
        if (solverGuid != null)
        {
          delegatorGuid= solverOrDelegatorItemGuid;
          // Any other relation type, even with a solver found, leaves this flag false, so the
          // method returns false.
          isTaskDelegatorRelation = relationType.Equals("TASKDELEGATOR");
        }
      }

      return (isTaskSolverRelation || isTaskDelegatorRelation) 
        && solverGuid != null
        && solverGuid == itemStore.UserGuid;
    }
  }
}
