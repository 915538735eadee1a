/*
 * Describes one advance-payment line of an invoice for XML in the invoice.xsd namespace.
 * XmlSerializer finds each public ShouldSerialize method by property name and calls it to decide
 * whether to write that element. Nullable numbers and flags are written only when they hold a
 * value. Currency blocks are written only when present and not empty. The note is shaped by
 * Utility.FormatStringForXml, with limit 90, in its setter.
 */
using System.Xml.Serialization;
using jalsaRen.Core.Api.Pohoda.Models.Types;

namespace jalsaRen.Core.Api.Pohoda.Models
{
	[XmlType(Namespace = "http://www.stormware.cz/schema/version_2/invoice.xsd")]
	public class InvoiceAdvancePaymentItem : CustomParametersObjectBase
	{
		[XmlElement("id")]
		public string Id { get; set; }
		[XmlElement("sourceDocument")]
		public string SourceDocument { get; set; }
		[XmlElement("quantity")]
		public decimal? Quantity { get; set; }
		/// <summary>
		/// Has no default value, so payVAT is left out unless a caller sets it; the shared item
		/// base class starts this flag at false instead.
		/// </summary>
		[XmlElement("payVAT")]
		public bool? PayVAT { get; set; }
		[XmlElement("rateVAT")]
		public string RateVAT { get; set; }
		[XmlElement("percentVAT")]
		public decimal? PercentVAT { get; set; }
		[XmlElement("discountPercentage")]
		public decimal? DiscountPercentage { get; set; }
		[XmlElement("homeCurrency")]
		public ItemCurency HomeCurrency { get; set; }
		[XmlElement("foreignCurrency")]
		public ItemCurency ForeignCurrency { get; set; }

		private string note;
		[XmlElement("note")]
		public string Note
		{
			get { return this.note; }
			// Formatting happens on assignment, so the stored value is the one that gets
			// serialized; XmlSerializer also goes through this setter when reading XML back in.
			set { this.note = Utility.FormatStringForXml(value, 90, true); }
		}
		[XmlElement("accounting")]
		public Reference Accounting { get; set; }
		[XmlElement("classificationVAT")]
		public ClassificationVatType ClassificationVAT { get; set; }
		[XmlElement("classificationKVDPH")]
		public Reference ClassificationKVDPH { get; set; }
		[XmlElement("centre")]
		public Reference Centre { get; set; }
		[XmlElement("activity")]
		public Reference Activity { get; set; }
		[XmlElement("contract")]
		public Reference Contract { get; set; }

		public bool ShouldSerializeQuantity()
		{
			return this.Quantity.HasValue;
		}

		public bool ShouldSerializePayVAT()
		{
			return this.PayVAT.HasValue;
		}

		public bool ShouldSerializePercentVAT()
		{
			return this.PercentVAT.HasValue;
		}

		public bool ShouldSerializeDiscountPercentage()
		{
			return this.DiscountPercentage.HasValue;
		}

		public bool ShouldSerializeHomeCurrency()
		{
			// A currency object that exists but reports IsEmpty is dropped just like null, so a
			// caller can create it up front and fill it later.
			return this.HomeCurrency != null && !this.HomeCurrency.IsEmpty();
		}

		public bool ShouldSerializeForeignCurrency()
		{
			return this.ForeignCurrency != null && !this.ForeignCurrency.IsEmpty();
		}

		public bool ShouldSerializeCentre()
		{
			return Centre != null;
		}
		public bool ShouldSerializeActivity()
		{
			return Activity != null;
		}
		public bool ShouldSerializeContract()
		{
			return Contract != null;
		}
	}
}
