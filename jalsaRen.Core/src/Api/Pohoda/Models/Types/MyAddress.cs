/*
 * Holds sixteen address and contact strings, each stored through Utility.FormatStringForXml with
 * its own numeric argument, plus IsEmpty to tell whether any of them is set.
 */
using System.Xml.Serialization;

namespace jalsaRen.Core.Api.Pohoda.Models.Types
{
    /// <summary>
    /// XmlType and XmlRoot both place the class in the type schema namespace, and XmlRoot lets it
    /// be serialized on its own as a root element; IsNullable false means a null root is not
    /// written as a nil element.
    /// </summary>
    [XmlType(Namespace = "http://www.stormware.cz/schema/version_2/type.xsd")]
    [XmlRoot(Namespace = "http://www.stormware.cz/schema/version_2/type.xsd", IsNullable = false)]
    public class MyAddress
    {
        /// <summary>
        /// Backing fields keep the formatted results; getters return them unchanged, so reading a
        /// property back can give a different string than was assigned.
        /// </summary>
        private string company;
        private string title;
        private string surname;
        private string name;
        private string city;
        private string street;
        private string number;
        private string zip;
        private string ico;
        private string dic;
        private string icDph;
        private string phone;
        private string mobilPhone;
        private string fax;
        private string email;
        private string web;

        [XmlElement("company")]
        public string Company
        {
            get
            {
                return company;
            }
            set
            {
                // Each setter formats on assignment, deserialization included, so any assigned
                // value is stored as the formatter returns it; the second argument differs per
                // field: 255 here, 7 for Title, 32 for Surname and Name.
                company = Utility.FormatStringForXml(value, 255, true);
            }
        }

        [XmlElement("title")]
        public string Title
        {
            get
            {
                return title;
            }
            set
            {
                // Title gets 7, the smallest argument in the class.
                title = Utility.FormatStringForXml(value, 7, true);
            }
        }

        [XmlElement("surname")]
        public string Surname
        {
            get
            {
                return surname;
            }
            set
            {
                surname = Utility.FormatStringForXml(value, 32, true);
            }
        }

        [XmlElement("name")]
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = Utility.FormatStringForXml(value, 32, true);
            }
        }

        [XmlElement("city")]
        public string City
        {
            get
            {
                return city;
            }
            set
            {
                // City, Street and Zip use 45, 64 and 15, the same arguments as in
                // EstablishmentType, so both types format these fields alike.
                city = Utility.FormatStringForXml(value, 45, true);
            }
        }

        [XmlElement("street")]
        public string Street
        {
            get
            {
                return street;
            }
            set
            {
                street = Utility.FormatStringForXml(value, 64, true);
            }
        }

        [XmlElement("number")]
        public string Number
        {
            get
            {
                return number;
            }
            set
            {
                // Number is a separate element from Street and takes 10.
                number = Utility.FormatStringForXml(value, 10, true);
            }
        }

        [XmlElement("zip")]
        public string Zip
        {
            get
            {
                return zip;
            }
            set
            {
                zip = Utility.FormatStringForXml(value, 15, true);
            }
        }

        [XmlElement("ico")]
        public string Ico
        {
            get
            {
                return ico;
            }
            set
            {
                // Ico takes 15 while Dic and IcDph take 18; the strings are not checked in any
                // other way.
                ico = Utility.FormatStringForXml(value, 15, true);
            }
        }

        [XmlElement("dic")]
        public string Dic
        {
            get
            {
                return dic;
            }
            set
            {
                dic = Utility.FormatStringForXml(value, 18, true);
            }
        }

        [XmlElement("icDph")]
        public string IcDph
        {
            get
            {
                return icDph;
            }
            set
            {
                icDph = Utility.FormatStringForXml(value, 18, true);
            }
        }

        [XmlElement("phone")]
        public string Phone
        {
            get
            {
                return phone;
            }
            set
            {
                // Phone uses 40 and MobilPhone and Fax 24; ShipToAddress passes 40 for its phone
                // too.
                phone = Utility.FormatStringForXml(value, 40, true);
            }
        }

        [XmlElement("mobilPhone")]
        public string MobilPhone
        {
            get
            {
                return mobilPhone;
            }
            set
            {
                mobilPhone = Utility.FormatStringForXml(value, 24, true);
            }
        }

        [XmlElement("fax")]
        public string Fax
        {
            get
            {
                return fax;
            }
            set
            {
                fax = Utility.FormatStringForXml(value, 24, true);
            }
        }

        [XmlElement("email")]
        public string Email
        {
            get
            {
                return email;
            }
            set
            {
                // Email takes 64 here, while ShipToAddress gives its email 98.
                email = Utility.FormatStringForXml(value, 64, true);
            }
        }

        [XmlElement("www")]
        public string Web
        {
            get
            {
                return web;
            }
            set
            {
                // The Web property maps to the www element name.
                web = Utility.FormatStringForXml(value, 32, true);
            }
        }

        /// <summary>
        /// Checks all sixteen backing fields, returning false at the first that is neither null nor
        /// empty, and true only when the formatter left every field null or empty. Unlike
        /// ShipToAddress, which skips its email, every field counts here, so an address holding
        /// only a web address is not empty.
        /// </summary>
        public bool IsEmpty()
        {
            if (!string.IsNullOrEmpty(company)) return false;
            if (!string.IsNullOrEmpty(title)) return false;
            if (!string.IsNullOrEmpty(surname)) return false;
            if (!string.IsNullOrEmpty(name)) return false;
            if (!string.IsNullOrEmpty(city)) return false;
            if (!string.IsNullOrEmpty(street)) return false;
            if (!string.IsNullOrEmpty(number)) return false;
            if (!string.IsNullOrEmpty(zip)) return false;
            if (!string.IsNullOrEmpty(ico)) return false;
            if (!string.IsNullOrEmpty(dic)) return false;
            if (!string.IsNullOrEmpty(icDph)) return false;
            if (!string.IsNullOrEmpty(phone)) return false;
            if (!string.IsNullOrEmpty(mobilPhone)) return false;
            if (!string.IsNullOrEmpty(fax)) return false;
            if (!string.IsNullOrEmpty(email)) return false;
            if (!string.IsNullOrEmpty(web)) return false;
            return true;
        }
    }
}
