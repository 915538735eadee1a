/*
 * Request model for an account-level action whose action element is fixed to "new_reg2". It
 * extends AccountAction, so partner_id and email come from the base, and it adds client, country,
 * language, timezone and plan fields. The public constructor validates and normalises its input
 * before an XML serializer writes the object under an <xml> root.
 */
using System;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace jalsaRen.Core.Api.Emailkampanecz.Models.Actions
{
    [Serializable]
    [XmlRoot(ElementName = "xml", Namespace = "", IsNullable = false), XmlType(AnonymousType = true)]
    public class AutomaticNewAccountAction : Base.AccountAction
    {
        [XmlElement("action", Form = XmlSchemaForm.Unqualified)]
        public override string Action
        {
            // Any assignment throws, so the value written is always this getter's constant.
            get => "new_reg2";
            set => throw new NotSupportedException("Action is read-only property");
        }

        [XmlElement("client_id", Form = XmlSchemaForm.Unqualified)]
        public string ClientId { get; set; }

        [XmlElement("state", Form = XmlSchemaForm.Unqualified)]
        public string CountryCode { get; set; }

        [XmlElement("lang", Form = XmlSchemaForm.Unqualified)]
        public string Lang { get; set; }

        [XmlElement("timezone", Form = XmlSchemaForm.Unqualified)]
        public string Timezone { get; set; }

        [XmlElement("new_type", Form = XmlSchemaForm.Unqualified)]
        public string NewType { get; set; }

        /// <summary>
        /// An empty clientId throws ArgumentNullException. countryCode and lang may be null or
        /// empty; otherwise each must be exactly two characters long, and only the length is
        /// checked.
        /// </summary>
        public AutomaticNewAccountAction(string partnerId, string email, string clientId, string countryCode, string lang, string timezone, bool v2Plan)
            : base(partnerId, email)
        {
            if (string.IsNullOrEmpty(clientId))
                throw new ArgumentNullException(nameof(clientId));
            if (!string.IsNullOrEmpty(countryCode) && countryCode.Length != 2)
                throw new ArgumentOutOfRangeException(nameof(countryCode), "Country code has to be 2-letters ISO 3166 code.");
            if (!string.IsNullOrEmpty(lang) && lang.Length != 2)
                throw new ArgumentOutOfRangeException(nameof(lang), "Language code has to be 2-letters long.");

            ClientId = clientId;
            // Case is normalised here: "cz" becomes "CZ" for the state element and "EN" becomes
            // "en" for lang. Null stays null, and the serializer then leaves that element out.
            CountryCode = countryCode?.ToUpperInvariant();
            Lang = lang?.ToLowerInvariant();
            Timezone = timezone;
            // The plan flag is sent as text: true gives "1" and false gives "0".
            NewType = v2Plan ? "1" : "0";
        }

        /// <summary>
        /// Leaves every property unset and skips all of the checks above.
        /// </summary>
        private AutomaticNewAccountAction()
        { }
    }
}
