using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Enums;
using jalsaRen.Core.GUI.Interfaces;
using Xunit;

namespace FormModules.Tests
{
    /// <summary>The price totals of a cart form (ZalteVel): typed by hand while the cart holds no goods.</summary>
    public class CartPriceTotalsTests
    {
        private static readonly FormDriver Driver = FormDriver.Shared;

        /// <summary>Goods added to an editable cart make its price total read-only; once every goods row is removed again,
        /// the total can be typed again as before.</summary>
        [Fact]
        public void PriceTotalOfACartIsEditableAgainOnceItsGoodsAreRemoved()
        {
            Guid row = Driver.SaveRecord("GoodsInCart", ("FileAs", "Widget"), ("Code", "W-1"));
            IDataItemDetailForm form = Driver.Open("Carts", Driver.SaveRecord("Carts", ("FileAs", "Totals")));
            try
            {
                var goods = Driver.Ui(() => DataImportTests.AllControls((Control)form).OfType<ZalteVel.ItemContainerWithInMemoryChildItems>().Single());
                var table = Driver.Ui(() => goods.InMemoryItemStore.ChildItems.Tables[0]);
                // The cache double answers the goods query with untyped columns: the key is typed as the cache's.
                Driver.Ui(() => table.Columns["ItemID"].DataType = typeof(Guid));
                var total = Driver.Ui(() => FormDriver.Field<jalsaRenCurrencyBox>(form, "nbPriceTotal"));
                var editable = Driver.Ui(() => total.ReadOnly);
                Assert.NotEqual(CurrencyBoxReadOnlyType.Whole, editable);

                GridView view = Driver.Ui(() => goods.DataGrid.GridView);
                Driver.Ui(() => FormDriver.Field<ClipboardRowPastingEventHandler>(view, "ClipboardRowPasting")(view, new ClipboardRowPastingEventArgs(new object[] { row })));
                Assert.Equal(CurrencyBoxReadOnlyType.Whole, Driver.Ui(() => total.ReadOnly));

                // The cart's Remove of the row: out of the store, then the container's removal handling.
                Driver.Ui(() =>
                {
                    Guid added = (Guid)table.Rows.Cast<DataRow>().Single(r => r.RowState != DataRowState.Deleted)["ItemID"];
                    goods.InMemoryItemStore.DeleteItem(added, "GoodsInCart");
                    typeof(ZalteVel.ItemContainerWithInMemoryChildItems).GetMethod("OnGoodsInCartItemRemoved", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(goods, new object[] { added });
                });

                Assert.Equal(editable, Driver.Ui(() => total.ReadOnly));
            }
            finally
            {
                Driver.Ui(() => ((Form)form).Dispose());
            }
        }
    }
}
