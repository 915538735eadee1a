using jalsaRen.Core.Api.Pohoda.Constants;
using jalsaRen.Core.Api.Pohoda.Enumerations;
using jalsaRen.Core.Api.Pohoda.Interfaces;
using jalsaRen.Core.Api.Pohoda.Models;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using System;
using System.Collections.Generic;

namespace jalsaRen.Core.Api.Pohoda.Data.SynchronizationObjects
{
    /// <summary>
    /// Represents synchronization object for synchronizing payments
    /// </summary>
    public class PaymentsSynchronizationObject : SynchronizationObjectBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PaymentsSynchronizationObject"/> class.
        /// </summary>
        public PaymentsSynchronizationObject(PohodaSynchronizationSettingsProviderBase settingsProvider, IPohodaDataProvider dataProvider)
            : base(SynchronizationObject.Payments, FolderNameConstants.Payments, 16, settingsProvider, dataProvider)
        { }

        /// <inherit />
        public override bool IsMappingCustomizable => false;

        /// <inherit />
        public override bool CanImportToPohoda => false;

        /// <summary>
        /// Items flow from Pohoda only, so nothing is built or written for an import into Pohoda.
        /// </summary>
        protected override DataPack CreateNewPohodaItemForImport(OutlookItem outlookItem)
        {
            throw new NotSupportedException();
        }

        protected override void SetPohodaFieldValueInternal(DataPack dataPack, OutlookItem outlookItem, string pohodaFieldSignature, object value)
        {
            throw new NotSupportedException();
        }

        /// <inherit />
        protected override bool ArePohodaItemsDistributedBetweenAccountingUnits => false;

        /// <summary>
        /// Payments are kept whole across accounting units, and their mapping cannot be customized.
        /// </summary>
        protected override void OnDeleteItem(KeyValuePair<Guid, int> itemToBeDeleted)
        {
            var item = itemStore.LoadItem(itemToBeDeleted.Key, synchronizationFolderName);
            if (item == null)
                return;

            // Payments without an accounting unit that are dated before the current year are kept.
            // A missing date counts as MinValue, so such items are kept too.
            if (item.GetString(PohodaSynchronizationSystemFields.Server_PohodaAccountingUnit) == null)
            {
                if (item.GetDateTime(ItemsCommonPropertyNames.Date, DateTime.MinValue).Value.Year < DateTime.Now.Year)
                {
                    // This record has been imported long time ago.
                    return;
                }
            }

            base.OnDeleteItem(itemToBeDeleted);
        }
    }
}
