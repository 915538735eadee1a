/*
 * Layout control that can rescale child controls by the current DPI scale factor from
 * DpiProvider.Default. With no array it scales every direct child, using the same factor for width
 * and height.
 */
using System.Linq;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.XtraLayout;

namespace jalsaRen.Core.GUI.Layout
{
    public class RescaleableLayoutControl : LayoutControl
    {
        public void RescaleControls(Control[] controls = null)
        {
            foreach (var control in controls ?? Controls.OfType<Control>())
            {
                float dpiScaleFactor = DpiProvider.Default.DpiScaleFactor;
                // Scale multiplies the current bounds, so calls compound: at factor 1.5 a
                // 100-pixel-wide control becomes 150, and 225 after a second call.
                control.Scale(new System.Drawing.SizeF(dpiScaleFactor, dpiScaleFactor));
            }
        }
    }
}
