/*
 * Chooses, from the target folder name, which field values and relations a mail contributes when
 * it is copied into a new item. Leads and Projects hand the work to the matching convert-to
 * helper, built with a fresh permissions manager. Marketing copies only FileAs. Any other folder
 * returns false with both outputs null.
 */
using System;
using jalsaRen.Core.Data;
using jalsaRen.Core.Helpers.ConvertTo;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.OutlookAccess;

namespace jalsaRen.Core.OutlookStub.Helpers
{
    public class CopyItemHelper
    {
        /// <summary>
        /// Store passed to the convert-to helpers and used to build their permissions manager.
        /// </summary>
        private readonly IUserLicenseLocalItemStore itemStore;

        public CopyItemHelper(IUserLicenseLocalItemStore itemStore)
        {
            if (itemStore == null)
                throw new ArgumentNullException(nameof(itemStore));

            this.itemStore = itemStore;
        }

        /// <summary>
        /// Folder names are compared exactly and case-sensitively. Callers must check the return
        /// value, and must handle copyItemRelationInfo being null for Marketing even on success.
        /// </summary>
        public bool GetEmailsNewItemCopyInfo(MailItem mailItem, string targetItemFolderName, out CopyItemInfo[] copyItemInfo, out CopyItemRelationInfo[] copyItemRelationInfo, string senderControlValue = null)
        {
            if (targetItemFolderName == "Leads" || targetItemFolderName == "Projects")
            {
                var permissionsManager = PermissionsManager.Create(itemStore);
                ConvertToLeadOrProjectHelperBase helper;
                if (targetItemFolderName == "Leads")
                    helper = new ConvertToLeadHelper(itemStore, permissionsManager);
                else
                    helper = new ConvertToProjectHelper(itemStore, permissionsManager);

                helper.GetCopyItemInfo(mailItem, out copyItemInfo, out copyItemRelationInfo, null, senderControlValue);

                return true;
            }
            else if (targetItemFolderName == "Marketing")
            {
                copyItemInfo = new[]
                {
                    new CopyItemInfo("FileAs", string.IsNullOrEmpty(senderControlValue) ? mailItem.FileAs : senderControlValue)
                };

                copyItemRelationInfo = null;

                return true;
            }
            else
            {
                copyItemInfo = null;
                copyItemRelationInfo = null;

                return false;
            }
        }
    }
}
