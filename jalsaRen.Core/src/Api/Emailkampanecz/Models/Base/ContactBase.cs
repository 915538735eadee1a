/*
 * Contact model serialized under a <contact> root. Its email is trimmed on every assignment, so
 * leading and trailing whitespace never reaches the XML.
 */
using System;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace jalsaRen.Core.Api.Emailkampanecz.Models.Base
{
    [Serializable]
    [XmlRoot(ElementName = "contact", Namespace = "", IsNullable = false), XmlType(AnonymousType = true)]
    public class ContactBase
    {
        private string email;

        [XmlElement("email", Form = XmlSchemaForm.Unqualified)]
        public string Email
        {
            get => email;
            set => email = value.Trim();
        }
    }
}
