/*
 * Carries individual discount records between the accounting system and the item store. A currency
 * enumeration and foreign keys to companies, goods and price list groups are mapped through
 * synchronization fields, and the raw company and goods fields are kept out of direct
 * synchronization. SetFieldValue turns an incoming Discount percentage into a fraction, and
 * GetFieldValue turns it back into a percentage under a different combination of the two
 * processing flags. Before saving, the currency is copied from the referenced product, or the
 * price is dropped when there is no product, and then the base checks run.
 */
using jalsaRen.Core.Api.Pohoda.Enumerations;
using jalsaRen.Core.Api.Pohoda.Helpers;
using jalsaRen.Core.Api.Pohoda.Interfaces;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace jalsaRen.Core.Api.Pohoda.Data.OutlookItems
{
    /// <summary>
    /// Individual discount linking a company or price list group to a product; discounts are stored
    /// as fractions but exchanged as percentages.
    /// </summary>
    internal class IndividualDiscountsOutlookItem : SynchronizationOulookItemBase
    {
        /// <summary>
        /// These three names are internal so other classes in the assembly can use them; the
        /// company and goods names are keys in both the synchronization map and the ignored list.
        /// </summary>
        internal const string COMPANIES_INDIVIDUALDISCOUNT_FIELD_NAME = "Companies_INDIVIDUALDISCOUNT";
        internal const string GOODS_INDIVIDUALDISCOUNT_FIELD_NAME = "Goods_INDIVIDUALDISCOUNT";
        internal const string PRICE_LIST_GROUP_GUID_FIELD_NAME = "PriceListGroupGUID";
        private const string PRICE_FIELD_NAME = "Price";
        private const string DISCOUNT_FIELD_NAME = "Discount";
        private const string CURRENCY_FIELD_NAME = "CurrencyEn";
        /// <summary>
        /// This is a field of the referenced Goods item, read in OnBeforeSaveChangesToItemStore,
        /// not a field of this item.
        /// </summary>
        private const string GOODS_CURRENCY_FIELD_NAME = "SaleCurrencyEn";
        private readonly Dictionary<string, ISynchronizationField> synchronizationFields = new Dictionary<string, ISynchronizationField>()
        {
            { CURRENCY_FIELD_NAME, new SynchronizationFields.EnumerationField(CURRENCY_FIELD_NAME, "Currency", EnumerationMappingType.ByValue, ReferencedValueMissingHandlingType.CreateNewValue) },
            { COMPANIES_INDIVIDUALDISCOUNT_FIELD_NAME, new SynchronizationFields.ForeignKeyField(COMPANIES_INDIVIDUALDISCOUNT_FIELD_NAME,
                "Companies", "Server_PohodaId", ReferencedValueMissingHandlingType.AssignNullValue) },
            { GOODS_INDIVIDUALDISCOUNT_FIELD_NAME, new SynchronizationFields.ForeignKeyField(GOODS_INDIVIDUALDISCOUNT_FIELD_NAME,
                "Goods", "Server_PohodaId", ReferencedValueMissingHandlingType.AssignNullValue) },
            { PRICE_LIST_GROUP_GUID_FIELD_NAME, new SynchronizationFields.ForeignKeyField(PRICE_LIST_GROUP_GUID_FIELD_NAME,
                "PriceListGroups", "Server_PohodaId", ReferencedValueMissingHandlingType.AssignNullValue) },
        };
        /// <summary>
        /// The company and goods references are resolved through foreign key fields, so the raw
        /// fields are excluded from direct synchronization.
        /// </summary>
        private readonly string[] ignoredFields = new[] { COMPANIES_INDIVIDUALDISCOUNT_FIELD_NAME, GOODS_INDIVIDUALDISCOUNT_FIELD_NAME };

        /// <summary>
        /// All three constructors fix the table name "IndividualDiscounts"; only the first takes an
        /// explicit item GUID, and the third takes no source row.
        /// </summary>
        public IndividualDiscountsOutlookItem(IClientVersionAwareItemStore itemStore, EnumerationsManager enumerationsManager, Guid itemGuid, PohodaLocalization pohodaLocalization, DataRow sourceData) :
            base(itemStore, enumerationsManager, itemGuid, "IndividualDiscounts", pohodaLocalization, sourceData)
        { }

        public IndividualDiscountsOutlookItem(IClientVersionAwareItemStore itemStore, EnumerationsManager enumerationsManager, PohodaLocalization pohodaLocalization, DataRow sourceData) :
            base(itemStore, enumerationsManager, "IndividualDiscounts", pohodaLocalization, sourceData)
        { }

        public IndividualDiscountsOutlookItem(IClientVersionAwareItemStore itemStore) : base(itemStore, "IndividualDiscounts")
        { }

        public override Dictionary<string, ISynchronizationField> AdditionalSynchronizationFields => synchronizationFields;

        /// <summary>
        /// A new array is built on every access by appending commonIgnoredFields to this class's
        /// two names.
        /// </summary>
        public override string[] IgnoredFields => Enumerable.ToArray(Enumerable.Concat(ignoredFields, commonIgnoredFields));

        public override void SetFieldValue(string fieldName, Type itemType = null, object itemValue = null)
        {
            // Percentage conversion happens only when both flags are false, the field is Discount
            // and a value is given; every other case stores the value exactly as passed.
            if (suspendSynchronizationFieldsProcessing || importFromPohoda || fieldName != DISCOUNT_FIELD_NAME || itemValue == null)
            {
                base.SetFieldValue(fieldName, itemType, itemValue);
            }
            else
            {
                // Incoming percentages are stored as fractions rounded to four decimals, e.g. 12.5
                // becomes 0.125. A null value is passed through unchanged.
                base.SetFieldValue(fieldName, null, Math.Round((Convert.ToDecimal(itemValue) / 100), 4));
            }
        }

        protected override object GetFieldValue(string fieldName)
        {
            // Reading converts only when both flags are true, the reverse of the condition used
            // when writing. A null stored discount reads as 0, because Convert.ToDecimal returns 0
            // for null.
            if (suspendSynchronizationFieldsProcessing && importFromPohoda)
            {
                if (fieldName == DISCOUNT_FIELD_NAME)
                {
                    // The stored fraction is converted back to a percentage, e.g. 0.125 becomes
                    // 12.5.
                    return Convert.ToDecimal(base.GetFieldValue(fieldName)) * 100;
                }
                else
                {
                    return base.GetFieldValue(fieldName);
                }
            }
            else
            {
                return base.GetFieldValue(fieldName);
            }
        }

        protected override DateTime? GetPriceChangedDate(string fieldName)
        {
            // Every price field gets the same local synchronization time, whatever fieldName is
            // passed.
            return DateTime.Now;
        }

        internal override bool OnBeforeSaveChangesToItemStore()
        {
            // The currency of a discount is taken from the product it refers to.
            Guid? goodsItemGuid = this.GetGuid(GOODS_INDIVIDUALDISCOUNT_FIELD_NAME);
            // The currency is overwritten only when a product is referenced and that product has a
            // currency set; otherwise the currency mapped from the source stays.
            if (goodsItemGuid != null)
            {
                OutlookItem goodsItem = itemStore.LoadItem(goodsItemGuid.Value, "Goods");
                Guid? currencyEn = goodsItem.GetGuid(GOODS_CURRENCY_FIELD_NAME);
                if (currencyEn != null)
                {
                    // The value is written without processing because it is already the
                    // enumeration item's GUID, so the currency field's mapping must not run on it
                    // again.
                    SetFieldValueWithoutProcessing(CURRENCY_FIELD_NAME, typeof(Guid), currencyEn.Value);
                }
            }
            else
            {
                // Without a product a fixed price has no meaning, so only the discount is kept.
                RemoveField(PRICE_FIELD_NAME);
            }

            // The base check runs after the currency and price changes, so those changes are made
            // even when it then rejects the item.
            return base.OnBeforeSaveChangesToItemStore();
        }
    }
}
