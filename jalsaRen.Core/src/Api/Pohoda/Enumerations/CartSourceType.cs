/*
 * Byte-backed enum of four cart source kinds, numbered 0 to 3.
 */
namespace jalsaRen.Core.Api.Pohoda.Enumerations
{
    public enum CartSourceType : byte
    {
        Invoice = 0,
        Order = 1,
        Proposal = 2,
        SalesVoucher = 3,
    }
}
