/*
 * Selects between the classic and modern visual style for a control.
 */
namespace jalsaRen.Core.GUI.Enums
{
	public enum ControlVisualStyle
	{
		Classic,
		Modern

	}
}
