using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;

using jalsaRen.Core.Data;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Common.Dialogs;
using jalsaRen.Core.Office.Controllers;
using jalsaRen.Core.Office.Controllers.Base;
using jalsaRen.Core.Office.Interop;
using jalsaRen.Core.Office.Interop.Ribbon;
using jalsaRen.Core.Office.ItemManagers;
using jalsaRen.Core.Office.Wrappers;
using jalsaRen.Core.Remoting;
using jalsaRen.Core.Synchronization;
using jalsaRen.Resources;

using OutlookMailItem = jalsaRen.Core.OutlookAccess.MailItem;
using OutlookInspector = jalsaRen.Core.OutlookAccess.Inspector;
using OutlookItemBase = jalsaRen.Core.OutlookAccess.ItemBase;
using OutlookExtensions = jalsaRen.Core.OutlookAccess.Extensions;
using Selection = jalsaRen.Core.OutlookAccess.Selection;
using IRibbonUI = jalsaRen.Core.Office.Interop.Ribbon.IRibbonUI;
using _FormRegion = jalsaRen.Core.Office.Interop._FormRegion;
using ErrorForm = jalsaRen.Core.GUI.Forms.ErrorForm;
using Exception = System.Exception;
using jalsaRen.Core.OutlookAccess;
using jalsaRen.Core.OutlookAccess.Extensions;
using jalsaRen.Core.OutlookAccess.Interfaces;
using jalsaRen.Core.GUI.Common;


namespace jalsaRen.Core.Office.Base
{
	[ComVisible(false)]
	public abstract partial class ConnectBase : DisposableObject
    {
        #region Constants
        protected const string GTD_CATEGORIZE_BUTTON = "GTD_Categorize";
        protected const string GTD_TODAY_BUTTON = "GTD_Today";
        protected const string GTD_TOMORROW_BUTTON = "GTD_Tomorrow";
        protected const string GTD_CUSTOM_BUTTON = "GTD_Custom";
		#endregion

		#region Delegates
		public delegate void NewInspectorDelegate(Microsoft.Office.Interop.Outlook.Inspector inspector);
		#endregion

		#region Fields

		/// <summary>
		/// Outlook Application object.
		/// </summary>
		protected jalsaRen.Core.OutlookAccess.Application outlookApplication;

		/// <summary>
		/// Main explorer window instance, if launched from the command prompt the instance might be null.
		/// </summary>
		private Explorer mainExplorer;

		/// <summary>
		/// Collection of available command bar controls.
		/// </summary>
		protected CommandBars commandBars;

		/// <summary>
		/// Specifies whether the changes of command bars should be ignored, true to ignore; otherwise, false.
		/// </summary>
		private bool ignoreCommandBarsChanges;

		/// <summary>
		/// Value of ignoreCommandBarsChanges before the context menu started to be changed.
		/// </summary>
		private bool previousIgnoreCommandBarsChanges;

		/// <summary>
		/// Specifies whether the customization protection of the context menu was removed while changing it.
		/// </summary>
		private bool contextMenuProtectionEnabled;

		/// <summary>
		/// Manager of the attached Outlook windows.
		/// </summary>
		private OutlookWindowsManager windowsManager;

		/// <summary>
		/// Manager of the Outlook items.
		/// </summary>
		private ItemManagerBase itemManager;

		/// <summary>
		/// Manager of the forms.
		/// </summary>
		private FormManager formManager;
		#endregion

		#region Consts

		/// <summary>
		/// Timeout (in milliseconds) for attaching new window (inspector).
		/// </summary>
		private const int INSPECTOR_ATTACH_TIMEOUT = 30000;
		#endregion

		#region Constructors

		/// <summary>
		/// Creates a new instance of the ConnectBase object.
		/// </summary>
		/// <param name="application">Outlook Application object.</param>
		/// <param name="mainExplorer">Main explorer window instance.</param>
		public ConnectBase(jalsaRen.Core.OutlookAccess.Application application, Microsoft.Office.Interop.Outlook.Explorer mainExplorer)
		{
			this.outlookApplication = application;
			this.mainExplorer = mainExplorer;
            // Strips the first two characters of the enum name, so ItemType olMailItem gives
            // "MailItem"; InvokeNewInspector compares this against inspector.ItemTypeName.
            ItemTypeName = ItemType.ToString().Substring(2);
		}
		#endregion

		#region Internal Window logic

        /// <summary>
        /// Gets a type of the item.
        /// </summary>
        /// <value>
        /// A type of the item.
        /// </value>
        protected abstract OlItemType ItemType { get; }

        /// <summary>
        /// Gets the name of the item type (without the "ol" prefix).
        /// </summary>
        public string ItemTypeName { get; }

        protected abstract string ContextMenuPrefix { get; }

        protected abstract WindowWrapperBase CreateWindow(OutlookInspector inspector, ItemManagerBase itemManager, FormManager formManager, AttachControllerBase attachController);

        public bool IsWrapperLoaded(OutlookInspector inspector)
        {
            if (windowsManager == null)
                return false;
            if (windowsManager.Get(inspector) == null)
                return false;

            return true;
        }

        /// <summary>
        /// Forwards item from the ItemAdd event handler to the ItemManager.
        /// </summary>
        /// <param name="item"></param>
        public void OnDeletedItemsItemAdd(OutlookItemBase item)
        {
            if (itemManager != null)
                itemManager.OnDeletedItemsItemAdd(item);
        }

        /// <summary>
        /// Subscribes to Outlook application's events
        /// </summary>
		public void OnStartupCompleted()
		{
                // subscribe to events
                InitializeContextMenuSupport();

                // initialize the outlook windows manager
                windowsManager = new OutlookWindowsManager(outlookApplication);

                // initialize manager objects
                formManager = FormManager.Instance;

                // Created after windowsManager because the item manager receives that instance;
                // both must exist before eStartupCompleted is set.
                itemManager = CreateItemManager(outlookApplication, windowsManager);

                // signalize that startup has now been completed
                eStartupCompleted.Set();
        }

        protected abstract ItemManagerBase CreateItemManager(jalsaRen.Core.OutlookAccess.Application outlookApplication, OutlookWindowsManager windowManager);

        /// <summary>
        /// Window wrappers are disposed before the item manager, and command bars are released
        /// before the context menu buttons are dropped.
        /// </summary>
        protected override void Dispose(bool disposing)
		{
			if (!Disposed)
			{
				if (disposing)
				{

					// dispose objects
					if (windowsManager != null)
					{
						windowsManager.Dispose();
						windowsManager = null;
                    }

					if (itemManager != null)
					{
						itemManager.Dispose();
						itemManager = null;
					}


                    // dispose Outlook commandBars
					if (commandBars != null)
					{
						InteropUtils.ReleaseComObject(commandBars);
						commandBars = null;
					}

                    // Runs even when commandBars was null, because buttons added through
                    // ItemContextMenuDisplay are tracked in contextMenuButtons and not through
                    // commandBars.
                    DisposeContextMenu();
                }
            }
            base.Dispose(disposing);
        }

        public abstract string GetCustomUI(string RibbonID);

        protected IRibbonUI ribbonUI;

        public abstract void RibbonOnLoad(IRibbonUI ribbon);

        public abstract string GetInspectorLabel(OutlookInspector inspector, string tag);
        public abstract string GetSupertip(string tag);
        public abstract bool? GetPressed(OutlookInspector inspector, string tag);
        public abstract bool? GetMenuPressed(Selection selection, string tag);

        public abstract bool? GetEnabled(OutlookInspector inspector, string tag);

        public abstract bool? GetMenuEnabled(Selection selection, string tag);
        
        public abstract string GetMenuLabel(string tag);

        public abstract bool? GetVisible(OutlookInspector inspector, string tag);

        public abstract bool? GetMenuVisible(string tag, Selection selection);

        public abstract bool? GetGdprSeparatorVisible(OutlookInspector inspector);

        public abstract System.Drawing.Image GetImage(string tag);
        public abstract void RibbonOnAction(OutlookInspector inspector, string tag, bool pressed = false);
        public abstract void RibbonOnMenuAction(Selection selection, string tag, bool pressed = false);

        public void InvokeNewInspector(OutlookInspector inspector)
        {
            // A zero timeout only polls the event, so a call made during startup returns at once
            // instead of blocking the Outlook thread.
            if (!eStartupCompleted.WaitOne(0, false))
                return; // skip when the infrastructure has not yet been initialized fully

            // Waits up to INSPECTOR_ATTACH_TIMEOUT (30000 ms) for the remote server; if it is not
            // alive, no wrapper is attached.
            if (!RemoteObjectCaller.IsRemoteServerAlive(INSPECTOR_ATTACH_TIMEOUT))
                return;

            // Each ConnectBase subclass handles one item type, so inspectors for other types are
            // left to the other subclasses.
            if (inspector.ItemTypeName != ItemTypeName)
                return;

            OnNewInspector(inspector);
        }

        protected virtual void OnNewInspector(OutlookInspector inspector)
        {
            // Only Outlook 2007 and older attach by subclassing the inspector
            // handle; any other version type attaches nothing here.
            if (outlookApplication.OutlookVersionType > OfficeVersionType.Office2007)
                return;
            AttachWindow(inspector, new AfxWndWAttachController(inspector.Handle));
        }

        /// <summary>
		/// Attaches to the window of the specified form region.
		/// </summary>
        /// <param name="formRegion">Outlook form region.</param>
        /// <param name="attachController">A helper object to do all the low-level attaching.</param>
        /// <returns>The attached window object, null if the window could not be attached.</returns>
        public WindowWrapperBase AttachToFormRegion(_FormRegion formRegion, FormRegionAttachController attachController)
        {
            if (!eStartupCompleted.WaitOne(0, false))
            {
                Logger.LogDebug("Unable to attach to FormRegion because startup has not yet been completed");
                return null; // skip when the infrastructure has not yet been initialized fully
            }

            if (!RemoteObjectCaller.IsRemoteServerAlive(INSPECTOR_ATTACH_TIMEOUT))
            {
                Logger.LogDebug("Unable to attach to FormRegion because remoting has not yet been initialized");
                return null;
            }

            // The inspector wrapper is disposed when this block ends, but the attached window
            // wrapper that is returned outlives it.
            using (OutlookInspector inspector = new OutlookInspector(outlookApplication, formRegion.Inspector))
            {
                WindowWrapperBase windowWrapper;

                AttachWindow(inspector, attachController, out windowWrapper);
                return windowWrapper;
            }
        }

		/// <summary>
		/// Attaches to the existing or creates new window.
		/// </summary>
		/// <param name="inspector">Outlook Inspector instance.</param>
		/// <param name="attachController">A helper object to do all the low-level attaching.</param>
		protected internal void AttachWindow(OutlookInspector inspector, AttachControllerBase attachController)
		{
			WindowWrapperBase windowWrapper;
            AttachWindow(inspector, attachController, out windowWrapper);
		}

        /// <summary>
        /// Returns without throwing when startup, database structure, account or item checks fail;
        /// windowWrapper stays null in those cases and also when an exception is logged.
        /// </summary>
        protected internal void AttachWindow(OutlookInspector inspector, AttachControllerBase attachController, out WindowWrapperBase windowWrapper)
        {
            if (inspector == null)
                throw new ArgumentNullException("inspector");

            if (attachController == null)
                throw new ArgumentNullException("attachController");

            windowWrapper = null;
            try
            {
                Logger.LogDebug("AttachWindow called");

                if (!eStartupCompleted.WaitOne(0, false))
                {
                    Logger.LogDebug("Unable to attach window because startup has not yet completed");
                    return; // infrastructure is not yet fully initialized
                }

                if (!ApplicationSettings.IsDatabaseStructureReady)
                {
                    Logger.LogDebug("Unable to attach window because database structure is not ready");
                    return; // possibly wrong user databse
                }

                if (string.IsNullOrEmpty(outlookApplication.CurrentUserAddress))
                {
                    Logger.LogDebug("Unable to attach window because there is no account in Outlook");
                    return;
                }

                // get wrapper for inspected item
                using (OutlookItemBase item = inspector.GetCurrentItem())
                {
                    if (item == null)
                    {
                        Logger.LogWarning(String.Format("Unable to get wrapper for item '{0}'",
                                                        inspector.ItemTypeName));
                        return;
                    }

                    // Items whose BillingInformation is not a valid GUID are left without a panel.
                    if (!item.CheckItemGuidIsValid())
                    {
                        Logger.LogDebug("Unable to attach window because BillingInformation is not valid GUID");
                        return;
                    }

                    // get window wrapper
                    WindowWrapperBase window = GetWindow(inspector, item, itemManager, formManager, attachController);
                    if (window == null)
                    {
                        Logger.LogDebug("Unable to attach window because no window has been created");
                        return; // window wrapper could not be created (e.g. unknown item type)
                    }

                    bool panelAttached = false;
                    // A handle seen for the first time is registered and gets its events hooked
                    // once; a known handle keeps its earlier subscriptions, so handlers are not
                    // added twice.
                    if (!windowsManager.Contains(window.WindowHandle))
                    {
                        windowsManager.Add(window);
                        window.WindowUpdate += wnd_WindowUpdate;
                        window.WrapperDestroy += windowsManager.OnWrapperDestroy;
                    }
                    else if (window.IsPanelAttached())
                    {
                        panelAttached = true;
                        // An existing panel is moved to the newly subclassed window instead of
                        // being rebuilt, so only initial values get reloaded further down.
                        window.AssignPanelToNewWindow(attachController.SubclassedWindowHandle);
                        Logger.LogDebug(String.Format("Assigning panel to new window '{0}'",
                                                      attachController.SubclassedWindowHandle));
                    }

                    // initialize in current context
                    if (!window.Initialize(item))
                    {
                        Logger.LogDebug("Unable to attach window because window has not been initialized");
                        return;
                    }

                    // Set only after Initialize succeeds, so callers never receive a wrapper that
                    // failed to initialize.
                    windowWrapper = window;

                    if (!panelAttached)
                        window.BuildControls(inspector);
                    else
                        window.LoadInitialValues(inspector);

                    window.InternalUpdateWindow(item);
                    window.InvalidateOutlookWindow();
                }
            }
            catch (Exception ex)
            {
                ErrorForm.DumpException(null, "Failed to create new Outlook window wrapper", ex);
            }
            finally
            {
                // Forces collection and finalizers after each attach so that COM references from
                // the temporary item and inspector wrappers are released.
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
        }

        protected virtual WindowWrapperBase GetWindow(OutlookInspector inspector, OutlookItemBase item, ItemManagerBase itemManager, FormManager formManager, AttachControllerBase attachController)
        {
            // check for pre-created window
            IntPtr windowHandle = inspector.Handle;
            // A zero handle skips the lookup and always creates a new wrapper.
            if (windowHandle != IntPtr.Zero && windowsManager.Contains(windowHandle))
                return windowsManager.Get(windowHandle);

            return CreateWindow(inspector, itemManager, formManager, attachController);
        }
        #endregion


        #region Subclassed Window Handlers
        protected abstract void wnd_WindowUpdate(object sender, EventArgs e);
        #endregion


        #region ContextMenu support

        /// <summary>
        /// Associates context menu button tag with button itself, key is button tag.
        /// </summary>
        protected readonly Dictionary<string, CommandBarButton> contextMenuButtons = new Dictionary<string, CommandBarButton>(4);

		/// <summary>
		/// Helps to build navigation buttons in the context menu.
		/// </summary>
		protected NavigationControlsBuilder navigationControlsBuilder = new NavigationControlsBuilder(false);

        public abstract void CreateContextMenu(CommandBar commandBar, Selection selection);

        /// <summary>
        /// Reacts to the menu item click.
        /// </summary>
        /// <param name="buttonIdentifier">The custom action identifier (button name for example).</param>
        /// <param name="selection" >The selection instance.</param>
        public abstract void ContextMenuButton_Click(string buttonIdentifier, Selection selection);

        /// <summary>
        /// Stays unset until OnStartupCompleted finishes, and is never reset, so attach and
        /// inspector calls made earlier are dropped instead of queued.
        /// </summary>
        ManualResetEvent eStartupCompleted = new ManualResetEvent(false);

        /// <summary>
        /// Sets events for the context menu support.
        /// </summary>
        private void InitializeContextMenuSupport()
        {
            // in Outlook 2007 we have not the BeforeContextMenuShow event, so
            // we need to hack a little bit and hook Outlook's commandBars.OnUpdate
            if (outlookApplication.OutlookVersionType <= OfficeVersionType.Office2007)
            {
                // The OnUpdate path rebuilds the menu from the current folder's selection, while
                // Outlook14 gets the selection passed in with the event.
                BindOnUpdateEvent();
            }
            // up from Outlook 2010 the event BeforeContextMenuShow is fired when Outlook's context menu (command bars) are refreshed
            else if (outlookApplication.OutlookVersionType >= OfficeVersionType.Office2010)
            {
                BindItemContextMenuDisplayEvent();
            }
        }

        /// <summary>
        /// Handler of the commandBars.OnUpdate event. Thanks to this event it's possible to know
        /// when that context menu (command bars) are refreshed.
        /// </summary>
        private void CommandBars_OnUpdate()
        {
            try
            {
                // Compares enum names as strings because the folder type and ItemType can come
                // from different enum types.
                if (outlookApplication.GetCurrentFolderDefaultItemType().ToString() != ItemType.ToString())
                    return; // this is not out Item type 

                // ChangingBar sets this flag while the menu is rebuilt, so an OnUpdate raised by
                // our own edits returns early instead of recursing.
                if (ignoreCommandBarsChanges)
                    return; // this is already in progress

                CommandBar contextMenu = null;
                try
                {
                    // Looked up by the bar name "Context Menu"; a missing bar or a
                    // TargetInvocationException leaves it null, and the update is skipped.
                    contextMenu = commandBars.Cast<CommandBar>().FirstOrDefault(x => x.Name == "Context Menu");
                }
                catch (TargetInvocationException) // PROFESSIONAL-309: sometimes property CommandBars.Item invokes this exception
                {
                }

                if (contextMenu == null)
                    return; // no context menu found

                using (Selection selection = outlookApplication.GetSelection())
                {
                    if (selection == null)
                        return; // no selected item(s)

                    // destroy custom controls
                    ChangingBar(contextMenu, false);

                    try
                    {
                        // recreate custom controls
                        CreateContextMenu(contextMenu, selection);
                    }
                    finally
                    {
                        // ok, release changing
                        ChangingBar(contextMenu, true);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogError("Unhandled exception in the CommandBars_OnUpdate method", ex);
            }
        }

        /// <summary>
        /// Occurs before the Outlook's context menu with available options for the selected element is to be shown
        /// </summary>
        /// <param name="commandBar">Command bar to be extended.</param>
        /// <param name="selection">Current selection object.</param>
        private void ContextMenu_Display(CommandBar commandBar, Microsoft.Office.Interop.Outlook.Selection selection)
        {
            Explorer explorer = null;
            try
            {
                // we need to find folder with the right item type to prevent commands to be added to command bars
                // that do not have the tag property (eg reading pane)
                explorer = outlookApplication.GetActiveExplorer();
                if (explorer == null)
                    return;
                if (explorer.CurrentFolder.DefaultItemType.ToString() != ItemType.ToString())
                    return; // this is not out Item type

                // because this event is determined each time the context menu is about to be shown
                DisposeContextMenu();

                using (Selection extendedSelection = new Selection(outlookApplication, selection))
                {
                    CreateContextMenu(commandBar, extendedSelection);
                }
            }
            catch (Exception ex)
            {
                Logger.LogError("Unhandled exception in ContextMenu_Display", ex);
            }
            finally
            {
                // Releases the explorer in finally, which runs on every early return and on
                // failures too.
                InteropUtils.ReleaseComObject(explorer);
            }
        }

        /// <summary>
        /// Disposes the context menu.
        /// </summary>
        private void DisposeContextMenu()
        {
            // DisposeContextMenuButton is called without removal so the dictionary is not changed
            // during the loop; Clear empties it afterwards.
            foreach (string tag in contextMenuButtons.Keys)
                DisposeContextMenuButton(tag);
            contextMenuButtons.Clear();
        }

        /// <summary>
        /// Disposes the specific context menu button.
        /// </summary>
        /// <param name="tag">The context menu button tag.</param>
        /// <param name="removeFromCollection">Specifies whether to remove the button from the buttons collection, true to remove it; otherwise, false.</param>
        private void DisposeContextMenuButton(string tag, bool removeFromCollection = false)
        {
            CommandBarButton button;
            if (!contextMenuButtons.TryGetValue(tag, out button))
                return;

            if (button != null)
            {
                InteropUtils.ReleaseComObject(button);
            }

            if (removeFromCollection)
                contextMenuButtons.Remove(tag);
        }

        /// <summary>
        /// Binds ItemContextMenuDisplay event.
        /// </summary>
        /// <remarks>Unfortunately, the event must be bound through the reflection engine because
        /// the event is not available in previous Outlook versions (like 2007, which is still supported).</remarks>
        private void BindItemContextMenuDisplayEvent()
        {
            // Bound by name through reflection, so on an application type without this event
            // BindOutlookEvent quietly binds nothing.
            BindOutlookEvent(outlookApplication.WrapperInstance, "ItemContextMenuDisplay", "ContextMenu_Display");
        }

        /// <summary>
        /// Binds event handler to the specified Outlook event.
        /// </summary>
        /// <param name="application">The target Outlook application object.</param>
        /// <param name="eventName">The name of the event to be bound.</param>
        /// <param name="handler">The name of the event handler to be called.</param>
        private void BindOutlookEvent(Microsoft.Office.Interop.Outlook.Application application, string eventName, string handler)
        {
            // The event is looked up on the wrapper's type, and the handler is added to the
            // application argument; both are the same object when called from
            // BindItemContextMenuDisplayEvent.
            EventInfo ev = this.outlookApplication.WrapperInstance.GetType().GetEvent(eventName);

            if (ev == null)
                return;

            Type eventHandlerType = ev.EventHandlerType;
            // The handler must be a private instance method of ConnectBase whose signature matches
            // the event delegate, or CreateDelegate throws.
            MethodInfo mi = typeof(ConnectBase).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance);

            Delegate del = Delegate.CreateDelegate(eventHandlerType, this, mi);
            MethodInfo addHandler = ev.GetAddMethod();
            var mde = new object[1] { del };
            addHandler.Invoke(application, mde);
        }

        /// <summary>
        /// Menu item click handler.
        /// </summary>
        /// <param name="commandBarButton">Clicked command button.</param>
        /// <param name="CancelDefault">Specifies whether the Outlook default action should be executed, true to cancel; otherwise, false.</param>
        private void OnContextMenuButton_Click(CommandBarButton commandBarButton, ref bool CancelDefault)
        {
            try
            {
                using (Selection selection = outlookApplication.GetSelection())
                {
                    if (selection == null)
                        return; // no selection, do nothing
                    
                    ContextMenuButton_Click(GetTagEnd(commandBarButton.Tag), selection);
                }
            }
            catch (Exception ex)
            {
                Logger.LogError("Unhandled exception in the OnContextMenuButton_Click method", ex);
            }
        }

        private string GetTagEnd(string tag)
        {
            // Keeps the text after the last dot, so "Prefix.GTD_Today" gives "GTD_Today"; a tag
            // without a dot comes back whole.
            return tag.Substring(tag.LastIndexOf('.') + 1);
        }

        #endregion

        #region Context Menu

        /// <summary>
        /// Disables changing of the specified context menu bar.
        /// </summary>
        /// <param name="contextMenu">The context menu to be changed.</param>
        /// <param name="restore">Indicates whether to close (false) or restore (true) the change process.</param>
        private void ChangingBar(CommandBar contextMenu, bool restore)
        {
            if (restore)
            {
                // Restores the saved flag instead of clearing it, so a nested change keeps
                // ignoring updates until the outer one finishes.
                ignoreCommandBarsChanges = previousIgnoreCommandBarsChanges;
                if (contextMenuProtectionEnabled)
                {
                    contextMenu.Protection |= MsoBarProtection.msoBarNoCustomize;
                }
            }
            else
            {
                previousIgnoreCommandBarsChanges = ignoreCommandBarsChanges;
                ignoreCommandBarsChanges = true;

                // Records whether msoBarNoCustomize was set, so the restore step only adds back
                // protection that was there before.
                contextMenuProtectionEnabled = (contextMenu.Protection & MsoBarProtection.msoBarNoCustomize) == MsoBarProtection.msoBarNoCustomize;
                if (contextMenuProtectionEnabled)
                {
                    contextMenu.Protection &= ~MsoBarProtection.msoBarNoCustomize;
                }
            }
        }
        #endregion
        
        #region Helper methods

		/// <summary>
		/// Executes the specified action.
		/// </summary>
		/// <param name="inspector">Inspector.</param>
		/// <param name="action">The action to execute.</param>
        public object ExecuteAction(OutlookInspector inspector, jalsaRenActions action)
		{
			return ExecuteAction(inspector, action, null);
		}

		/// <summary>
		/// Executes the specified action.
		/// </summary>
		/// <param name="inspector">Inspector.</param>
		/// <param name="action">The action to execute.</param>
		/// <param name="parameters">The parameters.</param>
        public object ExecuteAction(OutlookInspector inspector, jalsaRenActions action, Hashtable parameters)
		{
			if (windowsManager == null)
				return null;

			return windowsManager.ExecuteUIAction(inspector, action, parameters);
		}

        protected bool CanImportSelectedEmailItems(Selection selection)
        {
            // Returns false when the database is not ready or the agent is not running, as well as
            // for an empty selection or any unsent or non-importable mail.
            if (!WindowManager.IsDatabaseReadyAndIsAgentRunning())
                return false;

            ItemBaseCollection<OutlookMailItem> items = selection.GetItems<OutlookMailItem>();

            if (items.IsEmpty())
                return false;

            foreach (var item in items)
            {
                if (!item.Sent)
                    return false;
                if (!item.CanImport(FormManager.Instance.PermissionsManager))
                    return false;
            }

            return true;
        }
        #endregion
    }
}
