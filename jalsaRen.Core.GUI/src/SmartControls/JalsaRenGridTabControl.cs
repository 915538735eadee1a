/*
 * Shows one grid tab page per relation of a parent form, plus an optional hub page, and lets users
 * reorder, select and drop data onto those pages. Initialize must be called once after
 * construction: it stores the item store and parent, builds the pages allowed by module settings
 * and permissions, places them by per-user saved indexes, attaches page-change handlers and starts
 * the refresh check timer. Holding the left button on a tab for one second and then dragging swaps
 * tabs, and each swap is saved per user until the right-click menu restores the creation order.
 * Dropped data goes to the first accepting page in comparer order.
 */
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraTab;
using DevExpress.XtraTab.ViewInfo;
using jalsaRen.Core.Data;
using jalsaRen.Core.GUI.Bars;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Common.Interfaces;
using jalsaRen.Core.GUI.Controls;
using jalsaRen.Core.GUI.Dialogs;
using jalsaRen.Core.GUI.EventArgs;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI.SettingsProviders;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Modules;
using jalsaRen.Core.Xml.Base;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace jalsaRen.Core.GUI.SmartControls
{
	/// <summary>
	/// <inheritdoc cref="IRelationsControl"/>
	/// </summary>
	public class jalsaRenGridTabControl : XtraTabControl, IRelationsControl, jalsaRen.Core.Interfaces.IPrintableRelationsControl
	{
		/// <summary>
		/// Horizontal screen distance, in pixels, the cursor must travel from the point of the last
		/// swap before another swap happens, so one hover does not make two pages swap back and
		/// forth.
		/// </summary>
		private const int minimalMouseHorizontalMoveToSwitchTabs = 16;

		private IContainer components = null;
		/// <summary>
		/// One-shot delay for drags of outside data: TabControl_DragOver starts it, and the tick
		/// selects the hovered page only if the cursor is still over the page recorded in
		/// rollTabIndex.
		/// </summary>
		private readonly Timer dragNDropTimer = new Timer() { Interval = 1000 };
		private UserSettings userSettingsProvider;
		/// <summary>
		/// Index of the page last hovered by an outside drag; -1 until such a drag hovers a page.
		/// </summary>
		private int rollTabIndex = -1;
		private RelationItems relationItems;

		/// <summary>
		/// Set by the hold timer one second after mouse down; only while it is true does a
		/// left-button move start a tab drag. FinishTabDragDropProcess clears it.
		/// </summary>
		private bool draggingTimeoutExpired = false;
		private Timer draggingTabsStartTimeoutTimer;
		private MouseEventArgs draggingTimeoutExpiredMouseEventArgs;
		private Point mousePositionWhenGotDown;
		/// <summary>
		/// Screen position of the last swap. Starting at (-1, -1), the first swap needs a cursor X
		/// above 15.
		/// </summary>
		private Point lastTimeTabSwitchedMousePosition = new Point(-1, -1);
		/// <summary>
		/// True only while DoDragDrop runs for one of this control's own tabs, so
		/// TabControl_DragOver ignores those drags.
		/// </summary>
		private bool isDraggingTab;
		protected Bars.BarManager barManager;
		protected BarAndDockingController barAndDockingController;
		private Bars.PopupMenu tabsPopupContextMenu;
		private BarButtonItem barRestoreDefaultTabOrderButtonItem;
		private RefreshCheckTimer refreshCheckTimer;
		/// <summary>
		/// Pages in creation order, hub first when one is created; the restore-default-order menu
		/// item moves pages back to this order.
		/// </summary>
		private jalsaRenGridTabPageBase[] originalySortedTabs;

		public jalsaRenGridTabControl()
		{
			// InitializeComponent creates the refresh check timer and wires OnDataChanged; the
			// timer is only enabled at the end of Initialize.
			InitializeComponent();
			this.dragNDropTimer.Tick += this.DragNDropTimerTick;
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IUserLicenseLocalItemStore ItemStore { get; private set; }

		public IRelationGridParent RelationGridParent { get; private set; }

		public RelationItems RelationItems
		{
			get => this.relationItems;
		}

		private jalsaRenGridTabPage SelectedPage => this.SelectedTabPage as jalsaRenGridTabPage;

		public RelationItem CurrentRelationInfo => this.SelectedPage?.Relation;

		/// <summary>
		/// Gives the selected page's table name only when its relation allows adding existing or
		/// new records; null when that is not so or no jalsaRenGridTabPage is selected.
		/// </summary>
		public string CurrentFolderName
		{
			get
			{
				if (this.SelectedPage == null)
					return null;

				bool addExistOrNew = this.SelectedPage.Relation.AddExistRelation || this.SelectedPage.Relation.AddNewRelation;

				return addExistOrNew ? this.SelectedPage.Relation.TableName : null;
			}
		}

		/// <summary>
		/// Parsed as (SelectedPage?.Relation.AddNewRelation ?? false) ? type : null, so it is null
		/// when nothing is selected or adding new records is not allowed.
		/// </summary>
		public string AddNewRelationType
			=> this.SelectedPage?.Relation.AddNewRelation ?? false ? this.SelectedPage.Relation.AddNewRelationRelationType : null;

		public string AddExistingRelationType
			=> this.SelectedPage?.Relation.AddExistRelation ?? false ? this.SelectedPage.Relation.AddExistRelationRelationType : null;

		public string Filter => this.SelectedPage?.Relation.Filter;
		public virtual bool CanAddNew => this.SelectedPage?.Relation.AddNewRelation ?? false;
		public virtual bool CanAddExisting => this.SelectedPage?.Relation.AddExistRelation ?? false;

		/// <summary>
		/// Cast throws on enumeration if any page does not implement IPrintableTabPage.
		/// </summary>
		public IEnumerable<jalsaRen.Core.Interfaces.IPrintableTabPage> PrintableTabPages => this.TabPages.Cast<jalsaRen.Core.Interfaces.IPrintableTabPage>();

		/// <summary>
		/// Full type name of the parent, used as the key under which tab indexes are saved; valid
		/// only after Initialize sets RelationGridParent.
		/// </summary>
		private string ModuleName => RelationGridParent.GetType().ToString();

		/// <summary>
		/// Occurs when a active tab changes.
		/// </summary>
		[Description("Occurs when a active tab changes.")]
		[Category("jalsaRen")]
		[Browsable(true)]
		public event EventHandler FolderNameChanged;

		/// <summary>
		/// The settings provider must exist before the pages are built, since placement reads saved
		/// indexes. The page-change handlers are attached only after the pages exist, so building
		/// them does not run them; InitializePages loads the first page separately.
		/// FolderNameChanged is then raised once for the starting page.
		/// </summary>
		public void Initialize(IUserLicenseLocalItemStore itemStore, IRelationGridParent relationGridParent)
		{
			this.ItemStore = itemStore;
			this.userSettingsProvider = new UserSettings(this.ItemStore);
			this.RelationGridParent = relationGridParent;

			InitializeRelationsTabPages();

			this.SelectedPageChanging += OnSelectedPageChanging;
			this.SelectedPageChanged += OnSelectedPageChanged;

			InvokeFolderNameChanged();

			refreshCheckTimer.Enabled = true;
		}

		/// <summary>
		/// True when at least one page accepts the data.
		/// </summary>
		public bool CanDropData(DataObjectWrapper dataObjectWrapper)
			=> GetGridTabPagesAllowingDataDrop(dataObjectWrapper).Any();

		/// <summary>
		/// The data goes to one page only, the first in RelationItemsDropDataSortComparer order;
		/// nothing happens when no page accepts it.
		/// </summary>
		public void DropData(DataObjectWrapper dataObjectWrapper)
		{
			var targetPageForDataDrop = GetGridTabPagesAllowingDataDrop(dataObjectWrapper).FirstOrDefault();
			targetPageForDataDrop?.OnDropData(dataObjectWrapper);
		}

		private void OnSelectedPageChanged(object sender, TabPageChangedEventArgs e)
			=> InvokeFolderNameChanged();

		private void InvokeFolderNameChanged()
			=> FolderNameChanged?.Invoke(this, System.EventArgs.Empty);

		/// <summary>
		/// Raised by the refresh check timer. Pages whose grid exists and that auto-refresh, which
		/// after a page change means the selected page, are skipped here; every other page only
		/// refreshes its record count.
		/// </summary>
		private void OnDataChanged(object sender, CancelEventArgs e)
		{
			foreach (jalsaRenGridTabPageBase tabPage in TabPages)
			{
				if (!tabPage.IsGridCreated || !tabPage.AutoRefresh)
				{
					tabPage.RefreshRecordsCount();
				}
			}
		}

		/// <summary>
		/// The first page that is a relation grid tab page and whose relation matches.
		/// </summary>
		public IRelationGridTabPage GetRelationGridTabDescriptor(Predicate<RelationItem> predicate)
		{
			return this.TabPages.OfType<IRelationGridTabPage>().FirstOrDefault(x => predicate(x.Relation));
		}

		/// <summary>
		/// A null or empty folder updates every page. Otherwise the hub page updates when HubHelper
		/// includes the folder in the hub, and other pages update only when their table name
		/// matches exactly (ordinal, case-sensitive).
		/// </summary>
		public void UpdateData(string folderName = null)
		{
			foreach (jalsaRenGridTabPageBase tabPage in this.TabPages)
			{
				if (string.IsNullOrEmpty(folderName) || IsPageDataAffectedByFolder(folderName))
				{
					tabPage.UpdateData();
				}

				bool IsPageDataAffectedByFolder(string i)
				{
					if (tabPage is HubGridTabPage)
						return HubHelper.IsFolderIncludedInHub(i);

					return string.Equals(tabPage.Relation.TableName, i);
				}
			}
		}

		#region private methods
		/// <summary>
		/// Creates "grid-tab" based on each relation. <br />
		/// Relations which don't have access rights associated to.
		/// Don't create GridTab and they will
		/// not appear in the system. (Addresses != Company, Contact and Site).
		/// </summary>
		private void InitializeRelationsTabPages()
		{
			// Layout and initialization stay suspended while the context menu and pages are built
			// and are resumed at the end, including when no pages are created.
			this.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();

			RelationGridParent.LinkWithFinished += LinkWithFinished_Handler;
			RelationGridParent.AfterLinkWithNew += LinkWithFinished_Handler;
			// Ctrl+F1 to Ctrl+F12 tab shortcuts work only when the parent is a Control.
			if (RelationGridParent is Control relationGridParentForm)
			{
				relationGridParentForm.KeyDown += KeyDown_Handler;
			}

			this.components = new System.ComponentModel.Container();

			this.TabPages.TabControl.DragOver += TabControl_DragOver;
			this.MouseDown += SaveDragBoxRectangleOnMouseDown;
			this.MouseMove += DragHoldedTabOnMouseMove;
			this.DragOver += DragHoldedTabOnDragOver;
			this.MouseUp += FinishTabDragDropProcessOnMouseUp;
			this.DragDrop += FinishTabDragDropProcessOnDragDrop;

			// Hold delay: a tab drag may start only after the left button has stayed down for one
			// second.
			draggingTabsStartTimeoutTimer = new Timer(this.components) { Enabled = false, Interval = 1000 };
			draggingTabsStartTimeoutTimer.Tick += StartTabDragDropProcessOnTick;

			this.MouseClick += jalsaRenGridTabControl_MouseClick;

			this.barManager = new Bars.BarManager(this.components);
			this.barAndDockingController = new BarAndDockingController(this.components);
			this.barRestoreDefaultTabOrderButtonItem = new DevExpress.XtraBars.BarButtonItem();
			this.tabsPopupContextMenu = new Bars.PopupMenu(this.barManager);
			((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tabsPopupContextMenu)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.barAndDockingController)).BeginInit();

			this.barManager.Controller = this.barAndDockingController;
			this.barManager.Form = this.Parent;
			this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
			this.barRestoreDefaultTabOrderButtonItem});

			this.barRestoreDefaultTabOrderButtonItem.Caption = ResourceManager.GetResourceString("TABCONTROL_RESTORE_DEFAULT_TABS_ORDER");
			this.barRestoreDefaultTabOrderButtonItem.Id = 0;
			this.barRestoreDefaultTabOrderButtonItem.Name = "barRestoreDefaultTabOrderButtonItem";
			this.barRestoreDefaultTabOrderButtonItem.ItemClick += barRestoreDefaultTabOrderButtonItem_ItemClick;

			this.tabsPopupContextMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
			new DevExpress.XtraBars.LinkPersistInfo(this.barRestoreDefaultTabOrderButtonItem)});

			this.tabsPopupContextMenu.Manager = this.barManager;
			this.tabsPopupContextMenu.Name = "tabsPopupContextMenu";

			relationItems = GetRelationItemsDefinition();

			var permissionsManager = PermissionsManager.Create(ItemStore);
			// With no relation definitions, or none whose module is accessible, the parent hides
			// the whole container and no pages are built.
			if (relationItems is null || !relationItems.Items.Any(x => permissionsManager.IsModuleAccessible(x.TableName, suppressLicenseRestrictionsCheck: false)))
			{
				RelationGridParent.HideRelationsControlContainer();
			}
			else
			{
				// Pages with a saved index are added in ascending index order at that position, or
				// appended when the index is past the end; pages without one are then inserted at
				// the front in reverse so they keep creation order. Example: {1:B, 3:C} and
				// unindexed [A, D] give [B, C], then [A, D, B, C].
				CreateGridTabs(permissionsManager, out var tabsWithoutIndexes, out var tabsWithIndexes, out var savePagesIndexesRequired);

				foreach (var keyValue in tabsWithIndexes)
				{
					if (keyValue.Key >= TabPages.Count)
						TabPages.Add(keyValue.Value);
					else
						TabPages.Insert(keyValue.Key, keyValue.Value);
				}

				foreach (var tabPage in tabsWithoutIndexes.AsEnumerable().Reverse())
				{
					TabPages.Insert(0, tabPage);
				}

				InitializePages();

				// Set only when the hub page took slot 0 and shifted the saved folder indexes, so
				// the shifted order is stored.
				if (savePagesIndexesRequired)
					SaveTabPageIndexes();

				// Keeps each page's TabIndex equal to its position.
				UpdateTabIndexesOnTabPages();
			}

			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tabsPopupContextMenu)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.barAndDockingController)).EndInit();

			this.ResumeLayout(false);
		}

		protected virtual jalsaRenGridTabPageBase CreateGridTabPage(RelationItem relationItem)
			=> RelationGridParent.FormManager.GetAssemblyByModuleName(relationItem.ProjectName).Module.CreateGridTabPage(ItemStore, RelationGridParent, relationItem);

		protected virtual RelationItems GetRelationItemsDefinition()
			=> RelationGridParent.RelationItems;

		/// <summary>
		/// Position 0 is reserved for the hub page when one will be created, so relation pages are
		/// numbered from 1 in that case.
		/// </summary>
		private void CreateGridTabs(PermissionsManager permissionsManager, out List<jalsaRenGridTabPageBase> tabsWithoutIndexes, out SortedDictionary<int, jalsaRenGridTabPageBase> tabsWithIndexes, out bool savePagesIndexesRequired)
		{
			tabsWithoutIndexes = new List<jalsaRenGridTabPageBase>();
			tabsWithIndexes = new SortedDictionary<int, jalsaRenGridTabPageBase>();

			var createHubPage = HubHelper.ShouldBeHubPageCreated(permissionsManager, relationItems);
			var createPageIndex = createHubPage ? 1 : 0;
			this.originalySortedTabs = new jalsaRenGridTabPageBase[(relationItems.Items.Length + createPageIndex)];

			foreach (var nextRelationItem in relationItems.Items)
			{
				// Relations that ask for a table-name check are skipped when their module is
				// disabled or not accessible; the others are always created.
				if (nextRelationItem.CheckModulePermissionsByTableName
					&& (!ModulesSettings.Instance.IsEnabled(nextRelationItem.TableName) || !permissionsManager.IsModuleAccessible(nextRelationItem.TableName, suppressLicenseRestrictionsCheck: false)))
				{
					continue;
				}
				var newTabPage = CreateGridTabPage(nextRelationItem);
				// Page name is the table name plus the running position, e.g. table Contact at
				// position 1 gives Contact1.
				newTabPage.Name = string.Format("{0}{1}", nextRelationItem.TableName, createPageIndex);

				// The creation position is passed as the default index for pages with no saved
				// value.
				SetTabPageIndexByUserSettings(tabsWithoutIndexes, tabsWithIndexes, newTabPage, createPageIndex);

				this.originalySortedTabs[createPageIndex++] = newTabPage;
			}

			savePagesIndexesRequired = false;

			if (!createHubPage)
				return;

			if (HubHelper.ShouldBeHubPageCreated(permissionsManager, relationItems))
			{
				var hubPage = CreateHubGridTabPage();
				this.originalySortedTabs[0] = hubPage;

				SetHubIndexByUserSettings(hubPage, tabsWithoutIndexes, ref tabsWithIndexes, out savePagesIndexesRequired);
			}
		}

		protected virtual HubGridTabPage CreateHubGridTabPage()
			=> new HubGridTabPage(RelationGridParent, ItemStore, relationItems);

		/// <summary>
		/// A page with index -1, or whose saved index another page has already claimed, goes to the
		/// unindexed list and ends up at the front; for duplicate indexes the earlier page wins the
		/// slot.
		/// </summary>
		private void SetTabPageIndexByUserSettings(List<jalsaRenGridTabPageBase> tabsWithoutIndexes, SortedDictionary<int, jalsaRenGridTabPageBase> tabsWithIndexes, jalsaRenGridTabPageBase tabPage, int defaultPageIndex = -1)
		{
			var savedPageIndex = userSettingsProvider.LoadTabPageIndex(ModuleName, tabPage, defaultPageIndex);
			if (savedPageIndex == -1 || tabsWithIndexes.ContainsKey(savedPageIndex))
			{
				tabsWithoutIndexes.Add(tabPage);
			}
			else
			{
				tabsWithIndexes.Add(savedPageIndex, tabPage);
			}
		}

		// if eWeb adds subsequent folders to the beginning of the TabPages collection,
		// it must be synced with the default pages order: prefer to use the provided hub page index over folder pages indexes
		private void SetHubIndexByUserSettings(HubGridTabPage hubPage, List<jalsaRenGridTabPageBase> tabsWithoutIndexes, ref SortedDictionary<int, jalsaRenGridTabPageBase> tabsWithIndexes, out bool savePagesIndexesRequired)
		{
			savePagesIndexesRequired = false;
			if (userSettingsProvider.LoadTabPageIndex(ModuleName, hubPage, -1) == -1 && tabsWithIndexes.ContainsKey(0))
			{
				var updatedTabsWithIndexes = new SortedDictionary<int, jalsaRenGridTabPageBase>();
				foreach (var keyValue in tabsWithIndexes)
				{
					updatedTabsWithIndexes.Add(keyValue.Key + 1, keyValue.Value);
				}
				tabsWithIndexes = updatedTabsWithIndexes;
				savePagesIndexesRequired = true;
			}
			SetTabPageIndexByUserSettings(tabsWithoutIndexes, tabsWithIndexes, hubPage, 0);
		}

		/// <summary>
		/// Handles drags of this control's own tabs. e.X and e.Y are screen coordinates, so they
		/// are converted before the hit test.
		/// </summary>
		private void DragHoldedTabOnDragOver(object sender, DragEventArgs e)
		{
			var pointInTabControl = new Point(e.X, e.Y);
			var point = this.PointToClient(pointInTabControl);
			var hitInfo = this.CalcHitInfo(point);
			if (hitInfo.Page != null)
			{
				var hoverPage = (jalsaRenGridTabPageBase)hitInfo.Page;
				var draggedPage = GetDraggedGridTabPage(new DataObjectWrapper(e.Data));
				if (draggedPage is null)
					return;

				e.Effect = DragDropEffects.Move;
				var draggedPageIndex = this.TabPages.IndexOf(draggedPage);
				int hoverPageIndex = this.TabPages.IndexOf(hoverPage);
				// Measured in screen X against the last swap point.
				var mouseMoveIsNotEmpty = Math.Abs(pointInTabControl.X - lastTimeTabSwitchedMousePosition.X) > minimalMouseHorizontalMoveToSwitchTabs;
				if (draggedPageIndex != hoverPageIndex && mouseMoveIsNotEmpty)
				{
					this.lastTimeTabSwitchedMousePosition = pointInTabControl;

					var fromPage = (jalsaRenGridTabPageBase)this.TabPages[draggedPageIndex];
					var toPage = (jalsaRenGridTabPageBase)this.TabPages[hoverPageIndex];
					// Target is the hover index moved one step toward the dragged page's old side.
					// With dragged 3 and hover 1 the target is 2; with dragged 1 and hover 3 it is
					// 2.
					var targetIndex = Math.Sign(draggedPageIndex - hoverPageIndex) + hoverPageIndex;

					this.TabPages.Move(hoverPageIndex, fromPage);
					this.TabPages.Move(targetIndex, toPage);
					this.SelectedTabPage = fromPage;

					// Every swap rewrites all saved indexes, renumbers TabIndex and asks the
					// parent to reorder its relation menus to match.
					SaveTabPageIndexes();
					UpdateTabIndexesOnTabPages();
					RelationGridParent.SortRelationsMenus();
				}
			}
			else
			{
				// Hovering outside a tab header refuses the drop.
				e.Effect = DragDropEffects.None;
			}
		}

		/// <summary>
		/// Null for drags that do not carry a TabPageWrapper, that is, outside data.
		/// </summary>
		protected jalsaRenGridTabPageBase GetDraggedGridTabPage(DataObjectWrapper dataObject)
			=> dataObject.GetDataPresent(typeof(TabPageWrapper)) ? ((TabPageWrapper)dataObject.GetData(typeof(TabPageWrapper))).TabPage : null;

		/// <summary>
		/// Saves each page's current position under ModuleName.
		/// </summary>
		private void SaveTabPageIndexes()
		{
			for (var tabIndex = 0; tabIndex < this.TabPages.Count; tabIndex++)
			{
				userSettingsProvider.SaveTabPageIndex(ModuleName, (jalsaRenGridTabPageBase)this.TabPages[tabIndex], tabIndex);
			}
		}

		private void InitializePages()
		{
			foreach (jalsaRenGridTabPageBase tabPage in this.TabPages)
			{
				tabPage.InitializePage();
			}

			// Print-only parents skip the eager load; ForceTabPagesLoadData can load every page
			// synchronously.
			if (!RelationGridParent.IsPrintOnly && this.TabPages.Count > 0)
			{
				// The first page is loaded eagerly because selecting it triggers no
				// SelectedPageChanging. Nothing is loaded when no page was created.
				var startPage = (jalsaRenGridTabPageBase)this.TabPages[0];
				startPage.DisplayData(async: true);
				startPage.AutoRefresh = true;
			}
		}

		/// <summary>
		/// Drag payload for tab moves. The type is private, so only drags started by this control
		/// class are recognised as tab moves.
		/// </summary>
		private class TabPageWrapper
		{
			public jalsaRenGridTabPageBase TabPage { get; }

			public TabPageWrapper(jalsaRenGridTabPageBase page)
			{
				if (page is null)
					throw new ArgumentNullException(nameof(page));

				this.TabPage = page;
			}
		}

		private void DragHoldedTabOnMouseMove(object sender, MouseEventArgs e)
		{
			// After the hold timer expires, the next left-button move starts a modal DoDragDrop of
			// the selected page. isDraggingTab and the repaints bracket that call. Before expiry,
			// moving more than 4 pixels on both axes stops the hold timer, so a quick diagonal
			// drag never becomes a tab move.
			if (e.Button == MouseButtons.Left && this.SelectedTabPage != null)
			{
				if (draggingTimeoutExpired)
				{
					this.isDraggingTab = true;
					this.Invalidate();
					this.DoDragDrop(new TabPageWrapper(this.SelectedTabPage as jalsaRenGridTabPageBase), DragDropEffects.All);
					this.Invalidate();
					this.isDraggingTab = false;
				}
				else if (Math.Abs(e.Location.X - mousePositionWhenGotDown.X) > 4 && Math.Abs(e.Location.Y - mousePositionWhenGotDown.Y) > 4)
				{
					// always call (no condition checking) because the timer is started only when mouse down event occurs
					draggingTabsStartTimeoutTimer.Enabled = false;
				}
			}
		}

		private void SaveDragBoxRectangleOnMouseDown(object sender, MouseEventArgs e)
		{
			// I don't know how this property is silently changed, but it's the reason for not
			// allowing dropping tabs occasionally (on the 2nd or next try).
			this.TabPages.TabControl.AllowDrop = true;
			// Starts the one-second hold and records where the button went down for the 4-pixel
			// check.
			this.draggingTabsStartTimeoutTimer.Enabled = true;
			this.draggingTimeoutExpiredMouseEventArgs = e;
			this.mousePositionWhenGotDown = e.Location;
		}

		/// <summary>
		/// Runs on mouse up or drop and ends any pending hold, so the next drag needs a fresh
		/// one-second hold.
		/// </summary>
		private void FinishTabDragDropProcess()
		{
			// I don't know how this property is silently changed, but it's the reason for not
			// allowing dropping tabs occasionally (on the 2nd or next try).
			this.TabPages.TabControl.AllowDrop = false;
			this.draggingTabsStartTimeoutTimer.Enabled = false;
			this.draggingTimeoutExpired = false;
		}

		private void FinishTabDragDropProcessOnDragDrop(object sender, DragEventArgs e)
		{
			FinishTabDragDropProcess();
		}

		private void FinishTabDragDropProcessOnMouseUp(object sender, MouseEventArgs e)
		{
			FinishTabDragDropProcess();
		}

		private void StartTabDragDropProcessOnTick(object sender, System.EventArgs e)
		{
			// timer generates only one event - disable it now
			this.draggingTabsStartTimeoutTimer.Enabled = false;
			// The next left-button mouse move will start the tab drag.
			this.draggingTimeoutExpired = true;
		}

		/// <summary>
		/// A right click anywhere on the control opens the tab menu at the screen cursor position.
		/// </summary>
		private void jalsaRenGridTabControl_MouseClick(object sender, MouseEventArgs e)
		{
			if (e.Button != MouseButtons.Right)
				return;

			this.tabsPopupContextMenu.ShowPopup(System.Windows.Forms.Control.MousePosition);
		}

		private void barRestoreDefaultTabOrderButtonItem_ItemClick(object sender, ItemClickEventArgs e)
		{
			BeginUpdate();
			try
			{
				// Moving the originals to the front from last to first leaves them in creation
				// order. Example: originals [H, A, B], current [B, H, A]: B to 0 gives [B, H, A],
				// A gives [A, B, H], H gives [H, A, B].
				for (int originalReservedTabIndex = originalySortedTabs.Length - 1; originalReservedTabIndex >= 0; originalReservedTabIndex--)
				{
					TabPages.Move(0, originalySortedTabs[originalReservedTabIndex]);
				}
			}
			finally
			{
				EndUpdate();
			}

			// Saved indexes are deleted, so the next build falls back to default positions.
			GUI.Common.Design.DisplayWaitCursor(() => { this.userSettingsProvider.DeleteSavedTabPageIndexes(ModuleName); });
		}

		private void DragNDropTimerTick(object sender, System.EventArgs e)
		{
			// Stopped at once so each hover selects at most one page.
			this.dragNDropTimer.Stop();
			var tabPageIndex = DropLocationTabPageIndex(Control.MousePosition.X, Control.MousePosition.Y);
			if (tabPageIndex >= 0 && this.rollTabIndex == tabPageIndex)
			{
				TabPages.TabControl.SelectedTabPageIndex = tabPageIndex;
			}
		}

		/// <summary>
		/// For outside drags this handler refuses the drop and records the hovered page for the
		/// one-second auto-select.
		/// </summary>
		private void TabControl_DragOver(object sender, DragEventArgs e)
		{
			if (!this.isDraggingTab)
			{
				e.Effect = DragDropEffects.None;
				var tabPageIndex = DropLocationTabPageIndex(e.X, e.Y);
				if (tabPageIndex > 0)
				{
					rollTabIndex = tabPageIndex;
					dragNDropTimer.Start();
				}
			}
		}

		/// <summary>
		/// Takes screen coordinates and returns the index of the tab under them, or -1 when no page
		/// is hit.
		/// </summary>
		private int DropLocationTabPageIndex(int x, int y)
		{
			var hitInfo = CalcHitInfo(PointToClient(new Point(x, y)));
			if (hitInfo.Page is XtraTabPage dropLocationPage)
			{
				var dropLocationPageIndex = TabPages.IndexOf(dropLocationPage);
				if (dropLocationPageIndex >= 0)
				{
					return dropLocationPageIndex;
				}
			}
			return -1;
		}

		/// <summary>
		/// After linking, only pages showing the child table, or the hub that includes it, are
		/// refreshed.
		/// </summary>
		private void LinkWithFinished_Handler(object sender, LinkEventArgs args)
		{
			UpdateData(args.ChildTableName);
		}

		public void ActivateTab(string tableName)
		{
			var page = GetPageByFolderName(tableName);
			if (page is null)
				return;

			// Selecting runs OnSelectedPageChanging, which may cancel the change for a
			// licence-restricted page.
			this.SelectedTabPage = page;
		}

		public void SetTabGridFilter(string tableName, string filter)
		{
			var page = GetPageByFolderName(tableName);
			if (page is null)
				return;

			// Replaces the whole active filter and turns it on.
			page.ActiveFilterString = filter;
			page.ActiveFilterEnabled = true;
		}

		public void SetTabGridFilter(string tableName, string columnName, ColumnFilterInfo filter, bool clearCurrentFilterString)
		{
			var page = GetPageByFolderName(tableName);
			if (page is null)
				return;

			page.SetColumnFilter(columnName, filter, clearCurrentFilterString);
		}

		public void RefreshLicenseRestrictions()
		{
			foreach (IFunctionalityRestrictingElement functionalityLimitable in this.TabPages.OfType<IFunctionalityRestrictingElement>())
			{
				functionalityLimitable.RefreshLicenceFunctionalityRestriction();
			}
		}

		/// <summary>
		/// Returns the first jalsaRenGridTabPage whose table name matches exactly; null or empty
		/// names return null.
		/// </summary>
		private jalsaRenGridTabPageBase GetPageByFolderName(string tableName)
		{
			if (string.IsNullOrEmpty(tableName))
				return null;

			foreach (var tabPage in this.TabPages)
			{
				var page = tabPage as jalsaRenGridTabPage;
				if (page != null && tableName == page.Relation.TableName)
				{
					return page;
				}
			}
			return null;
		}

		private void KeyDown_Handler(object sender, KeyEventArgs e)
		{
			// Only Ctrl without Alt or Shift is handled.
			if (e.Alt || !e.Control || e.Shift)
				return;

			int keyIndex;
			switch (e.KeyCode)
			{
				case Keys.F1:
				case Keys.F2:
				case Keys.F3:
				case Keys.F4:
				case Keys.F5:
				case Keys.F6:
				case Keys.F7:
				case Keys.F8:
				case Keys.F9:
				case Keys.F10:
				case Keys.F11:
				case Keys.F12:
					// F1 to F12 have consecutive key codes, so Ctrl+F1 gives 0 and Ctrl+F3 gives
					// 2.
					keyIndex = e.KeyCode - Keys.F1;
					break;

				default:
					return;
			}

			// Keys beyond the page count are left unhandled.
			if (keyIndex < this.TabPages.Count)
			{
				this.SelectedTabPageIndex = keyIndex;
				e.Handled = true;
			}
		}

		/// <summary>
		/// A licence-restricted page shows the upgrade dialog and the change is cancelled.
		/// Otherwise the previous page stops auto-refreshing and hides its customization form, and
		/// the new page loads asynchronously under a wait cursor and starts auto-refreshing, which
		/// OnDataChanged relies on.
		/// </summary>
		private void OnSelectedPageChanging(object sender, TabPageChangingEventArgs e)
		{
			jalsaRenGridTabPageBase jalsaRenPage = e.Page as jalsaRenGridTabPageBase;
			if (jalsaRenPage is null)
				return;

			if (jalsaRenPage.IsFunctionalityRestrictedByLicence)
			{
				UpgradeUserLicenseDialog.Show(jalsaRenPage.FunctionalityLicenceRestriction, null);
				e.Cancel = true;
			}
			else
			{
				jalsaRenGridTabPageBase disactivatedPage = e.PrevPage as jalsaRenGridTabPageBase;
				if (disactivatedPage != null)
				{
					disactivatedPage.AutoRefresh = false;
					disactivatedPage.HideCustomizationForm();
				}
				// Load data about selected relation
				GUI.Common.Design.DisplayWaitCursor(() =>
				{
					jalsaRenPage.DisplayData(async: true);
					jalsaRenPage.AutoRefresh = true;
				});
			}
		}

		/// <summary>
		/// Loads synchronously every page whose grid is not created or whose data is not loaded
		/// yet.
		/// </summary>
		public void ForceTabPagesLoadData()
		{
			foreach (jalsaRenGridTabPageBase tabPage in this.TabPages)
			{
				if (!tabPage.IsGridCreated || !tabPage.IsGridDataLoaded)
					tabPage.DisplayData(async: false);
			}
		}

		/// <summary>
		/// Called after the pages are built and after every drag swap.
		/// </summary>
		private void UpdateTabIndexesOnTabPages()
		{
			for (var currentIndex = 0; currentIndex < this.TabPages.Count; currentIndex++)
			{
				this.TabPages[currentIndex].TabIndex = currentIndex;
			}
		}
		#endregion

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.refreshCheckTimer = new RefreshCheckTimer(this.components);
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// refreshCheckTimer
			// 
			this.refreshCheckTimer.EnableChangesChecking = true;
			this.refreshCheckTimer.DataChanged += OnDataChanged;
			// 
			// jalsaRenGridTabControl
			// 
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Timers are stopped and disposed before the component container, and the drag timer
		/// handler is detached first.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (this.refreshCheckTimer is not null)
				{
					this.refreshCheckTimer.Stop();
					this.refreshCheckTimer.Dispose();
				}

				if (this.dragNDropTimer is not null)
				{
					this.dragNDropTimer.Tick -= this.DragNDropTimerTick;
					this.dragNDropTimer.Stop();
					this.dragNDropTimer.Dispose();
				}

				components?.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The query is lazy and runs again on each enumeration, checking each page's
		/// IsDropDataSupported every time.
		/// </summary>
		private IOrderedEnumerable<jalsaRenGridTabPageBase> GetGridTabPagesAllowingDataDrop(DataObjectWrapper dataObjectWrapper)
		{
			return TabPages.OfType<jalsaRenGridTabPageBase>()
				.Where(x => x.IsDropDataSupported(dataObjectWrapper))
				.OrderBy(x => x.Relation, new RelationItemsDropDataSortComparer());
		}
	}
}
