/*
 * XML model of campaign-wide totals under the root "xml": counts of sent, undelivered, viewed and
 * uniquely viewed e-mails, unsubscribes and spam reports. The refresher passes one instance to
 * CreateMarketingStatistics after the per-contact responses.
 */
using System;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace jalsaRen.Core.Api.Emailkampanecz.Models
{
	[Serializable]
	[XmlType(AnonymousType = true)]
	[XmlRoot(ElementName = "xml", Namespace = "", IsNullable = false)]
	public class EmailCampaignStatistics
	{
		[XmlElement("send", Form = XmlSchemaForm.Unqualified)]
		public int EmailsSent { get; set; }

		[XmlElement("not_deliver", Form = XmlSchemaForm.Unqualified)]
		public int EmailsNotDelivered { get; set; }

		[XmlElement("view", Form = XmlSchemaForm.Unqualified)]
		public int EmailsViewed { get; set; }

		[XmlElement("unique_view", Form = XmlSchemaForm.Unqualified)]
		public int EmailsUniqueViewed { get; set; }

		[XmlElement("logout", Form = XmlSchemaForm.Unqualified)]
		public int PeopleLogout { get; set; }

		[XmlElement("mark_as_spam", Form = XmlSchemaForm.Unqualified)]
		public int MarkAsSpam { get; set; }
	}
}
