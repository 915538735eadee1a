/*
 * Outside design mode, the background becomes transparent only when UseTransparentBackground is
 * set and the Office skin is older than Office2013. Otherwise it takes the look-and-feel panel
 * color, and the fore color takes the look-and-feel font color.
 */
using DevExpress.Utils;
using System.ComponentModel;
using System.Drawing;

namespace jalsaRen.Core.GUI.Common.Editors {
	public class SplitContainerControl : DevExpress.XtraEditors.SplitContainerControl {
		[DefaultValue(false)]
		[Description("Indicates whether to use transparent background color or not.")]
		public bool UseTransparentBackground { get; set; }

		protected override void OnCreateControl() {
			base.OnCreateControl();
			if (!DesignMode) {
				Color backColor = Color.Transparent;
				if (!this.UseTransparentBackground || OfficeUtils.CurrentOfficeSkinVersion >= jalsaRen.Core.Enums.OfficeSkinVersion.Office2013) {
					backColor = LookAndFeel.GetPanelBackColor();
					this.ForeColor = LookAndFeel.GetFontColor();
				}

				this.Appearance.BackColor = backColor;
				this.Appearance.Options.UseBackColor = true;
			}
		}
	}
}
