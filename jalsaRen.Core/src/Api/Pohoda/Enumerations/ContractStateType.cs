/*
 * Contract states numbered 0 to 3 with lower-case member names, planned first.
 */
namespace jalsaRen.Core.Api.Pohoda.Enumerations
{
	public enum ContractStateType
	{
		planned = 0,
		opened = 1,
		delivered = 2,
		closed = 3,
    }
}
