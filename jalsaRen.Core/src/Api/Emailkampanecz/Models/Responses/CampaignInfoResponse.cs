/*
 * Reply that wraps one Campaign, read from the campaign element, together with the common status
 * and message. The Campaign is null if that element is absent.
 */
using System;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace jalsaRen.Core.Api.Emailkampanecz.Models.Responses
{
    [Serializable]
    [XmlRoot(ElementName = "xml", Namespace = "", IsNullable = false), XmlType(AnonymousType = true)]
    public class CampaignInfoResponse : Base.Response
    {
        [XmlElement("campaign", Form = XmlSchemaForm.Unqualified)]
        public Campaign Campaign { get; set; }
    }
}
