/*
 * Holds one item and its store for derived classes, with both required to be non-null, and offers
 * a static comparison of two items.
 */
using jalsaRen.Core.Interfaces;
using System;

namespace jalsaRen.Core.Data
{
    public class ConflictSupervisorBase
    {
        protected readonly OutlookItem supervisedItem;
        protected readonly IUserLicenseLocalItemStore itemStore;
        
        public ConflictSupervisorBase(IUserLicenseLocalItemStore itemStore, OutlookItem supervisedItem)
        {
            if (itemStore == null)
            {
                throw new ArgumentNullException(nameof(itemStore));
            }
            if (supervisedItem == null)
            {
                throw new ArgumentNullException(nameof(supervisedItem));
            }

            this.itemStore = itemStore;
            this.supervisedItem = supervisedItem;
        }

        /// <summary>
        /// Delegates to OutlookItemComparer, passing a null shouldCompareColumn through as is.
        /// </summary>
        public static bool CompareItems(OutlookItem item1, OutlookItem item2, Func<string, bool> shouldCompareColumn = null)
        {
            return OutlookItemComparer.CompareItems(item1, item2, shouldCompareColumn);
        }
    }

    
}
