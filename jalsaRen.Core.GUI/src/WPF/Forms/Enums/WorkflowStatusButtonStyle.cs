/*
 * Where a workflow status button sits in its group: left side, middle or right side.
 */
using System.Windows;

namespace jalsaRen.Core.GUI.WPF.Forms.Enums
{
	public enum WorkflowStatusButtonStyle
	{
		LeftSide,
		Middle,
		RightSide
	}
}
