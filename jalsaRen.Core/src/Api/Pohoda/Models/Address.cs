/*
 * Plain XML model of a postal and contact address in the Pohoda type.xsd namespace, built to be
 * written by XmlSerializer. Each string property has a backing field, and its setter stores
 * whatever Utility.FormatStringForXml returns for the value and a per-field number. The
 * ShouldSerialize methods let the serializer drop every element that holds no data. IsEmpty
 * applies the same tests to all fields at once, so owners can skip the whole address.
 */
using jalsaRen.Core.Api.Pohoda.Interfaces;
using jalsaRen.Core.Api.Pohoda.Models.Types;
using System.Xml.Serialization;
using System.Diagnostics.CodeAnalysis;

namespace jalsaRen.Core.Api.Pohoda.Models
{
    [XmlType("address", Namespace = "http://www.stormware.cz/schema/version_2/type.xsd")]
    [XmlRoot(Namespace = "http://www.stormware.cz/schema/version_2/type.xsd", IsNullable = false)]
    [SuppressMessage("Style", "IDE0057:Use range operator", Justification = "<Pending>")]
    public class Address : IPohodaAddress
    {
        /// <summary>
        /// Backing fields hold the formatted value, not the raw input, so reading a property back
        /// may not return exactly the string that was assigned.
        /// </summary>
        private string company;

        [XmlElement("company")]
        public string Company {
            get { return this.company; }
            set {
                // The numeric argument differs per field (255 here, 32 for division and name, 15
                // for zip), so changing one property's call does not affect the others.
                this.company = Utility.FormatStringForXml(value, 255, true);
            }
        }

        private string division;

        [XmlElement("division")]
        public string Division {
            get { return this.division; }
            set { this.division = Utility.FormatStringForXml(value, 32, true); }
        }

        private string name;

        [XmlElement("name")]
        public string Name {
            get { return this.name; }
            set { this.name = Utility.FormatStringForXml(value, 32, true); }
        }

        private string city;

        [XmlElement("city")]
        public string City {
            get { return this.city; }
            set { this.city = Utility.FormatStringForXml(value, 45, true); }
        }

        private string street;

        [XmlElement("street")]
        public string Street {
            get { return this.street; }
            set { this.street = Utility.FormatStringForXml(value, 64, true); }
        }

        private string zip;

        [XmlElement("zip")]
        public string Zip {
            get { return this.zip; }
            set { this.zip = Utility.FormatStringForXml(value, 15, true); }
        }

        private string ico;

        [XmlElement("ico")]
        public string Ico {
            get { return this.ico; }
            set { this.ico = Utility.FormatStringForXml(value, 15, true); }
        }

        private string dic;

        [XmlElement("dic")]
        public string Dic {
            get { return this.dic; }
            set { this.dic = Utility.FormatStringForXml(value, 18, true); }
        }

        private string icDph;

        [XmlElement("icDph")]
        public string IcDph {
            get { return this.icDph; }
            set { this.icDph = Utility.FormatStringForXml(value, 18, true); }
        }

        /// <summary>
        /// Country is a Reference object rather than a formatted string, so it bypasses
        /// FormatStringForXml and counts as present whenever it is non-null.
        /// </summary>
        [XmlElement("country")]
        public Reference Country { get; set; }

        private string phone;

        [XmlElement("phone")]
        public string Phone {
            get { return this.phone; }
            set { this.phone = Utility.FormatStringForXml(value, 40, true); }
        }

        private string mobilPhone;

        [XmlElement("mobilPhone")]
        public string MobilPhone {
            get { return this.mobilPhone; }
            set { this.mobilPhone = Utility.FormatStringForXml(value, 24, true); }
        }

        private string fax;

        [XmlElement("fax")]
        public string Fax {
            get { return this.fax; }
            set { this.fax = Utility.FormatStringForXml(value, 24, true); }
        }

        private string email;

        [XmlElement("email")]
        public string Email {
            get { return this.email; }
            set { this.email = Utility.FormatStringForXml(value, 240, true); }
        }

        /// <summary>
        /// Returns true only when every one of the fourteen element properties would be skipped by
        /// its ShouldSerialize method. Adding a property without adding a check here would let an
        /// address holding only that field be treated as empty.
        /// </summary>
        internal bool IsEmpty()
        {
            // Company is tested against null alone, as in ShouldSerializeCompany, so an
            // empty-string company still makes the address non-empty and is written as an empty
            // element.
            if (this.Company != null) {
                return false;
            }
            if (!string.IsNullOrEmpty(this.Division)) {
                return false;
            }
            if (!string.IsNullOrEmpty(this.Name)) {
                return false;
            }
            if (!string.IsNullOrEmpty(this.City)) {
                return false;
            }
            if (!string.IsNullOrEmpty(this.Street)) {
                return false;
            }
            if (!string.IsNullOrEmpty(this.Zip)) {
                return false;
            }
            if (!string.IsNullOrEmpty(this.Ico)) {
                return false;
            }
            if (!string.IsNullOrEmpty(this.Dic)) {
                return false;
            }
            if (!string.IsNullOrEmpty(this.IcDph)) {
                return false;
            }
            if (this.Country != null) {
                return false;
            }
            if (!string.IsNullOrEmpty(this.Phone)) {
                return false;
            }
            if (!string.IsNullOrEmpty(this.Fax)) {
                return false;
            }
            if (!string.IsNullOrEmpty(this.Email)) {
                return false;
            }
            if (!string.IsNullOrEmpty(this.MobilPhone)) {
                return false;
            }

            return true;
        }

        /// <summary>
        /// XmlSerializer calls ShouldSerialize{Property} before writing each element and omits the
        /// element when the method returns false.
        /// </summary>
        public bool ShouldSerializeCompany()
        {
            return this.Company != null;
        }

        public bool ShouldSerializeDivision()
        {
            return !string.IsNullOrEmpty(this.Division);
        }

        public bool ShouldSerializeName()
        {
            return !string.IsNullOrEmpty(this.Name);
        }

        public bool ShouldSerializeCity()
        {
            return !string.IsNullOrEmpty(this.City);
        }

        public bool ShouldSerializeStreet()
        {
            return !string.IsNullOrEmpty(this.Street);
        }

        public bool ShouldSerializeZip()
        {
            return !string.IsNullOrEmpty(this.Zip);
        }

        public bool ShouldSerializeIco()
        {
            return !string.IsNullOrEmpty(this.Ico);
        }

        public bool ShouldSerializeDic()
        {
            return !string.IsNullOrEmpty(this.Dic);
        }

        public bool ShouldSerializeIcDph()
        {
            return !string.IsNullOrEmpty(this.IcDph);
        }

        /// <summary>
        /// Country has no string content to test, so any non-null Reference is written, even one
        /// whose own members are unset.
        /// </summary>
        public bool ShouldSerializeCountry()
        {
            return this.Country != null;
        }

        public bool ShouldSerializePhone()
        {
            return !string.IsNullOrEmpty(this.Phone);
        }

        public bool ShouldSerializeMobilPhone()
        {
            return !string.IsNullOrEmpty(this.MobilPhone);
        }

        public bool ShouldSerializeFax()
        {
            return !string.IsNullOrEmpty(this.Fax);
        }

        public bool ShouldSerializeEmail()
        {
            return !string.IsNullOrEmpty(this.Email);
        }
    }
}
