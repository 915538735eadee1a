/*
 * XML mapping for a list of centres; each itemCentre element in list.xsd is collected into
 * CentreItems.
 */
using System.Xml.Serialization;
using jalsaRen.Core.Api.Pohoda.Models.Responses;

namespace jalsaRen.Core.Api.Pohoda.Models.Lists
{
    [XmlType(Namespace = "http://www.stormware.cz/schema/version_2/list.xsd")]
	public class ListCentre : ListBase
	{
        [XmlElement("itemCentre", Namespace = "http://www.stormware.cz/schema/version_2/list.xsd")]
        public  Centre[] CentreItems { get; set; }
	}
}
