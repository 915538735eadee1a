/*
 * A time editor with a minimum width chosen by the application visual style and a Time value that
 * reads as DateTime.MinValue when EditValue is null.
 */
using DevExpress.Data.Mask.Internal;
using DevExpress.XtraEditors;
using jalsaRen.Core.Enums;
using System;
using System.ComponentModel;
using System.Drawing;

namespace jalsaRen.Core.GUI.Common.Editors {
	public class TimeEdit : DevExpress.XtraEditors.TimeEdit {
		private const int CLASSIC_STYLE_CONTROL_MIN_WIDTH = 56;
		private const int MODERN_STYLE_CONTROL_MIN_WIDTH = 80;

		static TimeEdit() {
			// Set once when the type is first used; as a static flag it affects every user of
			// BaseDateTimeMaskManager, not just these editors.
			BaseDateTimeMaskManager.DoNotClearValueOnInsertAfterSelectAll = true;
		}

		public TimeEdit() {
			int controlMinimumWidth;
			switch (ApplicationSettings.ApplicationVisualStyle) {
				case ApplicationVisualStyle.Classic:
					controlMinimumWidth = CLASSIC_STYLE_CONTROL_MIN_WIDTH;
					break;
				case ApplicationVisualStyle.Modern:
					controlMinimumWidth = MODERN_STYLE_CONTROL_MIN_WIDTH;
					break;
				default:
					// Any other visual style makes construction throw.
					throw new NotImplementedException();
			}

			SetMinimumSize(controlMinimumWidth);
		}

		/// <summary>
		/// Virtual and called from the constructor, so an override runs before a derived
		/// constructor's body; the height is fixed at 20.
		/// </summary>
		protected virtual void SetMinimumSize(int controlMinimumWidth) {
			MinimumSize = new Size(controlMinimumWidth, 20);
		}

		public override DateTime Time {
			get {
				if (this.EditValue == null) {
					return DateTime.MinValue;
				} else {
					return base.Time;
				}
			}
			set {
				base.Time = value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override Size MinimumSize {
			get { return base.MinimumSize; }
			set { base.MinimumSize = value; }
		}
	}
}
