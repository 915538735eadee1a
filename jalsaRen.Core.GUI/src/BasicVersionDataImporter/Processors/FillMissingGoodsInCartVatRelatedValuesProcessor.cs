/*
 * For goods-in-cart rows lacking SalePriceExcludingVAT, treats the stored prices as carrying no
 * VAT: the excluding-VAT prices copy SalePrice and PriceTotal, and the three VAT fields become 0.
 */
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace jalsaRen.Core.GUI.BasicVersionDataImporter.Processors
{
    public class FillMissingGoodsInCartVatRelatedValuesProcessor : BaseProcessor
    {
        public FillMissingGoodsInCartVatRelatedValuesProcessor(ILocalItemStore itemStore, Dictionary<string, Dictionary<Guid, DataImportOutlookItem>> databaseTables) : base(itemStore, databaseTables)
        {
        }

        public override void Process()
        {
            if (!databaseTables.ContainsKey("GoodsInCart")) return;
            var rowsToSet = databaseTables["GoodsInCart"].Values.Where(x => !x.GetDecimal("SalePriceExcludingVAT").HasValue);
            if (!rowsToSet.Any()) return;

            foreach (var item in rowsToSet)
            {
                item.SetDecimal("SalePriceExcludingVAT", item.GetDecimal("SalePrice"));
                // PriceTotalExcludingVAT is set even if it already had a value, since the filter
                // checks only SalePriceExcludingVAT; a SalePrice of 50 gives a
                // SalePriceExcludingVAT of 50 and a VATRate of 0.
                item.SetDecimal("PriceTotalExcludingVAT", item.GetDecimal("PriceTotal"));

                item.SetDecimal("VATRate", 0);
                item.SetDecimal("VATTotal", 0);
                item.SetDecimal("VAT", 0);
            }
        }
    }
}
