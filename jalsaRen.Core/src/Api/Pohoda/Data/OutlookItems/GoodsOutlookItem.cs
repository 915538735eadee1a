/*
 * Adapts a goods (product) record to Pohoda synchronization. It adds mappings for supplier,
 * currencies, unit, product type, price list group and VAT rate. The duplicate check matches on
 * code plus structure and can retry once after appending the Pohoda row id to the code. Outside a
 * Pohoda import, SetFieldValue intercepts three fields: a sale price change stamps
 * SalePriceChanged, inventory quantity is rounded, and the VAT rate is derived from the Pohoda
 * prices. The nested ProductTypeEnumerationField turns Pohoda's numeric product type into a
 * ProductType enumeration value.
 */
using jalsaRen.Core.Api.Pohoda.Enumerations;
using jalsaRen.Core.Api.Pohoda.Interfaces;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using System;
using System.Collections.Generic;
using System.Data;

namespace jalsaRen.Core.Api.Pohoda.Data.OutlookItems
{
    /// <summary>
    /// Goods outlook item
    /// </summary>
    internal class GoodsOutlookItem : SynchronizationOulookItemBase
    {
        private const string CODE_FIELD_NAME = "Code";
        private const string STRUCTURE_FIELD_NAME = "Structure";
        private const string SALE_PRICE_FIELD_NAME = "SalePrice";
        private const string SALE_PRICE_CHANGED_FIELD_NAME = "SalePriceChanged";
        private const string INVENTORY_QUANTITY_FIELD_NAME = "InventoryQuantity";
        private const string VAT_RATE_FIELD_NAME = "VATRate";
        private const string POHODA_CODE_FIELD_NAME = "IDS";
        private const string POHODA_STRUCTURE_FIELD_NAME = "Struktura";
        /// <summary>
        /// Supplier relates to Companies through SUPPLIER, matched on Server_PohodaId, and becomes
        /// null when no company is found. Currencies and units map by value and create missing
        /// enumeration entries. TypeEn uses the custom numeric mapping below.
        /// </summary>
        private readonly Dictionary<string, ISynchronizationField> synchronizationFields = new Dictionary<string, ISynchronizationField>()
        {
            { "Supplier", new SynchronizationFields.RelationField("Supplier", "Companies", "SUPPLIER", "Server_PohodaId", ReferencedValueMissingHandlingType.AssignNullValue, null) },
            { "SaleCurrencyEn", new SynchronizationFields.EnumerationField("SaleCurrencyEn", "Currency", EnumerationMappingType.ByValue, ReferencedValueMissingHandlingType.CreateNewValue) },
            { "PurchaseCurrencyEn", new SynchronizationFields.EnumerationField("PurchaseCurrencyEn", "Currency", EnumerationMappingType.ByValue, ReferencedValueMissingHandlingType.CreateNewValue) },
            { "UnitEn", new SynchronizationFields.EnumerationField("UnitEn", "Units", EnumerationMappingType.ByValue, ReferencedValueMissingHandlingType.CreateNewValue) },
            { "TypeEn", new ProductTypeEnumerationField() },
            { "PriceListGroupGUID", new SynchronizationFields.ForeignKeyField("PriceListGroupGUID", "PriceListGroups", "Server_PohodaId", ReferencedValueMissingHandlingType.AssignNullValue) },
            { "VATRate", new SynchronizationFields.VatRateSynchronizationField("VATRate") }
        };
        /// <summary>
        /// Only the two source-row constructors create this helper. The store-only constructor
        /// leaves it null, so CheckForDuplicity needs an item built with source data.
        /// </summary>
        private readonly GoodsHelper goodsHelper;

        public GoodsOutlookItem(IClientVersionAwareItemStore itemStore, EnumerationsManager enumerationsManager, Guid itemGuid, PohodaLocalization pohodaLocalization, DataRow sourceData) :
            base(itemStore, enumerationsManager, itemGuid, "Goods", pohodaLocalization, sourceData)
        {
            goodsHelper = new GoodsHelper(this.itemStore);
        }

        public GoodsOutlookItem(IClientVersionAwareItemStore itemStore, EnumerationsManager enumerationsManager, PohodaLocalization pohodaLocalization, DataRow sourceData) :
            base(itemStore, enumerationsManager, "Goods", pohodaLocalization, sourceData)
        {
            goodsHelper = new GoodsHelper(this.itemStore);
        }

        public GoodsOutlookItem(IClientVersionAwareItemStore itemStore) : base(itemStore, "Goods")
        { }

        public override Dictionary<string, ISynchronizationField> AdditionalSynchronizationFields => synchronizationFields;

        /// <summary>
        /// Runs at most two checks. For example, with code ABC and Pohoda ID 42, a clash renames
        /// the code to ABC_42 and checks again. If that still clashes, the suffix is already
        /// present, the loop ends, and the warning names ABC_42.
        /// </summary>
        internal override bool CheckForDuplicity(DataRow[] pohodaData)
        {
            string code = this.GetString(CODE_FIELD_NAME);
            string structure = this.GetString(STRUCTURE_FIELD_NAME);
            Guid? originatingItemGuid;

            do
            {
                if (!goodsHelper.IsGoodsItemDuplicate(ItemGuid, code, structure, out originatingItemGuid))
                {
                    return true;
                }
            } while (TryToResolveDuplicity(ref code));

            Logger.LogWarning("Product with code " + code + " and structure " + structure +
                " already exists in the system and cannot be imported due to duplicity check.");

            string message = string.Format(GetResourceString("PohodaSynchronizationDuplicatedGood"), code, structure);
            // The conflicted field is reported as "Code+Structure", and the value joins code and
            // structure with "+" in the same way.
            OnDuplicityFound(message, CODE_FIELD_NAME + "+" + STRUCTURE_FIELD_NAME, code + "+" + structure);

            return false;
        }

        /// <summary>
        /// Every call returns the current local time, whatever the field.
        /// </summary>
        protected override DateTime? GetPriceChangedDate(string fieldName)
        {
            return DateTime.Now;
        }

        /// <summary>
        /// Sets a value of specified field
        /// </summary>
        /// <param name="fieldName">A field name to set the value</param>
        /// <param name="itemType">A type of the field</param>
        /// <param name="itemValue">An item value of the field</param>
        public override void SetFieldValue(string fieldName, Type itemType = null, object itemValue = null)
        {
            if (!suspendSynchronizationFieldsProcessing && !importFromPohoda)
            {
                switch (fieldName)
                {
                    case SALE_PRICE_FIELD_NAME:
                        // The base setter runs first so that IsChanged sees the new price. The
                        // recursive call for SalePriceChanged is not in this switch, so it falls
                        // through to the base.
                        base.SetFieldValue(fieldName, itemType, itemValue);
                        if (IsChanged(fieldName))
                        {
                            SetFieldValue(SALE_PRICE_CHANGED_FIELD_NAME, null, DateTime.Now);
                        }
                        return;

                    case INVENTORY_QUANTITY_FIELD_NAME:
                        // Convert.ToDecimal turns null into 0. Math.Round uses banker's rounding,
                        // so 2.345 becomes 2.34 and 12.3456 becomes 12.35.
                        itemValue = Math.Round(Convert.ToDecimal(itemValue), 2);
                        break;

                    case VAT_RATE_FIELD_NAME:
                        // The incoming itemValue is ignored. The rate is derived from the source
                        // row, and a null result or one outside 0 to just below 1 falls back to
                        // the base with the original value.
                        decimal? rate = CalculateVatRate();

                        if (rate == null || rate >= 1 || rate < 0)
                        {
                            break;
                        }

                        // The computed rate is stored directly as a decimal fraction instead of
                        // going through base.SetFieldValue.
                        SetFieldValueWithoutProcessing(fieldName, typeof(decimal), rate.Value);
                        return;
                }
            }

            base.SetFieldValue(fieldName, itemType, itemValue);
        }

        /// <summary>
        /// The rate is 0 when RelDPHp is null or 0. With ProdejKc 100 and ProdejDPH 121, the result
        /// is 121/100 - 1 = 0.21. A missing or zero ProdejKc gives null. A missing ProdejDPH counts
        /// as 0, which gives -1, and the caller then rejects that value.
        /// </summary>
        private decimal? CalculateVatRate()
        {
            decimal vatRate = 0.0M;

            if (!SourceData.IsNull("RelDPHp"))
            {
                int? rateNumber = SourceData.GetInteger("RelDPHp");
                if (rateNumber != 0)
                {
                    decimal priceWithoutVat = SourceData.GetDecimal("ProdejKc") ?? Decimal.Zero;
                    if (priceWithoutVat == Decimal.Zero)
                    {
                        return null;
                    }
                    decimal priceWithVat = SourceData.GetDecimal("ProdejDPH") ?? Decimal.Zero;
                    vatRate = Math.Round((priceWithVat / priceWithoutVat) - 1, 2);
                }
            }

            return vatRate;
        }

        /// <summary>
        /// Returns false once the code already ends with _ID, which limits renaming to a single
        /// attempt.
        /// </summary>
        private bool TryToResolveDuplicity(ref string code)
        {
            int? sourceItemId = this.SourceData.GetInteger("ID");
            string postfix = string.Format("_{0}", sourceItemId);
            if (code.EndsWith(postfix))
            {
                return false;
            }

            // This updates both the caller's local code and the item's Code field, so the next
            // check and the saved record use the suffixed value.
            this.SetString(CODE_FIELD_NAME, code = code + postfix);
            return true;
        }

        /// <summary>
        /// Replaces the by-value lookup with a fixed table from Pohoda's numeric type code to
        /// ProductType names.
        /// </summary>
        private class ProductTypeEnumerationField : SynchronizationFields.EnumerationField
        {
            internal ProductTypeEnumerationField()
                : base("TypeEn", "ProductType", EnumerationMappingType.ByValue, ReferencedValueMissingHandlingType.AssignNullValue)
            { }

            internal override void SetFieldValue(string value, EnumerationsManager enumerationsManager,
                IClientVersionAwareItemStore itemStore, SynchronizationOulookItemBase item)
            {
                string enumValue;

                // Convert.ToInt32 turns a null string into 0, which then hits the unknown-value
                // case. Non-numeric text throws FormatException.
                switch (Convert.ToInt32(value))
                {
                    case 1:
                        enumValue = "Inventory";
                        break;

                    case 2:
                        enumValue = "NonInventory";
                        break;

                    case 3:
                        enumValue = "Service";
                        break;

                    case 5:
                        enumValue = "Assembly";
                        break;

                    case 6:
                        enumValue = "Bundle";
                        break;

                    case 4:
                        // Code 4 is a recognized value that is rejected on purpose, which is why
                        // it gets its own exception type separate from unknown codes.
                        throw new NotSupportedException($"Synchronizing of products referenced to RelSkTyp of value {value} is unsupported");

                    default:
                        throw new InvalidOperationException("'" + value + "' is unknown RelSkTyp value");
                }

                // The name is looked up within this field's EnumType, ProductType. A missing entry
                // throws here instead of leaving the field null.
                EnumValueItem item_enumValue = enumerationsManager.GetEnumValueItemByName(enumValue, EnumType);
                if (item_enumValue == null)
                {
                    throw new InvalidOperationException("EnumValue with name = '" + enumValue + "' could not be found");
                }

                item.SetFieldValueWithoutProcessing(FieldName, typeof(Guid), item_enumValue.ItemGuid);
            }

            /// <summary>
            /// The mapping only works one way, so reading the value back toward Pohoda is not
            /// available.
            /// </summary>
            internal override string GetFieldValue(EnumerationsManager enumerationsManager, Guid? enumerationFieldValue)
            {
                throw new NotSupportedException();
            }
        }
    }
}
