/*
 * Request for per-contact statistics of an email campaign, with action_type get_stats_contact. It
 * always sends a utc_date element with the value 1. The credentials and campaign hash go through
 * CampaignAction.
 */
using System;
using System.Xml.Serialization;


using jalsaRen.Core.Api.Emailkampanecz.Models.Base;


namespace jalsaRen.Core.Api.Emailkampanecz.Models.Actions
{
    [Serializable]
    [XmlType(AnonymousType = true)]
    [XmlRoot(ElementName = "xml", Namespace = "", IsNullable = false)]
    public class DetailEmailCampaignStatisticsAction : CampaignAction
    {
        #region Overrides of CampaignAction

        [XmlElement("action_type", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public override string ActionType
        {
            get { return "get_stats_contact"; }
            set { throw new NotSupportedException("ActionType is read-only property"); }
        }

        #endregion

        /// <summary>
        /// Read-only flag that is written into every request of this type. Assigning a value throws
        /// NotSupportedException.
        /// </summary>
        [XmlElement("utc_date", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string UTCDateTimeFormat
        {
            get { return "1"; }
            set { throw new NotSupportedException("UTCDateTimeFormat is read-only property"); }
        }

        public DetailEmailCampaignStatisticsAction(string username, string apiHash, string campaignHash)
            : base(username, apiHash, campaignHash) { }

        private DetailEmailCampaignStatisticsAction() { }
    }
}
