/*
 * XML mapping for a list of individual prices; each individualPrice element becomes one
 * IndividualPrices entry.
 */
using System.Xml.Serialization;
using jalsaRen.Core.Api.Pohoda.Models.Responses;

namespace jalsaRen.Core.Api.Pohoda.Models.Lists
{
    [XmlType(Namespace = "http://www.stormware.cz/schema/version_2/list.xsd")]
    public class ListIndividualPrice : ListBase
    {
        [XmlElement("individualPrice")]
        public IndividualPrice[] IndividualPrices { get; set; }
    }
}
