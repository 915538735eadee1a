/*
 * Fifteen invoice kinds, each with an XmlEnum attribute giving the text XmlSerializer writes and
 * reads in place of the member name. Numeric values run 0 to 14 in declaration order, the first
 * eight ending at IssuedCorrectiveTax and the rest starting at ReceivedInvoice.
 */
using System;
using System.Xml.Serialization;

namespace jalsaRen.Core.Api.Pohoda.Enumerations
{
    [Serializable]
    public enum InvoiceType
    {
        /// <summary>
        /// Only the XmlEnum text reaches XML, so renaming a member keeps the serialized form, while
        /// editing the attribute changes it.
        /// </summary>
        [XmlEnum("issuedInvoice")]
        IssuedInvoice = 0,
        [XmlEnum("issuedCreditNotice")]
        IssuedCreditNotice = 1,
        [XmlEnum("issuedDebitNote")]
        IssuedDebitNote = 2,
        [XmlEnum("issuedAdvanceInvoice")]
        IssuedAdvanceInvoice = 3,
        [XmlEnum("receivable")]
        Receivable = 4,
        [XmlEnum("issuedProformaInvoice")]
        IssuedProformaInvoice = 5,
        [XmlEnum("penalty")]
        Penalty = 6,
        [XmlEnum("issuedCorrectiveTax")]
        IssuedCorrectiveTax = 7,
        [XmlEnum("receivedInvoice")]
        ReceivedInvoice = 8,
        [XmlEnum("receivedCreditNotice")]
        ReceivedCreditNotice = 9,
        [XmlEnum("receivedDebitNote")]
        ReceivedDebitNote = 10,
        [XmlEnum("receivedAdvanceInvoice")]
        ReceivedAdvanceInvoice = 11,
        [XmlEnum("commitment")]
        Commitment = 12,
        [XmlEnum("receivedProformaInvoice")]
        ReceivedProformaInvoice = 13,
        [XmlEnum("receivedCorrectiveTax")]
        ReceivedCorrectiveTax = 14,
    }
}
