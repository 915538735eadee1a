/*
 * Computes and stores the relations that tie a task to its parent, its top-level project, a
 * company and a contact, and keeps the task's nesting level up to date. It uses the item store
 * held by the base class. A parent is found by walking TASKPARENT relation rows upward until an
 * item in the Projects, Leads or Marketing folder is reached, and the number of steps becomes the
 * task's Level. The company and contact are copied from the parent lead, project, task or contact
 * through the matching helpers. Completion and Outlook-sync checks compare the task's workflow
 * state with state names held in global settings.
 */
using jalsaRen.Core.Enums;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Workflow;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace jalsaRen.Core.Data.Helpers
{
    /// <summary>
    /// Passes the Tasks table and the TOPLEVELPROJECT relation type to the base class. The
    /// itemStore used throughout comes from that base.
    /// </summary>
    public class TasksHelper : ItemWithSuperiorItemRelationsHelperBase
	{
        public TasksHelper(IItemStore itemStore) : base(itemStore, Constants.Tables.Tasks) { }

        protected override string GetSuperiorItemRelationType() => "TOPLEVELPROJECT";

        /// <summary>
        /// Slouží k získání typu vztahu použitelného při hledání nadřízené projektové položky pro Úkol
        /// </summary>
        public static string GetSuperiorItemRelationType(string folderName)
        {
            if (string.IsNullOrEmpty(folderName))
                throw new ArgumentNullException(nameof(folderName));

            // Companies map to COMPANY and Contacts to CONTACT. Projects, Tasks, Leads and
            // Marketing fall through to TASKPARENT. Any other folder throws
            // NotImplementedException instead of returning a type.
            switch (folderName)
            {
                case Constants.Tables.Companies:
                    return "COMPANY";
                case Constants.Tables.Contacts:
                    return "CONTACT";
                default:
                    if (!_superiorItemFolders.Contains(folderName))
                        throw new NotImplementedException("Unsupported folder name '" + folderName + "'");

                    break;
            }
            return "TASKPARENT";
        }

        /// <summary>
        /// Zjisti, jestli je uloha ve stavu provedeno, plati pouze pro tasky sablon, pokud neni task sablona, vrati true
        /// </summary>
        public bool IsTaskCompleted(Guid itemGuid)
        {
            OutlookItem taskItem = itemStore.LoadItem(itemGuid, Constants.Tables.Tasks);
            // A task that cannot be loaded counts as not completed.
            if (taskItem == null) return false;

            // pokud neni task ve stavu 100% complete, vrati primo false
            if ((taskItem.GetBoolean(Constants.Column.Complete, false) != true) || (taskItem.GetDecimal(Constants.Column.PercentCompleteDecimal, 0) != 1))
                return false;

            // pokud task neni navazany na sablonu nebude ve stavu, ktery by bylo smysluplne controlovat tak pokracuj dal
            var taskTypeGuid = taskItem.GetGuid(Constants.Column.TypeEn);
            // With no type, or a type with no workflow attached, the Complete flag and a
            // PercentComplete of exactly 1 are enough, so the task counts as completed.
            if (taskTypeGuid == null || !BasicWorkflowManager.IsWorkflowAttachedToItemType(itemStore, taskTypeGuid.Value))
                return true;

            // zjisti posledni stav Workflow sablony a pokud stav tasku se rovna poslednimu stavu Workflow sablony, je ve stavu provedeno a vratit true
            var taskCompletedStateGuid = GetTaskCompletedStateGuid(taskTypeGuid.Value);

            // When no completed state is configured for this type there is nothing more to
            // compare, so the task counts as completed.
            if (!taskCompletedStateGuid.HasValue)
                return true;

            var taskStateGuid = taskItem.GetGuid(Constants.Column.StateEn);

            // tady je treba smysluplne pokryt null hodnotu vuci vysledku
            if (taskStateGuid.HasValue != taskCompletedStateGuid.HasValue)
                return false;  // pouze jeden stav by mel null hodnotu

            if (!taskStateGuid.HasValue)
                return true; // pokud oba jsou null je to shoda teda true

            // The task is completed only when its state equals the workflow's completed state. For
            // example, both G gives true, while a task state H gives false.
            return taskStateGuid == taskCompletedStateGuid;
        }

        public UniqueRelation[] GetSuperiorRelations(Guid taskGuid, ItemIdentificator taskParentItem)
        {
            if (itemStore == null)
                throw new ArgumentNullException(nameof(itemStore));
            if (taskParentItem == null)
                throw new ArgumentNullException(nameof(taskParentItem));

            // Company and contact stay null for Marketing parents and for task parents without a
            // top-level project. In those cases only the two parent relations are returned.
            Guid? customerGuid = null;
            Guid? contactPersonGuid = null;

            // Any parent folder not listed throws InvalidOperationException; Companies and
            // Contacts are not accepted as parents here.
            switch (taskParentItem.FolderName)
            {
                case Constants.Tables.Leads:
                    LeadsHelper leadsHelper = new LeadsHelper(itemStore);
                    customerGuid = leadsHelper.GetCustomerGuid(taskParentItem.ItemGuid);
                    contactPersonGuid = leadsHelper.GetContactPersonGuid(taskParentItem.ItemGuid);
                    break;

                case Constants.Tables.Projects:
                    ProjectsHelper projectsHelper = new ProjectsHelper(itemStore);
                    customerGuid = projectsHelper.GetCustomerGuid(taskParentItem.ItemGuid);
                    contactPersonGuid = projectsHelper.GetContactPersonGuid(taskParentItem.ItemGuid);
                    break;

                case Constants.Tables.Tasks:
                    RelationsManager relationsManager = new RelationsManager(itemStore);
                    // Looks up the top-level project relation stored for the parent task.
                    ItemIdentificator topLevelProject = relationsManager.GetSingleRelatedItemIdentificator(taskParentItem.ItemGuid, "TOPLEVELPROJECT");

                    if (topLevelProject != null)
                    {
                        // Recurses with the parent task's top-level project as the parent and
                        // keeps only the COMPANY and CONTACT targets of the result. The other
                        // relations built for taskGuid in that call are discarded.
                        UniqueRelation[] relations = GetSuperiorRelations(taskGuid, topLevelProject);
                        customerGuid = relations.FirstOrDefault(x => x.RelationType == "COMPANY")?.ItemGuid2;
                        contactPersonGuid = relations.FirstOrDefault(x => x.RelationType == "CONTACT")?.ItemGuid2;
                    }
                    break;

                case Constants.Tables.Marketing:
                    break;

                default:
                    throw new InvalidOperationException(taskParentItem.FolderName + " is unexpected taskParentItem folder name");
            }

            // Both the TASKPARENT and the TOPLEVELPROJECT relations use taskParentItem as the
            // second item, and both record the current user from itemStore.UserGuid.
            List<UniqueRelation> taskRelations = new List<UniqueRelation>
                {
                    new UniqueRelation(taskGuid, taskParentItem.ItemGuid, Constants.Tables.Tasks, taskParentItem.FolderName, itemStore.UserGuid, "TASKPARENT"),
                    new UniqueRelation(taskGuid, taskParentItem.ItemGuid, Constants.Tables.Tasks, taskParentItem.FolderName, itemStore.UserGuid, "TOPLEVELPROJECT")
                };

            if (customerGuid != null)
                taskRelations.Add(new UniqueRelation(taskGuid, customerGuid.Value, Constants.Tables.Tasks, Constants.Tables.Companies, itemStore.UserGuid, "COMPANY"));

            if (contactPersonGuid != null)
                taskRelations.Add(new UniqueRelation(taskGuid, contactPersonGuid.Value, Constants.Tables.Tasks, Constants.Tables.Contacts, itemStore.UserGuid, "CONTACT"));

            // Nothing is saved here; CreateSuperiorRelations persists the returned array.
            return taskRelations.ToArray();
        }

        public void CreateSuperiorRelations(Guid taskGuid, ItemIdentificator taskParentItem)
        {
            UniqueRelation[] taskRelations = GetSuperiorRelations(taskGuid, taskParentItem);
            // Each relation is saved on its own call, in the order built: TASKPARENT,
            // TOPLEVELPROJECT, then COMPANY and CONTACT when they were found.
            taskRelations?.ForEach(relation => relation.SaveRelation(itemStore));
        }

        /// <summary>
        /// Takes the type GUID from the item's TypeEn column, which may be null and is passed on as
        /// is.
        /// </summary>
        public Guid? GetTaskCompletedStateGuid(OutlookItem item) => GetTaskCompletedStateGuid(item.GetGuid(Constants.Column.TypeEn));

        /// <summary>
        /// The completed state's name is read from global settings anew on each call.
        /// </summary>
        public Guid? GetTaskCompletedStateGuid(Guid? itemTypeGuid) => GetWorkflowStateGuid(new GlobalSettingsManager(itemStore).TasksCompletedState, itemTypeGuid);

        public Guid? GetTaskNotStartedStateGuid(OutlookItem item) => GetTaskNotStartedStateGuid(item.GetGuid(Constants.Column.TypeEn));

        public Guid? GetTaskNotStartedStateGuid(Guid? itemTypeGuid) => GetWorkflowStateGuid(new GlobalSettingsManager(itemStore).TasksNotStartedState, itemTypeGuid);

        /// <summary>
        /// Calls a database scalar function with the state name and the item type GUID, and casts
        /// its result to a nullable Guid.
        /// </summary>
        private Guid? GetWorkflowStateGuid(string stateFileAs, Guid? itemTypeGuid) => (Guid?)itemStore.ExecuteScalarValuedFunction(Constants.UserDefinedFunction.GetWorkflowStateGuid, new object[] { stateFileAs, itemTypeGuid });

        public ItemIdentificator GetTopLevelProjectItemIdentificator(Guid taskItemGuid)
        {
            var relationsManager = new RelationsManager(itemStore);

            return relationsManager.GetSingleRelatedItemIdentificator(taskItemGuid, "TOPLEVELPROJECT");
        }

        public bool HasTaskSubTasks(Guid taskItemGuid)
        {
            var relationsManager = new RelationsManager(itemStore);

            // Counts tasks linked to this task through TASKPARENT relations, so any count above
            // zero means the task has sub-tasks.
            var taskSubTasks = relationsManager.GetCountRelatedItems(taskItemGuid, Constants.Tables.Tasks, "TASKPARENT", 2);

            return taskSubTasks > 0;
        }

        public static bool IsSuperiorItemFolder(string folderName, bool includeCompaniesAndContacts = false)
        {
            if (string.IsNullOrEmpty(folderName))
                throw new ArgumentNullException(nameof(folderName));

            // With the flag set, Companies and Contacts also qualify. Without it, only Projects,
            // Tasks, Leads and Marketing do.
            if (includeCompaniesAndContacts)
            {
                if (folderName == Constants.Tables.Companies || folderName == Constants.Tables.Contacts)
                    return true;
            }

            return _superiorItemFolders.Contains(folderName);
        }

        public void UpdateTopLevelProjectAndLevel(Guid taskGuid)
        {
            // Walks the parent relations to find the current top-level project and the task's
            // depth below it.
            ItemIdentificator foundTopLevelProject = FindTopLevelProject(itemStore, taskGuid, out int taskLevel);

            var relationsManager = new RelationsManager(itemStore);
            OutlookItem actTopLevelProject = relationsManager.GetSingleRelatedItem(taskGuid, "TOPLEVELPROJECT");

            // With no top-level project above the task, an existing TOPLEVELPROJECT relation is
            // removed and the level is reset to 1. A task that has neither keeps its stored level
            // unchanged.
            if (foundTopLevelProject == null)
            {
                // remove relation to old TopLevelProject
                if (actTopLevelProject != null)
                {
                    relationsManager.RemoveRelation(taskGuid, actTopLevelProject.FolderName, "TOPLEVELPROJECT");
                    UpdateTaskLevel(taskGuid, 1);
                }

                return;
            }


            Guid? actItemGuid = actTopLevelProject?.ItemGuid;

            // Saves the relation only when the top-level project changed. The level is updated
            // whenever the depth changed.
            if (actItemGuid == null || (actItemGuid != foundTopLevelProject.ItemGuid))
            {
                var relation = new UniqueRelation(new ItemIdentificator(taskGuid, Constants.Tables.Tasks), foundTopLevelProject, itemStore.UserGuid, "TOPLEVELPROJECT");
                relation.SaveRelation(itemStore);
            }

            // Runs even when the relation is unchanged, because the depth can change while the
            // top-level project stays the same.
            UpdateTaskLevel(taskGuid, taskLevel);
        }

        private void UpdateTaskLevel(Guid taskGuid, int taskLevel)
        {
            var taskItem = itemStore.LoadItem(taskGuid, Constants.Tables.Tasks);
            int? currentTaskLevel = taskItem.GetInteger(Constants.Column.Level);
            // Saves only when the stored level differs, so unchanged tasks are not rewritten. A
            // null stored level always differs and gets written.
            if (currentTaskLevel != taskLevel)
            {
                taskItem[Constants.Column.Level] = taskLevel;
                itemStore.SaveItem(taskItem);
            }
        }

        /// <summary>
        ///  Match with the algorithm MSGetDocumentLevelsFromTask in sqlfunctions.
        /// </summary>
        private static ItemIdentificator FindTopLevelProject(IItemStore itemStore, Guid taskGuid, out int countLevel)
        {
            // The value -1 is left only when the task has no parent at all, and in that case null
            // is returned.
            countLevel = -1;
            ItemIdentificator intent = GetParentItemIdentificator(itemStore, taskGuid);

            if (intent == null)
                return null;

            // The level counts the steps from the task up to the top-level item. For example, task
            // T under task P under project X gives P at level 1 and X at level 2, so X is returned
            // with a level of 2.
            countLevel = 1;

            do
            {
                // Tasks is not a top-level folder, so the walk climbs through parent tasks. A
                // chain that ends without reaching Projects, Leads or Marketing returns null.
                if (_topLevelFolders.Contains(intent.FolderName))
                {
                    return intent;
                }
                else
                {
                    intent = GetParentItemIdentificator(itemStore, intent.ItemGuid);
                    countLevel++;
                }
            }
            while (intent != null);

            return null;
        }

        /// <summary>
        /// Folders whose items may be a task's parent. GetSuperiorItemRelationType,
        /// IsSuperiorItemFolder and GenerateFileAs check against this set.
        /// </summary>
        private static readonly HashSet<string> _superiorItemFolders = new HashSet<string>
        {
            Constants.Tables.Projects,
            Constants.Tables.Tasks,
            Constants.Tables.Leads,
            Constants.Tables.Marketing
        };

        /// <summary>
        /// Folders that end the upward walk in FindTopLevelProject. Tasks is left out, so nested
        /// tasks are passed through on the way up.
        /// </summary>
        private static readonly HashSet<string> _topLevelFolders = new HashSet<string>
        {
            Constants.Tables.Projects,
            Constants.Tables.Leads,
            Constants.Tables.Marketing
        };

        private static ItemIdentificator GetParentItemIdentificator(IItemStore itemStore, Guid itemGuid)
        {
            var queryparameters = new DbQueryParameter[]
            {
                new DbQueryParameter("@ItemGUID", itemGuid),
                new DbQueryParameter("@RelationTypeID", (short)RelationType.TASKPARENT),
                new DbQueryParameter("@Direction", (byte)RelationDirection.ParentToChild)
            };

            // Selects non-removed parent-to-child TASKPARENT rows whose ItemGUID2 is the given
            // item, reading only the parent's GUID and object type.
            DataSet relationsDS = itemStore.SearchItemsIntoDataSet(string.Format("ItemGUID2 = @ItemGUID AND RelationTypeID = @RelationTypeID AND ItemState <> {0} AND Direction = @Direction",
                (short)ItemState.isRemoved), Constants.Tables.UnifiedRelations, queryparameters, null, "ItemGUID1", "ObjectTypeID1");

            if (!relationsDS.DataSetHasData())
                return null;

            // If several parents are stored, only the first row returned is used.
            DataRow relationsRow = relationsDS.GetFirstRow();

            // The numeric object type is turned into a folder name, so the result can be checked
            // against the folder sets above.
            return new ItemIdentificator((Guid)relationsRow["ItemGUID1"], ObjectTypeItem.ObjectTypeName(itemStore, Convert.ToByte(relationsRow["ObjectTypeID1"])));
        }

        /// <summary>
        /// Return company GUID for task GUID
        /// </summary>
        public Guid? GetCompanyGuid(Guid taskGuid)
        {
            var relationsManager = new RelationsManager(itemStore);
            return relationsManager.GetSingleRelatedItemGuid(taskGuid, "COMPANY", Constants.Tables.Companies);
        }

        /// <summary>
        /// Return Contact GUID for task GUID
        /// </summary>
        public Guid? GetContactGuid(Guid taskGuid)
        {
            var relationsManager = new RelationsManager(itemStore);
            return relationsManager.GetSingleRelatedItemGuid(taskGuid, "CONTACT", Constants.Tables.Contacts);
        }

        public static bool IsItemStatusSynchronizableWithOutlook(ILocalItemStore itemStore, ItemIdentificator itemIdentificator)
        {
            var taskItem = itemStore.LoadItem(itemIdentificator);

            // Returns true when the task cannot be loaded or has no state. Otherwise it returns
            // true only when the state's enumeration name equals one of the five task state names
            // in global settings.
            if (taskItem == null || taskItem.GetGuid(Constants.Column.StateEn) == null)
                return true;

            string stateEnName = new EnumerationsManager(itemStore).GetEnumValueItem((Guid)taskItem.GetGuid(Constants.Column.StateEn)).Name;
            GlobalSettingsManager globalSettings = new GlobalSettingsManager(itemStore);

            if (stateEnName == globalSettings.TasksNotStartedState ||
                stateEnName == globalSettings.TasksInProgressState ||
                stateEnName == globalSettings.TasksCompletedState ||
                stateEnName == globalSettings.TasksWaitOnSomeoneElseState ||
                stateEnName == globalSettings.TasksDeferredState)
                return true;

            return false;
        }

        public void CreateRelationToCustomerAndContactPerson(Guid taskGuid, ItemIdentificator taskSuperiorItem)
        {
            Guid? companyGuid = null;
            Guid? contactGuid = null;

            // A Contacts parent yields only a company. Folders without a case, such as Marketing,
            // leave both values null, so nothing is saved and nothing is thrown.
            switch (taskSuperiorItem.FolderName)
            {
                case Constants.Tables.Leads:
                    companyGuid = new LeadsHelper(itemStore).GetCustomerGuid(taskSuperiorItem.ItemGuid);
                    contactGuid = new LeadsHelper(itemStore).GetContactPersonGuid(taskSuperiorItem.ItemGuid);
                    break;

                case Constants.Tables.Projects:
                    companyGuid = new ProjectsHelper(itemStore).GetCustomerGuid(taskSuperiorItem.ItemGuid);
                    contactGuid = new ProjectsHelper(itemStore).GetContactPersonGuid(taskSuperiorItem.ItemGuid);
                    break;

                case Constants.Tables.Contacts:
                    companyGuid = new ContactsHelper(itemStore).GetRelatedCompanyGuid(taskSuperiorItem.ItemGuid);
                    break;

                case Constants.Tables.Tasks:
                    companyGuid = GetCompanyGuid(taskSuperiorItem.ItemGuid);
                    contactGuid = GetContactGuid(taskSuperiorItem.ItemGuid);
                    break;
            }

            // A relation is saved only when its target still exists in its table, so a reference
            // to a missing company or contact is skipped.
            if (companyGuid != null && itemStore.ItemExists(companyGuid.Value, Constants.Tables.Companies))
            {
                var companyRelation = new UniqueRelation(taskGuid, companyGuid.Value, Constants.Tables.Tasks, Constants.Tables.Companies, itemStore.UserGuid, "COMPANY");
                companyRelation.SaveRelation(itemStore);
            }

            if (contactGuid != null && itemStore.ItemExists(contactGuid.Value, Constants.Tables.Contacts))
            {
                var contactRelation = new UniqueRelation(taskGuid, contactGuid.Value, Constants.Tables.Tasks, Constants.Tables.Contacts, itemStore.UserGuid, "CONTACT");
                contactRelation.SaveRelation(itemStore);
            }
        }

        /// <summary>
        /// Generuje řetězec pro pole Task.FileAs ve tvaru {parentFileAs}: {taskFileAs}
        /// </summary>
        public string GenerateFileAs(OutlookItem taskParent, string taskSubject)
        {
            // Only items from Projects, Tasks, Leads or Marketing are accepted as parents.
            if (!_superiorItemFolders.Contains(taskParent.FolderName))
                throw new InvalidOperationException("Item from '" + taskParent.FolderName + "' folder name cannot be task parent");

            // The ": " separator is added only when both parts are non-empty. For example, parent
            // "Alpha" with subject "Call" gives "Alpha: Call". A null parent FileAs gives just
            // "Call", and null for both gives an empty string.
            string fileAs = (taskParent.FileAs?.Length > 0 && taskSubject?.Length > 0)
                ? taskParent.FileAs + ": " + taskSubject
                : taskParent.FileAs + taskSubject;

            // The combined text is passed through Utility.Trim before it is returned.
            return jalsaRen.Core.Utility.Trim(fileAs, 1280, true, true);
        }

        public ItemIdentificator GetEmailOrigin(Guid taskGuid)
        {
            var relationsManager = new RelationsManager(itemStore);
            // Finds the email a task originated from through its TASKORIGIN relation, looking only
            // in the Emails table.
            return relationsManager.GetSingleRelatedItemIdentificator(taskGuid, "TASKORIGIN", Constants.Tables.Emails, true);
        }
    }
}
