/*
 * A button edit that starts with no buttons, honors the mouse wheel only while focused, and
 * filters a set of invalid characters. Typed invalid characters are rejected in OnKeyPress, and
 * any left in a changed value are stripped in OnMaskBox_ValueChanging. Both then call
 * OnInvalidCharacterEntered after base processing, and the caret saved during stripping is
 * restored in OnMaskBox_ValueChanged.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using jalsaRen.Core.Extensions;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace jalsaRen.Core.GUI.Common.Editors {

	public class TextEditBase : ButtonEdit {
		private int selectionStart = -1;

		[DefaultValue(null)]
		public virtual char[] InvalidCharacters { get; set; }

		protected override void CreateRepositoryItem() {
			this.fProperties = new NoDefaultButtonRepositoryItemButtonEdit { AllowMouseWheel = false };
			((NoDefaultButtonRepositoryItemButtonEdit)this.fProperties).SetOwnerEdit(this);
		}

		protected override void OnGotFocus(System.EventArgs e) {
			base.OnGotFocus(e);
			this.Properties.AllowMouseWheel = true;
		}

		/// <summary>
		/// Hook for derived editors, called after the base has handled the key press or value
		/// change that carried an invalid character.
		/// </summary>
		protected virtual void OnInvalidCharacterEntered() {
		}

		protected override void OnLostFocus(System.EventArgs e) {
			base.OnLostFocus(e);
			this.Properties.AllowMouseWheel = false;
		}

		protected override void OnKeyPress(System.Windows.Forms.KeyPressEventArgs e) {
			var invalidCharacterTyped = false;
			if (!this.InvalidCharacters.IsEmpty() && this.InvalidCharacters.Contains(e.KeyChar)) {
				e.Handled = invalidCharacterTyped = true;
			}

			base.OnKeyPress(e);

			if (invalidCharacterTyped == true) {
				this.OnInvalidCharacterEntered();
			}
		}

		protected override void OnMaskBox_ValueChanging(object sender, ChangingEventArgs e) {
			var invalidCharacterTyped = false;
			if (!InvalidCharacters.IsEmpty()) {
				e.NewValue = this.RemoveInvalidCharacters(e.NewValue.ToString(), out invalidCharacterTyped);
			}
			base.OnMaskBox_ValueChanging(sender, e);
			if (invalidCharacterTyped) {
				this.OnInvalidCharacterEntered();
			}
		}

		protected override void OnMaskBox_ValueChanged(object sender, System.EventArgs e) {
			base.OnMaskBox_ValueChanged(sender, e);
			if (this.selectionStart != -1) {
				// The saved position is clamped to the text length, so 5 with the text "ab"
				// becomes 2.
				this.SelectionStart = this.selectionStart > this.Text.Length ? this.Text.Length : this.selectionStart;
			}
		}

		private string RemoveInvalidCharacters(string text, out bool invalidCharactersOccured) {
			this.selectionStart = this.SelectionStart;
			var result = text;
			foreach (var c in this.InvalidCharacters) {
				result = result.Replace(c.ToString(), string.Empty);
			}

			// True only if something was removed: "a;b" with ';' invalid gives "ab" and true.
			invalidCharactersOccured = result != text;

			return result;
		}
	}

	/// <summary>
	/// Repository item whose CreateDefaultButton does nothing, so no default button is added;
	/// SetOwnerEdit is exposed internally for TextEditBase.
	/// </summary>
	internal class NoDefaultButtonRepositoryItemButtonEdit : RepositoryItemButtonEdit {
		internal void SetOwnerEdit(BaseEdit edit) {
			base.SetOwnerEdit(edit);
		}
		public override void CreateDefaultButton() { }
	}
}
