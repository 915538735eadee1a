/*
 * Adds invoice-only fields to the item fields shared with order lines: guarantee, accounting, VAT
 * classifications and expiration date, all in the invoice.xsd namespace. Guarantee and expiration
 * date are written only when set, and XmlSerializer leaves out the reference-typed fields when
 * they are null.
 */
using System;
using System.Xml.Serialization;
using jalsaRen.Core.Api.Pohoda.Models.Types;

namespace jalsaRen.Core.Api.Pohoda.Models
{
	[XmlType(Namespace = "http://www.stormware.cz/schema/version_2/invoice.xsd")]
	public class InvoiceItem : InvoiceItemAndOrderItemBase
	{
		[XmlElement("guarantee")]
		public int? Guarantee { get; set; }
		[XmlElement("guaranteeType")]
		public string GuaranteeType { get; set; }
		[XmlElement("accounting")]
		public Reference Accounting { get; set; }
		[XmlElement("classificationVAT")]
		public ClassificationVatType ClassificationVAT { get; set; }
		[XmlElement("classificationKVDPH")]
		public Reference ClassificationKVDPH { get; set; }
		/// <summary>
		/// Serialized as xs:date, so any time portion is dropped.
		/// </summary>
		[XmlElement("expirationDate", DataType = "date")]
		public DateTime? ExpirationDate { get; set; }

		public bool ShouldSerializeGuarantee()
		{
			return Guarantee.HasValue;
		}
		public bool ShouldSerializeExpirationDate()
		{
			return ExpirationDate.HasValue;
		}
	}
}
