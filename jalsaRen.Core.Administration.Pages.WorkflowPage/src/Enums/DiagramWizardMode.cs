/*
 * Members have no explicit values, so they number from zero in declaration order, with dwmComplete
 * as zero.
 */
namespace jalsaRen.Core.Administration.Pages.WorkflowPage.Enums
{
	public enum DiagramWizardMode
	{
		dwmComplete,
		dwmParentSelected,
		dwmChildSelected,
		dwmDelete,
		dwmEditFlow,
		dwmEditEnum,
		dwmDiagramProperties,
		dwmDiagramStates,
		dwmNewFlow
	}
}
