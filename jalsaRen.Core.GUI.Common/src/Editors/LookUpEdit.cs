/*
 * A lookup editor that honors the mouse wheel only while it has focus and handles Ctrl+C itself.
 */
using DevExpress.LookAndFeel;
using System;
using System.Windows.Forms;

namespace jalsaRen.Core.GUI.Common.Editors {
	public class LookUpEdit : DevExpress.XtraEditors.LookUpEdit {
		public LookUpEdit() {
			this.Properties.AllowMouseWheel = false;
		}

		protected override void OnGotFocus(EventArgs e) {
			base.OnGotFocus(e);
			this.Properties.AllowMouseWheel = true;
		}

		protected override void OnLostFocus(EventArgs e) {
			base.OnLostFocus(e);
			this.Properties.AllowMouseWheel = false;
		}

		/// <summary>
		/// Ctrl+C copies the displayed text to the clipboard, leaves the clipboard unchanged when
		/// the text is empty, and never reaches the base handler.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e) {
			if (e.Control && e.KeyCode == Keys.C) {
				if (!string.IsNullOrEmpty(this.Text))
					Clipboard.SetText(this.Text);
				e.Handled = true;
			} else {
				base.OnKeyDown(e);
			}
		}
	}
}
