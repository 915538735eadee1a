/*
 * Specializes the base item manager for Outlook tasks. It names the task item type and the default
 * task folder, and ties synchronization to the loaded license. It filters temporary tasks out of
 * the add and change checks, and after a task is created or changed it writes the task's relations
 * in the local item store. On creation the task is linked to a superior item read from
 * LinkWithChange user properties, then to delegator and solver users, found by e-mail address or
 * taken from the current user, and then TasksHelper and TaskItemAdditionalInfoFiller fill in
 * customer, project and extra data. Before import, OnBeforeNewItemImport checks link data and the
 * solver address on locally created delegated tasks and shows message boxes when they fail.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using jalsaRen.Core.Exceptions;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.OutlookAccess;
using jalsaRen.Core.OutlookAccess.Extensions;
using jalsaRen.Core.OutlookAccess.Interfaces;
using jalsaRen.Core.OutlookStub;
using jalsaRen.Core.OutlookStub.Helpers;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.GUI.Common;
using Microsoft.Office.Interop.Outlook;
using jalsaRen.Core.Resources;
using jalsaRen.Core.Licence.Enumerations;
using TaskItem = jalsaRen.Core.OutlookAccess.TaskItem;

namespace jalsaRen.Core.Office.ItemManagers
{
    /// <summary>
    /// Task-specific manager; each overridden hook below calls its base version first and adds task
    /// rules on top.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class TaskItemManager : ItemManagerBase
    {
        /// <summary>
        /// Passes both dependencies straight to ItemManagerBase; the class keeps no fields of its
        /// own.
        /// </summary>
        public TaskItemManager(IOutlookApplication outlookApplication, OutlookWindowsManager windowManager)
            : base(outlookApplication, windowManager)
        {
        }

        /// <summary>
        /// Type of Outlook folder item.
        /// </summary>
        public override OlItemType FolderItemType 
        {
            get
            {
                return OlItemType.olTaskItem;
            }
        }

        /// <summary>
        /// Name of Outlook default folder used to synchronize this type of item.
        /// </summary>
        public override OlDefaultFolders DefaultFolders 
        {
            get
            {
                return OlDefaultFolders.olFolderTasks;
            }
        }

        protected override bool IsSynchronizationFunctionalityAllowed()
        {
            // True unless the loaded license restricts the Tasks functionality.
            return !ItemStore.UserLicenseHelper.IsFunctionalityRestrictedByLoadedLicense(Functionality.Tasks);
        }

        /// <summary>
        /// Returns false when the base rejects the item or the task is flagged temporary; a null
        /// IsTemporary counts as not temporary, so such an item passes. A non-TaskItem argument
        /// throws instead of returning false.
        /// </summary>
        protected override bool OnItemChangedValidation(ItemBase item)
        {
            if (!base.OnItemChangedValidation(item))
            {
                return false;
            }

            TaskItem taskItem = item as TaskItem;

            if (taskItem == null)
            {
                throw new ArgumentException("Parameter should be TaskItem", "item");
            }

            if (taskItem.IsTemporary.HasValue)
            {
                // Temporary items are not synchronized.
                if (taskItem.IsTemporary.Value)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Same base and temporary checks as the change path, but on the ITaskItem interface,
        /// followed by two task-specific cases. A recurring new task whose Guid already exists in
        /// the Tasks store is re-keyed and rejected. Any other task with an assign-to address that
        /// is not yet assigned is sent to that address and accepted.
        /// </summary>
        protected override bool OnItemAddedValidation(jalsaRen.Core.OutlookAccess.Interfaces.IItemBase item)
        {
            if (!base.OnItemAddedValidation(item))
            {
                return false;
            }

            ITaskItem taskItem = item as ITaskItem;
            if (taskItem == null)
            {
                throw new ArgumentException("Parameter should be TaskItem", "item");
            }

            if (taskItem.IsTemporary.HasValue)
            {
                // Temporary items are not synchronized.
                if (taskItem.IsTemporary.Value)
                {
                    return false;
                }
            }

            bool itemExists;

            // olNewTask is the Outlook ownership value for a task the user owns that has not been
            // assigned to anyone.
            if (taskItem.IsRecurring && taskItem.Ownership == OlTaskOwnership.olNewTask)
            {
                if (taskItem.ItemGuid.HasValue)
                {
                    itemExists = ItemStore.ItemExists(taskItem.ItemGuid.Value, "Tasks");
                    if (itemExists)
                    {
                        // Detaches the relation data and gives the task a fresh random Guid, so it
                        // no longer matches the stored item; returning false keeps it from being
                        // added on this pass.
                        RemoveRelatedItemInformationAndAssignNewItemGuid(taskItem, Guid.NewGuid());

                        return false;
                    }
                }
            }
            else if (!string.IsNullOrEmpty(taskItem.AssignToAddress) && !taskItem.IsAssigned)
            {
                // The recipient must be added before Send, which sends the task to that address.
                taskItem.AddRecipient(taskItem.AssignToAddress);
                taskItem.Send();
            }

            return true;
        }

        /// <summary>
        /// Order matters here. The delegator Guid is resolved first because the delegator and
        /// solver relations both use it. The superior item found by CreateSuperiorItemRelation is
        /// then passed to TasksHelper for the customer and contact relations. The item must be a
        /// TaskItem with an ItemGuid; otherwise the casts or .Value throw.
        /// </summary>
        protected override void OnAfterItemCreated(ILocalItemStore itemStore, ItemBase item)
        {
            base.OnAfterItemCreated(itemStore, item);

            Guid delegatorGuid = GetTaskDelegatorGuid(itemStore, item as TaskItem);
            TasksHelper tasksHelper = new TasksHelper(itemStore);

            ItemIdentificator taskSuperiorItem;

            // taskSuperiorItem stays null when the item has no LinkWithChange-Type property, and
            // TasksHelper receives that null.
            CreateSuperiorItemRelation(itemStore, item, out taskSuperiorItem);

            CreateDelegatorRelation((TaskItem)item, itemStore, delegatorGuid);

            CreateSolverRelations((TaskItem)item, itemStore, delegatorGuid);

            tasksHelper.CreateRelationToCustomerAndContactPerson(item.ItemGuid.Value, taskSuperiorItem);

            tasksHelper.UpdateTopLevelProjectAndLevel(item.ItemGuid.Value);

            TaskItemAdditionalInfoFiller.SetAdditionalInfo(itemStore, item as TaskItem);
        }

        /// <summary>
        /// Does nothing when no solver can be resolved. When the current user is the solver and the
        /// task's superior item is not yet filled in, it fills the additional info. It then
        /// rebuilds the delegator and solver relations if the solver relation is missing.
        /// </summary>
        protected override void OnAfterItemChanged(ILocalItemStore itemStore, ItemBase item)
        {
            base.OnAfterItemChanged(itemStore, item);

            Guid? solverItemGuid = GetTaskSolverGuid(itemStore, item as TaskItem);
            Guid userGuid = FormManager.Instance.PermissionsManager.UserGuid;
            if (!solverItemGuid.HasValue)
            {
                return;
            }

            Guid solverGuid = solverItemGuid.Value;

            TaskItem task = item as TaskItem;

            if (userGuid == solverGuid)
            {
                // With extended tasks functionality on, the solver is always the current user, so
                // this branch is always taken in that mode.
                if (!TaskItemAdditionalInfoFiller.IsSuperiorItemFilled(task))
                {
                    TaskItemAdditionalInfoFiller.SetAdditionalInfo(itemStore, item as TaskItem);
                }
            }

            UpdateTaskSolverDelegatorRelations(itemStore, task, userGuid, solverGuid);
        }

        /// <summary>
        /// Acts only when the task has no TASKSOLVER relation to solverGuid. If the current user is
        /// already the task's delegator, the delegator becomes the solver itself when user and
        /// solver match, or else the user currently related as TASKSOLVER, returning if there is
        /// none. If the user is only a solver, the user is used; otherwise nothing is written.
        /// Example: delegator A, new solver B, existing solver relation to C gives delegatorGuid C.
        /// </summary>
        private void UpdateTaskSolverDelegatorRelations(ILocalItemStore itemStore, ItemBase taskItem, Guid userGuid, Guid solverGuid)
        {
            if (!itemStore.IsRelationPresent(taskItem.ItemGuid.Value, solverGuid, "TASKSOLVER", false))
            {
                Guid delegatorGuid;
                if (itemStore.IsRelationPresent(taskItem.ItemGuid.Value, userGuid, "TASKDELEGATOR", false))
                {
                    if (solverGuid == userGuid)
                    {
                        delegatorGuid = solverGuid;
                    }
                    else
                    {
                        Data.RelationsManager manager = new Data.RelationsManager(itemStore);
                        OutlookItem solver =
                            manager.GetSingleRelatedItem(taskItem.ItemGuid.Value, "Users", "TASKSOLVER");
                        if (solver == null)
                        {
                            return;
                        }

                        delegatorGuid = solver.ItemGuid;
                    }
                }
                else if (itemStore.IsRelationPresent(taskItem.ItemGuid.Value, userGuid, "TASKSOLVER", false))
                {
                    delegatorGuid = userGuid;
                }
                else
                {
                    return;
                }

                // These reuse the creation helpers; CreateSolverRelations resolves the solver
                // again itself and only falls back to delegatorGuid when none is found.
                CreateDelegatorRelation((TaskItem)taskItem, itemStore, delegatorGuid);

                CreateSolverRelations((TaskItem)taskItem, itemStore, delegatorGuid);
            }
        }

        /// <summary>
        /// Rebuilds one relation from the LinkWithChange-* user properties and applies it: change
        /// type Created saves it unless already present, Removed deletes it, and any other type
        /// throws. The out value is the relation's second item, which OnAfterItemCreated treats as
        /// the task's superior item. Without the type property nothing happens and the out value is
        /// null.
        /// </summary>
        private void CreateSuperiorItemRelation(ILocalItemStore itemStore, ItemBase item, out ItemIdentificator taskSuperiorItem)
        {
            taskSuperiorItem = null;
            int? relationItemChangeType = item.GetIntegerUserProperty("LinkWithChange-Type");
            if (relationItemChangeType != null)
            {
                ItemChangeType changeType = (ItemChangeType)Convert.ToInt32(relationItemChangeType);

                // Once the type property is set, these Guid properties must be present too; .Value
                // throws on a missing one.
                Guid firstRelationItemGuid = item.GetGuidUserProperty("LinkWithChange-RelationItem-ItemId1").Value;
                Guid secondRelationItemGuid = item.GetGuidUserProperty("LinkWithChange-RelationItem-ItemId2").Value;
                
                string relationType = item.GetStringUserProperty("LinkWithChange-RelationItem-RelationType");
                Guid userGuid =
                    item.GetGuidUserProperty("LinkWithChange-RelationItem-UserId").Value;
                byte? firstItemType = item.GetByteUserProperty("LinkWithChange-RelationItem-TypeId1");
                byte? secondItemType = item.GetByteUserProperty("LinkWithChange-RelationItem-TypeId2");
                string firstItemFolder = item.GetStringUserProperty("LinkWithChange-RelationItem-Folder1");
                string secondItemFolder = item.GetStringUserProperty("LinkWithChange-RelationItem-Folder2");

                taskSuperiorItem = new ItemIdentificator(secondRelationItemGuid, secondItemFolder);

                // Folder names are derived from the type ids only when both are empty, and then
                // both type ids must be present.
                if (string.IsNullOrEmpty(firstItemFolder) && string.IsNullOrEmpty(secondItemFolder))
                {
                    firstItemFolder = ObjectTypeItem.ObjectTypeName(itemStore, firstItemType.Value);
                    secondItemFolder = ObjectTypeItem.ObjectTypeName(itemStore, secondItemType.Value);
                }

                UniqueRelation relation = new UniqueRelation(
                    firstRelationItemGuid,
                    secondRelationItemGuid,
                    firstItemFolder,
                    secondItemFolder,
                    userGuid,
                    relationType);

                if (changeType == ItemChangeType.Created)
                {
                    if (!itemStore.IsRelationPresent(
                        firstRelationItemGuid, secondRelationItemGuid, relationType, false))
                    {
                        relation.SaveRelation(itemStore);
                    }

                    // Change general task super item to closest super item if task is created and general relation is attached.
                    UniqueRelation parentRelation = GetParentRelationFromItemCreated(itemStore, item);
                    if (parentRelation != null)
                    {
                        // With a GENERAL parent relation, the same relation object is reused. Its
                        // first item becomes the parent's second item, and its second item is
                        // replaced by that task's top-level project when the second item is a task
                        // and such a project exists. It is then saved again as a GENERAL relation.
                        if (parentRelation.RelationType == Constants.RelationTypes.GENERAL)
                        {
                            relation.ChangeFirstItem(parentRelation.ItemGuid2, parentRelation.FolderName2);
                            if (relation.FolderName2 == "Tasks")
                            {
                                Data.RelationsManager relationsManager = new Data.RelationsManager(itemStore);
                                ItemIdentificator closestProject =
                                    relationsManager.GetSingleRelatedItemIdentificator(
                                        relation.ItemGuid2, "TOPLEVELPROJECT");

                                if (closestProject != null)
                                {
                                    relation.ChangeSecondItem(closestProject.ItemGuid, closestProject.FolderName);
                                }
                            }

                            relation.ChangeRelationType(Constants.RelationTypes.GENERAL);
                            relation.SaveRelation(itemStore);
                        }
                    }
                }
                else if (changeType == ItemChangeType.Removed)
                {
                    relation.RemoveRelation(itemStore);
                }
                else
                {
                    throw new NotImplementedException("Not implemented item change type");
                }
            }
        }

        /// <summary>
        /// Saves a Tasks-to-Users TASKDELEGATOR relation only if the pair has none yet, and records
        /// the delegator as the relation's user too.
        /// </summary>
        private void CreateDelegatorRelation(TaskItem taskItem, ILocalItemStore itemStore, Guid userGuid)
        {
            // Create a relation between delegator and the task
            if (!itemStore.IsRelationPresent(taskItem.ItemGuid.Value, userGuid, "TASKDELEGATOR", false))
            {
                UniqueRelation relation = new UniqueRelation(taskItem.ItemGuid.Value, userGuid, "Tasks", "Users", userGuid, "TASKDELEGATOR");
                relation.SaveRelation(itemStore);
            }
        }

        /// <summary>
        /// Saves a TASKSOLVER relation from the task to the resolved solver, or to delegatorGuid
        /// when none is found, recorded under the store's own user. There is no presence check
        /// here, so SaveRelation receives it on every call.
        /// </summary>
        private void CreateSolverRelations(TaskItem taskItem, ILocalItemStore itemStore, Guid delegatorGuid)
        {
            Data.RelationsManager relationsManager = new Data.RelationsManager(itemStore);
            Guid? solverGuid = GetTaskSolverGuid(itemStore, taskItem);
            relationsManager.GetSingleRelatedItemGuid(taskItem.ItemGuid.Value, "TASKSOLVER", "Users");

            UniqueRelation relation = new UniqueRelation(
                taskItem.ItemGuid.Value,
                solverGuid ?? delegatorGuid,
                "Tasks",
                "Users",
                itemStore.UserGuid,
                "TASKSOLVER");

            relation.SaveRelation(itemStore);
        }

        /// <summary>
        /// In standard mode this uses the user whose e-mail matches task.Delegator. With extended
        /// tasks functionality, or when no user matches, it falls back to the current user, so a
        /// Guid is always returned.
        /// </summary>
        private Guid GetTaskDelegatorGuid(ILocalItemStore itemStore, TaskItem task)
        {
            if (!FormManager.Instance.GlobalSettingsManager.EnableExtendedTasksFunctionality)
            {
                Guid? delegatorGuid = GetUserGuid(itemStore, task.Delegator);
                if (delegatorGuid.HasValue)
                {
                    return delegatorGuid.Value;
                }
            }

            return FormManager.Instance.PermissionsManager.UserGuid;
        }

        /// <summary>
        /// Uses the opposite setting check to GetTaskDelegatorGuid: in extended mode the current
        /// user is the solver; otherwise the solver is looked up by SMTP address and may be null.
        /// </summary>
        private Guid? GetTaskSolverGuid(ILocalItemStore itemStore, TaskItem task)
        {
            if (FormManager.Instance.GlobalSettingsManager.EnableExtendedTasksFunctionality)
            {
                return FormManager.Instance.PermissionsManager.UserGuid;
            }
            string emailAddress = task.TaskSolverSmtpAddress;
            return GetUserGuid(itemStore, emailAddress);
        }

        /// <summary>
        /// Matches a Users item on its first or second e-mail address, passing the address as a
        /// query parameter. A null or empty address and no match both give null, and with several
        /// matches the first identifier wins.
        /// </summary>
        private Guid? GetUserGuid(ILocalItemStore itemStore, string emailAddress)
        {            
            if (string.IsNullOrEmpty(emailAddress))
            {
                return null;
            }

            DbQueryParameter[] parameters = new[] {
                new DbQueryParameter("@EmailAddress", emailAddress)
            };
            ItemIdentificator[] identificators =
                itemStore.SearchItemsIdentifiers("[Email1Address] = @EmailAddress OR [Email2Address] = @EmailAddress", "Users", parameters);

            if (identificators.IsEmpty())
            {
                return null;
            }

            return identificators[0].ItemGuid;
        }

        /// <summary>
        /// Import goes ahead only for a TaskItem that the local user created and delegated and that
        /// carries link data, either LinkWithNew-Folder or a LinkWithChange relation type. A
        /// GENERAL Journal link without a related item stops with a message, while a missing
        /// relation between the new and related items only informs. In standard mode a solver
        /// address that matches no user warns, clears ItemLocallyOriginated and rejects the item.
        /// </summary>
        protected override bool OnBeforeNewItemImport(ItemBase item)
        {
            if (!base.OnBeforeNewItemImport(item))
                return false;

            TaskItem task = item as TaskItem;

            if (task == null)
            {
                return false;
            }

            if (!task.ItemLocallyOriginated || !task.IsDelegator)
            {
                return false;
            }

            string linkFolder = task.GetStringUserProperty("LinkWithNew-Folder");
            string linkRelationType = task.GetStringUserProperty("LinkWithNew-RelationType");

            if (string.IsNullOrEmpty(linkFolder) &&
                string.IsNullOrEmpty(task.GetStringUserProperty("LinkWithChange-RelationItem-RelationType")))
            {
                return false;
            }

            if (linkRelationType == Constants.RelationTypes.GENERAL && linkFolder == "Journal")
            {
                Guid? relatedItemGuid = task.GetGuidUserProperty("LinkWithChange-RelationItem-ItemId2");
                if (relatedItemGuid == null)
                {
                    MessageBoxHelper.Inform(StaticCachedResourceStringManager.GetResourceString(GetType().Assembly, "TASK_WILL_NOT_BE_SAVED"), MessageBoxButtons.OK);
                    return false;
                }

                // LinkWithNew-ItemId must be set on this path; .Value throws otherwise.
                Guid? addedItemGuid = task.GetGuidUserProperty("LinkWithNew-ItemId");
                if (!ItemStore.IsRelationPresent(addedItemGuid.Value, relatedItemGuid.Value, false))
                {
                    MessageBoxHelper.Inform(StaticCachedResourceStringManager.GetResourceString(GetType().Assembly, "TASK_SUPERIOR_DIFFERENT"), MessageBoxButtons.OK);
                }
            }

            if (!FormManager.Instance.GlobalSettingsManager.EnableExtendedTasksFunctionality)
            {
                if (!string.IsNullOrEmpty(task.TaskSolverSmtpAddress))
                {
                    List<string> emailsNotFound = new List<string>();
                    string emailAddress = task.TaskSolverSmtpAddress;

                    DbQueryParameter[] parameters = new[] {
                        new DbQueryParameter("@EmailAddress", emailAddress)
                    };
                    ItemIdentificator[] items =
                        ItemStore.SearchItemsIdentifiers("[Email1Address] = @EmailAddress OR [Email2Address] = @EmailAddress", "Users", parameters);
                    if (items == null || items.Length == 0)
                    {
                        emailsNotFound.Add(task.TaskSolverSmtpAddress);
                    }

                    // The list holds at most the one solver address. With one entry the loop adds
                    // nothing, and emails becomes that address in single quotes, e.g. 'x@y'.
                    if (emailsNotFound.Count == 1)
                    {
                        string emails = string.Empty;
                        for (int i = 0; i < emailsNotFound.Count - 1; i++)
                        {
                            emails += "'" + emailsNotFound[i] + "', ";
                        }
                        emails += "'" + emailsNotFound[emailsNotFound.Count - 1] + "'";
                        MessageBoxHelper.Warn(string.Format(StaticCachedResourceStringManager.GetResourceString(GetType().Assembly, "EMAIL_NOT_ASSIGNED"), emails));
                        // The flag is cleared before returning false, so the rejected item no
                        // longer counts as locally originated.
                        item.ItemLocallyOriginated = false;

                        return false;
                    }
                }
            }

            return true;
        }
    }
}
