/*
 * XML model of a contact list as the service describes it, carrying only its name.
 */
using System;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace jalsaRen.Core.Api.Emailkampanecz.Models
{
	[Serializable]
	[XmlType(AnonymousType = true)]
	[XmlRoot(ElementName = "contact_list", Namespace = "", IsNullable = false)]
	public class ContactList
	{
		[XmlElement("name", Form = XmlSchemaForm.Unqualified)]
		public string Name { get; set; }
	}
}
