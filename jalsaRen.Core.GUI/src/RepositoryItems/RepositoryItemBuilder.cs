using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using jalsaRen.Core.Constants;
using jalsaRen.Core.Data;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Common.RepositoryItems;
using jalsaRen.Core.GUI.Common.RepositoryItems.EditorButtons;
using jalsaRen.Core.GUI.Data;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Licence.Enumerations;
using jalsaRen.Core.Xml.TableDefinition;

namespace jalsaRen.Core.GUI.RepositoryItems
{
    /// <summary>
    /// Builds the grid's in-cell editors from column definitions. Every factory that takes a grid
    /// registers the editor in that grid's RepositoryItems, and a null grid leaves the editor
    /// unregistered.
    /// </summary>
    public static class RepositoryItemBuilder
    {
        /// <summary>
        /// Pridava do gridu parametr pro editovani typu <seealso cref="ColumnType.Bool"/> ve <see cref="GridView"/>.
        /// </summary>
        /// <param name="columnDefinition">Definice sloupci.</param>
        /// <param name="grid">Pokud <see cref="GridControl"/> neni <see langword ="null" />,
        /// je vytvoreny prvek editoru pridan do <see cref="GridControl.RepositoryItems"/>.</param>
        /// <returns>Repozitorni prvek pro editovani <see cref="ColumnType.Bool"/>.</returns>
        public static RepositoryItemCheckEdit CreateRepositoryItemCheckEdit(TableColumn columnDefinition, GridControl grid = null)
        {
            // Graying is off, so the checkbox only shows checked or unchecked. A null value is
            // drawn as unchecked, not as indeterminate.
            var editor = new RepositoryItemCheckEdit
            {
                AllowGrayed = false, // Zaskrtavaci tlacitko nebude nikdy v Gray stavu, ale bude odrazet hodnoty ulozene v items
                NullStyle = StyleIndeterminate.Unchecked // Bude to nikdy nepouzivat, ale pro chranu by byla v tomto stavu neonecka
            };

            // A non-editable column gets a read-only checkbox with no hot-tracking, so hovering
            // over it gives no sign that it can be clicked.
            if (!columnDefinition.Editable)
            {
                editor.ReadOnly = true;
                editor.HotTrackWhenReadOnly = false;
            }

            if (grid != null)
            {
                AddNewRepositoryItem(grid, editor);
            }

            return editor;
        }

        /// <summary>
        /// Vytvari editacni komponentu pro sloupce nacitane jako <see cref="string"/>, <see cref="int"/>, <see cref="decimal"/>, <see cref="double"/> a <see cref="DateTime"/>.
        /// </summary>
        /// <param name="column">Definice sloupce.</param>
        /// <param name="grid">Pokud <see cref="GridControl"/> neni <see langword ="null" />,
        /// je vytvoreny prvek editoru pridan do <see cref="GridControl.RepositoryItems"/>.</param>
        /// <returns>Repozitorni prvek pro editovani vsech datovych typu.</returns>
        public static RepositoryItemTextEdit CreateRepositoryItemTextEdit(TableColumn column, IItemStore itemStore, GridControl grid = null)
        {
            // The shortcut-aware subclass lets the grid see key presses before the text editor
            // handles them.
            var editor = new ShortcutFixRepositoryItemTextEdit();
            switch (column.Type)
            {
                case ColumnType.String:
                    // The length limit is applied only to string columns. The other column types
                    // are bounded by their mask instead.
                    editor.MaxLength = column.MaxLength;

                    // U cisel se vzdy pouziva puvodni editacni maska
                    break;
                case ColumnType.Numeric:
                    editor.Mask.MaskType = MaskType.Numeric;
                    // An explicit EditMask wins. When it is null, the standard format for the
                    // column's Format is looked up from the item store.
                    editor.Mask.EditMask = column.EditMask ?? FormatHelper.GetStandardFormatString(itemStore, column.Format);
                    editor.DisplayFormat.FormatType = FormatType.Numeric;

                    // The display format string is set only for a standard format. Otherwise the
                    // default numeric display format is kept.
                    if (FormatHelper.IsStandard(column.Format))
                    {
                        // Nastavuje jenom jestli je format standardni or ne.
                        editor.DisplayFormat.FormatString = column.Format == "C" ? "N" : column.Format;
                    }

                    // Numeric cells cannot be cleared to null.
                    editor.AllowNullInput = DefaultBoolean.False;
                    break;
                default:
                    // Pouze pokud je definovana maska
                    if (!string.IsNullOrEmpty(column.EditMask))
                    {
                        // A RegEx mask is applied only when the column defines one. Without it,
                        // input is not restricted.
                        editor.Mask.MaskType = MaskType.RegEx;
                        editor.Mask.EditMask = column.EditMask;
                    }

                    // Nastavuje jenom format a typ stringu neni odpovedny za formulace stringu!!!
                    editor.DisplayFormat.FormatType = FormatType.Custom;
                    // Format is used as a custom display format string as it stands, including
                    // when it is null.
                    editor.DisplayFormat.FormatString = column.Format;

                    break;
            }

            // For encrypted columns, export writes the displayed text instead of the underlying
            // value.
            if (column.IsEncrypted)
            {
                editor.ExportMode = ExportMode.DisplayText;
            }

            if (grid != null)
            {
                AddNewRepositoryItem(grid, editor);
            }

            return editor;
        }

        /// <summary>
        /// Vytvari editacni komponentu pro sloupce nacitane typu <see cref="ColumnType.Html"/>
        /// </summary>
        /// <param name="column">Definice sloupce.</param>
        /// <param name="grid">Pokud <see cref="GridControl"/> neni <see langword ="null" />,
        /// je vytvoreny prvek editoru pridan do <see cref="GridControl.RepositoryItems"/>.</param>
        /// <returns>Repozitorni prvek pro editovani typu <see cref="ColumnType.Html"/>.</returns>
        public static RepositoryItemMemoEdit CreateRepositoryItemMemoEdit(TableColumn column, GridControl grid = null)
        {
            // One visible line keeps the memo editor at normal row height inside the grid.
            var editor = new ShortcutFixRepositoryItemMemoEdit { LinesCount = 1 };

            if (column.IsEncrypted)
            {
                editor.ExportMode = ExportMode.DisplayText;
            }

            if (grid != null)
            {
                AddNewRepositoryItem(grid, editor);
            }

            return editor;
        }

        /// <summary>
        ///   Vytvari komponentu pro editovani sloupce typu <see cref="ColumnType.DateTimeOffset"/></summary>
        /// <param name="column">definice sloupce</param>
        /// <param name="grid">  Pokud <see cref="GridControl"/> neni <see langword ="null" />,
        ///   je vytvoreny prvek editoru pridan do <see cref="GridControl.RepositoryItems"/>.</param>
        public static RepositoryItemDateEdit CreateRepositoryItemDateTimeOffsetEdit(TableColumn column, GridControl grid = null)
        {
            // The base date editor is already registered with the grid here, so the settings below
            // change that same registered instance.
            var editor = CreateRepositoryItemDateEdit(column, grid);
            // "G" shows the general date and long time, and the mask also serves as the display
            // format.
            editor.EditMask = "G";
            editor.UseMaskAsDisplayFormat = true;

            // Ulozeni se provede jako hodnota
            editor.ParseEditValue += (sender, args) =>
            {
                // Only a DateTime is converted. Other values, including null, fall through to
                // default parsing.
                if (args.Value is DateTime)
                {
                    // Handled must be set, or the editor keeps its own parsed DateTime instead of
                    // the replacement value.
                    args.Handled = true;

                    // Prevedeme na hodnotu
                    args.Value = new DateTimeOffset((DateTime)args.Value);
                }
            };

            return editor;
        }

        /// <summary>
        /// Vytvari komponentu pro editovani sloupce typu <see cref="ColumnType.DateTime"/>.
        /// </summary>
        /// <param name="column">Definice sloupce.</param>
        /// <param name="grid">Pokud <see cref="GridControl"/> neni <see langword ="null" />,
        /// je vytvoreny prvek editoru pridan do <see cref="GridControl.RepositoryItems"/>.</param>
        public static RepositoryItemDateEdit CreateRepositoryItemDateEdit(TableColumn column, GridControl grid = null)
        {
            var editor = new AutoSaveRepositoryItemDateEdit { VistaDisplayMode = DefaultBoolean.True, ShowWeekNumbers = true };

            // A time part is editable for every date-time type. Plain dates get only the calendar.
            if (column.Type == ColumnType.DateTime || column.Type == ColumnType.DateTimeOffset ||
                column.Type == ColumnType.DateTimeOffsetSimple)
            {
                editor.VistaEditTime = DefaultBoolean.True;
            }

            // DateTimeOffset columns take the Date range bounds, the same as Date columns. All
            // other types take the DateTime bounds.
            DateTimeDataType dateDataType = column.Type == ColumnType.Date || column.Type == ColumnType.DateTimeOffset ? DateTimeDataType.Date: DateTimeDataType.DateTime;
            editor.MinValue = Utility.GetMinimumDateTimeValue(dateDataType);
            editor.MaxValue = Utility.GetMaximumDateTimeValue(dateDataType);

            if (grid != null)
            {
                AddNewRepositoryItem(grid, editor);
            }

            return editor;
        }

        /// <summary>
        /// Vytvari editacni komponentu pro sloupce <see langword="enum"/>.
        /// </summary>
        /// <param name="grid">Pokud <see cref="GridControl"/> neni <see langword ="null" />,
        /// je vytvoreny prvek editoru pridan do <see cref="GridControl.RepositoryItems"/>.</param>
        /// <returns>Repozitorni prvek pro editovani sloupcu, ktere jsou <see langword="enum"/>.</returns>
        public static RepositoryItemLookUpEdit CreateRepositoryItemLookUpEdit(GridControl grid)
        {
            // Unlike the other factories, this one always expects a grid. AddNewRepositoryItem
            // simply skips a null grid.
            var editor = new AutoSaveRepositoryItemLookUpEdit();
            AddNewRepositoryItem(grid, editor);
            return editor;
        }

        /// <summary>
        /// Vytvari editacni komponentu pro sloupce typusici na data v db. 
        /// </summary>
        /// <param name="itemStore">Operacni <see cref="ILocalItemStore"/> nastaveni.</param>
        /// <param name="column">Typ dat sloupce.</param>
        /// <param name="grid">Pokud <see cref="GridControl"/> neni <see langword ="null" />,
        /// je vytvoreny prvek editoru pridan do <see cref="GridControl.RepositoryItems"/>.</param>
        /// <returns>Repozitorni prvek pro editovani sloupce, ktere jsou typovane na data v db.</returns>
        public static RepositoryItemGridLookUpEdit CreateRepositoryItemGridLookUpEdit(TableColumn column, ILocalItemStore itemStore, GridControl grid = null)
        {
            if (column == null)
            {
                throw new ArgumentNullException(nameof(column));
            }

            if (itemStore == null)
            {
                throw new ArgumentNullException(nameof(itemStore));
            }

            AutoSaveRepositoryItemGridLookUpEdit editor;
            // StateEn always gets the status-specific lookup. The type-based choice below does not
            // apply to it.
            if (column.ColumnName == "StateEn")
            {
                editor = new ItemStatusGridLookUpEditRepositoryItem(column, itemStore);
            }
            else
            {
                // Currency lookups and item-type enumerations are limited to the CurrencySettings
                // or ItemTypes functionality. Any other enum uses the plain auto-save lookup.
                var functionality = column.EnumType == "Currency"
                    ? Functionality.MultipleCurrencies
                    : Constants.EnumTypes.GetItemTypesCollection().Contains(column.EnumType) ? Functionality.ItemTypes : (Functionality?)null;
                editor = functionality != null ? new FunctionalityRestrictedGridLookUpEdit(functionality.Value) : new AutoSaveRepositoryItemGridLookUpEdit();
            }

            editor.AutoHeight = true;
            editor.NullText = string.Empty;
            // The popup width is fixed at 200 pixels.
            editor.PopupFormWidth = 200;     
            // The popup view is stripped down to a plain list: no headers, filtering, menus,
            // indicator or customization.
            editor.View.FocusRectStyle = DrawFocusRectStyle.None;
            editor.View.OptionsBehavior.AutoPopulateColumns = false;
            editor.View.OptionsCustomization.AllowColumnMoving = false;
            editor.View.OptionsCustomization.AllowColumnResizing = false;
            editor.View.OptionsCustomization.AllowFilter = false;
            editor.View.OptionsCustomization.AllowGroup = false;
            editor.View.OptionsCustomization.AllowRowSizing = false;
            editor.View.OptionsSelection.EnableAppearanceFocusedCell = false;
            editor.View.OptionsView.ShowAutoFilterRow = false;
            editor.View.OptionsView.ShowFooter = false;
            editor.View.OptionsView.ShowHorizontalLines = DefaultBoolean.False;
            editor.View.OptionsView.ShowIndicator = false;
            editor.View.OptionsView.ShowColumnHeaders = false;
            editor.View.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            editor.View.OptionsMenu.EnableColumnMenu = false;
            editor.View.OptionsMenu.EnableFooterMenu = false;
            editor.View.OptionsMenu.EnableGroupPanelMenu = false;
            editor.View.OptionsFilter.AllowFilterEditor = false;

            // Typing is disabled, so a value can only be picked from the popup.
            editor.TextEditStyle = TextEditStyles.DisableTextEditor;
            if (!IsFieldClearable(column))
            {
                var buttonToRemove = editor.Buttons.FirstOrDefault(x => x is ClearButton);
                if (buttonToRemove == null)
                {
                    // A non-clearable field relies on the editor having a ClearButton to remove.
                    // If it is missing, the editor type has changed and this fails loudly rather
                    // than leaving the field clearable.
                    throw new InvalidOperationException("Repository item Buttons collection should contains ClearButton.");
                }

                editor.Buttons.Remove(buttonToRemove);
            }

            string displayMember;
            string valueMember;
            // The helper decides which fields are displayed and stored. The popup columns below
            // are built from these names.
            var records = RepositoryItemsHelper.GetGridLookUpEditDataSource(itemStore, column, out displayMember, out valueMember);

            // Columns are added by hand because AutoPopulateColumns is off. Only the caption
            // column is visible, and it is sorted ascending.
            var captionColumn = editor.View.Columns.Add();
            captionColumn.Caption = column.Caption;
            captionColumn.FieldName = displayMember;
            captionColumn.Visible = true;
            captionColumn.SortOrder = DevExpress.Data.ColumnSortOrder.Ascending;
            // The value column is added without being made visible, so the popup shows only the
            // display column.
            editor.View.Columns.Add().FieldName = valueMember;

            editor.DisplayMember = displayMember;
            editor.ValueMember = valueMember;
            editor.DataSource = records;

            if (grid != null)
            {
                AddNewRepositoryItem(grid, editor);
            }

            return editor;
        }



        /// <summary>
        /// Vytvari editacni komponentu pro sloupce typusici na data v db. 
        /// </summary>
        /// <param name="tableColumn">Typ dat sloupce. Jedna se o pripojeny typ sloupce</param>
        /// <param name="itemStore">Operacni <see cref="IUserLicenseLocalItemStore"/> nastaveni.</param>
        /// <param name="folderName">Nazev slozky pro kterou se ma vytvorit relace</param>
        /// <returns>Repozitorni prvek pro editovani sloupce, ktere jsou typovane na data v db, ktera jsou cashovana v pameti. Toto reseni se pouziva vyznamne pro Outlookovske slozky, napr pro editaci OutlookEntryId u TskOutlookLinks</returns>
        public static RelationFieldRepositoryItemGridLookUpEdit CreateCachedRelationFieldGridLookupEditRepositoryItem(TableColumn tableColumn, IUserLicenseLocalItemStore itemStore, string folderName)
        {
            if (tableColumn == null)
            {
                throw new ArgumentNullException(nameof(tableColumn));
            }

            if (itemStore == null)
            {
                throw new ArgumentNullException(nameof(itemStore));
            }

            // The helper hands out disposable objects whose lifetime is tied to this editor. They
            // are released in the Disposed handler below.
            var datasource = RepositoryItemsHelper.GetCachedRelationDataSource(itemStore, folderName, tableColumn, out string displayMember, out string valueMember, out TableView currentView, out bool hasRelationTable, out UnboundOutlookItem unboundOutlookItem, out IDisposable[] disposableObjects);
            var editor = new RelationFieldRepositoryItemGridLookUpEdit(itemStore, tableColumn, folderName, currentView, unboundOutlookItem)
            {
                DataSource = datasource,
                DisplayMember = displayMember,
                ValueMember = valueMember
            };

            // The handler clears the reference after disposing, so a repeated Disposed event does
            // not dispose the objects twice.
            editor.Disposed += (sender,e) =>
            {
                if(disposableObjects.IsEmpty())
                {
                    return;
                }

                foreach(var disposableObject in disposableObjects)
                {
                    disposableObject.Dispose();
                }

                disposableObjects = null;
            };

            return editor;
        }

        /// <summary>
        /// Vytvari editacni komponentu pro sloupce typusici na data v db. 
        /// </summary>
        /// <param name="grid">Pokud <see cref="GridControl"/> neni <see langword ="null" />,
        /// je vytvoreny prvek editoru pridan do <see cref="GridControl.RepositoryItems"/>.</param>
        /// <returns>Repozitorni prvek pro editovani sloupce, ktere jsou typovane na data v db.</returns>
        public static RepositoryItemButtonEdit CreateRepositoryItemButtonEdit(GridControl grid)
        {
            var editor = new RepositoryItemButtonEdit();
            AddNewRepositoryItem(grid, editor);
            return editor;
        }

        /// <summary>
        /// Vytvari editacni komponentu pro sloupce typu <see cref="ColumnType.Picture"/>.
        /// </summary>
        /// <param name="grid">Pokud <see cref="GridControl"/> neni <see langword ="null" />,
        /// je vytvoreny prvek editoru pridan do <see cref="GridControl.RepositoryItems"/>.</param>
        /// <returns>Repozitorni prvek pro editovani sloupce typu <see cref="ColumnType.Picture"/>.</returns>
        public static RepositoryItemPictureEdit CreateRepositoryItemPictureEdit(GridControl grid)
        {
            var editor = new Common.Editors.Repository.RepositoryItemPictureEdit
            {
                PictureStoreMode = DevExpress.XtraEditors.Controls.PictureStoreMode.ByteArray,
                PictureInterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic,
                SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom,
                AllowFocused = false,
                ShowMenu = false,
                ReadOnly = true,
            };

            AddNewRepositoryItem(grid, editor);
            return editor;
        }

        /// <summary>
        /// Vytvari editacni komponentu pro sloupce s odkazem.
        /// </summary>
        /// <param name="grid">Pokud <see cref="GridControl"/> neni <see langword ="null" />,
        /// je vytvoreny prvek editoru pridan do <see cref="GridControl.RepositoryItems"/>.</param>
        /// <returns>Repozitorni prvek pro editovani sloupce s odkazem.</returns>
        public static Common.Editors.Repository.RepositoryItemHyperLinkEdit CreateRepositoryItemHyperLinkEdit(GridControl grid)
        {
            var editor = new Common.Editors.Repository.RepositoryItemHyperLinkEdit();
            AddNewRepositoryItem(grid, editor);
            return editor;
        }

        public static Common.Editors.Repository.RepositoryItemTextEditBase CreateRepositoryItemTextEditBase(GridControl grid)
        {
            var editor = new Common.Editors.Repository.RepositoryItemTextEditBase();
            AddNewRepositoryItem(grid, editor);
            return editor;
        }

        /// <summary>
        /// Vytvari editacni komponentu pro sloupce typusici na <b>multi-select</b> <see cref="TableColumn.EnumType"/> v db.
        /// </summary>
        /// <param name="tableColumn">Definice sloupce.</param>
        /// <param name="itemStore">Operacni <see cref="ILocalItemStore"/> nastaveni.</param>
        /// <param name="grid">Pokud <see cref="GridControl"/> neni <see langword ="null" />,
        /// je vytvoreny prvek editoru pridan do <see cref="GridControl.RepositoryItems"/>.</param>
        /// <returns>Repozitorni prvek pro editovani sloupce, ktere jsou <b>multi-select</b> <see langword="enum"/>.</returns>
        public static RepositoryItemCheckedComboBoxEdit CreateRepositoryItemMultiSelectComboBox(TableColumn tableColumn, ILocalItemStore itemStore, GridControl grid = null)
        {
            // An enumeration takes precedence over a related table. Items are plain strings from
            // the enumeration texts, and a null enumeration gives an empty list.
            if (!string.IsNullOrEmpty(tableColumn.EnumType))
            {
                var enumManager = new EnumerationsManager(itemStore);
                var enumeration = enumManager.LoadEnumeration(tableColumn.EnumType);

                return CreateRepositoryItemCheckedComboBox(enumeration?.Select(x => x.Text), grid);
            }

            // Related-table items are bound by ItemID and stored as a comma-separated list.
            if (!string.IsNullOrEmpty(tableColumn.RelatedTable))
            {
                string displayMember;
                var repositoryItem = new ClearableCheckedComboBoxEditRepositoryItem
                {
                    DataSource = RepositoryItemsHelper.GetMultiSelectComboBoxDataSource(itemStore, tableColumn, out displayMember),
                    DisplayMember = displayMember,
                    ValueMember = "ItemID",
                    SeparatorChar = ','
                };

                if (grid != null)
                {
                    AddNewRepositoryItem(grid, repositoryItem);
                }

                return repositoryItem;
            }

            // A column with neither EnumType nor RelatedTable cannot be built as a multi-select.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Vytvari editacni komponentu pro <see cref="KeyNames.Categories"/>
        /// </summary>
        /// <param name="itemStore">Operacni <see cref="IUserLicenseLocalItemStore"/> nastaveni pro pristup k databazi.</param>
        /// <param name="grid">Pokud <see cref="GridControl"/> neni <see langword ="null" />,
        /// je vytvoreny prvek editoru pridan do <see cref="GridControl.RepositoryItems"/>.</param>
        /// <returns>Repozitorni prvek pro editovani sloupce, ktere jsou <see langword="enum"/>.</returns>
        public static RepositoryItemCheckedComboBoxEdit CreateRepositoryItemCategoriesComboBox(IUserLicenseLocalItemStore itemStore, GridControl grid = null)
        {
            return CreateRepositoryItemCheckedComboBox(GetCategories(itemStore), grid);
        }

        private static RepositoryItemCheckedComboBoxEdit CreateRepositoryItemCheckedComboBox(IEnumerable<string> values, GridControl grid = null)
        {
            var repositoryItem = new ClearableCheckedComboBoxEditRepositoryItem { SeparatorChar = ',' };
            // A null or empty source leaves the list with no items.
            if (!values.IsEmpty())
            {
                foreach (var value in values)
                {
                    // Each item is added unchecked. The checked state comes from the cell value.
                    repositoryItem.Items.Add(value, false);
                }
            }

            if (grid != null)
            {
                AddNewRepositoryItem(grid, repositoryItem);
            }

            return repositoryItem;
        }

        private static void AddNewRepositoryItem(GridControl grid, RepositoryItem item)
        {
            if (grid == null)
            {
                return;
            }

            grid.RepositoryItems.Add(item);
        }

        /// <summary>
        /// These enum columns, along with TypeEn, may never be cleared.
        /// </summary>
        private static readonly string[] _irregularTypeColumnNames = { 
            "DocTypeEn", 
            "GoalTypeEn",
            "TitleEn", 
            "SalaryTypeEn", 
            "WorkReportEn" };

        /// <summary>
        /// Status, workflow-governed and type columns must always hold a value, so their clear
        /// button is removed.
        /// </summary>
        private static bool IsFieldClearable(TableColumn column)
        {
            if (column.ColumnName == "StateEn" || !string.IsNullOrEmpty(column.WorkflowParentType))
            {
                return false;
            }

            if (column.ColumnName == "TypeEn" || _irregularTypeColumnNames.Contains(column.ColumnName))
            {
                return false;
            }

            return true;
        }

        internal static IEnumerable<string> GetCategories(IUserLicenseLocalItemStore itemStore)
        {
            // The final argument is passed as false. The call gives the full category list,
            // unfiltered, from GetCategoriesList(null).
            var categoriesManager = new CategoriesManager(itemStore, PermissionsManager.Create(itemStore), false);
            foreach (var category in categoriesManager.GetCategoriesList(null))
            {
                // Only category names are yielded, lazily, so the store is read when the sequence
                // is enumerated.
                yield return category.Value.CategoryName;
            }
        }
    }
}
