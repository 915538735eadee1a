/*
 * Holds one price group of the individual price schema: id, name, description and discount
 * percentage. AnonymousType marks the type as having no named schema type of its own, and none of
 * the values is formatted or checked.
 */
using System.Xml.Serialization;

namespace jalsaRen.Core.Api.Pohoda.Models.Types
{
    /// <summary>
    /// Item Group Type
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace= "http://www.stormware.cz/schema/version_2/individualPrice.xsd")]
    public class PriceGroupItemType {
        
        /// <summary>
        /// Record Id
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("id")]
        public string Id { get; set; }
        
        /// <summary>
        /// Name
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("name")]
        public string Name {
            get;
            set;
        }
        
        /// <summary>
        /// Description of group
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("description")]
        public string Description {
            get;
            set;
        }
        
        /// <summary>
        /// Discount Percentage
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("discountPercentage")]
        public decimal? DiscountPercentage {
            // DiscountPercentage is nullable but, unlike the currency types, has no
            // ShouldSerialize method gating it.
            get;
            set;
        }
    }
}
