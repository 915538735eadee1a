/*
 * Draws a group header on a borderless panel: the caption text at (3, 3) and a horizontal rule
 * from just past the text to the right edge, both colored from the current Xp or Office2007 style.
 * Child controls are laid out below a fixed 20 px header band. GetBackgroundColor picks the
 * background at creation and again each time the look-and-feel raises StyleChanged. The
 * subscription made in OnCreateControl is removed in Dispose.
 */
namespace Office.Windows.Controls.Editors
{
  using System;
  using System.ComponentModel;
  using System.Drawing;
  using System.Windows.Forms;
  using DevExpress.LookAndFeel;
  using DevExpress.XtraEditors;
  using DevExpress.XtraEditors.Controls;
  using Office.Windows.Controls.Styles;

  public class GroupControl : DevExpress.XtraEditors.PanelControl
  {
    readonly Point captionLocation = new Point(3, 3);

    private bool useTransparentBackground = false;

    #region Overrides

    /// <summary>
    /// Colors stay black for any other style. For example, a caption measuring 60 x 14 starts the
    /// rule at x = Left + 68 and y = 3 + 7 = 10.
    /// </summary>
    protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
    {
      base.OnPaint(e);

      SizeF size = e.Graphics.MeasureString(this.Text, this.Appearance.Font);

      Color foreColor = Color.Black;
      Color lineColor = Color.Black;

      if (Office.Windows.Controls.LookAndFeel.CurrentStyle == global::Office.Windows.Controls.Style.Xp)
      {
        foreColor = Office.Windows.Controls.Styles.Xp.GroupBox.FontColor;
        lineColor = Office.Windows.Controls.Styles.Xp.GroupBox.BorderColor;
      }
      if (Office.Windows.Controls.LookAndFeel.CurrentStyle == global::Office.Windows.Controls.Style.Office2007)
      {
        foreColor = Office.Windows.Controls.Styles.Office2007.GroupBox.FontColor;
        lineColor = Office.Windows.Controls.Styles.Office2007.GroupBox.BorderColor;
      }

      using (SolidBrush foreColorBrush = new SolidBrush(foreColor))
      {
        e.Graphics.DrawString(this.Text, this.Appearance.Font, foreColorBrush, captionLocation.X, captionLocation.Y);
      }

      using (Pen penLine = new Pen(lineColor))
      {
        e.Graphics.DrawLine(penLine,
          this.ClientRectangle.Left + size.Width + 8,
          captionLocation.X + size.Height / 2,
          this.ClientRectangle.Right,
          captionLocation.Y + size.Height / 2);


        // With the system Xp theme, a white line one pixel lower is drawn under the colored rule.
        if (Office.Windows.Controls.LookAndFeel.CurrentStyle == Office.Windows.Controls.Style.Xp && Office.Windows.Controls.LookAndFeel.CurrentXpTheme == XpTheme.System)
        {
          e.Graphics.DrawLine(Pens.White,
            this.ClientRectangle.Left + size.Width + 8,
            captionLocation.X + size.Height / 2 + 1,
            this.ClientRectangle.Right,
            captionLocation.Y + size.Height / 2 + 1);
        }
      }
    }

    /// <summary>
    /// Places the children's area from y = 20 to the bottom across the full width, ignoring the
    /// base rectangle's offsets; for example, a 200 px high control leaves 180 px.
    /// </summary>
    public override Rectangle DisplayRectangle
    {
      get
      {
        Rectangle r = base.DisplayRectangle;
        r.Y = 20;
        r.Height = Height - 20;
        r.X = 0;
        r.Width = Width;
        return r;
      }
    }

    protected override void OnCreateControl()
    {
      base.OnCreateControl();

      if (!DesignMode)
      {
        this.BorderStyle = BorderStyles.NoBorder;
        this.BackColor = GetBackgroundColor();
        this.Appearance.Options.UseBackColor = true;
        this.LookAndFeel.StyleChanged += new EventHandler(LookAndFeel_StyleChanged);
      }
    }

    protected override void Dispose(bool disposing)
    {
      this.LookAndFeel.StyleChanged -= new EventHandler(LookAndFeel_StyleChanged);
      base.Dispose(disposing);
    }

    #endregion

    #region Eventhandlers

    private void LookAndFeel_StyleChanged(object sender, EventArgs e)
    {
      this.BackColor = GetBackgroundColor();
    }

    #endregion

    #region Helpers

    /// <summary>
    /// The result is transparent when UseTransparentBackground is set, or when the style is neither
    /// Xp nor Office2007.
    /// </summary>
    private Color GetBackgroundColor()
    {
      Color backColor = Color.Transparent;

      if (!useTransparentBackground)
      {
        if (Office.Windows.Controls.LookAndFeel.CurrentStyle == global::Office.Windows.Controls.Style.Xp)
        {
          backColor = Office.Windows.Controls.Styles.Xp.GroupBox.BackGroundColor;
        }

        if (Office.Windows.Controls.LookAndFeel.CurrentStyle == global::Office.Windows.Controls.Style.Office2007)
        {
          backColor = Office.Windows.Controls.Styles.Office2007.GroupBox.BackGroundColor;
        }
      }

      return backColor;
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// The flag is read only when the background is computed, at creation or on a style change, so
    /// setting it later shows no effect until the next StyleChanged.
    /// </summary>
    [
    DefaultValue(false),
    Description("Indicates whether to use transparent background color or not.")
    ]
    public bool UseTransparentBackground
    {
      get { return this.useTransparentBackground; }
      set { this.useTransparentBackground = value; }
    }

    #endregion

  }
}
