/*
 * Import-only synchronization of sale prices from Pohoda: export to Pohoda and mapping
 * customization are switched off, and the export hooks throw NotImplementedException. Before an
 * item is saved, the hook checks that it has a sale price guid, a goods item guid and a price.
 * Items failing the check are collected by Pohoda id in a set that lives for one import run, and
 * the import override reports them in a single warning afterwards.
 */
using System;
using System.Collections.Generic;
using System.Data;
using jalsaRen.Core.Api.Pohoda.Data.OutlookItems;
using jalsaRen.Core.Api.Pohoda.Enumerations;
using jalsaRen.Core.Api.Pohoda.Interfaces;
using jalsaRen.Core.Api.Pohoda.Models;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;


namespace jalsaRen.Core.Api.Pohoda.Data.SynchronizationObjects
{
	public class PricesSynchronizationObject : SynchronizationObjectBase
	{
		/// <summary>
		/// Pohoda ids of skipped price rows, kept in a HashSet so each id appears only once in the
		/// warning.
		/// </summary>
		private HashSet<int> notSynchronizedIdentifiers = new HashSet<int>();

		public PricesSynchronizationObject(PohodaSynchronizationSettingsProviderBase settingsProvider, IPohodaDataProvider dataProvider)
			: base(SynchronizationObject.Prices, "Prices", 6, settingsProvider, dataProvider)
		{
		}

		public override bool IsMappingCustomizable
		{
			get { return false; }
		}

		public override bool CanImportToPohoda
		{
			get { return false; }
		}

		protected override void ImportFromPohodaInternal(string filter = null, IProgressReporter reporter = null, bool deleteItems = true, bool setLastSynchronized = true)
		{
			// Cleared first so that ids from an earlier run do not reappear in this run's warning.
			notSynchronizedIdentifiers.Clear();
			base.ImportFromPohodaInternal(filter, reporter, deleteItems, setLastSynchronized);

			if (notSynchronizedIdentifiers.IsEmpty())
			{
				return;
			}

			Logger.LogWarning("Following sale prices would not be synchronized to jalsaRen because either of product item or SalePrice is missing in jalsaRen or price was not set." + Environment.NewLine + "Sale prices identificators : " + string.Join(", ", notSynchronizedIdentifiers));
		}

		protected override bool OnBeforeSaveChangesToItemStore(SynchronizationOulookItemBase outlookItem, DataRow pohodaItem)
		{
			var itemId = outlookItem.GetGuid("SalePriceGUID");
			var itemsPriceId = outlookItem.GetGuid("GoodsItemGUID");
			var price = outlookItem.GetDecimal("Price");

			if (!itemId.HasValue || !itemsPriceId.HasValue || !price.HasValue)
			{
				notSynchronizedIdentifiers.Add(outlookItem.GetInteger("Server_PohodaId").Value);

				// An item already in the store is removed together with its relations, so a price
				// that lost its product or value does not linger. A new item has nothing to
				// remove.
				if (!outlookItem.IsNewItem)
				{
					itemStore.DeleteItemWithRelations(outlookItem.ItemGuid, outlookItem.FolderName);
				}

				return false;
			}

			return base.OnBeforeSaveChangesToItemStore(outlookItem, pohodaItem);
		}

		protected override DataPack CreateNewPohodaItemForImport(OutlookItem outlookItem)
		{
			throw new NotImplementedException();
		}

		protected override void SetPohodaFieldValueInternal(DataPack dataPack, OutlookItem outlookItem, string pohodaFieldSignature, object value)
		{
			throw new NotImplementedException();
		}
	}
}
