/*
 * Runs the dialog that picks records from a data source, filters them and adds them to, or
 * replaces them in, a marketing list. On load, the sources fill the radio group and the last used
 * source is restored; each source change rebuilds the grid view, the filter columns, the
 * saved-filters menu and the opt-out checkbox state. Apply Filter saves the choices and starts an
 * asynchronous load in the grid control, and SetLoadedDataAndApplyFilter applies the filter when
 * that load completes. Add or Replace then sends the checked rows to MarketingListService inside a
 * transaction run by a cancellable progress dialog.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using VelreTra.Controls;
using VelreTra.Entities;
using VelreTra.Services;
using VelreTra.Utilities;
using jalsaRen.Core;
using jalsaRen.Core.CachedDataInterface;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.FormsCommon.Interfaces;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Dialogs;
using jalsaRen.Core.GUI.EventArgs;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI.SettingsProviders;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Resources;
using Design = jalsaRen.Core.GUI.Common.Design;

namespace VelreTra
{
    public partial class VelreTraForm : OutlookDialog
    {
        /// <summary>
        /// Columns named with this prefix are never counted as folder columns by
        /// GetFolderNamesListFromSampleData, and ApplyFilter always keeps them visible.
        /// </summary>
        internal const string MARKETING_LIST_SOURCE_RESULT_COLUMN_NAME_PREFIX = "Result_";

        /// <summary>
        /// Each key is used both as the resource key for the menu caption and as the menu item's
        /// Tag, which ExportContextMenu_Click switches on.
        /// </summary>
        private const string MENU_ITEM_EXPORT_XML = "MENU_ITEM_EXPORT_XML";
        private const string MENU_ITEM_EXPORT_XLS = "MENU_ITEM_EXPORT_XLS";

        /// <summary>
        /// The container supplies both the list item being edited and the parent form that is
        /// refreshed after a successful update.
        /// </summary>
        private readonly IMarketingItemDetailContainer marketingItemDetailContainer;
        private readonly DatabaseSourcesProvider sourcesProvider;
        private readonly UserSettings userSettings;
        /// <summary>
        /// Read only for its "Private" flag, which is passed to the list update.
        /// </summary>
        private readonly global::jalsaRen.Core.Data.OutlookItem marketingItem;

        /// <summary>
        /// Recreated for every new grid view in LoadFilterColumns; it holds the checked rows read
        /// by AddOrReplaceItems.
        /// </summary>
        private GridCheckMarksSelection gridSelection;
        private ReadOnlyCollection<Source> marketingSources;
        /// <summary>
        /// Stays false while VelreTraForm_Load fills the radio group, so the source changes raised
        /// during that fill do not overwrite the saved settings.
        /// </summary>
        private bool marketingSourcesLoaded;
        /// <summary>
        /// Matched to a folder by prefix: the folder "Companies" maps to "Companies_EmailOptOut".
        /// </summary>
        private readonly string[] optOutFields = { "Contacts_DoNotSendNewsletter", "Companies_EmailOptOut", "Leads_EmailOptOut" };
        /// <summary>
        /// Starts true to match the checkbox's designer value, so the first re-enable restores it
        /// to checked.
        /// </summary>
        private bool chbRemoveOptOutsPreviousValue = true;

        public VelreTraForm(IFormManager formManager, IUserLicenseLocalItemStore itemStore, IMarketingItemDetailContainer marketingItemDetailContainer)
            : base(itemStore, formManager)
        {
            // Checked before InitializeComponent so that a missing container fails before any
            // control is built.
            if (marketingItemDetailContainer == null)
            {
                throw new ArgumentNullException(nameof(marketingItemDetailContainer));
            }

            // The popup menu needs imageCollection and barManager, so it can only be set up after
            // InitializeComponent.
            InitializeComponent();
            InitializePopupMenu();

            // Set caption of the SaveFilter button.
            this.btnSaveFilter.Text = this.GetResourceString("SaveFilter");

            // Initialize the grid
            this.gcSelectedItems.InitializeDataGrid(itemStore);
            // Load completion is the only place where controls are re-enabled and the filter is
            // applied to the loaded data.
            this.gcSelectedItems.LoadDataCompleted += this.SetLoadedDataAndApplyFilter;

            this.marketingItemDetailContainer = marketingItemDetailContainer;
            this.marketingItem = marketingItemDetailContainer.DataItem;

            this.userSettings = new UserSettings(itemStore);
            // The provider receives the filter control, so loading sources can affect that
            // control.
            this.sourcesProvider = new DatabaseSourcesProvider(itemStore, formManager, this.fcItemsFilter);
        }

        /// <summary>
        /// Set only by radioGroup_EditValueChanged; most handlers return early while it is null.
        /// </summary>
        internal Source CurrentSource { get; private set; }

        public override string GetWindowTitle()
        {
            // The caption comes from this form's resources rather than the designer text.
            return this.GetFormResourceString("ITEM_OUTLOOK_CAPTION");
        }

        protected override Icon GetWindowIcon()
        {
            return global::jalsaRen.Resources.ResourceManager.Instance.GetIcon("MarketingList");
        }

        protected override void OnClosed(EventArgs e)
        {
            // Runs after every close, whether by OK, Cancel or the window frame, so other views
            // pick up any changes.
            DataStorage.NotifyAboutDataUpdate();
            base.OnClosed(e);
        }

        #region internal helpers

        /// <summary>
        /// Example: columns "Contacts_Name", "Contacts_Email", "Result_Score" and "ID" give only
        /// "Contacts"; names without an underscore, or starting with one, are skipped, and Distinct
        /// removes repeats.
        /// </summary>
        internal static string[] GetFolderNamesListFromSampleData(DataTable sampleData)
        {
            return sampleData.Columns.OfType<DataColumn>()
                             .Where(x => x.ColumnName.IndexOf("_") > 0 && !x.ColumnName.StartsWith(MARKETING_LIST_SOURCE_RESULT_COLUMN_NAME_PREFIX))
                             .Select(x => x.ColumnName.Substring(0, x.ColumnName.IndexOf("_"))).Distinct().ToArray();
        }

        #endregion internal helpers

        #region popup menu

        /// <summary>
        /// XLS is added before XML, matching the image indices 0 and 1 passed below.
        /// </summary>
        private void InitializePopupMenu()
        {
            this.imageCollection.AddImage(global::jalsaRen.Resources.ResourceManager.Instance.GetIconAsBitmap("ExportXls", global::jalsaRen.Resources.IconSizes.Size16));
            this.imageCollection.AddImage(global::jalsaRen.Resources.ResourceManager.Instance.GetIconAsBitmap("ExportXml", global::jalsaRen.Resources.IconSizes.Size16));

            this.AddToolStripItem(MENU_ITEM_EXPORT_XLS, 0);
            this.AddToolStripItem(MENU_ITEM_EXPORT_XML, 1);
        }

        /// <summary>
        /// The caption is looked up in this assembly's resources, and the raw key is kept in Tag
        /// for the click handler.
        /// </summary>
        private void AddToolStripItem(string resourceKey, int imageIndex)
        {
            var localizedResourceString = StaticCachedResourceStringManager.GetResourceString(this.GetType().Assembly, resourceKey);
            var menuItem = new BarButtonItem(this.barManager, localizedResourceString);
            menuItem.ImageIndex = imageIndex;
            menuItem.Tag = resourceKey;
            menuItem.ItemClick += this.ExportContextMenu_Click;
            this.popupMenu.AddItem(menuItem);
        }

        /// <summary>
        /// The grid control is read at click time because LoadFilterColumns swaps the grid view
        /// whenever the source changes.
        /// </summary>
        private void ExportContextMenu_Click(object sender, ItemClickEventArgs e)
        {
            var barItemClicked = e.Item;
            // Tags that match neither key fall through the switch and do nothing.
            var gridControl = this.gcSelectedItems.SelectedItemsGridView.GridControl as GridControlBase;

            switch (barItemClicked.Tag as string)
            {
                case MENU_ITEM_EXPORT_XML:
                    {
                        gridControl.ExportToXml();
                        break;
                    }

                case MENU_ITEM_EXPORT_XLS:
                    {
                        gridControl.ExportToXlsx(false);
                        break;
                    }
            }
        }

        #endregion popup menu

        #region event handlers

        /// <summary>
        /// Passes false, so a column change reloads values without forcing the filter columns
        /// visible again.
        /// </summary>
        private void gridView_ColumnActionEvent(object sender, ColumnActionEventArgs args)
        {
            // Reload data only when some data is already loaded - for instance, when a column
            // is added to the grid layout, its values have to be loaded from the database.
            if (this.gcSelectedItems.RowCount > 0)
            {
                // LoadData disables the inputs until SetLoadedDataAndApplyFilter runs.
                this.LoadData(false);
            }
        }

        /// <summary>
        /// Load order matters: the sources are read, menu links are created, and the radio items
        /// are added, which selects a source and fires radioGroup_EditValueChanged;
        /// marketingSourcesLoaded is set last.
        /// </summary>
        private void VelreTraForm_Load(object sender, EventArgs e)
        {
            // Caption of this menu item is defined in runtime and can't be defined at the design-time,
            // otherwise it will be reset in the InitializeComponent method.
            this.tsCustomizeFiltersItem.Caption = this.GetFormResourceString("CustomizeFilters_Text");

            // Load sources
            this.marketingSources = this.sourcesProvider.LoadSources();

            // With no sources the radio group stays empty and no source is ever selected.
            if (this.marketingSources.IsEmpty())
            {
                return;
            }

            // this method call will create FilterItems collection items, filters should be added after.
            this.barManager.ForceLinkCreate();

            // Null when nothing is stored; then no item matches and the finally block falls back
            // to the first item.
            var lastSelectedSourceGuid = this.GetLastSelectedSource();

            try
            {
                this.radioGroup.SuspendLayout();
                // Sources with an empty caption are left out, so indices in the radio group need
                // not equal indices in marketingSources.
                foreach (var source in this.marketingSources)
                {
                    if (!string.IsNullOrEmpty(source.Caption))
                    {
                        this.radioGroup.Properties.Items.Add(new RadioGroupItem(source.SourceGuid, source.Caption));
                        if (source.SourceGuid == lastSelectedSourceGuid)
                        {
                            // The item just added is the last one, so Count - 1 is its index.
                            this.radioGroup.SelectedIndex = this.radioGroup.Properties.Items.Count - 1;
                        }
                    }
                }
            }
            finally
            {
                // The finally block still chooses a source and sets the loaded flag when adding
                // items throws.
                this.radioGroup.ResumeLayout();

                // Select first item (if some item is not selected yet). When user will select new source, 
                // filter grid columns should be created and can be filled with data.
                if (this.radioGroup.SelectedIndex == -1)
                {
                    this.radioGroup.SelectedIndex = 0;
                }

                this.marketingSourcesLoaded = true;
            }
        }

        /// <summary>
        /// Any manual edit of the expression unchecks the saved filters, so
        /// SaveLastSelectedSourceAndFilter then stores an empty filter id and the raw expression,
        /// which LoadLastSelectedFilterAndExpressionIntoControls restores later.
        /// </summary>
        private void fcItemsFilter_FilterChanged(object sender, FilterChangedEventArgs e)
        {
            this.ClearFilterSelection();
        }

        private void VelreTraForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Stops any running load so its completion handler does not run against a closing
            // form.
            this.gcSelectedItems.CancelLoadData();
        }

        /// <summary>
        /// Returns null only for an empty source list; a guid with no match makes First throw
        /// InvalidOperationException.
        /// </summary>
        private Source GetSourceByGuid(Guid sourceGuid)
        {
            if (this.marketingSources.IsEmpty())
            {
                return null;
            }

            return this.marketingSources.First(x => x.SourceGuid == sourceGuid);
        }

        /// <summary>
        /// The radio items carry source guids as their values, which is why EditValue is cast to
        /// Guid.
        /// </summary>
        private void radioGroup_EditValueChanged(object sender, EventArgs e)
        {
            this.CurrentSource = this.GetSourceByGuid((Guid)this.radioGroup.EditValue);

            if (this.CurrentSource == null)
            {
                // REMARKS: Shouldn't see this exception in the UI, because "radioGroup" control is loaded with exact data, 
                // that was loaded from the table with system source description
                throw new InvalidOperationException("Source cannot be null");
            }

            // The grid view must be rebuilt before the filters menu and the opt-out check, because
            // both read from the new source and its sample data.
            Design.DisplayWaitCursor(() =>
            {
                this.LoadFilterColumns(this.CurrentSource);
                this.InitializeFiltersMenu(this.CurrentSource);
            });

            UpdateOptOutCheckBoxEnabledState();

            // Runs even during the initial load, so the first shown source gets its saved filter
            // back.
            this.LoadLastSelectedFilterAndExpressionIntoControls();

            // Setting first source and clear selected filter during load time.
            if (!this.marketingSourcesLoaded)
            {
                return;
            }

            // Save selected source and filter 
            this.SaveLastSelectedSourceAndFilter();
        }

        #endregion event handlers

        #region load data

        /// <summary>
        /// Builds a fresh grid view for the source, binds its sample data so the filter control can
        /// list the columns, then disposes the previous view.
        /// </summary>
        private void LoadFilterColumns(Source source)
        {
            GridViewBase oldGridView = this.gcSelectedItems.SelectedItemsGridView;

            this.fcItemsFilter.SuspendLayout();
            try
            {
                // Unbinding first keeps the previous data source from being applied to the new
                // view.
                this.gcSelectedItems.FilteredItemsGridControl.DataSource = null;

                // Create new GridView for each source
                GridViewBase gridViewBase = source.CreateGridView(this.gcSelectedItems.FilteredItemsGridControl);

                // The filter control takes its columns from this grid control, which receives the
                // sample data at the end of the try block.
                this.fcItemsFilter.SetFilterSourceControl(this.gcSelectedItems.FilteredItemsGridControl);

                this.gcSelectedItems.SelectedItemsGridView = gridViewBase;

                // Must precede RestoreLayoutFromRegistry so the saved layout is read from this
                // grid's path.
                gridViewBase.InitializeGridRegistryPath(this.gcSelectedItems);

                // Create GridCheckMarksSelection instance
                this.gridSelection = new GridCheckMarksSelection(gridViewBase, "ParticipantID");

                // Bind event to show menu
                gridViewBase.PopupMenuShowing += this.gridView_ShowGridMenu;
                // The same handlers are removed from the old view in the finally block, so each
                // view has a single subscription.
                gridViewBase.ColumnActionEvent += this.gridView_ColumnActionEvent;

                // Restored before the data source is set, so the saved column layout applies when
                // the columns are bound.
                gridViewBase.RestoreLayoutFromRegistry();

                // Hide the filter panel
                gridViewBase.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;

                // PopulateFilterColumns
                this.gcSelectedItems.FilteredItemsGridControl.DataSource = source.SampleData.DefaultView;
            }
            finally
            {
                // The old view is released in finally so it is disposed even if building the new
                // one throws.
                this.fcItemsFilter.ResumeLayout();

                if (oldGridView != null)
                {
                    oldGridView.ColumnActionEvent -= this.gridView_ColumnActionEvent;
                    oldGridView.PopupMenuShowing -= this.gridView_ShowGridMenu;
                    oldGridView.Dispose();
                }
            }
        }

        /// <summary>
        /// Disables the opt-out checkbox when any folder in the sample data lacks its opt-out
        /// column, and re-enables it with the saved value once all present folders have theirs.
        /// </summary>
        private void UpdateOptOutCheckBoxEnabledState()
        {
            // Example: columns "Contacts_Name" and "Companies_EmailOptOut" give the folders
            // Contacts and Companies; "Contacts_DoNotSendNewsletter" is missing, so the box is
            // disabled and unchecked.
            var existingDataFieldsInSampleData = this.CurrentSource.SampleData.DefaultView.Table.Columns.OfType<DataColumn>().Select(x => x.ColumnName).ToArray();

            string[] folderNamesListFromSampleData = GetFolderNamesListFromSampleData(this.CurrentSource.SampleData);
            for (var i = 0; i < folderNamesListFromSampleData.Length; i++)
            {
                var folderName = folderNamesListFromSampleData[i];
                // Folders with no entry in optOutFields get null here and never disable the box.
                var correspondingOptOutField = this.optOutFields.FirstOrDefault(x => x.StartsWith(folderName));

                if (correspondingOptOutField != null && !existingDataFieldsInSampleData.Contains(correspondingOptOutField))
                {
                    // If a folder is present in the source, but the corresponding OptOut-field is not - disable 
                    // the 'RemoveOptOuts' checkbox and reset the value to False.
                    // But save its current value in a private field, to be able to restore it again later.
                    this.chbRemoveOptOuts.Enabled = false;
                    // The current value is kept before forcing false so that it can be put back on
                    // a later source.
                    this.chbRemoveOptOutsPreviousValue = this.chbRemoveOptOuts.Checked;
                    this.chbRemoveOptOuts.Checked = false;
                    // One missing field is enough; the remaining folders are not checked.
                    return;
                }
            }

            // If all opt-out fields are present in the source data
            // and checkbox is currently disabled, restore the previous value of the checkbox and enable it again.
            if (this.chbRemoveOptOuts.Enabled)
            {
                // Already enabled means nothing was saved, so the user's current value is left
                // unchanged.
                return;
            }

            // The saved value is restored before enabling so the user never sees the forced false
            // on an enabled box.
            this.chbRemoveOptOuts.Checked = this.chbRemoveOptOutsPreviousValue;
            this.chbRemoveOptOuts.Enabled = true;
        }

        #endregion load data

        #region popup menu

        /// <summary>
        /// Shows the form's own export menu at the cursor for any grid popup request, after
        /// updating its enabled state.
        /// </summary>
        private void gridView_ShowGridMenu(object sender, PopupMenuShowingEventArgs e)
        {
            this.SetMenuItemsState((GridViewBase)sender);
            this.popupMenu.ShowPopup(Cursor.Position);
        }

        private void SetMenuItemsState(GridViewBase gridView)
        {
            // Disable Export button when there are no records in grid
            foreach (BarItemLink barItemLink in this.popupMenu.ItemLinks)
            {
                // Both conditions are evaluated for every link, so every export item shares the
                // same state: enabled only with rows and export permission on
                // "MarketingListSources".
                if (gridView.DataRowCount != 0 && this.controlPermissions.IsExportEnabled("MarketingListSources"))
                {
                    barItemLink.Item.Enabled = true;
                }
                else
                {
                    barItemLink.Item.Enabled = false;
                }
            }
        }
        #endregion popup menu

        #region handle filters

        /// <summary>
        /// Saves the current expression under a user-entered name, overwriting a filter of the same
        /// name, and then marks it as selected.
        /// </summary>
        private void btnSaveFilter_Click(object sender, EventArgs e)
        {
            // ReferenceEquals avoids the overloaded equality operators of the criteria type when
            // testing for null.
            if (this.CurrentSource == null || ReferenceEquals(this.fcItemsFilter.FilterCriteria, null))
            {
                return;
            }

            var filterString = this.fcItemsFilter.FilterString;
            if (string.IsNullOrEmpty(filterString))
            {
                return;
            }

            // The dialog gets the source, and FindFilterByName below uses the name it returns.
            using (var dialog = new FilterNameDialog(this.CurrentSource))
            {
                if (dialog.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }

                Design.DisplayWaitCursor(() =>
                {
                    // Name lookup decides between overwriting an existing filter in place and
                    // creating a new one.
                    var filter = this.CurrentSource.FindFilterByName(dialog.FilterName);
                    if (filter != null)
                    {
                        // If existing filter is selected, set the new FilterString to the old filter and save it
                        filter.FilterString = filterString;

                        // Save changes to the database
                        this.CurrentSource.SaveFiltersChanges();
                    }
                    else
                    {
                        // Only new filters need a menu entry; an overwritten one already has its
                        // item.
                        filter = this.CurrentSource.CreateFilter(dialog.FilterName, filterString);

                        // Append new item to the end of context menu
                        this.AppendFilterToMenu(filter);
                    }

                    // Selecting the filter checks its menu item and writes its string back into
                    // the filter control.
                    this.SetSelectedFilter(filter);
                });
            }
        }

        /// <summary>
        /// Opens the customize dialog for the current source's filters, then rebuilds the menu and
        /// restores the previous selection.
        /// </summary>
        private void tsCustomizeFiltersItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The dialog is not offered when the source has no saved filters.
            if (this.CurrentSource == null || this.CurrentSource.Filters.Count == 0)
            {
                return;
            }

            using (var dialog = new CustomizeFiltersDialog(this.CurrentSource, this.ItemStore))
            {
                // Read before the dialog opens, because InitializeFiltersMenu later throws away
                // all the check items.
                var selectedFilter = this.GetSelectedFilter();

                if (dialog.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }

                // Initialize context menu and save last selected filter
                this.InitializeFiltersMenu(this.CurrentSource);
                // Matching uses Equals on the filter objects, so a filter that is no longer in the
                // rebuilt menu leaves every item unchecked.
                this.SetSelectedFilter(selectedFilter);
            }
        }

        /// <summary>
        /// Each filter item keeps its MarketingSourceFilter in Tag; clicks on items without a Tag
        /// do nothing.
        /// </summary>
        private void cmFiltersManagement_FilterClick(object sender, ItemClickEventArgs e)
        {
            var barButtonClicked = e.Item;
            if (barButtonClicked == null || barButtonClicked.Tag == null)
            {
                return;
            }

            var filter = barButtonClicked.Tag as MarketingSourceFilter;
            this.SetSelectedFilter(filter);
        }

        /// <summary>
        /// Rebuilds the filter entries for a source while keeping the customize item link in place.
        /// </summary>
        private void InitializeFiltersMenu(Source source)
        {
            var itemsToRemove = new List<BarItemLink>();

            // Items cloud be added to the collection in the reverse order relative to orders, in which items 
            // have been added. Appending new items to the end of collection will corrupt the filters order. 
            // So, we should process them as follows:
            // 1. Clean filters menu
            foreach (BarItemLink link in this.cmFiltersManagement.ItemLinks)
            {
                // The customize link is kept so every filter can be inserted before it.
                if (link.Item == this.tsCustomizeFiltersItem)
                {
                    continue;
                }

                itemsToRemove.Add(link);
            }

            // 1.1. Clean filters
            foreach (var bil in itemsToRemove)
            {
                // The handler is removed before the link is disposed, so no click on an old item
                // reaches this form.
                bil.Item.ItemClick -= this.cmFiltersManagement_FilterClick;
                this.cmFiltersManagement.ItemLinks.Remove(bil);
                bil.Dispose();
            }

            // 1.2. Add filters
            foreach (var filter in source.OrderedFilters)
            {
                // Appending in OrderedFilters order, each before the last link, keeps that order
                // with the customize link at the bottom.
                this.AppendFilterToMenu(filter);
            }
        }

        /// <summary>
        /// Each new item is inserted before the last link: with links [A, Customize], Count - 1 is
        /// 1, giving [A, B, Customize].
        /// </summary>
        private void AppendFilterToMenu(MarketingSourceFilter filter)
        {
            var barFilterClicked = new BarCheckItem { Caption = filter.Name, Tag = filter };
            barFilterClicked.ItemClick += this.cmFiltersManagement_FilterClick;

            var newFilterIndex = this.cmFiltersManagement.ItemLinks.Count - 1;
            this.cmFiltersManagement.ItemLinks.Insert(newFilterIndex, barFilterClicked);
        }

        /// <summary>
        /// A saved filter id wins; without one, the raw saved expression is loaded into the filter
        /// control.
        /// </summary>
        private void LoadLastSelectedFilterAndExpressionIntoControls()
        {
            if (this.CurrentSource == null)
            {
                return;
            }

            var lastSelectedSource = this.GetLastSelectedFilter();
            var lastSelectedExpression = this.GetLastSelectedFilterExpression();
            if (string.IsNullOrEmpty(lastSelectedSource))
            {
                try
                {
                    // An expression saved for other columns can throw here; it is logged and the
                    // control keeps its previous expression.
                    this.fcItemsFilter.FilterString = lastSelectedExpression;
                }
                catch (Exception e)
                {
                    // Probably source was changed and filter contains some wrong columns 
                    // (trying to apply it to another filter results to this exception).
                    Logger.LogWarning("Can't load a filter. Probably the source was changed and filter contains some wrong columns.", e);
                }
            }
            else
            {
                // The id is resolved through the current source, so it only has effect if that
                // source has a filter with that id.
                this.SetSelectedFilter(lastSelectedSource);
            }
        }

        /// <summary>
        /// Returns the first checked filter item's filter, or null when none is checked or only the
        /// customize link exists.
        /// </summary>
        private MarketingSourceFilter GetSelectedFilter()
        {
            foreach (BarItemLink link in this.cmFiltersManagement.ItemLinks)
            {
                BarCheckItem check = link.Item as BarCheckItem;
                if (check != null && check.Checked)
                {
                    return check.Tag as MarketingSourceFilter;
                }
            }

            return null;
        }

        /// <summary>
        /// Passes the looked-up filter on; a null result clears the expression and unchecks every
        /// item.
        /// </summary>
        private void SetSelectedFilter(string filterId)
        {
            var filterOfInterest = this.CurrentSource.FindFilterById(filterId);
            this.SetSelectedFilter(filterOfInterest);
        }

        /// <summary>
        /// Unchecks all items, then checks the one whose Tag equals the filter and loads its string
        /// into the filter control.
        /// </summary>
        private void SetSelectedFilter(MarketingSourceFilter filter)
        {
            try
            {
                foreach (BarItemLink barItemLink in this.cmFiltersManagement.ItemLinks)
                {
                    BarCheckItem check = barItemLink.Item as BarCheckItem;
                    if (check == null)
                    {
                        continue;
                    }

                    // Every item is cleared first, so at most the matching ones end checked.
                    check.Checked = false;

                    if (filter == null || check.Tag == null || !check.Tag.Equals(filter))
                    {
                        continue;
                    }

                    // If applying the string raises FilterChanged, its ClearFilterSelection runs
                    // before the check below is set, so the mark survives.
                    this.fcItemsFilter.FilterString = filter.FilterString;
                    check.Checked = true;
                }

                // A null filter means no selection, so the expression is emptied as well.
                if (filter == null)
                {
                    this.fcItemsFilter.FilterString = string.Empty;
                }
            }
            catch (Exception e)
            {
                // An invalid stored expression is logged and reported, and the form stays open.
                Logger.LogWarning("An exception occurred during loading filter '" + (filter == null ? "NULL" : filter.Name) + "' to filter control", e);
                MessageBoxHelper.Error(this, this.GetFormResourceString("LoadFilter_ExceptionMessage"));
            }
        }

        /// <summary>
        /// Only check items are touched; the customize button link is skipped because it is not a
        /// BarCheckItem.
        /// </summary>
        private void ClearFilterSelection()
        {
            foreach (BarItemLink barItemLink in this.cmFiltersManagement.ItemLinks)
            {
                BarCheckItem check = barItemLink.Item as BarCheckItem;
                if (check == null)
                {
                    continue;
                }

                check.Checked = false;
            }
        }
        #endregion handle filters

        #region handle sources and filters menus

        /// <summary>
        /// The settings are saved before loading, so the choice is remembered even if the load
        /// later fails or is cancelled.
        /// </summary>
        private void btnApplyFilter_Click(object sender, EventArgs e)
        {
            // Save last selected source guid and last selected filter id
            this.SaveLastSelectedSourceAndFilter();
            this.LoadData(true);
        }

        /// <summary>
        /// The flag travels with the grid's load and comes back in the ReloadDataDetails result
        /// read by SetLoadedDataAndApplyFilter.
        /// </summary>
        private void LoadData(bool makeFilterColumnsVisible)
        {
            if (this.CurrentSource == null)
            {
                return;
            }
            // Disabled here and re-enabled only in SetLoadedDataAndApplyFilter, which blocks a
            // second load or an update while one runs.
            this.UpdateControlsForDataLoadingState(false);
            // The opt-out box value is read at load time, so changing it afterwards needs a new
            // load to take effect.
            this.gcSelectedItems.LoadData(makeFilterColumnsVisible, this.CurrentSource, this.chbRemoveOptOuts.Checked);
        }

        #endregion handle sources and filters menus

        #region add items to marketing list

        /// <summary>
        /// True replaces the list contents with the checked rows; the Add button below passes false
        /// to append.
        /// </summary>
        private void btnReplaceItems_Click(object sender, EventArgs e)
        {
            Design.DisplayWaitCursor(() =>
            {
                this.AddOrReplaceItems(true);
            });
        }

        private void btnAddItems_Click(object sender, EventArgs e)
        {
            Design.DisplayWaitCursor(() =>
            {
                this.AddOrReplaceItems(false);
            });
        }

        /// <summary>
        /// DialogResult is set explicitly since this handler also runs for the Escape key through
        /// CancelButton.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Sends the checked rows to MarketingListService in one transaction, then refreshes the
        /// parent and closes with OK unless cancelled or not committed.
        /// </summary>
        private void AddOrReplaceItems(bool replace)
        {
            bool privateFieldValue;
            // Only rows checked through gridSelection are sent, not every row in the view.
            ReadOnlyCollection<DataRow> data = this.gridSelection.SelectedRows;
            if (data == null)
            {
                return;
            }

            var marketingListChanged = false;
            var userInterrupted = false;
            var transactionCommited = false;

            // Suspend synchronization while the marketing list is being updated.
            using (new SynchronizationSuspender())
            {
                // Read here and captured by the action below, rather than read from the item
                // inside that action.
                privateFieldValue = this.marketingItem.GetBoolean("Private", false).Value;

                // The three captured locals are written inside this action and read only after Run
                // returns.
                BackgroundWorkerProgressDialog.ProgressDoWorkAction doWork = reporter =>
                {
                    // The action uses its own CachedItemStore, separate from the form's item
                    // store.
                    using (var cachedItemStore = new CachedItemStore(false, null, null, null))
                    {
                        transactionCommited = new TransactionRepeater(cachedItemStore).RunInTransaction(() =>
                        {
                            var marketingListService = new MarketingListService(cachedItemStore, this.permissionsManager);
                            // Returning false makes RunInTransaction report no commit, which ends
                            // the method early below.
                            if (!marketingListService.UpdateItems(replace, this.marketingItemDetailContainer.ItemGuid, privateFieldValue, data, reporter))
                            {
                                return false;
                            }

                            marketingListChanged = marketingListService.IsMarketingListChanged;
                            return true;
                        }, false);
                    }
                };

                using (var progressDialog = new BackgroundWorkerProgressDialog(this, doWork))
                {
                    progressDialog.SupportsCancellation = true;
                    progressDialog.ReportsProgress = true;
                    progressDialog.RaiseExceptionOnCallingThread = false;
                    progressDialog.ProgressText = this.GetFormResourceString("UpdatingMarketingList");
                    // Run returning false is taken as a user cancel.
                    userInterrupted = !progressDialog.Run();
                }
            }

            // Either case leaves the dialog open and the parent form untouched.
            if (userInterrupted || !transactionCommited)
            {
                return;
            }

            if (marketingListChanged)
            {
                // Refresh the parent detail form of the marketing list.
                this.marketingItemDetailContainer.ParentItemDetailForm.RefreshForm(false, false, false);
            }

            // Recalculated after every committed update, even when IsMarketingListChanged is
            // false.
            this.marketingItemDetailContainer.RecalculateTargetGroup();

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        #endregion add items to marketing list

        #region helper methods

        /// <summary>The method should be fired after the RunWorkerCompleted event.</summary>
        private void SetLoadedDataAndApplyFilter(object sender, RunWorkerCompletedEventArgs e)
        {
            // Controls are re-enabled before the cancel and error checks so they never stay
            // disabled after a load ends.
            this.UpdateControlsForDataLoadingState(true);

            if (e.Cancelled)
            {
                return;
            }

            if (e.Error != null)
            {
                this.HandleApplyFilterException(this.CurrentSource, e.Error);
                return;
            }

            // The flag is the one passed to LoadData, carried through the load's result.
            this.ApplyFilter(((ReloadDataDetails)e.Result).MakeFilterColumnsVisible);
        }

        /// <summary>
        /// Apply filter to the data, that was loaded as a result of the stored procedure.
        /// </summary>
        private void ApplyFilter(bool makeFilterColumnsVisible)
        {
            // Binds the loaded data, applies the filter criteria and, on request, shows the
            // filter's columns; the visible rows are selected on every exit path.
            DataView dataView = this.CurrentSource.RealData.DefaultView;
            var tmpFilter = this.fcItemsFilter.FilterCriteria;

            // BeginLayoutRestore here is paired with EndLayoutRestore in the finally block.
            GridViewBase tmpFilteredDataGridView = this.gcSelectedItems.SelectedItemsGridView;

            // Suspend the layout of the grid view while the data source and the filter are changed.
            tmpFilteredDataGridView.BeginLayoutRestore();

            try
            {
                // RealData replaces the sample data bound in LoadFilterColumns.
                this.gcSelectedItems.FilteredItemsGridControl.DataSource = dataView;

                // The grid applies the same criteria the user built in the filter control.
                tmpFilteredDataGridView.ActiveFilterCriteria = tmpFilter;

                // Hide group footers
                tmpFilteredDataGridView.OptionsView.GroupFooterShowMode = GroupFooterShowMode.Hidden;

                // Columns, mentioned in the filter, should be visible in the datagrid.
                if (makeFilterColumnsVisible)
                {
                    if (ReferenceEquals(tmpFilter, null))
                    {
                        // This return still runs the finally block, so all rows get selected with
                        // no criteria.
                        return;
                    }

                    // The criteria text names columns in brackets, such as "[Contacts_City] =
                    // 'Oslo'", which the Contains check below searches.
                    var xs = tmpFilter.ToString();

                    tmpFilteredDataGridView.BeginDataUpdate();
                    try
                    {
                        foreach (GridColumn column in this.gcSelectedItems.SelectedItemsGridView.Columns)
                        {
                            // If column not visible - adding to end
                            if (column.FieldName == "CheckMarkSelection")
                            {
                                // This column is left as it is
                            }
                            else
                            {
                                // A hidden column is first given an index after the last visible
                                // one, so if it becomes visible it appears at the end.
                                if (column.VisibleIndex == -1)
                                {
                                    // The maximum is recomputed for every hidden column, so
                                    // successive hidden columns are placed one after another.
                                    var maxVisibleIndex = this.gcSelectedItems.SelectedItemsGridView.Columns.Where(x => x.Visible).Max(x => x.VisibleIndex);
                                    column.VisibleIndex = maxVisibleIndex + 1;
                                }

                                // Example: with filter "[Contacts_City] = 'Oslo'", Contacts_City
                                // and Result_Score are shown and Contacts_Name is hidden.
                                column.Visible = column.FieldName.StartsWith(MARKETING_LIST_SOURCE_RESULT_COLUMN_NAME_PREFIX)
                                                 || xs.Contains("[" + column.FieldName + "]");
                            }
                        }
                    }
                    finally
                    {
                        // EndDataUpdate in finally pairs with BeginDataUpdate even when a column
                        // update throws.
                        tmpFilteredDataGridView.EndDataUpdate();
                    }
                }
            }
            catch (Exception e)
            {
                // Errors are shown through the same message path as load errors, and selection and
                // layout restore still run.
                this.HandleApplyFilterException(this.CurrentSource, e);
            }
            finally
            {
                // Select all visible rows
                this.gridSelection.SelectVisibleRows();

                tmpFilteredDataGridView.EndLayoutRestore();
            }
        }

        /// <summary>
        /// Logs the source name with the exception and shows one localized error message.
        /// </summary>
        private void HandleApplyFilterException(Source source, Exception e)
        {
            Logger.LogWarning("An exception occurred during applying the filter for '" + source.Name + "' source", e);
            MessageBoxHelper.Error(this, this.GetFormResourceString("ApplyFilter_ExceptionMessage"));
        }

        /// <summary>
        /// Cancel, the opt-out box and Save Filter are not in this chain, so the form can still be
        /// closed while a load runs.
        /// </summary>
        private void UpdateControlsForDataLoadingState(bool enabled)
        {
            this.radioGroup.Enabled =
                this.btnApplyFilter.Enabled =
                    this.btnReplaceItems.Enabled =
                        this.btnAddItems.Enabled =
                            this.fcItemsFilter.Enabled = enabled;
        }

        /// <summary>
        /// Example: source "Contacts" writes its guid under \MarketingListSource\, and its
        /// expression and filter id under \MarketingListSource\Contacts\.
        /// </summary>
        private void SaveLastSelectedSourceAndFilter()
        {
            if (this.CurrentSource == null)
            {
                return;
            }

            // Null when no saved filter is checked, which stores an empty id.
            var lastSelectedFilter = this.GetSelectedFilter();

            var lastSelectedSourcePath = "\\MarketingListSource\\" + this.CurrentSource.Name + "\\";
            // The source is stored once for the form, while filters are stored per source name.
            this.userSettings.SetSetting("SelectedSource", @"\MarketingListSource\", this.CurrentSource.SourceGuid.ToString(), false);
            this.userSettings.SetSetting("SelectedFilterExpression", lastSelectedSourcePath, this.fcItemsFilter.FilterString, false);
            this.userSettings.SetSetting("SelectedFilter", lastSelectedSourcePath, lastSelectedFilter?.FilterId ?? String.Empty, false);
        }

        private Guid? GetLastSelectedSource()
        {
            // Stored as a string and converted to a nullable guid for comparison in
            // VelreTraForm_Load.
            return this.userSettings.GetSetting("SelectedSource", @"\MarketingListSource\", null as String).ToNullableGuid();
        }

        private string GetLastSelectedFilter()
        {
            // Read under the current source's name, so CurrentSource must be set before calling.
            return this.userSettings.GetSetting("SelectedFilter", "\\MarketingListSource\\" + this.CurrentSource.Name + "\\", String.Empty);
        }

        private string GetLastSelectedFilterExpression()
        {
            // Same per-source path as the filter id, so each source keeps its own last expression.
            return this.userSettings.GetSetting("SelectedFilterExpression", "\\MarketingListSource\\" + this.CurrentSource.Name + "\\", String.Empty);
        }

        #endregion helper methods
    }
}
