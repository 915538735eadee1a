/*
 * FileAs strings for the eleven cart types, each formed as "CartType - " followed by the type,
 * with only its first word capitalized. Invoices, proforma invoices and orders have sales and
 * purchase variants. Correction invoices and proposals have issued and received variants, and the
 * sales voucher stands alone.
 */
namespace jalsaRen.Core.Constants
{
    public static class CartTypes
    {
        public const string SalesInvoiceFileAs = "CartType - Sales invoice";

        public const string PurchaseInvoiceFileAs = "CartType - Purchase invoice";

        public const string SalesProformaInvoiceFileAs = "CartType - Sales proforma invoice";

        public const string PurchaseProformaInvoiceFileAs = "CartType - Purchase proforma invoice";

        public const string ReceivedCorrectionInvoiceFileAs = "CartType - Received correction invoice";

        public const string IssuedCorrectionInvoiceFileAs = "CartType - Issued correction invoice";

        public const string PurchaseOrderFileAs = "CartType - Purchase order";

        public const string SalesOrderFileAs = "CartType - Sales order";

        public const string IssuedProposalFileAs = "CartType - Issued proposal";

        public const string ReceivedProposalFileAs = "CartType - Received proposal";

        public const string SalesVoucherFileAs = "CartType - Sales voucher";
    }
}
