using jalsaRen.Core.Constants;
using jalsaRen.Core.GUI.Common.Lang;

namespace jalsaRen.Core.GUI.WelcomeScreen.Controls
{
	/// <summary>
	/// Translated label in the corporate orange through which the welcome screen can be dragged.
	/// </summary>
	public class CorporateOrangeColorDragAbleLabel : LangLabel, IDraggableControl
	{
		public CorporateOrangeColorDragAbleLabel()
		{
			Appearance.ForeColor = CorporateIdentityColors.jalsaRenOrange;
			Appearance.Options.UseForeColor = true;
		}
	}
}
