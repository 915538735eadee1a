/*
 * Exception for an expired email campaign account; it passes the fixed MESSAGE text and the API
 * Response to EmailCampaignApiException.
 */
namespace jalsaRen.Core.Exceptions
{
    using jalsaRen.Core.Api.Emailkampanecz.Models.Base;

    public class EmailCampaignAccountExpiredException : EmailCampaignApiException
    {
        public static string MESSAGE = "Account expired.";

        public EmailCampaignAccountExpiredException(Response response)
            : base(MESSAGE, response)
        {
        }
    }
}
