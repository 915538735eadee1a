using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Interfaces;
using System;

namespace jalsaRen.Core.GUI.Data.BusinessObjects
{
    public static class BusinessObjectsFactory
    {
        /// <summary>
        /// Creates business object instance identified by items guid and folder name.
        /// </summary>
        /// <param name="itemGuid">Guid uniquely identifying the item.</param>
        /// <param name="folderName">Name of the folder where the item is stored.</param>
        /// <param name="itemStore">Item store to be used for database related tasks.</param>
        /// <returns>The instance of the business object.</returns>
        /// <exception cref="ArgumentNullException">Some argument is null.</exception>
        public static BusinessObject Create(Guid itemGuid, string folderName, IUserLicenseLocalItemStore itemStore)
        {
            // An empty name also throws ArgumentNullException, not ArgumentException.
            if (string.IsNullOrEmpty(folderName)) throw new ArgumentNullException(nameof(folderName));
            if (itemStore == null) throw new ArgumentNullException(nameof(itemStore));

            // Folders not listed here, including misspelled names, fall to WorkflowBusinessObject.
            // Only "Groups" gets the plain BusinessObject.
            switch (folderName)
            {
                case "Bonuses": return new BonusBusinessObject(itemGuid, itemStore);
                case "Goods": return new GoodBusinessObject(itemGuid, itemStore);
                case "GoodsInCart": return new GoodsInCartBusinessObject(itemGuid, itemStore);
                case "Journal": return new JournalBusinessObject(itemGuid, itemStore);
                case "Leads": return new LeadBusinessObject(itemGuid, itemStore);
                case "Marketing": return new MarketingBusinessObject(itemGuid, itemStore);
                case "Tasks": return new TaskBusinessObject(itemGuid, itemStore);
                case "Vacation": return new VacationBusinessObject(itemGuid, itemStore);
                case "WorkReports": return new WorkReportBusinessObject(itemGuid, itemStore);
                case "Groups": return new BusinessObject(itemGuid, folderName, itemStore);
                default: return new WorkflowBusinessObject(itemGuid, folderName, itemStore);
            }
        }

        /// <summary>
        /// Creates local version of business object.
        /// </summary>
        /// <param name="itemGuid">Guid uniquely identifying the item.</param>
        /// <param name="folderName">Name of the folder where the item is stored.</param>
        /// <param name="outlookItemContainer">Container of the Outlook version of the item.</param>
        /// <returns>The instance of the business object.</returns>
        /// <exception cref="ArgumentNullException">Some argument is null.</exception>
        public static BusinessObject Create(Guid itemGuid, string folderName, IOutlookItemContainer outlookItemContainer)
        {
            if (string.IsNullOrEmpty(folderName))
                throw new ArgumentNullException(nameof(folderName));

            if (outlookItemContainer == null)
                throw new ArgumentNullException(nameof(outlookItemContainer));

            // These cases must stay in step with the store-based Create above so both sources give
            // the same type for each folder.
            switch (folderName)
            {
                case "Bonuses": return new BonusBusinessObject(itemGuid, outlookItemContainer);
                case "Goods": return new GoodBusinessObject(itemGuid, outlookItemContainer);
                case "GoodsInCart": return new GoodsInCartBusinessObject(itemGuid, outlookItemContainer);
                case "Journal": return new JournalBusinessObject(itemGuid, outlookItemContainer);
                case "Leads": return new LeadBusinessObject(itemGuid, outlookItemContainer);
                case "Marketing": return new MarketingBusinessObject(itemGuid, outlookItemContainer);
                case "Tasks": return new TaskBusinessObject(itemGuid, outlookItemContainer);
                case "Vacation": return new VacationBusinessObject(itemGuid, outlookItemContainer);
                case "WorkReports": return new WorkReportBusinessObject(itemGuid, outlookItemContainer);
                case "Groups": return new BusinessObject(itemGuid, folderName, outlookItemContainer);
                default: return new WorkflowBusinessObject(itemGuid, folderName, outlookItemContainer);
            }
        }

        /// <summary>
        /// Loads business object instance identified by items guid and folder name.
        /// </summary>
        /// <param name="itemGuid">Guid uniquely identifying the item.</param>
        /// <param name="folderName">Name of the folder where the item is stored.</param>
        /// <param name="itemStore">Item store to be used for database related tasks.</param>
        /// <returns>The instance of the loaded business object.</returns>
        /// <exception cref="ArgumentNullException">Some argument is null.</exception>
        public static BusinessObject Load(Guid itemGuid, string folderName, IUserLicenseLocalItemStore itemStore)
        {
            if (string.IsNullOrEmpty(folderName)) throw new ArgumentNullException(nameof(folderName));
            if (itemStore == null) throw new ArgumentNullException(nameof(itemStore));

            // Returns null rather than throwing for a missing item, so callers must check the
            // result.
            if (!itemStore.ItemExists(itemGuid, folderName)) return null;

            // The object is built with the same folder mapping as Create and then filled from the
            // database.
            var item = Create(itemGuid, folderName, itemStore);
            item.LoadFromDatabase();

            return item;
        }
    }
}
