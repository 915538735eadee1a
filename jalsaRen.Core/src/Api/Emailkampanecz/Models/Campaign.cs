/*
 * Campaign record that CampaignInfoResponse reads and that can also be written as XML. Its dates
 * are kept as nullable DateTime values behind string-typed shadow properties, which are what the
 * serializer actually reads and writes. Optional numeric fields and some string fields have
 * ShouldSerialize companions, which XmlSerializer finds by name and uses to omit unset elements.
 * CampaignSent derives a single send time from the stored dates.
 */
using System;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace jalsaRen.Core.Api.Emailkampanecz.Models
{
    [Serializable]
    [XmlRoot(ElementName = "campaign", Namespace = "", IsNullable = false)]
    [XmlType(AnonymousType = true)]
    public class Campaign
    {
        [XmlElement("campaign_id", Form = XmlSchemaForm.Unqualified)]
        public int Id { get; set; }

        [XmlElement("campaign_name", Form = XmlSchemaForm.Unqualified)]
        public string CampaignName { get; set; }

        [XmlElement("campaign_hash", Form = XmlSchemaForm.Unqualified)]
        public string CampaignHash { get; set; }

        [XmlElement("email_type", Form = XmlSchemaForm.Unqualified)]
        public int? EmailType { get; set; }

        /// <summary>
        /// email_type is written only for 1, 2 or 3; null, 0, 4 or any other value leaves the
        /// element out.
        /// </summary>
        public bool ShouldSerializeEmailType()
        {
            return EmailType.HasValue && EmailType.Value > 0 && EmailType.Value < 4;
        }

        [XmlElement("sender_name", Form = XmlSchemaForm.Unqualified)]
        public string SenderName { get; set; }

        [XmlElement("sender_email", Form = XmlSchemaForm.Unqualified)]
        public string SenderEmail { get; set; }

        [XmlElement("email_subject", Form = XmlSchemaForm.Unqualified)]
        public string EmailSubject { get; set; }

        [XmlElement("email_html", Form = XmlSchemaForm.Unqualified)]
        public string EmailHtml { get; set; }

        [XmlElement("email_plain_text", Form = XmlSchemaForm.Unqualified)]
        public string EmailPlainText { get; set; }

        /// <summary>
        /// This and the ShouldSerialize methods for InfoBegin, InfoEnd, InfoStats and
        /// GoogleAnalyticsFollow omit their element while the nullable value is null.
        /// </summary>
        [XmlElement("follow_click", Form = XmlSchemaForm.Unqualified)]
        public int? FollowClick { get; set; }

        public bool ShouldSerializeFollowClick()
        {
            return FollowClick.HasValue;
        }

        [XmlElement("text_male", Form = XmlSchemaForm.Unqualified)]
        public string TextMale { get; set; }

        [XmlElement("text_female", Form = XmlSchemaForm.Unqualified)]
        public string TextFemale { get; set; }

        [XmlElement("text_unknown", Form = XmlSchemaForm.Unqualified)]
        public string TextUnknown { get; set; }

        [XmlElement("info_email", Form = XmlSchemaForm.Unqualified)]
        public string InfoEmail { get; set; }

        /// <summary>
        /// info_email is omitted when null or empty, whereas the other plain strings are left out
        /// only when null; an empty string still writes an empty element.
        /// </summary>
        public bool ShouldSerializeInfoEmail()
        {
            return !string.IsNullOrEmpty(InfoEmail);
        }

        [XmlElement("info_begin", Form = XmlSchemaForm.Unqualified)]
        public int? InfoBegin { get; set; }

        public bool ShouldSerializeInfoBegin()
        {
            return InfoBegin.HasValue;
        }

        [XmlElement("info_end", Form = XmlSchemaForm.Unqualified)]
        public int? InfoEnd { get; set; }

        public bool ShouldSerializeInfoEnd()
        {
            return InfoEnd.HasValue;
        }

        [XmlElement("info_stats", Form = XmlSchemaForm.Unqualified)]
        public int? InfoStats { get; set; }

        public bool ShouldSerializeInfoStats()
        {
            return InfoStats.HasValue;
        }

        [XmlElement("GA_follow", Form = XmlSchemaForm.Unqualified)]
        public int? GoogleAnalyticsFollow { get; set; }

        public bool ShouldSerializeGoogleAnalyticsFollow()
        {
            return GoogleAnalyticsFollow.HasValue;
        }

        [XmlElement("GA_medium", Form = XmlSchemaForm.Unqualified)]
        public string GoogleAnalyticsMedium { get; set; }

        [XmlElement("GA_source", Form = XmlSchemaForm.Unqualified)]
        public string GoogleAnalyticsSource { get; set; }

        [XmlElement("GA_campaign", Form = XmlSchemaForm.Unqualified)]
        public string GoogleAnalyticsCampaign { get; set; }

        [XmlElement("logout_reasons", Form = XmlSchemaForm.Unqualified)]
        public string LogoutReasons { get; set; }

        [XmlElement("logout_reason1", Form = XmlSchemaForm.Unqualified)]
        public string LogoutReason1 { get; set; }

        [XmlElement("logout_reason2", Form = XmlSchemaForm.Unqualified)]
        public string LogoutReason2 { get; set; }

        [XmlElement("logout_reason3", Form = XmlSchemaForm.Unqualified)]
        public string LogoutReason3 { get; set; }

        [XmlElement("logout_reason4", Form = XmlSchemaForm.Unqualified)]
        public string LogoutReason4 { get; set; }

        [XmlElement("logout_reason5", Form = XmlSchemaForm.Unqualified)]
        public string LogoutReason5 { get; set; }

        [XmlElement("tz_user", Form = XmlSchemaForm.Unqualified)]
        public string TimeZoneUser { get; set; }

        /// <summary>
        /// Real value behind campaign_datetime; the serializer skips it and goes through
        /// CampaignDateTimeValue instead.
        /// </summary>
        [XmlIgnore]
        public DateTime? CampaignDateTime { get; set; }

        /// <summary>
        /// Named after CampaignDateTimeValue, the serialized property, so a null CampaignDateTime
        /// drops the element instead of writing an empty one.
        /// </summary>
        public bool ShouldSerializeCampaignDateTimeValue()
        {
            return CampaignDateTime.HasValue;
        }

        [XmlElement("campaign_datetime", Form = XmlSchemaForm.Unqualified)]
        public string CampaignDateTimeValue
        {
            // Writes year-month-day followed by 24-hour time with seconds; null becomes an empty
            // string.
            get => CampaignDateTime?.ToString("yyyy-MM-dd HH:mm:ss") ?? string.Empty;
            set
            {
                // Any text that TryParse rejects, including an empty element, clears the value to
                // null instead of failing deserialization.
                if (DateTime.TryParse(value, out var parsed))
                    CampaignDateTime = parsed;
                else
                    CampaignDateTime = null;
            }
        }

        /// <summary>
        /// The IQ range dates have no ShouldSerialize companions, so when they are null their
        /// string properties still emit empty campaign_iq_datetime_from and campaign_iq_datetime_to
        /// elements.
        /// </summary>
        [XmlIgnore]
        public DateTime? CampaignIqDateTimeFrom { get; set; }

        [XmlIgnore]
        public DateTime? CampaignIqDateTimeTo { get; set; }

        [XmlElement("campaign_iq_datetime_from", Form = XmlSchemaForm.Unqualified)]
        public string CampaignIqDateTimeFromValue
        {
            get => CampaignIqDateTimeFrom?.ToString("yyyy-MM-dd HH:mm:ss") ?? string.Empty;
            set
            {
                // Follows the same parse-or-null rule as CampaignDateTimeValue.
                if (DateTime.TryParse(value, out var parsed))
                    CampaignIqDateTimeFrom = parsed;
                else
                    CampaignIqDateTimeFrom = null;
            }
        }

        [XmlElement("campaign_iq_datetime_to", Form = XmlSchemaForm.Unqualified)]
        public string CampaignIqDateTimeToValue
        {
            get => CampaignIqDateTimeTo?.ToString("yyyy-MM-dd HH:mm:ss") ?? string.Empty;
            set
            {
                if (DateTime.TryParse(value, out var parsed))
                    CampaignIqDateTimeTo = parsed;
                else
                    CampaignIqDateTimeTo = null;
            }
        }

        /// <summary>
        /// Picks the send time: CampaignDateTime if it is set; otherwise CampaignIqDateTimeTo, but
        /// only once it lies before the current local time; otherwise null. For example, with no
        /// CampaignDateTime and an IQ end one hour ahead, the result stays null until that hour has
        /// passed.
        /// </summary>
        [XmlIgnore]
        public DateTime? CampaignSent
        {
            get
            {
                if (CampaignDateTime.HasValue)
                    return CampaignDateTime.Value;

                if (CampaignIqDateTimeTo.HasValue && CampaignIqDateTimeTo.Value < DateTime.Now)
                    return CampaignIqDateTimeTo.Value;

                return null;
            }
        }

        /// <summary>
        /// Each id becomes its own repeated contact_list element with no wrapper; for example, {3,
        /// 8} writes two contact_list elements.
        /// </summary>
        [XmlElement("contact_list", Form = XmlSchemaForm.Unqualified)]
        public int[] ContactList { get; set; }

        /// <summary>
        /// A null array is left out; an empty array writes no elements either.
        /// </summary>
        public bool ShouldSerializeContactList()
        {
            return ContactList != null;
        }
    }
}
