/*
 * Carries the invoice totals block as invoiceSummary in invoice.xsd: rounding modes, whether VAT
 * is calculated, and home and foreign currency totals. IsEmpty lets a parent drop the whole
 * summary, while the ShouldSerialize methods drop unset members inside it.
 */
using System.Xml.Serialization;
using jalsaRen.Core.Api.Pohoda.Enumerations;
using jalsaRen.Core.Api.Pohoda.Interfaces;
using jalsaRen.Core.Api.Pohoda.Models.Types;

namespace jalsaRen.Core.Api.Pohoda.Models
{
	[XmlType("invoiceSummary", Namespace = "http://www.stormware.cz/schema/version_2/invoice.xsd")]
	[XmlRoot(Namespace = "http://www.stormware.cz/schema/version_2/invoice.xsd", IsNullable = false)]
	public class InvoiceSummary : IPohodaInvoiceOrOrderSummary
	{
		[XmlElement("roundingDocument")]
		public RoundingType? RoundingDocument { get; set; }
		[XmlElement("roundingVAT")]
		public RoundingType? RoundingVAT { get; set; }
		[XmlElement("calculateVAT")]
		public bool? CalculateVAT { get; set; }
		[XmlElement("homeCurrency")]
		public HomeCurrency HomeCurrency { get; set; }
		[XmlElement("foreignCurrency")]
		public ForeignCurrency ForeignCurrency { get; set; }

		/// <summary>
		/// Returns false as soon as a rounding mode is set or either currency block holds data.
		/// CalculateVAT takes no part in this test, so a summary with only CalculateVAT set reports
		/// as empty.
		/// </summary>
		public bool IsEmpty()
		{
			if (RoundingDocument.HasValue)
			{
				return false;
			}

			if (RoundingVAT.HasValue)
			{
				return false;
			}

			if (HomeCurrency != null && !HomeCurrency.IsEmpty())
			{
				return false;
			}

			if (ForeignCurrency != null && !ForeignCurrency.IsEmpty())
			{
				return false;
			}

			return true;
		}

		public bool ShouldSerializeRoundingDocument()
		{
			return this.RoundingDocument.HasValue;
		}

		public bool ShouldSerializeRoundingVAT()
		{
			return RoundingVAT.HasValue;
		}

		public bool ShouldSerializeCalculateVAT()
		{
			return this.CalculateVAT.HasValue;
		}

		public bool ShouldSerializeHomeCurrency()
		{
			return this.HomeCurrency != null && !this.HomeCurrency.IsEmpty();
		}

		public bool ShouldSerializeForeignCurrency()
		{
			return this.ForeignCurrency != null && !this.ForeignCurrency.IsEmpty();
		}
	}
}
