/*
 * Wraps an Outlook task inspector window. It loads the current task, decides what the docked panel
 * at the top of the inspector shows or disables, and routes toolbar actions and link requests.
 * LoadInitialValues is the central path. It reads the "LinkWithNew-*" user properties left on a
 * task created from a relation toolbar, resolves the superior item from them or from stored
 * relations, and then removes those properties. LoadInitialValues uses dockedControl without a
 * null check past its first steps, so CreateDockedControl has to have run first. When extended
 * task functionality is on, the task's Write event is hooked so a save can be cancelled for
 * recurring or assigned tasks that have a superior item.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.EventArgs;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.OutlookAccess.Extensions;
using jalsaRen.Core.Office.Addins.TasksAddin.Controls;
using jalsaRen.Core.Office.Controllers.Base;
using jalsaRen.Core.OutlookAccess;
using jalsaRen.Core.OutlookAccess.Interfaces;
using jalsaRen.Core.Xml.Base;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;
using Outlook = Microsoft.Office.Interop.Outlook;
using Exception = System.Exception;
using Inspector = jalsaRen.Core.OutlookAccess.Inspector;
using TaskItem = jalsaRen.Core.OutlookAccess.TaskItem;

namespace jalsaRen.Core.Office.Wrappers
{
  [Serializable]
  [ComVisible(false)]
  internal class TaskWindowWrapper : SynchronizableItemWindowWrapperBase<TaskItem>
  {
    /// <summary>
    /// The Outlook task currently shown in the inspector. LoadInitialValues disposes and replaces
    /// it on each load, and Dispose releases it with the wrapper.
    /// </summary>
    private TaskItem taskItem;
    /// <summary>
    /// Cache filled on first read of RelationItems.
    /// </summary>
    private RelationItems relationItems;
    /// <summary>
    /// The panel is built in CreateDockedControl and is left out of serialization.
    /// </summary>
    [NonSerialized]
    protected OutlookTaskWindowPanel dockedControl;

    public TaskWindowWrapper(Inspector inspector, ItemManagers.ItemManagerBase itemManger, IFormManager formManager, AttachControllerBase attachController)
      : base(inspector, itemManger, formManager, attachController)
    {
    }

    /// <summary>
    /// Loads the relation definitions from the assembly registered for FolderName on first read and
    /// reuses them afterwards. Because of the ?? assignment, a null result would be loaded again on
    /// the next read.
    /// </summary>
    public override RelationItems RelationItems => relationItems ?? (relationItems = GetRelationItems());

    protected override string CommandBarName => "Toolbar.Task.jalsaRen";

    /// <summary>
    /// True only when automatic task synchronization is on and tasks are not synchronized at start.
    /// For example, both settings on gives false. OnTaskItemWrite uses this to decide whether the
    /// recurring-task check applies.
    /// </summary>
    protected override bool IsFullAutomaticSynchronizationAllowed
    {
      get
      {
        return ApplicationSettings.AutomaticTaskSynchronization && !ApplicationSettings.SynchronizeTasksOnStart;
      }
    }

    protected override bool IsImportToOutlookEnabled => false;

    /// <summary>
    /// The four placement properties read and write the InspectorTask* application settings, so the
    /// toolbar position is stored under task-specific keys.
    /// </summary>
    protected override int? InspectorToolBarLeft
    {
      get
      {
        return ApplicationSettings.InspectorTaskToolBarLeft;
      }

      set
      {
        ApplicationSettings.InspectorTaskToolBarLeft = value;
      }
    }

    protected override int? InspectorToolBarTop
    {
      get
      {
        return ApplicationSettings.InspectorTaskToolBarTop;
      }

      set
      {
        ApplicationSettings.InspectorTaskToolBarTop = value;
      }
    }

    protected override int? InspectorToolBarRowIndex
    {
      get
      {
        return ApplicationSettings.InspectorTaskToolBarRowIndex;
      }

      set
      {
        ApplicationSettings.InspectorTaskToolBarRowIndex = value;
      }
    }

    protected override int? InspectorToolBarPosition
    {
      get
      {
        return ApplicationSettings.InspectorTaskToolBarPosition;
      }

      set
      {
        ApplicationSettings.InspectorTaskToolBarPosition = value;
      }
    }

    /// <summary>
    /// Counts as new when there is no descriptor or its EntryId is null or empty, which holds until
    /// Outlook has stored the item.
    /// </summary>
    public override bool IsNew => itemDescriptor == null || string.IsNullOrEmpty(itemDescriptor.EntryId);

    /// <summary>
    /// Reads from dockedControl, so the panel must exist whenever the base asks for this height.
    /// </summary>
    protected override int DockedPanelMinimumHeight => dockedControl.ExpandedPanelHeight;

    /// <summary>
    /// Refreshes the GDPR flag on each of the four GTD buttons for the given item, then lets the
    /// base update the rest of the window.
    /// </summary>
    public override void InternalUpdateWindow(ItemBase item)
    {
      UpdateGdprButtonFlag(item, office2003btnGtdCategorize);
      UpdateGdprButtonFlag(item, office2003btnGtdToday);
      UpdateGdprButtonFlag(item, office2003btnGtdTomorrow);
      UpdateGdprButtonFlag(item, office2003btnGtdCustom);

      base.InternalUpdateWindow(item);
    }

    #region command bar

    /// <summary>
    /// Handles categorizing itself and returns null. Any other action goes to the base. The casts
    /// need both parameters present with the right types; a missing CategoryGuid entry unboxes null
    /// and throws.
    /// </summary>
    public override object ExecuteAction(jalsaRenActions action, ItemBase item, Hashtable parameters)
    {
      if (action == jalsaRenActions.CategorizeItem)
      {
        var categoryGuid = (Guid)parameters[ActionParameterNames.CategoryGuid];
        var shouldBeRemoved = (bool)parameters[ActionParameterNames.RemoveCategory];
        GtdBarControlsHelper.CategorizeItem(FormManager.Instance.ItemStore, item, itemDescriptor, categoryGuid, shouldBeRemoved);
        return null;
      }

      return base.ExecuteAction(action, item, parameters);
    }

    #endregion

    protected override void Closing()
    {
      // A task marked temporary is closed with its changes discarded instead of the normal base
      // closing. A null IsTemporary counts as not temporary.
      if (taskItem != null && taskItem.IsTemporary.HasValue && taskItem.IsTemporary.Value)
        taskItem.Close(OlInspectorClose.olDiscard);
      else
        base.Closing();
    }

    public override void OnItemCreated()
    {
      // Listeners are notified first. The panel is updated only once its window handle exists,
      // since Invoke needs one. Invoke runs OnItemSaved on the panel's UI thread and blocks until
      // it finishes, and the window is then flagged for update.
      FireAfterSavedEvent();

      if (dockedControl != null && dockedControl.IsHandleCreated)
      {
        dockedControl.Invoke((MethodInvoker)dockedControl.OnItemSaved);
        SetShouldUpdateWindow();
      }
    }

    /// <summary>
    /// Removal of an item needs no handling in the task window.
    /// </summary>
    public override void OnItemRemoved(ItemBase itemBase)
    {
    }

    /// <summary>
    /// In the inspector page, this method creates the control that will be put in it, at the top
    /// </summary>
    /// <returns></returns>
    protected override Control CreateDockedControl()
    {
      // The panel is sized to the superior-item row height before Initialize. It then subscribes
      // to parent changes so the subject prefix can follow the new superior item.
      dockedControl = new OutlookTaskWindowPanel(this);
      dockedControl.ItemStore = formManager.ItemStore;
      dockedControl.Height = dockedControl.PanelSuperiorItemHeight;
      dockedControl.Initialize();
      dockedControl.TaskParentChanged += OnTaskParentChanged;
      return dockedControl;
    }

    private void OnTaskParentChanged(TaskParentChangedArgs args)
    {
      // The prefix changes only when extended functionality is off and the global setting to use
      // the superior item name as a prefix is on.
      if (formManager.GlobalSettingsManager.EnableExtendedTasksFunctionality)
        return;
      // If using extended functionality the tasks subject template will define the subject prefix.
      if (!formManager.GlobalSettingsManager.UseSuperiorItemNameAsPrefixForTasks)
        return;

      UpdateSubjectPrefix(args.TaskItem, args.NewItemGuid, args.NewItemTableName, args.PreviousItemGuid, args.PreviousItemTableName);
    }

    /// <summary>
    /// Loads the previous and new superior items, each null when its guid is absent, and lets
    /// TaskInformationFiller decide whether the task may be changed. If the parent is cleared,
    /// superiorItemGuid is null, newSuperiorItem is null, and ResetItemParameters removes what the
    /// previous item had filled in.
    /// </summary>
    private void UpdateSubjectPrefix(TaskItem taskItem, Guid? superiorItemGuid, string superiorItemFolderName, Guid? previousSuperiorItemGuid, string previousSuperiorItemFolderName)
    {
      var previousSuperiorItem = previousSuperiorItemGuid.HasValue ? formManager.ItemStore.LoadItem(previousSuperiorItemGuid.Value, previousSuperiorItemFolderName) : null;
      var newSuperiorItem = superiorItemGuid.HasValue ? formManager.ItemStore.LoadItem(superiorItemGuid.Value, superiorItemFolderName) : null;

      var filler = new TaskInformationFiller(formManager.ItemStore);

      if (!filler.CanPrefillDataOnItem(taskItem, newSuperiorItem, previousSuperiorItem))
        return;

      if (newSuperiorItem != null)
        filler.UpdateItemParameters(taskItem, newSuperiorItem, previousSuperiorItem);
      else
        filler.ResetItemParameters(taskItem, previousSuperiorItem);
    }

    /// <summary>
    /// Returns false without touching the descriptor when base initialization fails.
    /// </summary>
    public override bool Initialize(ItemBase item)
    {
      if (!base.Initialize(item))
        return false;

      // since guid is a part of a task subject property template, it must have value during item initialization
      itemDescriptor.ItemGuid = item.ItemGuid ?? OutlookItem.CreateNewGuid();

      return true;
    }

    public override void LoadInitialValues(Inspector inspector)
    {
      // Releases the task from an earlier load so repeated loads do not keep the old wrapper
      // alive.
      if (taskItem != null)
      {
        taskItem.Dispose();
        taskItem = null;
      }

      // When the inspector's item is not a task, taskItem stays null and the panel is left as it
      // is.
      taskItem = inspector.GetCurrentItem() as TaskItem;
      if (taskItem == null)
        return;

      // Only with extended functionality is the Write event bound, so that OnTaskItemWrite can
      // cancel saves.
      if (new GlobalSettingsManager(ItemStore, null).EnableExtendedTasksFunctionality)
      {
        taskItem.BindWriteEvent();
        taskItem.Write += OnTaskItemWrite;
      }

      var itemStore = formManager.ItemStore;
      // Without a ready database no superior item can be resolved, so the parent field is disabled
      // and nothing more is loaded.
      if (!ApplicationSettings.IsDatabaseReady)
      {
        dockedControl.DisableTaskParentEdit("TASK_PARENT_NOT_SYNCHRONIZED", true);
        return;
      }
      // These information are only available if the task was created from a linked relation toolbar
      Guid? tasksParentId = taskItem.GetGuidUserProperty("LinkWithNew-ItemId");
      var tasksParentFolderName = taskItem.GetStringUserProperty("LinkWithNew-Folder");
      var tasksRelationType = taskItem.GetStringUserProperty("LinkWithNew-RelationType");

      if (IsNew)
      {
        // Any linked parent is handed to OnNewItemLinkedBeingCreated first. A GENERAL relation
        // then ends processing. A parent in Users turns into an assignment and is cleared, so the
        // superior-item branch below does not treat the user as the parent.
        if (tasksParentId != null)
          OnNewItemLinkedBeingCreated(tasksParentId.Value, tasksParentFolderName, tasksRelationType);
        // General relation link from inspector toolbar or linked relation link to a task
        if (tasksRelationType == "GENERAL")
        {
          OnNewTaskUsingGeneralRelation(taskItem, tasksParentId.Value, tasksParentFolderName);
          return;
        }
        // Assigning a task from the users relation
        if (tasksParentFolderName == "Users")
        {
          OnNewTaskFromUser(taskItem, tasksParentId.Value, tasksParentFolderName);
          tasksParentId = null;
          tasksParentFolderName = null;
        }
      }

      // Loading the task because a link was set on a task by userproperties
      if (tasksParentId != null && TasksHelper.IsSuperiorItemFolder(tasksParentFolderName, true) && TasksHelper.GetSuperiorItemRelationType(tasksParentFolderName) == tasksRelationType)
      {
        // Reached only when the folder is a superior-item folder and the stored relation type
        // equals that folder's superior relation type. With a different type, the task falls
        // through to the relation lookup below.
        dockedControl.SetRelatedItemValue(tasksParentId.Value, tasksParentFolderName);
        // The superior item information must be removed because it should not be loaded during further inspector usages
        RemoveSuperiorItemInformation(taskItem);
        return;
      }

      // This is a new task, meaning it does not have an itemguid
      if (!taskItem.ItemGuid.HasValue)
      {
        // Do not allow for modifications when the task was assigned
        if (taskItem.IsAssigned)
        {
          dockedControl.DisableTaskParentEdit("TASK_ASSIGNED_CANNOT_SET_SUPERIOR_ITEM", true);
          return;
        }
      }
      else
      {
        // Get the greatest superior item using the relations
        var relationsManager = new Data.RelationsManager(ItemStore);
        // Lookup order is TASKPARENT, then CONTACT, then COMPANY, and the first non-null result is
        // used.
        var relation = relationsManager.GetSingleRelatedItemIdentificator(taskItem.ItemGuid.Value, "TASKPARENT");
        if (relation == null)
          relation = relationsManager.GetSingleRelatedItemIdentificator(taskItem.ItemGuid.Value, "CONTACT") ??
                     relationsManager.GetSingleRelatedItemIdentificator(taskItem.ItemGuid.Value, "COMPANY");

        if (relation != null)
        {
          // A found relation fills the panel, shows the relation grid and ends loading.
          dockedControl.LoadRelatedItem(relation.ItemGuid, relation.FolderName);
          dockedControl.ShowRelationGrid();
          return;
        }

        // Essentially means that the task is stored in some custom tasks folder
        if (!IsNew)
        {
          // The second argument is true only when no item with this guid exists in the Tasks
          // store.
          dockedControl.DisableTaskParentEdit("ITEM_NOT_AVAILABLE", !itemStore.ItemExists(taskItem.ItemGuid.Value, "Tasks"));
          return;
        }
      }

      // A custom tasks folder is being used, extended functionality cannot be used
      if (!taskItem.IsInTrackedFolder())
      {
        dockedControl.DisableTaskParentEdit("TASK_NOT_IN_DEFAULT_FOLDER", true);
        return;
      }

      // Not linked yet, and hopefully not a custom tasks folder => display empty text
      if (!taskItem.ItemGuid.HasValue && !formManager.PermissionsManager.CanCreateItemsInModule(FolderName))
      {
        // A task without a guid needs create permission in this wrapper's module before a parent
        // can be chosen.
        dockedControl.DisableTaskParentEdit("TASK_PARENT_INSUFFICIENT_PERMISSIONS", true);
        return;
      }

      // All checks passed, so the parent field stays editable and shows the empty-parent text.
      dockedControl.SetNullText("TASK_PARENT_EMPTY", true);
    }

    public override void HideRelationsControlContainer()
    {
      // minimum height is used, the true minimum height is defined by a specific superior item control
      dockedControl.HideRelationsControlContainer(dockedControl.MinimumSize.Height);
    }

    private void OnNewTaskFromUser(TaskItem taskItem, Guid parentItemGuid, string folderName)
    {
      // A task opened from the current user's own record is not assigned. For any other user with
      // a stored email, the task switches to assign mode and gets that address as a recipient. In
      // both cases the link properties are removed.
      if (parentItemGuid != formManager.PermissionsManager.UserGuid)
      {
        var email = GetMailAddressForUser(parentItemGuid);

        if (!string.IsNullOrEmpty(email))
        {
          taskItem.SwitchToAssignMode();
          taskItem.AddRecipient(email);
        }
      }

      RemoveSuperiorItemInformation(taskItem);
    }

    private void OnNewTaskUsingGeneralRelation(TaskItem taskItem, Guid parentItemGuid, string folderName)
    {
      // A resolved superior item is shown in the panel. The task then takes the descriptor guid
      // set in Initialize and is marked as created locally.
      var identificator = GetSuperiorItemIdentificator(parentItemGuid, folderName);
      if (identificator != null)
        dockedControl.SetRelatedItemValue(identificator.ItemGuid, identificator.FolderName);

      dockedControl.SetNullText("TASK_PARENT_EMPTY", false);
      taskItem.ItemGuid = itemDescriptor.ItemGuid;
      taskItem.ItemLocallyOriginated = true;
    }

    private void RemoveSuperiorItemInformation(TaskItem taskItem)
    {
      // All three link properties are removed, so reopening this task does not apply the link
      // again.
      taskItem.RemoveOutlookItemUserProperty("LinkWithNew-ItemId");
      taskItem.RemoveOutlookItemUserProperty("LinkWithNew-Folder");
      taskItem.RemoveOutlookItemUserProperty("LinkWithNew-RelationType");
    }

    /// <summary>
    /// Returns the mail address of a saved user
    /// </summary>
    /// <param name="itemGuid">user identificator</param>
    private string GetMailAddressForUser(Guid itemGuid)
    {
      // Searches Users by ItemID and returns Email1Address only when exactly one record matches.
      // Zero or several matches give null, and the task is then left unassigned.
      var users = formManager.ItemStore.SearchItems(string.Format("ItemID = '{0}'", itemGuid), "Users");
      return users != null && users.Length == 1 ? users[0]["Email1Address"] as string : null;
    }

    #region IDisposable implementation

    protected override void Dispose(bool disposing)
    {
      // Owned objects are disposed only on the first call and only when disposing is true. The
      // base is called in every case.
      if (!Disposed)
      {
        if (disposing)
        {
          if (taskItem != null)
          {
            taskItem.Dispose();
            taskItem = null;
          }

          if (dockedControl != null)
          {
            dockedControl.Dispose();
            dockedControl = null;
          }
        }
      }
      base.Dispose(disposing);
    }

    #endregion

    #region Relations

    private RelationItems GetRelationItems() => RelationItems.LoadRelationItemsFromAssembly(formManager.GetAssembly(FolderName).Assembly);

    public override void OnLinkWithChange(ItemBase item, RelationChangedEventArgs args)
    {
      // An item without a guid or EntryID has not been stored yet, so it is flagged new. The
      // descriptor guid is copied only when the task has none, which keeps an existing guid. The
      // superior item from args is then written onto the task.
      if (item == null)
        throw new ArgumentNullException(nameof(item));

      if (!(item is TaskItem taskItem))
        throw new ArgumentException("item of type TaskItem is expected");

      if (!taskItem.ItemGuid.HasValue || string.IsNullOrEmpty(taskItem.EntryID))
        SetIsNew(taskItem, true);

      if (!taskItem.ItemGuid.HasValue)
        // this is set here for user's safety and for new relations only
        taskItem.ItemGuid = itemDescriptor.ItemGuid;

      taskItem.SetSuperiorItemInformation(args);
    }

    public override bool OnLinkWithNew(ItemBase item, LinkEventArgs args)
    {
      // the relation information is taken from relation control if it is not set by link event args
      // if both args and relation control contain null, nothing can be linked => false
      if (relationsControl == null)
        return false;

      // Each value missing from args falls back to the relation control: the table to
      // CurrentFolderName and the relation type to AddNewRelationType. For example, args with
      // ChildTableName "Tasks" and a null RelationType use AddNewRelationType, and return false if
      // that is empty. When args carry neither value, CanAddNew must be true.
      if (args.ChildTableName == null && args.RelationType == null && !relationsControl.CanAddNew)
        return false;

      if (string.IsNullOrEmpty(args.RelationType) && string.IsNullOrEmpty(relationsControl.AddNewRelationType))
        return false;

      if (string.IsNullOrEmpty(args.ChildTableName) && string.IsNullOrEmpty(relationsControl.CurrentFolderName))
        return false;

      args = new LinkEventArgs(this, args.ChildTableName ?? relationsControl.CurrentFolderName, args.RelationType ?? relationsControl.AddNewRelationType, args.RelationFilter);

      LinkWithNew(args);
      return true;
    }

    public override bool OnLinkWithExisting(LinkEventArgs args)
    {
      // the relation information is taken from relation control if it is not set by link event args
      // if both args and relation control contain null, nothing can be linked => false
      if (relationsControl == null)
        return false;

      // Works like OnLinkWithNew, but uses CanAddExisting and AddExistingRelationType, and takes
      // the control's Filter when args has none. The result is that of LinkWithExisting.
      if (args.ChildTableName == null && args.RelationType == null && !relationsControl.CanAddExisting)
        return false;

      if (string.IsNullOrEmpty(args.RelationType) && string.IsNullOrEmpty(relationsControl.AddExistingRelationType))
        return false;

      if (string.IsNullOrEmpty(args.ChildTableName) && string.IsNullOrEmpty(relationsControl.CurrentFolderName))
        return false;

      args = new LinkEventArgs(this, args.ChildTableName ?? relationsControl.CurrentFolderName, args.RelationType ?? relationsControl.AddExistingRelationType, args.RelationFilter ?? relationsControl.Filter);

      if (!LinkWithExisting(args))
        return false;

      return true;
    }

    /// <summary>
    /// Opens link wizzard
    /// </summary>
    protected override void LinkWithNew(LinkEventArgs args)
    {
      try
      {
        // Runs under the wait cursor. An empty table name does nothing. A "Tasks" target creates a
        // new linked Outlook task under this item's guid and folder and then raises the after-link
        // event; other tables go to the helper. Exceptions are shown in the error form instead of
        // being rethrown.
        GUI.Common.Design.DisplayWaitCursor(() =>
        {
          if (string.IsNullOrEmpty(args.ChildTableName))
            return;

          if (args.ChildTableName == "Tasks")
          {
            itemManager.Application.CreateItemLinked(formManager.ItemStore, OlItemType.olTaskItem, ItemGuid.Value, FolderName, args.RelationType, true, false);
            InvokeAfterLinkWithNew(args);
            return;
          }

          LinkWithNewOutlookItemHelper.LinkWithNew(this, args, ItemStore);
        });
      }
      catch (Exception e)
      {
        ErrorForm.DumpException(null, "Cannot add relation to new item.", e);
      }
    }

    /// <summary>
    /// Opens link wizzard
    /// </summary>
    protected override bool LinkWithExisting(LinkEventArgs args)
    {
      try
      {
        // An empty table name or any exception gives false, and the exception is shown in the
        // error form.
        if (string.IsNullOrEmpty(args.ChildTableName))
          return false;

        LinkWithExistingOutlookItemHelper.LinkWithExisting(this, args, ItemStore);

        return true;
      }
      catch (Exception e)
      {
        ErrorForm.DumpException(null, "Cannot add relation to existing item.", e);
        return false;
      }
    }

    private void OnTaskItemWrite(object sender, System.ComponentModel.CancelEventArgs args)
    {
      // The recurring check applies only when synchronization covers this task, either fully
      // automatic or because the task is already synchronized. A recurring task with a superior
      // item is refused, and setting Cancel stops the save.
      if (IsFullAutomaticSynchronizationAllowed || taskItem.IsSynchronized)
      {
        if (taskItem.IsRecurring && taskItem.GetTaskParentItemIdentificator(ItemStore) != null)
        {
          MessageBoxHelper.Warn(this.GetResourceString("WarnRecurringTaskCannotBeImported"));
          args.Cancel = true;
          return;
        }
      }

      // Any response state other than none marks an assigned task. One with a guid and a superior
      // item is also refused.
      if (taskItem.ResponseState != OlTaskResponse.olResponseNone)
      {
        if (taskItem.ItemGuid.HasValue && taskItem.GetTaskParentItemIdentificator(ItemStore) != null)
        {
          MessageBoxHelper.Warn(this.GetResourceString("WarnAssignedTaskCannotBeImported"));
          args.Cancel = true;
        }
      }
    }

    #endregion

    #region GTD bar

    /// <summary>
    /// Add special jalsaRen toolbar to Task Inspector window.
    /// </summary>
    protected override void AddOffice2003Toolbar(Inspector inspector)
    {
      // The toolbar is added only with extended functionality and only when the current item is a
      // task. That task wrapper is disposed when the using block ends. After the GTD controls and
      // base buttons are added, a group separator is placed at the import button, or at the
      // auto-sync button if there is no import button.
      if (!FormManager.Instance.GlobalSettingsManager.EnableExtendedTasksFunctionality)
        return;

      using (var task = inspector.GetCurrentItem() as TaskItem)
      {
        if (task == null)
          return;

        office2003commandBar = navigationControlsBuilder.CreateCommandBar(inspector.CommandBars, JALSAREN_COMMANDBAR_CAPTION, temporary: false);

        CreateGtdControls(task, office2003commandBar, isContact: false);
        base.AddOffice2003Toolbar(inspector);
        (importButton ?? autoSyncButton).BeginGroup = true;
      }
    }

    #endregion
  }
}
