using DevExpress.Skins;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Drawing;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace jalsaRen.Core.GUI.Common.Editors {
	/// <summary>
	/// Represents a control that displays a standard button with menu. Basically an XtraEditors.SimpleButton with PopupMenu attached.
	/// </summary>
	[ToolboxItem(true)]
	public class SplitButton : SimpleButton {
		/// <summary>
		/// Defines width of the split section for drop down menu.
		/// </summary>
		private readonly int splitSectionWidth;

		/// <summary>
		/// Defines the rectangle that determines where the split section for drop down menu is painted.
		/// </summary>
		private Rectangle dropDownRectangle;

		/// <summary>
		/// Stores the information about whether the SplitMenuStrip is open or not.
		/// </summary>
		private bool isSplitMenuOpened;

		/// <summary>
		/// Contains the context menu associated with this button.
		/// </summary>
		private PopupMenu cmSplitMenuStrip;

		/// <summary>
		/// Created on first paint and then reused.
		/// </summary>
		private Pen borderPen;

		/// <summary>
		/// Border inset used for the divider line ends.
		/// </summary>
		private static readonly int BorderSize = SystemInformation.Border3DSize.Width;

		/// <summary>
		/// Gets or sets the SplitMenuStrip associated with this control.
		/// </summary>
		[DefaultValue(null)]
		public PopupMenu SplitMenuStrip {
			get { return cmSplitMenuStrip; }

			set {
				// Setting the same menu again does nothing, so handlers are never attached twice.
				if (value == cmSplitMenuStrip) {
					return;
				}

				// Detaches from the old menu so it no longer changes this button's open state.
				if (cmSplitMenuStrip != null) {
					cmSplitMenuStrip.CloseUp -= SplitMenuStrip_CloseUp;
					cmSplitMenuStrip.Popup -= SplitMenuStrip_Popup;
				}

				if (value != null) {
					value.CloseUp += SplitMenuStrip_CloseUp;
					value.Popup += SplitMenuStrip_Popup;
				}

				this.Invalidate();

				if (this.Parent != null) {
					this.Parent.PerformLayout();
				}

				// Stored only after rehooking, invalidating and relayout.
				cmSplitMenuStrip = value;
			}
		}

		/// <summary>
		/// A menu with fewer item links than this is never shown; 0 shows any menu.
		/// </summary>
		[DefaultValue(0)]
		[Description("If the associated ContextMenuStrip or SplitMenuStrip have less items than specified then the menu will not be displayed.")]
		public int MinimalCountOfMenuItems { get; set; }

		/// <summary>
		/// Gets or sets whether the split section for drop down will be painted.
		/// </summary>
		[Category("jalsaRen")]
		[Description("Gets or sets whether the split section for drop down will be painted.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[DefaultValue(true)]
		public bool UseSplitSectionForDropDown { get; set; }

		/// <summary>
		/// Initializes a new instance of the <see cref="SplitButton"/> class.
		/// </summary>
		public SplitButton() {
			this.UseSplitSectionForDropDown = true;
			// Glyph shown on the right; the split section width is the glyph width plus a
			// DPI-scaled 3 pixel margin each side.
			if (this.DesignMode == false) {
				this.ImageLocation = ImageLocation.MiddleRight;
				this.ImageOptions.Image = Common.Helpers.DevExpressGuiHelper.GetComboButtonGlyph(this.LookAndFeel);
				splitSectionWidth = this.ImageOptions.Image.Width + Helpers.DevExpressGuiHelper.GetDpiScaledSize(3) * 2;
			}
		}

		protected override bool IsInputKey(Keys keyData) {
			// Makes Down reach OnKeyDown instead of moving focus.
			return keyData.Equals(Keys.Down) || base.IsInputKey(keyData); //to be able to open menu by moving a focus with the arrows
		}

		protected override void OnKeyDown(KeyEventArgs e) {
			if (e.KeyCode.Equals(Keys.Down) && !this.isSplitMenuOpened) {
				this.ShowSplitMenuStrip();
			}

			base.OnKeyDown(e);
		}

		protected override void OnMouseDown(MouseEventArgs e) {
			// A left press in the split section opens the menu and skips the normal press
			// handling.
			if (this.dropDownRectangle.Contains(e.Location) &&
				e.Button == MouseButtons.Left) { //if this was a right click, than the ContextMenu will be shown
				this.ShowSplitMenuStrip();
			} else {
				base.OnMouseDown(e);
			}
		}

		protected override void OnMouseUp(MouseEventArgs e) {
			// The normal release is skipped while the menu is open, so clicking the arrow does not
			// also fire a click.
			if (this.isSplitMenuOpened == false) {
				base.OnMouseUp(e);
			}
		}

		protected override void OnPaint(PaintEventArgs e) {
			base.OnPaint(e);

			if (this.UseSplitSectionForDropDown == false) {
				return;
			}

			Graphics graphics = e.Graphics;
			Rectangle fullRectangle = this.ClientRectangle;

			//the border color should be set when the handle is created, because Appearance colors are loaded from the skins then
			if (borderPen == null) {
				Color borderColor = DevExpress.Skins.CommonSkins.GetSkin(this.LookAndFeel)[DevExpress.Skins.CommonSkins.SkinTextBorder].Border.All;
				borderPen = new Pen(borderColor);
			}

			// The hit area is recalculated on every paint, so clicks work only after the button
			// has been painted.
			dropDownRectangle = new Rectangle(fullRectangle.Right - splitSectionWidth - 1, 0, splitSectionWidth, fullRectangle.Height);
			if (this.UseSplitSectionForDropDown) {
				// Divider between the button and the split section, inset by the border size at
				// both ends.
				graphics.DrawLine(borderPen, fullRectangle.Right - splitSectionWidth, BorderSize, fullRectangle.Right - splitSectionWidth, fullRectangle.Bottom - BorderSize);
			}
		}

		private void ShowSplitMenuStrip() {
			if (this.cmSplitMenuStrip == null) {
				return;
			}

			if (this.cmSplitMenuStrip.ItemLinks.Count < this.MinimalCountOfMenuItems) {
				return;
			}

			if (this.isSplitMenuOpened == true) {
				return;
			}

			// The menu opens just below the button, positioned relative to the button.
			Form owner = this.FindForm();
			if (owner == null) {
				return;
			}

			// The popup's own Popup event sets the open flag.
			this.cmSplitMenuStrip.ShowPopup(this.PointToScreen(new Point(0, this.Height)));
		}

		private void SplitMenuStrip_Popup(object sender, EventArgs e) {
			this.isSplitMenuOpened = true;
		}

		private void SplitMenuStrip_CloseUp(object sender, EventArgs e) {
			this.isSplitMenuOpened = false;
		}

		protected override void OnClick(EventArgs e) {
			// With a split section, a click is a normal click; without one, any click opens the
			// menu.
			if (UseSplitSectionForDropDown) {
				base.OnClick(e);
				return;
			}
			this.ShowSplitMenuStrip();
		}
	}
}
