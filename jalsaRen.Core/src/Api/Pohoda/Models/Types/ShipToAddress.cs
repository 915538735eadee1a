/*
 * Models a shipping address that can carry an action: a constructor asks the data provider for the
 * default shipping record and, if one exists, attaches an update on its id. Identity calls IsEmpty
 * and RemoveFromPohoda while it is serialized; the latter clears the address and turns that update
 * into a delete on the same id.
 */
using jalsaRen.Core.Api.Pohoda.Enumerations;
using jalsaRen.Core.Api.Pohoda.Interfaces;
using jalsaRen.Core.Api.Pohoda.Models.Types.ActionTypes;
using System;
using System.Xml.Serialization;

namespace jalsaRen.Core.Api.Pohoda.Models.Types
{
    [System.Xml.Serialization.XmlTypeAttribute("shipToAddress", Namespace = "http://www.stormware.cz/schema/version_2/type.xsd")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.stormware.cz/schema/version_2/type.xsd", IsNullable = false)]
    public class ShipToAddress : IPohodaAddress
    {
        /// <summary>
        /// Company starts as an empty string rather than null, set directly without the formatter;
        /// IsEmpty still treats it as empty.
        /// </summary>
        private string company = string.Empty;
        private string division;
        private string name;
        private string city;
        private string street;
        private string zip;
        private string phone;
        private string email;

        /// <summary>
        /// Default Ship Address
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("defaultShipAddress")]
        public bool DefaultShipAddress { get; set; } = true;

        /// <summary>
        /// Action Type
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("actionType")]
        public ActionType ActionType {
            // ActionType stays null unless the provider constructor finds a shipping record or a
            // caller sets one.
            get;
            set;
        }

        /// <summary>
        /// Company
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("company")]
        public string Company {
            get => company;
            // Setters store the formatter's result; the second argument varies per field: 255
            // here, 32 for Division and Name, 45 for City, 64 for Street, 15 for Zip, 40 for Phone
            // and 98 for Email.
            set => company = Utility.FormatStringForXml(value, 255, true);
        }

        /// <summary>
        /// Divison
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("division")]
        public string Division {
            get => division;
            set => division = Utility.FormatStringForXml(value, 32, true);
        }

        /// <summary>
        /// Name
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("name")]
        public string Name {
            get => name;
            set => name = Utility.FormatStringForXml(value, 32, true);
        }

        /// <summary>
        /// City
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("city")]
        public string City {
            get => city;
            set => city = Utility.FormatStringForXml(value, 45, true);
        }

        /// <summary>
        /// Street
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("street")]
        public string Street {
            get => street;
            set => street = Utility.FormatStringForXml(value, 64, true);
        }

        /// <summary>
        /// Pin Code
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("zip")]
        public string Zip {
            get => zip;
            set => zip = Utility.FormatStringForXml(value, 15, true);
        }

        /// <summary>
        /// Country
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("country")]
        public Reference Country {
            get;
            set;
        }
        
        /// <summary>
        /// Phone
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("phone")]
        public string Phone {
            get => phone;
            set => phone = Utility.FormatStringForXml(value, 40, true);
        }

        /// <summary>
        /// Email
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("email")]
        public string Email {
            get => email;
            set => email = Utility.FormatStringForXml(value, 98, true);
        }

        /// <summary>
        /// Default Constructor
        /// </summary>
        public ShipToAddress()
        {
        }

        /// <summary>
        /// Default Constructor
        /// </summary>
        public ShipToAddress(IPohodaDataProvider dataProvider, int? addressBookId)
        {
            // A missing provider is rejected before the address book id is looked at, so even a
            // null addressBookId throws here.
            if (dataProvider == null)
            {
                throw new ArgumentNullException(nameof(dataProvider));
            }
            // Without an address book id, or when the provider returns no shipping id, the object
            // keeps a null ActionType and is written without an action.
            if (!addressBookId.HasValue) 
                return;
            var shipAddressId = dataProvider.GetPohodaDefaultShippingAddressId(addressBookId.Value);
            if (!shipAddressId.HasValue) 
                return;
            // Example: a provider result of 42 gives an update action whose filter id is "42".
            ActionType = new ActionType(ImportActionType.Update, shipAddressId);
        }

        /// <summary>
        /// Remove record from Pohoda when identity was different.
        /// </summary>
        internal void RemoveFromPohoda()
        {
            // Each setter in the chain receives null, since the value of an assignment is the
            // assigned value, not what the previous getter returns.
            Email = Phone = Zip = Street = City = Name = Division = Company = null;
            Country = null;
            // With no update filter id, only the fields are cleared and ActionType is left as it
            // was, possibly null.
            if (string.IsNullOrEmpty(ActionType?.Update?.Filter?.Id))
                return;
            // Convert.ToInt32 throws FormatException if the stored id is not numeric; for "42" the
            // update is dropped and a delete filtering on 42 takes its place.
            var id = Convert.ToInt32(ActionType.Update.Filter.Id);
            ActionType.Update = null;
            ActionType.Delete = new Delete(id);
        }

        /// <summary>
        /// Email, DefaultShipAddress and ActionType are not checked, so an address holding only an
        /// email counts as empty and Identity then omits it.
        /// </summary>
        internal bool IsEmpty()
        {
            if (!string.IsNullOrEmpty(Company)) return false;
            if (!string.IsNullOrEmpty(Division)) return false;
            if (!string.IsNullOrEmpty(Name)) return false;
            if (!string.IsNullOrEmpty(City)) return false;
            if (!string.IsNullOrEmpty(Street)) return false;
            if (!string.IsNullOrEmpty(Zip)) return false;
            if (Country != null) return false;
            if (!string.IsNullOrEmpty(Phone)) return false;
            return true;
        }
    }
}
