/*
 * Drives the status workflow of a single form's business object, from offering the statuses a user
 * may pick to running the actions tied to a status change. The constructor binds it to an item
 * store, the business object and an actions executor. InitializeWorkflow resolves the workflow
 * name and loads the status items. Each item is rated Current, Active or Inactive from the current
 * status, field locks, licence limits and whether its actions can be satisfied. Selecting a status
 * runs its value-changed actions, Validate checks requirements and writes the previous and new
 * status into the object's fields, and OnAfterSave runs the saved actions and records the change.
 * The current status, the selected status and a per-executor cache are the shared state that ties
 * these steps together.
 */
using DevExpress.Xpo;
using jalsaRen.Core;
using jalsaRen.Core.Constants;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Permissions;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Events;
using jalsaRen.Core.Exceptions;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Data;
using jalsaRen.Core.GUI.Data.BusinessObjects;
using jalsaRen.Core.GUI.Enums;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Licence.Enumerations;
using jalsaRen.Core.Licence.Restrictions;
using jalsaRen.Core.Modules;
using jalsaRen.Core.Workflow;
using jalsaRen.Core.Xml.Actions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Traysoft.AddTapi;
using Action = jalsaRen.Core.Xml.Actions.Action;
using ActionEventType = jalsaRen.Core.Enums.ActionEventType;


namespace jalsaRen.Core.GUI.Workflow
{

    /// <summary>
    /// Base class for the controlling of the process of statuses/flows per each form individually.
    /// </summary>
    public class WorkflowExecutor : MarshalByRefObject
    {
        #region Protected fields
        /// <summary>
        /// Gets the column manager.
        /// </summary>
        protected readonly DatabaseColumnManager databaseColumnManager;
        /// <summary>
        /// Item store used for every enumeration, workflow, relation and licence lookup, and for
        /// saving the item.
        /// </summary>
        protected internal readonly IUserLicenseLocalItemStore itemStore;
        /// <summary>
        /// Actions executor instance.
        /// </summary>
        protected readonly ActionsExecutor actionsExecutor;
        /// <summary>
        /// The workflow business object
        /// </summary>
        protected readonly WorkflowBusinessObject workflowBusinessObject;

        /// <summary>
        /// Cache built with this executor and the item's guid; it supplies current requirements,
        /// recurrent requirements, the current flow item and visited statuses, and it is purged
        /// whenever the current status changes.
        /// </summary>
        private readonly WorkflowExecutorCache cache;

        /// <summary>
        /// Set only for the duration of Validate; outside it the value is null, and only an
        /// explicit false suppresses the optional confirmation boxes.
        /// </summary>
        protected bool? displayOptionalMessages;
        #endregion

        #region Private fields
        /// <summary>
        /// Workflow name that the present WorkflowItems array was built for; LoadWorkflowItems
        /// compares it with WorkflowName to decide whether to rebuild the array or update it in
        /// place.
        /// </summary>
        private string currentWorkflowName;

        /// <summary>
        /// Status the user has picked but not yet saved; it differs from currentStatusGuid while a
        /// change is pending.
        /// </summary>
        private Guid? selectedStatusGuid;
        /// <summary>
        /// Status stored on the business object, as last read by
        /// SetCurrentStatusFromBusinessObject.
        /// </summary>
        private Guid? currentStatusGuid;
        private WorkflowStateItem[] workflowItems;
        #endregion

        #region Protected properties
        /// <summary>
        /// Chooses between flow-based lookups (an action per parent-to-child flow) and status-based
        /// lookups (an action per target status); UpdateWorkflowInformation replaces the default
        /// with the value stored for the workflow type.
        /// </summary>
        protected internal bool IsUsingFlows { get; set; } = true;
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="WorkflowExecutor"/> class.
        /// </summary>
        /// <param name="itemStore">The source item store.</param>
        /// <param name="workflowBusinessObject">The workflow business object.</param>
        /// <param name="actionsExecutor">Actions executor instance.</param>
        public WorkflowExecutor(IUserLicenseLocalItemStore itemStore, WorkflowBusinessObject workflowBusinessObject, ActionsExecutor actionsExecutor)
        {
            // All three dependencies are dereferenced below or in later calls, so null is rejected
            // at construction.
            if (itemStore == null)
                throw new ArgumentNullException("itemStore");
            if (workflowBusinessObject == null)
                throw new ArgumentNullException("workflowBusinessObject");
            if (actionsExecutor == null)
                throw new ArgumentNullException("actionsExecutor");

            this.itemStore = itemStore;

            // Captured once; PreviousStatusFieldName and every status read and write depend on it.
            this.WorkflowStateFieldName = workflowBusinessObject.WorkflowStateFieldName;

            this.databaseColumnManager = new DatabaseColumnManager(itemStore, workflowBusinessObject.FolderName);
            this.workflowBusinessObject = workflowBusinessObject;
            this.actionsExecutor = actionsExecutor;

            // The cache holds a reference back to this executor.
            this.cache = new WorkflowExecutorCache(this, workflowBusinessObject.ItemGuid);

            // When an action locks the status field, the items are reloaded, because
            // GetWorkflowItemType marks every non-current item Inactive while that field is
            // read-only.
            actionsExecutor.FieldLocked += new EventHandler<GenericEventArgs<string>>(
                delegate(object sender, GenericEventArgs<string> e)
                {
                    if (e.Argument == WorkflowStateFieldName)
                    {
                        LoadWorkflowItems();
                    }
                }
                );
            // Records that an action locked the whole form; only OnWorkflowParentTypeChanging
            // clears the flag again.
            actionsExecutor.FormLocked += new EventHandler(
                delegate(object sender, System.EventArgs e)
                {
                    this.IsFormLockedByAction = true;
                }
                );
        }
        #endregion

        #region Public events
        /// <summary>
        /// A subscriber can put its own WorkflowStateItem into the event's Output for each
        /// enumeration value; without one, a default item is built from the value.
        /// </summary>
        internal event EventHandler<GenericEventArgs<EnumValueItem, WorkflowStateItem>> CreateWorkflowStateItem;
        /// <summary>
        /// Raised on every assignment to WorkflowItems, including null.
        /// </summary>
        internal event EventHandler WorkflowItemsChanged;
        #endregion

        #region Public properties

        /// <summary>
        /// Set by InitializeWorkflow; IsFunctionalityRestrictedByLicence relies on it to tell an
        /// empty item list from one that was never loaded.
        /// </summary>
        public bool IsInitialized { get; private set; }

        protected WorkflowBusinessObject WorkflowBusinessObject
        {
            get { return workflowBusinessObject; }
        }

        private string WorkflowName { get; set; }

        public WorkflowStateItem[] WorkflowItems
        {
            get { return workflowItems; }
            private set
            {
                workflowItems = value;
                WorkflowItemsChanged?.Invoke(this, System.EventArgs.Empty);
            }
        }

        /// <summary>
        /// Assigning a different value runs OnWorkflowStateSelected, which can invoke actions or
        /// throw; assigning the same value does nothing.
        /// </summary>
        public Guid? SelectedStatusGuid
        {
            get { return selectedStatusGuid; }
            set
            {
                if (selectedStatusGuid == value)
                    return;
                selectedStatusGuid = value;
                OnWorkflowStateSelected();
            }
        }

        /// <summary>
        /// A real change purges the cache so nothing derived from the old status is reused;
        /// assigning the same value leaves the cache intact.
        /// </summary>
        public Guid? CurrentStatusGuid
        {
            get { return currentStatusGuid; }
            private set
            {
                if (currentStatusGuid == value)
                    return;

                currentStatusGuid = value;
                this.cache.PurgeCache();
            }
        }

        /// <summary>
        /// Gets a value indicating whether form is locked by some action.
        /// </summary>
        /// <value>
        /// <c>true</c> if form is locked; otherwise, <c>false</c>.
        /// </value>
        public bool IsFormLockedByAction
        {
            get;
            private set;
        }

        private string WorkflowStateFieldName { get; }

        /// <summary>
        /// The previous status is stored in a sibling field named by prefixing the state field, for
        /// example a state field StateGUID gives PrevStateGUID.
        /// </summary>
        private string PreviousStatusFieldName
        {
            get { return "Prev" + WorkflowStateFieldName; }
        }
        #endregion

        /// <summary>
        /// Resource key of the message format used when a DatabaseFieldIsNotEmpty requirement
        /// fails; derived classes can supply a different key.
        /// </summary>
        protected virtual string DatabaseFieldIsNotEmptyActionFailedMessage
        {
            get { return "ItemEmptyMessage"; }
        }

        #region Public methods
        /// <summary>
        /// Initializes the workflow and sets its internal field values.
        /// </summary>
        /// <param name="workflowName">Name of the workflow.</param>
        public void InitializeWorkflow(string workflowName = null)
        {
            //Set the state based on business object
            SetCurrentStatusFromBusinessObject();
            //Check the given type and from the type set proper workflow name.
            if (workflowName != null)
            {
                // An explicit name always wins; otherwise the name is resolved from the workflow
                // type field only when none is set yet, so a later call without arguments keeps
                // the earlier workflow.
                this.WorkflowName = workflowName;
            }
            else if (string.IsNullOrEmpty(this.WorkflowName))
            {
                var workflowBOTypeGuid = WorkflowBusinessObject.GetGuid(WorkflowBusinessObject.WorkflowTypeFieldName);

                if (workflowBOTypeGuid.HasValue)
                {
                    // Sets both WorkflowName and IsUsingFlows from the type's definition.
                    this.UpdateWorkflowInformation(workflowBOTypeGuid);
                }
            }
            // Runs after the status was read from the object, so the items are rated against the
            // stored current status.
            this.LoadWorkflowItems();
            this.IsInitialized = true;
        }

        /// <summary>
        /// A new item with no status gets the first active status preselected before the load
        /// actions run.
        /// </summary>
        public void OnAfterLoad()
        {
            SetEditValueToFirstActiveStatusIfNoStatusDefined();
            ExecuteActionsAfterLoad();
        }

        private void ExecuteActionsAfterLoad()
        {
            // The parent and child guids come from the stored previous and current status fields,
            // not from the in-memory selection.
            var parentStatusGuid = GetParentStatusGuid();
            var childStatusGuid = GetChildStatusGuid();
            // An item with no stored status has no flow or status actions to run on load.
            if (childStatusGuid == null) return;
            // Runs the OnLoad recurrent actions of earlier steps and then the OnLoad actions of
            // the current flow or status; the recurrent OnSaved actions follow.
            InvokeWorkflowActions(WorkflowBusinessObject, parentStatusGuid, childStatusGuid, ActionEventType.OnLoad);
            InvokePreviousActions(ActionEventType.OnSaved);
        }

        public void OnAfterRefresh()
        {
            ExecuteActionsAfterLoad();
        }

        protected virtual void OnWorkflowItemsLoaded()
        {
        }

        /// <summary>
        /// Runs the value-changed actions of the newly picked status, and does nothing when the
        /// selection is cleared or set back to the current status.
        /// </summary>
        protected virtual void OnWorkflowStateSelected()
        {
            if (SelectedStatusGuid == null)
            {
                return;
            }
            if (CurrentStatusGuid == SelectedStatusGuid)
            {
                return;
            }
            Guid? actionGuid;
            if (IsUsingFlows)
            {
                // In flow mode the action belongs to the flow from the current to the selected
                // status, which the cache resolves; with no such flow there is nothing to run.
                if (cache.CurrentFlowItemGuid == null)
                {
                    return;
                }
                actionGuid = BasicWorkflowManager.GetFlowAction(itemStore, cache.CurrentFlowItemGuid.Value);
            }
            else
            {
                actionGuid = BasicWorkflowManager.GetStatusAction(itemStore, SelectedStatusGuid.Value);
            }
            if (actionGuid == null) return;
            var actions = ActionHandler.GetActions(itemStore, actionGuid.Value, ActionEventType.OnValueChanged, false);
            if (actions.IsEmpty())
            {
                return;
            }
            // Statuses whose actions cannot be satisfied are rated Inactive by
            // GetWorkflowItemType, so a failure here means a status that was offered as selectable
            // could not run its actions, and it is raised rather than ignored.
            if (!actionsExecutor.InvokeActions(actions, ActionEventType.OnValueChanged))
            {
                throw new InvalidOperationException("Status should be not available when actions could not be satisfied");
            }
        }

        /// <summary>
        /// Returns true without checks when the status is unchanged; otherwise requirements are
        /// checked and, only on success, the status fields are written in the finally block.
        /// </summary>
        public virtual bool Validate(bool displayOptionalMessages)
        {
            if (!IsStatusChanged())
            {
                return true;
            }
            bool result = false;
            try
            {
                // Makes the choice to show or hide optional confirmation boxes visible to
                // ShowCanIgnoreActionFailedMessageBox during the checks; the finally block resets
                // it to null.
                this.displayOptionalMessages = displayOptionalMessages;
                var requirements = GetRequirementActionsToBeValidated();
                if (requirements.IsEmpty())
                {
                    // Assigning result before returning lets the finally block write the status
                    // fields even when there are no requirements.
                    return result = true;
                }
                List<Action> failedActions;
                // The boolean result is not used; the decision rests on the failed list, which can
                // hold several entries or stop early when the user cancels a prompt.
                CanSatisfyActions(requirements, out failedActions);
                // Only the first failed action is examined, and every path inside the loop returns
                // false.
                foreach (var failedAction in failedActions)
                {
                    var completionLevel = actionsExecutor.GetUserCompletionLevelForAction(failedAction);
                    // For the check methods, a CanIgnore failure only arises after the user
                    // declined the confirmation box, so no further message is shown.
                    if (completionLevel == CompletionLevel.CanIgnore)
                    {
                        return false;
                    }
                    var additionalMessage = GetFailedRequirementAdditionalMessage(failedAction, completionLevel);
                    if (!string.IsNullOrEmpty(additionalMessage))
                    {
                        // CannotIgnore failures produce no prompt during the checks, so this
                        // informational box is where the user learns why the save was blocked.
                        this.ShowCannotIgnoreActionFailedMessageBox(additionalMessage);
                    }
                    return false;
                }
                return result = true;
            }
            finally
            {
                if (result)
                {
                    // The old current status becomes the previous status and the selection becomes
                    // the new state; OnAfterSave later reads these two fields as the parent and
                    // child of the flow.
                    WorkflowBusinessObject.SetFieldValue(this.PreviousStatusFieldName, typeof(Guid), this.CurrentStatusGuid);
                    WorkflowBusinessObject.SetFieldValue(this.WorkflowStateFieldName, typeof(Guid), this.SelectedStatusGuid);
                }
                // Cleared whatever the outcome, including exceptions, so later prompts shown
                // outside Validate are never suppressed.
                this.displayOptionalMessages = null;
            }
        }

        public bool OnBeforeSave()
        {
            if (!IsStatusChanged())
            {
                return true;
            }
            var parentStatusGuid = GetParentStatusGuid();
            var childStatusGuid = GetChildStatusGuid();

            // Both fields empty means no status was ever set and nothing needs checking.
            if (parentStatusGuid == null && childStatusGuid == null)
            {
                return true;
            }

            // The previous and new status fields must differ after Validate; equal values would
            // describe a flow from a status to itself.
            if (parentStatusGuid == childStatusGuid)
            {
                throw new InvalidOperationException("Parent and child statuses cannot be equal");
            }

            return true;
        }

        protected internal virtual void OnAfterSave()
        {
            // Must be checked before the status is reread, because
            // SetCurrentStatusFromBusinessObject sets the selected status equal to the current
            // one, after which no change would be seen.
            if (!IsStatusChanged())
            {
                return;
            }
            // Makes the newly saved status the current one, which also purges the cache.
            this.SetCurrentStatusFromBusinessObject();

            var parentGuid = GetParentStatusGuid();
            var childGuid = GetChildStatusGuid();

            // Runs the OnSaved recurrent actions of earlier steps and then the OnSaved actions of
            // the flow just taken.
            InvokeWorkflowActions(this.WorkflowBusinessObject, parentGuid, childGuid, ActionEventType.OnSaved);

            // Records the change from parent to child for the current user; the child guid is
            // expected to be set once a change was saved.
            BasicWorkflowManager.WorkflowStatusChanged(this.itemStore, WorkflowBusinessObject, this.actionsExecutor.PermissionsManager.UserGuid, parentGuid, childGuid.Value);

            // Rerates the items against the new current status.
            LoadWorkflowItems();
        }

        /// <summary>
        /// Builds or refreshes the status items and their Current, Active or Inactive rating and
        /// clicked flag; with no workflow name the items become null.
        /// </summary>
        public void LoadWorkflowItems()
        {
            if (String.IsNullOrEmpty(this.WorkflowName))
            {
                this.WorkflowItems = null;
                this.currentWorkflowName = null;
                return;
            }

            var enumsManager = new EnumerationsManager(this.itemStore);
            var enumItems = enumsManager.LoadEnumeration(this.WorkflowName, onlyVisible: false, includeItemGuid: this.CurrentStatusGuid);
            // A missing enumeration is treated as an empty one, giving an empty item array rather
            // than null.
            if (enumItems == null) enumItems = new EnumValueItem[0];
            var isFunctionalityRestricted = this.IsFunctionalityRestrictedByLicence();
            // A rebuild happens when the workflow changed or the number of statuses differs; when
            // the names match, WorkflowItems was assigned alongside currentWorkflowName and is not
            // null, so Length is safe.
            if (!this.WorkflowName.Equals(this.currentWorkflowName) || this.WorkflowItems.Length != enumItems.Length)
            {
                var workflowStateItems = enumItems
                    .Select(x =>
                    {
                        var eventArgs = new GenericEventArgs<EnumValueItem, WorkflowStateItem>(x);
                        this.CreateWorkflowStateItem?.Invoke(this, eventArgs);

                        var workflowStateItem = eventArgs?.Output ?? new WorkflowStateItem(x);
                        workflowStateItem.WorkflowItemType = getWorkflowItemType(workflowStateItem, isFunctionalityRestricted);
                        // An item is shown as clicked only when it is the pending selection,
                        // differs from the current status and the licence does not restrict the
                        // workflow.
                        workflowStateItem.IsClicked = !isFunctionalityRestricted && x.ItemGuid.Equals(this.SelectedStatusGuid) && !SelectedStatusGuid.Equals(CurrentStatusGuid);

                        return workflowStateItem;
                    })
                    .ToArray();

                this.currentWorkflowName = this.WorkflowName;
                // Assigned after currentWorkflowName so that handlers of WorkflowItemsChanged see
                // both already updated.
                this.WorkflowItems = workflowStateItems;
            }
            else
            {
                // Same workflow and the same count: the existing item objects are kept and only
                // their rating and clicked flag are recomputed.
                foreach (var workflowItem in this.WorkflowItems)
                {
                    workflowItem.WorkflowItemType = getWorkflowItemType(workflowItem, isFunctionalityRestricted);
                    workflowItem.IsClicked = !isFunctionalityRestricted && workflowItem.StateGuid.Equals(this.SelectedStatusGuid) && !SelectedStatusGuid.Equals(CurrentStatusGuid);
                }
            }

            // Hook for derived classes, called after either branch.
            OnWorkflowItemsLoaded();

            // Under a licence restriction every item except the current status becomes Inactive,
            // so the user can view the status but not move it.
            WorkflowItemType getWorkflowItemType(WorkflowStateItem workflowStateItem, bool isRestricted)
            {
                var workflowItemType = this.GetWorkflowItemType(workflowStateItem);
                if (isRestricted && workflowItemType != WorkflowItemType.Current)
                {
                    return WorkflowItemType.Inactive;
                }
                return workflowItemType;
            }
        }
        /// <summary>
        /// Returns the statuses that are not Inactive, which includes the current one; an empty
        /// array when no items are loaded.
        /// </summary>
        public Guid[] GetAvailableWorkflowStatusesIdentifiers()
        {
            if (this.WorkflowItems == null)
            {
                return new Guid[0];
            }
            return this.WorkflowItems
                .Where(x => x.WorkflowItemType != WorkflowItemType.Inactive)
                .Select(x => x.StateGuid)
                .ToArray();
        }

        /// <summary>
        /// Called before the workflow type changes; returns false when the user keeps the existing
        /// history or the save fails, and true when there was nothing to reset or the reset was
        /// saved.
        /// </summary>
        public bool OnWorkflowParentTypeChanging()
        {
            var relationManager = new jalsaRen.Core.Data.RelationsManager(this.itemStore);
            var workflowHistoryIdentifiers = relationManager.GetRelatedItemIdentifiers(WorkflowBusinessObject.ItemGuid, "GENERAL", "WorkflowHistory", null);
            // Existing history is deleted only after the user confirms.
            if (!workflowHistoryIdentifiers.IsEmpty())
            {
                if (!this.CanBeWorkflowHistoryDeleted())
                {
                    return false;
                }
            }
            else if (WorkflowBusinessObject[WorkflowStateFieldName] == null && WorkflowBusinessObject[PreviousStatusFieldName] == null)
            {
                return true;
            }

            var repeater = new TransactionRepeater(this.itemStore);
            // History deletion, the reset and the save run in one transaction, so a failed save
            // does not leave the history deleted.
            return repeater.RunInTransaction(() =>
            {
                BasicWorkflowManager.DeleteWorkflowHistory(this.itemStore, workflowHistoryIdentifiers);

                // The reset also clears the form lock set by an earlier action.
                IsFormLockedByAction = false;
                this.workflowBusinessObject.ResetWorkflow();

                WorkflowBusinessObject.OnBeforeSave();
                return SaveItem(WorkflowBusinessObject);
            }, false);
        }

        internal void GetCurrentFlowParentAndChildStatuses(out Guid? parentStatusGuid, out Guid? childStatusGuid)
        {
            cache.GetCurrentFlowParentAndChildStatuses(out parentStatusGuid, out childStatusGuid);
        }

        /// <summary>
        /// With resetState the selection is cleared first, which makes OnWorkflowStateSelected
        /// return at once, and then the current status, which purges the cache.
        /// </summary>
        public void SetWorkflowParentType(Guid? typeGuid, bool resetState = true)
        {
            if (resetState)
            {
                this.SelectedStatusGuid = null;
                this.CurrentStatusGuid = null;
            }
            if (typeGuid.HasValue)
            {
                UpdateWorkflowInformation(typeGuid);
            }
            LoadWorkflowItems();
            // After switching the type, the first active status of the new workflow is preselected
            // when no status is current.
            this.SetEditValueToFirstActiveStatusIfNoStatusDefined();
        }

        internal bool IsWorkflowStatusVisited(Guid statusGuid)
        {
            return this.cache.PreviouslyUsedWorkflowStatesCache.Contains(statusGuid);
        }

        /// <summary>
        /// Asks the user, in the application's resource language, whether the workflow history may
        /// be deleted; only Yes allows it.
        /// </summary>
        protected virtual bool CanBeWorkflowHistoryDeleted()
        {
            return MessageBoxHelper.Ask(Core.Resources.StaticCachedResourceStringManager.GetResourceString(GetType().Assembly, "WARN_WORKFLOWCHANGE_DELETEHISTORY"),
                MessageBoxIcon.Question,
                MessageBoxDefaultButton.Button1) == DialogResult.Yes;
        }

        /// <summary>
        /// Default requirements come from the cache; derived classes can check a different set.
        /// </summary>
        protected virtual Action[] GetRequirementActionsToBeValidated()
        {
            return this.cache.CurrentRequirements;
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Saves the item; on a conflict the resolver is run and the save is retried, repeating
        /// until it succeeds, fails or the user declines to resolve.
        /// </summary>
        private bool SaveItem(OutlookItem item)
        {
            try
            {
                if (!itemStore.SaveItem(item))
                {
                    return false;
                }
            }
            catch (ItemConflictException)
            {
                if (!OutlookItemConflictHelper.OnResolveConflict(itemStore, item, null))
                {
                    return false;
                }
                return SaveItem(item);
            }

            return true;
        }

        /// <summary>
        /// Both null gives false; a null selection with a set current status gives true (the status
        /// is being cleared); otherwise the two guids are compared, so selected A with current null
        /// gives true.
        /// </summary>
        public bool IsStatusChanged()
        {
            if (SelectedStatusGuid == null && CurrentStatusGuid == null)
            {
                return false;
            }
            if (SelectedStatusGuid == null)
            {
                return true;
            }
            return !SelectedStatusGuid.Value.Equals(CurrentStatusGuid);
        }

        /// <summary>
        /// Only for items with loaded statuses and no current status; picks the first Active item,
        /// and setting SelectedStatusGuid runs its value-changed actions.
        /// </summary>
        protected virtual void SetEditValueToFirstActiveStatusIfNoStatusDefined()
        {
            if (this.WorkflowItems.IsEmpty())
            {
                return;
            }
            if (this.CurrentStatusGuid != null)
            {
                return;
            }
            var firstActiveItemOrDefault = WorkflowItems.FirstOrDefault(x => x.WorkflowItemType == WorkflowItemType.Active);
            if (firstActiveItemOrDefault == null)
            {
                return;
            }
            this.SelectedStatusGuid = firstActiveItemOrDefault.StateGuid;
            // Marked clicked directly because the items were rated before this selection was made.
            firstActiveItemOrDefault.IsClicked = true;
        }

        /// <summary>
        /// Reads the stored status into CurrentStatusGuid, or null when the state field name is
        /// empty or the field holds no value, and then drops any pending selection by making it
        /// equal to the current status.
        /// </summary>
        public void SetCurrentStatusFromBusinessObject()
        {
            if (!String.IsNullOrEmpty(this.WorkflowStateFieldName) && this.WorkflowBusinessObject[this.WorkflowStateFieldName] != null)
            {
                this.CurrentStatusGuid = GetChildStatusGuid();
            }
            else
            {
                this.CurrentStatusGuid = null;
            }
            this.SelectedStatusGuid = this.CurrentStatusGuid;
        }

        /// <summary>
        /// Checks run in a fixed order: the current status is always Current, then a read-only
        /// state field, a missing flow in flow mode and unsatisfiable actions each make the item
        /// Inactive, and anything else is Active.
        /// </summary>
        protected virtual WorkflowItemType GetWorkflowItemType(WorkflowStateItem workflowStateItem)
        {
            var guid = workflowStateItem.StateGuid;
            
            //Status already used.
            if (this.CurrentStatusGuid.HasValue)
            {
                //Return selected status identificator.
                if (this.CurrentStatusGuid.Equals(guid))
                {
                    return WorkflowItemType.Current;
                }
            }
            //Check if we are in state where all controls are in the read only state.
            if (this.WorkflowBusinessObject.IsFieldReadOnly(this.WorkflowStateFieldName))
            {
                return WorkflowItemType.Inactive;
            }
            //No flow between those statuses. 
            if (IsUsingFlows && !BasicWorkflowManager.IsStatusItemAvailable(this.itemStore, this.WorkflowName, CurrentStatusGuid, guid))
            {
                return WorkflowItemType.Inactive;
            }
            if (!HasPermissionToExecuteFlowActions(this.CurrentStatusGuid, guid))
            {
                return WorkflowItemType.Inactive;
            }
            return WorkflowItemType.Active;
        }

        /// <summary>
        /// Discards the details and returns only whether the workflow is restricted.
        /// </summary>
        private bool IsFunctionalityRestrictedByLicence()
        {
            LicenseRestriction restriction;
            jalsaRen.Core.Licence.Enumerations.Functionality functionality;
            int itemsCount;
            return IsFunctionalityRestrictedByLicence(out restriction, out functionality, out itemsCount);
        }

        /// <summary>
        /// Reports whether the licence restricts this workflow, with the triggering restriction,
        /// the functionality checked last and a count, where -1 means no count applies.
        /// </summary>
        internal bool IsFunctionalityRestrictedByLicence(out LicenseRestriction restriction, out Functionality functionality, out int itemsCount)
        {
            // Once initialized with no statuses there is nothing to restrict, so the licence is
            // not queried.
            if (IsInitialized && WorkflowItems.IsEmpty())
            {
                restriction = null;
                functionality = default(Functionality);
                itemsCount = -1;
                return false;
            }
            var folderName = Constants.EnumTypes.GetEnumTypeByFolderName(workflowBusinessObject.FolderName);
            var manager = new EnumerationsManager(itemStore);
            // The functionality assignment inside the call records which check ran, so the out
            // value names the restriction that returned true.
            if (this.itemStore.UserLicenseHelper.IsFunctionalityRestrictedByLoadedLicense(functionality = jalsaRen.Core.Licence.Enumerations.Functionality.WorkflowStateRestriction, out restriction) && restriction.IsLimiting)
            {
                // Non-system values of the folder's enumeration are counted against the limit; for
                // example with a limit of 5 and 6 custom statuses the workflow is restricted and
                // itemsCount is 6.
                itemsCount = manager.LoadEnumeration(folderName, onlyVisible: false).Count(x => !x.IsSystem);
                if (itemsCount > restriction.CurrentLimit)
                {
                    return true;
                }
            }
            var itemTypeGuid = this.GetItemTypeGuid();
            if (itemTypeGuid != null)
            {
                EnumValueItem enumValue;
                // An item type that cannot be found or is hidden restricts the workflow;
                // restriction is cleared while functionality keeps the state-restriction value set
                // above.
                if (!manager.TryGetEnumValueItem(itemTypeGuid.Value, out enumValue) || !enumValue.Visible)
                {
                    itemsCount = -1;
                    restriction = null;
                    return true;
                }
            }


            int workflowCount;
            int topCount;
            // Fills the number of custom workflow definitions and a second count used for the
            // advanced check below.
            BasicWorkflowManager.GetCustomWorkflowDefinitionsCount(folderName, this.itemStore, out workflowCount, out topCount);

            if (this.itemStore.UserLicenseHelper.IsFunctionalityRestrictedByLoadedLicense(functionality = Functionality.WorkflowBasicDefinitions, out restriction))
            {
                // A non-limiting restriction forbids any custom definition, so one definition is
                // enough; a limiting one compares counts, for example limit 2 and 3 definitions
                // gives true with itemsCount 3.
                if ((!restriction.IsLimiting && workflowCount > 0) || workflowCount > restriction.CurrentLimit)
                {
                    itemsCount = restriction.IsLimiting ? workflowCount : -1;
                    return true;
                }
            }

            if (this.itemStore.UserLicenseHelper.IsFunctionalityRestrictedByLoadedLicense(functionality = Functionality.WorkflowAdvancedDefinitions, out restriction))
            {
                // Same rule as the basic check, applied to topCount.
                if ((!restriction.IsLimiting && topCount > 0) || topCount > restriction.CurrentLimit)
                {
                    itemsCount = restriction.IsLimiting ? topCount : -1;
                    return true;
                }
            }
            
            itemsCount = -1;
            return false;
        }

        /// <summary>
        /// Treats the item as new when the store has no item with its guid in its folder.
        /// </summary>
        protected virtual bool IsItemNew()
        {
            return !this.itemStore.ItemExists(this.WorkflowBusinessObject.ItemGuid, this.WorkflowBusinessObject.FolderName);
        }

        private void UpdateWorkflowInformation(Guid? typeGuid)
        {
            bool isUsingFlows;
            // The workflow type decides both the enumeration holding the statuses and whether
            // flows are used.
            this.WorkflowName = BasicWorkflowManager.GetWorkFlowName(this.itemStore, typeGuid.Value, out isUsingFlows);
            IsUsingFlows = isUsingFlows;
        }


        /// <summary>
        /// Previous status read from the business object's Prev field; it is the parent of the
        /// flow.
        /// </summary>
        internal Guid? GetParentStatusGuid()
        {
            return this.WorkflowBusinessObject.GetGuid(PreviousStatusFieldName);
        }

        /// <summary>
        /// Current status read from the business object's state field; it is the child of the flow.
        /// </summary>
        internal Guid? GetChildStatusGuid()
        {
            return this.WorkflowBusinessObject.GetGuid(WorkflowStateFieldName);
        }

        /// <summary>
        /// Reads the item type from the folder's item type system field; derived classes can supply
        /// another source.
        /// </summary>
        protected virtual Guid? GetItemTypeGuid()
        {
            return this.WorkflowBusinessObject.GetGuid(CommonSystemFields.GetItemTypeFieldName(WorkflowBusinessObject.FolderName));
        }

        /// <summary>
        /// A null status is shown as "Initial"; any other status is read from its EnumValues item,
        /// in the column named by the two-letter language code, for example "en".
        /// </summary>
        private string GetStatusDisplayName(Guid? statusGuid)
        {
            var languageCode = ApplicationSettings.TwoLetterLangCode;
            if (statusGuid == null)
            {
                return "Initial";
            }
            return Convert.ToString(itemStore.LoadItem(statusGuid.Value, "EnumValues")[languageCode]);
        }

        /// <summary>
        /// The role guid is not needed here, only whether the current user delegates the task.
        /// </summary>
        private bool IsTaskDelegatorCurrentUser(string taskFrom)
        {
            Guid roleGuid;
            return this.actionsExecutor.IsTaskDelegatorCurrentUser(taskFrom, out roleGuid);
        }

        #endregion

        #region Methods taken from ActionsHandler
        /// <summary>
        /// Gets the Mandatory/Optional/None from Workflow Actions by specific fieldName
        /// </summary>
        /// <param name="fieldName">fieldName (ignore if null)</param>
        /// <returns>Mandatory/Optional/None</returns>
        public ColumnMandatoryType GetFieldColumnMandatoryTypeByFromWorkflowRequirements(string fieldName)
        {
			// Combines the stricter mandatory level for a field over current and recurrent
			// requirements; only DatabaseFieldIsNotEmpty actions for that field count, so any
			// other field stays None.
			var result = ColumnMandatoryType.None;
            if (this.cache.CurrentRequirements.IsEmpty() && this.cache.RecurrentRequirements.IsEmpty())
            {
                return result;
            }
            
			foreach (var action in this.cache.CurrentRequirements)
			{
                result = ColumnPermissions.GetStricterMandatoryType(this.GetColumnMandatoryTypeFromAction(action, fieldName), result);
			}
            
			if (this.cache.RecurrentRequirements.IsEmpty())
			{
				return result;
			}
			
			foreach (var action in this.cache.RecurrentRequirements)
			{
				result = ColumnPermissions.GetStricterMandatoryType(this.GetColumnMandatoryTypeFromAction(action, fieldName), result);
			}
			
			return result;
        }
		
        /// <summary>
        /// Maps a requirement to a field's mandatory level: DoNothing gives None, CanIgnore gives
        /// Optional and any other level gives Mandatory.
        /// </summary>
        private ColumnMandatoryType GetColumnMandatoryTypeFromAction(Action action, string fieldName)
        {
            if (action.Type != "DatabaseFieldIsNotEmpty")
            {
                return ColumnMandatoryType.None;
            }

			if(action.FieldName != fieldName)
			{
				return ColumnMandatoryType.None;
			}
			
            var completionLevel = this.actionsExecutor.GetUserCompletionLevelForAction(action);
            if (completionLevel == CompletionLevel.DoNothing)
            {
                return ColumnMandatoryType.None;
            }
            return completionLevel == CompletionLevel.CanIgnore ? ColumnMandatoryType.Optional : ColumnMandatoryType.Mandatory;
        }

        /// <summary>
        /// Decides whether moving from the parent to the child status is allowed by checking
        /// whether the user can satisfy that step's value-changed and saved actions; no step, no
        /// action item or no actions means allowed.
        /// </summary>
        private bool HasPermissionToExecuteFlowActions(Guid? parentStatusGuid, Guid? childStatusGuid)
        {
            // With no target status there is nothing to check in status mode, nor in flow mode
            // when there is also no parent.
            if (childStatusGuid == null && (!IsUsingFlows || parentStatusGuid == null))
            {
                return true;
            }
            Guid? actionGuid;
            if (IsUsingFlows)
            {
                // No flow between the two statuses counts as allowed here; GetWorkflowItemType has
                // already rejected missing flows before calling this.
                var identificator = BasicWorkflowManager.GetFlowItemIdentificator(this.itemStore, parentStatusGuid, childStatusGuid.Value);
                if (identificator == null)
                {
                    return true;
                }
                actionGuid = BasicWorkflowManager.GetFlowAction(this.itemStore, identificator.ItemGuid);
            }
            else
            {
                actionGuid = BasicWorkflowManager.GetStatusAction(this.itemStore, childStatusGuid.Value);
            }
            if (actionGuid == null)
            {
                return true;
            }
            // Both value-changed and saved actions are checked, so a status is offered only if its
            // later saved actions can also be satisfied.
            var actionsToComplete = ActionHandler.GetActions(itemStore, actionGuid.Value, ActionEventType.OnValueChanged | ActionEventType.OnSaved, false);
            return CanSatisfyActions(actionsToComplete);
        }

        private bool CanSatisfyActions(IEnumerable<Action> actionsToComplete)
        {
            List<Action> failedActions;
            return this.CanSatisfyActions(actionsToComplete, out failedActions);
        }
        /// <summary>
        /// Checks each action at the user's completion level; DoNothing actions are skipped,
        /// failures are collected, and a user cancel stops the loop with false and the cancelled
        /// action as the last entry in the list.
        /// </summary>
        public bool CanSatisfyActions(IEnumerable<Action> actionsToComplete, out List<Action> failedActions)
        {
            failedActions = new List<Action>();
            foreach (var action in actionsToComplete)
            {
                var completionLevel = this.actionsExecutor.GetUserCompletionLevelForAction(action);
                bool canceledByUser;
                if (completionLevel != CompletionLevel.DoNothing && !CanSatisfyAction(action, completionLevel, out canceledByUser))
                {
                    failedActions.Add(action);
                    if (canceledByUser) return false;
                }
            }
            // True only when no action failed.
            return failedActions.Count() == 0;

        }

        /// <summary>
        /// Decides per action type whether it can be completed; unknown types always pass, and only
        /// the check types can prompt the user and set canceledByUser.
        /// </summary>
        protected virtual bool CanSatisfyAction(Action action, CompletionLevel completionLevel, out bool canceledByUser)
        {
            canceledByUser = false;
            switch (action.Type)
            {
                case "SetFieldValue":
                    // An action with no target field passes; otherwise the target field must be
                    // editable.
                    return action.DatabaseFieldToUpdate == null || !WorkflowBusinessObject.IsFieldReadOnly(action.DatabaseFieldToUpdate);
                case "WriteJournalEntry":
                    return this.actionsExecutor.PermissionsManager.CanCreateItemsInModule("Journal");
                case "SetItemOwner":
                    return !WorkflowBusinessObject.IsFieldReadOnly("OwnerGUID");
                case "CreateTask":
                    // The Tasks permission matters only when the task window opens at once for a
                    // user who delegates the task; otherwise the task is created without it.
                    if (action.TaskWindowOpenWhenPossible && IsTaskDelegatorCurrentUser(action.TaskFrom))
                    {
                        if (!this.actionsExecutor.PermissionsManager.CanCreateItemsInModule("Tasks"))
                            return false;
                    }

                    return true;
                case "CheckPresenceOfRelation":
                    return CheckPresenceOfRelation(action, completionLevel, out canceledByUser);
                case "DatabaseFieldIsNotEmpty":
                    return CheckDatabaseFieldIsNotEmpty(action.FieldName, completionLevel, out canceledByUser);
                case "AreEqual":
                    return CheckAreEqual(action, completionLevel, out canceledByUser);
                default:
                    return true;
            }
        }

        /// <summary>
        /// Flow mode only; returns the value-changed requirements of the flow's action, or an empty
        /// array after logging when the flow has no action item.
        /// </summary>
        internal Action[] GetFlowRequirements(Guid flowItemGuid)
        {
            if (!IsUsingFlows)
            {
                throw new InvalidOperationException("GetFlowRequirements should not be called when workflow is not using flow.");
            }

            var actionGuid = BasicWorkflowManager.GetFlowAction(this.itemStore, flowItemGuid);
            if (actionGuid != null)
            {
                return ActionHandler.GetRequirements(this.itemStore, actionGuid.Value, ActionEventType.OnValueChanged, false);
            }

            Logger.LogError(string.Format("Action item for flow {0} was not found.", flowItemGuid));

            return new Action[0];
        }
        /// <summary>
        /// Status mode only; returns the value-changed requirements of the status's action, or an
        /// empty array when the status has none.
        /// </summary>
        internal Action[] GetStatusRequirements(Guid currentStatusGuid)
        {
            if (IsUsingFlows)
            {
                throw new InvalidOperationException("GetStatusRequirements should not be called when workflow is using flow.");
            }

            Guid? actionGuid = BasicWorkflowManager.GetStatusAction(this.itemStore, currentStatusGuid);
            if (actionGuid == null)
            {
                return new Action[0];
            }
            return ActionHandler.GetRequirements(this.itemStore, actionGuid.Value, ActionEventType.OnValueChanged, false);
        }

        /// <summary>
        /// Collects the recurrent OnSaved actions of every earlier step into one array; with no
        /// earlier steps the result is empty, never null.
        /// </summary>
        internal Action[] GetRecurrentActions()
        {
			Action[] result = null;

			var prevActions = BasicWorkflowManager.GetPreviousActions(this.itemStore, this.WorkflowBusinessObject.ItemGuid, IsUsingFlows);
			if (prevActions != null)
            {
				 result = prevActions.SelectMany(actionGuid => GetRecurrentActions(actionGuid, ActionEventType.OnSaved)).ToArray();
            }

            if (result == null)
                result = new Action[0];

            return result;
        }

        /// <summary>
        /// Runs the recurrent actions of every earlier step for the given event; the results of
        /// each InvokeActions call are not inspected, so it returns true on every path.
        /// </summary>
        private bool InvokePreviousActions(ActionEventType eventType)
        {
            var actionGuids = BasicWorkflowManager.GetPreviousActions(this.itemStore, WorkflowBusinessObject.ItemGuid, this.IsUsingFlows);
            if (actionGuids == null)
            {
                return true;
            }

            foreach (var actionGuid in actionGuids)
            {
                var actions = GetRecurrentActions(actionGuid, eventType);
                actionsExecutor.InvokeActions(actions, eventType);
            }
            return true;
        }
        /// <summary>
        /// Runs the earlier steps' recurrent actions first, then the actions of the flow or status
        /// for this event; it returns the second call's result, or true when there is no action
        /// item.
        /// </summary>
        private bool InvokeWorkflowActions(OutlookItem item, Guid? parentStatusGuid, Guid? childStatusGuid, ActionEventType eventType)
        {

            if (item == null)
                throw new ArgumentNullException("item");
            if (!this.InvokePreviousActions(eventType))
                return false;
            Guid? itemGuid = null;
            if (this.IsUsingFlows)
            {
                // In flow mode the flow is looked up from parent to child; no flow means only the
                // recurrent actions run.
                var flowIdentifier = BasicWorkflowManager.GetFlowItemIdentificator(this.itemStore, parentStatusGuid, childStatusGuid.Value);
                if (flowIdentifier != null)
                    itemGuid = BasicWorkflowManager.GetFlowAction(this.itemStore, flowIdentifier.ItemGuid);
            }
            else if (childStatusGuid.HasValue)
                itemGuid = BasicWorkflowManager.GetStatusAction(this.itemStore, childStatusGuid.Value);

            if (itemGuid != null)
            {
                var actions = GetWorkflowActions(itemGuid.Value, parentStatusGuid, childStatusGuid, eventType);
                return actionsExecutor.InvokeActions(actions, eventType);
            }

            return true;
        }

        /// <summary>
        /// Loads the event's actions and fills the status placeholders in journal text, for example
        /// "From $PREVIOUSSTATUS$ to $CURRENTSTATUS$" with no parent becomes "From Initial to"
        /// followed by the new status name.
        /// </summary>
        private Action[] GetWorkflowActions(Guid itemGuid, Guid? parentStatusGuid, Guid? childStatusGuid, ActionEventType eventType)
        {
            var actions = ActionHandler.GetActions(this.itemStore, itemGuid, eventType, false);
            // Both names are loaded once and reused for every action.
            var parentStatusNameValue = this.GetStatusDisplayName(parentStatusGuid);
            var childStatusNameValue = this.GetStatusDisplayName(childStatusGuid);
            foreach (var action in actions)
            {
                if (action.JournalEntryDescription != null)
                {
                    action.JournalEntryDescription = action.JournalEntryDescription
                                                                .Replace("$CURRENTSTATUS$", childStatusNameValue)
                                                                .Replace("$PREVIOUSSTATUS$", parentStatusNameValue);
                }
                if (action.JournalEntrySubject != null)
                {
                    action.JournalEntrySubject = action.JournalEntrySubject
                                                    .Replace("$CURRENTSTATUS$", childStatusNameValue)
                                                    .Replace("$PREVIOUSSTATUS$", parentStatusNameValue);
                }
            }
            return actions;
        }

        /// <summary>
        /// The true flag loads the recurrent variant of the action item's actions.
        /// </summary>
        private Action[] GetRecurrentActions(Guid itemGuid, ActionEventType eventType)
        {
            return ActionHandler.GetActions(this.itemStore, itemGuid, eventType, true);
        }

        /// <summary>
        /// Looks up the user's completion level for the action and builds its failure message.
        /// </summary>
        internal string GetFailedRequirementAdditionalMessage(Action failedAction)
        {
            CompletionLevel completionLevel = this.actionsExecutor.GetUserCompletionLevelForAction(failedAction);
            return this.GetFailedRequirementAdditionalMessage(failedAction, completionLevel);
        }

        /// <summary>
        /// Builds the user-facing reason a requirement failed; a message that is a system variable
        /// is translated through the form's resources, and other action types give null.
        /// </summary>
        private string GetFailedRequirementAdditionalMessage(Action failedAction, CompletionLevel completionLevel)
        {
            string message = null;
            switch (failedAction.Type)
            {
                case "DatabaseFieldIsNotEmpty":

                    // The resource format receives the raw field name as its argument.
                    message = string.Format(this.GetSystemResourceString(this.DatabaseFieldIsNotEmptyActionFailedMessage), failedAction.FieldName);
                    break;
                case "CheckPresenceOfRelation":
                    message = failedAction.EmptyMessage;
                    var emptyMessageVariable = SystemVariableTranslator.StringToVariable(failedAction.EmptyMessage);
                    if (emptyMessageVariable != null)
                    {
                        message = this.actionsExecutor.GetFormResourceString(emptyMessageVariable);
                    }
                    break;
                case "AreEqual":
                    message = failedAction.NotEqualMessage;
                    var notEqualMessageVariable = SystemVariableTranslator.StringToVariable(failedAction.NotEqualMessage);
                    if (notEqualMessageVariable != null)
                    {
                        message = this.actionsExecutor.GetFormResourceString(notEqualMessageVariable);
                    }
                    break;
            }
            return message;
        }

        /// <summary>
        /// Shows the can ignore action failed message box.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <returns>
        /// <c>True</c> if the message box result was yes.
        /// </returns>
        protected virtual bool ShowCanIgnoreActionFailedMessageBox(string message)
        {
            if(this.displayOptionalMessages != null && !(bool)this.displayOptionalMessages)
            {
                return true;
            }
            return this.DoShowCanIgnoreActionFailedMessageBox(message);
        }

        ///<summary>
        ///The function to show MessageBox
        ///</summary>
        protected virtual bool DoShowCanIgnoreActionFailedMessageBox(string message)
        {
            // Only Yes counts as continuing; any other answer cancels.
            return MessageBoxHelper.Ask(message, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes;
        }

        /// <summary>
        /// Shows the cannot ignore action failed message box.
        /// </summary>
        /// <param name="message">The message.</param>
        protected virtual void ShowCannotIgnoreActionFailedMessageBox(string message)
        {
            MessageBoxHelper.Inform(message, MessageBoxButtons.OK);
        }


        private string GetSystemResourceString(string resourceKey)
        {
            return ResourceManager.GetResourceString(resourceKey);
        }
        #endregion

        #region Methods taken from BaseHandler of the Task form
        /// <summary>
        /// Determines whether the specified field name has value.
        /// </summary>
        /// <param name="fieldName">Name of the field.</param>
        /// <returns>
        /// <c>True</c> if the specified field name has value.
        /// </returns>
        protected virtual bool IsFieldValueSet(string fieldName)
        {
            return this.WorkflowBusinessObject.IsValueSet(fieldName);
        }

        /// <summary>
        /// Determines whether this instance exists relation.
        /// </summary>
        /// <param name="folderName">Name of the related table.</param>
        /// <param name="fieldsConditions">Name of the field of related item.</param>
        /// <param name="relationType">Type of the relation. Note: if relationType is specified, the function checks if an existing relation of given type (LINKTYPE) or folder(LINKFOLDER) exists.</param>
        /// <returns>
        /// <c>True</c> if this instance exists relation.
        /// </returns>
        protected virtual bool ExistsRelation(string folderName, KeyValuePair<string, string>[] fieldsConditions, string relationType = null)
        {
            var queryFilter = this.BuildRelatedTableFieldsConditionsFilter(folderName, fieldsConditions);
            var relationManager = new jalsaRen.Core.Data.RelationsManager(this.itemStore);

            // Without a relation type any relation into the folder counts; with one, only
            // relations of that type are searched.
            var identifiers = string.IsNullOrEmpty(relationType) ?
                    relationManager.GetAnyRelatedItemVersions(this.WorkflowBusinessObject.ItemGuid, folderName, queryFilter) :
                    relationManager.GetRelatedItemVersions(this.WorkflowBusinessObject.ItemGuid, folderName, relationType, queryFilter, null, false);

            return !identifiers.IsEmpty();
        }

        /// <summary>
        /// A single related field and value takes precedence; otherwise the condition string is
        /// parsed into field and parameter pairs whose values are resolved through the actions
        /// executor, and null is returned when nothing was parsed.
        /// </summary>
        private KeyValuePair<string, string>[] GetRelatedTableFieldConditions(Action action)
        {
            if (!string.IsNullOrEmpty(action.RelatedField))
            {
                return new[] { new KeyValuePair<string, string>(action.RelatedField, action.RelatedFieldValue) };
            }

            var conditions = new List<KeyValuePair<string, string>>();

            var keyValueSequenceTranslator = new KeyValueSequenceBuilder();
            IDictionary<string, string> dictionary = keyValueSequenceTranslator.ParseKeyValueSequence(action.RelatedConditions);

            if (dictionary == null || dictionary.Count == 0)
                return null;

            foreach (var fieldName in dictionary.Keys)
            {
                // Values can be parameters, so each is resolved against the current form before it
                // is used in the filter.
                var fieldValue = this.actionsExecutor.GetParameterValue(dictionary[fieldName]);

                conditions.Add(new KeyValuePair<string, string>(fieldName, fieldValue));
            }

            return conditions.ToArray();
        }

        /// <summary>
        /// Checks the presence of relation.
        /// </summary>
        /// <param name="action">The relation to check.</param>
        /// <param name="canceledByUser">True if someone select Cancel to break release proccess.</param>
        /// <param name="completionLevel">The workflow completion level</param>
        /// <returns>
        /// <c>True</c> if the action succeeds.
        /// </returns>
        protected virtual bool CheckPresenceOfRelation(Action action, CompletionLevel completionLevel, out bool canceledByUser)
        {
            canceledByUser = false;

            var fieldsConditions = this.GetRelatedTableFieldConditions(action);
            if (this.ExistsRelation(action.RelatedTable, fieldsConditions, action.RelationType))
            {
                return true;
            }

            if (completionLevel == CompletionLevel.CannotIgnore)
            {
                return false;
            }


            var emptyMessage = action.EmptyMessage;
            var emptyMessageVariable = SystemVariableTranslator.StringToVariable(action.EmptyMessage);
            if (emptyMessageVariable != null)
            {
                emptyMessage = this.actionsExecutor.GetFormResourceString(emptyMessageVariable);
            }

            // The action's own message is followed by a shared second sentence from the system
            // resources.
            var message = emptyMessage + " " + this.GetSystemResourceString("ItemEmptyConfirmMessage_Part2");

            if (!this.ShowCanIgnoreActionFailedMessageBox(message))
            {
                canceledByUser = true;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks the database field is not empty.
        /// </summary>
        /// <param name="fieldName">Name of the field.</param>
        /// <param name="canceledByUser">True if someone select Cancel to break release proccess.</param>
        /// <param name="completionLevel">The workflow completion level</param>
        /// <returns>
        /// <c>True</c> if the action succeeds.
        /// </returns>
        protected virtual bool CheckDatabaseFieldIsNotEmpty(string fieldName, CompletionLevel completionLevel, out bool canceledByUser)
        {
            canceledByUser = false;
            if (this.IsFieldValueSet(fieldName))
            {
                return true;
            }
            // GetFieldControlTranslation returns the field name when no column is found, so only a
            // column with a null caption skips the check.
            if (this.GetFieldControlTranslation(fieldName) == null)
            {
                return true;
            }
            if (completionLevel == CompletionLevel.CannotIgnore)
            {
                return false;
            }
            var message = string.Format(this.GetSystemResourceString("ItemEmptyConfirmMessage"), fieldName);
            if (!this.ShowCanIgnoreActionFailedMessageBox(message))
            {
                canceledByUser = true;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Checks if values of fields are equal.
        /// </summary>
        /// <param name="action">The action to check</param>
        /// <param name="canceledByUser">True if someone select Cancel to break release proccess.</param>
        /// <param name="completionLevel">The workflow completion level</param>
        /// <returns>
        /// <c>True</c> if the action succeeds.
        /// </returns>
        protected virtual bool CheckAreEqual(Action action, CompletionLevel completionLevel, out bool canceledByUser)
        {
            canceledByUser = false;

            var expectedValue = this.actionsExecutor.GetParameterValue(action.ExpectedValue);
            var actualValue = this.actionsExecutor.GetParameterValue(action.ActualValue);
            if (string.Equals(expectedValue, actualValue))
            {
                return true;
            }

            if (completionLevel == CompletionLevel.CannotIgnore)
            {
                return false;
            }

            var notEqualMessage = action.NotEqualMessage;
            var notEqualMessageVariable = SystemVariableTranslator.StringToVariable(action.NotEqualMessage);
            if (notEqualMessageVariable != null)
            {
                notEqualMessage = this.actionsExecutor.GetFormResourceString(notEqualMessageVariable);
            }
            // The not-equal message is placed into the confirm message format from the system
            // resources.
            if (!this.ShowCanIgnoreActionFailedMessageBox(string.Format(this.GetSystemResourceString("CONFIRM_MESSAGE"), notEqualMessage)))
            {
                canceledByUser = true;
                return false;
            }

            return true;
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Builds the related table fields conditions filter.
        /// </summary>
        /// <param name="relatedTable">The related table.</param>
        /// <param name="fieldsConditions">The fields conditions.</param>
        private string BuildRelatedTableFieldsConditionsFilter(string relatedTable, KeyValuePair<string, string>[] fieldsConditions)
        {
            if (fieldsConditions.IsEmpty())
            {
                return null;
            }
            var stringBuilder = new StringBuilder();
            foreach (var fieldConditions in fieldsConditions)
            {
                stringBuilder.AppendFormat("{0}.{1} = '{2}' AND ", relatedTable, fieldConditions.Key, Utility.EscapeStringForSQLQuery(fieldConditions.Value));
            }
            if (stringBuilder.Length > 0)
            {
                // Removes the last "AND " from the trailing " AND ", leaving a single space at the
                // end; for one condition "T.A = 'x' AND " becomes "T.A = 'x' ".
                stringBuilder.Remove(stringBuilder.Length - 4, 4);
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Returns the column caption from the folder's default view, or the field name itself when
        /// no column of that name exists.
        /// </summary>
        private string GetFieldControlTranslation(string fieldName)
        {
            var tableColumn = Core.Modules.ModuleManager.GetTableDefinition(this.itemStore, WorkflowBusinessObject.FolderName).DefaultView.GetColumn(fieldName);
            if (tableColumn == null)
            {
                return fieldName;
            }
            return tableColumn.Caption;
        }
        #endregion
    }
}
