/*
 * XML mapping for a Pohoda address-book list; the list type sits in list.xsd, while each
 * addressbook element is read from list_addBook.xsd.
 */
using jalsaRen.Core.Api.Pohoda.Models.Responses;
using System.Xml;
using System.Xml.Serialization;

namespace jalsaRen.Core.Api.Pohoda.Models.Lists
{

    [XmlType(Namespace = "http://www.stormware.cz/schema/version_2/list.xsd")]
    public class ListAddressBook : ListBase
    {
        [XmlElement("addressbook", Namespace = "http://www.stormware.cz/schema/version_2/list_addBook.xsd")]
        public AddressBook[] Addresses { get; set; }
    }
}
