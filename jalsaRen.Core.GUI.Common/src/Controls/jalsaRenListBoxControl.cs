/*
 * List box that gives each item vertical padding from a DPI-scaled base of 5, applied above and
 * below and none at the sides.
 */
namespace jalsaRen.Core.GUI.Common.Controls
{
    using DevExpress.XtraEditors;
    using jalsaRen.Core.GUI.Common.Helpers;

    public class jalsaRenListBoxControl : ListBoxControl
    {
        public jalsaRenListBoxControl()
        {
            var itemPadding = DevExpressGuiHelper.GetDpiScaledSize(5);

            this.ItemPadding = new System.Windows.Forms.Padding(0, itemPadding, 0, itemPadding);
        }
    }
}
