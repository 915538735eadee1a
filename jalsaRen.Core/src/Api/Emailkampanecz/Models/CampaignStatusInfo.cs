/*
 * XML model of a campaign status reply; the service sends status and autoresponder flag as
 * integers, and typed properties are derived from them.
 */
using System;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace jalsaRen.Core.Api.Emailkampanecz.Models
{
	[Serializable]
	[XmlType(AnonymousType = true)]
	[XmlRoot(ElementName = "campaign", Namespace = "", IsNullable = false)]
	public class CampaignStatusInfo
	{
		[XmlIgnore]
		public CampaignStatus CampaignStatus => (CampaignStatus)CampaignStatusValue;

		[XmlIgnore]
		public bool AutoResponder => AutoResponderValue == 1;

		[XmlElement("autoresponder", Form = XmlSchemaForm.Unqualified)]
		public int AutoResponderValue { get; set; }

		[XmlElement("campaign_status", Form = XmlSchemaForm.Unqualified)]
		public int CampaignStatusValue { get; set; }

		[XmlIgnore]
		public DateTime? LastActionDate { get; set; }

		[XmlElement("last_action_date", Form = XmlSchemaForm.Unqualified)]
		public string LastActionDateUtc
		{
			get => LastActionDate.ToString();
			set
			{
				// An empty element gives null. Otherwise the text is parsed with the current
				// culture and marked Local without any time conversion.
				if (string.IsNullOrEmpty(value))
					LastActionDate = null;
				else LastActionDate = DateTime.SpecifyKind(DateTime.Parse(value), DateTimeKind.Local);
			}
		}
	}
}
