/*
 * Workflow executor for an item being imported. It judges workflow rules against the pending
 * import data as well as the stored item. SetFieldValue actions get their own feasibility check;
 * for relation fields this weighs item locking, relation-removal rules, mandatory type, a global
 * setting and module edit permission. Relation existence and field-set tests look first at the
 * relations the import item container will add or remove. Message boxes are suppressed, and
 * Validate does nothing when ProcessWorkflowActions is false. The actions executor passed in must
 * be an ImportDataActionsExecutor, because the ActionsExecutor property casts to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Permissions;
using jalsaRen.Core.DataImporter.Interfaces;
using jalsaRen.Core.Enums;
using jalsaRen.Core.GUI.Data.BusinessObjects;
using jalsaRen.Core.GUI.Extensions;
using jalsaRen.Core.GUI.Workflow;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Xml.Actions;
using Action = jalsaRen.Core.Xml.Actions.Action;
using WorkflowBusinessObject = jalsaRen.Core.GUI.Data.BusinessObjects.WorkflowBusinessObject;
using ModulePermission = jalsaRen.Core.Data.Permissions.ModulePermission;

namespace jalsaRen.Core.GUI.DataImport.ImportItems.ActionExecutors
{
    public class ImportDataWorkflowExecutor : WorkflowExecutor
    {
        private readonly IImportBusinessObject importWorkflowBusinessObject;

        internal bool ProcessWorkflowActions { get; set; } = true;

        public ImportDataWorkflowExecutor(IUserLicenseLocalItemStore itemStore, WorkflowBusinessObject workflowBusinessObject, ActionsExecutor actionsExecutor)
            : base(itemStore, workflowBusinessObject, actionsExecutor)
        {
            if (itemStore == null)
            {
                throw new ArgumentNullException(nameof(itemStore));
            }
            if (workflowBusinessObject == null)
            {
                throw new ArgumentNullException(nameof(workflowBusinessObject));
            }
            if (!(workflowBusinessObject is IImportBusinessObject))
            {
                throw new InvalidOperationException("wokrflowBusinessObject does not implement IImportWorkflowBusinessObject interface");
            }
            this.importWorkflowBusinessObject = (IImportBusinessObject)this.WorkflowBusinessObject;
        }

        /// <summary>
        /// Throws InvalidCastException if the executor was constructed with any other actions
        /// executor type.
        /// </summary>
        private ImportDataActionsExecutor ActionsExecutor => (ImportDataActionsExecutor)this.actionsExecutor;

        protected override string DatabaseFieldIsNotEmptyActionFailedMessage => "ItemEmptyImportDataMessage";

        protected override bool CanSatisfyAction(Action action, CompletionLevel completionLevel, out bool canceledByUser)
        {
            if (action.Type == "SetFieldValue")
            {
                canceledByUser = false;
                // SetFieldValue actions must not use CanIgnore; that completion level throws
                // instead of returning.
                if (completionLevel == CompletionLevel.CanIgnore)
                {
                    throw new InvalidOperationException("CompletionLevel of type CanIgnore is not supported for SetFieldValue action type");
                }

                // An action with no target field has nothing to write, so it always counts as
                // satisfiable.
                if (action.DatabaseFieldToUpdate == null)
                {
                    return true;
                }

                if (this.WorkflowBusinessObject.IsFieldReadOnly(action.DatabaseFieldToUpdate))
                {
                    return false;
                }

                var fieldValue = this.ActionsExecutor.GetSetFieldValueActionFieldValue(action);

                // For fields that are not relation-backed, the answer is whether the business
                // object validates the value the action would write.
                if (!RelationTypeToPermissionKeyMappings.CheckPermissionKeyPresence(this.WorkflowBusinessObject.FolderName, action.DatabaseFieldToUpdate))
                {
                    return this.WorkflowBusinessObject.Validate(action.DatabaseFieldToUpdate, fieldValue, true);
                }

                // A null value on a relation field means removing the current relation. It
                // succeeds if there is no related item. Otherwise the item must not be locked, the
                // folder must allow removing that relation type, and the field must not be
                // Mandatory or Unique. For example, a Mandatory field with an existing related
                // item gives false.
                if (fieldValue == null)
                {
                    var relationType = RelationTypeToPermissionKeyMappings.GetRelationType(this.WorkflowBusinessObject.FolderName, action.DatabaseFieldToUpdate);
                    var relationsManager = new jalsaRen.Core.Data.RelationsManager(this.itemStore);
                    var relatedItem = relationsManager.GetSingleRelatedItemIdentificator(this.WorkflowBusinessObject.ItemGuid, relationType);
                    if (relatedItem == null)
                    {
                        return true;
                    }
                    if (jalsaRen.Core.Workflow.BasicWorkflowManager.IsItemLocked(this.itemStore, this.WorkflowBusinessObject.ItemGuid))
                    {
                        return false;
                    }
                    if (!RelationTypeToPermissionKeyMappings.CanRemoveRelation(this.WorkflowBusinessObject.FolderName, relationType))
                    {
                        return false;
                    }
                    ColumnMandatoryType mandatoryType = this.WorkflowBusinessObject.GetFieldMandatoryType(action.DatabaseFieldToUpdate);
                    if (mandatoryType == ColumnMandatoryType.Mandatory || mandatoryType == ColumnMandatoryType.Unique)
                    {
                        return false;
                    }
                }
                else
                {
                    // A non-GUID value on a relation field is satisfiable only if the folder has a
                    // column whose name equals the field name exactly, case included.
                    if (!Utility.IsGuid(fieldValue))
                    {
                        var availableColumns = itemStore.GetFields(this.WorkflowBusinessObject.FolderName);
                        return availableColumns.Any(x => x.ColumnName.Equals(action.DatabaseFieldToUpdate));
                    }
                    // A GUID value means adding a relation. It fails if the global setting is
                    // Disallow, if the item is locked, or if the user lacks module Edit
                    // permission.
                    var globalSettingsManager = new GlobalSettingsManager(this.itemStore);
                    if (globalSettingsManager.AllowAddRelationsToNonEditableItems == AddRelationsToNonEditableItemsTypes.Disallow)
                    {
                        return false;
                    }
                    if (jalsaRen.Core.Workflow.BasicWorkflowManager.IsItemLocked(this.itemStore, this.WorkflowBusinessObject.ItemGuid))
                    {
                        return false;
                    }
                    var permissionsManager = PermissionsManager.Create(itemStore);
                    if (!permissionsManager.RequestModulePermission(ModulePermission.Edit, this.WorkflowBusinessObject))
                    {
                        return false;
                    }
                }
                return true;
            }
            // Every action type other than SetFieldValue uses the base check.
            return base.CanSatisfyAction(action, completionLevel, out canceledByUser);
        }

        public override bool Validate(bool displayOptionalMessages)
        {
            // With ProcessWorkflowActions false, validation reports success without checking
            // anything.
            if (!this.ProcessWorkflowActions)
            {
                return true;
            }
            return base.Validate(displayOptionalMessages);
        }

        protected override Action[] GetRequirementActionsToBeValidated()
        {
            return null; //no check is required for imported item.
        }

        protected override bool IsFieldValueSet(string fieldName)
        {
            // A relation pending in the import container counts as set even when the stored field
            // is empty.
            if (this.importWorkflowBusinessObject.IsRelationSet(fieldName))
            {
                return true;
            }
            return base.IsFieldValueSet(fieldName);
        }

        protected override bool ShowCanIgnoreActionFailedMessageBox(string message)
        {
            // Shows nothing. The result is true exactly when the inherited displayOptionalMessages
            // flag is false.
            return displayOptionalMessages == false;
        }

        protected override void ShowCannotIgnoreActionFailedMessageBox(string message)
        {
            //no message box should be displayed when importing actions
        }

        protected override bool CanBeWorkflowHistoryDeleted()
        {
            // Always allows the workflow history to be deleted during import.
            return true;
        }

        protected override void SetEditValueToFirstActiveStatusIfNoStatusDefined()
        {
            //null value can be set in database manually. When new item with null status which is needed by workflow is imported,
            //it could end in 'jalsaRen.Exceptions.WorkflowException: The Status of the Item with GUID=... is not defined.' exception,
            //so if value is null then is should just fail as older versions did.
        }

        protected override bool ExistsRelation(string folderName, KeyValuePair<string, string>[] fieldsConditions, string relationType = null)
        {
            // A pending added relation wins outright, and fieldsConditions is then ignored.
            // Otherwise a stored relation must exist and must not be pending removal. For example,
            // a stored relation to folder X that is also listed in RelationsToRemove gives false.
            if (this.IsRelationAdded(folderName, relationType))
            {
                return true;
            }
            if (!base.ExistsRelation(folderName, fieldsConditions, relationType))
            {
                return false;
            }
            return !this.IsRelationRemoved(folderName, relationType);
        }

        private bool IsRelationAdded(string folderName, string relationType = null)
        {
            return this.IsRelationContained(folderName, this.importWorkflowBusinessObject.ImportItemContainer.Relations, relationType);
        }

        private bool IsRelationRemoved(string folderName, string relationType = null)
        {
            return this.IsRelationContained(folderName, this.importWorkflowBusinessObject.ImportItemContainer.RelationsToRemove, relationType);
        }

        private bool IsRelationContained(string folderName, IEnumerable<UniqueRelation> relations, string relationType = null)
        {
            // Matching uses only FolderName2. A null or empty relationType matches relations of
            // any type, while a given type must also match RelationType exactly.
            if (string.IsNullOrEmpty(relationType))
            {
                return relations.Any(x => x.FolderName2 == folderName);
            }
            return relations.Any(x => x.FolderName2 == folderName && x.RelationType == relationType);
        }
    }
}
