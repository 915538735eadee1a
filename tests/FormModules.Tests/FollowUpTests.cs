using System;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Office;
using jalsaRen.Core.OutlookAccess;
using jalsaRen.Core.OutlookAccess.Extensions;
using jalsaRen.Core.OutlookAccess.Interfaces;
using Xunit;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace FormModules.Tests
{
    /// <summary>
    /// The GTD bar's follow-up on tasks selected in Outlook (GtdBarControlsHelper.SetFollowUpOnItems),
    /// over the Outlook stand-in and the cache double.
    /// </summary>
    public class FollowUpTests
    {
        private static readonly FormDriver Driver = FormDriver.Shared;

        [Fact]
        public void FollowUpTodayOnANewOutlookTaskSetsItsDates()
        {
            var outlook = new Outlook.Application();
            var task = (Outlook.TaskItem)outlook.CreateItem(Outlook.OlItemType.olTaskItem);
            task.Subject = "Call back";
            task.Save();
            var application = new Application(outlook);
            var item = (IItemBase)application.GetWrapperObject(task);

            Driver.Ui(() => GtdBarControlsHelper.SetFollowUpOnItems(Driver.Store, new[] { item }, TaskFollowUpType.Today));

            var saved = Driver.Load("Tasks", item.GetDescriptor().ItemGuid.Value);
            Assert.Equal(DateTime.Now.Date, saved["DueDate"]);
        }
    }
}
