/*
 * A borderless panel whose background is set outside design mode when an Office skin is active. It
 * is transparent when UseTransparentBackground is set and the skin is older than Office2013, and
 * the look-and-feel panel color otherwise.
 */
using DevExpress.Utils;
using System.ComponentModel;
using System.Drawing;

namespace jalsaRen.Core.GUI.Common.Editors {
	public class PanelControl : DevExpress.XtraEditors.PanelControl {
		protected override void OnCreateControl() {
			base.OnCreateControl();

			// The border is removed before the design-mode check, so the designer shows it
			// borderless too.
			this.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			if (this.DesignMode) {
				return;
			}
			// Without an Office skin the default panel colors are kept.
			if (OfficeUtils.CurrentOfficeSkinVersion == Core.Enums.OfficeSkinVersion.Office2003) {
				return;
			}
			Color backColor = SystemColors.Control;
			if (this.UseTransparentBackground && OfficeUtils.CurrentOfficeSkinVersion < jalsaRen.Core.Enums.OfficeSkinVersion.Office2013) {
				backColor = Color.Transparent;
			} else {
				backColor = LookAndFeel.GetPanelBackColor();
			}

			this.Appearance.BackColor = backColor;
			this.Appearance.Options.UseBackColor = true;
		}

		[DefaultValue(false)]
		[Description("Indicates whether to use transparent background color or not.")]
		public bool UseTransparentBackground { get; set; }
	}
}
