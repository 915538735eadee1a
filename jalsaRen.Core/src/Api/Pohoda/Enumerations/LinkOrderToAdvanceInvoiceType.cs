/*
 * Three options numbered from 1, so the default value 0 matches no member.
 */
namespace jalsaRen.Core.Api.Pohoda.Enumerations
{
    public enum LinkOrderToAdvanceInvoiceType
    {
        SetOrderFlagProcessed = 1,
        SetOrderFlagTransfered = 2,
        DoNotSetOrderFlags = 3
    }
}
