/*
 * Synchronizes order item rows as children of Orders; manual import into the accounting system is
 * turned off. It adds its own field to the base list of ignored fields. Deletion is guarded by the
 * parent cart's date, and field values are written into the most recently added OrderItem of the
 * data pack.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using jalsaRen.Core;
using jalsaRen.Core.Api.Pohoda;
using jalsaRen.Core.Api.Pohoda.Data;
using jalsaRen.Core.Api.Pohoda.Enumerations;
using jalsaRen.Core.Api.Pohoda.Interfaces;
using jalsaRen.Core.Api.Pohoda.Models;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.Api.Pohoda.Data.SynchronizationObjects.GoodsInCartRelatedSynchronizationObjects
{
	/// <summary>
	/// Provides data access and downloading (to Outlook) functionality for OrderItem
	/// </summary>
	public class OrderItemsSynchronizationObject : GoodsInCartsItemsBase
	{
		/// <summary>
		/// This field is merged into the base class list by the IgnoredPohodaSynchronizationFields
		/// override.
		/// </summary>
		private readonly string[] ignoredPohodaSynchronizationFields = new[] { "DodBefor" };


		public OrderItemsSynchronizationObject(PohodaSynchronizationSettingsProviderBase settingsProvider,
			 IPohodaDataProvider dataProvider)
			: base(SynchronizationObject.OrderItems, 13,
			settingsProvider, dataProvider)
		{
		}

		public override bool CanPerformManualImportToPohoda
		{
			get
			{
				return false;
			}
		}


		public override CartSourceType PohodaDataSourceType
		{
			get
			{
				return CartSourceType.Order;
			}
		}


		protected override string[] IgnoredPohodaSynchronizationFields
		{
			get
			{
				return base.IgnoredPohodaSynchronizationFields.Concat(ignoredPohodaSynchronizationFields).ToArray();
			}
		}


		protected override SynchronizationObject ParentSynchronizationObject
		{
			get
			{
				return SynchronizationObject.Orders;
			}
		}


		protected override void OnDeleteItem(KeyValuePair<Guid, int> itemToBeDeleted)
		{
			// If the item is not in the store, nothing is deleted.
			var item = this.itemStore.LoadItem(itemToBeDeleted.Key, this.synchronizationFolderName);
			if (item == null)
				return;

			// An item without an accounting unit is deleted only if its parent cart exists and its
			// EffectiveFrom falls in the current year or later. A missing EffectiveFrom falls back
			// to DateTime.MinValue, which is earlier than any current year, so such an item is
			// kept.
			if (item.GetString("Server_PohodaAccountingUnit") == null)
			{
				var orderItemsParentCart = relationsManager.GetSingleRelatedItem(item.ItemGuid, "GOODSINCART");
				if (orderItemsParentCart == null)
					return;
				if (orderItemsParentCart.GetDateTime("EffectiveFrom", DateTime.MinValue).Value.Year < DateTime.Now.Year)
					return;
			}

			base.OnDeleteItem(itemToBeDeleted);
		}



		protected override InvoiceItemAndOrderItemBase CreateNewItem()
		{
			// The coefficient starts at 1.0 for each new item.
			return new OrderItem() { Coefficient = 1.0M };
		}


		protected override InvoiceItemAndOrderItemBase GetDetailObject(DataPack dataPack)
		{
			// Last() throws on an empty list, so an item must already have been added with
			// AddItemToDataPack.
			return dataPack.DataPackItem.Order.OrderDetail.OrderItems.Last();
		}


		protected override void AddItemToDataPack(DataPack dataPack, InvoiceItemAndOrderItemBase item)
		{
			if (!(item is OrderItem))
				throw new InvalidOperationException("Item has to be of OrderItem type");

			dataPack.DataPackItem.Order.OrderDetail.OrderItems.Add(item as OrderItem);
		}


		protected override void SetPohodaFieldValueInternal(DataPack dataPack, OutlookItem outlookItem, string fieldName, object value)
		{
			// Values go to the last added item, so AddItemToDataPack must run before any field is
			// set.
			var item = dataPack.DataPackItem.Order.OrderDetail.OrderItems.Last();

			switch (fieldName)
			{
				case "Dodano":
					item.Delivered = (decimal?)value;
					break;
				// Read-only fields are only reported and never passed to base; break and return
				// end the method in the same way here.
				case "RelTpDPH":
					OnSetValueOnReadOnlyField(fieldName);
					break;
				case "OBJ.Datum":
				case "OBJ.RelTpObj":
					OnSetValueOnReadOnlyField(fieldName);
					return;
				default:
					base.SetPohodaFieldValueInternal(dataPack, outlookItem, fieldName, value);
					return;
			}
		}
	}
}
