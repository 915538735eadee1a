/*
 * XML mapping for an invoice list; each repeated invoice element goes into the Invoices array.
 */
using System.Xml.Serialization;
using jalsaRen.Core.Api.Pohoda.Models.Responses;

namespace jalsaRen.Core.Api.Pohoda.Models.Lists
{
    [XmlType(Namespace = "http://www.stormware.cz/schema/version_2/list.xsd")]
    public class ListInvoice : ListBase
    {
        [XmlElement("invoice")]
        public Invoice[] Invoices { get; set; }
    }
}
