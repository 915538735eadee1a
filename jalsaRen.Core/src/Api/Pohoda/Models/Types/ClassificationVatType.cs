using System.Xml.Serialization;

namespace jalsaRen.Core.Api.Pohoda.Models.Types
{
    /// <summary>
    /// Classification Vat type
    /// </summary>
    [XmlType(Namespace = "http://www.stormware.cz/schema/version_2/type.xsd")]
    public class ClassificationVatType : Reference
    {
        /// <summary>
        /// Classification Vat value
        /// </summary>
        [XmlElement("classificationVATType")]
        public string ClassificationVat { get; set; }
    }
}
