/*
 * When the control is created under a skin-based default look-and-feel, the track bar gets a
 * transparent background; other styles keep the default.
 */
using DevExpress.LookAndFeel;
using System.Drawing;

namespace jalsaRen.Core.GUI.Common.Editors {
	public class TrackBarControl : DevExpress.XtraEditors.TrackBarControl {
		protected override void OnCreateControl() {
			base.OnCreateControl();
			if (UserLookAndFeel.Default.ActiveStyle == ActiveLookAndFeelStyle.Skin) {
				this.Properties.Appearance.BackColor = Color.Transparent;
				this.Properties.Appearance.Options.UseBackColor = true;
			}
		}
	}
}
