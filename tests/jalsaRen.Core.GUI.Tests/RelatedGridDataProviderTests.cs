using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using jalsaRen.Core.Data;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Xml.Base;
using jalsaRen.Core.Xml.TableDefinition;
using Xunit;

namespace jalsaRen.Core.GUI.Tests
{
	public class RelatedGridDataProviderTests
	{
		/// <summary>
		/// A local store that keeps the query it is asked and answers with a count of related items.
		/// </summary>
		private class CountingStore : RealProxy
		{
			public string Query;
			public List<DbQueryParameter> Parameters;

			public CountingStore() : base(typeof(ILocalItemStore)) { }

			public override IMessage Invoke(IMessage msg)
			{
				var call = (IMethodCallMessage)msg;
				Query = (string)call.Args[0];
				Parameters = ((IEnumerable<DbQueryParameter>)call.Args[1]).ToList();
				var table = new DataTable();
				table.Columns.Add("Count", typeof(int));
				table.Rows.Add(4);
				var result = new DataSet();
				result.Tables.Add(table);
				return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
			}
		}

		/// <summary>
		/// The relation grid's rows count: items related to the grid's parent item, from the relation's
		/// table, under the grid's own filter when the relation has one.
		/// </summary>
		[Fact]
		public void TheRelationGridCountsTheItemsRelatedToItsParentUnderTheGridFilter()
		{
			var store = new CountingStore();
			var parent = Guid.NewGuid();
			var relation = new RelationItem { TableName = "Contacts", Filter = "Private = 0", RelationGridFilter = "Active = 1" };
			var view = new TableView { ViewColumns = new TableViewColumn[0], ParentDefinition = new TableDefinition("Companies") };
			var provider = new RelatedGridDataProvider((ILocalItemStore)store.GetTransparentProxy(), view, parent, relation);

			Assert.Equal(4, provider.GetCountRelatedItems());
			Assert.Contains("JOIN Contacts", store.Query);
			Assert.Contains("AND (Active = 1)", store.Query);
			Assert.DoesNotContain("Private = 0", store.Query);
			Assert.Equal(parent, store.Parameters.Single(x => x.Name == "@ItemGUID").Value);
		}
	}
}
