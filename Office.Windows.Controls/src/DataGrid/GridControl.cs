/*
 * Styles a grid when it is created at run time. It first sets the control's look-and-feel from the
 * current style, then calls SetStyle on the default view if that view implements IStyleControl, as
 * GridView does.
 */
namespace Office.Windows.Controls.DataGrid
{
  using DevExpress.LookAndFeel;
  using Office.Windows.Controls.Interfaces;

  public class GridControl : DevExpress.XtraGrid.GridControl
  {
    public GridControl()
      : base()
    {
    }

    protected override void OnCreateControl()
    {
      base.OnCreateControl();

      if (!base.DesignMode)
      {
        if (Office.Windows.Controls.LookAndFeel.CurrentStyle == global::Office.Windows.Controls.Style.Xp)
        {
          this.LookAndFeel.SetWindowsXPStyle();
        }

        if (Office.Windows.Controls.LookAndFeel.CurrentStyle == global::Office.Windows.Controls.Style.Office2007)
        {
          this.LookAndFeel.SetSkinStyle(Office2007.GetOfficeSkinName(Office.Windows.Controls.LookAndFeel.CurrentOffice2007Scheme));
        }

        // The view is styled last, after the control's look-and-feel is already in place.
        if (this.DefaultView is IStyleControl)
        {
          ((IStyleControl)this.DefaultView).SetStyle();
        }
      }
    }
  }
}
