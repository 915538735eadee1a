using System;
using System.Xml.Serialization;

using jalsaRen.Core.Api.Emailkampanecz.Models.Base;


namespace jalsaRen.Core.Api.Emailkampanecz.Models.Actions
{
    /// <summary>
    ///     Represents an action to create a new campaign.
    /// </summary>
    /// <example>
    ///     <code>
    ///         var action = new CreateCampaignAction(apiUsername, apiHash, "All devices");
    ///         XmlSerializer serializer = new XmlSerializer(typeof(CreateCampaignAction));
    ///         using (MemoryStream memoryStream = new MemoryStream()) {
    ///             using (XmlWriter writer = XmlWriter.Create(memoryStream)) {
    ///                 serializer.Serialize(writer, action);
    ///             }
    ///             
    ///             // Contains the serialized data.
    ///             byte[] bytes = memoryStream.GetBuffer();
    ///         }
    ///     </code>
    /// </example>
    [Serializable]
    [XmlType(AnonymousType = true)]
    [XmlRoot(ElementName = "xml", Namespace = "", IsNullable = false)]
    public class CreateCampaignAction : CampaignAction
    {
        #region Overrides of CampaignAction

        /// <summary>
        /// Fixed "new"; the setter throws so deserialization cannot alter it.
        /// </summary>
        [XmlElement("action_type", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public override string ActionType
        {
            get { return "new"; }
            set { throw new NotSupportedException("ActionType is read-only property"); }
        }

        #endregion

        #region Campaign

        /// <summary>
        /// Holds the name and time zone of the campaign to create.
        /// </summary>
        [XmlElement("campaign", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Campaign Campaign { get; set; }

        #endregion

        /// <summary>
        /// Creates a <see cref="CreateCampaignAction"/> instance.
        /// </summary>
        /// <param name="username"> eKampane API username. </param>
        /// <param name="apiHash"> eKampane API hash. </param>
        /// <param name="campaignName"> Campaign name. </param>
        public CreateCampaignAction(string username, string apiHash, string campaignName)
            : base(username, apiHash)
        {
            // An empty name is rejected as well as null, and both throw ArgumentNullException.
            if (string.IsNullOrEmpty(campaignName)) {
                throw new ArgumentNullException(nameof(campaignName));
            }

            // The time zone is taken from the machine building the request, not from any user
            // setting.
            Campaign = new Campaign {
                CampaignName = campaignName,
                TimeZoneUser = GetCurrentUtcOffsetString()
            };
        }

        /// <summary>
        /// Offset of this machine's local zone at the current moment, such as "+01:00" or "+02:00"
        /// depending on daylight saving.
        /// </summary>
        private static string GetCurrentUtcOffsetString()
        {
            // Measured at DateTime.Now, so a request built before a daylight-saving change and
            // sent after it carries the earlier offset.
            TimeSpan utcOffset = TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now);

            // Prefix has to be "+" or "-"  => http://www.emailkampane.cz/en/developer-api/campaign-api/2403/create-campaign-api
            string utcOffsetPrefix = utcOffset < TimeSpan.Zero ? "-" : "+";

            // The "hh" format drops the sign, so it is added explicitly; -05:30 becomes "-" +
            // "05:30" = "-05:30", and zero gives "+00:00".
            return (utcOffsetPrefix + utcOffset.ToString(@"hh\:mm"));
        }

        /// <summary>
        /// Parameterless constructor required by XmlSerializer.
        /// </summary>
        private CreateCampaignAction() { }
    }
}
