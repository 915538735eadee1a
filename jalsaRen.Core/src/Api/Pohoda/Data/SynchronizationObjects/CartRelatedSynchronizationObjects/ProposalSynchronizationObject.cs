/*
 * Describes proposals as a cart-type synchronization object that is read from the accounting data
 * provider but never imported into it: CanImportToPohoda is false, and every override that would
 * build an import document throws NotSupportedException. Item rows are handled by a child
 * ProposalItemsSynchronizationObject, which is created from the same settings and data provider.
 */
using jalsaRen.Core;
using jalsaRen.Core.Api.Pohoda;
using jalsaRen.Core.Api.Pohoda.Data;
using jalsaRen.Core.Api.Pohoda.Data.SynchronizationObjects.GoodsInCartRelatedSynchronizationObjects;
using jalsaRen.Core.Api.Pohoda.Enumerations;
using jalsaRen.Core.Api.Pohoda.Interfaces;
using jalsaRen.Core.Api.Pohoda.Models;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.Api.Pohoda.Data.SynchronizationObjects.CartRelatedSynchronizationObjects
{
	/// <summary>
	/// Proposal subobject of synchronization object
	/// </summary>
	public class ProposalSynchronizationObject : CartsSynchronizationObjectBase
	{
		public ProposalSynchronizationObject(PohodaSynchronizationSettingsProviderBase settingsProvider,
			 IPohodaDataProvider dataProvider)
			: base(SynchronizationObject.Proposals, 10, settingsProvider, dataProvider)
		{
		}


		public override bool CanImportToPohoda
		{
			get
			{
				// Import is disabled here, which is why the import-building overrides below throw
				// NotSupportedException.
				return false;
			}
		}


		public override CartSourceType PohodaDataSourceType
		{
			get
			{
				return CartSourceType.Proposal;
			}
		}


		protected override SynchronizationObject ChildSynchronizationObject
		{
			get
			{
				return SynchronizationObject.ProposalItems;
			}
		}

		protected override GoodsInCartsItemsBase GetChildSynchronizationObject()
		{
			// The child shares this object's settingsProvider and dataProvider, so item rows are
			// read with the same settings as their proposals.
			return new ProposalItemsSynchronizationObject(settingsProvider, dataProvider);
		}

		/// <summary>
		/// Nothing is imported into the accounting system, so no document is built for it.
		/// </summary>
		protected override DataPack CreateNewPohodaItemForImport(OutlookItem outlookItem)
		{
			throw new System.NotSupportedException();
		}

		/// <summary>
		/// Header, summary and cart type belong only to import documents, which this object never
		/// builds.
		/// </summary>
		protected override IPohodaInvoiceOrOrderHeader GetHeaderObject(DataPack dataPack)
		{
			throw new System.NotSupportedException();
		}

		protected override IPohodaInvoiceOrOrderSummary GetSummaryObject(DataPack dataPack)
		{
			throw new System.NotSupportedException();
		}

		protected override void SetCartType(DataPack dataPack, OutlookItem item, object value)
		{
			throw new System.NotSupportedException();
		}
	}
}
