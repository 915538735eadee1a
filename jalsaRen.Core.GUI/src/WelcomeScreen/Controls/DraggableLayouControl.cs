using DevExpress.XtraLayout;

namespace jalsaRen.Core.GUI.WelcomeScreen.Controls
{
	/// <summary>
	/// Layout control through which the welcome screen can be dragged.
	/// </summary>
	public class DraggableLayouControl : LayoutControl, IDraggableControl
	{
	}
}
