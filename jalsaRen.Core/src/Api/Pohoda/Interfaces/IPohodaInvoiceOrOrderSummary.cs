/*
 * Summary part of an invoice or order: nullable rounding modes for the document and for VAT, where
 * null leaves the mode unspecified, plus home and foreign currency blocks.
 */
using jalsaRen.Core.Api.Pohoda.Enumerations;
using jalsaRen.Core.Api.Pohoda.Models;
using jalsaRen.Core.Api.Pohoda.Models.Types;

namespace jalsaRen.Core.Api.Pohoda.Interfaces
{
	public interface IPohodaInvoiceOrOrderSummary
	{
		RoundingType? RoundingDocument { get; set; }
		RoundingType? RoundingVAT { get; set; }
		HomeCurrency HomeCurrency { get; set; }
		ForeignCurrency ForeignCurrency { get; set; }
    }
}
