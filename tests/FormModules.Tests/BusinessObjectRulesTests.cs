using System;
using System.Data;
using jalsaRen.Core.Data;
using jalsaRen.Core.GUI.Data.BusinessObjects;
using jalsaRen.Core.GUI.Interfaces;
using Xunit;

namespace FormModules.Tests
{
    /// <summary>
    /// The rules that the business objects of the item forms apply to their records, over the server stand-in's store.
    /// </summary>
    public class BusinessObjectRulesTests
    {
        private static readonly FormDriver Driver = FormDriver.Shared;

        /// <summary>A campaign whose type is not chosen yet takes a workflow state on its form.</summary>
        [Fact]
        public void ACampaignWithoutATypeTakesAWorkflowState()
        {
            Guid id = Driver.SaveRecord("Marketing", ("FileAs", "Campaign without a type"));
            IDataItemDetailForm form = Driver.Open("Marketing", id);
            try
            {
                Guid state = Guid.NewGuid();
                Driver.Ui(() => form.DataItem["StateEn"] = state);

                Assert.Equal(state, Driver.Ui(() => form.DataItem["StateEn"]));
            }
            finally
            {
                Driver.Ui(form.Close);
            }
        }

        /// <summary>
        /// A work report of a user with an hourly rate, related to a project without a currency, passes the save's rate
        /// conversion: the rate in the project's currency is left empty.
        /// </summary>
        [Fact]
        public void AWorkReportOfAProjectWithoutACurrencySaves()
        {
            DateTime day = DateTime.Today;
            Guid project = Driver.SaveRecord("Projects", ("FileAs", "Project without a currency"), ("ProjectName", "Project without a currency"));
            Guid id = Driver.SaveRecord("WorkReports", ("FileAs", "Planning"), ("Subject", "Planning"), ("Date", day), ("FromTime", day.AddHours(8)), ("ToTime", day.AddHours(10)));
            Guid currency = Guid.NewGuid();
            var rates = new DataSet();
            DataTable rate = rates.Tables.Add();
            rate.Columns.Add("Rate", typeof(decimal));
            rate.Columns.Add("CurrencyEn", typeof(Guid));
            rate.Rows.Add(100m, currency);
            // The user's salary gives the rate in the default currency.
            FormDriver.Cache = (method, args) =>
                method == "ExecuteProcedure" && (string)args[0] == "jalsaRenSPLocal_GetHourlyRate" ? rates
                : method == "ExecuteScalarValuedFunction" && (string)args[0] == "GetDefaultCurrencyIdentifier" ? (object)currency
                : null;
            try
            {
                var report = new WorkReportBusinessObject(id, Driver.Store);
                report.LoadFromDatabaseAndInitialize();
                report.SingleRelatedItemIdentificatorObtaining += (sender, e) =>
                    e.Output = e.Argument == "PERSON" ? new ItemIdentificator(Driver.WebStore.UserGuid, "Users") : new ItemIdentificator(project, "Projects");

                Assert.True(report.OnBeforeSave());
                Assert.Equal(100m, report["RateDefaultCurrency"]);
                Assert.Null(report["RateParentCurrency"]);
            }
            finally
            {
                FormDriver.Cache = null;
            }
        }
    }
}
