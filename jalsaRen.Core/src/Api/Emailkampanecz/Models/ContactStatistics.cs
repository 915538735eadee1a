/*
 * XML model of one contact's results in a campaign, as returned by the service. Flags such as
 * view, non-delivery and logout arrive as integers and are exposed as booleans that are true only
 * for 1. Dates are parsed as local time and passed through ToDateTimeWithoutSeconds. The required
 * send date throws on bad input, while the optional last-view and logout dates become null when
 * empty or unparsable. Arrays of these objects are what the refresher hands, one contact at a
 * time, to CreateContactEmailCampaignResponses.
 */
using System;
using System.Xml.Schema;
using System.Xml.Serialization;
using jalsaRen.Core.Api.Emailkampanecz.Models.Base;
using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.Api.Emailkampanecz.Models
{
	[Serializable]
	[XmlType(AnonymousType = true)]
	[XmlRoot(ElementName = "contact", Namespace = "", IsNullable = false)]
	public class ContactStatistics : ContactBase
	{
		[XmlIgnore]
		public DateTime SendDate { get; private set; }

		[XmlElement("send_date", Form = XmlSchemaForm.Unqualified)]
		public string SendDateValue
		{
			get => SendDate.ToString();
			// send_date is required: an empty or unparsable value makes DateTime.Parse throw
			// during deserialization.
			set => SendDate = DateTime.SpecifyKind(DateTime.Parse(value), DateTimeKind.Local).ToDateTimeWithoutSeconds();
		}

		[XmlIgnore]
		public bool Viewed => ViewValue == 1;

		[XmlElement("view", Form = XmlSchemaForm.Unqualified)]
		public int ViewValue { get; set; }

		[XmlIgnore]
		public DateTime? LastView { get; private set; }

		[XmlElement("last_view", Form = XmlSchemaForm.Unqualified)]
		public string LastViewValue
		{
			// Returns null rather than an empty string when no view date was parsed.
			get => LastView?.ToString();
			set
			{
				var lastView = TryParseToLocalDateTime(value);
				// A value such as "not a date" leaves LastView null instead of failing the whole
				// reply.
				LastView = lastView?.ToDateTimeWithoutSeconds();
			}
		}

		[XmlElement("view_count", Form = XmlSchemaForm.Unqualified)]
		public int ViewCount { get; set; }

		[XmlIgnore]
		public bool NotDelivered => NotDeliveredValue == 1;

		[XmlElement("not_deliver", Form = XmlSchemaForm.Unqualified)]
		public int NotDeliveredValue { get; set; }

		[XmlIgnore]
		public NotDeliverReason NotDeliverReason
		{
			get
			{
				// Throws when the service sent no reason, so callers should check
				// NotDeliverReasonValue or NotDelivered before reading this.
				if(NotDeliverReasonValue == null)
					throw new ArgumentNullException(nameof(NotDeliverReasonValue));

				return (NotDeliverReason)NotDeliverReasonValue.Value;
			}
		}

		[XmlElement("not_deliver_reason", Form = XmlSchemaForm.Unqualified)]
		public int? NotDeliverReasonValue { get; set; }

		[XmlElement("click_count", Form = XmlSchemaForm.Unqualified)]
		public int ClickCount { get; set; }

		/// <summary>
		/// Repeated click_detail elements sit directly under contact, with no wrapper element.
		/// </summary>
		[XmlElement("click_detail", Form = XmlSchemaForm.Unqualified)]
		public ClickDetail[] ClickDetails { get; set; }

		[XmlIgnore]
		public bool Logout => LogoutValue == 1;

		[XmlElement("logout", Form = XmlSchemaForm.Unqualified)]
		public int LogoutValue { get; set; }

		[XmlElement("logout_reason", Form = XmlSchemaForm.Unqualified)]
		public string LogoutReason { get; set; }

		[XmlIgnore]
		public DateTime? LogoutDate { get; private set; }

		[XmlElement("logout_date", Form = XmlSchemaForm.Unqualified)]
		public string LogoutDateValue
		{
			get => LogoutDate?.ToString();
			set
			{
				var logoutDate = TryParseToLocalDateTime(value);
				LogoutDate = logoutDate?.ToDateTimeWithoutSeconds();
			}
		}

		[XmlElement("mark_as_spam", Form = XmlSchemaForm.Unqualified)]
		public bool MarkAsSpam { get; set; }

		/// <summary>
		/// Parses with the current culture and marks the result Local without converting it.
		/// </summary>
		private DateTime? TryParseToLocalDateTime(string value)
		{
			if (string.IsNullOrEmpty(value))
				return null;

			if (DateTime.TryParse(value, out var outval))
				return DateTime.SpecifyKind(outval, DateTimeKind.Local);

			return null;
		}
	}
}
