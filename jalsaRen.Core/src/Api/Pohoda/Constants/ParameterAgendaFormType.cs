/*
 * Holds agenda form names as string constants in lower camel case, which differs from the member
 * names.
 */
namespace jalsaRen.Core.Api.Pohoda.Constants
{
    /// <summary>
    /// String values used as agenda form names for parameters.
    /// </summary>
    public class ParameterAgendaFormType
    {
        /// <summary>
        /// The string value, not the member name, is what leaves the code, so the casing of the
        /// value must be kept exactly.
        /// </summary>
        public const string IssuedInvoice = "issuedInvoice";
        public const string ReceivedInvoice = "receivedInvoice";
        public const string Receivable = "receivable";
        public const string Commitment = "commitment";
        public const string IssuedAdvanceInvoice = "issuedAdvanceInvoice";
        public const string ReceivedAdvanceInvoice = "receivedAdvanceInvoice";
        public const string Offer = "offer";
        public const string Enquiry = "enquiry";
        public const string ReceivedOrder = "receivedOrder";
        public const string IssuedOrder = "issuedOrder";
    }
}
