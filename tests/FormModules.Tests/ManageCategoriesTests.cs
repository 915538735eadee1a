using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Views.Grid;
using jalsaRen.Core.GUI.Dialogs;
using jalsaRen.Core.GUI.Interfaces;
using Xunit;

namespace FormModules.Tests
{
    /// <summary>The categories (Groups marked IsCategory) managed through an item form's Categorize menu.</summary>
    public class ManageCategoriesTests
    {
        private static readonly FormDriver Driver = FormDriver.Shared;

        /// <summary>
        /// New category of the Categorize menu opens the Groups module's form; its Save &amp; Close makes the named group a
        /// category on the server, related to the item (GROUP).
        /// </summary>
        [Fact]
        public void NewCategoryOfAnItemFormMakesACategoryRelatedToTheItem()
        {
            Guid company = Driver.SaveRecord("Companies", ("FileAs", "Gamma Ltd."), ("CompanyName", "Gamma Ltd."));
            IDataItemDetailForm form = Driver.Open("Companies", company);
            try
            {
                BarItem newCategory = CategorizeMenuItem(form, "MENU_ITEM_ADD_NEW_CATEGORY");
                Driver.Ui(newCategory.PerformClick);
                IDataItemDetailForm category = Driver.Ui(() => Application.OpenForms.OfType<IDataItemDetailForm>().Single(open => open.FolderName == "Groups"));

                Driver.Type(category, "GroupName", "Partners");
                Driver.Press(category, FormDriver.SaveAndClose);

                var saved = Driver.Load("Groups", Driver.Ui(() => category.ItemGuid));
                Assert.Equal(new object[] { "Partners", "Partners", true }, new[] { saved["GroupName"], saved["FileAs"], saved["IsCategory"] });
                Assert.True(Driver.WebStore.IsRelationPresent(saved.ItemGuid, company, "GROUP"));
            }
            finally
            {
                Driver.Ui(form.Close);
            }
        }

        /// <summary>
        /// Manage categories lists the seeded categories; a rename and the delete of the focused last row, staged in
        /// its grid, reach the server on OK.
        /// </summary>
        [Fact]
        public void ManageCategoriesOfAnItemFormRenamesAndDeletesCategories()
        {
            Guid customers = new Guid("8f3a2c71-6b4d-4d1e-b0a5-7e91c2d3f4a6"), suppliers = new Guid("c41b9e02-7a5f-4c3d-8e16-0d2f9b7a6e51");
            IDataItemDetailForm form = Driver.Open("Companies", Driver.SaveRecord("Companies", ("FileAs", "Alpha Ltd."), ("CompanyName", "Alpha Ltd.")));
            try
            {
                BarItem manage = CategorizeMenuItem(form, "MENU_ITEM_MANAGE_CATEGORIES");
                Assert.Equal(BarItemVisibility.Always, Driver.Ui(() => manage.Visibility));
                var dialog = SubFormModulesTests.ShowModal<jalsaRenManageCategoriesDialog>((Control)form, manage.PerformClick);
                var view = FormDriver.Field<GridView>(dialog, "gridView");
                Assert.Equal(new object[] { "Customers", "Suppliers" }, Driver.Ui(() => Enumerable.Range(0, view.RowCount).Select(row => view.GetRowCellValue(row, "NewCategoryName")).ToArray()));

                Driver.Ui(() =>
                {
                    view.FocusedRowHandle = 0;
                    view.ShowEditor();
                    view.ActiveEditor.Text = "Key customers";
                    view.CloseEditor();
                    view.FocusedRowHandle = 1;
                });
                SubFormModulesTests.Click(dialog, "btnDelete");
                SubFormModulesTests.Click(dialog, "btnOK");

                Assert.True(SubFormModulesTests.Eventually(() => !dialog.Visible));
                Assert.Equal("Key customers", Driver.Load("Groups", customers)["GroupName"]);
                Assert.Null(Driver.Load("Groups", suppliers));
            }
            finally
            {
                Driver.Ui(form.Close);
            }
        }

        /// <summary>The dialog that categorizes imported contacts keeps OK disabled when its background load failed, as there is nothing to save.</summary>
        [Fact]
        public void CategorizeContactsKeepsOkDisabledWhenTheLoadFailed()
        {
            var dialog = Driver.Ui(() => (CategorizeContacts)Activator.CreateInstance(typeof(CategorizeContacts), BindingFlags.Instance | BindingFlags.NonPublic,
                null, new object[] { new[] { Guid.NewGuid() }, Driver.Store }, null));
            try
            {
                var failed = new RunWorkerCompletedEventArgs(null, new InvalidOperationException("The contacts could not be loaded."), false);
                Driver.Ui(() => typeof(CategorizeContacts).GetMethod("dataLoader_RunWorkerCompleted", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dialog, new object[] { null, failed }));

                Assert.False(Driver.Ui(() => FormDriver.Field<Control>(dialog, "btnOK").Enabled));
            }
            finally
            {
                Driver.Ui(dialog.Dispose);
            }
        }

        /// <summary>The item of the form's Categorize menu with the given tag, once the menu has been popped up (which builds it).</summary>
        private static BarItem CategorizeMenuItem(IDataItemDetailForm form, string tag)
        {
            var menu = FormDriver.Field<PopupMenu>(form, "popupMenuCategorize");
            Driver.Ui(() => menu.ShowPopup(Point.Empty));
            Driver.Ui(menu.HidePopup);
            return Driver.Ui(() => menu.ItemLinks.Cast<BarItemLink>().Single(link => Equals(link.Item.Tag, tag)).Item);
        }
    }
}
