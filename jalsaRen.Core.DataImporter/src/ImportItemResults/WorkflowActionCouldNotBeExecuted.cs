/*
 * Reports a workflow transition whose action or requirement failed during import. The constructor
 * attaches the failure to the import field matching a field-emptiness or relation-presence
 * requirement, otherwise to the status field, while FieldName keeps the status field's name. It
 * records once whether the user is an admin or may ignore the action, which decides whether Skip
 * can be changed and whether the message warns that the action cannot be skipped. The message
 * prefers the business object's own text for the failed requirement and otherwise fills resource
 * templates with the previous and new states.
 */
using System;
using System.Linq;
using System.Text;
using jalsaRen.Core.Data;
using jalsaRen.Core.DataImporter.Data;
using jalsaRen.Core.DataImporter.Interfaces;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces.DataImport;
using jalsaRen.Core.Resources;
using jalsaRen.Core.Workflow;
using jalsaRen.Core.Xml;
using jalsaRen.Core.Xml.Actions;
using Action = jalsaRen.Core.Xml.Actions.Action;

namespace jalsaRen.Core.DataImporter.ImportItemResults
{
    public class WorkflowActionCouldNotBeExecuted : ImportProcessFailedResultBase
    {
        private readonly IImportWorkflowBusinessObject workflowBusinessObject;
        private readonly string previousState;
        private readonly string newState;
        private readonly bool isUserAdmin;
        private readonly bool canIgnoreAction;

        public WorkflowActionCouldNotBeExecuted(
            ImportItemContainer importItemContainer,
            ImportFieldDefinition statusFieldDefinition,
            IImportFieldsProvider fieldsProvider,
            Action workflowAction,
            string newState,
            string previousState)
            : base(importItemContainer, GetFieldDefinitionAssociatedToErrorOrDefault(fieldsProvider, statusFieldDefinition, workflowAction))
        {
            if (workflowAction == null)
                throw new ArgumentNullException("workflowAction");

            // The item must implement IImportWorkflowBusinessObject because GetErrorDescription
            // asks it for the failed requirement's message.
            var workflowBusinessObject = importItemContainer.Item as IImportWorkflowBusinessObject;
            if (workflowBusinessObject == null)
                throw new InvalidOperationException("Import data item is of unexpected type");
            if (fieldsProvider == null)
                throw new ArgumentNullException("fieldsProvider");

            // FieldName shows the status field even when FieldDefinition points at a requirement's
            // field.
            FieldName = !string.IsNullOrEmpty(statusFieldDefinition.DisplayName) ? statusFieldDefinition.DisplayName : statusFieldDefinition.InternalName;
            Action = workflowAction;
            this.workflowBusinessObject = workflowBusinessObject;
            this.previousState = previousState;
            this.newState = newState;

            // Admin membership and ignore rights are computed once here; IsSkipValueReadOnly and
            // the error message both read these stored flags.
            var permissionsManager = PermissionsManager.Create(importItemContainer.ItemStore);
            isUserAdmin = permissionsManager.IsInAdminGroup;
            canIgnoreAction = BasicWorkflowManager.CanUserIgnoreAction(workflowAction, permissionsManager, importItemContainer.ItemStore);
        }

        /// <summary>
        /// Gets the field definition that the requirement of the workflow action is associated with,
        /// otherwise the status field definition.
        /// </summary>
        private static ImportFieldDefinition GetFieldDefinitionAssociatedToErrorOrDefault(
            IImportFieldsProvider fieldsProvider, ImportFieldDefinition statusFieldDefinition,  Action workflowAction)
        {
            switch (workflowAction.Type)
            {
                // SingleOrDefault throws if more than one field has the action's internal name;
                // when none matches, the code falls through to the status field.
                case "DatabaseFieldIsNotEmpty":
                    var fieldByInternalNameAssociatedWithAction = (ImportFieldDefinition)fieldsProvider.Fields.SingleOrDefault(
                        x => (x.InternalName == workflowAction.FieldName));
                    if (fieldByInternalNameAssociatedWithAction != null)
                        return fieldByInternalNameAssociatedWithAction;

                    break;
                case "CheckPresenceOfRelation":
                    var fieldByRelationAssociatedWithAction = fieldsProvider.Fields.Where(
                        field =>
                        {
                            var tableColumn = field.TableColumn;
                            if (tableColumn == null)
                                return false;

                            // A multivalue expression column can reference several table and
                            // relation-type pairs, so any pair matching the action's related table
                            // and relation type counts.
                            if (tableColumn.Type == Xml.TableDefinition.ColumnType.MultivalueExpression)
                            {
                                var relatedTablesAndRelationTypesFromExpression =
                                    tableColumn.GetRelatedTablesAndRelationTypesFromExpression(out _);
                                return relatedTablesAndRelationTypesFromExpression.Any(
                                    x => x.Key == workflowAction.RelatedTable && x.Value == workflowAction.RelationType);
                            }

                            return tableColumn.RelationType == workflowAction.RelationType && tableColumn.RelatedTable == workflowAction.RelatedTable;
                        });

                    // When several fields match, the first in provider order is used.
                    if (!fieldByRelationAssociatedWithAction.IsEmpty())
                        return (ImportFieldDefinition)fieldByRelationAssociatedWithAction.First();
                    break;
            }

            return statusFieldDefinition;
        }

        public override string FieldName { get; }
        internal Action Action { get; }

        /// <summary>
        /// When user is admin user can't say if state action is skipped, since he can anyway - whether user is no admin
        /// but action can be ignored - allowed to ignore.
        /// </summary>
        public override bool IsSkipValueReadOnly
        {
            // Skip stays editable for admins or for users allowed to ignore the action; a
            // non-admin without ignore rights gets a read-only Skip.
            get { return !isUserAdmin && !canIgnoreAction; }
        }

        /// <summary>
        /// If field that is being processed is associated with the workflow action, there is no need to assign value,
        /// it already does it by itself.
        /// </summary>
        protected override bool AssignNewValueToDataObjectImmediatelyOnChange
        {
            // For workflow fields the base Skip and NewValue setters only store the value, leaving
            // the item untouched, because the workflow action writes it.
            get { return !FieldDefinition.IsWorkflowField; }
        }

        public override string EditorCacheIdentifier
        {
            get
            {
                // Requirement-specific suffixes keep cached editors apart per field or per
                // relation; a field requirement on Title yields the class name plus
                // "_DatabaseFieldIsNotEmpty:Title".
                switch (Action.Type)
                {
                    case "DatabaseFieldIsNotEmpty":
                        return base.EditorCacheIdentifier + "_" + Action.Type + ":" + Action.FieldName;

                    case "CheckPresenceOfRelation":
                        return base.EditorCacheIdentifier + "_" + Action.Type + ":" + Action.RelatedTable + "_" + Action.RelationType;
                    default:
                        return base.EditorCacheIdentifier;
                }
            }
        }

        protected override string GetErrorDescription()
        {
            var errorBuilder = new StringBuilder();

            // The business object's own message for the failed requirement wins; it is trimmed and
            // given a closing period, so "Value needed" becomes "Value needed.".
            var actionErrorDescription = workflowBusinessObject.GetFailedRequirementAdditionalMessage(Action)?.Trim();
            if (!string.IsNullOrEmpty(actionErrorDescription))
            {
                errorBuilder.Append(actionErrorDescription);

                if (!actionErrorDescription.EndsWith("."))
                {
                    errorBuilder.Append(".");
                }
            }
            else
            {
                // Without that message, action types that perform work get a template naming the
                // previous state, the new state and the action name, and any other type is
                // reported as an unmet requirement.
                switch (Action.Type)
                {
                    case "CreateTask":
                    case "SendEmail":
                    case "WriteJournalEntry":
                    case "SetFieldValue":
                        // An empty or null action name falls back to the literal "SetFieldValue"
                        // for all four of these types.
                        errorBuilder.AppendFormat(GetResourceString("Reasons_WorkflowActionCouldNotBeExecuted"), previousState, newState, string.IsNullOrEmpty(Action.Name) ? "SetFieldValue" : (Action.Name ?? ""));
                        break;
                    default:
                        errorBuilder.AppendFormat(GetResourceString("Reasons_WorkflowRequirementsNotMet"), previousState, newState);
                        break;
                }
            }

            // Same condition as IsSkipValueReadOnly, so the warning appears exactly when Skip
            // cannot be changed.
            if (!isUserAdmin && !canIgnoreAction)
            {
                errorBuilder.Append(" ");
                errorBuilder.Append(GetResourceString("Reasons_WorkflowActionCannotBeSkipped"));
            }

            return errorBuilder.ToString();
        }

        private string GetResourceString(string translateKey)
        {
            return StaticCachedResourceStringManager.GetResourceString(typeof(Interfaces.IImportItemProcessor).Assembly, translateKey);
        }
    }
}
