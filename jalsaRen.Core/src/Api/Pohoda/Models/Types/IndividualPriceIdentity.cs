/*
 * Root element in the individualPrice schema namespace holding a single id string.
 */
using System.Xml.Serialization;

namespace jalsaRen.Core.Api.Pohoda.Models.Types
{
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace= "http://www.stormware.cz/schema/version_2/individualPrice.xsd")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace= "http://www.stormware.cz/schema/version_2/individualPrice.xsd", IsNullable=false)]
    public class IndividualPriceIdentity {
        
        /// <summary>
        /// Has no XmlElement attribute, so the element name is the property name, id.
        /// </summary>
        public string id { get; set; }
    }
}
