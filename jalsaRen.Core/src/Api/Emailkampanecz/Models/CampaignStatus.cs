/*
 * Lists six campaign states numbered 1 to 6, from Created through Canceled.
 */
namespace jalsaRen.Core.Api.Emailkampanecz.Models
{
    public enum CampaignStatus
    {
        Created = 1,
        WaitingForSent = 2,
        NotEnoughCredits = 3,
        Sending = 4,
        Sent = 5,
        Canceled = 6
    }
}
