/*
 * Finds the items in a table whose FileAs equals the given text exactly, leaving out trashed
 * items. It returns their Guids, or null when nothing matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using jalsaRen.Core.Data;
using jalsaRen.Core.DataImporter.Interfaces;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.DataImporter
{
    public class RelatedItemsProvider : IRelatedItemsProvider
    {
        protected readonly ILocalItemStore itemStore;

        public RelatedItemsProvider(ILocalItemStore itemStore)
        {
            this.itemStore = itemStore;
        }

        public virtual Guid[] GetRelatedModuleItems(string itemTextContent, string tableName)
        {
            var parameters = new DbQueryParameter("@FileAs", itemTextContent).ConvertToArray();
            // The text is passed as a parameter, while the trash state value is written into the
            // filter string.
            var foundItems = itemStore.SearchItemsIdentifiers(string.Format("FileAs = @FileAs AND ItemState <> {0}", (int)ItemState.Trash), tableName, parameters);
            if (foundItems.IsEmpty())
            {
                return null;
            }

            // Every match is returned, so several items sharing a FileAs produce several Guids
            // rather than an error.
            var result = new List<Guid>(foundItems.Length);
            
            foreach (var itemVersion in foundItems)
            {
                result.Add(itemVersion.ItemGuid);
            }

            return result.ToArray();
        }
    }
}
