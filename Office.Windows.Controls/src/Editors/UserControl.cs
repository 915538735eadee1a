/*
 * Optionally makes a user control flat and transparent when it is created at run time.
 */
namespace Office.Windows.Controls.Editors
{
  using DevExpress.LookAndFeel;
  using System.ComponentModel;
  using System.Drawing;

  public class UserControl : DevExpress.XtraEditors.XtraUserControl
  {
    #region Columns

    private bool useTransparentBackground = false;

    #endregion

    #region Overrides

    protected override void OnCreateControl()
    {
      base.OnCreateControl();

      if (!DesignMode)
      {
        // The flag is read only here, so it must be set before the control is created; changing it
        // afterwards has no effect.
        if (useTransparentBackground)
        {

          this.LookAndFeel.SetFlatStyle();
          this.BackColor = Color.Transparent;
          this.Appearance.Options.UseBackColor = true;
        }
      }
    }

    #endregion

    #region Public Properties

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
