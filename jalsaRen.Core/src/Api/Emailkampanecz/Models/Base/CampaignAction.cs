/*
 * Abstract base for data-API requests whose action is always "campaign", with the concrete
 * operation carried in action_type by subclasses. A campaign is addressed by campaign_hash,
 * campaign_id or both. The ShouldSerialize methods drop whichever identifier is unset, so the XML
 * carries only the identifiers that were given.
 */
using System;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace jalsaRen.Core.Api.Emailkampanecz.Models.Base
{
    [Serializable]
    [XmlRoot(ElementName = "xml", Namespace = "", IsNullable = false), XmlType(AnonymousType = true)]
    public abstract class CampaignAction : DataApiAction
    {
        [XmlElement("action_type", Form = XmlSchemaForm.Unqualified)]
        public abstract string ActionType { get; set; }

        [XmlElement("action", Form = XmlSchemaForm.Unqualified)]
        public override string Action
        {
            get => "campaign";
            set => throw new NotSupportedException("Action is read-only property");
        }

        [XmlElement("campaign_hash", Form = XmlSchemaForm.Unqualified)]
        public string CampaignHash { get; set; }

        /// <summary>
        /// XmlSerializer finds this method by naming convention; a null or empty hash omits the
        /// element.
        /// </summary>
        public bool ShouldSerializeCampaignHash()
        {
            return !string.IsNullOrEmpty(CampaignHash);
        }

        [XmlElement("campaign_id", Form = XmlSchemaForm.Unqualified)]
        public int? CampaignId { get; set; }

        /// <summary>
        /// campaign_id is written only when it has a value.
        /// </summary>
        public bool ShouldSerializeCampaignId()
        {
            return CampaignId.HasValue;
        }

        /// <summary>
        /// Requires at least one identifier: a null or empty hash together with a null id throws
        /// ArgumentNullException. Passing both keeps both, and both elements are written.
        /// </summary>
        public CampaignAction(string username, string apiHash, string campaignHash, int? campaignId = null)
            : this(username, apiHash)
        {
            if (string.IsNullOrEmpty(campaignHash) && !campaignId.HasValue)
                throw new ArgumentNullException(nameof(campaignHash), "At least of of the campaignHash or campaignId parameters has to be provided");

            CampaignHash = campaignHash;
            CampaignId = campaignId;
        }

        /// <summary>
        /// Sets only the credentials and leaves the identifiers to the subclass, as
        /// CopyCampaignAction does.
        /// </summary>
        public CampaignAction(string username, string apiHash)
            : base(username, apiHash)
        { }

        protected CampaignAction()
        { }
    }
}
