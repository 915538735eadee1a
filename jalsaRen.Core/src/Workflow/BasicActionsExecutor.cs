using System;
using System.Collections.Generic;
using System.Linq;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Events;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Xml.Actions;
using jalsaRen.Core.Xml.TableDefinition;
using Action = jalsaRen.Core.Xml.Actions.Action;
using ActionEventType = jalsaRen.Core.Enums.ActionEventType;

namespace jalsaRen.Core.Workflow
{
    using RelationsManager = jalsaRen.Core.Data.RelationsManager;
    /// <summary>
    /// Provides functionality executing basic actions (such as setting field value, creating relation etc.), that all solutions must implement.
    /// </summary>
    public partial class BasicActionsExecutor : MarshalByRefObject
    {
        #region Protected Fields

        /// <summary>
        /// Key that represents superior item variable.
        /// </summary>
        protected const string SUPERIOR_ITEM_VARIABLE_KEY = "SUPERIOR_ITEM";

        /// <summary>
        /// Suffix of the key that represents item from relation box variables.
        /// </summary>
        protected const string RELATION_ITEM_SUFFIX = "_RELATION_ITEM";

        /// <summary>
        /// The item store.
        /// </summary>
        protected readonly IUserLicenseLocalItemStore itemStore;

        /// <summary>
        /// The permissions manager.
        /// </summary>
        protected readonly PermissionsManager permissionsManager;

        /// <summary>
        /// The control permissions object.
        /// </summary>
        protected readonly ControlPermissions controlPermissions;

        /// <summary>
        /// The data item.
        /// </summary>
        protected readonly OutlookItem dataItem;

        #endregion

        #region Events

        /// <summary>
        /// Occurs when field is locked.
        /// </summary>
        public event EventHandler<GenericEventArgs<string>> FieldLocked;

        /// <summary>
        /// Occurs when form is locked.
        /// </summary>
        public event EventHandler FormLocked;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="BasicActionsExecutor" /> class.
        /// </summary>
        /// <param name="itemStore">The item store.</param>
        /// <param name="outlookItem">The outlook item.</param>
        /// <exception cref="ArgumentNullException"><paramref name="itemStore" /> or <paramref name="outlookItem" /> is <c>null</c>.</exception>
        public BasicActionsExecutor(IUserLicenseLocalItemStore itemStore, OutlookItem outlookItem)
        {
            if (itemStore == null)
            {
                throw new ArgumentNullException("itemStore");
            }

            if (outlookItem == null)
            {
                throw new ArgumentNullException("outlookItem");
            }

            this.itemStore = itemStore;
            this.permissionsManager = PermissionsManager.Create(itemStore);
            this.controlPermissions = new ControlPermissions(itemStore);
            this.dataItem = outlookItem;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the permissions manager.
        /// </summary>
        /// <value>The permissions manager.</value>
        public PermissionsManager PermissionsManager
        {
            get
            {
                return this.permissionsManager;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Invokes the specified actions.
        /// </summary>
        /// <param name="actions">The actions.</param>
        /// <param name="eventType">Type of the event.</param>
        /// <returns><c>true</c> if processing should continue, <c>false</c> otherwise.</returns>
        public virtual bool InvokeActions(Action[] actions, ActionEventType eventType)
        {
            // Actions run in array order, so an earlier lock or value change is visible to later
            // actions in the same call.
            foreach (var action in actions)
            {
                var completionLevel = this.GetUserCompletionLevelForAction(action);
                // Actions the user cannot access are skipped silently rather than stopping the
                // chain.
                if (completionLevel == CompletionLevel.DoNothing)
                {
                    continue;
                }

                var continueProcessing = true;
                switch (action.Type)
                {
                    case "SetItemOwner":
                        continueProcessing = this.SetItemOwner(action);
                        break;
                    case "WriteJournalEntry":
                        OutlookItem journal;
                        this.WriteJournalEntry(action, out journal);
                        break;
                    case "LockItem":
                        if (!string.IsNullOrEmpty(action.LockDatabaseField))
                        {
                            this.LockField(action.LockDatabaseField);
                        }
                        break;
                    case "LockForm":
                        this.LockForm();
                        break;
                    case "CreateTask":
                        this.CreateTask(action);
                        break;
                    case "SetFieldValue":
                        var value = this.GetSetFieldValueActionFieldValue(action);
                        this.SetFieldValue(eventType, action.DatabaseFieldToUpdate, value);
                        break;
                    // These types are accepted here but do nothing; an unknown type throws.
                    case "SendEmail":
                    case "CreateRelation":
                        break;
                    default:
                        throw new NotImplementedException(action.Type);
                }

                // Only SetItemOwner can stop processing, and the basic implementation always
                // returns true.
                if (!continueProcessing)
                {
                    return false;
                }
            }

            return true;
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Sets the item owner.
        /// </summary>
        /// <param name="action">The action.</param>
        /// <returns><c>true</c> if processing should continue, <c>false</c> otherwise.</returns>
        protected virtual bool SetItemOwner(Action action)
        {
            // The basic executor cannot change the owner; it only warns, and only when the owner
            // field is editable.
            if (this.controlPermissions.IsFieldEditable(this.dataItem.FolderName, "OwnerGUID", this.dataItem.OwnerGuid))
            {
                Logger.LogWarning("'" + action.Type + "' action was not executed, action is not supported by BasicActionsExecutor.");
            }

            return true;
        }

        /// <summary>
        /// Creates the task.
        /// </summary>
        /// <param name="action">The action.</param>
        private void CreateTask(Action action)
        {
            // The task is created only when the action asks for its window and the delegator is
            // the current user; otherwise the action is silently skipped.
            if (!action.TaskWindowOpenWhenPossible)
            {
                return;
            }

            Guid taskDelegator;
            if (!this.IsTaskDelegatorCurrentUser(action.TaskFrom, out taskDelegator))
            {
                return;
            }

            var systemVariables = this.GetReplaceSystemVariables();
            var superiorItemIdentificator = this.GetSuperiorItemIdentificator(action, systemVariables);
            var companyIdentifier = this.GetRelatedCompanyIdentifier(action, systemVariables);
            var contactIdentifier = this.GetRelatedContactIdentifier(action, systemVariables);
            var relationItemsValues = ActionHandler.GetRelationItemsValues(this.itemStore, action.TaskRelations, systemVariables);
            var createdDate = DateTime.Now.Date;
            // A due date is required; with no parameter the conversion yields the minimum date
            // rather than failing.
            var dueDate = Convert.ToDateTime(this.GetParameterValue(action.TaskDueDate, systemVariables)).Date;
            var reminderDate = !string.IsNullOrEmpty(action.TaskReminderDate)
                ? (DateTime?)Convert.ToDateTime(this.GetParameterValue(action.TaskReminderDate, systemVariables))
                : default(DateTime?);
            var taskSolverEmailAddress = this.GetParameterValue(action.TaskTo);
            var taskSolver = CreateTaskActionHelper.GetUserGuidByEmailAddress(this.itemStore, taskSolverEmailAddress);
            var taskItem = new OutlookItem("Tasks");
            // An explicit task type wins; otherwise the default TaskType enum value is used, and
            // null if none exists.
            taskItem.SetGuid("TypeEn", action.TaskType.ToNullableGuid()
                ?? new EnumerationsManager(this.itemStore, true).GetDefaultEnumValueItem("TaskType")?.ItemGuid);
            taskItem.SetString("Subject", this.GetParameterValue(action.TaskSubject).ToString());
            // StartDate is today only when the due date is not in the past, e.g. due yesterday
            // leaves StartDate null.
            taskItem.SetDateTime("StartDate", dueDate >= createdDate ? createdDate : (DateTime?)null);
            taskItem.SetDateTime("DueDate", dueDate);
            taskItem.SetBoolean("Reminder", reminderDate.HasValue);
            taskItem.SetDateTime("ReminderDate", reminderDate);
            taskItem.SetGuid("ImportanceEn", CreateTaskActionHelper.GetTaskImportanceGuid(this.itemStore, action.TaskPriority));
            taskItem.SetInteger("Level", 1);
            taskItem.SetBoolean("Complete", false);
            taskItem.SetDecimal("PercentCompleteDecimal", decimal.Zero);
            ItemManager.SetCreatedItemCompulsoryFields(taskItem, this.itemStore.UserGuid);
            ItemManager.SetChangedItemCompulsoryFields(taskItem, this.itemStore.UserGuid);
            var superiorOutlookItem = superiorItemIdentificator != null ? this.itemStore.LoadItem(superiorItemIdentificator) : null;
            if (new GlobalSettingsManager(this.itemStore).EnableExtendedTasksFunctionality)
            {
                // superiorOutlookItem is null when no superior identificator resolved; the subject
                // alone is then used.
                taskItem.FileAs = superiorOutlookItem != null && TasksHelper.IsSuperiorItemFolder(superiorOutlookItem.FolderName, false) ? new TasksHelper(this.itemStore).GenerateFileAs(superiorOutlookItem, taskItem.GetString("Subject")) : taskItem.GetString("Subject");
                // Only the extended-tasks path reaches this call; the superior identificator may
                // be null when the action names no superior item.
                this.CreateTaskInCrm(superiorItemIdentificator, companyIdentifier, contactIdentifier, relationItemsValues, taskItem, taskSolver, taskDelegator);
            }
            else
            {
                new TaskInformationFiller(this.itemStore).UpdateItemParameters(taskItem, superiorOutlookItem);
                taskItem.FileAs = taskItem.GetString("Subject");
                this.CreateTaskInOutlook(superiorItemIdentificator, companyIdentifier, contactIdentifier, relationItemsValues, taskItem, taskSolverEmailAddress, taskSolver);
            }
        }

        /// <summary>
        /// Writes the journal entry template.
        /// </summary>
        /// <param name="action">The action.</param>
        /// <param name="journal">The journal.</param>
        protected virtual void WriteJournalEntry(Action action, out OutlookItem journal)
        {
            journal = new OutlookItem("Journal");
            var userGuid = this.itemStore.UserGuid;
            ItemManager.SetCreatedItemCompulsoryFields(journal, userGuid);
            ItemManager.SetChangedItemCompulsoryFields(journal, userGuid);
            journal["System"] = true;
            journal.SetString("FileAs", this.GetParameterValue(action.JournalEntrySubject));
            journal.SetString("Note", this.GetParameterValue(action.JournalEntryDescription));
            journal.SetDateTime("EventStart", DateTime.Now);
            journal.SetDateTime("EventEnd", DateTime.Now);
            if (!string.IsNullOrEmpty(action.JournalEntryType))
            {
                journal.SetGuid("TypeEn", action.JournalEntryType.ToNullableGuid());
            }

            if (!string.IsNullOrEmpty(action.JournalEntryImportance))
            {
                journal.SetGuid("ImportanceEn", action.JournalEntryImportance.ToNullableGuid());
            }

            // The journal is saved before relations are made because they need its ItemGuid.
            this.itemStore.SaveItem(journal);
            var journalHelper = new JournalHelper(this.itemStore);
            // Falls back to a GENERAL relation when no superior relation could be made, so the
            // journal entry is always linked to the item.
            if (!journalHelper.TryCreateSuperiorRelations(userGuid, journal.ItemGuid, this.dataItem))
            {
                new UniqueRelation(journal, this.dataItem, userGuid, "GENERAL").SaveRelation(this.itemStore);
            }
        }

        /// <summary>
        /// Gets the superior item identificator.
        /// </summary>
        /// <param name="action">The action.</param>
        /// <param name="systemVariables">The system variables.</param>
        /// <returns>The superior item identificator.</returns>
        private ItemIdentificator GetSuperiorItemIdentificator(Action action, Dictionary<string, OutlookItem> systemVariables)
        {
            var taskSuperiorItemValues = ActionHandler.GetRelationItemsValues(this.itemStore, action.TaskSuperiorItem, systemVariables);
            return CreateTaskActionHelper.GetTaskSingleRelatedItemIdentificator(this.itemStore, taskSuperiorItemValues);
        }

        /// <summary>
        /// Gets the related company identifier.
        /// </summary>
        /// <param name="action">The action.</param>
        /// <param name="systemVariables">The system variables.</param>
        /// <returns>The related company identifier.</returns>
        private Guid? GetRelatedCompanyIdentifier(Action action, Dictionary<string, OutlookItem> systemVariables)
        {
            var taskCompanyValues = ActionHandler.GetRelationItemsValues(this.itemStore, action.TaskCompany, systemVariables);
            if (taskCompanyValues.IsEmpty())
            {
                return null;
            }

            return CreateTaskActionHelper.GetTaskSingleRelatedItemIdentifier(this.itemStore, taskCompanyValues);
        }

        /// <summary>
        /// Gets the related contact identifier.
        /// </summary>
        /// <param name="action">The action.</param>
        /// <param name="systemVariables">The system variables.</param>
        /// <returns>The related contact identifier.</returns>
        private Guid? GetRelatedContactIdentifier(Action action, Dictionary<string, OutlookItem> systemVariables)
        {
            var taskContactValues = ActionHandler.GetRelationItemsValues(this.itemStore, action.TaskContact, systemVariables);
            if (taskContactValues.IsEmpty())
            {
                return null;
            }

            return CreateTaskActionHelper.GetTaskSingleRelatedItemIdentifier(this.itemStore, taskContactValues);
        }

        /// <summary>
        /// Creates the task in the CRM.
        /// </summary>
        /// <param name="superiorItemIdentificator">The superior item identifier.</param>
        /// <param name="companyIdentifier">The company identifier.</param>
        /// <param name="contactIdentifier">The contact identifier.</param>
        /// <param name="relationItemsValues">The relation items values.</param>
        /// <param name="taskItem">The task item.</param>
        /// <param name="taskSolver">The task solver.</param>
        /// <param name="taskDelegator">The task delegator.</param>
        protected virtual void CreateTaskInCrm(ItemIdentificator superiorItemIdentificator, Guid? companyIdentifier, Guid? contactIdentifier, IList<IDictionary<string, string>> relationItemsValues, OutlookItem taskItem, Guid taskSolver, Guid taskDelegator)
        {
            this.itemStore.SaveItem(taskItem);
            // Relations are saved only after the task itself is saved, because each relation is
            // built from the task's ItemGuid.
            if (superiorItemIdentificator != null && TasksHelper.IsSuperiorItemFolder(superiorItemIdentificator.FolderName, false))
            {
                new UniqueRelation(taskItem, superiorItemIdentificator, this.itemStore.UserGuid, "TASKPARENT").SaveRelation(this.itemStore);
            }

            // A company relation is made either from the explicit company value or, when none is
            // given, from a superior item that is itself in Companies; the explicit value wins via
            // the null-coalescing below.
            if (companyIdentifier.HasValue || superiorItemIdentificator?.FolderName == "Companies")
            {
                var companyIdentificator = new ItemIdentificator(companyIdentifier ?? superiorItemIdentificator.ItemGuid, "Companies");
                new UniqueRelation(taskItem, companyIdentificator, this.itemStore.UserGuid, "COMPANY").SaveRelation(this.itemStore);
            }

            // Same rule as for companies: the explicit contact wins, otherwise a superior item
            // living in Contacts becomes the related contact.
            if (contactIdentifier.HasValue || superiorItemIdentificator?.FolderName == "Contacts")
            {
                var contactIdentificator = new ItemIdentificator(contactIdentifier ?? superiorItemIdentificator.ItemGuid, "Contacts");
                new UniqueRelation(taskItem, contactIdentificator, this.itemStore.UserGuid, "CONTACT").SaveRelation(this.itemStore);
            }

            // Delegator and solver relations are always written, so both GUIDs must already be
            // resolved users.
            new UniqueRelation(taskItem.ItemGuid, taskDelegator, "Tasks", "Users", this.itemStore.UserGuid, "TASKDELEGATOR").SaveRelation(this.itemStore);
            new UniqueRelation(taskItem.ItemGuid, taskSolver, "Tasks", "Users", this.itemStore.UserGuid, "TASKSOLVER").SaveRelation(this.itemStore);
            // Runs after TASKPARENT is saved so the top-level project and level can be derived
            // from that parent relation.
            new TasksHelper(this.itemStore).UpdateTopLevelProjectAndLevel(taskItem.ItemGuid);
            if (!relationItemsValues.IsEmpty())
            {
                var globalSettingsManager = new GlobalSettingsManager(this.itemStore);
                if (globalSettingsManager.SynchronizeTaskCategories)
                {
                    var categoriesManager = new CategoriesManager(this.itemStore, this.permissionsManager, false);
                    // The returned list is discarded; only the call itself happens before group
                    // relations are written.
                    categoriesManager.GetCategoriesList();
                    // Only entries whose FolderName is "Groups" become GROUP relations; ItemID
                    // must parse as a GUID or the Guid constructor throws.
                    foreach (var groupGuid in relationItemsValues.Where(x => x["FolderName"] == "Groups").Select(x => new Guid(x["ItemID"])))
                    {
                        new Relation(taskItem, new ItemIdentificator(groupGuid, "Groups"), this.itemStore.UserGuid, "GROUP").SaveRelation(this.itemStore);
                    }
                }

                // All relation entries, groups included, are then passed on here, so with category
                // sync on group items go through both this call and the GROUP loop above.
                CreateTaskActionHelper.CreateTaskRelations(this.itemStore, taskItem.ItemGuid, this.permissionsManager.UserGuid, relationItemsValues);
            }
        }

        /// <summary>
        /// Creates the task in the Outlook.
        /// </summary>
        /// <param name="superiorItemIdentificator">The superior item identificator.</param>
        /// <param name="companyIdentifier">The company identifier.</param>
        /// <param name="contactIdentifier">The contact identifier.</param>
        /// <param name="relationItemsValues">The relation items values.</param>
        /// <param name="taskItem">The task item.</param>
        /// <param name="taskSolverEmailAddress">The task solver email address.</param>
        /// <param name="solverGuid">The solver GUID.</param>
        protected virtual void CreateTaskInOutlook(ItemIdentificator superiorItemIdentificator, Guid? companyIdentifier, Guid? contactIdentifier, IList<IDictionary<string, string>> relationItemsValues, OutlookItem taskItem, string taskSolverEmailAddress, Guid solverGuid)
        {
            Logger.LogWarning("'CreateTask' action was not executed, creating task in Outlook is not supported by BasicActionsExecutor.");
        }

        /// <summary>
        /// Locks the entire form.
        /// </summary>
        protected virtual void LockForm()
        {
            // Every column is locked one by one, raising FieldLocked for each, before the single
            // FormLocked event.
            foreach (var fieldName in this.dataItem.ColumnNames)
            {
                this.LockField(fieldName);
            }

            if (this.FormLocked != null)
            {
                this.FormLocked(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Locks the specified field.
        /// </summary>
        /// <param name="fieldName">Name of the field.</param>
        protected virtual void LockField(string fieldName)
        {
            // The FieldLocked event is raised even for names the item does not contain, so
            // listeners can lock controls that are not item fields.
            if (this.dataItem.ContainsField(fieldName))
            {
                this.dataItem.SetFieldReadOnly(fieldName);
            }

            if (this.FieldLocked != null)
            {
                this.FieldLocked(this, new GenericEventArgs<string>(fieldName));
            }
        }

        /// <summary>
        /// Sets the field value.
        /// </summary>
        /// <param name="eventType">Type of the event.</param>
        /// <param name="fieldName">Name of the field.</param>
        /// <param name="value">The field value.</param>
        /// <exception cref="InvalidOperationException">Unique identifier is expected.</exception>
        protected virtual void SetFieldValue(ActionEventType eventType, string fieldName, object value)
        {
            var field = this.dataItem.GetField(fieldName);
            // A field mapped to a relation type with a GUID-like value is turned into a relation
            // instead of a stored value; anything else is written onto the item.
            if (RelationTypeToPermissionKeyMappings.CheckPermissionKeyPresence(this.dataItem.FolderName, fieldName) && Utility.IsGuid(value))
            {
                // A string is parsed to a GUID, a Guid is used as is, null gives no relation, and
                // any other type throws.
                var relatedItemGuid = value is string ? ((string)value).ToNullableGuid().Value : value is Guid ? (Guid)value : value != null ? throw new InvalidOperationException(string.Format("'{0}' is invalid value, unique identifier is expected", value)) : (Guid?)null;
                if (relatedItemGuid == null)
                {
                    return;
                }

                var relationType = RelationTypeToPermissionKeyMappings.GetRelationType(this.dataItem.FolderName, fieldName);
                // A relation type can point to several tables, so each candidate is probed for the
                // GUID and the first table that holds it wins.
                var relatedFolders = CachedColumnTableRelations.Collection[this.dataItem.FolderName].Where(x => x.RelationType == relationType).Select(x => x.RelatedTable);
                string relatedFolder = null;
                var countItemsParameters = new[]
                {
                    new DbQueryParameter("@ItemGUID", relatedItemGuid.Value)
                };
                foreach (var folder in relatedFolders)
                {
                    if (this.itemStore.CountItems("ItemID = @ItemGUID", folder, countItemsParameters) != 0)
                    {
                        relatedFolder = folder;
                        break;
                    }
                }

                // If no table holds the GUID, nothing is written and no error is raised.
                if (relatedFolder != null)
                {
                    this.CreateRelation(relatedItemGuid.Value, relatedFolder, relationType);
                }
            }
            else if (field == null)
            {
                // A field the item does not have yet is added as a string-typed field.
                this.dataItem.SetFieldValue(fieldName, typeof(string), value);
            }
            else
            {
                // Only string values are converted to the field's type; values of another
                // non-string type are assigned unchanged.
                if (value != null && field.Type != value.GetType())
                {
                    var valueString = value as string;
                    if (valueString != null)
                    {
                        value = valueString.ToNullableDataType(field.Type);
                    }
                }

                this.dataItem[fieldName] = value;
            }
        }

        /// <summary>
        /// Creates the relation.
        /// </summary>
        /// <param name="itemGuid">The item GUID to create relation with.</param>
        /// <param name="folderName">Name of the folder, where item with GUID <c>itemGuid</c> is located.</param>
        /// <param name="relationType">Type of the relation.</param>
        protected virtual void CreateRelation(Guid itemGuid, string folderName, string relationType)
        {
            new UniqueRelation(this.dataItem.ItemGuid, itemGuid, this.dataItem.FolderName, folderName, this.itemStore.UserGuid, relationType).SaveRelation(this.itemStore);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Gets the user completion level of the specified action.
        /// </summary>
        /// <param name="action">The action.</param>
        /// <returns>The <see cref="CompletionLevel" />.</returns>
        public CompletionLevel GetUserCompletionLevelForAction(Action action)
        {
            return BasicWorkflowManager.GetUserCompletionLevelForAction(action, this.permissionsManager.UserGroups, this.itemStore);
        }

        /// <summary>
        /// Gets the value of the specified set field value action.
        /// </summary>
        /// <param name="action">The action.</param>
        /// <returns>The value of the action's field.</returns>
        public object GetSetFieldValueActionFieldValue(Action action)
        {
            return BasicWorkflowManager.GetSetFieldValueActionFieldValue(action, this.dataItem, this.itemStore, this.GetTableDefinition(), this.GetReplaceSystemVariables());
        }

        /// <summary>
        /// Gets the value of the parameter.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <param name="systemVariables">The system variables.</param>
        /// <returns>The parameter value.</returns>
        public string GetParameterValue(string parameter, Dictionary<string, OutlookItem> systemVariables = null)
        {
            // System variables are rebuilt on each call when none are passed, which reloads the
            // user and owner items every time.
            return ActionHandler.GetParameterValue(parameter, systemVariables ?? this.GetReplaceSystemVariables(), this.itemStore);
        }

        /// <summary>
        /// Gets the replace system variables.
        /// </summary>
        /// <returns>The replace system variables.</returns>
        protected virtual Dictionary<string, OutlookItem> GetReplaceSystemVariables()
        {
            var userItem = this.itemStore.LoadItem(this.permissionsManager.UserItem);
            var currentItem = this.dataItem;
            // The item's OwnerGUID is cast straight to Guid, so a null owner throws here; the
            // owner is looked up in the current user's folder.
            var currentItemOwner = this.itemStore.LoadItem((Guid)this.dataItem["OwnerGUID"], userItem.FolderName);
            var systemVariables = new Dictionary<string, OutlookItem>
            {
                {
                    "CURRENT_USER", userItem
                },
                {
                    "CURRENT_ITEM", currentItem
                },
                {
                    "CURRENT_ITEM_OWNER", currentItemOwner
                }
            };
            var superiorItemRelationType = Relation.GetSuperiorItemRelationType(this.dataItem.FolderName);
            var relationFieldDescriptors = this.GetRelationFieldsSystemVariables();
            foreach (var relationFieldDescriptor in relationFieldDescriptors ?? new RelationFieldSystemVariableDescriptor[]
                {
                })
            {
                // The same key can come from several relation boxes; that is allowed only when
                // they point to the same real item, otherwise this throws.
                if (systemVariables.ContainsKey(relationFieldDescriptor.Key))
                {
                    // A placeholder item counts as no value, so a placeholder plus any other entry
                    // for the same key always conflicts.
                    var currentItemGuid = !systemVariables[relationFieldDescriptor.Key].IsFakeItem ? new Guid?(systemVariables[relationFieldDescriptor.Key].ItemGuid) : null;
                    var relatedItemGuid = relationFieldDescriptor.DataItem.ItemGuid;
                    if (!currentItemGuid.HasValue || currentItemGuid.Value != relatedItemGuid)
                    {
                        throw new InvalidOperationException("There is more than one relation box related to field '" + relationFieldDescriptor.Key.Replace(RELATION_ITEM_SUFFIX, null) + "' with different values");
                    }
                }
                else
                {
                    systemVariables.Add(relationFieldDescriptor.Key, relationFieldDescriptor.DataItem);
                    // The first relation whose type matches the folder's superior relation type
                    // also becomes SUPERIOR_ITEM; later matches are not added again.
                    if (!string.IsNullOrEmpty(superiorItemRelationType) && relationFieldDescriptor.RelationType == superiorItemRelationType && !systemVariables.ContainsKey(SUPERIOR_ITEM_VARIABLE_KEY))
                    {
                        systemVariables.Add(SUPERIOR_ITEM_VARIABLE_KEY, relationFieldDescriptor.DataItem);
                    }
                }
            }

            // SUPERIOR_ITEM is always present, as a placeholder item when nothing matched, so
            // lookups by this key do not fail.
            if (!systemVariables.ContainsKey(SUPERIOR_ITEM_VARIABLE_KEY))
            {
                systemVariables.Add(SUPERIOR_ITEM_VARIABLE_KEY, OutlookItem.CreateFakeItem());
            }

            return systemVariables;
        }

        /// <summary>
        /// Gets the relation fields system variables.
        /// </summary>
        /// <returns>The relation fields system variables.</returns>
        protected virtual IEnumerable<RelationFieldSystemVariableDescriptor> GetRelationFieldsSystemVariables()
        {
            var relationsManager = new RelationsManager(this.itemStore);
            var tableDefinition = this.GetTableDefinition();
            foreach (var column in tableDefinition?.Columns ?? new TableColumn[] { })
            {
                if (column.Type == ColumnType.ctCachedRelation)
                {
                    // Columns with more than one required column are treated as multi-object
                    // relations and looked up by relation type alone.
                    yield return this.GetRelationFieldData(relationsManager, column.RelatedTable, column.RelationType, column.RequiredColumns?.Count > 1);
                }
            }

            var additionalFieldManagers = new AdditionalFieldsManager(this.itemStore).GetFields(this.dataItem.FolderName);
            foreach (var additionalField in additionalFieldManagers)
            {
                if (additionalField.Type == AdditionalFieldType.Relation)
                {
                    yield return this.GetRelationFieldData(relationsManager, additionalField.GetRelatedTable(), additionalField.RelationType);
                }
            }
        }

        private RelationFieldSystemVariableDescriptor GetRelationFieldData(RelationsManager relationsManager, string relatedTable, string relationType, bool isMultiObjectRelationField = false)
        {
            // The key has the form table_relationType_RELATION_ITEM, e.g.
            // "Companies_COMPANY_RELATION_ITEM" for table Companies and type COMPANY.
            var key = relatedTable + "_" + relationType + RELATION_ITEM_SUFFIX;
            var relationItem = !isMultiObjectRelationField ? relationsManager.GetSingleRelatedItem(this.dataItem.ItemGuid, relatedTable, relationType) : relationsManager.GetSingleRelatedItem(this.dataItem.ItemGuid, relationType);
            // A missing related item becomes a placeholder item, typed with the table only for
            // single-object fields.
            return new RelationFieldSystemVariableDescriptor(key, relationType, relationItem ?? OutlookItem.CreateFakeItem(!isMultiObjectRelationField ? relatedTable : null));
        }

        #region Protected Helpers

        /// <summary>
        /// Determines whether the specified task delegator string represents current user.
        /// </summary>
        /// <param name="taskFrom">The task from parameter.</param>
        /// <param name="taskDelegator">The task delegator.</param>
        /// <returns><c>true</c> if the specified task from represents current user, <c>false</c> otherwise.</returns>
        /// <exception cref="System.InvalidOperationException">Task from email address cannot be found.</exception>
        public bool IsTaskDelegatorCurrentUser(string taskFrom, out Guid taskDelegator)
        {
            var taskDelegatorEmailAddress = this.GetParameterValue(taskFrom);
            // Only a null value throws; an empty address goes on to the user lookup.
            if (taskDelegatorEmailAddress == null)
            {
                throw new InvalidOperationException("Task from email address cannot be found.");
            }

            taskDelegator = CreateTaskActionHelper.GetUserGuidByEmailAddress(this.itemStore, taskDelegatorEmailAddress);
            // The out GUID is set even when this returns false.
            return taskDelegator == this.permissionsManager.UserGuid;
        }

        #region Helper Classes

        /// <summary>
        /// Describes relation system variable.
        /// </summary>
        protected struct RelationFieldSystemVariableDescriptor
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="RelationFieldSystemVariableDescriptor" /> struct.
            /// </summary>
            /// <param name="key">The key.</param>
            /// <param name="relationType">Type of the relation.</param>
            /// <param name="dataItem">The data item.</param>
            public RelationFieldSystemVariableDescriptor(string key, string relationType, OutlookItem dataItem)
                : this()
            {
                this.Key = key;
                this.RelationType = relationType;
                this.DataItem = dataItem;
            }

            /// <summary>
            /// Gets the key.
            /// </summary>
            /// <value>The key.</value>
            public string Key { get; }

            /// <summary>
            /// Gets the type of the relation.
            /// </summary>
            /// <value>The type of the relation.</value>
            public string RelationType { get; }

            /// <summary>
            /// Gets the data item.
            /// </summary>
            /// <value>The data item.</value>
            public OutlookItem DataItem { get; }
        }

        #endregion

        #endregion

        #endregion
    }
}
