/*
 * A simple button that, in Xp style, switches between a highlighted gradient look and a plain
 * transparent look. UpdateStyle runs again each time IsHighlighted is set and each time the parent
 * changes; the parent handler is attached in InitializeComponent, called from the constructor.
 */
namespace Office.Windows.Controls
{
	using System;
	using System.ComponentModel;
	using DevExpress.LookAndFeel;
  using DevExpress.XtraEditors.Controls;

  public class OfficeButton : DevExpress.XtraEditors.SimpleButton
  {
    private bool _isHighlighted;
    private XpTheme _xpTheme;

    #region Public Properties

    [Description("Sets if the button is highlighted or not")]
    [Localizable(false)]
    public bool IsHighlighted
    {
      get { return this._isHighlighted; }
      set
      {
        this._isHighlighted = value;
        UpdateStyle();
      }
    }

    #endregion

    #region Constructor

    public OfficeButton()
		{
			this.InitializeComponent();
		}

    #endregion

		#region Methods

		private void UpdateStyle()
		{
			if (Office.Windows.Controls.LookAndFeel.CurrentStyle == global::Office.Windows.Controls.Style.Xp)
			{
				// A highlighted button gets a vertical gradient between the system theme's hover
				// colors and a dark blue simple border. Otherwise it is ultra-flat, with a
				// transparent background and no custom border color.
				if (this.IsHighlighted)
				{
					this.LookAndFeel.Style = LookAndFeelStyle.Flat;
					this.Appearance.Options.UseBorderColor = true;
					this.Appearance.BackColor = Windows.Controls.XPThemeColors.GetBackHoverLightColor(XpTheme.System);
					this.Appearance.BackColor2 = Windows.Controls.XPThemeColors.GetBackHoverDarkColor(XpTheme.System);
					this.Appearance.BorderColor = System.Drawing.Color.DarkBlue;
					this.Appearance.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
					this.ButtonStyle = BorderStyles.Simple;
				}
				else
				{
					this.LookAndFeel.Style = LookAndFeelStyle.UltraFlat;
					this.Appearance.Options.UseBorderColor = false;
					this.Appearance.BackColor = System.Drawing.Color.Transparent;
					this.ButtonStyle = BorderStyles.UltraFlat;
				}
			}

			// This runs for every style, so the control's back color is used whichever branch ran.
			this.Appearance.Options.UseBackColor = true;
		}

		#endregion
		
		#region Public Properties

    [
		Category("Behavior"),
		Browsable(true),
		DefaultValue(Office.Windows.Controls.XpTheme.Silver),
		Description("Gets or sets XpTheme used when drawing controls.")
		]
    public XpTheme XpTheme
		{
			get { return _xpTheme; }
			set { _xpTheme = value; }
		}
		
		#endregion

		#region Component Designer Generated Code

		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.ParentChanged += new EventHandler(OfficeButton_ParentChanged);
			this.ResumeLayout(false);
		}

		#endregion
		
		#region Events

		private void OfficeButton_ParentChanged(object sender, System.EventArgs e)
		{
			this.UpdateStyle();
		}

		#endregion
  }
}
