/*
 * Adds an accountingType element to the Reference fields for Pohoda accounting types.
 */
using System.Xml.Serialization;

namespace jalsaRen.Core.Api.Pohoda.Models.Types
{
    [XmlType(Namespace = "http://www.stormware.cz/schema/version_2/type.xsd")]
    public class AccountingType : Reference
    {
        [XmlElement("accountingType")]
        public string TypeOfAccounting { get; set; }
    }
}
