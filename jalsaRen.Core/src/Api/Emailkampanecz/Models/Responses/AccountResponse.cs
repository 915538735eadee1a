/*
 * Reply carrying an account's email and api_hash on top of the common status and message. Both
 * stay null when their elements are absent.
 */
using System;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace jalsaRen.Core.Api.Emailkampanecz.Models.Responses
{
    [Serializable]
    [XmlRoot(ElementName = "xml", Namespace = "", IsNullable = false), XmlType(AnonymousType = true)]
    public class AccountResponse : Base.Response
    {
        [XmlElement("email", Form = XmlSchemaForm.Unqualified)]
        public string Email { get; set; }

        [XmlElement("api_hash", Form = XmlSchemaForm.Unqualified)]
        public string ApiHash { get; set; }
    }
}
