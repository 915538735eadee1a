/*
 * Maps the fields of an Outlook task onto the local OutlookItem record during synchronization. It
 * turns Outlook's status, importance, sensitivity and completion values into the store's
 * enumeration GUIDs, flags and dates. CopyDataIntoOutlookItemFromField handles these fields first,
 * then either returns early or falls through to the shared IItemBaseExtensions copy. The private
 * helpers resolve names through GlobalSettingsManager and EnumerationsManager against the same
 * ILocalItemStore. IsCurrentUserTaskSolver is a separate check of the TASKSOLVER relation for the
 * store's user.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Office.Interop.Outlook;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.OutlookAccess.Interfaces;
using jalsaRen.Core.Xml.SynchronizationSettings;

namespace jalsaRen.Core.OutlookAccess.Extensions
{
    public static class ITaskItemExtensions
    {
        #region Extension copied from TaskItem
        #region Field names
        /// <summary>
        /// Outlook property names read through the task's string indexer. Importance and
        /// PercentComplete are also used as local field names when those fields are cleared.
        /// </summary>
        private const string STATUS_FIELD_NAME = "Status";
        private const string SUBJECT_FIELD_NAME = "Subject";
        private const string PERCENT_COMPLETE_FIELD_NAME = "PercentComplete";
        private const string SENSITIVITY_FIELD_NAME = "Sensitivity";
        private const string IMPORTANCE_FIELD_NAME = "Importance";
        private const string COMPLETE_FIELD_NAME = "Complete";
        private const string COMPLETED_DATE_FIELD_NAME = "CompletedDate";

        /// <summary>
        /// Local decimal field for completion, where 1 means fully complete.
        /// </summary>
        private const string PERCENT_COMPLETE_DECIMAL_FIELD_NAME = "PercentCompleteDecimal";
        #endregion

        /// <summary>
        /// Task state, subject and importance fully replace the generic copy and return early.
        /// Sensitivity, percent complete and complete only adjust the item, then fall through to
        /// the shared copy at the end.
        /// </summary>
        public static void CopyDataIntoOutlookItemFromField(this ITaskItem taskItem, OutlookField field, OutlookItem item, ILocalItemStore itemStore)
        {
            // Task state is matched on the database field name, before the switch on the Outlook
            // field name. It is the only branch keyed that way.
            if (field.DatabaseFieldName == "StateEn")
            {
                // When copying TaskState we use currently still valid Status property of the Outlook item (taskItem) and it's sensitive to synchronization only if the item's status is synchronizable or it's status is "completed"
                if ((OlTaskStatus)taskItem[STATUS_FIELD_NAME] != OlTaskStatus.olTaskComplete && !TasksHelper.IsItemStatusSynchronizableWithOutlook(itemStore, (ItemIdentificator) item))
                    return;
                // Reads the stored TypeEn and StateEn of this item. An empty result means the item
                // has not been stored yet.
                DbQueryParameter[] pars = { new DbQueryParameter("@ItemID", item.ItemGuid) };
                DataSet ds = itemStore.SearchItemsIntoDataSet("ItemID = @ItemID", item.FolderName, pars, null, new [] { "TypeEn", "StateEn" });
                Guid? taskItemTypeGuid;
                // A new item is given the Task value of the TaskType enumeration as its type, so
                // the status lookup below has a type to resolve against. That GUID is null if the
                // enumeration has no Task value.
                if (!ds.DataSetHasData())
                {
                    var taskItemType = new EnumerationsManager(itemStore).GetEnumValueItemByName("Task", "TaskType");
                    taskItemTypeGuid = taskItemType?.ItemGuid;
                    item.SetGuid("TypeEn", taskItemTypeGuid);
                }
                else
                {
                    // Column 0 is TypeEn, the first of the two requested columns.
                    taskItemTypeGuid = ds.GetFirstRow()[0] as Guid?;
                }
                if (taskItemTypeGuid == null)
                    return; // TaskType could not be found, we will not set Task Status then (we need also TaskType for correct Task Status)
                // The Outlook status is passed as its integer, 0 to 4. Any other number throws
                // ArgumentOutOfRangeException from GetTaskStatusGuid, which is not caught here.
                Guid? taskStatusGuid = GetTaskStatusGuid(itemStore, taskItemTypeGuid.Value, (int)taskItem[STATUS_FIELD_NAME]);
                if (taskStatusGuid == null)
                    return; // We could not find value of task status, skip then
                item.SetFieldValue(field.DatabaseFieldName, field.Type, taskStatusGuid);
                return;
            }
            switch (field.OutlookFieldName)
            {
                // 1. Special character "/" handling (Slash special character)
                // 2. 'FileAs' generating
                case SUBJECT_FIELD_NAME:
                    // The helper writes both Subject and FileAs, so the generic copy is skipped
                    // for this field.
                    SetFileAsAndSubject(itemStore, taskItem, item, taskItem.GetTaskParentItemIdentificator(itemStore));
                    return;
                case SENSITIVITY_FIELD_NAME:
                    // Only olPrivate gives Private true; olNormal, olPersonal and olConfidential
                    // all give false. The generic copy still runs afterwards.
                    item.SetBoolean("Private", (OlSensitivity)taskItem[SENSITIVITY_FIELD_NAME] == OlSensitivity.olPrivate);
                    break;
                case IMPORTANCE_FIELD_NAME:
                    // The integer Importance field is cleared, and the importance is stored
                    // instead as an enumeration GUID in the mapped database field, which may be
                    // null.
                    item.SetInteger(IMPORTANCE_FIELD_NAME, null);
                    item.SetGuid(field.DatabaseFieldName, GetImportanceGuid(taskItem, itemStore, field.OutlookFieldName));
                    return;
                case PERCENT_COMPLETE_FIELD_NAME:
                    // The integer PercentComplete field is cleared before the shared copy runs.
                    item.SetInteger(PERCENT_COMPLETE_FIELD_NAME, null);
                    break;
                case COMPLETE_FIELD_NAME:
                    {
                        // The stored version of the item, or null for a new one, decides whether
                        // an existing completion date is kept or cleared.
                        OutlookItem oldItem = itemStore.LoadItem(item);
                        int percentComplete = 1;
                        if ((bool) taskItem[COMPLETE_FIELD_NAME])
                        {
                            // Task has been completed (PercentComplete == 1 && Complete == true)
                            // RemindTime field should be removed
                            item.SetBoolean("Reminder", false);
                            // The first completion stamps the current local time. A later sync of
                            // an item that already has a completion date keeps the earlier date.
                            if (oldItem == null || oldItem.GetDateTime(COMPLETED_DATE_FIELD_NAME) == null)
                                item.SetDateTime(COMPLETED_DATE_FIELD_NAME, DateTime.Now);
                            item.SetDecimal(PERCENT_COMPLETE_DECIMAL_FIELD_NAME, percentComplete);
                        }
                        else
                        {
                            // Task was incompleted (Complete == false []never was PercentComplete == 1])
                            if (oldItem != null)
                            {
                                // Un-completing clears the completion date. Percent is reset to 0
                                // only when the stored value was exactly 1, so a partial value
                                // such as 0.5 survives. A new item that is not complete gets
                                // neither change.
                                item.SetDateTime(COMPLETED_DATE_FIELD_NAME, null);
                                if (oldItem.GetDecimal(PERCENT_COMPLETE_DECIMAL_FIELD_NAME) == percentComplete)
                                    item.SetDecimal(PERCENT_COMPLETE_DECIMAL_FIELD_NAME, 0);
                            }
                        }
                        break;
                    }
            }
            // Shared copy for every field that did not return early above.
            IItemBaseExtensions.CopyDataIntoOutlookItemFromField(taskItem, field, item, itemStore);
        }

        /// <summary>
        /// Subject and FileAs both start as the Outlook subject. With extended task functionality
        /// on and a parent in a superior item folder, a subject already prefixed with the parent's
        /// FileAs and ": " loses that prefix, while FileAs keeps the full text. Otherwise FileAs is
        /// generated from the parent. Example: parent FileAs "Acme" and subject "Acme: Call" give
        /// Subject "Call" and FileAs "Acme: Call".
        /// </summary>
        private static void SetFileAsAndSubject(ILocalItemStore itemStore, ITaskItem taskItem, OutlookItem diItem, ItemIdentificator taskParentItemIdentificator)
        { // On Synchronize
            // 1. Special character "/" handling (bug #890 - Slash special character)
            // 2. 'FileAs' generating (bug #230 - FileAs in a SubTash doesn't show the main tasks)
            OutlookItem relatedItem = taskParentItemIdentificator != null ? itemStore.LoadItem(taskParentItemIdentificator) : null;
            string subject, fileAs;
            subject = fileAs = taskItem.Subject;

            var tasksHelper = new TasksHelper(itemStore);
            // 1.
            if (new GlobalSettingsManager(itemStore).EnableExtendedTasksFunctionality)
            {
                if (relatedItem != null && TasksHelper.IsSuperiorItemFolder(relatedItem.FolderName, false))
                {
                    string fileAsWithoutSpecialCharacter = relatedItem.FileAs + ": ";
                    if (!string.IsNullOrEmpty(subject) && subject.StartsWith(fileAsWithoutSpecialCharacter))
                    {
                        subject = subject.Remove(0, fileAsWithoutSpecialCharacter.Length);
                    }
                    else
                    {
                        // 2.
                        fileAs = tasksHelper.GenerateFileAs(relatedItem, fileAs);
                    }
                }
            }

            // Both values are written whether or not extended functionality is on.
            diItem.SetString(SUBJECT_FIELD_NAME, subject);
            diItem.SetString("FileAs", fileAs);
        }

        /// <summary>
        /// Maps the Outlook status number to the state name configured in GlobalSettings. It then
        /// looks up that name in the status enumeration linked to the task type's model and returns
        /// its GUID.
        /// </summary>
        private static Guid? GetTaskStatusGuid(ILocalItemStore itemStore, Guid taskType, int status)
        {
            var gsm = new GlobalSettingsManager(itemStore);
            string fileAs;
            // 0 is not started, 1 in progress, 2 completed, 3 waiting on someone else and 4
            // deferred.
            switch (status)
            {
                case 0: fileAs = gsm.TasksNotStartedState; break;
                case 1: fileAs = gsm.TasksInProgressState; break;
                case 2: fileAs = gsm.TasksCompletedState; break;
                case 3: fileAs = gsm.TasksWaitOnSomeoneElseState; break;
                case 4: fileAs = gsm.TasksDeferredState; break;
                default: throw new ArgumentOutOfRangeException(nameof(status));
            }
            if (string.IsNullOrEmpty(fileAs))
            {
                // In some circumstances we could receive status which is not defined in GlobalSettings (ie. custom status) - if so, we just return and won't write anything to our task item
                Logger.LogWarning($"Task status '{status}' does not have FileAs defined in GlobalSettings");
                return null;
            }
            DbQueryParameter[] pars = { new DbQueryParameter("@ItemID", taskType) };
            // The query goes from the task type to the Models row whose ParentType matches it,
            // then to that model's EnumTypes row. If no row is found, the name is null and no
            // status is set.
            string enumName = itemStore.SearchItemsIntoDataSet("SELECT EnumName FROM EnumTypes WHERE ItemID = (SELECT EnumTypeGUID FROM Models WHERE ParentType = (@ItemID))", pars).GetFirstRow()?[0] as string;
            if (enumName == null)
                return null;
            // Null when the enumeration has no value with the configured name.
            return new EnumerationsManager(itemStore).GetEnumValueItemByName(fileAs, enumName)?.ItemGuid;
        }

        private static Guid? GetImportanceGuid(ITaskItem taskItem, ILocalItemStore itemStore, string outlookFieldName)
        {
            // The lookup name is the enum member name without its olImportance prefix; for
            // example, olImportanceHigh becomes High and is searched in TaskImportance.
            string fileAs = Enum.GetName(typeof(OlImportance), (OlImportance)taskItem[outlookFieldName]).Replace("olImportance", string.Empty);
            var enumValueItem = new EnumerationsManager(itemStore).GetEnumValueItemByName(fileAs, "TaskImportance");
            Guid? itemGuid = enumValueItem?.ItemGuid;
            // A missing value is logged, and the caller then writes a null GUID.
            if (itemGuid == null)
                Logger.LogWarning($"Value with name = '{fileAs}' could not be found in TaskImportance enumeration");
            return itemGuid;

        }
        #endregion

        /// <summary>
        /// True when the current CRM user is a solver of the task (TASKSOLVER relation).
        /// </summary>
        public static bool IsCurrentUserTaskSolver(this ITaskItem taskItem, IUserLicenseLocalItemStore itemStore)
        {
            // An item with no GUID is never a solver, and the relation lookup is skipped.
            var itemGuid = taskItem.ItemGuid;
            return itemGuid.HasValue && itemStore.IsRelationPresent(itemGuid.Value, itemStore.UserGuid, "TASKSOLVER", false);
        }
    }
}
