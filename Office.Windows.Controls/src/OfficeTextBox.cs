/*
 * Makes the text editor ultra-flat when it is constructed under the Xp style; the style is read
 * only once, in the constructor.
 */
namespace Office.Windows.Controls
{
  using System.Windows.Forms;
  using DevExpress.LookAndFeel;

  public class OfficeTextBox : DevExpress.XtraEditors.TextEdit
  {
    public OfficeTextBox()
      : base()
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
