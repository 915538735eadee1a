/*
 * Hosts a grid view that gets its rows by raising ProvideData, keeps them current through a
 * change-check timer, and lets the user save, pick and reset named layouts ("user views") from a
 * navigator menu. InitializeDataGrid has to run before columns are created or data is loaded,
 * because it sets the item store, the settings provider and the background loader that the fill
 * paths use. Refreshes go through FillGrid. Client mode loads in the background and merges
 * overlapping requests through reloadDataPending, while server mode refreshes the existing data
 * controller in place. The name and type of the view in use are written to registry settings, and
 * ViewSelectionChanged keeps the menu's check marks and currentUserViewButton in step with them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Container;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using jalsaRen.Core;
using jalsaRen.Core.Data;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Events;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.Base.Filtering;
using jalsaRen.Core.GUI.Bars.Menu;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Common.Dialogs;
using jalsaRen.Core.GUI.Controls;
using jalsaRen.Core.GUI.Data;
using jalsaRen.Core.GUI.Dialogs;
using jalsaRen.Core.GUI.Enums;
using jalsaRen.Core.GUI.EventArgs;
using jalsaRen.Core.GUI.Grid.Helpers;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.GUI.SettingsProviders;
using jalsaRen.Core.Helpers;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Licence;
using jalsaRen.Core.Licence.Enumerations;
using jalsaRen.Core.Licence.Restrictions;
using jalsaRen.Core.Threading;
using jalsaRen.Core.Xml.TableDefinition;
using jalsaRen.Resources;

namespace jalsaRen.Core.GUI.Grid
{
    /// <summary>
    /// jalsaRenDataGrid
    /// </summary>
    public class jalsaRenDataGrid : GridControlBase
    {
        /// <summary>
        /// Defines the delegate used for making possible to request a UserViewName
        /// </summary>
        /// <returns></returns>
        public delegate TableView UserViewNameEventHandler();

        /// <summary>
        /// Detects newly created in-place editors and reports them through the owning grid's
        /// EditorCreated event. CreateHelper installs it as the grid's editor container helper.
        /// </summary>
        private class jalsaRenGridEditorContainerHelper : GridEditorContainerHelper
        {
            #region Constructors

            /// <summary>
            /// The owner is kept only so that EditorCreated can be raised on it with the grid as
            /// sender.
            /// </summary>
            public jalsaRenGridEditorContainerHelper(jalsaRenDataGrid owner) : base(owner)
            {
                if (owner == null) throw new ArgumentNullException("owner");
                this.dataGrid = owner;
            }
            #endregion

            #region Methods

            public override BaseEdit GetEditor(RepositoryItem item)
            {
                // The base may hand back an editor it already holds, so the only sign of a new
                // editor is growth of Editors. For example, a count of 3 before and 4 after raises
                // the event, while 3 and 3 means a reused editor and no event.
                int editorsCountBeforeCreating = Editors.Count;
                var editor = base.GetEditor(item);
                bool editorCreated = Editors.Count != editorsCountBeforeCreating;
                if (editorCreated)
                {
                    OnEditorCreated(editor);
                }

                return editor;
            }

            protected void OnEditorCreated(BaseEdit edit)
            {
                dataGrid.EditorCreated?.Invoke(dataGrid, new GenericEventArgs<BaseEdit>(edit));
            }
            #endregion

            #region Fields

            private jalsaRenDataGrid dataGrid;
            #endregion
        }

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="jalsaRenDataGrid"/> class.
        /// </summary>
        public jalsaRenDataGrid()
        {
            // The timer gets this container at construction, and Dispose stops and disposes the
            // timer before disposing the container.
            InitializeComponent();

            components = new Container();
            // Change checking starts enabled, which matches AutoRefresh's default of true, since
            // AutoRefresh reads and writes this same flag.
            timer = new RefreshCheckTimer(components)
            {
                EnableChangesChecking = true // with default properties
            };

            timer.DataChanged += timer_DataChanged;
        }

        /// <summary>
        /// Must be called once before CreateColumns or FillGrid. It wires column show/hide to
        /// format-rule enabling and layout changes to latest-view persistence, then sets up the
        /// navigator texts and the user-views button.
        /// </summary>
        public void InitializeDataGrid(IUserLicenseLocalItemStore itemStore)
        {
            GridView.ColumnActionEvent += OnColumnShownOrHidden;
            GridView.CurrentLayoutChanged += OnCurrentLayoutChanged;
            ItemStore = itemStore;
            UserSettingsProvider = new UserSettings(itemStore);
            dataLoader = new GuiBackgroundTask<object>(itemStore);

            // The user-views button is taken to be the last navigator button. It shows only when
            // the parent FolderGridBase supports user views and the visual style is Modern, and it
            // is checked again on each VisualStyleChanged.
            if (IsUsersViewSupported)
            {
                var usersViewButton = EmbeddedNavigator.Buttons.ButtonCollection[EmbeddedNavigator.Buttons.ButtonCollection.Count - 1];
                usersViewButton.ImageIndex = 12;
                usersViewButton.Hint = this.GetResourceString("UserViewButton_Hint");

                SetUsersViewButtonVisibility();
                GridView.VisualStyleChanged += (sender, e) => { SetUsersViewButtonVisibility(); }; 

                void SetUsersViewButtonVisibility() => usersViewButton.Visible = ApplicationSettings.ApplicationVisualStyle == ApplicationVisualStyle.Modern; 
            }
            else
            {
                // Without user-view support the same last button is hidden for good, since no
                // style change handler is attached.
                EmbeddedNavigator.Buttons.ButtonCollection[EmbeddedNavigator.Buttons.ButtonCollection.Count - 1].Visible = false;
            }

            EmbeddedNavigator.TextStringFormat = this.GetResourceString("GridNavigatorText");
            EmbeddedNavigator.Buttons.First.Hint = this.GetResourceString("FirstRecord");
            EmbeddedNavigator.Buttons.Prev.Hint  = this.GetResourceString("PrevRecord");
            EmbeddedNavigator.Buttons.Next.Hint  = this.GetResourceString("NextRecord");
            EmbeddedNavigator.Buttons.Last.Hint  = this.GetResourceString("LastRecord");

            GridView.NewItemRowText = this.GetResourceString("NEW_ITEM_ROW_TEXT");
        }

        /// <summary>
        /// After a layout change, a named view that is in use is recorded as the latest view with
        /// its unsaved-changes flag set. With no named view, an empty system-view entry without
        /// that flag is recorded instead.
        /// </summary>
        private void OnCurrentLayoutChanged(object sender, System.EventArgs e)
        {
            GridView.TryGetLatestViewName(out string name, out GridViewType viewType, out bool _);
            if (!string.IsNullOrEmpty(name))
            {
                SetLatestViewSetting(name, viewType, true);
            }
            else
            {
                SetLatestViewSetting(string.Empty, GridViewType.SystemViews);
            }
        }

        /// <summary>
        /// Writes three values under the registry key built from the layout path: the view name, a
        /// 0/1 unsaved-changes flag, and the view type as an integer. It then raises
        /// ViewSelectionChanged with the same three values. For example, saving a shared view
        /// "Sales" stores "Sales", 0 and (int)SharedUserViews, and then tells the menu to check
        /// that view.
        /// </summary>
        private void SetLatestViewSetting(string viewName, GridViewType viewType, bool isChanged = false)
        {
            string registryRelativePath = RegistrySettings.GetFullRegistryKey(GridView.GetLayoutPath(true));
            string oldViewName = RegistrySettings.GetStringUserSetting("LatestView", null, registryRelativePath);
            int oldViewType = RegistrySettings.GetDWordUserSetting("LatestViewType", 0, registryRelativePath);
            RegistrySettings.SaveUserSetting("LatestView", viewName, registryRelativePath);
            RegistrySettings.SaveUserSetting("LatestViewHasUnsavedChanges", isChanged ? 1 : 0, registryRelativePath);
            RegistrySettings.SaveUserSetting("LatestViewType", (int)viewType, registryRelativePath);

            ViewSelectionChanged?.Invoke(this, new GenericEventArgs<Tuple<string, GridViewType, bool>>(new Tuple<string, GridViewType, bool>(viewName, viewType, isChanged)));
        }

        /// <summary>
        /// Creates the columns.
        /// </summary>
        /// <param name="tableView">The table view the columns are created from.</param>
        /// <param name="isServerMode">if set to <c>true</c> the grid works in server mode.</param>
        public void CreateColumns(TableView tableView, bool isServerMode = false)
        {
            // Column creation and layout restoring run while view updates are suspended. The two
            // column adjustments after this block run only once updates have resumed.
            WithGridViewBeginDataAndLayoutUpdate(() =>
            {
                if (tableView == null)
                    throw new ArgumentNullException(nameof(tableView));

                // This throws inside the wrapper, whose finally still ends the begun update and
                // layout restore.
                if (this.InvokeRequired)
                    throw new InvalidOperationException("CreateColumns should be called from a GUI thread");

                GridView.CreateColumns(tableView, ItemStore, isServerMode: isServerMode);
                // Stored layouts are tried in order. First comes the latest named view, but only
                // if it was left without unsaved changes and still exists. Next comes the layout
                // saved in the registry. Only when neither applies are the module's default format
                // rules loaded.
                if (GridView.TryGetLatestViewName(out string viewName, out GridViewType viewType, out bool isChanged) &&
                    !isChanged && UserSettingsProvider.UserViewExists(viewName, GridView.CurrentSettingsBasePath, viewType, out GridUserViewDescriptor viewDescriptor))
                {
                    ApplyUserView(viewDescriptor.Name, viewType);
                }
                else if (!GridView.RestoreLayoutFromRegistry())
                {
                    LoadModuleDefaultConditionalFormatRules(tableView);
                }
            });
            GridView.UpdateVisibleColumnsByGridView(tableView);
            GridView.ChangeColumnNamesBasedOnGrouping(tableView);
        }

        /// <summary>
        /// Copies every conditional format rule defined on the table view onto the grid view. It is
        /// used when no stored layout exists and when the view is reset to its definition.
        /// </summary>
        protected void LoadModuleDefaultConditionalFormatRules(TableView tableView)
        {
            ConditionalFormatRulesHelper.SetFormatRulesOnGridView(GridView, tableView.GetAllConditionalFormatRules());
        }

        /// <summary>
        /// Gets the clicked rowIndex.
        /// </summary>
        /// <param name="view">The grid view.</param>
        /// <param name="pt">The point.</param>
        /// <returns>clicked row</returns>
        public int GetClickedRow(DevExpress.XtraGrid.Views.Grid.GridView view, Point pt)
        {
            // The handle comes from DevExpress hit testing, so a point not over a data row yields
            // whatever non-row handle DevExpress reports for it.
            DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo hInfo = view.CalcHitInfo(pt);
            return hInfo.RowHandle;
        }
        #endregion

        #region Methods
        private void InitializeComponent()
        {
        }

        /// <summary>
        /// Runs when the timer reports changed data. Invoke marshals the refresh onto the control's
        /// thread, which needs a window handle, so it returns early while disposing or when neither
        /// this control nor its parent has a handle.
        /// </summary>
        private void timer_DataChanged(object sender, CancelEventArgs e)
        {
            if (isDisposing || Disposing || IsDisposed || !IsHandleCreated && (Parent == null || !Parent.IsHandleCreated))
                return;

            if (HoldGridUpdate())
            {
                // Setting Cancel lets the timer side see that this refresh was skipped because the
                // user is entering data.
                e.Cancel = true;
                return;
            }

            try
            {
                Invoke(new MethodInvoker(() =>
                {
                    // Client mode reloads asynchronously. Server mode takes the synchronous path,
                    // which refreshes the existing data controller.
                    FillGrid(false, !GridView.IsServerMode);
                }));
            }
            catch (Exception ex)
            {
                // A failed Invoke is logged and swallowed, so a refresh error never escapes to the
                // timer.
                Logger.LogError("Cannot invoke grid refresh", ex);
            }
        }

        private bool HoldGridUpdate()
        {
            // A main view that is not a DevExpress GridView never holds an update back.
            var grid = MainView as DevExpress.XtraGrid.Views.Grid.GridView;
            if (grid == null)
                return false;

            // NOTE: It is possible to handle only modified values instead of cancelling whole update
            // Some data checks could be done in grid that could find if edited value has been changed
            // or only filtered data has been refreshed
            // EDIT: we cannot rely on gridView.ModifiedRowHandles, because each new deselect of cell or row causes
            // modification of modifiedRowHandles - it means that whole data rows are treated as modified
            // see bug #238

            if (grid.IsFilterRow(grid.FocusedRowHandle))
                return true;
               
            // In this case it is enough, because if something was changed, grid's edit mode holds editor open
            // but we don't want to propagate local (non-committed) data updates into grid after refresh
            // because it could cause unpleasant losses of users' unsaved data (see new row and filter), 
            // however, data clearing is better than data corruption.
            if (grid.IsEditing || grid.IsNewItemRow(grid.FocusedRowHandle))
                return true;

            return false;
        }

        /// <summary>
        /// Suspends the refresh.
        /// </summary>
        public void SuspendRefresh()
        {
            // Ignored during disposal, and likewise ResumeRefresh, so a caller in teardown cannot
            // restart change checks on a disposed timer.
            if (isDisposing || Disposing || IsDisposed)
                return;

            timer.SuspendChangesCheck();
        }

        /// <summary>
        /// Resumes the refresh.
        /// </summary>
        public void ResumeRefresh()
        {
            if (isDisposing || Disposing || IsDisposed)
                return;

            timer.ResumeChangesCheck();
        }

        /// <summary>
        /// Fills the grid.
        /// </summary>
        public void FillGrid(bool isSchemaChanged = false, bool async = false)
        {
            // The async path always reloads through ProvideData and ignores isSchemaChanged, which
            // only affects the synchronous path.
            if (async)
                FillGridAsync();
            else
                FillGridSync(isSchemaChanged);
        }

        /// <summary>
        /// Loads data in the background for client mode and merges overlapping requests. A request
        /// that arrives during a load only sets reloadDataPending, and a successful load that finds
        /// the flag set posts one more FillGridAsync instead of restarting the timer. For example,
        /// three requests during one load lead to exactly one extra reload.
        /// </summary>
        private void FillGridAsync()
        {
            if (isDisposing || Disposing || IsDisposed)
                return;

            if (GridView.IsServerMode)
                //NOTE: it could happen that this condition is not met and it is correct.
                throw new InvalidOperationException("This method should not be called in ServerMode!"); 

            // there is no point in running another data refresh if one is still in progress
            lock (dataLoader)
            {
                // Locking on the loader makes the is-running check and the task start one step
                // among concurrent callers, so two loads cannot both start.
                if (dataLoader.IsRunning())
                {
                    reloadDataPending = true;
                    return;
                }

                if (ShowLoadingPanelOnAsyncDataLoading)
                {
                    GridView.ShowLoadingPanel();
                }

                // The timer stays stopped for the whole load. Each completion branch below either
                // restarts it from the loader's start time or hands over to the posted reload.
                timer.Stop();

                reloadDataPending = false;
                dataLoader.RunTaskInBackground(() => LoadData(), t =>
                {
                    // The continuation can run after the control is gone, so it does nothing once
                    // the control is disposed.
                    if (IsDisposed) return;
                    if (t.Status == System.Threading.Tasks.TaskStatus.Faulted)
                    {
                        // On failure the data source is left as it was and the exception is shown.
                        // The panel is hidden and change checking resumes.
                        ErrorDialog.DumpException(this, t.Exception);
                        if (GridView.LoadingPanelVisible)
                        {
                            GridView.HideLoadingPanel();
                        }

                        timer.Start(dataLoader.StartTime);
                    }
                    else
                    {
                        UpdateDataSource(t.Result);
                        if (GridView.LoadingPanelVisible)
                        {
                            GridView.HideLoadingPanel();
                        }

                        if (reloadDataPending)
                        {                        
                            // BeginInvoke queues the reload rather than starting it inside this
                            // continuation, while the current task is still finishing.
                            BeginInvoke(new MethodInvoker(() =>
                            {
                                FillGridAsync();
                            }));
                        }
                        else
                        {
                            timer.Start(dataLoader.StartTime);
                        }
                    }
                });
            }
        }

        /// <summary>
        /// Returns without doing anything while a background load is running, and unlike the async
        /// path it sets no pending flag. A full reload through ProvideData happens on first load,
        /// in client mode, with no data source, or after a schema change. Otherwise the server-mode
        /// data controller is refreshed in place.
        /// </summary>
        private void FillGridSync(bool isSchemaChanged)
        {
            if (isDisposing || Disposing || IsDisposed)
                return;

            if (dataLoader.IsRunning())
                return;

            timer.Stop();
            // Taken before loading starts and handed to timer.Start only once the update has
            // finished, so the timer resumes with the time from before this load.
            var lastUpdate = DateTime.Now;

            object dataSource = null;
            if (!IsDataLoaded ||
                !GridView.IsServerMode || DataSource == null || isSchemaChanged)
            {
                dataSource = LoadData();
                // The timer restarts only through this callback. In server mode that happens when
                // the grid raises AsyncCompleted, not when this call returns.
                UpdateDataSource(dataSource, () => timer.Start(lastUpdate));
            }
            else
            {
                if (!(GridView.DataController is SeamlesRefreshRowCountRestrictionInstantFeedbackSourceDataController con))
                    throw new InvalidOperationException("Grid DataConroller has to be of SeamlesRefreshRowCountRestrictionInstantFeedbackSourceDataController type");

                // The focused handle is remembered so that the row can be requested again after
                // the refresh.
                var updatedRow = GridView.FocusedRowHandle;
                BeforeDataSourceUpdated?.Invoke(this, System.EventArgs.Empty);
                con.RefreshDataSource();
                // The handler is declared first so the lambda can remove itself, which makes it
                // run on the first AsyncCompleted only.
                EventHandler onAsyncCompleted = null;
                onAsyncCompleted = (o, args) =>
                {
                    GridView.AsyncCompleted -= onAsyncCompleted;
                    AfterDataSourceUpdated?.Invoke(this, System.EventArgs.Empty);
                    timer.Start(lastUpdate);
                };
                GridView.AsyncCompleted += onAsyncCompleted;
                con.GetRow(updatedRow); //force to record updated row in asyncLoader - schedule request
            }
        }

        /// <summary>
        /// Raises ProvideData with one fresh args object and returns whatever DataSource the
        /// handlers left in it, or null when nobody subscribes. With several subscribers, the last
        /// one to set DataSource wins.
        /// </summary>
        protected object LoadData()
        {
            if (ProvideData == null)
                return null;

            var args = new DataLoadEventArgs();

            ProvideData(this, args);

            return args.DataSource;
        }
        /// <summary>
        /// Updates the DataSource.
        /// </summary>
        /// <param name="dataSource">The DataSource to set.</param>
        private void UpdateDataSource(object dataSource, Action onUpdateDataSourceCopleted = null)
        {
            // Reassigning the same source after the first load is skipped, so the update events
            // do not run in that case; the completion callback still runs.
            if (DataSource == dataSource && IsDataLoaded)
            {
                onUpdateDataSourceCopleted?.Invoke();
                return;
            }

            // The whole swap runs inside a layout-restore bracket that the finally closes even
            // when a handler throws.
            GridView.BeginLayoutRestore();
            try
            {
                BeforeDataSourceUpdated?.Invoke(this, System.EventArgs.Empty);
                DataSource = dataSource;
                // In server mode, restoring expanded rows, AfterDataSourceUpdated and the
                // completion callback wait for the first AsyncCompleted after the new source is
                // assigned.
                if (GridView.IsServerMode)
                {
                    EventHandler onAsyncCompleted = null;
                    onAsyncCompleted = (o, args) =>
                    {
                        GridView.AsyncCompleted -= onAsyncCompleted;
                        if (GridView.IsLayoutStoreInitialized)
                        {
                            GridView.RestoreExpandedRowsFromRegistry();
                        }

                        AfterDataSourceUpdated?.Invoke(this, System.EventArgs.Empty);
                        onUpdateDataSourceCopleted?.Invoke();
                    };
                    GridView.AsyncCompleted += onAsyncCompleted;
                }
                else
                {
                    // In client mode, expanded rows are restored from the registry only on the
                    // first load, so later refreshes keep the user's current expansion.
                    if (!IsDataLoaded && GridView.IsLayoutStoreInitialized)
                    {
                        GridView.RestoreExpandedRowsFromRegistry();
                    }

                    AfterDataSourceUpdated?.Invoke(this, System.EventArgs.Empty);
                    onUpdateDataSourceCopleted?.Invoke();
                }
                // Set after the handlers are raised or attached. In server mode this happens
                // before AsyncCompleted arrives, so a second update during that wait already
                // counts as a repeat load.
                IsDataLoaded = true;
            }
            catch (Exception exception)
            {
                // Logged and rethrown, so callers still see the failure after the layout restore
                // is ended.
                Logger.LogError("Unable to update DataSource", exception);
                throw;
            }
            finally
            {
                GridView.EndLayoutRestore();
            }
        }
        #endregion

        private void Navigator_ButtonClick(object sender, NavigatorButtonClickEventArgs e)
        {
            // Any custom navigator button opens the views menu. The only one set up here is the
            // last button, configured in InitializeDataGrid.
            if (e.Button.ButtonType == NavigatorButtonType.Custom)
                ShowViewsContextMenu();
        }

        private void ShowViewsContextMenu()
        {
            // Taken in client coordinates before the menu is built, so the menu opens where the
            // click happened even if building it takes a while.
            var mousePosition = PointToClient(MousePosition);

            // The menu is built on first use under a wait cursor. Later opens reuse
            // userViewContextMenu, which is rebuilt after saving a view or closing the saved-views
            // dialog with OK.
            if (userViewContextMenuBase == null)
            {
                GUI.Common.Design.DisplayWaitCursor(() =>
                {
                    CreateViewsContextMenuBase();
                    RecreateViewsContextMenuItems();
                });
            }

            userViewContextMenu.Show(mousePosition);
        }

        private bool IsUsersViewSupported => (Parent as FolderGridBase)?.IsUserViewsSupported ?? false;

        /// <summary>
        /// Builds the fixed part of the menu: save, show saved, then the Default and All Columns
        /// check items, with Default starting a new group. The selection-changed handler is
        /// attached here, and this runs only while the base menu is null, so it is attached once.
        /// </summary>
        private void CreateViewsContextMenuBase()
        {
            var gridView = GridView;
            if (gridView == null)
                return;

            // With no registry layout saved, the grid shows the definition's layout, so Default
            // starts checked.
            var isDefaultViewActive = !gridView.IsRegistryLayoutExists();

            userViewContextMenuBase = new ViewMenu(MainView);

            // Add regular used menu items

            // Save current design
            var menuItem = new DXMenuItem(this.GetResourceString("ContextMenu_SaveView"));
            menuItem.Click += (s, e) => SaveCurrentView();
            userViewContextMenuBase.Items.Add(menuItem);

            // Show saved design dialog
            menuItem = new DXMenuItem(this.GetResourceString("ContextMenu_ShowSaved"));
            menuItem.Click += (s, e) => ShowSavedViewsDialog();
            userViewContextMenuBase.Items.Add(menuItem);

            // The "Default" and "AllColumns" tags are how IsDefaultViewActive,
            // IsAllColumnViewActive and OnViewSelectionChanged find these items.
            DXMenuCheckItem menuItemWith = new DXMenuCheckItem(this.GetResourceString("ContextMenu_DefaultView"));
            menuItemWith.BeginGroup = true;
            menuItemWith.Tag = "Default";
            menuItemWith.Checked = isDefaultViewActive;
            AddDefaultViewIntoMenu(menuItemWith);
            AddAllColumnsViewMenuItem();
            ViewSelectionChanged += OnViewSelectionChanged;
        }

        /// <summary>
        /// Can be overridden to change or leave out the All Columns item. It starts checked when
        /// every grid column is visible.
        /// </summary>
        protected virtual void AddAllColumnsViewMenuItem()
        {
            //AllColumns
            var menuItemAll = new DXMenuCheckItem(this.GetResourceString("ContextMenu_AllColumnsView"));
            menuItemAll.Tag = "AllColumns";
            // For example, 10 columns with 10 visible checks it. If Default is checked as well,
            // this item was added later and so ends up as currentUserViewButton.
            menuItemAll.Checked = GridView.Columns.Count == GridView.VisibleColumns.Count;
            AddDefaultViewIntoMenu(menuItemAll);
        }

        /// <summary>
        /// Both system items pass an empty name and SystemViews. Which one actually applies is
        /// decided in OnUserViewMenuItemClick from the item's tag.
        /// </summary>
        private void AddDefaultViewIntoMenu(DXMenuCheckItem checkItem)
        {
            checkItem.Click += (sender, e) => OnUserViewMenuItemClick(checkItem, string.Empty, GridViewType.SystemViews);
            userViewContextMenuBase.Items.Add(checkItem);
            if (checkItem.Checked)
                currentUserViewButton = checkItem;
        }

        /// <summary>
        /// Makes a new menu each time, puts the shared base items in first, and then adds one check
        /// item per saved view for every GridViewType that has any. It does nothing before the base
        /// menu exists.
        /// </summary>
        private void RecreateViewsContextMenuItems(bool setCurrentUserViewButton = true)
        {
            if (!IsUserViewsContextMenuCreated)
                return;

            userViewContextMenu = new ViewMenu(MainView);

            foreach (DXMenuItem item in userViewContextMenuBase.Items)
                userViewContextMenu.Items.Add(item);

            GridView.TryGetLatestViewName(out string latestViewName,
                                          out GridViewType latestViewType,
                                          out bool latestViewIsUnlyBeforeSavingChanges);

            // Every enum value is visited, and a value not handled in the switch below throws
            // NotSupportedException.
            foreach (GridViewType viewType in Enum.GetValues(typeof(GridViewType)))
            {
                string registryPath = LayoutPathProvider.GetUserViewNamesPath(GridView.CurrentSettingsBasePath, viewType);
                var userViews = UserSettingsProvider.GetUserViews(registryPath).ToArray();
                if (userViews.IsEmpty())
                    continue;

                // System views get plain items. User and shared views get licence-restricting
                // items, whose count event reports the current number of views of that type, or 0
                // when none is known.
                Functionality? viewsCount_featurenessId;
                switch (viewType)
                {
                    case GridViewType.SystemViews: viewsCount_featurenessId = null; break;
                    case GridViewType.UserViews: viewsCount_featurenessId = Functionality.UserViews; break;
                    case GridViewType.SharedUserViews: viewsCount_featurenessId = Functionality.SharedUserViews; break;
                    default: throw new NotSupportedException();
                }

                int? viewsCount = GridView.GetUserViewsCount(viewType);
                int i = 0;
                foreach (GridUserViewDescriptor userView in userViews)
                {
                    // An item is selected only when both the name and the type match the latest
                    // view stored for the grid.
                    bool isSelected = userView.Name.Equals(latestViewName) && viewType == latestViewType;

                    DXMenuCheckItem item = viewsCount_featurenessId == null
                        ? new DXMenuCheckItem()
                        : new FunctionalityRestrictingMenuCheckItem(viewsCount_featurenessId.Value);
                    if (item is FunctionalityRestrictingMenuCheckItem restrictingItem)
                        restrictingItem.CountRestrictionLimitedItems += (sender, e) => e.Argument = viewsCount ?? 0;
                    // The first item of the user group and of the shared group each starts a menu
                    // group, so they appear as separate sections.
                    item.BeginGroup = (i == 0 && viewType != GridViewType.SystemViews);
                    // The latest view gets a " *" suffix while it has unsaved changes. For
                    // example, "Sales" is shown as "Sales *".
                    item.Caption = userView + ((isSelected && latestViewIsUnlyBeforeSavingChanges) ? " *" : string.Empty);
                    item.Tag = userView;
                    item.Checked = isSelected;

                    // SaveCurrentView passes false here and calls SelectView afterwards, which
                    // sets the current item itself.
                    if (isSelected && setCurrentUserViewButton)
                        currentUserViewButton = item;

                    item.Click += (sender, e) => OnUserViewMenuItemClick(item, userView.Name, viewType);
                    userViewContextMenu.Items.Add(item);
                    ++i;
                }
            }
        }

        /// <summary>
        /// Clicking the current item when it shows as unchecked just checks it again and reloads
        /// nothing. Any other click moves the check mark and applies the choice. The Default tag
        /// resets to the definition, the AllColumns tag shows every column, and anything else
        /// applies the named user view.
        /// </summary>
        private void OnUserViewMenuItemClick(DXMenuCheckItem menuItem, string viewName, GridViewType viewType)
        {
            if (currentUserViewButton != null && menuItem == currentUserViewButton && !currentUserViewButton.Checked)
            {
                currentUserViewButton.Checked = true;
                return;
            }

            GUI.Common.Design.DisplayWaitCursor(() =>
            {
                //Uncheck previous user view
                if (currentUserViewButton != null)
                {
                    currentUserViewButton.Checked = false;
                }

                //Check the menu item
                menuItem.Checked = true;
                currentUserViewButton = menuItem;

                //Fill the grid if shown
                if (IsDefaultViewActive)
                {
                    ResetViewToXml();
                }
                else if (IsAllColumnViewActive)
                {
                    MakeColumnsVisible();
                }
                else
                {
                    ApplyUserView(viewName, viewType);
                }
            });
        }

        /// <summary>
        /// Keeps the menu in step with SetLatestViewSetting and ResetViewToXml. A named view is
        /// checked through SelectView. An empty name unchecks everything and checks All Columns
        /// when every column is visible, or Default otherwise.
        /// </summary>
        private void OnViewSelectionChanged(object sender, GenericEventArgs<Tuple<string, GridViewType, bool>> e)
        {
            if (userViewContextMenu.Items.IsEmpty())
                return;

            if (!string.IsNullOrEmpty(e.Argument.Item1))
            {
                SelectView(e.Argument.Item1, e.Argument.Item2, e.Argument.Item3);
            }
            else
            {
                //system views
                //uncheck views
                foreach (DXMenuItem item in userViewContextMenu.Items)
                    if (item is DXMenuCheckItem mi)
                        mi.Checked = false;

                //check menu item close to view - it is very possible that if EnableConditionalFormats is enabled this will case actually looking like change in grid
                string itemTag = (GridView.Columns.Count == GridView.VisibleColumns.Count) ? "AllColumns" : "Default";
                var defaultViewButton = userViewContextMenu.Items.FirstOrDefault(x => x is DXMenuCheckItem && x.Tag.Equals(itemTag)) as DXMenuCheckItem;
                // Both system items are always in the copied base items, so a missing one means
                // the menu was built some other way.
                if (defaultViewButton == null)
                    throw new InvalidOperationException("Default view menu item could not be found");

                defaultViewButton.Checked = true;
            }
        }

        /// <summary>
        /// Keeps each column's format rules enabled only while the column is visible.
        /// </summary>
        private void OnColumnShownOrHidden(object sender, ColumnActionEventArgs e)
        {
            UpdateFormatRulesVisibility(e.Column);
        }

        /// <summary>
        /// Searches the menu for the item matching the name and share state and makes it the single
        /// checked, current item. Descriptor captions are reset from their descriptors along the
        /// way, which removes any old " *". The loop does not stop at a match.
        /// </summary>
        private void SelectView(string viewName, GridViewType viewType, bool isChanged)
        {
            if (!IsUserViewsContextMenuCreated)
                return;

            foreach (DXMenuItem item in userViewContextMenu.Items)
            {
                if (item.Tag == null)
                    continue;  //default view or all columns view

                bool isShared; string name;
                // String tags such as "Default" and "AllColumns" are compared by name as
                // non-shared views. The empty name passed by ResetViewToXml matches neither, and
                // the ViewSelectionChanged raised afterwards checks the right system item.
                if (item.Tag is string)
                {
                    name = (string)item.Tag;
                    isShared = false;
                }
                else if (item.Tag is GridUserViewDescriptor vd)
                {
                    name = vd.Name;
                    isShared = vd.IsShared;
                    item.Caption = vd.ToString();
                }
                else
                {
                    throw new InvalidOperationException("User view menu item tag should contain GridUserViewDescriptor object");
                }

                // A match needs the same name and a shared flag that agrees with SharedUserViews.
                // For example, a private "Sales" is skipped when the shared "Sales" is being
                // applied.
                if (name != viewName || (isShared != (viewType == GridViewType.SharedUserViews))) //not the one that's being applied/loaded
                    continue;

                if (currentUserViewButton != null)
                    currentUserViewButton.Checked = false;

                currentUserViewButton = (DXMenuCheckItem)item;
                currentUserViewButton.Checked = true;

                if (isChanged)
                {
                    item.Caption += " *";
                }
            }
        }

        [Description("Occurs before the data source in grid has been changed.")]
        [Category("Data")]
        [Browsable(true)]
        public event EventHandler BeforeDataSourceUpdated;
        
        [Description("Occurs after the data source in grid has been changed.")]
        [Category("Data")]
        [Browsable(true)]
        public event EventHandler AfterDataSourceUpdated;

        /// <summary>
        /// Carries the view name, its type, and whether that view has unsaved changes.
        /// </summary>
        internal event EventHandler<GenericEventArgs<Tuple<string, GridViewType, bool>>> ViewSelectionChanged;

        public event EventHandler<GenericEventArgs<BaseEdit>> EditorCreated;

        public event EventHandler<FolderEventArgs> FolderNameRequired;

        /// <summary>
        /// Occurs when data is needed for grid.
        /// </summary>
        [Description("Provides data to the DataGrid.")]
        [Category("Data")]
        [Browsable(true)]
        public event EventHandler<DataLoadEventArgs> ProvideData;

        /// <summary>
        /// Raised after a view is saved and after the saved-views dialog closes with OK.
        /// </summary>
        internal event EventHandler UserViewsChanged;

        public string GetFolderName(int rowHandle)
        {
            FolderEventArgs e = null;
            // When nobody subscribes, the null-conditional call skips the whole argument list, the
            // assignment included. In that case e stays null and the method returns null.
            this.FolderNameRequired?.Invoke(this, e = new FolderEventArgs(rowHandle));

            return e?.FolderName;
        }

        /// <summary>
        /// Throws when the main view is not a GridViewBase. Several methods cast MainView with as
        /// instead and simply return in that case.
        /// </summary>
        public GridViewBase GridView
        {
            get
            {
                if (MainView is GridViewBase gridViewBase)
                {
                    return gridViewBase;
                }

                throw new InvalidOperationException("MainView has to implement GridViewBase");
            }
        }

        public UserSettings UserSettingsProvider { get; private set; }



        /// <summary>
        /// Reads and writes the timer's change-checking flag directly, so turning it off stops
        /// timer-driven refreshes.
        /// </summary>
        [DefaultValue(true)]
        public bool AutoRefresh
        {
            get
            {
                return timer.EnableChangesChecking;
            }
            set
            {
                timer.EnableChangesChecking = value;
            }
        }

        /// <summary>
        /// Asks for a name, with the latest view's name and share state filled in. The dialog's
        /// validation handler decides whether the name may be used. An accepted name is saved from
        /// the layout, recorded as the latest view without changes, added to a rebuilt menu,
        /// announced through UserViewsChanged, and then checked.
        /// </summary>
        public void SaveCurrentView()
        {
            string viewName;
            bool isShared;
            var mainView = MainView as GridViewBase;
            if (mainView == null)
                return;

            using (var nameDialog = new jalsaRenEnterUserViewNameDialog(ItemStore, UserSettingsProvider, GridView.CurrentSettingsBasePath))
            {
                nameDialog.ValidateUserViewName += (sender, e) =>
                {
                    // A name already taken by a system view is always refused.
                    if (UserSettingsProvider.UserViewExists(e.UserViewName, GridView.CurrentSettingsBasePath, GridViewType.SystemViews, out GridUserViewDescriptor tvDescriptorSystem))
                    {
                        MessageBoxHelper.Inform(this.GetResourceString("SystemViewWithSpecifiedNameAlreadyExists"), MessageBoxButtons.OK);
                        e.ExistingUserViewName = tvDescriptorSystem.Name;
                        e.Result = false;
                        return;
                    }

                    // An existing view of the same type may be overwritten. The exception is a
                    // shared view owned by another user, which may be overwritten only by members
                    // of the admin group.
                    if (UserSettingsProvider.UserViewExists(e.UserViewName, GridView.CurrentSettingsBasePath, e.IsUserViewSharedWithEveryone ? GridViewType.SharedUserViews : GridViewType.UserViews, out GridUserViewDescriptor tvDescriptor))
                    {
                        e.ExistingUserViewName = tvDescriptor.Name;
                        if (tvDescriptor.IsShared && tvDescriptor.OwnerGuid != ItemStore.UserGuid && !PermissionsManager.Create(ItemStore).IsInAdminGroup)
                        {
                            MessageBoxHelper.Inform(string.Format(this.GetResourceString("SharedUserViewEditForbidden"), new UsersManager(ItemStore).GetUser(tvDescriptor.OwnerGuid)?.FileAs) + Environment.NewLine + Environment.NewLine + this.GetResourceString("ChooseDifferentUserViewName"), MessageBoxButtons.OK);
                            e.Result = false;
                            return;
                        }

                        e.Result = true; //rewrite user view
                        return;
                    }
                    
                    // Only new views reach the licence check. A view is refused when the
                    // restriction does not limit by count or when the limit is already reached.
                    // For example, with a limit of 5, five existing views refuse the save and four
                    // allow it. Answering Yes opens the upgrade dialog, but the save is still
                    // refused.
                    Functionality  gridViewFunctionalityId = e.IsUserViewSharedWithEveryone ? Functionality.SharedUserViews : Functionality.UserViews;
                    if (UserLicenseLocalHelper.Instance.IsFunctionalityRestrictedByLoadedLicense(gridViewFunctionalityId, out LicenseRestriction restriction))
                    {
                        if (!restriction.IsLimiting || restriction.CurrentLimit <= GridView.GetUserViewsCount(e.IsUserViewSharedWithEveryone ? GridViewType.SharedUserViews : GridViewType.UserViews))
                        {
                            if (MessageBoxHelper.Ask(string.Format(this.GetResourceString("GridViewsLimitExceeded"), e.IsUserViewSharedWithEveryone ? this.GetResourceString("GridViewsLimitSharedUserViewsIdentificator") : this.GetResourceString("GridViewsLimitUserViewsIdentificator")), MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                            {
                                UpgradeUserLicenseDialog.Show(restriction, null);
                            }

                            e.Result = false;
                            return;
                        }
                    }

                    e.Result = true;
                };

                // Prefills the dialog so that saving again after a change offers to overwrite the
                // view in use.
                if (GridView.TryGetLatestViewName(out viewName, out GridViewType viewType, out bool isUnextended))
                {
                    nameDialog.ShareWithEveryone = viewType == GridViewType.SharedUserViews;
                    nameDialog.FileAs = viewName;
                }
                if (nameDialog.ShowDialog(this) != DialogResult.OK)
                    return;

                // The chosen name and share flag are read before the dialog is disposed, and the
                // save itself happens after it has closed.
                viewName = nameDialog.FileAs;
                isShared = nameDialog.ShareWithEveryone;
            }

            GUI.Common.Design.DisplayWaitCursor(() =>
            {
                GridViewType viewType = isShared ? GridViewType.SharedUserViews : GridViewType.UserViews;
                mainView.SaveLayoutToUserSettings(UserSettingsProvider, viewName, isShared);
                SetLatestViewSetting(viewName, viewType);
                RecreateViewsContextMenuItems(false);
                UserViewsChanged?.Invoke(this, System.EventArgs.Empty);
                SelectView(viewName, viewType, false);
            });
        }

        /// <summary>
        /// Cancelling leaves the menu as it is. On OK the menu is rebuilt, which does nothing if it
        /// was never opened, and listeners are told that views changed.
        /// </summary>
        public void ShowSavedViewsDialog()
        {
            using (var dialog = new jalsaRenUserViewCustomizeDialog(ItemStore, UserSettingsProvider, GridView.CurrentSettingsBasePath))
            {
                if (dialog.ShowDialog() != DialogResult.OK)
                    return;

                RecreateViewsContextMenuItems();
                this.UserViewsChanged?.Invoke(this, System.EventArgs.Empty);
            }
        }

        #region Desing view context menu

        /// <summary>
        /// Gets available user lines
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IUserLicenseLocalItemStore ItemStore
        {
            get; private set;
        }

        /// <summary>
        /// Determines whether data is already loaded to this control or not.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsDataLoaded { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to display the loading panel when the control is asynchronously loading the data.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if the loading panel should be displayed; otherwise, <c>false</c>.
        /// </value>
        public bool ShowLoadingPanelOnAsyncDataLoading
        {
            get; set;
        }

        /// <summary>
        /// Set when an async load is requested while another is running. It is read in the load's
        /// completion to decide whether to reload again.
        /// </summary>
        private bool reloadDataPending;
        private GuiBackgroundTask<object> dataLoader;        
        private DXMenuCheckItem currentUserViewButton; //must be reset after RecreateMenuItems        
        private ViewMenu userViewContextMenu;
        private ViewMenu userViewContextMenuBase; //created lazily
        /// <summary>
        /// True only while Dispose runs. It stops the refresh entry points and the timer handler
        /// from acting during teardown.
        /// </summary>
        private bool isDisposing;
        private IContainer components;
        private RefreshCheckTimer timer;

        private bool IsUserViewsContextMenuCreated => userViewContextMenuBase != null;

        /// <summary>
        /// Also true when no item is current, as happens before the menu is first built.
        /// </summary>
        public bool IsDefaultViewActive => currentUserViewButton == null || Convert.ToString(currentUserViewButton.Tag) == "Default";

        public bool IsAllColumnViewActive => currentUserViewButton != null && Convert.ToString(currentUserViewButton.Tag) == "AllColumns";

        public string UserViews_CurrentViewName => currentUserViewButton?.Caption;

        public bool UserViews_ViewChanged => currentUserViewButton == null || !currentUserViewButton.Checked; // currently evaluated view differs from displayed one

        /// <summary>
        /// In client mode the data source is dropped and the loading panel shown before a layout
        /// change, and the rows are then reloaded by the caller. It returns the view definition for
        /// the caller to adjust.
        /// </summary>
        private TableView OnBeforeLayoutApplied()
        {
            if (!GridView.IsServerMode)
            {
                DataSource = null;
                GridView.ShowLoadingPanel();
            }

            return GridView.ViewDefinition;
        }

        /// <summary>
        /// Both the table view definition and the grid's own columns are made visible, so later
        /// column syncing sees the same set.
        /// </summary>
        private void MakeAllColumnsVisible(TableView tableView)
        {
            tableView.MakeAllColumnsVisible();
            foreach (GridColumn column in GridView.Columns)
                column.Visible = true;
        }

        /// <summary>
        /// Applies a saved view in a fixed order. Grouping is cleared, the layout restored, the
        /// view recorded as latest, the definition's columns synced, the data reloaded, expanded
        /// rows restored, and the layout written back to the registry, all inside one
        /// layout-restore bracket.
        /// </summary>
        internal void ApplyUserView(string name, GridViewType viewType)
        {
            var view = MainView as GridViewBase;
            if (view == null)
                return;

            view.BeginLayoutRestore();
            try
            {
                GridView.ClearGrouping();

                TableView tableView = null;
                WithGridViewBeginDataUpdate(() =>
                {
                    tableView = OnBeforeLayoutApplied();

                    // The layout with its active filter is tried first, and the plain saved layout
                    // is used if that is not available.
                    if (!view.RestoreLayoutWithActiveFilter(UserSettingsProvider, name, viewType))
                        view.RestoreLayoutFromUserSettings(UserSettingsProvider, name, viewType);

                    SetLatestViewSetting(name, viewType); 
                });

                UpdateTableViewColumnsAfterUserViewApplied(tableView);

                // Passing true forces a full reload through ProvideData, even in server mode,
                // because the column set may have changed.
                WithGridViewBeginDataUpdate(() => FillGridSync(true));

                view.RestoreExpandedRowsFromRegistry();
                view.SaveLayoutWithActiveFilterToRegistry();
            }
            finally
            {
                view.EndLayoutRestore();
            }
        }

        /// <summary>
        /// Can be overridden. The visible and grouping columns are filtered to the view's own
        /// columns when UseViewColumnsOnly is set, and the result becomes both the database and the
        /// visible columns. For example, showing A, B and C grouped by D, where the view holds only
        /// A and D, gives [A, D].
        /// </summary>
        protected virtual void UpdateTableViewColumnsAfterUserViewApplied(TableView tableView)
        {
            var visibleColumns = GridView.GetVisibleAndGroupColumns()
                                 .Where(x => !tableView.UseViewColumnsOnly || tableView.ContainsViewColumn(x)).ToArray();
            tableView.DatabaseColumns = tableView.VisibleColumns = visibleColumns;
            GridView.ChangeColumnNamesBasedOnGrouping(tableView);
        }

        /// <summary>
        /// Shows every column, rebuilds the grid columns from the definition, records a system
        /// view, saves the layout and reloads, all with updates suspended.
        /// </summary>
        private void MakeColumnsVisible()
        {
            var view = MainView as GridViewBase;
            if (view == null)
                return;

            view.BeginLayoutRestore();
            view.BeginDataUpdate();
            try
            {
                var tableView = OnBeforeLayoutApplied();

                MakeAllColumnsVisible(tableView);
                RecreateColumns(tableView);
                SetLatestViewSetting(string.Empty, GridViewType.SystemViews);

                view.SaveLayoutWithActiveFilterToRegistry();

                FillGridSync(true);
            }
            finally
            {
                view.EndDataUpdate();
                view.EndLayoutRestore();
            }
        }

        /// <summary>
        /// Goes back to the layout from the definition. Both stored layout paths are removed, the
        /// panels are reset for the current visual style, columns and default format rules are
        /// rebuilt, and the data is reloaded. Afterwards the menu is told that a system view is in
        /// use.
        /// </summary>
        internal void ResetViewToXml()
        {
            var view = MainView as GridViewBase;
            if (view == null)
                return;

            view.BeginLayoutRestore();
            view.BeginDataUpdate();
            try
            {
                //Remove all user settings
                SettingsProviders.RegistrySettings registrySettings = new SettingsProviders.RegistrySettings();
                registrySettings.RemovePath(view.GetLayoutPath(false));
                // The layout path with true is the one SetLatestViewSetting builds its registry
                // key from.
                registrySettings.RemovePath(view.GetLayoutPath(true));

                view.FindPanelVisible = true;
                view.OptionsView.ShowGroupPanel = false;

                // An unknown visual style throws inside the try, so the finally still ends both
                // updates.
                switch (ApplicationSettings.ApplicationVisualStyle)
                {
                    case ApplicationVisualStyle.Modern:
                        view.OptionsView.ShowAutoFilterRow = true;
                        break;
                    case ApplicationVisualStyle.Classic:
                        view.OptionsView.ShowAutoFilterRow = false;
                        break;
                    default:
                        throw new NotSupportedException();
                }

                var tableView = OnBeforeLayoutApplied();
                tableView.UpdateColumnsBasedOnViewColumns();

                // Existing rules are cleared first so that loading the defaults does not add to
                // rules from the previous layout.
                view.FormatRules.Clear();

                RecreateColumns(tableView);
                LoadModuleDefaultConditionalFormatRules(tableView);

                FillGridSync(true);
            }
            finally
            {
                view.EndDataUpdate();
                view.EndLayoutRestore();
            }

            SelectView(string.Empty, GridViewType.SystemViews, false);
            ViewSelectionChanged?.Invoke(this, new GenericEventArgs<Tuple<string, GridViewType, bool>>(new Tuple<string, GridViewType, bool>(string.Empty, GridViewType.SystemViews, false)));
        }

        private void UpdateFormatRulesVisibility(GridColumn column)
        {
            // With no rules there is nothing to enable or disable.
            if (GridView.FormatRules.IsEmpty())
                return;

            foreach (var item in GridView.FormatRules.Where(x => x.Column == column))
            {
                item.Enabled = column.Visible;
            }
        }

        /// <summary>
        /// Can be overridden. The grid's columns are cleared before recreating, so the result holds
        /// only columns from the given table view.
        /// </summary>
        protected virtual void RecreateColumns(TableView tableView)
        {
            GridView.Columns.Clear();
            GridView.RecreateColumns(tableView, isServerMode: GridView.IsServerMode);
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // Setting the flag first makes the refresh methods and the timer handler return early
            // during teardown. The finally clears it even if base disposal throws.
            isDisposing = true;

            try
            {
                if (disposing)
                {
                    // The timer is stopped before anything else is released, so no more
                    // DataChanged callbacks try to refresh a grid that is being torn down.
                    if (timer != null)
                    {
                        timer.Stop();
                        timer.Dispose();
                    }

                    if (dataLoader != null)
                    {
                        dataLoader.Dispose();
                    }

                    if (components != null)
                        components.Dispose();

                    if(MainView != null)
                        MainView.Dispose();
                }

                base.Dispose(disposing);
            }
            finally
            {
                isDisposing = false;
            }
        }

        /// <summary>
        /// Collects printable columns and display values for all rows. An enabled active filter is
        /// switched off for the duration, and in server mode all data is prefetched first. The
        /// filter is switched back on in the finally only if this method turned it off.
        /// </summary>
        public void GetDataForPrint(out List<KeyValuePair<string, string>> visibleColumns, out object[][] rows)
        {
            // The cancel callback given to PrefetchAllData always answers false, so the prefetch
            // is never cancelled from here.
            bool ShouldCancelPrefetchAllDataOperation() => false;
            bool stateChanged = false;
            if (GridView.ActiveFilterEnabled)
            {
                GridView.ActiveFilterEnabled = false;
                if (GridView.IsServerMode && !GridView.DataController.PrefetchAllData(ShouldCancelPrefetchAllDataOperation))
                    throw new InvalidOperationException("PrefetchAllData operation aborted");

                stateChanged = true;
            }

            try
            {
                // Keyed by visible index so the output follows on-screen order. For example,
                // visible indexes 2, 0 and 1 come out in the order 0, 1, 2.
                var visibleColumnsDictionary = new SortedDictionary<int, KeyValuePair<string, string>>();

                foreach (GridColumn column in GridView.VisibleColumns)
                {
                    // Columns without a shown caption, the ItemID field, unnamed fields, and
                    // columns with no non-null value in any data row are left out.
                    if (!column.OptionsColumn.ShowCaption || column.FieldName == "ItemID" || string.IsNullOrEmpty(column.FieldName))
                        continue;

                    if (!HasColumnAnyData(column.FieldName))
                        continue;

                    visibleColumnsDictionary.Add(column.VisibleIndex, new KeyValuePair<string, string>(column.FieldName, column.Caption));
                }

                visibleColumns = new List<KeyValuePair<string, string>>(visibleColumnsDictionary.Values);

                // The array is sized by RowCount, but the loop stops at the first handle that is
                // not a data row, so any entries after it stay null.
                rows = new object[GridView.RowCount][];
                for (int i = 0; GridView.IsDataRow(i) && i < rows.Length; i++)
                {
                    var row = new object[visibleColumns.Count];
                    for (int j = 0; j < visibleColumns.Count; j++)
                    {
                        var col = visibleColumns[j];

                        object cellData;
                        // Image columns are turned into Image objects from their stored bytes. All
                        // other columns use the grid's display text.
                        if (GridView.ViewDefinition.GetColumn(col.Key).Type == ColumnType.Image)
                            cellData = GetImage(GridView.GetRowCellValue(i, col.Key)); //this.gvItemList.GetRowCellDisplayText(i, col.Key) would be nice, but type PrIc2 causes huge memory consumption
                        else
                            cellData = GridView.GetRowCellDisplayText(i, col.Key);
                        row[j] = cellData;
                    }

                    rows[i] = row;
                }
            }
            finally
            {
                if (stateChanged)
                    GridView.ActiveFilterEnabled = true;
            }
        }

        /// <summary>
        /// Scans data rows from handle 0 until the first handle that is not a data row.
        /// DBNull.Value is not null, so a DBNull cell counts as data.
        /// </summary>
        bool HasColumnAnyData(string columnName)
        {
            for (int i = 0; GridView.IsDataRow(i); i++)
            {
                if (GridView.GetRowCellValue(i, columnName) != null)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// DBNull and empty byte arrays give null. Any other value is cast to byte[], and a value
        /// of another type throws InvalidCastException.
        /// </summary>
        private Image GetImage(object data)
        {
            if (data == DBNull.Value)
                return null;

            byte[] blob = (byte[])data;
            if (blob.IsEmpty())
                return null;

            return ImagePreviewHelperBase.GetImageFromByteArray(blob);
        }
        #endregion
        /// <summary>
        /// Brackets the action with both a data update and a layout restore. The finally ends them
        /// even when the action throws, the update first and then the layout restore.
        /// </summary>
        private void WithGridViewBeginDataAndLayoutUpdate(Action action)
        {
            GridView.BeginUpdate();
            GridView.BeginLayoutRestore();
            try
            {
                action();
            }
            finally
            {
                GridView.EndUpdate();
                GridView.EndLayoutRestore();
            }
        }

        /// <summary>
        /// Replaces the default editor helper so that editors created in the grid raise
        /// EditorCreated.
        /// </summary>
        protected override EditorContainerHelper CreateHelper()
        {
            return new jalsaRenGridEditorContainerHelper(this);
        }
    }
}
