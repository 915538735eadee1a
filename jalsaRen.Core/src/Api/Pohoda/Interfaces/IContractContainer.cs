/*
 * Contract for types that carry a settable Reference to a contract.
 */
using jalsaRen.Core.Api.Pohoda.Models.Types;

namespace jalsaRen.Core.Api.Pohoda.Interfaces
{
    public interface IContractContainer
    {
        Reference Contract { get; set; }
    }
}
