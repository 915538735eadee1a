using System.Xml.Serialization;

namespace jalsaRen.Core.Api.Pohoda.Models.Types
{
    /// <summary>
    /// Codeless Reference
    /// </summary>
    [XmlType(Namespace = "http://www.stormware.cz/schema/version_2/type.xsd")]
    public class CodelessReference
    {
        /// <summary>
        /// Id Value
        /// </summary>
        [XmlElement("id")]
        public string Id { get; set; }
    }
}
