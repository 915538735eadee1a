/*
 * Shows rows from several folders in one server-mode grid, where each row's ObjectType cell names
 * the table it came from. Column definitions, the table name, and delete or print permissions are
 * therefore resolved per row or per folder of the selected items. InitGrid must run first: it
 * loads the hub table view, merges conditional formatting from the individual folder views, and
 * registers the GDPR menu entry. Data comes from an instant-feedback source built on the GUI
 * thread, and the disposables it hands back are kept until the next load or until Dispose.
 */
using jalsaRen.Core.Data;
using jalsaRen.Core.Events;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Common.Interfaces;
using jalsaRen.Core.GUI.Data.DatabaseObjectDescriptors;
using jalsaRen.Core.GUI.EventArgs;
using jalsaRen.Core.GUI.Grid.Data;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Modules;
using jalsaRen.Core.Xml.TableDefinition;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;

namespace jalsaRen.Core.GUI.Grid;

/// <summary>
///     ServerMode flavored of HubViewDataGrid
/// </summary>
public class HubViewGrid : OutlookFolderGridBase<HubViewGridDataProvider>
{
    /// <summary>
    /// Objects handed back by CreateInstantFeedbackSource. The field is null when nothing is held,
    /// and they are disposed and cleared before each new source is created and when the grid is
    /// disposed.
    /// </summary>
    private IDisposable[] disposableObjects;

    /// <summary>
    /// Maps a menu item's tag to the folders whose items may show it. Tags missing from the map are
    /// not restricted by folder. InitGrid adds the GDPR key with Dictionary.Add, so calling
    /// InitGrid twice on one instance throws ArgumentException.
    /// </summary>
    private readonly Dictionary<string, string[]> menuAvailabilityByFolderName = new()
    {
        { "MENU_ITEM_MARK_TASK_AS_COMPLETED", new[] { "Tasks" } },
        { "MENU_ITEM_FOLLOW_UP", new[] { "Tasks" } },
        { "MENU_ITEM_EMAIL_REPLY", new[] { "Emails" } },
        { "MENU_ITEM_EMAIL_REPLY_TO_ALL", new[] { "Emails" } },
        { "MENU_ITEM_EMAIL_FORWARD", new[] { "Emails" } },
        { "MENU_TOGGLE_ITEMS_OFFLINE_STATE", new[] { "Documents", "Emails" } },
        { "MENU_ITEM_OPEN_IN_JALSAREN", new[] { "Documents", "Emails" } },
        { "MENU_ITEM_SAVETODISC", new[] { "Documents" } },
        { "MENU_ITEM_SENDBYMAIL", new[] { "Documents" } },
        { "MENU_ITEM_CONVERT_CALENDAR", new[] { "Calendar" } }
    };

    public HubViewGrid()
    {
        ShowNewItemRow = true;
        // Drag and drop is turned off on both this control and the inner grid control.
        AllowDrop = dataGrid.AllowDrop = false;
        dataGrid.AllowRestoreSelectionAndFocusedRow = DefaultBoolean.True;
        // Rows come from different tables, so column definitions are resolved per row rather than
        // once for the grid.
        gridView.GetColumnDefinition += GridView_GetColumnDefinition;
    }

    /// <summary>
    /// Follows the focused row. It throws through GetTableName if that row's ObjectType is empty.
    /// </summary>
    public override string TableName => GetTableName(gridView.FocusedRowHandle);

    public override bool IsNewItemAllowed => false;
    public override bool IsSingleTypeDataGrid => false;

    public override bool IsCustomMenuSupported => true;
    protected override bool IsLinkWithMenuItemSupported => true;

    protected override string MoreItemsRemoveMessageKey => "MORE_ITEMS_VARIOUS_FOLDERS_REMOVE";

    protected override bool IsServerModeSupported => true;
    public override bool IsUserViewsSupported => true;
    public override string LayoutStorageKey => null;
    public override string LayoutStorageSubKey => "HubDataGrid";

    protected override IGridUserStateKeeper CreateGridUserStateKeeper()
    {
        return new ItemIdColumnGridUserStateKeeper(gridView);
    }

    protected override HubViewGridDataProvider CreateGridDataProvider(ILocalItemStore itemStore)
    {
        // The provider is built around this grid instance; it supplies per-table column
        // definitions and the hub row count.
        return new HubViewGridDataProvider(this);
    }

    protected override void OnColumnsCreated()
    {
        base.OnColumnsCreated();

        // The hub table definition must contain a GDPR column; its absence is treated as an
        // invalid state rather than silently ignored.
        var column = gridView.Columns["GDPR"];
        if (column == null)
        {
            throw new InvalidOperationException("GDPR column is missing");
        }

        var dataProtectionManager = new GlobalSettingsManager(ItemStore, null);
        // The column is kept only when data protection rules apply and at least one GDPR-enabled
        // object type has the GDPR field visible for its folder. For example, with the rules on
        // but GDPR hidden in every such folder, the column falls through to the removal below.
        if (dataProtectionManager.ApplyGeneralDataProtectionRules)
        {
            var anyFolderWithVisibleGdprColumn = ItemStore.GetObjectTypes()
                                                               .Where(x => x.Gdpr)
                                                               .Select(x => x.FolderName)
                                                               .Any(x => ControlPermissions.IsFieldVisible(x, "GDPR"));

            if (anyFolderWithVisibleGdprColumn)
            {
                return;
            }
        }

        gridView.Columns.Remove(column);
    }

    private void GridView_GetColumnDefinition(object sender, GetGridColumnDefinitionArgs e)
    {
        // The same column name can resolve to different definitions depending on which table the
        // row belongs to.
        var tableName = GetTableName(e.RowHandle);
        e.ColumnDefinition = GridDataProvider.GetColumnDefinition(tableName, e.ColumnName);
    }

    public void InitGrid(IUserLicenseLocalItemStore itemStore, string tableViewName = null)
    {
        if (itemStore == null)
        {
            throw new ArgumentNullException(nameof(itemStore));
        }

        // A named view must match exactly one view in the definition; otherwise Single throws.
        var tableView = GetTableView(itemStore, tableViewName);
        InitGridInternal(itemStore, tableView, false);

        // The GDPR toggle is offered only for folders whose object type has Gdpr set. The list is
        // fixed at init time and not refreshed later.
        var folderNamesForGdprContextMenuAvailability = itemStore.GetObjectTypes().Where(x => x.Gdpr).Select(x => x.FolderName).ToArray();
        menuAvailabilityByFolderName.Add("MENU_TOGGLE_ITEMS_GDPR_RELEVANT", folderNamesForGdprContextMenuAvailability);
    }
    
    public override void LoadData()
    {
        // The synchronous and asynchronous paths make the same call; server mode is taken from
        // IsServerModeSupported, which is always true here.
        LoadDataInternal(false, IsServerModeSupported);
    }

    public override void LoadDataAsync()
    {
        LoadDataInternal(false, IsServerModeSupported);
    }

    protected override object ProvideDataInternal(DataLoadEventArgs args)
    {
        // Application.MessageLoop is false on threads without a message loop, so calls from worker
        // threads are rejected before any source is built.
        if (!Application.MessageLoop)
        {
            throw new InvalidOperationException("In ServerMode this method has to be called from GUI thread!");
        }

        // Releases the previous source's disposables before the out parameter overwrites the
        // field, so repeated loads don't leave them undisposed. The current Filter is passed into
        // the new source.
        DisposeDisposableObjects();
        return XpoSessionHelper.CreateInstantFeedbackSource(ItemStore, GridDataProvider, out disposableObjects, Filter);
    }

    protected override int ProvideDataCountInternal()
    {
        // The count comes from the provider's query, not from rows already loaded into the grid.
        return GridDataProvider.GetHubViewDataCount();
    }

    private void DisposeDisposableObjects()
    {
        if (disposableObjects == null)
        {
            return;
        }

        // The field is cleared after disposing, so a second call returns early instead of
        // disposing the same objects again.
        disposableObjects.ForEach(x => x.Dispose());
        disposableObjects = null;
    }

    #region Context menu

    public override DevExpress.Utils.Menu.DXMenuItem CreateOpenIneWayMenuItem()
    {
        return new DevExpress.Utils.Menu.DXMenuItem { Caption = GetCaption("MENU_ITEM_OPEN_IN_JALSAREN") };
    }

    public override DevExpress.Utils.Menu.DXMenuItem CreateRemoveMenuItem()
    {
        return new DevExpress.Utils.Menu.DXMenuItem
        {
            Caption = GetCaption("MENU_ITEM_DELETE"),
            Image = jalsaRen.Resources.ResourceManager.Instance.GetIconAsBitmap("Delete", jalsaRen.Resources.IconSizes.Size16)
        };
    }

    public override DevExpress.Utils.Menu.DXMenuItem CreateMarkTasksAsCompletedMenuItem()
    {
        return new DevExpress.Utils.Menu.DXMenuItem
        {
            Caption = GetCaption("MENU_ITEM_MARK_TASK_AS_COMPLETED"),
            Image = jalsaRen.Resources.ResourceManager.Instance.GetIconAsBitmap("TaskCompleted", jalsaRen.Resources.IconSizes.Size16)
        };
    }

    public override DevExpress.Utils.Menu.DXMenuItem CreateSaveToDiskMenuItem()
    {
        return new DevExpress.Utils.Menu.DXMenuItem
        {
            Caption = GetCaption("MENU_ITEM_SAVETODISC")
        };
    }

    public override DevExpress.Utils.Menu.DXMenuItem CreateSendByMailMenuItem()
    {
        return new DevExpress.Utils.Menu.DXMenuItem
        {
            Caption = ResourceManager.GetResourceString("MENU_ITEM_SENDBYMAIL"),
            Image = jalsaRen.Resources.ResourceManager.Instance.GetIconAsBitmap("SendMail", jalsaRen.Resources.IconSizes.Size16)
        };
    }

    public override DevExpress.Utils.Menu.DXMenuCheckItem CreateToggleItemsOfflineStateMenuItem()
    {
        // Created without a caption; SetContentRelatedItemMenuState sets one when the selection
        // comes from a single Documents or Emails folder.
        return new DevExpress.Utils.Menu.DXMenuCheckItem();
    }

    public override DevExpress.Utils.Menu.DXSubMenuItem CreateConvertCalendarMenuItem()
    {
        // Holds two sub-items, conversion to a work report and to a journal. The availability map
        // shows it only when every selected item is from Calendar.
        var menuItem = new DevExpress.Utils.Menu.DXSubMenuItem
        {
            Caption = GetCaption("MENU_ITEM_CONVERT_CALENDAR"),
            Image = jalsaRen.Resources.ResourceManager.Instance.GetIconAsBitmap("ConvertToWorkReport", jalsaRen.Resources.IconSizes.Size16)
        };

        var subMenuItemWorkReport = new DevExpress.Utils.Menu.DXMenuItem
        {
            Caption = GetCaption("MENU_ITEM_CONVERT_TO_WORKREPORT"),
            Image = jalsaRen.Resources.ResourceManager.Instance.GetIconAsBitmap("WorkReports", jalsaRen.Resources.IconSizes.Size16)
        };

        var subMenuItemJournal = new DevExpress.Utils.Menu.DXMenuItem
        {
            Caption = GetCaption("MENU_ITEM_CONVERT_CALENDAR_TO_JOURNAL"),
            Image = jalsaRen.Resources.ResourceManager.Instance.GetIconAsBitmap("Journal", jalsaRen.Resources.IconSizes.Size16)
        };

        menuItem.Items.Add(subMenuItemWorkReport);
        menuItem.Items.Add(subMenuItemJournal);

        return menuItem;
    }

    public override DevExpress.Utils.Menu.DXMenuCheckItem CreateActiveMenuItem()
    {
        return new DevExpress.Utils.Menu.DXMenuCheckItem
        {
            Caption = ResourceManager.GetResourceString("MENU_ITEM_ACTIVE")
        };
    }

    public override DevExpress.Utils.Menu.DXMenuItem CreateExistingMenuItem() => null;

    public override DevExpress.Utils.Menu.DXMenuItem CreateNewMenuItem() => null;

    public override DevExpress.Utils.Menu.DXMenuItem CreateOpenProjectMenuItem() => null;

    public override DevExpress.Utils.Menu.DXSubMenuItem CreateImportMenuItem() => null;

    public override DevExpress.Utils.Menu.DXMenuItem CreateImport2OutlookMenuItem() => null;

    public override DevExpress.Utils.Menu.DXMenuItem CreateOpenSynchronizedItemInOutlookMenuItem()
    {
        return new DevExpress.Utils.Menu.DXMenuItem();
    }

    public override DevExpress.Utils.Menu.DXMenuCheckItem CreateSynchronizeWithOutlookMenuItem() => null;

    public override DevExpress.Utils.Menu.DXMenuItem CreateExtendedNewMenuItem() => null;

    public override DevExpress.Utils.Menu.DXMenuItem CreateSendCalendarInvitationMenuItem() => null;

    public override DevExpress.Utils.Menu.DXMenuItem CreateRefreshMenuItem() => null;

    public override DevExpress.Utils.Menu.DXSubMenuItem CreateReportsMenuItem() => null;

    public override DevExpress.Utils.Menu.DXMenuItem CreateCopyAndMergeRecordsMenuItem() => null;

    protected override void SetMenuItemStateInternal(object sender, MenuItemEventArgs args)
    {
        var menuItem = args.MenuItem;
        // Items without a string tag are left as they are, since the switch and the availability
        // map both use the tag as a string key.
        if (!IsMenuItemSetMenuItemStateAble(menuItem))
        {
            return;
        }

        // Menus not opened on a row skip the folder-based rules and go straight to the base
        // handling.
        if (!args.IsRowMenu)
        {
            base.SetMenuItemStateInternal(sender, args);
            return;
        }

        if (SelectedRowsCount == 0)
        {
            menuItem.Enabled = false;
            return;
        }

        // Reached only for row menus with at least one selected row.
        SetContentRelatedItemMenuState(sender, args, menuItem);
    }

    private void SetContentRelatedItemMenuState(object sender, MenuItemEventArgs args, DevExpress.Utils.Menu.DXMenuItem menuItem)
    {
        IEnumerable<string> GetDistinctSelectedItemsFolderNames()
        {
            return GetSelectedItemIdentificators().Select(x => x.FolderName).Distinct();
        }

        var tag = (string)menuItem.Tag;
        // Print and delete are decided entirely here and return early, skipping both the
        // availability map and the base handling. The offline toggle only gets its caption and
        // then continues.
        switch (tag)
        {
            case "MENU_ITEM_PRINT":
                menuItem.Enabled = IsPrintMenuItemEnabled();
                return;
            case "MENU_ITEM_DELETE":
                // Enabled only when every distinct folder in the selection allows removal. For
                // example, with Tasks and Emails selected, a table view for Emails that forbids
                // removal disables the item.
                menuItem.Enabled = !GetDistinctSelectedItemsFolderNames().Any(folderName => !IsDeleteMenuItemEnabled(folderName));
                return;
            case "MENU_TOGGLE_ITEMS_OFFLINE_STATE":
                var distinctSelectedItemsFolderNames = GetDistinctSelectedItemsFolderNames();
                // Renamed only when the selection spans at most one folder and that folder is
                // Documents or Emails. For Emails the key becomes
                // MENU_ITEM_TOGGLEEMAILSOFFLINESTATE after ToUpperInvariant.
                if (distinctSelectedItemsFolderNames.Count() <= 1 && !distinctSelectedItemsFolderNames.Any(x => x != "Documents" && x != "Emails"))
                {
                    var resourceKey = $"MENU_ITEM_TOGGLE{distinctSelectedItemsFolderNames.First()}OFFLINESTATE".ToUpperInvariant();
                    menuItem.Caption = GetCaption(resourceKey);
                }

                break;
        }

        if (menuAvailabilityByFolderName.ContainsKey(tag))
        {
            var selectedItems = GetSelectedItemIdentificators();
            // A mapped item is visible only when all selected items share one folder that the map
            // lists for its tag. For example, MENU_ITEM_SAVETODISC shows for an all-Documents
            // selection, is hidden for all-Emails, and is hidden without base handling for a mixed
            // selection.
            if (selectedItems.AreAllItemsOfSameFolderName())
            {
                menuItem.Visible = menuAvailabilityByFolderName[tag].Contains(selectedItems.First().FolderName);
            }
            else
            {
                menuItem.Visible = false;
                return;
            }
        }

        base.SetMenuItemStateInternal(sender, args);
    }

    protected bool IsMenuItemSetMenuItemStateAble(DevExpress.Utils.Menu.DXMenuItem menuItem)
    {
        if (menuItem.Tag == null)
        {
            return false;
        }

        // Also covers the null case, since a null tag is never a string.
        return menuItem.Tag is string;
    }

    private bool IsPrintMenuItemEnabled()
    {
        // Requires a non-empty selection. Then, for each distinct folder, the folder's table view
        // must allow printing and export must be permitted for that folder's share of the
        // selection. For example, 3 Tasks and 2 Emails are checked as ("Tasks", 3) and ("Emails",
        // 2).
        var itemIdentificators = GetSelectedItemIdentificators();
        if (itemIdentificators.IsEmpty())
        {
            return false;
        }

        foreach (var folderName in itemIdentificators.Select(x => x.FolderName).Distinct())
        {
            var tableView = GetTableView(folderName);
            if (!tableView.ContextMenu.Print)
            {
                return false;
            }

            var itemsCount = itemIdentificators.Where(x => x.FolderName == folderName).Count();
            // ReSharper disable once InvertIf
            if (!ControlPermissions.IsExportEnabled(folderName, itemsCount))
            {
                return false;
            }
        }

        return true;
    }

    public override bool CanExportAllRows()
    {
        // Every supported folder is checked against the whole data row count, not against a
        // per-folder count. Any folder that refuses blocks export of all rows.
        var rowCount = gridView.DataRowCount;
        if (HubHelper.SupportedFolderNames.Any(folderName => !ControlPermissions.IsExportEnabled(folderName, rowCount)))
        {
            return false;
        }

        return true;
    }

    protected override bool CanDuplicateSelectedRecords()
    {
        var itemIdentificators = GetSelectedItemIdentificators();
        // Carts use their own creation check, and every other folder needs module create
        // permission. An empty selection yields true.
        var distinctFolders = itemIdentificators.Select(x => x.FolderName).Distinct();
        foreach (var uniqueFolderName in distinctFolders)
        {
            if (uniqueFolderName == "Carts")
            {
                if (!CanCreateCartsAndGoodsInCartsItems())
                {
                    return false;
                }
            }
            else
            {
                if (!PermissionsManager.CanCreateItemsInModule(uniqueFolderName))
                {
                    return false;
                }
            }
        }

        return true;
    }

    protected override void SaveToDiskMenuItemClick(object sender, System.EventArgs e)
    {
        SaveSelectedItemsToDisk();
    }

    protected override void PrintMenuItemClick(string type)
    {
        PrintSelectedItems(null);
    }

    protected override void RemoveMenuItemClick(object sender, System.EventArgs e)
    {
        DeleteSelectedItems(true);
    }

    /// <summary>
    ///     Delete key pressed
    /// </summary>
    /// <param name="e"></param>
    protected override void OnGridViewKeyDown(KeyEventArgs e)
    {
        if (e.KeyCode != Keys.Delete)
        {
            return;
        }

        // Loads the selected rows before their identifiers are read for the permission check
        // below.
        EnsureSelectedRowsAreLoaded();
        var idf = GetSelectedItemIdentificators();

        // Deletion is abandoned if any selected folder forbids removal. An empty selection still
        // reaches RemoveMenuItemClick.
        if (!idf.IsEmpty() && idf.Select(x => x.FolderName).Distinct().Any(folderName => !IsDeleteMenuItemEnabled(folderName)))
        {
            return;
        }

        RemoveMenuItemClick(this, e);
    }

    protected override string GetTableName(int rowHandle)
    {
        // Every row must carry a non-empty ObjectType. TableName and the per-row column
        // definitions both depend on it and throw through here otherwise.
        var tableName = (string)GetRowCellValue(rowHandle, "ObjectType");
        if (string.IsNullOrEmpty(tableName))
        {
            throw new InvalidOperationException("ObjectType cannot be null");
        }

        return tableName;
    }
    #endregion

    /// <summary>
    ///     Quick search panel shows list of columns which can be searched in. The hub view uses its own friendly name
    ///     instead of the table name of an individual folder.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="args"></param>
    protected override void OnSearchPanelPromptFolderFriendlyNameRequested(object sender, GenericEventArgs<string> args)
    {
        args.Argument = this.GetResourceString("Hub");
    }

    private TableView GetTableView(IUserLicenseLocalItemStore itemStore, string tableViewName = null)
    {
        var assembly = Assembly.GetExecutingAssembly();
        // HubView.xml is read from resources of the executing assembly under the given namespace.
        // The loading and rule merging repeat on every call.
        var tableDefinition = TableDefinition.LoadTableDefinitionFromAssembly("HubView.xml", "jalsaRen.Core.GUI.TableDefinitions", assembly, new Core.Expressions.ExpressionValuesFormatterExtended(itemStore, assembly));
        TableView tableView;
        if (!string.IsNullOrEmpty(tableViewName))
        {
            tableView = tableDefinition.TableViews.Where(x => x.Name == tableViewName).Single();
        }
        else
        {
            tableView = tableDefinition.DefaultView;
        }

        // The chosen view is modified in place, gaining rules taken from each folder's own view.
        CollectConditionalFormatRulesForHubView(tableView, itemStore);

        return tableView;
    }

    private void CollectConditionalFormatRulesForHubView(TableView hubView, IUserLicenseLocalItemStore itemStore)
    {
        // Uses the folder-specific GetTableView overload, not this two-argument one, so there is
        // no recursion back into the hub loading.
        foreach (var folderName in HubHelper.SupportedFolderNames)
        {
            var tableView = GetTableView(folderName, itemStore);

            var allConditionalFormatRules = tableView.GetAllConditionalFormatRules();
            if (allConditionalFormatRules.IsEmpty())
            {
                continue;
            }

            foreach (var kvp in allConditionalFormatRules)
            {
                // Folder columns with no hub counterpart are skipped along with their rules.
                var columnName = GetHubColumnName(folderName, kvp.Key);
                if (string.IsNullOrEmpty(columnName))
                {
                    continue;
                }

                var hubColumn = hubView.GetColumn(columnName);
                if (hubColumn is not null)
                {
                    // Rules already on the hub column are kept, and the folder rules are appended
                    // after them.
                    var collectedConditionalFormatRules = new List<ConditionalFormatRule>(hubColumn.ConditionalFormatRules ?? new ConditionalFormatRule[] { });
                    foreach (var conditionalFormatRule in kvp.Value)
                    {
                        if (conditionalFormatRule.Expression.IsEmpty())
                        {
                            continue;
                        }

                        // The module caption is matched against the row's Type value, so a rule
                        // applies only to rows from its own folder.
                        var prefix = GetModuleResourceString(folderName);

                        // Despite its name, tableName holds the rewritten expression. A Tasks rule
                        // on [DueDate] becomes StartsWith([Type], '<Tasks caption>') And
                        // (<expression with [DueDate] replaced by [EndDate]>).
                        var tableName = conditionalFormatRule.Expression.Replace($"[{kvp.Key}]", $"[{columnName}]");
                        var conditionalFormatRuleEx = conditionalFormatRule.GetClone();
                        conditionalFormatRuleEx.Expression = $"StartsWith([Type], '{prefix}') And ({tableName})";
                        // Cleared on every clone, so rules merged from several folders into the
                        // same hub column are not cut short by an earlier match.
                        conditionalFormatRuleEx.StopIfTrue = false;
                        collectedConditionalFormatRules.Add(conditionalFormatRuleEx);
                    }

                    hubColumn.ConditionalFormatRules = collectedConditionalFormatRules.ToArray();
                }
            }
        }
    }

    private string GetHubColumnName(string folderName, string key)
    {
        // Only three pairs map to hub columns: Tasks.DueDate and Carts.ValidUntil both become
        // EndDate, and Calendar.EndDate keeps its name. Any other pair yields null and is skipped
        // by the caller.
        return (folderName + "." + key) switch
        {
            "Tasks.DueDate" => "EndDate",
            "Carts.ValidUntil" => "EndDate",
            "Calendar.EndDate" => key,
            _ => null,
        };
    }

    private string GetModuleResourceString(string folderName)
    {
        return ModuleManager.GetModuleResourceString(folderName, "ITEM_OUTLOOK_CAPTION");
    }

    protected virtual bool IsDeleteMenuItemEnabled(string folderName)
    {
        // Decided by the folder's table view ContextMenu.RemoveItem flag. It is used both for the
        // delete menu item and for the Delete key.
        var tableView = GetTableView(folderName);
        if (!tableView.ContextMenu.RemoveItem)
        {
            return false;
        }

        return true;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            // Instant-feedback disposables are released only on explicit disposal, before the base
            // class tears down the grid.
            DisposeDisposableObjects();
        }

        base.Dispose(disposing);
    }
}
