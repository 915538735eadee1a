/*
 * Title bar control for a fluent design form that paints the back color of a sibling accordion
 * control across the title area, so the left navigation panel appears to reach into the title bar.
 * CreateViewInfo supplies a custom view info, and that view info supplies the custom painter. The
 * painter draws the form caption first, then the colored strip, then the bar links, so the links
 * end up on top of the strip. If there is no accordion, or it has no explicit back color, only the
 * caption and links are drawn.
 */
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils.Drawing;
using DevExpress.XtraBars;
using DevExpress.XtraBars.FluentDesignSystem;
using DevExpress.XtraBars.Navigation;
using DevExpress.XtraBars.Painters;
using DevExpress.XtraBars.Styles;
using DevExpress.XtraBars.ToolbarForm;
using DevExpress.XtraBars.Utils;
using DevExpress.XtraBars.ViewInfo;
using jalsaRen.Core.GUI.Common.Helpers;

namespace jalsaRen.Core.GUI.DataImport.Controls
{
    /// <summary>
    /// Allows to paint left panel background color to title area.
    /// </summary>
    internal class ExtendNavigationControlToFormTitleFluentDesignFormControl : FluentDesignFormControl
    {
        protected override CustomViewInfo CreateViewInfo()
        {
            // Looks up the bar control info registered for this control's runtime type to get the
            // draw parameters the base view info expects.
            BarControlInfo info = new BarManagerHelpers(this.Manager).PaintStyle.BarInfoCollection.GetInfoByItem(GetType());
            return new ExtendNavigationControlToFormTitleFluentDesignFormControlViewInfo(this.Manager, info.Collection.PaintStyle.DrawParameters, this);
        }

        private class ExtendNavigationControlToFormTitleFluentDesignFormControlViewInfo : FluentDesignFormControlViewInfo
        {
            private readonly ExtendNavigationControlToFormTitleFluentDesignFormControlPainter painter;

            public ExtendNavigationControlToFormTitleFluentDesignFormControlViewInfo(BarManager manager, BarDrawParameters param, DevExpress.XtraBars.Controls.CustomControl owner)
                : base(manager, param, owner)
            {
                // The painter gets a skin paint style built from the manager's controller.
                var paintStyle = new SkinBarManagerPaintStyle(new BarManagerPaintStyleCollection(manager.Controller));
                this.painter = new ExtendNavigationControlToFormTitleFluentDesignFormControlPainter(paintStyle, owner);
            }

            /// <summary>
            /// Returning the custom painter here is what routes drawing of this control through the
            /// overridden Draw.
            /// </summary>
            public override CustomPainter Painter
            {
                get
                {
                    return this.painter;
                }
            }
        }

        private class ExtendNavigationControlToFormTitleFluentDesignFormControlPainter : FluentDesignFormControlPainter
        {
            /// <summary>
            /// Kept so the painter can search the owner's parent for the accordion control at draw
            /// time.
            /// </summary>
            private readonly DevExpress.XtraBars.Controls.CustomControl owner;

            public ExtendNavigationControlToFormTitleFluentDesignFormControlPainter(BarManagerPaintStyle paintStyle, DevExpress.XtraBars.Controls.CustomControl owner)
                : base(paintStyle)
            {
                this.owner = owner;
            }

            public override void Draw(GraphicsInfoArgs e, CustomViewInfo info, object sourceInfo)
            {
                var toolbarFormControlViewInfo = (ToolbarFormControlViewInfo)info;
                // The strip is drawn after the caption and before the links; reordering changes
                // which of them covers the others.
                this.DrawFormCaption(e.Cache, toolbarFormControlViewInfo);
                this.DrawLeftPanelExtensionToTitleArea(e);
                this.DrawLinks(e, toolbarFormControlViewInfo);
            }

            private void DrawLeftPanelExtensionToTitleArea(GraphicsInfoArgs e)
            {
                // Uses the first AccordionControl among the owner parent's child controls. With no
                // parent or no accordion, nothing extra is painted.
                DevExpress.XtraBars.Navigation.AccordionControl accordionControl = this.owner.Parent?.Controls.OfType<AccordionControl>().FirstOrDefault();
                if (accordionControl == null)
                {
                    return;
                }
                System.Drawing.Color color = accordionControl.Appearance.AccordionControl.BackColor;
                // An empty color means no back color was set on the accordion appearance, so
                // nothing is painted.
                if (color == System.Drawing.Color.Empty)
                {
                    return;
                }

                // The rectangle starts at x 0 and is as wide as the accordion. It begins one
                // DPI-scaled pixel below the top of the bounds and is as tall as the bounds. For
                // example, with a 250-pixel-wide accordion it covers x 0 to 250.
                e.Graphics.FillRectangle(
                    new System.Drawing.SolidBrush(color),
                    new System.Drawing.RectangleF(
                        0,
                        e.Bounds.Top + DevExpressGuiHelper.GetDpiScaledSize(1), //skin returns 'e.Bounds.Top' padding as zero on 1920x1080 resolution.
                        accordionControl.Width,
                        e.Bounds.Height));
            }

            /// <summary>
            /// Hands each link view info to the base DrawLink, in the order the link info provider
            /// enumerates them.
            /// </summary>
            private void DrawLinks(GraphicsInfoArgs e, ToolbarFormControlViewInfo toolbarFormControlViewInfo)
            {
                toolbarFormControlViewInfo.LinkInfoProvider.ForEachLinkInfo(delegate(BarLinkViewInfo linkInfo)
                {
                    this.DrawLink(e.Cache, toolbarFormControlViewInfo, linkInfo);
                });
            }
        }
    }
}
