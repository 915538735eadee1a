/*
 * XML mapping for a Pohoda accounting-unit list; each itemAccountingUnit element is collected into
 * AccountingUnits alongside the ListBase attributes.
 */
using jalsaRen.Core.Api.Pohoda.Models.Responses;
using System.Xml.Serialization;

namespace jalsaRen.Core.Api.Pohoda.Models.Lists
{
    [XmlType(Namespace = "http://www.stormware.cz/schema/version_2/accountingunit.xsd")]
    public class ListAccountingUnit : ListBase
    {
        [XmlElement("itemAccountingUnit", Namespace = "http://www.stormware.cz/schema/version_2/accountingunit.xsd")]
        public AccountingUnit[] AccountingUnits { get; set; }
    }
}
