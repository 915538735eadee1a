/*
 * Holds one bank account of an address-book record, serialized in the addressbook schema
 * namespace. Each of the three string setters passes its value through Utility.FormatStringForXml
 * with its own size argument (34, 20 or 11), so the getters return the processed value rather than
 * the raw input. IsEmpty lets internal callers check whether anything was set, and
 * ShouldSerializeDefaultAccount keeps XmlSerializer from writing defaultAccount when it holds no
 * value.
 */
using System.Xml.Serialization;

namespace jalsaRen.Core.Api.Pohoda.Models
{
    [XmlType(Namespace = "http://www.stormware.cz/schema/version_2/addressbook.xsd")]
    public class AccountItem
    {
        /// <summary>
        /// Only the property setters write these backing fields, so they always hold values that
        /// have already gone through FormatStringForXml.
        /// </summary>
        private string accountNumber;
        private string symSpec;
        private string bankCode;

        [XmlElement("id")]
        public string Id { get; set; }

        [XmlElement("accountNumber")]
        public string AccountNumber
        {
            get
            {
                return this.accountNumber;
            }

            set
            {
                this.accountNumber = Utility.FormatStringForXml(value, 34, true);
            }
        }

        [XmlElement("symSpec")]
        public string SpecificSymbol
        {
            get
            {
                return this.symSpec;
            }

            set
            {
                this.symSpec = Utility.FormatStringForXml(value, 20, true);
            }
        }

        [XmlElement("bankCode")]
        public string BankCode
        {
            get
            {
                return this.bankCode;
            }

            set
            {
                this.bankCode = Utility.FormatStringForXml(value, 11, true);
            }
        }

        [XmlElement("defaultAccount")]
        public bool? DefaultAccount { get; set; }

        /// <summary>
        /// Returns false as soon as one member holds data. An empty string counts as unset, like
        /// null, but a DefaultAccount of false still counts as set because only HasValue is
        /// checked.
        /// </summary>
        internal bool IsEmpty()
        {
            if (!string.IsNullOrEmpty(this.Id))
            {
                return false;
            }

            if (!string.IsNullOrEmpty(this.AccountNumber))
            {
                return false;
            }

            if (!string.IsNullOrEmpty(this.SpecificSymbol))
            {
                return false;
            }

            if (!string.IsNullOrEmpty(this.BankCode))
            {
                return false;
            }

            if (this.DefaultAccount.HasValue)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// XmlSerializer looks for a public ShouldSerialize method named after the property;
        /// returning false omits the defaultAccount element when DefaultAccount is null.
        /// </summary>
        public bool ShouldSerializeDefaultAccount()
        {
            return this.DefaultAccount.HasValue;
        }
    }
}
