/*
 * Serializable data holder for one workflow step. Type holds one of the ActionType constants and
 * decides which group of properties is meaningful, while Name, ExecuteOnlyOnce, ActionRelevantList
 * and Message are shared by all kinds. The class has no logic beyond CopyTo, which duplicates
 * every public property onto another instance by reflection.
 */
using System;
using System.Reflection;

namespace jalsaRen.Core.Xml.Actions
{
    /// <summary>
    /// One workflow action or requirement. Type names which of the properties apply.
    /// </summary>
    [Serializable]
    public class Action
    {
        /// <summary>
        /// Type is a free string; these constants are the kind names defined here, and a Type
        /// matching none of them selects no group of properties.
        /// </summary>
        public const string ActionTypeAreEqual = "AreEqual";
        public const string ActionTypeCheckPresenceOfRelation = "CheckPresenceOfRelation";
        public const string ActionTypeDatabaseFieldIsNotEmpty = "DatabaseFieldIsNotEmpty";
        public const string ActionTypeSetFieldValue = "SetFieldValue";
        public const string ActionTypeCreateRelation = "CreateRelation";
        public const string ActionTypeCreateTask = "CreateTask";
        public const string ActionTypeLockForm = "LockForm";
        public const string ActionTypeLockItem = "LockItem";
        public const string ActionTypeSendEmail = "SendEmail";
        public const string ActionTypeSetItemOwner = "SetItemOwner";
        public const string ActionTypeWriteJournalEntry = "WriteJournalEntry";

        public string Type { get; set; }
        public string Name { get; set; }
        public bool ExecuteOnlyOnce { get; set; }
        public ActionRelevant[] ActionRelevantList { get; set; }
        public string Message { get; set; }

        // AreEqual
        public string ActualValue { get; set; }
        public string ExpectedValue { get; set; }
        public string NotEqualMessage { get; set; }

        // DatabaseFieldIsNotEmpty, SetFieldValue, lock actions
        public string FieldName { get; set; }
        public string EmptyMessage { get; set; }
        public string TriggeredDatabaseField { get; set; }
        public string DatabaseFieldToUpdate { get; set; }
        public string NewValue { get; set; }
        public string LockDatabaseField { get; set; }

        // CheckPresenceOfRelation, CreateRelation
        public string RelationType { get; set; }
        public string RelatedTable { get; set; }
        public string RelatedField { get; set; }
        public string RelatedFieldValue { get; set; }
        public string RelatedConditions { get; set; }
        public string CreateRelationModule { get; set; }
        public string CreateRelationName { get; set; }
        /// <summary>
        /// CreateCopy, like the other bool properties, defaults to false when never set.
        /// </summary>
        public bool CreateCopy { get; set; }

        // SendEmail
        public string RecipientUsers { get; set; }
        public string RecipientGroups { get; set; }
        public string EmailSubject { get; set; }
        public string EmailBody { get; set; }

        // WriteJournalEntry
        public string JournalEntrySubject { get; set; }
        public string JournalEntryDescription { get; set; }
        public string JournalEntryType { get; set; }
        public string JournalEntryImportance { get; set; }
        public string JournalEntryEnumValue { get; set; }
        public string JournalEntryPrevEnumValue { get; set; }
        public string JournalEntryChangedField { get; set; }

        // CreateTask
        public string TaskSubject { get; set; }
        public string TaskFrom { get; set; }
        public string TaskTo { get; set; }
        public string TaskType { get; set; }
        public string TaskPriority { get; set; }
        /// <summary>
        /// Task dates, type and priority are kept as text, not parsed values, so their format is
        /// whatever the stored text holds.
        /// </summary>
        public string TaskDueDate { get; set; }
        public string TaskReminderDate { get; set; }
        public string TaskCompany { get; set; }
        public string TaskContact { get; set; }
        public string TaskSuperiorItem { get; set; }
        public string TaskRelations { get; set; }
        public bool TaskWindowOpenWhenPossible { get; set; }

        /// <summary>
        /// Copies every property of this action onto the target action.
        /// </summary>
        public void CopyTo(Action target)
        {
            // Reflects over Action itself, not the runtime type, so properties a subclass adds are
            // not copied. Values are assigned as they are: ActionRelevantList ends up as the same
            // array in both actions, so changing an element through one shows in the other. Every
            // property here has a setter; a get-only one added later would make SetValue throw.
            // target must not be null.
            foreach (var property in typeof(Action).GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                property.SetValue(target, property.GetValue(this, null), null);
            }
        }
    }
}
