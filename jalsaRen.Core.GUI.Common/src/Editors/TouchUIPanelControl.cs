/*
 * Turns on touch UI mode when the look-and-feel's touch scale factor is above 1.0.
 */
using DevExpress.Utils;

namespace jalsaRen.Core.GUI.Common.Editors {
	public class TouchUIPanelControl : PanelControl {
		public TouchUIPanelControl()
			: base() {
			if (LookAndFeel.TouchScaleFactor > 1.0f) {
				this.LookAndFeel.TouchUIMode = DefaultBoolean.True;
				this.LookAndFeel.TouchScaleFactor = LookAndFeel.TouchScaleFactor;
			}
		}
	}
}
