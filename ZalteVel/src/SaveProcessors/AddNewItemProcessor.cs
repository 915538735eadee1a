/*
 * Saves a cart goods item as a new row: it fills defaults, sets the default and parent currency,
 * derives the list price and the VAT and price fields, stores the item, and then lets the child
 * form controls save their extra data.
 */
using System;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Interfaces;

namespace ZalteVel.SaveProcessors
{
	public class AddNewItemProcessor : SaveProcessorBase
	{
		public override bool CanHandle(ItemContainerWithInMemoryChildItems control, OutlookItem item, InMemoryItemStore itemStore,
			Guid? goodsItemGuid)
		{
			// Accepts every item. It does not set canHandleResult, and Save here does not call the
			// base guard.
			return true;
		}

		public override bool Save(ItemContainerWithInMemoryChildItems control, OutlookItem item, InMemoryItemStore itemStore)
		{
			this.SetDefaultValues(itemStore, item);

			this.SetDefaultAndParentCurrency(itemStore, item, control);

			this.FixListPrice(item);

			this.UpdatePriceAndVatDerivedFields(itemStore, item, control);

			itemStore.SaveItem(item);

			control.ExecuteForChildFormControls<IOutlookControl>(x => x.SaveAdditionalData(item));

			return true;
		}

		protected void SetDefaultValues(InMemoryItemStore itemStore, OutlookItem item)
		{
			item["HierarchyInSet"] = item["Code"];
			item["IsFromSet"] = false;
			// An existing Rank is kept; otherwise the item goes after the rows already in the
			// store, so with 4 rows it gets Rank 5.
			item.SetInteger("Rank", item.GetInteger("Rank", itemStore.RowsCount + 1));
			item["IncludeInCartPrice"] = true;
			this.SetPriceDateChangedFields(itemStore, item);
		}
	}
}
