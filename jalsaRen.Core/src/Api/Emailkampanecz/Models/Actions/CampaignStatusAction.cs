/*
 * Request that asks for a campaign's status with action_type get_status. It is written as an xml
 * root, and the credentials and campaign hash are handled by CampaignAction.
 */
using System;
using System.Xml.Serialization;

using jalsaRen.Core.Api.Emailkampanecz.Models.Base;


namespace jalsaRen.Core.Api.Emailkampanecz.Models.Actions
{
    [Serializable]
    [XmlType(AnonymousType = true)]
    [XmlRoot(ElementName = "xml", Namespace = "", IsNullable = false)]
    public class CampaignStatusAction : CampaignAction
    {
        #region Overrides of CampaignAction

        [XmlElement("action_type", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public override string ActionType
        {
            // Fixed value; the throwing setter only exists so XmlSerializer will emit the
            // property.
            get { return "get_status"; }
            set { throw new NotSupportedException("ActionType is read-only property"); }
        }

        #endregion

        public CampaignStatusAction(string username, string apiHash, string campaignHash)
            : base(username, apiHash, campaignHash) { }

        private CampaignStatusAction() { }
    }
}
