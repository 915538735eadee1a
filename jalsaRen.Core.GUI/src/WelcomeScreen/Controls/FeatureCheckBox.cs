using System;
using System.Drawing;
using DevExpress.XtraEditors;
using jalsaRen.Core.Constants;

namespace jalsaRen.Core.GUI.WelcomeScreen.Controls
{
	/// <summary>
	/// "Selected" mark of a feature tile on the welcome screen; its text fades into the corporate
	/// orange over the tile's check animation (frames 0 to 5).
	/// </summary>
	public class FeatureCheckBox : CheckEdit
	{
		private const byte LAST_ANIMATION_FRAME = 5;

		/// <summary>
		/// Set by the tile while its check animation runs.
		/// </summary>
		public bool isAnimating;

		private bool highlighted;

		public FeatureCheckBox()
		{
			OnLanguageChanged();
		}

		public bool Highlighted
		{
			get { return highlighted; }
			set
			{
				highlighted = value;
				if (!isAnimating)
				{
					SetAnimationFrame(Checked || highlighted ? LAST_ANIMATION_FRAME : (byte)0);
				}
			}
		}

		/// <summary>
		/// Frame 0 shows the default text colour, frame 5 the corporate orange.
		/// </summary>
		public void SetAnimationFrame(byte frame)
		{
			frame = Math.Min(frame, LAST_ANIMATION_FRAME);
			Color from = Color.FromArgb(111, 111, 111);
			Color to = CorporateIdentityColors.jalsaRenOrange;
			Appearance.ForeColor = Color.FromArgb(
				from.R + (to.R - from.R) * frame / LAST_ANIMATION_FRAME,
				from.G + (to.G - from.G) * frame / LAST_ANIMATION_FRAME,
				from.B + (to.B - from.B) * frame / LAST_ANIMATION_FRAME);
			Appearance.Options.UseForeColor = true;
		}

		/// <summary>
		/// The smallest size that shows the check mark and the whole text.
		/// </summary>
		public Size GetControlMinSize()
		{
			return GetPreferredSize(Size.Empty);
		}

		public void OnLanguageChanged()
		{
			Text = ResourceManager.GetResourceString("FeatureCheckBoxText");
		}
	}
}
