/*
 * Holds a company name, city, street and zip for the establishment element; each setter stores the
 * value returned by Utility.FormatStringForXml, and IsEmpty reports whether any of the four is
 * set.
 */
using System.Xml.Serialization;

namespace jalsaRen.Core.Api.Pohoda.Models.Types
{
    public class EstablishmentType
    {

        /// <summary>
        /// Backing fields hold the formatted values, so a getter can return something other than
        /// what was assigned.
        /// </summary>
        private string company;
        private string city;
        private string street;
        private string zip;

        /// <summary>
        /// Firma
        /// </summary>
        [XmlElement("company")]
        public string Company
        {
            get
            {
                return company;
            }
            set
            {
                // Formatting runs on every assignment, deserialization included, with 255 and true
                // as arguments; City, Street and Zip pass 45, 64 and 15.
                company = Utility.FormatStringForXml(value, 255, true);
            }
        }

        /// <summary>
        /// Mesto
        /// </summary>
        [XmlElement("city")]
        public string City
        {
            get
            {
                return city;
            }
            set
            {
                city = Utility.FormatStringForXml(value, 45, true);
            }
        }

        /// <summary>
        /// Ulice
        /// </summary>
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

        /// <summary>
        /// Psc
        /// </summary>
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

        public bool IsEmpty()
        {
            // Reads the fields directly; the first non-empty one returns false, and all four null
            // or empty gives true.
            if (!string.IsNullOrEmpty(company)) return false;
            if (!string.IsNullOrEmpty(city)) return false;
            if (!string.IsNullOrEmpty(street)) return false;
            if (!string.IsNullOrEmpty(zip)) return false;
            return true;
        }
    }
}
