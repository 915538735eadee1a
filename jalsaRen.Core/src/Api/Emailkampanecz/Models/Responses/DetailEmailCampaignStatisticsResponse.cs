/*
 * Reply listing per-contact statistics. Each contact element directly under the root becomes one
 * ContactStatistics entry, with no wrapper element.
 */
using System;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace jalsaRen.Core.Api.Emailkampanecz.Models.Responses
{
    [Serializable]
    [XmlRoot(ElementName = "xml", Namespace = "", IsNullable = false), XmlType(AnonymousType = true)]
    public class DetailEmailCampaignStatisticsResponse : Base.Response
    {
        [XmlElement("contact", Form = XmlSchemaForm.Unqualified)]
        public ContactStatistics[] Contacts { get; set; }
    }
}
