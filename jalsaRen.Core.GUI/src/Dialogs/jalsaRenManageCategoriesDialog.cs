/*
 * Shows the item store's categories in a grid where the user can rename them in place or mark them
 * deleted, and writes those changes to the store only when OK is clicked. LoadCategories wraps
 * each category in an EditableCategoryItem, which keeps the stored name next to an editable copy
 * and a Deleted flag; this array is the grid's data source and is what SaveChanges and
 * OnFormClosing read. Editing, the context menu, the Delete key and the Delete button each check
 * permissions on the focused or selected row first. ValidatingEditor rejects empty or
 * already-stored names, and a user close without an OK result asks for confirmation while changes
 * are pending.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.Grid;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Common.Dialogs;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Permissions;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Extensions;
using ModulePermission = jalsaRen.Core.Data.Permissions.ModulePermission;


namespace jalsaRen.Core.GUI.Dialogs
{
    public partial class jalsaRenManageCategoriesDialog : jalsaRenDialog
    {
        /// <summary>
        /// Each tag identifies a menu item in the shared popup and click handlers, and is also
        /// passed as the icon name when the menu is built.
        /// </summary>
        const string EDIT_CONTEXT_MENU_ITEM_TAG = "Edit";
        const string DELETE_CONTEXT_MENU_ITEM_TAG = "Delete";

        readonly ILocalItemStore itemStore;
        readonly CategoriesManager categoriesManager;
        readonly PermissionsManager permissionsManager;
        GridViewMenu categoriesContextMenu;
        /// <summary>
        /// Stays null until OnLoad runs, so SaveChanges and OnFormClosing depend on the dialog
        /// having loaded.
        /// </summary>
        EditableCategoryItem[] categories = null;

        /// <summary>
        /// Builds only the controls: no store or managers are set and Load is not hooked, so the
        /// categories array stays null.
        /// </summary>
        public jalsaRenManageCategoriesDialog()
        {
            InitializeComponent();
        }

        public jalsaRenManageCategoriesDialog(IUserLicenseLocalItemStore itemStore)
            : this()
        {
            if (itemStore == null)
                throw new ArgumentNullException(nameof(itemStore));

            this.itemStore = itemStore;

            // Created before the CategoriesManager because that constructor takes it.
            this.permissionsManager = PermissionsManager.Create(itemStore);
            this.categoriesManager = new CategoriesManager(itemStore, this.permissionsManager, false);

            this.gcCategoryName.Caption = this.GetResourceString("CategoryName");

            this.Load += OnLoad;
        }

        public override string GetWindowTitle()
        {
            return ResourceManager.GetResourceString("MENU_ITEM_MANAGE_CATEGORIES");
        }

        protected override Icon GetWindowIcon()
        {
            return jalsaRen.Resources.ResourceManager.Instance.GetIcon("Groups");
        }


        void LoadCategories()
        {
            // Each wrapper starts with NewCategoryName equal to CategoryName, so an untouched row
            // counts as unchanged.
            this.categories = this.categoriesManager.GetCategoriesList()
                .Values
                .Select(x => new EditableCategoryItem(x))
                .ToArray();

            this.gridControl.DataSource = this.categories;
            // Produces "[Deleted] <> true", so flagged rows drop out of view but stay in the array
            // for SaveChanges to delete.
            this.gridView.ActiveFilterString = string.Format("[{0}] <> true", nameof(EditableCategoryItem.Deleted));
        }

        void SaveChanges()
        {
            // string.Equals compares ordinally, so renaming "Work" to "work" counts as a change. A
            // row that is both renamed and deleted is only deleted.
            foreach (EditableCategoryItem category in this.categories.Where(x => x.Deleted || (!string.Equals(x.NewCategoryName, x.CategoryName))))
            {
                if (category.Deleted)
                {
                    this.itemStore.DeleteItemWithRelations(category);
                } 
                else
                {
                    OutlookItem item = this.itemStore.LoadItem(category);
                    // FileAs is the column that the duplicate check in OnGridViewValidatingEditor
                    // queries, so both fields get the new name.
                    item["GroupName"] = item["FileAs"] = category.NewCategoryName;

                    this.itemStore.SaveItem(item);
                }
            }
        }

        /// <summary>
        /// Called lazily, at most once, from OnGridViewPopupMenuShowing; BeforePopup re-evaluates
        /// which items are enabled each time the menu is reused.
        /// </summary>
        GridViewMenu CreateContextMenu()
        {
            GridViewMenu menu = new GridViewMenu(this.gridView);
            menu.BeforePopup += OnContextMenuBeforePopup;

            DevExpress.Utils.Menu.DXMenuItem editMenuItem = new DevExpress.Utils.Menu.DXMenuItem(this.GetResourceString("ChangeCategoryName"), OnContextMenuItemClick)
            {
                Tag = EDIT_CONTEXT_MENU_ITEM_TAG
            };
            editMenuItem.Image = jalsaRen.Resources.ResourceManager.Instance.GetIconAsBitmap(EDIT_CONTEXT_MENU_ITEM_TAG, jalsaRen.Resources.IconSizes.Size16);
            menu.Items.Add(editMenuItem);

            DevExpress.Utils.Menu.DXMenuItem deleteMenuItem = new DevExpress.Utils.Menu.DXMenuItem(this.GetResourceString("DeleteCategory"), OnContextMenuItemClick)
            {
                Tag = DELETE_CONTEXT_MENU_ITEM_TAG
            };
            deleteMenuItem.Image = jalsaRen.Resources.ResourceManager.Instance.GetIconAsBitmap(DELETE_CONTEXT_MENU_ITEM_TAG, jalsaRen.Resources.IconSizes.Size16);
            menu.Items.Add(deleteMenuItem);

            return menu;
        }


        Guid? GetFocusedCategoryItemIdentifier()
        {
            if (this.gridView.IsDataRow(this.gridView.FocusedRowHandle))
                return (this.gridView.GetFocusedRow() as EditableCategoryItem)?.ItemGuid;
            return null;
        }

        bool IsFocusedCategoryEditable()
        {
            if (!this.gridView.IsDataRow(this.gridView.FocusedRowHandle))
                return false;

            EditableCategoryItem item = (EditableCategoryItem)this.gridView.GetRow(this.gridView.FocusedRowHandle);
            return this.permissionsManager.RequestModulePermission(ModulePermission.Edit, item);
        }

        /// <summary>
        /// A null handle means the focused row; FocusedRowChanged and the delete loop pass explicit
        /// handles.
        /// </summary>
        bool IsCategoryRemoveable(int? rowHandle = default)
        {
            if (!this.gridView.IsDataRow(rowHandle.GetValueOrDefault(this.gridView.FocusedRowHandle)))
                return false;

            EditableCategoryItem category = (EditableCategoryItem)this.gridView.GetRow(rowHandle.GetValueOrDefault(this.gridView.FocusedRowHandle));
            return this.permissionsManager.RequestModulePermission(ModulePermission.Delete, category);
        }

        void OnLoad(object sender, System.EventArgs e)
        {
            LoadCategories();
        }

        void OnGridViewShowingEditor(object sender, CancelEventArgs e)
        {
            // Blocks in-place editing when focus is off a data row or Edit permission is refused.
            e.Cancel = !IsFocusedCategoryEditable();
        }

        void OnGridViewValidatingEditor(object sender, BaseContainerValidateEditorEventArgs e)
        {
            // Only null or "" are rejected here; a whitespace-only name reaches the duplicate
            // check.
            if (string.IsNullOrEmpty((string)e.Value))
            {
                e.Valid = false;
                e.ErrorText = this.GetResourceString("CategoryNameCannotBeEmpty");
                return;
            }

            // Excluding the edited row's own GUID means keeping or re-entering its current stored
            // name does not count as a duplicate.
            DbQueryParameter[] parameters = new DbQueryParameter[]
            {
                new DbQueryParameter("@ItemGUID", GetFocusedCategoryItemIdentifier()),
                new DbQueryParameter("@Value", e.Value)
            };
            if (this.itemStore.CountItems($"{this.itemStore.GetPrimaryKeyColumnName()} <> @ItemGUID AND [FileAs] = @Value", "Groups", parameters) == 0)
                return;

            e.Valid = false;
            e.ErrorText = this.GetResourceString("CategoryAlreadyExists");
        }

        void OnGridViewFocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            // Uses the new handle from the event arguments, so the button state follows the row
            // just focused.
            this.btnDelete.Enabled = IsCategoryRemoveable(e.FocusedRowHandle);
        }

        void OnGridViewKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Delete:
                    // Routes the key through the button so the same selection and permission
                    // checks apply.
                    if (this.btnDelete.Enabled)
                        this.btnDelete.PerformClick();
                    break;
            }
        }

        void OnGridViewPopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            switch (e.MenuType)
            {
                case GridMenuType.Row:
                case GridMenuType.User:
                    // Outside a data cell e.Menu is left as the grid supplied it.
                    if (e.HitInfo.InRowCell && e.HitInfo.InDataRow)
                        e.Menu = this.categoriesContextMenu ?? (this.categoriesContextMenu = CreateContextMenu());
                    break;
            }
        }

        void OnContextMenuBeforePopup(object sender, System.EventArgs e)
        {
            GridViewMenu menu = sender as GridViewMenu;
            if (menu == null)
                return;

            foreach (DevExpress.Utils.Menu.DXMenuItem menuItem in menu.Items)
            {
                string tag = menuItem.Tag as string;
                if (tag == null)
                    continue;

                switch (tag)
                {
                    case EDIT_CONTEXT_MENU_ITEM_TAG:
                        menuItem.Enabled = IsFocusedCategoryEditable();
                        break;
                    case DELETE_CONTEXT_MENU_ITEM_TAG:
                        menuItem.Enabled = IsCategoryRemoveable();
                        break;
                }
            }
        }

        void OnContextMenuItemClick(object sender, System.EventArgs e)
        {
            DevExpress.Utils.Menu.DXMenuItem menuItem = sender as DevExpress.Utils.Menu.DXMenuItem;
            if (menuItem == null)
                return;

            string tag = menuItem.Tag as string;
            if (tag == null)
                return;

            switch (tag)
            {
                case EDIT_CONTEXT_MENU_ITEM_TAG:
                    // Opens the in-place editor on the focused cell and selects its text, so
                    // typing replaces the whole name.
                    this.gridView.ShowEditor();
                    this.gridView.ActiveEditor.SelectAll();
                    break;
                case DELETE_CONTEXT_MENU_ITEM_TAG:
                    // Delete goes through the button handler, so selection and permission checks
                    // are shared.
                    this.btnDelete.PerformClick();
                    break;
            }
        }


        void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.gridView.ActiveEditor != null)
            {
                // PostEditor commits the editor value, which runs ValidatingEditor; a non-empty
                // ErrorText means the name was rejected, so closing is cancelled and the user can
                // correct it.
                this.gridView.PostEditor();
                if (!string.IsNullOrEmpty(this.gridView.ActiveEditor.ErrorText))
                {
                    e.Cancel = true;
                    return;
                }
            }

            // A Yes answer lets the close go ahead and discards the edits; any other answer keeps
            // the dialog open.
            if (e.CloseReason == CloseReason.UserClosing && this.DialogResult != DialogResult.OK)
            {
                if (this.categories.Any(x => x.Deleted || (!string.Equals(x.NewCategoryName, x.CategoryName))))
                {
                    var result = MessageBoxHelper.Ask(this.GetResourceString("ChangesNotSavedNotification"), MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    if (result == DialogResult.Yes)
                        return;
                    e.Cancel = true;
                }
            }
        }

        void OnOkButtonClick(object sender, System.EventArgs e)
        {
            // The button's DialogResult makes the form's result OK, so the unsaved-changes prompt
            // in OnFormClosing is skipped after this save.
            SaveChanges();
        }

        void OnCancelButtonClick(object sender, System.EventArgs e)
        {

        }

        void OnDeleteButtonClick(object sender, System.EventArgs e)
        {
            // BeginDataUpdate holds back grid refresh while flags change; EndDataUpdate in finally
            // refreshes the grid so the filter hides flagged rows even if a cast throws.
            this.gridView.BeginDataUpdate();
            try
            {
                var selectedItems = this.gridView.GetSelectedRows();
                foreach (var rowIdentifier in selectedItems)
                {
                    // Rows the user may not delete are skipped silently while the others are still
                    // flagged.
                    if (!IsCategoryRemoveable(rowIdentifier))
                        continue;
                    EditableCategoryItem item = (EditableCategoryItem)this.gridView.GetRow(rowIdentifier);
                    item.Deleted = true;
                }
            }
            finally
            {
                this.gridView.EndDataUpdate();
            }
        }
    }

    /// <summary>
    /// Adds in-dialog edit state on top of CategoryItem: the inherited CategoryName keeps the
    /// stored name for change detection, while the grid edits NewCategoryName and filters on
    /// Deleted.
    /// </summary>
    class EditableCategoryItem : CategoryItem
    {
        public EditableCategoryItem(CategoryItem categoryItem)
            : base(categoryItem.ItemGuid, categoryItem.OwnerGuid, categoryItem.CategoryName, categoryItem.IsCategory, categoryItem.IsOutlookCategory)
        {
            this.NewCategoryName = this.CategoryName;
        }

        public bool Deleted { get; set; }

        public string NewCategoryName { get; set; }
    }
}
