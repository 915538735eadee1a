/*
 * Turns an e-mail into a Task item and links the task to related records. ShouldEmailBeConverted
 * declines when the mail already has a TASKORIGIN relation and hands back that task.
 * TryCreateItems builds the task from the subject, body, importance and optional follow-up
 * parameters, and refuses when a mandatory superior item, company or contact cannot be satisfied.
 * Otherwise it saves the task, then adds solver, delegator, superior, contact, user, origin and
 * category relations in that order. The fields itemStore, permissionsManager and relationManager,
 * and the relation helpers called here, come from ConvertEmailHelperBase.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Interfaces.Office;
using Guid = System.Guid;

namespace jalsaRen.Core.Helpers.ConvertTo
{
    using RelationsManager = jalsaRen.Core.Data.RelationsManager;
    public class ConvertToTaskHelper : ConvertEmailHelperBase
    {
        /// <summary>
        /// Optional follow-up settings. Null makes start and due dates today and sets no reminder.
        /// </summary>
        private readonly Hashtable parameters;

        /// <summary>
        /// When parameters is omitted it stays null, which selects the today-based defaults in
        /// TryCreateItems.
        /// </summary>
        public ConvertToTaskHelper(IItemStore itemStore, PermissionsManager permissionsManager, Hashtable parameters = null)
            : base(itemStore, permissionsManager)
        {
            this.parameters = parameters;
        }

        /// <summary>
        /// The same "Tasks" folder name is used for the new OutlookItem, the permission checks and
        /// the relations.
        /// </summary>
        protected override string ConvertToFolderName
        {
            get { return "Tasks"; }
        }

        public override bool IsGdprRelevant => false;

        /// <summary>
        /// Fetches the single item related to the mail through TASKORIGIN in folderName. If there
        /// is none, conversion proceeds with existingItems null; otherwise that task is returned
        /// through existingItems and false is returned.
        /// </summary>
        protected override bool ShouldEmailBeConverted(Guid mailGuid, string folderName, out IEnumerable<ItemIdentificator> existingItems)
        {
            existingItems = null;

            var existingRelationToTask = relationManager.GetSingleRelatedItem(mailGuid, folderName,
                "TASKORIGIN");

            if (existingRelationToTask == null)
            {
                return true;
            }

            existingItems = new[] { existingRelationToTask };
            return false;
        }

        /// <summary>
        /// Returns false with convertedItems null when a mandatory field cannot be filled or saving
        /// fails. On true, convertedItems holds the single saved task, and all relations have been
        /// created before the method returns.
        /// </summary>
        protected override bool TryCreateItems(IOfficeMailItem mailItem, Guid mailGuid, out IEnumerable<ItemIdentificator> convertedItems)
        {
            // Fields are set on this task first, and saving happens only after the mandatory
            // checks below pass.
            var task = new OutlookItem("Tasks");
            task.SetString("FileAs", mailItem.Subject);
            task.SetString("Subject", mailItem.Subject);
            task.SetString("Body", MarkdownHelper.CreateMarkdownHyperlinks(mailItem.Body));

            // Without parameters, start and due date both become today with the time cut off, so a
            // conversion at 15:30 yields midnight of that day.
            if (parameters == null)
            {
                task.SetDateTime("StartDate", DateTime.Now.Date);
                task.SetDateTime("DueDate", DateTime.Now.Date);
            }
            else
            {
                // In this branch the dates come only from parameters, with no fallback to today.
                task.SetDateTime("StartDate", parameters.GetParameterValueOrDefault<DateTime?>("FollowUpStartDate"));
                task.SetDateTime("DueDate", parameters.GetParameterValueOrDefault<DateTime?>("FollowUpDueDate"));

                // The default passed is false, so an absent FollowUpReminder key means no reminder
                // and ReminderDate stays unset.
                if (parameters.GetParameterValueOrDefault("FollowUpReminder", false))
                {
                    task.SetBoolean("Reminder", true);
                    task.SetDateTime("ReminderDate", parameters.GetParameterValueOrDefault<DateTime?>("FollowUpReminderDate"));
                }
            }

            // When TaskImportance has no item with the mapped name, the importance field is simply
            // left unset.
            var importanceGuid = GetImportanceGuid(mailItem);
            if (importanceGuid.HasValue)
            {
                task.SetGuid("ImportanceEn", importanceGuid.Value);
            }

            ItemIdentificator superiorItemIdentificator = null;

            // Three separate checks of whether SuperiorItem, Company and Contact are mandatory or
            // unique on Tasks, each with its own ControlPermissions instance.
            var superiorItemMandatoryAndUnique = new ControlPermissions(itemStore, permissionsManager)
                .IsFieldMandatoryOrUnique("Tasks", "SuperiorItem");

            var isCompanyMandatory = new ControlPermissions(itemStore, permissionsManager)
                .IsFieldMandatoryOrUnique("Tasks", "Company");
            var isContactMandatory = new ControlPermissions(itemStore, permissionsManager)
                .IsFieldMandatoryOrUnique("Tasks", "Contact");

            // The superior item comes from the mail's OUTLOOKPROJECT relation and may be null.
            superiorItemIdentificator = relationManager.GetSingleRelatedItemIdentificator(
                mailGuid,
                "OUTLOOKPROJECT");

            // A mandatory superior item with no related project stops conversion before the task
            // is saved.
            if (superiorItemIdentificator == null && superiorItemMandatoryAndUnique)
            {
                Logger.LogDebug("E-mail cannot be converted to Task, because SuperiorItem is mandatory.");
                convertedItems = null;
                return false;
            }

            // The company and contact checks run only when a superior item exists, so without one
            // a mandatory Company or Contact does not block here.
            if (superiorItemIdentificator != null)
            {
                var projectsHelper = new ProjectsHelper(itemStore);

                if (isCompanyMandatory)
                {
                    // The company requirement is met only by the project's customer.
                    var customerGuid = projectsHelper.GetCustomerGuid(superiorItemIdentificator.ItemGuid);
                    if (!customerGuid.HasValue)
                    {
                        Logger.LogWarning("E-mail cannot be converted to Task, because Company is mandatory.");
                        convertedItems = null;
                        return false;
                    }
                }

                if (isContactMandatory)
                {
                    // The contact requirement is met by the project's contact person or, failing
                    // that, by any existing contact matching the sender address.
                    var contactGuid = projectsHelper.GetContactPersonGuid(superiorItemIdentificator.ItemGuid);
                    if (!contactGuid.HasValue && !new ContactsHelper(itemStore).GetContactsByEmail(new[] { mailItem.SenderEmailAddress }).Any())
                    {
                        Logger.LogWarning("E-mail cannot be converted to Task, because Contact is mandatory.");
                        convertedItems = null;
                        return false;
                    }
                }
            }

            // The save helper resolves duplicated values in unique fields while saving. False
            // aborts before any relation is created.
            if (!MandatoryUniqueFieldsHelper.SaveItemAndResolveUniqueFieldsDuplicatedValues(itemStore, permissionsManager, task))
            {
                Logger.LogWarning("E-mail cannot be converted to Task, because the task could not be saved.");
                convertedItems = null;
                return false;
            }
            // The out value is assigned right after saving, ahead of the relation steps that
            // follow.
            convertedItems = new[] { task };

            // Relation creation starts here and runs only after a successful save, because each
            // relation needs the saved task's ItemGuid.
            CreateDelegatorAndSolverRelations(task);

            if (superiorItemIdentificator != null)
            {
                CreateSuperiorRelationsByEmailOutlookProjectRelation(task, superiorItemIdentificator, mailGuid);
            }

            // Skipped when the task already has a CONTACT relation, so mail-derived contacts and
            // companies are added only when none exists yet.
            if (!itemStore.IsRelationPresent(task.ItemGuid, "CONTACT"))
            {
                CreateContactsCompaniesRelationsByEmail(task, mailItem);
            }

            CreateUsersRelationsByEmail(task, mailItem);

            // The mail gets the unique TASKORIGIN relation only if it has none yet; otherwise the
            // task is linked through a general e-mail relation instead.
            if (!itemStore.IsRelationPresent(mailGuid, "TASKORIGIN"))
            {
                var uniqueRelation = new UniqueRelation(mailGuid, task.ItemGuid, "Emails", "Tasks",
                    itemStore.UserGuid, "TASKORIGIN");
                uniqueRelation.SaveRelation(itemStore);
            }
            else
            {
                CreateEmailGeneralRelation(mailGuid, task.ItemGuid, "Tasks");
            }

            // Mail categories are copied as relations last, after all other links.
            CreateCategoriesRelations(mailItem, task);

            return true;
        }

        /// <summary>
        /// Passes the task's guid and the superior identificator to
        /// TasksHelper.CreateSuperiorRelations.
        /// </summary>
        private void CreateSuperiorRelationsByEmailOutlookProjectRelation(ItemIdentificator taskIdentificator,
            ItemIdentificator superiorItemIdentificator, Guid mailItemGuid)
        {
            var tasksHelper = new TasksHelper(itemStore);
            tasksHelper.CreateSuperiorRelations(taskIdentificator.ItemGuid, superiorItemIdentificator);
        }

        /// <summary>
        /// Adds the current user under TASKSOLVER and TASKDELEGATOR, each only when that relation
        /// is missing, so repeating the call adds no duplicates.
        /// </summary>
        private void CreateDelegatorAndSolverRelations(ItemIdentificator taskItemIdentificator)
        {
            string[] relationNames = { "TASKSOLVER", "TASKDELEGATOR" };

            foreach (var relationName in relationNames)
            {
                if (!itemStore.IsRelationPresent(taskItemIdentificator.ItemGuid, relationName))
                {
                    // The current user's Users item, identified by itemStore.UserGuid.
                    var userIdentificator = new ItemIdentificator(itemStore.UserGuid, "Users");

                    var newRelation = new UniqueRelation(taskItemIdentificator, userIdentificator,
                        itemStore.UserGuid, relationName);
                    newRelation.SaveRelation(itemStore);
                }
            }
        }

        /// <summary>
        /// Maps the mail's importance to the guid of the TaskImportance enumeration item named Low,
        /// Normal or High. It returns null when no such item exists and throws for any other
        /// importance value.
        /// </summary>
        private Guid? GetImportanceGuid(IOfficeMailItem mailItem)
        {
            string importanceText;
            switch (mailItem.Importance)
            {
                case Importance.Low:
                    importanceText = "Low";
                    break;
                case Importance.Normal:
                    importanceText = "Normal";
                    break;
                case Importance.High:
                    importanceText = "High";
                    break;
                default:
                    throw new InvalidOperationException($"'{mailItem.Importance}' is unkwnown importance type");
            }

            var enumHelper = new EnumerationsManager(itemStore, true);
            var importance = enumHelper.GetEnumValueItemByName(importanceText, "TaskImportance");

            // The null-conditional yields null when the name lookup finds no item.
            return importance?.ItemGuid;
        }
    }
}
