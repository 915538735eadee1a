/*
 * XML body for editing a campaign's recipients; each id in ContactListPlus or ContactListMinus is
 * written as its own repeated element under campaign, naming a contact list to add or remove.
 */
using System;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace jalsaRen.Core.Api.Emailkampanecz.Models
{
	[Serializable]
	[XmlType(AnonymousType = true)]
	[XmlRoot(ElementName = "campaign", Namespace = "", IsNullable = false)]
	public class EditCampaign
	{
		[XmlElement("contact_list_plus", Form = XmlSchemaForm.Unqualified)]
		public int[] ContactListPlus { get; set; }

		[XmlElement("contact_list_minus", Form = XmlSchemaForm.Unqualified)]
		public int[] ContactListMinus { get; set; }
	}
}
