/*
 * Holds group box border, background and font colors for four Xp themes; the properties resolve
 * them for LookAndFeel.CurrentXpTheme, which GroupControl and PanelControl use.
 */
namespace Office.Windows.Controls.Styles.Xp
{
  using System.Drawing;

  public static class GroupBox
	{
		
		#region Columns

		/// <summary>
		/// The three arrays are parallel, and each needs one entry per theme value, in the same
		/// order.
		/// </summary>
		static readonly Color[] border = new Color[]
		                                {
																			Color.FromArgb(128, 128, 128),
																			Color.FromArgb(172, 168, 153),
																			Color.FromArgb(157, 157, 161),
																			Color.FromArgb(172, 168, 153)
		                                };

		static readonly Color[] backGround = new Color[]
		                                {
																			Color.FromArgb(212, 208, 200),
																			Color.FromArgb(248, 248, 248),
																			Color.FromArgb(252, 252, 254),
																			Color.FromArgb(248, 248, 248)
																		};

		static readonly Color[] font = new Color[]
		                                {
																			Color.FromArgb(0, 0, 0),
																			Color.FromArgb(0, 70, 213),
																			Color.FromArgb(0, 70, 213),
																			Color.FromArgb(153, 84, 10)
																		};

		#endregion
		
		#region Methods

		/// <summary>
		/// Unlike the Office2007 table, the theme's integer value is the index itself, so values 0
		/// to 3 are valid and any other value throws IndexOutOfRangeException.
		/// </summary>
		public static Color GetBorderColor(XpTheme theme)
		{
			return GroupBox.border[(int)theme]; 
		}
		
		public static Color GetBackGroundColor(XpTheme theme)
		{
			return GroupBox.backGround[(int)theme]; 
		}
		
		public static Color GetFontColor(XpTheme theme)
		{
			return GroupBox.font[(int)theme]; 
		}

		#endregion

		#region Active Theme Helpers
		
		public static Color BorderColor
		{
			get { return GetBorderColor(LookAndFeel.CurrentXpTheme); }
		}
		
		public static Color BackGroundColor
		{
			get { return GetBackGroundColor(LookAndFeel.CurrentXpTheme); }
		}

    public static Color FontColor
		{
			get { return GetFontColor(LookAndFeel.CurrentXpTheme); }
		}
		
		#endregion
	}
}
