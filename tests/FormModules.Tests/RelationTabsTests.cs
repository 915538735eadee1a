using System;
using System.Data;
using System.Linq;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using jalsaRen.Core.GUI.Extensions;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI.SmartControls;
using Xunit;

namespace FormModules.Tests
{
    /// <summary>The relation tabs of item forms, opened through the form manager.</summary>
    public class RelationTabsTests
    {
        private static readonly FormDriver Driver = FormDriver.Shared;

        /// <summary>A company's form has the hub, its folders', carts, marketing and price-list tabs, every tab's grid builds, and
        /// the Carts tab lists the company's cart that the cache holds (its query over the cache's Relations).</summary>
        [Fact]
        public void ACompanyFormHasItsRelationTabsAndTheCartsTabListsTheCachedCart()
        {
            Guid id = Driver.SaveRecord("Companies", ("FileAs", "Tabbed Ltd."), ("CompanyName", "Tabbed Ltd."));
            FormDriver.Cache = (method, args) => args.FirstOrDefault() is string query && query.StartsWith("SELECT [Carts].") && query.Contains("Relations.ItemGUID1 = @ItemGUID")
                ? new DataSet { Tables = { new DataTable { Columns = { { "_ID", typeof(int) }, { "ItemID", typeof(Guid) }, "FileAs" }, Rows = { { 1, Guid.NewGuid(), "Spring order" } } } } } : null;
            IDataItemDetailForm form = Driver.Open("Companies", id);
            try
            {
                var pages = Driver.Ui(() => form.Controls.All(c => c is jalsaRenGridTabPageBase).Cast<jalsaRenGridTabPageBase>().ToList());
                Driver.Ui(() => pages.ForEach(page => page.DisplayData(false)));
                Assert.Equal("Hub Tasks Calendar Journal Documents Emails Work reports Carts Marketing Individual discounts", string.Join(" ", pages.Select(page => page.PageTitle)));
                var carts = (ColumnView)FormDriver.Field<GridControl>(FormDriver.Field<object>(pages[7], "dataGrid"), "dataGrid").MainView;
                Assert.Equal("1 Spring order", Driver.Ui(() => carts.RowCount + " " + carts.GetRowCellDisplayText(0, "FileAs")));
            }
            finally
            {
                FormDriver.Cache = null;
                Driver.Ui(form.Close);
            }
        }

        /// <summary>A new lead's form opens (its receive date, a date box, starts as today) with its tabs.</summary>
        [Fact]
        public void ANewLeadFormOpensWithTodayAsItsReceiveDate()
        {
            var form = Driver.Ui(() => Driver.Manager.NewDefaultFormByParent("Leads", false));
            try
            {
                Assert.Equal(DateTime.Today, Driver.Shown(form, "ReceiveDate"));
                Assert.Contains("Carts", Driver.Ui(() => form.Controls.All(c => c is jalsaRenGridTabPageBase).Cast<jalsaRenGridTabPageBase>().Select(page => page.PageTitle).ToList()));
            }
            finally
            {
                Driver.Ui(form.Close);
            }
        }
    }
}
