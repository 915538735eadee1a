using System;
using jalsaRen.Core.DataInterface;

namespace jalsaRen.Core.Data
{
    /// <summary>
    /// Provides methods for work with items
    /// </summary>
    public class Utility
    {
        /// <summary>
        /// Delete items in the specified store
        /// </summary>
        /// <param name="items">items to delete</param>
        /// <param name="itemStore">IItemStore interface instance, that allow to specify the storage for item data, like database, file and etc</param>
        public static void DeleteItems(DataInterface.OutlookItem[] items, ILocalItemStore itemStore)
        {
            // The store is checked first, so a null store throws even when there are no items to
            // delete.
            if (null == itemStore)
                throw new ArgumentNullException("itemStore");

            // A null or empty array is a no-op.
            if (null == items || items.Length < 1)
                return;

            // Deletes one item at a time in array order, so an exception part way through leaves
            // the earlier items already deleted.
            foreach (DataInterface.OutlookItem o in items)
                itemStore.DeleteItem(o.ItemID, o.ParentID);
        }
    }
}
