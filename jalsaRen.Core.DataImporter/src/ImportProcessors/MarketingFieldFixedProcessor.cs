/*
 * Links each imported item to one fixed marketing item given at construction, instead of reading a
 * value from the import row. SatisfiedBy accepts any column set for new and existing items, so the
 * processor always applies. Process then adds two relations from the item to the marketing item,
 * one typed MARKETING and one GENERAL, both owned by the store's current user. Setting a value per
 * field is not supported, and TrySetValue returns false with a null result.
 */
using System;
using System.Data;
using jalsaRen.Core.DataImporter.Data;
using jalsaRen.Core.DataImporter.ImportItemResults;
using jalsaRen.Core.DataImporter.Interfaces;
using jalsaRen.Core.Data;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.DataImporter.ImportProcessors
{
    internal class MarketingFieldFixedProcessor : IImportItemProcessor
    {
        private readonly ILocalItemStore itemStore;
        private readonly OutlookItem marketingItem;

        public MarketingFieldFixedProcessor(ILocalItemStore itemStore, OutlookItem marketingItem)
        {
            if (itemStore == null)
            {
                throw new ArgumentNullException(nameof(itemStore));
            }

            if (marketingItem == null)
            {
                throw new ArgumentNullException(nameof(marketingItem));
            }

            this.itemStore = itemStore;
            this.marketingItem = marketingItem;
        }

        public bool SatisfiedBy(DataColumnCollection dataColumns, bool isNewItem)
        {
            return true;
        }

        public void Process(ImportItemContainer importItem, out ImportProcessFailedResultBase[] failedProcessorResults)
        {
            // No failures are reported; the out value is null, not an empty array.
            failedProcessorResults = null;
            importItem.AddRelation(CreateRelation(importItem, "MARKETING"));

            importItem.AddRelation(CreateRelation(importItem));
        }

        public bool TrySetValue(ImportItemContainer itemContainer, ImportFieldDefinition fieldDefinition, out IImportItemProcessorResult result, object newValue = null)
        {
            result = null;
            return false;
        }

        /// <summary>
        /// relationType defaults to GENERAL, so the second call in Process yields the general
        /// relation.
        /// </summary>
        private UniqueRelation CreateRelation(ImportItemContainer importItem, string relationType = "GENERAL")
        {
            return new UniqueRelation(importItem.Item, marketingItem, itemStore.UserGuid, relationType);
        }
    }
}
