/*
 * Pairs an address with an establishment address; IsEmpty is true only when both report empty.
 */
using System.Xml.Serialization;

namespace jalsaRen.Core.Api.Pohoda.Models.Types
{
    /// <summary>
    /// My Identity
    /// </summary>
    [XmlType(Namespace = "http://www.stormware.cz/schema/version_2/type.xsd")]
    public class MyIdentity
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public MyIdentity()
        {
            // Creating both children here lets IsEmpty call into them without a null check, unless
            // a caller later assigns null.
            Address = new MyAddress();
            EstablishmentAddress = new EstablishmentType();
        }

        /// <summary>
        /// Address
        /// </summary>
        [XmlElement("address")]
        public MyAddress Address { get; set; }

        /// <summary>
        /// Written under the establishmentType element name, not the property name.
        /// </summary>
        [XmlElement("establishmentType")]
        public EstablishmentType EstablishmentAddress { get; set; }

        /// <summary>
        /// Checking that items is Empty
        /// </summary>
        /// <returns></returns>
        public bool IsEmpty()
        {
            // Address is checked first; either non-empty child makes the whole identity non-empty.
            if (!Address.IsEmpty()) return false;
            if (!EstablishmentAddress.IsEmpty()) return false;
            return true;
        }
    }
}
