/*
 * Extends a DevExpress grid view with permission-aware cell editing, a context menu built from the
 * hosting data grid, and bulk printing with a progress dialog. When a popup is requested,
 * DisplayCustomMenu lazily builds one of two cached menus: one for clicks on a loaded data cell
 * and one for anywhere else. Their items are supplied by the parent IDataGrid and tagged with
 * string keys. Each time a menu opens, its BeforePopup handler recomputes visibility, enablement
 * and check marks from the current selection, item store, permissions and licence, and rebuilds
 * the category, report, Word and PDF sub-menus. Clicks funnel through MenuItem_Click, which lets
 * ContextMenuItemClick subscribers handle an item first and otherwise switches on the tag to raise
 * a public event or run a module function. Selection helpers turn selected or focused row handles
 * into item GUIDs and folder identificators that most of these steps share.
 */
#region Using Directives

using DevExpress.Data;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Filtering;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Localization;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Printing;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Preview;
using DevExpress.XtraRichEdit.Menu;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Copying;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.Data.Permissions;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.Base.Filtering;
using jalsaRen.Core.GUI.Bars;
using jalsaRen.Core.GUI.Bars.Menu;
using jalsaRen.Core.GUI.Common;
using static jalsaRen.Core.GUI.Common.Design;
using jalsaRen.Core.GUI.Data;
using jalsaRen.Core.GUI.Data.BusinessObjects;
using jalsaRen.Core.GUI.Dialogs;
using jalsaRen.Core.GUI.Enums;
using jalsaRen.Core.GUI.EventArgs;
using jalsaRen.Core.GUI.Extensions;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.GUI.Grid.Filtering;
using jalsaRen.Core.GUI.Grid.Helpers;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI.Workflow;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Licence.Enumerations;
using jalsaRen.Core.Modules;
using jalsaRen.Core.OutlookAccess;
using jalsaRen.Core.OutlookAccess.Folders;
using jalsaRen.Core.OutlookAccess.Helpers;
using jalsaRen.Core.OutlookAccess.Interfaces;
using jalsaRen.Core.Remoting;
using jalsaRen.Core.Resources;
using jalsaRen.Core.Threading;
using jalsaRen.Core.Workflow;
using jalsaRen.Resources;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using OutlookItem = jalsaRen.Core.Data.OutlookItem;
using TaskFollowUpType = jalsaRen.Core.Enums.TaskFollowUpType;
using PopupMenuShowingEventArgs = DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventArgs;
using Application = System.Windows.Forms.Application;
using CopyItemInfo = jalsaRen.Core.Data.CopyItemInfo;
using CopyItemRelationInfo = jalsaRen.Core.Data.CopyItemRelationInfo;
using ModulePermission = jalsaRen.Core.Data.Permissions.ModulePermission;
using CategorizationHelper = jalsaRen.Core.GUI.Helpers.CategorizationHelper;

#endregion

namespace jalsaRen.Core.GUI.Grid {
  public class jalsaRenGridView : GridViewBase {
    #region // Definitions ////////////////////////////////////////////////////////

    /// <summary>
    /// Assembly holding this class, used by GetCaptionFromAssemblyResources so captions are looked
    /// up in this assembly's resources.
    /// </summary>
    private static readonly Assembly _currentAssembly = Assembly.GetAssembly(typeof(jalsaRenGridView));

    /// <summary>
    /// Menu for right-clicks on a cell of a loaded data row; null until DisplayCustomMenu first
    /// needs it, then built once by CreateInCellMenuItems and reused, with its state refreshed on
    /// every popup.
    /// </summary>
    private GridViewMenu contextMenuInCell;
    /// <summary>
    /// Menu for right-clicks outside data cells, such as on empty grid space; built once on first
    /// demand by CreateOutCellMenuItems and reused afterwards.
    /// </summary>
    private GridViewMenu contextMenuOutCell;
    /// <summary>
    /// Kept so SetImportAndSynchronizeMenuItemsState can enable or disable the Import to Outlook
    /// entry, which has no case of its own in the per-item state switch.
    /// </summary>
    private DXMenuItem importToOutlookMenuItem;
    /// <summary>
    /// Reports parent item; RecreateReportMenuItems replaces its children when the parent grid's
    /// report list changes between popups.
    /// </summary>
    private DXSubMenuItem reportsMenuItem;
    /// <summary>
    /// Categories parent item; RecreateCategoriesMenuItems swaps its children and
    /// RefreshCategoryItemsState sets their check marks from the selection.
    /// </summary>
    private DXSubMenuItem categoriesMenuItem;
    /// <summary>
    /// Set after the first out-cell popup in a relation grid, so the Click handler of the
    /// module-supplied New item is attached only during that first popup.
    /// </summary>
    private bool contextMenuOutCellBeforePopupInit;
    /// <summary>
    /// Set by dataGrid_BeforeDataSourceUpdated and cleared by dataGrid_AfterDataSourceUpdated;
    /// BulkPrint sets it itself before waiting and loops until an update completes.
    /// </summary>
    private bool updatingDataSource = true;

    /// <summary>
    /// Signatures of the menu events below; MenuItem_Click and its helpers fill their arguments
    /// from the selection, from a print type string such as "items" or "labels", or from the
    /// clicked check item's state.
    /// </summary>
    public delegate void OpenMenuItemClickHandler(object sender, ItemIdentificatorsEventArgs identificators);
    public delegate void OpenProjectMenuItemDelegate(OutlookItem leadItem);
    public delegate void PrintMenuItemEventHandler(string type, jalsaRenGridView view);
    public delegate string SendMailMenuItemDelegate(Guid[] itemGuids);
    public delegate void SetTasksFollowUpSubMenuItemClickHandler(string menuItemIdentifier);
    public delegate void SynchronizeWithOutlookMenuItemDelegate(bool synchronize);
    public delegate void ToggleItemsOfflineStateDelegate(Guid[] itemGuids, bool deleteLocalItems);

    /// <summary>
    /// Raised by ProgressProvidingViewPrintInfo while a document is created; BulkPrint subscribes
    /// only for the duration of its own document creation so its progress dialog follows the print
    /// engine.
    /// </summary>
    private event EventHandler<int> ReportPrintProgress;

    /// <summary>Occurs when user clicks on the Existing menu item.</summary>
    [ToolboxItem(true), Description("Occurs when user clicks on the Existing menu item."), Category("jalsaRen")]
    public event EventHandler ExistingMenuItemClick;

    /// <summary>Occurs when user clicks on the New menu item.</summary>
    [ToolboxItem(true), Description("Occurs when user clicks on the Open menu item."), Category("jalsaRen")]
    public event EventHandler NewMenuItemClick;

    /// <summary>Occurs when user clicks on the Open menu item.</summary>
    [ToolboxItem(true), Description("Occurs when user clicks on the Open menu item."), Category("jalsaRen")]
    public event OpenMenuItemClickHandler OpenMenuItemClick;

    /// <summary>Occurs when user clicks on the Open project menu item.</summary>
    [ToolboxItem(true), Description("Occurs when user clicks on the Open project menu item."), Category("jalsaRen")]
    public event OpenProjectMenuItemDelegate OpenProjectMenuItemClick;
    
    /// <summary>
    /// Raised by OnOpenInWayMenuItemClick with the selected item identificators; the entry is shown
    /// only in the Documents and Emails folders.
    /// </summary>
    [ToolboxItem(true), Description("Occurs when user clicks on the Open in jalsaRen menu item."), Category("jalsaRen")]
    public event OpenMenuItemClickHandler OpenIneWayMenuItemClick;
    
    /// <summary>Occurs when user clicks on the Copy record menu item.</summary>
    [ToolboxItem(true), Description("Occurs when user clicks on the Copy record menu item."), Category("jalsaRen")]
    public event EventHandler CopyRecordMenuItemClick;

    /// <summary>
    /// Raised when the Copy and merge entry is clicked; it carries no data, so handlers read the
    /// selection from this view.
    /// </summary>
    [ToolboxItem(true), Description("Occurs when user clicks on the Copy and merge menu item."), Category("jalsaRen")]
    public event EventHandler CopyAndMergeRecordsMenuItemClick;

    /// <summary>Occurs when user clicks on the Remove menu item.</summary>
    [ToolboxItem(true), Description("Occurs when user clicks on the Remove menu item."), Category("jalsaRen")]
    public event EventHandler RemoveMenuItemClick;

    /// <summary>Occurs when user clicks on the Save to disk menu item.</summary>
    [ToolboxItem(true), Description("Occurs when user clicks on the Save to disk menu item."), Category("jalsaRen")]
    public event EventHandler SaveToDiskMenuItemClick;

    /// <summary>Occurs when user clicks on the Print menu item.</summary>
    [ToolboxItem(true), Description("Occurs when user clicks on the Print menu item."), Category("jalsaRen")]
    public event PrintMenuItemEventHandler PrintMenuItemClick;

    /// <summary>
    /// Raised for the Import to Outlook entry, which SetImportAndSynchronizeMenuItemsState disables
    /// while the whole selection is already synchronized.
    /// </summary>
    [ToolboxItem(true), Description("Occurs when user clicks on the Import to outlook menu item."), Category("jalsaRen")]
    public event EventHandler ImportToOutlookMenuItemClick;

    /// <summary>Occurs when user clicks on the Send E-mail menu item.</summary>
    [ToolboxItem(true), Description("Occurs when user clicks on the Send E-mail menu item."), Category("jalsaRen")]
    public event Action SendMailMenuItemClick;

    /// <summary>Occurs when user clicks on the Synchronize to outlook menu item.</summary>
    [ToolboxItem(true), Description("Occurs when user clicks on the Synchronize to outlook menu item."), Category("jalsaRen")]
    public event SynchronizeWithOutlookMenuItemDelegate SynchronizeWithOutlookMenuItemClick;

    /// <summary>Occurs when user clicks on the Toggle items offline state menu item.</summary>
    [ToolboxItem(true), Description("Occurs when user clicks on the Toggle items offline state menu item."), Category("jalsaRen")]
    public event ToggleItemsOfflineStateDelegate ToggleItemsOfflineStateMenuItemClick;

    /// <summary>Occurs when a user clicks on 'Mark task as completed' menu item.</summary>
    [ToolboxItem(true), Description("Occurs when a user clicks on 'Mark task as completed' menu item."), Category("jalsaRen")]
    public event Action MarkTasksAsCompletedMenuItemClick;

    /// <summary>Occurs when a user clicks on Follow up sub menu item.</summary>
    [ToolboxItem(true), Description("Occurs when a user clicks on Follow up sub menu item."), Category("jalsaRen")]
    public event SetTasksFollowUpSubMenuItemClickHandler SetTasksFollowUpMenuItemClick;

    /// <summary>Occurs when a user clicks on 'Convert calendar to workreport' menu item.</summary>
    [ToolboxItem(true), Description("Occurs when a user clicks on 'Convert calendar to workreport' menu item."), Category("jalsaRen")]
    public event Action ConvertCalendarToWorkReport;

    /// <summary>Occurs when a user clicks on 'Convert calendar to journal' menu item.</summary>
    [ToolboxItem(true), Description("Occurs when a user clicks on 'Convert calendar to journal' menu item."), Category("jalsaRen")]
    public event Action ConvertCalendarToJournal;

    /// <summary>Occurs when a user clicks on 'Send by e-mail' menu item.</summary>
    [ToolboxItem(true), Description("Occurs when a user clicks on 'Send by e-mail' menu item."), Category("jalsaRen")]
    public event Action SendByEmailItemClick;

    /// <summary>Occurs when a user clicks on 'Setup individual discount' menu item.</summary>
    [ToolboxItem(true), Description("Occurs when a user clicks on 'Send by e-mail' menu item."), Category("jalsaRen")]
    public event Action SetupIndividualDiscountItemClick;

    

    /// <summary>
    /// Raised for each menu item on every popup after the built-in state rules run, with the second
    /// argument true on the in-cell path and false on the out-cell path, so subscribers can change
    /// Visible or Enabled. In-cell items a subscriber hides skip the second, heavier state pass.
    /// </summary>
    public event EventHandler<MenuItemEventArgs> SetMenuItemState;
    /// <summary>
    /// Raised by MenuItem_Click with the clicked Word-export item as sender, which is either the
    /// parent item or one of its sub-items.
    /// </summary>
    public event EventHandler ExportToWordMenuItemClick;
    public event EventHandler SendAsPdfMenuItemClick;
    public event EventHandler ActivateCartsMenuItemClick;

    /// <summary>
    /// CreateInCellMenu is raised once at the end of CreateInCellMenuItems and CreateOutCellMenu at
    /// the end of CreateOutCellMenuItems, so subscribers can add or change items before the menu is
    /// cached and reused.
    /// </summary>
    public event EventHandler<ViewMenuEventArgs> CreateInCellMenu;
    public event EventHandler<ViewMenuEventArgs> CreateOutCellMenu;
    /// <summary>
    /// Raised first for every click routed through MenuItem_Click; when the args come back with
    /// Handled set, the built-in dispatch for that click is skipped.
    /// </summary>
    public event EventHandler<MenuItemClickedEventArgs> ContextMenuItemClick;

    /// <summary>
    /// Occurs when user click to InCell popup menu item Send calendar invitation
    /// </summary>
    public event EventHandler SendCalendarInvitationMenuItemClick;

    /// <summary>
    /// Forwarded from autosaving column editors only after the column permission check passes; a
    /// rejected edit never reaches subscribers.
    /// </summary>
    public event ChangingEventHandler EditValueChanging;
    /// <summary>
    /// Raised by IsChangeTasksStateToCompletedStateEnabled to obtain a task's business object;
    /// without a subscriber that sets BusinessObject, no task qualifies and Mark as completed stays
    /// disabled.
    /// </summary>
    public event EventHandler<BusinessObjectLoadEventArgs> BusinessObjectLoad;

    /// <summary>
    /// DefaultValue(true) matches the value Initialize sets, so the designer serializes the
    /// property only when it is switched off.
    /// </summary>
    [DefaultValue(true)]
    public override bool CheckPermissions {
      get => base.CheckPermissions;
      set => base.CheckPermissions = value;
    }

    /// <summary>
    /// Folder name of the focused row as resolved by GetFolderName; throws while no grid control is
    /// attached. Many menu rules and module calls key off this value, so in mixed grids they follow
    /// the focused row's folder, not each selected row's.
    /// </summary>
    private string Folder {
      get {
        if (GridControl == null) {
          throw new InvalidOperationException("GridControl is not attached");
        }
        return GetFolderName(FocusedRowHandle, null);
      }
    }

    /// <summary>
    /// Item store of the owning jalsaRenDataGrid; SetGridControl accepts only that grid type, so
    /// Grid is non-null while a control is attached.
    /// </summary>
    private IUserLicenseLocalItemStore ItemStore => Grid.ItemStore;

    protected jalsaRenDataGrid Grid => GridControl as jalsaRenDataGrid;

    /// <summary>
    /// The control hosting the grid control must implement IDataGrid, because it supplies every
    /// context menu item; any other parent throws InvalidOperationException.
    /// </summary>
    protected IDataGrid GridParent {
      get {
        Control parent = GridControl.Parent;
        if (!(parent is IDataGrid)) {
          throw new InvalidOperationException("GridControl parent should inherit IDataGrid");
        }
        return parent as IDataGrid;
      }
    }

    #endregion // // Definitions /////////////////////////////////////////////////////

    #region // Constructors and Destructors ///////////////////////////////////////

    /// <summary>
    /// Both constructors run Initialize, which sets view options, wires the popup and format-rule
    /// handlers and turns permission checking on.
    /// </summary>
    public jalsaRenGridView() {
      Initialize();
    }

    public jalsaRenGridView(jalsaRen.Core.GUI.Common.DataGrid.GridControl grid)
      : base(grid) {
      Initialize();
    }

    private void Initialize() {
      InitializeComponent();
      CheckPermissions = true;
    }

    #endregion // // Constructors and Destructors ///////////////////////////////

    #region // Methods ////////////////////////////////////////////////////////////

    #region // Copying & Pasting

    /// <inheritdoc />
    public override void PasteFromClipboard() {
      // Subscribers are notified immediately before and after the base paste, bracketing the rows
      // it changes.
      BeforePasteFromClipboard?.Invoke(this, System.EventArgs.Empty);
      base.PasteFromClipboard();
      AfterPasteFromClipboard?.Invoke(this, System.EventArgs.Empty);
    }

    /// <inheritdoc />
    public override void CopyToClipboard() {
      // Subscribers can take over the copy by setting Handled; the base clipboard copy then does
      // not run.
      HandledEventArgs args = new HandledEventArgs();
      BeforeCopyToClipboard?.Invoke(this, args);

      if (args.Handled)
        return;
      
      base.CopyToClipboard();
    }

    public event EventHandler AfterPasteFromClipboard;
    public event EventHandler BeforePasteFromClipboard;
    public event EventHandler<HandledEventArgs> BeforeCopyToClipboard;

    #endregion

    /// <summary>
    /// Autosave hooks are added only for columns that are editable, have autosave enabled and
    /// belong to a table view with a table name; other columns keep the base behaviour. The
    /// handlers go on the column's repository item, so they fire for edits in any row of that
    /// column.
    /// </summary>
    protected override void OnColumnCreated(jalsaRen.Core.Xml.TableDefinition.TableView tableView, jalsaRen.Core.Xml.TableDefinition.TableColumn columnDefinition, GridColumn column) {
      base.OnColumnCreated(tableView, columnDefinition, column);
      if (!columnDefinition.Editable || !columnDefinition.AutosaveEnabled) {
        return;
      }
      if (string.IsNullOrEmpty(tableView.TableName)) {
        // we cannot autosave columns which do not have TableName specified
        return;
      }
      column.ColumnEdit.EditValueChanging += ColumnEdit_EditValueChanging;
      column.ColumnEdit.EditValueChanged += ColumnEdit_EditValueChanged;
    }

    /// <summary>
    /// Check box values are posted at once so a single click commits the change; other editors post
    /// through the grid's normal editing flow.
    /// </summary>
    void ColumnEdit_EditValueChanged(object sender, System.EventArgs e) {
      if (!(FocusedColumn.ColumnEdit is RepositoryItemCheckEdit)) {
        //we post the editor value only for checkbox
        return;
      }
      PostEditor();
    }

    /// <summary>
    /// Cancels the edit before the value changes when the focused item denies the field, so a
    /// read-only check box never flips; otherwise the change is passed on to EditValueChanging
    /// subscribers.
    /// </summary>
    private void ColumnEdit_EditValueChanging(object sender, ChangingEventArgs e) {
      bool isValidEdit = ColumnPermissionValueChangeIsValid();
      if (!isValidEdit) {
        e.Cancel = true;
        return;
      }
      if (EditValueChanging != null) {
        EditValueChanging(this, e);
      }
    }

    /// <summary>
    /// Edits outside data rows, such as in the auto filter row, are allowed without a check. For a
    /// data row the item is loaded from the store and ControlPermissions decides for the column's
    /// stored name: Disabled and ReadOnly show an insufficient-permissions message and reject,
    /// Enabled accepts, and any other value throws.
    /// </summary>
    private bool ColumnPermissionValueChangeIsValid() {
      if(!IsDataRowFocused) {
        return true;
      }
      // Permissions are evaluated as for an already saved item, not a new one.
      const bool isNewItem = false;  //save value for existing item
      // The view definition maps the grid field name to the stored column name that permissions
      // are defined on.
      string fieldName = ViewDefinition.GetColumn(FocusedColumn.FieldName).ColumnName;
      Guid guidValue = GetFocusedItemGuid().Value;
      var itemStore = ItemStore;
      OutlookItem item = itemStore.LoadItem(guidValue, Folder);
      switch (ControlPermissions.GetControlPermissionType(item, fieldName, isNewItem)) {
        case ControlPermissionType.Disabled:
        case ControlPermissionType.ReadOnly:
          MessageBoxHelper.Inform(ResourceManager.GetResourceString("INSUFFICIENT_PERMISSIONS_FOR_ACTION"), MessageBoxButtons.OK);
          return false;
        case ControlPermissionType.Enabled:
          return true;
        default:
          throw new NotImplementedException();
      }
    }

    protected override void SetGridControl(DevExpress.XtraGrid.GridControl newControl) {
      // Null is allowed, for detaching. Any other grid must be a jalsaRenDataGrid, because Grid
      // and ItemStore depend on it.
      if (newControl != null && !(newControl is jalsaRenDataGrid)) {
        throw new ArgumentException("GridControl should be based on jalsaRenDataGrid", "newControl");
      }
      base.SetGridControl(newControl);
    }

    /// <summary>
    /// Applies view options between BeginInit and EndInit so they take effect together. The group
    /// panel and row indicator are hidden, rows grow for multi-line text, and format rules are
    /// stored with the layout.
    /// </summary>
    private void InitializeComponent() {
      ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
      BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
      FormatRuleManagerFormCreated += jalsaRenGridView_FormatRuleManagerFormCreated;
      OptionsMenu.ShowConditionalFormattingItem = true;
      OptionsView.ShowGroupPanel = false;
      OptionsView.ShowIndicator = false;
      OptionsView.RowAutoHeight = true;  // allow multiple lines
      OptionsView.WaitAnimationOptions = WaitAnimationOptions.Indicator;
      OptionsLayout.StoreFormatRules = true;
      PopupMenuShowing += jalsaRenGridView_PopupMenuShowing;
      IsOnlyVisibleColumnsMode = true;
      ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
    }

    /// <summary>
    /// Turns off data-update rules in the conditional formatting manager dialog.
    /// </summary>
    private void jalsaRenGridView_FormatRuleManagerFormCreated(object sender, FormatRuleManagerFormEventArgs e) {
      e.AllowDataUpdateRules = false;
    }

    /// <summary>
    /// Print info that forwards progress to this view, letting BulkPrint drive its progress dialog,
    /// and that leaves the primary column out of printouts.
    /// </summary>
    protected override BaseViewPrintInfo CreatePrintInfoInstance(PrintInfoArgs args) {
      return new ProgressProvidingViewPrintInfo(this, args);
    }

    /// <summary>
    /// Uses the application's own filter builder, passing the grid's menu manager, look and feel,
    /// this view and the column to preselect.
    /// </summary>
    protected override Form CreateFilterBuilderDialog(FilterColumnCollection filterColumns, FilterColumn defaultFilterColumn) {
      return new jalsaRenFilterBuilder(filterColumns, GridControl.MenuManager,
                                   GridControl.LookAndFeel/*<-- use it to enable DevExpress skins on the dialog*/, this, defaultFilterColumn);
    }

    /// <summary>
    /// Builds the custom menu for the request and, when filtering is disabled, greys out the filter
    /// entries; any exception is logged through ErrorForm so a failing menu does not break the
    /// right-click.
    /// </summary>
    void jalsaRenGridView_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e) {
      try {
        DisplayCustomMenu(e);
        if (!EnableFiltering) {
          DisableFilteringItems(e);
        }
      }
      catch (Exception ex) {
        ErrorForm.DumpException(null, "Cannot display context menu", ex);
      }
    }

    private void DisplayCustomMenu(PopupMenuShowingEventArgs e) {
      // We do not allow to redefine the menu in htmlPopupMenu - Print Preview related
      // We do not allow to mess with the header and footer popup menu for the same reason
      if (!GridParent.IsCustomMenuSupported) {
        return;
      }
      // Only row and user menus are replaced; column header, group panel and footer menus keep the
      // DevExpress defaults.
      if (e.MenuType != GridMenuType.Row && e.MenuType != GridMenuType.User) {
        return;
      }
      GridViewMenu menu;
      // The in-cell menu needs a loaded data row because its rules read item GUIDs and folders
      // from the row; a row still loading in server mode falls back to the out-cell menu.
      if (e.HitInfo.InRowCell && e.HitInfo.InDataRow && IsRowLoaded(e.HitInfo.RowHandle)) {
        if (contextMenuInCell == null) {
          CreateInCellMenuItems();
        }
        menu = contextMenuInCell;
      }
      else {
        if (contextMenuOutCell == null) {
          CreateOutCellMenuItems();
        }
        menu = contextMenuOutCell;
      }
      e.Menu = menu;
    }

    /// <summary>
    /// Matches entries by the active GridLocalizer captions for Filter Editor and Filter, so it
    /// works in any UI language; matching entries are disabled, not removed.
    /// </summary>
    private void DisableFilteringItems(PopupMenuShowingEventArgs e) {
      if (e.Menu == null) {
        return;
      }
      string filterEditorMenuItem = GridLocalizer.Active.GetLocalizedString(GridStringId.MenuColumnFilterEditor);
      string filterMenuItem = GridLocalizer.Active.GetLocalizedString(GridStringId.MenuColumnFilter);
      foreach (DXMenuItem item in e.Menu.Items) {
        if (item.Caption == filterEditorMenuItem || item.Caption == filterMenuItem) {
          item.Enabled = false;
        }
      }
    }

    #region BeforePopup event handlers

    /// <summary>
    /// OutCell menu items creation
    /// </summary>
    void contextMenuOutCell_BeforePopup(object sender, System.EventArgs e) {
      // In a relation grid, the module for the relation table may add its New item at the top of
      // the menu, enabled only when the parent form's item exists and is editable. The state of
      // every item is then offered to SetMenuItemState subscribers.
      jalsaRenRelationDataGrid relationControl = GridParent as jalsaRenRelationDataGrid;
      if (relationControl != null) {
        IRelationGridParent parentOutlookForm = relationControl.RelationGridParent;
        Hashtable parameters = new Hashtable { { "ItemStore", ItemStore }, { "ParentOutlookForm", parentOutlookForm }, { "ContextMenu", contextMenuOutCell }, { "Position", 0 }, { "IsGridViewEmpty", IsEmpty } };

        var menuItem = ModuleManager.GetSupportForFunctionality(relationControl.TableName, "CreateNewMenuItem", parameters) as DXMenuItem;
        if (menuItem != null) {
          menuItem.Enabled = parentOutlookForm.DataItemCreated && parentOutlookForm.IsEditable();
          // BeforePopup fires on every show; the flag limits attaching OnNewMenuItemClick to the
          // first popup in a relation grid.
          if (!contextMenuOutCellBeforePopupInit) {
            menuItem.Click += OnNewMenuItemClick;
          }
        }
        contextMenuOutCellBeforePopupInit = true;
      }

      SetOutCellMenuItemsState();
    }

    /// <summary>
    /// InCell menu items creation
    /// </summary>
    void contextMenuInCell_BeforePopup(object sender, System.EventArgs e) {
      try {
        // For relation grids the module for the related table may insert an Open item at position
        // 0, enabled only when the parent form's item exists and is editable.
        jalsaRenRelationDataGrid relationControl = GridParent as jalsaRenRelationDataGrid;
        if (relationControl != null) {
          IRelationGridParent parentOutlookForm = relationControl.RelationGridParent;
          var parameters = new Hashtable {
            { "ParentOutlookForm", parentOutlookForm }, { "SelectedItemsIdsList", GetSelectedItemIdentifiers() }, { "ContextMenu", contextMenuInCell }, { "Position", 0 }
          };

          DXMenuItem menuItem = ModuleManager.GetSupportForFunctionality(relationControl.TableName, "CreateOpenMenuItem", parameters) as DXMenuItem;
          if (menuItem != null) {
            menuItem.Enabled = parentOutlookForm.DataItemCreated && parentOutlookForm.IsEditable();
          }
          parameters = new Hashtable {
            { "ParentOutlookForm", parentOutlookForm }, { "SelectedItemsIdsList", GetSelectedItemIdentifiers() }, { "ContextMenu", contextMenuInCell }
          };

          for (int index = 0; index < contextMenuInCell.Items.Count; index++) {
            DXMenuItem dxMenuItem = contextMenuInCell.Items[index];
            string stringTag = "MENU_ITEM_PRINT";
            if (dxMenuItem.Caption == GetCaptionFromAssemblyResources(stringTag)) {
              break;
            }
          }
        }
        // Built-in state rules run first; the module call afterwards receives the menu and
        // selection and can override what they set.
        SetInCellMenuItemsState();
        if (relationControl != null) {
          var parameters = new Hashtable {
            { "ItemStore", ItemStore }, { "SelectedItemsIdentifiers", GetSelectedItemIdentifiers() }, { "ContextMenu", contextMenuInCell }
          };
          ModuleManager.ExecuteFunctionality(Folder, "SetInCellContextMenuState", parameters);
        }
      }
      catch (Exception ex) {
        ErrorForm.DumpException("Unable to display context menu", ex);
      }
    }

    /// <summary>
    /// Out-cell items have no built-in rules; each top-level item is only offered to
    /// SetMenuItemState subscribers, with false marking the out-cell menu.
    /// </summary>
    private void SetOutCellMenuItemsState() {
      GridViewMenu menu = contextMenuOutCell;
      if (menu.Items.Count == 0) {
        return;
      }
      foreach (DXMenuItem menuItem in menu.Items) {
        if (SetMenuItemState != null) {
          SetMenuItemState(this, new MenuItemEventArgs(menuItem, false));
        }
      }
    }

    private void SetInCellMenuItemsState()
    {
      // Runs under a wait cursor because the rules load items and query modules. Nothing is
      // changed when the menu is empty or the focused row has no folder name.
      DisplayWaitCursor(() => {
        GridViewMenu menu = contextMenuInCell;
        if (menu.Items.Count == 0) {
          return;
        }
        string folderName = Folder;
        if (string.IsNullOrEmpty(folderName)) {
          return;
        }
        // Categories, Word and PDF sub-menus are rebuilt from the parent grid before states are
        // applied, so the rules see the current items.
        RefreshMenuItems();
        foreach (DXMenuItem menuItem in menu.Items) {
          SetInCellMenuItemsState(menuItem, folderName);
          var subMenuItems = menuItem as DXSubMenuItem;
          if (subMenuItems != null) {
            if (subMenuItems.Items.Count > 0) {
              string stringTag = menuItem.Tag as string;
              // Children of the relation, categories and reports sub-menus are skipped here
              // because their own code handles them. Children of other sub-menus, such as Follow
              // up, go through the same rules after their parent, so a child can read the parent's
              // result.
              bool containsSubItem = stringTag != null && IsFirstLvlMenuItem(stringTag);
              if (!containsSubItem) {
                foreach (DXMenuItem subMenuItem in subMenuItems.Items) {
                  SetInCellMenuItemsState(subMenuItem, folderName);
                }
              }
            }
          }
        }
        // Runs last because it returns early unless the Reports item is visible and enabled, which
        // the rules above decide; it is enabled only for a single selection.
        RecreateReportMenuItems();
      });
    }

    private void RefreshMenuItems() {
      RecreateCategoriesMenuItems();
      RecreateExportToWordMenuItems();
      RecreateSendAsPdfMenuItems();
    }
    
    /// <summary>
    /// Each item gets two passes. The first switch sets visibility and some enablement, then
    /// SetMenuItemState subscribers may change it, and only items still visible reach the second
    /// switch, so its item loads and permission checks are skipped for hidden entries.
    /// </summary>
    private void SetInCellMenuItemsState(DXMenuItem menuItem, string folderName) {
      string stringTag = Convert.ToString(menuItem.Tag);
      switch (stringTag) {
        case "MENU_ITEM_EXPORT":
          // The export item starts a new group only when the module reports no import support;
          // otherwise it shares the group the import item begins.
          menuItem.BeginGroup = !Convert.ToBoolean(ModuleManager.ExecuteFunctionality(folderName, "IsImportSupported"));
          break;
        case "MENU_ITEM_OPEN_IN_JALSAREN":
          // Open in jalsaRen is offered only in the Documents and Emails folders.
          menuItem.Visible = folderName == "Documents" || folderName == "Emails";
          break;
        case "MENU_ITEM_DUPLICATE_RECORD":
          menuItem.Visible = CanCreateItemDuplicate();
          break;
        case "MENU_ITEM_SAVETODISC":
          SetSaveToDiskMenuItemState(menuItem, folderName);
          break;
        case "MENU_TOGGLE_ITEMS_OFFLINE_STATE":
          SetToggleItemsOfflineState(menuItem as DXMenuCheckItem, folderName);
          break;
        case "MENU_ITEM_DELETE":
          SetRemoveMenuItemState(menuItem);
          break;
        case "MENU_ITEM_SYNC_WITH_OUTLOOK":
          SetImportAndSynchronizeMenuItemsState(menuItem, folderName);
          break;
        case "MENU_ITEM_CONVERT_TO_PROJECT":
          SetConvertToLeadMenuItemState(menuItem);
          break;
        case "MENU_ITEM_OPEN_PROJECT":
          SetOpenProjectMenuItemState(menuItem);
          break;
        case "MENU_ITEM_EXTENDED_NEW":
          // The extended New sub-menu copies data from one source item, so it is enabled only for
          // exactly one selected row.
          menuItem.Enabled = SelectedRowsCount == 1;
          break;
        case "MENU_ITEM_OPEN_SYNCHRONIZED_ITEM_IN_OUTLOOK":
          SetOpenSynchronizedItemInOutlookState(menuItem);
          break;
        // Refresh and campaign statistics are enabled only when every selected item is an
        // email-campaign marketing item.
        case "MENU_REFRESH":
          menuItem.Enabled = AreSelectedItemsOfEmailKampaneType();
          break;
        case "MENU_ITEM_SHOW_EMAIL_CAMPAIGN_STATISTICS":
          menuItem.Enabled = AreSelectedItemsOfEmailKampaneType();
          break;
        case "MENU_ITEM_FOLLOW_UP":
          SetFollowUpMenuItemState(menuItem);
          break;
      }
      var handler = SetMenuItemState;
      if (handler != null) {
        handler(this, new MenuItemEventArgs(menuItem, true));
      }

      if (!menuItem.Visible) {
        return;
      }
      stringTag = Convert.ToString(menuItem.Tag);
      switch (stringTag) {
        case "MENU_ITEM_CATEGORIES":
          if (menuItem.Enabled) {
            RefreshCategoryItemsState();
          }
          break;
        case "MENU_ITEM_MARK_TASK_AS_COMPLETED":
        case "MENU_ITEM_FOLLOW_UP_MARK_COMPLETE":
          SetMarkTaskAsCompletedMenuItemState(menuItem);
          break;
        case "MENU_ITEM_SENDBYMAIL":
          // Offline, Send by e-mail needs every selected item's attachments cached locally; online
          // it stays enabled.
          menuItem.Enabled = ApplicationSettings.WorkOffline ? AttachmentUtility.AreAttachmentsAvailableOffline(ItemStore,
                                                                      folderName, GetSelectedItemIdentifiers()) : true;
          break;
        case "MENU_ITEM_REPORTS":
          menuItem.Enabled = IsJustOneItemSelected();
          break;
        case "MENU_TOGGLE_ITEMS_GDPR_RELEVANT":
          SetItemGdprRelevantToggleStatus(menuItem as DXMenuCheckItem);
          break;
        case "MENU_ITEM_FOLLOW_UP_TODAY":
        case "MENU_ITEM_FOLLOW_UP_TOMORROW":
        case "MENU_ITEM_FOLLOW_UP_THIS_WEEK":
        case "MENU_ITEM_FOLLOW_UP_NEXT_WEEK":
        case "MENU_ITEM_FOLLOW_UP_NO_DATE":
        case "MENU_ITEM_FOLLOW_UP_CUSTOM":
        case "MENU_ITEM_FOLLOW_UP_ADD_REMINDER":
          // Follow-up sub-items depend on their parent's state, so the parent is looked up among
          // the top-level items by tag; Single throws unless exactly one top-level item carries
          // that tag.
          DXMenuItem followUpMenuItem = ((DXSubMenuItem)contextMenuInCell).Items.Single(x => Equals(x.Tag, "MENU_ITEM_FOLLOW_UP"));
          SetFollowUpMenuSubItemState(menuItem, followUpMenuItem);
          break;
      }
    }

    /// <summary>
    /// Tags of sub-menus whose children are not passed through the per-item state rules.
    /// </summary>
    internal static bool IsFirstLvlMenuItem(string stringTag) {
      return stringTag == "MENU_ITEM_ADD_NEW_RELATION" || stringTag == "MENU_ITEM_ADD_EXISTING_RELATION"
             || stringTag == "MENU_ITEM_CATEGORIES" || stringTag == "MENU_ITEM_REPORTS";
    }

    /// <summary>
    /// Asks each distinct folder's module once whether records can be copied, and a module that
    /// returns null counts as yes. Example: three selected items in two folders produce two
    /// queries, and one false answer hides the item.
    /// </summary>
    private bool CanCreateItemDuplicate() {
      var parameters = new Hashtable { { "ItemStore", ItemStore }, };
      return GetSelectedItemIdentificators()
        .Select(x => x.FolderName)
        .Distinct()
        .All(folderName => Convert.ToBoolean(ModuleManager.GetSupportForFunctionality(folderName, "CanCopyRecord", parameters) ?? true));
    }

    /// <summary>
    /// Shown only when something is selected and every selected folder can sync with Outlook.
    /// Enablement is then decided by the first selected item: if it resolves to an Outlook
    /// synchronizable item the entry is enabled, otherwise the loop stops and it is disabled. Each
    /// looked-up Outlook item is disposed by the using block.
    /// </summary>
    private void SetOpenSynchronizedItemInOutlookState(DXMenuItem menuItem) {
      ItemIdentificator[] identificators = GetSelectedItemIdentificators();
      menuItem.Visible = !identificators.IsEmpty() && !identificators.Any(x => OutlookAccess.Helpers.ItemBaseHelper.IsFolderSynchronizableWithOutlook(x.FolderName) == false);
      if (!menuItem.Visible) {
        return;
      }
      foreach (ItemIdentificator itemIdentificator in identificators) {
        using (IItemBase item = OutlookApplicationManager.Instance.GetItemByDescription(OutlookItemDescriptor.Create(itemIdentificator))) {
          if (!(item is IOutlookSynchronizableItem)) {
            break;
          }
          if (item != null) {
            menuItem.Enabled = true;
            return;
          }
        }
      }
      menuItem.Enabled = false;
    }

    /// <summary>
    /// Save to disk applies to Documents only. Offline, every selected document must be cached;
    /// online, exactly one must be selected, matching SaveToDisk, which handles a single document.
    /// Example: two documents selected online leave the item visible but disabled.
    /// </summary>
    private void SetSaveToDiskMenuItemState(DXMenuItem menuItem, string folderName) {
      if (menuItem == null) {
        return;
      }
      var guids = GetSelectedItemIdentifiers();
      menuItem.Visible = folderName == "Documents" && guids.Count > 0;
      if (!menuItem.Visible) {
        return;
      }
      if (ApplicationSettings.WorkOffline) {
        menuItem.Enabled = AttachmentUtility.AreAttachmentsAvailableOffline(ItemStore, folderName, guids.ToArray());
      }
      else {
        menuItem.Enabled = guids.Count == 1;
      }
    }

    /// <summary>
    /// Displays the "Remove" menu item only if an item is focused
    /// </summary>
    private void SetRemoveMenuItemState(DXMenuItem menuItem) {
      if (menuItem == null) {
        return;
      }
      menuItem.Visible = GetFocusedItemGuid() != null;
    }

    /// <summary>
    /// Shown only for Documents and Emails with a selection. Checked means all selected attachments
    /// are cached locally, and while working offline the item is enabled only when they are.
    /// </summary>
    private void SetToggleItemsOfflineState(DXMenuCheckItem menuItem, string folderName) {
      if (menuItem == null) {
        return;
      }

      if (folderName != "Documents" && folderName != "Emails") {
        menuItem.Visible = false;
        return;
      }

      var guids = GetSelectedItemIdentifiers();
      menuItem.Visible = guids.Count > 0;
      if (!menuItem.Visible) {
        return;
      }
      bool filesAreCached = AttachmentUtility.AreAttachmentsAvailableOffline(ItemStore, folderName, guids.ToArray());
      menuItem.Enabled = ApplicationSettings.WorkOffline ? filesAreCached : true;
      menuItem.Checked = filesAreCached;
    }
    
    /// <summary>
    /// Starts enabled and checked. Any item whose folder hides the GDPR option hides the entry and
    /// stops; any item not marked GDPR-relevant unchecks it, so it stays checked only when all are.
    /// Example: one relevant and one non-relevant item give a visible, unchecked entry, enabled
    /// unless an edit rule below disables it.
    /// </summary>
    private void SetItemGdprRelevantToggleStatus(DXMenuCheckItem menuItem) {
      var itemIdentificators = GetSelectedItemIdentificators();

      menuItem.Enabled = true;
      menuItem.Checked = true;
      foreach (ItemIdentificator id in itemIdentificators) {
        if (!GeneralDataProtectionRulesHelper.IsGdprOptionVisibleForItem(ItemStore, ControlPermissions, id.FolderName)) {
          menuItem.Visible = false;
          return;
        }

        if (!OutlookAccess.Library.IsGdprRelevant(ItemStore, new ItemIdentificator(id.ItemGuid, id.FolderName))) {
          menuItem.Checked = false;
        }
      }

      //Determining if current item has restrictions
      IEnumerable<int> dataRowHandles = GetSelectedDataRowHandles();
      foreach (int dataRowHandle in dataRowHandles) {
        var itemGuid = GetRowItemGuid(dataRowHandle).Value;
        var ownerGuid = (Guid)GetRowCellValue(dataRowHandle, "OwnerGUID");
        var folder = itemIdentificators.FirstOrDefault(x => x.ItemGuid == itemGuid).FolderName;

        IPermissionItem item = new OutlookItem(itemGuid, folder, 0) {OwnerGuid = ownerGuid};
        bool currentItemIsNotEditable = !PermissionsManager.RequestModulePermission(ModulePermission.Edit, item)
                                        || !ControlPermissions.IsFieldEditable(Folder, "GDPR", ownerGuid)
                                        || BasicWorkflowManager.IsItemLocked(ItemStore, item.ItemGuid)
                                        || BasicWorkflowManager.IsFieldLocked(ItemStore, item.ItemGuid, "GDPR");

        if (currentItemIsNotEditable) {
          menuItem.Enabled = false;
          return;
        }
      }
    }

    /// <summary>
    /// The &amp;= keeps the item hidden if an earlier rule or a SetMenuItemState subscriber hid it.
    /// Otherwise it is shown in single-type grids or when every selected item is a task, and
    /// enablement is computed under a wait cursor.
    /// </summary>
    private void SetMarkTaskAsCompletedMenuItemState(DXMenuItem menuItem) {
      menuItem.Visible &= GridParent.IsSingleTypeDataGrid || !GetSelectedItemIdentificators().Any(x => x.FolderName != "Tasks");
      if (!menuItem.Visible) {
        return;
      }
      DisplayWaitCursor(() => {
        menuItem.Enabled = IsChangeTasksStateToCompletedStateEnabled();
      });
    }

    /// <summary>
    /// Hidden unless extended task functionality is enabled globally, every selected row is loaded
    /// and every selected item is a task. When shown, it is enabled only if the user may edit each
    /// selected task; the first refusal ends the loop.
    /// </summary>
    private void SetFollowUpMenuItemState(DXMenuItem menuItem) {
      menuItem.Visible = false;
      var featuresSetup = new GlobalSettingsManager(ItemStore, null);
      if (!featuresSetup.EnableExtendedTasksFunctionality) {
        return;
      }
      if (this.GetSelectedRows().Any(x => !IsRowLoaded(x))) {
        return;
      }
      if (GetSelectedItemIdentificators().Any(x => x.FolderName != "Tasks")) {
        return;
      }
      menuItem.Visible = true;
      bool enabled = true;
      foreach (ItemIdentificator identificator in GetSelectedItemIdentificators()) {
        var task = ItemStore.LoadItem(identificator);
        if (!PermissionsManager.RequestModulePermission(ModulePermission.Edit, task)) {
          enabled = false;
          break;
        }
      }
      menuItem.Enabled = enabled;
    }

    /// <summary>
    /// Does nothing while the Follow up parent is hidden or disabled, leaving the sub-item as it
    /// was. Otherwise enablement must hold for every selected task: the date choices use the task's
    /// completion flag and owner, the reminder choice whether the Tasks Reminder field is editable
    /// for the current user, and the loop stops at the first task that fails.
    /// </summary>
    private void SetFollowUpMenuSubItemState(DXMenuItem menuItem, DXMenuItem parentMenuItem) {
      if (!parentMenuItem.Visible || !parentMenuItem.Enabled) {
        return;
      }
      menuItem.Enabled = true;
      var tasks = ItemStore.LoadItems(GetSelectedItemIdentificators());
      foreach (var task in tasks) {
        switch ((string)menuItem.Tag) {
          case "MENU_ITEM_FOLLOW_UP_TODAY":
          case "MENU_ITEM_FOLLOW_UP_TOMORROW":
          case "MENU_ITEM_FOLLOW_UP_THIS_WEEK":
          case "MENU_ITEM_FOLLOW_UP_NEXT_WEEK":
          case "MENU_ITEM_FOLLOW_UP_NO_DATE":
          case "MENU_ITEM_FOLLOW_UP_CUSTOM":
            menuItem.Enabled = BasicTaskItemHelper.CanSetFollowUpFields(ItemStore, ControlPermissions, task.GetBoolean("Complete").GetValueOrDefault(), task.OwnerGuid);
            break;
          case "MENU_ITEM_FOLLOW_UP_ADD_REMINDER":
            menuItem.Enabled = ControlPermissions.IsFieldEditable("Tasks", "Reminder", ItemStore.UserGuid);
            break;
          default:
            throw new InvalidOperationException($"{menuItem.Tag} is unrecognized menu item tag");
        }
        if (!menuItem.Enabled) {
          break;
        }
      }

      // Check marks apply only to check items and start cleared on every popup.
      if (!(menuItem is DXMenuCheckItem)) {
        return;
      }
      var checkItem = (DXMenuCheckItem)menuItem;
      checkItem.Checked = false;

      switch ((string)menuItem.Tag) {
        case "MENU_ITEM_FOLLOW_UP_TODAY":
        case "MENU_ITEM_FOLLOW_UP_TOMORROW":
        case "MENU_ITEM_FOLLOW_UP_THIS_WEEK":
        case "MENU_ITEM_FOLLOW_UP_NEXT_WEEK":
        case "MENU_ITEM_FOLLOW_UP_NO_DATE":
        case "MENU_ITEM_FOLLOW_UP_CUSTOM":
          // Date choices show a check only for a single task that is not completed.
          if (SelectedRowsCount > 1) {
            break;
          }
          var task = tasks.First();
          bool isTaskCompleted = task.GetBoolean("Complete", false).Value;
          if (isTaskCompleted) {
            break;
          }
          // Example: if the start and due dates make GetTaskFollowUpType return Tomorrow, the item
          // tagged MENU_ITEM_FOLLOW_UP_TOMORROW is checked and the other date items stay cleared.
          DateTime? startDate = task.GetDateTime("StartDate");
          DateTime? dueDate = task.GetDateTime("DueDate");
          // Exactly one follow-up item ends up checked: the one whose tag matches the type derived
          // from the start and due dates.
          switch (TaskItemHelper.GetTaskFollowUpType(startDate, dueDate)) {
            case TaskFollowUpType.NoDate:
              checkItem.Checked = (string)menuItem.Tag == "MENU_ITEM_FOLLOW_UP_NO_DATE";
              break;
            case TaskFollowUpType.Today:
              checkItem.Checked = (string)menuItem.Tag == "MENU_ITEM_FOLLOW_UP_TODAY";
              break;
            case TaskFollowUpType.Tomorrow:
              checkItem.Checked = (string)menuItem.Tag == "MENU_ITEM_FOLLOW_UP_TOMORROW";
              break;
            case TaskFollowUpType.ThisWeek:
              checkItem.Checked = (string)menuItem.Tag == "MENU_ITEM_FOLLOW_UP_THIS_WEEK";
              break;
            case TaskFollowUpType.NextWeek:
              checkItem.Checked = (string)menuItem.Tag == "MENU_ITEM_FOLLOW_UP_NEXT_WEEK";
              break;
            case TaskFollowUpType.Custom:
              checkItem.Checked = (string)menuItem.Tag == "MENU_ITEM_FOLLOW_UP_CUSTOM";
              break;
          }
          break;
        case "MENU_ITEM_FOLLOW_UP_MARK_COMPLETE":
          // Checked only when all selected tasks share one completion value and it is true.
          // Example: true, true give one distinct value and a check; true, false give two and no
          // check; a single null value reads as false.
          var states = tasks.Select(x => x.GetBoolean("Complete")).Distinct();
          checkItem.Checked = states.Count() <= 1 ? states.FirstOrDefault().GetValueOrDefault() : false;
          break;
        default:
          throw new InvalidOperationException($"{(string)menuItem.Tag} is unrecognized menu item tag");
      }
    }

    /// <summary>
    /// True as soon as one selected task can be completed: it is not completed yet, a
    /// BusinessObjectLoad subscriber supplies its business object, and the user may set completion
    /// fields for its owner. A task with no type, or a type without workflow, then qualifies
    /// directly; otherwise the workflow must allow moving it to the completed state. False when no
    /// task qualifies, including an empty selection.
    /// </summary>
    private bool IsChangeTasksStateToCompletedStateEnabled() {
      var helper = new TasksHelper(ItemStore);
      foreach (var itemGuid in GetSelectedItemIdentifiers()) {
        if (!helper.IsTaskCompleted(itemGuid)) {
          var eventArgs = new BusinessObjectLoadEventArgs(itemGuid, "Tasks");
          BusinessObjectLoad?.Invoke(this, eventArgs);
          var businessObject = eventArgs.BusinessObject;
          if (businessObject != null && BasicTaskItemHelper.CanSetTaskCompletedRelatedFields(ControlPermissions, businessObject.OwnerGuid)) {
            var taskTypeGuid = businessObject.GetGuid("TypeEn");
            bool isTypeWithoutWorkflow = taskTypeGuid == null || !BasicWorkflowManager.IsWorkflowAttachedToItemType(ItemStore, taskTypeGuid.Value);
            if (isTypeWithoutWorkflow) {
              return true;
            }
            Guid? workflowStateGuid = helper.GetTaskCompletedStateGuid(businessObject);
            if (workflowStateGuid != null && WorkflowManager.CanChangeStatusOnItem((WorkflowBusinessObject)(object)businessObject, workflowStateGuid.Value)) {
              return true;
            }
          }
        }
      }
      return false;
    }


    /// <summary>
    /// Context menu item states of routines Import to Outlook, Synchronize with Outlook
    /// </summary>
    private void SetImportAndSynchronizeMenuItemsState(DXMenuItem synchronizeMenuItem, string folderName) {
      // Only the licence-aware check item type is handled; any other item type leaves both the
      // synchronize and import entries untouched.
      var synchronizeMenuCheckItem = synchronizeMenuItem as FunctionalityRestrictingMenuCheckItem;
      if (synchronizeMenuCheckItem == null) {
        return;
      }

      IOutlookApplication outlookApplication = OutlookApplicationManager.Instance;
      List<Guid> selectedItemIdentifiers = GetSelectedItemIdentifiers();

      #region //Synchronize to Outlook
      // Retrieving of value for ShouldSynchronizeWithOutlook
      bool isSynchronization =
        !selectedItemIdentifiers.Any(itemGuid => !OutlookAccess.Library.ShouldSynchronizeWithOutlook(itemGuid, folderName, outlookApplication, ItemStore, false));

      //Check for new field Synchronization & value 
      bool isSynchronizeToOutlookAllowed =
        !selectedItemIdentifiers.Any(itemGuid => !ItemBaseHelper.IsNewItemSynchronizationWithOutlookEnabled(outlookApplication, ItemStore, new ItemIdentificator(itemGuid, folderName)));

      // isSynchronization is true when every selected item already syncs with Outlook, and also
      // for an empty selection. Without a licence restriction the check mirrors it, and the item
      // is enabled only when new synchronization is allowed for every item and they are not all
      // synced. Example: one synced and one unsynced item give unchecked and, if allowed, enabled.
      if (!synchronizeMenuCheckItem.IsFunctionalityRestrictedByLicence) {
        synchronizeMenuCheckItem.Checked = isSynchronization;
        synchronizeMenuCheckItem.Enabled = (isSynchronizeToOutlookAllowed && !isSynchronization);
      }
      else {
        // When the licence restricts the feature, an application setting decides whether to show
        // it at all; if shown, it is unchecked and enabled.
        synchronizeMenuCheckItem.Visible = ApplicationSettings.ShowFeaturesRestrictedByCurrentLicence;
        if (synchronizeMenuCheckItem.Visible) {
          synchronizeMenuCheckItem.Checked = false;
          synchronizeMenuCheckItem.Enabled = true;
        }
      }
      #endregion

      //Change state of ImportToOutlook menu item
      if (importToOutlookMenuItem != null) {
        // Import to Outlook is enabled only when the selection is not fully synchronized and the
        // folder allows importing new items.
        importToOutlookMenuItem.Enabled = (!isSynchronization && ItemBaseHelper.IsNewItemImportToOutlookEnabled(ItemStore, folderName));
      }
    }

    /// <summary>
    /// Shown when any module used for lead conversion is accessible. Enabled only for a single
    /// selected row whose GUID loads from the Leads folder and for which the Leads module allows
    /// conversion.
    /// </summary>
    private void SetConvertToLeadMenuItemState(DXMenuItem menuItem) {
      if (menuItem == null) {
        return;
      }

      bool anyOfLeadToProjectModulesIsAccessible =
        LeadBusinessObject.ListOfFolderNamesUsedForConversion.Any(x => PermissionsManager.IsModuleAccessible(x, false));

      if (!anyOfLeadToProjectModulesIsAccessible) {
        menuItem.Visible = false;
        return;
      }

      menuItem.Visible = true;
      menuItem.Enabled = false;
      if (SelectedRowsCount != 1) {
        return;
      }
      var leadGuid = GetRowItemGuid(this.GetSelectedRows()[0]);
      var leadItem = ItemStore.LoadItem(leadGuid.Value, "Leads");
      if (leadItem == null) {
        return;
      }
      var parameters = new Hashtable { { "LeadItem", leadItem }, { "ItemStore", ItemStore }, };
      menuItem.Enabled = ModuleManager.ExecuteFunctionality("Leads", "IsConvertToProjectAllowed", parameters);
    }
    
    /// <summary>
    /// Same pattern as the lead conversion rule, gated on Projects module access and on the loaded
    /// licence not restricting access permissions through the web service; enablement comes from
    /// the Leads module's IsOpenProjectAllowed.
    /// </summary>
    private void SetOpenProjectMenuItemState(DXMenuItem menuItem) {
      if (menuItem == null) {
        return;
      }

      var isProject = PermissionsManager.IsModuleAccessible("Projects", false);
      var loadedLicenseRestricted = this.ItemStore.UserLicenseHelper.IsFunctionalityRestrictedByLoadedLicense(
        Functionality.AccessPermissionsThroughWebService);

      if (!isProject || loadedLicenseRestricted) {
        menuItem.Visible = false;
        return;
      }

      menuItem.Visible = true;
      menuItem.Enabled = false;
      if (SelectedRowsCount != 1) {
        return;
      }
      var leadGuid = GetRowItemGuid(this.GetSelectedRows()[0]);
      var leadItem = ItemStore.LoadItem(leadGuid.Value, "Leads");
      if (leadItem == null) {
        return;
      }
      var parameters = new Hashtable { { "LeadItem", leadItem }, { "ItemStore", ItemStore }, };
      menuItem.Enabled = ModuleManager.ExecuteFunctionality("Leads", "IsOpenProjectAllowed", parameters);
    }

    /// <summary>
    /// Every selected item must be a marketing item whose TypeEn equals the MarketingType
    /// enumeration value named Emailkampanecz. Returns false for an empty selection, when that
    /// value does not exist, or when any item has no type; one query runs per selected item.
    /// </summary>
    private bool AreSelectedItemsOfEmailKampaneType() {
      List<Guid> selectedItemsIdentifiers = GetSelectedItemIdentifiers();
      if (selectedItemsIdentifiers.IsEmpty()) {
        return false;
      }
      var enumerationManager = new EnumerationsManager(ItemStore, true, null);
      Guid? emailCampaignGuid = enumerationManager.GetEnumValueItemByName("Emailkampanecz", "MarketingType")?.ItemGuid;
      if (emailCampaignGuid == null) {
        return false;
      }
      foreach (Guid itemGuid in selectedItemsIdentifiers) {
        Guid? marketingTypeGuid = ItemStore.SearchItemsIntoDataSet("ItemID = @ItemGUID", "Marketing",
                                                                   new[] { new DbQueryParameter("@ItemGUID", itemGuid) },
                                                                   null, new[] { "TypeEn" })?.GetFirstRow()?[0] as Guid?;
        if (marketingTypeGuid == null) {
          return false;
        }
        if (marketingTypeGuid.Value != emailCampaignGuid.Value) {
          return false;
        }
      }
      return true;
    }

    /// <summary>
    /// Rebuilt on every popup from the parent grid; AddOrReplaceMenuItem puts it back in the slot
    /// of the previous instance, found by tag, so its position stays stable.
    /// </summary>
    private void RecreateExportToWordMenuItems() {
      DXMenuItem menuItem = GridParent.CreateExportToWordMenuItem();
      if (menuItem == null) {
        return;
      }
      menuItem.BeginGroup = true;
      AssignMenuItemClickEventHadlerAndSetTagToMenuItems(menuItem, "MENU_ITEM_EXPORT_TO_WORD", "MENU_ITEM_EXPORT_TO_WORD_SUBMENU");
      AddOrReplaceMenuItem(menuItem);
    }

    private void RecreateSendAsPdfMenuItems() {
      DXMenuItem menuItem = GridParent.CreateSendAsPdfMenuItem();
      if (menuItem == null) {
        return;
      }
      menuItem.BeginGroup = true;
      AssignMenuItemClickEventHadlerAndSetTagToMenuItems(menuItem, "MENU_ITEM_SEND_AS_PDF", "MENU_ITEM_SEND_AS_PDF_SUBMENU");
      AddOrReplaceMenuItem(menuItem);
    }

    /// <summary>
    /// For a sub-menu, each child gets the sub-menu tag and the click handler while the parent gets
    /// no handler; a plain item gets the handler itself. MenuItem_Click treats both tags of a pair
    /// alike.
    /// </summary>
    private void AssignMenuItemClickEventHadlerAndSetTagToMenuItems(DXMenuItem menuItem, string menuItemTag, string subMenuItemTag) {
      menuItem.Tag = menuItemTag;
      var subMenuItem = menuItem as DXSubMenuItem;
      if (subMenuItem != null) {
        foreach (DXMenuItem item in subMenuItem.Items) {
          item.Tag = subMenuItemTag;
          item.Click += MenuItem_Click;
        }
      }
      else {
        menuItem.Click += MenuItem_Click;
      }
    }

    /// <summary>
    /// Items are matched by Tag, and SingleOrDefault throws if two top-level items share it. A new
    /// item is appended; an existing one is replaced at its index between BeginUpdate and EndUpdate
    /// so the menu updates once.
    /// </summary>
    private void AddOrReplaceMenuItem(DXMenuItem menuItem) {
      DXMenuItem existingMenuItem = (contextMenuInCell.Items).SingleOrDefault(x => Equals(x.Tag, menuItem.Tag));
      if (existingMenuItem == null) {
        contextMenuInCell.Items.Add(menuItem);
      }
      else {
        int index = contextMenuInCell.Items.IndexOf(existingMenuItem);
        contextMenuInCell.Items.BeginUpdate();
        contextMenuInCell.Items.RemoveAt(index);
        contextMenuInCell.Items.Insert(index, menuItem);
        contextMenuInCell.Items.EndUpdate();
      }
    }

    /// <summary>
    /// Skips work unless the Reports item is visible and enabled. Visibility then follows whether
    /// the parent grid offers any reports, and children are replaced only when AreMenuItemsSame
    /// sees a difference, so unchanged reports keep their existing items and handlers.
    /// </summary>
    private void RecreateReportMenuItems() {
      if (reportsMenuItem == null) {
        return;
      }

      if (!reportsMenuItem.Visible || !reportsMenuItem.Enabled) {
        return;
      }

      DXMenuItemCollection menuItems = GridParent.CreateReportsMenuItem().Items;

      reportsMenuItem.Visible = !menuItems.IsEmpty();

      if (AreMenuItemsSame(reportsMenuItem.Items, menuItems)) {
        return;
      }

      try {
        contextMenuInCell.Items.BeginUpdate();
        reportsMenuItem.Items.Clear();
        // With no reports the item was already hidden above; the finally block still ends the
        // update.
        if (menuItems.Count == 0) {
          return;
        }
        foreach (DXMenuItem menuItem in menuItems) {
          reportsMenuItem.Items.Add(menuItem);
          menuItem.Click += ReportMenuItem_Click;
        }
        reportsMenuItem.Visible = true;
      }
      finally {
        contextMenuInCell.Items.EndUpdate();
      }
    }

    /// <summary>
    /// Same compare-then-replace approach as the reports menu; an empty category list hides the
    /// Categories item, and each new child gets CategoryMenuItem_Click.
    /// </summary>
    private void RecreateCategoriesMenuItems() {
      if (categoriesMenuItem == null) {
        return;
      }
      DXMenuItem mainCategoriesMenuItem = GridParent.CreateCategoriesMenuItem();
      if (mainCategoriesMenuItem == null) {
        return;
      }
      DXMenuItemCollection menuItems = ((DXSubMenuItem)mainCategoriesMenuItem).Items;
      if (AreMenuItemsSame(categoriesMenuItem.Items, menuItems)) {
        return;
      }
      try {
        contextMenuInCell.Items.BeginUpdate();
        categoriesMenuItem.Items.Clear();
        if (menuItems.Count == 0) {
          categoriesMenuItem.Visible = false;
          return;
        }
        foreach (DXMenuItem menuItem in menuItems) {
          categoriesMenuItem.Items.Add(menuItem);
          menuItem.Click += CategoryMenuItem_Click;
        }
      }
      finally {
        contextMenuInCell.Items.EndUpdate();
      }
    }

    /// <summary>
    /// Add new category is enabled only with create rights in Groups; Manage categories is shown
    /// only to users allowed to edit or delete categories. Check marks then follow the selection.
    /// </summary>
    private void RefreshCategoryItemsState() {
      DXMenuItem addNewCategoryMenuItem = (categoriesMenuItem.Items).SingleOrDefault(x => Equals(x.Tag, "MENU_ITEM_ADD_NEW_CATEGORY"));
      if (addNewCategoryMenuItem != null) {
        addNewCategoryMenuItem.Enabled = PermissionsManager.CanCreateItemsInModule("Groups");
      }
      DXMenuItem manageCategoriesMenuItem = (categoriesMenuItem.Items).SingleOrDefault(x => Equals(x.Tag, "MENU_ITEM_MANAGE_CATEGORIES"));
      if (manageCategoriesMenuItem != null) {
        var manager = new CategoriesManager(ItemStore, PermissionsManager, false);
        manageCategoriesMenuItem.Visible = manager.CanEditOrDeleteCategories();
      }

      List<Guid> itemIdentificators = GetSelectedItemIdentifiers();
      if (itemIdentificators.IsEmpty()) {
        return;
      }
      // Builds the intersection of categories related to each selected item, so a category is
      // checked only if every selected item has it. Example: item A in G1, G2 and item B in G2, G3
      // leave only G2 checked. A null relation list after the first item clears the set, leaving
      // nothing checked.
      Guid[] categoriesGuidsByItemIdentificators = null;
      var manager2 = new jalsaRen.Core.Data.RelationsManager(ItemStore);
      foreach (Guid itemIdentificator in itemIdentificators) {
        Guid[] groupsRelationGuids = manager2.GetRelatedItemIdentifiers(itemIdentificator,
                                                                        "GROUP", "Groups", null);
        if (categoriesGuidsByItemIdentificators == null) {
          categoriesGuidsByItemIdentificators = groupsRelationGuids;
        }
        else {
          if (groupsRelationGuids == null) {
            categoriesGuidsByItemIdentificators = null;
            break;
          }
          categoriesGuidsByItemIdentificators =
            categoriesGuidsByItemIdentificators.Intersect(groupsRelationGuids).ToArray();
        }
      }
      // Check items carry the category GUID as Tag, which the unboxing cast requires.
      foreach (DXMenuCheckItem item in categoriesMenuItem.Items.OfType<DXMenuCheckItem>()) {
        item.Checked = !categoriesGuidsByItemIdentificators.IsEmpty() &&
                       categoriesGuidsByItemIdentificators.Contains((Guid)item.Tag);
      }
    }

    /// <summary>
    /// Compares by position: equal counts, and the same caption and Tag text at each index. Two
    /// empty collections are equal; the same captions in a different order count as different and
    /// trigger a rebuild.
    /// </summary>
    private bool AreMenuItemsSame(DXMenuItemCollection itemsA, DXMenuItemCollection itemsB) {
      if (itemsA.IsEmpty() && itemsB.IsEmpty()) {
        return true;
      }
      if (itemsA.IsEmpty() || itemsB.IsEmpty()) {
        return false;
      }
      if (itemsA.Count != itemsB.Count) {
        return false;
      }
      for (int i = 0; i < itemsA.Count; i++) {
        if (itemsA[i].Caption != itemsB[i].Caption) {
          return false;
        }
        if (itemsA[i].Tag.ToString() != itemsB[i].Tag.ToString()) {
          return false;
        }
      }
      return true;
    }

    /// <summary>
    /// Checks whether exactly one row is selected
    /// </summary>
    /// <returns>True if one row is selected</returns>
    private bool IsJustOneItemSelected() {
      return SelectedRowsCount == 1;
    }

    #endregion

    #region // Create Menu Items

    /// <summary>
    /// Builds the in-cell menu once. Item order here is the menu order; each item comes from the
    /// parent grid, which may return null to leave it out. Items get string tags that
    /// MenuItem_Click and the state rules switch on, and some start hidden until the first state
    /// pass.
    /// </summary>
    private void CreateInCellMenuItems() {
      contextMenuInCell = new GridViewMenu(this);
      contextMenuInCell.BeforePopup += contextMenuInCell_BeforePopup;
      IDataGrid grid = GridParent;
      AddInCellMenuItem(grid.CreateOpenMenuItem(), "MENU_ITEM_OPEN", MenuItem_Click, visible: true);
      AddInCellMenuItem(grid.CreateOpenProjectMenuItem(), "MENU_ITEM_OPEN_PROJECT", MenuItem_Click, visible: true);
      AddInCellMenuItem(grid.CreateOpenIneWayMenuItem(), "MENU_ITEM_OPEN_IN_JALSAREN", MenuItem_Click, visible: false);
      DXMenuItem extendedNewMenuItem = AddInCellMenuItem(grid.CreateExtendedNewMenuItem(), "MENU_ITEM_EXTENDED_NEW", MenuItem_Click, visible: true);
      if (extendedNewMenuItem != null) {
        // Sub-item tags become MENU_ITEM_EXTENDED_NEW_ plus the upper-cased original tag. Example:
        // a sub-item tagged Leads becomes MENU_ITEM_EXTENDED_NEW_LEADS, the form MenuItem_Click
        // and GetExtendedNewMenuItemObjectType expect.
        foreach (DXMenuItem subItem in ((DXSubMenuItem)extendedNewMenuItem).Items) {
          subItem.Click += MenuItem_Click;
          subItem.Tag = "MENU_ITEM_EXTENDED_NEW_" + ((string)subItem.Tag).ToUpperInvariant();
        }
      }
      AddInCellMenuItem(grid.CreateCopyRecordMenuItem(), "MENU_ITEM_DUPLICATE_RECORD", MenuItem_Click, visible: true);
      AddInCellMenuItem(grid.CreateCopyAndMergeRecordsMenuItem(), "MENU_ITEM_COPY_AND_MERGE_RECORDS", MenuItem_Click, visible: true);
      AddInCellMenuItem(grid.CreateSaveToDiskMenuItem(), "MENU_ITEM_SAVETODISC", MenuItem_Click, visible: true);
      AddInCellMenuItem(grid.CreateRefreshMenuItem(), "MENU_REFRESH", MenuItem_Click, visible:true);
      DXMenuItem printMenuItem = grid.CreatePrintMenuItem();
      if (printMenuItem != null) {
        printMenuItem.Tag = "MENU_ITEM_PRINT";
        var subMenuItem = printMenuItem as DXSubMenuItem;
        // A print sub-menu is indexed as items, labels and envelopes at positions 0, 1 and 2;
        // those tags select the print type passed to PrintMenuItemClick.
        if (subMenuItem != null) { // there may be more print sub-items
          subMenuItem.Items[0].Tag = "MENU_ITEM_PRINT";
          subMenuItem.Items[0].Click += MenuItem_Click;
          subMenuItem.Items[1].Tag = "MENU_ITEM_PRINT_LABELS";
          subMenuItem.Items[1].Click += MenuItem_Click;
          subMenuItem.Items[2].Tag = "MENU_ITEM_PRINT_ENVELOPES";
          subMenuItem.Items[2].Click += MenuItem_Click;
        }
        else {
          printMenuItem.Click += MenuItem_Click;
        }
        contextMenuInCell.Items.Add(printMenuItem);
      }

      AddInCellMenuItem(grid.CreateEmailCampaignStatisticsMenuItem(), "MENU_ITEM_SHOW_EMAIL_CAMPAIGN_STATISTICS", MenuItem_Click, beginGroup: true, visible: true);
      DXSubMenuItem newMenuItem;
      DXSubMenuItem existingMenuItem;
      // The grid supplies the New and Existing relation sub-menus together; they get tags but no
      // click handler here, and their children are left out of the per-item state rules.
      grid.CreateLinkWithMenuItems(out newMenuItem, out existingMenuItem);
      AddInCellMenuItem(newMenuItem, "MENU_ITEM_ADD_NEW_RELATION", beginGroup: true, visible: true);
      AddInCellMenuItem(existingMenuItem, "MENU_ITEM_ADD_EXISTING_RELATION");
      AddInCellMenuItem(grid.CreateSetupIndividualDiscountMenuItem(), "MENU_ITEM_SET_INDIVIDUAL_DISCOUNT", MenuItem_Click, beginGroup: true, visible: true);
      AddInCellMenuItem(grid.CreateMarkTasksAsCompletedMenuItem(), "MENU_ITEM_MARK_TASK_AS_COMPLETED", MenuItem_Click, beginGroup: true, visible: true);
      AddInCellMenuItem(grid.CreateSendByMailMenuItem(), "MENU_ITEM_SENDBYMAIL", MenuItem_Click, beginGroup: true, visible: true);
      AddInCellMenuItem(grid.CreateEmailReplyMenuItem(), "MENU_ITEM_EMAIL_REPLY", MenuItem_Click, beginGroup: true, visible: true);
      AddInCellMenuItem(grid.CreateEmailReplyToAllMenuItem(), "MENU_ITEM_EMAIL_REPLY_TO_ALL", MenuItem_Click, visible: true);
      AddInCellMenuItem(grid.CreateEmailForwardMenuItem(), "MENU_ITEM_EMAIL_FORWARD", MenuItem_Click, visible: true);
      AddInCellMenuItem(grid.CreateToggleItemsOfflineStateMenuItem(), "MENU_TOGGLE_ITEMS_OFFLINE_STATE", MenuItem_Click, beginGroup: true);
      AddInCellMenuItem(grid.CreateGdprMenuItem(), "MENU_TOGGLE_ITEMS_GDPR_RELEVANT", MenuItem_Click, beginGroup: true, visible: true);
      DXSubMenuItem menuItem = grid.CreateConvertCalendarMenuItem();
      if (menuItem != null) {
        // Convert calendar takes its first two children as the work report and journal
        // conversions.
        menuItem.Items[0].Tag = "MENU_ITEM_CONVERT_TO_WORKREPORT";
        menuItem.Items[1].Tag = "MENU_ITEM_CONVERT_CALENDAR_TO_JOURNAL";
        foreach (DXMenuItem item in (menuItem.Items)) {
          item.Click += MenuItem_Click;
        }
        menuItem.Tag = "MENU_ITEM_CONVERT_CALENDAR";
        menuItem.BeginGroup = true;
        contextMenuInCell.Items.Add(menuItem);
      }
      AddInCellMenuItem(grid.CreateActiveMenuItem(), "MENU_ITEM_ACTIVE", MenuItem_Click, beginGroup: true, visible: true);
      RecreateExportToWordMenuItems();
      RecreateSendAsPdfMenuItems();
      // Tracks whether Send mail or Open in Outlook already started a group, so the synchronize
      // item adds its own separator only when neither did.
      var hasSeparatorBeforeItem = false;
      DXMenuItem sendMailMenuItem = grid.CreateSendMailMenuItem();
      if (sendMailMenuItem != null) {
        sendMailMenuItem.Tag = "MENU_ITEM_SENDMAIL";
        sendMailMenuItem.Image = jalsaRen.Resources.ResourceManager.Instance.GetIconAsBitmap("SendMail", IconSizes.Size16);
        sendMailMenuItem.BeginGroup = hasSeparatorBeforeItem = true;
        sendMailMenuItem.Click += MenuItem_Click;
        contextMenuInCell.Items.Add(sendMailMenuItem);
      }
      DXMenuItem openSynchronizedItemInOutlookMenuItem = grid.CreateOpenSynchronizedItemInOutlookMenuItem();
      if (openSynchronizedItemInOutlookMenuItem != null) {
        openSynchronizedItemInOutlookMenuItem.Tag = "MENU_ITEM_OPEN_SYNCHRONIZED_ITEM_IN_OUTLOOK";
        openSynchronizedItemInOutlookMenuItem.Caption = GetCaptionFromAssemblyResources("MENU_ITEM_OPEN_SYNCHRONIZED_ITEM_IN_OUTLOOK");
        openSynchronizedItemInOutlookMenuItem.Image = jalsaRen.Resources.ResourceManager.Instance.GetIconAsBitmap("OpenInOutlook", IconSizes.Size16);
        openSynchronizedItemInOutlookMenuItem.BeginGroup = hasSeparatorBeforeItem = true;
        openSynchronizedItemInOutlookMenuItem.Click += MenuItem_Click;
        contextMenuInCell.Items.Add(openSynchronizedItemInOutlookMenuItem);
      }
      // Kept in a field so SetImportAndSynchronizeMenuItemsState can change its state on each
      // popup.
      importToOutlookMenuItem = grid.CreateImport2OutlookMenuItem();
      if (importToOutlookMenuItem != null) {
        importToOutlookMenuItem.Tag = "MENU_ITEM_IMPORT_TO_OUTLOOK";
        importToOutlookMenuItem.Image = jalsaRen.Resources.ResourceManager.Instance.GetIconAsBitmap("ImportToOutlook", IconSizes.Size16);
        importToOutlookMenuItem.Click += MenuItem_Click;
        contextMenuInCell.Items.Add(importToOutlookMenuItem);
      }
      DXMenuCheckItem synchronizeToOutlookMenuItem = grid.CreateSynchronizeWithOutlookMenuItem();
      if (synchronizeToOutlookMenuItem != null) {
        if (!hasSeparatorBeforeItem) {
          synchronizeToOutlookMenuItem.BeginGroup = true;
        }
        synchronizeToOutlookMenuItem.Tag = "MENU_ITEM_SYNC_WITH_OUTLOOK";
        synchronizeToOutlookMenuItem.Image = jalsaRen.Resources.ResourceManager.Instance.GetIconAsBitmap("SynchronizeWithOutlook", IconSizes.Size16);

        synchronizeToOutlookMenuItem.Click += MenuItem_Click;
        contextMenuInCell.Items.Add(synchronizeToOutlookMenuItem);
      }
      categoriesMenuItem = GridParent.CreateCategoriesMenuItem();
      if (categoriesMenuItem != null) {
        categoriesMenuItem.Tag = "MENU_ITEM_CATEGORIES";
        categoriesMenuItem.BeginGroup = true;
        CreateMenuItemsClickHandlers(categoriesMenuItem.Items, CategoryMenuItem_Click);
        contextMenuInCell.Items.Add(categoriesMenuItem);
      }
      var followUpMenu = CreateFollowUpMenuItem(grid);
      if (followUpMenu != null) {
        contextMenuInCell.Items.Add(followUpMenu);
      }
      var importMenu = CreateImportMenuItem(grid);
      if (importMenu != null) {
        contextMenuInCell.Items.Add(importMenu);
      }
      var exportMenu = CreateExportMenuItem(grid);
      if (exportMenu != null) {
        // Export starts a new group only when no import menu precedes it, since import already
        // begins one.
        exportMenu.BeginGroup = importMenu == null;
        contextMenuInCell.Items.Add(exportMenu);
      }
      reportsMenuItem = GridParent.CreateReportsMenuItem();
      if (reportsMenuItem != null) {
        reportsMenuItem.Tag = "MENU_ITEM_REPORTS";
        reportsMenuItem.BeginGroup = true;
        // Hidden from the start when the grid offers no visible reports; RecreateReportMenuItems
        // keeps this in step later.
        reportsMenuItem.Visible = (reportsMenuItem.Items.VisibleItemCount > 0);
        CreateMenuItemsClickHandlers(reportsMenuItem.Items, ReportMenuItem_Click);
        contextMenuInCell.Items.Add(reportsMenuItem);
      }
      DXMenuItem sendCalendarInvitationMenuItem = grid.CreateSendCalendarInvitationMenuItem();
      if (sendCalendarInvitationMenuItem != null) {
        sendCalendarInvitationMenuItem.Tag = "MENU_ITEM_SEND_CALENDAR_INVITATION";
        sendCalendarInvitationMenuItem.Click += MenuItem_Click;
        contextMenuInCell.Items.Add(sendCalendarInvitationMenuItem);
      }
      DXMenuItem removeMenuItem = grid.CreateRemoveMenuItem();
      if (removeMenuItem != null) {
        removeMenuItem.Tag = "MENU_ITEM_DELETE";
        removeMenuItem.Click += MenuItem_Click;
        removeMenuItem.BeginGroup = true;
        contextMenuInCell.Items.Add(removeMenuItem);
      }
      // Subscribers see the finished menu once, before it is cached.
      EventHandler<ViewMenuEventArgs> handler = CreateInCellMenu;
      if (handler != null) {
        handler(this, new ViewMenuEventArgs(contextMenuInCell));
      }
    }

    /// <summary>
    /// Builds the out-cell menu once with the relation New and Existing items, bulk print, and
    /// import and export sub-menus.
    /// </summary>
    private void CreateOutCellMenuItems() {
      contextMenuOutCell = new GridViewMenu(this);
      contextMenuOutCell.BeforePopup += contextMenuOutCell_BeforePopup;
      IDataGrid grid = GridParent;
      DXMenuItem menuItem = grid.CreateNewMenuItem();
      if (menuItem != null) {
        menuItem.Tag = "MENU_ITEM_ADD_NEW_RELATION";
        menuItem.Click += MenuItem_Click;
        contextMenuOutCell.Items.Add(menuItem);
      }
      DXMenuItem existingMenuItem = grid.CreateExistingMenuItem();
      if (existingMenuItem != null) {
        existingMenuItem.Tag = "MENU_ITEM_ADD_EXISTING_RELATION";
        existingMenuItem.Click += MenuItem_Click;
        contextMenuOutCell.Items.Add(existingMenuItem);
      }
      DXMenuItem bulkPrintMenuItem = grid.CreateBulkPrintMenuItem();
      if (bulkPrintMenuItem != null) {
        bulkPrintMenuItem.Tag = "MENU_ITEM_BULKPRINT";
        // Bulk print starts a group only when a relation item sits above it.
        bulkPrintMenuItem.BeginGroup = menuItem != null || existingMenuItem != null ;
        bulkPrintMenuItem.Click += MenuItem_Click;
        contextMenuOutCell.Items.Add(bulkPrintMenuItem);
      }
      DXSubMenuItem importMenu = CreateImportMenuItem(grid);
      if (importMenu != null) {
        contextMenuOutCell.Items.Add(importMenu);
      }
      DXSubMenuItem exportMenu = CreateExportMenuItem(grid);
      if (exportMenu != null) {
        exportMenu.BeginGroup = importMenu == null;
        contextMenuOutCell.Items.Add(exportMenu);
      }
      EventHandler<ViewMenuEventArgs> handler = CreateOutCellMenu;
      if (handler != null) {
        handler(this, new ViewMenuEventArgs(contextMenuOutCell));
      }
    }

    /// <summary>
    /// Children of Follow up all route to MenuItem_Click, where their tags select the follow-up
    /// action.
    /// </summary>
    private DXSubMenuItem CreateFollowUpMenuItem(IDataGrid grid) {
      DXSubMenuItem itemMenu = grid.CreateFollowUpMenuItem();
      if (itemMenu == null) {
        return null;
      }
      itemMenu.Tag = "MENU_ITEM_FOLLOW_UP";
      CreateMenuItemsClickHandlers(itemMenu.Items, MenuItem_Click);
      return itemMenu;
    }

    /// <summary>
    /// Returns null, leaving the menu out, when the grid has no import item or the focused folder's
    /// module does not support import. Child tags are set only when at least two children exist:
    /// the first for Excel import, the second for the import template.
    /// </summary>
    private DXSubMenuItem CreateImportMenuItem(IDataGrid grid) {
      var importMenuItem = grid.CreateImportMenuItem();
      if (importMenuItem == null) {
        return null;
      }
      bool isImportItemSupported = Convert.ToBoolean(ModuleManager.ExecuteFunctionality(Folder, "IsImportSupported"));
      if (!isImportItemSupported) {
        return null;
      }
      if (importMenuItem.Items.Count >= 2) {
        importMenuItem.Items[0].Tag = "MENU_ITEM_IMPORT_FROM_EXCEL";
        importMenuItem.Items[1].Tag = "MENU_ITEM_EXPORT_IMPORT_TEMPLATE";
        CreateMenuItemsClickHandlers(importMenuItem.Items, MenuItem_Click);
      }
      importMenuItem.Tag = "MENU_ITEM_IMPORT";
      importMenuItem.BeginGroup = true;
      return importMenuItem;
    }

    /// <summary>
    /// Like the import menu, the first two children become XML and XLS export when at least two are
    /// present.
    /// </summary>
    private DXSubMenuItem CreateExportMenuItem(IDataGrid grid) {
      var exportMenuItem = grid.CreateExportMenuItem();
      if (exportMenuItem == null) {
        return null;
      }
      if (exportMenuItem.Items.Count >= 2) {
        exportMenuItem.Items[0].Tag = "MENU_ITEM_EXPORT_XML";
        exportMenuItem.Items[1].Tag = "MENU_ITEM_EXPORT_XLS";
        CreateMenuItemsClickHandlers(exportMenuItem.Items, MenuItem_Click);
      }
      exportMenuItem.Tag = "MENU_ITEM_EXPORT";
      return exportMenuItem;
    }

    /// <summary>
    /// Attaches one handler to every item of a collection; a null handler throws
    /// ArgumentNullException while the menu is built.
    /// </summary>
    private void CreateMenuItemsClickHandlers(DXMenuItemCollection categoriesMenuItems, EventHandler handler) {
      if (handler == null) {
        throw new ArgumentNullException("handler");
      }
      foreach (DXMenuItem item in categoriesMenuItems) {
        item.Click += handler;
      }
    }

    /// <summary>
    /// Null items are skipped and returned as null, so callers can pass grid factory results
    /// directly and test the return. Otherwise it sets tag, group separator and visibility,
    /// attaches the optional handler and appends the item.
    /// </summary>
    internal DXMenuItem AddInCellMenuItem(DXMenuItem menuItem, string name, EventHandler handler = null,
      bool beginGroup = false, bool visible = true) {
      if (menuItem == null) return null;
      menuItem.Tag = name;
      menuItem.BeginGroup = beginGroup;
      menuItem.Visible = visible;
      if (handler != null)
        menuItem.Click += handler;
      contextMenuInCell.Items.Add(menuItem);
      return menuItem;
    }

    #endregion // // Create Menu Items ////////////////////////////////////////////

    #region EventHandlers

    /// <summary>
    /// Central dispatcher for tagged items. ContextMenuItemClick subscribers run first, and if the
    /// args come back Handled nothing else happens. Otherwise the tag picks a public event, a
    /// module function or a local action. Tags must be strings here and unknown tags throw; items
    /// with other tag types use their own handlers.
    /// </summary>
    private void MenuItem_Click(object sender, System.EventArgs e) {
      var menuItem = sender as DXMenuItem;
      var eventArg = new MenuItemClickedEventArgs(menuItem, true);
      var handler = ContextMenuItemClick;
      if (handler != null) handler(this, eventArg);
      if (eventArg.Handled)
        return;
      string stringTag = (string)menuItem.Tag;
      switch (stringTag) {
        case "MENU_ITEM_ACTIVE":
          if (ActivateCartsMenuItemClick != null) {
            ActivateCartsMenuItemClick(this, e);
          }
          break;
        case "MENU_ITEM_ADD_EXISTING_RELATION":
          if (ExistingMenuItemClick != null) {
            ExistingMenuItemClick(this, System.EventArgs.Empty);
          }
          break;
        case "MENU_ITEM_ADD_NEW_RELATION":
          OnNewMenuItemClick(sender, e);
          break;
        case "MENU_ITEM_BULKPRINT":
          BulkPrint(false);
          break;
        case "MENU_ITEM_DUPLICATE_RECORD":
          if (CopyRecordMenuItemClick != null) {
            CopyRecordMenuItemClick(this, System.EventArgs.Empty);
          }
          break;
        case "MENU_ITEM_COPY_AND_MERGE_RECORDS":
          if (CopyAndMergeRecordsMenuItemClick != null) {
            CopyAndMergeRecordsMenuItemClick(this, System.EventArgs.Empty);
          }
          break;
        case "MENU_ITEM_EXPORT_TO_WORD":
        case "MENU_ITEM_EXPORT_TO_WORD_SUBMENU":
          if (ExportToWordMenuItemClick != null) {
            ExportToWordMenuItemClick(sender, e);
          }
          break;
        case "MENU_ITEM_SEND_AS_PDF":
        case "MENU_ITEM_SEND_AS_PDF_SUBMENU":
          if (SendAsPdfMenuItemClick != null) {
            SendAsPdfMenuItemClick(sender, e);
          }
          break;
        case "MENU_ITEM_EXPORT_XML":
          ExportToXml();
          break;
        case "MENU_ITEM_EXPORT_XLS":
          ExportToXlsx();
          break;
        case "MENU_ITEM_IMPORT_TO_OUTLOOK":
          if (ImportToOutlookMenuItemClick != null) {
            ImportToOutlookMenuItemClick(this, System.EventArgs.Empty);
          }
          break;
        case "MENU_ITEM_EXPORT_IMPORT_TEMPLATE":
          ExportToXlsx(exportColumnsOnly: true);
          break;
        case "MENU_ITEM_OPEN":
          OnOpenMenuItemClick();
          break;
        case "MENU_ITEM_OPEN_IN_JALSAREN":
          OnOpenInWayMenuItemClick();
          break;
        case "MENU_ITEM_OPEN_PROJECT":
          OnOpenProjectMenuItemClick();
          break;
        case "MENU_ITEM_PRINT":
          if (PrintMenuItemClick != null) {
            PrintMenuItemClick("items", this);
          }
          break;
        case "MENU_ITEM_PRINT_ENVELOPES":
          if (PrintMenuItemClick != null) {
            PrintMenuItemClick("envelopes", this);
          }
          break;
        case "MENU_ITEM_PRINT_LABELS":
          if (PrintMenuItemClick != null) {
            PrintMenuItemClick("labels", this);
          }
          break;
        case "MENU_ITEM_DELETE":
          OnRemoveMenuItemClick();
          break;
        case "MENU_ITEM_SAVETODISC":
          if (SaveToDiskMenuItemClick != null) {
            SaveToDiskMenuItemClick(this, System.EventArgs.Empty);
          }
          break;
        case "MENU_ITEM_SENDBYMAIL":
          if (SendByEmailItemClick != null) {
            SendByEmailItemClick();
          }
          break;
        case "MENU_ITEM_SENDMAIL":
          if (SendMailMenuItemClick != null) {
            SendMailMenuItemClick();
          }
          break;
        case "MENU_ITEM_EMAIL_REPLY":
          ModuleManager.ExecuteFunctionality("Emails", "ShowEmailReply", GetEmailParameters());
          break;
        case "MENU_ITEM_EMAIL_REPLY_TO_ALL":
          ModuleManager.ExecuteFunctionality("Emails", "ShowEmailReplyToAll", GetEmailParameters());
          break;
        case "MENU_ITEM_EMAIL_FORWARD":
          ModuleManager.ExecuteFunctionality("Emails", "ShowEmailForward", GetEmailParameters());
          break;
        case "MENU_ITEM_SHOW_EMAIL_CAMPAIGN_STATISTICS":
          OnShowEmailCampaignStatistics();
          break;
        case "MENU_ITEM_SET_INDIVIDUAL_DISCOUNT":
          if (SetupIndividualDiscountItemClick != null) {
            this.SetupIndividualDiscountItemClick();
          }
          break;
        case "MENU_ITEM_SYNC_WITH_OUTLOOK":
          OnSynchronizeWithOutlookMenuItemClick(menuItem);
          break;
        case "MENU_ITEM_EXTENDED_NEW_LEADS":
        case "MENU_ITEM_EXTENDED_NEW_PROJECTS":
        case "MENU_ITEM_EXTENDED_NEW_JOURNAL":
        case "MENU_ITEM_EXTENDED_NEW_CALENDAR":
        case "MENU_ITEM_EXTENDED_NEW_EMAILS":
        case "MENU_ITEM_EXTENDED_NEW_TASKS":
          OnExtendedNewMenuItemClick(menuItem);
          break;
        case "MENU_TOGGLE_ITEMS_OFFLINE_STATE":
          OnToggleItemsOfflineState(menuItem);
          break;
        case "MENU_TOGGLE_ITEMS_GDPR_RELEVANT":
          OnToggleItemGdprRelevant(menuItem);
          break;
        case "MENU_ITEM_SEND_CALENDAR_INVITATION":
          if (SendCalendarInvitationMenuItemClick != null) {
            SendCalendarInvitationMenuItemClick(this, System.EventArgs.Empty);
          }
          break;
        case "MENU_ITEM_MARK_TASK_AS_COMPLETED":
        case "MENU_ITEM_FOLLOW_UP_MARK_COMPLETE":
          if (MarkTasksAsCompletedMenuItemClick != null) {
            MarkTasksAsCompletedMenuItemClick();
          }
          break;
        case "MENU_ITEM_CONVERT_TO_WORKREPORT":
          if (ConvertCalendarToWorkReport != null) {
            ConvertCalendarToWorkReport();
          }
          break;
        case "MENU_ITEM_CONVERT_CALENDAR_TO_JOURNAL":
          if(ConvertCalendarToJournal != null) {
            ConvertCalendarToJournal();
          }
          break;
        // Excel import runs as a remote command for the focused row's folder.
        case "MENU_ITEM_IMPORT_FROM_EXCEL":
          var parameters = new Hashtable {
            { "FolderName", Folder }
          };
          RemoteObjectCaller.ExecuteCommand(RemoteCommands.ExecExcelImport, parameters);
          break;
        case "MENU_ITEM_OPEN_SYNCHRONIZED_ITEM_IN_OUTLOOK":
          OnOpenSynchronizedItemInOutlookItemClick();
          break;
        case "MENU_REFRESH":
          OnRefreshMenuItemClick();
          break;
        case "MENU_ITEM_FOLLOW_UP_TODAY":
        case "MENU_ITEM_FOLLOW_UP_TOMORROW":
        case "MENU_ITEM_FOLLOW_UP_THIS_WEEK":
        case "MENU_ITEM_FOLLOW_UP_NEXT_WEEK":
        case "MENU_ITEM_FOLLOW_UP_NO_DATE":
        case "MENU_ITEM_FOLLOW_UP_CUSTOM":
        case "MENU_ITEM_FOLLOW_UP_ADD_REMINDER":
          SetTasksFollowUpMenuItemClick?.Invoke(stringTag);
          break;
        // Unrecognised tags throw NotImplementedException; the bare extended New parent is
        // accepted and does nothing.
        default:
          throw new NotImplementedException("Unknown menu item '" + stringTag + "'");
        case "MENU_ITEM_EXTENDED_NEW":
          break;
      }
    }

    /// <summary>
    /// Opens a modeless report dialog for the first selected item, loaded from the focused row's
    /// folder; the clicked item's Tag holds the ReportItem. Reports are enabled only for a single
    /// selection.
    /// </summary>
    private void ReportMenuItem_Click(object sender, System.EventArgs e) {
      var menuItem = (DXMenuItem)sender;
      var identifier = GetSelectedItemIdentifiers()[0];
      var item = ItemStore.LoadItem(identifier, Folder);
      new ReportDialog((ReportItem)menuItem.Tag, item, false).Show();
    }

    /// <summary>
    /// Check items, tagged with a category GUID, add or remove that category on every selected
    /// item, passing the negation of Checked. Other items go by string tag: Add new category opens
    /// the categories form remotely, Manage categories opens a dialog and signals a data update
    /// only after OK, and anything else throws.
    /// </summary>
    private void CategoryMenuItem_Click(object sender, System.EventArgs e) {
      var menuItem = sender as DXMenuCheckItem;
      if (menuItem != null) {
        var categoryGuids = (Guid)menuItem.Tag;
        var itemIdentificators = GetSelectedItemIdentificators();
        if (itemIdentificators.IsEmpty()) {
          Logger.LogDebug("Could not categorize items, no items has been selected.");
          return;
        }
        var helper = new CategorizationHelper(ItemStore, PermissionsManager);
        helper.AddOrRemoveCategoryRelation(categoryGuids, itemIdentificators, !menuItem.Checked);
        return;
      }
      var tag = ((DXMenuItem)sender).Tag as string;
      if (tag != null) {
        switch (tag) {
          case "MENU_ITEM_ADD_NEW_CATEGORY":
            var parameters = new Hashtable {
              {"ItemIdentificators", GetSelectedItemIdentificators()}
            };
            RemoteObjectCaller.ExecuteCommand(RemoteCommands.LaunchCategoriesForm, parameters);
            return;
          case "MENU_ITEM_MANAGE_CATEGORIES":
            using (var dialog = new jalsaRenManageCategoriesDialog(ItemStore)) {
              if (dialog.ShowDialog() == DialogResult.OK) {
                DataStorage.NotifyAboutDataUpdate();
              }
            }
            return;
        }
      }
      throw new InvalidOperationException("Invalid menu item identificator has been provided");
    }

    /// <summary>
    /// Refresh has an action only in the Marketing folder, where the state rules enable it for
    /// email-campaign items; any other folder throws.
    /// </summary>
    private void OnRefreshMenuItemClick() {
      if (Folder == "Marketing") {
        RefreshMarketingTable(ItemStore);
        return;
      }
      throw new NotImplementedException("Custom action for refresh is not defined.");
    }

    /// <summary>
    /// Opens each selected item in Outlook under a wait cursor; items Outlook cannot find are
    /// skipped, and each one is disposed after Display.
    /// </summary>
    private void OnOpenSynchronizedItemInOutlookItemClick() {
      List<Guid> selectedIdentifiers = GetSelectedItemIdentifiers();
      if (selectedIdentifiers.IsEmpty()) {
        return;
      }
      DisplayWaitCursor(() => {
        foreach (Guid itemGuid in selectedIdentifiers) {
          using (var item = OutlookApplicationManager.Instance.GetItemByDescription(OutlookItemDescriptor.Create(itemGuid, Folder)) as ItemBase) {
            if (item == null) continue;
            item.Display();
          }
        }
      });
    }

    /// <summary>
    /// If the licence restricts advanced statistics, the helper shows an upgrade prompt and returns
    /// true, and nothing else happens.
    /// </summary>
    private void OnShowEmailCampaignStatistics() {
      bool emailCampaignStatisticsIsRestricted = ItemStore.UserLicenseHelper.ShowUpgradeLicenceWhenFunctionalityIsRestricted(Functionality.ProfessionalEmailCampaignsAdvancedStatistics);
      if (emailCampaignStatisticsIsRestricted) {
        return;
      }
      ModuleManager.ExecuteFunctionality("Marketing", "ShowEmailCampaignStatistics", GetEmailParameters());
    }

    /// <summary>
    /// Passes the selected GUIDs and the negation of the item's Checked state to subscribers.
    /// </summary>
    private void OnToggleItemsOfflineState(DXMenuItem menuItem) {
      var checkItem = menuItem as DXMenuCheckItem;
      if (checkItem == null) {
        return;
      }
      ToggleItemsOfflineStateMenuItemClick?.Invoke(GetSelectedItemIdentifiers().ToArray(), !checkItem.Checked);
    }

    /// <summary>
    /// Writes the item's Checked state to the GDPR field of every selected item, saving each
    /// separately, then sends one data-update notification after all are saved.
    /// </summary>
    private void OnToggleItemGdprRelevant(DXMenuItem menuItem) {
      var checkItem = menuItem as DXMenuCheckItem;
      if (checkItem == null) {
        return;
      }

      var selectedIds = GetSelectedItemIdentificators();
      foreach (ItemIdentificator id in selectedIds) {
        OutlookItem item = ItemStore.LoadItem(id);

        item.SetBoolean("GDPR", checkItem.Checked);
        ItemStore.SaveItem(item);
      }

      DataStorage.NotifyAboutDataUpdate();
    }
    
    /// <summary>
    /// Needs a focused row. The focused row's folder module returns copy data for the new item,
    /// field values and relations, and a null answer cancels. Leads, projects and journal open a
    /// new-item form through a remote command; calendar, tasks and emails are created directly in
    /// Outlook.
    /// </summary>
    private void OnExtendedNewMenuItemClick(DXMenuItem menuItem) {
      if (FocusedRowHandle == -1) {
        return;
      }
      string newItemFolderName = GetExtendedNewMenuItemObjectType(menuItem);
      var parameters = new Hashtable {
        { "ItemStore", ItemStore }, { "ItemId", GetFocusedItemGuid() }, { "FolderName", Folder }, { "NewItemFolder", newItemFolderName }
      };
      var extendedParameters = (Hashtable)ModuleManager.GetSupportForFunctionality(Folder, "OnExtendedNewItemCreated", parameters);
      if (extendedParameters == null) {
        return;
      }
      
      switch ((string)menuItem.Tag) {
        case "MENU_ITEM_EXTENDED_NEW_LEADS":
        case "MENU_ITEM_EXTENDED_NEW_PROJECTS":
        case "MENU_ITEM_EXTENDED_NEW_JOURNAL": {
          Hashtable newFormParameters = CreateParametersForNewForm(extendedParameters, newItemFolderName);
          RemoteObjectCaller.ExecuteCommand(RemoteCommands.LaunchNewItemForm, newFormParameters);
          break;
        }
        case "MENU_ITEM_EXTENDED_NEW_CALENDAR":
        case "MENU_ITEM_EXTENDED_NEW_TASKS":
        case "MENU_ITEM_EXTENDED_NEW_EMAILS": {
          CreateNewItemInOutlook(extendedParameters, newItemFolderName);
          break;
        }
        default:
          return;
      }
    }

    /// <summary>
    /// Maps an extended New tag to the folder of the item to create; any other tag gives null.
    /// </summary>
    private string GetExtendedNewMenuItemObjectType(DXMenuItem menuItem) {
      switch ((string)menuItem.Tag) {
        case "MENU_ITEM_EXTENDED_NEW_LEADS":
          return "Leads";
        case "MENU_ITEM_EXTENDED_NEW_PROJECTS":
          return "Projects";
        case "MENU_ITEM_EXTENDED_NEW_JOURNAL":
          return "Journal";
        case "MENU_ITEM_EXTENDED_NEW_CALENDAR":
          return "Calendar";
        case "MENU_ITEM_EXTENDED_NEW_TASKS":
          return "Tasks";
        case "MENU_ITEM_EXTENDED_NEW_EMAILS":
          return "Emails";
        default:
          return null;
      }
    }

    /// <summary>
    /// Flattens the copied fields into a parameter table keyed by item name, where a repeated name
    /// keeps the last value; adds FolderName and passes relations on under Relations.
    /// </summary>
    private Hashtable CreateParametersForNewForm(Hashtable parameters, string folderName) {
      var newFormParameters = new Hashtable();
      newFormParameters["FolderName"] = folderName;
      var properties = (CopyItemInfo[])parameters["CopyItemInfo"];
      if (properties != null) {
        Array.ForEach(properties, x => newFormParameters[x.ItemName] = x.ItemValue);
      }
      var relationsInfo = (CopyItemRelationInfo[])parameters["CopyRelationsInfo"];
      if (relationsInfo != null) {
        newFormParameters["Relations"] = relationsInfo;
      }
      return newFormParameters;
    }

    /// <summary>
    /// The new Outlook item is created linked through the first relation whose type is the target
    /// folder's parent relation; nothing happens without relations or without such a relation. When
    /// more relations exist, the others are copied on a new STA thread that waits until the new
    /// item exists in the store, leaving out all relations of the parent type.
    /// </summary>
    private void CreateNewItemInOutlook(Hashtable parameters, string newItemFolderName) {
      var relations = (CopyItemRelationInfo[])parameters["CopyRelationsInfo"];
      if (relations.IsEmpty()) {
        return;
      }
      string parentRelationTypeString = GetParentRelationTypeString(newItemFolderName);
      CopyItemRelationInfo parentRelation = relations.FirstOrDefault(x => x.RelationType == parentRelationTypeString);
      if (parentRelation == null) {
        return;
      }
      using (IItemBase newItem = OutlookApplicationManager.Instance.CreateAndGetItemLinked(ItemStore, FolderWrapperFactory.GetOlItemTypeByFolderName(newItemFolderName),
        parentRelation.ItemGuid, parentRelation.FolderName, parentRelation.RelationType, true, false, GetNewItemInOutlookDefaultValues(parameters))) {
        Guid? newItemGuid = newItem.ItemGuid;
        if (newItemGuid == null) {
          Logger.LogError("New item in Outlook from folder '" + newItemFolderName + "' was generated without ItemGuid");
          return;
        }
        if (relations.Length > 1) {
          jalsaRen.Core.Threading.Thread.RunInNewThreadAndWaitUntilItemExists(ItemStore, newItemGuid.Value, newItemFolderName, () => {
            var copyManager = new CopyRelationManager<jalsaRen.Core.Interfaces.IUserLicenseLocalItemStore>(ItemStore, PermissionsManager);
            copyManager.CopyRelations(newItemGuid.Value, newItemFolderName, relations.Where(relation => relation.RelationType != GetParentRelationTypeString(newItemFolderName)));
          }, ApartmentState.STA);
        }
      }
    }

    /// <summary>
    /// Emails link through OUTLOOKPROJECT, tasks and calendar entries through TASKPARENT; other
    /// folders throw, but only these three reach here from the extended New menu.
    /// </summary>
    private string GetParentRelationTypeString(string folderName) {
      switch (folderName) {
        case "Emails":
          return "OUTLOOKPROJECT";
        case "Tasks":
        case "Calendar":
          return "TASKPARENT";
        default:
          throw new NotImplementedException("GetParentRelationTypeString is not defined for this folderName.");
      }
    }

    /// <summary>
    /// Default field values for the new Outlook item, or null when there are none. Unlike
    /// CreateParametersForNewForm, Dictionary.Add throws on a repeated item name.
    /// </summary>
    private Dictionary<string, object> GetNewItemInOutlookDefaultValues(Hashtable parameters) {
      var properties = (CopyItemInfo[])parameters["CopyItemInfo"];
      if (properties.IsEmpty()) {
        return null;
      }
      var items = new Dictionary<string, object>(properties.Length);
      Array.ForEach(properties, x => items.Add(x.ItemName, x.ItemValue));
      return items;
    }

    /// <summary>
    /// Uses the same single-selection and Leads lookup as SetOpenProjectMenuItemState; without a
    /// subscriber nothing is loaded.
    /// </summary>
    private void OnOpenProjectMenuItemClick() {
      if (OpenProjectMenuItemClick == null || SelectedRowsCount != 1) {
        return;
      }
      var leadGuid = GetRowItemGuid(this.GetSelectedRows()[0]);
      var leadItem = ItemStore.LoadItem(leadGuid.Value, "Leads");
      if (leadItem == null) {
        return;
      }
      OpenProjectMenuItemClick(leadItem);
    }

    /// <summary>
    /// Raises the event only when identificators exist; GetSelectedItemIdentificators returns null
    /// when no data row applies.
    /// </summary>
    private void OnOpenInWayMenuItemClick() {
      if (OpenIneWayMenuItemClick != null) {
        var identificators = GetSelectedItemIdentificators();
        if (identificators != null) {
          OpenIneWayMenuItemClick(this, new ItemIdentificatorsEventArgs(identificators));
        }
      }
    }

    private void OnNewMenuItemClick(object sender, System.EventArgs e) {
      if (NewMenuItemClick != null) {
        NewMenuItemClick(this, System.EventArgs.Empty);
      }
    }

    /// <summary>
    /// Same guard as the Open in jalsaRen handler: no subscriber or no identificators means nothing
    /// is raised.
    /// </summary>
    private void OnOpenMenuItemClick() {
      if (OpenMenuItemClick != null) {
        var identificators = GetSelectedItemIdentificators();
        if (identificators != null) {
          OpenMenuItemClick(this, new ItemIdentificatorsEventArgs(identificators));
        }
      }
    }

    /// <summary>
    /// Selected data rows, or the focused one when nothing is selected, turned into GUID and folder
    /// pairs. Returns null, not an empty array, when no data row applies, and skips rows that are
    /// not loaded, so the result can be shorter than the selection.
    /// </summary>
    public ItemIdentificator[] GetSelectedItemIdentificators() {
      List<int> rowsHandles = GetSelectedDataRowHandles();
      if (rowsHandles.IsEmpty()) {
        return null;
      }
      var identificators = new List<ItemIdentificator>(rowsHandles.Count());
      foreach (int handle in rowsHandles) {
        ItemIdentificator itemIdentificator = GetRowItemIdentificator(handle);
        if (itemIdentificator != null) {
          identificators.Add(itemIdentificator);
        }
      }
      return identificators.ToArray();
    }

    public ItemIdentificator GetRowItemIdentificator(int rowHandle)
    {
      // Only a loaded data row yields an identificator; group rows, special rows and rows still
      // loading in server mode give null.
      if (IsDataRow(rowHandle) && IsRowLoaded(rowHandle))
      {
        Guid itemGuid = GetRowItemGuid(rowHandle).Value;
        string folderName = GetFolderName(rowHandle, null);
        return new ItemIdentificator(itemGuid, folderName);
      }
      return null;
    }
    
    private void OnSynchronizeWithOutlookMenuItemClick(DXMenuItem menuItem) {
      var synchronizeItem = menuItem as DXMenuCheckItem;
      if (synchronizeItem != null && SynchronizeWithOutlookMenuItemClick != null) {
        SynchronizeWithOutlookMenuItemClick(synchronizeItem.Checked);
      }
    }

    /// <summary>
    /// Raises RemoveMenuItemClick, then re-selects the focused row if the removal left no selection
    /// and the focused handle is not the invalid row handle, so selection-based commands still have
    /// a target.
    /// </summary>
    private void OnRemoveMenuItemClick() {
      if (RemoveMenuItemClick == null)
        return;
      RemoveMenuItemClick(this, new System.EventArgs());
      if (this.GetSelectedRows().IsEmpty() && FocusedRowHandle != int.MinValue) {
        this.SelectRow(FocusedRowHandle);
      }
    }

    #endregion // // EventHandlers /////////////////////////////////////////

    #region Print routines
    /// <summary>
    /// Prints the whole grid into a landscape preview. The document is built while a progress
    /// dialog without abort is shown, and the print info's progress reaches that dialog through
    /// ReportPrintProgress. The preview opens afterwards, owned by the grid's form or, when there
    /// is none, by the main application window.
    /// </summary>
    public void BulkPrint(bool waitOnData) {
      const string progressText = "BulkPrintProgressText";
      string text = StaticCachedResourceStringManager.GetSharedResourceString(progressText);
      PrintableComponentLink preparedPrintingLink = null;

      using (var progressForm = new ProgressDialog() { ProgressText = text, CanAbort = false }) {
        void OnReportPrintProgress(object sender, int progress) {
          progressForm.ReportProgress(progress, null);
        }

        void DoPrintInfoCreation() {
          // When waiting for data, the flag is set and messages are pumped every 50 ms until
          // dataGrid_AfterDataSourceUpdated clears it; DoEvents lets that handler run. If the
          // refreshed grid has no rows, the method returns without a document and no preview
          // opens.
          if (waitOnData) {
            updatingDataSource = true;
            while (updatingDataSource) {
              Application.DoEvents();
              System.Threading.Thread.Sleep(50);
              if (!updatingDataSource && RowCount == 0) {
                return;
              }
            }
          }
          _ = Columns[0];

          try {
            var printingLink = new PrintableComponentLink { PrintingSystem = new PrintingSystem() };
            printingLink.Component = GridControl; // Assign A GridControl  to a PrintableComponentLink

            printingLink.Landscape = true;
            preparedPrintingLink = printingLink;

            // Subscribed only around CreateDocument and removed in finally, so prints started by
            // other paths do not drive this dialog.
            ReportPrintProgress += OnReportPrintProgress;

            printingLink.CreateDocument();
          }
          finally {
            ReportPrintProgress -= OnReportPrintProgress;
          }
        }

        progressForm.DoWork += (sender, args) => {
          progressForm.ReportProgress(0, null);
          DoPrintInfoCreation();
        };
        progressForm.ShowDialog(GridControl);
      }

      // Null when the wait found no rows.
      if (preparedPrintingLink == null) {
        return;
      }
      
      IWin32Window ownerForm = GridControl.FindForm();
      IWin32Window ownerOfform = ownerForm ?? new WindowWrapper(jalsaRen.Core.Utility.GetMainWindowHandle());
      preparedPrintingLink.PrintingSystem.PreviewFormEx.ShowDialog(ownerOfform);
    }

    /// <summary>
    /// Both exports are delegated to the owning jalsaRenDataGrid; exportColumnsOnly produces the
    /// import template.
    /// </summary>
    public void ExportToXml() {
      Grid.ExportToXml();
    }

    public void ExportToXlsx(bool exportColumnsOnly = false) {
      Grid.ExportToXlsx(exportColumnsOnly);
    }

    #endregion

    #region Copying routines

    /// <summary>
    /// Copies via a remote command; above the configured limit the user must confirm. Example: with
    /// a limit of 50 and 120 rows selected, the question shows 120 and any answer but Yes cancels.
    /// </summary>
    public void CopyRecords() {
      if (SelectedRowsCount == 0) {
        return;
      }
      if (SelectedRowsCount > ApplicationSettings.MaximumItemsToProcessWithoutConfirmation) {
        DialogResult result = MessageBoxHelper.Ask(
          string.Format(GetCaptionFromAssemblyResources("MORE_ITEMS_COPY"), SelectedRowsCount),
          MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
        if (result != DialogResult.Yes) {
          return;
        }
      }

      var parameters = new Hashtable {
        { "ItemIdentificators", GetSelectedItemIdentificators() }
      };
      RemoteObjectCaller.ExecuteCommand(RemoteCommands.CopyRecords, parameters);
    }

    /// <summary>
    /// With no selection the focused row is used if it is a data row; with a selection only data
    /// rows are kept, dropping group rows. In server mode, when asked to, unloaded selected rows
    /// are passed to the data controller's PreloadDataRows under a wait cursor; the returned
    /// handles are the same either way.
    /// </summary>
    public List<int> GetSelectedDataRowHandles(bool preloadNotLoadedRows = true) {
      var rowsHandles = new List<int>();

      int[] selectedRowsHandles = GetSelectedRows();

      if (selectedRowsHandles.IsEmpty()) {
        int focusedRowHandle = FocusedRowHandle;
        if (focusedRowHandle >= 0 && IsDataRow(focusedRowHandle)) {
          rowsHandles.Add(focusedRowHandle);
        }
      }
      else {
        foreach (int rowHandle in selectedRowsHandles) {
          if (IsDataRow(rowHandle)) {
            rowsHandles.Add(rowHandle);
          }
        }
      }

      if (preloadNotLoadedRows && DataController.IsServerMode && selectedRowsHandles.Any(x => !this.IsRowLoaded(x))) {
        DisplayWaitCursor(() => {
          (DataController as SeamlesRefreshRowCountRestrictionInstantFeedbackSourceDataController)?.PreloadDataRows(selectedRowsHandles, null);
        });
      }

      return rowsHandles;
    }
   
    #endregion

    /// <summary>
    /// Gets GUIDs of the selected item identificators.
    /// </summary>
    /// <returns>GUIDs of selected item or an empty list if none is selected.</returns>
    public List<Guid> GetSelectedItemIdentifiers() {
      // Returns an empty list rather than null when no data row applies, unlike
      // GetSelectedItemIdentificators.
      List<int> rowsHandles = GetSelectedDataRowHandles();
      if (rowsHandles.IsEmpty()) {
        return new List<Guid>(0);
      }
      var identifiers = new List<Guid>(rowsHandles.Count());
      foreach (int rowHandle in rowsHandles) {
        Guid? itemGuid = GetRowItemGuid(rowHandle);
        if (itemGuid != Guid.Empty) {
          identifiers.Add(itemGuid.Value);
        }
      }
      return identifiers;
    }

    /// <summary>
    /// Negative handles, such as group rows, give null.
    /// </summary>
    protected internal Guid? GetFocusedItemGuid() {
      if (FocusedRowHandle < 0) {
        return null;
      }
      return GetRowItemGuid(FocusedRowHandle);
    }

    protected override void UpdateVisualStyle() {
      base.UpdateVisualStyle();

      // The auto filter row is shown only in the Modern visual style.
      OptionsView.ShowAutoFilterRow = this.ControlVisualStyle == ApplicationVisualStyle.Modern;
    }

    protected override void OnGridControlChanged(DevExpress.XtraGrid.GridControl gridControl) {
      var dataGrid = this.GridControl as jalsaRenDataGrid;
      if (dataGrid != null) {
        dataGrid.BeforeDataSourceUpdated += this.dataGrid_BeforeDataSourceUpdated;
        dataGrid.AfterDataSourceUpdated += this.dataGrid_AfterDataSourceUpdated;
      }

      dataGrid = gridControl as jalsaRenDataGrid;
      if (dataGrid != null) {
        dataGrid.BeforeDataSourceUpdated -= this.dataGrid_BeforeDataSourceUpdated;
        dataGrid.AfterDataSourceUpdated -= this.dataGrid_AfterDataSourceUpdated;
      }
      base.OnGridControlChanged(gridControl);
    }

    /// <summary>
    /// With dataGrid_BeforeDataSourceUpdated, tracks data source replacement for BulkPrint's wait
    /// loop.
    /// </summary>
    void dataGrid_AfterDataSourceUpdated(object sender, System.EventArgs e) {
      updatingDataSource = false;
    }

    void dataGrid_BeforeDataSourceUpdated(object sender, System.EventArgs e) {
      updatingDataSource = true;
    }

    #region // Actions //
    
    /// <summary>
    /// Works on exactly one selected document and returns silently otherwise. If the Documents
    /// module reports no usable local copy, the attachment is downloaded to the local document path
    /// with progress shown, and a failed download ends the method. The user then picks a target and
    /// the local file is copied there, overwriting an existing file.
    /// </summary>
    public void SaveToDisk(ILocalItemStore itemStore) {
      IList<Guid> itemGuids = GetSelectedItemIdentifiers();
      if (itemGuids == null || itemGuids.Count != 1) {
        // only one document can be saved to disk at one time
        return;
      }
      var itemGuid = itemGuids[0];
      OutlookItem item = itemStore.LoadItem(itemGuid, "Documents");
      var parameters = new Hashtable() {
        { "OutlookItem", item }, { "ItemStore", ItemStore },
      };
      string localPath = AttachmentUtility.GetDocumentLocalPath(item.ItemGuid, item.FileAs);
      if (!ModuleManager.ExecuteFunctionality("Documents", "CheckLocalItem", parameters)) {
        parameters.Clear();
        parameters.Add("ItemStore", ItemStore);
        parameters.Add("ItemId", item.ItemGuid);
        parameters.Add("Path", localPath);
        parameters.Add("ShowProgress", true);
        bool success = ModuleManager.ExecuteFunctionality("Documents", "DownloadAttachment", parameters);
        if (!success) {
          return;
        }
      }
      string extension = item.GetString("Extension");
      using (var saveFileDialog = new SaveFileDialog() {
        InitialDirectory = ApplicationSettings.DocumentSelect_InitPath, FilterIndex = 1, RestoreDirectory = true, FileName = item.GetString("DocName")
      }) {
        // Example: extension pdf gives DefaultExt pdf and the filter "PDF (*.pdf)|*.pdf"; without
        // an extension no filter is set.
        if (!string.IsNullOrEmpty(extension)) {
          saveFileDialog.DefaultExt = extension;
          saveFileDialog.Filter = extension.ToUpper() + " (*." + extension.ToLower() + ")|*." + extension.ToLower();
        }
        if (saveFileDialog.ShowDialog() == DialogResult.OK) {
          FileSystem.CopyFile(localPath, saveFileDialog.FileName, true);
        }
      }
    }

    /// <summary>
    /// Asks the Marketing module to refresh statistics for every selected item; nothing happens
    /// without a selection.
    /// </summary>
    private void RefreshMarketingTable(ILocalItemStore itemStore) {
      IList<Guid> itemGuids = GetSelectedItemIdentifiers();
      if (itemGuids == null || itemGuids.Count < 1) {
        return;
      }
      var parameters = new Hashtable() { { "ItemGuids", itemGuids.ToArray() }, { "ItemStore", itemStore } };
      ModuleManager.ExecuteFunctionality("Marketing", "RefreshStatistics", parameters);
    }

    #endregion // // Actions /////////////////////////////////////////////////////

    private string GetCaptionFromAssemblyResources(string key) {
      return StaticCachedResourceStringManager.GetResourceString(_currentAssembly, key);
    }

    /// <summary>
    /// Parameter table shared by the email reply, forward and campaign statistics module calls: the
    /// item store and the selected identificators, which may be null.
    /// </summary>
    private Hashtable GetEmailParameters() {
      return new Hashtable {
        { "ItemStore", ItemStore }, { "SelectedItemsIdentifiers", GetSelectedItemIdentificators() }
      };
    }

    #endregion // // Methods ///////////////////////////////////////////////////////
    
    /// <summary>
    /// Copies the delegate before the null check so a handler removed between the check and the
    /// call cannot be invoked as null.
    /// </summary>
    private void RaiseReportPrintProgress(object sender, int progress) {
      var eh = ReportPrintProgress;
      if (eh != null)
        eh(sender, progress);
    }

    /// <summary>
    /// Print info created by CreatePrintInfoInstance for every print of this view. It forwards each
    /// base progress report to the owning view and drops the column whose field name equals the
    /// view's primaryColumn from the printed columns.
    /// </summary>
    private class ProgressProvidingViewPrintInfo : GridViewPrintInfo {
      private readonly jalsaRenGridView view;

      internal ProgressProvidingViewPrintInfo(jalsaRenGridView view, PrintInfoArgs args)
        : base(args) {
        this.view = view;
      }

      protected override void ReportProgress(int progress) {
        base.ReportProgress(progress);
        view.RaiseReportPrintProgress(this, progress);

      }

      protected override List<GridColumn> GetPrintColumnCollection() {
        List<GridColumn> result = base.GetPrintColumnCollection();
        // SingleOrDefault throws if more than one printed column has that field name; finding none
        // leaves the list unchanged.
        var primaryColumn = result.SingleOrDefault(x => x.FieldName == view.primaryColumn);
        if (primaryColumn != null) {
          result.Remove(primaryColumn);
        }
        return result;
      }
    }
  } //! class jalsaRenGridView

}
