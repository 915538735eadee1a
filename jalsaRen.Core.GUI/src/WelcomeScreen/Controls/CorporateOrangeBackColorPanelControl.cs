using DevExpress.XtraEditors;
using jalsaRen.Core.Constants;

namespace jalsaRen.Core.GUI.WelcomeScreen.Controls
{
	/// <summary>
	/// Panel in the corporate orange through which the welcome screen can be dragged.
	/// </summary>
	public class CorporateOrangeBackColorPanelControl : PanelControl, IDraggableControl
	{
		public CorporateOrangeBackColorPanelControl()
		{
			Appearance.BackColor = CorporateIdentityColors.jalsaRenOrange;
			Appearance.Options.UseBackColor = true;
		}
	}
}
