/*
 * Lets the user review a folder's form layouts in a grid, delete the non-system ones and choose
 * the default layout. It uses either a single IsDefault check column or, when the folder supports
 * item types and their enumeration has values, an AllTypes column plus one check column per
 * visible type. The constructor loads the layouts into an in-memory DataTable, and every deletion
 * and check change only updates that table and the queue of deleted layout GUIDs. Nothing reaches
 * the item store until OK, when OnAcceptDialog deletes the queued layouts, saves the changed
 * Default flags, rewrites the per-type layout models and resets the caches. Closing any other way
 * with pending changes asks for confirmation first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using jalsaRen.Core.Constants;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Common.Helpers;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.GUI.Dialogs
{
    /// <summary>
    /// Dialog for modify layouts
    /// </summary>
    public class ModifyListOfFormLayouts : jalsaRenDialog
    {
        /// <summary>
        /// GUIDs of layouts removed from the grid; they stay in the store until OnAcceptDialog
        /// deletes them, and a non-empty list alone makes IsChanged report changes.
        /// </summary>
        private readonly List<Guid> layoutsToBeDeleted = new();

        /// <summary>
        /// Compared with layout GUIDs to recognise the system default layout; it is static and
        /// never reassigned here.
        /// </summary>
        private static Guid _systemDefaultItemGuid = Guid.Empty;

        /// <summary>
        /// Columns added by AddTypeColumn, AllTypes first and then one per visible type in Rank
        /// order; a type column's field name is its type GUID as a string.
        /// </summary>
        private List<DevExpress.XtraGrid.Columns.GridColumn> typeColumns = new();

        /// <summary>
        /// Maps each type column's field name, and AllTypes, to the layout GUID checked in it at
        /// load time; IsChanged compares the grid against these.
        /// </summary>
        private Dictionary<string, Guid?> initialTypeColumnsValues = new();

        private const string ALL_TYPES_COLUMN_NAME = "AllTypes";
        private readonly ILocalItemStore itemStore;
        private readonly LayoutsManager layoutsManager;
        private readonly string folderName;
        private readonly DataTable dataSource;

        /// <summary>
        /// Default ctor
        /// </summary>
        public ModifyListOfFormLayouts()
        {
            // Only builds the controls; the store, the manager and the data table stay unset.
            InitializeComponent();
        }

        /// <summary>
        /// Main ctor
        /// </summary>
        /// <param name="itemStore">ItemStore</param>
        /// <param name="folderName">Folder name</param>
        public ModifyListOfFormLayouts(IUserLicenseLocalItemStore itemStore, string folderName)
            : base(IsTypesSupportedByFolderAndIsAnyVisible(itemStore, folderName))
        {
            InitializeComponent();

            if (itemStore is null)
                throw new ArgumentNullException(nameof(itemStore));
            if (folderName is null)
                throw new ArgumentNullException(nameof(folderName));

            this.itemStore = itemStore;
            this.folderName = folderName;

            layoutsManager = new LayoutsManager(itemStore, folderName);

            // IsDefaultOriginalValue keeps the loaded Default flag, so changes are found by
            // comparing values; the edit handlers call AcceptChanges, which leaves RowState
            // unchanged.
            var dataTable = new DataTable("ListOfLayouts");
            dataTable.Columns.Add(new DataColumn("LayoutGUID", typeof(Guid)));
            dataTable.Columns.Add(new DataColumn("LayoutFileAs", typeof(string)));
            dataTable.Columns.Add(new DataColumn("IsDefault", typeof(bool)));
            dataTable.Columns.Add(new DataColumn("IsDefaultOriginalValue", typeof(bool)));

            // LayoutItemsComparer puts system layouts first and sorts the rest by FileAs.
            foreach (LayoutItem layoutItem in layoutsManager.GetAvailableLayouts().OrderBy(x => x, new LayoutItemsComparer()))
            {
                dataTable.Rows.Add(layoutItem.ItemGuid, GetLayoutName(layoutItem), layoutItem.IsDefault, layoutItem.IsDefault);
            }

            gridView.FocusedRowChanged += OnFocusedRowChanged;

            gridControl.DataSource = dataSource = dataTable;

            gcFileAs.Caption = ResourceManager.GetResourceString("FileAs");

            // In type mode the dialog is widened and gets AllTypes plus per-type columns;
            // otherwise a fixed-width IsDefault column is added and the name column fills the
            // remaining width.
            if (IsTypesSupportedByFolderAndIsAnyVisible(itemStore, folderName))
            {
                MakeDialogSizableAndResizeIt();

                CreateTypesColumns(itemStore, folderName);

                gcFileAs.BestFit();
            }
            else
            {
                CreateIsDefaultColumn();

                gridView.OptionsView.ColumnAutoWidth = false;
                gridView.AutoFillColumn = gcFileAs;
            }
        }

        /// <inheritdoc/>
        public override string GetWindowTitle()
        {
            return ResourceManager.GetResourceString("ModifyListOfFormLayouts");
        }

        /// <inheritdoc/>
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);

            // An OK close has already been saved by OnAcceptDialog through the OK button's Click,
            // and unchanged data closes without asking.
            if (DialogResult == DialogResult.OK || !IsChanged())
                return;

            // Only a Yes answer lets the form close; No or Cancel keeps it open.
            e.Cancel = MessageBoxHelper.AskYesNoCancel(this, this.GetResourceString("ChangesNotSavedNotification")) != DialogResult.Yes;
        }

        /// <summary>
        /// True only when the folder supports item types and their enumeration loads with at least
        /// one value; a null result counts as zero. Each call creates a new EnumerationsManager and
        /// loads the enumeration again.
        /// </summary>
        private static bool IsTypesSupportedByFolderAndIsAnyVisible(ILocalItemStore itemStore, string folderName)
        {
            if (!EnumTypes.IsTypesSupportedByFolder(folderName))
                return false;
            return (new EnumerationsManager(itemStore, true).LoadEnumeration(EnumTypes.GetEnumTypeByFolderName(folderName), true)?.Length ?? 0) > 0;
        }

        private void MakeDialogSizableAndResizeIt()
        {
            // Convert.ToInt32 rounds the product; for example, a width of 436 becomes 654.
            Width = Convert.ToInt32(Width * 1.5);

            FormBorderStyle = FormBorderStyle.Sizable;
            MaximizeBox = true;

            CenterToParent();
        }

        private void CreateIsDefaultColumn()
        {
            var column = gridView.Columns.Add();
            column.Caption = this.GetResourceString("DefaultLayout");
            column.FieldName = "IsDefault";
            column.ColumnEdit = repositoryItemCheckEdit;
            // The check column is fixed at 45 pixels and scaled under high DPI: a factor of 1.5
            // gives (int)67.5 = 67.
            column.MinWidth = column.MaxWidth = DevExpressGuiHelper.IsHigherDpiScaledUsed()
                ? (int)(DevExpress.Skins.DpiProvider.Default.DpiScaleFactor * 45)
                : 45;
            column.Visible = true;
        }

        private void CreateTypesColumns(ILocalItemStore itemStore, string folderName)
        {
            //Add type column for set the same layout for all types
            AddTypeColumn(this.GetResourceString(ALL_TYPES_COLUMN_NAME), ALL_TYPES_COLUMN_NAME);

            // Unlike the support check, this loads with false and keeps only Visible values; if
            // none remain, only the AllTypes column exists, false in every row.
            IEnumerable<EnumValueItem> visibleEnumValues = new EnumerationsManager(itemStore, true)
                                                 .LoadEnumeration(EnumTypes.GetEnumTypeByFolderName(folderName), false)
                                                 ?.Where(x => x.Visible);

            if (visibleEnumValues.IsEmpty())
                return;

            foreach (EnumValueItem visibleEnumValue in visibleEnumValues.OrderBy(x => x.Rank))
            {
                AddTypeColumn(visibleEnumValue.Text, visibleEnumValue.ItemGuid.ToString());
            }

            FillTypesDataSourceRows(typeColumns, itemStore, folderName);

            gridView.RowCellStyle += OnGridViewRowCellStyle;
        }

        private void FillTypesDataSourceRows(IEnumerable<DevExpress.XtraGrid.Columns.GridColumn> typeGridColumns, ILocalItemStore itemStore, string folderName)
        {
            // Single throws unless exactly one loaded row matches the active layout; that row
            // starts as the default.
            var defaultLayoutRow = dataSource.AsEnumerable().Single(x => (Guid)x["LayoutGUID"] == layoutsManager.GetActiveLayoutGuid());

            var layoutsModels = layoutsManager.GetLayoutsModels(ObjectTypeItem.ObjectTypeId(itemStore, folderName));

            // AllTypes is true on the default row only when no type has its own layout model;
            // otherwise DBNull marks that row as the default for only some types, and the other
            // rows keep false.
            defaultLayoutRow[ALL_TYPES_COLUMN_NAME] = layoutsModels.IsEmpty() ? true : DBNull.Value;

            foreach (var typeColumn in typeGridColumns)
            {
                if (typeColumn.FieldName == ALL_TYPES_COLUMN_NAME)
                {
                    initialTypeColumnsValues.Add(ALL_TYPES_COLUMN_NAME, (Guid)defaultLayoutRow["LayoutGUID"]);
                    continue;
                }

                // SingleOrDefault allows at most one model per type. For example, type A with a
                // model for layout L gets A checked in L's row, while type B with no model gets B
                // checked in the default row.
                var layoutByTypeGuid = layoutsModels
                                            .SingleOrDefault(x => x.ItemTypeGuid == typeColumn.FieldName.ToNullableGuid())?
                                            .LayoutGuid;

                var typeLayoutRow = layoutByTypeGuid.HasValue ? dataSource.AsEnumerable().Single(x => (Guid)x["LayoutGUID"] == layoutByTypeGuid) : defaultLayoutRow;

                typeLayoutRow[typeColumn.FieldName] = true;

                initialTypeColumnsValues.Add(typeColumn.FieldName, (Guid)typeLayoutRow["LayoutGUID"]);
            }
        }

        private void AddTypeColumn(string caption, string columnName)
        {
            var column = gridView.Columns.Add();
            column.Caption = caption;
            column.FieldName = columnName;
            column.ColumnEdit = repositoryItemCheckEdit;
            // Type columns need at least 30 pixels, or 45 at a DPI factor of 1.5.
            column.MinWidth = DevExpressGuiHelper.IsHigherDpiScaledUsed()
                ? (int)(DevExpress.Skins.DpiProvider.Default.DpiScaleFactor * 30)
                : 30;
            column.Visible = true;

            dataSource.Columns.Add(new DataColumn(columnName, typeof(bool)));
            typeColumns.Add(column);

            foreach (DataRow row in dataSource.Rows)
            {
                row[columnName] = false;
            }
        }

        private string GetLayoutName(LayoutItem layoutItem)
        {
            // Non-system layouts show their FileAs unchanged; system layouts get the resource
            // postfix in parentheses, lower-cased outside English cultures.
            if (!layoutItem.IsSystem)
                return layoutItem.FileAs;

            string postfix = this.GetResourceString("LayoutIsSystem");

            if (ApplicationSettings.GetTwoLetterCultureString(ApplicationSettings.Culture) != "en")
                postfix = postfix.ToLower();

            return layoutItem.FileAs + " (" + postfix + ")";
        }

        private Guid GetSelectedLayoutGuid()
        {
            return (Guid)gridView.GetDataRow(gridView.FocusedRowHandle)["LayoutGUID"];
        }

        private Guid GetCurrentDefaultLayoutGuid()
        {
            // Returns the layout whose AllTypes cell marks it as default, falling back to
            // _systemDefaultItemGuid when no row matches.
            return dataSource.Select().FirstOrDefault(x => x.GetBoolean(ALL_TYPES_COLUMN_NAME, true).Value)?.GetGuid("LayoutGUID") ?? _systemDefaultItemGuid;
        }

        private void SetActiveLayoutForType(string typeColumnName, Guid newDefaultLayoutGuid)
        {
            foreach (var row in dataSource.Select())
            {
                // Makes the column single-choice: true only in the given layout's row and false in
                // every other row.
                row[typeColumnName] = (Guid)row["LayoutGUID"] == newDefaultLayoutGuid;
                row.AcceptChanges();
            }
        }

        private void UpdateAllTypesColumnValues()
        {
            // Single throws unless exactly one row matches; that row's AllTypes becomes true when
            // every type column is checked in it, and DBNull otherwise.
            var defaultLayoutRow = dataSource.Select().Single(x => x.GetBoolean(ALL_TYPES_COLUMN_NAME, true).Value);

            var allTypesChecked = true;

            foreach (var column in typeColumns.Where(x => x.FieldName != ALL_TYPES_COLUMN_NAME))
            {
                if ((bool)defaultLayoutRow[column.FieldName])
                    continue;

                allTypesChecked = false;

                break;
            }

            defaultLayoutRow[ALL_TYPES_COLUMN_NAME] = allTypesChecked ? true : DBNull.Value;
            defaultLayoutRow.AcceptChanges();
        }

        private void UpdateDeleteEnabledStatus()
        {
            LayoutItem layoutItem = layoutsManager.GetLayout(GetSelectedLayoutGuid());
            // System layouts can't be deleted.
            btnDelete.Enabled = !layoutItem.IsSystem;
        }

        private bool IsChanged()
        {
            if (!layoutsToBeDeleted.IsEmpty())
                return true;

            if (!IsTypesSupportedByFolderAndIsAnyVisible(itemStore, folderName))
                return dataSource.AsEnumerable().Any(x => (bool)x["IsDefault"] != (bool)x["IsDefaultOriginalValue"]);

            // Reports a change as soon as any type, or AllTypes, no longer has its load-time
            // layout checked; for example, if type A loaded on L is checked on M, L's cell is
            // cleared and this returns true.
            foreach (var initialTypeColumnValue in initialTypeColumnsValues)
            {
                if (!dataSource.AsEnumerable()
                               .Single(x => (Guid)x["LayoutGUID"] == initialTypeColumnValue.Value)
                               .GetBoolean(initialTypeColumnValue.Key, true).Value)
                {
                    return true;
                }
            }

            return false;
        }

        private void OnAcceptDialog(object sender, System.EventArgs e)
        {
            // Set when any LayoutsModels record is removed, so the models cache is reset only
            // then.
            bool atLeastOneLayoutModelDeleted = false;

            foreach (Guid layoutGuid in layoutsToBeDeleted)
            {
                // A deleted layout's per-type assignments in LayoutsModels are removed before the
                // layout item itself.
                ItemIdentificator[] layoutModelIdentifiers = itemStore.SearchItemsIdentifiers("LayoutGUID = @LayoutItemGuid", "LayoutsModels",
                                                                        new[] { new DbQueryParameter("@LayoutItemGuid", layoutGuid) });

                foreach (var identificator in layoutModelIdentifiers)
                {
                    itemStore.DeleteItem(identificator);
                    atLeastOneLayoutModelDeleted = true;
                }

                itemStore.DeleteItemWithRelations(layoutGuid, "Layouts");
            }

            DataRow[] rows = dataSource.Select();

            // In type mode AllTypes holds the default flag, otherwise IsDefault; either is
            // compared with the loaded Default value.
            string isDefaultIdentifier = IsTypesSupportedByFolderAndIsAnyVisible(itemStore, folderName) ? ALL_TYPES_COLUMN_NAME : "IsDefault";

            //Save changes of default
            var defaultSameLayoutRows = rows.Where(x => x.GetBoolean(isDefaultIdentifier, true) != (bool)x["IsDefaultOriginalValue"]);

            foreach (DataRow changedRow in defaultSameLayoutRows)
            {
                var changedLayoutGuid = (Guid)changedRow["LayoutGUID"];

                // The Default flag of the system default layout is never written.
                if (changedLayoutGuid == _systemDefaultItemGuid)
                    continue;

                var layoutItem = itemStore.LoadItem(changedLayoutGuid, "Layouts");
                layoutItem.SetBoolean("Default", changedRow.GetBoolean(isDefaultIdentifier, true));
                itemStore.SaveItem(layoutItem);
            }

            //Save layouts models
            if (IsTypesSupportedByFolderAndIsAnyVisible(itemStore, folderName))
            {
                var defaultLayoutRow = rows.Single(x => x.IsRowAccessible() && x.GetBoolean(ALL_TYPES_COLUMN_NAME, true).Value);

                var defaultLayoutGuid = (Guid)defaultLayoutRow["LayoutGUID"];

                byte folderTypeId = ObjectTypeItem.ObjectTypeId(itemStore, folderName);
                foreach (DataRow row in rows)
                {
                    Guid layoutGuid = (Guid)row["LayoutGUID"];
                    foreach (var typeColumn in typeColumns.Where(x => x.FieldName != ALL_TYPES_COLUMN_NAME))
                    {
                        // Only types checked in this row are processed.
                        if ((bool)row[typeColumn.FieldName])
                        {
                            var fieldTypeGuid = typeColumn.FieldName.ToNullableGuid().Value;
                            var dbParameters = new[] {new DbQueryParameter("@ObjectTypeID", folderTypeId),
                                  new DbQueryParameter("@ItemTypeGUID", fieldTypeGuid)};

                            var existingLayoutModel = itemStore.SearchItemsIntoDataSet($"ObjectTypeID = @ObjectTypeID AND ItemTypeGUID = @ItemTypeGUID AND ItemState <> {(int)jalsaRen.Core.Data.ItemState.isRemoved}",
                                                                                   "LayoutsModels", dbParameters, null, new[] { "ItemID", "LayoutGUID" })
                                                                .GetSingleRowOrDefault();

                            if (existingLayoutModel != null)
                            {
                                // An existing model that already points at this layout is kept
                                // when this layout isn't the default.
                                if (existingLayoutModel.GetGuid("LayoutGUID") == layoutGuid && layoutGuid != defaultLayoutGuid)
                                {
                                    continue;
                                }

                                // Otherwise the old model is removed, because it points at another
                                // layout or at the layout that is now the default.
                                itemStore.DeleteItem(existingLayoutModel.GetGuid("ItemID").Value, "LayoutsModels");
                                atLeastOneLayoutModelDeleted = true;
                            }

                            // Types on the default or system default layout get no model and fall
                            // back to the default. For example, type A checked on default D loses
                            // its model, while A checked on L with a model for M loses M's model
                            // and is assigned to L.
                            if (layoutGuid == _systemDefaultItemGuid || layoutGuid == defaultLayoutGuid)
                                continue;

                            layoutsManager.AssignLayoutToType(fieldTypeGuid, layoutGuid);
                        }
                    }
                }
            }

            layoutsManager.ResetLayoutsCache();

            if (atLeastOneLayoutModelDeleted)
            {
                // The models cache is reset only when a model was removed.
                layoutsManager.ResetLayoutsModelsCache();
            }
        }

        private void OnDeleteLayout(object sender, System.EventArgs e)
        {
            var rowToDelete = gridView.GetDataRow(gridView.FocusedRowHandle);

            if (IsTypesSupportedByFolderAndIsAnyVisible(itemStore, folderName))
            {
                Guid defaultLayoutItemGuid;

                // Deleting the row that holds AllTypes moves the default to the system default
                // layout; otherwise the current default stays.
                if (gridView.GetFocusedDataRow().GetBoolean(ALL_TYPES_COLUMN_NAME, true).Value)
                {
                    defaultLayoutItemGuid = _systemDefaultItemGuid;
                    SetActiveLayoutForType(ALL_TYPES_COLUMN_NAME, _systemDefaultItemGuid);
                }
                else
                {
                    defaultLayoutItemGuid = GetCurrentDefaultLayoutGuid();
                }

                var typeColumnsWithLayout = typeColumns.Where(x => x.FieldName != ALL_TYPES_COLUMN_NAME && rowToDelete.GetBoolean(x.FieldName).Value);

                // Types checked on the row being deleted move to the fallback layout first, so
                // each type column keeps exactly one checked row.
                typeColumnsWithLayout.ForEach(typeColumn => SetActiveLayoutForType(typeColumn.FieldName, defaultLayoutItemGuid));

                UpdateAllTypesColumnValues();
            }
            else if ((bool)gridView.GetFocusedDataRow()["IsDefault"])
            {
                //Set system layout as default
                dataSource.Select().Single(x => (Guid)x["LayoutGUID"] == _systemDefaultItemGuid)["IsDefault"] = true;
            }

            // The store deletion waits for OK; only the grid row goes now.
            layoutsToBeDeleted.Add((Guid)rowToDelete["LayoutGUID"]);

            gridView.DeleteRow(gridView.FocusedRowHandle);

            UpdateDeleteEnabledStatus();
        }

        private void OnFocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            // A negative handle means no data row is focused.
            if (e.FocusedRowHandle < 0)
                return;

            UpdateDeleteEnabledStatus();
        }

        private void OnRepositoryItemCheckEditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            //Algorithm

            //if checkbox is checked we can't uncheck it, only check other

            //if Default column was clicked then
            //  change active for all rows

            //if AllTypes column clicked then
            //  change active for all columns

            //else
            //  change active for selected column and update AllTypes

            if (e.OldValue != DBNull.Value && (bool)e.OldValue)
            {
                // A true cell can't be unchecked; checking another row is the only way to move it.
                // A DBNull AllTypes cell isn't blocked, so clicking it makes that layout the
                // default for all types.
                e.Cancel = true;
                return;
            }

            var newDefaultLayoutGuid = (Guid)gridView.GetFocusedRowCellValue("LayoutGUID");

            switch (gridView.FocusedColumn.FieldName)
            {
                case "IsDefault":
                    SetActiveLayoutForType(gridView.FocusedColumn.FieldName, newDefaultLayoutGuid);
                    break;
                case ALL_TYPES_COLUMN_NAME:
                    {
                        // typeColumns includes AllTypes, so this loop moves it too.
                        foreach (var typeColumn in typeColumns)
                        {
                            SetActiveLayoutForType(typeColumn.FieldName, newDefaultLayoutGuid);
                        }
                    }
                    break;
                default:
                    var currentDefaultItemGUid = GetCurrentDefaultLayoutGuid();

                    // A type can't be put on the system default layout while another layout is the
                    // default: OnAcceptDialog stores no model for it, so the type would fall back
                    // to that other default.
                    if (newDefaultLayoutGuid == _systemDefaultItemGuid && currentDefaultItemGUid != _systemDefaultItemGuid)
                    {
                        e.Cancel = true;
                        return;
                    }

                    SetActiveLayoutForType(gridView.FocusedColumn.FieldName, newDefaultLayoutGuid);
                    UpdateAllTypesColumnValues();
                    break;
            }

            // SetActiveLayoutForType already wrote true; this stores the editor's value, and
            // AcceptChanges keeps the row unchanged.
            gridView.SetFocusedRowCellValue(gridView.FocusedColumn.FieldName, e.NewValue);
            gridView.GetFocusedDataRow().AcceptChanges();
        }

        private void OnGridViewRowCellStyle(object sender, RowCellStyleEventArgs e)
        {
            // Only check columns are styled: cells that are true or DBNull get a shaded
            // background, and false cells keep the default look.
            if (e.Column.ColumnType != typeof(bool))
                return;

            bool? cellValue = ((e.CellValue != DBNull.Value) ? (bool?)e.CellValue : null);
            if (!(cellValue ?? true))
                return;

            e.Appearance.BackColor = SystemColors.ButtonShadow;
        }

        /// <inheritdoc/>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// OK runs OnAcceptDialog, Delete runs OnDeleteLayout and starts disabled, and the shared
        /// check editor sends every check change to OnRepositoryItemCheckEditValueChanging.
        /// </summary>
        private void InitializeComponent()
        {
            this.gridControl = new DevExpress.XtraGrid.GridControl();
            this.gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcFileAs = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemCheckEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.btnOK = new jalsaRen.Core.GUI.Lang.PrintableLangButton();
            this.btnCancel = new jalsaRen.Core.GUI.Lang.PrintableLangButton();
            this.btnDelete = new jalsaRen.Core.GUI.Lang.PrintableLangButton();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit)).BeginInit();
            this.SuspendLayout();
            // 
            // gridControl
            // 
            this.gridControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridControl.Location = new System.Drawing.Point(12, 12);
            this.gridControl.MainView = this.gridView;
            this.gridControl.Name = "gridControl";
            this.gridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemCheckEdit});
            this.gridControl.Size = new System.Drawing.Size(396, 265);
            this.gridControl.TabIndex = 0;
            this.gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView});
            // 
            // gridView
            // 
            this.gridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcFileAs});
            this.gridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
            this.gridView.GridControl = this.gridControl;
            this.gridView.Name = "gridView";
            this.gridView.OptionsCustomization.AllowColumnMoving = false;
            this.gridView.OptionsCustomization.AllowFilter = false;
            this.gridView.OptionsCustomization.AllowGroup = false;
            this.gridView.OptionsCustomization.AllowMergedGrouping = DevExpress.Utils.DefaultBoolean.True;
            this.gridView.OptionsCustomization.AllowQuickHideColumns = false;
            this.gridView.OptionsCustomization.AllowSort = false;
            this.gridView.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridView.OptionsView.ShowGroupPanel = false;
            this.gridView.OptionsView.ShowIndicator = false;
            // 
            // gcFileAs
            // 
            this.gcFileAs.Caption = "FileAs";
            this.gcFileAs.FieldName = "LayoutFileAs";
            this.gcFileAs.Fixed = DevExpress.XtraGrid.Columns.FixedStyle.Left;
            this.gcFileAs.MinWidth = 100;
            this.gcFileAs.Name = "gcFileAs";
            this.gcFileAs.OptionsColumn.AllowEdit = false;
            this.gcFileAs.OptionsColumn.ReadOnly = true;
            this.gcFileAs.Visible = true;
            this.gcFileAs.VisibleIndex = 0;
            this.gcFileAs.Width = 273;
            // 
            // repositoryItemCheckEdit
            // 
            this.repositoryItemCheckEdit.AutoHeight = false;
            this.repositoryItemCheckEdit.FullFocusRect = true;
            this.repositoryItemCheckEdit.Name = "repositoryItemCheckEdit";
            this.repositoryItemCheckEdit.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.OnRepositoryItemCheckEditValueChanging);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(252, 283);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "OK";
            this.btnOK.Translate = "OK";
            this.btnOK.Click += new System.EventHandler(this.OnAcceptDialog);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(333, 283);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Translate = "Cancel";
            // 
            // btnDelete
            // 
            this.btnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnDelete.Enabled = false;
            this.btnDelete.Location = new System.Drawing.Point(12, 283);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(75, 23);
            this.btnDelete.TabIndex = 1;
            this.btnDelete.Text = "Delete";
            this.btnDelete.Translate = "Delete";
            this.btnDelete.Click += new System.EventHandler(this.OnDeleteLayout);
            // 
            // ModifyListOfFormLayouts
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(420, 318);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.gridControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(430, 350);
            this.Name = "ModifyListOfFormLayouts";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ModifyListOfFormLayouts";
            ((System.ComponentModel.ISupportInitialize)(this.gridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit)).EndInit();
            this.ResumeLayout(false);

        }

        #region Controls

        private IContainer components;
        private DevExpress.XtraGrid.GridControl gridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView;

        private Lang.PrintableLangButton btnOK;
        private DevExpress.XtraGrid.Columns.GridColumn gcFileAs;
        private Lang.PrintableLangButton btnCancel;
        private Lang.PrintableLangButton btnDelete;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit;
        #endregion
        /// <summary>
        /// Comparer for layouts
        /// </summary>
        private class LayoutItemsComparer : IComparer<LayoutItem>
        {
            public int Compare(LayoutItem x, LayoutItem y)
            {
                // System layouts sort first: x system and y not gives 0 - 1 = -1.
                if (x.IsSystem != y.IsSystem)
                    return Convert.ToInt32(y.IsSystem) - Convert.ToInt32(x.IsSystem);

                // Layouts of the same kind are ordered by FileAs under the current culture.
                return String.Compare(x.FileAs, y.FileAs, StringComparison.CurrentCulture);
            }
        }
    }
}
