/*
 * Explicitly numbered kinds of stored workflow items, running from zero to three.
 */
namespace jalsaRen.Core.Administration.Pages.WorkflowPage.Enums
{
	public enum DataStoreItem
	{
		ChildState = 0,
		ParentState = 1,
		FlowItem = 2,
		Actions = 3
	}
}
