using DevExpress.XtraEditors;
using DevExpress.Utils.Serializing;
using DevExpress.Utils;

namespace jalsaRen.Core.GUI.Common.Editors
{
    /// <summary>
    /// Banner control that width color from aplication's styles.
    /// </summary>
    /// <seealso cref="DevExpress.XtraEditors.PanelControl" />
    public class BannerControl : PanelControl
    {
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            // The colours come from the application skin, which the designer does not have.
            if (DesignMode)
            {
                return;
            }
            // Without this, a flat border would be drawn in the skin's border colour around the
            // banner.
            BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;   //Disable Content flat border color, because it's set to skin boder color
            // Set colors from custom skin
            Appearance.ForeColor = GUI.Common.LookAndFeel.GetFontColor();
            Appearance.Options.UseForeColor = true;
            Appearance.BackColor = GUI.Common.LookAndFeel.GetBannerBackColor();
            Appearance.Options.UseBackColor = true;
        }
    }
}
