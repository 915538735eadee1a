using System;
using System.Collections;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.OutlookAccess.Interfaces;

namespace jalsaRen.Core.OutlookAccess
{
    /// <summary>
    /// Identifies an Outlook item without holding it: by its Outlook entry (EntryId, StoreId) and/or
    /// by its CRM link (ItemGuid, FolderName), plus free parameters that travel with it.
    /// </summary>
    [Serializable]
    public class OutlookItemDescriptor
    {
        public OutlookItemDescriptor(string entryId, string storeId, Guid? itemGuid, string folderName, Hashtable parameters)
        {
            this.EntryId = entryId;
            this.StoreId = storeId;
            this.ItemGuid = itemGuid;
            this.FolderName = folderName;
            this.Parameters = parameters ?? new Hashtable();
        }

        public string EntryId { get; set; }

        public string StoreId { get; set; }

        public Guid? ItemGuid { get; set; }

        public string FolderName { get; }

        public Hashtable Parameters { get; }

        public static OutlookItemDescriptor Create(Guid itemGuid, string folderName)
        {
            if (string.IsNullOrEmpty(folderName))
            {
                throw new ArgumentNullException(nameof(folderName));
            }

            return new OutlookItemDescriptor(null, null, itemGuid, folderName, null);
        }

        public static OutlookItemDescriptor Create(IItemIdentificator itemIdentificator)
        {
            if (itemIdentificator == null)
            {
                throw new ArgumentNullException(nameof(itemIdentificator));
            }

            return Create(itemIdentificator.ItemGuid, itemIdentificator.FolderName);
        }

        /// <summary>
        /// Describes an existing Outlook item by its entry and its CRM link.
        /// </summary>
        public static OutlookItemDescriptor Create(IOutlookApplication application, IItemBase item, Hashtable parameters = null)
        {
            if (item == null)
            {
                throw new ArgumentNullException(nameof(item));
            }

            return new OutlookItemDescriptor(item.EntryID, item.GetStoreId(), item.ItemGuid, item.FolderName, parameters);
        }
    }
}
