using DevExpress.Skins;
using DevExpress.Skins.XtraForm;
using DevExpress.Utils.Drawing;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace jalsaRen.Core.GUI.Common.Forms
{
    /// <summary>
    /// Form border painter without default caption and symbols. Superimposes coloured border over original form border.
    /// </summary>
    /// <seealso cref="DevExpress.Skins.XtraForm.FormPainter" />
    public class CustomColorBorderFormPainter : FormPainter
    {
        /// <summary>
        /// Painter that hides the caption and icon and fills the frame with a single colour.
        /// </summary>
        private Color borderColor;

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomColorBorderFormPainter" /> class.
        /// </summary>
        /// <param name="owner">The owner. (painted form)</param>
        /// <param name="provider">The provider. (skin)</param>
        /// <exception cref="ArgumentNullException">owner</exception>
        public CustomColorBorderFormPainter(Color borderColor, Control owner, ISkinProvider provider)
          : base(owner, provider)
        {
            this.borderColor = borderColor;
        }

        protected override bool IsDrawCaption => false;

        /// <summary>
        /// The frame is 1 px on each side, and that whole area is painted in borderColor.
        /// </summary>
        public override SkinPaddingEdges Margins => new SkinPaddingEdges(1);/* Width of coloured border */

        protected override void DrawFrameCore(GraphicsCache cache, SkinElementInfo info, FrameKind kind)
        {
            // Replaces the skin's frame drawing with a flat fill.
            cache.FillRectangle(borderColor, info.Bounds);
        }

        protected override Icon GetIcon()
        {
            // Returning no icon keeps the caption-less frame free of the form icon.
            return null;
        }


    }
}
