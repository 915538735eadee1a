/*
 * Wraps one Outlook inspector window. It subclasses the window's native handle, hosts a docked
 * panel inside it, and ties the open Outlook item to a stored data item through an item descriptor
 * that holds a GUID and a folder name. The constructor hooks the handle first. Initialize then
 * creates the descriptor and a 500 ms polling timer. BuildControls creates the panel container and
 * the docked control, then loads the initial values. A caller marks the window stale with
 * SetShouldUpdateWindow, and the next timer tick fetches the current item and calls
 * InternalUpdateWindow. Native close and destroy notifications drive Close, Destroy and Dispose,
 * and the split between them depends on the Outlook version; Office 2003 also gets command bar GTD
 * buttons.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Microsoft.Office.Core;

using jalsaRen.Core.Enums;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Office.Controllers.Base;
using jalsaRen.Core.Office.Controls;
using jalsaRen.Core.Office.Controls.Base;
using jalsaRen.Core.Office.ItemManagers;
using jalsaRen.Core.Office.Win32;
using jalsaRen.Core.OutlookAccess;
using jalsaRen.Core.OutlookAccess.Extensions;
using jalsaRen.Core.Resources;
using jalsaRen.Resources;

namespace jalsaRen.Core.Office.Wrappers
{
	/// <summary>
	/// Abstract base with one instance per inspector window. Derived classes supply the docked
	/// control, the relation items, link handling, action execution and loading of initial values.
	/// This base owns the window subclassing, the refresh timer, the panel's lifetime and the
	/// Office 2003 toolbar handling.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public abstract class WindowWrapperBase : jalsaRen.Core.DisposableObject, jalsaRen.Core.OutlookAccess.Interfaces.IOutlookWindowWrapper,
        jalsaRen.Core.GUI.Interfaces.ILinkableDataItemContainer, jalsaRen.Core.GUI.Interfaces.IDataItemContainer,
        jalsaRen.Core.GUI.Interfaces.IOutlookDialog, System.Windows.Forms.IWin32Window, jalsaRen.Core.Interfaces.IIndexableDataItem,
        jalsaRen.Core.Interfaces.IItemIdentificator, jalsaRen.Core.GUI.Interfaces.ILinkWithItemContainer,
        jalsaRen.Core.Interfaces.ILinkWithNewDataProvider, jalsaRen.Core.Office.Interfaces.IItemParentControl,
        jalsaRen.Core.GUI.Interfaces.IRelationGridParent, jalsaRen.Core.GUI.Interfaces.IResourcesProvider
	{
        /// <summary>
        /// RemoveOffice2003Toolbar compares command bar names against this name and against the
        /// caption constant below, removing a bar under either name.
        /// </summary>
        protected const string JALSAREN_COMMANDBAR_NAME_OLD = "jalsaren_commandbar";
        protected const string JALSAREN_COMMANDBAR_CAPTION = "jalsaRen";

		#region Private/protected (OFFICE 2003)

        protected const int TRANSPARENT_COLOR = 0xff00ff;

        /// <summary>
        /// The Office 2003 button fields are released as COM objects and set to null in Dispose.
        /// </summary>
        [NonSerialized]
        protected CommandBarPopup office2003btnGtdCategorize = null;

        [NonSerialized]
        protected CommandBarButton office2003btnGtdToday = null;

        [NonSerialized]
        protected CommandBarButton office2003btnGtdTomorrow = null;

        [NonSerialized]
        protected CommandBarButton office2003btnGtdCustom = null;

        /// <summary>
        /// Dispose releases every button in this list and then clears it.
        /// </summary>
        [NonSerialized]
        private List<CommandBarButton> gtdCategorizeSubMenuItems = new List<CommandBarButton>() ;

        #endregion

        #region Private/protected

		/// <summary>
		/// Stays null until BuildControls creates it and goes back to null in Destroy. The Controls
		/// property reads through it without a check, so it needs a successful BuildControls first.
		/// </summary>
		private PanelContainerBase panelContainer;
		/// <summary>
		/// Created once by Initialize and ticking every 500 ms. Dispose unhooks, stops and disposes
		/// it.
		/// </summary>
		private Timer refresher;
		/// <summary>
		/// Set by SetShouldUpdateWindow and cleared by refresher_Tick only after
		/// InternalUpdateWindow returns. If the update throws, the flag stays set and the next tick
		/// tries again.
		/// </summary>
		private bool shouldUpdateWindow;
		/// <summary>
		/// Receives the native window's notifications. Destroy releases its handle and drops it.
		/// </summary>
		private SubclassedWindow subclassedWindow;

        protected readonly jalsaRen.Core.GUI.Interfaces.IFormManager formManager;
		/// <summary>
		/// Created by Initialize. FolderName, the ItemGuid setter and InvokeOnItemCreated
		/// dereference it, so they need Initialize to have succeeded.
		/// </summary>
		protected OutlookItemDescriptor itemDescriptor;
		protected readonly ItemManagerBase itemManager;
		protected AttachControllerBase attachController;
		protected bool isNew;
        protected jalsaRen.Core.GUI.Interfaces.IRelationsControl relationsControl;

        /// <summary>
        /// Follows the subclassed window's VisibilityChanged notification. While it is false,
        /// Update does nothing.
        /// </summary>
        protected bool isVisible = true;

        private const int RETRY_COUNT = 3;

        public abstract jalsaRen.Core.Xml.Base.RelationItems RelationItems { get; }

        public abstract void OnLinkWithChange(ItemBase item, RelationChangedEventArgs args);
        public abstract bool OnLinkWithNew(ItemBase item, jalsaRen.Core.GUI.EventArgs.LinkEventArgs args);
        public abstract bool OnLinkWithExisting(jalsaRen.Core.GUI.EventArgs.LinkEventArgs args);

        protected abstract void LinkWithNew(jalsaRen.Core.GUI.EventArgs.LinkEventArgs args);

        protected abstract bool LinkWithExisting(jalsaRen.Core.GUI.EventArgs.LinkEventArgs args);

        public abstract object ExecuteAction(jalsaRenActions action, ItemBase item, System.Collections.Hashtable parameters);

        public abstract void LoadInitialValues(Inspector inspector);

        public abstract void OnItemCreated();

        public abstract void OnItemRemoved(ItemBase itemBase);

        protected abstract int DockedPanelMinimumHeight { get; }

        /// <summary>
        /// WindowUpdate is raised when the subclassed window reports UpdateWindow. WrapperDestroy
        /// is raised at the end of Destroy, inside its lock.
        /// </summary>
        public event EventHandler WindowUpdate;
        public event EventHandler WrapperDestroy;
        #endregion

        #region Constructors

		protected WindowWrapperBase()
		{
		}

		/// <summary>
		/// Throws if the inspector has no native handle. The handle is checked before any
		/// subclassing happens, so a failed construction leaves no hook behind. The five window
		/// notifications are routed to Close, Closing, UpdateWindow, Destroy and the visibility
		/// handler.
		/// </summary>
		protected WindowWrapperBase(Inspector inspector, ItemManagerBase itemManager,
            jalsaRen.Core.GUI.Interfaces.IFormManager formManager,
		    AttachControllerBase attachController) : this()
		{
			this.formManager = formManager;

			this.itemManager = itemManager;
			this.attachController = attachController;

            this.WindowHandle = inspector.Handle;

			if (this.WindowHandle == IntPtr.Zero)
				throw new Exception("Cannot find window handler");

			this.subclassedWindow = new SubclassedWindow();
			this.subclassedWindow.AssignHandle(this.WindowHandle);

			this.subclassedWindow.Close += subclassedTaskWindow_Close;
			this.subclassedWindow.Closing += subclassedTaskWindow_Closing;
			this.subclassedWindow.UpdateWindow += subclassedTaskWindow_UpdateWindow;
			this.subclassedWindow.Destroy += subclassedWindow_Destroy;
			this.subclassedWindow.VisibilityChanged += new SubclassedWindow.VisibilityChangedHandler(subclassedWindow_VisibilityChanged);
		}

		#endregion

		#region Overridden

        /// <summary>
        /// SetIsNew sets this flag and InvokeOnItemCreated clears it.
        /// </summary>
        public virtual bool IsNew
        {
            get
            {
                return this.isNew;
            }
        }


	    public System.Reflection.Assembly GetAssembly()
	    {
            return this.GetType().Assembly;
	    }
		#endregion
		
		#region Properties

		protected int DockedPanelVerticalPadding
		{
			get
			{
                // The padding exists only for the classic and modern visual styles. Any
                // other style throws, and that also makes PanelExtendedHeight throw.
                switch (jalsaRen.Core.ApplicationSettings.ApplicationVisualStyle)
				{
                    case ApplicationVisualStyle.Classic:
						return 5;
                    case ApplicationVisualStyle.Modern:
						return 8;
					default:
						throw new NotImplementedException();
				}
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// True from the first successful BuildControls until Destroy disposes the container.
		/// </summary>
		public bool IsPanelAttached()
		{
			return this.panelContainer != null;
		}

		/// <summary>
		/// Throws if BuildControls has not created a container yet. An EmptyPanelContainer is
		/// skipped silently because it has nothing to move.
		/// </summary>
		public void AssignPanelToNewWindow(IntPtr subclassedWindowHandle)
		{
			if (this.panelContainer == null)
				throw new InvalidOperationException("Panel has not been initialized");

            if (panelContainer is EmptyPanelContainer)
				return;

            panelContainer.AssignToNewWindow(subclassedWindowHandle);
		}

		/// <summary>
		/// Looks up the inspector by this window's handle on every call and disposes the inspector
		/// afterwards. Returns null when no inspector matches. Callers own the returned item and
		/// dispose it through using.
		/// </summary>
		public ItemBase GetItemBase()
		{
            using (var inspector = itemManager.Application.GetInspector(this.WindowHandle))
            {
                if (inspector == null)
                    return null;

                return inspector.GetCurrentItem();
            }
		}

		/// <summary>
		/// Does nothing while no panel container exists.
		/// </summary>
		public void ExpandOutlookTaskPanelHeight(int expansion)
		{
			if (this.panelContainer != null)
				this.panelContainer.ExpandOutlookPanelHeight(expansion);
		}

		public event jalsaRen.Core.GUI.Forms.SaveItemEventHandler AfterSaved;
        
		public event jalsaRen.Core.GUI.Forms.LinkEvent LinkWithFinished;
		public event jalsaRen.Core.GUI.Forms.LinkEvent AfterLinkWithNew;

		#endregion

        #region jalsaRen.Core.GUI.Interfaces.IDataItemContainer implementation

        /// <summary>
        /// Requires the item to exist in the store. After that, the global setting Allow is enough;
        /// otherwise edit permission decides. The short-circuit means ItemEditable, which loads the
        /// item, runs only when the setting is not Allow.
        /// </summary>
        public bool CanAddRelation 
        {
            get
            {
                if (!DataItemCreated)
                    return false;
                return formManager.GlobalSettingsManager.AllowAddRelationsToNonEditableItems == AddRelationsToNonEditableItemsTypes.Allow
                       || ItemEditable;
            }
        }

        #endregion

        #region jalsaRen.Core.GUI.Interfaces.IOutlookWindowWrapper Implementation

        /// <summary>
        /// Assigned once in the constructor from the inspector's handle.
        /// </summary>
        public IntPtr WindowHandle { get; }

        public System.Windows.Forms.Control.ControlCollection Controls => panelContainer.SingleControlContainer.Controls;

        /// <summary>
        /// Skipped while the window is hidden, so a hidden inspector gets no update message.
        /// </summary>
        public void Update(jalsaRen.Core.OutlookAccess.ItemBase item)
        {
            if (!isVisible)
                return;
            InternalUpdateWindow(item);
        }

        /// <summary>
        /// Comes straight from the descriptor, so it needs Initialize to have run.
        /// </summary>
        public string FolderName
        {
            get { return itemDescriptor.FolderName; }
        }

        /// <summary>
        /// The getter returns null before Initialize. The setter writes through the descriptor and
        /// needs it to exist.
        /// </summary>
        public Guid? ItemGuid {
            get	{
                if (itemDescriptor == null)
                    return null;
                return itemDescriptor.ItemGuid;
            }
            set {
                itemDescriptor.ItemGuid = value;
            }
        }

        /// <summary>
        /// False when there is no GUID. Otherwise the item must exist in the store under the
        /// current folder name.
        /// </summary>
        public bool DataItemCreated {
            get {
                if (!ItemGuid.HasValue)
                    return false;

                return ItemStore.ItemExists(ItemGuid.Value, FolderName);
            }
        }

        /// <summary>
        /// Reads ItemGuid.Value, so it throws when there is no GUID; CanAddRelation and
        /// CanAddRelationsWith only reach it after DataItemCreated is true. If the item is not
        /// stored yet, create permission on the folder decides. Otherwise edit permission on the
        /// loaded item decides.
        /// </summary>
        public bool ItemEditable {
            get {
                var item = formManager.ItemStore.LoadItem(ItemGuid.Value, FolderName);
                if (item == null)
                    return formManager.PermissionsManager.CanCreateItemsInModule(FolderName);
                return formManager.PermissionsManager.RequestModulePermission(jalsaRen.Core.Data.Permissions.ModulePermission.mpEdit,
                    item);
            }
        }

        /// <summary>
        /// Gives the same result as DataItemCreated, because ItemStore returns
        /// formManager.ItemStore.
        /// </summary>
        public bool Synchronized
        {
            get
            {
                if (!ItemGuid.HasValue)
                    return false;

                return formManager.ItemStore.ItemExists(ItemGuid.Value, FolderName);
            }
        }

        public jalsaRen.Core.GUI.Interfaces.IRelationsControl RelationsControl
        {
            get { return relationsControl; }
            set {
                relationsControl = value;
            }
        }

        /// <summary>
        /// A new target needs create permission in the relation's table and AddNewRelation. An
        /// existing target needs AddExistRelation. Either way, the item must then be stored and
        /// either allowed by the global setting or editable. Example: an existing target with
        /// AddExistRelation true, a stored item, the setting not Allow and edit denied gives false.
        /// </summary>
        public bool CanAddRelationsWith(jalsaRen.Core.Xml.Base.RelationItem relationItemInfo, bool targetIsNewItem = false,
            bool checkParentItemIsSaved = true)
        {
            if (targetIsNewItem)
            {
                if (!formManager.PermissionsManager.CanCreateItemsInModule(relationItemInfo.TableName))
                    return false;
                if (!relationItemInfo.AddNewRelation)
                    return false;
            }
            else if (!relationItemInfo.AddExistRelation)
                return false;

            return DataItemCreated &&
                    (formManager.GlobalSettingsManager.AllowAddRelationsToNonEditableItems == AddRelationsToNonEditableItemsTypes.Allow || ItemEditable);
        }

        /// <summary>
        /// Calls the native UpdateWindow on this inspector's handle. A zero handle is skipped.
        /// </summary>
        public void InvalidateOutlookWindow()
        {
            if (WindowHandle == IntPtr.Zero)
                    return;

            SafeNativeMethods.UpdateWindow(WindowHandle);

        }

        #endregion

        #region IHasControls

        /// <summary>
        /// Метод должен вернуть значение Control, который является док-контролом
        /// </summary>
        protected abstract Control CreateDockedControl();

        #endregion

		#region Protected methods

	    /// <summary>
	    /// Raises AfterLinkWithNew with this wrapper as sender. OnAfterLinkWithNew, by contrast,
	    /// forwards the caller's sender.
	    /// </summary>
	    protected void InvokeAfterLinkWithNew(jalsaRen.Core.GUI.EventArgs.LinkEventArgs args)
	    {
	        AfterLinkWithNew?.Invoke(this, args);
	    }

        /// <summary>
        /// Makes two passes, first for the bar under the current name and then for the bar under
        /// the old name. In each pass, every control is deleted one by one, with a failure logged
        /// per control, and then the bar itself is deleted. No error leaves this method.
        /// </summary>
        protected void RemoveOffice2003Toolbar(Inspector inspector)
        {
            if (inspector.CommandBars != null && inspector.CommandBars.Count > 0)
            {

                CommandBar commandBar = null;

                foreach (CommandBar currentCommandBar in inspector.CommandBars)
                {
                    if (currentCommandBar.Name == jalsaRen.Core.Office.Wrappers.WindowWrapperBase.JALSAREN_COMMANDBAR_CAPTION)
                    {
                        commandBar = currentCommandBar;
                        break;
                    }
                }

                if (commandBar != null)
                {
                    if (commandBar.Controls != null && commandBar.Controls.Count > 0)
                    {
                        foreach (CommandBarControl control in commandBar.Controls)
                        {
                            try
                            {
                                control.Delete(OfficeUtils.MissingValue);
                            }
                            catch (Exception exc)
                            {
                                Logger.LogError(string.Format("Unable to remove Outlook control '{0}'", control.Caption), exc);
                            }
                        }
                    }
                    try
                    {
                        commandBar.Delete();
                    }
                    catch (Exception exc)
                    {
                        Logger.LogError("Unable to remove jalsaRenCommandBar", exc);
                    }
                }

                // Reset so that the second search cannot fall back to the bar found in the first
                // pass.
                commandBar = null;

                foreach (CommandBar currentCommandBar in inspector.CommandBars)
                {
                    if (currentCommandBar.Name == jalsaRen.Core.Office.Wrappers.WindowWrapperBase.JALSAREN_COMMANDBAR_NAME_OLD)
                    {
                        commandBar = currentCommandBar;
                        break;
                    }
                }

                if (commandBar != null)
                {
                    if (commandBar.Controls != null && commandBar.Controls.Count > 0)
                    {
                        foreach (CommandBarControl control in commandBar.Controls)
                        {
                            try
                            {
                                control.Delete(OfficeUtils.MissingValue);
                            }
                            catch (Exception exc)
                            {
                                Logger.LogError(string.Format("Unable to remove Outlook control '{0}'", control.Caption), exc);
                            }
                        }
                    }
                    try
                    {
                        commandBar.Delete();
                    }
                    catch (Exception exc)
                    {
                        Logger.LogError("Unable to remove jalsaRenCommandBar", exc);
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors the flag onto the item's ItemLocallyOriginated, so the wrapper and the item
        /// agree.
        /// </summary>
        protected void SetIsNew(ItemBase item, bool isNew)
        {
	        this.isNew = isNew;
            item.ItemLocallyOriginated = isNew;
        }

        #region BuildControls and it's supporting methods

        /// <summary>
        /// Shows the wait cursor until the finally block. Work runs in two locked phases. The first
        /// creates the panel container once and reuses it on later calls, creates the docked
        /// control, adds the toolbar and its position on Office 2003, and attaches the control. The
        /// second, skipped if the wrapper was disposed in between, loads initial values with layout
        /// suspended. Exceptions are reported through ErrorForm.DumpException and not rethrown.
        /// </summary>
        public virtual void BuildControls(Inspector inspector)
        {
            Cursor.Current = Cursors.WaitCursor;

            try
            {
                Logger.LogDebug("BuildControls called");
                if (inspector == null)
                {
                    Logger.LogDebug("Unable to build controls, because inspector has not been found");
                    return;
                }
                

                lock (this)
                {
                    #region Panel.Build

                    if (this.panelContainer == null)
                    {
                        this.panelContainer = attachController.CreatePanelContainer();
                        // A null result leaves panelContainer null, so a later call tries to
                        // create it again.
                        if (this.panelContainer == null)
                        {
                            Logger.LogDebug("Unable to build controls, because panel container has not been created");
                            return;
                        }
                    }

                    
                    // A new docked control is created on each call. A null control is simply not
                    // attached.
                    var control = this.CreateDockedControl();
                    if (this.OutlookVersionType == OfficeVersionType.Office2003)
                    {
                        AddOffice2003Toolbar(inspector);
                        LoadOffice2003ToolbarPosition();
                    }
                    
                    if (control != null)
                    this.panelContainer.AttachBarControl(control);
                    #endregion
                }

                lock (this)
                {
                    // Ends the build here if the window was disposed between the two locked
                    // sections.
                    if (this.Disposed)
                        return;

                    try
                    {
                        #region Controls refresh

                        // Layout is resumed in the finally block, so a throwing LoadInitialValues
                        // cannot leave the panel suspended.
                        this.panelContainer.SuspendLayout();
                        this.LoadInitialValues(inspector);

                        #endregion
                    }
                    finally
                    {
                        this.panelContainer.ResumeLayout();
                    }
                }



                return;
            }
            catch (Exception ex)
            {
                jalsaRen.Core.GUI.Forms.ErrorForm.DumpException(null, "Failed build controls", ex);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

		/// <summary>
		/// Only raises WindowUpdate for subscribers and does not repaint anything itself.
		/// </summary>
		private void UpdateWindow()
		{
			this.FireWindowUpdateEvent();
		}


		/// <summary>
		/// SendMessage is synchronous, so message 0x8001 with zero parameters is handled by the
		/// subclassed window before this returns. Derived classes can override this to refresh
		/// their own controls.
		/// </summary>
		public virtual void InternalUpdateWindow(ItemBase item)
		{
            SafeNativeMethods.SendMessage(this.WindowHandle, 0x8001, IntPtr.Zero, IntPtr.Zero);
		}

		/// <summary>
		/// DataItem is loaded from the store at the moment the event is raised, and is null when
		/// there is no GUID.
		/// </summary>
		protected void FireAfterSavedEvent()
		{
			this.AfterSaved?.Invoke(this, new jalsaRen.Core.GUI.EventArgs.SaveItemEventArgs(DataItem, true));
		}

		private void FireWindowUpdateEvent()
		{
			if (this.WindowUpdate != null)
				this.WindowUpdate(this, EventArgs.Empty);
		}

        /// <summary>
        /// Returns false when no descriptor can be built for the item. The timer is created only on
        /// the first successful call, so repeated calls never add a second timer.
        /// </summary>
        public virtual bool Initialize(ItemBase item)
        {
            try
            {
                this.itemDescriptor = OutlookItemDescriptor.Create(itemManager.Application, item, null);
                if (this.itemDescriptor == null)
                    return false;

                if (this.refresher == null)
                {
                    this.refresher = new Timer();
                    this.refresher.Interval = 500;
                    this.refresher.Tick += new EventHandler(refresher_Tick);
                    this.refresher.Start();
                }
                return true;
            }
            finally
            {
            }
        }
        #endregion

        #region Office2003-specific build
        /// <summary>
        /// These Office 2003 hooks do nothing in the base. BuildControls calls Add and Load on
        /// Office 2003, and Close calls Save.
        /// </summary>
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
        /// Called on the subclassed window's Closing notification. The base does nothing here.
        /// </summary>
        protected virtual void Closing()
        {
        }


        #endregion
        #endregion

		#region Open/close

		/// <summary>
		/// On Office 2003 the toolbar position is saved first. Versions up to Office 2013 dispose
		/// here and later versions dispose in Destroy, which relies on the ordering of the
		/// OfficeVersionType values.
		/// </summary>
		public virtual void Close()
		{
            if (OutlookVersionType == OfficeVersionType.Office2003)
                SaveOffice2003ToolbarPosition();

            if (OutlookVersionType <= OfficeVersionType.Office2013)
                Dispose(true);
		}

		/// <summary>
		/// Disposes first on versions after Office 2013. Then, under the lock, it disposes the
		/// panel, releases the window hook and raises WrapperDestroy. The fields are set to null,
		/// so a repeated call skips the panel and hook steps.
		/// </summary>
		public virtual void Destroy()
		{
            if (OutlookVersionType > OfficeVersionType.Office2013)
                Dispose(true);

			lock (this)
			{

				if (this.panelContainer != null)
				{
					this.panelContainer.Dispose();
					this.panelContainer = null;
				}

				if (this.subclassedWindow != null)
				{
					this.subclassedWindow.ReleaseHandle();
					this.subclassedWindow = null;
				}

				if (this.WrapperDestroy != null)
					this.WrapperDestroy(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Override point called after isVisible has been updated. The base does nothing.
		/// </summary>
		public virtual void OnVisibleChanged()
		{
			return;
		}

		#endregion

		#region Disposing

		/// <summary>
		/// The Disposed guard makes the teardown run once. On a managed dispose, the timer is
		/// unhooked, stopped and disposed, and every Office 2003 COM button, including the
		/// categorize submenu items, is released. The button fields are set to null whether or not
		/// disposing is true.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (!this.Disposed)
			{
				if (disposing)
				{
					if (this.refresher != null)
					{
						// The Tick handler is removed first, so the timer no longer holds a
						// reference back to this wrapper.
						this.refresher.Tick -= new EventHandler(refresher_Tick);
						this.refresher.Stop();
						this.refresher.Dispose();
						this.refresher = null;
					}

                    InteropUtils.ReleaseComObject(office2003btnGtdCategorize);
                    InteropUtils.ReleaseComObject(office2003btnGtdToday);
                    InteropUtils.ReleaseComObject(office2003btnGtdTomorrow);
                    InteropUtils.ReleaseComObject(office2003btnGtdCustom);
                    foreach (var cbctrl in gtdCategorizeSubMenuItems)
                    {
                        InteropUtils.ReleaseComObject(cbctrl);
                    }
                    gtdCategorizeSubMenuItems.Clear();
				}

                office2003btnGtdCategorize = null;
                office2003btnGtdToday = null;
                office2003btnGtdTomorrow = null;
                office2003btnGtdCustom = null;
			}

			base.Dispose(disposing);
		}

		#endregion

		#region Etc

		/// <summary>
		/// Clears isNew and copies the new EntryID into the descriptor even after disposal. Only
		/// the OnItemCreated hook is skipped once the wrapper is disposed.
		/// </summary>
		internal void InvokeOnItemCreated(ItemBase item)
		{
			this.isNew = false;
            this.itemDescriptor.EntryId = item.EntryID;

    		if (this.Disposed) return;
            this.OnItemCreated();
		}

        /// <summary>
        /// Shows whether an update is pending for the next timer tick.
        /// </summary>
        public bool ShouldUpdateWindow
        {
            get
            {
                return this.shouldUpdateWindow;
            }
        }

		/// <summary>
		/// Disposed and the flag are checked without the lock for a cheap early exit, and Disposed
		/// is checked again under the lock. The timer is stopped while the update runs, so no tick
		/// can re-enter, and the finally block restarts it even on failure. When no item is found,
		/// the flag is still cleared.
		/// </summary>
		private void refresher_Tick(object sender, EventArgs e)
		{
            if (this.Disposed) return;

			if (!this.shouldUpdateWindow)
				return;

			lock (this)
			{
                if (this.Disposed) return;

				this.refresher.Stop();
				
				try
				{
                    using (ItemBase item = this.GetItemBase())
                    {
                        if (item != null)
                            this.InternalUpdateWindow(item);
                    }
					this.shouldUpdateWindow = false;
				}
				finally
				{
					this.refresher.Start();
				}
			}
		}

		/// <summary>
		/// Only marks the window stale. The refresh itself happens on the next refresher tick,
		/// within about 500 ms, provided Initialize has started the timer.
		/// </summary>
		public void SetShouldUpdateWindow()
		{
			this.shouldUpdateWindow = true;
		}

		private void subclassedTaskWindow_UpdateWindow(object sender, EventArgs e)
		{
			this.UpdateWindow();
		}

		private void subclassedTaskWindow_Close(object sender, EventArgs e)
		{
			this.Close();
		}

		private void subclassedTaskWindow_Closing(object sender, EventArgs e)
		{
			this.Closing();
		}

		private void subclassedWindow_Destroy(object sender, EventArgs e)
		{
			this.Destroy();
		}

		/// <summary>
		/// Visibility is stored before OnVisibleChanged is called, so overrides and Update already
		/// see the new value.
		/// </summary>
		private void subclassedWindow_VisibilityChanged(bool visible)
		{
			this.isVisible = visible;
			this.OnVisibleChanged();
		}
		#endregion

		#region GTD Ribbon Toolbar item methods

        /// <summary>
        /// The tag has the form "Gtd.CategorizeMenuItem.&lt;key&gt;", as set in CreateGtdControls,
        /// and the text after the last dot is parsed as a GUID; a suffix that is not a GUID makes
        /// Value throw. A button in icon-and-caption style counts as applied, so the click removes
        /// that category; otherwise the click adds it. The new checked state, !deleteCategory, then
        /// goes to the helper. With no current item, the method returns before anything changes.
        /// </summary>
        protected virtual void OnCategorizeItemClick(CommandBarButton ctrl, ref bool CancelDefault)
        {
            var categoryGuid = ctrl.Tag.Substring(ctrl.Tag.LastIndexOf('.') + 1).ToNullableGuid().Value;
            var deleteCategory = ctrl.Style == MsoButtonStyle.msoButtonIconAndCaption;

            using (var item = GetItemBase())
            {
                if (item == null)
                    return;

                this.ExecuteAction(jalsaRenActions.CategorizeItem, item, new System.Collections.Hashtable()
                {
                    { ActionParameterNames.CategoryGuid, categoryGuid },
                    { ActionParameterNames.RemoveCategory, deleteCategory}
                });
                
            }

            GtdBarControlsHelper.ChangeBarButtonItemCheckedStyle(ctrl, !deleteCategory);

        }

        private void OnGtdTodayItemClick(CommandBarButton commandBarButton, ref bool cancelDefault)
        {
            SetFollowUpOnCurrentItem(TaskFollowUpType.Today);
        }

        private void OnGtdTomorrowItemClick(CommandBarButton commandBarButton, ref bool cancelDefault)
        {
            SetFollowUpOnCurrentItem(TaskFollowUpType.Tomorrow);
        }

        private void OnGtdCustomItemClick(CommandBarButton commandBarButton, ref bool cancelDefault)
        {
            SetFollowUpOnCurrentItem(TaskFollowUpType.Custom);
        }

        /// <summary>
        /// Uses the ItemStore of the FormManager singleton rather than the injected formManager. It
        /// then refreshes the window so the buttons reflect the new follow-up.
        /// </summary>
        private void SetFollowUpOnCurrentItem(TaskFollowUpType taskFollowUpType)
        {
            using (var item = this.GetItemBase())
            {
                GtdBarControlsHelper.SetFollowUpOnItems(jalsaRen.Core.Office.FormManager.Instance.ItemStore, item.ToEnumerable(), taskFollowUpType);
            }

            RefreshRibbonControlsAndStatusBar();
        }

        /// <summary>
        /// Fetches the current item again and passes it to Update, which does nothing while the
        /// window is hidden.
        /// </summary>
        public void RefreshRibbonControlsAndStatusBar()
        {
            using (var item = GetItemBase())
            {
                if (item == null)
                    return;
                Update(item);
            }
        }

        #endregion

        #region IRelationGridParent implementations

        /// <summary>
        /// Throws unless a derived class overrides it.
        /// </summary>
        public virtual void HideRelationsControlContainer()
        {
            throw new NotImplementedException();

        }

        #endregion

        #region ILinkWithItemContainer implementation

        public bool OnLinkWithExisting(object sender, jalsaRen.Core.GUI.EventArgs.LinkEventArgs args)
        {
            return OnLinkWithExisting(args);
        }

        /// <summary>
        /// The current item is cast to TaskItem, so for any other item kind the abstract overload
        /// receives null.
        /// </summary>
        public bool OnLinkWithNew(object sender, jalsaRen.Core.GUI.EventArgs.LinkEventArgs args)
        {
            using (var item = this.GetItemBase() as jalsaRen.Core.OutlookAccess.TaskItem)
            {
                return OnLinkWithNew(item, args);
            }
        }

        #endregion

        #region Resource strings methods

        public string GetSystemResourceString(string resourceKey)
        {
            return jalsaRen.Core.GUI.ResourceManager.GetResourceString(resourceKey);
        }

        /// <summary>
        /// Looks up module resources keyed by this window's folder name.
        /// </summary>
        public string GetFormResourceString(string resourceKey)
        {
            return jalsaRen.Core.Modules.ModuleManager.GetModuleResourceString(FolderName, resourceKey);
        }

        #endregion

        #region IRelationGridParent interface members

        public void SortRelationsMenus()
        {
            
        }

        /// <summary>
        /// Explicit interface member that exposes the injected form manager.
        /// </summary>
        jalsaRen.Core.GUI.Interfaces.IFormManager jalsaRen.Core.GUI.Interfaces.IOutlookDialog.FormManager
        {
            get { return formManager; }
        }

        #endregion

        #region IIndexableDataItem

        /// <summary>
        /// Every store access in this class goes through this property or through
        /// formManager.ItemStore directly; both reach the same store.
        /// </summary>
        public jalsaRen.Core.Interfaces.IUserLicenseLocalItemStore ItemStore
        {
            get { return formManager.ItemStore; }
        }

        #endregion

        #region IOutlookDialog interface members

        public IntPtr Handle
        {
            get { return WindowHandle; }
        }

        #endregion

        #region IItemIdentificator members

        /// <summary>
        /// Explicit interface form that throws when there is no GUID, unlike the nullable public
        /// property.
        /// </summary>
        Guid jalsaRen.Core.Interfaces.IItemIdentificator.ItemGuid
        {
            get { return this.ItemGuid.Value; }
        }

        #endregion

        #region jalsaRen.Core.GUI.Interfaces.ILinkableDataItemContainer implementation

        Guid jalsaRen.Core.GUI.Interfaces.ILinkableDataItemContainer.ItemGuid
        {
            get { return this.ItemGuid.Value; }
        }

        /// <summary>
        /// Loaded from the store on every read and never cached, so each access reflects the
        /// current stored state.
        /// </summary>
        public jalsaRen.Core.Data.OutlookItem DataItem
        {
            get
            {
                if (!ItemGuid.HasValue)
                    return null;
                return ItemStore.LoadItem(ItemGuid.Value, FolderName);
            }
        }

        /// <summary>
        /// Both flags are constant false for window wrappers.
        /// </summary>
        public bool IsPrintOnly
        {
            get { return false; }
        }

        public bool IsFormLocked
        {
            get
            {
                return false;

            }
        }

        #endregion

        #region OutlookVersionType

        
        /// <summary>
        /// Read from the application on every access. Close, Destroy and BuildControls branch on
        /// it.
        /// </summary>
        public OfficeVersionType OutlookVersionType
        {
            get
            {
                return itemManager.Application.OutlookVersionType;
            }
        }

        #endregion

        #region IResourcesProvider implementation

        /// <summary>
        /// The minimum height is divided by the DPI scale factor only when higher-DPI scaling is in
        /// use, and the padding is always added unscaled. Example: a minimum of 60, a factor of 1.5
        /// and the Modern style give 60 / 1.5 = 40, plus 8, which is 48. Any style other than
        /// Classic or Modern throws through DockedPanelVerticalPadding.
        /// </summary>
        public int PanelExtendedHeight
        {
            get {
                return (jalsaRen.Core.GUI.Common.Helpers.DevExpressGuiHelper.IsHigherDpiScaledUsed()
                           ? Convert.ToInt32(DockedPanelMinimumHeight / DevExpress.Skins.DpiProvider.Default.DpiScaleFactor)
                           : DockedPanelMinimumHeight) + DockedPanelVerticalPadding;
                
            }
        }

        #endregion

        #region jalsaRen.Core.Office.Interfaces.IItemParentControl implementation

        /// <summary>
        /// Maps true to msoButtonDown and false to msoButtonUp.
        /// </summary>
        protected Microsoft.Office.Core.MsoButtonState GetButtonState(bool pressed)
        {
            var state = MsoButtonState.msoButtonUp;
            if (pressed)
            {
                state = MsoButtonState.msoButtonDown;
            }
            return state;
        }

        /// <summary>
        /// Adds the popup as a temporary control (last argument TRUE), so it is not persisted with
        /// the command bar. It is enabled only while the database is ready and the agent is
        /// running.
        /// </summary>
        private CommandBarPopup CreateOffice2003CategorizePopUp(CommandBar commandBar)
        {
            CommandBarPopup commandBarPopup = (CommandBarPopup)commandBar.Controls.Add(
                MsoControlType.msoControlPopup, OfficeUtils.MissingValue, OfficeUtils.MissingValue, OfficeUtils.MissingValue, OfficeUtils.TRUE
                );

            commandBarPopup.Caption = this.GetResourceString("GTD_Categorize_Label");
            commandBarPopup.TooltipText = this.GetResourceString("GTD_Today_SuperTip");
            commandBarPopup.Enabled = WindowManager.IsDatabaseReadyAndIsAgentRunning();
            commandBarPopup.Visible = true; 
            return commandBarPopup;
        }

        /// <summary>
        /// Builds the GTD controls of the Office 2003 item toolbar: the categorize popup with one button
        /// per category, and for items other than contacts the follow-up buttons, each in the state of
        /// the item.
        /// </summary>
        protected void CreateGtdControls(ItemBase item, CommandBar commandBar, bool isContact)
        {
            CommandBarPopup categorizePopUp = CreateOffice2003CategorizePopUp(commandBar);
            categorizePopUp.BeginGroup = true;
            // For each category entry, the factory adds a temporary button tagged
            // "Gtd.CategorizeMenuItem." followed by the entry key, which is the form
            // OnCategorizeItemClick parses back. The last argument is true for any item that is
            // not a TaskItem.
            GtdBarControlsHelper.FillCategorizeMenu(ItemStore, categorizePopUp, item,
                categoryItem =>
                {
                    var button = (CommandBarButton)categorizePopUp.CommandBar.Controls.Add(
                        MsoControlType.msoControlButton, OfficeUtils.MissingValue, OfficeUtils.MissingValue, OfficeUtils.MissingValue, OfficeUtils.TRUE);
                    button.Caption = categoryItem.Value.CategoryName;
                    button.Tag = "Gtd.CategorizeMenuItem." + categoryItem.Key;
                    button.Style = MsoButtonStyle.msoButtonCaption;
                    button.Click += OnCategorizeItemClick;
                    return button;
                },
                !(item is TaskItem));

            if (isContact)
                return;

            // Each Tag is set before UpdateGdprButtonFlag runs, because that method reads the tag
            // to decide the enabled and pressed state. The custom button reuses the FlagToday
            // icon.
            CommandBarButton today = CreateOffice2003Button(commandBar, "GTD_Today_Label", "FlagToday", OnGtdTodayItemClick);
            today.Tag = GtdBarControlsHelper.GTD_TODAY_BUTTON;
            UpdateGdprButtonFlag(item, today);
            CommandBarButton tomorrow = CreateOffice2003Button(commandBar, "GTD_Tomorrow_Label", "FlagTomorrow", OnGtdTomorrowItemClick);
            tomorrow.Tag = GtdBarControlsHelper.GTD_TOMORROW_BUTTON;
            UpdateGdprButtonFlag(item, tomorrow);
            CommandBarButton custom = CreateOffice2003Button(commandBar, "GTD_Custom_Label", "FlagToday", OnGtdCustomItemClick);
            custom.Tag = GtdBarControlsHelper.GTD_CUSTOM_BUTTON;
            UpdateGdprButtonFlag(item, custom);
        }

        /// <summary>
        /// Adds a temporary icon-and-caption button and returns null if Office returns no control.
        /// The caption is read from the executing assembly's resources and the face uses the
        /// 16-pixel icon.
        /// </summary>
        protected CommandBarButton CreateOffice2003Button(CommandBar commandBar, string captionResourceName, string iconName, _CommandBarButtonEvents_ClickEventHandler clickMethod)
        {
            // Доба[м кнопку
            CommandBarButton commandBarButton = (CommandBarButton)commandBar.Controls.Add(
                MsoControlType.msoControlButton, OfficeUtils.MissingValue, OfficeUtils.MissingValue, OfficeUtils.MissingValue, OfficeUtils.TRUE);

            if (commandBarButton == null)
                return null;

            commandBarButton.Caption = StaticCachedResourceStringManager.GetResourceString(System.Reflection.Assembly.GetExecutingAssembly(), captionResourceName);
            commandBarButton.Enabled = WindowManager.IsDatabaseReadyAndIsAgentRunning();
            commandBarButton.Visible = true;
            commandBarButton.Style = MsoButtonStyle.msoButtonIconAndCaption;
            commandBarButton.Click += clickMethod;

            ImageConverter.SetPictureAsButtonFace(commandBarButton, jalsaRen.Resources.ResourceManager.Instance.GetIconAsBitmap(iconName, IconSizes.Size16));
            return commandBarButton;
        }

        /// <summary>
        /// The enabled state applies to any control. The pressed state is set only when the control
        /// is a CommandBarButton; for any other control the method returns after setting Enabled.
        /// </summary>
        protected void UpdateGdprButtonFlag(ItemBase item, CommandBarControl button)
        {
            if (button == null) return;
            button.Enabled = GtdBarControlsHelper.IsGtdButtonEnabled(ItemStore, item.ToEnumerable(), button.Tag);
            CommandBarButton barButton = button as CommandBarButton;
            if (barButton == null) return;
            barButton.State = GtdBarControlsHelper.IsGtdButtonPressed(
                ItemStore, item.ToEnumerable(), button.Tag) ? MsoButtonState.msoButtonDown : MsoButtonState.msoButtonUp;
        }

        #endregion

        /// <summary>
        /// Parameterless delegate type for item refresh callbacks.
        /// </summary>
        protected delegate void ItemRefreshDelegate();

        /// <summary>
        /// Only the "Journal" and "Documents" folders have a helper. Any other folder name throws
        /// NotImplementedException.
        /// </summary>
        protected jalsaRen.Core.Data.ItemIdentificator GetSuperiorItemIdentificator(Guid parentItemGuid, string folderName)
        {
            switch (folderName)
            {
                case "Journal":
                    return new jalsaRen.Core.Data.Helpers.JournalHelper(formManager.ItemStore).GetSuperiorItem(parentItemGuid);
                case "Documents":
                    return new jalsaRen.Core.Data.Helpers.DocumentsHelper(formManager.ItemStore).GetSuperiorItem(parentItemGuid);
                default:
                    throw new NotImplementedException("Unknown folder name '" + folderName + "'");
            }
        }

        /// <summary>
        /// Each call adds another AfterSaved handler. The sender is cast to WindowWrapperBase,
        /// which matches FireAfterSavedEvent passing this. If the parent item's form is open, the
        /// helper works through that form; otherwise it creates the relation to the parent directly
        /// in the store.
        /// </summary>
        protected void OnNewItemLinkedBeingCreated(Guid parentItemIdentifier, string parentItemFolderName, string relationType)
        {
            AfterSaved += (sender, e) =>
            {
                var windowWrapper = (WindowWrapperBase)sender;


                var form = formManager.GetOpenedFormByItemGuid(parentItemIdentifier);
                if (form != null)
                {
                    jalsaRen.Core.GUI.Helpers.LinkWithNewOutlookItemHelper.OnAfterNewLinkedItemSave(
                        formManager.ItemStore, windowWrapper, form, relationType);
                }
                else
                {
                    jalsaRen.Core.GUI.Helpers.LinkWithNewOutlookItemHelper.CreateRelationToParentItem(
                        formManager.ItemStore, windowWrapper, parentItemIdentifier, parentItemFolderName, relationType);
                }
                
            };
        }

        /// <summary>
        /// These two methods raise the events with the caller's sender unchanged.
        /// </summary>
        public void OnAfterLinkWithNew(object sender, jalsaRen.Core.GUI.EventArgs.LinkEventArgs args)
        {
            AfterLinkWithNew?.Invoke(sender, args);
        }

        public void OnLinkWithFinished(object sender, jalsaRen.Core.GUI.EventArgs.LinkEventArgs args)
        {
            LinkWithFinished?.Invoke(sender, args);
        }

        #region IDataItemContainer Members


        /// <summary>
        /// Throws on every call.
        /// </summary>
        public void ActivateTab(string folderName, Dictionary<string, DevExpress.XtraGrid.Columns.ColumnFilterInfo> columnsFilters = null)
        {
            throw new NotImplementedException();
        }

        #endregion
        #region IResourcesProvider implementation

        /// <summary>
        /// Returns the named icon as a 16-pixel bitmap.
        /// </summary>
        public object GetSystemResource(string resourceName)
        {
            return jalsaRen.Resources.ResourceManager.Instance.GetIconAsBitmap(resourceName, jalsaRen.Resources.IconSizes.Size16);
        }

        #endregion

        #region IDataItemContainer implementation

        /// <summary>
        /// Reads go through GetFieldValue. Writes always throw.
        /// </summary>
        public object this[string fieldNameOrPermissionKey]
        {
            get
            {
                return GetFieldValue(fieldNameOrPermissionKey);
            }
            set { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Three cases are checked in order. "Private" compares the live Outlook item's sensitivity
        /// with olPrivate. A key that maps to a relation permission for this folder returns an
        /// identificator for the selection of the first relation control with that key, or null
        /// when there is no such control or no selection. Any other name is read from DataItem,
        /// which is loaded from the store on each access.
        /// </summary>
        private object GetFieldValue(string fieldNameOrPermissionKey)
        {
            if (fieldNameOrPermissionKey == "Private")
            {
                using (var ol = GetItemBase())
                {
                    return ol.Sensitivity == Microsoft.Office.Interop.Outlook.OlSensitivity.olPrivate;
                }
            }

            if (jalsaRen.Core.Data.RelationTypeToPermissionKeyMappings.CheckPermissionKeyPresence(FolderName, fieldNameOrPermissionKey))
            {
                var ctrl = jalsaRen.Core.GUI.Helpers.DataItemContainerHelper.GetRelationControls<jalsaRen.Core.GUI.Interfaces.IRelationControlBase>(this)
                    .FirstOrDefault(x => ((jalsaRen.Core.GUI.Interfaces.IPermissionEnabledControlBase)x).PermissionKey == fieldNameOrPermissionKey);

                if (ctrl == null || !ctrl.SelectedItemGuid.HasValue)
                    return null;

                return new jalsaRen.Core.Data.ItemIdentificator(ctrl.SelectedItemGuid.Value, ctrl.SelectedItemFolderName);
            }
            return DataItem[fieldNameOrPermissionKey];
        }

        #endregion

    }
}
