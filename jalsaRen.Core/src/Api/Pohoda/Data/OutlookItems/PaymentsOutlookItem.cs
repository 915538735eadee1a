/*
 * Wraps a payment record from a source data row as a synchronizable item in the "Payments" folder.
 * Before it is saved, it finds the cart whose server-side id equals the row's "FA.ID" value and
 * stops if none exists. It then copies the row's "DatumU" date into "Date" and, for a new item
 * only, queues a "PAID_CART" relation to that cart. The same cart lookup feeds the parent
 * currency, which is read from the item related to the cart. The change check and the price change
 * date both rest on that same "Date"/"DatumU" value.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using jalsaRen.Core.Api.Pohoda.Data.OutlookItems.SynchronizationFields;
using jalsaRen.Core.Api.Pohoda.Enumerations;
using jalsaRen.Core.Api.Pohoda.Interfaces;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.Api.Pohoda.Data.OutlookItems
{
    internal class PaymentsOutlookItem : SynchronizationOulookItemBase
    {
        private const string CURRENCY_FIELD_NAME = "CurrencyEn";
        private const string PARENT_CURRENCY_FIELD_NAME = "PaidParentCurrency";

        /// <summary>
        /// Keyed by field name so the base class can find the extra currency field; the field maps
        /// "Currency" by enumeration value and uses ThrowException handling for a missing
        /// referenced value.
        /// </summary>
        private readonly Dictionary<string, ISynchronizationField> synchronizationFields = new Dictionary<string, ISynchronizationField>
        {
            {CURRENCY_FIELD_NAME, new EnumerationField(CURRENCY_FIELD_NAME, "Currency", EnumerationMappingType.ByValue, ReferencedValueMissingHandlingType.ThrowException) }
        };

        public PaymentsOutlookItem(IClientVersionAwareItemStore itemStore, EnumerationsManager enumerationsManager, Guid itemGuid, PohodaLocalization pohodaLocalization, DataRow sourceData)
            : base(itemStore, enumerationsManager, itemGuid, "Payments", pohodaLocalization, sourceData)
        {
        }

        public PaymentsOutlookItem(IClientVersionAwareItemStore itemStore, EnumerationsManager enumerationsManager, PohodaLocalization pohodaLocalization, DataRow sourceData)
            : base(itemStore, enumerationsManager, "Payments", pohodaLocalization, sourceData)
        {
        }

        public PaymentsOutlookItem(IClientVersionAwareItemStore itemStore)
            : base(itemStore, "Payments")
        {
        }

        public override Dictionary<string, ISynchronizationField> AdditionalSynchronizationFields
        {
            get { return synchronizationFields; }
        }

        /// <summary>
        /// Returns false without touching the item when no cart matches; otherwise it stamps the
        /// date and queues the relation, then returns whatever the base hook returns.
        /// </summary>
        internal override bool OnBeforeSaveChangesToItemStore()
        {
            var cartItemIdentificator = GetCartToBeRelated();
            if (cartItemIdentificator == null)
            {
                // there is no order/faktura selected
                return false;
            }

            // The date is set without processing, so no synchronization-field conversion applies;
            // IsChanged below checks this field on its own, ahead of the mapping items.
            SetFieldValueWithoutProcessing("Date", null, SourceData.GetDateTime("DatumU"));

            CreateCartPaidRelation(cartItemIdentificator);

            return base.OnBeforeSaveChangesToItemStore();
        }

        protected override bool IsChanged(MappingItem[] mappingItems)
        {
            // A differing Date is enough to report a change, even when every mapped field is
            // unchanged.
            if (IsChanged("Date", null))
            {
                return true;
            }

            return base.IsChanged(mappingItems);
        }

        /// <summary>
        /// Runs the cart search again and asks for the single item related to that cart as "CART";
        /// only Projects and Leads items give a currency, and any other folder or no related item
        /// gives null.
        /// </summary>
        protected override Guid? GetParentCurrency()
        {
            var cartItemIdentificator = GetCartToBeRelated();
            var relatedItem = relationsManager.GetSingleRelatedItem(cartItemIdentificator.ItemGuid, "CART");

            if (relatedItem == null)
            {
                return null;
            }

            var folderName = relatedItem.FolderName;
            switch (folderName)
            {
                case "Projects":
                case "Leads":
                    return relatedItem.GetGuid(CURRENCY_FIELD_NAME);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Every field gets the same date, the payment's "DatumU" from the source row, whatever
        /// field name is passed.
        /// </summary>
        protected override DateTime? GetPriceChangedDate(string fieldName)
        {
            return SourceData.GetDateTime("DatumU");
        }

        private void CreateCartPaidRelation(ItemIdentificator cartToBeRelated)
        {
            // Existing payments are skipped, so saving the same payment again does not queue a
            // second PAID_CART relation.
            if (!IsNewItem)
            {
                return;
            }

            PrepareRelationForCreate(cartToBeRelated.ItemGuid, cartToBeRelated.FolderName, "PAID_CART");
        }

        private ItemIdentificator GetCartToBeRelated()
        {
            // The row's "FA.ID" links the payment to a cart; without a value there is nothing to
            // search for.
            var pohodaId = SourceData.GetInteger("FA.ID");
            if (!pohodaId.HasValue)
            {
                return null;
            }

            const string FILTER = "Server_PohodaId = @PohodaId";
            // The id is passed as a query parameter rather than placed in the filter text.
            var filterParam = new DbQueryParameter("@PohodaId", pohodaId.Value);

            var cartsWithSpecificPohodaId = itemStore.SearchItemsIdentifiers(FILTER, "Carts", filterParam.ConvertToArray());
            if (cartsWithSpecificPohodaId.IsEmpty())
            {
                return null;
            }

            // When several carts share the id, the first identifier returned by the search is
            // used.
            return cartsWithSpecificPohodaId.First();
        }
    }
}
