using System;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.OutlookAccess.Interfaces;

namespace jalsaRen.Core.OutlookAccess.Helpers
{
    /// <summary>
    /// Rules deciding whether CRM items of a folder may go to Outlook and be kept in step with it.
    /// </summary>
    public static class ItemBaseHelper
    {
        /// <summary>
        /// A folder can be synchronized with Outlook when the synchronization settings describe it.
        /// </summary>
        public static bool IsFolderSynchronizableWithOutlook(string folderName)
        {
            return XmlManager.SynchronizationSettings.GetOutlookSynchronizationSetting(folderName) != null;
        }

        /// <summary>
        /// Items leave the CRM for Outlook only with the user's full export permission on the folder.
        /// </summary>
        public static bool IsExportOrSynchronizationAllowed(IUserLicenseLocalItemStore itemStore, string folderName)
        {
            if (itemStore == null)
                throw new ArgumentNullException(nameof(itemStore));

            return new ControlPermissions(itemStore).IsExportEnabled(folderName);
        }

        public static bool IsNewItemSynchronizationWithOutlookEnabled(IOutlookApplication application, IUserLicenseLocalItemStore itemStore, IItemBase item)
        {
            return IsNewItemSynchronizationWithOutlookEnabled(application, itemStore, item.FolderName);
        }

        public static bool IsNewItemSynchronizationWithOutlookEnabled(IOutlookApplication application, IUserLicenseLocalItemStore itemStore, IItemIdentificator item)
        {
            return IsNewItemSynchronizationWithOutlookEnabled(application, itemStore, item.FolderName);
        }

        /// <summary>
        /// Synchronization can be switched on for an item of a synchronizable folder that the user may
        /// export, unless the default store works in Exchange online mode.
        /// </summary>
        private static bool IsNewItemSynchronizationWithOutlookEnabled(IOutlookApplication application, IUserLicenseLocalItemStore itemStore, string folderName)
        {
            if (application == null)
                throw new ArgumentNullException(nameof(application));

            if (!IsFolderSynchronizableWithOutlook(folderName))
                return false;

            if (!IsExportOrSynchronizationAllowed(itemStore, folderName))
                return false;

            return !application.IsDefaultStoreInExchangeOnlineMode();
        }

        /// <summary>
        /// A CRM item can be imported into Outlook when export is allowed, the database and agent are
        /// ready, full automatic synchronization does not already cover it, and the user holds the
        /// create permissions import needs.
        /// </summary>
        public static bool IsNewItemImportToOutlookEnabled(IUserLicenseLocalItemStore itemStore, string folderName)
        {
            if (!IsExportOrSynchronizationAllowed(itemStore, folderName))
                return false;

            if (!WindowManager.IsDatabaseReadyAndIsAgentRunning())
                return false;

            if (ApplicationSettings.IsFullAutomaticSynchronizationAllowed)
                return false;

            return Library.IsImportItemToOutlookPermitted(itemStore, folderName);
        }

        /// <summary>
        /// The Outlook item is imported when it carries a CRM GUID whose record exists in the store.
        /// </summary>
        public static bool IsItemImportedToOutlook(ILocalItemStore itemStore, IItemBase item)
        {
            if (itemStore == null)
                throw new ArgumentNullException(nameof(itemStore));

            var itemGuid = item.ItemGuid;
            return itemGuid.HasValue && itemStore.ItemExists(itemGuid.Value, item.FolderName);
        }
    }
}
