/*
 * Reply whose campaign element is read as a CampaignStatusInfo rather than a full Campaign,
 * alongside the common status and message.
 */
using System;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace jalsaRen.Core.Api.Emailkampanecz.Models.Responses
{
    [Serializable]
    [XmlRoot(ElementName = "xml", Namespace = "", IsNullable = false), XmlType(AnonymousType = true)]
    public class CampaignStatusResponse : Base.Response
    {
        [XmlElement("campaign", Form = XmlSchemaForm.Unqualified)]
        public CampaignStatusInfo CampaignStatusInfo { get; set; }
    }
}
