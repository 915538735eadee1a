/*
 * Synchronizes price items in the Prices folder. Beyond the base fields it adds a currency mapped
 * through enumerations by value, plus foreign keys to a sale price, a goods item and a price-list
 * group. Each foreign key is resolved against ServerPohodaId in its target folder. The three
 * constructors differ only in whether they receive an item guid and source data, and every one
 * fixes the folder to Prices.
 */
using jalsaRen.Core.Api.Pohoda.Data.OutlookItems.SynchronizationFields;
using jalsaRen.Core.Api.Pohoda.Enumerations;
using jalsaRen.Core.Api.Pohoda.Interfaces;
using jalsaRen.Core.Data;
using jalsaRen.Core.Exceptions;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using System;
using System.Collections.Generic;
using System.Data;
using jalsaRen.Core.Api.Pohoda.Constants;

namespace jalsaRen.Core.Api.Pohoda.Data.OutlookItems
{
	internal class PricesOutlookItem : SynchronizationOulookItemBase
	{
        /// <summary>
        /// Keyed by column name and built for each instance when it is constructed. A currency
        /// value with no match throws, while an unresolved foreign key is stored as null instead of
        /// failing the item.
        /// </summary>
        private readonly Dictionary<string, ISynchronizationField> synchronizationFields = new Dictionary<string, ISynchronizationField>
        {
            {
                ColumnNameConstants.CurrencyEn, new EnumerationField(ColumnNameConstants.CurrencyEn,
                    ColumnNameConstants.Currency, EnumerationMappingType.ByValue,
                    ReferencedValueMissingHandlingType.ThrowException)
            },

            {
                ColumnNameConstants.SalePriceGUID, new ForeignKeyField(ColumnNameConstants.SalePriceGUID,
                    FolderNameConstants.SalePrices,
                    ColumnNameConstants.ServerPohodaId, ReferencedValueMissingHandlingType.AssignNullValue)
            },

            {
                ColumnNameConstants.GoodsItemGUID, new ForeignKeyField(ColumnNameConstants.GoodsItemGUID,
                    FolderNameConstants.Goods,
                    ColumnNameConstants.ServerPohodaId, ReferencedValueMissingHandlingType.AssignNullValue)
            },

            {
                ColumnNameConstants.PriceListGroupGUID, new ForeignKeyField(
                    ColumnNameConstants.PriceListGroupGUID,
                    FolderNameConstants.PriceListGroups,
                    ColumnNameConstants.ServerPohodaId,
                    ReferencedValueMissingHandlingType.AssignNullValue)
            },
        };

        /// <summary>
        /// Uses the given item guid together with the source row.
        /// </summary>
        public PricesOutlookItem(
            IClientVersionAwareItemStore itemStore, EnumerationsManager enumerationsManager, Guid itemGuid,
            PohodaLocalization pohodaLocalization, DataRow sourceData)
            : base(itemStore, enumerationsManager,
                itemGuid, FolderNameConstants.Prices, pohodaLocalization, sourceData)
        {
        }

        /// <summary>
        /// Same as the constructor above, but the base class handles the missing guid.
        /// </summary>
        public PricesOutlookItem(
            IClientVersionAwareItemStore itemStore, EnumerationsManager enumerationsManager,
            PohodaLocalization pohodaLocalization, DataRow sourceData)
            : base(itemStore, enumerationsManager,
                FolderNameConstants.Prices, pohodaLocalization, sourceData)
        {
        }

        /// <summary>
        /// Takes only the store and the Prices folder, with no enumerations or source data.
        /// </summary>
        public PricesOutlookItem(IClientVersionAwareItemStore itemStore)
            : base(itemStore, FolderNameConstants.Prices)
        {
        }

        /// <summary>
        /// Every read returns the same dictionary instance, so changes a caller makes to it are
        /// seen by later reads.
        /// </summary>
        public override Dictionary<string, ISynchronizationField> AdditionalSynchronizationFields
        {
            get { return synchronizationFields; }
        }

        protected override DateTime? GetPriceChangedDate(string fieldName)
        {
            throw new NotImplementedException();
        }
    }
}
