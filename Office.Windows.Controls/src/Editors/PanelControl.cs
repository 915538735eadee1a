/*
 * Gives panels a borderless look, with a background taken from the current style's group box color
 * and falling back to the system control color.
 */
namespace Office.Windows.Controls.Editors
{
  using DevExpress.LookAndFeel;
  using DevExpress.XtraEditors;
  using DevExpress.XtraEditors.Controls;
  using System.Drawing;

  public class PanelControl : DevExpress.XtraEditors.PanelControl
  {
    #region Overrides

    protected override void OnCreateControl()
    {
      base.OnCreateControl();
      if (!this.DesignMode)
      {
        Color backColor = SystemColors.Control;

        if (Office.Windows.Controls.LookAndFeel.CurrentStyle == global::Office.Windows.Controls.Style.Xp)
        {
          backColor = Office.Windows.Controls.Styles.Xp.GroupBox.BackGroundColor;
        }
        if (Office.Windows.Controls.LookAndFeel.CurrentStyle == global::Office.Windows.Controls.Style.Office2007)
        {
          backColor = Office.Windows.Controls.Styles.Office2007.GroupBox.BackGroundColor;
        }

        // The color is set once at creation; with no StyleChanged handler, later style changes
        // don't update it.
        this.BorderStyle = BorderStyles.NoBorder;
        this.Appearance.BackColor = backColor;
        this.Appearance.Options.UseBackColor = true;
      }
    }

    #endregion
  }
}
