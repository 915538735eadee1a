/*
 * Describes a partner by id, main address and shipping address. The flag chosen at construction
 * decides, while XmlSerializer writes the object, whether a shipping address equal to the main one
 * is sent as is or turned into a delete of the stored shipping record.
 */
using jalsaRen.Core.Api.Pohoda.Interfaces;
using System.Xml.Serialization;

namespace jalsaRen.Core.Api.Pohoda.Models.Types
{
    /// <summary>
    /// Identity
    /// </summary>
    [XmlType(Namespace = "http://www.stormware.cz/schema/version_2/type.xsd")]
    public class Identity
    {
        /// <summary>
        /// Parameterless construction, which XmlSerializer uses, leaves this true.
        /// </summary>
        private readonly bool fillDeliveryAddressWhenIsSameAsMainAddress = true;

        /// <summary>
        /// Identity
        /// </summary>
        public Identity()
        {
        }

        /// <summary>
        /// Default Constructor
        /// </summary>
        /// <param name="fillDeliveryAddressWhenIsSameAsMainAddress"></param>
        public Identity(bool fillDeliveryAddressWhenIsSameAsMainAddress)
        {
            Address = new Address();
            ShipToAddress = new ShipToAddress();
            this.fillDeliveryAddressWhenIsSameAsMainAddress = fillDeliveryAddressWhenIsSameAsMainAddress;
        }

        /// <summary>
        /// Default Constructor
        /// </summary>
        /// <param name="fillDeliveryAddressWhenIsSameAsMainAddress"></param>
        /// <param name="dataProvider">Pohoda Data Provider</param>
        /// <param name="addressBookId">Address Book Id</param>
        public Identity(bool fillDeliveryAddressWhenIsSameAsMainAddress, IPohodaDataProvider dataProvider, int? addressBookId)
        {
            Address = new Address();
            // ShipToAddress may look up the default shipping record here and attach an update
            // action for it; that constructor throws when dataProvider is null.
            ShipToAddress = new ShipToAddress(dataProvider, addressBookId);
            this.fillDeliveryAddressWhenIsSameAsMainAddress = fillDeliveryAddressWhenIsSameAsMainAddress;
        }

        [XmlElement("id")]
        public string Id { get; set; }

        /// <summary>
        /// Address
        /// </summary>
        [XmlElement("address")]
        public Address Address { get; set; }

        /// <summary>
        /// Ship to Address
        /// </summary>
        [XmlElement("shipToAddress")]
        public ShipToAddress ShipToAddress { get; set; }

        /// <summary>
        /// Checking that items is empty
        /// </summary>
        /// <returns></returns>
        public bool IsEmpty()
        {
            // Expects Address and ShipToAddress to be set, as the two parameterised constructors
            // do; the parameterless one leaves them null.
            if (!Address.IsEmpty()) return false;
            if (!ShipToAddress.IsEmpty()) return false;
            return string.IsNullOrEmpty(Id);
        }

        public bool ShouldSerializeAddress()
        {
            return Address != null && !Address.IsEmpty();
        }

        public bool ShouldSerializeShipToAddress()
        {
            if (ShipToAddress == null || ShipToAddress.IsEmpty()) return false;
            if (fillDeliveryAddressWhenIsSameAsMainAddress) return true;
            // With an empty main address there is nothing to compare, so the shipping address is
            // written unchanged.
            if (Address.IsEmpty()) return true;
            // Only street, city and zip are compared, by exact string equality. On a match
            // RemoveFromPohoda clears the shipping fields and swaps an update action for a delete
            // on the same id; as the fields are then empty, a later serialization of the same
            // object omits shipToAddress.
            if (Address.Street == ShipToAddress.Street && Address.City == ShipToAddress.City && Address.Zip == ShipToAddress.Zip)
            {
                ShipToAddress.RemoveFromPohoda();
            }
            return true;
        }
    }
}
