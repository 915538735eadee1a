/*
 * Header fields common to invoices and orders, layered on the shared header object. Date is
 * nullable. IContractContainer is listed again although IPohodaHeaderObject already brings it,
 * which adds no further members.
 */
using System;
using jalsaRen.Core.Api.Pohoda.Enumerations;
using jalsaRen.Core.Api.Pohoda.Models.Types;

namespace jalsaRen.Core.Api.Pohoda.Interfaces
{
	public interface IPohodaInvoiceOrOrderHeader : IPohodaHeaderObject, IContractContainer
	{
		string Id { get; set; }
		NumberType Number { get; set; }
		DateTime? Date { get; set; }
		string Text { get; set; }
		Identity PartnerIdentity { get; set; }
		MyIdentity MyIdentity { get; set; }
		Reference PriceLevel { get; set; }
        SingleIdentificatorType Moss { get; set; }

        SingleIdentificatorType EvidentiaryResourcesMoss { get; set; }
		Reference Carrier { get; set; }
    }
}
