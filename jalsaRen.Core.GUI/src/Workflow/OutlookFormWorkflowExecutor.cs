/*
 * Drives workflow status changes on an open detail form. When the user picks a status, the effects
 * of the previous pick are undone: mandatory marks are cleared and fields written by SetFieldValue
 * are restored. The OnSaving requirements of previous actions are then re-applied. If the status
 * really changes, the OnSaving requirements and actions of the new status or flow are applied to
 * the form's controls. Relation and non-empty checks mark controls mandatory, and SetFieldValue
 * writes and locks controls. Two caches record these changes so the next selection can revert
 * them, or OnAfterSave can keep them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Action = jalsaRen.Core.Xml.Actions.Action;
using CompletionLevel = jalsaRen.Core.Xml.Actions.CompletionLevel;

using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Permissions;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Data;
using jalsaRen.Core.GUI.Data.BusinessObjects;
using jalsaRen.Core.GUI.Enums;
using jalsaRen.Core.GUI.Extensions;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Workflow;
using ActionEventType = jalsaRen.Core.Enums.ActionEventType;

namespace jalsaRen.Core.GUI.Workflow
{
    public class OutlookFormWorkflowExecutor : WorkflowExecutor
    {
        protected internal readonly IOutlookItemContainer outlookItemContainer;

        private IDataItemDetailForm ParentForm => this.outlookItemContainer.ParentItemDetailForm;

        /// <summary>
        /// Controls whose mandatory state was set by actions. The next status selection resets them
        /// to default, and a save empties the list without resetting them.
        /// </summary>
        private readonly List<IOutlookControl> mandatoryFieldsOutlookControlCache = new List<IOutlookControl>();
        /// <summary>
        /// One snapshot per control write by a SetFieldValue action, kept in write order; a control
        /// written by two actions gets two entries.
        /// </summary>
        private readonly List<RestoreableFieldControl> fieldsChangedBySetFieldValueCache = new List<RestoreableFieldControl>();

        public OutlookFormWorkflowExecutor(IOutlookItemContainer outlookItemContainer, WorkflowBusinessObject workflowBusinessObject, ActionsExecutor actionsExecutor)
            : base(outlookItemContainer.ItemStore, workflowBusinessObject, actionsExecutor)
        {
            if (outlookItemContainer == null)
            {
                throw new ArgumentNullException(nameof(outlookItemContainer));
            }
            this.outlookItemContainer = outlookItemContainer;
        }

        protected override void OnWorkflowStateSelected()
        {
            // Earlier changes are reverted first, so each status selection starts again from the
            // form's state before any action ran.
            this.UndoChangesMadeByBeforeSaveActions();

            // Runs before the selection checks below, so the previous actions' requirements are
            // applied even when the selection is cleared or equals the current status.
            this.InvokePreviousBeforeSaveActions(ActionEventType.OnSaving);

            if (this.SelectedStatusGuid == null)
            {
                return;
            }

            // Skip actions if status not changed
            if (this.CurrentStatusGuid != null && this.CurrentStatusGuid == this.SelectedStatusGuid)
            {
                return;
            }

            // Reached only when a status is selected and the item either has no current status or
            // the selection differs from it.
            this.InvokeBeforeSaveActions();
        }


        protected internal override void OnAfterSave()
        {
            // After a save the changes are kept. The mandatory cache is dropped without resetting
            // the states. Snapshots are restored with useNewValue true, which unlocks previously
            // editable controls and resets their change flags but leaves the written values in
            // place.
            this.mandatoryFieldsOutlookControlCache.Clear();
            this.RestoreFielControlsModifiedBySetFieldValueActions(useNewValue: true);
            base.OnAfterSave();
        }

        #region Override template methods
        protected override void OnWorkflowItemsLoaded()
        {
            base.OnWorkflowItemsLoaded();
        }

        protected override WorkflowItemType GetWorkflowItemType(WorkflowStateItem workflowStateItem)
        {
            // On a locked form only the current status remains selectable. Every other state is
            // shown inactive, and so is every state when there is no current status.
            if (this.ParentForm.IsFormLocked)
            {
                if (this.CurrentStatusGuid == null || !this.CurrentStatusGuid.Equals(workflowStateItem.StateGuid))
                {
                    return WorkflowItemType.Inactive;
                }
            }

            return base.GetWorkflowItemType(workflowStateItem);
        }

        protected override bool IsFieldValueSet(string fieldName)
        {
            return OutlookItemContainerHelper.IsFieldValueSet(this.ParentForm, fieldName, out var _);
        }

        protected override bool ExistsRelation(string folderName, KeyValuePair<string, string>[] fieldsConditions, string relationType = null)
        {
            // The form's relation control is used only when a relation type is given and a
            // matching control is found; otherwise the base implementation decides.
            IRelationControl relationControl = null;
            if (!string.IsNullOrEmpty(relationType))
            {
                relationControl = this.GetRelationControl(folderName, relationType);
            }

            if (relationControl == null)
            {
                return base.ExistsRelation(folderName, fieldsConditions, relationType);
            }

            if (fieldsConditions.IsEmpty())
            {
                // Without field conditions, a filled relation control is enough to count as an
                // existing relation.
                return relationControl.IsFilled;
            }

            if (relationControl.SelectedItemGuid == null)
            {
                return false;
            }

            // With conditions, the selected item is loaded and each condition must match under a
            // case-insensitive invariant comparison, with a null expected value compared as an
            // empty string. For example, condition ("State", "open") matches a stored "Open".
            var foundRelationItem = this.itemStore.LoadItem(relationControl.SelectedItemGuid.Value, folderName);
            if (foundRelationItem == null)
            {
                return false;
            }
            foreach (var fieldsCondition in fieldsConditions)
            {
                if (!Convert.ToString(foundRelationItem[fieldsCondition.Key])
                    .Equals(fieldsCondition.Value ?? string.Empty, StringComparison.InvariantCultureIgnoreCase))
                {
                    return false;
                }
            }

            return true;
        }

        protected override bool IsItemNew()
        {
            return this.outlookItemContainer.ParentItemDetailForm.IsNewItem;
        }

        protected override bool DoShowCanIgnoreActionFailedMessageBox(string message)
        {
            // Returns true only when the user answers Yes, which is also the default button.
            return MessageBoxHelper.Ask(this.ParentForm, message, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes;
        }

        protected override void ShowCannotIgnoreActionFailedMessageBox(string message)
        {
            MessageBoxHelper.Inform(this.ParentForm, message);
        }
        #endregion

        #region Private methods
        private IRelationControl GetRelationControl(string folderName, string relationType)
        {
            var copyItemRelationInfo = new CopyItemRelationInfo(WorkflowBusinessObject.ItemGuid, folderName, relationType, false);
            return OutlookItemContainerHelper.GetRelationControl(this.ParentForm, copyItemRelationInfo);
        }

        protected override Guid? GetItemTypeGuid()
        {
            return this.ParentForm.GetGuid(Constants.CommonSystemFields.GetItemTypeFieldName(WorkflowBusinessObject.FolderName));
        }

        private void SetFieldMandatoryState(IOutlookControl control, ColumnMandatoryType? mandatoryType = null)
        {
            // When a type is given, the call does nothing if the control already has that type or
            // is already Mandatory, so a weaker requirement never downgrades a mandatory one. A
            // null type always resets the state. Only an actual change refreshes the back color.
            if (mandatoryType != null)
            {
                if (control.MandatoryType == mandatoryType)
                {
                    return;
                }
                if (control.MandatoryType == ColumnMandatoryType.Mandatory) //There is no need to overwrite mandatory field
                {
                    return;
                }
            }

            control.SetMandatoryState(mandatoryType);
            ControlValidationHelper.UpdateControlBackColorByMandatoryRule(control, itemStore);
        }

        protected override bool CheckDatabaseFieldIsNotEmpty(string fieldName, CompletionLevel completionLevel, out bool canceledByUser)
        {
            // Always reports the field as filled and not cancelled by the user. On the form,
            // DatabaseFieldIsNotEmpty actions are handled by marking controls mandatory in
            // InvokeWorkflowActions.
            canceledByUser = false;
            return true;
        }

        private void InvokePreviousBeforeSaveActions(ActionEventType eventType)
        {
            var previousActionsGuids = BasicWorkflowManager.GetPreviousActions(this.itemStore, this.WorkflowBusinessObject.ItemGuid, this.IsUsingFlows);
            // A null result means there are no previous actions to re-apply.
            if (previousActionsGuids == null)
            {
                return;
            }

            foreach (var actionsGuid in previousActionsGuids)
            {
                var workflowActions = ActionHandler.GetRequirements(this.itemStore, actionsGuid, ActionEventType.OnSaving, true);
                if (!workflowActions.IsEmpty())
                {
                    this.InvokeWorkflowActions(workflowActions);
                }
            }
        }

        private void InvokeBeforeSaveActions()
        {
            Guid? currentActionGuid;
            // With flows, the action comes from the flow leading from the current status to the
            // selected one, and nothing runs if no such flow exists. Without flows, the action is
            // taken from the selected status. Value is safe here because OnWorkflowStateSelected
            // returns earlier when no status is selected.
            if (this.IsUsingFlows)
            {
                var flowIdentificator = BasicWorkflowManager.GetFlowItemIdentificator(this.itemStore, this.CurrentStatusGuid, this.SelectedStatusGuid.Value);
                if (flowIdentificator == null)
                {
                    return;
                }

                currentActionGuid = BasicWorkflowManager.GetFlowAction(this.itemStore, flowIdentificator.ItemGuid);
            }
            else
            {
                currentActionGuid = BasicWorkflowManager.GetStatusAction(this.itemStore, this.SelectedStatusGuid.Value);
            }

            if (currentActionGuid == null)
            {
                return;
            }

            // Requirements are placed before actions in the list, so they are processed first.
            var beforeSaveWorkflowActions = new List<Action>();
            var beforeUpdateTableRequirements = ActionHandler.GetRequirements(this.itemStore, currentActionGuid.Value, ActionEventType.OnSaving, false);
            if (!beforeUpdateTableRequirements.IsEmpty())
            {
                beforeSaveWorkflowActions.AddRange(beforeUpdateTableRequirements);
            }
            var beforeUpdateTableActions = ActionHandler.GetActions(this.itemStore, currentActionGuid.Value, ActionEventType.OnSaving, false);
            if (!beforeUpdateTableActions.IsEmpty())
            {
                beforeSaveWorkflowActions.AddRange(beforeUpdateTableActions);
            }
            this.InvokeWorkflowActions(beforeSaveWorkflowActions.ToArray());
        }

        private void InitializeOutlookControlMandatoryState(IOutlookControl control, CompletionLevel completionLevel)
        {
            // CannotIgnore maps to Mandatory and every other level maps to None. Because None
            // never overwrites Mandatory, a control marked CannotIgnore by one action stays
            // mandatory even if a later action gives it a lower level.
            SetFieldMandatoryState(control,
                completionLevel == CompletionLevel.CannotIgnore
                    ? ColumnMandatoryType.Mandatory 
                    : ColumnMandatoryType.None);

            // The Contains check keeps a single cache entry per control, however many actions
            // touch it.
            if (!mandatoryFieldsOutlookControlCache.Contains(control))
            {
                mandatoryFieldsOutlookControlCache.Add(control);
            }
        }

        private void InvokeWorkflowActions(Action[] workflowActions)
        {
            foreach (var workflowAction in workflowActions)
            {
                var completionLevel = this.actionsExecutor.GetUserCompletionLevelForAction(workflowAction);
                // Actions whose completion level for the current user is DoNothing have no effect
                // on the form.
                if (completionLevel == CompletionLevel.DoNothing)
                {
                    continue;
                }

                switch (workflowAction.Type)
                {
                    case "CheckPresenceOfRelation":
                        // A relation check becomes a mandatory mark only when it names a relation
                        // type and has no related conditions or related field; other relation
                        // checks, like any action type not listed here, are ignored.
                        if (!String.IsNullOrEmpty(workflowAction.RelationType) &&
                            String.IsNullOrEmpty(workflowAction.RelatedConditions) &&
                            String.IsNullOrEmpty(workflowAction.RelatedField))
                        {
                            var relationControl = GetRelationControl(workflowAction.RelatedTable, workflowAction.RelationType);
                            if (relationControl != null)
                            {
                                this.InitializeOutlookControlMandatoryState(relationControl, completionLevel);
                            }
                        }
                        break;
                    case "SetFieldValue":
                        if (workflowAction.DatabaseFieldToUpdate != null)
                        {
                            var fieldControlsToUpdate = this.outlookItemContainer.Controls.GetFieldControls(workflowAction.DatabaseFieldToUpdate);
                            if (!fieldControlsToUpdate.IsEmpty())
                            {
                                // Snapshots are taken before any value is written, so each one
                                // records the control's value before this action.
                                fieldControlsToUpdate.ForEach(fieldControl =>
                                {
                                    this.fieldsChangedBySetFieldValueCache.Add(new RestoreableFieldControl(fieldControl));
                                });
                                var value = this.actionsExecutor.GetSetFieldValueActionFieldValue(workflowAction);
                                foreach (var control in fieldControlsToUpdate)
                                {
                                    // True only for a new item that the form does not report as
                                    // changed.
                                    var useOldValidationLogic = (this.ParentForm.IsNewItem) && !this.ParentForm.IsChanged(false, null);
                                    OutlookItemContainerHelper.SetControlValue(control, value, useOldValidationLogic);
                                    // Written controls are locked; Restore later unlocks only
                                    // those that were editable when the snapshot was taken.
                                    control.LockItem();
                                }
                            }
                        }
                        break;
                    case "DatabaseFieldIsNotEmpty":
                        if (workflowAction.FieldName != null)
                        {
                            var fieldControls = this.outlookItemContainer.Controls.GetFieldControls(workflowAction.FieldName);
                            if (!fieldControls.IsEmpty())
                            {
                                foreach (var control in fieldControls)
                                {
                                    this.InitializeOutlookControlMandatoryState(control, completionLevel);
                                }
                            }
                        }
                        break;
                }
            }            
        }

        private void UndoChangesMadeByBeforeSaveActions()
        {
            // Each cached control is reset by calling SetFieldMandatoryState with a null type,
            // which always applies, before the cache is cleared.
            if (!this.mandatoryFieldsOutlookControlCache.IsEmpty())
            {
                foreach (var control in this.mandatoryFieldsOutlookControlCache)
                {
                    this.SetFieldMandatoryState(control);
                }
                this.mandatoryFieldsOutlookControlCache.Clear();
            }

            this.RestoreFielControlsModifiedBySetFieldValueActions();
        }

        private void RestoreFielControlsModifiedBySetFieldValueActions(bool useNewValue = false)
        {
            // Restores snapshots in the order they were taken, then empties the cache so later
            // calls find nothing to undo.
            if (this.fieldsChangedBySetFieldValueCache.IsEmpty())
            {
                return;
            }

            foreach (var fieldControl in this.fieldsChangedBySetFieldValueCache)
            {
                fieldControl.Restore(useNewValue);
            }
            this.fieldsChangedBySetFieldValueCache.Clear();
        }

        private string GetResourceString(string translateKey)
        {
           return ResourceManager.GetResourceString(translateKey);
        }

        #endregion
    }

    /// <summary>
    /// Captures a field control's value, change flag and editability when it is constructed, so
    /// that Restore can put the control back after an action has written to it.
    /// </summary>
    internal class RestoreableFieldControl
    {
        readonly IFieldControl fieldControl;
        readonly object previousValue;
        readonly bool isChanged;
        readonly bool isEditable;

        public RestoreableFieldControl(IFieldControl fieldControl)
        {
            this.fieldControl = fieldControl;
            this.previousValue = GetFieldValue(fieldControl);
            this.isChanged = fieldControl.IsChanged;
            this.isEditable = fieldControl.IsEditable;
        }

        private object GetFieldValue(IFieldControl fieldControl)
        {
            // An unbound relation control holds the unbound-item guid as its value, so its text is
            // saved instead; Restore then sets it back from that string.
            if (fieldControl is IRelationControl && Equals(fieldControl.EditValue, ApplicationSettings.UNBOUND_ITEM_GUID))
            {
                return fieldControl.Text;
            }
            else
            {
                return fieldControl.EditValue;
            }
        }
        
        public void Restore(bool useNewValue = false)
        {
            // Unlocks the control only if it was editable at snapshot time, so a control that was
            // locked before stays locked.
            if (this.isEditable)
            {
                this.fieldControl.LockItem(false);
            }
            // When useNewValue is true, the value currently in the control is kept and only the
            // lock and change flag are restored.
            if (!useNewValue)
            {
                if (this.fieldControl is IRelationControl && this.previousValue is string)
                {
                    this.fieldControl.SetControlValueFromString((string)this.previousValue);
                }
                else
                {
                    this.fieldControl.SetControlValue(this.previousValue);
                }
            }
            // The change flag is reset only if the control was unchanged at snapshot time; a
            // control that was already changed keeps its current flag.
            if (!this.isChanged)
            {
                this.fieldControl.MakeNotChanged();
            }
        }
    }
}
