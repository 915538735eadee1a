/*
 * Reply carrying a contact list's id and hash. contact_list_id is parsed as int, so a missing
 * element reads as 0 and non-numeric text fails deserialization.
 */
using System;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace jalsaRen.Core.Api.Emailkampanecz.Models.Responses
{
    [Serializable]
    [XmlRoot(ElementName = "xml", Namespace = "", IsNullable = false), XmlType(AnonymousType = true)]
    public class CreateNewContactListResponse : Base.Response
    {
        [XmlElement("contact_list_id", Form = XmlSchemaForm.Unqualified)]
        public int ContactListId { get; set; }

        [XmlElement("contact_list_hash", Form = XmlSchemaForm.Unqualified)]
        public string ContactListHash { get; set; }
    }
}
