/*
 * XML model of one recorded link click: the clicked URL and the click time, parsed as local time
 * and passed through ToDateTimeWithoutSeconds.
 */
using System;
using System.Xml.Schema;
using System.Xml.Serialization;
using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.Api.Emailkampanecz.Models
{
	[Serializable]
	[XmlType(AnonymousType = true)]
	[XmlRoot(ElementName = "click_detail", Namespace = "", IsNullable = false)]
	public class ClickDetail
	{
		[XmlIgnore]
		public DateTime ClickDate { get; private set; }

		[XmlElement("click_date", Form = XmlSchemaForm.Unqualified)]
		public string ClickDateUtc
		{
			get => ClickDate.ToString();
			// Unlike the nullable dates elsewhere, an empty or unparsable click_date makes
			// DateTime.Parse throw during deserialization.
			set => ClickDate = DateTime.SpecifyKind(DateTime.Parse(value), DateTimeKind.Local)
				.ToDateTimeWithoutSeconds();
		}

		[XmlElement("click_url", Form = XmlSchemaForm.Unqualified)]
		public string ClickUrl { get; set; }
	}
}
