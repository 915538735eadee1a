using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Editors;
using jalsaRen.Core.GUI.DataImport;
using Xunit;

namespace FormModules.Tests
{
    /// <summary>The Import from Excel dialog's pages.</summary>
    public class DataImportTests
    {
        private static readonly FormDriver Driver = FormDriver.Shared;

        /// <summary>
        /// The columns-mapping page's field look-up (the editor its mapping grid makes of the column's look-up) drops down
        /// with the fields; its find box filters them, and the chosen row gives the look-up that field.
        /// </summary>
        [Fact]
        public void FieldLookUpOfTheColumnsMappingPageFiltersAndTakesAField()
        {
            var form = Driver.Ui(() => new Form());
            try
            {
                var lookup = Driver.Ui(() =>
                {
                    // The page's field look-up with the fields as the page gives it them (InitializeFieldRepositoryItem); the page
                    // itself stops before that here: its sheet is read through Windows' ACE driver (Mono's OleDb is not implemented).
                    var item = (RepositoryItemSearchLookUpEdit)Activator.CreateInstance(typeof(DataImportDialog).Assembly.GetType("jalsaRen.Core.GUI.DataImport.Controls.ChangeEventSuppressingRepositoryItemGridLookUpEdit"), true);
                    var fields = new DataTable();
                    fields.Columns.Add("InternalName");
                    fields.Columns.Add("DisplayName");
                    fields.Rows.Add("CompanyName", "Company name");
                    fields.Rows.Add("Note", "Note");
                    item.DataSource = fields;
                    item.ValueMember = "InternalName";
                    item.DisplayMember = "DisplayName";
                    // The grid's in-place editor: the item's editor with the item's settings.
                    var edit = (SearchLookUpEdit)item.CreateEditor();
                    edit.Properties.Assign(item);
                    form.Controls.Add(edit);
                    form.Show();
                    edit.ShowPopup();
                    return edit;
                });

                Driver.Ui(() =>
                {
                    var popup = lookup.PopupForm.Controls.OfType<SearchEditLookUpPopup>().Single();
                    popup.lc.GetControlByName("teFind").Text = "comp";
                    var grid = (DataGridView)popup.lciGrid.Control;
                    Assert.Equal(new[] { "Company name" }, grid.Rows.Cast<DataGridViewRow>().Select(row => row.Cells[0].Value));
                    grid.CurrentCell = grid.Rows[0].Cells[0];
                    typeof(DataGridView).GetMethod("OnCellClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(grid, new object[] { new DataGridViewCellEventArgs(0, 0) });
                });
                Assert.Equal("CompanyName", Driver.Ui(() => lookup.EditValue));
            }
            finally
            {
                Driver.Ui(form.Dispose);
            }
        }
    }
}
