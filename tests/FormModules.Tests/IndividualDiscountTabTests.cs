using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Extensions;
using jalsaRen.Core.GUI.Grid;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI.SmartControls;
using SoldaTia;
using Xunit;

namespace FormModules.Tests
{
    /// <summary>The Individual discounts tab of a goods form (SoldaTia's price list).</summary>
    public class IndividualDiscountTabTests
    {
        private static readonly FormDriver Driver = FormDriver.Shared;

        /// <summary>A double-click on the tab's company row opens the individual-discount dialog for that company and the goods: the
        /// cache answers the tab's query with the columns that it selects.</summary>
        [Fact]
        public void DoubleClickOnAGoodsFormsIndividualDiscountRowOpensTheDialog()
        {
            Guid goods = Driver.SaveRecord("Goods", ("FileAs", "Drill"), ("SalePrice", 200m));
            Guid company = Driver.SaveRecord("Companies", ("FileAs", "Buyer Ltd."), ("CompanyName", "Buyer Ltd."));
            var row = new (string Name, object Value)[] { ("_ID", 1L), ("FileAs", "Buyer Ltd."), ("ItemID", company), ("Goods_ItemID", goods), ("ItemVersion", 1), ("OwnerGUID", Driver.WebStore.UserGuid) };
            FormDriver.Cache = (method, args) =>
            {
                if (method == "SearchItemsIdentifiers" && Equals(args[1], "IndividualDiscounts"))
                {
                    // The pair has no discount in the cache yet.
                    return new jalsaRen.Core.Data.ItemVersion[0];
                }

                if (!(args.FirstOrDefault() is string query && query.StartsWith("SELECT DISTINCT [Companies].[_ID]") && query.Contains("JOIN IndividualDiscounts")))
                {
                    return null;
                }

                // The row in the columns that the query selects, as the cache gives it (those the cache has no value for empty).
                var table = new DataTable();
                foreach (string column in FormDriver.SelectedColumns(query))
                {
                    table.Columns.Add(column, row.FirstOrDefault(c => c.Name == column).Value?.GetType() ?? typeof(string));
                }

                table.Rows.Add(table.Columns.Cast<DataColumn>().Select(column => row.FirstOrDefault(c => c.Name == column.ColumnName).Value ?? DBNull.Value).ToArray());
                return new DataSet { Tables = { table } };
            };
            IDataItemDetailForm form = Driver.Open("Goods", goods);
            IndividualDiscountDialog dialog = null;
            try
            {
                var view = Driver.Ui(() =>
                {
                    var tab = form.Controls.All(c => c is jalsaRenGridTabPage p && p.Relation.TableName == "IndividualDiscounts").Cast<jalsaRenGridTabPage>().Single();
                    tab.TabControl.SelectedTabPage = tab;
                    tab.DisplayData(false);
                    return FormDriver.Field<GridView>(FormDriver.Field<jalsaRenRelationDataGrid>(tab, "dataGrid"), "gridView");
                });
                Assert.True(SubFormModulesTests.Eventually(() => view.RowCount == 1));
                var cell = Driver.Ui(() => { var grid = (DataGridView)view.GridControl.Controls[0]; Application.DoEvents(); return DataImportTests.CellOnScreen(grid, grid.Columns.Cast<DataGridViewColumn>().First(c => c.Visible).Index, 0); });
                DataImportTests.Xdotool($"mousemove --sync {cell.X} {cell.Y} click --repeat 2 1");
                Assert.True(SubFormModulesTests.Eventually(() => (dialog = Application.OpenForms.OfType<IndividualDiscountDialog>().FirstOrDefault())?.Visible == true), string.Join(" | ", Driver.Messages));

                Assert.Equal((company, goods), Driver.Ui(() => (dialog.DataItem.GetGuid("Companies_INDIVIDUALDISCOUNT").Value, dialog.DataItem.GetGuid("Goods_INDIVIDUALDISCOUNT").Value)));
            }
            finally
            {
                FormDriver.Cache = null;
                // The dialog is shown from the grid's double-click, which ends (the dialog disposed) before the form closes.
                Driver.Ui(() => dialog?.Close());
                SubFormModulesTests.Eventually(() => dialog?.IsDisposed != false);
                Driver.Ui(form.Close);
            }
        }
    }
}
