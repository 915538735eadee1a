using System.Xml.Serialization;

namespace jalsaRen.Core.Api.Pohoda.Models.Types
{
    /// <summary>
    /// Round
    /// </summary>
    [XmlTypeAttribute("round", Namespace = "http://www.stormware.cz/schema/version_2/type.xsd")]
    [XmlRootAttribute(Namespace = "http://www.stormware.cz/schema/version_2/type.xsd", IsNullable = false)]
    public class Round
    {
        /// <summary>
        /// Pirce Round
        /// </summary>
        [XmlElement("priceRound")]
        public decimal? PriceRound { get; set; }
    }
}
