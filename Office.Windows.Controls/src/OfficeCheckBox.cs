/*
 * Makes the check box ultra-flat when it is constructed under the Xp style; other styles keep the
 * default look.
 */
namespace Office.Windows.Controls
{
  using System.Windows.Forms;
  using DevExpress.LookAndFeel;

  public class OfficeCheckBox : DevExpress.XtraEditors.CheckEdit
  {
    public OfficeCheckBox()
    {
      if (!base.DesignMode)
      {
        if (Office.Windows.Controls.LookAndFeel.CurrentStyle == global::Office.Windows.Controls.Style.Xp)
        {
          this.LookAndFeel.SetUltraFlatStyle();
        }
      }
    }
  }
}
