/*
 * Imports a calendar item from Outlook into the local item store. Import merges the stored item
 * with the incoming one, sets the Private field from the item's sensitivity and saves the result.
 * When the automatic-categorization setting is on, it also relates the item to the configured
 * default categories. RequiresPostImportChanges reports that same setting, and
 * PerformPostImportChanges then copies categories from those relations onto the Outlook
 * appointment.
 */
using System;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.OutlookAccess;
using jalsaRen.Core.OutlookAccess.Helpers;
using jalsaRen.Core.OutlookAccess.Interfaces;

namespace jalsaRen.Core.OutlookStub
{
    internal class CalendarImportItem : ImportItemBase
    {
        public CalendarImportItem(IUserLicenseLocalItemStore itemStore, IItemBase itemBase, OutlookItemDescriptor itemDescriptor)
            : base(itemStore, itemBase, itemDescriptor)
        {
        }

        public override bool RequiresPostImportChanges(ImportResult importResult)
        {
            return ShouldAddDefaultCategories();
        }

        public override void PerformPostImportChanges(IItemBase itemBase, IUserLicenseLocalItemStore itemStore)
        {
            // Anything that is not an AppointmentItem, null included, is rejected before
            // categories are touched.
            if (itemBase as AppointmentItem == null)
            {
                throw new ArgumentNullException(nameof(itemBase), "Invalid item type");
            }

            CategorizationHelper.AddCategoriesFromRelations(itemStore, permissionsManager, itemBase, Item.ItemGuid);

            // Save is skipped when no category was added, so an unchanged appointment is not
            // written back.
            if (itemBase.IsChanged)
            {
                itemBase.Save();
            }
        }

        protected override ImportResult Import(IUserLicenseLocalItemStore itemStore, OutlookItem databaseItem)
        {
            var mergedItem = MergeItems(databaseItem, Item, itemStore);
            // Private is derived from the merged item's sensitivity, so it is recomputed on each
            // import rather than taken from either source.
            mergedItem["Private"] = mergedItem.GetIsPrivateBySensitivity();
            
            // A failed save returns Failed before any category relation is created, so relations
            // never point at an unsaved item.
            if (!itemStore.SaveItem(mergedItem))
            {
                return ImportResult.Failed;
            }

            if (ShouldAddDefaultCategories())
            {
                new CategoriesManager((IItemStore) itemStore, permissionsManager).CreateCategoriesRelations(Item, ApplicationSettings.CategorizedSavedCalendarCategories, true, false);
            }

            return ImportResult.Success;
        }

        private bool ShouldAddDefaultCategories()
        {
            return ApplicationSettings.CategorizeSavedCalendarsAutomatically;
        }
    }
}
