/*
 * Applies the classic font, and possibly the classic skin, to a bar and docking controller.
 */
using System.Drawing;
using DevExpress.LookAndFeel;
using DevExpress.Utils.Drawing;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using jalsaRen.Core.GUI.Common.Editors;

namespace jalsaRen.Core.GUI.Common.Extensions
{
    /// <summary>
    /// Extension methods for <see cref="BarAndDockingController" />.
    /// </summary>
    public static class BarAndDockingControllerExtensions
    {
        public static void SetClassicStyle(this BarAndDockingController controller)
        {
            //Set font to Tohoma 8.25 for bars
            controller.AppearancesBar.ItemsFont = new Font(ClassicStyleController.DEFAULT_FONT_NAME, ClassicStyleController.DEFAULT_FONT_SIZE);
            // The items font above is set under any skin, but this main-menu call changes font and
            // skin only when the modern skin is the default.
            ClassicStyleController.SetClassicStyle(controller.AppearancesBar.MainMenu, controller.LookAndFeel);
        }
    }
}
