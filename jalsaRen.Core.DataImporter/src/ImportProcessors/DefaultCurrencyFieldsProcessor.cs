/*
 * Fills each default-currency price field by converting the matching price into the default
 * currency. ProcessField strips the DefaultCurrency suffix to find the price column, then finds
 * its currency and date-changed columns. It throws if the currency is not already set. A missing
 * change date becomes the current time, and the price is converted at that date and written to the
 * field.
 */
using jalsaRen.Core.DataImporter.Data;
using jalsaRen.Core.DataImporter.Interfaces;
using jalsaRen.Core.DataImporter.ImportItemResults;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Interfaces.DataImport;
using jalsaRen.Core.Extensions;
using System;

namespace jalsaRen.Core.DataImporter.ImportProcessors
{
    class DefaultCurrencyFieldsProcessor : CopyNumericFieldsData
    {
        private const string DEFAULT_CURRENCY_COLUMN_NAME_SUFFIX = "DefaultCurrency";
        private readonly CurrencyExchangeRateHelper currencyHelper;

        public DefaultCurrencyFieldsProcessor(
            IUserLicenseLocalItemStore itemStore,
            IImportFieldsProvider fieldsProvider)
            : base(itemStore, fieldsProvider.GetDefaultCurrencyPriceFields())
        {
            currencyHelper = new CurrencyExchangeRateHelper(itemStore, false);
        }

        protected override void ProcessField(ImportItemContainer itemContainer, ImportFieldDefinition importFieldDefinition, Action<ImportProcessFailedResultBase> onProcessOperationFailed)
        {
            // Example: the field "SalePriceDefaultCurrency" gives the price column "SalePrice";
            // every occurrence of the suffix is removed.
            var priceColumnName = importFieldDefinition.InternalName.Replace(DEFAULT_CURRENCY_COLUMN_NAME_SUFFIX, null);

            var priceChangedColumnName = currencyHelper.GetDateChangedColumnName(priceColumnName, itemContainer.Item.FolderName);
            var priceCurrencyColumnName = currencyHelper.GetCurrencyColumnName(priceColumnName, itemContainer.Item.FolderName);

            if (itemContainer.Item[priceCurrencyColumnName] == null)
            {
                throw new InvalidOperationException(priceCurrencyColumnName +
                    " should be set by FillDefaultCurrencyProcessor.");
            }
            
            // The conversion needs a date, so an item without one gets the current time.
            if (itemContainer.Item[priceChangedColumnName] == null)
            {
                itemContainer.Item.SetDateTime(priceChangedColumnName, DateTime.Now);
            }

            SetDefaultCurrencyPrice(itemContainer.Item, priceColumnName, priceCurrencyColumnName, priceChangedColumnName, importFieldDefinition.InternalName);
        }

        private void SetDefaultCurrencyPrice(
            IDataItem item,
            string priceColumnName,
            string priceCurrencyColumnName,
            string priceChangedColumnName,
            string salePriceDefaultCurrencyColumnName)
        {
            Guid? priceCurrency = item.GetGuid(priceCurrencyColumnName);
            decimal? price = item.GetDecimal(priceColumnName);
            DateTime priceChanged = (DateTime)item[priceChangedColumnName];
            decimal? priceConverted;

            try
            {
                // priceCurrency.Value depends on the currency check that ProcessField makes first.
                priceConverted = currencyHelper.ConvertToDefaultCurrency(price, priceCurrency.Value, priceChanged);
            }
            catch (Core.Exceptions.ExchangeRateNotDefinedException)
            {
                // Without an exchange rate for this currency and date, the target field is left
                // unchanged and no failure is reported.
                return;
            }

            item.SetDecimal(salePriceDefaultCurrencyColumnName, priceConverted);
        }
    }
}
