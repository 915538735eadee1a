/*
 * A date editor built on ClearableDateEdit that reacts to the mouse wheel only while focused: the
 * wheel flag starts false in both the custom repository item and the constructor, and the focus
 * handlers switch it on and off.
 */
using DevExpress.XtraEditors;
using jalsaRen.Core.GUI.Common.RepositoryItems;
using System;
using System.Windows.Forms;

namespace jalsaRen.Core.GUI.Common.Editors {

	public class DateEditBase : ClearableControls.ClearableDateEdit {
		public DateEditBase() {
			this.Properties.AllowMouseWheel = false;
			this.GotFocus += new EventHandler((sender, e) => {
				this.Properties.AllowMouseWheel = true;
			});

			this.LostFocus += new EventHandler((sender, e) => {
				this.Properties.AllowMouseWheel = false;
			});
		}

		/// <summary>
		/// Replaces the default properties object with the nested subclass, which is bound to this
		/// editor as its owner.
		/// </summary>
		protected override void CreateRepositoryItem() {
			this.fProperties = new AllowMouseWheelOnFocusRepositoryItemDateEdit(this);
		}

		protected class AllowMouseWheelOnFocusRepositoryItemDateEdit : ClearableRepositoryItemDateEdit {
			public AllowMouseWheelOnFocusRepositoryItemDateEdit(BaseEdit edit)
				: this() {

				this.SetOwnerEdit(edit);
			}

			protected AllowMouseWheelOnFocusRepositoryItemDateEdit() {
				this.fAllowMouseWheel = false;
			}
		}
	}
}
