/*
 * Abstract base for requests identified by partner_id and email rather than username and api_hash.
 * Subclasses supply the fixed action value, and both identifiers are written as unqualified
 * elements under the <xml> root.
 */
using System;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace jalsaRen.Core.Api.Emailkampanecz.Models.Base
{
    [Serializable]
    [XmlRoot(ElementName = "xml", Namespace = "", IsNullable = false), XmlType(AnonymousType = true)]
    public abstract class AccountAction : ApiAction
    {
        [XmlElement("action", Form = XmlSchemaForm.Unqualified)]
        public abstract override string Action { get; set; }

        [XmlElement("partner_id", Form = XmlSchemaForm.Unqualified)]
        public string PartnerId { get; set; }

        [XmlElement("email", Form = XmlSchemaForm.Unqualified)]
        public string Email { get; set; }

        /// <summary>
        /// Both arguments are required: null or empty input throws ArgumentNullException, and
        /// partnerId is checked first.
        /// </summary>
        public AccountAction(string partnerId, string email)
        {
            if (string.IsNullOrEmpty(partnerId))
                throw new ArgumentNullException(nameof(partnerId));
            if (string.IsNullOrEmpty(email))
                throw new ArgumentNullException(nameof(email));

            PartnerId = partnerId;
            Email = email;
        }

        /// <summary>
        /// Lets the parameterless constructors of subclasses build an instance without these
        /// checks.
        /// </summary>
        protected AccountAction()
        { }
    }
}
