/*
 * Adds workflow data to the import object: the names of its state and type fields, which the
 * IsWorkflowField extension compares against, and the current and selected status. It also checks
 * whether workflow actions can be satisfied, each check reporting failed actions through an output
 * list. SelectedStatusGuid is the one settable member.
 */
using System;
using System.Collections.Generic;

using jalsaRen.Core.Data;

using JetBrains.Annotations;

using Action = jalsaRen.Core.Xml.Actions.Action;

namespace jalsaRen.Core.DataImporter.Interfaces
{

    /// <summary>
    /// The base data import business object interface with support for data import based workflow chain operations and results on each stage.
    /// </summary>
    public interface IImportWorkflowBusinessObject : IImportBusinessObject
    {
        string WorkflowStateFieldName { get; }

        string WorkflowTypeFieldName { get; }

        bool IsUsingFlows { get; }

        Guid? CurrentStatusGuid { get; }

        Guid? SelectedStatusGuid { get; set; }

        bool IsWorkflowTypeSet();

        bool OnWorkflowParentTypeChanging();

        bool IsFieldLockedBySetFieldValueAction([NotNull] string fieldName);

        bool CanSatisfyActions(IEnumerable<Action> actionsToComplete, out List<Action> failedActions);

        bool CanSatisfyActions(Guid? parentStatusGuid, Guid childStatusGuid, out List<Action> failedActions);

        Guid[] GetAvailableWorkflowStatusesIdentifiers();

        Action[] GetWorkflowActions(bool includeRecurrentActions = false);

        string GetFailedRequirementAdditionalMessage(Action failedAction);
    }
}
