/*
 * Shared steps for saving a cart goods item. They include a guard flag that ties Save to a
 * successful CanHandle, list price defaulting, VAT and price derivation, default and parent
 * currency assignment, and stamping of price-changed date columns. Subclasses choose which steps
 * to run and in what order. The currency steps resolve the parent from the control on each call
 * through GetParentItemIdentificator. The VAT and price-date steps throw when the item's
 * FolderName is not GoodsInCart.
 */
using System;
using System.Data;
using System.Linq;
using ZalteVel.Utils;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Interfaces;
using IDataItemExtension = jalsaRen.Core.Extensions.IDataItemExtension;

namespace ZalteVel.SaveProcessors
{
	public abstract class SaveProcessorBase : Interfaces.ISaveProcessor
	{
		/// <summary>
		/// Set by a subclass's CanHandle; the base Save throws while this is false.
		/// </summary>
		protected bool canHandleResult;

		public abstract bool CanHandle(ItemContainerWithInMemoryChildItems control, OutlookItem item,
			InMemoryItemStore itemStore, Guid? goodsItemGuid);

		public virtual bool Save(ItemContainerWithInMemoryChildItems control, OutlookItem item,
			InMemoryItemStore itemStore)
		{
			if (!this.canHandleResult)
			{
				throw new InvalidOperationException("This method can be called only if the CanHandle method returned true.");
			}

			return true;
		}

		protected void FixListPrice(OutlookItem item)
		{
			// Obchodni cena může nabývat hodnoty nula pouze v případě, že cena v Kč bez DPH i sleva nabývá hodnoty nula
			decimal listPrice = item.GetDecimal("ListPrice", 0).Value;
			decimal salePriceExcludingVat = item.GetDecimal("SalePriceExcludingVAT", 0).Value;
			decimal discount = item.GetDecimal("Discount", 0).Value;

			// Missing fields read as 0. Example: ListPrice 0, Discount 0 and SalePriceExcludingVAT
			// 120 give ListPrice 120 and a fresh ListPriceChanged. A non-zero discount leaves a
			// zero list price as it is.
			if (listPrice == 0 && discount == 0)
			{
				item["ListPrice"] = salePriceExcludingVat;
				item.SetDateTime("ListPriceChanged", DateTime.Now);
			}
		}

		protected void SetDefaultAndParentCurrency(InMemoryItemStore itemStore, OutlookItem item, ItemContainerWithInMemoryChildItems control)
		{
			var parentItemIdentificator = this.GetParentItemIdentificator(control);

			var rateHandler = new CurrencyExchangeRateHelper(itemStore, false);
			item["DefaultCurrencyEn"] = rateHandler.GetDefaultCurrencyIdentifier();
			// Without a parent, ParentCurrencyEn keeps whatever value the item already had.
			if (parentItemIdentificator != null)
			{
				item["ParentCurrencyEn"] = rateHandler.GetItemCurrency(parentItemIdentificator);
			}
		}

		protected void UpdatePriceAndVatDerivedFields(InMemoryItemStore itemStore, OutlookItem item, ItemContainerWithInMemoryChildItems control)
		{
			this.UpdateVatDependentFields(item);
			this.UpdateOtherCurrencyFields(itemStore, item, control);
		}

		protected void UpdateOtherCurrencyFields(InMemoryItemStore itemStore, OutlookItem item, ItemContainerWithInMemoryChildItems control)
		{
			var parentItemIdentificator = this.GetParentItemIdentificator(control);
			// Null when the control yields no parent, and passed to the helper as null.
			var parentCurrencyGuid = parentItemIdentificator != null
				? new CurrencyExchangeRateHelper(itemStore, false).GetItemCurrency(parentItemIdentificator)
				: null;

			GoodsItemHelper.UpdateOtherCurrencyFields(itemStore, item, parentCurrencyGuid);
		}

		protected void UpdateVatDependentFields(OutlookItem item)
		{
			if (item.FolderName != jalsaRen.Core.Constants.Tables.GoodsInCart)
			{
				throw new ArgumentException("Invalid OutlookItem ObjectType");
			}

			var vat = item.GetDecimal("VATRate", 0).Value;
			var priceTotalExcludingVat = item.GetDecimal("PriceTotalExcludingVAT", 0).Value;
			var priceTotal = item.GetDecimal("PriceTotal", 0).Value;
			var salePriceExcludingVat = item.GetDecimal("SalePriceExcludingVAT", 0).Value;
			var vatIncluded = item.GetBoolean("VATIncluded", false).Value;
			decimal salePrice;

			// VATRate is applied as a fraction. With VATRate 0.21 and SalePriceExcludingVAT 100,
			// SalePrice becomes 121 and VAT becomes 21; PriceTotal is derived from
			// PriceTotalExcludingVAT the same way.
			if (!vatIncluded)
			{
				salePrice = salePriceExcludingVat * (1 + vat);
				item.SetFieldValue("SalePrice", typeof(decimal), salePrice);
				item.SetDateTime("SalePriceChanged", DateTime.Now);

				priceTotal = priceTotalExcludingVat * (1 + vat);
				item.SetFieldValue("PriceTotal", typeof(decimal), priceTotal);
				item.SetDateTime("PriceTotalChanged", DateTime.Now);
			}
			else
			{
				// Prices entered with VAT are kept as stored, and only the VAT amounts below are
				// recalculated.
				salePrice = item.GetDecimal("SalePrice", 0).Value;
			}

			// In the VAT-included branch PriceTotal is the stored value, so VATTotal is the
			// difference between the two stored totals.
			item.SetFieldValue("VATTotal", typeof(decimal), priceTotal - priceTotalExcludingVat);
			item.SetFieldValue("VAT", typeof(decimal), salePrice - salePriceExcludingVat);
		}

		protected void UpdatePriceChangedFields(IItemStore itemStore, OutlookItem item, DataRow existingDataRow)
		{
			var priceColumnNames =
				new CurrencyExchangeRateHelper(itemStore, false).GetPriceColumnNames(jalsaRen.Core.Constants.Tables.GoodsInCart,
					PriceColumnInformationType.PriceChangedColumnName);

			// Each price-changed column whose value differs from the stored row is stamped with
			// the current time; unchanged columns keep their value.
			foreach (var columnName in priceColumnNames)
			{
				if (IsColumnChanged(existingDataRow, item, columnName))
				{
					item.SetDateTime(columnName, DateTime.Now);
				}
			}
		}

		private static bool IsColumnChanged(DataRow existingDataRow, OutlookItem item, string columnName)
		{
			// When the row's table lacks the column, any non-null item value counts as a change.
			return existingDataRow.Table.Columns.Contains(columnName)
				? !existingDataRow[columnName].Equals(item[columnName])
				: item[columnName] != null;
		}

		protected void SetPriceDateChangedFields(IItemStore itemStore, OutlookItem goodsInCart)
		{
			// Items of any other folder are rejected before the helper fills the price-changed
			// fields.
			if (goodsInCart.FolderName != jalsaRen.Core.Constants.Tables.GoodsInCart)
			{
				throw new InvalidOperationException(
					$"FolderName of {nameof(goodsInCart)} must be {jalsaRen.Core.Constants.Tables.GoodsInCart}");
			}

			new CurrencyExchangeRateHelper(itemStore, false).SetEmptyPriceChangedFields(goodsInCart);
		}

		protected ItemIdentificator GetParentItemIdentificator(ItemContainerWithInMemoryChildItems control)
		{
			// A project related to the goods being edited wins; the container's superior item is
			// used only when there is none.
			return control.GetRelatedProjectOfCurrentlyModifyingGoodsInCart() ?? control.GetSuperiorItemIdentificator();
		}
	}
}
