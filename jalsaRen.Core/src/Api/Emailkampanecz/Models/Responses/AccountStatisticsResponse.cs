/*
 * Reply with account usage figures added to the common status and message.
 */
using System;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace jalsaRen.Core.Api.Emailkampanecz.Models.Responses
{
    [Serializable]
    [XmlRoot(ElementName = "xml", Namespace = "", IsNullable = false), XmlType(AnonymousType = true)]
    public class AccountStatisticsResponse : Base.Response
    {
        /// <summary>
        /// email_send is kept as raw text, while the prepaid and contact counts below are parsed as
        /// int. A missing count therefore reads as 0, and non-numeric text makes deserialization
        /// fail.
        /// </summary>
        [XmlElement("email_send", Form = XmlSchemaForm.Unqualified)]
        public string EmailSend { get; set; }

        [XmlElement("prepaid_email_send", Form = XmlSchemaForm.Unqualified)]
        public int PrepaidEmailSend { get; set; }

        [XmlElement("contacts_count", Form = XmlSchemaForm.Unqualified)]
        public int ContactsCount { get; set; }

        [XmlElement("prepaid_contacts_count", Form = XmlSchemaForm.Unqualified)]
        public int PrepaidContactsCount { get; set; }

        /// <summary>
        /// month, year and generate_date stay unparsed strings, so callers must convert them
        /// themselves.
        /// </summary>
        [XmlElement("month", Form = XmlSchemaForm.Unqualified)]
        public string Month { get; set; }

        [XmlElement("year", Form = XmlSchemaForm.Unqualified)]
        public string Year { get; set; }

        [XmlElement("generate_date", Form = XmlSchemaForm.Unqualified)]
        public string GenerateDateValue { get; set; }
    }
}
