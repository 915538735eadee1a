/*
 * Replaces the standard value editor with a registration dialog and stores two settings from it:
 * the account email in the edited item and a hash in the "EmailCampaignHash" setting.
 */
using System;

using jalsaRen.Core.Administration.AdministrationPage;
using jalsaRen.Core.Administration.Pages.GlobalSettings.Interfaces;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Common.Dialogs;

namespace jalsaRen.Core.Administration.Pages.GlobalSettings.GlobalSettingsEditors
{
    class EmailCampaignEditor : IGlobalSettingsEditor
    {
        public System.Windows.Forms.DialogResult ShowEditor(
            Administration.AdministrationPage.IAdministrationInterface administrationInterface, OutlookItem accountItem)
        {
            var itemStore = administrationInterface.ItemStore;
            // The dialog starts from the current stored value, which is the account email address,
            // or an empty string when that value is null.
            using (var registrationForm = new RegisterEmailCampaignDialog(Convert.ToString(accountItem["Value"])))
            {
                var dialogResult = registrationForm.ShowDialog();
                if (dialogResult == System.Windows.Forms.DialogResult.OK)
                {
                    string apiHash = registrationForm.ApiEmailCampaignHash;
                    string emailAddress = registrationForm.EmailAddress;
                    // The hash lives in its own global setting, so it is loaded from the store
                    // here rather than taken from the edited item.
                    var hashItem = itemStore.GetGlobalSettingsItem("EmailCampaignHash");
                    hashItem["Value"] = apiHash;
                    accountItem["Value"] = emailAddress;
                    // Both items are saved only when the dialog ends with OK; on cancel neither
                    // item is changed or saved.
                    itemStore.SaveItem(hashItem);
                    itemStore.SaveItem(accountItem);
                }

                return dialogResult;
            }
        }
    }
}
