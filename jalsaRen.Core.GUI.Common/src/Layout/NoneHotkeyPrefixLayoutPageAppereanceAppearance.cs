/*
 * Layout page appearance that creates each of its appearance objects as a
 * NoneHotkeyPrefixAppearanceObject bound to the given parent.
 */
using DevExpress.Utils;
using DevExpress.XtraLayout.Helpers;

namespace jalsaRen.Core.GUI.Common.Layout
{
	public class NoneHotkeyPrefixLayoutPageAppereanceAppearance : LayoutPageAppearance
	{
		protected override AppearanceObject CreateAppearance(bool suppressNotifications, AppearanceObject parent)
		{
			return new NoneHotkeyPrefixAppearanceObject(parent);
		}
	}
}
