/*
 * Display texts for campaign workflow states; unlike the CampaignStatus member names, some contain
 * spaces, such as "Waiting for send".
 */
namespace jalsaRen.Core.Constants
{
    public static class EmailkampaneczWorkflowStatuses
    {
        public const string Created = "Created";
        public const string WaitingForSend = "Waiting for send";
        public const string NotEnoughCredits = "Not enough credits";
        public const string Sending = "Sending";
        public const string Sent = "Sent";
        public const string Canceled = "Canceled";
    }
}
