/*
 * Once the control is created outside design mode, switches its view to the entry in
 * AvailableNavBarViews named "Skin:" followed by the default look-and-feel's active skin name.
 */
namespace jalsaRen.Core.GUI.Bars
{
    /// <summary>
    /// Extended <see cref="DevExpress.XtraNavBar.NavBarControl" /> class.
    /// </summary>
    /// <seealso cref="DevExpress.XtraNavBar.NavBarControl" />
    public class NavBarControl : DevExpress.XtraNavBar.NavBarControl
    {
        public NavBarControl()
        {
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();

            if (!this.IsDesignMode)
            {
                // This runs only in OnCreateControl, so the view is not updated if the default
                // skin changes later.
                base.View = AvailableNavBarViews["Skin:" + DevExpress.LookAndFeel.UserLookAndFeel.Default.ActiveSkinName];
            }
        }
    }
}
