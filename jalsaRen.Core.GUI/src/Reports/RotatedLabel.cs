using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using jalsaRen.Core.GUI.Lang;
using jalsaRen.Resources;

namespace jalsaRen.Core.GUI.Reports
{
	/// <summary>
	/// Summary description for RotatedLabel.
	/// </summary>
	/// <seealso cref="jalsaRen.Core.GUI.Lang.PrintableLangLabel" />
	[ComVisible(false)]
	public class RotatedLabel : PrintableLangLabel
	{
		/// <summary>
		/// The angle
		/// </summary>
		private int angle = 0;
		/// <summary>
		/// The default background color
		/// </summary>
		private Color defaultBackColor;
		/// <summary>
		/// The disable default background color
		/// </summary>
		private bool disableDefaultBackColor;
		/// <summary>
		/// The image icon resource name
		/// </summary>
		private string imageIconResourceName;

		#region Properties

		/// <summary>
		/// Gets or sets the color of the back color on mouse hover.
		/// </summary>
		/// <value>
		/// The color of the back color on mouse hover.
		/// </value>
		public System.Drawing.Color BackColorOnMouseHover { get; set; }

		/// <summary>
		/// Gets or sets the background color for the control.
		/// </summary>
		/// <returns>A <see cref="T:System.Drawing.Color" /> that represents the background color of the control. The default is the value of the <see cref="P:System.Windows.Forms.Control.DefaultBackColor" /> property.</returns>
		public override Color BackColor
		{
			get { return base.BackColor; }
			set
			{
				// Only colors set from outside are remembered as the default; hover and leave set
				// the flag so that their temporary colors do not overwrite the color restored on
				// mouse leave.
				if(!disableDefaultBackColor)
					defaultBackColor = value;
				base.BackColor = value;
			}
		}

		/// <summary>
		/// Image for icon
		/// </summary>
		/// <value>
		/// The name of the image icon resource.
		/// </value>
		public string ImageIconResourceName
		{
			get { return imageIconResourceName; }
			set
			{
				imageIconResourceName = value;
				// Loads the 16-pixel icon at once, so the drawn image changes as soon as the name
				// is assigned.
				Image = ResourceManager.Instance.GetIconAsBitmap(value, IconSizes.Size16);
			}
		}

		/// <summary>
		/// Gets or sets the image.
		/// </summary>
		/// <value>
		/// The image.
		/// </value>
		private Image Image { get; set; }

		/// <summary>
		/// Gets or sets the angle.
		/// </summary>
		/// <value>
		/// The angle.
		/// </value>
		public int Angle
		{
			get
			{
				return angle;
			}
			set
			{
                angle = value;

				// Repaints right away, since the rotation is applied only in OnPaint.
				Invalidate();
			}
		}
		#endregion

		/// <summary>
		/// Initializes a new instance of the <see cref="RotatedLabel"/> class.
		/// </summary>
		public RotatedLabel()
		{
			// UserPaint lets OnPaint draw the whole label, and ResizeRedraw repaints after a size
			// change so the text stays centred.
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.ResizeRedraw, true);
			UpdateStyles();
		}

		/// <summary>
		/// Raises the <see cref="Control.Paint"/> event.
		/// </summary>
		/// <param name="e">A <see cref="PaintEventArgs" /> that contains the event data.</param>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			// Moves the origin to the bottom-left corner before rotating, so an angle of -90 turns
			// the drawing area upright inside the client rectangle.
			e.Graphics.TranslateTransform(0, this.ClientSize.Height);
			e.Graphics.RotateTransform(angle);

            // Clears the area after the transform so the rotated background covers anything the
            // base label painted.
            e.Graphics.Clear(BackColor);

			using(var brush = new SolidBrush(ForeColor))
			{
				// Measured with vertical direction, so Height holds the text length along the
				// rotated axis and Width holds its thickness.
				var size = e.Graphics.MeasureString(Text, Font, Int32.MaxValue, new StringFormat(StringFormatFlags.DirectionVertical));

				// Places the text 10 pixels from the far end of the rotated axis and centres it
				// across the width.
				e.Graphics.DrawString(Text, Font, brush, this.ClientSize.Height - size.Height - 10.0f, (this.ClientSize.Width - size.Width) / 2.0f);

				if (Image != null)
				{
					// Puts the icon just before the text on the same axis and centres it by its
					// height across the width.
					e.Graphics.DrawImage(Image, this.ClientSize.Height - size.Height - Image.Height - 10.0f,
								(this.ClientSize.Width - Image.Height) / 2.0f);
				}
			}
		}

		/// <summary>
		/// Raises the <see cref="Control.MouseHover" /> event.
		/// </summary>
		/// <param name="e">An <see cref="EventArgs" /> that contains the event data.</param>
		protected override void OnMouseHover(System.EventArgs e)
		{
			// An empty hover color means the background is left unchanged on hover.
			if(!BackColorOnMouseHover.IsEmpty)
			{
				disableDefaultBackColor = true;
				try
				{
					this.BackColor = BackColorOnMouseHover;
				}
				finally
				{
					disableDefaultBackColor = false;
				}
			}

			base.OnMouseHover(e);
		}

		/// <summary>
		/// Raises the <see cref="Control.MouseLeave" /> event.
		/// </summary>
		/// <param name="e">An <see cref="EventArgs" /> that contains the event data.</param>
		protected override void OnMouseLeave(System.EventArgs e)
		{
			// The background is restored only if a color was ever assigned from outside.
			if(!defaultBackColor.IsEmpty)
			{
				disableDefaultBackColor = true;
				try
				{
					this.BackColor = defaultBackColor;
				}
				finally
				{
					disableDefaultBackColor = false;
				}
			}

			base.OnMouseLeave(e);
		}
	}
}
