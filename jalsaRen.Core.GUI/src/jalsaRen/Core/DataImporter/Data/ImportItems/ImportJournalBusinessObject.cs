/*
 * Adapts the journal business object for data import. The base class's executor factory methods
 * are overridden to create import-specific workflow and actions executors. The constructor then
 * passes the container's ProcessWorkflowActions to both. Field checks treat a set relation as a
 * set value, and a lock query is answered by the actions executor. The mandatory-rule check is
 * told to suppress its database-field-is-not-empty action.
 */
using System;
using System.Collections.Generic;

using jalsaRen.Core.DataImporter.Interfaces;
using jalsaRen.Core.GUI.Data.BusinessObjects;
using jalsaRen.Core.GUI.Extensions;
using jalsaRen.Core.GUI.Workflow;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Xml.Actions;

using Action = jalsaRen.Core.Xml.Actions.Action;

namespace jalsaRen.Core.DataImporter.Data.ImportItems
{
    /// <summary> An implementation of the <see cref="JournalBusinessObject"/> with data importing abilities. </summary>
    internal class ImportJournalBusinessObject : JournalBusinessObject, IImportWorkflowBusinessObject
    {
        /// <summary>
        /// Set only inside the two factory overrides, which return the same instance they store
        /// here.
        /// </summary>
        private GUI.DataImport.ImportItems.ActionExecutors.ImportDataWorkflowExecutor importDataWorkflowExecutor;
        private GUI.DataImport.ImportItems.ActionExecutors.ImportDataActionsExecutor importDataActionsExecutor;

        /// <inheritdoc/>
        internal ImportJournalBusinessObject(Guid itemGuid, IUserLicenseLocalItemStore itemStore, ImportItemContainer importItemContainer) : base(itemGuid, itemStore)
        {
            // Checked first because the container's ProcessWorkflowActions is read just below.
            if (importItemContainer is null)
            {
                throw new ArgumentNullException(nameof(importItemContainer));
            }

            this.ImportItemContainer = importItemContainer;
            
            // Both fields must already be assigned by the factory overrides, which the base
            // constructor has to have invoked; otherwise these assignments would hit null.
            this.importDataWorkflowExecutor.ProcessWorkflowActions = importItemContainer.ProcessWorkflowActions;
            this.importDataActionsExecutor.ProcessWorkflowActions = importItemContainer.ProcessWorkflowActions;
        }

        /// <inheritdoc/>
        public ImportItemContainer ImportItemContainer { get; }

        /// <summary>
        /// Keeps a typed reference to the import workflow executor so the constructor can configure
        /// it after the base constructor runs.
        /// </summary>
        protected override WorkflowExecutor CreateWorkflowExecutor(IUserLicenseLocalItemStore itemStore, ActionsExecutor actionsExecutor)
        {
            return this.importDataWorkflowExecutor = new GUI.DataImport.ImportItems.ActionExecutors.ImportDataWorkflowExecutor(itemStore, this, actionsExecutor);
        }

        protected override ActionsExecutor CreateInternalActionsExecutor(IUserLicenseLocalItemStore itemStore)
        {
            return this.importDataActionsExecutor = new GUI.DataImport.ImportItems.ActionExecutors.ImportDataActionsExecutor(itemStore, this);
        }

        /// <summary>
        /// Constant true, passed to the base mandatory rule check to suppress that action for
        /// imported journals.
        /// </summary>
        protected override bool SuppressDatabaseFieldIsNotEmptyActionOnMandatoryRuleCheck => true;

        /// <summary>
        /// Forwards to the workflow executor and returns its verdict; the actions it cannot satisfy
        /// come back through failedActions.
        /// </summary>
        public bool CanSatisfyActions(IEnumerable<Action> actionsToComplete, out List<Action> failedActions)
        {
            return this.WorkflowExecutor.CanSatisfyActions(actionsToComplete, out failedActions);
        }
        
        /// <summary>
        /// Returns true as soon as a relation for the field is set, without consulting the stored
        /// value. Otherwise the base decides, using considerEmptyAndDefaultAsSet.
        /// </summary>
        public override bool IsValueSet(string fieldName, bool considerEmptyAndDefaultAsSet = false)
        {
            if (this.IsRelationSet(fieldName))
            {
                return true;
            }

            return base.IsValueSet(fieldName, considerEmptyAndDefaultAsSet);
        }

        /// <summary>
        /// Answered by the import actions executor, so the answer depends on the SetFieldValue
        /// actions it has run.
        /// </summary>
        public bool IsFieldLockedBySetFieldValueAction(string fieldName)
        {
            return this.importDataActionsExecutor.IsFieldLockedBySetFieldValueAction(fieldName);
        }

        protected internal override bool CheckWorkflowExecutorInitializedStatus()
        {
            return this.WorkflowExecutor.IsInitialized;
        }

        /// <summary>
        /// Exposes the inherited GetField through the import interface.
        /// </summary>
        Core.Data.ItemField IImportBusinessObject.GetField(string fieldName)
        {
            return this.GetField(fieldName);
        }
    }
}
