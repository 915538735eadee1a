/*
 * Walks every row of every imported table and passes each one to a currency exchange-rate helper
 * that sets empty price-changed fields, so all tables are covered, not only carts or goods.
 */
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.Interfaces;
using System;
using System.Collections.Generic;

namespace jalsaRen.Core.GUI.BasicVersionDataImporter.Processors
{
    public class FillEmptyPriceChangedColumnsProcessor : BaseProcessor
    {
        public FillEmptyPriceChangedColumnsProcessor(ILocalItemStore itemStore, Dictionary<string, Dictionary<Guid, DataImportOutlookItem>> databaseTables) : base(itemStore, databaseTables) 
        {
        }

        public override void Process()
        {
            // One helper built from the store serves all rows.
            CurrencyExchangeRateHelper currencyExchangeRateHelper = new CurrencyExchangeRateHelper(itemStore);

            foreach (string table in databaseTables.Keys)
            {
                foreach (var item in databaseTables[table].Values)
                {
                    currencyExchangeRateHelper.SetEmptyPriceChangedFields(item);
                }
            }
        }
    }
}
