/*
 * Wraps the bar manager so that, at run time, its controller is styled once, on first
 * initialisation.
 */
namespace Office.Windows.Controls.Bars
{
  using System.ComponentModel;
  using DevExpress.XtraBars;
  using Office.Windows.Controls.Interfaces;

  public class BarManager : DevExpress.XtraBars.BarManager
  {
    public BarManager()
        : base()
    {
    }

    public BarManager(IContainer container)
        : base(container)
    {
    }

    protected override void OnFirstInit()
    {
      base.OnFirstInit();
      if (!base.DesignMode)
      {
        // Only controllers that implement IStyleControl, such as BarAndDockingController, are
        // styled.
        if (base.Controller is IStyleControl)
        {
          ((IStyleControl)base.Controller).SetStyle();
        }
      }
    }
  }
}
