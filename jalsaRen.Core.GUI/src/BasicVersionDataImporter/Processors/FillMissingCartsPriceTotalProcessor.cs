/*
 * Fills a missing PriceTotal on each cart as PriceTotalExcludingVAT plus VAT, counting either
 * missing part as 0; for example 100 and 21 give 121, and a cart with neither gives 0.
 */
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace jalsaRen.Core.GUI.BasicVersionDataImporter.Processors
{
    public class FillMissingCartsPriceTotalProcessor : BaseProcessor
    {
        public FillMissingCartsPriceTotalProcessor(ILocalItemStore itemStore, Dictionary<string, Dictionary<Guid, DataImportOutlookItem>> databaseTables) : base(itemStore, databaseTables)
        {
        }

        public override void Process()
        {
            if (!databaseTables.ContainsKey("Carts")) return;
            // Rows that already have a PriceTotal, even 0, are left alone; the query is lazy, so
            // the loop evaluates it again after Any.
            var rowsToUpdate = databaseTables["Carts"].Values.Where(x => !x.GetDecimal("PriceTotal").HasValue);
            if (!rowsToUpdate.Any()) return;

            foreach (var row in rowsToUpdate)
            {
                decimal priceTotalExcludingVAT = row.GetDecimal("PriceTotalExcludingVAT", 0).Value;
                decimal priceTotalVAT = row.GetDecimal("VAT", 0).Value;
                row.SetDecimal("PriceTotal", priceTotalExcludingVAT + priceTotalVAT);
            }
        }
    }
}
