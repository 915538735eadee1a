/*
 * Holds unpaid invoices and billing e-mail addresses, serialized as two XML arrays; each
 * BillingEmails item uses the element name BillingEmail.
 */
using System;
using System.Xml.Serialization;

namespace jalsaRen.LicenceServer.Licence.Invoices
{
	[Serializable]
	public class LicenseKeyInvoices
	{
		[XmlArray]
		[XmlArrayItem(typeof(LicenseKeyInvoice))]
		public LicenseKeyInvoice[] UnpaidInvoices { get; set; }

		[XmlArray]
		[XmlArrayItem("BillingEmail")]
		public string[] BillingEmails { get; set; }

		protected LicenseKeyInvoices()
		{
		}

		public LicenseKeyInvoices(LicenseKeyInvoice[] unpaidInvoices, string[] billingEmails)
		{
			// Both arrays are required but may be empty; the protected constructor leaves them
			// null.
			UnpaidInvoices = unpaidInvoices ?? throw new ArgumentNullException("unpaidInvoices");
			BillingEmails = billingEmails ?? throw new ArgumentNullException("billingEmails");
		}
	}
}
