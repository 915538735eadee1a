using DevExpress.XtraEditors;

namespace jalsaRen.Core.GUI.WelcomeScreen.Controls
{
	/// <summary>
	/// Picture (the logo) through which the welcome screen can be dragged.
	/// </summary>
	public class DraggablePictureBox : PictureEdit, IDraggableControl
	{
	}
}
