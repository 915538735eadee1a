namespace jalsaRen.Core.Api.Emailkampanecz
{
    /// <summary>
    /// Names of the item fields that the e-mail campaign integration reads and writes.
    /// </summary>
    public static class FieldNames
    {
        // Common fields
        public const string FileAs = "FileAs";
        public const string Note = "Note";
        public const string System = "System";
        public const string GDPR = "GDPR";

        // Journal (campaign responses)
        public const string EmailCampaignResponseType = "EmailCampaignResponseType";
        public const string EventStart = "EventStart";
        public const string EventEnd = "EventEnd";

        // Companies, contacts, leads and marketing lists
        public const string Email1Address = "Email1Address";
        public const string EmailOptOut = "EmailOptOut";
        public const string DoNotSendNewsletter = "DoNotSendNewsletter";

        // Marketing (campaign statistics)
        public const string EmailsSent = "EmailsSent";
        public const string EmailsDelivered = "EmailsDelivered";
        public const string EmailsViewed = "EmailsViewed";
        public const string PeopleUnsubscribed = "PeopleUnsubscribed";
        public const string EmailsMarkedAsSpam = "EmailsMarkedAsSpam";
    }
}
