/*
 * Request that reads a campaign with action_type get, written as an xml root. Credentials and
 * campaign identification are left to the CampaignAction base.
 */
using System;
using System.Xml.Serialization;

using jalsaRen.Core.Api.Emailkampanecz.Models.Base;


namespace jalsaRen.Core.Api.Emailkampanecz.Models.Actions
{
    [Serializable]
    [XmlType(AnonymousType = true)]
    [XmlRoot(ElementName = "xml", Namespace = "", IsNullable = false)]
    public class CampaignInfoAction : CampaignAction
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
        /// Both the campaign hash and the campaign id default to null and are passed to
        /// CampaignAction unchanged, so a caller can supply either one.
        /// </summary>
        public CampaignInfoAction(string username, string apiHash, string campaignHash = null, int? campaignId = null)
            : base(username, apiHash, campaignHash, campaignId) { }

        private CampaignInfoAction() { }
    }
}
