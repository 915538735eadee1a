/*
 * Gives each goods-in-cart row lacking PurchaseCurrencyEn a purchase currency. The value is copied
 * from its SaleCurrencyEn or, when that is also missing, taken from the store's default currency.
 */
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace jalsaRen.Core.GUI.BasicVersionDataImporter.Processors
{
    class FillMissingGoodsInCartPurchaseCurrencyProcessor : BaseProcessor
    {
        public FillMissingGoodsInCartPurchaseCurrencyProcessor(ILocalItemStore itemStore, Dictionary<string, Dictionary<Guid, DataImportOutlookItem>> databaseTables) : base(itemStore, databaseTables)
        {
        }

        public override void Process()
        {
            if (!databaseTables.ContainsKey("GoodsInCart")) return;
            var rowsToUpdate = databaseTables["GoodsInCart"].Values.Where(x => !x.GetGuid("PurchaseCurrencyEn").HasValue);
            if (rowsToUpdate.IsEmpty()) return;

            // Looked up once, after the empty check, so a table with no missing purchase currency
            // never queries the store for it.
            Guid defaultCurrencyIdentifier = new CurrencyExchangeRateHelper(itemStore).GetDefaultCurrencyIdentifier();

            foreach (var row in rowsToUpdate)
            {
                Guid? saleCurrency = row.GetGuid("SaleCurrencyEn");
                // Rows with neither currency all get the same default value.
                row.SetGuid("PurchaseCurrencyEn", saleCurrency != null ? saleCurrency : defaultCurrencyIdentifier);
            }
        }
    }
}
