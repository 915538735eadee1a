using System.Xml.Serialization;

namespace jalsaRen.Core.Api.Pohoda.Models.Types
{
    /// <summary>
    /// Address Reference Type
    /// </summary>
    [XmlType(Namespace = "http://www.stormware.cz/schema/version_2/type.xsd")]
    public class AddressReferenceType
    {
        /// <summary>
        /// Address Reference Id
        /// </summary>
        [XmlElement("refAD")]
        public string AddressReferenceId { get; set; }

        /// <summary>
        /// Address
        /// </summary>
        [XmlElement("address")]
        public Address Address { get; set; }
    }
}
