/*
 * Chooses between every day and workdays only; EveryDay is the default.
 */
namespace jalsaRen.Core.Api.Pohoda.Enumerations
{
	public enum SynchronizationWeekInterval
	{
		EveryDay,
		WorkdaysOnly
    }
}
