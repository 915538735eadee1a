/*
 * Adds workflow state handling to a business object by handing nearly every workflow question to a
 * WorkflowExecutor. The executor is built when the base class asks for an actions executor. Over
 * an item store it is a plain WorkflowExecutor; over a form container it is an
 * OutlookFormWorkflowExecutor. Both get the same actions executor that is returned to the base.
 * Validation and change notifications for the state and type fields are routed to the executor
 * unless it is the form variant. OnAfterLoad calls InitializeWorkflow, and the state and type
 * checks call CheckWorkflowExecutorInitializedStatus, which throws while the executor reports it
 * is not initialized.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Permissions;
using jalsaRen.Core.Events;
using jalsaRen.Core.Exceptions;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI.Workflow;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Licence.Enumerations;
using jalsaRen.Core.Licence.Restrictions;
using jalsaRen.Core.Modules;
using jalsaRen.Core.Workflow;
using jalsaRen.Core.Xml.Actions;

namespace jalsaRen.Core.GUI.Data.BusinessObjects
{ 
    [Serializable]
    public class WorkflowBusinessObject:BusinessObject
    {
        protected WorkflowBusinessObject()
        {
        }

		public WorkflowBusinessObject(IOutlookItemContainer outlookItemContainer):base(outlookItemContainer)
		{
		}

        public WorkflowBusinessObject(IUserLicenseLocalItemStore itemStore)
            : base(itemStore)
        {
        }

        public WorkflowBusinessObject(Guid itemGuid, string folderName, IOutlookItemContainer outlookItemContainer)
            : base(itemGuid, folderName, outlookItemContainer)
        {
        }

        public WorkflowBusinessObject(Guid itemGuid, string folderName, IUserLicenseLocalItemStore itemStore)
            : base(itemGuid, folderName, itemStore)
        {        
        }

        /// <summary>
        /// CreateWorkflowStateItem is re-raised with this object as sender, while
        /// WorkflowItemsChanged keeps the executor's sender.
        /// </summary>
        public event EventHandler<GenericEventArgs<EnumValueItem, WorkflowStateItem>> CreateWorkflowStateItem;
        public event EventHandler WorkflowItemsChanged;

        /// <summary>
        /// Backing field for WorkflowExecutor; the property setter keeps this object's handlers
        /// attached to whichever executor it holds.
        /// </summary>
        WorkflowExecutor workflowExecutor;
        protected WorkflowExecutor WorkflowExecutor
        {
            get { return workflowExecutor; }
            private set
            {
                // Assigning the same executor again returns early, so its events are not
                // subscribed twice.
                if (workflowExecutor == value)
                    return;

                // Detaching from the previous executor stops it from raising events through this
                // object after it has been replaced.
                if (workflowExecutor != null)
                {
                    workflowExecutor.CreateWorkflowStateItem -= OnCreateWorkflowStateItem;
                    workflowExecutor.WorkflowItemsChanged -= OnWorkflowItemsChanged;
                }

                workflowExecutor = value;
                // The new value must be non-null, because its events are subscribed right away.
                workflowExecutor.CreateWorkflowStateItem += OnCreateWorkflowStateItem;
                workflowExecutor.WorkflowItemsChanged += OnWorkflowItemsChanged;
            }
        }

        /// <summary>
        /// Forwards the executor's sender and arguments unchanged.
        /// </summary>
        void OnWorkflowItemsChanged(object sender, System.EventArgs e)
        {
            if (WorkflowItemsChanged != null)
                WorkflowItemsChanged(sender, e);
        }

        /// <summary>
        /// Passes this business object as sender, so subscribers see the item rather than the
        /// executor.
        /// </summary>
        void OnCreateWorkflowStateItem(object sender, GenericEventArgs<EnumValueItem, WorkflowStateItem> e)
        {
            if (CreateWorkflowStateItem != null)
                CreateWorkflowStateItem(this, e);
        }

        /// <summary>
        /// A non-empty name makes WorkflowTypeFieldName return null, which turns off every
        /// type-field path in this class.
        /// </summary>
        public virtual string WorkflowName { get { return null; } }

        public Guid? SelectedStatusGuid
        {
            get { return WorkflowExecutor.SelectedStatusGuid; }
            set
            {
                // A WorkflowDefinitionException is logged and swallowed, so the caller gets no
                // error and the executor keeps whatever selection it holds; other exceptions
                // propagate.
                try
                {
                    WorkflowExecutor.SelectedStatusGuid = value;
                }
                catch (WorkflowDefinitionException ex)
                {
                    Logger.LogError("Workflow actions definition is corrupted.", ex);
                }
            }
        }

        internal bool IsWorkflowStatusVisited(Guid statusGuid)
        {
            return this.WorkflowExecutor.IsWorkflowStatusVisited(statusGuid);
        }

        public Guid? CurrentStatusGuid
        {
            get { return WorkflowExecutor.CurrentStatusGuid; }
        }

        public WorkflowStateItem[] WorkflowItems
        {
            get { return WorkflowExecutor.WorkflowItems; }
        }

        /// <summary>
        /// When true, GetFieldMandatoryType returns the base result without asking the executor for
        /// workflow requirements.
        /// </summary>
        protected virtual bool SuppressDatabaseFieldIsNotEmptyActionOnMandatoryRuleCheck
        {
            get { return false; }
        }

        /// <summary>
        /// The actions executor is created first because the workflow executor is built around that
        /// same instance, and the instance is also returned to the base.
        /// </summary>
        protected sealed override ActionsExecutor CreateActionsExecutor(IUserLicenseLocalItemStore itemStore)
        {
            var actionsExecutor = CreateInternalActionsExecutor(itemStore);
            this.WorkflowExecutor = CreateWorkflowExecutor(itemStore, actionsExecutor);

            return actionsExecutor;
        }

        /// <summary>
        /// The form path always uses the base form actions executor and has no subclass hook,
        /// unlike the item-store path.
        /// </summary>
        protected sealed override ActionsExecutor CreateFormActionsExecutor(IOutlookItemContainer outlookItemContainer)
        {
            var actionsExecutor = base.CreateFormActionsExecutor(outlookItemContainer);
            this.WorkflowExecutor = CreateWorkflowExecutor(outlookItemContainer, actionsExecutor);

            return actionsExecutor;
        }

        /// <summary>
        /// Subclasses can override this to supply a different actions executor on the item-store
        /// path; the workflow executor then wraps that one.
        /// </summary>
        protected virtual ActionsExecutor CreateInternalActionsExecutor(IUserLicenseLocalItemStore itemStore)
        {
            return base.CreateActionsExecutor(itemStore);
        }

        protected virtual WorkflowExecutor CreateWorkflowExecutor(IUserLicenseLocalItemStore itemStore, ActionsExecutor actionsExecutor)
        {
            return new WorkflowExecutor(itemStore, this, actionsExecutor);
        }

        /// <summary>
        /// Validate, OnFieldValueChanged and CreateItemForCopy detect this variant by its type and
        /// change their behaviour for it.
        /// </summary>
        protected virtual WorkflowExecutor CreateWorkflowExecutor(IOutlookItemContainer outlookItemContainer, ActionsExecutor actionsExecutor)
        {
            return new OutlookFormWorkflowExecutor(outlookItemContainer, this, actionsExecutor); 
        }

        public bool IsWorkflowTypeSet()
        {
            return this.GetGuid(this.WorkflowTypeFieldName) != null;
        }

        /// <summary>
        /// The executor is asked only when base validation passes, so a base failure returns false
        /// without any workflow messages.
        /// </summary>
        public override bool Validate(bool displayOptionalMessages)
        {
            if (!base.Validate(displayOptionalMessages))
                return false;

            return this.WorkflowExecutor.Validate(displayOptionalMessages);
        }

        public bool OnWorkflowParentTypeChanging()
        {            
            return this.WorkflowExecutor.OnWorkflowParentTypeChanging();
        }

        public void SetWorkflowParentType(Guid? typeGuid, bool resetState = true)
        {
            this.WorkflowExecutor.SetWorkflowParentType(typeGuid, resetState);
        }

        /// <summary>
        /// The copy keeps this object's data source: the form executor's container when the
        /// executor is the form variant, otherwise the item store.
        /// </summary>
        protected override OutlookItem CreateItemForCopy()
        {
            if (this.WorkflowExecutor is OutlookFormWorkflowExecutor)
            {
                return new WorkflowBusinessObject(this.ItemGuid, FolderName, ((OutlookFormWorkflowExecutor)WorkflowExecutor).outlookItemContainer);
            }
            else
            {
                return new WorkflowBusinessObject(this.ItemGuid, this.FolderName, this.itemStore);
            }
        }

        /// <summary>
        /// Field-level check in order: base rules, unchanged value, form executor, non-workflow
        /// field, then the state rules and the type-change rules.
        /// </summary>
        public override bool Validate(string fieldName, object itemValue, bool suppressMandatoryRuleCheck = false)
        {
            if (!base.Validate(fieldName, itemValue, suppressMandatoryRuleCheck))
                return false;

            var currentValue = this[fieldName];
            // Setting a field to its current value is always accepted. This includes null over
            // null, so the state rules below only see real changes.
            if (Equals(currentValue, itemValue))
                return true;

            // With the form executor, workflow fields get no checks beyond the base rules.
            if (this.WorkflowExecutor is OutlookFormWorkflowExecutor)
                return true;

            if (fieldName != this.WorkflowStateFieldName && fieldName != this.WorkflowTypeFieldName)
                return true;

            if (fieldName == this.WorkflowStateFieldName)
            { 
                // Clearing a state that is already set is rejected. For example, current G and new
                // null gives false.
                if (itemValue == null && currentValue != null)
                    return false;

                // With flows, the new state must be among the executor's available states. For
                // example, if A and B are available, C is rejected, and an empty list rejects
                // every change.
                if (CheckWorkflowExecutorInitializedStatus() &&
                    this.WorkflowExecutor.IsUsingFlows)
                {
                    var availableWorkflowStatesGuids = this.WorkflowExecutor.GetAvailableWorkflowStatusesIdentifiers();
                    if (availableWorkflowStatesGuids.IsEmpty())
                        return false;

                    return (itemValue == null || availableWorkflowStatesGuids.Contains((Guid)itemValue));
                }
            }
            
            // Changing the type of an existing item lets the executor veto; new items change type
            // freely. A state change without flows falls through here and returns true.
            if (!this.isNewItem && fieldName == this.WorkflowTypeFieldName)
            {     
                if (!this.OnWorkflowParentTypeChanging())
                    return false;
            }

            return true;
        }

        protected override void OnFieldValueChanged(string fieldName, object newValue, object oldValue)
        {
            base.OnFieldValueChanged(fieldName, newValue, oldValue);

            // Unchanged values and fields other than state and type cause no executor work.
            if (Equals(oldValue, newValue))
                return;

            if (this.WorkflowStateFieldName != fieldName && this.WorkflowTypeFieldName != fieldName)
                return;

            if (this.WorkflowExecutor is OutlookFormWorkflowExecutor)
                return;

            if (!CheckWorkflowExecutorInitializedStatus())
                return;

            // Both workflow fields hold nullable GUIDs; any other value type would fail this cast.
            var newValueGuid = (Guid?)newValue;
            if (this.WorkflowStateFieldName == fieldName)
            {
                // A state change moves the executor's selection to the new state and reloads its
                // item list.
                this.WorkflowExecutor.SelectedStatusGuid = newValueGuid;
                this.WorkflowExecutor.LoadWorkflowItems();
            }
            else if(this.WorkflowTypeFieldName == fieldName)
            {
                // The selection is captured so that a change caused by resetting the type can be
                // detected. The new state is then written back into the state field so the stored
                // field matches the executor.
                var oldState = this.WorkflowExecutor.SelectedStatusGuid;

                // A cleared type field is passed on to the executor as null.
                this.WorkflowExecutor.SetWorkflowParentType(newValueGuid, true);                
                if (oldState != this.WorkflowExecutor.SelectedStatusGuid)
                    this.SetGuid(this.WorkflowStateFieldName, this.WorkflowExecutor.SelectedStatusGuid);
            }
        }

        public override void OnAfterLoad()
        {
            // The order matters: base load, executor initialization with WorkflowName, the stored
            // type applied without resetting the state, then the executor's own after-load step.
            base.OnAfterLoad();

            WorkflowExecutor.InitializeWorkflow(this.WorkflowName);

            var itemTypeField = this.WorkflowTypeFieldName;
            // Passing false keeps the loaded state, where a user-driven type change in
            // OnFieldValueChanged resets it.
            if (!string.IsNullOrEmpty(itemTypeField))
                this.SetWorkflowParentType(this.GetGuid(itemTypeField), false);

            WorkflowExecutor.OnAfterLoad();
        }

        public override void OnAfterSave()
        {
            base.OnAfterSave();

            this.WorkflowExecutor.OnAfterSave();
        }

        public override void OnAfterRefresh()
        {
            base.OnAfterRefresh();

            // The current status is re-read from the refreshed fields before the executor's
            // refresh hook runs.
            this.RefreshWorkflowCurrentState();

            this.WorkflowExecutor.OnAfterRefresh();
        }

        public override bool OnBeforeSave()
        {
            // The executor's before-save check runs first, and a veto skips the base OnBeforeSave
            // entirely.
            if (!WorkflowExecutor.OnBeforeSave())
                return false;

            return base.OnBeforeSave();
        }

        public virtual void ResetWorkflow()
        {
            // suspendValidation is raised only for the two writes and reset in finally, so an
            // exception from SetGuid does not leave it set.
            this.suspendValidation = true;
            try
            {
                this.SetGuid(this.WorkflowStateFieldName, (Guid?)null);
                this.SetGuid(this.WorkflowPreviousStateFieldName, (Guid?)null);
            }
            finally
            {
                this.suspendValidation = false;
            }
        }

		public void RefreshWorkflowStatuses()
        {
            this.workflowExecutor.LoadWorkflowItems();
        }

        /// <summary>
        /// A base result of Mandatory wins outright. Otherwise the result is the stricter of the
        /// base type and the type from workflow requirements, unless
        /// SuppressDatabaseFieldIsNotEmptyActionOnMandatoryRuleCheck returns true.
        /// </summary>
        public override ColumnMandatoryType GetFieldMandatoryType(string fieldName)
        {
            var fieldMandatoryType = base.GetFieldMandatoryType(fieldName);
            if (fieldMandatoryType == ColumnMandatoryType.Mandatory)
                return ColumnMandatoryType.Mandatory;

            if (this.SuppressDatabaseFieldIsNotEmptyActionOnMandatoryRuleCheck)
                return fieldMandatoryType;

            var fromWorkflowColumnMandatoryType = this.WorkflowExecutor.GetFieldColumnMandatoryTypeByFromWorkflowRequirements(fieldName);
            return ColumnPermissions.GetStricterMandatoryType(fieldMandatoryType, fromWorkflowColumnMandatoryType);
        }

        /// <summary>
        /// All three out values come straight from the executor's licence check.
        /// </summary>
        internal bool IsWorkflowFunctionalityRestrictedByLicence(out LicenseRestriction restriction, out Functionality functionality, out int itemsCount)
        {
            return this.WorkflowExecutor.IsFunctionalityRestrictedByLicence(out restriction, out functionality, out itemsCount);
        }

        #region Additional Field & ItemType changes		
		public void RefreshWorkflowCurrentState()
		{
			// The current status is set from this object's fields before the items are reloaded,
			// so the item list matches the stored state.
			this.WorkflowExecutor.SetCurrentStatusFromBusinessObject();
            this.WorkflowExecutor.LoadWorkflowItems();
		}

		public bool IsStatusChanged()
		{
			return this.WorkflowExecutor.IsStatusChanged();
		}

        public Guid[] GetAvailableWorkflowStatusesIdentifiers()
        {
            return this.WorkflowExecutor.GetAvailableWorkflowStatusesIdentifiers();
        }

        public jalsaRen.Core.Xml.Actions.Action[] GetWorkflowActions(bool includeRecurrentActions = false)
        {
            // Returns null when the current flow has no child status. Otherwise it defers to the
            // overload with the current parent and child.
            Guid? parentStatusGuid;
            Guid? childStatusGuid;
            this.WorkflowExecutor.GetCurrentFlowParentAndChildStatuses(out parentStatusGuid, out childStatusGuid);
            if (!childStatusGuid.HasValue) return null;

            return GetWorkflowActions(parentStatusGuid, childStatusGuid.Value, includeRecurrentActions);
        }

        /// <summary>
        /// With flows, the action set and requirements come from the flow item for the
        /// parent-to-child pair; without flows they come from the child status alone. A missing
        /// flow item or action set returns null rather than an empty array.
        /// </summary>
        public jalsaRen.Core.Xml.Actions.Action[] GetWorkflowActions(Guid? parentStatusGuid, Guid childStatusGuid, bool includeRecurrentActions = false)
        {
            Guid? actionSetGuid;
            Func<jalsaRen.Core.Xml.Actions.Action[]> getRequirementsMethod;

            if (this.WorkflowExecutor.IsUsingFlows)
            { 
                var flowIdentificator = BasicWorkflowManager.GetFlowItemIdentificator(itemStore, parentStatusGuid, childStatusGuid);
                if (flowIdentificator == null)
                    return null;
                
                actionSetGuid = BasicWorkflowManager.GetFlowAction(itemStore, flowIdentificator.ItemGuid);
                // The requirements lookup is wrapped in a delegate, so it runs only after an
                // action set has been found.
                getRequirementsMethod = () => this.WorkflowExecutor.GetFlowRequirements(flowIdentificator.ItemGuid);
            }
            else
            {
                actionSetGuid = BasicWorkflowManager.GetStatusAction(itemStore, childStatusGuid);
                getRequirementsMethod = () => this.WorkflowExecutor.GetStatusRequirements(childStatusGuid);
            }

            if (!actionSetGuid.HasValue)
                return null;

            // Result order: the action set's OnLoad actions, then the requirements, then recurrent
            // actions if requested.
            List<jalsaRen.Core.Xml.Actions.Action> actions = new List<jalsaRen.Core.Xml.Actions.Action>();
            actions.AddRange(ActionHandler.GetActions(itemStore, actionSetGuid.Value, Core.Enums.ActionEventType.OnLoad, false));
            actions.AddRange(getRequirementsMethod.Invoke());
            
            if (includeRecurrentActions) actions.AddRange(this.WorkflowExecutor.GetRecurrentActions());

            return actions.ToArray();
        }

        public bool CanSatisfyActions(Guid? parentStatusGuid, Guid childStatusGuid, out List<jalsaRen.Core.Xml.Actions.Action> failedActions)
        {
            // When there are no actions to check, this reports success and sets failedActions to
            // null without asking the executor.
            var actions = GetWorkflowActions(parentStatusGuid, childStatusGuid, false);
            if (actions.IsEmpty())
            {
                failedActions = null;
                return true;
            }

            return this.WorkflowExecutor.CanSatisfyActions(actions, out failedActions);
        }

        public string GetFailedRequirementAdditionalMessage(jalsaRen.Core.Xml.Actions.Action failedAction)
        {
            return this.WorkflowExecutor.GetFailedRequirementAdditionalMessage(failedAction);
        }

		/// <summary>
		/// Fixed column names for the current and previous state. ResetWorkflow clears both, and
		/// Validate and OnFieldValueChanged compare against the current one.
		/// </summary>
		public string WorkflowStateFieldName
		{
			get { return "StateEn"; }
		}

		public string WorkflowPreviousStateFieldName
		{
			get { return "PrevStateEn"; }
		}

		public string WorkflowTypeFieldName
		{
			// Returns null when a workflow name is set. Otherwise the item-type field name is
			// derived from the folder name.
			get
            { 
                if (!string.IsNullOrEmpty(this.WorkflowName))
                    return null;
                
                return jalsaRen.Core.Constants.CommonSystemFields.GetItemTypeFieldName(this.FolderName);
            }
        }

        public bool IsUsingFlows
        {
            get 
            {
                // Throws InvalidOperationException before initialization instead of returning a
                // default, so callers cannot mistake an uninitialized executor for one without
                // flows.
                if(!this.WorkflowExecutor.IsInitialized)
                    throw new InvalidOperationException(string.Format("{0} is not initialized.", this.WorkflowExecutor));

                return this.WorkflowExecutor.IsUsingFlows;
            }
        }
        		
		public bool IsFormLockedByAction { get { return this.workflowExecutor.IsFormLockedByAction; } }
        
        #endregion		
		#region Additional private Methods
        internal bool IsWorkflowStatusChanged()
        {
            return WorkflowExecutor.IsStatusChanged();
        }
		
		protected string GetFormResourceString(string resourceKey)
        {
            // The resource key is looked up under this object's folder name.
            return ModuleManager.GetModuleResourceString(this.FolderName, resourceKey);
        }

        /// <summary>
        /// Returns true or throws, never false. Callers in Validate and OnFieldValueChanged use it
        /// as a guard, and subclasses may override it.
        /// </summary>
        protected internal virtual bool CheckWorkflowExecutorInitializedStatus()
        {
            if (!WorkflowExecutor.IsInitialized)
                throw new InvalidOperationException("WorkflowExecutor should be initialized");

            return true;
        }
        #endregion
    }
}
