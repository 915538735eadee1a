/*
 * Reports that a workflow action locks the field being imported, either a LockItem action or a
 * SetFieldValue action. For SetFieldValue, the constructor works out the value the action would
 * write and makes it the pending new value. It also records once whether the user is an
 * administrator or may ignore the action. Toggling Skip switches the pending value between the
 * imported Excel value and that proposed value. The description adds a not-skippable note under
 * the same condition that makes Skip read-only.
 */
using System.Text;

using jalsaRen.Core.DataImporter.Data;
using jalsaRen.Core.Data;
using jalsaRen.Core.Modules;
using jalsaRen.Core.Workflow;
using jalsaRen.Core.Resources;
using jalsaRen.Core.Interfaces;
using System;
using jalsaRen.Core.Extensions;
using Action = jalsaRen.Core.Xml.Actions.Action;

namespace jalsaRen.Core.DataImporter.ImportItemResults
{
    public class FieldIsLockedByWorkflowActionResult : ImportProcessFailedResultBase
    {
        private readonly Action lockFieldAction;
        private readonly object actionProposedValue;
        private readonly bool isUserAdmin;
        private readonly bool canIgnoreAction;

        public FieldIsLockedByWorkflowActionResult(ImportItemContainer importItemContainer,
            ImportFieldDefinition fieldDefinition,
            Action lockFieldAction) : base(importItemContainer, fieldDefinition)
        {
            this.lockFieldAction = lockFieldAction;

            // Only SetFieldValue actions carry a value; for LockItem actions actionProposedValue
            // stays null.
            if (lockFieldAction.Type == "SetFieldValue")
            {
                jalsaRen.Core.Xml.TableDefinition.TableDefinition itemFolder = ModuleManager.GetTableDefinition(importItemContainer.ItemStore, importItemContainer.Item.FolderName);
                actionProposedValue = BasicWorkflowManager.GetSetFieldValueActionFieldValue(lockFieldAction, (OutlookItem)importItemContainer.Item, importItemContainer.ItemStore, itemFolder);
                base.NewValue = actionProposedValue;
            }

            PermissionsManager permissions = PermissionsManager.Create(importItemContainer.ItemStore);
            isUserAdmin = permissions.IsInAdminGroup;
            canIgnoreAction = BasicWorkflowManager.CanUserIgnoreAction(lockFieldAction, permissions, importItemContainer.ItemStore);
        }

        protected override bool AssignNewValueToDataObjectImmediatelyOnChange
        {
            get { return false; }
        }

        public override bool IsSkipValueReadOnly
        {
            // Skip can be changed only by an administrator or by a user allowed to ignore this
            // action.
            get { return !isUserAdmin && !canIgnoreAction; }
        }

        public override bool CanBeIgnoredWithWarning
        {
            get { return true; }
        }
        
        public override bool Skip
        {
            get
            {
                return base.Skip;
            }

            set
            {
                // Skipping keeps the imported Excel value; un-skipping falls back to the
                // workflow's proposed value, which is null for LockItem actions.
                base.NewValue = value ? OriginalExcelValue : actionProposedValue;
                base.Skip = value;
            }
        }

        public override object NewValue
        {
            get { return newValue; }
            // Assigning throws; the pending value changes only through the Skip setter, which
            // writes base.NewValue.
            set { throw new NotImplementedException(); }
        }

        protected override string GetErrorDescription()
        {
            StringBuilder description = new StringBuilder();

            switch (lockFieldAction.Type)
            {
                case "LockItem":
                    description.Append(GetResourceString("Reasons_FieldIsLockedByLockFieldAction"));
                    break;

                case "SetFieldValue":
                    description.Append(GetResourceString("Reasons_FieldIsLockedBySetFieldValueAction"));
                    break;

                // Any other action type throws.
                default:
                    throw new NotImplementedException();
            }

            if (!isUserAdmin && !canIgnoreAction)
            {
                description.Append(" ");
                description.Append(GetResourceString("Reasons_WorkflowActionCannotBeSkipped"));
            }

            return description.ToString();
        }

        private static string GetResourceString(string translateKey)
        {
            // Resource strings come from the assembly holding FieldIsReadOnlyResult.
            return StaticCachedResourceStringManager.GetResourceString(typeof(FieldIsReadOnlyResult).Assembly, translateKey);
        }
    }
}
