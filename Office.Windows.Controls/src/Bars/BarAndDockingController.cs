/*
 * Applies the library-wide style to the bar and docking look-and-feel. SetStyle reads the shared
 * LookAndFeel.CurrentStyle and is reached through IStyleControl from BarManager.OnFirstInit for
 * the manager's controller.
 */
namespace Office.Windows.Controls.Bars
{
  using System.ComponentModel;
  using DevExpress.LookAndFeel;
  using Office.Windows.Controls.Interfaces;

  public class BarAndDockingController : DevExpress.XtraBars.BarAndDockingController, IStyleControl
  {
    public BarAndDockingController()
    {
    }

    public BarAndDockingController(IContainer container)
      : base(container)
    {
    }

    #region IStyleControl Members

    /// <summary>
    /// Styles other than Office2007 and Xp leave the look-and-feel as it is.
    /// </summary>
    public void SetStyle()
    {
      if (Office.Windows.Controls.LookAndFeel.CurrentStyle == global::Office.Windows.Controls.Style.Office2007)
      {
        base.LookAndFeel.SetSkinStyle(Office2007.GetOfficeSkinName(Office.Windows.Controls.LookAndFeel.CurrentOffice2007Scheme));
      }
      else if (Office.Windows.Controls.LookAndFeel.CurrentStyle == global::Office.Windows.Controls.Style.Xp)
      {
        base.LookAndFeel.SetOffice2003Style();
      }
    }

    #endregion
  }
}
