/*
 * Two reset intervals, Daily as 0 and Weekly as 1 by position.
 */
namespace jalsaRen.Core.Api.Pohoda.Enumerations
{
	public enum LastSynchronizedSettingResetInterval
	{
		Daily,
		Weekly
	}
}
