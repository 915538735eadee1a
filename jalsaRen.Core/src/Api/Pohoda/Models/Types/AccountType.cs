/*
 * XML mapping for a Pohoda account reference in type.xsd, pairing an id and an ids code with an
 * account number and a bank code.
 */
using System.Xml.Serialization;

namespace jalsaRen.Core.Api.Pohoda.Models.Types
{
    public class AccountType
    {
        /// <summary>
        /// Defines instance of the class.
        /// </summary>
        public AccountType(string id, string description)
        {
            Id = id;
            Description = description;
        }

        /// <summary>
        /// The parameterless constructor lets XmlSerializer create instances.
        /// </summary>
        public AccountType() { }

        #region Public Properties

        [XmlElement("id", Namespace = "http://www.stormware.cz/schema/version_2/type.xsd")]
        public string Id { get; set; }

        /// <summary>
        /// Description is written as the ids element, not as a description element.
        /// </summary>
        [XmlElement("ids", Namespace = "http://www.stormware.cz/schema/version_2/type.xsd")]
        public string Description { get; set; }

        [XmlElement("accountNo", Namespace = "http://www.stormware.cz/schema/version_2/type.xsd")]
        public string AccountNumber { get; set; }

        [XmlElement("bankCode", Namespace = "http://www.stormware.cz/schema/version_2/type.xsd")]
        public string BankCode { get; set; }

        #endregion
    }
}
