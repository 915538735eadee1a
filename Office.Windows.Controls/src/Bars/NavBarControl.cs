/*
 * Picks the navigation bar's view or look-and-feel from the shared current style when the control
 * is created outside the designer.
 */
namespace Office.Windows.Controls.Bars
{
  using DevExpress.LookAndFeel;

  public class NavBarControl : DevExpress.XtraNavBar.NavBarControl
  {
    public NavBarControl()
      : base()
    {
    }

    protected override void OnCreateControl()
    {
      base.OnCreateControl();
      if (!IsDesignMode)
      {
        if(Office.Windows.Controls.LookAndFeel.CurrentStyle == Style.Office2007)
        {
          // The view key is the skin name with a "Skin:" prefix; for example, the Silver scheme
          // gives "Skin:Office 2007 Silver".
          string skinName = "Skin:" + Office2007.GetOfficeSkinName(Office.Windows.Controls.LookAndFeel.CurrentOffice2007Scheme);
          this.View = AvailableNavBarViews[skinName];
        }

        if (Office.Windows.Controls.LookAndFeel.CurrentStyle == global::Office.Windows.Controls.Style.Xp)
        {
          this.LookAndFeel.SetFlatStyle();
        }
      }
    }
  }
}
