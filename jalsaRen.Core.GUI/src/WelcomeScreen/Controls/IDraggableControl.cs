namespace jalsaRen.Core.GUI.WelcomeScreen.Controls
{
	/// <summary>
	/// Marks a control of the borderless welcome screen through which the window can be dragged.
	/// </summary>
	public interface IDraggableControl
	{
	}
}
