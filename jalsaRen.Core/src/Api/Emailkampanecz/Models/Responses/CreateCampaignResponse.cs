/*
 * Reply that carries a campaign_id and campaign_hash. The id is kept as a string here, unlike the
 * int Id on Campaign, so any text is accepted.
 */
using System;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace jalsaRen.Core.Api.Emailkampanecz.Models.Responses
{
    [Serializable]
    [XmlRoot(ElementName = "xml", Namespace = "", IsNullable = false), XmlType(AnonymousType = true)]
    public class CreateCampaignResponse : Base.Response
    {
        [XmlElement("campaign_id", Form = XmlSchemaForm.Unqualified)]
        public string CampaignId { get; set; }

        [XmlElement("campaign_hash", Form = XmlSchemaForm.Unqualified)]
        public string CampaignHash { get; set; }
    }
}
