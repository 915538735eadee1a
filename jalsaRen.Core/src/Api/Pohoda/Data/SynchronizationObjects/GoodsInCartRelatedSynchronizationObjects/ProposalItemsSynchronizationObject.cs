/*
 * Proposal items only take part in import from Pohoda, where the base recalculates cart prices
 * after import. Export is switched off, and the item-building hooks throw NotSupportedException,
 * so ImportIntoParentItem cannot be used for proposals.
 */
using System;
using jalsaRen.Core.Api.Pohoda.Data.SynchronizationObjects.GoodsInCartRelatedSynchronizationObjects;
using jalsaRen.Core.Api.Pohoda.Enumerations;
using jalsaRen.Core.Api.Pohoda.Interfaces;
using jalsaRen.Core.Api.Pohoda.Models;

namespace jalsaRen.Core.Api.Pohoda.Data.SynchronizationObjects.GoodsInCartRelatedSynchronizationObjects
{
    public class ProposalItemsSynchronizationObject : GoodsInCartsItemsBase
    {
        /// <summary>
        /// Synchronization order 14. The parent Proposals supplies the last-synchronized time.
        /// </summary>
        public ProposalItemsSynchronizationObject(PohodaSynchronizationSettingsProviderBase settingsProvider, IPohodaDataProvider dataProvider)
            : base(SynchronizationObject.ProposalItems, 14, settingsProvider, dataProvider)
        {
        }

        public override bool CanImportToPohoda => false;

        public override bool CanPerformManualImportToPohoda => false;

        public override CartSourceType PohodaDataSourceType => CartSourceType.Proposal;

        protected override SynchronizationObject ParentSynchronizationObject => SynchronizationObject.Proposals;

        protected override InvoiceItemAndOrderItemBase CreateNewItem()
        {
            // This throws whenever GetDetailItem runs, so proposal items are never built for
            // export.
            throw new NotSupportedException();
        }

        protected override void AddItemToDataPack(DataPack dataPack, InvoiceItemAndOrderItemBase item)
        {
            throw new NotSupportedException();
        }

        protected override InvoiceItemAndOrderItemBase GetDetailObject(DataPack dataPack)
        {
            throw new NotSupportedException();
        }
    }
}
