/*
 * Request type labels. TrialLead's value differs from its field name.
 */
namespace jalsaRen.Core.Constants
{
    public class HostingRequestType
    {
        public const string FreeVersion = "Free version";
        public const string TrialLead = "Opportunity-Type";
    }
}
