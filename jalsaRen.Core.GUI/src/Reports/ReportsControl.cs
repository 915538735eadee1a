/*
 * Shows a grouped, collapsible list of active reports from the item store next to an embedded
 * report viewer. A left click or Enter opens the focused report. If a latest view is recorded and
 * its saved settings still exist, the per-report registry path is cleared and refilled from that
 * view before the viewer loads from the registry. A right-click menu is rebuilt on each popup from
 * the shared and personal views stored through UserSettings. That rebuild also sets the path the
 * save-view handler later reads. Splitter widths and the auto-hide choice are read in Initialize,
 * which must run before any list or viewer action, and written back on disposal.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.BandedGrid;
using jalsaRen.Core.Data;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Common.Editors;
using jalsaRen.Core.GUI.Data;
using jalsaRen.Core.GUI.Dialogs;
using jalsaRen.Core.GUI.Enums;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.GUI.SettingsProviders;
using jalsaRen.Core.Interfaces;
using jalsaRen.Resources;
using UserControl = jalsaRen.Core.GUI.Common.Editors.UserControl;

namespace jalsaRen.Core.GUI.Reports
{
    /// <summary>
    /// Side list of active reports grouped by category, with an embedded viewer on the right. A
    /// report's parameters are handed to the viewer through a per-report registry path, and saved
    /// views are copied into that path before the report is opened.
    /// </summary>
    public class ReportsControl : UserControl
    {
        /// <summary>
        /// Kept so the saved-view dialogs opened from the context menu work on the same store that
        /// Initialize received.
        /// </summary>
        IUserLicenseLocalItemStore itemStore;
        ReportsManager reportsManager;
        /// <summary>
        /// Instance provider for the per-report paths built by LayoutPathProvider, which hold
        /// parameters, LatestView, LatestViewHasUnsavedChanges and IsLatestViewShared. The static
        /// RegistrySettings calls under REGISTRY_PATH hold only this control's layout.
        /// </summary>
        readonly jalsaRen.Core.GUI.SettingsProviders.RegistrySettings registrySettingsProvider = new jalsaRen.Core.GUI.SettingsProviders.RegistrySettings();
        /// <summary>
        /// Holds the saved views themselves: their names, per-view settings and path existence. It
        /// is also handed to both view dialogs so they read and write the same store.
        /// </summary>
        UserSettings userSettingsProvider;
        private ViewMenu reportsContextMenu;
        /// <summary>
        /// Kept as a field because its Enabled state is recomputed before each popup.
        /// </summary>
        private DXMenuItem saveViewMenuItem;
        /// <summary>
        /// Its check mark is recomputed before each popup from whether the focused report has
        /// anything in the registry.
        /// </summary>
        private DXMenuCheckItem defaultViewMenuItem;
        /// <summary>
        /// Tracks only the view items added on the last popup, so they can be removed while the
        /// four fixed items stay in the menu.
        /// </summary>
        readonly List<DXMenuItem> userViewsMenuItems = new List<DXMenuItem>();
        /// <summary>
        /// Set whenever the menu is rebuilt for a focused report, and read by the save-view handler
        /// to open its name dialog on that report's path.
        /// </summary>
        String reportSettingsPath;

        /// <summary>
        /// Pixel widths of the list in each state. The splitter position stands for whichever state
        /// isReportListExpanded names.
        /// </summary>
        private int collapsedListWidth;
        private int expanededListWidth;
        /// <summary>
        /// Decides which width the live splitter position belongs to and which of the two list
        /// panels is visible.
        /// </summary>
        private bool isReportListExpanded;
        /// <summary>
        /// Registry key for this control's own layout values, kept apart from the per-report
        /// settings paths.
        /// </summary>
        private readonly string REGISTRY_PATH = @"Software\Memos\jalsaRen Outlook Client\Layouts\jalsaRenReports";

        /// <summary>
        /// InitializeComponent failures are reported rather than thrown, so the control can still
        /// be created. Initialize must be called before any report can be listed or opened.
        /// </summary>
        public ReportsControl()
        {
            try
            {
                InitializeComponent();
            }
            catch (Exception exp)
            {
                ErrorForm.DumpException("Unable to initialize Reports", exp);
            }

            // The Classic style needs a taller check box, so the title bar and both arrow
            // buttons are sized to match it, with the check box's top margin kept above and below.
            if (ApplicationSettings.ApplicationVisualStyle == ApplicationVisualStyle.Classic)
            {
                // CalcMinHeight gives the smallest height the check box needs in the current
                // style.
                chkAutoHide.Height = chkAutoHide.CalcMinHeight();
                // Example: with the check box's designer top of 3 and a minimum height of 18, the
                // title bar and both buttons become 18 + 3 * 2 = 24 pixels.
                btnCollapseList.Height = btnExpandList.Height = panTitle.Height = chkAutoHide.Height + chkAutoHide.Top * 2;
            }
        }

        /// <summary>
        /// Must be called once before use. It throws on a null store because the managers, settings
        /// and report list all depend on it.
        /// </summary>
        public void Initialize(IUserLicenseLocalItemStore itemStore)
        {
            if (itemStore == null)
                throw new ArgumentNullException("itemStore");

            this.itemStore = itemStore;
            reportsManager = new ReportsManager(itemStore);
            // Saved views live in UserSettings over the same store, while the live parameters of
            // each report live in the registry.
            userSettingsProvider = new UserSettings(itemStore);

            // The collapsed label takes the current look-and-feel panel color, replacing the color
            // set in the designer.
            lblVerticalReport.BackColor = LookAndFeel.GetPanelBackColor();

            // The image list starts empty, so this icon lands at index 0, which is the index the
            // image combo's single item points to for every row's icon.
            imlReports.Images.Add("Report_16", ResourceManager.Instance.GetIconAsBitmap("Reports", IconSizes.Size16));

            // The list is bound first so that expanding the groups in the next call acts on the
            // loaded rows.
            LoadReportList(itemStore);
            InitializeReportComponents(itemStore);
        }

        /// <summary>
        /// Sets up the list layout, restores the stored widths and auto-hide choice, builds the
        /// context menu and hands the store to the viewer.
        /// </summary>
        private void InitializeReportComponents(IUserLicenseLocalItemStore itemStore)
        {
            // Opens every category group, so reports are visible without first clicking the group
            // rows.
            grwReportList.ExpandAllGroups();

            // Both panels fill the left side of the splitter, and their Visible flags decide which
            // one shows. The collapsed panel starts hidden from the designer.
            panCollapsedList.Dock = DockStyle.Fill;
            panExpandedList.Dock = DockStyle.Fill;
            lblVerticalReport.ToolTip = this.GetResourceString("ShowList");

            btnExpandList.ToolTip = this.GetResourceString("ShowList");
            btnCollapseList.ToolTip = this.GetResourceString("DropList");

            // Widths fall back to 30 and 300 pixels when nothing is stored. AutoHide is stored as
            // the string "1" or "0", not as a number.
            collapsedListWidth = RegistrySettings.GetDWordUserSetting("CollapsedListWidth", 30, REGISTRY_PATH);
            // The key keeps its spelling as written, and must match the key SaveToRegistry writes
            // or the stored width is never read back.
            expanededListWidth = RegistrySettings.GetDWordUserSetting("ExpanededListWidth", 300, REGISTRY_PATH);
            chkAutoHide.Checked = RegistrySettings.GetStringUserSetting("AutoHide", "1", REGISTRY_PATH) == "1";
            // The list always starts expanded, whatever state it was in when the control last
            // closed.
            isReportListExpanded = true;
            // Uses the expanded width because the list has just been set to start expanded.
            spcMain.SplitterPosition = expanededListWidth;

            InitializeReportsContextMenu();

            // The viewer gets the same remember-last-parameters choice that OpenReport checks
            // before wiping registry values.
            reportViewer.Initialize(itemStore, ApplicationSettings.RememberLastParameters);
        }
        /// <summary>
        /// Builds the menu once with four fixed items. BeginGroup puts separators before Save view
        /// and Default view, and view items are appended after these on each popup.
        /// </summary>
        private void InitializeReportsContextMenu()
        {
            // The menu is tied to the report list's grid view, which is also where it is shown on
            // right click.
            reportsContextMenu = new GridViewMenu(grwReportList);
            // BeforePopup refreshes the enabled and checked states and rebuilds the view items for
            // the report focused at that moment.
            reportsContextMenu.BeforePopup += OnBeforeReportsContextMenuPopup;

            var openInNewWindowMenuItem = new DXMenuItem
            {
                Caption = this.GetResourceString("OpenInNewWindow")
            };
            openInNewWindowMenuItem.Click += OnOpenInNewWindowMenuItemClick;

            saveViewMenuItem = new DXMenuItem
            {
                Caption = this.GetResourceString("SaveView")
            };
            saveViewMenuItem.Click += OnSaveViewMenuItemClick;
            saveViewMenuItem.BeginGroup = true;

            var showSavedViewsMenuItem = new DXMenuItem
            {
                Caption = this.GetResourceString("ShowSavedViews")
            };
            showSavedViewsMenuItem.Click += OnShowSavedViewsMenuItemClick;

            defaultViewMenuItem = new DXMenuCheckItem
            {
                Caption = this.GetResourceString("DefaultView")
            };
            defaultViewMenuItem.Click += OnDefaultViewMenuItemClick;
            defaultViewMenuItem.BeginGroup = true;

            // The order of these adds is the order the fixed items appear in, and the view items
            // are added after them.
            reportsContextMenu.Items.Add(openInNewWindowMenuItem);
            reportsContextMenu.Items.Add(saveViewMenuItem);
            reportsContextMenu.Items.Add(showSavedViewsMenuItem);
            reportsContextMenu.Items.Add(defaultViewMenuItem);
        }
        /// <summary>
        /// Queries the store, binds the result to the grid and repaints it. The grid's grouping by
        /// Category shows the rows under category headers.
        /// </summary>
        private void LoadReportList(ILocalItemStore itemStore)
        {
            // Only active reports are listed, in rows sorted by category and then by FileAs. The
            // category caption comes from the column for the current UI language.
            var dataSet = itemStore.SearchItemsIntoDataSet($@"
                SELECT EnumValues.{ApplicationSettings.TwoLetterLangCode} AS Category, Reports.FileAs, Reports.Name, Reports.Description, Reports.ItemID
                FROM Reports 
                    INNER JOIN EnumValues ON Reports.Category = EnumValues.ItemID 
                WHERE Active = 1
                    AND Reports.ItemState <> 3
                    AND EnumValues.ItemState <> 3
                ORDER BY Category, Reports.FileAs
                ");

            // On a null result the grid keeps its designer data set, so the list shows up empty
            // instead of failing.
            if (dataSet == null)
                MessageBoxHelper.Inform(this.GetResourceString("ReportListNotFound"), MessageBoxButtons.OK);
            else
            {
                // The table is renamed to "Reports" to match the grid's DataMember, or the grid
                // would bind to nothing.
                dataSet.Tables[0].TableName = "Reports";
                grdReportList.DataSource = dataSet;
            }

            // Repaints the grid after the data source change, and also repaints on the null path,
            // which keeps the designer data.
            grdReportList.Refresh();
        }
        /// <summary>
        /// The context menu is reused across popups, so view items from the last popup are removed
        /// before the list is rebuilt.
        /// </summary>
        private void CreateUserViewsMenuItems()
        {
            userViewsMenuItems.ForEach(x => reportsContextMenu.Items.Remove(x));
            userViewsMenuItems.Clear();

            // With no report row focused the method stops here, so the menu keeps only its fixed
            // items.
            var report = GetFocusedReport();
            if (report == null)
                return;

            String latestViewName;
            bool isShared;
            // The return value is not needed here. When nothing is stored the name is null and no
            // view item gets checked.
            TryGetLatestViewName(report, out latestViewName, out isShared);

            // This field is also read by OnSaveViewMenuItemClick, so it holds the path of the
            // report that was focused when the menu last opened.
            reportSettingsPath = LayoutPathProvider.BuildReportSettingsPath(report.Name);

            // Shared views come first, then personal ones. The latest view name goes only to the
            // group it was saved in, so a view with the same name in the other group is not
            // checked.
            AddUserViewsIntoMenu(reportSettingsPath, isShared ? latestViewName : null, true);
            // Example: a latest view "Q1" saved as shared passes "Q1" to the shared call and null
            // to the personal one, so only the shared "Q1" is checked.
            AddUserViewsIntoMenu(reportSettingsPath, !isShared ? latestViewName : null, false);
        }
        /// <summary>
        /// Appends one check item per saved view in one group, shared or personal, and marks the
        /// item matching latestViewName.
        /// </summary>
        private void AddUserViewsIntoMenu(string basePath, string latestViewName, bool isShared)
        {
            // The group's name list sits under the report's base path, in a location chosen by the
            // view type.
            var userViewNamesPath = LayoutPathProvider.GetUserViewNamesPath(basePath, isShared ? GridViewType.SharedUserViews : GridViewType.UserViews);
            var userViews = userSettingsProvider.GetUserViews(userViewNamesPath);

            // An empty group adds nothing, not even the separator that would start it.
            if (userViews.IsEmpty())
                return;

            // Only the first item of each group starts a separator, which sets the shared and
            // personal lists apart.
            var needAddBeginGroup = true;
            foreach (var userView in userViews)
            {
                var menuItem = new DXMenuCheckItem
                {
                    Caption = userView.ToString(),
                    Tag = userView
                };
                menuItem.Click += OnViewMenuItemClick;

                // An item is checked when its descriptor equals the given name. A null or empty
                // name checks nothing, which is how the other group is kept unchecked.
                if (!string.IsNullOrEmpty(latestViewName) && userView.Equals(latestViewName))
                    menuItem.Checked = true;

                if (needAddBeginGroup)
                {
                    menuItem.BeginGroup = true;
                    needAddBeginGroup = false;
                }

                // Recorded so the next popup can remove it before building the list again.
                userViewsMenuItems.Add(menuItem);
                reportsContextMenu.Items.Add(menuItem);
            }
        }

        /// <summary>
        /// If nothing is stored, the flag reads as 0 (personal) and the name as null, and the
        /// method returns false.
        /// </summary>
        private bool TryGetLatestViewName(ReportItem report, out String viewName, out bool isShared)
        {
            var reportPath = LayoutPathProvider.BuildReportSettingsPath(report.Name);
            isShared = (int)registrySettingsProvider.GetSetting("IsLatestViewShared", reportPath, 0) == 1;
            viewName = (string)registrySettingsProvider.GetSetting("LatestView", reportPath, null);
            // An empty stored name is treated the same as a missing one.
            return !String.IsNullOrEmpty(viewName);
        }
        /// <summary>
        /// The order matters here. The report's registry path is cleared, the saved view's settings
        /// are copied in, and the view is recorded as latest. The viewer is then told to load from
        /// the registry, so it sees only the view's values.
        /// </summary>
        private void OpenReportView(ReportItem report, string viewName, bool isShared)
        {
            RemoveReportSettingsFromRegistry(report);
            LoadReportSettingsFromUserSettingsToRegistry(report, viewName, isShared);
            // Recording the view here lets the next open and the next menu popup find it as the
            // latest view.
            SaveLatestViewInfoToRegistry(report, viewName, isShared);

            // True tells OpenReport not to wipe the registry path that was just filled.
            OpenReport(report, true);
        }
        /// <summary>
        /// Only settings with a non-null value are copied. A view with no settings leaves the
        /// registry path exactly as it was.
        /// </summary>
        private void LoadReportSettingsFromUserSettingsToRegistry(ReportItem report, string viewName, bool isShared)
        {
            var reportSettingsPath = LayoutPathProvider.BuildReportSettingsPath(report.Name, viewName, isShared);
            // The names of the settings stored for this view. Each value is then read one by one.
            var settingNames = userSettingsProvider.GetSettingsAt(reportSettingsPath);

            if (settingNames.IsEmpty())
                return;

            var registryPath = LayoutPathProvider.BuildReportSettingsPath(report.Name);
            foreach (var settingName in settingNames)
            {
                // A null default lets a missing value be told apart from a stored one.
                string existingSetting = userSettingsProvider.GetSetting(settingName, reportSettingsPath, null);
                if (existingSetting != null)
                    registrySettingsProvider.SetSetting(settingName, registryPath, existingSetting);
            }
        }
        /// <summary>
        /// Builds a new ReportItem from the focused row on each call. Callers compare reports by
        /// ReportGuid, not by reference.
        /// </summary>
        private ReportItem GetFocusedReport()
        {
            // A negative handle means no row or a group row is focused, and neither of those is a
            // report.
            if (grwReportList.FocusedRowHandle < 0)
                return null;

            var dataRow = grwReportList.GetFocusedDataRow();
            // The ItemID is taken with .Value, which assumes every listed row has an ID.
            return new ReportItem(dataRow.GetGuid("ItemID").Value, dataRow.GetString("Name"), dataRow.GetString("FileAs"));
        }
        /// <summary>
        /// Removes the whole per-report path, parameters and latest-view information alike.
        /// Afterwards TryGetLatestViewName returns false and Default view reads as checked.
        /// </summary>
        private void RemoveReportSettingsFromRegistry(ReportItem report)
        {
            var registryPath = LayoutPathProvider.BuildReportSettingsPath(report.Name);
            registrySettingsProvider.RemovePath(registryPath);
        }
        /// <summary>
        /// Marks a view as the report's latest, so it is applied on the next plain open and checked
        /// in the next menu.
        /// </summary>
        private void SaveLatestViewInfoToRegistry(ReportItem report, string viewName, bool isShared)
        {
            var registryPath = LayoutPathProvider.BuildReportSettingsPath(report.Name);
            registrySettingsProvider.SetSetting("LatestView", registryPath, viewName);
            // A freshly applied or saved view starts with no unsaved changes.
            registrySettingsProvider.SetSetting("LatestViewHasUnsavedChanges", registryPath, 0);
            // Stored as 1 or 0 to match the comparison with 1 in TryGetLatestViewName.
            registrySettingsProvider.SetSetting("IsLatestViewShared", registryPath, isShared ? 1 : 0);
        }
        /// <summary>
        /// Before switching, the current splitter position is stored as the width of the state
        /// being left, so a user's drag is remembered. Example: expanded at 300 and dragged to 250,
        /// then collapsed, gives an expanded width of 250 and a splitter at the collapsed width of
        /// 30.
        /// </summary>
        private void MoveSpiltter()
        {
            if (isReportListExpanded)
            {
                expanededListWidth = spcMain.SplitterPosition;
                spcMain.SplitterPosition = collapsedListWidth;
            }
            else
            {
                collapsedListWidth = spcMain.SplitterPosition;
                spcMain.SplitterPosition = expanededListWidth;
            }

            // The flag flips only after both widths are settled, so it names the state just
            // entered.
            isReportListExpanded = !isReportListExpanded;

            // Exactly one of the two panels is visible after each toggle.
            panCollapsedList.Visible = !isReportListExpanded;
            panExpandedList.Visible = isReportListExpanded;
        }
        /// <summary>
        /// Opens the report in the embedded viewer. loadParametersFromRegistry says whether the
        /// viewer should take its parameters from the per-report registry path.
        /// </summary>
        private void OpenReport(ReportItem reportItem, bool loadParametersFromRegistry = false)
        {
            // When last parameters are not to be remembered, stale registry values are wiped so
            // the viewer starts from the report's defaults. Callers that have just prepared the
            // registry pass true to keep it.
            if (!ApplicationSettings.RememberLastParameters && !loadParametersFromRegistry)
                RemoveReportSettingsFromRegistry(reportItem);

            reportViewer.OpenReport(reportItem, null, loadParametersFromRegistry);
        }
        /// <summary>
        /// Opens the focused report either embedded, applying the latest saved view when possible,
        /// or in a separate dialog.
        /// </summary>
        private void ShowSelectedReport(bool inNewWindow = false)
        {
            try
            {
                // The focused row is read inside the wait-cursor callback, and a missing row ends
                // the callback without any effect.
                GUI.Common.Design.DisplayWaitCursor(() =>
                {
                    var report = GetFocusedReport();
                    if (report == null)
                        return;

                    if (!inNewWindow)
                    {
                        String latestViewName;
                        bool isShared;

                        // The latest view is applied only if its saved settings still exist, since
                        // it may have been deleted. Otherwise the report opens with whatever the
                        // registry already holds.
                        if (TryGetLatestViewName(report, out latestViewName, out isShared)
                            && userSettingsProvider.SettingsPathExists(
                                LayoutPathProvider.BuildReportSettingsPath(report.Name, latestViewName, isShared)))
                            OpenReportView(report, latestViewName, isShared);
                        else
                            OpenReport(report, true);

                        // Auto-hide collapses the list only after an embedded open. Opening in a
                        // new window leaves the list as it is.
                        if (chkAutoHide.Checked)
                            MoveSpiltter();
                    }
                    else
                    {
                        // A separate window does not use saved views. It gets only the
                        // remember-last-parameters choice.
                        var dlg = new ReportDialog(report, null, ApplicationSettings.RememberLastParameters);
                        // The dialog is shown without blocking, so the list stays usable while it
                        // is open.
                        dlg.Show();
                    }
                });
            }
            catch (Exception exp)
            {
                // Any exception raised while opening is reported in the error form and does not
                // leave the event handler.
                ErrorForm.DumpException("Unable to display report", exp);
            }
        }

        /// <summary>
        /// Writes the two widths and the auto-hide choice under REGISTRY_PATH, with the keys and
        /// formats InitializeReportComponents reads.
        /// </summary>
        private void SaveToRegistry()
        {

            // The live splitter position belongs to the current state, so it is captured before
            // both widths are written.
            if (isReportListExpanded) expanededListWidth = spcMain.SplitterPosition;
            else collapsedListWidth = spcMain.SplitterPosition;

            RegistrySettings.SaveUserSetting("ExpanededListWidth", expanededListWidth, REGISTRY_PATH);
            RegistrySettings.SaveUserSetting("CollapsedListWidth", collapsedListWidth, REGISTRY_PATH);
            // Written as the string "1" or "0", because the loader compares the string with "1".
            RegistrySettings.SaveUserSetting("AutoHide", chkAutoHide.Checked ? "1" : "0", REGISTRY_PATH);
        }
        /// <summary>
        /// True when any per-report path exists, including one that holds only latest-view
        /// information and no parameters.
        /// </summary>
        private bool IsReportSettingsInRegistry(ReportItem report)
        {
            var reportPath = LayoutPathProvider.BuildReportSettingsPath(report.Name);
            return registrySettingsProvider.SettingsPathExists(reportPath);
        }
        #region Events
        /// <summary>
        /// Opens the focused report in its own dialog. Saved views are not applied there.
        /// </summary>
        private void OnOpenInNewWindowMenuItemClick(object sender, System.EventArgs e)
        {
            ShowSelectedReport(true);
        }
        /// <summary>
        /// This drops the report's registry settings, which turns it back to the default view. That
        /// is the same condition that makes the menu item appear checked.
        /// </summary>
        private void OnDefaultViewMenuItemClick(object sender, System.EventArgs e)
        {
            var report = GetFocusedReport();
            if (report == null)
                return;

            // After the path is removed, OpenReport is called with its default of false, so the
            // viewer does not load parameters from the registry.
            RemoveReportSettingsFromRegistry(report);
            OpenReport(report);
        }
        /// <summary>
        /// Opens the modal saved-views dialog on the focused report's base path. The using block
        /// disposes it when it closes.
        /// </summary>
        private void OnShowSavedViewsMenuItemClick(object sender, System.EventArgs e)
        {
            var report = GetFocusedReport();
            if (report == null)
                return;

            var reportSettingsPath = LayoutPathProvider.BuildReportSettingsPath(report.Name);

            using (var dlg = new jalsaRenUserViewCustomizeDialog(itemStore, userSettingsProvider, reportSettingsPath))
                dlg.ShowDialog();
        }
        /// <summary>
        /// Asks for a view name, saves the viewer's current parameters under it, and makes that
        /// view the report's latest.
        /// </summary>
        private void OnSaveViewMenuItemClick(object sender, System.EventArgs e)
        {
            String latestViewName;
            bool isShared;

            // The path comes from the last popup. Save view is enabled only when the focused
            // report is the one in the viewer, so the path belongs to that report.
            using (var dlg = new jalsaRenEnterUserViewNameDialog(itemStore, userSettingsProvider, reportSettingsPath))
            {
                // Names that already exist are flagged so the dialog can treat the save as an
                // overwrite. Validation itself always passes.
                dlg.ValidateUserViewName += (m, n) =>
                {
                    // The check uses the viewer's report with the entered name and sharing choice,
                    // so a shared and a personal view with the same name are kept apart.
                    var settingsPath = LayoutPathProvider.BuildReportSettingsPath(reportViewer.ReportItem.Name, n.UserViewName, n.IsUserViewSharedWithEveryone);
                    if (userSettingsProvider.SettingsPathExists(settingsPath))
                        n.ExistingUserViewName = n.UserViewName;
                    n.Result = true;
                };

                // The dialog is prefilled with the latest view of the report loaded in the viewer,
                // not the focused row.
                TryGetLatestViewName(reportViewer.ReportItem, out latestViewName, out isShared);
                dlg.FileAs = latestViewName;

                // Cancelling leaves both the saved views and the registry untouched.
                if (dlg.ShowDialog(this) != DialogResult.OK)
                    return;

                // The name and sharing choice confirmed in the dialog replace the prefilled values
                // for the save below.
                latestViewName = dlg.FileAs;
                isShared = dlg.ShareWithEveryone;
            }

            // After saving, the view is copied back into the registry and marked as latest. This
            // keeps the registry path in line with what the viewer now shows.
            reportViewer.SaveParametersToUserSettings(userSettingsProvider, latestViewName, isShared);
            LoadReportSettingsFromUserSettingsToRegistry(reportViewer.ReportItem, latestViewName, isShared);
            SaveLatestViewInfoToRegistry(reportViewer.ReportItem, latestViewName, isShared);
        }
        /// <summary>
        /// Applies the clicked saved view to the focused report through OpenReportView.
        /// </summary>
        private void OnViewMenuItemClick(object sender, System.EventArgs e)
        {
            // The sender is one of the check items that AddUserViewsIntoMenu built, each carrying
            // its view as the Tag.
            var menuItem = sender as DXMenuItem;

            var report = GetFocusedReport();
            if (report == null)
                return;

            var userView = menuItem.Tag as GridUserViewDescriptor;
            // Every view item is built with a GridUserViewDescriptor as its tag, so any other tag
            // is treated as a programming error.
            if (userView == null)
                throw new System.InvalidOperationException("User view menu item tag should contain GridUserViewDescriptor object");

            OpenReportView(report, userView.Name, userView.IsShared);
        }
        /// <summary>
        /// Runs before each popup, so the menu's enabled state, check marks and view list match the
        /// report focused at that moment.
        /// </summary>
        private void OnBeforeReportsContextMenuPopup(object sender, System.EventArgs e)
        {
            var focusedReport = GetFocusedReport();

            // Save view is enabled only when the focused report is the one open in the viewer,
            // because it saves the viewer's current parameters.
            var reportIsLoaded = focusedReport != null && reportViewer.ReportItem != null && reportViewer.ReportItem.ReportGuid == focusedReport.ReportGuid;
            saveViewMenuItem.Enabled = reportIsLoaded;
            // Default view counts as active when the report has no settings in the registry.
            defaultViewMenuItem.Checked = focusedReport != null && !IsReportSettingsInRegistry(focusedReport);

            // The view items are rebuilt on every popup so they follow the focused report.
            CreateUserViewsMenuItems();
        }

        /// <summary>
        /// The collapsed-panel label and both arrow buttons all call MoveSpiltter, which toggles
        /// the state whichever of them is clicked.
        /// </summary>
        private void OnVerticalReportLabelClick(object sender, System.EventArgs e)
        {
            MoveSpiltter();
        }

        private void OnExpandListClick(object sender, System.EventArgs e)
        {
            MoveSpiltter();
        }

        private void OnReportListClick(object sender, System.EventArgs e)
        {
            MoveSpiltter();
        }

        private void OnCollapseListClick(object sender, System.EventArgs e)
        {
            MoveSpiltter();
        }

        /// <summary>
        /// Enter opens the focused report embedded, the same as a left click on a row.
        /// </summary>
        private void OnReportListKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
                ShowSelectedReport();
        }
        private void OnReportListMouseClick(object sender, MouseEventArgs e)
        {
            // Clicks on group rows or outside any row are ignored.
            if (grwReportList.FocusedRowHandle < 0)
                return;

            // Hit info tells whether the click landed on a row rather than in the grid's empty
            // area.
            var hitInfo = grwReportList.CalcHitInfo(e.X, e.Y);
            if (!hitInfo.InRow)
                return;

            // display selected report
            if (e.Button == MouseButtons.Left)
                ShowSelectedReport();

            // display context menu
            else if (e.Button == MouseButtons.Right)
            {
                // The menu is shown at the click point relative to the grid that raised the event.
                reportsContextMenu.Init(hitInfo.Column);
                // The menu is set up for the clicked column and then shown at the click point.
                reportsContextMenu.Show(e.Location);
            }
        }
        #endregion

        #region Auto Generated
        /// <summary>
        /// Saves the layout before the child controls are released.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Widths and the auto-hide choice are written at disposal, but not in the
                // designer, where there is no user setting to keep.
                if (!DesignMode)
                    SaveToRegistry();

                // The report grid is disposed here along with the components container.
                if (grdReportList != null)
                    grdReportList.Dispose();

                if (components != null)
                    components.Dispose();
            }

            base.Dispose(disposing);
        }
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions1 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
            this.spcMain = new jalsaRen.Core.GUI.Common.Editors.SplitContainerControl();
            this.panExpandedList = new jalsaRen.Core.GUI.Common.Editors.PanelControl();
            this.grdReportList = new DevExpress.XtraGrid.GridControl();
            this.dsReportList = new DsReportList();
            this.grwReportList = new DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView();
            this.grbImage = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.colImage = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.cboReportImage = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.imlReports = new System.Windows.Forms.ImageList(this.components);
            this.colEmpty = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colCategory = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.grbReportName = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.colName = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colDefinition = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colDescription = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colItemID = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.barManager = new jalsaRen.Core.GUI.Bars.BarManager(this.components);
            this.barAndDockingController = new DevExpress.XtraBars.BarAndDockingController(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.panTitle = new jalsaRen.Core.GUI.Common.Editors.PanelControl();
            this.chkAutoHide = new jalsaRen.Core.GUI.Lang.PrintableLangCheckBox();
            this.btnCollapseList = new DevExpress.XtraEditors.SimpleButton();
            this.panCollapsedList = new jalsaRen.Core.GUI.Common.Editors.PanelControl();
            this.lblVerticalReport = new jalsaRen.Core.GUI.Reports.RotatedLabel();
            this.btnExpandList = new DevExpress.XtraEditors.SimpleButton();
            this.reportViewer = new jalsaRen.Core.GUI.Reports.jalsaRenReportViewer();
            ((System.ComponentModel.ISupportInitialize)(this.spcMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spcMain.Panel1)).BeginInit();
            this.spcMain.Panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spcMain.Panel2)).BeginInit();
            this.spcMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panExpandedList)).BeginInit();
            this.panExpandedList.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdReportList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsReportList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grwReportList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboReportImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barAndDockingController)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panTitle)).BeginInit();
            this.panTitle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkAutoHide.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panCollapsedList)).BeginInit();
            this.panCollapsedList.SuspendLayout();
            this.SuspendLayout();
            // 
            // spcMain
            // 
            this.spcMain.AllowDrop = true;
            this.spcMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.spcMain.Location = new System.Drawing.Point(0, 0);
            this.spcMain.Name = "spcMain";
            // 
            // spcMain.Panel1
            // 
            this.spcMain.Panel1.Controls.Add(this.panExpandedList);
            this.spcMain.Panel1.Controls.Add(this.panCollapsedList);
            this.spcMain.Panel1.Text = "Panel1";
            // 
            // spcMain.Panel2
            // 
            this.spcMain.Panel2.Controls.Add(this.reportViewer);
            this.spcMain.Panel2.Text = "Panel2";
            this.spcMain.Size = new System.Drawing.Size(634, 474);
            this.spcMain.SplitterPosition = 365;
            this.spcMain.TabIndex = 0;
            this.spcMain.Text = "splitContainerControl1";
            // 
            // panExpandedList
            // 
            this.panExpandedList.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panExpandedList.Controls.Add(this.grdReportList);
            this.panExpandedList.Controls.Add(this.panTitle);
            this.panExpandedList.Location = new System.Drawing.Point(0, 0);
            this.panExpandedList.Name = "panExpandedList";
            this.panExpandedList.Size = new System.Drawing.Size(229, 474);
            this.panExpandedList.TabIndex = 9;
            // 
            // grdReportList
            // 
            this.grdReportList.DataMember = "Reports";
            this.grdReportList.DataSource = this.dsReportList;
            this.grdReportList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdReportList.Location = new System.Drawing.Point(0, 24);
            this.grdReportList.MainView = this.grwReportList;
            this.grdReportList.MenuManager = this.barManager;
            this.grdReportList.Name = "grdReportList";
            this.grdReportList.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.cboReportImage});
            this.grdReportList.Size = new System.Drawing.Size(229, 450);
            this.grdReportList.TabIndex = 4;
            this.grdReportList.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.grwReportList});
            this.grdReportList.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnReportListKeyDown);
            this.grdReportList.MouseClick += new System.Windows.Forms.MouseEventHandler(this.OnReportListMouseClick);
            // 
            // dsReportList
            // 
            this.dsReportList.DataSetName = "DsReportList";
            this.dsReportList.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // grwReportList
            // 
            this.grwReportList.Bands.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.GridBand[] {
            this.grbImage,
            this.grbReportName});
            this.grwReportList.Columns.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn[] {
            this.colCategory,
            this.colName,
            this.colDescription,
            this.colDefinition,
            this.colImage,
            this.colEmpty,
            this.colItemID});
            this.grwReportList.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.grwReportList.GridControl = this.grdReportList;
            this.grwReportList.GroupCount = 1;
            this.grwReportList.GroupFormat = " [#image]{1} {2}";
            this.grwReportList.GroupRowHeight = 37;
            this.grwReportList.LevelIndent = 0;
            this.grwReportList.Name = "grwReportList";
            this.grwReportList.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.grwReportList.OptionsSelection.UseIndicatorForSelection = false;
            this.grwReportList.OptionsView.ColumnAutoWidth = true;
            this.grwReportList.OptionsView.GroupFooterShowMode = DevExpress.XtraGrid.Views.Grid.GroupFooterShowMode.Hidden;
            this.grwReportList.OptionsView.ShowBands = false;
            this.grwReportList.OptionsView.ShowColumnHeaders = false;
            this.grwReportList.OptionsView.ShowGroupPanel = false;
            this.grwReportList.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
            this.grwReportList.OptionsView.ShowIndicator = false;
            this.grwReportList.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
            this.grwReportList.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colCategory, DevExpress.Data.ColumnSortOrder.Ascending)});
            // 
            // grbImage
            // 
            this.grbImage.AutoFillDown = false;
            this.grbImage.Caption = "grbImage";
            this.grbImage.Columns.Add(this.colImage);
            this.grbImage.Columns.Add(this.colEmpty);
            this.grbImage.Columns.Add(this.colCategory);
            this.grbImage.ImageOptions.Alignment = System.Drawing.StringAlignment.Far;
            this.grbImage.Name = "grbImage";
            this.grbImage.OptionsBand.AllowSize = false;
            this.grbImage.OptionsBand.FixedWidth = true;
            this.grbImage.VisibleIndex = 0;
            this.grbImage.Width = 25;
            // 
            // colImage
            // 
            this.colImage.AutoFillDown = true;
            this.colImage.Caption = "Image";
            this.colImage.ColumnEdit = this.cboReportImage;
            this.colImage.ImageOptions.Alignment = System.Drawing.StringAlignment.Far;
            this.colImage.Name = "colImage";
            this.colImage.OptionsColumn.AllowEdit = false;
            this.colImage.OptionsColumn.AllowFocus = false;
            this.colImage.Visible = true;
            this.colImage.Width = 25;
            // 
            // cboReportImage
            // 
            this.cboReportImage.AutoHeight = false;
            editorButtonImageOptions1.EnableTransparency = false;
            editorButtonImageOptions1.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.cboReportImage.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo, "", -1, true, false, false, editorButtonImageOptions1, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, "", null, null, DevExpress.Utils.ToolTipAnchor.Default)});
            this.cboReportImage.GlyphAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.cboReportImage.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("", null, 0)});
            this.cboReportImage.LargeImages = this.imlReports;
            this.cboReportImage.Name = "cboReportImage";
            this.cboReportImage.ReadOnly = true;
            this.cboReportImage.SmallImages = this.imlReports;
            // 
            // imlReports
            // 
            this.imlReports.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imlReports.ImageSize = new System.Drawing.Size(16, 16);
            this.imlReports.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // colEmpty
            // 
            this.colEmpty.Caption = "EmptySpace";
            this.colEmpty.Name = "colEmpty";
            this.colEmpty.OptionsColumn.AllowEdit = false;
            this.colEmpty.OptionsColumn.AllowFocus = false;
            this.colEmpty.RowIndex = 1;
            this.colEmpty.Visible = true;
            this.colEmpty.Width = 25;
            // 
            // colCategory
            // 
            this.colCategory.AppearanceCell.BackColor = System.Drawing.Color.Transparent;
            this.colCategory.Caption = "Category";
            this.colCategory.FieldName = "Category";
            this.colCategory.Name = "colCategory";
            this.colCategory.RowIndex = 2;
            // 
            // grbReportName
            // 
            this.grbReportName.Caption = "grbReportName";
            this.grbReportName.Columns.Add(this.colName);
            this.grbReportName.Columns.Add(this.colDefinition);
            this.grbReportName.Columns.Add(this.colDescription);
            this.grbReportName.Name = "grbReportName";
            this.grbReportName.VisibleIndex = 1;
            this.grbReportName.Width = 200;
            // 
            // colName
            // 
            this.colName.AppearanceCell.Options.UseTextOptions = true;
            this.colName.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Bottom;
            this.colName.Caption = "Name";
            this.colName.FieldName = "FileAs";
            this.colName.Name = "colName";
            this.colName.OptionsColumn.AllowEdit = false;
            this.colName.OptionsColumn.AllowFocus = false;
            this.colName.Visible = true;
            this.colName.Width = 200;
            // 
            // colDefinition
            // 
            this.colDefinition.Caption = "Definition";
            this.colDefinition.FieldName = "Definition";
            this.colDefinition.Name = "colDefinition";
            this.colDefinition.OptionsColumn.AllowEdit = false;
            this.colDefinition.OptionsColumn.AllowFocus = false;
            // 
            // colDescription
            // 
            this.colDescription.AppearanceCell.ForeColor = System.Drawing.Color.Gray;
            this.colDescription.AppearanceCell.Options.UseForeColor = true;
            this.colDescription.AppearanceCell.Options.UseTextOptions = true;
            this.colDescription.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.colDescription.Caption = "Description";
            this.colDescription.FieldName = "Description";
            this.colDescription.Name = "colDescription";
            this.colDescription.OptionsColumn.AllowEdit = false;
            this.colDescription.OptionsColumn.AllowFocus = false;
            this.colDescription.RowIndex = 1;
            this.colDescription.Visible = true;
            this.colDescription.Width = 200;
            // 
            // colItemID
            // 
            this.colItemID.AppearanceCell.Options.UseForeColor = true;
            this.colItemID.AppearanceCell.Options.UseTextOptions = true;
            this.colItemID.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Bottom;
            this.colItemID.Caption = "ItemID";
            this.colItemID.FieldName = "ItemID";
            this.colItemID.Name = "colItemID";
            this.colItemID.OptionsColumn.AllowEdit = false;
            this.colItemID.OptionsColumn.AllowFocus = false;
            this.colItemID.Width = 200;
            // 
            // barManager
            // 
            this.barManager.Controller = this.barAndDockingController;
            this.barManager.DockControls.Add(this.barDockControlTop);
            this.barManager.DockControls.Add(this.barDockControlBottom);
            this.barManager.DockControls.Add(this.barDockControlLeft);
            this.barManager.DockControls.Add(this.barDockControlRight);
            this.barManager.Form = this;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Manager = this.barManager;
            this.barDockControlTop.Size = new System.Drawing.Size(634, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 474);
            this.barDockControlBottom.Manager = this.barManager;
            this.barDockControlBottom.Size = new System.Drawing.Size(634, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Manager = this.barManager;
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 474);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(634, 0);
            this.barDockControlRight.Manager = this.barManager;
            this.barDockControlRight.Size = new System.Drawing.Size(0, 474);
            // 
            // panTitle
            // 
            this.panTitle.Appearance.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.panTitle.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panTitle.Controls.Add(this.chkAutoHide);
            this.panTitle.Controls.Add(this.btnCollapseList);
            this.panTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.panTitle.Location = new System.Drawing.Point(0, 0);
            this.panTitle.Name = "panTitle";
            this.panTitle.Size = new System.Drawing.Size(229, 24);
            this.panTitle.TabIndex = 5;
            // 
            // chkAutoHide
            // 
            this.chkAutoHide.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.chkAutoHide.EditValue = true;
            this.chkAutoHide.Location = new System.Drawing.Point(4, 3);
            this.chkAutoHide.Name = "chkAutoHide";
            this.chkAutoHide.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.chkAutoHide.Properties.Appearance.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.chkAutoHide.Properties.Appearance.Options.UseBackColor = true;
            this.chkAutoHide.Properties.AppearanceDisabled.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40))))); ;
            this.chkAutoHide.Properties.AppearanceDisabled.Options.UseForeColor = true;
            this.chkAutoHide.Properties.AppearanceReadOnly.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            this.chkAutoHide.Properties.AppearanceReadOnly.Options.UseForeColor = true;
            this.chkAutoHide.Properties.Caption = "AutoHideReportList";
            this.chkAutoHide.Size = new System.Drawing.Size(198, 20);
            this.chkAutoHide.TabIndex = 2;
            this.chkAutoHide.Translate = "AutoHideReportList";
            // 
            // btnCollapseList
            // 
            this.btnCollapseList.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.btnCollapseList.Appearance.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCollapseList.Appearance.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.btnCollapseList.Appearance.Options.UseBackColor = true;
            this.btnCollapseList.Appearance.Options.UseFont = true;
            this.btnCollapseList.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
            this.btnCollapseList.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnCollapseList.Location = new System.Drawing.Point(204, 0);
            this.btnCollapseList.Name = "btnCollapseList";
            this.btnCollapseList.Size = new System.Drawing.Size(25, 24);
            this.btnCollapseList.TabIndex = 4;
            this.btnCollapseList.Text = "«";
            this.btnCollapseList.Click += new System.EventHandler(this.OnCollapseListClick);
            // 
            // panCollapsedList
            // 
            this.panCollapsedList.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panCollapsedList.Controls.Add(this.lblVerticalReport);
            this.panCollapsedList.Controls.Add(this.btnExpandList);
            this.panCollapsedList.Location = new System.Drawing.Point(264, 0);
            this.panCollapsedList.Name = "panCollapsedList";
            this.panCollapsedList.Size = new System.Drawing.Size(35, 474);
            this.panCollapsedList.TabIndex = 8;
            this.panCollapsedList.Visible = false;
            // 
            // lblVerticalReport
            // 
            this.lblVerticalReport.Angle = 270;
            this.lblVerticalReport.Appearance.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.lblVerticalReport.Appearance.FontSizeDelta = 4;
            this.lblVerticalReport.Appearance.Options.UseBackColor = true;
            this.lblVerticalReport.Appearance.Options.UseFont = true;
            this.lblVerticalReport.Appearance.Options.UseTextOptions = true;
            this.lblVerticalReport.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblVerticalReport.AutoEllipsis = true;
            this.lblVerticalReport.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblVerticalReport.BackColorOnMouseHover = System.Drawing.Color.FromArgb(255, 231, 162);
            this.lblVerticalReport.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.lblVerticalReport.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblVerticalReport.ImageIconResourceName = "Reports";
            this.lblVerticalReport.Location = new System.Drawing.Point(0, 24);
            this.lblVerticalReport.Name = "lblVerticalReport";
            this.lblVerticalReport.Size = new System.Drawing.Size(35, 450);
            this.lblVerticalReport.TabIndex = 6;
            this.lblVerticalReport.Text = "jalsaRenReports";
            this.lblVerticalReport.Translate = "jalsaRenReports";
            this.lblVerticalReport.Click += new System.EventHandler(this.OnVerticalReportLabelClick);
            // 
            // btnExpandList
            // 
            this.btnExpandList.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.btnExpandList.Appearance.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnExpandList.Appearance.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.btnExpandList.Appearance.Options.UseBackColor = true;
            this.btnExpandList.Appearance.Options.UseFont = true;
            this.btnExpandList.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
            this.btnExpandList.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnExpandList.Location = new System.Drawing.Point(0, 0);
            this.btnExpandList.Name = "btnExpandList";
            this.btnExpandList.Size = new System.Drawing.Size(35, 24);
            this.btnExpandList.TabIndex = 7;
            this.btnExpandList.Text = "»";
            this.btnExpandList.Click += new System.EventHandler(this.OnExpandListClick);
            // 
            // reportViewer
            // 
            this.reportViewer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.reportViewer.Location = new System.Drawing.Point(0, 0);
            this.reportViewer.Name = "reportViewer";
            this.reportViewer.Size = new System.Drawing.Size(264, 474);
            this.reportViewer.TabIndex = 1;
            // 
            // ReportsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.spcMain);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "ReportsControl";
            this.Size = new System.Drawing.Size(634, 474);
            ((System.ComponentModel.ISupportInitialize)(this.spcMain.Panel1)).EndInit();
            this.spcMain.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.spcMain.Panel2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spcMain)).EndInit();
            this.spcMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panExpandedList)).EndInit();
            this.panExpandedList.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdReportList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsReportList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grwReportList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboReportImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barAndDockingController)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panTitle)).EndInit();
            this.panTitle.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkAutoHide.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panCollapsedList)).EndInit();
            this.panCollapsedList.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
        #endregion

        private System.ComponentModel.IContainer components;
        private jalsaRen.Core.GUI.Common.Editors.SplitContainerControl spcMain;
        /// <summary>
        /// Holds the report it last opened as ReportItem. The popup compares it with the focused
        /// row, and the save-view handler saves from it.
        /// </summary>
        private jalsaRenReportViewer reportViewer;
        /// <summary>
        /// Designer data set bound at first with a "Reports" table, and replaced by the queried
        /// data set once the list loads.
        /// </summary>
        private DsReportList dsReportList;
        private jalsaRen.Core.GUI.Lang.PrintableLangCheckBox chkAutoHide;
        private DevExpress.XtraGrid.GridControl grdReportList;
        /// <summary>
        /// Grouped by the category column, so group rows have negative handles that
        /// GetFocusedReport and the click handler reject.
        /// </summary>
        private AdvBandedGridView grwReportList;
        private GridBand grbReportName;
        /// <summary>
        /// Only used for grouping and sorting, so its value appears in the group row rather than in
        /// a cell.
        /// </summary>
        private BandedGridColumn colCategory;
        /// <summary>
        /// Shows the report's FileAs value, not its Name.
        /// </summary>
        private BandedGridColumn colName;
        private BandedGridColumn colDescription;
        private BandedGridColumn colDefinition;
        private GridBand grbImage;
        /// <summary>
        /// Filled in Initialize with the reports icon used by every row.
        /// </summary>
        private ImageList imlReports;
        private BandedGridColumn colImage;
        private RepositoryItemImageComboBox cboReportImage;
        private RotatedLabel lblVerticalReport;
        private SimpleButton btnExpandList;
        private jalsaRen.Core.GUI.Common.Editors.PanelControl panCollapsedList;
        private jalsaRen.Core.GUI.Common.Editors.PanelControl panTitle;
        private SimpleButton btnCollapseList;
        private BandedGridColumn colEmpty;
        /// <summary>
        /// Hidden column. GetFocusedReport reads the ID from the focused data row, not from this
        /// column.
        /// </summary>
        private BandedGridColumn colItemID;
        private Bars.BarManager barManager;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private jalsaRen.Core.GUI.Common.Editors.PanelControl panExpandedList;
        private DevExpress.XtraBars.BarAndDockingController barAndDockingController;
    }
}
