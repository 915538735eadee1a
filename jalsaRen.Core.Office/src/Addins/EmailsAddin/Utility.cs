/*
 * Provides two static helpers for the emails add-in, both working through FormManager.Instance.
 * One checks the delete permission and warns the user when removal is denied. The other finds the
 * stored email record that matches a mail item's hash.
 */
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.GUI;
using jalsaRen.Core.Data;
using DevExpress.XtraEditors;
using jalsaRen.Core.Data.Permissions;
using System.Runtime.InteropServices;
using jalsaRen.Core.OutlookAccess;
using System;
using jalsaRen.Core.Resources;

namespace jalsaRen.Core.Office.Addins.EmailsAddin
{
    [ComVisible(false)]
    internal class Utility
    {
        public static bool CheckPermissionForRemove(OutlookItem item)
        {
            // A null item returns false without showing any message; a denied delete shows the
            // warning box and also returns false.
            if (item == null) return false;
            if (!FormManager.Instance.PermissionsManager.RequestModulePermission(Data.Permissions.ModulePermission.mpDelete, item))
            {
                XtraMessageBox.Show(StaticCachedResourceStringManager.GetResourceString(System.Reflection.Assembly.GetExecutingAssembly(), "ITEM_REMOVE_FORBIDDEN"),
                        ApplicationSettings.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Get item by message hash. 
        /// </summary>
        internal static OutlookItem GetMailItemByHash(MailItem mailItem)
        {
            if (mailItem == null) return null;
            // A null mail item or an unknown hash yields null; otherwise the stored GUID is loaded
            // from the Emails folder of the shared item store.
            Guid? emailGuid = new EmailsHelper(FormManager.Instance.ItemStore).GetStoredMailGuidByHash(mailItem.Hash);
            return emailGuid == null ? null : FormManager.Instance.ItemStore.LoadItem(emailGuid.Value, "Emails");
        }

    }
}
