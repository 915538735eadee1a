/*
 * Campaign request with action_type fixed to "copy". It carries the source campaign's hash plus
 * the username and api_hash credentials inherited through CampaignAction and DataApiAction.
 */
using System;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace jalsaRen.Core.Api.Emailkampanecz.Models.Actions
{
    [Serializable]
    [XmlRoot(ElementName = "xml", Namespace = "", IsNullable = false), XmlType(AnonymousType = true)]
    public class CopyCampaignAction : Base.CampaignAction
    {
        [XmlElement("action_type", Form = XmlSchemaForm.Unqualified)]
        public override string ActionType
        {
            get => "copy";
            set => throw new NotSupportedException("ActionType is read-only property");
        }

        /// <summary>
        /// Calls the two-argument base constructor and sets CampaignHash itself, so an empty hash
        /// throws here and campaign_id stays unset and unserialized.
        /// </summary>
        public CopyCampaignAction(string username, string apiHash, string sourceCampaignHash)
            : base(username, apiHash)
        {
            if (string.IsNullOrEmpty(sourceCampaignHash))
                throw new ArgumentNullException(nameof(sourceCampaignHash));

            CampaignHash = sourceCampaignHash;
        }

        private CopyCampaignAction()
        { }
    }
}
