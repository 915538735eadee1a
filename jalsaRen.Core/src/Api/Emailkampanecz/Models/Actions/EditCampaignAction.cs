/*
 * Request that edits an existing campaign, with action_type edit. The changes to apply are carried
 * in a campaign element built from EditCampaign. The campaign is identified by the hash passed to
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
    public class EditCampaignAction : CampaignAction
    {
        #region Overrides of CampaignAction

        [XmlElement("action_type", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public override string ActionType
        {
            get { return "edit"; }
            set { throw new NotSupportedException("ActionType is read-only property"); }
        }

        /// <summary>
        /// Serialized under the element name campaign, the same name CreateCampaignAction uses for
        /// its Campaign.
        /// </summary>
        [XmlElement("campaign", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public EditCampaign EditCampaign { get; set; }

        #endregion

        /// <summary>
        ///     Creates a <see cref="EditCampaignAction"/> instance.
        /// </summary>
        /// <param name="username"> API username. </param>
        /// <param name="apiHash"> API hash. </param>
        /// <param name="campaignHash"> Campaign hash. </param>
        public EditCampaignAction(string username, string apiHash, string campaignHash)
            : base(username, apiHash, campaignHash)
        {
            // An empty EditCampaign is created here so callers can set fields on it directly
            // without a null check.
            EditCampaign = new EditCampaign();
        }

        private EditCampaignAction() { }
    }
}
