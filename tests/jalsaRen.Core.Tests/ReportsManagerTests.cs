using System;
using System.Data;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using jalsaRen.Core.Data;
using jalsaRen.Core.Interfaces;
using Xunit;

namespace jalsaRen.Core.Tests
{
    public class ReportsManagerTests
    {
        /// <summary>
        /// A store whose first reports query fails (e.g. a timeout) and whose later queries return one report.
        /// </summary>
        private class FailingOnceStore : RealProxy
        {
            public int Calls;

            public FailingOnceStore() : base(typeof(IItemStore)) { }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                if (Calls++ == 0)
                {
                    return new ReturnMessage(new TimeoutException("Query timed out"), call);
                }
                var table = new DataTable();
                table.Columns.Add("ItemID", typeof(Guid));
                table.Columns.Add("Name", typeof(string));
                table.Columns.Add("FileAs", typeof(string));
                table.Rows.Add(Guid.NewGuid(), "Overview", "Companies overview");
                var result = new DataSet();
                result.Tables.Add(table);
                return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            }
        }

        [Fact]
        public void AfterAFailedReportsQueryTheNextRequestLoadsTheReports()
        {
            var store = (IItemStore)new FailingOnceStore().GetTransparentProxy();
            var folderName = "Folder" + Guid.NewGuid().ToString("N");

            Assert.Throws<TimeoutException>(() => new ReportsManager(store).GetAvailableReportsForModule(folderName));
            var reports = new ReportsManager(store).GetAvailableReportsForModule(folderName);

            Assert.Equal("Companies overview", Assert.Single(reports).FileAs);
        }
    }
}
