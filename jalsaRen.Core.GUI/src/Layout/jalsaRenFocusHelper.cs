/*
 * Focuses a layout item's child control directly when that control is a field control. Other
 * components, and items without such a child, go through the base focus logic.
 */
using DevExpress.XtraLayout.Helpers;
using DevExpress.XtraLayout;
using System.ComponentModel;
using jalsaRen.Core.GUI.Common.Layout;
using System.Windows.Forms;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI.Common;

namespace jalsaRen.Core.GUI.Layout
{
	public class jalsaRenFocusHelper : FocusHelperBase
	{
		public jalsaRenFocusHelper(ILayoutControl control) : base(control)
		{
		}

		public override bool FocusElement(Component component, bool tabStopOnly)
		{
			// Nothing is focused while the layout control is being disposed.
			if (layoutControl.DisposingFlag)
			{
				return false;
			}

			jalsaRen.Core.GUI.Common.Layout.LayoutControlItem item = component as jalsaRen.Core.GUI.Common.Layout.LayoutControlItem;

			if (item != null)
			{
				Control control = FindChildControlToFocus(item.Control, tabStopOnly);

				if (control != null && control is IFieldControl)
				{
					control.Focus();
					return true;
				}
			}

			return base.FocusElement(component, tabStopOnly);
		}
	}
}
