/*
 * Holds group box border, background and font colors for three Office2007 schemes, one array entry
 * per scheme. The Get methods index by the scheme's integer value minus one, so values 1 to 3
 * select entries 0 to 2 and any other value throws IndexOutOfRangeException. The properties apply
 * them to LookAndFeel.CurrentOffice2007Scheme.
 */
namespace Office.Windows.Controls.Styles.Office2007
{
  using System.Drawing;

  public static class GroupBox
  {
    /// <summary>
    /// All three arrays share one order, so a single index picks matching border, background and
    /// font colors.
    /// </summary>
    private static readonly Color[] border = new Color[]
			{
				Color.FromArgb(101, 147, 207),
				Color.FromArgb(111, 112, 116),
				Color.FromArgb(76, 83, 92)
			};

    private static readonly Color[] backGround = new Color[]
			{
				Color.FromArgb(227, 239, 255),
				Color.FromArgb(240, 241, 242),
				Color.FromArgb(240, 241, 242)
			};

    private static readonly Color[] font = new Color[]
			{
				Color.FromArgb(21, 74, 147),
				Color.FromArgb(0, 0, 0),
				Color.FromArgb(70, 70, 70)
			};

    public static Color GetBorderColor(Office2007Schemes scheme)
    {
      return GroupBox.border[(int)scheme - 1];
    }

    public static Color GetBackGroundColor(Office2007Schemes scheme)
    {
      return GroupBox.backGround[(int)scheme - 1];
    }

    public static Color GetFontColor(Office2007Schemes scheme)
    {
      return GroupBox.font[(int)scheme - 1];
    }

    public static Color BorderColor
    {
      get { return GetBorderColor(LookAndFeel.CurrentOffice2007Scheme); }
    }

    public static Color BackGroundColor
    {
      get { return GetBackGroundColor(LookAndFeel.CurrentOffice2007Scheme); }
    }

    public static Color FontColor
    {
      get { return GetFontColor(LookAndFeel.CurrentOffice2007Scheme); }
    }
  }
}
