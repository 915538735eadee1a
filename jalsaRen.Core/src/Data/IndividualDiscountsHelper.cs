/*
 * Looks up the individual discount item that links a company to a goods item.
 */
using System;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.Data
{
	public class IndividualDiscountsHelper
	{
		public IndividualDiscountsHelper(ILocalItemStore itemStore)
		{
			if (itemStore == null)
			{
				throw new ArgumentNullException("itemStore");
			}
			this.itemStore = itemStore;
		}

		public Guid? GetIndividualDiscountGuid(Guid companyGuid, Guid goodsGuid)
		{
			// The GUIDs go in as query parameters, while the removed-state value is written into
			// the filter text as its integer.
			string filter = string.Format("Companies_INDIVIDUALDISCOUNT = @CompanyGUID AND Goods_INDIVIDUALDISCOUNT = @GoodsGUID AND ItemState <> {0}", (int)ItemState.isRemoved);
			var parameters = new[]
			{
				new DbQueryParameter("@CompanyGUID", companyGuid),
				new DbQueryParameter("@GoodsGUID", goodsGuid),
			};

			var versions = itemStore.SearchItemsIdentifiers(filter, "IndividualDiscounts", parameters);

			if (versions.IsEmpty())
			{
				return null;
			}
			// When several items match, the first identifier returned is used.
			return versions[0].ItemGuid;
		}

		private readonly ILocalItemStore itemStore;
	}
}
