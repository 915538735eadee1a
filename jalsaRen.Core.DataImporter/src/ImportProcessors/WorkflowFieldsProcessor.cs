/*
 * Imports a row's workflow type and workflow state columns into a business item, keeping the state
 * change, the type change and the licence limits consistent. The processor is stateful: Process
 * stores the item's current state in previousStateGuid, then the base walks the field definitions.
 * The type field is sorted ahead of the state field, and state names are looked up in the workflow
 * of the item's current type. The ProcessWorkflowActions flag chooses between two paths. One
 * drives a workflow business object through flows, OnSaving actions and available statuses. The
 * other, for admins only, writes the state directly and records a history item and relation.
 * Validate reuses the stored previous state, so for a given item it has to run after Process.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using jalsaRen.Core.Constants;
using jalsaRen.Core.Data;
using jalsaRen.Core.DataImporter.Data;
using jalsaRen.Core.DataImporter.ImportItemResults;
using jalsaRen.Core.DataImporter.Interfaces;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Exceptions;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Interfaces.DataImport;
using jalsaRen.Core.Licence.Enumerations;
using jalsaRen.Core.Licence.Restrictions;
using jalsaRen.Core.Workflow;
using jalsaRen.Core.Xml.Actions;
using ActionEventType = jalsaRen.Core.Enums.ActionEventType;
// ReSharper disable PossibleInvalidOperationException

namespace jalsaRen.Core.DataImporter.ImportProcessors
{
    /// <summary>
    /// Converts cell text to a nullable Guid through TryParseValue and handles only two fields: the
    /// item type field for the folder and "StateEn"; any other field throws.
    /// </summary>
    public class WorkflowFieldsProcessor : ImportProcessorBase<Guid?>
    {
        private readonly EnumerationsManager enumerationsManager;
        private readonly IImportFieldsProvider fieldsProvider;
        private readonly bool isTypeBasedWorkflow;
        private readonly bool isUserAdmin;
        /// <summary>
        /// Holds the item's "StateEn" value as read at the start of Process. It is the "from" state
        /// for flow lookups, PrevStateEn, history and Validate, and is reset to null when the
        /// workflow type of an existing item changes.
        /// </summary>
        private Guid? previousStateGuid;

        /// <summary>
        /// Hands the base the workflow fields in sorter order, so the type field comes before the
        /// state field. GetWorkflowName reads the type from the item when the state is resolved.
        /// </summary>
        public WorkflowFieldsProcessor(IUserLicenseLocalItemStore itemStore, IImportFieldsProvider fieldsProvider, bool isTypeBasedWorkflow = false)
            : base(
                itemStore,
                fieldsProvider.GetWorkflowFields()
                              .OrderBy(x => x, new WorkflowFieldsSorter(fieldsProvider.FolderName))
                              .ToArray())
        {
            if (itemStore == null) throw new ArgumentNullException(nameof(itemStore));
            if (fieldsProvider == null) throw new ArgumentNullException(nameof(fieldsProvider));
            this.enumerationsManager = new EnumerationsManager(this.itemStore);
            // Admin membership is read once here. ProcessType and ProcessStateField silently
            // ignore mapped values for non-admin users.
            this.isUserAdmin = PermissionsManager.Create(this.itemStore).IsInAdminGroup;
            this.fieldsProvider = fieldsProvider;
            this.isTypeBasedWorkflow = isTypeBasedWorkflow;
        }

        /// <summary>
        /// When true, Process, ProcessField and Validate cast the item to
        /// IImportWorkflowBusinessObject, so the item must implement it.
        /// </summary>
        public bool ProcessWorkflowActions { get; set; }

        /// <summary>
        /// Recomputed on every access from the provider's folder name. It names the enumeration
        /// that holds the workflow types.
        /// </summary>
        protected string WorkflowTypeEnumName => EnumTypes.GetEnumTypeByFolderName(this.fieldsProvider.FolderName);

        protected override bool ContinueWithFieldProcessingOnError => false;

        /// <summary>
        /// An unmapped type field skips the permission check because the type processors then only
        /// apply a default type to new items and report success.
        /// </summary>
        protected override bool CheckEditPermissions(ImportItemContainer itemContainer, ImportFieldDefinition fieldDefinition)
        {
            if (fieldDefinition.InternalName == CommonSystemFields.GetItemTypeFieldName(this.fieldsProvider.FolderName) &&
                !IsFieldMappedToExcelData(itemContainer, fieldDefinition))
            {
                return true;
            }
            return base.CheckEditPermissions(itemContainer, fieldDefinition);
        }

        /// <summary>
        /// With workflow actions enabled, a non-workflow item throws before anything is read, and
        /// OnAfterLoad is called on the item before its state is captured.
        /// </summary>
        public override void Process(ImportItemContainer itemContainer, out ImportProcessFailedResultBase[] failedProcessorResults)
        {
            if (this.ProcessWorkflowActions)
            {
                IImportWorkflowBusinessObject wfItem = itemContainer.Item as IImportWorkflowBusinessObject;
                if (wfItem == null)
                {
                    throw new InvalidOperationException("Unsupported itemContainer Item type, expected type is WorkflowBusinessObject");
                }

                if (itemContainer.Item == null)
                {
                    throw new InvalidOperationException("wokrflowBusinessObject does not implement IImportWorkflowBusinessObject interface");
                }

                wfItem.OnAfterLoad();
            }

            // Captured before base processing because ProcessField may overwrite "StateEn".
            // Without this snapshot the old state would be lost for flow lookup, PrevStateEn and
            // Validate.
            this.previousStateGuid = itemContainer.Item.GetGuid("StateEn");
            base.Process(itemContainer, out failedProcessorResults);
        }

        /// <summary>
        /// Puts the item type field first and orders every other field with string.Compare. For
        /// example, the type field sorts before "StateEn" whatever their names.
        /// </summary>
        private class WorkflowFieldsSorter : IComparer<IImportFieldDefinition>
        {
            private readonly string itemTypeFieldName;

            public WorkflowFieldsSorter(string folderName)
            {
                this.itemTypeFieldName = CommonSystemFields.GetItemTypeFieldName(folderName);
            }

            public int Compare(IImportFieldDefinition x, IImportFieldDefinition y)
            {
                // Equal names return 0 even when both are the type field, so two definitions of
                // the same field compare as equal.
                if (x.InternalName == y.InternalName)
                {
                    return 0;
                }

                if (x.InternalName == this.itemTypeFieldName)
                {
                    return -1;
                }

                if (y.InternalName == this.itemTypeFieldName)
                {
                    return 1;
                }

                return string.Compare(x.InternalName, y.InternalName);
            }
        }

        /// <summary>
        /// Sends "StateEn" and the item type field to the path chosen by ProcessWorkflowActions.
        /// Type failures are passed to the callback, while state processors report theirs directly.
        /// </summary>
        protected override void ProcessField(ImportItemContainer itemContainer, ImportFieldDefinition fieldDefinition, Action<ImportProcessFailedResultBase> onProcessOperationFailed)
        {
            if (fieldDefinition.InternalName == "StateEn")
            {
                if (this.ProcessWorkflowActions)
                {
                    ProcessStateFieldWithWorkflowActions(itemContainer, fieldDefinition, (IImportWorkflowBusinessObject)itemContainer.Item, onProcessOperationFailed);
                }
                else
                {
                    ProcessStateField(itemContainer, fieldDefinition, onProcessOperationFailed);
                }
                return;
            }

            if (fieldDefinition.InternalName == CommonSystemFields.GetItemTypeFieldName(itemContainer.FolderName))
            {
                // The type field may only appear when the processor was built with
                // isTypeBasedWorkflow set.
                if (!this.isTypeBasedWorkflow)
                {
                    throw new InvalidOperationException("Workflow type should not be specified when workflow fields import processor is not type based");
                }
                var result = this.ProcessWorkflowActions ?
                                 ProcessTypeWithWorkflowActions(itemContainer, fieldDefinition, (IImportWorkflowBusinessObject)itemContainer.Item) :
                                 ProcessType(itemContainer, fieldDefinition);
                // A successful result is discarded; only results that are
                // ImportProcessFailedResultBase reach the callback.
                var failedResult = result as ImportProcessFailedResultBase;
                if (failedResult != null)
                {
                    onProcessOperationFailed(failedResult);
                }
            }
            else
            {
                throw new NotImplementedException("Field '" + fieldDefinition.InternalName + "' cannot be processed");
            }
        }

        /// <summary>
        /// An empty or null cell parses as success with a null value. Text that Utility.IsGuid
        /// rejects, such as "abc", returns false with a null value.
        /// </summary>
        public override bool TryParseValue(string value, ImportFieldDefinition fieldDefinition, out Guid? formatedValue)
        {
            formatedValue = null;
            if (string.IsNullOrEmpty(value))
            {
                return true;
            }

            if (!Utility.IsGuid(value))
            {
                return false;
            }
            formatedValue = value.ToNullableGuid();
            return true;
        }

        /// <summary>
        /// Does work only when ProcessWorkflowActions is set; otherwise it returns true with an
        /// empty array. The type field is skipped and the state field is checked against
        /// previousStateGuid. That value must come from Process on the same item, and it is already
        /// null if the type changed.
        /// </summary>
        internal bool Validate(ImportItemContainer itemContainer, out ImportProcessFailedResultBase[] failedValidationResults)
        {
            List<ImportProcessFailedResultBase> failedResultsTmp = new List<ImportProcessFailedResultBase>();
            foreach (var fieldDefinition in this.ImportFieldDefinitions)
            {
                if (this.ProcessWorkflowActions)
                {
                    IImportWorkflowBusinessObject wfItem = (IImportWorkflowBusinessObject)itemContainer.Item;
                    if (fieldDefinition.InternalName == wfItem.WorkflowTypeFieldName)
                    {
                        continue;
                    }
                    if (fieldDefinition.InternalName == wfItem.WorkflowStateFieldName)
                    {
                        ImportProcessFailedResultBase[] wfFailedResults;
                        if (!ValidateFlowActions(itemContainer, (ImportFieldDefinition)fieldDefinition, this.previousStateGuid, out wfFailedResults))
                        {
                            failedResultsTmp.AddRange(wfFailedResults);
                        }
                    }
                    else
                    {
                        // Workflow definitions other than the type and state fields cannot be
                        // validated and throw.
                        throw new NotImplementedException("'" + fieldDefinition.InternalName + "' is unknown workflow field");
                    }
                }
            }
            failedValidationResults = failedResultsTmp.ToArray();
            return failedResultsTmp.IsEmpty();
        }

        /// <summary>
        /// Returns true without checking actions when no status is selected or the selected status
        /// equals the previous one. Otherwise the item decides whether the actions between the two
        /// states can be satisfied. On failure there is one WorkflowActionCouldNotBeExecuted per
        /// failed action; on success the out array stays null.
        /// </summary>
        public bool ValidateFlowActions(ImportItemContainer itemContainer, ImportFieldDefinition fieldDefinition, Guid? previousStateGuid, out ImportProcessFailedResultBase[] failedValidationResults)
        {
            failedValidationResults = null;
            IImportWorkflowBusinessObject wfItem = (IImportWorkflowBusinessObject)itemContainer.Item;
            var currentStatusGuid = wfItem.SelectedStatusGuid;
            if (!currentStatusGuid.HasValue)
            {
                return true;
            }

            if (Equals(previousStateGuid, currentStatusGuid.Value))
            {
                return true;
            }

            List<Xml.Actions.Action> failedActions;

            if (wfItem.CanSatisfyActions(previousStateGuid, currentStatusGuid.Value, out failedActions))
            {
                return true;
            }

            // A null previous state is shown with the initial-state resource name, not as an enum
            // text.
            var oldStatusName = GetStateName(previousStateGuid);
            var newStatusName = GetStateName(currentStatusGuid);
            failedValidationResults = failedActions.Select(
                failedAction => new WorkflowActionCouldNotBeExecuted(itemContainer, fieldDefinition, this.fieldsProvider, failedAction, newStatusName, oldStatusName)).ToArray();
            return false;
        }

        /// <summary>
        /// WorkflowType is not required
        /// </summary>
        private IImportItemProcessorResult ProcessTypeWithWorkflowActions(ImportItemContainer itemContainer, ImportFieldDefinition typeField, IImportWorkflowBusinessObject workflowBusinessObject)
        {
            // Fails fast if no enumeration name can be derived from the folder, since every type
            // lookup below depends on it.
            if (string.IsNullOrEmpty(this.WorkflowTypeEnumName))
            {
                throw new InvalidOperationException("Type based workflow fields import processor must declare workflow type EnumName");
            }

            var typeFieldName = CommonSystemFields.GetItemTypeFieldName(itemContainer.FolderName);

            string originalValue;
            // When there is no mapped value, only a new item gets the default type. An existing
            // item keeps its type, and success is returned either way, even if no default type
            // exists and null is written.
            if (typeField == null || string.IsNullOrEmpty(originalValue = itemContainer.GetOriginalDataValue(typeField)))
            {
                if (itemContainer.Item.IsNewItem)
                {
                    workflowBusinessObject.SetGuid(typeFieldName, GetDefaultType()?.ItemGuid);
                }
                return CreateSuccessfulResult(itemContainer);
            }

            // The cell text is matched against enum values of the workflow-type enumeration; an
            // unknown name becomes a failed result rather than an exception.
            EnumValueItem enumValueItem = this.enumerationsManager.GetEnumValueItemByValue(originalValue, this.WorkflowTypeEnumName);
            if (enumValueItem == null)
            {
                return new ItemTypeCouldNotBeSetResult(itemContainer, typeField, GetResourceString("Reasons_UnknownWorkflowTypeName"), true);
            }

            var currentTypeGuid = workflowBusinessObject.GetGuid(typeFieldName);
            // Licence and visibility checks run only when the type really changes, so re-importing
            // an item's current type never fails on licence limits.
            if (currentTypeGuid != enumValueItem.ItemGuid)
            {
                ImportProcessFailedResultBase itemTypeCouldNotBeSetResult;
                if (!CheckItemTypeLicenseRestrictions(enumValueItem, itemContainer, typeField, out itemTypeCouldNotBeSetResult))
                {
                    return itemTypeCouldNotBeSetResult;
                }
                if (!workflowBusinessObject.TrySetFieldValue(typeFieldName, null, enumValueItem.ItemGuid))
                {
                    throw new InvalidOperationException("Workflow type cannot be set");
                }
            }

            // The new type has already been assigned here. Replacing an existing type asks the
            // item to handle its workflow history, and a refusal becomes a failed result. Clearing
            // previousStateGuid makes the following state field be treated as a move from the
            // initial state.
            if (currentTypeGuid.HasValue && currentTypeGuid != enumValueItem.ItemGuid)
            {
                if (!workflowBusinessObject.OnWorkflowParentTypeChanging())
                {
                    return new ItemTypeCouldNotBeSetResult(itemContainer, typeField, GetResourceString("Reasons_WorkflowHistoryCannotBeDeleted"), false);
                }
                this.previousStateGuid = null;
            }
            return CreateSuccessfulResult(itemContainer);
        }

        /// <summary>
        /// Without workflow actions, non-admin users get success with the type untouched. An empty
        /// cell sets the default type only on a new item that has no type yet.
        /// </summary>
        private IImportItemProcessorResult ProcessType(ImportItemContainer itemContainer, ImportFieldDefinition typeField)
        {
            var typeFieldName = CommonSystemFields.GetItemTypeFieldName(itemContainer.FolderName);
            var originalValue = itemContainer.GetOriginalDataValue(typeField);
            var currentWfTypeValue = itemContainer.Item.GetGuid(typeFieldName);
            if (string.IsNullOrEmpty(originalValue))
            {
                if (!currentWfTypeValue.HasValue && itemContainer.Item.IsNewItem)
                {
                    itemContainer.Item.SetGuid(typeFieldName, this.GetDefaultType()?.ItemGuid);
                }
                return CreateSuccessfulResult(itemContainer);
            }

            if (this.isUserAdmin)
            {
                EnumValueItem enumValueItem = this.enumerationsManager.GetEnumValueItemByValue(originalValue, this.WorkflowTypeEnumName);
                if (enumValueItem == null)
                {
                    return new ItemTypeCouldNotBeSetResult(itemContainer, typeField, GetResourceString("Reasons_UnknownWorkflowTypeName"), true);
                }
                var workflowTypeChanged = enumValueItem.ItemGuid;

                // Changing an existing type to a different one deletes the item's workflow history
                // and clears previousStateGuid, so PrevStateEn and history written later start
                // from the initial state.
                if (currentWfTypeValue.HasValue && currentWfTypeValue != workflowTypeChanged)
                {
                    BasicWorkflowManager.DeleteWorkflowHistory(this.itemStore, itemContainer.Item.ItemGuid);
                    this.previousStateGuid = null;
                }

                ImportProcessFailedResultBase itemTypeCouldNotBeSetResult;
                if (!CheckItemTypeLicenseRestrictions(enumValueItem, itemContainer, typeField, out itemTypeCouldNotBeSetResult))
                {
                    return itemTypeCouldNotBeSetResult;
                }
                // Reached only for admins after the licence check passes. The Guid is written
                // without going through the TrySetFieldValue path used for workflow objects.
                itemContainer.Item.SetFieldValue(typeFieldName, typeof(Guid), workflowTypeChanged);
            }

            return CreateSuccessfulResult(itemContainer);
        }

        /// <summary>
        /// Each problem is reported through the callback and the method returns without touching
        /// the state. Only an empty cell on a new item that already has a state, or any other case
        /// missing the reporting branch, throws.
        /// </summary>
        private void ProcessStateFieldWithWorkflowActions(ImportItemContainer itemContainer, ImportFieldDefinition stateField, IImportWorkflowBusinessObject workflowBusinessObject, Action<ImportProcessFailedResultBase> onProcessOperationFailed)
        {
            var originalValue = itemContainer.GetOriginalDataValue(stateField);
            if (string.IsNullOrEmpty(originalValue))
            {
                // Clearing the state of an existing item that has one is reported as failure. The
                // else branch throws when a state is present but the item is new, or when
                // previousStateGuid is null while CurrentStatusGuid has a value.
                if (!itemContainer.Item.IsNewItem && this.previousStateGuid.HasValue)
                {
                    onProcessOperationFailed(new ItemStatusCouldNotBeSetResult(itemContainer, stateField, GetResourceString("Reasons_CannotSetStatusBackToInitial"), true));
                }
                else if (this.previousStateGuid.HasValue || workflowBusinessObject.CurrentStatusGuid.HasValue)
                {
                    throw new InvalidOperationException("Status should not be set when new item is being created");
                }
                return;
            }

            // The state name can only be resolved inside a workflow, so a missing type is reported
            // before any lookup.
            if (!workflowBusinessObject.IsWorkflowTypeSet())
            {
                onProcessOperationFailed(new ItemStatusCouldNotBeSetResult(itemContainer, stateField, GetResourceString("Reasons_CannotSetStatusWhenTypeWasNotSet"), false));
                return;
            }
            var newStateGuid = GetStateGuid(originalValue, GetWorkflowName(workflowBusinessObject));
            if (!newStateGuid.HasValue)
            {
                onProcessOperationFailed(new ItemStatusCouldNotBeSetResult(itemContainer, stateField, GetResourceString("Reasons_UnknownWorkflowStateName"), true));
                return;
            }
            // An unchanged state is a no-op, so read-only state fields, missing flows and licence
            // limits are not reported for it.
            if (Equals(this.previousStateGuid, newStateGuid))
            {
                return;
            }
            if (!IsWorkflowStateEditable(workflowBusinessObject))
            {
                onProcessOperationFailed(CreateInsufficientPermissionsResult(itemContainer, stateField));
                return;
            }

            Guid? actionGuid;

            // With flows, the action comes from the flow between the previous and new state, and a
            // null previous state means the initial state. Without flows, it comes from the new
            // status itself.
            if (workflowBusinessObject.IsUsingFlows)
            {
                var flow = BasicWorkflowManager.GetFlowItemIdentificator(this.itemStore, this.previousStateGuid, newStateGuid.Value);
                if (flow == null)
                {
                    onProcessOperationFailed(new ItemStatusCouldNotBeSetResult(itemContainer, stateField, string.Format(GetResourceString("Reasons_WorkflowIsMissingOrInsufficientPermission"), GetStateName(this.previousStateGuid), originalValue), true));
                    return;
                }
                actionGuid = BasicWorkflowManager.GetFlowAction(this.itemStore, flow.ItemGuid);
            }
            else
            {
                actionGuid = BasicWorkflowManager.GetStatusAction(this.itemStore, newStateGuid.Value);
            }
            ImportProcessFailedResultBase restrictionResult;
            // Runs after the flow lookup, so a missing flow is reported first; it can still stop
            // the change before any OnSaving action is evaluated.
            if (!CheckWorkflowLicenseRestrictions(newStateGuid.Value, itemContainer, stateField, out restrictionResult))
            {
                onProcessOperationFailed(restrictionResult);
                return;
            }

            if (actionGuid.HasValue)
            {
                Xml.Actions.Action[] actions = ActionHandler.GetActions(this.itemStore, actionGuid.Value, ActionEventType.OnSaving, false);
                List<Xml.Actions.Action> failedActions;
                // Each unsatisfied OnSaving action is reported separately, and the state is not
                // set.
                if (!workflowBusinessObject.CanSatisfyActions(actions, out failedActions))
                {
                    var oldStatusName = GetStateName(this.previousStateGuid);
                    var newStatusName = GetStateName(newStateGuid);
                    foreach (var failedAction in failedActions)
                    {
                        onProcessOperationFailed(new WorkflowActionCouldNotBeExecuted(itemContainer, stateField, this.fieldsProvider, failedAction, newStatusName, oldStatusName));
                    }
                    return;
                }
            }
            // Even when every action is satisfied, the new state must be among the statuses the
            // item currently offers.
            if (!workflowBusinessObject.GetAvailableWorkflowStatusesIdentifiers().Contains(newStateGuid.Value))
            {
                string message = string.Format(GetResourceString("Reasons_WorkflowStatusIsNotAvailable"), originalValue);
                onProcessOperationFailed(new ItemStatusCouldNotBeSetResult(itemContainer, stateField, message, true));
                return;
            }
            try
            {
                // Writing the state can raise WorkflowDefinitionException from the item, and that
                // is turned into a failed result instead of breaking the import.
                SetWorkflowStates(workflowBusinessObject, newStateGuid.Value);
            }
            catch (WorkflowDefinitionException)
            {
                string message = GetResourceString("WorkflowActionCouldNotBeValidated");
                onProcessOperationFailed(new ItemStatusCouldNotBeSetResult(itemContainer, stateField, message, true));
                return;
            }
        }

        /// <summary>
        /// Admin-only path that writes the state directly. Non-admins and empty cells return
        /// without any result, so the value is ignored silently.
        /// </summary>
        private void ProcessStateField(ImportItemContainer itemContainer, ImportFieldDefinition stateField, Action<ImportProcessFailedResultBase> onProcessOperationFailed)
        {
            if (!this.isUserAdmin)
            {
                return;
            }

            var originalValue = itemContainer.GetOriginalDataValue(stateField);
            if (string.IsNullOrEmpty(originalValue))
            {
                return;
            }

            var newStateGuid = GetStateGuid(originalValue, GetWorkflowName(itemContainer.Item));
            if (!newStateGuid.HasValue)
            {
                onProcessOperationFailed(new ItemStatusCouldNotBeSetResult(itemContainer, stateField, GetResourceString("Reasons_UnknownWorkflowStateName"), true));
                return;
            }

            if (this.previousStateGuid == newStateGuid)
            {
                return;
            }

            ImportProcessFailedResultBase restrictionResult;
            if (!CheckWorkflowLicenseRestrictions(newStateGuid.Value, itemContainer, stateField, out restrictionResult))
            {
                onProcessOperationFailed(restrictionResult);
                return;
            }
            // After the fields are written, WorkflowStatusChanged builds a history item and a
            // relation from the previous and new state. Both are queued on the container for
            // creation rather than saved here.
            SetWorkflowStates(itemContainer.Item, newStateGuid.Value);
            OutlookItem housekeepingHistoryItem;
            UniqueRelation wfStateSendToHousekeepingRel;
            BasicWorkflowManager.WorkflowStatusChanged(itemContainer.Item, this.itemStore.UserGuid, this.previousStateGuid, newStateGuid.Value, out housekeepingHistoryItem, out wfStateSendToHousekeepingRel);
            itemContainer.AddItemToCreate(housekeepingHistoryItem);
            itemContainer.AddRelation(wfStateSendToHousekeepingRel);
        }

        /// <summary>
        /// Returns null when the item has no type, which makes GetStateGuid throw; the out flag
        /// from GetWorkFlowName is discarded.
        /// </summary>
        private string GetWorkflowName(IDataItem item)
        {
            var wfTypeGuid = item.GetGuid(item.GetItemTypeFieldName());
            if (!wfTypeGuid.HasValue)
            {
                return null;
            }
            bool dummy;
            var workflowName = BasicWorkflowManager.GetWorkFlowName(this.itemStore, wfTypeGuid.Value, out dummy);
            return workflowName;
        }

        /// <summary>
        /// Prefers the enumeration's default value, then falls back to the value with the lowest
        /// Rank. It returns null if the enumeration cannot be loaded or is empty.
        /// </summary>
        private EnumValueItem GetDefaultType()
        {
            EnumValueItem enumValueItem = this.enumerationsManager.GetDefaultEnumValueItem(this.WorkflowTypeEnumName);
            if (enumValueItem == null)
            {
                var workflowTypes = this.enumerationsManager.LoadEnumeration(this.WorkflowTypeEnumName, false);
                if (workflowTypes == null)
                {
                    return null;
                }
                enumValueItem = workflowTypes.OrderBy(x=>x.Rank).FirstOrDefault();
            }
            return enumValueItem;
        }

        /// <summary>
        /// Only non-default types are checked, first against the AdvancedWorkflow limit and then
        /// for visibility; the default type always passes.
        /// </summary>
        private bool CheckItemTypeLicenseRestrictions(EnumValueItem typeEnumItem, ImportItemContainer itemContainer, ImportFieldDefinition fieldDefinition, out ImportProcessFailedResultBase failedResult)
        {
            EnumValueItem defaultType = GetDefaultType();
            if (typeEnumItem != defaultType)
            {
                LicenseRestriction restriction;
                int currentDefinitions;
                if (!CheckAdvancedWorkflowLimitInternal(out restriction, out currentDefinitions))
                {
                    failedResult = new LicenseLimitExceededResult(Functionality.AdvancedWorkflow, restriction, itemContainer, fieldDefinition, currentDefinitions, defaultType.ItemGuid);
                    return false;
                }

                if (!typeEnumItem.Visible)
                {
                    failedResult = new EnumValueIsInactiveResult(itemContainer, fieldDefinition, "Reasons_TypeIsNotActive");
                    return false;
                }
            }
            failedResult = null;
            return true;
        }

        /// <summary>
        /// The item type must already be set, which the field sort order ensures for mapped types.
        /// Both the standard and the advanced definition counts are compared with their licence
        /// limits.
        /// </summary>
        private bool CheckWorkflowLicenseRestrictions(Guid itemStatusGuid, ImportItemContainer itemContainer, ImportFieldDefinition fieldDefinition, out ImportProcessFailedResultBase failedResult)
        {
            var itemTypeGuid = itemContainer.Item.GetGuid(CommonSystemFields.GetItemTypeFieldName(itemContainer.Item.FolderName));
            if (!itemTypeGuid.HasValue)
            {
                throw new InvalidOperationException("Item type has to be set");
            }

            var checkedEnumItem = this.enumerationsManager.GetEnumValueItem(itemTypeGuid.Value, this.WorkflowTypeEnumName);

            if (!CheckItemTypeLicenseRestrictions(checkedEnumItem, itemContainer, fieldDefinition, out failedResult))
            {
                return false;
            }
            //Check Type restrictions has to be performed first in order not to count not saved workflow definitions.


            int standardDefinitions;
            int advancedDefinitions;
            BasicWorkflowManager.GetCustomWorkflowDefinitionsCount(this.WorkflowTypeEnumName, this.itemStore, out standardDefinitions, out advancedDefinitions);

            LicenseRestriction restriction;
            // The limit is exceeded only when the count is strictly greater. With a limit of 2,
            // two standard definitions pass and three fail.
            if (this.itemStore.UserLicenseHelper.IsFunctionalityRestrictedByLoadedLicense(Functionality.StandardWorkflow, out restriction) && restriction.IsLimiting)
            {
                if (standardDefinitions > restriction.CurrentLimit)
                {
                    failedResult = new LicenseLimitExceededResult(Functionality.StandardWorkflow, restriction, itemContainer, fieldDefinition, standardDefinitions);
                    return false;
                }
            }

            if (this.itemStore.UserLicenseHelper.IsFunctionalityRestrictedByLoadedLicense(Functionality.AdvancedWorkflowDefinitions, out restriction))
            {
                // A restriction that is not limiting allows no advanced definitions at all, so a
                // single one fails; a limiting one fails only above CurrentLimit.
                if (!restriction.IsLimiting && advancedDefinitions > 0)
                {
                    failedResult = new FunctionalityRestrictedResult(itemContainer, fieldDefinition, restriction, "Reasons_AdvancedWorkflowDefinitionsRestricted");
                    return false;
                }
                if (restriction.IsLimiting && advancedDefinitions > restriction.CurrentLimit)
                {
                    failedResult = new LicenseLimitExceededResult(Functionality.AdvancedWorkflowDefinitions, restriction, itemContainer, fieldDefinition, advancedDefinitions);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// A null state is shown with the initial-state resource string; otherwise the enum item's
        /// text is used.
        /// </summary>
        private string GetStateName(Guid? stateGuid)
        {
            if (!stateGuid.HasValue)
            {
                return GetResourceString("Import_WorkflowInitialStateName");
            }

            return this.enumerationsManager.GetEnumValueItem(stateGuid.Value).Text;
        }

        /// <summary>
        /// A missing workflow name throws; a name not found in that workflow returns null, which
        /// callers report as an unknown state.
        /// </summary>
        private Guid? GetStateGuid(string name, string enumTypeName)
        {
            if (string.IsNullOrEmpty(enumTypeName))
            {
                throw new InvalidOperationException("Item 'Type' field has to be mapped");
            }
            var enumValueItemByValue = this.enumerationsManager.GetEnumValueItemByValue(name, enumTypeName);
            return enumValueItemByValue?.ItemGuid;
        }

        /// <summary>
        /// Writes the new state, then PrevStateEn from previousStateGuid, which is null after a
        /// type change. A refused write throws rather than leaving the pair half set.
        /// </summary>
        private void SetWorkflowStates(IImportBusinessObject item, Guid newStateGuid)
        {
            if (!item.TrySetFieldValue("StateEn", typeof(Guid), newStateGuid))
            {
                throw new InvalidOperationException("Could not set StateEn field value on business object");
            }

            if (!item.TrySetFieldValue("PrevStateEn", typeof(Guid), this.previousStateGuid))
            {
                throw new InvalidOperationException("Could not set PrevStateEn field value on business object");
            }
        }

        private bool IsWorkflowStateEditable(IImportWorkflowBusinessObject workflowBusinessObject)
        {
            return !workflowBusinessObject.IsFieldReadOnly("StateEn");
        }
        /// <summary>
        /// The state field never has a default. The type field has one only if GetDefaultType finds
        /// a value, and any other field throws.
        /// </summary>
        protected override bool HasFieldDefaultValue(ImportFieldDefinition field)
        {
            if (field.InternalName == "StateEn")
            {
                return false;
            }
            if (field.InternalName == CommonSystemFields.GetItemTypeFieldName(this.fieldsProvider.FolderName))
            {
                return GetDefaultType() != null;
            }
            throw new NotImplementedException("'" + field.InternalName + "' is unsupported field");
        }

        /// <summary>
        /// itemsCount stays -1 when no limit applies. Otherwise it counts non-system workflow
        /// types, and the check passes while the count is at or below the limit: with a limit of 3,
        /// three types pass and four fail.
        /// </summary>
        private bool CheckAdvancedWorkflowLimitInternal(out LicenseRestriction restriction, out int itemsCount)
        {
            itemsCount = -1;
            if (!this.itemStore.UserLicenseHelper.IsFunctionalityRestrictedByLoadedLicense(Functionality.AdvancedWorkflow, out restriction))
            {
                return true;//no restriction
            }
            if (!restriction.IsLimiting)
            {
                return true;
            }
            itemsCount = new EnumerationsManager(this.itemStore).LoadEnumeration(WorkflowTypeEnumName, true)
                                                               .Count(x => !x.IsSystem);
            return itemsCount <= restriction.CurrentLimit;
        }
    }
}
