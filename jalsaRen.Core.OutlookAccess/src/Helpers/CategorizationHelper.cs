using System;
using jalsaRen.Core.Data;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.OutlookAccess.Interfaces;

namespace jalsaRen.Core.OutlookAccess.Helpers
{
    /// <summary>
    /// Puts the CRM categories of an item onto its Outlook item.
    /// </summary>
    public static class CategorizationHelper
    {
        /// <summary>
        /// Adds the name of every category related to the CRM item as an Outlook category of the item.
        /// With processCategoryColorsFromSettings the category is also created in the store's master
        /// category list, where its colour is kept; allowCategoryColorsModification is the caller's
        /// permission to change colours of categories already there, which this never does.
        /// </summary>
        public static void AddCategoriesFromRelations(ILocalItemStore itemStore, PermissionsManager permissionsManager, IItemBase itemBase, Guid itemGuid,
            bool processCategoryColorsFromSettings = false, bool allowCategoryColorsModification = false)
        {
            if (itemStore == null)
                throw new ArgumentNullException(nameof(itemStore));

            if (itemBase == null)
                throw new ArgumentNullException(nameof(itemBase));

            var categoriesManager = new CategoriesManager(itemStore, permissionsManager, true);
            var storeId = processCategoryColorsFromSettings ? itemBase.GetStoreId() : null;
            foreach (var categoryGuid in new Data.RelationsManager(itemStore).GetAnyRelationRelatedItemIdentifiers(itemGuid, "Categories"))
            {
                var categoryItem = categoriesManager.GetCategoryItem(categoryGuid);
                if (categoryItem == null)
                    continue;

                if (!string.IsNullOrEmpty(storeId))
                    itemBase.OutlookApplication.CreateGlobalCategoryIfNotExists(storeId, categoryItem.CategoryName);

                itemBase.AddCategory(categoryItem.CategoryName);
            }
        }

        /// <summary>
        /// Tags the calendar entry of a CRM item (found by its Outlook entry ID) with the module caption
        /// of its folder and saves it; an entry that is not an appointment is left alone.
        /// </summary>
        public static void AddCalendarCategory(IOutlookApplication application, string entryId, string folderName)
        {
            using (var appointmentItem = application.GetItemByEntryId(entryId) as AppointmentItem)
            {
                if (appointmentItem == null)
                {
                    return;
                }

                appointmentItem.AddCalendarCategory(folderName, "FOLDER_OUTLOOK_CAPTION");
                appointmentItem.Save();
            }
        }
    }
}
