/*
 * Wraps a price list group from a source data row as a synchronizable item in the
 * "PriceListGroups" folder. The constructors cover an existing item found by guid, a new item
 * built from a row, and a bare item bound only to the store. No extra synchronization fields are
 * declared, and price change dates come from the clock at the moment of synchronization.
 */
using System;
using System.Collections.Generic;
using System.Data;
using jalsaRen.Core.Api.Pohoda.Enumerations;
using jalsaRen.Core.Api.Pohoda.Interfaces;
using jalsaRen.Core.Data;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.Api.Pohoda.Data.OutlookItems
{
    internal class PriceListGroupsOutlookItem : SynchronizationOulookItemBase
    {
        public PriceListGroupsOutlookItem(IClientVersionAwareItemStore itemStore, EnumerationsManager enumerationsManager, Guid itemGuid, PohodaLocalization pohodaLocalization, DataRow sourceData)
            : base(itemStore, enumerationsManager, itemGuid, "PriceListGroups", pohodaLocalization, sourceData)
        {
        }

        public PriceListGroupsOutlookItem(IClientVersionAwareItemStore itemStore, EnumerationsManager enumerationsManager, PohodaLocalization pohodaLocalization, DataRow sourceData)
            : base(itemStore, enumerationsManager, "PriceListGroups", pohodaLocalization, sourceData)
        {
        }

        public PriceListGroupsOutlookItem(IClientVersionAwareItemStore itemStore)
            : base(itemStore, "PriceListGroups")
        {
        }

        public override Dictionary<string, ISynchronizationField> AdditionalSynchronizationFields
        {
            // Null, rather than an empty dictionary, is how this item reports that it has no extra
            // synchronization fields.
            get { return null; }
        }

        /// <summary>
        /// Price change dates are stamped with the local time of synchronization.
        /// </summary>
        protected override DateTime? GetPriceChangedDate(string fieldName)
        {
            return DateTime.Now;
        }
    }
}
