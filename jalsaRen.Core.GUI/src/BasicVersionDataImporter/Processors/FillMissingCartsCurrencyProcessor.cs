/*
 * Gives each cart lacking CurrencyEn a currency. It takes the sale currency of the goods row
 * reached through the cart's first GOODSINCART relation. When there is no such relation, or that
 * goods row has no sale currency, it uses the store's default currency. It reads Relations, so it
 * must run before the migration step that removes that table.
 */
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace jalsaRen.Core.GUI.BasicVersionDataImporter.Processors
{
    public class FillMissingCartsCurrencyProcessor : BaseProcessor
    {
        public FillMissingCartsCurrencyProcessor(ILocalItemStore itemStore, Dictionary<string, Dictionary<Guid, DataImportOutlookItem>> databaseTables) : base(itemStore, databaseTables)
        {
        }

        public override void Process()
        {
            if (!databaseTables.ContainsKey("Carts")) return;
            var rowsToUpdate = databaseTables["Carts"].Values.Where(x => !x.GetGuid("CurrencyEn").HasValue);
            if (!rowsToUpdate.Any()) return;
            // Looked up once, and only when some cart needs it.
            Guid defaultCurrencyIdentifier = new CurrencyExchangeRateHelper(itemStore).GetDefaultCurrencyIdentifier();
            foreach (var item in rowsToUpdate)
            {
                Guid valueToBeUsed = databaseTables["Relations"].Values.Where(x => x.GetString("RelationType") == "GOODSINCART" && x.GetGuid("ItemGUID1") == item.ItemGuid).FirstOrDefault()?.
                    Pipe(x => databaseTables["GoodsInCart"][x.GetGuid("ItemGUID2").Value].GetGuid("SaleCurrencyEn")) ?? defaultCurrencyIdentifier;
                item.SetGuid("CurrencyEn", valueToBeUsed);
            }
        }
    }
}
