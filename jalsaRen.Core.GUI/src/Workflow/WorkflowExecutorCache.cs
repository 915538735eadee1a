/*
 * Caches per-item workflow lookups so repeated reads do not go back to the item store: the flow
 * item for the transition into the selected status, its requirements, the actions recorded on
 * earlier entries, and the statuses used before. Every getter first compares the executor's parent
 * and child statuses against the pair recorded at the last check. If either differs, it drops all
 * cached values. Each value is then rebuilt lazily on its next read.
 */
using jalsaRen.Core.Data;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Data;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Workflow;
using jalsaRen.Core.Xml.Actions;
using System;
using System.Collections.Generic;
using System.Linq;
using Action = jalsaRen.Core.Xml.Actions.Action;
using ActionEventType = jalsaRen.Core.Enums.ActionEventType;

namespace jalsaRen.Core.GUI.Workflow
{
	internal class WorkflowExecutorCache
	{
		private readonly WorkflowExecutor workflowExecutor;
		private readonly Guid itemGuid;

		private Guid? currentFlowItemGuid;
		/// <summary>
		/// The parent and child statuses recorded at the last check; a mismatch with the executor's
		/// live statuses discards every cached value.
		/// </summary>
		private Guid? flowParentStatusGuid;
		private Guid? flowChildStatusGuid;

		private Action[] currentRequirements;
		private Action[] recurrentActions;

		private Guid[] previouslyUsedWorkflowStatesCache;

		internal WorkflowExecutorCache(WorkflowExecutor workflowExecutor, Guid itemGuid)
		{
			this.workflowExecutor = workflowExecutor;
			this.itemGuid = itemGuid;
		}

		/// <summary>
		/// Gets an identifier of Flow item. This property changes
		/// only when workflow status changes (<see cref="WorkflowExecutor.CurrentStatusGuid"/> or
		/// <see cref="WorkflowExecutor.SelectedStatusGuid"/>).
		/// </summary>
		internal Guid? CurrentFlowItemGuid
		{
			get
			{
				if (!workflowExecutor.IsUsingFlows)
					throw new InvalidOperationException("Workflow executor should not be working with Flows items when Workflow is defined only by it's statuses");

				ClearCacheIfIsNotUpToDate();

				// A lookup that finds no flow item leaves this field null, so the lookup runs
				// again on the next read.
				if (currentFlowItemGuid == null)
				{
					Guid? parentStatusGuid;
					Guid? childStatusGuid;
					GetCurrentFlowParentAndChildStatuses(out parentStatusGuid, out childStatusGuid);
					if (childStatusGuid == null)
						return null;

					// The helper already swaps in the stored parent when the selected status
					// equals the current one, so equality here means the transition would lead
					// from a status to itself.
					if (childStatusGuid == parentStatusGuid)
						throw new ArgumentException($"Item status inconsistency occurred on item with ItemGuid = '{itemGuid}', new item status has to be different form it's previous status. " +
							$"Selected status identifier = '{workflowExecutor.SelectedStatusGuid}', current status identifier = '{workflowExecutor.CurrentStatusGuid}', " +
							$"child status identifier = '{workflowExecutor.GetChildStatusGuid()}', parent status identifier = '{workflowExecutor.GetParentStatusGuid()}'.");

					var flowItemIdentificator = BasicWorkflowManager.GetFlowItemIdentificator(workflowExecutor.itemStore, parentStatusGuid, childStatusGuid.Value);
					currentFlowItemGuid = flowItemIdentificator?.ItemGuid;
					flowParentStatusGuid = parentStatusGuid;
					flowChildStatusGuid = childStatusGuid.Value;
					// Requirements belong to the flow item, so they are cleared to be rebuilt for
					// the one just resolved.
					currentRequirements = null;
				}

				return currentFlowItemGuid;
			}
		}

		/// <summary>
		/// Gets an actions for previously selected Flow item or Status (see
		/// <see cref="WorkflowExecutor.SelectedStatusGuid"/>). This property changes
		/// only when workflow status changes (<see cref="WorkflowExecutor.CurrentStatusGuid"/> or
		/// <see cref="WorkflowExecutor.SelectedStatusGuid"/>).
		/// </summary>
		internal Action[] CurrentRequirements
		{
			get
			{
				ClearCacheIfIsNotUpToDate();

				if (currentRequirements == null)
				{
					// With flows, requirements come from the resolved flow item; otherwise they
					// come from the selected status itself. A null result is not cached, so it is
					// queried again on the next read.
					currentRequirements = workflowExecutor.IsUsingFlows
						? (CurrentFlowItemGuid == null ? null : workflowExecutor.GetFlowRequirements(CurrentFlowItemGuid.Value))
						: (workflowExecutor.SelectedStatusGuid == null ? null : workflowExecutor.GetStatusRequirements(workflowExecutor.SelectedStatusGuid.Value));
				}

				// Callers always receive an array, which is empty when nothing was found.
				return currentRequirements ?? new Action[] { };
			}
		}

		/// <summary>
		/// Gets an actions that has happened previously when entering current Flow item or Status
		/// (see <see cref="WorkflowExecutor.SelectedStatusGuid"/>). This
		/// property changes only when workflow status changes (<see cref="WorkflowExecutor.CurrentStatusGuid"/> or
		/// <see cref="WorkflowExecutor.SelectedStatusGuid"/>).
		/// </summary>
		internal Action[] RecurrentRequirements
		{
			get
			{
				ClearCacheIfIsNotUpToDate();

				// A null from the lookup is cached as an empty array, so unlike
				// CurrentRequirements it is not queried again until the statuses change.
				return recurrentActions ?? (recurrentActions = GetPreviousRequirements() ?? new Action[] { });
			}
		}

		internal Guid[] PreviouslyUsedWorkflowStatesCache
		{
			get
			{
				ClearCacheIfIsNotUpToDate();

				if (previouslyUsedWorkflowStatesCache == null)
				{
					var childStatusGuid = workflowExecutor.WorkflowItems.FirstOrDefault(x => x.WorkflowItemType == Enums.WorkflowItemType.Current)?.StateGuid;
					// The history excludes the status of the current workflow item. For example,
					// history rows A, B, C with current C yield [A, B].
					var filter = childStatusGuid == null ? null : $"ChildStatusGUID <> '{childStatusGuid.Value}'";
					var columnNames = new[] { "ChildStatusGUID" };
					var relatedItemsRowSet = new jalsaRen.Core.Data.RelationsManager(workflowExecutor.itemStore)
						.GetRelatedItems(itemGuid, "WorkflowHistory", columnNames, "GENERAL", filter);

					if (relatedItemsRowSet.DataSetHasData())
					{
						previouslyUsedWorkflowStatesCache = relatedItemsRowSet.GetDataTable().Select()
							.Select(x => x.GetGuid("ChildStatusGUID").Value).ToArray();
					}
					else
					{
						previouslyUsedWorkflowStatesCache = new Guid[0];
					}
				}

				return previouslyUsedWorkflowStatesCache;
			}
		}

		/// <summary>
		/// Staleness is checked on every read against the statuses recorded at the last check,
		/// whether or not a flow item has been resolved.
		/// </summary>
		private void ClearCacheIfIsNotUpToDate()
		{
			Guid? parentStatusGuid;
			Guid? childStatusGuid;
			GetCurrentFlowParentAndChildStatuses(out parentStatusGuid, out childStatusGuid);
			// Example: the selected status moves from null to X while the current status is A. The
			// live pair becomes (A, X), which differs from the recorded (null, null), so
			// everything is purged.
			if (flowParentStatusGuid != parentStatusGuid || flowChildStatusGuid != childStatusGuid)
			{
				PurgeCache();
				// PurgeCache also nulls the recorded pair, so it must be written back here;
				// otherwise every later read would see a mismatch and purge again.
				flowParentStatusGuid = parentStatusGuid;
				flowChildStatusGuid = childStatusGuid;
			}
		}

		/// <summary>
		/// The child is the selected status and the parent is the current status. If the two are
		/// equal, the executor's stored parent is used instead. So current A with selected B gives
		/// (A, B), and current B with selected B and stored parent A also gives (A, B).
		/// </summary>
		internal void GetCurrentFlowParentAndChildStatuses(out Guid? parentStatusGuid, out Guid? childStatusGuid)
		{
			parentStatusGuid = null;
			childStatusGuid = workflowExecutor.SelectedStatusGuid;

			if (childStatusGuid == null)
				return;

			parentStatusGuid = workflowExecutor.CurrentStatusGuid;
			if (childStatusGuid == parentStatusGuid)
				parentStatusGuid = workflowExecutor.GetParentStatusGuid();
		}

		/// <summary>
		/// Gathers the OnSaving requirements of each previously executed action. It returns null
		/// when the store reports no actions, and skips actions that have no requirements.
		/// </summary>
		private Action[] GetPreviousRequirements()
		{
			var activeActionsGuid = BasicWorkflowManager.GetPreviousActions(workflowExecutor.itemStore, itemGuid, workflowExecutor.IsUsingFlows);
			if (activeActionsGuid == null)
				return null;

			var activeActions = new List<Action>();

			foreach (var activeActionGuid in activeActionsGuid)
			{
				var actions = ActionHandler.GetRequirements(workflowExecutor.itemStore, activeActionGuid, ActionEventType.OnSaving, true);
				if (actions != null)
					activeActions.AddRange(actions);
			}

			return activeActions.ToArray();
		}

		/// <summary>
		/// Clears every cached value and the recorded status pair; the next getter read records the
		/// live pair again and rebuilds lazily.
		/// </summary>
		internal void PurgeCache()
		{
			currentFlowItemGuid = null;
			flowParentStatusGuid = null;
			flowChildStatusGuid = null;
			currentRequirements = null;
			recurrentActions = null;
			previouslyUsedWorkflowStatesCache = null;
		}
	}
}
