/*
 * Saves an edit to a cart goods item that already has a row in the in-memory store. CanHandle
 * looks up that row and caches it in the instance, so Save must follow CanHandle for the same
 * item. Save pushes quantity, discount and VAT changes to child goods and reruns the base price
 * and currency steps. It then writes the item into the cached row. For set members and set
 * parents, it also moves the other items of the set under the same superior item and parent
 * currency before updating the parent good's prices.
 */
using System;
using System.Data;
using System.Linq;
using ZalteVel.Utils;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Interfaces;

namespace ZalteVel.SaveProcessors
{
	public class UpdateExistingItemProcessor : SaveProcessorBase
	{
		/// <summary>
		/// Row found by the last CanHandle. Save reads the old quantity and the old price-changed
		/// values from it before overwriting it.
		/// </summary>
		private DataRow existingDataRow;

		public override bool CanHandle(ItemContainerWithInMemoryChildItems control, OutlookItem item, InMemoryItemStore itemStore,
			Guid? goodsItemGuid)
		{
			this.existingDataRow =
				GoodsItemHelper.GetGoodInCartDataRow(itemStore, item.ItemGuid);

			// Also sets the base guard flag, so Save throws when no row was found.
			return this.canHandleResult = this.existingDataRow != null;
		}

		public override bool Save(ItemContainerWithInMemoryChildItems control, OutlookItem item, InMemoryItemStore itemStore)
		{
			base.Save(control, item, itemStore);

			// Read before SaveItemIntoRow replaces the row's values, because the child quantity
			// update needs both the old and the new quantity.
			var originalQuantity = this.existingDataRow.GetDecimal("Quantity", 0).Value;
			var newQuantity = Convert.ToDecimal(item["Quantity"]);
			var newDiscount = Convert.ToDecimal(item["Discount"]);
			var newVat = Convert.ToDecimal(item["VATRate"]);

			GoodsItemHelper.UpdateQuantityOfChildGoods(itemStore, item, originalQuantity, newQuantity);
			GoodsItemHelper.UpdateDiscountOfChildGoods(itemStore, item, newDiscount);
			GoodsItemHelper.UpdateVatRateOfChildGoods(itemStore, item, newVat);

			this.FixListPrice(item);
			// Must run while existingDataRow still holds the old values; after the save no column
			// would compare as changed.
			this.UpdatePriceChangedFields(itemStore, item, this.existingDataRow);
			this.SetDefaultAndParentCurrency(itemStore, item, control);
			this.UpdatePriceAndVatDerivedFields(itemStore, item, control);

			itemStore.SaveItemIntoRow(item, this.existingDataRow);

			// The same parent lookup the currency steps use, reused here for the set sync and the
			// parent price update.
			var superiorItemIdentificator = this.GetParentItemIdentificator(control);
			this.SetSameSuperiorItemOnSetItems(itemStore, control, item, superiorItemIdentificator);

			GoodsItemHelper.UpdatePricesOfParentGood(itemStore, item, superiorItemIdentificator);

			control.ExecuteForChildFormControls<IOutlookControl>(x => x.SaveAdditionalData(item));

			return true;
		}

		private void SetSameSuperiorItemOnSetItems(InMemoryItemStore itemStore, ItemContainerWithInMemoryChildItems control,
			OutlookItem goodInCart, ItemIdentificator superiorItemIdentificator = null)
		{
			var isFromSetItem = GoodsItemHelper.IsFromSetItem(goodInCart);
			var isSetParentItem = GoodsItemHelper.IsSetParentItem(goodInCart);

			// Goods that are neither a set member nor a set parent need no sync.
			if (!isFromSetItem && !isSetParentItem)
			{
				return;
			}

			var goodsInCartIdentificator = this.GetSuperiorItemIdentificator(itemStore, control, goodInCart);

			// Nothing is moved when the new superior matches the one already related, including
			// when both are null.
			if (superiorItemIdentificator?.ItemGuid == goodsInCartIdentificator?.ItemGuid)
			{
				return;
			}

			// A set parent is its own set root; a set member points to the root through
			// ParentGUID.
			Guid setParentItemGuid = isSetParentItem ? goodInCart.ItemGuid : (Guid)goodInCart["ParentGUID"];
			// Other members of the set, excluding the item just saved.
			var goodsInSet = itemStore.SearchInMemoryStore(x =>
				x.GetGuid("ParentGUID") == setParentItemGuid && x.GetGuid("ItemID") != goodInCart.ItemGuid);

			// The item loaded from the control's parent identificator becomes the new superior of
			// the set rows. The relation to goodsInCartIdentificator is the one removed.
			var previousSuperiorItem = superiorItemIdentificator != null
				? itemStore.LoadItem(superiorItemIdentificator)
				: null;

			var parentCurrency = previousSuperiorItem?.GetGuid("CurrencyEn");
			var goodsInCartIdentificatorControl = control.GetSuperiorItemIdentificator();

			if (!goodsInSet.IsEmpty())
			{
				foreach (var rowItem in goodsInSet)
				{
					this.SetSuperiorItem(itemStore, rowItem, previousSuperiorItem, goodsInCartIdentificator,
						goodsInCartIdentificatorControl);
					// DBNull clears the column when there is no superior or the superior has no
					// currency.
					rowItem["ParentCurrencyEn"] = parentCurrency ?? (object)DBNull.Value;
					// Wrapped as a GoodsInCart RowItem so the helper can recalculate the member's
					// other-currency fields.
					GoodsItemHelper.UpdateOtherCurrencyFields(itemStore, new RowItem(rowItem, jalsaRen.Core.Constants.Tables.GoodsInCart), parentCurrency);
				}
			}

			var parentGoodsInSet = itemStore
				.SearchInMemoryStore(x => x.GetGuid("ItemID") == setParentItemGuid).First();
			this.SetSuperiorItem(itemStore, parentGoodsInSet, previousSuperiorItem, goodsInCartIdentificator,
				goodsInCartIdentificatorControl);
			// The set parent gets the superior and currency, but its other-currency fields are not
			// recalculated here.
			parentGoodsInSet["ParentCurrencyEn"] = parentCurrency ?? (object)DBNull.Value;
		}

		private void SetSuperiorItem(InMemoryItemStore itemStore, DataRow goodInSet, OutlookItem superiorItem = null,
			ItemIdentificator previousSuperiorItemIdentificator = null, ItemIdentificator cartSuperiorItemIdentificator = null)
		{
			// A PROJECT relation links a set row to its superior; the old one is removed by item
			// and superior GUID before any new one is added.
			var goodInSetGuid = (Guid)goodInSet["ItemID"];

			// Remove old relation
			if (previousSuperiorItemIdentificator != null)
			{
				var oldRelation = new Relation(goodInSetGuid, previousSuperiorItemIdentificator.ItemGuid, jalsaRen.Core.Constants.Tables.GoodsInCart,
					previousSuperiorItemIdentificator.FolderName, itemStore.UserGuid, "PROJECT");
				itemStore.RemoveRelation(oldRelation);
			}

			// A null FileAs clears Project when no superior is given.
			goodInSet["Project"] = superiorItem?.FileAs;

			// Do not create new relation if it is in Cart
			if (superiorItem == null || cartSuperiorItemIdentificator?.ItemGuid == superiorItem.ItemGuid)
			{
				return;
			}

			// Create new relation
			var newRelation = new Relation(goodInSetGuid, superiorItem.ItemGuid, jalsaRen.Core.Constants.Tables.GoodsInCart,
				superiorItem.FolderName, itemStore.UserGuid, "PROJECT");
			itemStore.SaveRelation(newRelation);
		}

		private ItemIdentificator GetSuperiorItemIdentificator(InMemoryItemStore itemStore, ItemContainerWithInMemoryChildItems control,
			OutlookItem goodsInCartItem)
		{
			var relationsManager = new InMemoryRelationsManager(itemStore);
			var superiorItemIdentificator =
				relationsManager.GetSingleRelatedItemIdentificator(goodsInCartItem.ItemGuid, "PROJECT");

			// Falls back to the superior related through CART to the parent detail form's item
			// when the goods have no PROJECT relation of their own.
			return superiorItemIdentificator ?? relationsManager.GetSingleRelatedItemIdentificator(control.ParentItemDetailForm.ItemGuid, "CART");
		}
	}
}
