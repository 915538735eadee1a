/*
 * Reports whether the email campaign account stored in global settings is active. If either the
 * account name or the API hash is missing, it answers false without any network call. Otherwise it
 * asks an EmailCampaignConnector built from those two values.
 */
using jalsaRen.Core.Data;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.Api.Emailkampanecz
{
    public class EmailCampaignAccountProcessor
    {
        private readonly GlobalSettingsManager globalSettingsManager;

        public EmailCampaignAccountProcessor(ILocalItemStore itemStore)
        {
            this.globalSettingsManager = new GlobalSettingsManager(itemStore);
        }

        public bool IsCurrentAccountActive()
        {
            if (string.IsNullOrEmpty(this.globalSettingsManager.EmailCampaignAccount) || string.IsNullOrEmpty(this.globalSettingsManager.ApiEmailCampaignHash))
            {
                return false;
            }

            // The connector always targets the production server, never the sandbox.
            EmailCampaignConnector connector = new EmailCampaignConnector(this.globalSettingsManager.EmailCampaignAccount, this.globalSettingsManager.ApiEmailCampaignHash, ApiServer.Production);

            return connector.IsCurrentAccountActive();
        }
    }
}
