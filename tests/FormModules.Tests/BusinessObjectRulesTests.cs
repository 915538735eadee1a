using System;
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
    }
}
