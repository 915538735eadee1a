/*
 * A group box whose painter draws no caption background and no border, places the caption text at
 * a fixed left offset, and can paint a transparent background. Transparency applies only when
 * UseTransparentBackground is set, outside design mode, and the current Office skin version is
 * older than Office2013. The same test runs both when the control is created and on each
 * background paint.
 */
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;
using System.ComponentModel;
using System.Drawing;

namespace jalsaRen.Core.GUI.Common.Editors {
	public class GroupControl : DevExpress.XtraEditors.GroupControl, ISupportInitialize {
		[DefaultValue(false)]
		[Description("Indicates whether to use transparent background color or not.")]
		public bool UseTransparentBackground { get; set; }

		[DefaultValue(true)]
		public bool ShowGroupHeader {
			get => this.ShowCaption;
			set => this.ShowCaption = value;
		}

		protected override void OnCreateControl() {
			base.OnCreateControl();
			if (DesignMode == false &&
				UseTransparentBackground &&
				OfficeUtils.CurrentOfficeSkinVersion < jalsaRen.Core.Enums.OfficeSkinVersion.Office2013) {
				Color backColor = Color.Transparent;
				this.Appearance.BackColor = backColor;
				this.Appearance.Options.UseBackColor = true;
			}
		}

		protected override ObjectPainter CreatePainter() {
			return new SimpleGroupObjectPainter(this, this.LookAndFeel.ActiveLookAndFeel);
		}

		private class SimpleGroupObjectPainter : SkinGroupObjectPainter {
			public SimpleGroupObjectPainter(IPanelControlOwner owner, ISkinProvider provider)
				: base(owner, provider) {
			}

			private GroupControl GroupControl {
				get {
					return Owner as GroupControl;
				}
			}

			/// <summary>
			/// Moves the border edge to the middle of the caption. For a top caption 20 px high,
			/// the top edge moves down 10 px and the height shrinks by 10, while a bottom caption
			/// only shrinks the height. Vertical captions do the same with X and width, and with no
			/// caption the full bounds are returned.
			/// </summary>
			protected override Rectangle GetBorderBounds(GroupObjectInfoArgs info) {
				Rectangle result = info.Bounds;
				if (info.CaptionBounds.IsEmpty) return result;
				if (this.IsVerticalCaption(info)) {
					int mindent = info.CaptionBounds.Width / 2;
					if (this.GetCaptionLocation(info) == Locations.Left)
						result.X += mindent;
					result.Width -= mindent;
				} else {
					int mindent = info.CaptionBounds.Height / 2;
					if (this.GetCaptionLocation(info) == Locations.Top)
						result.Y += mindent;
					result.Height -= mindent;
				}
				return result;
			}

			protected override void DrawBackground(GroupObjectInfoArgs info) {
				if (GroupControl.UseTransparentBackground && OfficeUtils.CurrentOfficeSkinVersion < jalsaRen.Core.Enums.OfficeSkinVersion.Office2013) {
					info.BackAppearance.BackColor = Color.Transparent;
				}
				base.DrawBackground(info);
			}

			protected override void DrawCaptionSkinElement(GroupObjectInfoArgs info) {
			}

			protected override void DrawCaptionText(GroupObjectInfoArgs info) {
				// The caption text always starts 3 px from the left, whatever X the base layout
				// gave it.
				info.TextBounds = new Rectangle(3, info.TextBounds.Y, info.TextBounds.Width, info.TextBounds.Height);
				base.DrawCaptionText(info);
			}

			protected override void DrawBorder(GroupObjectInfoArgs info) {
			}
		}
	}
}
