/*
 * Builds Pohoda invoice line items from cart goods and appends them to the invoice detail of the
 * parent data pack. For corrective tax invoices, an item whose unit price is negative is rewritten
 * so that the unit price is positive and its price, total and VAT amounts are negative. Deleting
 * local item records is limited by the record's accounting unit and by the related cart's
 * EffectiveFrom year. Several invoice-only fields are ignored, read-only or handled here before
 * the shared field switch of the base.
 */
using System;
using System.Linq;
using jalsaRen.Core.Api.Pohoda.Enumerations;
using jalsaRen.Core.Api.Pohoda.Interfaces;
using jalsaRen.Core.Api.Pohoda.Models;
using jalsaRen.Core.Api.Pohoda.Models.Types;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.Api.Pohoda.Data.SynchronizationObjects.GoodsInCartRelatedSynchronizationObjects
{
    /// <summary>
    /// Invoice item synchronization object
    /// </summary>
    public class InvoiceItemsSynchronizationObject : GoodsInCartsItemsBase
    {
        /// <summary>
        /// Extra invoice-only field names, appended to the base's ignored list by the property
        /// below.
        /// </summary>
        private readonly string[] ignoredPohodaSynchronizationFields = new string[]
        {
            "Sel",
            "TextMode",
            "Prenes",
            "DatExp",
        };

        protected override string[] IgnoredPohodaSynchronizationFields => base.IgnoredPohodaSynchronizationFields.Concat(ignoredPohodaSynchronizationFields).ToArray();
        public InvoiceItemsSynchronizationObject(PohodaSynchronizationSettingsProviderBase settingsProvider, IPohodaDataProvider dataProvider)
            : base(SynchronizationObject.InvoiceItems, 12, settingsProvider, dataProvider)
        {
        }

        public override CartSourceType PohodaDataSourceType => CartSourceType.Invoice;

        public override bool CanPerformManualImportToPohoda => false;
        /// <summary>
        /// SetLastSynchronized copies the last-synchronized time of Invoices to this object.
        /// </summary>
        protected override SynchronizationObject ParentSynchronizationObject => SynchronizationObject.Invoices;

        protected override void OnDeleteItem(System.Collections.Generic.KeyValuePair<Guid, int> itemToBeDeleted)
        {
            // A record that cannot be loaded is kept. A record with no Pohoda accounting unit is
            // deleted only if its related GOODSINCART item exists and its EffectiveFrom is in the
            // current year or later. A missing EffectiveFrom falls back to MinValue (year 1), so
            // such a record is kept.
            OutlookItem document = itemStore.LoadItem(itemToBeDeleted.Key, synchronizationFolderName);
            if (document == null) return;

            string pohodaAccountingUnit = document.GetString("Server_PohodaAccountingUnit");
            if (pohodaAccountingUnit == null)
            {
                OutlookItem invoiceInCart = relationsManager.GetSingleRelatedItem(document.ItemGuid, "GOODSINCART");
                if (invoiceInCart == null) return;
                var itemEffectiveFrom = invoiceInCart.GetDateTime("EffectiveFrom", DateTime.MinValue);
                if (itemEffectiveFrom.Value.Year < DateTime.Now.Year) return;
            }

            base.OnDeleteItem(itemToBeDeleted);
        }

        /// <inheritdoc />
        protected override InvoiceItemAndOrderItemBase GetDetailItem(DataPack dataPack, OutlookItem cartItem, OutlookItem goodInCartItem, OutlookItem goodItem = null)
        {
            InvoiceItemAndOrderItemBase invoiceItem = base.GetDetailItem(dataPack, cartItem, goodInCartItem, goodItem);

            // The base sets exactly one of the two blocks, so itemCurrency is not null here.
            ItemCurency itemCurrency = invoiceItem.HomeCurrency ?? invoiceItem.ForeignCurrency;

            switch (dataPack.DataPackItem.Invoice.InvoiceHeader.InvoiceType)
            {
                case InvoiceType.IssuedCorrectiveTax:
                case InvoiceType.ReceivedCorrectiveTax:
                    // Example: unit price -100, Price 200, PriceSum 242 and PriceVAT 42 become
                    // 100, -200, -242 and -42. Price is not null-checked because the base always
                    // sets it.
                    if (itemCurrency.UnitPrice == null || itemCurrency.UnitPrice.Value >= decimal.Zero) break;

                    itemCurrency.UnitPrice = Math.Abs(itemCurrency.UnitPrice.Value);
                    itemCurrency.Price = -Math.Abs(itemCurrency.Price.Value);
                    if (itemCurrency.PriceSum != null)
                    {
                        itemCurrency.PriceSum = -Math.Abs(itemCurrency.PriceSum.Value);
                    }
                    if (itemCurrency.PriceVAT != null)
                    {
                        itemCurrency.PriceVAT = -Math.Abs(itemCurrency.PriceVAT.Value);
                    }
                    break;
            }

            return invoiceItem;
        }

        protected override InvoiceItemAndOrderItemBase CreateNewItem()
        {
            // Coefficient starts at 1, and a mapped MJKoef value replaces it.
            return new InvoiceItem { Coefficient = 1.0M };
        }

        protected override void AddItemToDataPack(DataPack dataPack, InvoiceItemAndOrderItemBase item)
        {
            if (!(item is InvoiceItem))
            {
                throw new InvalidOperationException("Item has to be of InvoiceItem type");
            }

            // Appending at the end is what GetDetailObject and the field setter rely on when they
            // take Last().
            dataPack.DataPackItem.Invoice.InvoiceDetail.InvoiceItems.Add((InvoiceItem)item);
        }



        protected override InvoiceItemAndOrderItemBase GetDetailObject(DataPack dataPack)
        {
            // Last() throws InvalidOperationException when the invoice has no items yet.
            return dataPack.DataPackItem.Invoice.InvoiceDetail.InvoiceItems.Last();
        }

        /// <inheritdoc />
        protected override void SetPohodaFieldValueInternal(DataPack dataPack, OutlookItem outlookItem, string fieldName, object value)
        {
            InvoiceItem invoiceItem = dataPack.DataPackItem.Invoice.InvoiceDetail.InvoiceItems.Last();

            switch (fieldName)
            {
                case "Mnozstvi":
                    ItemCurency itemCurrency = invoiceItem.HomeCurrency ?? invoiceItem.ForeignCurrency;
                    // When ShouldNormalizeQuantityAndPrice holds for the current unit price, the
                    // mapped value is not used and only an existing quantity is made negative.
                    // Otherwise the base sets the quantity from the value.
                    if (ShouldNormalizeQuantityAndPrice(dataPack, itemCurrency.UnitPrice))
                    {
                        if (invoiceItem.Quantity.HasValue)
                        {
                            invoiceItem.Quantity = -Math.Abs(invoiceItem.Quantity.Value);
                        }
                        return;
                    }
                    base.SetPohodaFieldValueInternal(dataPack, outlookItem, fieldName, value);
                    return;
                case "ParSym":
                    OnSetValueOnReadOnlyField(fieldName);
                    return;
                case "RelTpDPH":
                    // The as-cast turns a non-string value into a null Id. The break leaves the
                    // switch just as a return would.
                    invoiceItem.ClassificationVAT = new ClassificationVatType { Id = value as string };
                    break;
                case "RelZaruka":
                    invoiceItem.GuaranteeType = value as string;
                    break;
                case "Zaruka":
                    // Unboxing to int? accepts only a boxed int or null; any other type throws.
                    invoiceItem.Guarantee = (int?)value;
                    break;
                case "CmKurs":
                case "CmMnoz":
                case "KcKRozd":
                    {
                        OnSetValueOnReadOnlyField(fieldName);
                        return;
                    }
                case "JCbezDPH":
                // These fields are ignored here without any warning.
                case "FA.Datum":
                case "FA.RelTpFak":
                    return;
                default:
                    {
                        base.SetPohodaFieldValueInternal(dataPack, outlookItem, fieldName, value);
                        return;
                    }
            }
        }

        private bool ShouldNormalizeQuantityAndPrice(DataPack dataPack, decimal? unitPrice)
        {
            // True only for the two corrective tax invoice types when the unit price is negative;
            // every other invoice type gives false.
            switch (dataPack.DataPackItem.Invoice.InvoiceHeader.InvoiceType)
            {
                case InvoiceType.IssuedCorrectiveTax:
                case InvoiceType.ReceivedCorrectiveTax:
                    return unitPrice != null && unitPrice.Value < decimal.Zero;
                default:
                    return false;
            }
        }
    }
}
