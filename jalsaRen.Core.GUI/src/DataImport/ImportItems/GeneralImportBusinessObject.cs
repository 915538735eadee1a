/*
 * Workflow business object for one item being imported, bound to its ImportItemContainer. It plugs
 * the import-specific workflow and actions executors into the base through the factory overrides,
 * keeps typed references to both, and copies the container's ProcessWorkflowActions flag onto
 * each. Relations pending in the container count as set values. Whether a field is locked comes
 * from the actions executor's record of SetFieldValue writes.
 */
using System;
using System.Collections.Generic;
using jalsaRen.Core.Data;
using jalsaRen.Core.DataImporter.Data;
using jalsaRen.Core.DataImporter.Interfaces;
using jalsaRen.Core.GUI.DataImport.ImportItems.ActionExecutors;
using jalsaRen.Core.GUI.Extensions;
using jalsaRen.Core.GUI.Workflow;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Xml.Actions;
using Action = jalsaRen.Core.Xml.Actions.Action;

namespace jalsaRen.Core.GUI.DataImport.ImportItems
{
    internal class GeneralImportBusinessObject : jalsaRen.Core.GUI.Data.BusinessObjects.WorkflowBusinessObject, IImportWorkflowBusinessObject, IImportBusinessObject
    {
        private ImportDataWorkflowExecutor importDataWorkflowExecutor;
        private ImportDataActionsExecutor importDataActionsExecutor;

        internal GeneralImportBusinessObject(Guid itemGuid, IUserLicenseLocalItemStore itemStore, ImportItemContainer importItemContainer)
            : base(itemGuid, importItemContainer.FolderName, itemStore)
        {
            if (importItemContainer == null)
            {
                throw new ArgumentNullException("importItemContainer");
            }
            ImportItemContainer = importItemContainer;
            // Both executor fields are assigned only in the two Create overrides below, so these
            // lines depend on the base construction having called them.
            this.importDataWorkflowExecutor.ProcessWorkflowActions = importItemContainer.ProcessWorkflowActions;
            this.importDataActionsExecutor.ProcessWorkflowActions = importItemContainer.ProcessWorkflowActions;
        }

        public ImportItemContainer ImportItemContainer { get; }

        /// <summary>
        /// Returning true asks the base to suppress the DatabaseFieldIsNotEmpty action during
        /// mandatory rule checks.
        /// </summary>
        protected override bool SuppressDatabaseFieldIsNotEmptyActionOnMandatoryRuleCheck => true;

        protected override WorkflowExecutor CreateWorkflowExecutor(IUserLicenseLocalItemStore itemStore, ActionsExecutor actionsExecutor)
        {
            // The assignment keeps a typed reference to the executor that the base receives, so
            // its flag can be set in the constructor.
            return this.importDataWorkflowExecutor = new ImportDataWorkflowExecutor(itemStore, this, actionsExecutor);
        }

        protected override ActionsExecutor CreateInternalActionsExecutor(IUserLicenseLocalItemStore itemStore)
        {
            return this.importDataActionsExecutor = new ImportDataActionsExecutor(itemStore, this);
        }

        public bool CanSatisfyActions(IEnumerable<Action> actionsToComplete, out List<Action> failedActions)
        {
            // Delegates to the workflow executor, whose SetFieldValue check is the import-specific
            // one.
            return this.WorkflowExecutor.CanSatisfyActions(actionsToComplete, out failedActions);
        }

        public override bool IsValueSet(string fieldName, bool considerEmptyAndDefaultAsSet = false)
        {
            // A relation pending in the container counts as a set value before the base check is
            // consulted.
            if (this.IsRelationSet(fieldName))
            {
                return true;
            }
            return base.IsValueSet(fieldName, considerEmptyAndDefaultAsSet);
        }

        public bool IsFieldLockedBySetFieldValueAction(string fieldName)
        {
            return this.importDataActionsExecutor.IsFieldLockedBySetFieldValueAction(fieldName);
        }

        protected internal override bool CheckWorkflowExecutorInitializedStatus()
        {
            // Replaces the base check with the executor's own IsInitialized state.
            return this.WorkflowExecutor.IsInitialized; //workflow executor must be initialized for import process.
        }

        /// <summary>
        /// Explicit interface implementation that exposes the base GetField to import code through
        /// IImportBusinessObject.
        /// </summary>
        ItemField IImportBusinessObject.GetField(string fieldName)
        {
            return base.GetField(fieldName);
        }
    }
}
