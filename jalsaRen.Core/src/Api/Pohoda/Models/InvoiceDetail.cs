/*
 * Holds an invoice's item lines and advance-payment lines. Both members use XmlElement, so each
 * entry is written as a sibling invoiceItem or invoiceAdvancePaymentItem element, with no wrapper
 * element around them.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace jalsaRen.Core.Api.Pohoda.Models
{
	[XmlType(Namespace = "http://www.stormware.cz/schema/version_2/invoice.xsd")]
	public class InvoiceDetail
	{
		[XmlElement("invoiceItem")]
		public List<InvoiceItem> InvoiceItems { get; set; }
		[XmlElement("invoiceAdvancePaymentItem")]
		public InvoiceAdvancePaymentItem[] InvoiceAdvancePaymentItem { get; set; }

		/// <summary>
		/// Returns true only when both collections are null or have no entries; a single entry in
		/// either one makes the detail non-empty.
		/// </summary>
		public bool IsEmpty()
		{
			if ((this.InvoiceItems != null) && (this.InvoiceItems.Count > 0))
			{
				return false;
			}
			if ((this.InvoiceAdvancePaymentItem != null) && (this.InvoiceAdvancePaymentItem.Length > 0))
			{
				return false;
			}

			return true;
		}
	}
}
