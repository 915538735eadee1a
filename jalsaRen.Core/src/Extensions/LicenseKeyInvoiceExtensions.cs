/*
 * Classifies license key invoices and decides when to warn about their due date.
 */
using System;
using jalsaRen.Core.jalsaRenWS;

namespace jalsaRen.Core.Extensions
{
    public static class LicenseKeyInvoiceExtensions
    {
        public static bool IsLicenseInvoice(this LicenseKeyInvoice invoice)
        {
            var severity = invoice.Severity;
            // Only these three severities count as license invoices.
            return severity == LicenseKeyInvoiceSeverity.LicenseUpdate
                   || severity == LicenseKeyInvoiceSeverity.CloudLicense
                   || severity == LicenseKeyInvoiceSeverity.MiscLicense;
        }

        public static bool ShouldNotifyAboutExpiration(this LicenseKeyInvoice invoice)
        {
            // TimeSpan.Days keeps whole days only, so a due date 3 days and 20 hours away still
            // gives 3 and notifies; a date already past gives a negative count and notifies as
            // well.
            return (invoice.DueDate - DateTime.Today).Days <= 3;
        }
    }
}
