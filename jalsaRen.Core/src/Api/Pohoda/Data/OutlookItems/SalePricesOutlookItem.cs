/*
 * Wraps a sale price from a source data row as a synchronizable item in the "SalePrices" folder.
 * It rescales the "Discount" field by 100 between its stored form and its other form: writes
 * divide by 100 and reads multiply by 100, each under its own flag condition. No extra
 * synchronization fields are declared, and price change dates are stamped with the current local
 * time.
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
    internal class SalePricesOutlookItem : SynchronizationOulookItemBase
    {
        private const string DISCOUNT_FIELD_NAME = "Discount";

        public SalePricesOutlookItem(IClientVersionAwareItemStore itemStore, EnumerationsManager enumerationsManager, Guid itemGuid, PohodaLocalization pohodaLocalization, DataRow sourceData)
            : base(itemStore, enumerationsManager, itemGuid, "SalePrices", pohodaLocalization, sourceData)
        {
        }

        public SalePricesOutlookItem(IClientVersionAwareItemStore itemStore, EnumerationsManager enumerationsManager, PohodaLocalization pohodaLocalization, DataRow sourceData)
            : base(itemStore, enumerationsManager, "SalePrices", pohodaLocalization, sourceData)
        {
        }

        public SalePricesOutlookItem(IClientVersionAwareItemStore itemStore)
            : base(itemStore, "SalePrices")
        {
        }

        public override Dictionary<string, ISynchronizationField> AdditionalSynchronizationFields
        {
            get { return null; }
        }

        public override void SetFieldValue(string fieldName, Type itemType = null, object itemValue = null)
        {
            // Scaling applies only outside both suspended processing and import; for example, a
            // Discount of 15 is stored as 0.15.
            if (!suspendSynchronizationFieldsProcessing && !importFromPohoda && fieldName == DISCOUNT_FIELD_NAME && itemValue != null)
            {
                // Convert.ToDecimal runs on every non-null value, so the value must convert to
                // decimal.
                base.SetFieldValue(fieldName, null, Convert.ToDecimal(itemValue) / 100);
                return;
            }

            base.SetFieldValue(fieldName, itemType, itemValue);
        }

        protected override object GetFieldValue(string fieldName)
        {
            // Reads are rescaled only when processing is suspended and the item is importing; if
            // either flag is false, the stored value is returned unchanged.
            if (!suspendSynchronizationFieldsProcessing || !importFromPohoda)
            {
                return base.GetFieldValue(fieldName);
            }

            if (fieldName == DISCOUNT_FIELD_NAME)
            {
                // This reverses the write scaling: a stored 0.15 is read back as 15.
                return Convert.ToDecimal(base.GetFieldValue(fieldName)) * 100;
            }

            return base.GetFieldValue(fieldName);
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
