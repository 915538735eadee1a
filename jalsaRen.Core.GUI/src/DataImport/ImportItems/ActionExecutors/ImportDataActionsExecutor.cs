/*
 * Actions executor used while importing. It runs workflow actions only when ProcessWorkflowActions
 * is set and never shows dialogs during execution. It records every field that a SetFieldValue
 * action has written, so the import business object can treat those fields as locked. Relations
 * created by actions are added to the import item container of the business object, and setting an
 * item owner is only logged as unsupported.
 */
using System;
using System.Collections.Generic;
using jalsaRen.Core.Data;
using jalsaRen.Core.DataImporter.Interfaces;
using jalsaRen.Core.Enums;
using jalsaRen.Core.GUI.Workflow;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Xml.Actions;
using Action = jalsaRen.Core.Xml.Actions.Action;
using WorkflowBusinessObject = jalsaRen.Core.GUI.Data.BusinessObjects.WorkflowBusinessObject;
using ActionEventType = jalsaRen.Core.Enums.ActionEventType;

namespace jalsaRen.Core.GUI.DataImport.ImportItems.ActionExecutors
{
    internal class ImportDataActionsExecutor : ActionsExecutor
    {
        /// <summary>
        /// The same business object given to the base, cast once in the constructor to reach its
        /// ImportItemContainer.
        /// </summary>
        private readonly IImportWorkflowBusinessObject importWorkflowBusinessObject;
        /// <summary>
        /// Names of fields written through SetFieldValue. Entries are only added, never removed,
        /// for the life of this executor.
        /// </summary>
        private readonly HashSet<string> fieldsChangedBySetFieldValueAction = new HashSet<string>();

        public ImportDataActionsExecutor(IUserLicenseLocalItemStore itemStore, WorkflowBusinessObject businessObject)
            : base(itemStore, businessObject)
        {
            var importWorkflowBusinessObject = businessObject as IImportWorkflowBusinessObject;
            // A business object that is not an IImportWorkflowBusinessObject stops construction
            // with InvalidOperationException.
            if (importWorkflowBusinessObject == null)
            {
                throw new InvalidOperationException("BusinessObject has to implement 'IImportWorkflowBusinessObject' interface");
            }
            this.importWorkflowBusinessObject = importWorkflowBusinessObject;
        }

        protected override bool CanShowDialogDuringActionExecution => false;

        internal bool ProcessWorkflowActions { get; set; }

        public override bool InvokeActions(Action[] actions, ActionEventType eventType)
        {
            // With ProcessWorkflowActions false, every invocation reports true without running any
            // action.
            if (!this.ProcessWorkflowActions)
            {
                return true;
            }
            return base.InvokeActions(actions, eventType);
        }

        internal bool IsFieldLockedBySetFieldValueAction(string fieldName)
        {
            return this.fieldsChangedBySetFieldValueAction.Contains(fieldName);
        }

        /// <summary>
        /// The new modifier re-exposes the protected base method as internal, so
        /// ImportDataWorkflowExecutor can compute the value a SetFieldValue action would write.
        /// </summary>
        internal new object GetSetFieldValueActionFieldValue(Action action)
        {
            return base.GetSetFieldValueActionFieldValue(action);
        }

        protected override void SetFieldValue(ActionEventType eventType, string fieldName, object value)
        {
            // The base write runs first; if it throws, the field is not recorded as locked.
            base.SetFieldValue(eventType, fieldName, value);
            if (!this.fieldsChangedBySetFieldValueAction.Contains(fieldName))
            {
                this.fieldsChangedBySetFieldValueAction.Add(fieldName);
            }
        }

        protected override void CreateRelation(Guid itemGuid, string folderName, string relationType)
        {
            // The relation links the current data item to the given item, with the store's user as
            // owner, and goes into the container rather than being applied directly.
            this.importWorkflowBusinessObject.ImportItemContainer.AddRelation(new UniqueRelation(dataItem.ItemGuid, itemGuid, dataItem.FolderName, folderName, itemStore.UserGuid, relationType));
        }

        protected override bool SetItemOwner(Action action)
        {
            //All actions must be implemented for ImportDataActionsExecutor
            //Reason: Exactly the same actions as for regular workflow actions executor should be executed in import dialog. 
            //In other case user could decide based on actions executed in import wizard if workflow is in acceptable state,
            //but it would fail if imported in regular way.
            Logger.LogWarning("'" + action.Type + "' action was not executed, action is not supported by ImportDataActionsExecutor.");
            return true;
        }
    }
}
