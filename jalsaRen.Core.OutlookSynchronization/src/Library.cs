using System;
using jalsaRen.Core.Remoting;
using jalsaRen.Core.DataBaseAccess;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.DataInterface;
using jalsaRen.Core.OutlookAccess;
using Microsoft.Office.Interop.Outlook;
using Application = jalsaRen.Core.OutlookAccess.Application;
using ApplicationProperties = jalsaRen.Shared.ApplicationProperties;

namespace jalsaRen.Core.OutlookSynchronization
{
    public class Library
    {
        /// <summary>
        /// Sets the outlook item synchronization info so jalsaRen knows which outlook item lines up with the jalsaRen item.
        /// </summary>
        /// <param name="diItem">The di item.</param>
        /// <param name="olItem">The ol item.</param>
        public static void SetOutlookItemSyncInfo(OutlookItem diItem, ItemBase olItem)
        {
            SetOutlookItemSyncInfo(diItem, olItem, true);
        }

        /// <summary>
        /// Sets the outlook item synchronization info so jalsaRen knows which outlook item lines up with the jalsaRen item.
        /// </summary>
        /// <param name="diItem">The di item.</param>
        /// <param name="olItem">The ol item.</param>
        /// <param name="setCoreChange">if set to <c>true</c> [set core change].</param>
        public static void SetOutlookItemSyncInfo(OutlookItem diItem, ItemBase olItem, bool setCoreChange)
        {
            // The link back to the source item is stored in the BillingInformation field of the
            // client item; ShouldSynchronizeWithOutlook and the import methods look the item up by
            // this ID.
            olItem["BillingInformation"] = diItem.ItemID;
            SeteWayCoreChangedItem(olItem, setCoreChange);
        }

        /// <summary>
        /// Records a yes/no user property telling whether the change came from this side. It does
        /// not save; the caller must call Save afterwards.
        /// </summary>
        public static void SeteWayCoreChangedItem(ItemBase olItem, bool changed)
        {
            SetOutlookItemUserProperty(olItem, "jalsaRenCoreChange", OlUserPropertyType.olYesNo, changed);
        }

        /// <summary>
        /// Creates the user property when it is absent, then always assigns the value. The last Add
        /// argument is false, so the property is not added to the folder's fields.
        /// </summary>
        public static void SetOutlookItemUserProperty(ItemBase olItem, string propertyName, OlUserPropertyType propertyType, object val)
        {
            //ademas de crear la propiedad se setea el  valor que tendrá dicha propiedad
            var userProperties = (UserProperties)olItem["UserProperties"];

            if (userProperties[propertyName] == null)
            {
                userProperties.Add(propertyName, propertyType, false, null);
            }

            userProperties[propertyName].Value = val;

             // The UserProperties collection is a COM object and is released here on every call.
             // The item itself is left open for the caller.
             InteropUtils.ReleaseComObject(userProperties);
             userProperties = null;
            
        }

        /// <summary>
        /// Uses the shared client application instance.
        /// </summary>
        public static bool ShouldSynchronizeWithOutlook(string itemId, string jalsaRenFolder)
        {
            return ShouldSynchronizeWithOutlook(itemId, jalsaRenFolder, Application.Instance);
        }

        /// <summary>
        /// Returns true only when sync is enabled globally, the folder has an automatic setting,
        /// the client item exists, and its jalsaRen flag is true. Every other case returns false,
        /// including a missing or null flag.
        /// </summary>
        public static bool ShouldSynchronizeWithOutlook(string itemId, string jalsaRenFolder, Application olApplication)
        {
            if (!ApplicationSettings.Synchronized)
            {
                return false;
            }

            SynchronizationSettings synchronizationSettings = XmlManager.SynchronizationSettings;

            Interfaces.OutlookSynchronization syncSetting = synchronizationSettings.GetOutlookSynchronizationSetting(jalsaRenFolder);

            if (syncSetting == null || !syncSetting.Automatic)
            {
                return false;
            }

            // The instance is fetched only for its side effect of initializing the client
            // application before GetItemByGuid; the value itself is never used.
            var tmpFm = RemoteObject<FormManager>.Instance;

            // It is important to call the OutlookApplication to get item by guid, and not just getting the OutlookFolder,
            // because on the first call to OutlookApplication it needs to be initialized first, and that happens in
            // the .Instance of the FormManager, which in turn call .Instance on the OutlookApplication.
            ItemBase olItem = null;
            try
            {
                olItem = olApplication.GetItemByGuid(itemId, syncSetting.FolderPath);

                if (olItem == null)
                {
                    // This item has never been in outlook
                    return false;
                }

                object o = olItem["jalsaRen"];

                // A non-null value that is not a bool throws an InvalidCastException here.
                return o != null && (bool)o;
            }
            finally
            {
                if (olItem != null)
                {
                    // Disposed on every path, including the early returns, so no COM reference
                    // outlives the call.
                    olItem.Dispose();
                    olItem = null;
                }
            }
        }

        /// <summary>
        /// Sets whether jalsaRen will synchronize with outlook.  If the item is not already in outlook, it will be copied in.
        /// 
        /// </summary>
        /// <param name="diItem"></param>
        /// <param name="jalsaRenAutoSync"></param>
        public static void SetSynchronizeWithOutlook(OutlookItem diItem, bool jalsaRenAutoSync)
        {
            SynchronizationSettings synchronizationSettings = XmlManager.SynchronizationSettings;
            
            ItemBase olItem = null;
            try
            {
                // A folder with no sync setting leaves this null, and reading FolderPath then
                // throws.
                var syncSetting = synchronizationSettings.GetOutlookSynchronizationSetting(diItem.ParentID);

                string folderPath = syncSetting.FolderPath;
                olItem = Application.Instance.GetItemByGuid(diItem.ItemID, folderPath);

                if (olItem == null)
                {
                    // A new item gets the link ID and change flag before any fields are copied. An
                    // existing item keeps its link.
                    olItem = ImportItemIntoOutlook(Application.Instance, diItem, syncSetting);
                    if (olItem == null)
                    {
                        throw new Exception("Failed to create new item in outlook");
                    }
                    SetOutlookItemSyncInfo(diItem, olItem);
                }

                // When auto-sync is turned off, fields are not copied, but the flag and change
                // marker are still written and saved.
                if (jalsaRenAutoSync)
                {
                    CopyJalsarenItemInfo(diItem, olItem, syncSetting);
                }

                olItem["jalsaRen"] = jalsaRenAutoSync;

                SeteWayCoreChangedItem(olItem, true);
                olItem.Save();
            }
            finally
            {
                if( olItem != null)
                {
                    olItem.Dispose();
                    olItem = null;
                }
            }
        }

        /// <summary>
        /// The diItem argument is not used; this method only adds an empty item to the configured
        /// folder. It never returns null and throws instead.
        /// </summary>
        protected static ItemBase ImportItemIntoOutlook(Application olApplication, OutlookItem diItem, Interfaces.OutlookSynchronization synchronization)
        {
            ItemBase olItem = olApplication.GetFolder(synchronization.FolderPath).AddItem();

            if (olItem == null)
            {
                throw new Exception("Failed to create an item in outlook.");
            }

            return olItem;
        }

        public static void ImportItemIntoOutlook(OutlookItem diItem)
        {
            ImportItemIntoOutlook(diItem, Application.Instance);
        }

        /// <summary>
        /// Unlike SetSynchronizeWithOutlook, this always copies the fields and leaves the jalsaRen
        /// flag unchanged.
        /// </summary>
        public static void ImportItemIntoOutlook(OutlookItem diItem, Application olApplication)
        {
            var synchronization = XmlManager.SynchronizationSettings.GetOutlookSynchronizationSetting(diItem.ParentID);

            ItemBase olItem = null;
            try
            {
                olItem = olApplication.GetItemByGuid(diItem.ItemID, synchronization.FolderPath);

                if (olItem == null)
                {
                    olItem = ImportItemIntoOutlook(olApplication, diItem, synchronization);

                    SetOutlookItemSyncInfo(diItem, olItem);
                }

                CopyJalsarenItemInfo(diItem, olItem, synchronization);

                SeteWayCoreChangedItem(olItem, true);
                olItem.Save();
            }
            finally
            {
                if (olItem != null)
                {
                    olItem.Dispose();
                    olItem = null;
                }
            }
        }

        public static void CopyJalsarenItemInfo(OutlookItem diItem, ItemBase olItem, Interfaces.OutlookSynchronization synchronization)
        {
            // Each configured pair copies one database field into one client field. With an empty
            // Fields array nothing is copied.
            for (int i = 0; i < synchronization.Fields.Length; ++i)
            {
                olItem[synchronization.Fields[i].OutlookFieldName] = diItem[synchronization.Fields[i].DatabaseFieldName];
            }
        }
    }
}
