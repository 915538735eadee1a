/*
 * Converts prices between currencies and fills the derived price columns that items keep in the
 * default currency and, for some columns, in their parent's currency. Rates and the default
 * currency come from scalar functions and item searches on the injected IItemStore. A per-folder
 * description of price columns is loaded once from a table-valued function and cached; the
 * column-name getters and SetOtherCurrencyPricesOnItem both read it. For each configured column,
 * SetOtherCurrencyPricesOnItem works out the item's currency, price date and parent currency, then
 * writes the converted values back onto the item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Exceptions;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.Data.Helpers
{
    public class CurrencyExchangeRateHelper
    {
        private readonly IItemStore itemStore;
        /// <summary>
        /// When true, ConvertToCurrency returns 0 for a missing rate instead of throwing
        /// ExchangeRateNotDefinedException.
        /// </summary>
        private readonly bool zeroWhenNoRate;
        /// <summary>
        /// Configured price columns keyed by folder name; stays null until DefaultCurrencyColumns
        /// first loads it.
        /// </summary>
        private IDictionary<string, List<DefaultCurrencyColumn>> defaultCurrencyColumnsCache;
        private const string DEFAULT_CURRENCY_COLUMNS_NAME_SUFFIX = "DefaultCurrency";
        private const string PARENT_CURRENCY_COLUMNS_NAME_SUFFIX = "ParentCurrency";

        /// <summary>
        /// Loads the column table lazily. The first check skips the lock once the cache is filled.
        /// The second check, inside the lock, makes a thread that waited for the lock reuse the
        /// result of a load that just finished.
        /// </summary>
        private IDictionary<string, List<DefaultCurrencyColumn>> DefaultCurrencyColumns
        {
            get
            {
                if (defaultCurrencyColumnsCache != null)
                {
                    return defaultCurrencyColumnsCache;
                }

                lock (this)
                {
                    if (this.defaultCurrencyColumnsCache == null)
                    {
                       this.defaultCurrencyColumnsCache = LoadDefaultCurrencyColumnsUsingSqlFunction();
                    }
                }

                return defaultCurrencyColumnsCache;
            }
        }

        public CurrencyExchangeRateHelper(IItemStore itemStore, bool zeroWhenNoRate = false)
        {
            if (itemStore == null)
            {
                throw new ArgumentNullException("itemStore");
            }

            this.itemStore = itemStore;
            this.zeroWhenNoRate = zeroWhenNoRate;
        }

        public Guid GetDefaultCurrencyIdentifier()
        {
            // The cast fails if the function returns anything but a Guid.
            return (Guid)itemStore.ExecuteScalarValuedFunction("GetDefaultCurrencyIdentifier");
        }

        public Guid GetCurrencyGuidByCode(string currencyCode)
        {
            // Resolves the code through the "Currency" enumeration; an unknown code throws rather
            // than returning an empty Guid.
            EnumerationsManager em = new EnumerationsManager(itemStore, true, null);
            EnumValueItem currencyEnum = em.GetEnumValueItemByValue(currencyCode, "Currency", false);

            if (currencyEnum == null)
            {
                throw new InvalidOperationException("Cannot resolve currency '" + currencyCode + "' to jalsaRen enumeration guid.");
            }

            return currencyEnum.ItemGuid;
        }

        public Guid GetDefaultCurrencyGuidUsingApplicationSettings()
        {
            // Only the two listed modes are supported; any other DefaultCurrencyType value throws
            // NotImplementedException.
            switch (ApplicationSettings.DefaultCurrencyType)
            {
                case DefaultCurrencyType.SetByEW:
                    return GetCurrencyGuidByCode(new GlobalSettingsManager(itemStore).DefaultCurrency);
                case DefaultCurrencyType.SetByWindows:
                    return GetWindowsDefaultCurrencyGuid();
                default:
                    throw new NotImplementedException();
            }
        }

        public Guid GetWindowsDefaultCurrencyGuid()
        {
            RegionalSettings settings = new RegionalSettings();
            return GetCurrencyGuidByCode(settings.CurrencyCode);
        }

        public Guid? GetItemCurrency(IItemIdentificator itemIdentificator)
        {
            if (itemIdentificator == null)
            {
                throw new ArgumentNullException("itemIdentificator");
            }

            return GetItemCurrency(itemIdentificator.ItemGuid, itemIdentificator.FolderName);
        }

        /// <summary>
        /// Returns null both when the item cannot be loaded and when its CurrencyEn column is
        /// empty, so callers cannot tell these cases apart.
        /// </summary>
        public Guid? GetItemCurrency(Guid itemGuid, string folderName)
        {
            if (string.IsNullOrEmpty(folderName))
            {
                throw new ArgumentNullException("folderName");
            }

            OutlookItem item = itemStore.LoadItem(itemGuid, folderName);

            if (item == null)
            {
                return null;
            }

            if (item["CurrencyEn"] == null)
            {
                return null;
            }

            return (Guid?)item["CurrencyEn"];
        }

        public decimal? ConvertToDefaultCurrency(decimal? price, Guid currencyGuid, DateTime date)
        {
            if (!price.HasValue)
            {
                return price;
            }
            // The default currency is queried from the store on every call.
            Guid defaultCurrency = GetDefaultCurrencyIdentifier();

            return ConvertToCurrency(price, currencyGuid, defaultCurrency, date);
        }

        /// <summary>
        /// Nulls and same-currency requests return the input unchanged without touching the store.
        /// Otherwise the store function is asked for the converted amount at the given date.
        /// </summary>
        public decimal? ConvertToCurrency(decimal? price, Guid inputCurrencyGuid, Guid outputCurrencyGuid, DateTime date)
        {
            if (!price.HasValue)
            {
                return price;
            }

            if (inputCurrencyGuid == outputCurrencyGuid)
            {
                return price;
            }

            object[] parameters = new object[]{inputCurrencyGuid, outputCurrencyGuid, date, price};
            decimal? convertedPrice = Convert.ToDecimal(this.itemStore.ExecuteScalarValuedFunction("ConvertCurrencyOrReturnZero", parameters));

            // The store function returns zero when no rate exists, so a zero result is treated as
            // a missing rate unless the input price itself was zero. For example, 100 converted to
            // 0 either returns 0 (zeroWhenNoRate) or throws, while 0 converted to 0 is returned as
            // is.
            if (convertedPrice != default(decimal) || price == default(decimal))

            {
                return convertedPrice;
            }
            else if (zeroWhenNoRate)
            {
                return 0;
            }
            else
            {
                throw new ExchangeRateNotDefinedException(this.itemStore, inputCurrencyGuid, outputCurrencyGuid, date);
            }
        }

        /// <summary>
        /// Finds rate items that have the currency on either side and whose From..To range, bounds
        /// included, contains the date. Only the date part is compared, so the time of day is
        /// ignored.
        /// </summary>
        public OutlookItem[] GetDefinedRates(DateTime date, Guid currencyGuid)
        {
            DbQueryParameter[] parameters = new[]
                    {
                        new DbQueryParameter("@CurrencyGUID", currencyGuid), new DbQueryParameter("@Date", date.Date)
                    };

            string searchCondition = "(InputCurrencyEn = @CurrencyGUID OR OutputCurrencyEn = @CurrencyGUID) "
                                    + "AND @Date >= [From] AND @Date <= [To]";

            return itemStore.SearchItems(searchCondition, "CurrencyExchangeRates", parameters);
        }

        /// <summary>
        /// Matches one direction only. An inverse rate stored as output-to-input is not found and
        /// yields null. If several rates cover the date, the first result is used.
        /// </summary>
        public decimal? GetRate(DateTime date, Guid inputCurrencyGuid, Guid outputCurrencyGuid)
        {
            DbQueryParameter[] parameters = new[]
					{
						new DbQueryParameter("@InputCurrency", inputCurrencyGuid), new DbQueryParameter("@OutputCurrency", outputCurrencyGuid),
						new DbQueryParameter("@Date", date.Date)
					};

            string searchCondition = "InputCurrencyEn = @InputCurrency AND OutputCurrencyEn = @OutputCurrency " +
                                     "AND @Date >= [From] AND @Date <= [To]";

            OutlookItem rate = itemStore.SearchItems(searchCondition, "CurrencyExchangeRates", parameters).FirstOrDefault();
            if (rate == null)
            {
                return null;
            }
            return rate.GetDecimal("Rate");
        }

        public Guid? GetParentCurrencyOfItem(IDataItem childItem)
        {
            OutlookItem parentItem;

            // Bonuses take the currency of the related project. The other supported folders
            // delegate to dedicated store functions, and any other folder throws.
            switch (childItem.FolderName)
            {
                case "Bonuses":
                    RelationsManager relationsManager = new RelationsManager(itemStore);
                    parentItem = relationsManager.GetSingleRelatedItem(childItem.ItemGuid,
                                                                       "Projects",
                                                                       "BONUSPROJECT");
                    if (parentItem == null)
                    {
                        return null;
                    }
                    break;
                case "GoodsInCart":
                    return GetParentCurrencyUsingSqlFunction("GetParentCurrencyOfGoodsInCart", childItem.ItemGuid);
                case "Carts":
                    return GetParentCurrencyUsingSqlFunction("GetParentCurrencyOfCart", childItem.ItemGuid);
                case "WorkReports":
                    return GetParentCurrencyUsingSqlFunction("GetParentCurrencyOfWorkReport", childItem.ItemGuid);
                default:
                    throw new NotImplementedException("Getting parent currency of object type \"" + childItem.FolderName + "\" is not implemented.");
            }

            // Reached only from the Bonuses branch, after a related project was found.
            return parentItem.GetGuid("CurrencyEn");
        }

        /// <summary>
        /// Gets an array of all defined price columns, e.g. Price, PriceDefaultCurrency, PriceChanged etc.
        /// </summary>
        public string[] GetPriceColumnNames(string folderName, params PriceColumnInformationType[] informationTypes)
        {
            // Returns null for a folder with no configured price columns; otherwise concatenates
            // the names for each requested type in the order given.
            if (!DefaultCurrencyColumns.ContainsKey(folderName))
            {
                return null;
            }

            // The null-coalescing keeps SelectMany from failing if a single-type lookup returns
            // null.
            return informationTypes.SelectMany(x => GetPriceColumnNames(folderName, x) ?? new string[0]).ToArray();
        }

        /// <summary>
        /// Gets a list of names for columns of the given type;
        /// in case of items having more than one price column, e.g. Deal with price, returns all defined price columns
        /// </summary>
        /// <returns>An array of column names</returns>
        public string[] GetPriceColumnNames(string folderName, PriceColumnInformationType informationType)
        {
            if (string.IsNullOrEmpty(folderName))
            {
                throw new ArgumentNullException("folderName");
            }

            if (!DefaultCurrencyColumns.ContainsKey(folderName))
            {
                return null;
            }

            // AllColumns expands to the default-currency, parent-currency and changed-date names
            // only, not the source price or currency columns. Example: a configured "Price" column
            // with DoParent set gives PriceDefaultCurrency, PriceParentCurrency and PriceChanged.
            if (informationType == PriceColumnInformationType.AllColumns)
            {
                return GetPriceColumnNames(folderName, PriceColumnInformationType.PriceInDefaultCurrencyColumnName,
                    PriceColumnInformationType.PriceInParentCurrencyColumnName, PriceColumnInformationType.PriceChangedColumnName);
            }

            // Columns without the requested name are filtered out. An example is the
            // parent-currency name of a column that is not recalculated to the parent.
            return DefaultCurrencyColumns[folderName]
                .Select(x => GetDefaultCurrencyColumnInformation(x, informationType))
                .Where(x => x != null)
                .ToArray();
        }

        /// <summary>
        /// This getter and the three that follow return null for an unconfigured folder or an
        /// unknown source column. They throw if either argument is null or empty.
        /// </summary>
        public string GetDateChangedColumnName(string sourceColumnName, string folderName)
        {
            DefaultCurrencyColumn? column = GetDefaultCurrencyColumn(sourceColumnName, folderName);
            if (column == null)
            {
                return null;
            }

            return column.Value.DateColumnName;
        }

        public string GetCurrencyColumnName(string sourceColumnName, string folderName)
        {
            DefaultCurrencyColumn? column = GetDefaultCurrencyColumn(sourceColumnName, folderName);
            if (column == null)
            {
                return null;
            }

            return column.Value.CurrencyColumnName;
        }

        public string GetPriceParentCurrencyColumnName(string sourceColumnName, string folderName)
        {
            DefaultCurrencyColumn? column = GetDefaultCurrencyColumn(sourceColumnName, folderName);
            if (column == null)
            {
                return null;
            }

            return column.Value.ParentCurrencyColumnName;
        }

        public string GetPriceDefaultCurrencyColumnName(string sourceColumnName, string folderName)
        {
            DefaultCurrencyColumn? column = GetDefaultCurrencyColumn(sourceColumnName, folderName);
            if (column == null)
            {
                return null;
            }

            return column.Value.DefaultCurrencyColumnName;
        }

        public void SetEmptyPriceChangedFields(IDataItem item)
        {
            // Gets the changed-date column of every configured price column of the item's folder.
            string[] dateColumnNames = GetPriceColumnNames(item.FolderName, PriceColumnInformationType.PriceChangedColumnName);

            if (dateColumnNames.IsEmpty())
            {
                return;
            }
            foreach (string dateColumnName in dateColumnNames)
            {
                // Only blank dates are stamped with the current local time; existing dates are
                // kept.
                if (item[dateColumnName] == null)
                {
                    item.SetDateTime(dateColumnName, DateTime.Now);
                }
            }
        }

        public void SetOtherCurrencyPricesOnItem(OutlookItem item)
        {
            // Checking the configuration first avoids the parent-currency lookup, which throws
            // NotImplementedException for unlisted folders, when there are no columns to fill.
            if (!DefaultCurrencyColumns.ContainsKey(item.FolderName))
            {
                return;
            }

            Guid? parentCurrency = GetParentCurrencyOfItem(item);
            SetOtherCurrencyPricesOnItem(item, parentCurrency);
        }

        public void SetOtherCurrencyPricesOnItem(OutlookItem item, Guid? parentCurrency)
        {
            if (!DefaultCurrencyColumns.ContainsKey(item.FolderName))
            {
                return;
            }


            // If a conversion throws for a missing rate, columns handled earlier in this loop keep
            // their newly written values.
            foreach (DefaultCurrencyColumn column in DefaultCurrencyColumns[item.FolderName])
            {
                // Missing values fall back to the default currency, the current time and a zero
                // price. A zero price never throws in ConvertToCurrency, even when no rate exists.
                Guid itemCurrency = item.GetGuid(column.CurrencyColumnName) ?? GetDefaultCurrencyIdentifier();
                DateTime priceDate = item.GetDateTime(column.DateColumnName) ?? DateTime.Now;
                decimal price = item.GetDecimal(column.SourceColumnName) ?? 0;

                item[column.DefaultCurrencyColumnName] = ConvertToDefaultCurrency(price, itemCurrency, priceDate);

                // Only columns configured with DoParent have a parent-currency target.
                if (!string.IsNullOrEmpty(column.ParentCurrencyColumnName))
                {
                    if (parentCurrency != null)
                    {
                        item[column.ParentCurrencyColumnName] =
                            ConvertToCurrency(price, itemCurrency, parentCurrency.Value, priceDate);
                    }
                    else if (item.ColumnNames.Contains(column.ParentCurrencyColumnName))
                    {
                        item[column.ParentCurrencyColumnName] = null;
                    }
                }
            }
        }

        /// <summary>
        /// A null result from the store maps to null; any other value must be a Guid or the cast
        /// throws.
        /// </summary>
        private Guid? GetParentCurrencyUsingSqlFunction(string functionName, Guid childItemGuid)
        {
            object value = itemStore.ExecuteScalarValuedFunction(functionName, childItemGuid);

            if (value != null)
            {
                return (Guid?)value;
            }

            return null;
        }

        /// <summary>
        /// Describes one configured price column and the names of its companion columns derived
        /// from it.
        /// </summary>
        struct DefaultCurrencyColumn
        {
            public DefaultCurrencyColumn(string sourceColumnName, string dateColumnName, string currencyColumnName, bool recalculateToParentCurrency)
                : this()
            {
                this.SourceColumnName = sourceColumnName;
                // For source "Price" this is "PriceDefaultCurrency"; the parent-currency name,
                // "PriceParentCurrency", is set only when recalculation to the parent is enabled.
                this.DefaultCurrencyColumnName = sourceColumnName + DEFAULT_CURRENCY_COLUMNS_NAME_SUFFIX;
                this.ParentCurrencyColumnName = recalculateToParentCurrency
                                                    ? sourceColumnName + PARENT_CURRENCY_COLUMNS_NAME_SUFFIX
                                                    : null;
                // A null date column defaults to the source name plus "Changed", and a null
                // currency column defaults to "CurrencyEn".
                this.DateColumnName = dateColumnName ?? sourceColumnName + "Changed";
                this.CurrencyColumnName = currencyColumnName ?? "CurrencyEn";
            }

            public string SourceColumnName { get; private set; }

            public string DefaultCurrencyColumnName { get; private set; }

            public string DateColumnName { get; private set; }

            public string CurrencyColumnName { get; private set; }

            public string ParentCurrencyColumnName { get; private set; }
        }

        private IDictionary<string, List<DefaultCurrencyColumn>> LoadDefaultCurrencyColumnsUsingSqlFunction()
        {
            Dictionary<string, List<DefaultCurrencyColumn>> dictionary = new Dictionary<string, List<DefaultCurrencyColumn>>();

            // Each row describes one price column of one folder. The rows are grouped by
            // FolderName, and the columns keep the order of their rows.
            System.Data.DataSet result = this.itemStore.ExecuteTableValuedFunction("GetExchangeRatesDefaultCurrencyColumnsTable");

            // With no data the cache becomes an empty dictionary, so every folder then counts as
            // unconfigured and the function is not queried again.
            if (!result.DataSetHasData())
            {
                return dictionary;
            }

            foreach (System.Data.DataRow row in result.Tables[0].Rows)
            {
                string folderName = row.GetString("FolderName");

                if (!dictionary.ContainsKey(folderName))
                {
                    dictionary.Add(folderName, new List<DefaultCurrencyColumn>());
                }

                dictionary[folderName].Add(
                    new DefaultCurrencyColumn(
                        sourceColumnName: row.GetString("SourceColumnName"),
                        dateColumnName: row.GetString("DateColumnName"),
                        currencyColumnName: row.GetString("CurrencyEnColumnName"),
                        recalculateToParentCurrency: row.GetBoolean("DoParent", false).Value
                    )
                );
            }

            return dictionary;
        }
        
        private DefaultCurrencyColumn? GetDefaultCurrencyColumn(string sourceColumnName, string folderName)
        {
            if (string.IsNullOrEmpty(sourceColumnName))
            {
                throw new ArgumentNullException("sourceColumnName");
            }

            if (string.IsNullOrEmpty(folderName))
            {
                throw new ArgumentNullException("folderName");
            }

            if (!this.DefaultCurrencyColumns.ContainsKey(folderName))
            {
                return null;
            }

            // FirstOrDefault on a struct yields a default instance with all properties null when
            // nothing matches. If a source column appears twice, the first entry wins.
            DefaultCurrencyColumn column = this.DefaultCurrencyColumns[folderName]
                    .FirstOrDefault(x => x.SourceColumnName == sourceColumnName);

            // Comparing with the default instance is how a missing column is detected, since the
            // struct itself is never null.
            if (column.Equals(default(DefaultCurrencyColumn)))
            {
                return null;
            }
            
            return column;
        }
        
        /// <summary>
        /// Maps one information type to the matching property. AllColumns is not handled here and
        /// would throw, which is why GetPriceColumnNames expands it first.
        /// </summary>
        private string GetDefaultCurrencyColumnInformation(DefaultCurrencyColumn defaultCurrencyColumn, PriceColumnInformationType informationType)
        {
            switch (informationType)
            {
                case PriceColumnInformationType.PriceColumnName:
                    return defaultCurrencyColumn.SourceColumnName;

                case PriceColumnInformationType.PriceInDefaultCurrencyColumnName:
                    return defaultCurrencyColumn.DefaultCurrencyColumnName;

                case PriceColumnInformationType.CurrencyColumnName:
                    return defaultCurrencyColumn.CurrencyColumnName;

                case PriceColumnInformationType.PriceInParentCurrencyColumnName:
                    return defaultCurrencyColumn.ParentCurrencyColumnName;

                case PriceColumnInformationType.PriceChangedColumnName:
                    return defaultCurrencyColumn.DateColumnName;
            }

            throw new InvalidOperationException("'" + informationType + "' is unknown information type");
        }
    }
}
