/*
 * Fills a missing ForPayment on each cart as PriceTotal minus Paid, counting a missing value as 0;
 * for example 120 and 20 give 100. A cart still lacking PriceTotal counts it as 0 here, so running
 * the price-total filler first changes the result.
 */
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace jalsaRen.Core.GUI.BasicVersionDataImporter.Processors
{
    public class FillMissingCartsForPaymentProcessor : BaseProcessor
    {
        public FillMissingCartsForPaymentProcessor(ILocalItemStore itemStore, Dictionary<string, Dictionary<Guid, DataImportOutlookItem>> databaseTables) : base(itemStore, databaseTables)
        {
        }

        public override void Process()
        {
            if (!databaseTables.ContainsKey("Carts")) return;
            var rowsToUpdate = databaseTables["Carts"].Values.Where(x => !x.GetDecimal("ForPayment").HasValue);
            if (!rowsToUpdate.Any()) return;

            foreach (var row in rowsToUpdate)
            {
                decimal priceTotal = row.GetDecimal("PriceTotal", 0).Value;
                decimal paid = row.GetDecimal("Paid", 0).Value;
                row.SetDecimal("ForPayment", priceTotal - paid);
            }
        }
    }
}
