/*
 * Holds an account number and bank code for the account element, each stored through
 * Utility.FormatStringForXml on assignment.
 */
using System.Xml.Serialization;

namespace jalsaRen.Core.Api.Pohoda.Models.Types
{
    /// <summary>
    /// My Group of Account
    /// </summary>
    [XmlType(Namespace = "http://www.stormware.cz/schema/version_2/type.xsd")]
    public class MyGroupOfAccount
    {
        /// <summary>
        /// Fields hold the formatted values that the getters return.
        /// </summary>
        private string accountNo;
        private string bankCode;

        /// <summary>
        /// Account No
        /// </summary>
        [XmlElement("accountNo")]
        public string AccountNo
        {
            get
            {
                return accountNo;
            }
            set
            {
                // The account number passes 34 and the bank code 11 as the formatter's second
                // argument; no other validation happens here.
                accountNo = Utility.FormatStringForXml(value, 34, true);
            }
        }

        /// <summary>
        /// Bank Code
        /// </summary>
        [XmlElement("bankCode")]
        public string BankCode
        {
            get
            {
                return bankCode;
            }
            set
            {
                bankCode = Utility.FormatStringForXml(value, 11, true);
            }
        }
    }
}
