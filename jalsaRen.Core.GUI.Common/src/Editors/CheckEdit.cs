/*
 * On each parent change the current ForeColor is copied into the disabled and read-only
 * appearances; a ForeColor set later is not applied there until the next parent change.
 */
using DevExpress.XtraEditors.Repository;
using System;

namespace jalsaRen.Core.GUI.Common.Editors {
	public class CheckEdit : DevExpress.XtraEditors.CheckEdit {
		protected override void OnParentChanged(EventArgs e) {
			base.OnParentChanged(e);
			this.Properties.AppearanceDisabled.ForeColor = this.ForeColor;
			this.Properties.AppearanceDisabled.Options.UseForeColor = true;

			this.Properties.AppearanceReadOnly.ForeColor = this.ForeColor;
			this.Properties.AppearanceReadOnly.Options.UseForeColor = true;
		}
	}
}
