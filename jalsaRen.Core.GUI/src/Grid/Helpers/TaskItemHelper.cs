/*
 * Helpers that move tasks between the local item store and Outlook and change their dates,
 * reminders and completion. SetFollowUp turns a follow-up preset into a start and due date. The
 * date-based SetFollowUp reopens a completed task through ChangeTaskStatus before it writes those
 * dates. ChangeTaskStatus by Guid loads a business object and lets the BusinessObject overload set
 * the workflow state and completion fields; it then saves and only afterwards reports a workflow
 * change. CreateTask and AssignTask work on Outlook TaskItem objects, and IsUserEmail decides
 * which contact address a task is assigned to.
 */
using System;

using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.Data.Permissions;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Exceptions;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.OutlookAccess;
using jalsaRen.Core.OutlookAccess.Interfaces;
using jalsaRen.Core.Workflow;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Data;
using jalsaRen.Core.GUI.Data.BusinessObjects;
using jalsaRen.Core.GUI.Workflow;
using jalsaRen.Resources;
using ModulePermission = jalsaRen.Core.Data.Permissions.ModulePermission;

namespace jalsaRen.Core.GUI.Grid.Helpers
{
    public class TaskItemHelper : BasicTaskItemHelper
    {
        /// <summary>
        /// The two target states for ChangeTaskStatus; each one picks both a workflow state and the
        /// Complete, PercentCompleteDecimal and CompletedDate values.
        /// </summary>
        public enum TaskStatus
        {
            Completed,
            NotStarted,
        }

        /// <summary>
        /// Metoda vytvořuje úlohu v Outlooku na základě přiřazení ze seznamu.
        /// </summary>
        public static TaskItem CreateTask(Guid taskItemGuid, IOutlookApplication olApplication, IUserLicenseLocalItemStore itemStore)
        {
            // The task is first looked up in Outlook by its Guid in the Tasks folder; a TaskItem
            // is built from the stored item only when Outlook has none.
            var taskItemDescriptor = OutlookItemDescriptor.Create(taskItemGuid, "Tasks");
            var taskItem = olApplication.GetItemByDescription(taskItemDescriptor) as TaskItem;

            if (taskItem == null)
            {
                var item = itemStore.LoadItem(taskItemGuid, "Tasks");

                // A missing stored item, or one already marked Complete (an absent value is read
                // as false), gets no new Outlook task, so the method returns null in those cases.
                if (item != null && !item.GetBoolean("Complete", false).Value)
                {
                    taskItem = Library.CreateOutlookItem(item, olApplication, itemStore) as TaskItem;

                    if (item["StartDate"] != null)
                    {
                        // A reminder is set only when StartDate carries a time of day: a StartDate
                        // at exactly midnight leaves the reminder off, while 14:30 sets
                        // ReminderTime to that moment.
                        if (((DateTime)item["StartDate"]).TimeOfDay != TimeSpan.Zero)
                        {
                            taskItem.ReminderSet = true;
                            taskItem.ReminderTime = (DateTime)item["StartDate"];
                        }
                    }
                }
            }

            return taskItem;
        }

        /// <summary>
        /// Metoda nastavuje nebo ruší úlohu na základě výběru z nabídky.
        /// </summary>
        public static void SetFollowUp(IUserLicenseLocalItemStore itemStore, Guid taskIdentifier, TaskFollowUpType followUpType)
        {
            DateTime? startDateSet, dueDateSet;

            // Each preset starts from today's date with the time cut off; ThisWeek spans the
            // current work week from its start to its end, and NextWeek moves both ends seven days
            // forward.
            switch (followUpType)
            {
                case TaskFollowUpType.Today:
                    startDateSet = DateTime.Now.Date;
                    dueDateSet = startDateSet.Value;
                    break;
                case TaskFollowUpType.Tomorrow:
                    startDateSet = DateTime.Now.Date.AddDays(1);
                    dueDateSet = startDateSet.Value;
                    break;
                case TaskFollowUpType.ThisWeek:
                    startDateSet = DateTime.Now.Date.GetWorkWeekStart();
                    dueDateSet = DateTime.Now.Date.GetWorkWeekEnd();
                    break;
                case TaskFollowUpType.NextWeek:
                    startDateSet = DateTime.Now.Date.GetWorkWeekStart().AddDays(7);
                    dueDateSet = DateTime.Now.Date.GetWorkWeekEnd().AddDays(7);
                    break;
                // NoDate gives null for both dates, which makes the overload below clear StartDate
                // and DueDate.
                case TaskFollowUpType.NoDate:
                    startDateSet = null;
                    dueDateSet = null;
                    break;
                // Any other value ends here with an ArgumentException, including Custom, which
                // GetTaskFollowUpType can return.
                default:
                    throw new ArgumentException(Enum.GetName(typeof(TaskFollowUpType), followUpType) + " is unknown TaskFollowUpType");
            }

            SetFollowUp(itemStore, taskIdentifier, startDateSet, dueDateSet);
        }
        /// <summary>
        /// Maps stored dates back to a preset. Once either date is set, only the due date is
        /// examined: today gives Today, the next day gives Tomorrow, the same week number gives
        /// ThisWeek and the following week number gives NextWeek. A start date without a due date,
        /// or a due date outside these ranges, gives Custom.
        /// </summary>
        public static TaskFollowUpType GetTaskFollowUpType(DateTime? startDate, DateTime? dueDate)
        {
            if (!startDate.HasValue && !dueDate.HasValue)
                return TaskFollowUpType.NoDate;
            if (dueDate.HasValue)
            {
                // The order of checks matters: today and tomorrow usually share the current week
                // number, so the day checks must run before the week checks.
                if (dueDate.Value.Date == DateTime.Now.Date)
                    return TaskFollowUpType.Today;
                if (dueDate.Value.Date == DateTime.Now.Date.AddDays(1))
                    return TaskFollowUpType.Tomorrow;
                if (dueDate.Value.GetWeekNumber() == DateTime.Now.GetWeekNumber())
                    return TaskFollowUpType.ThisWeek;
                if (dueDate.Value.GetWeekNumber() == DateTime.Now.GetWeekNumber() + 1)
                    return TaskFollowUpType.NextWeek;
            }
            return TaskFollowUpType.Custom;
        }

        /// <summary>
        /// Metoda nastavuje nebo ruší úlohu na základě zadaného období.
        /// </summary>
        /// <remarks>
        /// Pokud nejsou definovány hodnoty startDate i dueDate, 
        /// datumy (startDate, dueDate) se smažou z databáze.
        /// </remarks>
        public static void SetFollowUp(IUserLicenseLocalItemStore itemStore, Guid taskIdentifier, DateTime? startDate, DateTime? dueDate, bool? reminder = null, DateTime? reminderDate = null)
        {
            try
            {
                // A completed task is reopened first. That ChangeTaskStatus overload saves the
                // item itself, so the load below sees the reopened version.
                if (new TasksHelper(itemStore).IsTaskCompleted(taskIdentifier) && 
                    !ChangeTaskStatus(itemStore, taskIdentifier, TaskStatus.NotStarted))
                {
                    Logger.LogWarning($"Cannot change status on task with ItemGUID = {taskIdentifier}");
                    MessageBoxHelper.Warn(ResourceManager.GetResourceString("INSUFFICIENT_PERMISSIONS_FOR_ACTION"));
                    return;
                }
                // The item is loaded after any status change, so the dates are written onto its
                // latest stored state.
                var task = itemStore.LoadItem(taskIdentifier, "Tasks");
                task.SetDateTime("StartDate", startDate);
                task.SetDateTime("DueDate", dueDate);

                // With an explicit flag, true keeps the given reminderDate, else the stored
                // ReminderDate, else the new due date; false clears ReminderDate.
                if (reminder != null)
                {
                    task.SetBoolean("Reminder", reminder.Value);
                    task.SetDateTime("ReminderDate", reminder == true
                        ? reminderDate ?? task.GetDateTime("ReminderDate", dueDate)
                        : null);
                }
                else
                {
                    // Without a flag, an existing reminder keeps its time of day but moves to the
                    // new due day: a reminder at 09:30 with a due date two days later becomes
                    // 09:30 on that later day. With no due date the reminder is left as it was.
                    var taskReminderDate = task.GetDateTime("ReminderDate");
                    if (taskReminderDate != null && dueDate != null)
                        task.SetDateTime("ReminderDate", dueDate.Value.Date.Add(taskReminderDate.Value.TimeOfDay));
                }
                itemStore.SaveItem(task);
            }
            catch (ItemConflictException)
            {
                // On a save conflict the whole method runs again with the same arguments, which
                // reloads the item and reapplies the dates.
                SetFollowUp(itemStore, taskIdentifier, startDate, dueDate, reminder, reminderDate);
            }
        }

        /// <summary>
        /// Metoda priradi ulohu konkretni osobe v Outlooku.
        /// </summary>
        public static void AssignTask(IOutlookApplication outlook, OutlookItem userItem, TaskItem task)
        {
            if (outlook == null)
            {
                throw new ArgumentNullException(nameof(outlook));
            }

            if (task == null)
            {
                throw new ArgumentNullException(nameof(task));
            }

            if (userItem == null)
            {
                throw new ArgumentNullException(nameof(userItem));
            }

            string assignMail;
            bool isCurrentUser;
            // The current user's SMTP address must be non-empty, because IsUserEmail throws
            // ArgumentNullException for an empty address.
            string currentUserMail = outlook.CurrentUserSmtpAddress;

            isCurrentUser = IsUserEmail(userItem, currentUserMail, out assignMail);

            // A task for the current user, or for a contact without any e-mail address, is left
            // unassigned and unchanged.
            if (isCurrentUser)
            {
                return;
            }

            if (string.IsNullOrEmpty(assignMail))
            {
                return;
            }

            task.AssignToAddress = assignMail;
        }

        /// <summary>
        /// Metoda ridi stav úlohy. Dle návrhu FD 1.8 se jedná v tomto kontextu pouze o binární prechod stavu.
        /// </summary>
        /// <remarks>
        /// Pokud je k typu úlohy připojen workflow, přepíná se stav v binárním prechodu - nastaví se StateEn a PrevStateEn.
        /// Poté se nastaví hodnoty Complete, PercentCompleteDecimal a CompletedDate. Metoda změny neukládá.
        /// </remarks>
        public static bool ChangeTaskStatus(IUserLicenseLocalItemStore itemStore, BusinessObject taskItem, TaskStatus newStatus, out bool workflowStatusChanged)
        {
            // The out flag is cleared first, so every early return reports that no workflow change
            // happened.
            workflowStatusChanged = false;

            // Both permission checks run before any field is touched, so a refusal leaves taskItem
            // unmodified.
            if (!PermissionsManager.Create(itemStore).RequestModulePermission(ModulePermission.Edit, taskItem))
                return false;

            if (!CanSetTaskCompletedRelatedFields(new ControlPermissions(itemStore), taskItem.OwnerGuid))
                return false;

            var itemTypeIdentifier = taskItem.GetGuid("TypeEn");
            var taskHelper = new TasksHelper(itemStore);

            // Workflow states are switched only when the item type in TypeEn has a workflow
            // attached; otherwise only the completion fields below change.
            if (itemTypeIdentifier != null && BasicWorkflowManager.IsWorkflowAttachedToItemType(itemStore, itemTypeIdentifier.Value))
            {
                Guid? newWorkflowStatus;

                switch (newStatus)
                {
                    case TaskStatus.Completed:
                        newWorkflowStatus = taskHelper.GetTaskCompletedStateGuid(taskItem);
                        break;
                    case TaskStatus.NotStarted:
                        newWorkflowStatus = taskHelper.GetTaskNotStartedStateGuid(taskItem);
                        break;
                    default:
                        throw new InvalidOperationException(Enum.GetName(typeof(TaskStatus), newStatus) + " is unknown TaskStatus");
                }

                var oldWorkflowStatus = taskItem.GetGuid("StateEn");
                // The state moves only when the helper finds a target that differs from StateEn.
                // The old state is kept in PrevStateEn so the caller can report the transition. If
                // the workflow forbids the move, false is returned before any completion field is
                // set.
                if (newWorkflowStatus != null && oldWorkflowStatus != newWorkflowStatus)
                {
                    if (!WorkflowManager.CanChangeStatusOnItem((WorkflowBusinessObject)taskItem, newWorkflowStatus.Value))
                        return false;
                    taskItem.SetGuid("StateEn", newWorkflowStatus.Value);
                    taskItem.SetGuid("PrevStateEn", oldWorkflowStatus);
                    workflowStatusChanged = true;
                }
            }

            bool isCompleted;
            decimal percentCompleted;
            DateTime? completedDate;

            // Completed sets Complete to true, PercentCompleteDecimal to 1, CompletedDate to now,
            // and turns the reminder off. NotStarted sets false, 0 and no completed date, and
            // leaves Reminder untouched.
            switch (newStatus)
            {
                case TaskStatus.Completed:
                    isCompleted = true;
                    percentCompleted = decimal.One;
                    completedDate = DateTime.Now;
                    taskItem.SetBoolean("Reminder", false);
                    break;
                case TaskStatus.NotStarted:
                    isCompleted = false;
                    percentCompleted = decimal.Zero;
                    completedDate = null;
                    break;
                default:
                    throw new InvalidOperationException(Enum.GetName(typeof(TaskStatus), newStatus) + " is unknown TaskStatus");
            }

            taskItem.SetBoolean("Complete", isCompleted);
            taskItem.SetDecimal("PercentCompleteDecimal", percentCompleted);
            taskItem.SetDateTime("CompletedDate", completedDate);

            // The changes exist only in memory at this point; the caller must save the item.
            return true;
        }

        /// <summary>
        /// Metoda ridi stav úlohy. Dle návrhu FD 1.8 se jedná v tomto kontextu pouze o binární prechod stavu.
        /// </summary>
        /// <remarks>
        /// Úloha se načte, změní se její stav a uloží se. Pokud se změnil stav workflow, zavolá se po uložení jeho zpracování.
        /// </remarks>
        public static bool ChangeTaskStatus(IUserLicenseLocalItemStore itemStore, Guid taskIdentifier, TaskStatus newStatus)
        {
            // The item is loaded and initialized as a business object so the overload above can
            // read TypeEn, StateEn and OwnerGuid.
            var dataItem = BusinessObjectsFactory.Create(taskIdentifier, "Tasks", itemStore);
            dataItem.LoadFromDatabaseAndInitialize();
            bool workflowStatusChanged = false;
            // A refused status change leaves the item unsaved and returns false.
            if (!ChangeTaskStatus(itemStore, dataItem, newStatus, out workflowStatusChanged))
                return false;
            // Before saving, the modification fields are stamped with the current user and the
            // object's pre-save logic runs.
            ItemManager.SetChangedItemCompulsoryFields(dataItem, itemStore.UserGuid);
            dataItem.OnBeforeSave();
            if (itemStore.SaveItem(dataItem))
            {
                // The previous and new states passed on are the ones the overload wrote into
                // PrevStateEn and StateEn.
                if (workflowStatusChanged)
                {
                    //Call this method after transaction commit
                    BasicWorkflowManager.WorkflowStatusChanged(itemStore, dataItem, itemStore.UserGuid, dataItem.GetGuid("PrevStateEn"), dataItem.GetGuid("StateEn").Value);
                }
                return true;
            }
            // A failed save returns false, and no workflow change is reported.
            return false;
        }

        /// <summary>
        /// Určuje, jestli se daná mailová adresa nachází mezi emailovými adresami v item-e.
        /// </summary>
        /// <param name="item"> item pro zjištění, jestli je to současný uživatel</param>
        /// <param name="mail"> mail současného uživatele</param>
        /// <param name="assignMail"> mail, který se vrací v případě že se nenachází v mezi emailovými adresami současný mail</param>
        /// <returns>true - pokud je zadaný mail shodné s emailem v item-u</returns>
        public static bool IsUserEmail(OutlookItem item, string mail, out string assignMail)
        {
            if (item == null)
            {
                throw new ArgumentNullException(nameof(item));
            }

            if (string.IsNullOrEmpty(mail))
            {
                throw new ArgumentNullException(nameof(mail));
            }

            assignMail = null;

            // Both address fields are cast to string, so each must hold a string or be null.
            string email1 = (string)item["Email1Address"];
            string email2 = (string)item["Email2Address"];

            if (!string.IsNullOrEmpty(email1))
            {
                // Each address is trimmed and compared with mail ignoring case. Email1 is checked
                // before Email2, and either match returns true with assignMail left null.
                if (string.Compare(email1.Trim(), mail, true) == 0)
                {
                    return true;
                }
            }

            if (!string.IsNullOrEmpty(email2))
            {
                if (string.Compare(email2.Trim(), mail, true) == 0)
                {
                    return true;
                }
            }

            // With no match, assignMail is Email1Address if it is non-empty, else Email2Address,
            // which may itself be null or empty; neither address is trimmed here.
            assignMail = string.IsNullOrEmpty(email1) ? email2 : email1;
            return false;
        }
    }
}
