// Stand-in for DevExpress XtraEditors.Drawing (not the real library): plain GDI+ written from what this project calls.
using System.Drawing;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.XtraEditors.Drawing
{
    public class ControlGraphicsInfoArgs : ObjectInfoArgs
    {
        public ControlGraphicsInfoArgs(BaseControlViewInfo viewInfo, GraphicsCache cache, Rectangle bounds) { ViewInfo = viewInfo; Cache = cache; Bounds = bounds; }
        public BaseControlViewInfo ViewInfo { get; }
    }

    public class BaseControlPainter
    {
        public virtual void Draw(ControlGraphicsInfoArgs info) => DrawContent(info);
        protected virtual void DrawContent(ControlGraphicsInfoArgs info) { }
    }

    /// <summary>Draws an editor's text into its bounds.</summary>
    public class BaseEditPainter : BaseControlPainter
    {
        /// <summary>
        /// Only text is drawn in this stub, with no background, border or buttons, unlike
        /// DevExpress painters.
        /// </summary>
        protected override void DrawContent(ControlGraphicsInfoArgs info)
        {
            if (info.ViewInfo is BaseEditViewInfo vi && info.Graphics != null)
                vi.PaintAppearance.DrawString(info.Cache, vi.DisplayText, vi.ContentRect);
        }
    }
    public class TextEditPainter : BaseEditPainter { }
    public class ButtonEditPainter : TextEditPainter { }
    public class PopupBaseEditPainter : ButtonEditPainter { }
    public class HyperLinkEditPainter : ButtonEditPainter { }
    public class PictureEditPainter : BaseEditPainter
    {
        protected virtual void DrawImage(ControlGraphicsInfoArgs info)
        {
            // The image is stretched to ContentRect whatever the size mode, while DevExpress
            // honours PictureSizeMode.
            if (info.ViewInfo is PictureEditViewInfo vi && vi.Image != null) info.Graphics.DrawImage(vi.Image, vi.ContentRect);
        }
        protected override void DrawContent(ControlGraphicsInfoArgs info) => DrawImage(info);
    }
    public class CheckEditPainter : BaseEditPainter { }
}
