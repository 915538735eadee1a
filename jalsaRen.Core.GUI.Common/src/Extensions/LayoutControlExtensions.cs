/*
 * Applies the classic font to a layout control's own appearance and to its root's caption, tab
 * header and group appearances; no look-and-feel is passed, so skins stay unchanged.
 */
using DevExpress.LookAndFeel.Helpers;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using DevExpress.XtraTab;
using jalsaRen.Core.Constants;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Common.Editors;
using jalsaRen.Resources;

namespace jalsaRen.Core.GUI.Common.Extensions
{
    /// <summary>
    /// Extension methods for <see cref="LayoutControl" />.
    /// </summary>
    public static class LayoutControlExtensions
    {
        public static void SetClassicStyle(this LayoutControl layoutControl)
        {
            // Makes child controls use the layout control's look-and-feel.
            if (!layoutControl.OptionsView.ShareLookAndFeelWithChildren)
                layoutControl.OptionsView.ShareLookAndFeelWithChildren = true;

            ClassicStyleController.SetClassicStyle(layoutControl.Appearance.Control);
            ClassicStyleController.SetClassicStyle(layoutControl.Root.AppearanceItemCaption);
            ClassicStyleController.SetClassicStyle(layoutControl.Root.AppearanceTabPage.Header);
            ClassicStyleController.SetClassicStyle(layoutControl.Root.AppearanceGroup);
        }
    }
}
