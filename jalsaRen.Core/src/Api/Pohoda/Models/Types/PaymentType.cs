using System.Xml.Serialization;

namespace jalsaRen.Core.Api.Pohoda.Models.Types
{
    /// <summary>
    /// Payment Type
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.stormware.cz/schema/version_2/type.xsd")]
    public class PaymentType : Reference
    {
        /// <summary>
        /// Payment Type
        /// </summary>
        [XmlElement("paymentType")]
        public string Type { get; set; }
    }
}
