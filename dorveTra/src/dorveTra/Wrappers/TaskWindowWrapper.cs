/*
 * Binds an Outlook task inspector window to its task item and a docked panel that shows and edits
 * the task's parent relation. Initialize resolves the task wrapper and its id, GetDockedControl
 * builds the panel, and LoadInitialValues fills it from the relation store; ExecuteAction sends
 * toolbar clicks and window-update queries to that panel. New relations are made either by
 * LinkWithNew, which creates a linked task or asks the agent form to create an item and links it
 * in newItem_Saved, or by LinkWithExisting, which links rows picked in a browse dialog. Both link
 * paths end in OnLinkWithFinished, which sets _changed. Dispose releases the task, the panel and
 * the command bar COM objects.
 */
using System;
using System.Collections;
using System.Data;
using System.Runtime.InteropServices;
using jalsaRen.Core;
using jalsaRen.Core.Data;
using jalsaRen.Core.DataInterface;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Dialogs;
using jalsaRen.Core.GUI.EventArgs;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI.Utils;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.OutlookAccess;
using jalsaRen.Core.OutlookStub;
using jalsaRen.Core.Remoting;
using welmeVia;
using welmeVia.ItemManagers;
using welmeVia.Utils;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;
using Exception = System.Exception;
using SyncContext = jalsaRen.Core.DataInterface.SyncContext;
using TaskItem = jalsaRen.Core.OutlookAccess.TaskItem;
using Inspector = jalsaRen.Core.OutlookAccess.Inspector;
using MessageBox = jalsaRen.Core.GUI.MessageBox;
using dorveTra.Controls;
using welmeVia.Wrappers;

namespace dorveTra.Wrappers
{
    /// <summary>
    /// Wrapper object for Outlook Inspector window.
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    public class TaskWindowWrapper : WindowWrapperBase
    {
        /// <summary>
        /// The command bar and its buttons are read only behind null checks, and Dispose releases
        /// and nulls them; NonSerialized keeps these COM objects out of remoting serialization.
        /// </summary>
        [NonSerialized]
        private CommandBar _office2003commandBar = null;
        [NonSerialized]
        private CommandBarButton _office2003btnAddRelationNew = null;
        [NonSerialized]
        private CommandBarButton _office2003btnAddRelationExisting = null;

        /// <summary>
        /// Docked UI control.
        /// </summary>
        [NonSerialized] protected OutlookTaskWindowPanel _dockedControl;

        /// <summary>
        /// Wrapped item.
        /// </summary>
        [NonSerialized]
        private TaskItem _taskItem;

        /// <summary>
        /// Parameterless constructor for .Net remoting.
        /// </summary>
        public TaskWindowWrapper() : base()
        {
        }

        /// <summary>
        /// Hooks WindowUpdate so the button state is refreshed on each update; the parameterless
        /// remoting constructor does not subscribe.
        /// </summary>
        public TaskWindowWrapper(Inspector inspector, ItemManagerBase itemManger, IFormManager formManager)
            : base(inspector, itemManger, formManager)
        {
            WindowUpdate += taskWindowWrapper_WindowUpdate;
        }

        public override void OnItemCreated()
        {
            // Invoke runs OnItemSaved on the panel's UI thread, so GetDockedControl must already
            // have created _dockedControl.
            jalsaRenTrace.WriteLine("TaskWindowWrapper::OnItemCreated()");
            FireItemChangedEvent();
            _dockedControl.Invoke(new System.Windows.Forms.MethodInvoker(_dockedControl.OnItemSaved));
            SetShouldUpdateWindow();
        }

        /// <summary>
        /// Reads _taskItem.IsImported, so _taskItem must be set first (Initialize does this). The
        /// combo is read-only when settings are not synchronized or when the task is imported.
        /// </summary>
        protected override System.Windows.Forms.Control GetDockedControl()
        {
            _dockedControl = new OutlookTaskWindowPanel(this);
            _dockedControl.ItemStore = jalsaRenCoreUtils.Instance.ItemStoreSingleton;
            _dockedControl.Initialize("RelationItems_TaskParents.xml");
            _dockedControl.ComboReadOnly = !ApplicationSettings.Synchronized || _taskItem.IsImported;
            return _dockedControl;
        }

        /// <summary>
        /// Every action is answered by the docked panel; the toolbar handlers and the window-update
        /// handler pass null parameters.
        /// </summary>
        public override object ExecuteAction(jalsaRenActions action, Hashtable parameters)
        {
            return _dockedControl.ExecuteAction(action, parameters);
        }

        protected override void GetOutlookItem()
        {
            GetOutlookItem(true);
        }

        /// <summary>
        /// The first resolved task is cached, so later calls return at once. The as-cast leaves
        /// _taskItem null when the lookup yields something that is not a task wrapper, and a later
        /// call will try again.
        /// </summary>
        protected override void GetOutlookItem(bool searchInspectors)
        {
            if (_taskItem != null)
            {
                return;
            }
            _taskItem = _itemManager.Application.GetItemByDescription(_itemDescriptor, searchInspectors) as TaskItem;
        }

        /// <summary>
        /// Configured item (could be null).
        /// </summary>
        protected override ItemBase Item
        {
            get
            {
                return _taskItem;
            }
        }

        protected override ItemBase ItemUnrefreshed
        {
            get
            {
                return _taskItem;
            }
        }

        /// <summary>
        /// A window matches only when the item is an Outlook interop task whose BillingInformation
        /// string equals this wrapper's ItemId. Any other item type, or a null BillingInformation,
        /// gives false.
        /// </summary>
        public override bool IsItemWindow(object item)
        {
            Microsoft.Office.Interop.Outlook.TaskItem taskItem = item as Microsoft.Office.Interop.Outlook.TaskItem;
            if (taskItem == null)
            {
                return false;
            }

            if (taskItem.BillingInformation == null)
            {
                return false;
            }

            return ItemId == taskItem.BillingInformation;
        }

        /// <summary>
        /// base.Initialize runs before the task is wrapped. When the task has no ItemId, the
        /// descriptor gets a fresh GUID, but _taskItem.ItemId stays null until OnLinkWithChange
        /// copies the descriptor id back.
        /// </summary>
        public override void Initialize(object item)
        {
            base.Initialize(item);
            _taskItem = jalsaRen.Core.OutlookAccess.Application.GetWrapperObject(item) as TaskItem;
            _itemDescriptor.ItemId = _taskItem.ItemId ?? Guid.NewGuid().ToString();
        }

        /// <summary>
        /// A pending "LinkWithNew-ItemId" user property is loaded into the panel with the flag set
        /// to true. The TASKPARENT relation found in the store is then loaded with the flag set to
        /// false.
        /// </summary>
        protected override void LoadInitialValues(Inspector inspector)
        {
            object objectItemId = _taskItem.GetOutlookItemUserPropertyValue("LinkWithNew-ItemId");
            if (objectItemId != null)
            {
                _dockedControl.LoadRelatedItem(objectItemId as string, true);
            }

            if (!string.IsNullOrEmpty(_taskItem.ItemId))
            {
                // The id is quote-escaped for the filter: an id of a'b is written as 'a''b'.
                OutlookItem[] outlookItems = jalsaRenCoreUtils.Instance.ItemStoreSingleton.SearchItems(
                    string.Format("ItemGUID1 = '{0}' AND RelationType = '{1}'", EscapeFilterValue(_taskItem.ItemId), "TASKPARENT"), 
                    "Relations");
                // Only exactly one parent relation is shown, taken from ItemGUID2. When a saved
                // task has zero parent relations or several, the panel goes into its not-available
                // state, while a new task is left untouched.
                if (outlookItems != null && outlookItems.Length == 1)
                {
                    _dockedControl.LoadRelatedItem(outlookItems[0]["ItemGUID2"].ToString(), false);
                }
                else if (!IsNew)
                {
                    _dockedControl.SetItemNotAvailableState();
                }
            }
        }

        /// <summary>
        /// Each of the four settings is applied only when it has been stored. The (int) casts
        /// unbox, so each stored value must be a boxed int.
        /// </summary>
        protected override void LoadOffice2003ToolbarPosition()
        {
            if (_office2003commandBar == null)
            {
                return;
            }
            object left = ApplicationSettings.GetUserSetting("InspectorToolBarLeft");
            if (left != null)
            {
                _office2003commandBar.Left = (int)left;
            }

            object top = ApplicationSettings.GetUserSetting("InspectorToolBarTop");
            if (top != null)
            {
                _office2003commandBar.Top = (int)top;
            }

            object rowIndex = ApplicationSettings.GetUserSetting("InspectorToolBarRowIndex");
            if (rowIndex != null)
            {
                _office2003commandBar.RowIndex = (int)rowIndex;
            }

            object position = ApplicationSettings.GetUserSetting("InspectorToolBarPosition");
            if (position != null)
            {
                _office2003commandBar.Position = (MsoBarPosition)position;
            }

            base.LoadOffice2003ToolbarPosition();
        }

        protected override void SaveOffice2003ToolbarPosition()
        {
            if (_office2003commandBar == null)
            {
                return;
            }

            ApplicationSettings.SaveUserSetting("InspectorToolBarLeft", _office2003commandBar.Left);
            ApplicationSettings.SaveUserSetting("InspectorToolBarTop", _office2003commandBar.Top);
            ApplicationSettings.SaveUserSetting("InspectorToolBarRowIndex", _office2003commandBar.RowIndex);
            // Position is stored as an int so that the unboxing cast in
            // LoadOffice2003ToolbarPosition reads it back.
            ApplicationSettings.SaveUserSetting("InspectorToolBarPosition", (int)_office2003commandBar.Position);
            base.SaveOffice2003ToolbarPosition();
        }

        /// <summary>
        /// CancelDefault is left unchanged, so the button's default handling still runs.
        /// </summary>
        private void btnAddRelationNew_Click(CommandBarButton Ctrl, ref bool CancelDefault)
        {
            ExecuteAction(jalsaRenActions.AddRelationNew, null);
        }

        private void btnAddRelationExisting_Click(CommandBarButton Ctrl, ref bool CancelDefault)
        {
            ExecuteAction(jalsaRenActions.AddRelationExisting, null);
        }

        /// <summary>
        /// Convert.ToBoolean turns a null answer into false, so a button is disabled when the panel
        /// returns nothing. The buttons are refreshed first, and the panel's own update runs last.
        /// </summary>
        private void taskWindowWrapper_WindowUpdate(object sender, EventArgs e)
        {
            if (_office2003btnAddRelationNew != null)
            {
                _office2003btnAddRelationNew.Enabled = 
                    Convert.ToBoolean(ExecuteAction(jalsaRenActions.CanAddRelationNew, null));
                _office2003btnAddRelationNew.Caption = (string)ExecuteAction(jalsaRenActions.GetAddRelationNewCaption, null);
            }
            if (_office2003btnAddRelationExisting != null)
            {
                _office2003btnAddRelationExisting.Enabled = 
                    Convert.ToBoolean(ExecuteAction(jalsaRenActions.CanAddRelationExisting, null));
                _office2003btnAddRelationExisting.Caption = (string)ExecuteAction(jalsaRenActions.GetAddRelationExistingCaption, null);
            }
            _dockedControl.OnUpdate();
        }

        /// <summary>
        /// base.Closing runs first. A temporary task is then saved and removed, in that order.
        /// </summary>
        public override void Closing()
        {
            base.Closing();
            
            if (_taskItem.IsTemporaryItem)
            {
                _taskItem.Save();
                _taskItem.Remove();
            }
        }

        #region IDisposable Members

        /// <summary>
        /// Each button is released before the command bar that holds it, and each field is nulled
        /// after release. base.Dispose runs whether or not this override did any work.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (_taskItem != null)
                {
                    _taskItem.Dispose();
                }
                if (_dockedControl != null)
                {
                    _dockedControl.Dispose();
                    _dockedControl = null;
                }
                InteropUtils.ReleaseComObject(_office2003btnAddRelationExisting);
                _office2003btnAddRelationExisting = null;
                InteropUtils.ReleaseComObject(_office2003btnAddRelationNew);
                _office2003btnAddRelationNew = null;
                InteropUtils.ReleaseComObject(_office2003commandBar);
                _office2003commandBar = null;
            }
            base.Dispose(disposing);
        }

        #endregion

        #region CrossTransfer
        /// <summary>
        /// Writes the change type, direction and every relation field onto the Outlook item as
        /// typed user properties. It throws when no item is resolved.
        /// </summary>
        public override void OnLinkWithChange(object sender, RelationChangedEventArgs args)
        {
            ItemBase item = Item;
            if (item == null)
            {
                throw new Exception("Missing item");
            }
            // A task without its own id is marked new and takes the descriptor id that Initialize
            // generated.
            if (_taskItem.ItemId == null)
            {
                SetIsNew(true);
            }
            _taskItem.ItemId = _itemDescriptor.ItemId;

            item.SetOutlookItemUserProperty("LinkWithChange-Type", OlUserPropertyType.olNumber, args.ChangeType);
            item.SetOutlookItemUserProperty("LinkWithChange-DifferDirection", OlUserPropertyType.olYesNo, args.DifferDirection);

            item.SetOutlookItemUserProperty("LinkWithChange-RelationItem-ItemId1", OlUserPropertyType.olText, args.Relation.ItemId1);
            item.SetOutlookItemUserProperty("LinkWithChange-RelationItem-ItemId2", OlUserPropertyType.olText, args.Relation.ItemId2);
            item.SetOutlookItemUserProperty("LinkWithChange-RelationItem-RelationType", OlUserPropertyType.olText, args.Relation.RelationType);
            item.SetOutlookItemUserProperty("LinkWithChange-RelationItem-TypeId1", OlUserPropertyType.olNumber, args.Relation.ObjectTypeId1);
            item.SetOutlookItemUserProperty("LinkWithChange-RelationItem-TypeId2", OlUserPropertyType.olNumber, args.Relation.ObjectTypeId2);
            item.SetOutlookItemUserProperty("LinkWithChange-RelationItem-Unique1", OlUserPropertyType.olYesNo, args.Relation.UniqueRelation1);
            item.SetOutlookItemUserProperty("LinkWithChange-RelationItem-Unique2", OlUserPropertyType.olYesNo, args.Relation.UniqueRelation2);
            item.SetOutlookItemUserProperty("LinkWithChange-RelationItem-UserId", OlUserPropertyType.olText, args.Relation.UserId);
        }
        #endregion

        #region Relations

        /// <summary>
        /// Returns false when there is no relations control or it cannot add new items. It also
        /// returns false when neither the args nor the control give a relation type or a child
        /// table. The result stays false after delegating to LinkWithNew.
        /// </summary>
        public override bool OnLinkWithNew(object sender, LinkEventArgs args)
        {
            if (_relationsControl == null)
            {
                return false;
            }
            if (!_relationsControl.CanAddNew)
            {
                return false;
            }
            if (string.IsNullOrEmpty(args.RelationType) && string.IsNullOrEmpty(_relationsControl.CurrentRelationType))
            {
                return false;
            }
            if (string.IsNullOrEmpty(args.ChildTableName) && string.IsNullOrEmpty(_relationsControl.CurrentTableName))
            {
                return false;
            }
            // Missing or empty values fall back to the control's current ones.
            args = new LinkEventArgs(args.ParentTableName, args.ParentItemId, string.IsNullOrEmpty(args.ChildTableName) ? _relationsControl.CurrentTableName : args.ChildTableName, string.IsNullOrEmpty(args.RelationType) ? _relationsControl.CurrentRelationType : args.RelationType);
            LinkWithNew(this, args);
            return false;
        }

        /// <summary>
        /// Applies the same checks and fallback as OnLinkWithNew, but returns true once
        /// LinkWithExisting has run. For example, an empty ChildTableName with the control's
        /// CurrentTableName set to Contacts links into Contacts.
        /// </summary>
        public override bool OnLinkWithExisting(object sender, LinkEventArgs args)
        {
            if (_relationsControl == null)
            {
                return false;
            }
            if (!_relationsControl.CanAddExisting)
            {
                return false;
            }
            if (string.IsNullOrEmpty(args.RelationType) && string.IsNullOrEmpty(_relationsControl.CurrentRelationType))
            {
                return false;
            }
            if (string.IsNullOrEmpty(args.ChildTableName) && string.IsNullOrEmpty(_relationsControl.CurrentTableName))
            {
                return false;
            }
            args = new LinkEventArgs(args.ParentTableName, args.ParentItemId, string.IsNullOrEmpty(args.ChildTableName) ? _relationsControl.CurrentTableName : args.ChildTableName, string.IsNullOrEmpty(args.RelationType) ? _relationsControl.CurrentRelationType : args.RelationType);
            LinkWithExisting(this, args);
            return true;
        }

        /// <summary>
        /// Sets _changed after a relation is saved through either link path.
        /// </summary>
        protected override void OnLinkWithFinished(object sender, LinkEventArgs args)
        {
            _changed = true;
        }

        /// <summary>
        /// An empty child table does nothing. Tasks creates a linked Outlook task directly. Any
        /// other table asks the agent form to create the item, and its relation is made later in
        /// newItem_Saved. Exceptions are shown through ErrorForm and are not rethrown.
        /// </summary>
        protected override void LinkWithNew(object sender, LinkEventArgs args)
        {
            try
            {
                if (args.ChildTableName.Length == 0)
                {
                    return;
                }
                if (args.ChildTableName != "Tasks")
                {
                    // This item only exists for the AddItem permission check, with its owner set
                    // to the current user.
                    OutlookItem newItem = new OutlookItem();
                    newItem.ParentID = args.ChildTableName;
                    newItem["OwnerGUID"] = new PluginManager().PermissionManagerInterface.UserItem.ItemID;
                    bool permitted = new PluginManager().PermissionManagerInterface.RequestModulePermission(ModulePermission.AddItem, newItem);
                    if (!permitted)
                    {
                        MessageBox.SystemMessageShow(null, "ITEM_CREATION_FORBIDDEN", System.Windows.Forms.MessageBoxButtons.OK,
                                                     System.Windows.Forms.MessageBoxIcon.Warning);
                        return;
                    }
                    // A fresh item is handed to the agent command, and the Saved handler is
                    // attached before the command runs.
                    newItem = new OutlookItem();
                    newItem.Saved += newItem_Saved;
                    Hashtable parameters = new Hashtable();
                    parameters.Add("ParentId", args.ChildTableName);
                    parameters.Add("newItem", newItem);
                    jalsaRenCoreUtils.Instance.ExecuteAgentFormCommand(RemoteCommands.AddNewItemAndLink, parameters);
                }
                else
                {
                    // The task is created linked to this task's ItemId and FolderName, under the
                    // requested relation type.
                    _itemManager.Application.CreateItemLinked(OlItemType.olTaskItem, ItemId, FolderName, args.RelationType, true, true, false);
                }
            }
            catch (Exception exc)
            {
                ErrorForm.DumpException(null, "Cannot add relation to new item.", exc);
            }
        }

        /// <summary>
        /// Does nothing unless the save succeeded. A relation that is already present is not
        /// duplicated. Otherwise a UniqueRelation is saved with the new item as the first id and
        /// this task as the second, and it is stamped with the current user. Exceptions are shown
        /// through ErrorForm.
        /// </summary>
        private void newItem_Saved(OutlookItemSavedEventArgs args)
        {
            try
            {
                if (args.Saved)
                {
                    bool hasRelation = RelationsManager.IsRelationPresent(jalsaRenCoreUtils.Instance.ItemStoreSingleton, args.Item.ItemID, ItemId, args.RelationType, null);
                    if (!hasRelation)
                    {
                        Relation newRelation = new UniqueRelation(jalsaRenCoreUtils.Instance.ItemStoreSingleton, args.Item.ItemID, ItemId, args.Item.ParentID, FolderName);
                        newRelation.RelationType = args.RelationType;
                        newRelation.UserId = new PluginManager().PermissionManagerInterface.UserItem.ItemID;
                        newRelation.SaveRelation();
                        // This five-argument LinkEventArgs also carries the new item's id, unlike
                        // the four-argument form in OnLinkWithNew.
                        LinkEventArgs le = new LinkEventArgs(FolderName, ItemId, args.Item.ParentID , args.Item.ItemID , args.RelationType);
                        OnLinkWithFinished(this, le);
                    }
                }
            }
            catch(Exception exc)
            {
                ErrorForm.DumpException(null, "Cannot create relation to existing item.", exc);
            }                                     
        }
                    
        /// <summary>
        /// Only a null child table returns early; an empty one still opens the dialog.
        /// </summary>
        protected override void LinkWithExisting(object sender, LinkEventArgs args)
        {
            try
            {
                if (args.ChildTableName == null)
                {
                    return;
                }
                jalsaRenBrowseDialog formBrowse = new jalsaRenBrowseDialog(jalsaRenCoreUtils.Instance.ItemStoreSingleton, _formManager, null);
                formBrowse.AllowMultiselect = true;
                formBrowse.DoubleClickBehavior = BrowseDialogDoubleClickBehavior.OK;
                formBrowse.TableName = args.ChildTableName;                             
                // The filter excludes rows already linked to the parent under this relation type
                // with an ItemState other than 3, and it excludes this task itself. The {{{1}}}
                // and {{{3}}} placeholders write the ids wrapped in braces, so a parent id abc
                // appears as '{abc}'.
                formBrowse.Filter = string.Format(@"{0}.ItemID NOT IN (SELECT {0}.ItemID FROM {0} INNER JOIN Relations ON Relations.ItemGUID1 = {0}.ItemID WHERE ItemGUID2='{{{1}}}' AND Relations.RelationType = '{4}' AND Relations.ItemState <> {2}) AND {0}.ItemID <> '{{{3}}}'", args.ChildTableName, EscapeFilterValue(args.ParentItemId), 3, EscapeFilterValue(ItemId), EscapeFilterValue(args.RelationType));
                if (formBrowse.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // DoEvents lets the closed dialog repaint before the wait cursor is set. The
                    // finally block restores the cursor even when a save throws.
                    System.Windows.Forms.Application.DoEvents();
                    System.Windows.Forms.Cursor oldCursor = System.Windows.Forms.Cursor.Current;
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                    try
                    {
                        foreach (DataRowView i in formBrowse.SelectedItems)
                        {
                            // Each selected row becomes the first id and this task the second, the
                            // same order newItem_Saved uses.
                            UniqueRelation newRelation = new UniqueRelation(jalsaRenCoreUtils.Instance.ItemStoreSingleton, i["ItemID"].ToString(), ItemId, args.ChildTableName, FolderName);
                            newRelation.RelationType = args.RelationType;
                            newRelation.UserId = new PluginManager().PermissionManagerInterface.UserItem.ItemID;
                            newRelation.SaveRelation();
                        }
                    }
                    finally
                    {
                        System.Windows.Forms.Cursor.Current = oldCursor;
                    }
                    // This runs only after every selected relation is saved. If one save throws,
                    // the remaining rows are skipped, ErrorForm reports the error, and this call
                    // is not made.
                    OnLinkWithFinished(sender, args);
                }
            }
            catch (Exception exc)
            {
                ErrorForm.DumpException(null, "Cannot add relation to existing item.", exc);
            }     
        }

        /// <summary>
        /// Doubles single quotes so a value can sit inside a quoted filter literal: O'Neil becomes
        /// O''Neil. A null value is returned as null.
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// An item counts as new when there is no descriptor or its EntryId is null or empty.
        /// </summary>
        public override bool IsNew
        {
            get
            {
                return _itemDescriptor == null || string.IsNullOrEmpty(_itemDescriptor.EntryId);
            }
        }

        #endregion

    }
}
