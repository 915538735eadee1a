/*
 * Explicit values fix each member's number, and zero is the Undefined default.
 */
namespace jalsaRen.Core.Administration.Pages.WorkflowPage.Enums
{
	public enum ActionType
	{
		Undefined = 0,
		Before = 1,
		After = 2
	}
}
