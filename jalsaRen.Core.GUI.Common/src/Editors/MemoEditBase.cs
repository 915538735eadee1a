/*
 * A memo editor that takes mouse wheel input only while focused, shows a vertical scroll bar only
 * when its text no longer fits, and can filter out a set of invalid characters. While the wheel is
 * off, the inner mask box passes wheel messages on to the parent window. Typed invalid characters
 * are rejected on key press. Any left in a changed value, such as pasted text, are removed in
 * ValueChanging, which also saves the caret position that ValueChanged then restores.
 */
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.ViewInfo;
using jalsaRen.Core.Extensions;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace jalsaRen.Core.GUI.Common.Editors {

	public class MemoEditBase : MemoEdit {
		private class MemoBoxMaskBox : TextBoxMaskBox {
			internal MemoBoxMaskBox(TextEdit ownerEdit) : base(ownerEdit) { }


			/// <summary>
			/// Message 522 is sent on to the parent's handle while the owner's AllowMouseWheel is
			/// false; all other messages, and 522 while it is true, get normal handling.
			/// </summary>
			protected override void WndProc(ref Message msg) {
				if (msg.Msg == 522 && !this.OwnerEdit.Properties.AllowMouseWheel) {
					APIWrapper.SendMessage(base.Parent.Handle, (uint)msg.Msg, msg.WParam, msg.LParam);
				} else {
					base.WndProc(ref msg);
				}
			}
		}

		private bool isChangingScrollbars = false;
		/// <summary>
		/// -1 means no caret position has been saved yet.
		/// </summary>
		private int selectionStart = -1;

		public MemoEditBase() {
			this.Properties.AllowMouseWheel = false;
			this.Properties.ScrollBars = ScrollBars.None;

			var skin = SkinManager.GetSkinElement(SkinProductId.Editors, UserLookAndFeel.Default, EditorsSkins.SkinTextBox);
			// Top and bottom padding are the skin's text box content margins plus 2, so a top
			// margin of 3 gives 5.
			this.Properties.MaskBoxPadding = new Padding(0, skin.ContentMargins.Top + 2, 0, skin.ContentMargins.Bottom + 2);

			this.HeightChanged += MemoEditBase_HeightChanged;
		}

		private void MemoEditBase_HeightChanged(object sender, EventArgs e) {
			// this check is added in order to prevent stack overflow caused by an infinite cycle of calling this function again
			// MethodInvoker inside is the cause of this - it calls the same method after it is finished handling it (workaround)
			if (isChangingScrollbars) {
				return;
			}

			if (!IsHandleCreated) {
				return;
			}

			isChangingScrollbars = true;
			var viewInfo = this.ViewInfo as MemoEditViewInfo;
			using (var cache = new GraphicsCache(this.CreateGraphics())) {
				// Height the text needs at the current mask box width, turned below into outer
				// bounds that include the border.
				var height = viewInfo.CalcHeight(cache, viewInfo.MaskBoxRect.Width);
				var args = new ObjectInfoArgs();
				args.Bounds = new Rectangle(0, 0, viewInfo.ClientRect.Width, height);
				var calcRect = viewInfo.BorderPainter.CalcBoundsByClientRectangle(args);
				this.BeginInvoke(new MethodInvoker(() => {
					// Text needing 120 px in an 80 px high control turns on the vertical scroll
					// bar; at 60 px it is turned off.
					ScrollBars newValue = calcRect.Height > this.Height ? ScrollBars.Vertical : ScrollBars.None;
					if(this.Properties.ScrollBars != newValue) {
						this.Properties.ScrollBars = newValue;
					}
					isChangingScrollbars = false;
				}));
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DefaultValue(null)]
		public char[] InvalidCharacters { get; set; }

		protected override TextBoxMaskBox CreateMaskBoxInstance() {
			return new MemoBoxMaskBox(this);
		}

		protected override void OnGotFocus(EventArgs e) {
			base.OnGotFocus(e);
			this.Properties.AllowMouseWheel = true;
		}

		protected override void OnLostFocus(EventArgs e) {
			base.OnLostFocus(e);
			this.Properties.AllowMouseWheel = false;
		}

		protected override void OnKeyPress(KeyPressEventArgs e) {
			if (this.InvalidCharacters != null &&
				this.InvalidCharacters.Contains(e.KeyChar)) {
				e.Handled = true;
			}

			base.OnKeyPress(e);
		}

		protected override void OnMaskBox_ValueChanging(object sender, ChangingEventArgs e) {
			if (!InvalidCharacters.IsEmpty()) {
				e.NewValue = this.RemoveInvalidCharacters(e.NewValue.ToString());
			}

			base.OnMaskBox_ValueChanging(sender, e);
		}

		protected override void OnMaskBox_ValueChanged(object sender, EventArgs e) {
			base.OnMaskBox_ValueChanged(sender, e);
			if (this.selectionStart != -1) {
				this.SelectionStart = selectionStart > this.Text.Length ? this.Text.Length : selectionStart;
			}
		}

		private string RemoveInvalidCharacters(string text) {
			this.selectionStart = this.SelectionStart;
			var result = text;
			foreach (char c in this.InvalidCharacters) {
				result = result.Replace(c.ToString(), string.Empty);
			}
			return result;
		}
	}
}
