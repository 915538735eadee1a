/*
 * Attaches to an Outlook inspector's top-level window and docks a derived class's control inside
 * it. The constructor finds the window by class and caption, subclasses it, and wires its close,
 * build-controls, update and destroy events to this instance. Initialize then starts a 100 ms
 * timer, builds the item descriptor and sends message 0x8001 to the window; after that the timer
 * sends 0x8002 whenever an update has been flagged. The relation handlers let a relations control
 * link this item to a new item or to existing rows picked in a browse dialog, saving
 * UniqueRelation records. Dispose detaches the subclass and frees the timer, control manager and
 * inspector.
 */
namespace dorveTra.Wrappers
{
    using System;
    using System.Collections;
    using System.Data;
    using System.IO;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Security;
    using System.Threading;
    using System.Timers;
    using System.Windows.Forms;
    using jalsaRen.Core;
    using jalsaRen.Core.Data;
    using jalsaRen.Core.DataInterface;
    using jalsaRen.Core.GUI;
    using jalsaRen.Core.GUI.Controls;
    using jalsaRen.Core.GUI.Dialogs;
    using jalsaRen.Core.GUI.EventArgs;
    using jalsaRen.Core.GUI.Forms;
    using jalsaRen.Core.GUI.Interfaces;
    using jalsaRen.Core.Interfaces;
    using jalsaRen.Core.OutlookAccess;
    using jalsaRen.Core.Remoting;
    using dorveTra.ItemManagers;
    using dorveTra.Utils;
    using Microsoft.Office.Core;
    using Microsoft.Office.Interop.Outlook;
    using OfficeUtils = jalsaRen.Core.OfficeUtils;
    using Inspector = jalsaRen.Core.OutlookAccess.Inspector;
    using Exception = System.Exception;
    using Timer = System.Timers.Timer;
    using MessageBox = jalsaRen.Core.GUI.MessageBox;
    using Application = System.Windows.Forms.Application;

    [ComVisible(false)]
    [Serializable]
    public abstract class WindowWrapperBase : DisposableObject, IItemParentControl
    {
        /// <summary>
        /// Older command bar name; RemoveOffice2003Toolbar deletes a bar with this name as well as
        /// one with the current name below.
        /// </summary>
        [NonSerialized]
        protected const string JALSAREN_COMMANDBAR_NAME_OLD = "jalsaren_commandbar";

        protected const string JALSAREN_COMMANDBAR_NAME = "jalsaRen Task Bar";

        /// <summary>
        /// Backing delegate for WindowUpdate; the custom add/remove accessors are
        /// [MethodImpl(Synchronized)], so subscribing and unsubscribing lock on this instance.
        /// </summary>
        [NonSerialized]
        private EventHandler WindowUpdateEvent;

        [NonSerialized]
        private EventHandler ItemChangedEvent;

        [NonSerialized]
        private EventHandler WrapperDestroyEvent;

        /// <summary>
        /// Set to true by OnLinkWithFinished after a link is saved; unlike most fields here it is
        /// not marked [NonSerialized].
        /// </summary>
        private bool _changed;

        /// <summary>
        /// Created in Initialize. System.Timers.Timer raises Elapsed on a thread-pool thread, so
        /// the update message is sent from there rather than from the UI thread.
        /// </summary>
        [NonSerialized]
        private Timer _refresher;

        /// <summary>
        /// Pending-update flag, raised by SetShouldUpdateWindow and cleared by the
        /// ShouldUpdateWindow getter.
        /// </summary>
        [NonSerialized]
        private bool _shouldUpdateWindow;

        /// <summary>
        /// True while the item is not yet created in the data store; DataItemCreated is its
        /// negation, and ItemEditable uses it to choose Create or Modify permission.
        /// </summary>
        [NonSerialized]
        private bool _isNew;

        [NonSerialized]
        protected IRelationsControl _relationsControl;

        [NonSerialized]
        private ControlManager _controlManager;

        [NonSerialized]
        private SubclassedWindow _subclassedWindow;

        /// <summary>
        /// Handle of the inspector's top-level window; it is the subclassed window, the
        /// ControlManager host and the target of the 0x8001 and 0x8002 messages.
        /// </summary>
        [NonSerialized]
        private IntPtr _outlookWindow;

        [NonSerialized]
        private IFormManager _formManager = null;

        [NonSerialized]
        protected ItemManagerBase _itemManager;

        [NonSerialized]
        protected Inspector _inspector;

        /// <summary>
        /// Built in Initialize; Folder and ItemId read through it, so both throw
        /// NullReferenceException if used before Initialize.
        /// </summary>
        protected OutlookItemDescriptor _itemDescriptor;

        public abstract object ExecuteAction(jalsaRenActions action, Hashtable parameters);

        public abstract void OnItemCreated();

        public event EventHandler WindowUpdate
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.WindowUpdateEvent += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.WindowUpdateEvent -= value;
            }
        }

        public event EventHandler WrapperDestroy
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.WrapperDestroyEvent += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.WrapperDestroyEvent -= value;
            }
        }

        /// <summary>
        /// Leaves the wrapper unbound: no window is searched for, no subclassing happens and every
        /// handle and manager stays null.
        /// </summary>
        public WindowWrapperBase()
        {
        }

        /// <summary>
        /// Stores the collaborators, then waits for the inspector window to appear before
        /// subclassing it; throws if the window never shows up.
        /// </summary>
        internal WindowWrapperBase(Inspector inspector, ItemManagerBase itemManager, IFormManager formManager)
        {
            jalsaRenTrace.WriteLine("WindowWrapperBase .ctr START");
            _inspector = inspector;
            _formManager = formManager;
            _itemManager = itemManager;
            // Polls for the window. The check counter++ > 50 fails for counter values 0 through
            // 50, so there are 51 sleeps of 200 ms (about 10.2 s) and 52 lookups before giving up,
            // all blocking the calling thread.
            int counter = 0;
            while (true)
            {
                // A zero parent searches top-level windows by class name and exact caption, so the
                // first window matching the inspector's caption is the one that gets taken.
                _outlookWindow = SafeNativeMethods.FindWindowEx(IntPtr.Zero, IntPtr.Zero, "rctrl_renwnd32", inspector.Caption);
                if (_outlookWindow != IntPtr.Zero)
                {
                    break;
                }
                if (counter++ > 50)
                {
                    break;
                }
                Thread.Sleep(200);
            }
            if (_outlookWindow == IntPtr.Zero)
            {
                throw new Exception("Cannot find task window handler");
            }
            // AssignHandle attaches the wrapper to the found window; its four events are wired
            // one-to-one to this instance's private handlers.
            _subclassedWindow = new SubclassedWindow();
            _subclassedWindow.AssignHandle(_outlookWindow);
            _subclassedWindow.Close += this.subclassedTaskWindow_Close;
            _subclassedWindow.BuildControls += this.subclassedTaskWindow_BuildControls;
            _subclassedWindow.UpdateWindow += this.subclassedTaskWindow_UpdateWindow;
            _subclassedWindow.Destroy += this.subclassedWindow_Destroy;
            jalsaRenTrace.WriteLine("WindowWrapperBase .ctr END");
        }

        /// <summary>
        /// Deletes the first command bar named JALSAREN_COMMANDBAR_NAME and then the first one
        /// named JALSAREN_COMMANDBAR_NAME_OLD, if present. Each bar's controls are deleted before
        /// the bar itself, and every Delete failure is swallowed so one failing control does not
        /// stop the rest. Nothing happens when the inspector has no command bars.
        /// </summary>
        protected void RemoveOffice2003Toolbar(Inspector inspector)
        {
            if (inspector.CommandBars != null && inspector.CommandBars.Count > 0)
            {
                //  remove new toolbar
                CommandBar theBar = null;
                foreach (CommandBar bar in ((CommandBars)inspector.CommandBars))
                {
                    if (bar.Name == JALSAREN_COMMANDBAR_NAME)
                    {
                        theBar = bar;
                        break;
                    }
                }
                if (theBar != null)
                {
                    if (theBar.Controls != null && theBar.Controls.Count > 0)
                    {
                        foreach (CommandBarControl control in theBar.Controls)
                        {
                            try
                            {
                                control.Delete(OfficeUtils.MissingValue);
                            }
                            catch
                            {
                                // Ignore exceptions
                            }
                        }
                    }
                    try
                    {
                        theBar.Delete();
                    }
                    catch
                    {
                        // Ignore exceptions
                    }
                }

                //  remove old toolbar
                theBar = null;
                // Second pass over the bars; theBar was reset above so the first search's result
                // cannot be deleted twice.
                foreach (CommandBar bar in ((CommandBars)inspector.CommandBars))
                {
                    if (bar.Name == JALSAREN_COMMANDBAR_NAME_OLD)
                    {
                        theBar = bar;
                        break;
                    }
                }
                if (theBar != null)
                {
                    if (theBar.Controls != null && theBar.Controls.Count > 0)
                    {
                        foreach (CommandBarControl control in theBar.Controls)
                        {
                            try
                            {
                                control.Delete(OfficeUtils.MissingValue);
                            }
                            catch
                            {
                                // Ignore exceptions
                            }
                        }
                    }
                    try
                    {
                        theBar.Delete();
                    }
                    catch
                    {
                        // Ignore exceptions
                    }
                }
            }
        }

        /// <summary>
        /// Runs every 100 ms. Reading ShouldUpdateWindow clears the flag, so any number of
        /// SetShouldUpdateWindow calls between two ticks produce a single message.
        /// </summary>
        private void refresher_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (this.ShouldUpdateWindow)
            {
                this.InternalUpdateWindow();
            }
        }

        /// <summary>
        /// Only raises the flag; the next timer tick sends the message, so the update lags by up to
        /// one interval and does nothing until Initialize has started the timer.
        /// </summary>
        public void SetShouldUpdateWindow()
        {
            jalsaRenTrace.WriteLine("SetShouldUpdateWindow()");
            _shouldUpdateWindow = true;
        }

        /// <summary>
        /// Read-and-clear: returns true once per raised flag and false afterwards, so merely
        /// reading it consumes a pending update.
        /// </summary>
        public bool ShouldUpdateWindow
        {
            get
            {
                if (this._shouldUpdateWindow)
                {
                    _shouldUpdateWindow = false;
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// These four handlers only forward the subclassed window's events to the methods of the
        /// same purpose on this instance.
        /// </summary>
        private void subclassedTaskWindow_BuildControls(object sender, EventArgs e)
        {
            this.BuildControls();
        }

        private void subclassedTaskWindow_UpdateWindow(object sender, EventArgs e)
        {
            this.UpdateWindow();
        }

        private void subclassedTaskWindow_Close(object sender, EventArgs e)
        {
            this.Closing();
        }

        private void subclassedWindow_Destroy(object sender, EventArgs e)
        {
            this.Destroy();
        }

        /// <summary>
        /// Marking the item new also sets Item.ItemLocalyOriginated to true; passing false never
        /// resets that flag. Item is abstract, so the derived class must be able to supply it
        /// before calling this with true.
        /// </summary>
        protected void SetIsNew(bool isNew)
        {
            _isNew = isNew;

            if (isNew == true)
            {
                SetSyncImport2eWayByItemOriginator();
            }
        }


        // Set sync import2eway rule according to item originator
        private void SetSyncImport2eWayByItemOriginator()
        {
            this.Item.ItemLocalyOriginated = true;
        }

        /// <summary>
        /// Docks the derived class's control at the bottom of the Outlook window, hosted on its
        /// AfxWndW child via ControlManager, then runs the Office 2003 toolbar hooks, disposes the
        /// inspector and calls LoadInitialValues last, after the control is shown. Any exception is
        /// reported rather than rethrown, and the wait cursor is restored in every case.
        /// </summary>
        private void BuildControls()
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                jalsaRenTrace.WriteLine("BuildControls() START");
                // Without this child window there is nowhere to dock, so the build stops after
                // logging and no ControlManager is created.
                IntPtr station = SafeNativeMethods.FindWindowEx(_outlookWindow, IntPtr.Zero, "AfxWndW", "");
                if (station == IntPtr.Zero)
                {
                    ErrorForm.DumpException(null, "Failed to get parent window of task window", null);
                    return;
                }

                Control control = this.GetDockedControl();

                _controlManager = new ControlManager(_outlookWindow, station, ControlDockingStyle.Bottom);
                _controlManager.ShowBarControl(control);

                // AddOffice2003Toolbar runs before the inspector is disposed below, so it still
                // receives a live _inspector.
                if (OfficeUtils.IsOffice2003)
                {
                    AddOffice2003Toolbar(_inspector);
                    LoadOffice2003ToolbarPosition();
                }

                // From here on _inspector is null; Dispose checks for that before disposing it
                // again.
                if (this._inspector != null)
                {
                    this._inspector.Dispose();
                    _inspector = null;
                }

                this.LoadInitialValues();
                jalsaRenTrace.WriteLine("BuildControls() END");
            }
            catch (Exception ex)
            {
                ErrorForm.DumpException(null, "Failed build controls", ex);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }
        public bool IsNew
        {
            get
            {
                return _isNew;
            }
        }
        private void UpdateWindow()
        {
            jalsaRenTrace.WriteLine("WindowWrapperBase::UpdateWindow()");
            this.FireWindowUpdateEvent();
        }

        /// <summary>
        /// SendMessage does not return until the window procedure has handled 0x8002; this is
        /// called from the timer thread and from Update.
        /// </summary>
        private void InternalUpdateWindow()
        {
            jalsaRenTrace.WriteLine("InternalUpdateWindow()");
            SafeNativeMethods.SendMessage(_outlookWindow, 0x8002, IntPtr.Zero, IntPtr.Zero);
        }

        /// <summary>
        /// Sends 0x8001 to the Outlook window and waits for it to be handled; Initialize calls this
        /// as its last step.
        /// </summary>
        private void InternalBuildControls()
        {
            jalsaRenTrace.WriteLine("InternalBuildControls()");
            SafeNativeMethods.SendMessage(_outlookWindow, 0x8001, IntPtr.Zero, IntPtr.Zero);
        }

        protected abstract void GetOutlookItem();

        protected abstract void GetOutlookItem(bool searchInspectors);

        // Derived classes override this method to indicate if this Item is of appropriate Inspector type
        public abstract bool IsItemWindow(object item);

        // Derived classes override this method to create or load control used as task window
        protected abstract Control GetDockedControl();

        // Derived classes override this method to load information initially
        protected abstract void LoadInitialValues();

        public event EventHandler ItemChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.ItemChangedEvent += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.ItemChangedEvent -= value;
            }
        }

        /// <summary>
        /// Raises ItemChanged with empty arguments; does nothing when there are no subscribers.
        /// </summary>
        protected void FireItemChangedEvent()
        {
            if (this.ItemChangedEvent != null)
            {
                this.ItemChangedEvent(this, System.EventArgs.Empty);
            }
        }

        private void FireWindowUpdateEvent()
        {
            if (this.WindowUpdateEvent != null)
            {
                this.WindowUpdateEvent(this, System.EventArgs.Empty);
            }
        }

        /// <summary>
        /// True only when the item has been created, the user holds Modify permission on it and
        /// ExistsItemIneWay reports it for Folder and ItemId. Short-circuiting skips the permission
        /// lookup and the store query for a new item.
        /// </summary>
        public bool CanAddRelation
        {
            get
            {
                return DataItemCreated && ItemEditable && jalsaRenCoreUtils.Instance.ExistsItemIneWay(Folder, ItemId);
            }
        }

        /// <summary>
        /// Sends the update message at once, bypassing the timer flag.
        /// </summary>
        public void Update()
        {
            this.InternalUpdateWindow();
        }

        public string Folder
        {
            get
            {
                return _itemDescriptor.JalsaRenFolder;
            }
        }

        protected abstract jalsaRen.Core.OutlookAccess.ItemBase Item
        {
            get;
        }

        protected abstract jalsaRen.Core.OutlookAccess.ItemBase ItemUnrefreshed
        {
            get;
        }

        public string ItemId
        {
            get
            {
                return _itemDescriptor.JalsaRenItemId;
            }
            set
            {
                _itemDescriptor.JalsaRenItemId = value;
            }
        }

        public bool DataItemCreated
        {
            get
            {
                return !_isNew;
            }
        }

        /// <summary>
        /// Loads the item by ItemId from the "Tasks" table whatever Folder is, then asks the
        /// permission manager for Modify on a created item or Create on a new one. Each read builds
        /// a new PluginManager and reloads the item.
        /// </summary>
        public bool ItemEditable
        {
            get
            {
                OutlookItem item = jalsaRenCoreUtils.Instance.LoadItem("Tasks", ItemId);

                bool hasPermissions = new PluginManager().PermissionManagerInterface.RequestModulePermission(DataItemCreated == true ? ModulePermission.Modify : ModulePermission.Create, item);
                return hasPermissions;
            }
        }

        /// <summary>
        /// Same store check as the last condition of CanAddRelation, without the permission checks.
        /// </summary>
        public bool Synchronized
        {
            get
            {
                return jalsaRenCoreUtils.Instance.ExistsItemIneWay(Folder, ItemId);
            }
        }

        // Get  'Import to jalsaRen' rule value
        public bool ItemLocalyOriginated
        {
            get
            {
                return Item.ItemLocalyOriginated;
            }
        }

        public IRelationsControl RelationsControl
        {
            get
            {
                return _relationsControl;
            }
            set
            {
                _relationsControl = value;
            }
        }

        /// <summary>
        /// Records the change on the Outlook item as ten user properties with fixed
        /// "LinkWithChange-" names, one for each field of args and its relation; a later change
        /// overwrites an earlier one. Throws if Item is null.
        /// </summary>
        public void OnLinkWithChange(object sender, RelationChangedEventArgs args)
        {
            ItemBase item = this.Item;

            if (item == null)
            {
                throw new Exception("Missing item");
            }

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

        /// <summary>
        /// Returns false when there is no relations control, adding new items is not allowed, or
        /// both args and the control lack a relation type or table name. Otherwise it fills gaps
        /// from the control's current values, for example an empty ChildTableName with
        /// CurrentTableName "Projects" becomes "Projects", and starts LinkWithNew, still returning
        /// false.
        /// </summary>
        public bool OnLinkWithNew(object sender, LinkEventArgs args)
        {
            if (_relationsControl == null)
            {
                return false;
            }
            if (!_relationsControl.CanAddNew)
            {
                return false;
            }
            if (string.IsNullOrEmpty(args.RelationType) && string.IsNullOrEmpty(this._relationsControl.CurrentRelationType))
            {
                return false;
            }
            if (string.IsNullOrEmpty(args.ChildTableName) && string.IsNullOrEmpty(this._relationsControl.CurrentTableName))
            {
                return false;
            }

            // Ensure that both ChildTableName & RelationType are non-null
            args = new LinkEventArgs(args.ParentTableName, args.ParentItemId, string.IsNullOrEmpty(args.ChildTableName) ? this._relationsControl.CurrentTableName : args.ChildTableName, string.IsNullOrEmpty(args.RelationType) ? this._relationsControl.CurrentRelationType : args.RelationType);

            this.LinkWithNew(this, args);

            return false;
        }

        /// <summary>
        /// Same guards and gap-filling as OnLinkWithNew, but returns true once the browse dialog
        /// has been run, whether or not the user picked anything.
        /// </summary>
        public bool OnLinkWithExisting(object sender, LinkEventArgs args)
        {
            if (_relationsControl == null)
            {
                return false;
            }
            if (!_relationsControl.CanAddExisting)
            {
                return false;
            }
            if (string.IsNullOrEmpty(args.RelationType) && string.IsNullOrEmpty(this._relationsControl.CurrentRelationType))
            {
                return false;
            }
            if (string.IsNullOrEmpty(args.ChildTableName) && string.IsNullOrEmpty(this._relationsControl.CurrentTableName))
            {
                return false;
            }

            // Ensure that both ChildTableName & RelationType are non-null
            args = new LinkEventArgs(args.ParentTableName, args.ParentItemId, string.IsNullOrEmpty(args.ChildTableName) ? this._relationsControl.CurrentTableName : args.ChildTableName, string.IsNullOrEmpty(args.RelationType) ? this._relationsControl.CurrentRelationType : args.RelationType);

            this.LinkWithExisting(this, args);

            return true;
        }

        /// <summary>
        /// Marks the wrapper as changed after a link has been saved.
        /// </summary>
        private void OnLinkWithFinished(object sender, LinkEventArgs args)
        {
            _changed = true;
        }

        /// <summary>
        /// For any child table other than "Tasks", checks Create permission on a probe item owned
        /// by the current user, then asks the agent form to open a new item whose Saved event links
        /// it back through newItem_Saved. For "Tasks" it creates a linked Outlook task directly.
        /// Errors are shown to the user, not rethrown.
        /// </summary>
        private void LinkWithNew(object sender, LinkEventArgs args)
        {
            try
            {
                // An empty table name ends silently; a null one throws here and is reported by the
                // catch below.
                if (args.ChildTableName.Length == 0)
                {
                    return;
                }

                if (args.ChildTableName != "Tasks")
                {
                    OutlookItem item = new OutlookItem();
                    item.ParentID = args.ChildTableName;
                    item["OwnerGUID"] = new PluginManager().PermissionManagerInterface.UserItem.ItemID;
                    bool hasPermissions = new PluginManager().PermissionManagerInterface.RequestModulePermission(ModulePermission.Create, item);
                    if (!hasPermissions)
                    {
                        MessageBox.SystemMessageShow(null, "ITEM_CREATION_FORBIDDEN", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    // The probe item served only the permission check; the agent receives a fresh
                    // item, with the parent table passed in the parameters instead.
                    item = new OutlookItem();
                    item.Saved += new jalsaRen.Core.DataInterface.OutlookItem.OutlookItemSaved(this.newItem_Saved);

                    Hashtable parameters = new Hashtable();
                    parameters.Add("ParentId", args.ChildTableName);
                    parameters.Add("newItem", item);

                    jalsaRenCoreUtils.Instance.ExecuteAgentFormCommand(RemoteCommands.ItemNew, parameters);
                }
                else
                {
                    _itemManager.Application.CreateItemLinked(OlItemType.olTaskItem, this.ItemId, this.Folder, args.RelationType, true, true, false);
                }
            }
            catch (Exception exc)
            {
                ErrorForm.DumpException(null, "Cannot add relation to new item.", exc);
            }
        }


        /// <summary>
        /// Runs when the agent's new item is saved. Nothing happens when args.Saved is false;
        /// otherwise it links the new item to this one unless an identical relation already exists,
        /// and only then calls OnLinkWithFinished.
        /// </summary>
        private void newItem_Saved(OutlookItemSavedEventArgs args)
        {
            try
            {
                if (args.Saved)
                {
                    // Argument order matches the UniqueRelation below: the new item's id first,
                    // this item's id second, so the duplicate check looks at the same direction
                    // that is saved.
                    bool exists = RelationsManager.IsRelationPresent(jalsaRenCoreUtils.Instance.ItemStoreSingleton, args.Item.ItemID, this.ItemId, args.RelationType);
                    if (!exists)
                    {
                        UniqueRelation relation = new UniqueRelation(jalsaRenCoreUtils.Instance.ItemStoreSingleton, args.Item.ItemID, this.ItemId, args.Item.ParentID, this.Folder);
                        relation.RelationType = args.RelationType;
                        relation.UserId = new PluginManager().PermissionManagerInterface.UserItem.ItemID;
                        relation.SaveRelation();

                        LinkEventArgs e = new LinkEventArgs(this.Folder, this.ItemId, args.Item.ParentID, args.Item.ItemID, args.RelationType);
                        this.OnLinkWithFinished(this, e);
                    }
                }
            }
            catch (Exception exc)
            {
                ErrorForm.DumpException(null, "Cannot create relation to existing item.", exc);
            }
        }

        /// <summary>
        /// Opens a multiselect browse dialog on the child table and saves one UniqueRelation from
        /// each selected row to this item. Cancelling ends without changes, and OnLinkWithFinished
        /// runs once after the loop, even when no rows were selected.
        /// </summary>
        private void LinkWithExisting(object sender, LinkEventArgs args)
        {
            try
            {
                if (args.ChildTableName == null)
                {
                    return;
                }

                jalsaRenBrowseDialog browseDialog = new jalsaRenBrowseDialog(jalsaRenCoreUtils.Instance.ItemStoreSingleton, this._formManager, null);
                browseDialog.AllowMultiselect = true;
                browseDialog.DoubleClickBehavior = BrowseDialogDoubleClickBehavior.Select;
                browseDialog.TableName = args.ChildTableName;
                // Hides rows already related to ParentItemId by the same relation type (ignoring
                // relations whose ItemState is 3), and hides this item itself. For table Projects
                // it reads "Projects.ItemID NOT IN (SELECT Projects.ItemID FROM Projects INNER
                // JOIN Relations ON Relations.ItemGUID1 = Projects.ItemID WHERE ItemGUID2='{id}'
                // AND ...) AND Projects.ItemID <> '{id}'", with ids compared in braced form.
                browseDialog.Filter =
                    args.ChildTableName + ".ItemID" +
                        " NOT IN (SELECT " + args.ChildTableName + ".ItemID FROM " + args.ChildTableName +
                            " INNER JOIN Relations ON Relations.ItemGUID1 = " + args.ChildTableName + ".ItemID" +
                            " WHERE ItemGUID2='{" + EscapeFilterValue(args.ParentItemId) + "}'" +
                            " AND Relations.RelationType = '" + EscapeFilterValue(args.RelationType) + "'" +
                            " AND Relations.ItemState <> " + 3 + ")" +
                        " AND " + args.ChildTableName + ".ItemID <> '{" + EscapeFilterValue(this.ItemId) + "}'";

                if (browseDialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                // Lets pending window messages run before the wait cursor is set and the save loop
                // starts.
                Application.DoEvents();
                Cursor defCur = Cursor.Current;
                Cursor.Current = Cursors.WaitCursor;
                try
                {
                    foreach (DataRowView row in browseDialog.SelectedItems)
                    {
                        UniqueRelation relation = new UniqueRelation(jalsaRenCoreUtils.Instance.ItemStoreSingleton, row["ItemID"].ToString(), this.ItemId, args.ChildTableName, this.Folder);
                        relation.RelationType = args.RelationType;
                        relation.UserId = new PluginManager().PermissionManagerInterface.UserItem.ItemID;
                        relation.SaveRelation();

                        LinkEventArgs e = new LinkEventArgs(args.ParentTableName, args.ParentItemId, args.ChildTableName, row["ItemID"].ToString(), args.RelationType);
                    }
                }
                finally
                {
                    Cursor.Current = defCur;
                }

                this.OnLinkWithFinished(sender, args);
            }
            catch (Exception exc)
            {
                ErrorForm.DumpException(null, "Cannot add relation to existing item.", exc);
            }
        }

        /// <summary>
        /// Doubles single quotes so a value stays inside its quoted filter literal, for example
        /// O'Neil becomes O''Neil. Null is passed through, and string concatenation then treats it
        /// as empty.
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            if (value == null)
            {
                return null;
            }
            return value.Replace("'", "''");
        }

        /// <summary>
        /// Must be called after construction. Starts the refresh timer, builds the descriptor from
        /// the raw Outlook item and throws ArgumentException when that fails, loads the item unless
        /// it is new, then sends the build message.
        /// </summary>
        public virtual void Initialize(object item)
        {
            _refresher = new Timer();
            _refresher.Interval = 100;
            _refresher.Elapsed += this.refresher_Elapsed;
            _refresher.Start();

            _itemDescriptor = OutlookItemDescriptor.FromMSOutlookItem(item, null);
            if (_itemDescriptor == null)
            {
                throw new ArgumentException("Inspector has no CurrentItem of type TaskItem", "inspector");
            }

            // New items are not loaded here; IsNew is true only if SetIsNew(true) ran before this
            // call.
            if (!this.IsNew)
            {
                this.GetOutlookItem();
            }

            bool showReadOnly = Convert.ToBoolean(this.ItemUnrefreshed["Item-Inspector-ShowReadOnly"]);
            this.InternalBuildControls();
        }

        protected virtual void AddOffice2003Toolbar(Inspector inspector)
        {
        }

        protected virtual void LoadOffice2003ToolbarPosition()
        {
        }

        protected virtual void SaveOffice2003ToolbarPosition()
        {
        }

        /// <summary>
        /// Reloads the item when the window closes and, on Office 2003, stores the toolbar
        /// position.
        /// </summary>
        public virtual void Closing()
        {
            this.GetOutlookItem();

            if (OfficeUtils.IsOffice2003)
            {
                SaveOffice2003ToolbarPosition();
            }
        }

        /// <summary>
        /// Raises WrapperDestroy before disposing, so subscribers still see the wrapper intact.
        /// </summary>
        public virtual void Destroy()
        {
            if (this.WrapperDestroyEvent != null)
            {
                this.WrapperDestroyEvent(this, System.EventArgs.Empty);
            }

            this.Dispose();
        }

        /// <summary>
        /// The control manager and timer are disposed only when disposing is true. Releasing the
        /// subclass and disposing the inspector happen on both paths, and _disposed makes repeated
        /// calls do nothing.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    if (_controlManager != null)
                    {
                        _controlManager.Dispose();
                        _controlManager = null;
                    }
                    if (_refresher != null)
                    {
                        _refresher.Dispose();
                        _refresher = null;
                    }
                }
                if (_subclassedWindow != null)
                {
                    // Detaches the subclass from the Outlook window.
                    _subclassedWindow.ReleaseHandle();
                }
                if (_inspector != null)
                {
                    _inspector.Dispose();
                    _inspector = null;
                }
                _disposed = true;
            }
        }
    }
}
