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
    /// <summary>The price totals of a cart form (ZalteVel): typed by hand while the cart holds no goods; those of the lines that a
    /// bundle adds.</summary>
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

        /// <summary>A bundle whose product is both a regular and an irregular member adds, besides the bundle's own line,
        /// a line for each membership, each with its own quantity and its total.</summary>
        [Fact]
        public void ABundleWithAProductAsRegularAndIrregularMemberAddsALineForEachMembership()
        {
            Guid currency = new jalsaRen.Core.Data.Helpers.CurrencyExchangeRateHelper(Driver.Store, false).GetDefaultCurrencyIdentifier();
            Guid product = Driver.SaveRecord("Goods", ("FileAs", "Screw"), ("Code", "S-1"), ("SalePrice", 2m), ("SaleCurrencyEn", currency), ("PurchaseCurrencyEn", currency));
            Guid bundle = Driver.SaveRecord("Goods", ("FileAs", "Screw kit"), ("Code", "K-1"), ("SaleCurrencyEn", currency));
            Driver.SaveRecord("GoodsInSet", ("ParentGUID", bundle), ("ChildGUID", product), ("IncludeInCart", true), ("IsRegular", true), ("Quantity", 2m), ("Rank", 1));
            Driver.SaveRecord("GoodsInSet", ("ParentGUID", bundle), ("ChildGUID", product), ("IncludeInCart", true), ("IsRegular", false), ("Quantity", 3m), ("Rank", 2));
            IDataItemDetailForm form = Driver.Open("Carts", Driver.SaveRecord("Carts", ("FileAs", "Bundle")));
            try
            {
                var goods = Driver.Ui(() => DataImportTests.AllControls((Control)form).OfType<ZalteVel.ItemContainerWithInMemoryChildItems>().Single());
                var table = Driver.Ui(() => goods.InMemoryItemStore.ChildItems.Tables[0]);
                // The cache double answers the goods query with untyped columns: the key and the currency are typed as the cache's.
                Driver.Ui(() => table.Columns["ItemID"].DataType = table.Columns["SaleCurrencyEn"].DataType = typeof(Guid));
                var line = new jalsaRen.Core.Data.OutlookItem("GoodsInCart");
                line["FileAs"] = "Screw kit";
                line["Code"] = "K-1";
                line["Quantity"] = 1m;
                line["SaleCurrencyEn"] = currency;
                line["PurchaseCurrencyEn"] = currency;

                // The cart's add of the panel's line, for the bundle chosen in it.
                Assert.True(Driver.Ui(() => (bool)typeof(ZalteVel.ItemContainerWithInMemoryChildItems).GetMethod("AddItemToCart", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(goods, new object[] { line, (Guid?)bundle })));

                // The product's lines: its quantity in each membership and the price total of that quantity.
                var lines = Driver.Ui(() => table.Rows.Cast<DataRow>().Where(r => r.RowState != DataRowState.Deleted && (string)r["Code"] == "S-1")
                    .Select(r => (Convert.ToDecimal(r["Quantity"]), Convert.ToDecimal(r["PriceTotalExcludingVAT"]))).OrderBy(l => l.Item1).ToList());
                Assert.Equal(new[] { (2m, 4m), (3m, 6m) }, lines);
            }
            finally
            {
                Driver.Ui(() => ((Form)form).Dispose());
            }
        }
    }
}
