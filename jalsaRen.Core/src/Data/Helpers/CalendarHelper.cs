/*
 * Tells whether a folder holds a non-removed item converted from a given calendar entry and
 * created by a given user, by counting matching rows in the local item store passed to the
 * constructor.
 */
using jalsaRen.Core.Enums;
using jalsaRen.Core.Interfaces;
using System;

namespace jalsaRen.Core.Data.Helpers
{
    public class CalendarHelper
    {
        private readonly ILocalItemStore itemStore;

        public CalendarHelper(ILocalItemStore itemStore)
        {
            if (itemStore == null)
                throw new ArgumentNullException("ItemStore");

            this.itemStore = itemStore;
        }

        public bool ExistsConvertedItem(string folderName, Guid calendarGuid, Guid userGuid)
        {
            if (string.IsNullOrEmpty(folderName))
                throw new ArgumentNullException(nameof(folderName));

            // The format arguments are not in placeholder order: {1} is the user GUID and {2} is
            // the removed state.
            string query = string.Format("Calendar_ORIGIN = '{0}' AND ItemState <> {2} AND CreatedByGUID = '{1}'",
                calendarGuid, userGuid, (short)ItemState.isRemoved);

            return itemStore.CountItems(query, folderName) > 0;
        }
    }
}
