using System;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.GUI.Enums;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI.Workflow;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Constants;

namespace jalsaRen.Core.GUI.Data.BusinessObjects {
    /// <summary>
    /// Represents the Outlook item of a Task. Used for editing an item of the Task.
    /// </summary>
    [Serializable]
    public class TaskBusinessObject : WorkflowBusinessObject {
        /// <summary>
        /// Initializes a new instance of the <see cref="TaskBusinessObject"/> class.
        /// </summary>
        protected TaskBusinessObject() {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TaskBusinessObject"/> class 
        /// for the specific item.
        /// </summary>
        /// <param name="itemGuid">The GUID of the Task.</param>
        /// <param name="itemStore">The Item Storage</param>
        public TaskBusinessObject(Guid itemGuid, IUserLicenseLocalItemStore itemStore)
            : base(itemGuid, Tables.Tasks, itemStore) {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TaskBusinessObject"/> class 
        /// for the specific item.
        /// </summary>
        /// <param name="itemGuid">The GUID of the Task.</param>
        /// <param name="outlookItemContainer">The Outlook container, contains the item storage to be used.</param>
        public TaskBusinessObject(Guid itemGuid, IOutlookItemContainer outlookItemContainer)
            : base(itemGuid, Tables.Tasks, outlookItemContainer) {
        }

        /// <summary>
        /// Creates the workflow executor which filters the completed state by the user's permissions.
        /// </summary>
        protected override WorkflowExecutor CreateWorkflowExecutor(IOutlookItemContainer outlookItemContainer, ActionsExecutor actionsExecutor) {
            // Replaces the default executor so the completed state can be hidden from users
            // without permission for completion fields.
            return new TaskOutlookFormWorkflowExecutor(outlookItemContainer, this, actionsExecutor);
        }

        /// <summary>
        /// Called before the <see cref="TaskBusinessObject"/> is saved to a database
        /// </summary>
        /// <returns>True if the saving should continue, False otherwise.</returns>
        public override bool OnBeforeSave() {
            // Importance and PercentComplete are cleared on every save before the base save hook
            // runs.
            if (this[Task.Fields.Importance] != null) {
                this.SetInteger(Task.Fields.Importance, null);
            }
            if (this[Task.Fields.PercentComplete] != null) {
                this.SetInteger(Task.Fields.PercentComplete, null);
            }

            return base.OnBeforeSave();
        }

        /// <summary>
        /// Resetting the workflow also undoes completion: the Complete flag, completed date and a
        /// fully completed percentage are cleared.
        /// </summary>
        public override void ResetWorkflow() {
            const decimal zeroDecimal = 0m;
            // The percentage is a fraction, so 1 means 100 percent; only an exactly complete value
            // is reset to 0, so 0.5 stays 0.5.
            const decimal hundredDecimal = 1m;

            base.ResetWorkflow();
            this.SetBoolean(Task.Fields.Complete, false);
            this.SetDateTime(Task.Fields.CompletedDate, null);
            // A missing percentage is read as 0 and left untouched.
            if (this.GetDecimal(Task.Fields.PercentCompleteDecimal, zeroDecimal) == hundredDecimal) {
                this.SetDecimal(Task.Fields.PercentCompleteDecimal, zeroDecimal);
            }
        }

        /// <summary>
        /// Inherited from <see cref="OutlookFormWorkflowExecutor"/> to provide special filtering in work flow states e.g.
        /// User will see in the workflow state list "Completed item" if he has permission to set Completed bool value
        /// to item. If user only finish task by setting "Complete" bool to true (without using drop-down list to set status),
        /// he won't see any "Completed item" state in the list.
        /// </summary>
        internal class TaskOutlookFormWorkflowExecutor : OutlookFormWorkflowExecutor {
            private readonly EnumerationsManager enumerationsManager;
            private readonly string completedStateFileAs;
            public TaskOutlookFormWorkflowExecutor(IOutlookItemContainer outlookItemContainer, 
                WorkflowBusinessObject workflowBusinessObject, ActionsExecutor actionsExecutor)
                : base(outlookItemContainer, workflowBusinessObject, actionsExecutor) {
                enumerationsManager = new EnumerationsManager(this.itemStore);
                var globalSettings = new GlobalSettingsManager(itemStore);
                this.completedStateFileAs = globalSettings.TasksCompletedState;
            }

            /// <summary>
            /// Only states the base already treats as Active are filtered further; other results
            /// pass through unchanged.
            /// </summary>
            protected override WorkflowItemType GetWorkflowItemType(WorkflowStateItem workflowStateItem) {
                var result = base.GetWorkflowItemType(workflowStateItem);
                if (result != WorkflowItemType.Active) {
                    return result;
                }

                var permissionManager = new ControlPermissions(this.itemStore);
                var permissionResult =
                    BasicTaskItemHelper.CanSetTaskCompletedRelatedFields(permissionManager, WorkflowBusinessObject.OwnerGuid);
                // Users allowed to set completion fields see every state.
                if (permissionResult) {
                    return result;
                }

                // With no current status, status stays null and the check below uses the
                // not-completed branch.
                var status = (CurrentStatusGuid.HasValue)
                                 ? enumerationsManager.GetEnumValueItem(CurrentStatusGuid.Value)
                                 : null;

                // Without that permission a completed item may only stay in the completed state,
                // and an uncompleted item cannot be moved into it; states are matched by FileAs
                // against the global completed-state name.
                if (status != null && status.Name == completedStateFileAs ?
                    workflowStateItem.FileAs != completedStateFileAs :
                    workflowStateItem.FileAs == completedStateFileAs) {
                    return WorkflowItemType.Inactive;
                }

                return result;
            }
        }
    }
}
