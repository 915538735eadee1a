/*
 * Null-safe emptiness test: a null group or one with no criteria counts as empty.
 */
namespace jalsaRen.Core.Triggers.Configuration
{
	public static class ActionCriteriaExtensions
	{
		public static bool IsEmpty(this ActionCriteria actionCriteria)
		{
			return actionCriteria == null || actionCriteria.Count == 0;
		}
	}
}
