/*
 * Request that reads one campaign by its hash, with action_type get. Unlike CampaignInfoAction, it
 * requires a hash and takes no campaign id.
 */
using System;
using System.Xml.Serialization;

using jalsaRen.Core.Api.Emailkampanecz.Models.Base;


namespace jalsaRen.Core.Api.Emailkampanecz.Models.Actions
{
    [Serializable]
    [XmlType(AnonymousType = true)]
    [XmlRoot(ElementName = "xml", Namespace = "", IsNullable = false)]
    public class GetCampaignAction : CampaignAction
    {
        #region Overrides of CampaignAction

        [XmlElement("action_type", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public override string ActionType
        {
            get { return "get"; }
            set { throw new NotSupportedException("ActionType is read-only property"); }
        }

        #endregion

        /// <summary>
        /// The hash is required by the signature and is passed to CampaignAction unchanged.
        /// </summary>
        public GetCampaignAction(string username, string apiHash, string campaignHash)
            : base(username, apiHash, campaignHash) { }

        private GetCampaignAction() { }
    }
}
