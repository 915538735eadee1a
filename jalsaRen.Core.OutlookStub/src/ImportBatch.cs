/*
 * Collects import items in a list, together with flags for how the import should be reported
 * (progress, result dialog, error notifications) and its import type. Add builds each entry
 * through ImportItemsFactory, saves the source item first if it has unsaved changes, and counts
 * entries added without a notification.
 */
using jalsaRen.Core.Data;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.OutlookAccess;
using jalsaRen.Core.OutlookAccess.Interfaces;
using System.Collections.Generic;

namespace jalsaRen.Core.OutlookStub
{
    public class ImportBatch : List<ImportItemBase>
    {
        public bool ShowProgressNotification { get; private set; }
        public bool ShowImportResultDialog { get; private set; }
        public bool ShowErrorResultNotification { get; private set; }
        public int ItemsWithNoNotificationCount { get; private set; }
        public OutlookImportType ImportType { get; private set; }

        public ImportBatch(bool showImportResultDialog, bool showErrorResultNotification,
            bool showProgressNotification, OutlookImportType importType)
        {
            ShowImportResultDialog = showImportResultDialog;
            ShowErrorResultNotification = showErrorResultNotification;
            ShowProgressNotification = showProgressNotification;
            ImportType = importType;
        }

        private ImportBatch()
        { }

        /// <summary>
        /// The factory runs before the save, so an unknown folder name throws
        /// NotImplementedException before anything is saved or added. Example: three silent adds
        /// and one with showNotification true give four entries and ItemsWithNoNotificationCount 3.
        /// </summary>
        public void Add(IUserLicenseLocalItemStore itemStore, ItemBase itemBase, OutlookItemDescriptor descriptor, bool showNotification = false)
        {
            var item = ImportItemsFactory.GetItem(itemStore, descriptor, (IItemBase)itemBase);
            if (itemBase.IsChanged)
                itemBase.Save();

            Add(item);
            if (!showNotification)
                ItemsWithNoNotificationCount++;
        }
    }
}
