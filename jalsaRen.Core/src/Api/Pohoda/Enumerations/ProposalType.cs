/*
 * Issued proposal as 0 and received proposal as 1, with lower-case member names.
 */
namespace jalsaRen.Core.Api.Pohoda.Enumerations
{
    public enum ProposalType
    {
        issuedProposal = 0,
        receivedProposal = 1
    }
}
