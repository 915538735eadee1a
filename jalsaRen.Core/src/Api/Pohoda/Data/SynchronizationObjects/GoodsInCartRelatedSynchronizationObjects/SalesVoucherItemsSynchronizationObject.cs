/*
 * Sales voucher items only take part in import from Pohoda, where the base recalculates cart
 * prices after import. Export is switched off, and the item-building hooks throw
 * NotSupportedException, so ImportIntoParentItem cannot be used for sales vouchers.
 */
using System;
using jalsaRen.Core.Api.Pohoda.Enumerations;
using jalsaRen.Core.Api.Pohoda.Interfaces;
using jalsaRen.Core.Api.Pohoda.Models;

namespace jalsaRen.Core.Api.Pohoda.Data.SynchronizationObjects.GoodsInCartRelatedSynchronizationObjects
{
    public class SalesVoucherItemsSynchronizationObject : GoodsInCartsItemsBase
    {
        /// <summary>
        /// Synchronization order 15. The parent SalesVouchers supplies the last-synchronized time.
        /// </summary>
        public SalesVoucherItemsSynchronizationObject(PohodaSynchronizationSettingsProviderBase settingsProvider, IPohodaDataProvider dataProvider)
            : base(SynchronizationObject.SalesVoucherItems, 15, settingsProvider, dataProvider)
        {
        }

        public override bool CanImportToPohoda => false;

        public override bool CanPerformManualImportToPohoda => false;

        public override CartSourceType PohodaDataSourceType => CartSourceType.SalesVoucher;
        protected override SynchronizationObject ParentSynchronizationObject => SynchronizationObject.SalesVouchers;

        protected override InvoiceItemAndOrderItemBase CreateNewItem()
        {
            // This throws whenever GetDetailItem runs, so these items are never built for export.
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
