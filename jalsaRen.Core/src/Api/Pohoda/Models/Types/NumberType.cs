using System.Xml.Serialization;

namespace jalsaRen.Core.Api.Pohoda.Models.Types
{
    /// <inheritdoc cref="Reference" />
    /// <summary>
    /// Number Type
    /// </summary>
    [XmlType(Namespace = "http://www.stormware.cz/schema/version_2/type.xsd")]
    public class NumberType : Reference
    {
        /// <summary>
        /// Number Requested
        /// </summary>
        [XmlElement("numberRequested")]
        public string NumberRequested { get; set; }
    }
}
