using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using EFMarketing;
using jalsaRen.Core.Data;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Xml.TableDefinition;
using Xunit;

namespace FormModules.Tests
{
    /// <summary>The count of campaigns on a contact's Marketing tab and of carts on a goods item's tab.</summary>
    public class MarketingRelatedCountTests
    {
        /// <summary>Answers the parent form's store, id and folder, and the store's queries (keeping the last one).</summary>
        private sealed class Double : RealProxy
        {
            public string Query;
            private readonly Func<object> store;

            public Double(Type type, Func<object> store) : base(type) { this.store = store; }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                object result = null;
                switch (call.MethodName)
                {
                    case "get_ItemStore": result = store(); break;
                    case "get_ItemGuid": result = Guid.NewGuid(); break;
                    case "get_FolderName": result = "Contacts"; break;
                    case "GetObjectTypes":
                        var types = new DataTable { Columns = { { "ObjectTypeID", typeof(byte) }, "FolderName" } };
                        foreach (string flag in new[] { "Categorizable", "Customizable", "IsModule", "PrivateItemsEnabled", "Active", "GDPR", "GDPRHistory", "TrackHistory", "Linkable", "SupportsWorkflow" })
                            types.Columns.Add(flag, typeof(bool)).DefaultValue = false;
                        result = new[] { new ObjectTypeItem(types.Rows.Add((byte)1, "Companies")) };
                        break;
                    case "SearchItemsIntoDataSet":
                        Query = (string)call.Args[0];
                        result = new DataSet { Tables = { new DataTable { Columns = { { "Count", typeof(int) } }, Rows = { { 0 } } } } };
                        break;
                }

                return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            }
        }

        /// <summary>The view's filter on a related column narrows the count as it narrows the listed campaigns (or carts of goods).</summary>
        [Theory]
        [InlineData(typeof(EFMarketingModule), "MarketingView")]
        [InlineData(typeof(ZalteVel.ZalteVelModule), "CartsCompaniesView")]
        public void TheCountKeepsTheFilterOfTheViewsRelatedColumn(Type module, string viewName)
        {
            var store = new Double(typeof(IUserLicenseLocalItemStore), null);
            var parent = new Double(typeof(IRelationGridParent), store.GetTransparentProxy);
            var view = new TableView { Name = viewName };
            view.AddColumn(new TableColumn { ColumnName = "Company", Type = ColumnType.ctRelation, RelatedTable = "Companies", RelatedTableFilter = "Companies.Active = 1" });
            view.DatabaseColumns = new[] { "Company" };

            try
            {
                ((IFormModule)Activator.CreateInstance(module)).GetSupportForFunctionality("GetRelatedRecordsCount", new Hashtable { { "ParentOutlookForm", parent.GetTransparentProxy() }, { "TableView", view } });
            }
            finally
            {
                // The folders cached from this store are dropped; the next store asked fills the cache again.
                ObjectTypeItem.PurgeCache();
            }

            Assert.Contains("AND (RelatedTable0.Active = 1", store.Query);
        }
    }
}
